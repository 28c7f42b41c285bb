/*
 * Shows one party member slot. SetPlayerData fills the labels and status marks and stores the
 * character ID. SetCharaView separately builds an appearance model, or reuses the existing one,
 * and attaches it to the CharaViewRender. SetEmptyInfo switches the slot to its empty look, resets
 * the ID to -1 and releases the model, so a tap on an empty slot reports -1. This element owns the
 * model and destroys it only through ReleaseViewModel, which OnDestroy also calls.
 */
using UnityEngine;
using eko3DEngine;
using misaRex;

// パーティメンバー(募集の参加者)1人分の表示. 名前・職業・現在地・能力値・状態マークと、外見のモデル.
// タップされると onClickMemberCallback にキャラクターIDを渡す(空欄なら -1).
public class PartyMemberElement : MonoBehaviour {
	/// <summary>
	/// Receives m_characterId, which is -1 for an empty slot or before any player data was set.
	/// </summary>
	public delegate void ClickMemberCallback( int characterId );

	public GameObject			m_owner;
	public ClickMemberCallback	onClickMemberCallback;

	[SerializeField] private CharaViewRender	m_charaViewRender	= null;
	[SerializeField] private GameObject			m_infoRoot			= null;	// メンバー情報(空欄なら隠す)
	[SerializeField] private GameObject			m_emptyRoot			= null;	// 空欄表示
	[SerializeField] private UILabel			m_labelName			= null;
	[SerializeField] private UILabel			m_labelNameId		= null;
	[SerializeField] private UILabel			m_labelClass		= null;
	[SerializeField] private UILabel			m_labelZone			= null;
	[SerializeField] private UILabel			m_labelLevel		= null;
	[SerializeField] private UILabel			m_labelHp			= null;
	[SerializeField] private UILabel			m_labelMp			= null;
	[SerializeField] private UILabel			m_labelAtk			= null;
	[SerializeField] private UILabel			m_labelDef			= null;
	[SerializeField] private UILabel			m_labelMagicAtk		= null;
	[SerializeField] private GameObject			m_leaderMark		= null;
	[SerializeField] private GameObject			m_readyMark			= null;	// 参加確定
	[SerializeField] private GameObject			m_enableWarpMark	= null;	// ワープ可能
	[SerializeField] private GameObject			m_warpedMark		= null;	// ワープ済み

	/// <summary>
	/// Stays -1 until SetPlayerData runs, and SetEmptyInfo sets it back to -1.
	/// </summary>
	private int					m_characterId	= -1;
	/// <summary>
	/// SetCharaView creates this lazily and keeps it across calls. It is null again after
	/// ReleaseViewModel.
	/// </summary>
	private EKOPlayerCharacter	m_viewModel		= null;

	public CharaViewRender charaViewRender {
		get { return m_charaViewRender; }
	}

	// 空欄にする.
	public void SetEmptyInfo()
	{
		m_characterId = -1;
		WLUITools.SetObjActive( m_infoRoot, false );
		WLUITools.SetObjActive( m_emptyRoot, true );
		WLUITools.SetObjActive( m_leaderMark, false );
		WLUITools.SetObjActive( m_readyMark, false );
		WLUITools.SetObjActive( m_enableWarpMark, false );
		WLUITools.SetObjActive( m_warpedMark, false );
		ReleaseViewModel();
	}

	public void SetPlayerData( int characterId, string charaName, string charaNameId, string className, string zoneInfo,
							   int lv, int hp, int mp, int atk, int def, int magicAtk,
							   bool isLeader, bool isMemberReady, bool isEnableWarp, bool isWarped )
	{
		m_characterId = characterId;
		WLUITools.SetObjActive( m_infoRoot, true );
		WLUITools.SetObjActive( m_emptyRoot, false );
		WLUITools.SetLabel( m_labelName, charaName );
		WLUITools.SetLabel( m_labelNameId, charaNameId );
		WLUITools.SetLabel( m_labelClass, className );
		WLUITools.SetLabel( m_labelZone, zoneInfo );
		WLUITools.SetLabel( m_labelLevel, lv.ToString() );
		WLUITools.SetLabel( m_labelHp, hp.ToString() );
		WLUITools.SetLabel( m_labelMp, mp.ToString() );
		WLUITools.SetLabel( m_labelAtk, atk.ToString() );
		WLUITools.SetLabel( m_labelDef, def.ToString() );
		WLUITools.SetLabel( m_labelMagicAtk, magicAtk.ToString() );
		WLUITools.SetObjActive( m_leaderMark, isLeader );
		WLUITools.SetObjActive( m_readyMark, isMemberReady );
		// The warp-available mark is hidden once the member has warped, so at most one of the two
		// warp marks is visible.
		WLUITools.SetObjActive( m_enableWarpMark, isEnableWarp && !isWarped );
		WLUITools.SetObjActive( m_warpedMark, isWarped );
	}

	// 外見のモデルを作って表示する. modelScale は身長方向の拡大率(%).
	public void SetCharaView( int modelId, int modelScale, int faceNo, int hairType, int hairColor, EKOPlayerCharacter.EquipItemInfo[] equipItems )
	{
		GameDataSet iGDS = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		// Without the game data set nothing is rebuilt, and any model already attached stays as it
		// is.
		if ( iGDS == null ) {
			return;
		}
		// The model object is reused across calls, and setSaveCache is applied only when it is
		// first created.
		if ( m_viewModel == null ) {
			m_viewModel = new EKOPlayerCharacter();
			m_viewModel.setSaveCache( true );
		}
		m_viewModel.setAsync( true );
		m_viewModel.setAsyncNoWait( true );
		m_viewModel.create();
		// For example, 120 gives a height scale of 1.2. A value of 0 or below falls back to 1.0.
		float heightScale = ( modelScale > 0 ) ? modelScale / 100.0f : 1.0f;
		iGDS.createHumanModel( m_viewModel, modelId, null, GameDataSet.isUseHiResoMode(), new wrap.String( "PartyMemberElement" ), 1.0f, heightScale );
		m_viewModel.setFace( faceNo );
		m_viewModel.setHair( hairType, hairColor );
		// A null array or null entries add no attachments.
		if ( equipItems != null ) {
			foreach ( EKOPlayerCharacter.EquipItemInfo info in equipItems ) {
				if ( info != null ) {
					m_viewModel.setAttachItem( info.m_attachId, info.m_modelId, info.m_texId, info.m_weaponType, info.m_equipType, info.m_label );
				}
			}
		}
		// Weapon type 10 is checked first and type 13 only when 10 is absent, so at most one of
		// the two flags passed to setActionForm is true.
		bool staff = m_viewModel.findWeaponType( 10 );
		bool arrow = false;
		if ( !staff ) {
			arrow = m_viewModel.findWeaponType( 13 );
		}
		m_viewModel.setActionForm( false, false, true, false, false, false, false, staff, false, arrow );
		m_viewModel.proceed( 65536.0f, 500, wrap.JavaSystem.currentTimeMillisStatic(), true );

		// With no render assigned, the model is still built and owned here but is not shown.
		if ( m_charaViewRender != null ) {
			m_charaViewRender.AttachModel( m_viewModel );
		}
	}

	// 表示から外してモデルを破棄する.
	public void ReleaseViewModel()
	{
		if ( m_viewModel == null ) {
			return;
		}
		// The model is detached only if the render still shows this model, so a different model
		// attached to the same render is left alone. The model is destroyed either way.
		if ( m_charaViewRender != null && m_charaViewRender.getViewModel() == m_viewModel ) {
			m_charaViewRender.DetachModel();
		}
		m_viewModel.destroy();
		m_viewModel = null;
	}

	/// <summary>
	/// Runs when the slot is tapped and passes the stored ID; nothing happens if no callback is
	/// set.
	/// </summary>
	void OnClick()
	{
		if ( onClickMemberCallback != null ) {
			onClickMemberCallback( m_characterId );
		}
	}

	void OnDestroy()
	{
		ReleaseViewModel();
	}
}
