/*
 * Keeps what is registered in a grid of shortcut slots, palettes by slots, and which palette is
 * shown, and saves the grid per character through PlayerPrefs. Readers such as getShortcutData and
 * find call load first, which reloads the whole grid whenever the current character ID differs
 * from the one last loaded. Each setter clears any other slot holding the same item or skill,
 * fills the target slot and asks the game menu's shortcut control to rebuild the bar. The shown
 * setters do not call save, so writing to PlayerPrefs happens only when save is called.
 */
namespace misaRex
{
	/// <summary>
	/// ショートカットバーの登録内容: パレット (4個) ごとに 8 個の枠があり、
	/// 枠にはアイテム (固有ID) かスキル (スキルID) を登録する。表示中のパレットを持ち、
	/// 登録内容はキャラクターごとに PlayerPrefs へ保存する。
	/// </summary>
	public class ShortcutManager2
	{
		public const int PALLET_NUM	= 4;
		public const int SLOT_NUM	= 8;

		public const int TYPE_NONE	= 0;
		public const int TYPE_ITEM	= 1;
		public const int TYPE_SKILL	= 2;

		// 名称表示の時間 [ms]
		private const int INFO_DISP_TIME = 3000;

		private const string SAVE_KEY = "ShortcutManager2_";

		/// <summary>
		/// 枠1個分の登録内容と、その表示状態 (名称表示、リキャストバー)
		/// </summary>
		public class ShortcutData
		{
			public int							m_type;			// TYPE_*
			public int							m_id;			// アイテム固有ID または スキルID
			/// <summary>
			/// NOSUBSTANCE_START marks an empty icon, and drawShortcutRegisterWindow skips slots
			/// whose icon equals it.
			/// </summary>
			public GuiImageIndex.IMAGE_NO		m_icon = GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START;
			public bool							m_enable;
			public bool							m_infoDispFlag;
			public long							m_infoDispTimer;
			public int							m_recastBar;	// 0～100
			public int							m_recastBarColor = 0xff;
			public long							m_recastAnimTimer;
			public int							m_recastTime;

			// 登録を外す
			public void reset()
			{
				m_type = TYPE_NONE;
				m_id = 0;
				m_icon = GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START;
				m_enable = false;
				m_infoDispFlag = false;
				m_infoDispTimer = 0;
				m_recastBar = 0;
				m_recastAnimTimer = 0;
				m_recastTime = 0;
			}

			// 名称を一定時間表示する
			public void setInfoDispFlag()
			{
				m_infoDispFlag = true;
				m_infoDispTimer = wrap.JavaSystem.currentTimeMillisStatic();
			}

			// 表示時間が過ぎたら名称を消す
			public void updateInfoDispTimer()
			{
				// The name stays visible for at least INFO_DISP_TIME after setInfoDispFlag. If it
				// is set at 1000 ms, the first update at 4000 ms or later clears it, and it is
				// cleared only when something calls this update.
				if (m_infoDispFlag && wrap.JavaSystem.currentTimeMillisStatic() - m_infoDispTimer >= INFO_DISP_TIME)
				{
					m_infoDispFlag = false;
				}
			}
		}

		private static ShortcutManager2 s_instance;

		private ShortcutData[,]	m_data = new ShortcutData[PALLET_NUM, SLOT_NUM];
		private int				m_palletNo;
		/// <summary>
		/// -1 means nothing has been loaded yet, so the first load call reads the stored data for
		/// the character ID that GameDataSet holds.
		/// </summary>
		private long			m_loadedCharacterId = -1;

		// メニューナビゲーション中 (スキル枠を案内する)
		public bool navigationFlag;

		public static ShortcutManager2 getInstance()
		{
			if (s_instance == null)
			{
				s_instance = new ShortcutManager2();
			}
			return s_instance;
		}

		public ShortcutManager2()
		{
			for (int p = 0; p < PALLET_NUM; p++)
			{
				for (int n = 0; n < SLOT_NUM; n++)
				{
					m_data[p, n] = new ShortcutData();
				}
			}
			// The constructor also claims the singleton, so getInstance returns the most recently
			// constructed instance.
			s_instance = this;
		}

		private GameDataSet gds()
		{
			return (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}

		// ---- パレット ----
		public void setPalletNo(int palletNo)
		{
			// Out-of-range numbers are ignored, and the current palette and the bar stay
			// unchanged.
			if (palletNo < 0 || palletNo >= PALLET_NUM)
			{
				return;
			}
			m_palletNo = palletNo;
			GameDataSet g = gds();
			if (g != null && g.m_gameMenu != null && g.m_gameMenu.m_shortcutControl != null)
			{
				g.m_gameMenu.m_shortcutControl.setPalletNo(palletNo);
			}
			refresh();
		}

		// ショートカットバーの表示を登録内容に合わせる
		private void refresh()
		{
			GameDataSet g = gds();
			if (g != null && g.m_gameMenu != null && g.m_gameMenu.m_shortcutControl != null)
			{
				g.m_gameMenu.m_shortcutControl.makeShortcut();
			}
		}

		public int getNextPalletNo()
		{
			// Wraps around: with 4 palettes, palette 3 is followed by palette 0.
			return (m_palletNo + 1) % PALLET_NUM;
		}

		// 表示中のパレットの枠
		public ShortcutData getShortcutData(int no)
		{
			load();
			if (no < 0 || no >= SLOT_NUM)
			{
				// An out-of-range slot gets a fresh empty object that is not stored in the grid,
				// so any changes made to it are lost.
				return new ShortcutData();
			}
			return m_data[m_palletNo, no];
		}

		public GuiImageIndex.IMAGE_NO getShortcutIcon(int palletNo, int no)
		{
			load();
			if (palletNo < 0 || palletNo >= PALLET_NUM || no < 0 || no >= SLOT_NUM)
			{
				return GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START;
			}
			return m_data[palletNo, no].m_icon;
		}

		// ---- 検索 ----
		// 登録されている位置 {パレット, 枠}。なければ null (itemSrcId: アイテムなら元IDでも探す)
		private int[] find(int type, int id, int itemSrcId = -1)
		{
			load();
			GameDataSet g = gds();
			for (int p = 0; p < PALLET_NUM; p++)
			{
				for (int n = 0; n < SLOT_NUM; n++)
				{
					ShortcutData d = m_data[p, n];
					if (d.m_type != type)
					{
						continue;
					}
					// The item lookup runs only when a source ID is given. A slot then matches
					// either by its own stored ID or by the source ID of the item it refers to,
					// and the first match in palette-then-slot order is returned.
					ItemDataSet item = (itemSrcId < 0 || g == null) ? null : g.findItemDataSet(d.m_id);
					if (d.m_id == id || (item != null && item.nItemSrcId == itemSrcId))
					{
						return new int[] { p, n };
					}
				}
			}
			return null;
		}

		// そのアイテム (元ID、または特別な枠の番号) が登録されている位置
		public int[] getShortcutItem(int itemSrcId)		{ return find(TYPE_ITEM, itemSrcId, itemSrcId); }
		public int[] getShortcutSkill(int skillId)		{ return find(TYPE_SKILL, skillId); }

		// ---- 登録 ----
		public void setShortcutItem(int palletNo, int no, ItemDataSet itemDataSet)
		{
			if (palletNo < 0 || palletNo >= PALLET_NUM || no < 0 || no >= SLOT_NUM || itemDataSet == null)
			{
				return;
			}
			// removeSame runs find, which runs load, so the character's saved grid is loaded
			// before this slot is written and cannot overwrite it afterwards. Clearing the old
			// position first keeps an item in at most one slot; this match uses the stored item ID
			// only.
			removeSame(TYPE_ITEM, (int)itemDataSet.getItemId());
			ShortcutData d = m_data[palletNo, no];
			// Whatever the target slot held is dropped, and reset also clears its recast and
			// display state.
			d.reset();
			d.m_type = TYPE_ITEM;
			d.m_id = (int)itemDataSet.getItemId();
			GameDataSet g = gds();
			GameOptionDataSet gop = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
			d.m_icon = (GuiImageIndex.IMAGE_NO)drawLib.DrawItemUtility.getItemIconNo(g, itemDataSet, false, gop != null && gop.isThumbnail());
			d.setInfoDispFlag();
			refresh();
		}

		// 特別な枠 (ShortcutItem: 1 HPブースト、2 MPブースト、3 特殊ブースト) を登録する。絵は特殊ブーストのもの
		public void setShortcutSpecial(int palletNo, int no, int specialId)
		{
			if (palletNo < 0 || palletNo >= PALLET_NUM || no < 0 || no >= SLOT_NUM)
			{
				return;
			}
			removeSame(TYPE_ITEM, specialId);
			ShortcutData d = m_data[palletNo, no];
			d.reset();
			d.m_type = TYPE_ITEM;
			d.m_id = specialId;
			d.m_icon = (GuiImageIndex.IMAGE_NO)20069;
			d.setInfoDispFlag();
			refresh();
		}

		public void setShortcutSkill(int palletNo, int no, SkillDataSet skillDataSet)
		{
			if (palletNo < 0 || palletNo >= PALLET_NUM || no < 0 || no >= SLOT_NUM || skillDataSet == null)
			{
				return;
			}
			removeSame(TYPE_SKILL, skillDataSet.getId());
			ShortcutData d = m_data[palletNo, no];
			d.reset();
			d.m_type = TYPE_SKILL;
			d.m_id = skillDataSet.getId();
			d.m_icon = skillIcon(skillDataSet);
			d.setInfoDispFlag();
			refresh();
		}

		// 空いている最初の枠 (表示中のパレットから) にスキルを登録する。登録済みなら何もしない
		public void setAutoShortcutSkill(int skillId)
		{
			if (getShortcutSkill(skillId) != null)
			{
				return;
			}
			GameDataSet g = gds();
			SkillDataSet skillDataSet = g == null ? null : g.getSkillDataSetFromAll(skillId);
			if (skillDataSet == null)
			{
				return;
			}
			for (int i = 0; i < PALLET_NUM; i++)
			{
				// Searches palettes starting from the shown one and wrapping around. With palette
				// 2 shown, the order is 2, 3, 0, 1, each from slot 0 upward, and if every slot is
				// taken nothing is registered.
				int p = (m_palletNo + i) % PALLET_NUM;
				for (int n = 0; n < SLOT_NUM; n++)
				{
					if (m_data[p, n].m_type == TYPE_NONE)
					{
						setShortcutSkill(p, n, skillDataSet);
						return;
					}
				}
			}
		}

		// 同じものは1か所にだけ登録する
		private void removeSame(int type, int id)
		{
			int[] pos = find(type, id);
			if (pos != null)
			{
				m_data[pos[0], pos[1]].reset();
			}
		}

		private static GuiImageIndex.IMAGE_NO skillIcon(SkillDataSet skillDataSet)
		{
			// Icon IDs start at 1, so ID 1 maps to SKILL_ICON_START itself. An ID of 0 or below is
			// clamped to that same first icon.
			int icon = skillDataSet.m_iconId - 1;
			if (icon < 0)
			{
				icon = 0;
			}
			return GuiImageIndex.IMAGE_NO.SKILL_ICON_START + icon;
		}

		// ---- 使用可否 ----
		public GameDataSet.SkillEnableResult checkUseSkill(int skillId)
		{
			GameDataSet g = gds();
			if (g == null || g.getSkillDataSetFromAll(skillId) == null)
			{
				return GameDataSet.SkillEnableResult.NULL;
			}
			return g.isSkillEnable(skillId, true, true, true);
		}

		// そのアイテムを持っていて効果が使えるか
		public bool isUseItemRange(int itemSrcId)
		{
			GameDataSet g = gds();
			if (g == null || g.m_itemList == null)
			{
				return false;
			}
			// Returns true as soon as any inventory entry has this source ID and the use category.
			// A missing list gives false.
			for (int i = 0; i < g.m_itemList.Length; i++)
			{
				ItemDataSet ids = g.m_itemList[i];
				if (ids != null && ids.nItemSrcId == itemSrcId && ids.nCategory == GameDataSet.ITEM_CATEGORY_USE)
				{
					return true;
				}
			}
			return false;
		}

		// ---- 描画 (描画役の代役へ渡すだけ) ----
		// 登録先の選択枠: パレット番号と 8 個の枠のアイコン
		public void drawShortcutRegisterWindow(int palletNo)
		{
			if (palletNo < 0 || palletNo >= PALLET_NUM)
			{
				return;
			}
			GuiManager.drawImage(GuiImageIndex.IMAGE_NO.SHORTCUT_REGISTER_BASE_WINDOW, 0, 0, 0);
			GuiManager.drawImage(GuiImageIndex.IMAGE_NO.SHORTCUT_CH_REGISTER_NUM_0 + palletNo + 1, 0, 0, 1);
			for (int n = 0; n < SLOT_NUM; n++)
			{
				// Slots are 38 pixels apart, so slot 7 starts at x = 266. The number image for
				// palette p is SHORTCUT_CH_REGISTER_NUM_0 + p + 1.
				int x = 38 * n;
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.SHORTCUT_REGISTER_NUM_1 + n, x, 40, 1);
				GuiImageIndex.IMAGE_NO icon = m_data[palletNo, n].m_icon;
				if (icon != GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START)
				{
					GuiManager.drawImage(icon, x, 40, 2);
				}
			}
		}

		// ---- 保存 ----
		// 登録内容をキャラクターごとに保存する ("種別,ID;" を枠の数だけ)
		public void save(bool flush)
		{
			GameDataSet g = gds();
			// Without a GameDataSet there is no character ID for the key, so nothing is written.
			// The flush flag adds a PlayerPrefs.Save call that writes to storage.
			if (g == null)
			{
				return;
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int p = 0; p < PALLET_NUM; p++)
			{
				for (int n = 0; n < SLOT_NUM; n++)
				{
					// Each slot writes three fields, type, id and icon, followed by a semicolon,
					// in palette-then-slot order. This gives 32 entries that load reads back by
					// position.
					sb.Append(m_data[p, n].m_type).Append(',').Append(m_data[p, n].m_id).Append(',').Append((int)m_data[p, n].m_icon).Append(';');
				}
			}
			UnityEngine.PlayerPrefs.SetString(SAVE_KEY + g.m_myCharacterId, sb.ToString());
			if (flush)
			{
				UnityEngine.PlayerPrefs.Save();
			}
		}

		// キャラクターが変わっていたら、そのキャラクターの登録内容を読む
		private void load()
		{
			GameDataSet g = gds();
			if (g == null || g.m_myCharacterId == m_loadedCharacterId)
			{
				return;
			}
			m_loadedCharacterId = g.m_myCharacterId;
			// The string ends with a semicolon, so Split yields one extra empty element past index
			// 31, which the index loop never reaches. A missing key gives a single empty element,
			// and every slot stays cleared.
			string[] slots = UnityEngine.PlayerPrefs.GetString(SAVE_KEY + g.m_myCharacterId, string.Empty).Split(';');
			for (int p = 0; p < PALLET_NUM; p++)
			{
				for (int n = 0; n < SLOT_NUM; n++)
				{
					ShortcutData d = m_data[p, n];
					d.reset();
					int idx = p * SLOT_NUM + n;
					if (idx >= slots.Length)
					{
						continue;
					}
					string[] v = slots[idx].Split(',');
					int type, id, icon;
					// A slot whose entry lacks exactly three numeric fields is left empty instead
					// of failing the whole load.
					if (v.Length == 3 && int.TryParse(v[0], out type) && int.TryParse(v[1], out id) && int.TryParse(v[2], out icon))
					{
						d.m_type = type;
						d.m_id = id;
						d.m_icon = (GuiImageIndex.IMAGE_NO)icon;
					}
				}
			}
		}
	}
}
