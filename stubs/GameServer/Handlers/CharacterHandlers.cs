// Stands in for the game server: the account's character list (create, delete and select: EntryHandlers).
namespace ServerStandIn
{
	public static class CharacterHandlers
	{
		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_CHARACTER_LIST_REQUEST2, characterList);
		}

		// CL_CHARACTER_LIST_REQUEST2: bool challengeMap (the mode shown) -> SV_CHARACTER_LIST_NOTIFY2 (CharacterBody)
		private static void characterList(Session s, FrameReader r)
		{
			r.Bool();
			s.Send(Protocol.SV_CHARACTER_LIST_NOTIFY2, CharacterBody(s.World));
		}

		// SV_CHARACTER_LIST_NOTIFY2, in the order of CharacterListManager.makeCharaSelList:
		//   int resultCode (0), String message, int trialCount, int8 challengeMap (the account's), int num, int slotMax,
		//   num x { int characterId, String name, int level, int exp, int sex, int classId, int face, int hairType,
		//     int hairColor, int equipNum, equipNum x { int equipPoint, int modelId, int texId, String attachFile,
		//     int16 weaponType, int16 equipType, int armsId, int bodyId, int backId },
		//     int zoneId, String zoneName, int gsId, int zoneIdCM, String zoneNameCM, int gsIdCM, int playSec,
		//     int8 freeTrial, int8 challengeMap, String nameId, int8 needChangeName, String zoneImageUrl,
		//     int zoneImageId, int zoneImageIdCM, int eventId, int partsType, int transformNum, int itemId,
		//     int itemNum, int serialNo (the last six 0) },
		//   int lastCharacterId, String8 hash
		public static FrameWriter CharacterBody(World world)
		{
			Account a = world.Account;
			FrameWriter w = new FrameWriter();
			w.I32(0).Str("").I32(a.TrialCount).Bool(a.ChallengeMap);
			w.I32(world.Characters.Count).I32(a.SlotMax);
			foreach (Character c in world.Characters)
			{
				w.I32(c.CharacterId).Str(c.Name).I32(c.Level).I32(c.Exp).I32(c.Sex).I32(c.ClassId);
				w.I32(c.Face).I32(c.HairType).I32(c.HairColor);
				w.I32(c.Equips.Count);
				foreach (CharaEquip e in c.Equips)
				{
					w.I32(e.EquipPoint).I32(e.ModelId).I32(e.TexId).Str(e.AttachFile);
					w.I16(e.WeaponType).I16(e.EquipType).I32(e.ArmsId).I32(e.BodyId).I32(e.BackId);
				}
				w.I32(c.ZoneId).Str(c.ZoneName).I32(c.GsId);
				w.I32(c.ZoneIdCM).Str(c.ZoneNameCM).I32(c.GsIdCM);
				w.I32(c.PlaySec).Bool(c.FreeTrial).Bool(c.ChallengeMap);
				w.Str(c.NameId).I8(c.NeedChangeName);
				w.Str(c.ZoneImageUrl).I32(c.ZoneImageId).I32(c.ZoneImageIdCM);
				for (int i = 0; i < 6; i++)
				{
					w.I32(0);
				}
			}
			w.I32(world.LastCharacterId()).Str8(a.Hash);
			return w;
		}
	}
}
