// 描画の代役を含む: 絵の番号とスプライト名を決め、描く部分は GuiManager / ListSlide (描画役の代役) に渡すだけ。
namespace drawLib
{
	using IMAGE_NO = GuiImageIndex.IMAGE_NO;
	using GameDataSet = misaRex.GameDataSet;
	using ItemDataSet = misaRex.ItemDataSet;

	/// <summary>
	/// アイテムのアイコン番号、レア度の印、クラスのアイコンを決める共通処理。
	/// </summary>
	public static class DrawItemUtility
	{
		// 部位ごとのアイコン (ITEM_EQUIP_SLOT_* 順)
		private static readonly IMAGE_NO[] EQUIP_POINT_ICON =
		{
			IMAGE_NO.NOSUBSTANCE_START,
			IMAGE_NO.ITEM_ICON_WEAPON_SWORD,
			IMAGE_NO.ITEM_ICON_SHIELD_SMALL,
			IMAGE_NO.ITEM_ICON_ARMOR_HEAD,
			IMAGE_NO.ITEM_ICON_ARMOR_BODY,
			IMAGE_NO.ITEM_ICON_ARMOR_LEG,
			IMAGE_NO.ITEM_ICON_ARMOR_BACK,
			IMAGE_NO.ITEM_ICON_ARMOR_SHOULDER,
			IMAGE_NO.ITEM_ICON_ARMOR_ARTIFACT,
		};

		// 右手の武器種別ごとのアイコン (剣からマジックガンまでの並び)
		private const int WEAPON_ICON_NUM = IMAGE_NO.ITEM_ICON_WEAPON_MAGIC_GUN - IMAGE_NO.ITEM_ICON_WEAPON_SWORD + 1;

		/// <summary>
		/// アイテムのアイコン番号 (GuiImageIndex.IMAGE_NO の値)。
		/// サムネイル表示の装備品は部位のサムネイル (NOSUBSTANCE_START + 部位)、
		/// アイコン指定のあるアイテムは指定のアイコン、それ以外は種類から決める。
		/// 部位の絵は見た目 (ドレスアップ) によらないので、useDressUp で番号は変わらない。
		/// </summary>
		public static uint getItemIconNo(GameDataSet gds, ItemDataSet ids, bool useDressUp, bool isThumbnail)
		{
			// A null item falls back to the empty thumbnail base image.
			if (ids == null)
			{
				return (uint)IMAGE_NO.NOSUBSTANCE_START;
			}

			if (ids.isCategoryEquip())
			{
				// The equip slot serves both as an offset from NOSUBSTANCE_START for thumbnails
				// and as an index into EQUIP_POINT_ICON.
				int point = ids.convEquipPoint(ids.nSrcEquipPointBit);
				if (isThumbnail)
				{
					// Thumbnails return here for every equip slot, so the weapon and slot icons
					// below apply only to full icons.
					return (uint)(IMAGE_NO.NOSUBSTANCE_START + point);
				}
				if (point == GameDataSet.ITEM_EQUIP_SLOT_RIGHTHAND)
				{
					int weapon = ids.nWeaponType;
					// An unknown weapon type falls back to the first icon of the range, the sword.
					if (weapon < 0 || weapon >= WEAPON_ICON_NUM)
					{
						weapon = 0;
					}
					return (uint)(IMAGE_NO.ITEM_ICON_WEAPON_SWORD + weapon);
				}
				// Slot 0 and slots past the table fall through to the non-equipment checks below.
				if (point > 0 && point < EQUIP_POINT_ICON.Length)
				{
					return (uint)EQUIP_POINT_ICON[point];
				}
			}

			// The order of these checks sets precedence: a flagged icon beats the kit icons, which
			// beat a plain buff icon, and an item with none of these gets the small gold coin.
			if ((ids.nFlag & GameDataSet.ITEM_FLAG_USE_ITEM_ICON) != 0 && ids.nUseBuffIcon != 0)
			{
				return (uint)ids.nUseBuffIcon;
			}
			if ((ids.nUseFlagBit & GameDataSet.ITEM_USE_FLAG_BIT_DU_COMP_KIT) != 0)
			{
				return (uint)IMAGE_NO.ITEM_ICON_TUBO_COMBINE;
			}
			if ((ids.nUseFlagBit & GameDataSet.ITEM_USE_FLAG_BIT_DU_SEP_KIT) != 0)
			{
				return (uint)IMAGE_NO.ITEM_ICON_TUBO_SEP;
			}
			if (ids.isRepairKit())
			{
				return (uint)IMAGE_NO.ITEM_ICON_GOLDEN_HAMMER;
			}
			if (ids.isForgeKit())
			{
				return (uint)IMAGE_NO.ITEM_ICON_SILVER_HAMMER;
			}
			if (ids.nUseBuffIcon != 0)
			{
				return (uint)ids.nUseBuffIcon;
			}
			return (uint)IMAGE_NO.ITEM_ICON_GOLD_COIN_SMALL;
		}

		// レアID (1:N ... 11:EX、0はなし) -> 印の番号 (0～10)。レア度がなければ -1
		public static int getRareImageId(int rareId)
		{
			int imageId = rareId - 1;
			// Example: rare ID 1 gives 0 and rare ID 0 gives -1; the upper bound is the number of
			// marks between ITEM_RARE_MARK_START and ITEM_RARE_MARK_MAX.
			if (imageId < 0 || imageId >= IMAGE_NO.ITEM_RARE_MARK_MAX - IMAGE_NO.ITEM_RARE_MARK_START)
			{
				return -1;
			}
			return imageId;
		}

		// レア度の印のスプライト名 (レア度がなければ空)
		public static string getRareSpriteName(int rareId)
		{
			int imageId = getRareImageId(rareId);
			// ToString on the enum value gives the member's name, or its number if no member has
			// that value.
			return (imageId < 0) ? string.Empty : (IMAGE_NO.ITEM_RARE_MARK_START + imageId).ToString();
		}

		// クラスのアイコンのスプライト名 (範囲外なら空)
		public static string getJobIconSpriteName(int classId)
		{
			if (classId < 0 || classId >= IMAGE_NO.JOB_ICON_MAX - IMAGE_NO.JOB_ICON_START)
			{
				return string.Empty;
			}
			return (IMAGE_NO.JOB_ICON_START + classId).ToString();
		}

		// アイコンの土台、アイコン、レア度の印を (x, y) に描く
		public static void itemIconDraw(GameDataSet gds, ItemDataSet ids, bool useDressUp, int x, int y, bool isThumbnail, int prio)
		{
			if (ids == null)
			{
				return;
			}
			GuiManager.drawImage(IMAGE_NO.ICON_OTHER_BASE2, x, y, prio);
			// Priorities prio, prio+1 and prio+2 stack the base, the icon and the rare mark so
			// that each draws above the one before.
			GuiManager.drawImage((IMAGE_NO)getItemIconNo(gds, ids, useDressUp, isThumbnail), x, y, prio + 1);
			int rare = getRareImageId(ids.nRareId);
			if (rare >= 0)
			{
				GuiManager.drawImage(IMAGE_NO.ITEM_RARE_MARK_START + rare, x, y, prio + 2);
			}
		}

		/// <summary>
		/// サムネイル表示の装備品なら、そのサムネイルを描いて true。それ以外は何も描かず false。
		/// slider があればその idx 番のボタンの中 (sub が 0 以外ならその重ね番号) に、なければ画面の (x, y) に描く。
		/// </summary>
		public static bool drawThumbnailImage(GameDataSet gds, ItemDataSet ids, bool useDressUp, ListSlide slider, int idx, int sub,
												int x, int y, bool isThumbnail, int prio)
		{
			// A false return tells the caller that nothing was drawn.
			if (ids == null || !isThumbnail || !ids.isCategoryEquip())
			{
				return false;
			}
			// isThumbnail is forced to true, so the image is always NOSUBSTANCE_START plus the
			// slot.
			IMAGE_NO image = (IMAGE_NO)getItemIconNo(gds, ids, useDressUp, true);
			// A non-zero sub draws into that overlay layer of the button; zero draws into the
			// button itself.
			if (slider != null && sub != 0)
			{
				slider.subImageDraw(sub, idx, image, x, y, prio);
			}
			else if (slider != null)
			{
				slider.imageDraw(idx, image, x, y, prio);
			}
			else
			{
				GuiManager.drawImage(image, x, y, prio);
			}
			return true;
		}
	}
}
