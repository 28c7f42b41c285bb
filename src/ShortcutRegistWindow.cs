/*
 * Popup for choosing a shortcut slot to register into, across four switchable palettes. Awake
 * collects the child ShortcutRegistIcon slots by index and hides the window. init shows it,
 * anchors it beside a parent object and selects a palette, which refreshes all eight icons from
 * the shortcut manager. Clicking a slot reports the palette, the slot index and the registId given
 * to init through the callback, then closes the window; clicking the mask closes it without a
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using belmelin;

public class ShortcutRegistWindow : MonoBehaviour {
	[SerializeField]
	private UIGrid m_grid = null;
    [SerializeField]
    private UISprite m_windowSprite = null;
	[SerializeField]
	private UISprite m_infoSprite = null;
	[SerializeField]
	private UILabel m_infoLabel = null;
	[SerializeField]
	private UISprite m_switchSprite = null;
	[SerializeField]
	private UILabel m_titleLabel = null;
    [SerializeField]
    private int m_depth = 100;

    private const string BUTTON_ON_SPRITE_NAME = "SHORTCUT_CH_REGISTER_BASE";
    private const string BUTTON_OFF_SPRITE_NAME = "SHORTCUT_CH_REGISTER_BASE_OFF";

    /// <summary>
    /// Indexed by slot number; Awake must fill all eight slots, since setIcon dereferences every
    /// entry.
    /// </summary>
    private ShortcutRegistIcon[] m_registIcon = new ShortcutRegistIcon[8];
	/// <summary>
	/// Palette currently shown, 0 to 3; it is kept across openings, so init with switchNo -1
	/// reopens the same palette.
	/// </summary>
	private int m_activeSwitch;
	private int m_registId;


	private System.Action<int, int, int> finished{get;set;}

	//---------
	// 説明文出力の表示フラグ
	private bool dispInfoFlag{get;set;}



	
	void Awake()
	{
        UIWidget window = gameObject.transform.FindChild("window").GetComponent<UIWidget>();
        window.depth = m_depth;

		List<Transform> childList = m_grid.GetChildList();
		foreach(Transform child in childList) {
			ShortcutRegistIcon icon = child.gameObject.GetComponent<ShortcutRegistIcon>();
			int no = icon.index;
			// Children with index -1 are skipped; any other index must be 0..7.
			if(no != -1) {
				m_registIcon[no] = icon;
			}
		}

        this.dispEnable = false;

		m_activeSwitch = 0;
		m_infoSprite.gameObject.SetActive(false);
		dispInfoFlag = false;

	}
	
	// Update is called once per frame
	void Update () {
		if(dispInfoFlag) {
			// Shown on the first Update after dispInfoFlag is set, then left alone.
			if(m_infoSprite.gameObject.activeSelf == false) {
				m_infoSprite.gameObject.SetActive(true);
			}
		}
	}

	//-----------------

	public void init(GameObject parent, int switchNo, int registId, string msg, string title)
	{
		this.dispEnable = true;
		this.setPos(parent);	// ウインドウ座標設定
		m_registId = registId;
		if(switchNo == -1) {
			this.activeSwitch = m_activeSwitch;
		}
		else {
			this.activeSwitch = switchNo;
		}
		if(msg != null && msg.Length != 0) {
			m_infoLabel.text = msg;
		}
		else {
			// setPos has just set dispInfoFlag, so this order lets an empty message keep the info
			// box hidden.
			m_infoSprite.gameObject.SetActive(false);
			dispInfoFlag = false;
		}
		m_titleLabel.text = title;
	}

	private void exit()
	{
		this.dispEnable = false;
	}

	public bool dispEnable {
		get {
            return gameObject.activeSelf;
		}
		set {
			gameObject.SetActive(value);
		}
	}

	//-----------------

	// ウインドウポジションの修正
	public void setPos(GameObject parent)
	{
        // 親ウィンドウに合わせた座標を算出する
        m_windowSprite.leftAnchor.target = parent.transform;
        m_windowSprite.rightAnchor.target = parent.transform;
        m_windowSprite.topAnchor.target = parent.transform;
        m_windowSprite.bottomAnchor.target = parent.transform;

        // Width and height are read before the anchors change. The window's right edge is placed
        // on the parent's left edge and the window is centred vertically on the parent, so a
        // 300x200 window gets offsets -300/0 horizontally and -100/+100 around the parent's
        // middle.
        int leftAbsolute = m_windowSprite.width;
        int topAndBottomAbsolute = m_windowSprite.height;

        m_windowSprite.leftAnchor.relative = 0.0f;
        m_windowSprite.leftAnchor.absolute = -leftAbsolute;
        m_windowSprite.rightAnchor.relative = 0.0f;
        m_windowSprite.rightAnchor.absolute = 0;
        m_windowSprite.bottomAnchor.relative = 0.5f;
        m_windowSprite.bottomAnchor.absolute = -topAndBottomAbsolute/2;
        m_windowSprite.topAnchor.relative = 0.5f;
        m_windowSprite.topAnchor.absolute = +topAndBottomAbsolute/2;
        // ResetAnchors then UpdateAnchors applies the new targets at once, so the localPosition
        // check below sees the new position.
        m_windowSprite.ResetAnchors();
        m_windowSprite.UpdateAnchors();

        //位置の調整
        if(m_windowSprite.transform.localPosition.y > 0)
        {
            // A window above y 0 uses the negative offsets -160..-96 for the info box, otherwise
            // +100..+164; both spans are 64 units.
            m_infoSprite.bottomAnchor.absolute = -160;
            m_infoSprite.topAnchor.absolute = -96;
        }
        else
        {
            m_infoSprite.bottomAnchor.absolute = +100;
            m_infoSprite.topAnchor.absolute = +164;
        }


        // 説明文を非表示にして再描画の時に説明欄がフリッカーしないようにする
        m_infoSprite.gameObject.SetActive(false);
		dispInfoFlag = true;
	}

	// スイッチ設定
	public int activeSwitch
	{
		set {
			// Palette 0 shows SHORTCUT_CH_REGISTER_NUM_1; the icons are refreshed before
			// m_activeSwitch changes.
			m_switchSprite.spriteName = "SHORTCUT_CH_REGISTER_NUM_" + (value + 1);
			setIcon(value);
			m_activeSwitch = value;
		}
	}

	private void setIcon(int palletNo)
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		for(int index=0 ; index<m_registIcon.Length ; index++) {
			int no = m_registIcon[index].index;
			GuiImageIndex.IMAGE_NO iconNoIndex = gameDataSet.m_MainUI.m_shortcutManager2.getShortcutIcon(palletNo, no);
			string iconSprite = string.Empty;
			// NOSUBSTANCE_START means no shortcut, which leaves an empty name so the slot shows
			// its number.
			if(iconNoIndex != GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START) {
				iconSprite = GuiImage.getItemIconSpriteName((int)iconNoIndex);
			}
			// Every slot gets the same palette number sprite.
			m_registIcon[index].setIcon(iconSprite, "SHORTCUT_REGISTER_NUM_" + (palletNo + 1));
		}
	}

	public void OnClickScreenMask() {
		// ウインドウ削除
        this.exit();
	}

	// スイッチボタン押下
	public void OnClickSwitch1() {
		this.activeSwitch = 0;
	}
	public void OnClickSwitch2() {
		this.activeSwitch = 1;
	}
	public void OnClickSwitch() {
		int setIdx = m_activeSwitch + 1;
		// Cycles through the four palettes, with 3 wrapping to 0.
		if(setIdx >= 4) { setIdx = 0; }
		this.activeSwitch = setIdx;
	}

	// コールバック関数をセット
	public System.Action<int, int, int> finishedFunc {
		set {
            this.finished = value;
		}
	}

	// アイコンボタン押下
	public void OnClickIcon(int no) 
    {
		if(finished != null) {
			// The same callback receives the slot index from ShortcutRegistIcon.OnClickIcon.
			finished(m_activeSwitch, no, m_registId);
		}
		else {
			Utilwl3d.log(4, "ShortcutRegistWindow: finishedFunc error!");
		}
		
		// ウインドウ削除
		this.exit();
	}
}
