// SKELETON
namespace misaRex
{
	public class CharaChangeMotion { }
}
