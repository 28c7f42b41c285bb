/*
 * Requests named files with an observer and a request id, or reads the bytes of one named file
 * directly.
 */
using wrap;

namespace util
{
	public interface IResourceManager
	{
		bool autoDLGetBytesFromFiles( String[] names, int setRequestId, IResourceManagerObserver obs );
		byte[] getByteFromFile( String names );
	}
}
