// Stands in for the game server: the draw objects around my character (the other players, NPCs and monsters of my
// character's zone: the whole zone counts as around), in the byte layout that the client's DrawObjectManager reads
// (src/dradeVik/DOR5Index.cs; the offsets below are copied from it). After each result, what the zone's characters do
// (the world's players' emotions and used skills, the monsters' casting) follows as notices.
using System.Collections.Generic;
using System.Text;

namespace ServerStandIn
{
	// an NPC (group 64) or a monster (group 16) that stands in a zone
	public class ZoneObject
	{
		public int Group = 64;
		public int CharacterId;
		public string Name = "";
		public int ZoneId;
		public int PosX;
		public int PosZ;
		public int Hp;
		public int MaxHP;
		public int QuestIcon;		// FieldMenuNPC.questIcon (1: "!")
		public string CastSkill = "";	// the skill it keeps casting ("": none), its SkillCastBar colour, range (cm) and cast time (ms)
		public int CastEffectType, CastRange, CastMs = 1000;
		internal long CastStart = -1;	// when its cast began (Environment.TickCount64; -1: not yet)
	}

	public static class DrawObjectHandlers
	{
		// DRAW_BUF: my character's block, the control block, then the characters' head and their blocks
		private const int MYCHARA_SIZE = 244, CONTROL_TOP = 244, CONTROL_SIZE = 44, CHARA_TOP = 288, CHARA_HEAD_SIZE = 20;
		private const int CHARA_BLOCK_TOP = 308, CHARA_MAX = 108;
		// one character (DRAW_ONE_CHARA_BASE)
		private const int ONE_SIZE = 1626, GROUP_ID = 6, CHARACTER_ID = 7, NAME = 33, NAME_LENGTH = 82, POS_X = 203, POS_Y = 207,
			POS_Z = 211, HP = 665, HPMAX = 669, PARTYSTATE = 686, QUEST_ICON = 688, STATE_FLAGS = 702, TARGET_GROUP_ID = 706,
			TARGET_CHARACTER_ID = 710, FRIEND_STATE = 1315, BUFF_LIST_NUM = 1463, BUFF_LIST_TOP = 1465, BUFF_ONE_SIZE = 4, BUFF_LIST_MAX = 32;
		private const int EMOTION_MS = 2000;	// an emotion shows this long after each result that carries it
		// a player's flags: it takes trade requests (DrawObjectManagerObject.STATE_FLAG_ENABLE_TRADE_UI) and friend
		// invites (FRIEND_STATE_INVITE_PERMISSION); its party state is 1 when it is in the party
		private const int STATE_FLAG_ENABLE_TRADE_UI = 2, FRIEND_STATE_INVITE_PERMISSION = 1, PARTY_STATE_MEMBER = 1;

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_DRAWOBJECTMANAGER_RENEWREQUEST5, renew);
		}

		// CL_DRAWOBJECTMANAGER_RENEWREQUEST5 (no body) -> SV_DRAWOBJECTMANAGER_RENEWRESULT5: the DRAW_BUF, its characters'
		// blocks up to their number
		private static void renew(Session s, FrameReader r)
		{
			Character me = s.Character;
			if (me == null)
			{
				return;
			}
			List<byte[]> blocks = new List<byte[]>();
			foreach (Character c in s.World.Players)
			{
				if (c.ZoneId == me.ZoneId)
				{
					bool member = s.World.Party.Members.Contains(c.CharacterId);
					blocks.Add(withBuffs(block(1, c.CharacterId, c.Name, c.PosX, c.PosZ, c.Hp, c.MaxHP, member ? PARTY_STATE_MEMBER : 0, 0,
						STATE_FLAG_ENABLE_TRADE_UI, c.TargetGroup, c.TargetId, FRIEND_STATE_INVITE_PERMISSION), c.Buffs));
				}
			}
			foreach (ZoneObject o in s.World.ZoneObjects)
			{
				if (o.ZoneId == me.ZoneId)
				{
					blocks.Add(block(o.Group, o.CharacterId, o.Name, o.PosX, o.PosZ, o.Hp, o.MaxHP, 0, o.QuestIcon, 0, 0, 0, 0));
				}
			}
			byte[] head = new byte[CHARA_BLOCK_TOP];
			put(head, 0, MYCHARA_SIZE, 4);
			put(head, CONTROL_TOP, CONTROL_SIZE, 4);
			put(head, CHARA_TOP, CHARA_HEAD_SIZE, 4);
			put(head, CHARA_TOP + 4, ONE_SIZE * blocks.Count, 4);
			put(head, CHARA_TOP + 8, ONE_SIZE, 4);
			put(head, CHARA_TOP + 12, CHARA_MAX, 4);
			put(head, CHARA_TOP + 16, blocks.Count, 4);
			FrameWriter w = new FrameWriter().Bytes(head);
			foreach (byte[] b in blocks)
			{
				w.Bytes(b);
			}
			s.Send(Protocol.SV_DRAWOBJECTMANAGER_RENEWRESULT5, w);
			notices(s, me.ZoneId);
		}

		// a player's block gets the player's buffs: int16 number, then int16 icon number, int16 reserved each
		private static byte[] withBuffs(byte[] b, List<int> buffs)
		{
			int n = System.Math.Min(buffs.Count, BUFF_LIST_MAX);
			put(b, BUFF_LIST_NUM, n, 2);
			for (int i = 0; i < n; i++)
			{
				put(b, BUFF_LIST_TOP + BUFF_ONE_SIZE * i, buffs[i], 2);
			}
			return b;
		}

		// what the zone's characters do, each from int8 group, int characterId:
		//   SV_EMOTION_NOTIFY: int emotionId, int display ms;
		//   SV_USEDSKILLINFO_NOTIFY: int8 target group (0: none), int target id, String skill, int8 effect type;
		//   SV_SKILLRANGE_EFFECT_NOTIFY: String skill, int8 effect type, int range, int cast ms, int ms left (a monster
		//     begins its cast when it is first seen, and a new one at the first result after a cast has ended)
		private static void notices(Session s, int zoneId)
		{
			foreach (Character c in s.World.Players.FindAll(x => x.ZoneId == zoneId))
			{
				if (c.Emotion > 0)
				{
					s.Send(Protocol.SV_EMOTION_NOTIFY, new FrameWriter().I8(1).I32(c.CharacterId).I32(c.Emotion).I32(EMOTION_MS));
				}
				if (c.UsedSkill != "")
				{
					s.Send(Protocol.SV_USEDSKILLINFO_NOTIFY, new FrameWriter().I8(1).I32(c.CharacterId).I8(c.TargetGroup).I32(c.TargetId)
						.Str(c.UsedSkill).I8(0));
				}
			}
			foreach (ZoneObject o in s.World.ZoneObjects.FindAll(x => x.ZoneId == zoneId && x.CastSkill != ""))
			{
				long now = System.Environment.TickCount64;
				if (o.CastStart < 0 || now >= o.CastStart + o.CastMs)
				{
					o.CastStart = now;
				}
				int left = (int)(o.CastStart + o.CastMs - now);
				s.Send(Protocol.SV_SKILLRANGE_EFFECT_NOTIFY, new FrameWriter().I8(o.Group).I32(o.CharacterId).Str(o.CastSkill)
					.I8(o.CastEffectType).I32(o.CastRange).I32(o.CastMs).I32(left));
			}
		}

		private static byte[] block(int group, int characterId, string name, int x, int z, int hp, int maxHp, int partyState,
			int questIcon, int stateFlags, int targetGroup, int targetId, int friendState)
		{
			byte[] b = new byte[ONE_SIZE];
			put(b, GROUP_ID, group, 1);
			put(b, CHARACTER_ID, characterId, 4);
			byte[] n = Encoding.UTF8.GetBytes(name);
			System.Array.Copy(n, 0, b, NAME, System.Math.Min(n.Length, NAME_LENGTH - 1));
			put(b, POS_X, x, 4);
			put(b, POS_Y, 0, 4);
			put(b, POS_Z, z, 4);
			put(b, HP, hp, 4);
			put(b, HPMAX, maxHp, 4);
			put(b, PARTYSTATE, partyState, 1);
			put(b, QUEST_ICON, questIcon, 1);
			put(b, STATE_FLAGS, stateFlags, 4);
			put(b, TARGET_GROUP_ID, targetGroup, 4);
			put(b, TARGET_CHARACTER_ID, targetId, 4);
			put(b, FRIEND_STATE, friendState, 1);
			return b;
		}

		// big-endian
		private static void put(byte[] b, int ofs, int value, int size)
		{
			for (int i = 0; i < size; i++)
			{
				b[ofs + i] = (byte)(value >> (8 * (size - 1 - i)));
			}
		}
	}
}
