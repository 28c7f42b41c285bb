/*
 * Recycles a fixed set of child transforms to show a longer list inside a clipped scroll panel,
 * moving children that scroll past one side over to the opposite side and refilling them through a
 * callback. Start sorts the children along the scroll axis, lays them out itemSize apart, runs a
 * first wrap pass and hooks the panel's clip-move event so each scroll re-runs WrapContent. A
 * child's list index is read back from its local position (x / itemSize horizontally, -y /
 * itemSize vertically), and UpdateItem passes that index to onInitializeItem. SetupItemBegin
 * returns how many children a count and size need, and SetupItemEnd then sets the item count and
 * index range, re-sorts the children and resets the scroll bars. While mFirstTime is set, a pass
 * refreshes and shows every child.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("WLUI/Interaction/VR Wrap Content")]
public class WLUIVrWrapContent : MonoBehaviour
{
	/// <summary>
	/// Only the horizontal wrap pass recomputes this from the panel centre; SetupItemEnd resets it
	/// to 0.
	/// </summary>
	[SerializeField] private int m_itemTopIndex = 0;
	[SerializeField] private int m_itemNum = 10;
	/// <summary>
	/// Inclusive range of list indices a wrapped child may move to; when minIndex equals maxIndex
	/// every wrap is allowed.
	/// </summary>
	public int minIndex = 0;
	public int maxIndex = 0;

	public int ItemNum
	{
		get { return m_itemNum; }
		set { m_itemNum = value; }
	}

	public int ItemTopIndex
	{
		get { return m_itemTopIndex; }
		set { m_itemTopIndex = value; }
	}

	/// <summary>
	/// Caches the scroll view on demand so the axis is known even before Start has run.
	/// </summary>
	public bool IsHorizontal
	{
		get
		{
			if (mScroll == null)
				CacheScrollView();
			return mHorizontal;
		}
	}
	public delegate void OnInitializeItem (GameObject go, int wrapIndex, int realIndex);

    /// <summary>
    /// Spacing between neighbouring children along the scroll axis; it also converts positions to
    /// list indices.
    /// </summary>
    public int itemSize = 100;
    public bool cullContent = true;
    public OnInitializeItem onInitializeItem;

    bool mFirstTime = true;
    List<Transform> mChildren = new List<Transform>();
    WLUIVrScrollView mScroll;
    UIPanel mPanel;
    Transform mTrans;
    bool mHorizontal = false;
    /// <summary>
    /// Panel centre from the previous pass; a jump larger than the whole span of the children
    /// triggers a full re-layout.
    /// </summary>
    Vector3 mLastCenter = Vector3.zero;

    // Use this for initialization
    protected virtual void Start ()
	{
        if (onInitializeItem == null)
            onInitializeItem = DefOnInitializeItem;

        SortBasedOnScrollMovement();
        WrapContent();

        // The assignment replaces any handler already on onClipMove, so each clip change (scroll)
        // re-runs the wrap.
        if (mScroll != null) mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
        mFirstTime = false;
    }

    protected virtual void OnMove(UIPanel panel) { WrapContent(); }

    //--------------------------------------------------
	// スクロールビューの方向で並び直し
	//--------------------------------------------------
	[ContextMenu("Sort Based on Scroll Movement")]
    public void SortBasedOnScrollMovement ()
	{
	    // Leaves the children untouched when there is no scroll view or its movement is neither
	    // horizontal nor vertical.
	    if (!CacheScrollView()) return;
	
        mChildren.Clear();
        for (int i = 0; i < mTrans.childCount; ++i)
		    mChildren.Add(mTrans.GetChild(i));

        // With itemSize 100, sorted children land at x = 0, 100, 200 horizontally or y = 0, -100,
        // -200 vertically.
        if (mHorizontal) {
            mChildren.Sort(UIGrid.SortHorizontal);
            ResetChildPositions(Vector3.zero);
        } else {
            mChildren.Sort(UIGrid.SortVertical);
            ResetChildPositions(Vector3.zero);
        }
	}
	[ContextMenu("Sort Based on Scroll Movement(PivotTop)")]
	public void SortBasedOnScrollMovementByPivotTop()
	{
        SortBasedOnScrollMovement();
        // Re-lays the children out from an offset origin; vertically with itemSize 100 and
        // soft-clip softness 4 the offset is 46, giving y = 46, -54, -154.
        if (mHorizontal) {
            float offset = 0;
            if (mScroll.panel.clipping == UIDrawCall.Clipping.SoftClip) offset += mScroll.panel.clipSoftness.x;
            ResetChildPositions(new Vector3(offset, 0, 0));
        } else {
            float offset = itemSize * 0.5f;
            if (mScroll.panel.clipping == UIDrawCall.Clipping.SoftClip) offset -= mScroll.panel.clipSoftness.y;
            ResetChildPositions(new Vector3(0, offset, 0));
        }
	}

    //--------------------------------------------------
	// 名前で並び直し
	//--------------------------------------------------
	[ContextMenu("Sort Alphabetically")]
    public void SortAlphabetically ()
	{
	    if (!CacheScrollView()) return;

        mChildren.Clear();
        for (int i = 0; i < mTrans.childCount; ++i)
		    mChildren.Add(mTrans.GetChild(i));
	    mChildren.Sort(UIGrid.SortByName);
        ResetChildPositions(Vector3.zero);
	}

    //--------------------------------------------------
    // スクロールビューの情報をキャッシュ
    //--------------------------------------------------
    protected bool CacheScrollView ()
	{
        // Finds the nearest UIPanel among the parents and expects the scroll view on that same
        // object; any other movement returns false and leaves mHorizontal unchanged.
        mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel.GetComponent<WLUIVrScrollView>();
        if (mScroll == null) return false;

		if (mScroll.movement == WLUIVrScrollView.Movement.Horizontal) {
            mHorizontal = true;
        } else if (mScroll.movement == WLUIVrScrollView.Movement.Vertical) {
            mHorizontal = false;
        } else {
            return false;
        }
        return true;
	}

    public WLUIVrScrollView GetScrollView()
    {
        if(mScroll == null)
            CacheScrollView();
        return mScroll;
    }

    //--------------------------------------------------
    // 子どもをすべて破棄する
    //--------------------------------------------------
    public void DestroyAllChild()
    {
        // Each child is unparented before Destroy, which is deferred to the end of the frame, so
        // it leaves childCount at once; the second loop then clears any untracked children,
        // walking backwards because unparenting shrinks the list.
        for(int i=0,imax=mChildren.Count;i<imax;++i) {
            var tr = mChildren[i];
            tr.parent = null;
            var obj = tr.gameObject;
            mChildren[i] = null;
            tr = null;
            GameObject.Destroy(obj);
        }
        mChildren.Clear();
        
        for(int i=gameObject.transform.childCount-1;i >=0;--i) {
            var tr = gameObject.transform.GetChild(i);
            tr.parent = null;
            tr.gameObject.SetActive(false);
            GameObject.Destroy(tr.gameObject);
        }
    }
    
    //--------------------------------------------------
	// 子どもたちの並置
	//--------------------------------------------------
    void ResetChildPositions (Vector2 org)
	{
        // Child i goes to org + i * itemSize along x, or org.y - i * itemSize downward, and is
        // refreshed so its content matches its new index.
        mLastCenter = Vector3.zero;
		for(int i=0,imax=mChildren.Count; i<imax; ++i) {
		    var t = mChildren[i];
            t.localPosition = 
                mHorizontal ? 
                    new Vector3(org.x + i * itemSize, 0, 0) :
                    new Vector3(0, org.y - i * itemSize, 0);
            UpdateItem(t, i);
		}
	}

    //--------------------------------------------------
    // スクロールビューの移動範囲を調整
    //--------------------------------------------------
    public void ResetScrollBounds()
    {
        // Does nothing unless a WLUIVrScrollBounds sits on this same object.
        var scrollBounds = gameObject.GetComponent<WLUIVrScrollBounds>();
        if(scrollBounds)
            scrollBounds.Reset();
    }

    //--------------------------------------------------
    // スクロールビューの移動範囲を計算
    //--------------------------------------------------
    public Vector2 CalcScrollBounds()
    {
        // Returns the content length along the scroll axis, at least the clip size minus softness
        // on both sides minus 2; clip width 500, softness 4 and 3 items of 100 give (490, 0),
        // while 10 items give (1000, 0).
        if(mScroll == null)
            return new Vector2(0,0);

        if (mHorizontal) {
            float w = mScroll.panel.baseClipRegion.z;
            if (mScroll.panel.clipping == UIDrawCall.Clipping.SoftClip) w -= mScroll.panel.clipSoftness.x * 2;
            w -= 2;
            float tw = ItemNum * itemSize;
            if (tw < w) tw = w;
            return new Vector2(tw, 0);
        }
        else {
            float h = mScroll.panel.baseClipRegion.w;
            if (mScroll.panel.clipping == UIDrawCall.Clipping.SoftClip) h -= mScroll.panel.clipSoftness.y * 2;
            h -= 2;
            float th = ItemNum * itemSize;
            if (th < h) th = h;
            return new Vector2(0, th);
        }
    }

    //--------------------------------------------------
    // ラップ可能かどうか調べて、更新
    //--------------------------------------------------
    public void WrapContent ()
	{
        WrapContentInternal(0);
    }
    /// <summary>
    /// depth limits recursion to one extra pass after a jump re-layout.
    /// </summary>
    public void WrapContentInternal (int depth)
	{
		// extents is half the span of all children and edgeVal the full span a wrapped child
		// jumps; 6 children at 100 give extents 300 and edgeVal 600.
		float extents = itemSize * mChildren.Count * 0.5f;
		// Corners are moved into this transform's space so they compare directly with child local
		// positions; the centre is the midpoint of corners 0 and 2.
		Vector3[] corners = mPanel.worldCorners;
	    for(int i=0;i<4;i++) {
		    Vector3 v = corners[i];
		    v = mTrans.InverseTransformPoint(v);
		    corners[i] = v;
		}
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

        bool allWithinRange = true;
	    float edgeVal = extents * 2;

	    if (mHorizontal)
		{
			float ext2 = itemSize;
			float min = corners[0].x - ext2;
			float max = corners[2].x + ext2;
            // Half the clip width minus softness plus half an item; when this exceeds extents the
            // children cannot fill the view, so wrapping is skipped and all stay active (clip 500,
            // item 100 gives 300, beyond the 250 extents of 5 children).
            float hw = mScroll.panel.baseClipRegion.z * 0.5f;
            if (mScroll.panel.clipping == UIDrawCall.Clipping.SoftClip) hw -= mScroll.panel.clipSoftness.x;
            hw += itemSize * 0.5f;

            bool cullingChildren = false;
            if (hw > extents) cullingChildren = true;

            // With centre 420, hw 300 and itemSize 100 this is RoundToInt(1.2) = 1.
            m_itemTopIndex = Mathf.RoundToInt((center.x - hw) / itemSize);
            int fillNum = (int)((hw + itemSize - 1) / itemSize);
            if (fillNum > m_itemNum) fillNum = m_itemNum;
            int activeNum = 0;
		    for(int i=0,imax=mChildren.Count; i<imax; ++i) {
				var t = mChildren[i];
				float distance = t.localPosition.x - center.x;

                // A child more than extents behind the centre moves forward by edgeVal; if its new
                // index falls outside minIndex..maxIndex it stays put and allWithinRange turns
                // false.
                if (distance < -extents && !cullingChildren) {
					var pos = t.localPosition;
					pos.x += edgeVal;
					distance = pos.x - center.x;
                    var wrapIndex = Mathf.RoundToInt(pos.x / itemSize);
                    if(minIndex == maxIndex || (minIndex <= wrapIndex && wrapIndex <= maxIndex)) {
                        t.localPosition = pos;
					    UpdateItem(t, i);
                    }
                    else {
                        allWithinRange = false;
                    }
				}
                else if (distance > extents && !cullingChildren) {
					var pos = t.localPosition;
					pos.x -= edgeVal;
					distance = pos.x - center.x;
                    var wrapIndex = Mathf.RoundToInt(pos.x / itemSize);
                    if(minIndex == maxIndex || (minIndex <= wrapIndex && wrapIndex <= maxIndex)) {
                    	t.localPosition = pos;
					    UpdateItem(t, i);
                    }
                    else {
                        allWithinRange = false;
                    }
				}
                else if (mFirstTime) UpdateItem(t, i);

                if (cullContent)
                {
                    distance += mPanel.clipOffset.x - mTrans.localPosition.x;
                    // A pressed child keeps its active state; otherwise it is shown on the first
                    // pass, when wrapping is off, or while inside the widened min..max range.
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (mFirstTime || cullingChildren || (distance > min && distance < max)), false);
                    if (t.gameObject.activeSelf)
                        ++activeNum;
                }
                else
                {
                    distance += mPanel.clipOffset.x - mTrans.localPosition.x;
                    if (distance > min && distance < max) ++activeNum;
                }
			}

            // When the centre moved further than edgeVal since the last pass, single wraps cannot
            // catch up, so the children are re-laid around the new centre and one more pass runs;
            // with itemSize 100, extents 300 and centre 2050 the origin is 2100 - 300 = 1800,
            // clamped to 0..ItemNum*100-300.
            if(!mFirstTime && Mathf.Abs(center.x-mLastCenter.x) > edgeVal && depth==0)
            {
                int w = (int)(extents % itemSize);
                float offset = ((int)(center.x / itemSize) + 1) * itemSize - w;
                var supplyPos = new Vector3(offset, 0, 0) + new Vector3(-extents, 0, 0);
                supplyPos.x = Mathf.Clamp(supplyPos.x, 0, itemSize * ItemNum - extents);
                ResetChildPositions(supplyPos);
                mLastCenter = center;
                WrapContentInternal(1);
            }
        }
        else
        {
			// Vertically the margin is two items, no half item is added to hh, and the low-side
			// test fires one item earlier at -extents + itemSize.
			float ext2 = itemSize * 2;
			float min = corners[0].y - ext2;
			float max = corners[2].y + ext2;
            float hh = mScroll.panel.baseClipRegion.w * 0.5f;
            if (mScroll.panel.clipping == UIDrawCall.Clipping.SoftClip) hh -= mScroll.panel.clipSoftness.y;

            bool cullingChildren = false;
            if (hh > extents) cullingChildren = true;

            int activeNum = 0;
		    for(int i=0,imax=mChildren.Count; i<imax; ++i) {
				var t = mChildren[i];
				float distance = t.localPosition.y - center.y;

                if (distance < -extents + itemSize && !cullingChildren) {
					var pos = t.localPosition;
					pos.y += edgeVal;
					distance = pos.y - center.y;
                    // Items run downward, so the index is -y / itemSize.
                    var wrapIndex = Mathf.RoundToInt(-pos.y / itemSize);
                    if(minIndex == maxIndex || (minIndex <= wrapIndex && wrapIndex <= maxIndex)) {
                        t.localPosition = pos;
					    UpdateItem(t, i);
                    }
                    else {
                        allWithinRange = false;
                    }
				}
                else if (distance > extents && !cullingChildren) {
					var pos = t.localPosition;
					pos.y -= edgeVal;
					distance = pos.y - center.y;
                    var wrapIndex = Mathf.RoundToInt(-pos.y / itemSize);
                    if(minIndex == maxIndex || (minIndex <= wrapIndex && wrapIndex <= maxIndex)) {
                    	t.localPosition = pos;
					    UpdateItem(t, i);
                    }
                    else {
                        allWithinRange = false;
                    }
				}
                else if (mFirstTime) UpdateItem(t, i);

                if (cullContent)
                {
                    distance += mPanel.clipOffset.y - mTrans.localPosition.y;
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (mFirstTime || cullingChildren || (distance + itemSize / 2 > min && distance - itemSize / 2 < max)), false);
                    if (t.gameObject.activeSelf)
                        ++activeNum;
                }
                else
                {
                    distance += mPanel.clipOffset.y - mTrans.localPosition.y;
                    if (distance > min && distance < max) ++activeNum;
                }
			}

            // Mirrors the horizontal jump recovery, clamping the origin to
            // -itemSize*ItemNum+extents..0.
            if(!mFirstTime && Mathf.Abs(center.y-mLastCenter.y) > edgeVal && depth==0)
            {
                int w = (int)(extents % itemSize);
                float offset = ((int)(center.y / itemSize) + 1) * itemSize + w;
                var supplyPos = new Vector3(0, offset, 0) + new Vector3(0, extents, 0);
                supplyPos.y = Mathf.Clamp(supplyPos.y, -itemSize * ItemNum + extents, 0);
                ResetChildPositions(supplyPos);
                mLastCenter = center;
                WrapContentInternal(1);
            }
        }
        mLastCenter = center;

        // Any refused wrap at the ends of the index range makes the scroll view restrict its
        // content within the panel.
        mScroll.restrictWithinPanel = !allWithinRange;
    }

    private void OnValidate()
    {
        // Keeps maxIndex no lower than minIndex when edited in the inspector.
        if(maxIndex < minIndex)
            maxIndex = minIndex;
        if(minIndex > maxIndex)
            maxIndex = minIndex;
    }

	// レイアウトに反映
    protected virtual void UpdateItem (Transform item, int index)
	{
        if(onInitializeItem != null) {
            // Any movement other than Vertical takes the index from x; an inactive item is
            // activated before the callback so the callback works on a live object.
            int realIndex = mScroll.movement == WLUIVrScrollView.Movement.Vertical ? 
                Mathf.RoundToInt(-item.localPosition.y/itemSize) : 
                Mathf.RoundToInt(+item.localPosition.x/itemSize);
            if(!item.gameObject.activeSelf) 
                NGUITools.SetActive(item.gameObject, true, false);
            onInitializeItem(item.gameObject, index, realIndex);
        }
	}
    private void DefOnInitializeItem(GameObject go, int index, int realIndex)
    {
        var row = go.GetComponent<WLUIVrItem>();
        if(row != null) row.OnUpdateItem(go.transform, realIndex);
    }

    //--------------------------------------------------
    // 更新
    //--------------------------------------------------
    public void UpdateAllItems()
    {
        // Forces a pass that refreshes and shows every child, then restores normal wrapping.
        mFirstTime = true;
        WrapContent();
        mFirstTime = false;
    }

    //--------------------------------------------------
    // セットアップの開始
    //--------------------------------------------------
    public int SetupItemBegin(int num, int size, out bool bScroll)
    {
        bScroll = false;
        if(mScroll == null) {
            CacheScrollView();
            if(mScroll == null) return 0;
        }

        // With clip height 500 and size 100, 20 items scroll and need (599 / 100) + 2 = 7
        // children, while 3 items fit, so 5 is capped to 3 and dragging is disabled.
        float size2 = mHorizontal ? mScroll.panel.baseClipRegion.z : mScroll.panel.baseClipRegion.w;
        bScroll = num * size > size2;
        int topNum = (int)(size2 / size);
        if(bScroll) topNum = (int)((size2 + size - 1) / size) + 2;
        if (topNum >= num) topNum = num;
        mScroll.disableDragMove = !bScroll;
        mScroll.ResetPosition();
        itemSize = size;

        return topNum;
    }

    //--------------------------------------------------
    // セットアップの終了
    //--------------------------------------------------
    public void SetupItemEnd(int num, int size, bool bScroll)
    {
        if(mScroll == null) {
            CacheScrollView();
            if(mScroll == null) return;
        }
        // Sets the full index range 0..num-1, recomputes bounds, lays children out from the origin
        // and updates the scroll bars.
        ItemNum = num;
        maxIndex = num - 1;
        minIndex = 0;
        ItemTopIndex = 0;

        ResetScrollBounds();

        // 並べ直す
        SortBasedOnScrollMovement();

        mScroll.UpdateScrollbars(true);
        mScroll.ResetScrollbars(bScroll);
    }
}
