// SKELETON
public interface CharaMakeClickListener { }
