namespace misaRex
{
	public static class ConstParameter
	{
		// コマンドID (GameMenu が別名 ci で取り込むが、値を使う呼び出しはまだない)
		public enum COMMAND_ID
		{
		}
	}
}
