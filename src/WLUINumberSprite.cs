// SKELETON
public class WLUINumberSprite { }
