// SKELETON
namespace misaRex
{
	public class CHateLine { }
}
