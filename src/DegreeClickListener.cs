// SKELETON
public interface DegreeClickListener { }
