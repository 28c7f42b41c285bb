// SKELETON
public class AchievementHeader { public enum Category {} }
