/*
 * Resets the character-selection screen on entry and then drives it once per frame. cleanUp
 * fetches shared services from m_im, discards views and models left from an earlier visit, and
 * reapplies sound settings and server choice. It then decides whether the cached common resources
 * can be reused or whether a login connection must be started through m_clm. It also loads stored
 * popup state, queues web popups and a banner in m_WebviewPopupRequest, and shows the first one.
 * Each proceed call advances the native popup (which takes the next queued request), the
 * auto-connect, the download checks and then the handler for the current m_mode.
 */
using System;
using UnityEngine;
using zalbeRo;
using wrap;
using drawLib;
using misaRex;
using mainLoop;
using observer;
using wlCommon;
using miveVan;
using belmelin;
using util;
using wlUI;

namespace mainMode
{
		public partial class ModeCharaSel2 : IMainMode, observer.IInputTextObserver, util.IResourceManagerObserver
		{

				/// <summary>
				/// Rebuilds all screen state on entry. The order matters: titlePartCleanup clears
				/// the continue-game flags before the retry branches below may set them again, and
				/// needLogin is worked out before the character menu and the auto-connect are
				/// started.
				/// </summary>
				public void cleanUp ()
				{

						// Service references are fetched again on every entry, so this method and
						// proceed always use the instances that m_im currently holds.
						m_iGDS = (GameDataSet)m_im.getInstance (INSTANCEID.GAMEDATASET);
						m_iGraphics = (drawLib.Graphics)m_im.getInstance (INSTANCEID.GRAPHICS);
						m_mm = (mldUtil.MusicManager)m_im.getInstance (INSTANCEID.MUSIC_MANAGER);
						m_seman = (mldUtil.CSEManager)m_im.getInstance (INSTANCEID.SE_MANAGER);
						m_gods = (GameOptionDataSet)m_im.getInstance (INSTANCEID.GAMEOPTIONDATASET);
						m_sendMessage = (SendMessage)m_im.getInstance (INSTANCEID.SENDMESSAGE);
						m_rsm = (UI_ResourceManager)m_im.getInstance (INSTANCEID.UI_RESOURCEMANAGER);
						m_rm = (ResourceManager)m_im.getInstance (INSTANCEID.RESOURCE_MANAGER);
						m_dmim = (DownloadModelInfoManager2)m_im.getInstance (INSTANCEID.DOWNLOADMODELINFO_MANAGER);
						m_ac = (AutoConnect)m_im.getInstance (INSTANCEID.AUTO_CONNECT);
						m_clm = (CharacterListManager)m_im.getInstance (INSTANCEID.CHARACTER_LIST_MANAGER);


						// The previous select control's GameObject is destroyed and the reference
						// cleared, so a later entry never finds a stale control.
						if (m_charaSelectControl != null) {
								UnityEngine.Object.Destroy (m_charaSelectControl.gameObject);
								m_charaSelectControl = null;
						}

						m_accountActionNotify_NowCmpNo = 0;

						m_iGDS.setKeyTimeOutLength (KEYTIMEOUT_NORMAL);

						titlePartCleanup ();


						unuseImageHolders ();

						m_iGDS.UpdateArmsTimeStamp (-1, false);
						m_iGDS.UpdateArmsTimeStamp (-1, true);

						baseSetPosition ();

		// The paper frame and the character-select frame are built from m_rsm parts 1 and 6. The
		// select frame is then placed at (8,39) with size 224x131.
		m_PaperFrame = new DrawFrame ();

		m_rsm.SetParts (m_PaperFrame, 1);
		
		m_CharSelFrame = new DrawFrame ();

		m_rsm.SetParts (m_CharSelFrame, 6);
		m_CharSelFrame.setPos (8, 39);
		m_CharSelFrame.setSize (224, 131);

						// The dialog under the screen is reset to a 240x40 box at y=200. It gets a
						// negative priority offset, no wait mark, and the text of the first
						// m_infoDialog entry.
						m_msUnderDialog.Clear (0);
						m_msUnderDialog.SetPriorityOffset (-650);
						m_msUnderDialog.SetNoDrawWaitMarkMode (true);
						m_msUnderDialog.SetXY (0, 200);
						m_msUnderDialog.SetSize (240, 40);
						m_msUnderDialog.SetString (util.Util.getGameMessage (m_infoDialog [0]));
						m_Button = null;
						m_msWaitDialog.Clear (0);
						m_msInfoDialog.Clear (0);
						// Tears down the character view, the select models and the creation model.
						// removeCommonResourcesAndCharaDestory repeats the same sequence.
						if (m_charaView != null) {
								m_charaView.delLinkCharaView ();
								m_charaView.deleteModel ();
								m_charaView = null;
						}
						cleanUpModelCharaSelect ();
						if (m_modelCharaCreate != null) {
								m_modelCharaCreate.destroy ();
								m_modelCharaCreate = null;
						}

						LinkModel.setDefaultAmbientColor (new UnityEngine.Color (0.8f, 0.8f, 0.8f));

						m_autoTurnSpeed = (float)1.5f;

						loadBgImage ();

						// Sound effect and BGM enable flags and volumes are reapplied from the
						// stored game options on every entry.
						m_seman.SetVolume (m_gods.getSeVolume ());
						m_seman.SetFlag (m_gods.isSeEnable ());
	
						m_mm.SetFlag (m_gods.isEnableBgm ());

						m_mm.SetVolume (m_gods.getBgmVolume ());

						clearInputRequest ();

						m_multiKeyInput.cleanup ();

						UpdateChecker updateChecker = new UpdateChecker ();
						m_VersionInfoString = new wrap.String ("Ver ") + AppInfo.appVersion;
		
						m_selectedServerPnumPct = 0;
						m_selectedServerCondition = -1;

						m_lastSelServerID = new wrap.String (m_gods.getLastServerSeleted ());
		
						
						// If the server saved as last selected cannot be loaded, newbeServerSelect
						// chooses one instead.
						if (!loadServerInfo (m_lastSelServerID)) {
								newbeServerSelect ();
						}

						// Records whether either retry flag was set before both are cleared below.
						// proceed reads this copy later when it forces a return to the title.
						m_iGDS.m_serverErrorRetryPrevFlag = m_iGDS.m_serverErrorRetryFlag ||
									m_iGDS.m_serverErrorRetryFlagByOpening;

						// The opening retry takes precedence over the plain retry. Both restart
						// the progress bar at rate 1 with real progress 30. Only the opening
						// branch starts and shows the bar, and only the plain branch initialises
						// the auto greeting task.
						if (m_iGDS.m_serverErrorRetryFlagByOpening) {
								Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "m_serverErrorRetryFlagByOpening=true");
								m_iGDS.m_progBar.cleanup ();
								m_iGDS.m_progBar.setProgressRate (1);
								m_iGDS.m_progBar.setRealProgress (30);
								m_iGDS.m_progBar.start ();
								m_iGDS.m_progBar.showProgressBar (true);
								m_iGDS.setContinueGameByOpening (true);
								m_iGDS.setChallengeMapMode (m_iGDS.isChallengeMapMode ());
						} else if (m_iGDS.m_serverErrorRetryFlag) {
								Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "m_serverErrorRetryFlag=true");
								m_iGDS.m_progBar.cleanup ();
								m_iGDS.m_progBar.setProgressRate (1);
								m_iGDS.m_progBar.setRealProgress (30);
								m_iGDS.setContinueGame (true);
								m_iGDS.setChallengeMapMode (m_iGDS.isChallengeMapMode ());
								m_iGDS.m_autoGreeting.initTask (0);
						}
		
						m_iGDS.m_serverErrorRetryFlag = false;
						m_iGDS.m_serverErrorRetryFlagByOpening = false;

						m_lastSelectCharacterId = -1;

						m_isChallengeMap = false;

						m_errToSelectMode = false;
		
						m_errDlInfo = false;

						m_charaViewConnectErrorCount = 0;
						m_lastCharaViewConnectErrorTime = 0L;


						m_retryDlInfo = 0;

						resetCreateMenu ();

						// needLogin collects every reason for a fresh login: missing character
						// data, a missing or forced resource list, a failed startLoad, or requests
						// still queued at the server.
						bool needLogin = false;
						m_isCMDataRequested = false;
						m_commonResourceLoaded = false;

						m_autoStartConnect = true;
		
						//サーバーからモデルリストのダウンロードが完了していない状態で次リクエストが発行されても、
						//キューから消えてしまうのを防止する
						m_clm.detachAutoConnect ();
		
						// The common pool is emptied and the request block size is set to its
						// maximum. The receive buffer is sized to that maximum plus 1024, so a
						// full block plus the extra always fits.
						ResPoolUnity.getCommonPool ().cleanup ();
						m_rm.setRequestBlockSizeMax (921600);
						m_rm.setRequestBlockSize (m_rm.getRequestBlockSizeMax ());
						m_rm.setRequestSomeFileMode (m_rm.getRequestSomeFileModeDefault ());
						RecvMessage recvMessage = (RecvMessage)m_im.getInstance (INSTANCEID.RECV_MESSAGE);
						recvMessage.setTempRecvDataSize (m_rm.getRequestBlockSizeMax () + 1024);



						//セッション情報を削除
						if (m_iGDS.isNeedDownloadCharacter ()) {
								// Clearing the session with null and 0 makes the login path
								// mandatory whenever characters must be downloaded.
								m_iGDS.setRpgKingdomSessionId (null, 0L);
								needLogin = true;
						}


						// The stored common and movie resource id lists are loaded before the
						// check below, which decides whether cached resources are enough.
						CommonResourceManager crm = CommonResourceManager.getInstance ();
						m_dmim.loadStorageCommonResourceIdList ();
						m_dmim.loadStorageMovieResourceIdList ();

						ResourceIdDataSet[] idListCommon = m_dmim.getCommonResouceIdDataSet ();
						ResourceIdDataSet[] idListMovie = m_dmim.getMovieResouceIdDataSet ();
						// Branch one: an empty or missing common list, or a forced reload,
						// releases the common resources and requires login. m_forceDownloadInfo is
						// the flag proceed sets when the list check fails.
						if ((idListCommon == null) || (idListCommon.Length == 0)
            || m_forceDownloadInfo) {
								Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "cleanup: needLogin");
								needLogin = true;
								crm.releaseCommonResources ("ModeCharaSel2.cleanUp: needLogin");
								if (m_forceDownloadInfo) {
										m_isCMDataRequested = false;
										Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "m_isCMDataRequested=" + m_isCMDataRequested);
								}		
						} else {
								Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "cleanup: fast");
								// Branch two: startLoad is given the block size and the login
								// resource id set. If it fails, the code falls back to the same
								// release-and-login path.
								if (!m_dmim.startLoad (m_rm.getRequestBlockSize (), m_iGDS.m_loginResourceIdDataSet)) {
										Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "cleanup: needLogin2");
										needLogin = true;
										crm.releaseCommonResources ("ModeCharaSel2.cleanUp: needLogin2");
										if (m_forceDownloadInfo) {
												m_isCMDataRequested = false;
												Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "m_isCMDataRequested=" + m_isCMDataRequested);
										}	
								} else {
										// Branch three: resources already loaded set
										// m_commonResourceLoaded. Otherwise they are removed and
										// requested again under DLREQID_COMMON with this object as
										// observer at priority 1.
										if (!crm.isLoadedCommonResources (idListCommon, "ModeCharaSel2.cleanUp: fast")) {
												Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "cleanup: request common resource");
												int priority = 1;
												m_isCMDataRequested = true;
												crm.removeCommonResources (idListCommon, "ModeCharaSel2.cleanUp: fast");
												m_rm.autoDLGetBytesFromResourceIds (idListCommon, DLREQID_COMMON, null, priority, false, this);
										} else {
												m_commonResourceLoaded = true;
										}
										// If any server request is still queued, this entry's own
										// downloads are cancelled and login is required instead.
										// proceed also watches this queue to start the
										// auto-connect.
										if (m_rm.getServerRequestQueueNum () > 0) {
												Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "cleanup: cancel request common resource");
												m_dmim.cencelLoad ();
												m_rm.cancelDLFromObserver (this, -1);
												m_isCMDataRequested = false;
												needLogin = true;
										}
										
										m_requestFileListTimeStamp = JavaSystem.currentTimeMillisStatic ();
								}
						}
						// The force flag applies once. It is consumed here and set again only by
						// proceed when the resource list check fails.
						m_forceDownloadInfo = false;

						// Ids below 1 are corrected: world and channel become 1 and gs becomes 2.
						// For example, a gsId of 0 ends as 2.
						if (m_iGDS.m_worldId < 1) {
								m_iGDS.m_worldId = 1;
						}
		
						if (m_iGDS.m_channelId < 1) {
								m_iGDS.m_channelId = 1;
						}

						if (m_iGDS.m_gsId < 1) {
								m_iGDS.m_gsId = 2;
						}

						if (needLogin) {
								m_clm.startAutoConnect ("LOGIN");
						}
						
						// Both branches build the menu with the same needLogin. With no
						// characters, the continue-game flags are also cleared, so proceed neither
						// runs the auto greeting nor advances the progress bar.
						if (m_iGDS.getMyCharacterNum () > 0) {
								renewCharacterSelectMenu (needLogin);
						} else {
								m_iGDS.setContinueGame (false);
								m_iGDS.setContinueGameByOpening (false);
								renewCharacterSelectMenu (needLogin);
						}



						m_iGDS.m_opening.cleanup ();
						m_iGDS.m_opening.loadCharacterIds ();
				
						m_uimCount = 0;
						m_isCharacterCreated = false;
						m_createCharacterId = -1;
						m_createCharacterName = new wrap.String (string.Empty);
						m_createCharacterClassId = -1;
		
						m_startCharaSelectBGM = false;

						// Moves the main camera to (0,100000,0) and clears the map collider used
						// for character ambient lighting.
						MainCameraUtil.setMainCameraPosition (new UnityEngine.Vector3 (0f, 100000f, 0f));
						ModelBehaviour.CharaAmbient.SetMapCollider (null);

						MenuNavi.initalize ();

						// The auto greeting object is kept only when continuing a game. Otherwise
						// it is deleted.
						if (!m_iGDS.isContinueGame ()) {
								m_iGDS.m_autoGreeting.deleteObject ();
						} else if (m_iGDS.m_autoGreeting.isStarted ()) {
								//継続起動時にはすぐにプレハブを読み込んで表示しておく
								m_iGDS.m_autoGreeting.loadPrefab ();
								m_iGDS.m_autoGreeting.settingBG (true);
						}
						m_iGDS.m_shownQuestNaviUI = false;
		
						// Once any character exists, the played flag is set and saved. Later
						// entries can then show popups and enable the footer even with zero
						// characters.
						if (m_iGDS.getMyCharacterNum () > 0 && !m_gods.isEnablePlayed ()) {
								m_gods.setEnablePlayed (true);
								m_gods.save ();
						}
		
		
						GameMain gMain = GameMain.getInstance ();
						// appFooter starts as true when the player has played or owns a character.
						// A server popup can later turn it off.
						bool appFooter = true;
		
						if (m_gods.isEnablePlayed () || m_iGDS.getMyCharacterNum () > 0) {
								appFooter = true;
						} else {
								Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "appFooter[1]: false");
								appFooter = false;
						}
						
						// popup関連処理
						m_iGDS.m_strPopupLastDateOnFile = new wrap.String("01/09/2013 11:23:00");
						m_iGDS.m_strPopupVersionOnFile = new wrap.String("00000000");
						m_iGDS.m_strPopupUpdateDateOnFile = new wrap.String("2000-01-01 00:00:00");

						// WebView用ポップアップ表示情報ロード
						// [0]:表示日時[1]:バージョン[2]:更新日
						wrap.String[] strPopupInfo = RecordStore.loadPopupInfo();
						// The defaults assigned just above stay when nothing is stored, and each
						// stored entry replaces its default only when it is not null.
						if(null != strPopupInfo){
							// 次ページ表示日時保存
							if(null != strPopupInfo[0]){
								m_iGDS.m_strPopupLastDateOnFile = strPopupInfo[0];
							}
							// 保存していたマスターのバージョン
							if(null != strPopupInfo[1]){
								m_iGDS.m_strPopupVersionOnFile  = strPopupInfo[1];
							}
							// 保存していたマスターの更新日
							if(null != strPopupInfo[2]){
								m_iGDS.m_strPopupUpdateDateOnFile= strPopupInfo[2];
							}
						}
						// The displayed flag and the request queue are reset on every entry, so
						// requests from an earlier visit are never shown.
						m_iGDS.m_fPopupDisplayed = false;
						m_WebviewPopupRequest.Clear();
						
						// One timestamp serves both the server popup save and the stamp banner's
						// daily check.
						System.DateTime nowTime = System.DateTime.Now;
						
						// WebView用ポップアップ表示
						if(true == m_gods.isEnablePlayed()
						&& null != m_iGDS.strPopupURL
						&& true == CheckDisplayPopupInfo()){
							// In development builds no popup is queued. The saved date, version
							// and update date below are still rewritten, so the check sees the
							// popup as handled.
							if(AppInfo.buildSetting != AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
								Utilwl3d.log(Utilwl3d.LOG_SYSTEM, "appFooter[2]: false");
								appFooter = false;
								// ポップアップを出した場合ボタンを出さない
								gMain.setAppFooterEnable(appFooter);
								
								// ポップアップ表示済み
								m_iGDS.m_fPopupDisplayed = true;
								// The app id is appended as a query parameter. Server popups are
								// queued with hitClose true, while the stamp banner uses false.
								wrap.String strBuf = new wrap.String(
									m_iGDS.strPopupURL + "&connect_app_id=" + AppInfo.appId
									);
								// サーバーから来たポップアップ
								m_WebviewPopupRequest.Add(new WebviewPopupRequestData(strBuf, true));
							}
							// 次ページ表示日時保存
							m_iGDS.m_strPopupLastDateOnFile = new wrap.String(nowTime.ToString());
							// 保存していたマスターのバージョン
							m_iGDS.m_strPopupVersionOnFile  = new wrap.String(m_iGDS.m_strPopupVersion);
							// 保存していたマスターの更新日
							m_iGDS.m_strPopupUpdateDateOnFile = m_iGDS.m_strPopupUpdateDate;
							
							// WebView用ポップアップ表示情報保存
							RecordStore.savePopupInfo(
								m_iGDS.m_strPopupLastDateOnFile,
								m_iGDS.m_strPopupVersionOnFile,
								m_iGDS.m_strPopupUpdateDateOnFile
							);
						}
						
						// スタンプ購入アプリのポップアップ表示。この時起動時間の判定有
						if(true == m_gods.isEnablePlayed()
						&& null != m_iGDS.strRecommendAppURL){
							// An empty stored value cannot be parsed, so it is replaced by a fixed
							// past time. This guarantees the day difference below is at least 1.
							string ptime = RecordStore.loadStampPopupInfo();
							
							// ptimeの値で0は存在しない。この場合日付形式が異常なため初期化する
							if( 0 == ptime.Length ){
								ptime = "01/01/2000 12:00:00";
							}
							
							System.DateTime saveTime = System.DateTime.Parse(ptime);
							
							// 次回重ねても良いか判定
							System.TimeSpan sumTime = nowTime.Date - saveTime.Date;
							// Only calendar dates are compared, not elapsed time. A save at 23:50
							// followed by a check at 00:10 the next day gives Days = 1 and shows
							// the banner. Two checks on the same day give 0.
							if( 1 <= sumTime.Days){
								// The banner is skipped on development builds and on low- or
								// poor-memory devices. The saved time is still updated, so the
								// next try waits for another calendar day.
								if(AppInfo.buildSetting != AppInfo.BUILD_TYPE.BUILD_UNITY_DEV
								&& false == Util.isLowMemoryTerminal()
								&& false == Util.isPoorMemoryTerminal()
								){
								// スタンプ購入アプリのバナー表示
									m_WebviewPopupRequest.Add(new WebviewPopupRequestData(
										m_iGDS.strRecommendAppURL + "&app=1", false));
								}
								
								//前回表示日時保存(スタンプ)
								RecordStore.saveStampPopupInfo(nowTime.ToString());
							}
						}
						
						// 表示できるポップアップがあれば表示する
						if(0 < m_WebviewPopupRequest.Count){
							// Only the first request starts here. proceedPopupView takes each
							// following one after the native side reports the previous popup
							// finished. With an empty queue, the native popup URL is set to
							// about:blank.
							WebviewPopupRequestData popupReq = m_WebviewPopupRequest[0];
							m_WebviewPopupRequest.RemoveAt(0);
							StartPopup(popupReq.m_url, popupReq.m_hitClose);
						}else{
							wrap.JavaNativeInterface.setPopupUrl (new wrap.String ("about:blank"));
						}
						
						Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "appFooterEnable=" + appFooter +
				" myCharaNum=" + m_iGDS.getMyCharacterNum () + " played=" + m_gods.isEnablePlayed ());
		
						// With no characters the footer is turned off. Enable is set here only
						// when appFooter is true, because titlePartCleanup already disabled it and
						// the popup branch handles the false case.
						if (m_iGDS.getMyCharacterNum () == 0) {
								gMain.setAppFooter (false);
						}
		
						if (appFooter) {
								gMain.setAppFooterEnable (appFooter);
						}

						m_optimusServer = getOptimusServer();
				}

				/// <summary>
				/// Restores title-level connection, progress bar and footer state.
				/// httpChangeTimeCheck must run before m_conChangeFlg is set, because it may switch
				/// the connection type that the flag records (1 when isNetConnectionType, otherwise
				/// 2).
				/// </summary>
				private void titlePartCleanup ()
				{
						m_iGDS.m_connectionTCPPort = BootOption.getDefaultStartTCPPort ();
						m_iGDS.m_progBar.cleanup ();
						// The progress bar is centred horizontally at 400 wide and 11 high, 40
						// units above the bottom of the virtual screen.
						m_iGDS.m_progBar.SetXY ((int)LayoutObject.getCenterPositionX (400, true), LayoutObject.VirtualScrHeight - 40);
						m_iGDS.m_progBar.setSize (400, 11);
						m_iGDS.m_progBar.setLabelColor (255, 255, 255);
						m_iGDS.m_confirmSupportGetNextLoginFlag = false;
						m_iGDS.m_confirmSupportGetMoneyMaxOnlyFlag = false;
						m_iGDS.setContinueGame (false);
						m_iGDS.setContinueGameByOpening (false);
						httpChangeTimeCheck ();
						m_iGDS.m_conChangeFlg = m_iGDS.isNetConnectionType () ? 1 : 2;
						m_iGDS.m_serverErrorRetryOFF = false;
						GameMain gMain = GameMain.getInstance ();
						// The footer is shown only when characters exist, but it starts disabled;
						// cleanUp enables it later as needed.
						gMain.setAppFooter (m_iGDS.getMyCharacterNum () > 0);
						gMain.setAppFooterEnable (false);
						m_iGDS.m_syncItemManager.cleanup ();
				}

		/// <summary>
		/// Loads the background for character slot idx from the map image of zoneId, converted by
		/// CAutoGreeting.convertZoneId. A negative idx does nothing. m_charaBgImage and m_charaBgNo
		/// are kept the same length and indexed together.
		/// </summary>
		private void loadBgImage (int idx, int zoneId)
				{
						if (idx < 0) {
								return;
						}
						if (m_charaBgImage == null) {
								// The first allocation has at least CHARACTER_SLOTMAX entries. A
								// larger array grows to idx+1 with existing entries copied: for
								// length n and idx n+2, the new length is n+3 with entries 0..n-1
								// kept.
								int size = (idx >= GameDataSet.CHARACTER_SLOTMAX ? idx + 1 : GameDataSet.CHARACTER_SLOTMAX);
								m_charaBgImage = new ImageHolder[size];
								m_charaBgNo = new int[size];
						} else if (m_charaBgImage.Length <= idx) {
								int size = idx + 1;
								ImageHolder[] charaBgImageOld = new ImageHolder[size];
								int[] charaBgNoOld = new int[size];
								for (int i = 0; i < m_charaBgImage.Length; i++) {
										charaBgImageOld [i] = m_charaBgImage [i];
										charaBgNoOld [i] = m_charaBgNo [i];
								}
								m_charaBgImage = charaBgImageOld;
								m_charaBgNo = charaBgNoOld;
						}
						//--
						if (m_charaBgImage [idx] == null) {
								m_charaBgImage [idx] = new ImageHolder ();
						}

						int bgImageMapNo = CAutoGreeting.convertZoneId (zoneId);
	
						// The image is reloaded only when it is not loaded or the map number
						// changed, so repeated calls for the same zone reuse the loaded image.
						if (!m_charaBgImage [idx].isLoaded () || m_charaBgNo[idx] != bgImageMapNo) {
								wrap.String resourceName = new wrap.String ("map2D/map_<MAPID>.png");
								if (!m_charaBgImage [idx].loadImage (resourceName.Replace
		                          ("<MAPID>", (string.Empty + bgImageMapNo)))) {
			
										// If the zone's image fails to load, map 2001 is loaded
										// instead. The requested number is still stored, so the
										// fallback is not retried on every call for that zone.
										m_charaBgImage [idx].loadImage (resourceName.Replace
			                           ("<MAPID>", (string.Empty + 2001)));
								}
								m_charaBgNo[idx] = bgImageMapNo;
						}
				}
		
				/// <summary>
				/// Loads the two fixed background images only into empty slots, so later entries
				/// keep the images already loaded.
				/// </summary>
				private void loadBgImage ()
				{
						//--
						if (m_bgImage [0] == null) {
								wrap.String resourceName = new wrap.String ("prefabs/ekoNGUI/CharaSel/backgrand.png");
								m_bgImage [0] = new ImageHolder ();
								m_bgImage [0].loadImage (resourceName);
						}
						//--
						if (m_bgImage [1] == null) {
								m_bgImage [1] = new ImageHolder ();
								m_bgImage [1].loadImage (new wrap.String ("map2D/charasel_dt.png"));
						}

				}

				/// <summary>
				/// Destroys the character view and all models, then every common texture array,
				/// before removing the listed common resources. It returns the value reported by
				/// removeCommonResources.
				/// </summary>
				private int removeCommonResourcesAndCharaDestory (ResourceIdDataSet[] idListCommon, string from)
				{
						int ret = 0;
						// キャラ削除
						if (m_charaView != null) {
								m_charaView.delLinkCharaView ();
								m_charaView.deleteModel ();
								m_charaView = null;
						}
						cleanUpModelCharaSelect ();
						if (m_modelCharaCreate != null) {
								m_modelCharaCreate.destroy ();
								m_modelCharaCreate = null;
						}
						TextureArrayUnity.getCommon ().destroyAll ();
						CommonResourceManager crmg = CommonResourceManager.getInstance ();
						ret = crmg.removeCommonResources (idListCommon, from);
						return	ret;
				}

				/// <summary>
				/// A stored time of 0 means no pending change. Otherwise, once more than a day
				/// (86,400,000 ms, or 3 minutes with the debug flag) has passed since that time,
				/// the connection type is set back to true and the time is cleared and saved.
				/// </summary>
				public void httpChangeTimeCheck ()
				{
						//6_3以前のバージョンでHTTP接続への変更を強制されて、CLEARDATAしてなかった場合は治す
						long conChangeTime = m_gods.isHttpChangeTime ();
						if (conChangeTime != 0L) {
								long checkTime = 1000L * 60L * 60L * 24;
								long nowTime = JavaSystem.currentTimeMillisStatic ();
				
								if (Util.DEBUG_HTTPCHANGE_TIME) {
										checkTime = 1000L * 60L * 3;
								}
				
								// For example, a stored time T and a current time of T+86,400,001
								// ms switch the type. T+86,400,000 does not, because the
								// comparison is strict.
								if (nowTime > conChangeTime + checkTime) {
										m_iGDS.setNetConnectionType (true);
										m_gods.setConnectionType (true);
										m_gods.setHttpChangeTime (0L);
										m_gods.save ();
								}
						}
				}
		
				private void unuseImageHolders ()
				{
						m_BGFrame.dispose ();		// 背景
						m_ViewBG.dispose ();		// 空とか
						m_CharSelParts.dispose ();	// キャラ選択
				}	

				public void resumeEventProceed ()
				{
				}

				public void start ()
				{
				}


				/// <summary>
				/// Polls the native popup status once per frame on non-development builds. It keeps
				/// the footer in step with the popup and starts the next queued request whenever
				/// the status allows moving on.
				/// </summary>
				private void proceedPopupView(){
					if(AppInfo.buildSetting != AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
						bool	bNextState	= false;
						int popupStatus	= 3;
						
						// ネイティブ側の状態取得
						popupStatus	= wrap.JavaNativeInterface.getStatusPopup();
						// A status of -1 is closed and then handled as 3, so the queue still
						// advances.
						if(popupStatus == -1)
						{
							// 初めてJavaNativeInterfaceを使うため、popupStatusに初期値が格納されていない
							// のでクリアする。
							wrap.JavaNativeInterface.closePopup();
							popupStatus	= 3;
						}
						
						switch (popupStatus)
						{
						// When the popup has finished, the footer is restored. The status is reset
						// only if more requests wait; otherwise it stays 0 and this branch runs
						// again each frame.
						case 0:		// 動作終了
							// popupボタンを表示する
							if(m_iGDS.getMyCharacterNum() == 0){
								misaRex.GameMain.getInstance().setAppFooter(false);
							}
							if(true == m_gods.isEnablePlayed()){
								misaRex.GameMain.getInstance().setAppFooterEnable(true);
							}
							if(0 < m_WebviewPopupRequest.Count){
								bNextState = true;
							}
							break;
		
						// While the native popup is in status 1 or 2, the footer is disabled.
						case 1:
						case 2:
							if(m_iGDS.getMyCharacterNum() == 0){
								misaRex.GameMain.getInstance().setAppFooter(false);
							}
							misaRex.GameMain.getInstance().setAppFooterEnable(false);
							break;
						
						case 3:
							bNextState = true;
							break;

						// If a URL was selected, the popup is closed and the URL opens in the
						// browser with the highest character level. Resume phase OPEN_WEB is set.
						// The queue advances whether or not a URL came back.
						case 4:
							wrap.String jumpUrl = wrap.JavaNativeInterface.getPopupSelectURL();
							if((null != jumpUrl) && (0 < jumpUrl.length)) {
								Utilwl3d.log(Utilwl3d.LOG_SYSTEM, 
									"PopupStatus.EndWithStartWebView: jumpUrl=" + jumpUrl);
								wrap.JavaNativeInterface.closePopup();
								wrap.JavaNativeInterface.initStatusPopup();
								if(m_iGDS.getMyCharacterNum() == 0){
									misaRex.GameMain.getInstance().setAppFooter(false);
								}
								if(true == m_gods.isEnablePlayed()){
									misaRex.GameMain.getInstance().setAppFooterEnable(true);
								}
								wrap.JavaNativeInterface.startBrowserURL(jumpUrl,
									-1, m_iGDS.getMyMaxCharacterLevel());
								m_iGDS.setResumePhase(GameDataSet.ResumePhase.OPEN_WEB);
							}
							bNextState = true;
							break;

						default:
							bNextState = true;
							break;
						}
						// Advancing resets the native status, restores the footer, and starts the
						// next request taken from the front of the queue.
						if(true == bNextState)
						{
							// ゲームモードで次に進む用の状態に書き換え
							wrap.JavaNativeInterface.initStatusPopup();
						
							// popupボタンを表示する
							if(m_iGDS.getMyCharacterNum() == 0){
								misaRex.GameMain.getInstance().setAppFooter(false);
							}
							if(true == m_gods.isEnablePlayed()){
								misaRex.GameMain.getInstance().setAppFooterEnable(true);
							}
							
							// 次のポップアップ情報があれば表示させる。
							if(0 < m_WebviewPopupRequest.Count){
								WebviewPopupRequestData popupReq = m_WebviewPopupRequest[0];
								m_WebviewPopupRequest.RemoveAt(0);
								StartPopup(popupReq.m_url, popupReq.m_hitClose);
							}
						}
					}
					
				}


				/// <summary>
				/// Each frame runs the popup, then the continue-game progress, then the
				/// auto-connect, the SELECT-mode checks, the downloads and the character list. The
				/// current mode's handler runs next, and the opening last.
				/// </summary>
				public void proceed ()
				{
						proceedPopupView();
						if (m_iGDS.isContinueGame ()) {
								m_iGDS.m_autoGreeting.proceed ();
						} else if (m_iGDS.isContinueGameByOpening ()) {
								// Frame time is scaled by 1000 and truncated, so an
								// m_oneFlameSpeed of 0.0333 advances the bar by 33.
								m_iGDS.m_progBar.procceed ((int)(m_iGDS.m_oneFlameSpeed * 1000));
						}

						m_ac.proceed ();

						if (m_mode == CHRSEL_MODE.SELECT) {
								bool autoConnectStarted = false;
								// In SELECT mode, queued server requests start the model-download
								// auto-connect when no connection is up or pending, or the
								// connection has failed. m_autoStartConnect is cleared, so this
								// happens at most once per entry.
								if (m_autoStartConnect) {
										if (m_rm.getServerRequestQueueNum () > 0) {
												if ((!m_ac.isConnected () && !m_ac.isConnecting ()) || m_ac.isError ()) {
														m_ac.cleanup ();
														m_clm.startAutoConnect ("proceed: need model download");
														m_autoStartConnect = false;
														autoConnectStarted = true;
												}
										}
								}
				
								// When connected in CHARASEL2 and the login resource list no
								// longer checks out, the stored id lists are deleted and a forced
								// reload is flagged. The next cleanUp therefore takes the login
								// path after returning to the title.
								if (!autoConnectStarted && (m_iGDS.getGameMode () == GameDataSet.GAMEMODE.CHARASEL2) && m_ac.isConnected ()) {
										if (!m_dmim.checkResourceList (m_iGDS.m_loginResourceIdDataSet)) {
												Utilwl3d.log (Utilwl3d.LOG_RES, "proceed: need reload DownloadInfo to Title");
												m_forceDownloadInfo = true;
												DownloadModelInfoManager2.deleteStorageCommonResourceIdList ();
												DownloadModelInfoManager2.deleteStorageMovieResourceIdList ();

												if (m_iGDS.m_serverErrorRetryPrevFlag) {
														//ダウンロードリスト検証時の強制タイトル遷移はサーバーエラーから発生するので、
														//ErrorRetryFlagは立っている。
														//タイトルから、データ破損エラーを経由せずに、起動できるようにリトライフラグをfalseに
														m_iGDS.m_serverErrorRetryFlag = false;
												}
												// Return to the title menu.
												makeBackToTitleMenu (true);
										}
								}
						}
						// The download manager and character list advance before the mode handler,
						// so the handler sees this frame's results.
						m_dmim.proceed ();
						m_clm.proceed (m_iGDS.m_oneFlameSpeed);
						proceedMode ();

						if (m_iGDS.m_opening.isPlaying ()) {
								m_iGDS.m_opening.proceed ();
						}
				}



				/// <summary>
				/// Dispatches to one handler per m_mode. Modes not listed here do nothing.
				/// </summary>
				private void proceedMode ()
				{
						switch (m_mode) {
						case CHRSEL_MODE.RECONNECT_WAIT:
								proceedOfReconnectWait ();
								break;
						case CHRSEL_MODE.CONNECT_LOGIN:
								proceedOfLoginMode ();
								break;
						case CHRSEL_MODE.LOCAL_LOAD:
								proceedOfLocalLoadMode ();
								break;
						case CHRSEL_MODE.LOAD_CONNECT_WAIT:
								proceedOfLoadConnectWaitMode ();
								break;
						case CHRSEL_MODE.LOAD:
								proceedOfLoadMode ();
								break;
						case CHRSEL_MODE.NOMEMBER_INDUCEMENT:
								proceedOfNoMemberInducement ();
								break;
						case CHRSEL_MODE.WARN_CHALLENGEMAP:
								proceedOfWarnChallengeMapMode ();
								break;
						case CHRSEL_MODE.DLINFO_WAIT:
								proceedOfDlinfoWaitMode ();
								break;
						case CHRSEL_MODE.DLINFO_WAIT2:
								proceedOfDlinfoWait2Mode ();
								break;
						case CHRSEL_MODE.DLRES_WAIT:
								proceedOfDlResWaitMode ();
								break;
						case CHRSEL_MODE.SELECT:
								proceedOfSelectMode ();
								break;
						case CHRSEL_MODE.SELECT_CONNECT:
								proceedOfSelectConnectMode ();
								break;
						case CHRSEL_MODE.SELECT_DISCONNECT_WAIT:
								proceedOfSelectDisconnectWaitMode ();
								break;
						case CHRSEL_MODE.SELECT_CONNECT_WAIT:
								proceedOfSelectConnectWaitMode ();
								break;
						case CHRSEL_MODE.SELECT_WAIT:
								proceedOfSelectWaitMode ();
								break;
						case CHRSEL_MODE.SELECT_RESULT:
								proceedOfSelectResultMode ();
								break;
								//-- トライアル
						case CHRSEL_MODE.END_TRIAL:
								proceedOfEndTrialMode ();
								break;
						case CHRSEL_MODE.CHANGE_NAME_WARN:
								proceedOfChangeNameWarnMode ();
								break;
						case CHRSEL_MODE.CHANGE_NAME_INPUT:
								proceedOfChangeNameInputMode ();
								break;
						case CHRSEL_MODE.CHANGE_NAME_CONFIRM:
								proceedOfChangeNameConfirmMode ();
								break;
						case CHRSEL_MODE.CHANGE_NAME_CONNECT:
								proceedOfChangeNameConnectMode ();
								break;
						case CHRSEL_MODE.CHANGE_NAME_CONNECT_WAIT:
								proceedOfChangeNameConnectWaitMode ();
								break;
						case CHRSEL_MODE.CHANGE_NAME_WAIT:
								proceedOfChangeNameWaitMode ();
								break;
						case CHRSEL_MODE.CHANGE_NAME_RESULT:
								proceedOfChangeNameResultMode ();
								break;
						// While the creation window is open, it is advanced with the frame time.
						// After it closes, resultCharaId decides whether a character was made.
						case CHRSEL_MODE.CREATE_CHARA:
								if (m_iGDS.m_charaMakeWindow.isOpenLayer ()) {
										m_iGDS.m_charaMakeWindow.proceed (m_iGDS.m_oneFlameSpeed);
								} else {
										// No character was made. The list is reloaded if the
										// window asked for it. Otherwise the screen returns to
										// select with menu 1 when characters exist, or keeps
										// creating with menu 500 and the footer off when there are
										// none.
										if (m_iGDS.m_charaMakeWindow.resultCharaId == -1) {
												if (m_iGDS.m_charaMakeWindow.resultReloadCharaList) {
														gotoModeSelect (true, true);
												} else if (m_iGDS.getMyCharacterNum () > 0) {
														//キャンセルされた場合はキャラ選択画面へ戻る
														gotoModeSelect (false, true);
														makeMenu (1, "keyEventCharacterCreate");
												} else {
														GameMain.getInstance ().setAppFooter (false);
														makeMenu (500, "keyEventCharacterCreate");
												}
										} else {
												belmelin.Utilwl3d.log (Utilwl3d.LOG_SYSTEM, "chara make end game start!");
												m_retryDlInfo = 0;
												// Entries 0 to 4 of the creation data are applied to
												// the creation model before the game starts with the
												// new character.
												int[] param = m_iGDS.m_charaMakeWindow.getCreateData ();
												renewCharaViewModel (m_modelCharaCreate, param [0], param [1], 
                                                   param [2], param [3], param [4], null, false, "キャラ作成");
										
												startBySelectCharacterPrev ();
				
										}
								}
								break;
						case CHRSEL_MODE.SELECT_NEWGAME:
								proceedOfSelectNewGame ();
								break;
						case CHRSEL_MODE.DELETE_CONFIRM1:
								proceedOfCharacterDeleteConfirm1Mode ();
								break;
						case CHRSEL_MODE.DELETE_CONFIRM2:
								proceedOfCharacterDeleteConfirm2Mode ();
								break;
						case CHRSEL_MODE.DELETE_CONFIRM3:
								proceedOfCharacterDeleteConfirm3Mode ();
								break;
						case CHRSEL_MODE.DELETE_CONFIRM4:
								proceedOfCharacterDeleteConfirm4Mode ();
								break;
						case CHRSEL_MODE.DELETE_CONNECT:
								proceedOfCharacterDeleteConnectMode ();
								break;
						case CHRSEL_MODE.DELETE_CONNECT_WAIT:
								proceedOfCharacterDeleteConnectWaitMode ();
								break;
						case CHRSEL_MODE.DELETE_WAIT:
								proceedOfCharacterDeleteWaitMode ();
								break;
						case CHRSEL_MODE.DELETE_RESULT:
								proceedOfCharacterDeleteResultMode ();
								break;
						case CHRSEL_MODE.OPENINGRESGET_CONNECT:
								proceedOfOpeningResGetConnectMode ();
								break;
						case CHRSEL_MODE.OPENINGRESGET_DISCONNECT_WAIT:
								proceedOfOpeningResGetDisconnectWaitMode ();
								break;
						case CHRSEL_MODE.OPENINGRESGET_CONNECT_WAIT:
								proceedOfOpeningResGetConnectWaitMode ();
								break;
						case CHRSEL_MODE.OPENINGRESGET_WAIT:
								proceedOfOpeningResGetWaitMode ();
								break;
						case CHRSEL_MODE.OPTION:
								proceedOfOptionMode ();
								break;
								// 機能：IDとパスコード発行機能
						case CHRSEL_MODE.ACCOUNT_DATA_TRANSFER:
								proceedOfAccountDataTransfer ();
								break;
						case CHRSEL_MODE.CONNECT_RELOGIN:
								proceedOfConnectLogin ();
								break;
						case CHRSEL_MODE.CONNECT_ACCOUNT:
								proceedOfConnectAccount ();
								break;
						case CHRSEL_MODE.APP_EXIT_CONFIRM:
								proceedOfAppExitConfirmMode ();
								break;

						case CHRSEL_MODE.ERROR:
								proceedOfErrorMode ();
								break;

						case CHRSEL_MODE.CHAT_TYPE_SELECT:
								proceedOfChatTypeSelectMode ();
								break;
						//プライベートサーバリスト選択
						case CHRSEL_MODE.SERVER_LIST_SELECT:
								proceedOfServerListSelectMode ();
								break;
						case CHRSEL_MODE.POPUPINFO_CHECK:	// ポップアップ情報チェックモード
							proceedOfCheckPopupInfo ();
							break;
						case CHRSEL_MODE.POPUPINFO_GET_WAIT:// ポップアップ情報チェック結果待ちモード
							proceedOfCheckPopupInfo2 ();
							break;
								
						default:
								break;
						}
				}

		}
}
