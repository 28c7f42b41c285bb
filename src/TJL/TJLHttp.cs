namespace TJL
{
	/// <summary>
	/// HTTP 通信の送受信量。この移植では通信は TCP (TJLTcp2) だけで、HTTP で送受信する
	/// ものがないので、集計は 0 のまま (ResourceDLState が HTTP 接続時の表示に使う)。
	/// </summary>
	public class TJLHttp
	{
		private static TJLByteCounter s_counter = new TJLByteCounter();

		public static long getTotalRecvBytes()
		{
			return s_counter.getTotalRecvBytes();
		}

		public static long getTotalSendBytes()
		{
			return s_counter.getTotalSendBytes();
		}

		public static string getRecvAveSize60secString()
		{
			return s_counter.getRecvAveSize60secString();
		}
	}
}
