// SKELETON
public class WLUISwitchSprite { }
