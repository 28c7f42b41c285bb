// SKELETON
public interface DegreeClickItemListener { }
