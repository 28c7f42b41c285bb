namespace misaRex
{
	/// <summary>
	/// 装備とは別に重ねて見せるドレスアップ (付加分) の情報。PlayerDataSet が1件ずつ Data で持つ。
	/// </summary>
	public class AdditionalDressUpInfo
	{
		/// <summary>
		/// 付加ドレスアップ1件: 付ける位置と見た目 (モデル、テクスチャ、武器種別)
		/// </summary>
		public class Data
		{
			public int m_attachId;
			public int m_modelId;
			public int m_textureId;
			public int m_weaponType;
		}
	}
}
