// SKELETON
namespace misaRex
{
	public class CSEManager { }
}
