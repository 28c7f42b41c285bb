/*
 * Sets up the action buttons on another player's profile. initialize looks up the target's drawn
 * character object. With none, it hides the whole panel; otherwise it asks getIconStatus for each
 * child item's state and applies it as hidden, locked, enabled or disabled. The rules read global
 * game settings, the local player's party data and the target's flags.
 */
using UnityEngine;
using dradeVik;
using misaRex;

public class PlayerStatusApproach : MonoBehaviour
{
	// "UIGrip"直下にあるPlayerStatusWindowApproachItemのタグ通り
	private enum IconStatus{
		None = -1,
		Enable = 0,  // 押下可能
		Disable,     // 押下不可能
		Lock,        // パスワードロック
	};

	public bool disp
	{
		set {
			this.gameObject.SetActive(value);
		}
	}

	// アイコンの表示
	public void initialize(PlayerDataSet dataSet)
	{
		GameDataSet  iGDS = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET);
		
		DrawObjectManager drawObj = (DrawObjectManager)InstanceManager.getInstance().getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
		DrawObjectManagerObject targetCharaObj = drawObj.getObject(1, dataSet.GetCharacterID());

		// 可視範囲にグラフィック情報がない場合は全ボタン押下不可
		if(targetCharaObj == null){
			disp = false;
			return;
		}

		// The true argument includes inactive children, so items under a parent hidden by an
		// earlier call are still visited.
		PlayerStatusApproachItem[] items = this.gameObject.GetComponentsInChildren<PlayerStatusApproachItem>(true);
		foreach(var item in items) {
			IconStatus status = getIconStatus(item.approachId, targetCharaObj);
			switch(status) {
			case IconStatus.None:
				item.gameObject.transform.parent.gameObject.SetActive(false);
				break;
			case IconStatus.Lock:
				item.enable = false;
				item.isLock = true;
				break;
			case IconStatus.Enable:
			case IconStatus.Disable:
				item.isLock = false;
				item.enable = (status==IconStatus.Enable?true:false);
				break;
			}
		}
	}

	private IconStatus getIconStatus(PlayerStatusApproachItem.ApproachId approachId, DrawObjectManagerObject targetCharaObj)
	{
		GameDataSet  iGDS = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET);

		// The status starts at Enable, so Present keeps it. Friend also keeps it when the target
		// allows invites and is not already in the merged friend list.
		IconStatus status = IconStatus.Enable;

		switch( approachId)
		{
		case PlayerStatusApproachItem.ApproachId.Party:
			status = getPartyIconStatus(targetCharaObj);
			break;
		case PlayerStatusApproachItem.ApproachId.Present:
			status = IconStatus.Enable;
			break;

		// For Trade: None if trading is off globally, Disable if the trade UI is off here or for
		// the target, Lock if the NoTrade or Close menu limit applies, otherwise Enable.
		case PlayerStatusApproachItem.ApproachId.Trade:
			if(iGDS.isEnableTrade()){
				if(iGDS.isEnableTradeUI() && targetCharaObj.isStateFlag_EnableTradeUI()){
					if(iGDS.isMenuLimit((int)(GameDataSet.PublicFlagConfig.NoTrade|GameDataSet.PublicFlagConfig.Close))){
						status = IconStatus.Lock;
					}
				} else {
					status = IconStatus.Disable;
				}
			} else {
				status = IconStatus.None;
			}
			
			break;

		case PlayerStatusApproachItem.ApproachId.Friend:
			if(!targetCharaObj.isFriendInvitePermission() || iGDS.m_mergeFriendList.findDataFromCharacterId(targetCharaObj.m_characterId)!=null) {
				status = IconStatus.Disable;
			}
			break;

		case PlayerStatusApproachItem.ApproachId.None:
		default:
			status = IconStatus.None;
			break;
		}
		
		return status;
	}

	/// <summary>
	/// The checks run in order and the first hit wins, so a menu limit gives Lock even when a later
	/// check would disable the button.
	/// </summary>
	private IconStatus getPartyIconStatus(DrawObjectManagerObject targetCharaObj)
	{
		GameDataSet  iGDS = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET);

		if(iGDS.isMenuLimit((int)(GameDataSet.PublicFlagConfig.NoPartyOmission|GameDataSet.PublicFlagConfig.Close))){
			return IconStatus.Lock;
		}	

		if(iGDS.isEnableParty() == false || iGDS.isPartyOperation()==false){
			return IconStatus.Disable;
		}

		// This is reached only after the menu and party checks, so a null target can still return
		// Lock or Disable from those first.
		if(targetCharaObj==null) {
			return IconStatus.Disable;
		}

		if( (iGDS.m_myGMStatusFlags & 2) !=0 ||
		    (targetCharaObj.getGMStatusFlags() & 2) !=0){
			return IconStatus.Disable;
		}

		if( targetCharaObj.getPartyState() == 1 ||
		    targetCharaObj.getPartyState() == 3 ){
			return IconStatus.Disable;
		}

		// Disabled when party recruiting is off while the finder info holds an id of zero or more.
		if(iGDS.isEnablePartyRecruit()==false && 0 <= iGDS.m_finderInfo.id) {
			return IconStatus.Disable;
		}
		
		// 自分以外の前衛は申請をブロック
		misaRex.PlayerDataSet findData = iGDS.getPartyMemberInfo( iGDS.m_myCharacterId);
		if(findData!=null) {
			if( iGDS.m_myCharacterId != iGDS.m_partyLeaderId ) {
				return IconStatus.Disable;
			}
		}

		return IconStatus.Enable;
	}
}
