// SKELETON
public class WLUIPopupList { }
