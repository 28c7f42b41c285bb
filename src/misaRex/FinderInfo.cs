namespace misaRex
{
	/// <summary>
	/// ファインダー(コンテンツ自動マッチング)の対象コンテンツ情報.
	/// 一覧の1件ずつと、マッチング中のコンテンツ(GameDataSet.m_finderInfo. id が負ならマッチングしていない)に使う.
	/// </summary>
	public class FinderInfo
	{
		public int		id = -1;		// コンテンツID (-1: なし)
		public string	name;			// コンテンツ名
		public int		level;			// 推奨レベル
		public int		mapid;			// 背景のマップID
		public string	message;		// 説明
		public bool		cleared;		// クリア済み
		public bool		available;		// 参加可能

		public void setInfo(FinderInfo info)
		{
			id			= info.id;
			name		= info.name;
			level		= info.level;
			mapid		= info.mapid;
			message		= info.message;
			cleared		= info.cleared;
			available	= info.available;
		}
	}
}
