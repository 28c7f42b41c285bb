// SKELETON
namespace ralleBex
{
	public class ItemGachaManager { public enum GachaType {} public enum PlayMode {} }
}
