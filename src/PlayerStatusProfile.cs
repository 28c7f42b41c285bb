/*
 * Fills one layout of the profile page with a player's name, level, title, class, sex mark and
 * comment. It also places the avatar and character render for the current screen rotation.
 * setPlayerStatus shows the edit controls for the local player and the approach buttons for anyone
 * else. The comment text lives in m_input and is passed to the shared status window on input.
 */
using UnityEngine;
using dradeVik;
using misaRex;
using wrap;

public class PlayerStatusProfile : MonoBehaviour {

	[SerializeField]
	private UILabel m_nameLabel = null;

	[SerializeField]
	private UILabel m_sexLabel = null;

	[SerializeField]
	private AvatarControl m_avatarControl = null;

	[SerializeField]
	private UIWidget m_avatarAreaWidget = null;

	[SerializeField]
	private UILabel m_chNameLabel = null; // キャラ名

	[SerializeField]
	private UILabel m_chNameCodeLabel = null; // 名前タグ

	[SerializeField]
	private WLUINumberSprite m_chLevelNum = null; // キャラLv

	[SerializeField]
	private UILabel m_degreeLabel = null; // 称号

	[SerializeField]
	private UILabel m_classLabel = null; // クラス

	[SerializeField]
	private UISprite m_chSexSprite = null; // キャラ性別

	[SerializeField]
	private UIWidget m_charaRenderAreaWidget = null;

	[SerializeField]
	private CharaRenderWindow m_charaRenderWindow = null;

	[SerializeField]
	private GameObject m_editObj = null;

	[SerializeField]
	private UIInput m_input = null;

	[SerializeField]
	private PlayerStatusApproach m_playerStatusApproach = null;

	// フレームUI画像の区分
	[SerializeField]
	private bool m_isFramePortraitType = true;

	public bool disp
	{
		get {
			return this.gameObject.activeSelf;
		}
		set {
			this.gameObject.SetActive(value);
		}
	}

	public void setProfile(string name, string sex)
	{
		m_nameLabel.text = name;
		if(m_sexLabel != null) {
			m_sexLabel.text = sex;
		}
	}

	public string message
	{
		get {
			return m_input.value;
		}
		set {
			m_input.value = value;
		}
	}
	
	public void avatarLoad(int sex, int characterId, String url)
	{
		m_avatarControl.load(sex, characterId, url);
	}

	public void setPlayerStatus(PlayerDataSet dataSet, bool isMyStatus)
	{
		var opt = (GameOptionDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEOPTIONDATASET);

		m_chNameLabel.text = dataSet.GetName().ToString();
		// The name id is shown in parentheses only when the display option is on; otherwise the
		// label is blanked.
		m_chNameCodeLabel.text = opt.isDispNameId() ? "(" + dataSet.GetNameId().ToString() + ")" : string.Empty;// 名前コード
		m_chLevelNum.SetNumber(dataSet.GetLevel().ToString());
		String desigName = dataSet.GetDesignationName();
		// A null or empty title hides the label's parent object instead of showing a blank entry.
		if(desigName == null || desigName.length == 0) {
			m_degreeLabel.gameObject.transform.parent.gameObject.SetActive(false);
		} else {
			m_degreeLabel.text = desigName.ToString();
		}

		// クラス（全角変換して設定する）
		m_classLabel.text = util.KanaConv.ConvertToZenkaku(dataSet.GetClassName(true).ToString());
		// 性別
		m_chSexSprite.spriteName = (dataSet.GetSexIndex() == (int)GameDataSet.LocalSex.Male?"STATUS1_mmark":"STATUS1_fmark");
		if(isMyStatus) {
			// Own profile: the approach buttons are hidden and the comment edit object is shown;
			// for others it is the reverse.
			m_playerStatusApproach.disp = false;
			m_editObj.SetActive(true);
		} else {
			m_playerStatusApproach.initialize(dataSet);
			m_editObj.SetActive(false);
		}
	}

	public void OnInputComment()
	{
		GameDataSet  iGDS = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET);
		
		// A null input value is replaced with an empty string before it is passed on.
		if(message == null) { 
			message = string.Empty;
		}

		// 文字数制限チェック
		m_input.value = message;

		iGDS.m_PlayerStatusWindow.setPlayerComment(message);
	}

	public void rotateSetting()
	{
		if(m_isFramePortraitType == miveVan.ResolutionSetting.RotateScreenNormal()) {
			// Moves the avatar to this layout's area widget and fits the render window to the
			// render area's position and size.
			m_avatarControl.gameObject.transform.localPosition = m_avatarAreaWidget.gameObject.transform.localPosition;
			m_charaRenderWindow.updatePostion(m_charaRenderAreaWidget.gameObject.transform.localPosition, m_charaRenderAreaWidget.width, m_charaRenderAreaWidget.height);
		}
	}
}
