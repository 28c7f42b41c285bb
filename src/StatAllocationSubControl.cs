/*
 * Drives the shared right-hand status panel of a stat-point allocation screen. It fills localized
 * name labels, shows each derived stat's current value and the gain the pending allocation would
 * add, highlights the stats a chosen base point feeds, and slides the panel open or closed with a
 * TweenTransform. InitInfoAbility has to run first: it caches the GameDataSet and the tween and
 * resets the panel to closed. ShowInfoAbility only starts a slide and sets m_playingInfoAbility. A
 * later UpdateInfoAbility call sees the tween stopped, commits m_isOpenInfoAbilityNext into
 * m_isOpenInfoAbility and swaps the open and close buttons, so that call has to follow every
 * slide.
 */
using UnityEngine;
using System;
using misaRex;

/*==========================================================================*/
//	ステータス振り分け共用 
/*==========================================================================*/
public class StatAllocationSubControl : MonoBehaviour
{
	//===========================================================//
	//	※左上のオブジェクト	
	//===========================================================//
	public UISprite m_charaJobIcon;
	public UILabel m_charaJobName;
	public WLUINumberSprite m_charaJobLevel;
	
	//===========================================================//
	//	※左下のオブジェクト	
	//===========================================================//
	public UILabel m_labelLeftName;					//「のこり」名前ラベル
	public UILabel m_labelLeftPoint;				//「のこり」所持ポイントラベル
	public UIButton m_btnSubmit;					//「けってい」ボタン
	public UIButton m_btnOsusume;					//「おすすめ」ボタン
	
	//===========================================================//
	//	※右側のオブジェクト	
	//===========================================================//
	public UIButton m_btnOpenInfoAbility;			//「ステータスひょうじ」ボタン
	public UIButton m_btnCloseInfoAbility;			//「ステータスとじる」ボタン
	
	public GameObject m_infoAbilityFrame;			//ステータスパーツオブジェクト
	public UILabel m_labelExplain;					//説明ラベル
	public UILabel m_labelMaxHPName;				//「HP」表記ラベル
	public UILabel m_labelMaxHP0;					//最大HPラベル
	public UILabel m_labelMaxHP1;					//最大HP増減ラベル
	
	public UILabel m_labelMaxMPName;				//「MP」表記ラベル
	public UILabel m_labelMaxMP0;					//最大MPラベル
	public UILabel m_labelMaxMP1;					//最大MP増減ラベル
	
	public UILabel m_labelAttackName;				//「こうげき」表記ラベル
	public UILabel m_labelAttack0;					//物理攻撃力ラベル
	public UILabel m_labelAttack1;					//物理攻撃増減ラベル
	
	public UILabel m_labelDefneceName;				//「しゅび」表記ラベル
	public UILabel m_labelDefnece0;					//物理防御力ラベル
	public UILabel m_labelDefnece1;					//物理防御増減ラベル
	
	public UILabel m_labelMagicAttackName;			//「まりょく」表記ラベル
	public UILabel m_labelMagicAttack0;				//魔法攻撃力ラベル
	public UILabel m_labelMagicAttack1;				//魔法攻撃増減ラベル
	
	public UILabel m_labelHealName;					//「かいふく」表記ラベル
	public UILabel m_labelHeal0;					//HP回復量ラベル
	public UILabel m_labelHeal1;					//HP回復増減ラベル
	
	public UILabel m_labelResistName;				//「のうりょく」表記ラベル
	public UILabel m_labelResist0;					//睡眠耐性ラベル
	public UILabel m_labelResist1;					//睡眠耐性増減ラベル
	
	public UILabel m_labelResistCriticalName;		//「かいしん」表記ラベル
	public UILabel m_labelResistCritical0;			//会心耐性ラベル
	public UILabel m_labelResistCritical1;			//会心耐性増減ラベル
	
	public UILabel m_labelAvoidName;				//「かいひ」表記ラベル
	public UILabel m_labelAvoid0;					//物理回避力ラベル
	public UILabel m_labelAvoid1;					//物理回避力増減ラベル
	
	public UILabel m_labelHitName;					//「めいちゅう」表記ラベル
	public UILabel m_labelHit0;						//物理命中力ラベル
	public UILabel m_labelHit1;						//物理命中力増減ラベル
	
	public UILabel m_labelAttackCriticalName;		//「きゅうしょ」表記ラベル
	public UILabel m_labelAttackCritical0;			//物理会心力ラベル
	public UILabel m_labelAttackCritical1;			//物理会心力増減ラベル
	
	public UILabel m_labelMagicCriticalName;		//「きゅうしょ」表記ラベル
	public UILabel m_labelMagicCritical0;			//魔法会心力ラベル
	public UILabel m_labelMagicCritical1;			//魔法会心力増減ラベル
	
	public GameObject m_objBaseRadarChart;			//レーダーチャート表示ベース
	public Color m_colorNormal = default(Color);
	public Color m_colorEditing = default(Color);
	
	/// <summary>
	/// Looked up under m_infoAbilityFrame in InitInfoAbility. It stays null when the frame is
	/// unassigned, and then ShowInfoAbility does nothing.
	/// </summary>
	private TweenTransform m_tweenInfoAbilityFrame;
	/// <summary>
	/// Committed open state. Only UpdateInfoAbility changes it, once a slide has finished.
	/// </summary>
	private bool m_isOpenInfoAbility;
	/// <summary>
	/// Target state recorded when a slide starts. UpdateInfoAbility copies it into
	/// m_isOpenInfoAbility when the slide ends.
	/// </summary>
	private bool m_isOpenInfoAbilityNext;
	/// <summary>
	/// True from the start of a slide until UpdateInfoAbility sees the tween disabled. While it is
	/// set, ShowInfoAbility ignores requests and UpdateInfoAbilityPosition does nothing.
	/// </summary>
	private bool m_playingInfoAbility;
	/// <summary>
	/// Set by InitInfoAbility. While it is null, UpdateInfoAbility skips every number label.
	/// </summary>
	private GameDataSet m_iGDS = null;

	/// <summary>
	/// These values are only compared for equality in IsEffective and SetDisplayStatusLabelColor,
	/// so their order need not match the label declarations.
	/// </summary>
	private enum DIsplayStatusId
	{
		MaxHP,
		MaxMP,
		Attack,
		MagicAttack,
		Heal,
		ResistCritical,
		Resist,
		Avoid,
		Hit,
		AttackCritical,
		MagicCritical,
		Defence,
	}
	
	/*==========================================================================*/
	//	Unity Functions
	/*==========================================================================*/
	void Start()
	{
	}
	
	/*==========================================================================*/
	//	Function Functions
	/*==========================================================================*/
	//===========================//
	//	※右側ステータス表示	
	//===========================//
	public void InitInfoAbility(GameDataSet gds, StatAllocationControl.AbilityEditData[] data)
	{
		// This is stored first because UpdateInfoAbility, called a few lines below, reads m_iGDS.
		m_iGDS = gds;
		
		//===========================================================//
		//	ステータスひょうじTween初期化	
		//===========================================================//
		if (m_infoAbilityFrame) {
			// includeInactive is true because the frame may already be inactive, and it is
			// deactivated below anyway.
			m_tweenInfoAbilityFrame = m_infoAbilityFrame.GetComponentInChildren<TweenTransform>(true);
		}
		
		//===========================================================//
		//	※右側ステータス表示	
		//===========================================================//
		ShowInfoAbility(false, false);
		// A panel left open by the ShowInfoAbility(false, false) call just above snaps to its
		// start position and sets m_playingInfoAbility. Because that snap disables the tween, this
		// UpdateInfoAbility call commits the closed state straight away. data must be non-null
		// whenever m_iGDS is set.
		UpdateInfoAbility(data);
		
		//===========================================================//
		//	ステータスひょうじbtn	
		//===========================================================//
		if (m_btnOpenInfoAbility) {
			// The buttons and frame are forced into the closed layout whatever state the panel was
			// in before.
			m_btnOpenInfoAbility.gameObject.SetActive(true);
		}
		if (m_btnCloseInfoAbility) {
			m_btnCloseInfoAbility.gameObject.SetActive(false);
		}
		if (m_infoAbilityFrame) {
			m_infoAbilityFrame.SetActive(false);
		}
		
		// -1 is passed so that, as long as no POINT_KIND value equals -1, IsEffective returns
		// false for every row and all labels take m_colorNormal.
		SetEditingStatus(-1);
		
		// The HP and MP name labels are not in this list, so their text is left as authored. The
		// remaining-points label is included.
		LabelMessageData [] listName = {
			new LabelMessageData(m_labelAttackName,        (int)MessageId.CODE.STATPOINT_NAME_ATK),
			new LabelMessageData(m_labelDefneceName,       (int)MessageId.CODE.STATPOINT_NAME_DEF),
			new LabelMessageData(m_labelMagicAttackName,   (int)MessageId.CODE.STATPOINT_NAME_MAT),
			new LabelMessageData(m_labelHealName,          (int)MessageId.CODE.STATPOINT_NAME_HEL),
			new LabelMessageData(m_labelResistName,        (int)MessageId.CODE.STATPOINT_NAME_RSL),
			new LabelMessageData(m_labelResistCriticalName,(int)MessageId.CODE.STATPOINT_NAME_RSC),
			new LabelMessageData(m_labelAvoidName,         (int)MessageId.CODE.STATPOINT_NAME_AVO),
			new LabelMessageData(m_labelHitName,           (int)MessageId.CODE.STATPOINT_NAME_HIT),
			new LabelMessageData(m_labelAttackCriticalName,(int)MessageId.CODE.STATPOINT_NAME_CRI),
			new LabelMessageData(m_labelMagicCriticalName, (int)MessageId.CODE.STATPOINT_NAME_MGC),
			new LabelMessageData(m_labelLeftName,          (int)MessageId.CODE.STATPOINT_NAME_RES),
		};
		// Unassigned labels are skipped, so a layout may omit any of these rows.
		foreach (var ld in listName) {
			if (ld.m_label) {
				ld.m_label.text = util.Util.getGameMessage(ld.m_messageId).ToString();
			}
		}
		
		if (m_btnSubmit) {
			// includeInactive lets the caption be set even while the button's label is hidden.
			var btnNameLabel = m_btnSubmit.GetComponentInChildren<UILabel>(true);
			if (btnNameLabel) {
				btnNameLabel.text = util.Util.getGameMessage((int)MessageId.CODE.STATPOINT_SUBMIT).ToString();
			}
		}

		if (m_btnOsusume) {
			var btnNameLabel = m_btnOsusume.GetComponentInChildren<UILabel>(true);
			if (btnNameLabel) {
				btnNameLabel.text = util.Util.getGameMessage((int)MessageId.CODE.STATPOINT_OSUSUME).ToString();
			}
		}
	}
	
	/// <summary>
	/// flag picks open (true) or closed; animation picks a tweened slide or an instant snap. A
	/// request that matches the committed state does nothing, and any request made during a slide
	/// is dropped. The frame is activated on open but never deactivated here on close.
	/// </summary>
	public void ShowInfoAbility(bool flag, bool animation)
	{
		if (!m_infoAbilityFrame) {
			return;
		}
		if (!m_tweenInfoAbilityFrame) {
			return;
		}
		
		// Example: calling open and then close in the same frame leaves only the open slide
		// running, because the close request returns here.
		if (m_playingInfoAbility) {
			return;
		}

		if (flag) {
			m_infoAbilityFrame.SetActive(true);
		}

		// Both branches set m_playingInfoAbility, so the button swap always waits for
		// UpdateInfoAbility.
		if (animation) {
			if (flag) {
				if (!m_isOpenInfoAbility) {
					m_playingInfoAbility = true;
					m_isOpenInfoAbilityNext = true;
					TweenPlayForward(m_tweenInfoAbilityFrame);
				}
			}
			else {
				if (m_isOpenInfoAbility) {
					m_playingInfoAbility = true;
					m_isOpenInfoAbilityNext = false;
					TweenPlayReverse(m_tweenInfoAbilityFrame);
				}
			}
		}
		else {
			// The snap branch also sets m_playingInfoAbility. The Goto helpers disable the tween,
			// so the next UpdateInfoAbility commits at once.
			if (flag) {
				if (!m_isOpenInfoAbility) {
					m_playingInfoAbility = true;
					m_isOpenInfoAbilityNext = true;
					TweenTransformGotoEnd(m_infoAbilityFrame, m_tweenInfoAbilityFrame);
				}
			}
			else {
				if (m_isOpenInfoAbility) {
					m_playingInfoAbility = true;
					m_isOpenInfoAbilityNext = false;
					TweenTransformGotoBegin(m_infoAbilityFrame, m_tweenInfoAbilityFrame);
				}
			}
		}
	}
	
	//TweenTransformの初期位置
	private void TweenTransformGotoBegin(GameObject obj, TweenTransform uit)
	{
		// With the factor at 0 and the tween disabled, it cannot move the object again. The
		// disabled flag is what UpdateInfoAbility reads as finished.
		uit.tweenFactor = 0.0f;
		uit.enabled = false;
		obj.transform.localPosition = uit.from.localPosition;
	}
	
	//TweenTransformの終了位置
	private void TweenTransformGotoEnd(GameObject obj, TweenTransform uit)
	{
		// Same as the begin snap, but at factor 1 and the end transform.
		uit.tweenFactor = 1.0f;
		uit.enabled = false;
		obj.transform.localPosition = uit.to.localPosition;
	}
	
	//TweenTransformの進行
	private void TweenPlayForward(UITweener uit)
	{
		// Toggling flips the direction, which ensures it is Forward before the reset and play.
		if (uit.direction == AnimationOrTween.Direction.Reverse) {
			uit.Toggle();
		}
		uit.ResetToBeginning();
		uit.PlayForward();
	}
	
	//TweenTransformの退行
	private void TweenPlayReverse(UITweener uit)
	{
		// Toggling ensures the direction is Reverse before the reset and reverse play.
		if (uit.direction == AnimationOrTween.Direction.Forward) {
			uit.Toggle();
		}
		uit.ResetToBeginning();
		uit.PlayReverse();
	}
	
	//正規座標に持ってくる
	public void UpdateInfoAbilityPosition()
	{
		// Re-places the frame at its committed end point without animation. It is skipped
		// mid-slide so a running tween is not cut off.
		if (!m_playingInfoAbility) {
			if (m_isOpenInfoAbility) {
				TweenTransformGotoEnd(m_infoAbilityFrame, m_tweenInfoAbilityFrame);
			}
			else {
				m_btnOpenInfoAbility.gameObject.SetActive(true);
				TweenTransformGotoBegin(m_infoAbilityFrame, m_tweenInfoAbilityFrame);
			}
		}
	}
	
	//Labelに数値入力
	public void UpdateInfoAbility(StatAllocationControl.AbilityEditData[] data)
	{
		// Both buttons are required because finishing a slide swaps them. If either is missing,
		// nothing runs, including the commit, so m_playingInfoAbility stays true.
		if (!m_btnOpenInfoAbility) {
			return;
		}
		if (!m_btnCloseInfoAbility) {
			return;
		}
		
		if (m_playingInfoAbility) {
			if (m_tweenInfoAbilityFrame) {
				// A disabled tween is taken as the end of the slide.
				if (!m_tweenInfoAbilityFrame.enabled) {
					m_playingInfoAbility = false;
					m_isOpenInfoAbility = m_isOpenInfoAbilityNext;
				}				
			}
			else {
				// With no tween there is nothing to wait for, so the target state is committed
				// directly.
				m_playingInfoAbility = false;
				m_isOpenInfoAbility = m_isOpenInfoAbilityNext;
			}
			if (!m_playingInfoAbility) {			
				if (m_isOpenInfoAbility) {
					m_btnOpenInfoAbility.gameObject.SetActive(false);
					m_btnCloseInfoAbility.gameObject.SetActive(true);
				}
				else {
					m_btnOpenInfoAbility.gameObject.SetActive(true);
					m_btnCloseInfoAbility.gameObject.SetActive(false);
				}
			}
		}

		if (m_iGDS != null) {
			//pool mStatus
			var poolStr = m_iGDS.m_myStatus.nStrPoint;
			var poolVit = m_iGDS.m_myStatus.nVitPoint;
			var poolMnd = m_iGDS.m_myStatus.nMndPoint;
			var poolInt = m_iGDS.m_myStatus.nIntPoint;
			var poolAgi = m_iGDS.m_myStatus.nAgiPoint;
			var poolDex = m_iGDS.m_myStatus.nDexPoint;
			
			//作成データ副ポイント
			var dataSTR = data[(int)JobLevelUpUI.POINT_KIND.STR].m_add_edit;
			var dataVIT = data[(int)JobLevelUpUI.POINT_KIND.VIT].m_add_edit;
			var dataINT = data[(int)JobLevelUpUI.POINT_KIND.INT].m_add_edit;
			var dataMND = data[(int)JobLevelUpUI.POINT_KIND.MND].m_add_edit;
			var dataDEX = data[(int)JobLevelUpUI.POINT_KIND.DEX].m_add_edit;
			var dataAGI = data[(int)JobLevelUpUI.POINT_KIND.AGI].m_add_edit;

			//副ポイントのまま
			var oldSTR = poolStr / 10;
			var oldVIT = poolVit / 10;
			var oldINT = poolInt / 10;
			var oldMND = poolMnd / 10;
			var oldDEX = poolDex / 10;
			var oldAGI = poolAgi / 10;

			//副ポイント編集
			var newSTR = (poolStr + dataSTR * 10) / 10;
			var newVIT = (poolVit + dataVIT * 10) / 10;
			var newINT = (poolInt + dataINT * 10) / 10;
			var newMND = (poolMnd + dataMND * 10) / 10;
			var newDEX = (poolDex + dataDEX * 10) / 10;
			var newAGI = (poolAgi + dataAGI * 10) / 10;
				
			//===========================================================//
			//	※現在値ラベル	
			//===========================================================//
			SetInfoAbilityLabel0(m_labelMaxHP0, m_iGDS.m_myStatus.nMaxHP);
			SetInfoAbilityLabel0(m_labelMaxMP0, m_iGDS.m_myStatus.nMaxMana);
			SetInfoAbilityLabel0(m_labelAttack0, m_iGDS.m_myStatus.GetAttackPoint());
			SetInfoAbilityLabel0(m_labelDefnece0, m_iGDS.m_myStatus.GetDefensePoint());
			SetInfoAbilityLabel0(m_labelMagicAttack0, m_iGDS.m_myStatus.GetMATK());
			SetInfoAbilityLabel0(m_labelHeal0, m_iGDS.m_myStatus.m_heal);
			SetInfoAbilityLabel0(m_labelResistCritical0, m_iGDS.m_myStatus.m_rstCritical);
			SetInfoAbilityLabel0(m_labelResist0, m_iGDS.m_myStatus.m_rstSleep);
			SetInfoAbilityLabel0(m_labelAvoid0, m_iGDS.m_myStatus.m_avoid);
			SetInfoAbilityLabel0(m_labelHit0, m_iGDS.m_myStatus.m_hit);
			SetInfoAbilityLabel0(m_labelAttackCritical0, m_iGDS.m_myStatus.m_pcrit);
			SetInfoAbilityLabel0(m_labelMagicCritical0, m_iGDS.m_myStatus.m_mcrit);
			
			//ポイント増減値量表示(増減が0なら非表示にする)
			bool dispLabel1;
			// Each gain is the calc result at the new points minus the result at the old points.
			// It is shown only when the related pending points are above zero.
			dispLabel1 = (dataVIT > 0);
			SetInfoAbilityLabel1(m_labelMaxHP1, null, CalcStatusUtil.calcMAXHP(m_iGDS.m_myStatus, newVIT) - CalcStatusUtil.calcMAXHP(m_iGDS.m_myStatus, oldVIT), dispLabel1);
			
			// MP depends on both INT and MND, so either one being edited shows the gain.
			dispLabel1 = (dataINT + dataMND > 0);
			SetInfoAbilityLabel1(m_labelMaxMP1, null, CalcStatusUtil.calcMAXMP(m_iGDS.m_myStatus, newINT, newMND)  - CalcStatusUtil.calcMAXMP(m_iGDS.m_myStatus, oldINT, oldMND), dispLabel1);

			dispLabel1 = (dataSTR > 0);
			// calcATK also takes the added amount: dataSTR for the new value and 0 for the old.
			SetInfoAbilityLabel1(m_labelAttack1, null, CalcStatusUtil.calcATK(m_iGDS.m_myStatus, newSTR, dataSTR) - CalcStatusUtil.calcATK(m_iGDS.m_myStatus, oldSTR, 0), dispLabel1);
			
			dispLabel1 = (dataVIT + dataAGI > 0);
			// Defence depends on VIT and AGI together.
			SetInfoAbilityLabel1(m_labelDefnece1, null, CalcStatusUtil.calcDEFENCE(m_iGDS.m_myStatus, newVIT, newAGI) - CalcStatusUtil.calcDEFENCE(m_iGDS.m_myStatus, oldVIT, oldAGI), dispLabel1);
			
			dispLabel1 = (dataINT > 0);
			SetInfoAbilityLabel1(m_labelMagicAttack1, null, CalcStatusUtil.calcMATK(m_iGDS.m_myStatus, newINT) - CalcStatusUtil.calcMATK(m_iGDS.m_myStatus, oldINT), dispLabel1);
			
			dispLabel1 = (dataMND > 0);
			SetInfoAbilityLabel1(m_labelHeal1, null, CalcStatusUtil.calcHEAL(m_iGDS.m_myStatus, newMND) - CalcStatusUtil.calcHEAL(m_iGDS.m_myStatus, oldMND), dispLabel1);

			dispLabel1 = (dataSTR > 0);
			// Critical resistance is driven by STR, matching the STR case in IsEffective.
			SetInfoAbilityLabel1(m_labelResistCritical1, null, CalcStatusUtil.calcRST_CRITICAL(m_iGDS.m_myStatus, newSTR) - CalcStatusUtil.calcRST_CRITICAL(m_iGDS.m_myStatus, oldSTR), dispLabel1);

			dispLabel1 = (dataMND > 0);
			SetInfoAbilityLabel1(m_labelResist1, null, CalcStatusUtil.calcRESIST(m_iGDS.m_myStatus, newMND) - CalcStatusUtil.calcRESIST(m_iGDS.m_myStatus, oldMND), dispLabel1);
			
			dispLabel1 = (dataAGI > 0);
			SetInfoAbilityLabel1(m_labelAvoid1, null, CalcStatusUtil.calcAVOID(m_iGDS.m_myStatus, newAGI) - CalcStatusUtil.calcAVOID(m_iGDS.m_myStatus, oldAGI), dispLabel1);
			
			// DEX feeds hit, physical critical and magic critical, so the same flag is used for
			// all three.
			dispLabel1 = (dataDEX > 0);
			SetInfoAbilityLabel1(m_labelHit1, null, CalcStatusUtil.calcHIT(m_iGDS.m_myStatus, newDEX) - CalcStatusUtil.calcHIT(m_iGDS.m_myStatus, oldDEX), dispLabel1);
			
			dispLabel1 = (dataDEX > 0);
			SetInfoAbilityLabel1(m_labelAttackCritical1, null, CalcStatusUtil.calcHIT_CRITICAL(m_iGDS.m_myStatus, newDEX) - CalcStatusUtil.calcHIT_CRITICAL(m_iGDS.m_myStatus, oldDEX), dispLabel1);
			
			dispLabel1 = (dataDEX > 0);
			SetInfoAbilityLabel1(m_labelMagicCritical1, null, CalcStatusUtil.calcMAGIC_CRITICAL(m_iGDS.m_myStatus, newDEX) - CalcStatusUtil.calcMAGIC_CRITICAL(m_iGDS.m_myStatus, oldDEX), dispLabel1);
		}
	}
	
	void SetInfoAbilityLabel0(UILabel label0, int value0)
	{
		// Concatenating with an empty string turns the int into decimal text.
		label0.text = string.Empty + value0;
	}
	
	/// <summary>
	/// Only a positive value is shown, with a leading plus: 4 becomes "+4". Zero or a drop hides
	/// the label even when displabel1 is true.
	/// </summary>
	void SetInfoAbilityLabel1(UILabel label1, UISprite mark, int value1, bool displabel1)
	{
		if (displabel1 && (value1 > 0)) {
			label1.text = "+" + (value1);
			label1.gameObject.SetActive(true);
		} else {
			label1.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// A slide in either direction counts as open until UpdateInfoAbility commits it, so a closing
	/// panel still reports true.
	/// </summary>
	public bool IsOpenInfoAbility()
	{
		return m_isOpenInfoAbility || m_playingInfoAbility;
	}
	
	public bool IsPlayingInfoAbility()
	{
		return m_playingInfoAbility;
	}
	
	/// <summary>
	/// statusId is a POINT_KIND value. Every stat row whose value that point feeds gets
	/// m_colorEditing on its name and current-value labels, and every other row gets m_colorNormal.
	/// </summary>
	public void SetEditingStatus(int statusId)
	{
		SetDisplayStatusLabelColor(m_labelMaxHPName, m_labelMaxHP0, (int)DIsplayStatusId.MaxHP, statusId);
		SetDisplayStatusLabelColor(m_labelMaxMPName, m_labelMaxMP0, (int)DIsplayStatusId.MaxMP, statusId);
		SetDisplayStatusLabelColor(m_labelAttackName, m_labelAttack0, (int)DIsplayStatusId.Attack, statusId);
		SetDisplayStatusLabelColor(m_labelMagicAttackName, m_labelMagicAttack0, (int)DIsplayStatusId.MagicAttack, statusId);
		SetDisplayStatusLabelColor(m_labelHealName, m_labelHeal0, (int)DIsplayStatusId.Heal, statusId);
		SetDisplayStatusLabelColor(m_labelResistCriticalName, m_labelResistCritical0, (int)DIsplayStatusId.ResistCritical, statusId);
		SetDisplayStatusLabelColor(m_labelResistName, m_labelResist0, (int)DIsplayStatusId.Resist, statusId);
		SetDisplayStatusLabelColor(m_labelAvoidName, m_labelAvoid0, (int)DIsplayStatusId.Avoid, statusId);
		SetDisplayStatusLabelColor(m_labelHitName, m_labelHit0, (int)DIsplayStatusId.Hit, statusId);
		SetDisplayStatusLabelColor(m_labelAttackCriticalName, m_labelAttackCritical0, (int)DIsplayStatusId.AttackCritical, statusId);
		SetDisplayStatusLabelColor(m_labelMagicCriticalName, m_labelMagicCritical0, (int)DIsplayStatusId.MagicCritical, statusId);
		SetDisplayStatusLabelColor(m_labelDefneceName, m_labelDefnece0, (int)DIsplayStatusId.Defence, statusId);
	}
	
	public void SetEditingStatus(int[] statusIdList)
	{
	}
	
	/// <summary>
	/// Maps a base point kind to the displayed stats it affects. The pairs match the gain
	/// calculations in UpdateInfoAbility: for example, MND feeds MaxMP, Heal and Resist. Any other
	/// statusId yields false.
	/// </summary>
	bool IsEffective(int displayStatusId, int statusId)
	{
		switch (statusId) {
		case (int)JobLevelUpUI.POINT_KIND.STR:
			if (displayStatusId == (int)DIsplayStatusId.Attack) {
				return true;
			}
			if (displayStatusId == (int)DIsplayStatusId.ResistCritical) {
				return true;
			}
			break;
		case (int)JobLevelUpUI.POINT_KIND.VIT:
			if (displayStatusId == (int)DIsplayStatusId.MaxHP) {
				return true;
			}
			if (displayStatusId == (int)DIsplayStatusId.Defence) {
				return true;
			}
			break;
		case (int)JobLevelUpUI.POINT_KIND.MND:
			if (displayStatusId == (int)DIsplayStatusId.MaxMP) {
				return true;
			}
			if (displayStatusId == (int)DIsplayStatusId.Heal) {
				return true;
			}
			if (displayStatusId == (int)DIsplayStatusId.Resist) {
				return true;
			}
			break;
		case (int)JobLevelUpUI.POINT_KIND.INT:
			if (displayStatusId == (int)DIsplayStatusId.MaxMP) {
				return true;
			}
			if (displayStatusId == (int)DIsplayStatusId.MagicAttack) {
				return true;
			}
			break;
		case (int)JobLevelUpUI.POINT_KIND.AGI:
			if (displayStatusId == (int)DIsplayStatusId.Avoid) {
				return true;
			}
			if (displayStatusId == (int)DIsplayStatusId.Defence) {
				return true;
			}
			break;
		case (int)JobLevelUpUI.POINT_KIND.DEX:
			if (displayStatusId == (int)DIsplayStatusId.Hit) {
				return true;
			}
			if (displayStatusId == (int)DIsplayStatusId.AttackCritical) {
				return true;
			}
			if (displayStatusId == (int)DIsplayStatusId.MagicCritical) {
				return true;
			}
			break;
		}
		return false;
	}
	
	void SetDisplayStatusLabelColor(UILabel labelName, UILabel label0, int displayStatusId, int statusId)
	{
		// Rows missing either label are left uncolored.
		if (!labelName || !label0) {
			return;
		}
		var col = IsEffective(displayStatusId, statusId) ? m_colorEditing : m_colorNormal;
		labelName.color = col;
		label0.color = col;
	}
	
	/// <summary>
	/// Pairs a label with its message id for the captioning loop in InitInfoAbility.
	/// </summary>
	private class LabelMessageData
	{
		public int m_messageId;
		public UILabel m_label;
		
		public LabelMessageData(UILabel m, int n)
		{
			m_label = m;
			m_messageId = n;
		}
	}
}
