/*
 * Stores a frame's position, size and parts number; m_partsNo stays -1 until setParts is called.
 */
namespace drawLib
{
	/// <summary>
	/// 描画の代役: 部品画像で組む枠。位置・大きさ・部品番号 (UI_ResourceManager.SetParts が決める) を持つだけ。
	/// </summary>
	public class DrawFrame
	{
		private int m_x, m_y, m_w, m_h;
		private int m_partsNo = -1;

		public void setPos(int x, int y) { m_x = x; m_y = y; }
		public void setSize(int w, int h) { m_w = w; m_h = h; }
		public void setParts(int partsNo) { m_partsNo = partsNo; }
	}
}
