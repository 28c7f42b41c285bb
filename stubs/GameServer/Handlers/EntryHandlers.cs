// Stands in for the game server: creating, deleting, renaming and selecting a character, and the zone entry that
// follows the selection.
namespace ServerStandIn
{
	public static class EntryHandlers
	{
		private const int RESULT_OK = 0;
		private const int RESULT_NG = 1;

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_CHARACTER_CREATE_REQUEST, create);
			server.SetHandler(Protocol.CL_CHARACTER_DELETE_REQUEST, delete);
			server.SetHandler(Protocol.CL_CHARACTER_CHANGE_NAME_REQUEST, changeName);
			server.SetHandler(Protocol.CL_CHARACTER_SELECT_REQUEST, select);
			server.SetHandler(Protocol.CL_ZONE_CHANGE_REQUEST_RESULT_OK, zoneChangeOk);
		}

		// CL_CHARACTER_CREATE_REQUEST: String name, int sex, int classId, int face, int hairType, int hairColor,
		//   int8 challengeMap -> SV_CHARACTER_CREATE_RESULT: int result (0: made), String message, int characterId.
		// A new character starts at level 1 in the zone of the account's first character.
		private static void create(Session s, FrameReader r)
		{
			string name = r.Str();
			Character c = new Character { Name = name, NameId = name, Sex = r.I32(), ClassId = r.I32(), Face = r.I32(), HairType = r.I32(), HairColor = r.I32() };
			World world = s.World;
			string refusal = name.Trim().Length == 0 ? "no name"
				: world.Characters.Exists(o => o.Name == name) ? "the name is taken"
				: world.Characters.Count >= world.Account.SlotMax ? "no free slot" : null;
			if (refusal != null)
			{
				s.Send(Protocol.SV_CHARACTER_CREATE_RESULT, new FrameWriter().I32(RESULT_NG).Str(refusal).I32(-1));
				return;
			}
			int id = 1;
			foreach (Character o in world.Characters)
			{
				if (o.CharacterId >= id) id = o.CharacterId + 1;
			}
			c.CharacterId = id;
			if (world.Characters.Count > 0)
			{
				c.ZoneId = world.Characters[0].ZoneId;
				c.ZoneName = world.Characters[0].ZoneName;
				c.GsId = world.Characters[0].GsId;
			}
			world.Characters.Add(c);
			s.Send(Protocol.SV_CHARACTER_CREATE_RESULT, new FrameWriter().I32(RESULT_OK).Str("").I32(id));
		}

		// CL_CHARACTER_DELETE_REQUEST: int characterId -> SV_CHARACTER_DELETE_RESULT: int result (0: deleted), String message
		private static void delete(Session s, FrameReader r)
		{
			Character c = s.World.FindCharacter(r.I32());
			if (c != null)
			{
				s.World.Characters.Remove(c);
			}
			s.Send(Protocol.SV_CHARACTER_DELETE_RESULT, new FrameWriter().I32(c != null ? RESULT_OK : RESULT_NG).Str(c != null ? "" : "no such character"));
		}

		// CL_CHARACTER_CHANGE_NAME_REQUEST: int characterId, String name -> SV_CHARACTER_CHANGE_NAME_RESULT: int result, String message
		private static void changeName(Session s, FrameReader r)
		{
			Character c = s.World.FindCharacter(r.I32());
			string name = r.Str();
			bool ok = c != null && name.Trim().Length > 0 && !s.World.Characters.Exists(o => o.Name == name);
			if (ok)
			{
				c.Name = name;
				c.NeedChangeName = 0;
			}
			s.Send(Protocol.SV_CHARACTER_CHANGE_NAME_RESULT, new FrameWriter().I32(ok ? RESULT_OK : RESULT_NG).Str(ok ? "" : "the name can't be used"));
		}

		// CL_CHARACTER_SELECT_REQUEST: int characterId, int8 challengeMap -> SV_CHARACTER_SELECT_RESULT: int result, String message;
		// then SV_ZONE_CHANGE_REQUEST: int zoneId, String mapName, int gsId, float x, y, z, rotate (float: its IEEE754 bits)
		private static void select(Session s, FrameReader r)
		{
			Character c = s.World.FindCharacter(r.I32());
			r.Bool();
			if (c == null)
			{
				s.Send(Protocol.SV_CHARACTER_SELECT_RESULT, new FrameWriter().I32(RESULT_NG).Str("no such character"));
				return;
			}
			s.CharacterId = c.CharacterId;
			s.World.Account.LastCharacterId = c.CharacterId;
			s.Send(Protocol.SV_CHARACTER_SELECT_RESULT, new FrameWriter().I32(RESULT_OK).Str(""));
			s.Send(Protocol.SV_ZONE_CHANGE_REQUEST, new FrameWriter().I32(c.ZoneId).Str(c.ZoneName).I32(c.GsId)
				.I32(Bits(c.PosX)).I32(Bits(0)).I32(Bits(c.PosZ)).I32(Bits(0)));
		}

		// CL_ZONE_CHANGE_REQUEST_RESULT_OK: int zoneId -> SV_ZONE_IN_NOTIFY: int characterId, int zoneId; then the party and
		// the friends (PartyHandlers.ZoneIn)
		private static void zoneChangeOk(Session s, FrameReader r)
		{
			int zoneId = r.I32();
			s.Send(Protocol.SV_ZONE_IN_NOTIFY, new FrameWriter().I32(s.CharacterId).I32(zoneId));
			SkillHandlers.SendZoneEntry(s);	// the skill trees and the tutorial states
			PartyHandlers.ZoneIn(s);
		}

		private static int Bits(float f)
		{
			return System.BitConverter.SingleToInt32Bits(f);
		}
	}
}
