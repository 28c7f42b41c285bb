// SKELETON
namespace misaRex
{
	public class RecvMessage { }
}
