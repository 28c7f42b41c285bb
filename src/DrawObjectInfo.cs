// SKELETON
public class DrawObjectInfo {}
