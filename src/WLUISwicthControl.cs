// SKELETON
public class WLUISwicthControl { }
