namespace dradeVik
{
	/// <summary>
	/// 描画オブジェクトのグループID (DrawObjectManagerObject.m_characterGroupId の値)
	/// </summary>
	public static class SORT_GROUP
	{
		public const int FRONTCHARACTER	= 1;	// プレイヤーキャラクター
		public const int MONSTER		= 16;	// モンスター
		public const int NPC			= 64;	// NPC
	}
}
