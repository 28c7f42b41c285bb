/*
 * One selectable entry in the finder list. setString fills its name, level, clear badge and party
 * recruit badge id. onChangeValue recolors the labels when its UIToggle changes and, on selection,
 * asks the FinderController in the FinderWindow clone to switch its content to this panel.
 */
using UnityEngine;

public class FinderPanelController : MonoBehaviour {

	public UILabel NameLabel;
	public UILabel LevelLabel;
	public GameObject ClearBadge;

	[SerializeField]
	private PartyRecruitBadgeContorl m_partyRecruitBadge = null;

	public int id = 0;

    public FinderPanelController()
    {
    }

	/// <summary>
	/// References left unassigned in the inspector fall back to child objects named NameLabel,
	/// LevelLabel and ClearBadge.
	/// </summary>
	void Awake () {
		if (NameLabel == null) {
			NameLabel = this.transform.Find("NameLabel").GetComponent<UILabel> ();
		}
		if (LevelLabel == null) {
			LevelLabel = this.transform.Find("LevelLabel").GetComponent<UILabel> ();
		}
		if (ClearBadge == null) {
			ClearBadge = this.transform.Find("ClearBadge").gameObject;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setString(int _id, string name, int level, bool cleared){
		id = _id;
		NameLabel.text = name;
		// Example: level 12 shows as Lv12.
		LevelLabel.text = "Lv" + level;
		if (cleared) {
			ClearBadge.SetActive (true);
		} else {
			ClearBadge.SetActive (false);
		}

		// The recruit badge receives the same id as the panel.
		SetPartyRecruitParamId(id);
	}

	public void onChangeValue(){
		// Returns early if the labels are missing, so a toggle event before they exist does
		// nothing.
		if (NameLabel == null || LevelLabel == null) {
			return;
		}
		// クエストが選択された
		if(GetComponent<UIToggle>().value){
			// 名前を黄色に変更する
			NameLabel.color = Color.yellow;
			LevelLabel.color = Color.yellow;
			
			// コンテンツを切り替える
			GameObject.Find("UI Root/FinderWindow(Clone)").GetComponent<FinderController>().changePanel(this);
		}else{
			// 名前を白色に戻す
			NameLabel.color = Color.white;
			LevelLabel.color = Color.white;
		}
	}

	private void SetPartyRecruitParamId(int paramId)
	{
		if (m_partyRecruitBadge == null) {
			return;
		}
		m_partyRecruitBadge.paramId = paramId;
	}
}
