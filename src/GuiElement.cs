// SKELETON
public class GuiElement {}
