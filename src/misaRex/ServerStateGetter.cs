// SKELETON
namespace misaRex
{
	public class ServerStateGetter { public class ServerInfo {} }
}
