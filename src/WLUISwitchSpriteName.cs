// SKELETON
public class WLUISwitchSpriteName { }
