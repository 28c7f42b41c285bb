namespace COMMON
{
	// 取得結果 (IGetContentManagerObserver.getContent の resultCode)
	public enum ResultCode
	{
		SUCCESS = 0,
	}
}
