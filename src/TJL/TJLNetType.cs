/*
 * Holds the transport-type value, equal to ITJLState.NET_TYPE.TCP, used for comparisons.
 */
namespace TJL
{
	// ITJL.getNetType() と比べる通信方式
	public static class TJLNetType
	{
		public const ITJLState.NET_TYPE NET_TYPE_TJL_TCP = ITJLState.NET_TYPE.TCP;
	}
}
