// SKELETON
namespace eko3DEngine
{
	public class EKOPlayerCharacter { public class EquipItemInfo {} }
}
