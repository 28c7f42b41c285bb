// SKELETON
namespace misaRex
{
	public class MusicManager { }
}
