/*
 * Holds the item ids of the eight shortcut slots and runs the use checks before sending a use
 * command. checkShortCutItem stops at the first failing check, which posts its own message or
 * none. For items that need a target, it requires a selected target of the matching group and
 * turns toward it. It then sends the command with the current target group and id, and records the
 * request number only when the send reports success.
 */
using util;

namespace misaRex
{
	/// <summary>
	/// アイテムショートカット (GameDataSet.m_itemShortCutWindow): 8個の枠に登録したアイテム (アイテムID) と、
	/// ショートカットからのアイテムの使用。使用の判定はアイテム画面の「使う」と同じ
	/// (使用制限、アカウントバフの上限、対象の種類) で、通れば clientItemCommandNotify (使う) を送る。
	/// </summary>
	public class CItemShortCutWindow
	{
		public const int SLOT_NUM = 8;

		/// <summary>
		/// Only item ids are kept; every slot starts at 0, which means empty.
		/// </summary>
		private long[]	m_itemId = new long[SLOT_NUM];		// 枠のアイテムID (0: なし)

		/// <summary>枠 no のアイテムID (空きか範囲外なら 0)</summary>
		public long UnityItemIdGet(int no)
		{
			// Out-of-range slots read as 0, the same as empty, e.g. no 8 gives 0.
			if (no < 0 || no >= SLOT_NUM)
			{
				return 0L;
			}
			return m_itemId[no];
		}

		/// <summary>枠 no にアイテムを登録する (itemId 0 で外す)</summary>
		public void UnityItemSet(int no, long itemId, int itemSrcId)
		{
			// A slot number outside 0..7 is ignored without any message.
			if (no < 0 || no >= SLOT_NUM)
			{
				return;
			}
			m_itemId[no] = itemId;
		}

		/// <summary>ショートカットのアイテムを使う (対象が要るアイテムは選んでいる対象に使う)</summary>
		public void checkShortCutItem(ItemDataSet itemDataSet)
		{
			InstanceManager im = InstanceManager.getInstance();
			GameDataSet gds = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
			SendMessage sendMessage = (SendMessage)im.getInstance(INSTANCEID.SENDMESSAGE);
			if (gds == null || sendMessage == null || itemDataSet == null)
			{
				return;
			}
			// 使用制限 (レベル・職業・性別・リキャスト)。使えなければ checkUseItemLimit がメッセージを出す
			if (!gds.checkUseItemLimit(itemDataSet))
			{
				return;
			}
			// Each account-buff error prints its message in red (255, 0, 0) and stops; any other
			// result goes on.
			switch (gds.checkUseAccountItem(itemDataSet))
			{
			case GameDataSet.CUAI_RESULT_ERROR_SIZE:
				gds.addSystemMessageToMessageWindow(gds.replaceAccountBuffSizeLimit(Util.getGameMessage(875)), 255, 0, 0);
				return;
			case GameDataSet.CUAI_RESULT_ERROR_BUFF_LINE:
				gds.addSystemMessageToMessageWindow(Util.getGameMessage(876), 255, 0, 0);
				return;
			case GameDataSet.CUAI_RESULT_ERROR_COVER_MAX:
				gds.addSystemMessageToMessageWindow(Util.getGameMessage(877), 255, 0, 0);
				return;
			}

			int targetType = itemDataSet.getUseTargetType();
			int subType = itemDataSet.getUseSubTargetType();
			int targetGroup = GameDataSet.makeObjectGroupViewIdFromSkillTargetType(targetType);
			// 自分に使うもの・対象の要らないもの以外は、選んでいる対象に使う
			if (targetType != GameDataSet.SKILLTGT_TYPE_SELF && (subType != 0 || targetGroup != 0))
			{
				dradeVik.DrawObjectManager doManager = (dradeVik.DrawObjectManager)im.getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
				dradeVik.DrawObjectManagerObject target = (doManager != null) ? doManager.getSelect() : null;
				if (target == null)
				{
					return;
				}
				// With no sub type, the selected object's group bits must overlap the item's
				// target group.
				if (subType == 0 && (doManager.getSelectGroupId() & targetGroup) == 0)
				{
					return;
				}
				if (target.isMonsterLockedState())
				{
					gds.addMonsterOtherLockedMessage(target.m_name);
					return;
				}
				// The turn happens before the send, which reads gds.m_nowTargetGroup and
				// m_nowTargetId.
				gds.lookAtTarget(target, false);
			}
			int reqNo = gds.generateItemCommandReqNo();
			if (sendMessage.clientItemCommandNotify((int)pb.Command.CLIENTITEMCOMMANDNOTIFY_COMMAND_ID_USE, itemDataSet.lItemId, gds.m_nowTargetGroup, gds.m_nowTargetId, reqNo))
			{
				gds.setSendedItemCommandReqNo(reqNo);
			}
		}
	}
}
