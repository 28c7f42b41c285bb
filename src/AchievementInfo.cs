// SKELETON
public class AchievementInfo { }
