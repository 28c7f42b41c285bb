/*
 * A callback for a failed packet request, given the packet id and the request id.
 */
namespace observer
{
	public interface IPacketAnswerObserver
	{
		// エラー発生
		void onError(int packetId, long requestId);
	}
}
