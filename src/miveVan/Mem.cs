/*
 * Wraps a plain string in a new wrap.String through Mem.String.alloc.
 */
namespace miveVan
{
	/// <summary>文字列などの確保 (Java版の名残)。</summary>
	public static class Mem
	{
		public static class String
		{
			public static wrap.String alloc(string s) { return new wrap.String(s); }
		}
	}
}
