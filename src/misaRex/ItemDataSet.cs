// SKELETON
namespace misaRex
{
	public class ItemDataSet { public class DispEquipEffectParam {} }
}
