/*
 * Drives the character-select screen. Most labels, buttons and slot bars exist twice, once in each
 * of two parallel layouts at index 0 and 1, and each setter writes both copies. The class switches
 * between normal and challenge-map mode and swaps the 3D model and map background shown by a
 * CharaViewRenderBG. Taps are forwarded to a ModeCharaSel2 (m_cs2), which calls back into the
 * Set/Show methods. Awake builds the slot-bar pairs and lays out the UI. Start fetches GameDataSet
 * and SendMessage from InstanceManager, so anything reading m_iGDS or m_sendMessage needs Start to
 * have run.
 */
using misaRex;
using eko3DEngine;
using util;
using wrap;
using UnityEngine;
using mainMode;
using System;

public class CharacterSelectControl : MonoBehaviour
{
	/// <summary>
	/// Derived in SetUIByMode: DragonTower when GameDataSet reports challenge-map mode, otherwise
	/// Normal (also when GameDataSet is not yet fetched).
	/// </summary>
	public enum GameMode
	{
		Normal = 0,
		DragonTower = 1,
		Max = 2,
	}

	[SerializeField]
	private GameObject[] m_bgObject;

	[SerializeField]
	private UIWidget m_background;

	[SerializeField]
	private UITexture[] m_backgroundTex;

	[SerializeField]
	private CharaSlotBar[] m_charaSlotBarsP;

	[SerializeField]
	private CharaSlotBar[] m_charaSlotBarsL;

	/// <summary>
	/// Jagged pair built in Awake: index 0 holds m_charaSlotBarsP and index 1 m_charaSlotBarsL, so
	/// slot methods write the same index into both.
	/// </summary>
	private CharaSlotBar[][] m_charaSlotBars;

	public CharaViewRenderBG m_charaViewRenderBG;

	[SerializeField]
	private GameObject[] m_charaView = new GameObject[2];

	[SerializeField]
	private UILabel[] m_placeLabel;

	[SerializeField]
	private GameObject[] m_modeSwitch;

	[SerializeField]
	private UILabel[] m_modeSwitchLabel;

	[SerializeField]
	private UILabel[] m_connectIdLabel;

	[SerializeField]
	private GameObject[] m_serverButton;

	[SerializeField]
	private UILabel[] m_serverName;

	[SerializeField]
	private UILabel[] m_serverStatus;

	[SerializeField]
	private ServerListItem[] m_recommendServerButton;

	[SerializeField]
	private UILabel[] m_recommendServerName;

	[SerializeField]
	private UILabel[] m_recommendServerStatus;

	[SerializeField]
	private GameObject m_mask;

	[SerializeField]
	private CommonHelpWindowControl m_exitDialog;

	[SerializeField]
	private GameObject[] m_deleteWindows;

	[SerializeField]
	private UILabel m_delWinLabel1;

	[SerializeField]
	private UIButton m_delWinButton1;

	[SerializeField]
	private UIToggle m_delWinToggle1;

	[SerializeField]
	private UILabel m_delWinLabel2;

	[SerializeField]
	private UILabel m_delWinLabel3;

	[SerializeField]
	private UILabel m_delWinLabel4;

	[SerializeField]
	private GameObject m_delWinKurukuru;

	[SerializeField]
	private GameObject m_delWinDownCursor;

	public GameObject[] m_exitButton;

	public GameObject[] m_gameCenterButton;

	public GameObject[] m_takeoverButton;

	public GameObject[] m_deleteButton;

	public UILabel[] m_startButtonLabel;

	private misaRex.SendMessage m_sendMessage;

	private GameDataSet m_iGDS;

	private GameObject m_uiRoot;

	public ModeCharaSel2 m_cs2;

	/// <summary>
	/// Seconds since the last layout request, where a negative value means idle. Update counts it
	/// up and at one second runs UpdateUI once, then parks it at -1.
	/// </summary>
	private float m_resoTimer;

	private CharacterSelectControl.GameMode m_gameMode;

	public CharacterSelectControl.GameMode SelectedGameMode
	{
		get
		{
			return this.m_gameMode;
		}
	}

	private void Awake()
	{
		this.m_uiRoot = GameObject.Find("UI Root");
		// Must exist before UpdateUI and before any SetCharacterSlot call, which checks it for
		// null.
		this.m_charaSlotBars = new CharaSlotBar[][]
		{
			this.m_charaSlotBarsP,
			this.m_charaSlotBarsL
		};
		this.UpdateUI();
		this.m_resoTimer = 0f;
	}

	private void Start()
	{
		this.SetAnchor(this.m_background, this.m_uiRoot);
		this.SetBackGround();
		// m_iGDS and m_sendMessage are set only from here on; ChangeGameMode, TapExitYes and the
		// notify helpers use them without null checks.
		this.m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		this.m_sendMessage = (misaRex.SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
		UILabel modeLabel = this.m_modeSwitchLabel[0];
		// Message 1740 is shown in challenge-map mode and 1739 otherwise, the same choice
		// SetUIByMode makes.
		string text = Util.getGameMessage((!this.m_iGDS.isChallengeMapMode()) ? 1739 : 1740).ToString();
		this.m_modeSwitchLabel[1].text = text;
		modeLabel.text = text;
		// Takeover buttons appear only when a migration URL has been set.
		this.m_takeoverButton[0].SetActive(this.m_iGDS.strMigrationURL != null);
		this.m_takeoverButton[1].SetActive(this.m_iGDS.strMigrationURL != null);
		this.m_exitButton[0].transform.parent.gameObject.SetActive(true);
		this.m_exitButton[1].transform.parent.gameObject.SetActive(true);
		this.m_gameCenterButton[0].transform.parent.gameObject.SetActive(false);
		this.m_gameCenterButton[1].transform.parent.gameObject.SetActive(false);
		// Passing false keeps the map background off until a filled slot or SetPlaceImage turns it
		// on.
		this.SetUIByMode(false);
		this.UpdateUI();
	}

	public void SetGameCenterButton(bool f)
	{
	}

	private void Update()
	{
		// Example: after RotateSetting at t=0 with 0.02 s frames, the 50th frame brings the timer
		// to 1.0, UpdateUI runs, and the timer becomes -1 so nothing more happens until the next
		// reset.
		if (this.m_resoTimer >= 0f)
		{
			this.m_resoTimer += Time.deltaTime;
			if (this.m_resoTimer >= 1f)
			{
				this.m_resoTimer = -1f;
				this.UpdateUI();
			}
		}
	}

	public void ChangeGameMode()
	{
		// Sends an action notify with type 23 before flipping the mode. The refresh then passes
		// mapFlag true exactly when the new mode is normal, so the map background comes back when
		// leaving challenge mode.
		this.clientAccountActionNotify(23, 0, 0, 0, new wrap.String(), new wrap.String());
		this.m_iGDS.setChallengeMapMode(!this.m_iGDS.isChallengeMapMode());
		this.SetUIByMode(!this.m_iGDS.isChallengeMapMode());
	}

	/// <summary>
	/// mapFlag only matters in Normal mode; in DragonTower the map background is always disabled.
	/// </summary>
	public void SetUIByMode(bool mapFlag = false)
	{
		if (this.m_iGDS != null && this.m_iGDS.isChallengeMapMode())
		{
			this.m_gameMode = CharacterSelectControl.GameMode.DragonTower;
		}
		else
		{
			this.m_gameMode = CharacterSelectControl.GameMode.Normal;
		}
		this.m_bgObject[0].SetActive(this.m_gameMode == CharacterSelectControl.GameMode.Normal);
		this.m_bgObject[1].SetActive(this.m_gameMode == CharacterSelectControl.GameMode.DragonTower);
		this.m_charaViewRenderBG.EnableMapBG(this.m_gameMode == CharacterSelectControl.GameMode.Normal && mapFlag);
		this.m_charaViewRenderBG.UpdateMapBGPosition();
		if (this.m_gameMode != CharacterSelectControl.GameMode.Normal)
		{
			UILabel towerLabel = this.m_modeSwitchLabel[0];
			string text = Util.getGameMessage(1740).ToString();
			this.m_modeSwitchLabel[1].text = text;
			towerLabel.text = text;
		}
		else
		{
			UILabel normalLabel = this.m_modeSwitchLabel[0];
			string text = Util.getGameMessage(1739).ToString();
			this.m_modeSwitchLabel[1].text = text;
			normalLabel.text = text;
		}
		// Same condition as m_gameMode: material 0 when GameDataSet is missing or not in challenge
		// mode, otherwise material 1.
		this.m_charaViewRenderBG.m_bgControl.m_mapQuad.GetComponent<MeshRenderer>().material = this.m_charaViewRenderBG.m_bgControl.m_bgMaterials[(this.m_iGDS == null || !this.m_iGDS.isChallengeMapMode()) ? 0 : 1];
	}

	public void EnableModeSwitch(bool f)
	{
		this.m_modeSwitch[0].SetActive(f);
		this.m_modeSwitch[1].SetActive(f);
	}

	public void AttachModel(EKOPlayerCharacter model)
	{
		// The previous model is only deactivated, not destroyed; a null model leaves the current
		// one attached.
		if (this.m_charaViewRenderBG != null && model != null)
		{
			EKOPlayerCharacter eKOPlayerCharacter = this.m_charaViewRenderBG.DetachModel();
			if (eKOPlayerCharacter != null)
			{
				eKOPlayerCharacter.setActiveUnity(false);
			}
			model.setActiveUnity(true);
			this.m_charaViewRenderBG.AttachModel(model);
		}
	}

	public void DetachModel()
	{
		if (this.m_charaViewRenderBG != null)
		{
			EKOPlayerCharacter eKOPlayerCharacter = this.m_charaViewRenderBG.DetachModel();
			if (eKOPlayerCharacter != null)
			{
				eKOPlayerCharacter.setActiveUnity(false);
			}
		}
	}

	public void EnableViewModel(bool flag)
	{
		this.m_charaViewRenderBG.Enable = flag;
		// Enable is assigned every call, but SetActive runs only when the active state differs.
		if (this.m_charaViewRenderBG.gameObject.activeSelf != flag)
		{
			this.m_charaViewRenderBG.gameObject.SetActive(flag);
		}
	}

	public void SetCharacterSlot(int index, string name, int classId, int level, bool selected)
	{
		// index is bounds-checked against the first array only, so the second must be at least as
		// long.
		if (this.m_charaSlotBars != null && this.m_charaSlotBars[0].Length > index && index >= 0)
		{
			// All three sentinels together (null name, classId -1, level -1) mark an empty slot:
			// bars show only the selection state and the map background is hidden.
			if (name == null && classId == -1 && level == -1)
			{
				this.m_charaSlotBars[0][index].SetParam(selected);
				this.m_charaSlotBars[1][index].SetParam(selected);
				this.m_charaViewRenderBG.EnableMapBG(false);
			}
			else
			{
				this.m_charaSlotBars[0][index].SetParam(name, classId, level, selected);
				this.m_charaSlotBars[1][index].SetParam(name, classId, level, selected);
				this.m_charaViewRenderBG.EnableMapBG(true);
			}
		}
	}

	public void SetPlaceLabel(string s)
	{
		this.m_placeLabel[0].text = s;
		this.m_placeLabel[1].text = s;
	}

	/// <summary>
	/// Zone id whose texture is currently on the map background; -1 makes the first SetPlaceImage
	/// call load.
	/// </summary>
	private int m_bgZoneId = -1;

	public void SetPlaceImage(int zoneId)
	{
		// Zone 8001 is handled as 2001 for both conversion and caching.
		if (zoneId == 8001)
		{
			zoneId = 2001;
		}
		int num = CAutoGreeting.convertZoneId(zoneId);
		this.m_charaViewRenderBG.EnableMapBG(this.m_iGDS != null && !this.m_iGDS.isChallengeMapMode());
		// The cache keys on the remapped zoneId, not the converted num; for a converted id of 12
		// the path becomes "map2D/map_12".
		if (this.m_bgZoneId != zoneId)
		{
			string path = "map2D/map_<MAPID>".Replace("<MAPID>", string.Empty + num);
			Texture2D mainTexture = Resources.Load(path) as Texture2D;
			if (this.m_charaViewRenderBG.m_mapBG != null)
			{
				// Writing sharedMaterial changes the texture for every renderer using that
				// material. A missing resource loads as null and clears the texture, yet the zone
				// is still cached.
				this.m_charaViewRenderBG.m_mapBG.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = mainTexture;
			}
			this.m_bgZoneId = zoneId;
		}
	}

	/// <summary>
	/// These overloads fill in defaults, characterId -1 and here also an empty name, before
	/// forwarding to SendMessage.
	/// </summary>
	private void clientAccountActionNotify(int type, int param2, int param3, int param4, wrap.String paramS1, wrap.String memo)
	{
		int characterId = -1;
		wrap.String name = new wrap.String(string.Empty);
		this.m_sendMessage.clientAccountActionNotify(type, characterId, name, param2, param3, param4, paramS1, memo);
	}

	private void clientAccountActionNotify(int type, wrap.String name, int param2, int param3, int param4, wrap.String paramS1, wrap.String memo)
	{
		int characterId = -1;
		this.m_sendMessage.clientAccountActionNotify(type, characterId, name, param2, param3, param4, paramS1, memo);
	}

	private void clientAccountActionNotify(int type, int characterId, wrap.String name, int param2, int param3, int param4, wrap.String paramS1, wrap.String memo)
	{
		this.m_sendMessage.clientAccountActionNotify(type, characterId, name, param2, param3, param4, paramS1, memo);
	}

	public void TapRecommend()
	{
		this.m_cs2.TapRecommendGame();
	}

	public void TapExit()
	{
		// While the mask is active, for example behind a delete window or after SetMask(true), the
		// exit dialog does not open.
		if (!this.m_mask.activeSelf)
		{
			this.m_exitDialog.gameObject.SetActive(true);
			this.m_exitDialog.Open(null, null, Util.getGameMessage(227).ToString(), CommonHelpWindowControl.Transition.Scale, true);
		}
	}

	public void TapExitYes()
	{
		this.m_exitDialog.TapCloseButton();
		// The dialog is closed first, then app exit is requested through GameDataSet's mode
		// switch.
		this.m_iGDS.setGameMode(GameDataSet.GAMEMODE.APP_EXIT, "keyEventAppExitConfirm");
	}

	public void TapGameCenter()
	{
		this.m_cs2.TapGameCenter();
	}

	public void TapOption()
	{
		if (!this.m_mask.activeSelf)
		{
			this.m_cs2.TapOption();
		}
	}

	public void TapInfo()
	{
		this.m_cs2.TapInfo();
	}

	public void TapTakeover()
	{
		this.m_cs2.TapTakeover();
	}

	public void TapCharacterSlotBar(int index)
	{
		this.m_cs2.TapCharacterSlotBar(index);
	}

	public void TapDelete()
	{
		this.m_cs2.TapDelete();
	}

	public void ShowDeleteButton(bool f)
	{
		this.m_deleteButton[0].SetActive(f);
		this.m_deleteButton[1].SetActive(f);
	}

	public void ShowPlace(bool f)
	{
		this.m_placeLabel[0].transform.parent.parent.gameObject.SetActive(f);
		this.m_placeLabel[1].transform.parent.parent.gameObject.SetActive(f);
	}

	public void SetConnectIdLabel(string str)
	{
		if (str == null)
		{
			this.m_connectIdLabel[0].gameObject.SetActive(false);
			this.m_connectIdLabel[1].gameObject.SetActive(false);
		}
		else
		{
			this.m_connectIdLabel[0].text = str;
			this.m_connectIdLabel[0].gameObject.SetActive(true);
			this.m_connectIdLabel[1].text = str;
			this.m_connectIdLabel[1].gameObject.SetActive(true);
		}
	}

	public void TapChangeServer()
	{
		this.m_cs2.TapChangeServer();
	}

	/// <summary>
	/// scale is applied uniformly to both server-name labels. Condition 0 shows message 1735 with a
	/// blue outline, and 1 or 2 show 1736 with red. Any other value blanks the text but keeps the
	/// previous outline color.
	/// </summary>
	public void SetServerButtonInfo(bool f, float scale)
	{
		this.m_serverButton[0].SetActive(f);
		this.m_serverButton[1].SetActive(f);
		if (f)
		{
			this.m_serverName[0].text = misaRex.GameDataSet.m_GameServerName.ToString();
			this.m_serverName[0].transform.localScale = Vector3.one * scale;
			this.m_serverName[1].text = misaRex.GameDataSet.m_GameServerName.ToString();
			this.m_serverName[1].transform.localScale = Vector3.one * scale;
			switch (this.m_cs2.SelectedServerCondition)
			{
			case 0:
			{
				UILabel statusLabel = this.m_serverStatus[0];
				string text = Util.getGameMessage(1735).ToString();
				this.m_serverStatus[1].text = text;
				statusLabel.text = text;
				UILabel colorLabel = this.m_serverStatus[0];
				Color color = new Color(0f, 0f, 0.56f);
				this.m_serverStatus[1].effectColor = color;
				colorLabel.effectColor = color;
				break;
			}
			case 1:
			case 2:
			{
				UILabel statusLabel = this.m_serverStatus[0];
				string text = Util.getGameMessage(1736).ToString();
				this.m_serverStatus[1].text = text;
				statusLabel.text = text;
				UILabel colorLabel = this.m_serverStatus[0];
				Color color = new Color(0.56f, 0f, 0f);
				this.m_serverStatus[1].effectColor = color;
				colorLabel.effectColor = color;
				break;
			}
			default:
			{
				UILabel statusLabel = this.m_serverStatus[0];
				string text = string.Empty;
				this.m_serverStatus[1].text = text;
				statusLabel.text = text;
				break;
			}
			}
		}
	}

	public void TapStampBook()
	{
		this.m_cs2.TapStampBook();
	}

	public void TapStartButton()
	{
		this.m_cs2.TapStartButton();
	}

	public void SetStartButtonLabel(string s)
	{
		// The chained assignment writes s into both layouts.
		this.m_startButtonLabel[0].text = (this.m_startButtonLabel[1].text = s);
	}

	public void SetMask(bool f)
	{
		this.m_mask.SetActive(f);
		if (f)
		{
			// Alpha is snapped to 0 instantly and then faded to 0.5 over 0.3 seconds, so each
			// showing fades in from transparent.
			TweenAlpha.Begin(this.m_mask, 0f, 0f);
			TweenAlpha.Begin(this.m_mask, 0.3f, 0.5f);
		}
	}

	/// <summary>
	/// A null parent leaves the anchors untouched; otherwise all four sides follow the parent and
	/// the anchors are recomputed.
	/// </summary>
	private void SetAnchor(UIWidget spr, GameObject parent)
	{
		if (parent == null)
		{
			return;
		}
		spr.leftAnchor.target = parent.transform;
		spr.rightAnchor.target = parent.transform;
		spr.topAnchor.target = parent.transform;
		spr.bottomAnchor.target = parent.transform;
		spr.ResetAnchors();
		spr.UpdateAnchors();
	}

	public void SetBackGround()
	{
		UITexture uITexture = this.m_backgroundTex[0];
		// Texture 0 becomes a square of the larger background side, anchored from the bottom; a
		// 1334x750 background gives 1334x1334.
		int num = (this.m_background.width <= this.m_background.height) ? this.m_background.height : this.m_background.width;
		uITexture.width = num;
		uITexture.height = num;
		uITexture.topAnchor.absolute = num;
		uITexture.bottomAnchor.absolute = 0;
		uITexture = this.m_backgroundTex[1];
		int num2 = this.m_background.height;
		// Texture 1 takes a 1.85 width-to-height ratio from the background height. If that is
		// narrower than the background, it is widened to full width, centred, and its height set
		// to 0.55 of the width. Example: 750 high gives 1387 wide, which is not below 1334, so
		// 1387x750. A 1000x500 background gives 925, below 1000, so 1000x550.
		uITexture.width = (int)((float)num2 * 1.85f);
		if (uITexture.width < this.m_background.width)
		{
			uITexture.width = this.m_background.width;
			uITexture.leftAnchor.absolute = -this.m_background.width / 2;
			uITexture.rightAnchor.absolute = this.m_background.width / 2;
			num2 = (int)((float)this.m_background.width * 0.55f);
			uITexture.height = num2;
			uITexture.topAnchor.absolute = num2;
			uITexture.bottomAnchor.absolute = 0;
		}
		else
		{
			uITexture.height = num2;
			uITexture.topAnchor.absolute = num2;
			uITexture.bottomAnchor.absolute = 0;
		}
		uITexture.ResetAnchors();
		uITexture.UpdateAnchors();
	}

	public void RotateSetting()
	{
		this.m_resoTimer = 0f;
		this.UpdateUI();
	}

	private void UpdateUI()
	{
		UIWidget component = base.GetComponent<UIWidget>();
		// Stretches this widget over the whole UI Root (relative 0 to 1 on both axes) before
		// resizing the backgrounds.
		component.SetAnchor(this.m_uiRoot, 0f, 0f, 1f, 1f);
		this.SetBackGround();
	}

	public void ShowDeleteWindow(int index, string message = "", bool kurukuru = false)
	{
		// A negative index closes every delete window and hides the mask; an index past the array
		// length changes nothing.
		if (index < 0)
		{
			GameObject[] deleteWindows = this.m_deleteWindows;
			for (int i = 0; i < deleteWindows.Length; i++)
			{
				GameObject gameObject = deleteWindows[i];
				gameObject.SetActive(false);
			}
			this.m_mask.SetActive(false);
		}
		else if (index < this.m_deleteWindows.Length)
		{
			GameObject gameObject2 = null;
			// Only the chosen window stays active, and it is kept for case 3.
			for (int j = 0; j < this.m_deleteWindows.Length; j++)
			{
				GameObject gameObject3 = this.m_deleteWindows[j];
				gameObject3.SetActive(j == index);
				if (j == index)
				{
					gameObject2 = gameObject3;
				}
			}
			switch (index)
			{
			case 0:
				this.m_delWinLabel1.text = message;
				// The confirm button starts disabled with the toggle cleared; TapDelWinToggle
				// enables it only while the toggle is on.
				this.m_delWinButton1.isEnabled = false;
				this.m_delWinToggle1.value = false;
				this.m_mask.SetActive(true);
				TweenAlpha.Begin(this.m_mask, 0f, 0f);
				TweenAlpha.Begin(this.m_mask, 0.2f, 0.5f);
				break;
			case 1:
				this.m_delWinLabel2.text = message;
				break;
			case 2:
				this.m_delWinLabel3.text = message;
				break;
			case 3:
				this.m_delWinLabel4.text = message;
				// While the spinner shows, the window's BoxCollider and the down cursor are turned
				// off, and both come back when it is hidden.
				this.m_delWinKurukuru.SetActive(kurukuru);
				if (gameObject2 != null)
				{
					gameObject2.GetComponent<BoxCollider>().enabled = !kurukuru;
					this.m_delWinDownCursor.SetActive(!kurukuru);
				}
				break;
			}
		}
	}

	public void TapDelWinToggle()
	{
		this.m_delWinButton1.isEnabled = this.m_delWinToggle1.value;
	}

	public void TapDelWinSelectButton1()
	{
		// The window is switched before m_cs2 is told of the choice.
		this.ShowDeleteWindow(1, string.Empty, false);
		this.m_cs2.SelectDelWinButton1();
	}

	public void TapDelWinSelectButton2()
	{
		this.ShowDeleteWindow(2, string.Empty, false);
		this.m_cs2.SelectDelWinButton2();
	}

	public void TapDelWinBackButton()
	{
		this.ShowDeleteWindow(-1, string.Empty, false);
		this.m_cs2.CancelDelWinButton();
	}

	public void TapDelWinButton3()
	{
		this.m_cs2.TapDelWinFrame();
	}

	public void ShowRecommendServer(bool f, ServerStateGetter.ServerInfo info)
	{
		// Both layouts get the same info. The slider ratio comes from m_ppct clamped to 100 and
		// divided by 100: 140 gives 1.0, 35 gives 0.35, and zero or less gives 0. States other
		// than 0, 1 and 2 get empty text.
		for (int i = 0; i < 2; i++)
		{
			this.m_recommendServerButton[i].gameObject.SetActive(f);
			if (f)
			{
				float percent = 0f;
				int m_ppct = (int)info.m_ppct;
				if (m_ppct > 0)
				{
					if (m_ppct > 100)
					{
						m_ppct = 100;
					}
					percent = (float)m_ppct / 100f;
				}
				string text = string.Empty;
				switch (info.m_state)
				{
				case 0:
					text = Util.getGameMessage(1735).ToString();
					break;
				case 1:
				case 2:
					text = Util.getGameMessage(1736).ToString();
					break;
				}
				this.m_recommendServerButton[i].setItem(info.m_serverId.ToString(), info.m_serverName.ToString(), text, percent);
			}
		}
	}

	public void TapRecommendServerButton()
	{
		this.m_cs2.TapRecommendServerButton();
	}

	/// <summary>
	/// Hides the server, recommend, delete, place, mode-switch and slot-bar containers in both
	/// layouts, plus the map background.
	/// </summary>
	public void SetReloadUI()
	{
		for (int i = 0; i < 2; i++)
		{
			this.m_serverButton[i].SetActive(false);
			this.m_recommendServerButton[i].gameObject.SetActive(false);
			this.m_deleteButton[i].SetActive(false);
			this.m_recommendServerButton[i].gameObject.SetActive(false);
			this.m_placeLabel[i].transform.parent.gameObject.SetActive(false);
			this.m_modeSwitchLabel[i].transform.parent.gameObject.SetActive(false);
			this.m_charaSlotBars[i][0].transform.parent.gameObject.SetActive(false);
		}
		this.m_charaViewRenderBG.m_mapBG.SetActive(false);
		this.m_charaViewRenderBG.EnableMapBG(false);
	}
}
