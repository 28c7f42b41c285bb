// SKELETON
public interface OptionWindowListener { }
