// SKELETON
public class WindowAnimation { }
