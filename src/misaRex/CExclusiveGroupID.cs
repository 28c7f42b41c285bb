namespace misaRex
{
	// IExclusiveLayer.getType の値 (名前のあるもの)
	public enum CExclusiveGroupID
	{
		ACHIEVEMENT = 73,
	}
}
