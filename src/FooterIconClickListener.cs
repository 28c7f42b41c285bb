// SKELETON
public interface FooterIconClickListener { }
