namespace misaRex
{
	// 要求の結果 (SV_UPDATE_PLAYER_COMMENT_RESULT の int32 など)。NONE が成功
	public enum FailedReason
	{
		NONE = 0,
	}
}
