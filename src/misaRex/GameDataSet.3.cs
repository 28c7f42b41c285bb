// SKELETON
namespace misaRex { public partial class GameDataSet { public class CUpdateData {} } }
