// SKELETON
public class CommonHelpWindowControl { }
