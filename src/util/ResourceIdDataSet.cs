/*
 * Holds one resource's ID, hash bytes, version and URL flag, all set once in the constructor. The
 * ID object and the hash array are kept by reference, so changes made through other holders show
 * here.
 */
namespace util
{
	/// <summary>
	/// 読み込むリソース1つの指定: リソースID (Resources 下のパス、または URL)、内容のハッシュ、版、URL かどうか。
	/// </summary>
	public class ResourceIdDataSet
	{
		private wrap.String m_id;
		private byte[] m_hash;
		private int m_version;
		private bool m_isUrl;

		public ResourceIdDataSet(wrap.String id, byte[] hash, int version, bool isUrl)
		{
			m_id = id;
			m_hash = hash;
			m_version = version;
			m_isUrl = isUrl;
		}

		public wrap.String getId()
		{
			return m_id;
		}

		public byte[] getHash()
		{
			return m_hash;
		}

		public int getVersion()
		{
			return m_version;
		}

		public bool isUrl()
		{
			return m_isUrl;
		}
	}
}
