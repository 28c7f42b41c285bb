/*
 * Runs a defensive-war prompt that the player sees as a modal dialog, and switches it between a
 * yes/no question and a colony list. recvMessage reads a server notification, which fills timers
 * and texts in GameDataSet and rebuilds m_defensiveWarList. When the layer opens, setMode(MAIN)
 * shows the question. keyEventProceed reacts to the closed dialog: with no list it sends a
 * participation notify straight away; with a list it shows one button per colony and sends the
 * chosen colony's id. initialize must run before openLayer, because the dialogs read m_iGDS and
 * key handling uses m_sendMessage.
 */
using System;
using drawLib;
using misaRex;
using util;
using belmelin;
using wrap;
using observer;

namespace misaRex
{
    /// 防衛戦コロニー一覧をプレイヤーが確認することができる。
    /// コロニー一覧が確認可能な場合には、任意の防衛戦のマップへ転移する
    /// 防衛戦の情報 (SV_WORLD_EVENT_INFORMATION_NOTIFY) を受ける: int32 残り作戦時間1, int32 残り作戦時間2 (秒),
    /// string 近況, string ダイアログの文言, int16 件数 x { int32 コロニーID, string コロニー一覧の文言 }
    public class CDefensiveWarWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver
    {
        // ウィンドウのモード
        public enum Mode
        {
            MAIN,	 // 選択肢
            LIST,	 // 防衛戦一覧
            /// <summary>
            /// EXIT has no case in setMode, so it falls to default, which closes the layer and
            /// makes setMode return false.
            /// </summary>
            EXIT	 // 終了
        }

        // 選択状態
        Mode m_mode;

        // 各管理クラス
        GameDataSet m_iGDS;
        /// <summary>
        /// m_iGDS and m_sendMessage stay null until initialize runs.
        /// </summary>
        SendMessage m_sendMessage;

        // オープンフラグ
        bool m_bOpenFlag;

        /// 防衛戦エリアをプレイヤーが確認することができるかどうか
        bool m_areaSelectFlag;
        /// 防衛戦コロニー一覧
        Vector m_defensiveWarList;

        // ダイアログ
        UI_MessageDialog m_mainDialog = new UI_MessageDialog();

        /// コンストラクタ
        public CDefensiveWarWindow()
        {
        }

        /// <summary>
        /// Sets the list to null rather than leaving it empty, so every reader checks for both null
        /// and size zero.
        /// </summary>
        public void resetDefensiveWarList()
        {
            if (m_defensiveWarList != null) {
            	m_defensiveWarList.removeAllElements();
            	m_defensiveWarList = null;
            }
        }
        /// <summary>
        /// A null or empty message is refused with false, and its id is dropped; recvMessage
        /// ignores that return. The list is created on first use.
        /// </summary>
        public bool addDefensiveWarList(int id, wrap.String msg)
        {
            if (msg == null || msg.length <= 0) {
            	return false;
            }

            if (m_defensiveWarList == null) {
                m_defensiveWarList = new Vector();
            }

            // Each call adds a new entry, so duplicate ids become separate buttons.
            DefensiveWarList wk = new DefensiveWarList();
            wk.id = id;
            wk.msg = msg;
            m_defensiveWarList.addElement(wk);
            return true;
        }

        /// 受信するメッセージを登録する
        public void registerRecvMessage(RecvMessage rm)
        {
            // The handler is registered only for GAMEMODE.MAIN.
            rm.addRecvProcMap(SV_WORLD_EVENT_INFORMATION_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CDefensiveWarWindow");
        }

        /// 防衛戦の情報を受け取る (形式はクラスの先頭)
        public void recvMessage(int protocolType, BinaryAdapter binAdp)
        {
            // Each read consumes bytes, so the reads must follow the wire order given in the class
            // comment exactly.
            GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
            gds.m_defensiveWarTimeLeft01 = binAdp.readInt32();
            gds.m_defensiveWarTimeLeft02 = binAdp.readInt32();
            gds.m_defensiveWarMessage = binAdp.readString();
            gds.m_defensiveWarDialogMessage = binAdp.readString();
            // The old list is dropped before the count is read, so each notification replaces the
            // colonies instead of appending to them.
            resetDefensiveWarList();
            // A count of zero or less leaves the list null, and the window then offers only the
            // direct participation path.
            int num = binAdp.readInt16();
            for (int i = 0; i < num; i++)
            {
                int id = binAdp.readInt32();
                addDefensiveWarList(id, binAdp.readString());
            }
        }

        // 受信の他の形は使わない
        public void recvMessage(int protocolType, byte[] data, int dataLength)
        {
        }

        /// <summary>
        /// Request errors for this protocol are ignored.
        /// </summary>
        public void recvError(int protocolType, long requestId)
        {
        }

        /// <summary>
        /// Resource downloads are not handled here.
        /// </summary>
        public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
        {
            return false;
        }

        /// 初期化
        public void initialize()
        {
            InstanceManager iLM = InstanceManager.getInstance();
            m_iGDS = (GameDataSet)iLM.getInstance(INSTANCEID.GAMEDATASET);
            m_sendMessage = (SendMessage)iLM.getInstance(INSTANCEID.SENDMESSAGE);
        }

        // インターフェースメソッド
        public int getType(){ return 58; }
        public wrap.String getTypeName(){ return new wrap.String("DefensiveWarWindow"); }
        public bool isOpenLayer(){ return m_bOpenFlag; }

        // リクエストメソッド
        public bool openLayer(int param)
        {
            // A second open is refused and changes no state.
            if (m_bOpenFlag) { return false; }

            // Records at open time whether a list exists. keyEventProceed still rechecks the list
            // itself.
            if (m_defensiveWarList == null || m_defensiveWarList.size() == 0) {
                m_areaSelectFlag = false;
            } else {
                m_areaSelectFlag = true;
            }

            // The main dialog is opened before the open flag is set.
            setMode(Mode.MAIN);
            m_bOpenFlag = true;
            return m_bOpenFlag;
        }
        public void closeLayer()
        {
            if (!m_bOpenFlag) { return; }
            m_mainDialog.Clear(0);
            m_bOpenFlag = false;
        }
        public void exitLayer(){ }

        /// 表示モード変更
        bool setMode(Mode mode)
        {
            m_mode = mode;
            switch (m_mode)
            {
                case Mode.MAIN:
                    adjustDefensiveWarListMsg();
                    mainDialogOpen();
                    break;
                case Mode.LIST:
                    listDialogOpen();
                    break;
                default:
                    closeLayer();
                    return false;
            }
            return true;
        }


        /// 防衛戦一覧メッセージ調整
        void adjustDefensiveWarListMsg()
        {
            // Padding is only needed when the list will be shown.
            if (!m_areaSelectFlag || m_defensiveWarList == null || m_defensiveWarList.size() == 0) {
                return;
            }
            // The first pass finds the widest message in FONT_TINY pixels.
            int maxWidth = 0;
            for (int i = 0; i < m_defensiveWarList.size(); ++i) {
                DefensiveWarList w = (DefensiveWarList)m_defensiveWarList.elementAt(i);
                int width = Utilwl3d.FONT_TINY.getBBoxWidth(w.msg);
                if (width > maxWidth) {
                    maxWidth = width;
                }
            }

            for (int i = 0; i < m_defensiveWarList.size(); ++i) {
                DefensiveWarList w = (DefensiveWarList)m_defensiveWarList.elementAt(i);
                int width = Utilwl3d.FONT_TINY.getBBoxWidth(w.msg);
                if (width >= maxWidth) {
                    continue;
                }
                // Worked example: with maxWidth 100 and width 58, (42 / 10) >> 1 = 2, so two
                // spaces are added on each side. This centres the shorter entries within the
                // widest one.
                int count = ((maxWidth - width) / 10) >> 1;
                for (int c = 0; c < count; ++c) {
                    // The stored entry itself is changed, so the padding stays until the next
                    // notification rebuilds the list.
                    w.msg = " " + w.msg + " ";
                }
            }
        }

        /// メインダイアログセット
        void mainDialogOpen()
        {
            // Both dialogs reuse the single m_mainDialog and reset it with Clear before setting it
            // up.
            m_mainDialog.Clear (13);
            m_mainDialog.SetCustomSelect(true);
            m_mainDialog.SetSelectIndex(0);
            m_mainDialog.SetDefaultYesNoButton();
            wrap.String str = util.Util.getGameMessage(1969);
            // A non-empty dialog text from the server replaces game message 1969.
            if (m_iGDS.m_defensiveWarDialogMessage != null && m_iGDS.m_defensiveWarDialogMessage.length > 0) { str = m_iGDS.m_defensiveWarDialogMessage; }
            // When isEnablePhyllisView is true, the text is passed through
            // convertPhyllisControlMessage before it is shown.
            if (m_iGDS.isEnablePhyllisView()) str = PhyllisUtil.convertPhyllisControlMessage(str);
            m_mainDialog.SetString(str);
            m_mainDialog.SetCenteringMode(true);
            m_mainDialog.SetCalcSize((wrap.String)null, 0, 0);
            m_mainDialog.setCenterPos();
            m_mainDialog.Open();
        }

        /// 一覧ダイアログセット
        void listDialogOpen()
        {
            m_mainDialog.Clear(13);
            m_mainDialog.SetCustomSelect(true);
            m_mainDialog.SetString(util.Util.getGameMessage(1970));
            m_mainDialog.SetSelectIndex(0);
            // Buttons are created in list order, so the selected index can be used directly with
            // elementAt in keyEventProceed.
            m_mainDialog.SetButtonNum(m_defensiveWarList.size());
            for (int i = 0; i < m_defensiveWarList.size(); ++i) {
                DefensiveWarList w = (DefensiveWarList)m_defensiveWarList.elementAt(i);
                m_mainDialog.SetButtonText(i, w.msg);
            }
            m_mainDialog.SetCenteringMode(true);
            m_mainDialog.SetCalcSize((wrap.String)null, 0, 0);
            m_mainDialog.setCenterPos();
            m_mainDialog.Open();
        }

        public bool keyEventProceed(MultiKeyInput mkeyInput)
        {
            if (!m_bOpenFlag)
            {
                return false;
            }

            // If the dialog was closed outside this class while the layer is still open, the layer
            // exits.
            if (!m_mainDialog.IsOpen())
            {
                return setMode(Mode.EXIT);
            }

            if (m_mainDialog.IsOpen())
            {
                m_mainDialog.KeyInput(mkeyInput);
                // The dialog still being open after the key input means no choice has been made
                // yet.
                if (m_mainDialog.IsOpen())
                {
                    return m_bOpenFlag;
                }
                if (m_mode == Mode.MAIN)
                {
                    // Index 0 is the first button set by SetDefaultYesNoButton. It is the only
                    // index that leads to participation.
                    if (m_mainDialog.GetSelectIndex() == 0) {
                        /// 一覧表示フラグがfalseもしくは
                        /// 防衛戦エリアリストが空の場合
                        ///　防衛戦の参加希望を送信して終了
                        if (!m_areaSelectFlag || m_defensiveWarList == null || m_defensiveWarList.size() == 0) {
                            m_sendMessage.clientWorldEventParticipationNotify();
                            return setMode(Mode.EXIT);
                        }
                        return setMode(Mode.LIST);
                    }
                    return setMode(Mode.EXIT);
                }
                else if (m_mode == Mode.LIST)
                {
                    // This relies on the list still holding the same entries as when
                    // listDialogOpen built the buttons.
                    DefensiveWarList w = (DefensiveWarList)m_defensiveWarList.elementAt(m_mainDialog.GetSelectIndex());
                    m_sendMessage.clientWorldEventParticipationNotify(w.id);
                    return setMode(Mode.EXIT);
                }
                // Any other mode closes the window.
                return setMode(Mode.EXIT);
            }
            return m_bOpenFlag;
        }

        /// <summary>
        /// No per-frame work is done; the method only reports whether the window is open.
        /// </summary>
        public bool proceed(float flameTime)
        {
            if (!m_bOpenFlag) { return false; }
            return m_bOpenFlag;
        }

        public void draw(drawLib.Graphics g)
        {
            // Nothing is drawn before initialize, without a graphics context, or while the window
            // is closed.
            if (m_iGDS == null) { return; }
            if (g == null) { return; }
            if (!m_bOpenFlag) { return; }
            if (m_mainDialog.IsOpen()) { m_mainDialog.Draw(g, false, Utilwl3d.DISPLAY_COFS_X, Utilwl3d.DISPLAY_COFS_Y); }
        }

        public bool isReturnMenu()
        {
            return false;
        }

        public void rotateSetting()
        {
        }

        // 防衛戦コロニー一覧情報
        private class DefensiveWarList
        {
            /// <summary>
            /// This id is sent back in clientWorldEventParticipationNotify when the player picks
            /// this entry.
            /// </summary>
            public int id;		// 防衛戦コロニーのID
            public wrap.String msg;	// 防衛戦コロニー一覧表示用のメッセージ
        }
    }
}
