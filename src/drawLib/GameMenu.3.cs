// SKELETON
namespace drawLib { public partial class GameMenu { public class MenuPushData {} public class MenuData {} public class SkillStackData {} public enum ActionButtonType {} public class CursorAnimInfo {} } }
