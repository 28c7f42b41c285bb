/*
 * Two fields drive the screen. m_dispMode picks which CharaMakeControl page is shown and steers
 * next and back, and m_state decides which callbacks are honoured. Clicks change the stored look
 * fields, and renewModel rebuilds the preview model from them. Name entry runs through the
 * checkInputText and resultInputText pair. Next on the name page checks the name and asks for
 * confirmation. Yes sends the request and waits, and recvMessage, recvError or the timeout in
 * proceed then lead to the result page or back to the name page with an error dialog. Almost every
 * step also reports an account action through notify.
 */
using UnityEngine;
using eko3DEngine;
using observer;
using util;
using drawLib;
using belmelin;

using String = wrap.String;

namespace misaRex
{
	/// <summary>
	/// キャラクター作成画面のコントローラ (GameDataSet.m_charaMakeWindow、ModeCharaSel2 が開いて毎フレーム proceed を呼ぶ)。
	/// CharaMake のプレハブを開き、CharaMakeControl とその画面 (トップ、性別、顔、髪、職業、名前、結果) の操作を受けて
	/// 性別・顔・髪型・髪の色・職業・名前を決め、名前を確かめて作成要求 (SendMessage.clientCharacterCreateRequest) を送る。
	/// 返事 SV_CHARACTER_CREATE_RESULT: int32 結果 (0: 作った), string メッセージ (断られた理由), int32 キャラクターID。
	/// 閉じた後 ModeCharaSel2 が resultCharaId (作ったキャラクターで始める: -1 は始めない)、resultReloadCharaList
	/// (キャラクター一覧を取り直す)、getCreateData (作った見た目) を見る。画面は NGUI のプレハブが出す (draw では何もしない)。
	/// </summary>
	public class CCharaMakeWindow : PROTOCOL_ID, IExclusiveLayer, CharaMakeClickListener, IRecvMessageObserver, IInputTextObserver
	{
		/// <summary>
		/// Loaded with Resources.Load in openLayer; if it does not load, openLayer logs it and
		/// returns false, and the layer stays closed.
		/// </summary>
		private const string PREFAB = "prefabs/ekoNGUI/CharaMake/CharaMake";

		// 選べる顔・髪型・髪の色 (マスターデータはこの断片に無いので、画面に並べる数と色をここに持つ)
		private const int FACE_NUM = 6;
		/// <summary>
		/// FACE_NUM and HAIR_TYPE_NUM set both how many entries makeItemList builds and the range
		/// randomLook draws from; indices run 0 to N-1.
		/// </summary>
		private const int HAIR_TYPE_NUM = 6;
		/// <summary>
		/// Only the array length and index matter for the choice: m_hairColor stores the index,
		/// which is what is sent, and each value goes only to the colour swatch item.
		/// </summary>
		private static readonly int[] HAIR_COLOR_RGB = { 0x2a1a10, 0x6b4226, 0xb5802a, 0xe8d27a, 0xb03020, 0x404a8a, 0xe0e0e0, 0x3a6a3a };

		// 一覧の種類 (CharaMakeItemControl の mode)
		private const int ITEM_MODE_FACE = 0;
		/// <summary>
		/// Passed to the control when items are added and handed back in OnClickItem, which
		/// switches on them, so the three values must stay distinct.
		/// </summary>
		private const int ITEM_MODE_HAIR_TYPE = 1;
		private const int ITEM_MODE_HAIR_COLOR = 2;

		// 職業ボタンの並び (CharaMakeClassSelect.ClickType) ごとの職業ID、説明、アイコン
		private static readonly int[] JOB_CLASS_ID = { GameDataSet.CLASS_FIGHTER, GameDataSet.CLASS_CLERIC, GameDataSet.CLASS_THIEF, GameDataSet.CLASS_WIZARD };
		private static readonly int[] JOB_INFO_MSG = { 1728, 1729, 1730, 1731 };
		private static readonly string[] JOB_ICON = { "JOB_ICON_FIGHTER", "JOB_ICON_CLERIC", "JOB_ICON_SHEAF", "JOB_ICON_WIZARD" };

		// 名前の上限 (UTF-8 で80バイト: PLS6.PLS_NAME_LENGTH は0終端を含めた82)
		public const int NAME_BYTE_MAX = PLS6.PLS_NAME_LENGTH - 2;

		// メッセージ
		private const int MSG_CONFIRM = 1725;		// 「<NAME>」でキャラクターを作成しますか？
		private const int MSG_REGIST_WAIT = 1726;	// 作成中
		private const int MSG_CREATE_NG = 1727;		// 作成できなかった
		public const int MSG_NAME_EMPTY = 1722;
		public const int MSG_NAME_TOO_LONG = 1723;
		public const int MSG_NAME_BAD_CHAR = 1724;
		private const int MSG_PLACEHOLDER = 1695;	// 名前を入力
		private const int MSG_CONNECT_NG = 1781;	// 通信に失敗しました
		private const int MSG_YES = 688;
		private const int MSG_NO = 689;
		private const int MSG_OK = 1784;

		/// <summary>
		/// Only acted on in STATE.EDIT, where it behaves like the RETURN button.
		/// </summary>
		private const int KEY_ESCAPE = 37;				// KeyMapper の番号
		private const int INPUT_ID_NAME = 1;
		/// <summary>
		/// proceed compares the elapsed milliseconds with this strictly (greater than), only while
		/// in REGIST_WAIT.
		/// </summary>
		private const long REGIST_TIMEOUT = 30000;		// 作成の返事を待つ時間 (ms)

		/// <summary>
		/// Only EDIT accepts the selection clicks; RESULT accepts only RETURN and Start; the dialog
		/// states wait for OnClickDialog.
		/// </summary>
		private enum STATE
		{
			EDIT,			// 選んでいる
			CONFIRM,		// 作成の確認ダイアログ
			ERROR_DIALOG,	// 名前のエラーなどのダイアログ
			REGIST_WAIT,	// 作成の返事待ち
			RESULT,			// 作った (結果画面)
			START_FADE,		// スタートしてフェードアウト中
		}

		private InstanceManager		m_im = InstanceManager.getInstance();
		private GameDataSet			m_iGDS;
		private SendMessage			m_sendMessage;

		private GameObject			m_window;
		private CharaMakeControl	m_control;
		/// <summary>
		/// renewModel does nothing while this is null, and exitLayer clears it, so setViewModel
		/// must be called again before the next open.
		/// </summary>
		private EKOPlayerCharacter	m_model;				// 画面に出すモデル (ModeCharaSel2 のもの)

		private bool	m_open = false;
		/// <summary>
		/// Set only by closeLayer when the layer closes without a start ID and without a reload
		/// request.
		/// </summary>
		private bool	m_return = false;					// 取り消して閉じた
		private STATE	m_state = STATE.EDIT;
		/// <summary>
		/// The page currently shown; next and back decide where to go from this, not from m_state.
		/// </summary>
		private CharaMakeControl.DispMode m_dispMode = CharaMakeControl.DispMode.Nop;
		/// <summary>
		/// When set, back from the class page returns to Top instead of the hair page.
		/// </summary>
		private bool	m_fromPreset = false;				// トップで性別を選んで職業へ進んだ

		private int		m_sex;
		private int		m_face;
		private int		m_hairType;
		private int		m_hairColor;
		private int		m_jobIndex;							// CharaMakeClassSelect.ClickType
		private String	m_name = new String();

		/// <summary>
		/// One-shot flag: set by the name button, consumed by the next checkInputText.
		/// </summary>
		private bool	m_inputRequest = false;				// 名前の入力を始める
		private long	m_registTime;
		/// <summary>
		/// Kept until the start fade-out ends, then copied to m_resultCharaId in proceed.
		/// </summary>
		private int		m_createdCharaId = -1;
		private int		m_resultCharaId = -1;
		private bool	m_resultReloadCharaList = false;
		private System.Random m_random = new System.Random();

		/// <summary>作ったキャラクターで始めるならそのID (閉じた後に見る。-1: 始めない)</summary>
		public int resultCharaId
		{
			get { return m_resultCharaId; }
		}

		/// <summary>キャラクター一覧を取り直す (作ってから始めずに戻った)</summary>
		public bool resultReloadCharaList
		{
			get { return m_resultReloadCharaList; }
		}

		/// <summary>作った見た目: [0]性別 [1]顔 [2]髪型 [3]髪の色 [4]職業ID</summary>
		public int[] getCreateData()
		{
			// Translates m_jobIndex to a class ID; the other values are whatever was chosen last.
			return new int[] { m_sex, m_face, m_hairType, m_hairColor, JOB_CLASS_ID[m_jobIndex] };
		}

		/// <summary>画面に出すモデル (開く前に渡す)</summary>
		public void setViewModel(EKOPlayerCharacter model)
		{
			m_model = model;
		}

		/// <summary>
		/// キャラクター名を確かめる。よければ 0、だめならその理由のメッセージID
		/// (空、制御文字を含む、UTF-8 で NAME_BYTE_MAX バイトを超える)
		/// </summary>
		public static int checkCharacterName(String name)
		{
			// A null name is treated as empty, and whitespace-only text also counts as empty after
			// Trim, e.g. "  " gives MSG_NAME_EMPTY.
			string s = (name == null) ? string.Empty : name.ToString();
			if (s.Trim().Length == 0)
			{
				return MSG_NAME_EMPTY;
			}
			// Checks run in order (empty, control characters, length), so a name that is both too
			// long and holds a control character reports MSG_NAME_BAD_CHAR.
			foreach (char c in s)
			{
				if (char.IsControl(c))
				{
					return MSG_NAME_BAD_CHAR;
				}
			}
			// Counts UTF-8 bytes, not characters: with the 80-byte limit, 26 three-byte characters
			// (78 bytes) pass and 27 (81 bytes) fail.
			if (System.Text.Encoding.UTF8.GetByteCount(s) > NAME_BYTE_MAX)
			{
				return MSG_NAME_TOO_LONG;
			}
			return 0;
		}

		// ------------------------------------------------
		// IExclusiveLayer

		public int getType()
		{
			return GameDataSet.CTRLMODE_CHARA_MAKE_WINDOW;
		}

		public String getTypeName()
		{
			return new String("CHARA_MAKE_WINDOW");
		}

		public bool isOpenLayer()
		{
			return m_open;
		}

		public bool openLayer(int param)
		{
			// A second open while already open reports success without resetting anything.
			if (m_open)
			{
				return true;
			}
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
			m_sendMessage = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);

			GameObject prefab = (GameObject)Resources.Load(PREFAB);
			if (prefab == null)
			{
				Utilwl3d.log(4, "CCharaMakeWindow: no prefab " + PREFAB);
				return false;
			}
			m_window = WLUITools.OpenPrefab(null, prefab, false, false, 0);
			m_control = m_window.GetComponent<CharaMakeControl>();
			m_control.listener = this;
			// The listener is set before initialize, and both random buttons share OnClickRandom,
			// which picks the notify type by page.
			m_control.initialize();
			m_control.faceRandomCallback = OnClickRandom;
			m_control.hairRandomCallback = OnClickRandom;

			RecvMessage rm = (RecvMessage)m_im.getInstance(INSTANCEID.RECV_MESSAGE);
			// Registered for the CHARASEL2 game mode so that the create result is routed to
			// recvMessage below.
			rm.addRecvProcMap(SV_CHARACTER_CREATE_RESULT, this, GameDataSet.GAMEMODE.CHARASEL2, "CCharaMakeWindow");
			InputTextManager itm = (InputTextManager)m_im.getInstance(INSTANCEID.INPUT_TEXT_MANAGER);
			// Registering as observer is what lets the input manager poll checkInputText for name
			// entry.
			itm.addObserver(this);

			// Every open starts fresh: male, first face, hair type and colour, first job, empty
			// name and no result.
			m_open = true;
			m_return = false;
			m_state = STATE.EDIT;
			m_fromPreset = false;
			m_sex = GameDataSet.SEX_TYPE_MALE;
			m_face = 0;
			m_hairType = 0;
			m_hairColor = 0;
			m_jobIndex = 0;
			m_name = new String();
			m_inputRequest = false;
			m_createdCharaId = -1;
			m_resultCharaId = -1;
			m_resultReloadCharaList = false;

			// Order matters: makeItemList needs m_sex, renewModel needs all the look fields, and
			// changeDispMode(Top) last sets the page and notifies.
			makeItemList();
			renewModel();
			m_control.enableViewModel(true);
			m_control.changeCharaViewNormal(false);
			m_control.setWaitMessage(null);
			notify(GameDataSet.ACCOUNT_ACTION_TYPE_CREATE_CHARA, 0);
			changeDispMode(CharaMakeControl.DispMode.Top);
			return true;
		}

		public void closeLayer()
		{
			if (!m_open)
			{
				return;
			}
			// Cleared first, so a repeated close returns at once.
			m_open = false;
			if (m_window)
			{
				Object.Destroy(m_window);
			}
			m_window = null;
			m_control = null;
			m_inputRequest = false;
			InputTextManager itm = (InputTextManager)m_im.getInstance(INSTANCEID.INPUT_TEXT_MANAGER);
			itm.removeObserver(this);
			// Only a plain cancel counts as returning to the menu; closing to start a character or
			// to reload the list leaves m_return false.
			if (m_resultCharaId == -1 && !m_resultReloadCharaList)
			{
				m_return = true;
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_EXIT, 0);
			}
		}

		public void exitLayer()
		{
			closeLayer();
			// Unlike closeLayer, this also drops the preview model reference.
			m_model = null;
		}

		public bool keyEventProceed(MultiKeyInput mkeyInput)
		{
			if (!m_open)
			{
				return false;
			}
			// The key is consumed (true) whenever the layer is open, even when it is ignored
			// because a dialog or wait is active.
			if (m_state == STATE.EDIT && mkeyInput.oneCheckKey(KEY_ESCAPE))
			{
				OnClick((int)CharaMakeTop.ClickType.RETURN);
			}
			return true;
		}

		public bool proceed(float oneFrameSpeed)
		{
			if (!m_open)
			{
				return false;
			}
			// The window object was destroyed from elsewhere, so the layer closes itself.
			if (!m_window)
			{
				closeLayer();
				return false;
			}
			switch (m_state)
			{
			case STATE.REGIST_WAIT:
				// On timeout the page returns to Name and showError moves m_state to ERROR_DIALOG,
				// so the timeout fires only once.
				if (wrap.JavaSystem.currentTimeMillisStatic() - m_registTime > REGIST_TIMEOUT)
				{
					Utilwl3d.log(3, "CCharaMakeWindow: create result timeout");
					m_control.setWaitMessage(null);
					changeDispMode(CharaMakeControl.DispMode.Name);
					showError(Util.getGameMessage(MSG_CONNECT_NG));
				}
				break;
			case STATE.START_FADE:
				// The created ID is published only after the fade finishes; returning false tells
				// the caller the layer has closed.
				if (!m_control.isFadeOut())
				{
					m_resultCharaId = m_createdCharaId;
					closeLayer();
					return false;
				}
				break;
			}
			return true;
		}

		public bool isReturnMenu()
		{
			return m_return;
		}

		public void draw(Graphics g)
		{
		}

		public void rotateSetting()
		{
			if (m_control != null)
			{
				m_control.rotateSetting();
			}
		}

		// ------------------------------------------------
		// 画面の切り替え

		private void changeDispMode(CharaMakeControl.DispMode mode)
		{
			m_dispMode = mode;
			m_control.setDispMode(mode, true);
			// The random button shows only on the face and hair pages, which also zoom the view
			// onto the model.
			m_control.dispRandomButton = (mode == CharaMakeControl.DispMode.Face || mode == CharaMakeControl.DispMode.Hair);
			if (mode == CharaMakeControl.DispMode.Face || mode == CharaMakeControl.DispMode.Hair)
			{
				m_control.changeCharaViewZoom(false);
			}
			else
			{
				m_control.changeCharaViewNormal(false);
			}
			// Each page restores its cursor from the stored choice, so returning to a page shows
			// what was picked before.
			switch (mode)
			{
			case CharaMakeControl.DispMode.Top:
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_PRESET, 0);
				break;
			case CharaMakeControl.DispMode.Sex:
				m_control.setTopCursor(m_sex);
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_SEX, 0);
				break;
			case CharaMakeControl.DispMode.Face:
				m_control.setMakeCursor(m_face);
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_FACE, 0);
				break;
			case CharaMakeControl.DispMode.Hair:
				m_control.setHairTypeCursor(m_hairType);
				m_control.setHairColorCursor(m_hairColor);
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_HAIR, 0);
				break;
			case CharaMakeControl.DispMode.Class:
				setJob(m_jobIndex);
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_CLASS, 0);
				break;
			case CharaMakeControl.DispMode.Name:
				// The next button needs a non-empty name; the full check waits for confirmRegist.
				m_control.enableNextButton = (m_name.length > 0);
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_NAME, 0);
				break;
			case CharaMakeControl.DispMode.Result:
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_RESULT, 0);
				break;
			}
		}

		// 次へ: 性別 → 顔 → 髪 → 職業 → 名前 → (確認して作成)
		private void next()
		{
			switch (m_dispMode)
			{
			case CharaMakeControl.DispMode.Sex:		changeDispMode(CharaMakeControl.DispMode.Face);		break;
			case CharaMakeControl.DispMode.Face:	changeDispMode(CharaMakeControl.DispMode.Hair);		break;
			case CharaMakeControl.DispMode.Hair:	changeDispMode(CharaMakeControl.DispMode.Class);	break;
			case CharaMakeControl.DispMode.Class:	changeDispMode(CharaMakeControl.DispMode.Name);		break;
			// The name page does not move to another page; it checks and asks for confirmation.
			case CharaMakeControl.DispMode.Name:	confirmRegist();									break;
			}
		}

		// もどる: 一つ前の画面へ。トップでは作成をやめ、結果画面では一覧を取り直して閉じる
		private void back()
		{
			switch (m_dispMode)
			{
			case CharaMakeControl.DispMode.Top:
				closeLayer();
				break;
			case CharaMakeControl.DispMode.Sex:		changeDispMode(CharaMakeControl.DispMode.Top);		break;
			case CharaMakeControl.DispMode.Face:	changeDispMode(CharaMakeControl.DispMode.Sex);		break;
			case CharaMakeControl.DispMode.Hair:	changeDispMode(CharaMakeControl.DispMode.Face);		break;
			case CharaMakeControl.DispMode.Class:
				// Back from the class page returns to where the user came from: Top after the
				// preset path, else the hair page.
				changeDispMode(m_fromPreset ? CharaMakeControl.DispMode.Top : CharaMakeControl.DispMode.Hair);
				break;
			case CharaMakeControl.DispMode.Name:	changeDispMode(CharaMakeControl.DispMode.Class);	break;
			case CharaMakeControl.DispMode.Result:
				// The reload flag is set before closeLayer, so closeLayer neither sets m_return
				// nor sends the exit notice.
				m_resultReloadCharaList = true;
				closeLayer();
				break;
			}
		}

		// ------------------------------------------------
		// 選んだもの

		private void setSex(int sex)
		{
			// The item images differ per sex, so the lists are rebuilt only on a real change;
			// cursor and model are refreshed every time.
			if (m_sex != sex)
			{
				m_sex = sex;
				makeItemList();
			}
			m_control.setTopCursor(m_sex);
			renewModel();
			notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_SEX, m_sex);
		}

		private void setJob(int jobIndex)
		{
			m_jobIndex = jobIndex;
			int classId = JOB_CLASS_ID[jobIndex];
			m_control.setJobCursor(jobIndex);
			m_control.setJobInfo(Util.getGameMessage(JOB_INFO_MSG[jobIndex]).ToString());
			m_control.setClassName(GameDataSet.getClassName(classId, true).ToString(), JOB_ICON[jobIndex]);
			renewModel();
		}

		// 顔と髪をでたらめに選ぶ
		private void randomLook()
		{
			// Random.Next(n) gives 0 to n-1, matching the item indices.
			m_face = m_random.Next(FACE_NUM);
			m_hairType = m_random.Next(HAIR_TYPE_NUM);
			m_hairColor = m_random.Next(HAIR_COLOR_RGB.Length);
			m_control.setMakeCursor(m_face);
			m_control.setHairTypeCursor(m_hairType);
			m_control.setHairColorCursor(m_hairColor);
			renewModel();
		}

		// 顔・髪型・髪の色の一覧を作る (絵は性別ごと)
		private void makeItemList()
		{
			// Example: male, i = 0 gives label "1" and image "CharaMakeFace_M_00"; "00" pads the
			// index to two digits.
			string sex = (m_sex == GameDataSet.SEX_TYPE_MALE) ? "M" : "F";
			m_control.resetItem();
			for (int i = 0; i < FACE_NUM; i++)
			{
				m_control.addItem(ITEM_MODE_FACE, i, string.Empty + (i + 1), "CharaMakeFace_" + sex + "_" + i.ToString("00"));
			}
			m_control.reposition();
			m_control.resetItemHair();
			for (int i = 0; i < HAIR_TYPE_NUM; i++)
			{
				m_control.addItemHairType(ITEM_MODE_HAIR_TYPE, i, string.Empty + (i + 1), "CharaMakeHair_" + sex + "_" + i.ToString("00"));
			}
			for (int i = 0; i < HAIR_COLOR_RGB.Length; i++)
			{
				m_control.addItemHairColor(ITEM_MODE_HAIR_COLOR, i, string.Empty, "CharaMakeHairColor", HAIR_COLOR_RGB[i]);
			}
			m_control.repositionHair();
			m_control.setMakeCursor(m_face);
			m_control.setHairTypeCursor(m_hairType);
			m_control.setHairColorCursor(m_hairColor);
		}

		private void renewModel()
		{
			if (m_model == null)
			{
				return;
			}
			// Rebuilds the shared model from all current choices, including the class from
			// m_jobIndex.
			m_iGDS.makeCharaModel(m_model, m_sex, m_face, m_hairType, m_hairColor, JOB_CLASS_ID[m_jobIndex], null,
				GameDataSet.isUseHiResoMode(), "CharaMake");
			m_control.attachModel(m_model);
		}

		// ------------------------------------------------
		// 作成

		// 名前を確かめ、よければ作成の確認を出す
		private void confirmRegist()
		{
			int err = checkCharacterName(m_name);
			// An invalid name opens an error dialog and stays on the Name page.
			if (err != 0)
			{
				showError(Util.getGameMessage(err));
				return;
			}
			m_state = STATE.CONFIRM;
			m_control.setDialog(Util.getGameMessage(MSG_CONFIRM).Replace("<NAME>", m_name.ToString()).ToString(),
				Util.getGameMessage(MSG_YES).ToString(), Util.getGameMessage(MSG_NO).ToString());
		}

		private void regist()
		{
			int classId = JOB_CLASS_ID[m_jobIndex];
			// A failed send leaves the page unchanged and opens the connection error dialog.
			if (!m_sendMessage.clientCharacterCreateRequest(m_name, m_sex, classId, m_face, m_hairType, m_hairColor, m_iGDS.isChallengeMapMode()))
			{
				showError(Util.getGameMessage(MSG_CONNECT_NG));
				return;
			}
			m_state = STATE.REGIST_WAIT;
			// Stamped only after a successful send; proceed measures the timeout from here.
			m_registTime = wrap.JavaSystem.currentTimeMillisStatic();
			changeDispMode(CharaMakeControl.DispMode.Wait);
			m_control.setWaitMessage(Util.getGameMessage(MSG_REGIST_WAIT).ToString());
			notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_REGIST, 0);
		}

		private void showError(String msg)
		{
			// OnClickDialog returns ERROR_DIALOG to EDIT whichever button was pressed.
			m_state = STATE.ERROR_DIALOG;
			m_control.setDialog(msg.ToString(), Util.getGameMessage(MSG_OK).ToString());
		}

		// アカウントの行動を知らせる (GameDataSet.ACCOUNT_ACTION_TYPE_*, param2 は選んだ値)
		private void notify(int type, int param2)
		{
			// Only the action type and param2 vary; the character ID is always
			// GameDataSet.INVALID_CHARACTER_ID.
			m_sendMessage.clientAccountActionNotify(type, GameDataSet.INVALID_CHARACTER_ID, new String(), param2, 0, 0, new String(), new String());
		}

		// ------------------------------------------------
		// CharaMakeClickListener

		public void OnClick(int type)
		{
			// Example: in RESULT only RETURN passes, and back then reloads the list and closes;
			// all other states except EDIT drop every click.
			if (m_state != STATE.EDIT && !(m_state == STATE.RESULT && type == (int)CharaMakeTop.ClickType.RETURN))
			{
				return;
			}
			switch ((CharaMakeTop.ClickType)type)
			{
			case CharaMakeTop.ClickType.Man:
			case CharaMakeTop.ClickType.Woman:
				setSex(type == (int)CharaMakeTop.ClickType.Man ? GameDataSet.SEX_TYPE_MALE : GameDataSet.SEX_TYPE_FEMALE);
				// On the Sex page the buttons only set the sex; on Top they also take the preset
				// path below.
				if (m_dispMode == CharaMakeControl.DispMode.Top)
				{
					// トップで性別を選んだら、顔と髪はおまかせで職業へ
					m_fromPreset = true;
					randomLook();
					notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_RANDOM_PRESET, m_sex);
					changeDispMode(CharaMakeControl.DispMode.Class);
				}
				break;
			case CharaMakeTop.ClickType.Make:
				m_fromPreset = false;
				changeDispMode(CharaMakeControl.DispMode.Sex);
				break;
			case CharaMakeTop.ClickType.NEXT:
				next();
				break;
			case CharaMakeTop.ClickType.RETURN:
				back();
				break;
			}
		}

		public void OnClickJob(int type)
		{
			// type is used directly as an index into the job arrays, hence the bounds check.
			if (m_state != STATE.EDIT || type < 0 || type >= JOB_CLASS_ID.Length)
			{
				return;
			}
			setJob(type);
			notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_CLASS, JOB_CLASS_ID[type]);
		}

		public void OnClickHeader(int type)
		{
			if (m_state != STATE.EDIT)
			{
				return;
			}
			switch ((CharaMakeHeader.ClickType)type)
			{
			case CharaMakeHeader.ClickType.Sex:		changeDispMode(CharaMakeControl.DispMode.Sex);		break;
			case CharaMakeHeader.ClickType.Face:	changeDispMode(CharaMakeControl.DispMode.Face);		break;
			case CharaMakeHeader.ClickType.Hair:	changeDispMode(CharaMakeControl.DispMode.Hair);		break;
			case CharaMakeHeader.ClickType.Job:		changeDispMode(CharaMakeControl.DispMode.Class);	break;
			case CharaMakeHeader.ClickType.Name:	changeDispMode(CharaMakeControl.DispMode.Name);		break;
			}
		}

		public void OnClickInputName()
		{
			if (m_state == STATE.EDIT)
			{
				m_inputRequest = true;
			}
		}

		public void OnClickRandom()
		{
			if (m_state != STATE.EDIT)
			{
				return;
			}
			randomLook();
			notify(m_dispMode == CharaMakeControl.DispMode.Hair ?
				GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_RANDOM_HAIR : GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_RANDOM_FACE, 0);
		}

		public void OnClickStart()
		{
			if (m_state != STATE.RESULT)
			{
				return;
			}
			m_state = STATE.START_FADE;
			m_control.startFadeOut();
			notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_GAME_START_ANIM, 0);
		}

		public void OnClickItem(int mode, int index)
		{
			if (m_state != STATE.EDIT)
			{
				return;
			}
			switch (mode)
			{
			case ITEM_MODE_FACE:
				m_face = index;
				m_control.setMakeCursor(index);
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_FACE, index);
				break;
			case ITEM_MODE_HAIR_TYPE:
				m_hairType = index;
				m_control.setHairTypeCursor(index);
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_HAIR, index);
				break;
			case ITEM_MODE_HAIR_COLOR:
				m_hairColor = index;
				m_control.setHairColorCursor(index);
				notify(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_HAIR_COLOR, index);
				break;
			}
			// The model is rebuilt after any item click in EDIT, even for an unknown mode.
			renewModel();
		}

		public void OnClickDialog(WLDialogResult.ResultCode code)
		{
			switch (m_state)
			{
			case STATE.CONFIRM:
				// State returns to EDIT before regist, so a send failure in regist can still
				// switch to ERROR_DIALOG.
				m_state = STATE.EDIT;
				if (code == WLDialogResult.ResultCode.Yes)
				{
					regist();
				}
				break;
			case STATE.ERROR_DIALOG:
				m_state = STATE.EDIT;
				break;
			}
		}

		// ------------------------------------------------
		// IInputTextObserver (名前の入力)

		public bool checkInputText(ImeParam imeParam)
		{
			if (!m_inputRequest)
			{
				return false;
			}
			m_inputRequest = false;
			// Seeds the IME with the current name and limits it to NAME_BYTE_MAX.
			imeParam.initParam(INPUT_ID_NAME, 0, NAME_BYTE_MAX, false, ImeParam.DISPLAY_MODE_ANY, ImeParam.INPUT_MODE_DEFAULT,
				m_name, Util.getGameMessage(MSG_PLACEHOLDER), false);
			return true;
		}

		public void resultInputText(bool result, int id, int param, String text)
		{
			// A cancelled input, another input ID, or a window already closed leaves the name
			// unchanged.
			if (!result || id != INPUT_ID_NAME || m_control == null)
			{
				return;
			}
			m_name = text;
			m_control.setName(text.ToString());
			m_control.enableNextButton = (text.length > 0);
		}

		// ------------------------------------------------
		// IRecvMessageObserver

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			if (protocolType != SV_CHARACTER_CREATE_RESULT)
			{
				return;
			}
			// All three fields are read before the state check, so a late reply is parsed and then
			// dropped.
			int result = binAdp.readInt32();
			String message = binAdp.readString();
			int characterId = binAdp.readInt32();
			// Replies outside REGIST_WAIT (for example after the timeout) are ignored.
			if (!m_open || m_state != STATE.REGIST_WAIT)
			{
				return;
			}
			m_control.setWaitMessage(null);
			if (result == 0)
			{
				m_createdCharaId = characterId;
				m_state = STATE.RESULT;
				int classId = JOB_CLASS_ID[m_jobIndex];
				m_control.setPlayerInfo(m_name.ToString(), GameDataSet.getClassName(classId, true).ToString(), JOB_ICON[m_jobIndex]);
				changeDispMode(CharaMakeControl.DispMode.Result);
				m_control.particleAnimStart();
			}
			else
			{
				// 断られた (名前が使えないなど): 名前の画面に戻す
				changeDispMode(CharaMakeControl.DispMode.Name);
				// The server's reason is shown when present; an empty message falls back to
				// MSG_CREATE_NG.
				showError(message.length > 0 ? message : Util.getGameMessage(MSG_CREATE_NG));
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			recvMessage(protocolType, new BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
			// Only an error for the create request while waiting is handled; it returns to the
			// Name page like a refusal.
			if (protocolType == CL_CHARACTER_CREATE_REQUEST && m_open && m_state == STATE.REGIST_WAIT)
			{
				m_control.setWaitMessage(null);
				changeDispMode(CharaMakeControl.DispMode.Name);
				showError(Util.getGameMessage(MSG_CREATE_NG));
			}
		}

		public bool recvMessage(String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}
	}
}
