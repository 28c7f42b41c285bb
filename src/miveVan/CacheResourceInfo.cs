/*
 * Marks resource bytes that came from the device cache; all other behaviour is inherited.
 */
namespace miveVan
{
	/// <summary>端末のキャッシュから読んだリソース (CacheLib.load が作る)。</summary>
	public class CacheResourceInfo : DownloadResourceInfo
	{
		public CacheResourceInfo(byte[] data, wrap.String resourceId) : base(data, resourceId)
		{
		}
	}
}
