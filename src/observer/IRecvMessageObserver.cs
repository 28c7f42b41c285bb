/*
 * Receives protocol messages either as a binary adapter or as a raw byte buffer with a length,
 * error notices carrying a request id, and finished download resources by resource id.
 */
using util;
using wrap;
using miveVan;

namespace observer
{
	public interface IRecvMessageObserver
	{
		void recvMessage( int protocolType, BinaryAdapter binAdp );
		void recvMessage( int protocolType, byte[] data, int dataLength );
		void recvError(int protocolType, long requestId);
		
		bool recvMessage( String resourceId, IDownloadResource dlRes );
	}
}
