namespace misaRex
{
	/// <summary>
	/// アイコンや文字を置く位置(枠の左上からの x, y)。
	/// </summary>
	public class IconRectPos
	{
		public int m_posx;
		public int m_posy;

		public IconRectPos(int x, int y)
		{
			m_posx = x;
			m_posy = y;
		}
	}
}
