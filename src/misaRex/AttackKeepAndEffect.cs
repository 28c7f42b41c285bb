// SKELETON
namespace misaRex
{
	public class AttackKeepAndEffect { }
}
