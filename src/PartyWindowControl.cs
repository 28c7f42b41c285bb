/*
 * Shows a party window of up to MEMBER_MAX member panels. The first SetMemberNum call creates all
 * four panels under m_memberAnchores and blanks those at or past the member count; later calls
 * only blank surplus panels. SetMemberStatus fills one panel by index, a click on a panel opens
 * the player status window whose return action brings the party window back, and destruction
 * releases each panel's view model. Destroy and return events are passed on to the subscribed
 * delegates.
 */
using UnityEngine;
using eko3DEngine;
using misaRex;
using System;
using math3d;
using wrap;
using proto;
using util;

public class PartyWindowControl : MonoBehaviour {

	private const int MEMBER_MAX = 4;

	[SerializeField] private GameObject m_prefabMemberElement;
	[SerializeField] private GameObject[] m_memberAnchores;

	[SerializeField] private TweenScale m_openTweenScale;
	[SerializeField] private float m_memberElementScale = 0.8f;

	private PartyMemberElement[] m_partyMemberElements = null;
	
	public OnEventReturn onEventReturn;
	public OnEventDestroy onEventDestroy;

	public delegate void OnEventReturn();
	public delegate void OnEventDestroy();


	public void ReleaseViewModel() {
		if ( m_partyMemberElements != null ) {
			foreach(PartyMemberElement memberElement in m_partyMemberElements) {
				if ( memberElement != null && memberElement.gameObject ) {
					memberElement.ReleaseViewModel();
				}
			}
		}
	}

	public void OnDestroy() {
		ReleaseViewModel();
	}
	// パーティメンバー表示ウィンドウ追加
	private PartyMemberElement AddMemberElement(int i, bool enable){
		// m_memberAnchores needs at least MEMBER_MAX entries, as every index up to 3 is used.
		GameObject obj = WLUITools.OpenPrefab(m_memberAnchores[i], m_prefabMemberElement, false, true, 10);

		obj.transform.localScale = new Vector3(m_memberElementScale, m_memberElementScale, 1);
			
		PartyMemberElement partyMemberElement = obj.GetComponent<PartyMemberElement>();
		if(partyMemberElement != null){
			partyMemberElement.m_owner = this.gameObject;

			// Each panel is pushed a further 1000 units down so their render views stay apart:
			// panel 2 goes to (-10000, -12000).
			if(partyMemberElement.charaViewRender != null){
				// 画面外だと落ちるので移動させておく
				partyMemberElement.charaViewRender.ChangeOffset(new Vector3(-10000, -10000 - 1000 * i, 0));
			}

			partyMemberElement.onClickMemberCallback = OnClickMember;

			if(!enable){
				partyMemberElement.SetEmptyInfo();
			}
		}

		return partyMemberElement;
	}

	// パーティメンバー数量設定
	public void SetMemberNum(int memberNum){
		if(m_partyMemberElements == null){
			// 生成
			PartyMemberElement[] partyMemberElements = new PartyMemberElement[MEMBER_MAX];
			for(int i = 0; i < partyMemberElements.Length; ++i){
				partyMemberElements[i] = AddMemberElement(i, (i < memberNum));
			}
			m_partyMemberElements = partyMemberElements;
		}else{
			// 現状のメンバー表示数量調整
			for(int i = 0; i < m_partyMemberElements.Length; ++i){
				if(m_partyMemberElements[i] == null) continue;
				// This branch only blanks panels; it never brings back a panel below memberNum.
				if(i >= memberNum){
					m_partyMemberElements[i].SetEmptyInfo();
				}
			}
		}
	}

	// パーティメンバー情報表示更新処理メソッド
	public void SetMemberStatus(
		int					index,
		bool				isLeader,
		int					characterId,
		string				charaName, 
		string				charaNameId, 
		string				className,
		string				zoneInfo, 
		int					lv, 
		int					hp, 
		int					mp, 
		int					atk, 
		int					def, 
		int					magicAtk,
		// 3D view
		int					modelId,
		int					modelScale,
		int					faceNo,
		int					hairType,
		int					hairColor,
		EKOPlayerCharacter.EquipItemInfo[]	equipItems
	)
	{
		// Calls before SetMemberNum, out-of-range indexes or missing panels are ignored.
		if(m_partyMemberElements == null) return;
		if(index < 0 || index >= m_partyMemberElements.Length) return;
		if(m_partyMemberElements[index] == null) return;

		PartyMemberElement memberElement = m_partyMemberElements[index];

		if(memberElement != null){
			// 表示情報設定
			memberElement.SetPlayerData(characterId, charaName, charaNameId, className, zoneInfo, lv, hp, mp, atk, def, magicAtk, isLeader, false, false, false);

			memberElement.SetCharaView(modelId, modelScale, faceNo, hairType, hairColor, equipItems);
		}
	}

	public void OnEventSimpleDestroy() {
		if ( onEventDestroy != null ) {
			onEventDestroy();
		}
	}

	public void OnEventSimpleDestroyReturn() {
		if(onEventReturn != null) {
			onEventReturn();
		}
	}

	/// <summary>
	/// Only false has an effect: it stops the open tween and snaps the scale to one; true does
	/// nothing.
	/// </summary>
	public void SetEnableOpenTweenScale(bool enable) {
		if ( m_openTweenScale != null ) {
			if ( !enable ) {
				m_openTweenScale.enabled = enable;
				m_openTweenScale.gameObject.transform.localScale = Vector3.one;
			}
		}
	}

	//ウィンドウ更新用　コールバック
	private void OnClickMember(Int32 characterId) {
		// An id of -1 is ignored; the player's own id is opened as 0 and the return action
		// restores the party window layer.
		if (characterId != -1)
		{
			misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
			gameDataSet.openPlayerStatusWindow( (characterId == gameDataSet.m_myCharacterId) ? 0 : characterId );
			gameDataSet.m_PlayerStatusWindow.onReturnDelegate = delegate() { 
				//元のウィンドウに戻る
				gameDataSet.changeExclusiveLayer(gameDataSet.m_partyWindow, gameDataSet.m_partyWindow.getType(), true, 1);
			};
		}
	}
}
