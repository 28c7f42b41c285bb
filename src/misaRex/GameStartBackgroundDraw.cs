namespace misaRex
{
	/// <summary>
	/// 起動画面 (接続中) の背景。描画の代役: 接続中の表示を出すか、どのモードが描いたか、描いた回数 (待ちの印の進み) を
	/// 画面の大きさを持つだけで、何も描かない。
	/// </summary>
	public class GameStartBackgroundDraw
	{
		private bool	m_showConnectInfo;
		private string	m_drawMode = string.Empty;
		private int		m_drawCount;
		private int		m_screenW;
		private int		m_screenH;

		// モードに入る時に状態を戻す
		public void cleanUp()
		{
			m_showConnectInfo = false;
			m_drawMode = string.Empty;
			m_drawCount = 0;
		}

		// 「接続中」の表示を出す・消す
		public void showConnectInfo(bool show)
		{
			m_showConnectInfo = show;
		}

		// 背景を描く (from は描くモードの名前)
		public void draw(string from)
		{
			m_drawMode = from;
			m_drawCount++;
		}

		// 画面の向きが変わった: 背景を合わせる画面の大きさを取り直す
		public void rotateSetting()
		{
			m_screenW = UnityEngine.Screen.width;
			m_screenH = UnityEngine.Screen.height;
		}
	}
}
