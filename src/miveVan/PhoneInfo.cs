namespace miveVan
{
	/// <summary>端末情報。言語の文字列は PhoneDefine.SYSTEM_LANGUAGE_ID の順 (0: 英語, 1: 日本語)。</summary>
	public class PhoneInfo
	{
		public static readonly string[] STRING_LANGUAGE = { "en", "ja" };
	}
}
