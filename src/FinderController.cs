/*
 * Shows a selectable list of finder targets with a detail pane and a start button, kept twice over
 * as a landscape layout and a portrait layout. Start builds both layouts and requests recruit
 * counts. Update re-syncs the layout when the screen rotates and drives a registration timeout.
 * The host fills the list through addList. A list panel calls changePanel to select a target.
 * tapStartButton asks for confirmation, then sends a matching request and shows a waiting box.
 * That box is turned into an error after TIMEOUT seconds unless CloseRegistering runs first. The
 * host polls isClose and isBack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using misaRex;

public class FinderController : MonoBehaviour {
	private const string DEFAULT_BG = "map2d/map_7005";
	private const float TIMEOUT = 30.0f;
	private bool m_isClose = false;
	private bool m_isBack = false;
	/// <summary>
	/// Index 0 is the landscape layout and index 1 is the portrait layout, as chosen in
	/// UpdateOrientation. Every two-element array below is parallel to this one.
	/// </summary>
	public GameObject[]  ObjLandScapePortrait;
	private bool lastRotatePortrait;

	private GameObject[] BtnStart = new GameObject[2];
	private GameObject[] FinderList = new GameObject[2];
	private GameObject[] ContentsInfo = new GameObject[2];
	private UIGrid[] listGrid = new UIGrid[2];
	private UIScrollView[] sview = new UIScrollView[2];
	private UIScrollView[] sview2 = new UIScrollView[2];
	/// <summary>
	/// Keyed by finder id. addList ignores an id that is already present.
	/// </summary>
	private Dictionary<int, FinderInfo> finderDic = new Dictionary<int, FinderInfo>();
	/// <summary>
	/// A value of -1 means nothing is selected yet. Start stays disabled until changePanel sets it.
	/// </summary>
	private int m_selectId;
	/// <summary>
	/// A negative value means no registration is pending. ShowRegistering sets it to 0, and Update
	/// counts up from there.
	/// </summary>
	private float m_time = -1.0f;
	private MessageBox2 m_mbDefault;
	private MessageBox4 m_mbRegist;
	
	[System.Serializable]
	class ControlMapper
	{
		public UIButton m_btnBack;
	}

	[SerializeField] ControlMapper[] m_ctrlMapper = new ControlMapper[2];


	void Start ()
	{
		m_selectId = -1;
		finderDic.Clear();
		GameDataSet gameData = (GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		if(gameData != null && gameData.isEnablePartyRecruit())
		{
			gameData.m_partyRecruitManager.recruitCountMapRequest(ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER);
		}
		// Both layouts start with Start disabled, a loading message with spinner in the list, and
		// a prompt in the info pane. The prompt message differs between index 1 and index 0.
		for(int i = 0; i < 2; i++)
		{
			BtnStart[i] = ObjLandScapePortrait[i].transform.Find("BtnStart").gameObject;
			FinderList[i] = ObjLandScapePortrait[i].transform.Find("List").gameObject;
			ContentsInfo[i] = ObjLandScapePortrait[i].transform.Find("Info/Parts").gameObject;
			listGrid[i] = ObjLandScapePortrait[i].transform.FindChild("List/Scroll View/Grid").gameObject.GetComponent<UIGrid>();
			BtnStart[i].GetComponent<UIButton>().isEnabled = false;
			BtnStart[i].transform.Find("Label").GetComponent<UILabel>().text = util.Util.getGameMessage(2152).ToString();
			FinderList[i].transform.FindChild("Message").gameObject.SetActive(true);
			FinderList[i].transform.FindChild("Message/KuruKuru").gameObject.SetActive(true);
			FinderList[i].transform.FindChild("Message").GetComponent<UILabel>().text = util.Util.getGameMessage(2158).ToString();
			FinderList[i].transform.parent.FindChild("TitleFrame/Label").GetComponent<UILabel>().text = util.Util.getGameMessage(2148).ToString();
			ContentsInfo[i].transform.parent.FindChild("Message").gameObject.SetActive(true);
			ContentsInfo[i].transform.parent.FindChild("Message").GetComponent<UILabel>().text = util.Util.getGameMessage(i==1 ? 2150 : 2151).ToString();
			sview[i] = FinderList[i].transform.Find("Scroll View").GetComponent<UIScrollView>();
			sview2[i] = ContentsInfo[i].transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		}
		UpdateOrientation();
	}
	
	void Update ()
	{
		// The layout is switched only when the rotation flag differs from the last applied one.
		if(miveVan.ResolutionSetting.RotateScreenNormal() != lastRotatePortrait)
			UpdateOrientation();
		// Both grids and scroll views are repositioned every frame, including the hidden layout.
		// This lets its content be ready when the screen rotates.
		for(int i = 0; i < 2; i++)
		{
			listGrid[i].Reposition();
			sview[i].contentPivot = UIWidget.Pivot.Top;
			sview[i].UpdatePosition();
			sview[i].UpdateScrollbars();
		}
		
		// Example: with 29.99 s accumulated and a frame of 0.02 s, the total reaches 30.01, which
		// is at least TIMEOUT. The timer resets to -1 and the error is shown once.
		if(m_time >= 0.0f)
		{
			m_time += Time.deltaTime;
			if(m_time >= TIMEOUT)
			{
			m_time = -1.0f;
				ShowRegistError();
			}
		}
	}
	
	public void setListMessage(string str, bool kurukuru)
	{
		for(int i = 0; i < 2; i++)
		{
			FinderList[i].transform.FindChild("Message").GetComponent<UILabel>().text = str;
			FinderList[i].transform.FindChild("Message/KuruKuru").gameObject.SetActive(kurukuru);
		}
	}
	
	private void UpdateOrientation()
	{
		lastRotatePortrait = miveVan.ResolutionSetting.RotateScreenNormal();
		int index = lastRotatePortrait ? 1 : 0;
		// sub is the other index: 0 gives 1 and 1 gives 0.
		int sub = (index + 1) & 1;
		ObjLandScapePortrait[index].SetActive(true);
		ObjLandScapePortrait[sub].SetActive(false);
		// The newly shown layout has its own toggles, so the selected panel's toggle is set again
		// there by matching its id.
		if( m_selectId != -1 ) {
			FinderPanelController[] controllers =  ObjLandScapePortrait[index].GetComponentsInChildren<FinderPanelController>();
			foreach( FinderPanelController controller in controllers ) {
				if( controller.id == m_selectId ) {
					controller.gameObject.GetComponent<UIToggle>().value = true;
					break;
				}
			}
		}
		// The scroll positions are copied from the layout being hidden, so rotating keeps the list
		// and info text at the same place.
		sview[index].verticalScrollBar.value = sview[sub].verticalScrollBar.value;
		sview2[index].verticalScrollBar.value = sview2[sub].verticalScrollBar.value;
		ContentsInfo[index].transform.FindChild("Scroll View/InfoText").GetComponent<UIWidget>().ResizeCollider();
	}
	
	public void tapCloseButton()
	{
		m_isClose = true;
	}
	
	public bool isClose()
	{
		return m_isClose;
	}
	
	public void tapBackButton()
	{
		m_isClose = true;
		m_isBack = true;
	}
	
	public bool isBack()
	{
		return m_isBack;
	}
	
	public void tapStartButton()
	{
		// Does nothing until a target is selected.
		if(m_selectId >= 0)
		{
			//直接回掉函数写这比较好
			m_mbDefault = new MessageBox2();
			m_mbDefault.Init();
			
			//messagebox2のメッセージです
			string title = string.Empty;
			string msg = string.Empty;
			string detail = string.Empty;
			
			// If building the strings throws, the error is logged and the box is still shown with
			// whatever strings were set. Unset strings stay empty.
			try
			{
				title = util.Util.getGameMessage(704).ToString();
				msg = util.Util.getGameMessage(705).ToString();

				detail = util.Util.getGameMessage(2157).ToString();
				detail = detail.Replace("@n", "\n");
				detail = detail.Replace("<TARGET_NAME>", finderDic[m_selectId].name);
			}
			catch(Exception e)
			{
				belmelin.Utilwl3d.log(misaRex.LOGLEVEL.ERROR,string.Empty + e);
			}
			
			m_mbDefault.Show(title, msg, detail);
			
			// The box is released before the result is checked, so it is freed on both YES and the
			// other answer. Only YES stores the target, sends the matching request and starts the
			// waiting box.
			m_mbDefault.callback = (MessageBox2.RESULT result) =>{
				
				//callback delete
				m_mbDefault.Release();
				m_mbDefault = null;
				
				if(result == MessageBox2.RESULT.YES)
				{
					InstanceManager im = InstanceManager.getInstance();
					GameDataSet gameData = (GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
					
					gameData.m_finderInfo.setInfo(finderDic[m_selectId]);
					gameData.m_finderWindow.sendMatchingRequest(0, m_selectId);
					ShowRegistering();
				}
			};
		}
	}
	
	public void ShowRegistering()
	{
		m_mbRegist = new MessageBox4();
		m_mbRegist.Init();
		
		string detail = string.Empty;
		try{
			detail = util.Util.getGameMessage(2161).ToString();
			detail = detail.Replace("@n", "\n");

		}
		catch(Exception e)
		{
			belmelin.Utilwl3d.log(misaRex.LOGLEVEL.ERROR,string.Empty + e);
		}
		m_mbRegist.callback = null;
		m_mbRegist.Show(null, detail);
		m_mbRegist.ShowKuruKuru(true);
		
		// Starts the timeout. Update calls ShowRegistError after TIMEOUT seconds unless
		// CloseRegistering resets the timer first.
		m_time = 0.0f;
	}
	
	public void ShowRegistError()
	{
		m_time = -1.0f;
		
		string title = string.Empty;
		string detail = string.Empty;
		
		try{
		title = util.Util.getGameMessage(1590).ToString();
		detail = util.Util.getGameMessage(2162).ToString();
		detail = detail.Replace("@n", "\n");
		}catch(Exception e){
		belmelin.Utilwl3d.log(misaRex.LOGLEVEL.ERROR,string.Empty + e);
		}
		// The existing waiting box is reused: its text changes, the spinner stops, and its button
		// now closes with f set to false.
		m_mbRegist.SetParam(title,detail);
		m_mbRegist.ShowKuruKuru(false);
		m_mbRegist.callback = () => { CloseRegistering(false); };
	}
	
	public void CloseRegistering(bool f)
	{
		m_time = -1.0f;
		m_mbRegist.Release();
		m_mbRegist = null;
		
		m_isClose = true;
		
		// When f is false, the stored finder id is cleared to -1. The window is closed either way.
		if(f == false)
		{
			InstanceManager im = InstanceManager.getInstance();
			GameDataSet gameData = (GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
			gameData.m_finderInfo.id = -1;
		}
	}
	
	public void addList(int id, string name, int level, int mapid, bool available, bool cleared, string infoText)
	{
		if(finderDic.ContainsKey(id) == true) return;
		
		GameObject[] objListElement = new GameObject[2];
		UnityEngine.Object res = Resources.Load("prefabs/ekoNGUI/FinderPanel");
		
		// The info is added to the dictionary before the panels are built, so finderDic.Count
		// already includes this entry when the names are made.
		FinderInfo info = new FinderInfo();
		info.id = id;
		info.name = name;
		info.level = level;
		info.mapid = mapid;
		info.message = infoText;
		info.cleared = cleared;
		info.available = available;
		finderDic.Add(info.id, info);
		
		for(int i = 0; i < 2; i++)
		{
			objListElement[i]=(GameObject)Instantiate(res);
			if(objListElement[i] == null) return;
			// The count is zero-padded to three digits so that Alphabetic sorting follows
			// insertion order. Examples: the 1st entry gets 001, the 42nd gets 042, and the 150th
			// gets 150.
			objListElement[i].name = objListElement[i].name + ((finderDic.Count < 100) ? "0" : string.Empty) + ((finderDic.Count < 10) ? "0" : string.Empty) + finderDic.Count;
			objListElement[i].transform.parent = listGrid[i].transform;
			objListElement[i].transform.localPosition = Vector3.zero;
			objListElement[i].transform.localScale = Vector3.one;
			objListElement[i].GetComponent<FinderPanelController>().setString(id, name, level, cleared);
			listGrid[i].enabled = true;
			listGrid[i].AddChild(objListElement[i].transform);
			listGrid[i].sorting = UIGrid.Sorting.Alphabetic;
			listGrid[i].Reposition();

			// The loading message is hidden as soon as any entry is added.
			FinderList[i].transform.FindChild("Message").gameObject.SetActive(false);
			sview2[i].contentPivot = UIWidget.Pivot.Top;
			sview2[i].UpdatePosition();
		}
	}
	
	public void changePanel(FinderPanelController fpc)
	{
		m_selectId = fpc.id;
		FinderInfo info = finderDic[fpc.id];
		for(int i = 0; i < 2; i++)
		{
			UITexture oldTex = ContentsInfo[i].transform.FindChild("TextureOld").GetComponent<UITexture>();
			UITexture tex = ContentsInfo[i].transform.FindChild("Texture").GetComponent<UITexture>();
			// The current texture moves to TextureOld, which stays visible behind the new one.
			// When there is no current texture, both images are hidden first.
			if(tex.mainTexture == null)
			{
				tex.gameObject.SetActive(false);
				oldTex.gameObject.SetActive(false);
			}
			else
			{
				oldTex.mainTexture = tex.mainTexture;
				oldTex.gameObject.SetActive(true);
			}
			ContentsInfo[i].SetActive(true);
			ContentsInfo[i].transform.parent.FindChild("Message").gameObject.SetActive(false);
			// The map image is loaded by map id. If it is missing, DEFAULT_BG is used instead.
			tex.mainTexture = Resources.Load("map2d/map_" + info.mapid) as Texture2D;
			if(tex.mainTexture == null){
				tex.mainTexture = Resources.Load(DEFAULT_BG) as Texture2D;
			}
			ContentsInfo[i].transform.FindChild("NameFrame/NameLabel").GetComponent<UILabel>().text = info.name;
			ContentsInfo[i].transform.FindChild("Scroll View/InfoText").GetComponent<UILabel>().text = info.message;
			
			tex.gameObject.SetActive(true);
			
			sview2[i].contentPivot = UIWidget.Pivot.Top;
			sview2[i].ResetPosition();
			
			// Only the layout currently on screen fades in. Its alpha is snapped to 0, then
			// tweened to 1 over 0.2 s.
			int j = miveVan.ResolutionSetting.RotateScreenNormal() ? 1 : 0;
			if(j == i)
			{
				TweenAlpha.Begin(ContentsInfo[i], 0.0f, 0.0f);
				TweenAlpha.Begin(ContentsInfo[i], 0.2f, 1.0f);
			}
			BtnStart[i].GetComponent<UIButton>().isEnabled = true;
		}
	}

	public int GetContentsCount()
	{
		if( finderDic != null ) {
			return finderDic.Count;
		}
		return 0;
	}
	
	/// <summary>
	/// 戻るボタン表示制御.
	/// JOB変更解禁リストから戻った時に表示制御する
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetActiveBackButton( bool enable )
	{
		// Applies the setting to the back button of every layout mapper.
		foreach(ControlMapper mapper in m_ctrlMapper)
		{
			WLUITools.SetObjActive( mapper.m_btnBack, enable );
		}
	}
}
