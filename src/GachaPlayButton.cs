/*
 * A UI button component that shows how a gacha will be played and what it costs. It sets the
 * button's colors, four labels and an optional switch button from the current play mode. OnEnable
 * and Start ask the owner object, through SendMessage, for the gacha type and starting mode, then
 * cache the shared data set and the gacha manager. Every frame, Update refreshes the enabled
 * state, applies a pending redraw flagged by m_reload, and, when m_validatePlayMode is set,
 * checkPlayMode picks a new mode from free plays, tickets and point balance. updatePlayMode skips
 * redundant redraws, and changePlayMode does the actual drawing.
 */
using UnityEngine;
using ralleBex;

public class GachaPlayButton : MonoBehaviour {

	//--------------------------------------------------------------------
	[System.Serializable]
	public class ButtonColor
	{
		/// <summary>
		/// changePlayMode copies these four tints onto the UIButton. Inspector values replace these
		/// defaults, where every state is opaque white except disabled, which is mid gray.
		/// </summary>
		public Color normal = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		public Color hover = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		public Color pressed = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		public Color disabled = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	}

	/// <summary>
	/// Receives the OnSetupGachaType and OnSetupGachaPlayButtonPlayMode messages. When it is null,
	/// neither message is sent, and m_type and m_playMode keep their serialized values.
	/// </summary>
	[SerializeField] GameObject m_owner = null;
	[SerializeField] UIButton m_uiButton = null;
	/// <summary>
	/// Every branch of changePlayMode rewrites all four labels, so text from a previous mode never
	/// lingers. What each label holds depends on the mode.
	/// </summary>
	[SerializeField] UILabel m_label1 = null;
	[SerializeField] UILabel m_label2 = null;
	[SerializeField] UILabel m_label3 = null;
	[SerializeField] UILabel m_label4 = null;
	/// <summary>
	/// m_modeOneColor is shared by NONE, ONE, POINT_ONE and both half-price modes. The bulk modes
	/// choose between the Bulk and Bulk10 palettes. FREE uses m_modeFirstFreeColor instead of
	/// m_modeFreeColor when a general free ticket applies.
	/// </summary>
	[SerializeField] ButtonColor	m_modeOneColor;
	[SerializeField] ButtonColor	m_modeBulkColor;
	[SerializeField] ButtonColor	m_modeBulk10Color;
	[SerializeField] ButtonColor	m_modeFreeColor;
	[SerializeField] ButtonColor	m_modeFirstFreeColor;
	[SerializeField] ButtonColor	m_modeGachaPointColor;
	[SerializeField] ButtonColor	m_modeLotteryColor;
	/// <summary>
	/// Selects which ItemGachaDataSet the manager returns and whether the play is enabled. LOTTERY
	/// also redirects SetPlayMode and the free-ticket branch of checkPlayMode.
	/// </summary>
	[SerializeField] ItemGachaManager.GachaType m_type;

	// m_reloadがtrueのときは変更を強制する
	[SerializeField] bool m_fixedPlayMode = false;
	/// <summary>
	/// Set by the mode setter on a real change and by UpdateGachaPoint. Update consumes it by
	/// redrawing through changePlayMode and then clearing it, so such redraws wait for the next
	/// frame.
	/// </summary>
	public bool m_reload = false;

	/// <summary>
	/// changePlayMode writes this field directly and never sets m_reload. Only the mode property
	/// flags a deferred redraw.
	/// </summary>
	[SerializeField] ItemGachaManager.PlayMode m_playMode = ItemGachaManager.PlayMode.ONE;
	/// <summary>
	/// When false, Update stops re-choosing the mode every frame. OnEnable and Start still run
	/// checkPlayMode once each.
	/// </summary>
	[SerializeField] bool m_validatePlayMode = true;
	/// <summary>
	/// Optional. Shown in the paid, half-price and gacha point modes, and hidden in NONE, FREE,
	/// FIRST_FREE and LOTTERY.
	/// </summary>
	[SerializeField] GameObject m_switchButton = null;

	//--------------------------------------------------------------------
	public ItemGachaManager.PlayMode mode
	{
		get { return m_playMode; }
		// Assigning the same value leaves m_reload untouched. A different value is stored now but
		// drawn on the next Update.
		set {
			if (m_playMode != value) {
				m_reload = true;
			}
			m_playMode = value;
		}
	}

	//--------------------------------------------------------------------
	misaRex.GameDataSet m_iGDS = null;
	ItemGachaManager m_itemGachaMan = null;

	//--------------------------------------------------------------------
	void setupEko()
	{
		// Only the manager is used as the "already done" guard. If the manager lookup yields null,
		// both lookups are retried on every call, including each frame from Update.
		if (m_itemGachaMan != null) return;
		misaRex.InstanceManager inst = misaRex.InstanceManager.getInstance();

		// データセット
		m_iGDS = (misaRex.GameDataSet)inst.getInstance(misaRex.INSTANCEID.GAMEDATASET);

		m_itemGachaMan = (ItemGachaManager)inst.getInstance(misaRex.INSTANCEID.ITEMGACHA_MANAGER);
	}

	//--------------------------------------------------------------------
	void setupGachaType()
	{
		if (m_owner != null) {
			// SendMessage runs the owner's handler immediately and passes this GameObject, so a
			// reply such as OnSetGachaType is applied before setupEko and setupPlayMode run.
			// DontRequireReceiver keeps an owner without a handler from producing an error.
			m_owner.SendMessage("OnSetupGachaType", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	//--------------------------------------------------------------------
	void OnSetGachaType(ItemGachaManager.GachaType type)
	{
		// Only the type changes here. The next checkPlayEnable and checkPlayMode read the data set
		// for the new type.
		m_type = type;
	}

	//--------------------------------------------------------------------
	void setupPlayMode()
	{
		if (m_owner != null) {
			// Passes the component itself, so the owner can call SetPlayMode or SetFixedPlayMode
			// on it.
			m_owner.SendMessage("OnSetupGachaPlayButtonPlayMode", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	//--------------------------------------------------------------------
	public void SetPlayMode(ItemGachaManager.PlayMode playMode)
	{
		// Makes sure the manager and data set are looked up even when this is called outside the
		// OnEnable or Start sequence.
		setupEko();
		// A fixed mode takes precedence over the lottery redirect. For example, a button fixed to
		// GACHA_POINT on a LOTTERY type stays GACHA_POINT.
		if (m_fixedPlayMode) {
			playMode = m_playMode;
		} else if (m_type == ItemGachaManager.GachaType.LOTTERY) {
			playMode = ItemGachaManager.PlayMode.LOTTERY;
		}

		// Redraws immediately, unlike the mode setter, which defers the redraw through m_reload.
		changePlayMode(playMode);
	}

	//--------------------------------------------------------------------
	// モードを固定する (ガチャポイントで回すボタンなど)
	public void SetFixedPlayMode(ItemGachaManager.PlayMode playMode)
	{
		// The flag is set before assigning, so the setter's m_reload triggers a redraw on the next
		// Update. From then on, SetPlayMode keeps this mode.
		m_fixedPlayMode = true;
		mode = playMode;
	}

	//--------------------------------------------------------------------
	// Use this for initialization
	void OnEnable ()
	{
		// The type comes first because the manager queries, the owner's mode reply and both checks
		// all depend on m_type. checkPlayMode runs last so it can override the owner's choice, for
		// example with FIRST_FREE or POINT_ONE.
		setupGachaType();
		setupEko();
		setupPlayMode();
		checkPlayEnable();
		checkPlayMode();
	}

	//--------------------------------------------------------------------
	void Start ()
	{
		// The same sequence as OnEnable. On the first activation, Unity calls OnEnable before
		// Start, so it runs twice.
		setupGachaType();
		setupEko();
		setupPlayMode();
		checkPlayEnable();
		checkPlayMode();
	}
	
	//--------------------------------------------------------------------
	// Update is called once per frame
	void Update ()
	{
		// Once the manager is cached, setupEko returns at once. Until then, the enabled check
		// waits for it.
		setupEko();
		checkPlayEnable();

		// The pending redraw is applied before checkPlayMode, so the validation starts from the
		// mode that was requested.
		if (m_reload) {
			changePlayMode(m_playMode);
			m_reload = false;
		}
		if (m_validatePlayMode) {
			checkPlayMode();
		}
	}

	//--------------------------------------------------------------------
	void updatePlayMode(ItemGachaManager.PlayMode newPlayMode)
	{
		// Redraws only when the mode changes, or when a LOTTERY button's play count or maximum
		// differs from what was last drawn. For example, a count going from 3 to 2 redraws while
		// the mode stays LOTTERY. Without this check, the per-frame checkPlayMode would rewrite
		// the labels on every frame.
		if (m_playMode != newPlayMode ||
			m_playMode == ItemGachaManager.PlayMode.LOTTERY && (m_lastLotteryPlayCount != getLotteryPlayCount() ||
				m_lastLotteryPlayCountMax != getLotteryPlayCountMax())) {
			changePlayMode(newPlayMode);
		}
	}

	//--------------------------------------------------------------------
	string getNanigaderukanaString()
	{
		return string.Empty;
	}

	/// <summary>
	/// Recorded by the LOTTERY branch of changePlayMode and compared by updatePlayMode to detect
	/// changed lottery counts.
	/// </summary>
	int m_lastLotteryPlayCount = 0;
	int m_lastLotteryPlayCountMax = 0;

	//--------------------------------------------------------------------
	void changePlayMode(ItemGachaManager.PlayMode newPlayMode)
	{
		// The unit name is fetched once and shared by the branches that show account-point prices.
		m_playMode = newPlayMode;
		string accountPointUnitName = getAccountPointUnitName();

		// Each branch sets all four button tints and all four labels, then shows or hides
		// m_switchButton. Templates are fetched by message number, and their placeholders are
		// filled by replaceString.
		switch (m_playMode) {
		// NONE shows a fixed text in label1, clears the other labels and hides the switch button.
		case ItemGachaManager.PlayMode.NONE:
			m_uiButton.defaultColor = m_modeOneColor.normal;
			m_uiButton.hover = m_modeOneColor.hover;
			m_uiButton.pressed = m_modeOneColor.pressed;
			m_uiButton.disabledColor = m_modeOneColor.disabled;
			m_label1.text = "メンテナンス中";
			m_label2.text = string.Empty;
			m_label3.text = string.Empty;
			m_label4.text = string.Empty;
			if (m_switchButton != null) m_switchButton.SetActive(false);
			break;
		case ItemGachaManager.PlayMode.ONE:
		default:
			// The default case shares this branch, so any unlisted mode value is drawn as a single
			// paid play. For example, price 300 fills <PRICE> with "300", and <UNIT> takes the
			// account-point unit name.
			m_uiButton.defaultColor = m_modeOneColor.normal;
			m_uiButton.hover = m_modeOneColor.hover;
			m_uiButton.pressed = m_modeOneColor.pressed;
			m_uiButton.disabledColor = m_modeOneColor.disabled;
		{
			int price = getPrice();
			wrap.String msg = util.Util.getGameMessage(2258);
			m_label1.text = msg.ToString();
			msg = util.Util.getGameMessage(2259);
			msg = belmelin.Utilwl3d.replaceString(msg, "<PRICE>", "" + price);
			msg = belmelin.Utilwl3d.replaceString(msg, "<UNIT>", "" + accountPointUnitName);
			m_label2.text = msg.ToString();
			m_label3.text = string.Empty;
			m_label4.text = getNanigaderukanaString();
		}
			if (m_switchButton != null) m_switchButton.SetActive(true);
			break;

		case ItemGachaManager.PlayMode.POINT_ONE:
			// Drawn like ONE except for the price template. checkPlayMode selects it when the
			// balance is below the single price.
			m_uiButton.defaultColor = m_modeOneColor.normal;
			m_uiButton.hover = m_modeOneColor.hover;
			m_uiButton.pressed = m_modeOneColor.pressed;
			m_uiButton.disabledColor = m_modeOneColor.disabled;
		{
			int price = getPrice();
			wrap.String msg = util.Util.getGameMessage(2258);
			m_label1.text = msg.ToString();
			msg = util.Util.getGameMessage(2260);
			msg = belmelin.Utilwl3d.replaceString(msg, "<PRICE>", "" + price);
			msg = belmelin.Utilwl3d.replaceString(msg, "<UNIT>", "" + accountPointUnitName);
			m_label2.text = msg.ToString();
			m_label3.text = string.Empty;
			m_label4.text = getNanigaderukanaString();
		}
			if (m_switchButton != null) m_switchButton.SetActive(true);
			break;

		case ItemGachaManager.PlayMode.BULK:
		{
			// This one flag picks both the palette and the pair of templates. Without a data set,
			// it is false, the count is 1 and the price is 3000.
			bool isBulk10Mode = this.isBulk10Mode();
			if( isBulk10Mode )
			{
				m_uiButton.defaultColor = m_modeBulk10Color.normal;
				m_uiButton.hover        = m_modeBulk10Color.hover;
				m_uiButton.pressed      = m_modeBulk10Color.pressed;
				m_uiButton.disabledColor= m_modeBulk10Color.disabled;
			}
			else
			{
				m_uiButton.defaultColor = m_modeBulkColor.normal;
				m_uiButton.hover        = m_modeBulkColor.hover;
				m_uiButton.pressed      = m_modeBulkColor.pressed;
				m_uiButton.disabledColor= m_modeBulkColor.disabled;
			}

			// label1 gets the count, and label2 gets the bulk price with its unit.
			int count = getBulkCount();
			int price = getBulkPrice();
			wrap.String msg;
			wrap.String pattern;
			if( isBulk10Mode )
			{
				msg = util.Util.getGameMessage(2264);
				pattern = util.Util.getGameMessage(2265);
			}
			else
			{
				msg = util.Util.getGameMessage(2261);
				pattern = util.Util.getGameMessage(2262);
			}
			msg = belmelin.Utilwl3d.replaceString(msg, "<COUNT>", "" + count);
			m_label1.text = msg.ToString();
			pattern = belmelin.Utilwl3d.replaceString(pattern, "<PRICE>", "" + price);
			pattern = belmelin.Utilwl3d.replaceString(pattern, "<UNIT>",  "" + accountPointUnitName);
			m_label2.text = pattern.ToString();
			m_label3.text = string.Empty;
			m_label4.text = getNanigaderukanaString();
		}
			if (m_switchButton != null) m_switchButton.SetActive(true);
			break;

		case ItemGachaManager.PlayMode.POINT_BULK:
		{
			// Identical to BULK except for the price template, 2266 or 2263 instead of 2265 or
			// 2262.
			bool isBulk10Mode = this.isBulk10Mode();
			if( isBulk10Mode )
			{
				m_uiButton.defaultColor = m_modeBulk10Color.normal;
				m_uiButton.hover        = m_modeBulk10Color.hover;
				m_uiButton.pressed      = m_modeBulk10Color.pressed;
				m_uiButton.disabledColor= m_modeBulk10Color.disabled;
			}
			else
			{
				m_uiButton.defaultColor = m_modeBulkColor.normal;
				m_uiButton.hover        = m_modeBulkColor.hover;
				m_uiButton.pressed      = m_modeBulkColor.pressed;
				m_uiButton.disabledColor= m_modeBulkColor.disabled;
			}

			int count = getBulkCount();
			int price = getBulkPrice();
			wrap.String msg;
			wrap.String pattern;
			if( isBulk10Mode )
			{
				msg = util.Util.getGameMessage(2264);
				pattern = util.Util.getGameMessage(2266);
			}
			else
			{
				msg = util.Util.getGameMessage(2261);
				pattern = util.Util.getGameMessage(2263);
			}
			msg = belmelin.Utilwl3d.replaceString(msg, "<COUNT>", "" + count);
			m_label1.text = msg.ToString();
			pattern = belmelin.Utilwl3d.replaceString(pattern, "<PRICE>", "" + price);
			pattern = belmelin.Utilwl3d.replaceString(pattern, "<UNIT>",  "" + accountPointUnitName);
			m_label2.text = pattern.ToString();
			m_label3.text = string.Empty;
			m_label4.text = getNanigaderukanaString();
		}
			if (m_switchButton != null) m_switchButton.SetActive(true);
			break;

		case ItemGachaManager.PlayMode.SECOND_HALF:
			m_uiButton.defaultColor = m_modeOneColor.normal;
			m_uiButton.hover = m_modeOneColor.hover;
			m_uiButton.pressed = m_modeOneColor.pressed;
			m_uiButton.disabledColor = m_modeOneColor.disabled;
		{
			int price = getPrice();
			// Integer division rounds down, so a price of 301 shows 150 as the half price.
			// checkPlayMode uses the same rounded threshold.
			int priceHalf = price / 2;
			wrap.String msg = util.Util.getGameMessage(2258);
			m_label1.text = msg.ToString();
			msg = util.Util.getGameMessage(2279);
			// label2 carries the half-price expiry, label3 both the full and the half price, and
			// label4 a fixed note.
			msg = belmelin.Utilwl3d.replaceString(msg, "<EXPIRE>", getSecondHalfExpireText());
			m_label2.text = msg.ToString();
			wrap.String msg2 = util.Util.getGameMessage(2280);
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<PRICE>", "" + price);
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<PRICE_HALF>", "" + priceHalf);
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<UNIT>", accountPointUnitName);
			m_label3.text = msg2.ToString();
			wrap.String msg3 = util.Util.getGameMessage(2281);
			m_label4.text = msg3.ToString();
		}
			if (m_switchButton != null) m_switchButton.SetActive(true);
			break;

		case ItemGachaManager.PlayMode.POINT_SECOND_HALF:
			m_uiButton.defaultColor = m_modeOneColor.normal;
			m_uiButton.hover = m_modeOneColor.hover;
			m_uiButton.pressed = m_modeOneColor.pressed;
			m_uiButton.disabledColor = m_modeOneColor.disabled;
		{
			int price = getPrice();
			int priceHalf = price / 2;
			wrap.String msg = util.Util.getGameMessage(2258);
			m_label1.text = msg.ToString();
			msg = util.Util.getGameMessage(2279);
			msg = belmelin.Utilwl3d.replaceString(msg, "<EXPIRE>", getSecondHalfExpireText());
			m_label2.text = msg.ToString();
			// Differs from SECOND_HALF only in the template used for label3.
			wrap.String msg2 = util.Util.getGameMessage(2282);
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<PRICE>", "" + price);
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<PRICE_HALF>", "" + priceHalf);
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<UNIT>", accountPointUnitName);
			m_label3.text = msg2.ToString();
			wrap.String msg3 = util.Util.getGameMessage(2281);
			m_label4.text = msg3.ToString();
		}
			if (m_switchButton != null) m_switchButton.SetActive(true);
			break;

		case ItemGachaManager.PlayMode.FREE:
		{
			// With a general free ticket, the first-free palette is used and the count template
			// depends on whether the type is SPECIAL. label4 is filled only when the
			// earliest-expiring ticket is neither NONE nor GENERAL. Otherwise msg2 stays a newly
			// created wrap.String.
			ItemGachaDataSet.TicketType fastTicketType = getFastExpireTicketType();
			bool isGeneralFreeTicket = this.isGeneralFreeTicket();
			wrap.String msg;
			wrap.String msg2 = new wrap.String();

			if (isGeneralFreeTicket) {
				m_uiButton.defaultColor = m_modeFirstFreeColor.normal;
				m_uiButton.hover = m_modeFirstFreeColor.hover;
				m_uiButton.pressed = m_modeFirstFreeColor.pressed;
				m_uiButton.disabledColor = m_modeFirstFreeColor.disabled;

				if (m_type == ItemGachaManager.GachaType.SPECIAL) {
					msg = util.Util.getGameMessage(2272);
				} else {
					msg = util.Util.getGameMessage(2271);
				}

				if (fastTicketType != ItemGachaDataSet.TicketType.NONE &&
				    fastTicketType != ItemGachaDataSet.TicketType.GENERAL) {
					msg2 = util.Util.getGameMessage(2273);
					msg2 = belmelin.Utilwl3d.replaceString(msg2, "<EXPIRE>", getFastExpireTicketDate());
				}
			} else {
				m_uiButton.defaultColor = m_modeFreeColor.normal;
				m_uiButton.hover = m_modeFreeColor.hover;
				m_uiButton.pressed = m_modeFreeColor.pressed;
				m_uiButton.disabledColor = m_modeFreeColor.disabled;

				msg = util.Util.getGameMessage(2269);
			}

			wrap.String msg3 = util.Util.getGameMessage(2267);
			m_label1.text = msg3.ToString();
			wrap.String msg4 = util.Util.getGameMessage(2268);
			// The same flag goes to the expiry and count helpers so both describe the same kind of
			// ticket. General tickets are counted by getGeneralFreeTicketCount, and the others by
			// m_grandTotal.
			msg4 = belmelin.Utilwl3d.replaceString(msg4, "<EXPIRE>", getFreeTicketExpireText(isGeneralFreeTicket));
			m_label2.text = msg4.ToString();
			msg = belmelin.Utilwl3d.replaceString(msg, "<FREE_TICKET_COUNT>", "" + getFreeTicketCount(isGeneralFreeTicket));
			m_label3.text = msg.ToString();
			m_label4.text = msg2.ToString();
		}
			// The switch button is hidden while a free play is offered.
			if (m_switchButton != null) m_switchButton.SetActive(false);
			break;

		case ItemGachaManager.PlayMode.FIRST_FREE:
		{
			// label3 shows the normal single price. label4 depends on the earliest-expiring
			// ticket: NONE leaves it empty, GENERAL picks a template by whether the type is
			// SPECIAL, and any other type uses template 2273.
			ItemGachaDataSet.TicketType fastTicketType = getFastExpireTicketType();
			m_uiButton.defaultColor = m_modeFirstFreeColor.normal;
			m_uiButton.hover = m_modeFirstFreeColor.hover;
			m_uiButton.pressed = m_modeFirstFreeColor.pressed;
			m_uiButton.disabledColor = m_modeFirstFreeColor.disabled;
			wrap.String msg = util.Util.getGameMessage(2276);
			m_label1.text = msg.ToString();
			msg = util.Util.getGameMessage(2277);
			msg = belmelin.Utilwl3d.replaceString(msg, "<EXPIRE>", getFreePlayExpireText());
			m_label2.text = msg.ToString();
			wrap.String msg2 = util.Util.getGameMessage(2278);
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<PRICE>", "" + getPrice());
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<UNIT>", accountPointUnitName);
			m_label3.text = msg2.ToString();
			wrap.String msg3 = new wrap.String();
			if (fastTicketType != ItemGachaDataSet.TicketType.NONE) {
				if (fastTicketType == ItemGachaDataSet.TicketType.GENERAL) {
					if (m_type == ItemGachaManager.GachaType.SPECIAL) {
						msg3 = util.Util.getGameMessage(2275);
					} else {
						msg3 = util.Util.getGameMessage(2274);
					}
					msg3 = belmelin.Utilwl3d.replaceString(msg3, "<EXPIRE>", getFastExpireTicketDate());
				} else {
					msg3 = util.Util.getGameMessage(2273);
					msg3 = belmelin.Utilwl3d.replaceString(msg3, "<EXPIRE>", getFastExpireTicketDate());
				}
			}
			m_label4.text = msg3.ToString();
		}
			if (m_switchButton != null) m_switchButton.SetActive(false);
			break;

		case ItemGachaManager.PlayMode.GACHA_POINT:
			// Priced in gacha points rather than account points. label2 uses getGachaPointPrice
			// and the gacha-point unit name.
			m_uiButton.defaultColor = m_modeGachaPointColor.normal;
			m_uiButton.hover = m_modeGachaPointColor.hover;
			m_uiButton.pressed = m_modeGachaPointColor.pressed;
			m_uiButton.disabledColor = m_modeGachaPointColor.disabled;
		{
			int price = getPrice();
			wrap.String msg = util.Util.getGameMessage(2284);
			m_label1.text = msg.ToString();
			msg = util.Util.getGameMessage(2285);
			msg = belmelin.Utilwl3d.replaceString(msg, "<PRICE>", "" + getGachaPointPrice());
			msg = belmelin.Utilwl3d.replaceString(msg, "<UNIT>", "" + getGachaPointUnitName());
			m_label2.text = msg.ToString();
			m_label3.text = string.Empty;
			m_label4.text = string.Empty;
		}
			if (m_switchButton != null) m_switchButton.SetActive(true);
			break;

		case ItemGachaManager.PlayMode.POINT_GACHA_POINT:
			m_uiButton.defaultColor = m_modeGachaPointColor.normal;
			m_uiButton.hover = m_modeGachaPointColor.hover;
			m_uiButton.pressed = m_modeGachaPointColor.pressed;
			m_uiButton.disabledColor = m_modeGachaPointColor.disabled;
		{
			int price = getPrice();
			wrap.String msg = util.Util.getGameMessage(2284);
			m_label1.text = msg.ToString();
			msg = util.Util.getGameMessage(2285);
			msg = belmelin.Utilwl3d.replaceString(msg, "<PRICE>", "" + getGachaPointPrice());
			msg = belmelin.Utilwl3d.replaceString(msg, "<UNIT>", "" + getGachaPointUnitName());
			m_label2.text = msg.ToString();
			// Adds a note in label3 that GACHA_POINT leaves empty.
			wrap.String msg2 = util.Util.getGameMessage(2286);
			m_label3.text = msg2.ToString();
			m_label4.text = string.Empty;
		}
			if (m_switchButton != null) m_switchButton.SetActive(true);
			break;
		case ItemGachaManager.PlayMode.LOTTERY:
			m_uiButton.defaultColor = m_modeLotteryColor.normal;
			m_uiButton.hover = m_modeLotteryColor.hover;
			m_uiButton.pressed = m_modeLotteryColor.pressed;
			m_uiButton.disabledColor = m_modeLotteryColor.disabled;
		{
			// The stored values let updatePlayMode redraw when either number changes while the
			// mode stays LOTTERY.
			int count = getLotteryPlayCount();
			int max = getLotteryPlayCountMax();
			m_lastLotteryPlayCount = count;
			m_lastLotteryPlayCountMax = max;

			wrap.String name;
			wrap.String nameMax;
			// A rare lottery uses its own name pair for both the count line and the maximum line.
			if (isRareLottery())
			{
				name = util.Util.getGameMessage(2288);
				nameMax = util.Util.getGameMessage(2329);
			}
			else
			{
				name = util.Util.getGameMessage(2287);
				nameMax = util.Util.getGameMessage(2328);
			}
			wrap.String msg = util.Util.getGameMessage(2283);
			msg = belmelin.Utilwl3d.replaceString(msg, "<NAME>", name);
			msg = belmelin.Utilwl3d.replaceString(msg, "<COUNT>", "" + count);
			m_label1.text = msg.ToString();
			wrap.String msg2 = util.Util.getGameMessage(2289);
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<NAME>", nameMax);
			msg2 = belmelin.Utilwl3d.replaceString(msg2, "<COUNT_MAX>", "" + max);
			m_label2.text = msg2.ToString();
			m_label3.text = string.Empty;
			m_label4.text = getNanigaderukanaString();
		}
			if (m_switchButton != null) m_switchButton.SetActive(false);
			break;
		}
	}

	//--------------------------------------------------------------------
	void checkPlayEnable()
	{
		// Without a manager, the button keeps its current enabled state. isEnabled is written only
		// when it actually differs.
		if (m_itemGachaMan == null) return;
		bool flag = m_itemGachaMan.isEnablePlayGacha(m_type);
		if (flag != m_uiButton.isEnabled) {
			m_uiButton.isEnabled = flag;
		}
	}

	//--------------------------------------------------------------------
	void checkPlayMode()
	{
		// Without a data set or user data, the mode is left as it is.
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return;
		if (data.m_userData == null) return;

		// Priority order: first free play, then a positive m_grandTotal, then second half. Each of
		// these returns at once, and all three are skipped for fixed modes.
		if (!m_fixedPlayMode && data.isFirstFreePlay()) {
			updatePlayMode(ItemGachaManager.PlayMode.FIRST_FREE);
			return;
		} else if (!m_fixedPlayMode && data.m_userData.m_grandTotal > 0) {
			if (m_type == ItemGachaManager.GachaType.LOTTERY) {
				// A LOTTERY type turns outstanding plays into LOTTERY mode instead of FREE.
				updatePlayMode(ItemGachaManager.PlayMode.LOTTERY);
			} else {
				updatePlayMode(ItemGachaManager.PlayMode.FREE);
			}
			return;
		} else if (!m_fixedPlayMode && data.isSecondHalfPlay()) {
			ItemGachaManager.PlayMode playMode2 = ItemGachaManager.PlayMode.SECOND_HALF;
			// Example: price 300 gives a half price of 150, so a balance of 100 chooses
			// POINT_SECOND_HALF.
			int accountPoint = getAccountPoint();
			int price2 = getPrice() / 2;
			if (accountPoint < price2) {
				playMode2 = ItemGachaManager.PlayMode.POINT_SECOND_HALF;
			}
			updatePlayMode(playMode2);
			return;
		} else {
			// Reached when none of the special offers apply. This also runs for fixed modes.
			// Leaving FREE, FIRST_FREE or SECOND_HALF falls back to ONE, and the balance check
			// then runs on a later call.
			switch (m_playMode)
			{
			case ItemGachaManager.PlayMode.FREE:
			case ItemGachaManager.PlayMode.FIRST_FREE:
			case ItemGachaManager.PlayMode.SECOND_HALF:
				updatePlayMode(ItemGachaManager.PlayMode.ONE);
				return;
			}
		}

		// A bulk mode that the data set no longer allows falls back to ONE, unless the mode is
		// fixed.
		if (m_playMode == ItemGachaManager.PlayMode.BULK && !m_fixedPlayMode && !data.isEnablePlayModeBulk()) {
			updatePlayMode(ItemGachaManager.PlayMode.ONE);
			return;
		}

		// The next blocks drop to the POINT_ variant when the balance is short. For example, 250
		// against a price of 300 gives POINT_ONE. Each block returns, so at most one transition
		// happens per call.
		if (m_playMode == ItemGachaManager.PlayMode.ONE) {
			int accountPoint = getAccountPoint();
			int price = getPrice();
			if (accountPoint < price) {
				// ポイントが足りない場合
				updatePlayMode(ItemGachaManager.PlayMode.POINT_ONE);
				return;
			} 
		}
		if (m_playMode == ItemGachaManager.PlayMode.SECOND_HALF) {
			int accountPoint = getAccountPoint();
			int price = getPrice() / 2;
			if (accountPoint < price) {
				// ポイントが足りない場合
				updatePlayMode(ItemGachaManager.PlayMode.POINT_SECOND_HALF);
				return;
			} 
		}
		if (m_playMode == ItemGachaManager.PlayMode.BULK) {
			int accountPoint = getAccountPoint();
			int price = getBulkPrice();
			if (accountPoint < price) {
				// ポイントが足りない場合
				updatePlayMode(ItemGachaManager.PlayMode.POINT_BULK);
				return;
			} 
		}
		if (m_playMode == ItemGachaManager.PlayMode.GACHA_POINT) {
			int gachaPoint = getGachaPoint();
			int gachaPointPrice = getGachaPointPrice();
			// A price of zero or below counts as unaffordable, so the button stays in
			// POINT_GACHA_POINT.
			if (gachaPointPrice <= 0 ||	// プライスを取得できなかった場合
				gachaPoint < gachaPointPrice) {
				// ポイントが足りない場合
				updatePlayMode(ItemGachaManager.PlayMode.POINT_GACHA_POINT);
				return;
			} 
		}

		// ガチャポイント消費モードからの復帰チェック
		if (m_playMode == ItemGachaManager.PlayMode.POINT_ONE) {
			// The comparison is >=, so a balance exactly equal to the price switches back.
			int accountPoint = getAccountPoint();
			int price = getPrice();
			if (accountPoint >= price) {
				// ポイントがたまった場合
				updatePlayMode(ItemGachaManager.PlayMode.ONE);
				return;
			} 
		}
		if (m_playMode == ItemGachaManager.PlayMode.POINT_SECOND_HALF) {
			int accountPoint = getAccountPoint();
			int price = getPrice() / 2;
			if (accountPoint >= price) {
				// ポイントがたまった場合
				updatePlayMode(ItemGachaManager.PlayMode.SECOND_HALF);
				return;
			} 
		}
		if (m_playMode == ItemGachaManager.PlayMode.POINT_BULK) {
			int accountPoint = getAccountPoint();
			int price = getBulkPrice();
			if (accountPoint >= price) {
				// ポイントがたまった場合
				updatePlayMode(ItemGachaManager.PlayMode.BULK);
				return;
			} 
		}
		if (m_playMode == ItemGachaManager.PlayMode.POINT_GACHA_POINT) {
			int gachaPoint = getGachaPoint();
			int gachaPointPrice = getGachaPointPrice();
			// Requires a positive price, so a failed price lookup never returns the button to
			// GACHA_POINT.
			if (gachaPointPrice > 0 &&
				gachaPoint >= gachaPointPrice) {
				// ポイントがたまった場合
				updatePlayMode(ItemGachaManager.PlayMode.GACHA_POINT);
				return;
			} 
		}
	}

	//--------------------------------------------------------------------
	ItemGachaDataSet getItemGachaDataSet()
	{
		if (m_itemGachaMan == null) return null;
		// The manager keeps a separate data set per gacha type.
		return m_itemGachaMan.getItemGachaDataSet(m_type);
	}

	//--------------------------------------------------------------------
	int getAccountPoint()
	{
		// Without the data set, the balance reads as 0, so ONE with the fallback price of 300
		// switches to POINT_ONE.
		if (m_iGDS == null) return 0;
		return m_iGDS.m_myStatus.GetAccountPoint();
	}

	//--------------------------------------------------------------------
	string getAccountPointUnitName()
	{
		if (m_iGDS == null) return string.Empty;
		return m_iGDS.getAccountPointUnitName().ToString();
	}

	//--------------------------------------------------------------------
	int getPrice()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		// Fallback used for drawing and for the balance checks while no per-type data set exists.
		if (data == null) return 300;
		return data.m_price;
	}

	//--------------------------------------------------------------------
	int getBulkPrice()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return 3000;
		return data.getBulkPrice();
	}

	//--------------------------------------------------------------------
	int getBulkCount()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return 1;
		return data.getBulkCount();
	}

	//--------------------------------------------------------------------
	bool isBulk10Mode()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return false;
		return data.isBulk10Mode();
	}

	//--------------------------------------------------------------------
	int getGachaPoint()
	{
		if (m_iGDS == null) return 0;
		return m_iGDS.m_myStatus.GetGachaPoint();
	}

	//--------------------------------------------------------------------
	string getGachaPointUnitName()
	{
		// The unit name comes from the message table, not from the data set.
		wrap.String msg = util.Util.getGameMessage(2367);
		return msg.ToString();
	}

	//--------------------------------------------------------------------
	int getGachaPointPrice()
	{
		ItemGachaDataSet	iGDS	= getItemGachaDataSet();
		if( iGDS == null )				return 0;
		return iGDS.getGachaPointPrice();
	}

	//--------------------------------------------------------------------
	int getLotteryPlayCount()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return 0;
		return data.getLotteryPlayCount();
	}

	//--------------------------------------------------------------------
	int getLotteryPlayCountMax()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return 0;
		return data.getLotteryPlayCountMax();
	}

	//--------------------------------------------------------------------
	bool isRareLottery()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return false;
		return data.isRareLottery();
	}

	//--------------------------------------------------------------------
	ItemGachaDataSet.TicketType getFastExpireTicketType()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return ItemGachaDataSet.TicketType.NONE;
		// Reads from user data, which checkPlayMode checks for null before its own use.
		return data.m_userData.getFastExpireTicketType();
	}

	//--------------------------------------------------------------------
	string getFastExpireTicketDate()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return string.Empty;
		return data.m_userData.getFastExpireTicketDate();
	}

	//--------------------------------------------------------------------
	bool isGeneralFreeTicket()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return false;
		return data.m_userData.isGeneralFreeTicket();
	}

	//--------------------------------------------------------------------
	int getFreeTicketCount(bool useGeneralFreeTicket)
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return 0;
		if (useGeneralFreeTicket) {
			return data.m_userData.getGeneralFreeTicketCount();
		} else {
			// The same m_grandTotal that checkPlayMode uses to enter FREE or LOTTERY.
			return data.m_userData.m_grandTotal;
		}
	}

	//--------------------------------------------------------------------
	string getFreePlayExpireText()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return string.Empty;
		return data.getFreePlayExpireDateText();
	}

	//--------------------------------------------------------------------
	string getFreeTicketExpireText(bool useGeneralFreeTicket)
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return string.Empty;
		return data.getFreeTicketFastExpireDateText(useGeneralFreeTicket);
	}

	//--------------------------------------------------------------------
	string getSecondHalfExpireText()
	{
		ItemGachaDataSet data = getItemGachaDataSet();
		if (data == null) return string.Empty;
		return data.getSecondHalfExpireDateText();
	}

	//--------------------------------------------------------------------
	public void UpdateGachaPoint()
	{
		// Only the gacha point modes redraw, on the next Update, with a freshly read price.
		// Switching between GACHA_POINT and POINT_GACHA_POINT is left to checkPlayMode.
		switch (m_playMode)
		{
		case ItemGachaManager.PlayMode.GACHA_POINT:
		case ItemGachaManager.PlayMode.POINT_GACHA_POINT:
			m_reload = true;
			break;
		}
	}
}
