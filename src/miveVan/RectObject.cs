/*
 * A layout node with a width and height, centred on its position. getRect gives the scaled,
 * axis-aligned box in virtual-screen coordinates that the hit check tests. caluculatePoint rotates
 * the four scaled corners about the centre into m_Point. Assigning renderer calls the
 * ChangeRenderer hook.
 */
using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// 描画の代役: 大きさを持つレイアウトの節。位置は矩形の中心。四隅の座標を計算するだけで何も描かない。
	/// </summary>
	public class RectObject : LayoutObject
	{
		protected int m_Width, m_Height;
		// 左上, 左下, 右下, 右上 (画面座標)
		protected Vector3[] m_Point = new Vector3[4];
		private LayoutRenderer_Sprite m_renderer;

		public RectObject() { }
		public RectObject(string fname) { m_fromName = fname; }

		public LayoutRenderer_Sprite renderer
		{
			get { return m_renderer; }
			set { m_renderer = value; ChangeRenderer(); }
		}
		// レンダラーが変わったとき派生クラスが描画情報を作り直す
		protected virtual void ChangeRenderer() { }

		public int w { get { return m_Width; } }
		public int h { get { return m_Height; } }
		public void setWH(int width, int height) { m_Width = width; m_Height = height; }

		// 画面上の矩形 (拡大率込み)
		public Rect getRect()
		{
			Vector2 c = getWorldPosition();
			float rw = m_Width * m_ScaleX, rh = m_Height * m_ScaleY;
			// A 100x40 node at (200,100) with scale (2,1) gives x 100, y 80, width 200 and height
			// 40. Rotation is ignored here.
			return new Rect(c.x - rw / 2f, c.y - rh / 2f, rw, rh);
		}

		// 四隅を拡大・回転して画面座標にする
		protected void caluculatePoint()
		{
			Vector2 c = getWorldPosition();
			float hw = m_Width * m_ScaleX / 2f, hh = m_Height * m_ScaleY / 2f;
			float rad = m_Rotate * Mathf.Deg2Rad, cs = Mathf.Cos(rad), sn = Mathf.Sin(rad);
			float[] px = { -hw, -hw, hw, hw }, py = { -hh, hh, hh, -hh };
			for (int i = 0; i < 4; i++)
			{
				// A standard 2D rotation of each corner offset. Because Y points down, a positive
				// angle turns clockwise on screen.
				m_Point[i] = new Vector3(c.x + px[i] * cs - py[i] * sn, c.y + px[i] * sn + py[i] * cs, 0f);
			}
		}

		public override void initialize()
		{
			base.initialize();
			m_Width = m_Height = 0;
			m_renderer = null;
		}
	}
}
