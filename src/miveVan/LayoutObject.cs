/*
 * Holds the state of one node in a 2D layout tree, plus static helpers that map the physical
 * screen to a virtual screen. The parent setter keeps both sides' child lists in step. Changing
 * alpha or parent flags the node and all its descendants for alpha recalculation. Names are
 * searched depth first, hidden bits can be pushed down a subtree, and releaseWithChild tears a
 * subtree down from the leaves up, unregistering each node from GuiManager. Animations added here
 * are registered with GuiManager, and proceedAnimation drops those that finish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// 描画の代役: 2Dレイアウトの木の節。呼び出し元が設定した位置・拡大率・回転・アルファ・優先度・非表示フラグ・
	/// 名前・親子・アニメーションを保持するだけで、何も描かない。
	/// 位置は親からの相対 (仮想画面の単位、Y は下向き)。仮想画面は短辺640、長辺は画面の縦横比に合わせて960以上。
	/// </summary>
	public class LayoutObject
	{
		public const int VIRTUAL_SHORT = 640;
		public const int VIRTUAL_LONG = 960;
		/// <summary>
		/// Bit in m_Update marking that the calculated alpha must be refreshed. New nodes start
		/// with it set.
		/// </summary>
		protected const uint UPDATE_ALPHA = 8u;

		//------------------------------------------------ 画面
		public static int ScreenWidth { get { return Screen.width; } }
		public static int ScreenHeight { get { return Screen.height; } }

		public static int VirtualScrWidth
		{
			// In landscape the width grows with the aspect ratio but never drops below 960. A
			// 1920x1080 screen gives 640*1920/1080 = 1137 (integer division). A 1024x768 screen
			// gives 853, which is raised to 960. Math.Max(1, …) guards against a zero height.
			get { return ResolutionSetting.RotateScreenNormal() ? VIRTUAL_SHORT : Math.Max(VIRTUAL_LONG, VIRTUAL_SHORT * Screen.width / Math.Max(1, Screen.height)); }
		}
		public static int VirtualScrHeight
		{
			// Portrait mirrors this: a 1080x1920 screen gives height 1137 and width 640.
			get { return ResolutionSetting.RotateScreenNormal() ? Math.Max(VIRTUAL_LONG, VIRTUAL_SHORT * Screen.height / Math.Max(1, Screen.width)) : VIRTUAL_SHORT; }
		}
		// 仮想画面 → 実画面の拡大率
		public static float AdjustScaleX { get { return (float)Screen.width / VirtualScrWidth; } }
		public static float AdjustScaleY { get { return (float)Screen.height / VirtualScrHeight; } }
		// 縦横比を保つ拡大率 (小さい方)
		public static float AdjustBaseScale { get { return Math.Min(AdjustScaleX, AdjustScaleY); } }
		// 基準DPI (235.3703) に対する画面のDPIの比。DPI不明なら1
		public static float ScreenDpiRate { get { return Screen.dpi > 0f ? Screen.dpi / 235.3703f : 1f; } }

		// 縦横比を保って描く長さを仮想画面の単位にする
		public static float getAdjustPositionX(float v) { return v * AdjustBaseScale / AdjustScaleX; }
		/// <summary>
		/// These convert a length into virtual units that, once stretched by the per-axis scale,
		/// are drawn at the uniform base scale, so shapes keep their proportions on any aspect
		/// ratio.
		/// </summary>
		public static float getAdjustPositionY(float v) { return v * AdjustBaseScale / AdjustScaleY; }
		// 幅 w を画面の横中央に置く左端
		public static float getCenterPositionX(int w, bool adjust) { return (VirtualScrWidth - (adjust ? getAdjustPositionX(w) : w)) / 2f; }

		//------------------------------------------------ 節
		protected float m_X, m_Y;
		protected float m_ScaleX = 1f, m_ScaleY = 1f;
		protected float m_Rotate;
		protected float m_Alpha = 1f;
		protected int m_Priority;
		protected int m_Hidden;
		protected uint m_Update = UPDATE_ALPHA;
		/// <summary>
		/// A second lookup key next to name, searched by GetChildByFromName. The RectObject(string)
		/// constructor sets it.
		/// </summary>
		protected string m_fromName;
		public string name;

		/// <summary>
		/// This stays in step with the parent's m_children only through the parent setter, which
		/// updates both sides.
		/// </summary>
		private LayoutObject m_parent;
		private readonly List<LayoutObject> m_children = new List<LayoutObject>();
		private readonly List<LayoutAnimation> m_animations = new List<LayoutAnimation>();

		public float x { get { return m_X; } set { m_X = value; } }
		public float y { get { return m_Y; } set { m_Y = value; } }
		// 回転 (度)
		public float rotate { get { return m_Rotate; } set { m_Rotate = value; } }
		public int priority { get { return m_Priority; } set { m_Priority = value; } }
		// 非表示フラグ (ビットごと、0なら表示)
		public int hidden { get { return m_Hidden; } set { m_Hidden = value; } }
		public string fromName { get { return m_fromName; } set { m_fromName = value; } }

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = value; setAlphaUpdate(); }
		}

		public LayoutObject parent
		{
			get { return m_parent; }
			set
			{
				// Assigning the current parent again returns early, so no duplicate child entry is
				// added and nothing is re-flagged.
				if (m_parent == value) return;
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (m_parent != null) m_parent.m_children.Add(this);
				// The subtree's effective alpha depends on the chain of parents, so it is flagged
				// on detaching as well as on attaching.
				setAlphaUpdate();
			}
		}

		public void setPosition(float px, float py) { m_X = px; m_Y = py; }
		public void setScale(float sx, float sy) { m_ScaleX = sx; m_ScaleY = sy; }

		// 親をたどった画面上の位置 (親の拡大・回転は見ない)
		protected Vector2 getWorldPosition()
		{
			Vector2 p = new Vector2(m_X, m_Y);
			// Only offsets are summed. A child at (10,0) under a parent at (100,50) that is scaled
			// 2x is still at (110,50).
			for (LayoutObject o = m_parent; o != null; o = o.m_parent) { p.x += o.m_X; p.y += o.m_Y; }
			return p;
		}

		// 自分も含め子孫のアルファを再計算させる
		private void setAlphaUpdate()
		{
			m_Update |= UPDATE_ALPHA;
			foreach (LayoutObject c in m_children) c.setAlphaUpdate();
		}

		// 子をすべて外す
		internal void detachChildren()
		{
			// Iterates a copy because each parent = null removes that child from m_children.
			foreach (LayoutObject c in m_children.ToArray()) c.parent = null;
		}

		// 子孫から名前で探す (深さ優先)
		public LayoutObject GetChild(string childName)
		{
			// Depth first in child order: a child's whole subtree is searched before its next
			// sibling, and this node itself is not compared. When names repeat, the first match
			// wins.
			foreach (LayoutObject c in m_children)
			{
				if (c.name == childName) return c;
				LayoutObject f = c.GetChild(childName);
				if (f != null) return f;
			}
			return null;
		}

		/// <summary>
		/// Same search order as GetChild, keyed on fromName. Passing null matches the first node
		/// that has no fromName.
		/// </summary>
		public LayoutObject GetChildByFromName(string childFromName)
		{
			foreach (LayoutObject c in m_children)
			{
				if (c.m_fromName == childFromName) return c;
				LayoutObject f = c.GetChildByFromName(childFromName);
				if (f != null) return f;
			}
			return null;
		}

		// 非表示フラグの no ビットを変える。withChild なら子孫も
		public void setDispFlag(int no, bool disp, bool withChild)
		{
			// no selects one bit. setDispFlag(2, false, …) ORs in 4, and setDispFlag(2, true, …)
			// clears only that bit, so other hide bits survive. C# masks the shift count, so no =
			// 32 acts like 0.
			if (disp) m_Hidden &= ~(1 << no);
			else m_Hidden |= 1 << no;
			if (withChild) foreach (LayoutObject c in m_children) c.setDispFlag(no, disp, true);
		}

		// 子孫ごと木から外し、GuiManager の登録とアニメーションも消す
		public void releaseWithChild()
		{
			// Children are released first, over a copy, because each child's release detaches it
			// from this list.
			foreach (LayoutObject c in m_children.ToArray()) c.releaseWithChild();
			parent = null;
			m_animations.Clear();
			GuiManager.instance().removeObj(this);
		}

		//------------------------------------------------ アニメーション (GuiManager が毎フレーム進める)
		public void AddAnimation(LayoutAnimation anim)
		{
			// attach comes before the node stores the animation, so proceed always sees a target.
			// The node is registered with GuiManager on every add.
			anim.attach(this);
			m_animations.Add(anim);
			GuiManager.instance().addAnimated(this);
		}

		public void ReleaseAnimation(Type type)
		{
			// Matches the given type and its subclasses through IsInstanceOfType, so
			// typeof(LayoutAnimation) removes every animation.
			m_animations.RemoveAll(a => type.IsInstanceOfType(a));
		}

		// 1フレーム進め、終わったものを外す。まだ残っていれば true
		internal bool proceedAnimation(float dt)
		{
			// A copy is iterated so that finished animations can be removed during the loop.
			foreach (LayoutAnimation a in m_animations.ToArray())
			{
				if (!a.proceed(dt)) m_animations.Remove(a);
			}
			return m_animations.Count > 0;
		}

		//------------------------------------------------ 描画まわり (派生クラスが上書き)
		// 親のアルファを掛けたアルファ
		public virtual float calculateAlpha()
		{
			// Multiplies up the whole chain on every call. Alpha 0.5 under a parent at 0.5, under
			// a root at 0.8, gives 0.2.
			return m_parent == null ? m_Alpha : m_Alpha * m_parent.calculateAlpha();
		}
		public virtual float getCalculatedAlpha() { return calculateAlpha(); }
		/// <summary>
		/// Any ancestor below 1 makes the node count as transparent.
		/// </summary>
		public virtual bool isTransparent() { return getCalculatedAlpha() < 1f; }
		// 節そのものには描くものがない
		public virtual bool drawable() { return false; }
		public virtual void draw() { }

		// プールから再利用するときの初期状態 (親子のつながりはそのまま)
		public virtual void initialize()
		{
			m_X = m_Y = 0f;
			m_ScaleX = m_ScaleY = 1f;
			m_Rotate = 0f;
			m_Alpha = 1f;
			m_Priority = 0;
			m_Hidden = 0;
			// m_Update goes back to just the alpha flag, as in a new node, so the reused node
			// recalculates alpha.
			m_Update = UPDATE_ALPHA;
			m_fromName = null;
			name = null;
			m_animations.Clear();
		}
	}
}
