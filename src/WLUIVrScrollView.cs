// SKELETON
public class WLUIVrScrollView { }
