//=============================================================================
/// <summary>
/// プレイヤーのステータス情報画面
/// </summary>
using misaRex;
using misaRex.ui;
using UnityEngine;
using wl;
using belmelin;
using wrap;

/// <summary>
/// Fills a status screen's labels, number sprites and progress bars from a PlayerDataSet, and opens
/// a single help window that is shared by two help buttons.
/// </summary>
public class PlayerStatusCapability : MonoBehaviour {
	//****************************************************************
	// [Inspector].

	[SerializeField]
	WLUINumberSprite m_levelNum;		///< レベル数

	[SerializeField]
	UILabel          m_levelExpLabel;	///< レベルアップまでの残りEXP

	[SerializeField]
	UIProgressBar    m_levelProgressBar;	///< レベル経験値プログレスバー

	[SerializeField]
	UILabel          m_hpLabel;			///< HP値

	[SerializeField]
	UILabel          m_hpMaxLabel;		///< HP最大値

	[SerializeField]
	UIProgressBar    m_hpProgressBar;	///< 体力プログレスバー

	[SerializeField]
	UILabel          m_mpLabel;			///< MP数

	[SerializeField]
	UILabel          m_mpMaxLabel;		///< MP最大値

	[SerializeField]
	UIProgressBar    m_mpProgressBar;	///< 精神力プログレスバー

	[SerializeField]
	WLUINumberSprite m_skillRankNum;		///< スキルランク数

	[SerializeField]
	UILabel          m_skillRankExpLabel;	///< スキルランクアップまでの残りEXP

	[SerializeField]
	UIProgressBar    m_skillRankProgressBar;	///< スキルランク経験値プログレスバー

	[SerializeField]
	WLUINumberSprite m_attackNum;		///< 攻撃(P.ATK)

	[SerializeField]
	WLUINumberSprite m_defenseNum;		///< 守備(P.DEF)

	[SerializeField]
	WLUINumberSprite m_avoidNum;		///< 回避

	[SerializeField]
	WLUINumberSprite m_magicAttackNum;	///< 魔力(M.ATK)

	[SerializeField]
	WLUINumberSprite m_strNum;			///< 筋力

	[SerializeField]
	WLUINumberSprite m_vitNum;			///< 体力

	[SerializeField]
	WLUINumberSprite m_agiNum;			///< 俊敏性

	[SerializeField]
	WLUINumberSprite m_intNum;			///< 知能

	[SerializeField]
	WLUINumberSprite m_dexNum;			///< 器用さ

	[SerializeField]
	WLUINumberSprite m_mndNum;			///< 精神力

	[SerializeField]
	UnityEngine.GameObject m_commonHelpWindowPrefab;	///< ヘルプの入ったWindowのPrefab

	// 表示中のヘルプオブジェクト
	private UnityEngine.GameObject    m_commonHelpObj;	///< ヘルプ表示用のオブジェクト
	/// <summary>
	/// The CommonHelpWindowControl on m_commonHelpObj, fetched when the window is first created and
	/// reused by both help handlers.
	/// </summary>
	private CommonHelpWindowControl   m_commonHelpWindow;

	[SerializeField]
	GameObject[] m_helpButtonObj=new GameObject[2];		///< ヘルプボタンオブジェクト
														///	( m_helpButtonObj[0]=攻撃(P.ATK)の横のヘルプボタン,
														///	  m_helpButtonObj[1]=魔力(M.ATK)の横のヘルプボタン )

	//****************************************************************
	// メソッド.

	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <param name="enableHelp">trueの場合、ヘルプボタン表示</param>
	public void initialize( bool enableHelp ) {

		// ヘルプボタンオブジェクトのセットアップ
		foreach( GameObject obj in m_helpButtonObj ) {
			// Every slot of the array is touched, so each one must reference an object; all help
			// buttons are shown or hidden together.
			obj.SetActive( enableHelp );
		}
	}

	/// <summary>
	/// 表示切替.
	/// </summary>
	public bool disp {
		set {
			// Shows or hides the whole GameObject this component sits on; the property has no
			// getter.
			gameObject.SetActive( value );
		}
	}

	/// <summary>
	/// ステータス設定.
	/// </summary>
	/// <param name="dataSet">プレイヤー情報</param>
	public void setStatus( PlayerDataSet dataSet ) {
		// レベル、EXP.
		setLevel( dataSet.GetLevel(), dataSet.nNowExp, dataSet.nNextLevel );

		// HP、MP、SPはPlayerDataSetから取得.
		int[] point = new int[2];
		// One two-element buffer is reused for HP and then MP: index 0 is passed on as the current
		// value and index 1 as the maximum.
		dataSet.GetHP( point );
		setHp( point[0], point[1] );
		dataSet.GetMana( point );	// MPはGetMana関数から取得する.
		setMp( point[0], point[1] );

		// スキルランク.
		setSkillRank( dataSet.GetSkillLevel(), dataSet.nNowSkillExp, dataSet.nNextSkillLevel );

		// 攻撃、防御.
		setPoint( m_attackNum, dataSet.GetAttackPoint(), dataSet.GetAttackPointPs() );
		setPoint( m_defenseNum, dataSet.GetDefensePoint(), dataSet.GetDefensePointPs() );
		// 魔力、回避(仮)
		setPoint( m_avoidNum, dataSet.m_avoid, 0 );
		setPoint( m_magicAttackNum, dataSet.GetMATK(), 0 );
		// ステータス.
		setPoint( m_strNum, dataSet.GetStrPoint(), dataSet.GetStrPointPs() );
		setPoint( m_vitNum, dataSet.GetVitPoint(), dataSet.GetVitPointPs() );
		setPoint( m_agiNum, dataSet.GetAgiPoint(), dataSet.GetAgiPointPs() );
		setPoint( m_intNum, dataSet.GetIntPoint(), dataSet.GetIntPointPs() );
		setPoint( m_dexNum, dataSet.GetDexPoint(), dataSet.GetDexPointPs() );
		setPoint( m_mndNum, dataSet.GetMndPoint(), dataSet.GetMndPointPs() );
	}

	/// <summary>
	/// ステータス更新.
	/// </summary>
	/// <param name="dataSet">プレイヤー情報</param>
	public void updateStatus( PlayerDataSet dataSet ) {
		// HP、MP、SPはPlayerDataSetから取得.
		int[] point = new int[2];
		// Only HP and MP are refreshed here; level, skill rank and attribute displays keep
		// whatever the last setStatus call wrote.
		dataSet.GetHP( point );
		setHp( point[0], point[1] );
		dataSet.GetMana( point );	// MPはGetMana関数から取得する.
		setMp( point[0], point[1] );
	}

	/// <summary>
	/// ステータス値設定.
	/// </summary>
	/// <param name="numberSprite">セットする数字スプライト</param>
	/// <param name="point">ステータス値</param>
	/// <param name="passive">パッシブ値</param>
	public void setPoint( WLUINumberSprite numberSprite, int point, int passive ) {
		// Any passive value above 0 adds the "MAX" suffix; 0 or a negative value gives an empty
		// suffix.
		string passiveStr = ( passive > 0 ) ? "MAX" : string.Empty;
		numberSprite.SetNumber( point.ToString(), "STATUS", passiveStr );
	}

	/// <summary>
	/// HP設定.
	/// </summary>
	/// <param name="hp">HP値</param>
	/// <param name="max">HP最大値</param>
	public void setHp( int hp, int max ) {
		float h = (float)hp;
		float m = (float)max;
		m_hpLabel.text = hp.ToString();
		m_hpMaxLabel.text = max.ToString();
		// The bar fill is the plain ratio current/max, e.g. 30 of 120 HP gives 0.25; an HP of 0
		// gives 0 directly without dividing.
		m_hpProgressBar.value = ( hp == 0 ) ? 0.0f : ( h/m );
	}

	/// <summary>
	/// MP設定.
	/// </summary>
	/// <param name="mp">MP値</param>
	/// <param name="max">MP最大値</param>
	public void setMp( int mp, int max ) {
		float m = (float)mp;
		float mx = (float)max;
		m_mpLabel.text = mp.ToString();
		m_mpMaxLabel.text = max.ToString();
		// Same rule as the HP bar: 15 of 60 MP fills 0.25, and 0 MP gives 0 without dividing.
		m_mpProgressBar.value = ( mp == 0 ) ? 0.0f : ( m /mx);
	}

	/// <summary>
	/// レベル、その他EXP設定.
	/// </summary>
	/// <param name="level">プレイヤーレベル</param>
	/// <param name="nowExp">今の経験値</param>
	/// <param name="nextExp">次のレベルまであと少し</param>
	public void setLevel( int level, int nowExp, int nextExp ) {
		float n = (float)nowExp;
		float nf = (float)nextExp;
		m_levelNum.SetNumber( level.ToString() );
		m_levelExpLabel.text = nextExp.ToString();
		// nextExp is the amount still needed, so the fill is earned over earned plus remaining:
		// 300 earned with 100 to go gives 300/400 = 0.75, and the label shows 100; nowExp of 0
		// empties the bar.
		m_levelProgressBar.value = ( nowExp == 0 ) ? 0.0f : ( n / ( n + nf ) );
	}

	/// <summary>
	/// スキルランク経験値の設定.
	/// </summary>
	/// <param name="level">スキルランク</param>
	/// <param name="nowExp">今の経験値</param>
	/// <param name="nextExp">次のランクまであと少し</param>
	public void setSkillRank( int level, int nowExp, int nextExp ) {
		float n = (float)nowExp;
		float nf = (float)nextExp;
		m_skillRankNum.SetNumber( level.ToString() );
		m_skillRankExpLabel.text = nextExp.ToString();
		// Same formula as the level bar: 50 earned with 150 to go fills 50/200 = 0.25.
		m_skillRankProgressBar.value = ( nowExp == 0 ) ? 0.0f : ( n / ( n + nf ) );
	}

	/// <summary>
	/// Destroys the help window if one exists; clearing the reference makes the next help click
	/// create a new window and fetch its component again.
	/// </summary>
	public void release() {
		if( m_commonHelpObj != null ) {
			GameObject.Destroy( m_commonHelpObj );
			m_commonHelpObj = null;
		}
	}

	/// <summary>
	/// Handler for the help button next to P.ATK; the window is created on the first click and
	/// reused on later clicks.
	/// </summary>
	public void OnClickHelpStatus1() {
		string powerStr = util.Util.getGameMessage( 2380 ).ToString();
		string contentsStr = util.Util.getGameMessage( 2381 ).ToString();

		if( m_commonHelpObj == null ) {
			m_commonHelpObj = WLUITools.OpenPrefab( gameObject, m_commonHelpWindowPrefab, true, true, 100 );
			if( m_commonHelpObj != null ) {
				m_commonHelpWindow = m_commonHelpObj.GetComponent< CommonHelpWindowControl >();
			} else {
				// On failure it logs the prefab name and returns; m_commonHelpObj stays null, so
				// the next click tries to create the window again.
				Utilwl3d.log( 4, m_commonHelpWindowPrefab.name + " load error!" );
				return;
			}
		}

		// Every click calls Open again with a title message, a heading and a body, using the Scale
		// transition.
		m_commonHelpWindow.Open( util.Util.getGameMessage( 2667 ).ToString(), powerStr, contentsStr, CommonHelpWindowControl.Transition.Scale, true );
	}

	/// <summary>
	/// Handler for the help button next to M.ATK; it matches OnClickHelpStatus1 except for the body
	/// message.
	/// </summary>
	public void OnClickHelpStatus2() {
		string powerStr = util.Util.getGameMessage( 2380 ).ToString();
		string contentsStr = util.Util.getGameMessage( 2382 ).ToString();

		if( m_commonHelpObj == null ) {
			m_commonHelpObj = WLUITools.OpenPrefab( gameObject, m_commonHelpWindowPrefab, true, true, 100 );
			if( m_commonHelpObj != null ) {
				m_commonHelpWindow = m_commonHelpObj.GetComponent< CommonHelpWindowControl >();
			} else {
				Utilwl3d.log( 4, m_commonHelpWindowPrefab.name + " load error!" );
				return;
			}
		}

		m_commonHelpWindow.Open( util.Util.getGameMessage( 2667 ).ToString(), powerStr, contentsStr, CommonHelpWindowControl.Transition.Scale, true );
	}
}
