/*
 * keyEventProceed arms a one-shot flag. The input manager's next checkInputText consumes it and
 * opens an empty line limited to INPUT_CHAT_TEXT_MAX. resultInputText sends the confirmed text.
 * Incoming lines are read in order, logged and shown as balloons independently of input.
 */
using util;
using observer;
using String = wrap.String;

namespace misaRex
{
	/// <summary>
	/// ゲーム中のチャット。ソフトキー2 (ラベル SOFTKEY_LABEL_FIXED_CHAT) で1行の入力を始め (IInputTextObserver:
	/// 入力中の文字は ChatMenuBalloon が GameMain.imeGetInfo / imeGetInputText で見る)、確定した行を
	/// CL_CHAT_MESSAGE_REQUEST で送る。
	/// 受信 SV_CHAT_MESSAGE_NOTIFY: int 発言者のキャラクターID, String 名前, String 本文
	/// をチャットログ (GameDataSet.addChatLog) に入れ、発言者の頭上に吹き出しを出す (DrawObjectManager)。
	/// </summary>
	public class CChatControl : PROTOCOL_ID, IInputTextObserver, IRecvMessageObserver
	{
		private const int INPUT_CHAT_TEXT_MAX = 32;

		/// <summary>
		/// Cleared by checkInputText, so each soft-key press opens input once.
		/// </summary>
		private bool m_inputRequest = false;	// ソフトキーで入力を求められた

		public void registerRecvMessage(RecvMessage rm)
		{
			rm.addRecvProcMap(SV_CHAT_MESSAGE_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CChatControl");
		}

		/// <summary>毎フレーム: 画面が開いておらず入力中でなければ、ソフトキー2がチャット</summary>
		public void keyEventProceed(MultiKeyInput mkeyInp)
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			// The && chain stops early, so checkAndSet_SoftKey2 runs only when no exclusive window
			// is open; input is not restarted while the IME is already typing.
			if (!gds.isOpen_ExclusiveWindow() && gds.checkAndSet_SoftKey2(mkeyInp, GameDataSet.SOFTKEY_LABEL_FIXED_CHAT)
				&& GameMain.getInstance().imeGetInfo() != wrap.imeSystem.IME_TYPE_INPUT)
			{
				m_inputRequest = true;
			}
		}

		public bool checkInputText(ImeParam imeParam)
		{
			if (!m_inputRequest)
			{
				return false;
			}
			m_inputRequest = false;
			// Input ID 0 with empty text and empty placeholder each time, so no earlier line is
			// kept.
			imeParam.initParam(0, 0, INPUT_CHAT_TEXT_MAX, false, ImeParam.DISPLAY_MODE_ANY, ImeParam.INPUT_MODE_DEFAULT,
				new String(string.Empty), new String(string.Empty), false);
			return true;
		}

		public void resultInputText(bool result, int id, int param, String text)
		{
			// Cancelled or empty input is not sent.
			if (result && text.length > 0)
			{
				((SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE)).clientChatMessageRequest(text);
			}
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			InstanceManager im = InstanceManager.getInstance();
			// Fields must be read in this order: ID, name, then text.
			int characterId = binAdp.readInt32();
			String name = binAdp.readString();
			String text = binAdp.readString();
			((GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET)).addChatLog(name, text);
			((dradeVik.DrawObjectManager)im.getInstance(INSTANCEID.DRAWOBJECT_MANAGER)).startChatBalloon(dradeVik.SORT_GROUP.FRONTCHARACTER, characterId, name, text);
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			recvMessage(protocolType, new BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}
	}
}
