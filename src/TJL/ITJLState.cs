// SKELETON
namespace TJL
{
	public class ITJLState { public enum ERROR_REASON {} public enum NET_TYPE {} }
}
