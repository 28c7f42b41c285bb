// SKELETON
public class AchievementReward { }
