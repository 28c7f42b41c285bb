// SKELETON
namespace misaRex
{
	public class RepairKitDataSet { }
}
