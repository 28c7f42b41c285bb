namespace misaRex
{
	// 端末の定義
	public static class PhoneDefine
	{
		// 言語 (miveVan.PhoneInfo.STRING_LANGUAGE の添字)
		public enum SYSTEM_LANGUAGE_ID
		{
			ENGLISH = 0,
		}
	}
}
