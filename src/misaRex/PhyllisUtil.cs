/*
 * Replaces touch-control words in a message with button-control words by plain text replacement,
 * in table order.
 */
namespace misaRex
{
	// タッチ操作のない表示 (GameDataSet.isEnablePhyllisView) 用の文言の置き換え
	public static class PhyllisUtil
	{
		// タッチ操作の言葉をボタン操作の言葉にする
		private static readonly string[][] CONTROL_WORDS =
		{
			new string[] { "タップ", "選択" },
			new string[] { "タッチ", "選択" },
		};

		public static wrap.String convertPhyllisControlMessage(wrap.String message)
		{
			if (message == null)
			{
				// A null message comes back as null, not as an empty string.
				return null;
			}
			string s = message.ToString();
			foreach (string[] w in CONTROL_WORDS)
			{
				s = s.Replace(w[0], w[1]);
			}
			return new wrap.String(s);
		}
	}
}
