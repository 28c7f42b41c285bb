/*
 * Holds at most one pending trade request and its on-screen button. onRequest stores the request
 * and rebuilds a hidden, pulsing icon labelled with the requester's name. Each frame, draw shows
 * that icon only while a request is active and the game data set allows it, and hides and resets
 * it otherwise. Callers poll isButtonPushed and resetButton, read the request through getters that
 * return defaults when nothing is pending, and end it with onCancel or clearRequest. cleanup must
 * run before draw, because it is the only place that fetches the game data set.
 * The request comes as SV_TRADE_COMMAND_NOTIFY2: int command (1: request, 2: cancelled), int tradeId, and for a
 * request int characterId, String name, String nameId. While the icon shows, pushing it or the select key asks
 * whether to refuse (a dialog with the requester's name); refusing sends clientTradeRefuse and ends the request.
 */
namespace misaRex
{
	public class CTradeManageInfo : PROTOCOL_ID, observer.IRecvMessageObserver
	{
		private const int TRADE_COMMAND_REQUEST = 1;
		private const int KEY_SELECT = 20;
		private const string PREFAB_DIALOG = "prefabs/ekoNGUI/Dialog/DialogWindow";
		private const int MSG_REFUSE_QUESTION = 10450;	// <NAME>から交換の申し込みがあります。断りますか？
		private const int MSG_YES = 688;
		private const int MSG_NO = 689;
		private UnityEngine.GameObject m_answerDialog;
		private GameDataSet m_iGDS;
		/// <summary>
		/// Set by onRequest and cleared by onCancel, clearRequest or cleanup; it gates every getter
		/// and the icon's visibility.
		/// </summary>
		private bool m_requestFlag;
		private int m_tradeId;
		private int m_characterId;
		private wrap.String m_targetName;
		private wrap.String m_targetNameId;
		private GuiElement m_TradeButton;

		public CTradeManageInfo()
		{
		}

		public void cleanup()
		{
			InstanceManager instanceManager = InstanceManager.getInstance();
			this.m_iGDS = ((GameDataSet)instanceManager.getInstance(INSTANCEID.GAMEDATASET));
			this.m_requestFlag = false;
			this.destoryButton();
		}

		public void destroy()
		{
			this.destoryButton();
		}

		private void destoryButton()
		{
			if (this.m_TradeButton != null)
			{
				this.m_TradeButton.destory();
				this.m_TradeButton = null;
			}
		}

		public void onRequest(int tradeId, int characterId, wrap.String targetName, wrap.String targetNameId)
		{
			this.m_requestFlag = true;
			this.m_tradeId = tradeId;
			this.m_characterId = characterId;
			this.m_targetName = targetName;
			this.m_targetNameId = targetNameId;
			this.setPartyButton();
		}

		public void onCancel(int tradeId)
		{
			// A cancel for another trade id, or when nothing is pending, is ignored, so a late
			// cancel of an old trade cannot remove a newer request.
			if (!this.m_requestFlag || this.m_tradeId != tradeId)
			{
				return;
			}
			this.destoryButton();
			this.m_requestFlag = false;
		}

		public bool isRequest()
		{
			return this.m_requestFlag;
		}

		public void clearRequest()
		{
			this.destoryButton();
			this.m_requestFlag = false;
		}

		/// <summary>
		/// With no request pending the getters return defaults: trade id 0, character id -1 and
		/// empty names.
		/// </summary>
		public int getTradeId()
		{
			if (!this.m_requestFlag)
			{
				return 0;
			}
			return this.m_tradeId;
		}

		public int getCharacterId()
		{
			if (!this.m_requestFlag)
			{
				return -1;
			}
			return this.m_characterId;
		}

		public wrap.String getTragetName()
		{
			if (!this.m_requestFlag)
			{
				return new wrap.String();
			}
			return this.m_targetName;
		}

		public wrap.String getTragetNameId()
		{
			if (!this.m_requestFlag)
			{
				return new wrap.String();
			}
			return this.m_targetNameId;
		}

		public bool isButtonPushed()
		{
			// Reports the hit animation's selection, which stays set until resetButton or draw
			// resets it.
			return this.m_TradeButton != null && this.m_TradeButton.GetHitAnimation().selected;
		}

		public void resetButton()
		{
			if (this.m_TradeButton != null)
			{
				this.m_TradeButton.GetHitAnimation().reset();
			}
		}

		public void draw(drawLib.Graphics g, bool glock)
		{
			if (this.m_TradeButton == null)
			{
				return;
			}
			// While control mode is 1, an exclusive layer is open or the minimap is full screen,
			// the icon is hidden and reset, so a tap made under another screen is not reported.
			if (!this.isOpenKeyEnable())
			{
				this.m_TradeButton.sprite.setDispFlag(0, false, true);
				this.m_TradeButton.GetHitAnimation().reset();
				return;
			}
			if (!this.isRequest())
			{
				this.m_TradeButton.sprite.setDispFlag(0, false, true);
				this.m_TradeButton.GetHitAnimation().reset();
				return;
			}
			this.setIconPosition();
			this.m_TradeButton.sprite.setDispFlag(0, true, true);
		}

		private void setIconPosition()
		{
			if (this.m_TradeButton != null)
			{
				int halfWidth = GuiImage.getW(GuiImageIndex.IMAGE_NO.ICON_PARTY_REQUEST) >> 1;
				int halfHeight = GuiImage.getH(GuiImageIndex.IMAGE_NO.ICON_PARTY_REQUEST) >> 1;
				int baseY;
				if (miveVan.ResolutionSetting.sNowOrientation == UnityEngine.ScreenOrientation.Portrait || miveVan.ResolutionSetting.sNowOrientation == UnityEngine.ScreenOrientation.PortraitUpsideDown)
				{
					baseY = 285;
				}
				else
				{
					baseY = 155;
				}
				// X is half the virtual screen width; Y is baseY plus half the icon height. For
				// example, a 40-high icon in landscape gives 155 + 20 = 175.
				this.m_TradeButton.sprite.setPosition((int)(miveVan.LayoutObject.VirtualScrWidth >> 1), (int)(baseY + halfHeight));
			}
		}

		private bool isOpenKeyEnable()
		{
			return this.m_iGDS.getControlMode() != 1 && this.m_iGDS.getCurrentExclusiveLayer() == null && !this.m_iGDS.isMiniMapFullScreenMode();
		}

		private void setPartyButton()
		{
			if (this.m_TradeButton != null)
			{
				this.m_TradeButton.destory();
			}
			this.m_TradeButton = new GuiElement(GuiImageIndex.IMAGE_NO.MENU_ICON_TRADE, 0, 0, null);
			this.setIconPosition();
			this.m_TradeButton.AddHitAnimation();
			miveVan.LayoutAnimation_Alpha alphaAnimation = new miveVan.LayoutAnimation_Alpha(0.5f, 1f, 0f);
			alphaAnimation.setLoop(-1);
			this.m_TradeButton.sprite.AddAnimation(alphaAnimation);
			this.m_TradeButton.sprite.priority = 3700;
			this.m_TradeButton.sprite.parent = null;
			float scale = 0.85f;
			miveVan.Text text = new miveVan.Text();
			// Shifts the label left by half its scaled width to centre it. A 100-wide name gives
			// -100/2*0.85 = -42.5, which is truncated to -42.
			int x = (int)(-belmelin.Utilwl3d.FONT_TINY.getBBoxWidth(this.m_targetName) / 2 * scale);
			int y = GuiImage.getH(GuiImageIndex.IMAGE_NO.MENU_ICON_TRADE) / 2 + GuiImage.getH(GuiImageIndex.IMAGE_NO.MENU_NAME_TRADE) / 2;
			text.font = GuiManager.defaultFont;
			text.text = this.m_targetName.ToString();
			text.setScale(scale, scale);
			text.priority = 2;
			text.setPosition(x, y);
			// Parenting the label to the icon sprite places it relative to the icon.
			text.parent = this.m_TradeButton.sprite;
			GuiManager.instance().addObj(text);
			// The icon starts hidden. draw makes it visible on the first frame that passes its
			// checks.
			this.m_TradeButton.sprite.setDispFlag(0, false, true);
		}

		public void proceed(float flameTime)
		{
		}

		public void registerRecvMessage(RecvMessage rm)
		{
			rm.addRecvProcMap(SV_TRADE_COMMAND_NOTIFY2, this, GameDataSet.GAMEMODE.MAIN, "CTradeManageInfo");
		}

		/// <summary>Each frame: the pushed icon, or the select key while it shows, asks whether to refuse.</summary>
		public void keyEventProceed(util.MultiKeyInput mkeyInp)
		{
			if (!this.isRequest() || !this.isOpenKeyEnable() || this.m_answerDialog != null || this.m_iGDS.m_gameMenu.isMainMenuOpen())
			{
				return;
			}
			if (this.isButtonPushed() || mkeyInp.oneCheckKey(KEY_SELECT))
			{
				this.resetButton();
				int tradeId = this.m_tradeId;
				this.m_answerDialog = WLUITools.OpenPrefab(null, (UnityEngine.GameObject)UnityEngine.Resources.Load(PREFAB_DIALOG), false);
				this.m_answerDialog.GetComponent<DialogWindow>().open(status => this.answer(status, tradeId),
					util.Util.getGameMessage(MSG_REFUSE_QUESTION).ToString().Replace("<NAME>", this.m_targetName.ToString()),
					util.Util.getGameMessage(MSG_YES).ToString(), util.Util.getGameMessage(MSG_NO).ToString(), false);
			}
		}

		private void answer(DialogWindow.Status status, int tradeId)
		{
			UnityEngine.Object.Destroy(this.m_answerDialog);
			this.m_answerDialog = null;
			if (status == DialogWindow.Status.ClickButtonLeft && this.getTradeId() == tradeId)
			{
				((SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE)).clientTradeRefuse(tradeId);
				this.clearRequest();
			}
		}

		public void recvMessage(int protocolType, util.BinaryAdapter binAdp)
		{
			int command = binAdp.readInt32();
			int tradeId = binAdp.readInt32();
			if (command == TRADE_COMMAND_REQUEST)
			{
				int characterId = binAdp.readInt32();
				wrap.String name = binAdp.readString();
				this.onRequest(tradeId, characterId, name, binAdp.readString());
			}
			else
			{
				this.onCancel(tradeId);
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			this.recvMessage(protocolType, new util.BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}
	}
}
