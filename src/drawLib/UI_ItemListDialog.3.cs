// SKELETON
namespace drawLib { public partial class UI_ItemListDialog { public enum ClosedType {} } }
