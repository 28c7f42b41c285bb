/*
 * Runs an exclusive UI layer that moves an account's data onto this device over HTTP. openLayer
 * snapshots the current session and login credentials, picks the entry scene and first dialog from
 * the mode, prepares the web connection and loads the transfer prefab under the UI root;
 * closeLayer closes the dialogs, disposes the connection and destroys the prefab. The request
 * senders each post a Unity WWWForm through the one shared m_wwwConnect. Callers then poll
 * getHttpConnectStatus and read fields from the response body. Text entry works as a handshake: a
 * start call raises a request flag, checkInputText consumes it once to configure the IME, and
 * resultInputText routes the answer by the static inputType. Mode, scene, key and input type are
 * static, so every instance shares them.
 */
using System;
using wrap;
using drawLib;
using observer;
using miveVan;
using belmelin;
using util;
using UnityEngine;
using String = wrap.String;
using Font = drawLib.Font;
using Graphics = drawLib.Graphics;

namespace misaRex
{
    public partial class CAccountDataTransferWindow : IExclusiveLayer, IInputTextObserver
    {
        /// <summary>
        /// checkInputText stamps this id on the IME request, and resultInputText ignores any result
        /// carrying a different text_id, so both sides must use this constant.
        /// </summary>
        private const int ACCOUNT_DATAT_RANSFER_WINDOW_INPUT_TEXT_ID = 1280;
        private const int INPUT_CHAT_TEXT_MAX = 32;
        /// <summary>
        /// Sets the longest password checkPassword accepts. It is also the slice length in
        /// sendCreateAccountHttpRequest, which cuts a 32-digit GUID into two 16-character halves.
        /// </summary>
        private const int PASSWORD_MAX_LENGTH = 16;

        private InstanceManager m_im;
        private GameDataSet m_iGDS;
        private SendMessage m_sendMessage;

        /// <summary>
        /// openLayer refuses to open again while this is set. resultInputText drops results while
        /// it is clear, and proceed and keyEventProceed report it. setDialog sets it as well.
        /// </summary>
        private bool m_bOpenFlag;

        private int m_workInt;
        private UI_MessageDialog m_accoutDataTransferDialog;
        private UI_MessageDialog m_infoDiag;

        /// <summary>
        /// Captured in openLayer and sent as form fields by the request senders. saveConnectSession
        /// and saveConnectSmartPhone replace sessionId, and isAssociate fills token.
        /// </summary>
        public string appId;
        public string sessionId;
        public string token;
        /// <summary>
        /// Snapshot taken at open time, so sendTakeoverLogHttpRequest can still report the previous
        /// account after sessionId has been replaced.
        /// </summary>
        public string oldSessionId;
        public string oldAccountId;
        public string oldAccountPw;

        /// <summary>
        /// These fields are static, so their values outlive closeLayer. openLayer sets mode, scene
        /// and set_migration_log_next_scene again on every open.
        /// </summary>
        private static MODE mode;
        private static SCENE_IDX scene;
        private static SCENE_IDX set_migration_log_next_scene;
        private static INPUT_TYPE inputType;
        public static bool isProcess = false;
        private static bool isError = false;
        public static bool isReStart = false;
        public static bool isStartWeb = false;
        public static string startWebUrl = null;
        public static bool isEndConnect = false;
        public static bool isParseError = false;
        public static bool isALLError = false;
        public static int siteErrorType = 0;
        private static string mail;
        /// <summary>
        /// Holds the entered transfer key. openLayer clears it outside CHARACTER_SELECT, and
        /// resultInputText or setInputKey fills it. An "@" in it selects the smartphone request
        /// path.
        /// </summary>
        private static string id;

        private string m_encCreateConnectId;
        private string m_encCreateConnectPw;
        /// <summary>
        /// One-shot request flag. startInputKey and startInputPassword raise it, and checkInputText
        /// lowers it right after handing the request to the IME.
        /// </summary>
        private bool m_requestInputKey;
        private String m_inputText;
        private string m_inputPassword = string.Empty;

        private bool m_createNewAccount = false;
        private bool m_transferFinished = false;

        public Util.WWWConnect m_wwwConnect;

        private static bool isMock = false;
        private static bool isThroughMail = false;
        private static bool isMailDebug = false;
        private static bool isErrorDebug = false;
        private static bool isMailGetDebug = false;
        private static bool isMailSetDebug = false;

        /// <summary>
        /// Holds the message and up to three button labels of the dialog on screen. setDialog
        /// copies the previous four strings into oldDialogStr before overwriting them.
        /// </summary>
        private static string[] nowDialogStr = new string[4], oldDialogStr = new string[4];

        /// <summary>
        /// Exec while the IME is pending. Finish on accepted non-empty text. Cancel on rejection or
        /// empty text. Nop is the zero value, so the status fields read Nop before any input
        /// starts.
        /// </summary>
        public enum InputStatus
        {
            Nop,
            Exec,
            Cancel,
            Finish
        }
        InputStatus m_inputKeyStatus;
        InputStatus m_inputPasswordStatus;

        /// <summary>
        /// checkPassword returns these in the order it runs its checks, and Non means the password
        /// passed. getPasswordErrorMessage maps Non to an empty string.
        /// </summary>
        public enum PasswordErrorCode
        {
            Non,
            MaxError,
            EnptyError,
            CodeError
        };

        private GameObject m_transferObj = null;
        public TransferWindowControl m_transferWindowControl = null;
        /// <summary>
        /// Resources path that loadPrefab instantiates. The instance is kept in m_transferObj until
        /// release destroys it.
        /// </summary>
        private readonly string PREFAB_TRANSFER_WINDOW = "prefabs/ekoNGUI/Transfer/TransferWindow";

        // 引き継ぎのログ取得用の動作
        public enum AccountDataTransferAccountLogType
        {
            /// <summary>
            /// clientAccountActionNotify passes these to the server as plain ints, so the explicit
            /// numbers are the values sent.
            /// </summary>
            BTN_DO_TRANSFER = 1,
            BTN_PREPARATION = 2,
            BTN_INPUT_ID = 3,
            BTN_HELP = 4,
            MIGRATION_SUCCESS = 5,
            MIGRATION_FAILED = 6
        };

        /// <summary>
        /// Must run before openLayer, which reads m_iGDS, and before any action log, which goes
        /// through m_sendMessage.
        /// </summary>
        public void initialize()
        {
            m_im = InstanceManager.getInstance();
            m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
            m_sendMessage = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);
        }

        public int getType()
        {
            return 57;
        }

        public wrap.String getTypeName()
        {
            return new wrap.String("AccountDataTransferWindow");
        }

        public bool isOpenLayer()
        {
            return m_bOpenFlag;
        }

        /// <summary>
        /// Returns false when the layer is already open or the prefab can't be loaded.
        /// </summary>
        public bool openLayer(int param)
        {
            if (m_bOpenFlag) 
            {
                return false; //処理未完了ならリクエストを受けない
            }

            Utilwl3d.log(2, "userAgent=" + JavaNativeInterface.getUserAgent().getstring());

            appId = CooperationConnect.getConnectAppIdJNI();
            sessionId = m_iGDS.m_connectSessionId;
            token = string.Empty;

            Utilwl3d.log(2, "appId=" + appId);
            Utilwl3d.log(2, "sessionId=" + sessionId);

            // Snapshot taken before any later step can overwrite sessionId.
            oldSessionId = sessionId;
            oldAccountId = AppInfo.LoginInfo.loginId.ToString();
            oldAccountPw = AppInfo.LoginInfo.loginPassword.ToString();

            // A missing session is only logged and opening goes on. With no session,
            // resultInputText later sends an entered key to CREATE_ACCOUNT instead of
            // TAKEOVER_CONNECT_INIT.
            if (string.IsNullOrEmpty(sessionId) || sessionId.Equals(string.Empty))
            {
                Utilwl3d.log(3, "sessionIdが設定されていません");
            }

            // CHARACTER_SELECT starts at SELECT_INIT with a selection dialog. START_UP, NEWGAME
            // and any other cast value log BTN_DO_TRANSFER, clear the key and go straight to
            // TAKEOVER_INPUT.
            mode = (MODE)param;
            if (mode == MODE.CHARACTER_SELECT)
            {
                scene = SCENE_IDX.SELECT_INIT;

                setDialog(Util.getGameMessage(2017).getstring(),
                            Util.getGameMessage(2018).getstring(),
                            Util.getGameMessage(2019).getstring(),
                            Util.getGameMessage(2020).getstring());
            }
            else
            {
                clientAccountActionNotify(AccountDataTransferAccountLogType.BTN_DO_TRANSFER);
                id = string.Empty;

                setTakeOverDialog();

                scene = SCENE_IDX.TAKEOVER_INPUT;
            }

            set_migration_log_next_scene = scene;

            // A connection left from an earlier open is disposed and kept. A new one is created
            // only when none exists, for example after closeLayer nulls it.
            if (m_wwwConnect != null)
            {
                m_wwwConnect.Dispose();
            }
            else
            {
                m_wwwConnect = new Util.WWWConnect();
            }

            if (false == loadPrefab())
            {
                return false;
            }

            m_bOpenFlag = true;

            return m_bOpenFlag;
        }

        //! 終了
        public void closeLayer()
        {
            // Calling close on a layer that is already closed does nothing.
            if (m_bOpenFlag == false)
            {
                return;
            }

            // Both dialogs and the connection are nulled after closing, so the next open builds
            // fresh ones.
            if (m_accoutDataTransferDialog != null)
            {
                m_accoutDataTransferDialog.Close();
                m_accoutDataTransferDialog = null;
            }

            if (m_infoDiag != null)
            {
                m_infoDiag.Close();
                m_infoDiag = null;
            }

            if (m_wwwConnect != null)
            {
                m_wwwConnect.Dispose();
                m_wwwConnect = null;
            }

            m_bOpenFlag = false;

            m_iGDS.m_PartyManageInfo.setInviteResultMenu(false);

            // Releases the prefab controller and destroys the instantiated window object.
            release();
        }

        //! 遷移受け取り時の処理
        public void exitLayer()
        {
        }

        /// <summary>
        /// Both per-frame hooks only report whether the layer is open; they do no key or frame work
        /// here.
        /// </summary>
        public bool keyEventProceed(MultiKeyInput mkeyInput)
        {
            return m_bOpenFlag;
        }

        public bool proceed(float flameTime)  
        {
            return m_bOpenFlag;
        }

        /// <summary>
        /// Shows three buttons when the locale equals STRING_LANGUAGE[1]. For any other locale the
        /// middle label is dropped and the third label moves into the second slot, giving two
        /// buttons.
        /// </summary>
        private void setTakeOverDialog()
        {
            string message = Util.getGameMessage(2021).getstring();
            string button1 = Util.getGameMessage(2022).getstring();
            string button2 = Util.getGameMessage(2023).getstring();
            string button3 = Util.getGameMessage(2020).getstring();

            if (m_iGDS.m_stLocale == PhoneInfo.STRING_LANGUAGE[1])
            {
                setDialog(message, button1, button2, button3);
            }
            else
            {
                setDialog(message, button1, button3, string.Empty);
            }
        }

        /// <summary>
        /// Buttons are counted in a chain: button2 counts only if button1 is non-empty, and button3
        /// only if button2 is. For example ("m", "A", "", "C") gives one button, and "C" is never
        /// shown. maxWidth ends as the widest counted label in FONT_TINY.
        /// </summary>
        private void setDialog(string message, string button1, string button2, string button3)
        {
            for (int i = 0; i < oldDialogStr.Length; i++)
            {
                oldDialogStr[i] = nowDialogStr[i];
            }

            nowDialogStr[0] = message;
            nowDialogStr[1] = button1;
            nowDialogStr[2] = button2;
            nowDialogStr[3] = button3;

            // The connection notice is hidden whenever a new dialog replaces the current one.
            showConnectInfo(false);

            if (m_accoutDataTransferDialog == null)
            {
                m_accoutDataTransferDialog = new UI_MessageDialog();
            }

            m_accoutDataTransferDialog.Clear(13);
            m_accoutDataTransferDialog.SetCustomSelect(true);
            m_accoutDataTransferDialog.SetSelectIndex(0);

            // Seeded with button1's width before the chain check, so an empty button1 still sets
            // the starting width.
            int maxWidth; 
            Font font = Utilwl3d.FONT_TINY;
            maxWidth = font.getBBoxWidth(button1);
            int num = 0;
            if (button1 != null && false == button1.Equals(string.Empty))
            { 
                int width = font.getBBoxWidth(button1);
                if (width > maxWidth)
                {
                    maxWidth = width;
                }

                ++num;

                if (button2 != null && false == button2.Equals(string.Empty))
                {
                    width = font.getBBoxWidth(button2);
                    if (width > maxWidth)
                    {
                        maxWidth = width;
                    }

                    ++num;

                    if (button3 != null && false == button3.Equals(string.Empty))
                    {
                        width = font.getBBoxWidth(button3);
                        if (width > maxWidth)
                        {
                            maxWidth = width;
                        }

                        ++num;
                    }
                }
            }

            m_accoutDataTransferDialog.SetButtonNum(num);
            m_accoutDataTransferDialog.SetString(message);

            if (num >= 1)
            {
                m_accoutDataTransferDialog.SetButtonText(0, button1);
            }
            if (num >= 2)
            {
                m_accoutDataTransferDialog.SetButtonText(1, button2);
            }
            if (num >= 3)
            {
                m_accoutDataTransferDialog.SetButtonText(2, button3);
            }

            // The widest label width sizes the dialog frame, so the longest label decides the
            // frame size.
            m_accoutDataTransferDialog.SetFrameY(maxWidth);
            m_accoutDataTransferDialog.SetCenteringMode(true);
            m_accoutDataTransferDialog.SetCalcSize((String)null, 0, 0);
            m_accoutDataTransferDialog.setCenterPos();
            m_accoutDataTransferDialog.Open();
            // Opening any dialog marks the layer open, including the calls made inside openLayer
            // before loadPrefab runs.
            m_bOpenFlag = true;
        }

        /// <summary>
        /// Single-button dialog. The empty second and third labels leave the button count at one.
        /// </summary>
        private void openErrorDialog()
        {
            setDialog(Util.getGameMessage(2024).getstring(),
                        Util.getGameMessage(2025).getstring(),
                        string.Empty, 
                        string.Empty);
        }

        public void draw(Graphics g)
        {
        }

        //! UIの戻るで終了フラグ
        public bool isReturnMenu()
        {
            return false; 
        }

        //回転後の再設定
        public void rotateSetting()
        {
            // After an orientation change, each dialog that exists is re-laid out and re-centred.
            if (m_accoutDataTransferDialog != null)
            {
                m_accoutDataTransferDialog.rotateSetting(0, 0, true);
                m_accoutDataTransferDialog.SetCalcSize((String)null, 0, 0);
                m_accoutDataTransferDialog.setCenterPos();
            }

            if (m_infoDiag != null)
            {
                m_infoDiag.rotateSetting(0, 0, true);
                m_infoDiag.SetCalcSize((String)null, 0, 0);
                m_infoDiag.setCenterPos();
            }
        }

        /// <summary>
        /// Produces {"bigKey":jsonObject}. For example bigKey a and jsonObject [1] give {"a":[1]}.
        /// </summary>
        public String wrapJsonObject(String bigKey, String jsonObject)
        {
            String ret = new String("{\"") + bigKey + new String("\":");
            //２重構造なので一つ目のjsonを囲う文字
            String mostBigKey = new String("}");
            ret = ret + jsonObject + mostBigKey;

            return ret;
        }

        public void saveConnectAccount(String encId, String encPw)
        {
            JavaNativeInterface.saveTransferAccountData(encId, encPw);
        }

        public void saveConnectSessionId(String sessionId)
        {
            JavaNativeInterface.setAppInfoCookie(sessionId);
        }

        //-----------------
        // 入力文字
        //-----------------
        //文字入力チェック
        public bool checkInputText(ImeParam imeParam)
        {
            // Returns true once per request. Clearing right after initParam makes later polls
            // return false until the next start call. The IME gets inputType as its param, 32 as
            // the maximum length, and m_inputText, which is null after any earlier clear.
            if (m_requestInputKey)
            {
                imeParam.initParam(ACCOUNT_DATAT_RANSFER_WINDOW_INPUT_TEXT_ID, (int)(inputType),
                    INPUT_CHAT_TEXT_MAX, false, 0, 7, m_inputText, Util.getGameMessage(2052), false);

                //開いたら一回リセットしておく
                clearInputRequest();

                return true;
            }
            return false;
        }

        //文字入力クリア
        public void clearInputRequest()
        {
            m_requestInputKey = false;
            m_inputText = null;
        }

        //文字入力結果
        public void resultInputText(bool result, int text_id, int param, wrap.String text)
        {
            // Results that arrive while the layer is closed, or that carry another text id, are
            // ignored.
            if (false == m_bOpenFlag)
            {
                return;
            }

            if (text_id == ACCOUNT_DATAT_RANSFER_WINDOW_INPUT_TEXT_ID)
            {
                // Only an accepted, non-empty text counts as success. Accepted empty text takes
                // the cancel branch.
                if (result && text.Length() > 0)
                {
                    switch (inputType)
                    {
                        case INPUT_TYPE.MAIL:
                            break;
                        case INPUT_TYPE.ID:
                            id = text.getstring();

                            // With no session yet, an account must be created first. Otherwise the
                            // layer can connect with the entered key directly.
                            if (sessionId == null || sessionId.Equals(string.Empty))
                            {
                                scene = SCENE_IDX.CREATE_ACCOUNT;
                            }
                            else
                            {
                                scene = SCENE_IDX.TAKEOVER_CONNECT_INIT;
                            }

                            m_inputKeyStatus = InputStatus.Finish;
                            break;
                        case INPUT_TYPE.PW:
                            m_inputPassword = text.getstring();
                            m_inputPasswordStatus = InputStatus.Finish;
                            break;
                    }
                }
                else
                {
                    switch (inputType)
                    {
                        case INPUT_TYPE.MAIL:
                            break;
                        case INPUT_TYPE.ID:
                            // Cancelling the key clears it, rebuilds the takeover dialog and
                            // returns to TAKEOVER_INPUT so the user can choose again.
                            id = string.Empty;
                            setTakeOverDialog();
                            scene = SCENE_IDX.TAKEOVER_INPUT;

                            m_inputKeyStatus = InputStatus.Cancel;
                            break;
                        case INPUT_TYPE.PW:
                            m_inputPassword = string.Empty;
                            m_inputPasswordStatus = InputStatus.Cancel;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Hiding closes the notice but keeps the object. Showing reuses it and does nothing if it
        /// is already open.
        /// </summary>
        private void showConnectInfo(bool show)
        {
            if (!show)
            {
                if (m_infoDiag != null)
                {
                    m_infoDiag.Close();
                }

                return;
            }

            if ((m_infoDiag != null) && (m_infoDiag.IsOpen()))
            {
                return;
            }

            if (m_infoDiag == null)
            {
                m_infoDiag = new UI_MessageDialog();
            }

            m_infoDiag.Clear(1);
            m_infoDiag.SetNoDrawWaitMarkMode(true);
            m_infoDiag.SetCenteringMode(true);
            m_infoDiag.SetBackAlpha(255);

            m_infoDiag.SetString(Util.getGameMessage(1782));

            m_infoDiag.SetCalcSize((String)null, 0, 0);
            m_infoDiag.setCenterPos();
            m_infoDiag.Open();
        }

        //-----------------------------------
        // 利用可能かどうか
        //-----------------------------------
        public static bool useAccountDataTransfer()
        {
            return true;
        }

        public bool isCreateNewAccount()
        {
            return m_createNewAccount;
        }

        public bool isTransferFinished()
        {
            return m_transferFinished;
        }

        /// <summary>
        /// Sends the action with characterId -1, an empty serial code and zeros, so only the log
        /// type varies between calls.
        /// </summary>
        public void clientAccountActionNotify(AccountDataTransferAccountLogType logType)
        {
            int characterId = -1;
            String serialCode = new String(string.Empty);
            m_sendMessage.clientAccountActionNotify(22, characterId, serialCode, (int)logType, 0, 0, new String(), new String());
        }

        public MODE getOpenMode()
        {
            return mode;
        }

        //-----------------------------------
        // 引継HTTP通信
        //-----------------------------------
        public void sendMailCheckHttpRequest()
        {
            // appId goes into the query string as well as the form. The session travels only in
            // the form.
            String url = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_MAIL);
            url += new String("&connect_app_id=" + appId);

            WWWForm wwwForm = new WWWForm();
            wwwForm.AddField("connect_session_id", sessionId);
            m_wwwConnect.httpRequestAccess(url, wwwForm);
        }

        public void sendCreateAccountHttpRequest()
        {
            // The "N" format gives 32 hex digits with no hyphens. Characters 0-15 become the new
            // account id and characters 16-31 the password.
            Guid guid = Guid.NewGuid();
            string accountId = guid.ToString("N").Substring(0, PASSWORD_MAX_LENGTH);
            string accountPw = guid.ToString("N").Substring(PASSWORD_MAX_LENGTH, PASSWORD_MAX_LENGTH);

            String url = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_CREATE_ACCOUNT);
            url += new String("&connect_app_id=" + appId);

            WWWForm wwwForm = new WWWForm();
            wwwForm.AddField("connect_app_id", appId);
            wwwForm.AddField("account_id", accountId);
            wwwForm.AddField("account_pw", accountPw);
            m_wwwConnect.httpRequestAccess(url, wwwForm);
        }

        /// <summary>
        /// The password field is added only when non-empty. password must be non-null because
        /// Length is read.
        /// </summary>
        public void sendTakeoverHttpRequest(string password)
        {
            String url = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_CREATE_KEY);
            url += new String("&connect_app_id=" + appId);

            WWWForm wwwForm = new WWWForm();
            wwwForm.AddField("connectSessionId", sessionId);
            wwwForm.AddField("connectAppId", appId);
            if(password.Length != 0)
            {
                wwwForm.AddField("password", password);
            }
            m_wwwConnect.httpRequestAccess(url, wwwForm);
        }

        public void sendTakeoverConnectHttpRequest(string password)
        {
            // The "@" test matches isSmartPhoneKey. The other branch posts the key with the
            // session and the device user agent to a separate endpoint, adds no appId to the query
            // and sends no password. id must be non-null here.
            if (id.IndexOf("@") > -1)
            {
                String url = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_GET_KEY);
                url += new String("&connect_app_id=" + appId);

                WWWForm wwwForm = new WWWForm();
                wwwForm.AddField("migrationKey", id);
                wwwForm.AddField("connectAppId", appId);
                if (password.Length != 0)
                {
                    wwwForm.AddField("password", password);
                }
                m_wwwConnect.httpRequestAccess(url, wwwForm);
            }
            else
            {
                string userAgent = string.Empty;
                userAgent = JavaNativeInterface.getUserAgent().getstring();

                String url = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_FUTURE_PHONE);
                WWWForm wwwForm = new WWWForm();
                wwwForm.AddField("connect_session_id", sessionId);
                wwwForm.AddField("connect_app_id", appId);
                wwwForm.AddField("mig_key", id);
                wwwForm.AddField("user_agent", userAgent);
                m_wwwConnect.httpRequestAccess(url, wwwForm);
            }
        }

        public void sendTakeoverLogHttpRequest()
        {
            // Null key or mail values are sent as empty strings.
            m_iGDS.m_migrationKey = Utilwl3d.urlEncode(new String(id != null ? id : string.Empty));
            m_iGDS.m_migrationAccountId = Utilwl3d.urlEncode(new String(mail != null ? mail : string.Empty));
            // Joins the encoded UUID, the app id, the encoded key, the encoded account id and the
            // current local time, formatted by DateTime's default ToString, with underscores.
            m_iGDS.m_migrationMatchId = GameDataSet.getUuidEncoded() + "_" + AppInfo.appId + "_" + m_iGDS.m_migrationKey + "_" + m_iGDS.m_migrationAccountId + "_" + DateTime.Now;
            m_iGDS.m_migrationGameUid = m_iGDS.getGameUid();

            WWWForm wwwForm = new WWWForm();
            // The form is handed to getSetMigrationUrl together with the snapshot taken at open.
            // This is the only request sent through httpRequestPostAccess.
            String setMigrationUrl = m_iGDS.getSetMigrationUrl(wwwForm,
                oldSessionId,
                oldAccountId,
                oldAccountPw);

            m_wwwConnect.httpRequestPostAccess(setMigrationUrl, wwwForm);
        }

        public void sendTakeoverAssociateHttpRequest()
        {
            String url = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_ASSOCIATE);
            url += new String("&connect_app_id=" + appId);

            WWWForm wwwForm = new WWWForm();
            // token is whatever isAssociate last stored. openLayer resets it to empty, so it stays
            // empty if isAssociate found no token.
            wwwForm.AddField("device_id", token); 
            wwwForm.AddField("device_auth_type", 0); 
            wwwForm.AddField("connect_session_id", sessionId); 
            wwwForm.AddField("connect_app_id", appId); 
            wwwForm.AddField("overwrite", 1);
            m_wwwConnect.httpRequestAccess(url, wwwForm);
        }

        public void jumpForgetWeb()
        {
            String url = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_WEB);
            m_iGDS.openWebString(url, 1000003);
        }

        public enum HttpConnectStatus
        {
            Error = -1,
            Exec = 0,
            Finish = 1,
        }

        /// <summary>
        /// An error takes precedence over completion. Until either happens the status is Exec, so
        /// callers keep polling.
        /// </summary>
        public HttpConnectStatus getHttpConnectStatus()
        {
            if (m_wwwConnect.httpRequestError() != null)
            {
                return HttpConnectStatus.Error;
            }

            if (m_wwwConnect.httpRequestState())
            {
                return HttpConnectStatus.Finish;
            }

            return HttpConnectStatus.Exec;
        }

        /// <summary>
        /// The raw body is wrapped as {"bigkey":body} so jsonGetValue2 can look up key one level
        /// below the wrapper. For body {"status":20}, the text searched is
        /// {"bigkey":{"status":20}}. A missing value yields an empty string.
        /// </summary>
        public string getHttpConnectResponseCode(string key)
        {
            string ret = string.Empty;
            wrap.String bigKey = new String("bigkey");
            wrap.String jsonData = new wrap.String(@"{""" + bigKey + @""":");
            jsonData += new wrap.String(m_wwwConnect.httpRequestByte()) + "}";
            wrap.String recvJson = Util.jsonGetValue2(jsonData, bigKey, new wrap.String(key));

            if (recvJson != null)
            {
                ret = recvJson.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Uses the same wrapping as getHttpConnectResponseCode but only reports whether key is
        /// present.
        /// </summary>
        public bool findHttpConnectResponseKey(string key)
        {
            wrap.String bigKey = new String("bigkey");
            wrap.String jsonData = new wrap.String(@"{""" + bigKey + @""":");
            jsonData += new wrap.String(m_wwwConnect.httpRequestByte()) + "}";

            return Util.jsonFindKey(jsonData, bigKey, new wrap.String(key));
        }

        /// <summary>
        /// The parameter id shadows the static key field, so the entered key is left untouched. The
        /// new session goes to this object, to game data and to the cookie store. The credentials
        /// are URL-encoded and saved, and isCreateNewAccount then reports true.
        /// </summary>
        public void saveConnectSession(string id, string encId, string encPw)
        {
            sessionId = id;
            m_encCreateConnectId = encId;
            m_encCreateConnectPw = encPw;

            m_iGDS.m_connectSessionId = sessionId;

            saveConnectSessionId(new wrap.String(id));
            saveConnectAccount(Util.urlStringEncode(new wrap.String((m_encCreateConnectId))),
                               Util.urlStringEncode(new wrap.String((m_encCreateConnectPw))));

            m_createNewAccount = true;
        }

        /// <summary>
        /// The local sessionId shadows the field, hence this.sessionId. The id passed in, not the
        /// entered key, is also saved as the smartphone migration id.
        /// </summary>
        public void saveConnectSmartPhone(string id, string encId, string encPw)
        {
            wrap.String sessionId = new wrap.String(id);
            wrap.String saveId = new wrap.String(encId);
            wrap.String savePw = new wrap.String(encPw);

            saveConnectAccount(Util.urlStringEncode(saveId),
                               Util.urlStringEncode(savePw));

            this.sessionId = sessionId.getstring();
            m_iGDS.m_connectSessionId = this.sessionId;

            saveConnectSessionId(sessionId);
            Utilwl3d.saveSmartphoneMigrationId(Mem.String.alloc(id));
        }

        /// <summary>
        /// Unlike the smartphone path, this saves the static entered key.
        /// </summary>
        public void saveConnectFuturePhone()
        {
            Utilwl3d.saveMigrationId(Mem.String.alloc(id));
        }

        /// <summary>
        /// Only statuses 12, 14, 19 and 20 get specific messages. 0, 10, 11 and every unknown
        /// status share the generic one.
        /// </summary>
        public string getErrorMessage(int errorStatus)
        {
            string ret = string.Empty;

            switch (errorStatus)
            {
                case 20:
                    ret = Util.getGameMessage(2046).ToString();
                    break;
                case 19:
                    ret = Util.getGameMessage(2045).ToString();
                    break;
                case 14:
                    ret = Util.getGameMessage(2044).ToString();
                    break;
                case 12:
                    ret = Util.getGameMessage(2043).ToString();
                    break;

                case 0:
                case 10:
                case 11:
                default:
                    ret = Util.getGameMessage(2038).ToString();
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Any non-empty device token is stored in token even when the result is false. The result
        /// is true only when a token exists and the highest character level is 0 or below.
        /// </summary>
        public bool isAssociate()
        {
            bool flag = false;

            // 端末からトークンを取得する
            wrap.String getToken = JavaNativeInterface.getGoogleAuthToken();

            if (getToken != null && !getToken.equals(string.Empty))
            {
                token = getToken.getstring();

                if (m_iGDS.getMyMaxCharacterLevel() <= 0)
                {
                    flag = true;
                }
            }

            return flag;
        }

        /// <summary>
        /// For CHARACTER_SELECT and NEWGAME, this opens the login top page with the URL-encoded
        /// cookie URL appended as its url parameter. In START_UP it only sets the restart and
        /// finished flags.
        /// </summary>
        public void transferFinish()
        {
            isReStart = true;
            m_transferFinished = true;

            if (mode == MODE.CHARACTER_SELECT
                || mode == MODE.NEWGAME)
            {
                wrap.String url = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_COOKIE);
                url = Utilwl3d.urlEncode(url);
                url = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_LOGIN_TOP) + @"&url=" + url;

                m_iGDS.openWebString(url, 1000004);
            }
        }

        /// <summary>
        /// Never returns null, so callers can compare the result without a null check.
        /// </summary>
        public string getSessionId()
        {
            return sessionId == null ? string.Empty : sessionId;
        }

        /// <summary>
        /// Sequence: startInputKey, then checkInputText picks up the request, then resultInputText
        /// sets the key and moves the status to Finish or Cancel.
        /// </summary>
        public void startInputKey()
        {
            clientAccountActionNotify(AccountDataTransferAccountLogType.BTN_INPUT_ID);
            inputType = INPUT_TYPE.ID;
            m_requestInputKey = true;
            m_inputKeyStatus = InputStatus.Exec;
        }

        public InputStatus getInputKeyStatus()
        {
            return m_inputKeyStatus;
        }

        public string getInputKey()
        {
            return id;
        }

        public void setInputKey(string key)
        {
            id = key;
        }

        /// <summary>
        /// id must be non-null. An "@" anywhere in the key marks it as a smartphone key.
        /// </summary>
        public bool isSmartPhoneKey()
        {
            return id.IndexOf("@") > -1;
        }

        /// <summary>
        /// Unlike startInputKey, this logs no action and leaves scene alone. The result only fills
        /// m_inputPassword and its status.
        /// </summary>
        public void startInputPassword()
        {
            inputType = INPUT_TYPE.PW;
            m_requestInputKey = true;
            m_inputPasswordStatus = InputStatus.Exec;
        }

        public InputStatus getInputPasswordStatus()
        {
            return m_inputPasswordStatus;
        }

        public string getInputPassword()
        {
            return m_inputPassword;
        }

        /// <summary>
        /// Checks run in order: empty, longer than 16, then characters other than letters, digits,
        /// "@" or "&amp;". For example "abc!" gives CodeError, and 17 letters give MaxError.
        /// password must be non-null.
        /// </summary>
        public PasswordErrorCode checkPassword(string password)
        {
            if (password.Length == 0)
            {
                return PasswordErrorCode.EnptyError;
            }

            if(password.Length > PASSWORD_MAX_LENGTH)
            {
                return PasswordErrorCode.MaxError;
            }

            if(!System.Text.RegularExpressions.Regex.Match(password, @"^[0-9a-zA-Z@&]+$").Success)
            {
                return PasswordErrorCode.CodeError;
            }

            return PasswordErrorCode.Non;
        }

        /// <summary>
        /// Any code without a case, including Non, yields an empty string.
        /// </summary>
        public string getPasswordErrorMessage(PasswordErrorCode code)
        {
            string msg = string.Empty;

            switch (code)
            {
                case PasswordErrorCode.EnptyError:
                    msg = Util.getGameMessage(2056).getstring();
                    break;

                case PasswordErrorCode.CodeError:
                    msg = Util.getGameMessage(2057).getstring();
                    break;

                case PasswordErrorCode.MaxError:
                    msg = Util.getGameMessage(2058).getstring();
                    break;
            }

            return msg;
        }

        #region 引き継ぎ画面プレハブ

        /// <summary>
        /// If the window already exists this returns true at once. Otherwise it needs an object
        /// named "UI Root" and the prefab resource, and returns false if either is missing. The
        /// controller is initialised with true only in NEWGAME mode.
        /// </summary>
        private bool loadPrefab()
        {
            if (null != m_transferObj)
            {
                return true;
            }

            // ルート
            GameObject uiRootObj = GameObject.Find("UI Root");
            if (null == uiRootObj)
            {
                Utilwl3d.log(4, "[CAccountDataTransferWindow]UI Root Not Found!");
                return false;
            }

            // UI構築
            GameObject loadObj = Resources.Load(PREFAB_TRANSFER_WINDOW) as GameObject;
            if (null == loadObj)
            {
                Utilwl3d.log(4, PREFAB_TRANSFER_WINDOW + " load error!");
                return false;
            }

            m_transferObj = GameObject.Instantiate(loadObj);
            m_transferObj.transform.parent = uiRootObj.transform;
            m_transferObj.transform.localPosition = new Vector3(0, 0, 0);
            m_transferObj.transform.localRotation = new Quaternion(0, 0, 0, 0);
            m_transferObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            m_transferWindowControl = m_transferObj.GetComponent<TransferWindowControl>();
            m_transferWindowControl.initialize(mode == MODE.NEWGAME);

            return true;
        }

        /// <summary>
        /// The controller is released before its object is destroyed. Both references are nulled so
        /// loadPrefab builds a new window on the next open.
        /// </summary>
        private void release()
        {
            // コントローラの解放
            if (m_transferWindowControl != null)
            {
                m_transferWindowControl.release();
                m_transferWindowControl = null;
            }

            // プレハブの削除
            if (m_transferObj != null)
            {
                GameObject.Destroy(m_transferObj);
                m_transferObj = null;
            }
        }
        #endregion
    }
}
