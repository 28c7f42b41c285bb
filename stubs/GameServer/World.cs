// Stands in for the game server: the world it holds, read from a JSON file (System.Text.Json).
// Names in the file are the field names below, any case (e.g. "characterId"). Fields left out keep the
// defaults written here. The server changes this state in memory as it applies commands; it never writes
// the file back.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace ServerStandIn
{
	public class World
	{
		public Account Account = new Account();
		public List<Character> Characters = new List<Character>();
		public List<GameServerInfo> Servers = new List<GameServerInfo>();	// the server list (the web's GetServerState)
		public Dictionary<string, List<JobSkill>> JobSkills = new Dictionary<string, List<JobSkill>>();	// class id -> skills
		public List<Gacha> Gachas = new List<Gacha>();
		public List<Recruit> Recruits = new List<Recruit>();
		public RecruitConditions RecruitConditions = new RecruitConditions();
		public int RecruitWarpSec = 60;		// seconds of "warp OK" after the owner departs
		public int GachaSeed = 1;			// seeds the gacha draws: a world file always draws the same prizes
		public Dictionary<string, int[]> Images = new Dictionary<string, int[]>();	// pictures the web part serves: path -> width, height
		public List<SkillTreeClass> SkillTrees = new List<SkillTreeClass>();	// the skill trees by class (SV_SKILL_TREE_DATA_NOTIFY)
		public List<Character> Players = new List<Character>();	// other players (party members, friends)
		public Party Party = new Party();
		public List<int> Friends = new List<int>();				// the friends' character ids (players)
		public List<FinderContent> FinderContents = new List<FinderContent>();	// what the finder matches for
		public List<ConnectAccount> ConnectAccounts = new List<ConnectAccount>();	// the web's sign-in accounts
		public List<MigrationCode> MigrationCodes = new List<MigrationCode>();		// the web's issued migration codes
		// the adventure note, the road map, the world map, titles, the defensive war and what the map shows (MapHandlers)
		public List<Quest> Quests = new List<Quest>();
		public RoadMap RoadMap = new RoadMap();
		public int WarpCost;						// Rond a world-map warp costs
		public List<WorldArea> WorldAreas = new List<WorldArea>();
		public List<WarpPlace> WarpPlaces = new List<WarpPlace>();
		public List<TitlePart> Titles = new List<TitlePart>();
		public DefensiveWar DefensiveWar = new DefensiveWar();
		public List<TreasureBox> TreasureBoxes = new List<TreasureBox>();
		public List<CharaPos> CharaPositions = new List<CharaPos>();
		public NaviPath NaviPath;					// the tracked quest's path (null: none)
		public List<ZoneObject> ZoneObjects = new List<ZoneObject>();	// NPCs and monsters drawn in their zone (DrawObjectHandlers)
		public List<AreaWarp> AreaWarps = new List<AreaWarp>();			// the zones' area-warp points (MapHandlers)
		public List<PopInfo> PopInfos = new List<PopInfo>();			// notices shown on entering a zone (MapHandlers)
		public List<Item> Shop = new List<Item>();	// what the item shop sells, each at its buyPrice (ItemHandlers)
		public List<Item> PayShop = new List<Item>();	// the pay items: sets of stackCnt, at buyPrice account points each

		public static World Load(string path)
		{
			JsonSerializerOptions opt = new JsonSerializerOptions
			{
				IncludeFields = true,
				PropertyNameCaseInsensitive = true,
				ReadCommentHandling = JsonCommentHandling.Skip,
				AllowTrailingCommas = true,
			};
			World w = JsonSerializer.Deserialize<World>(File.ReadAllText(path), opt);
			w.m_nextItemId = 1;
			foreach (Character c in w.Characters)
			{
				foreach (Item it in c.Items)
				{
					if (it.Id >= w.m_nextItemId)
					{
						w.m_nextItemId = it.Id + 1;
					}
				}
			}
			w.m_nextRecruitId = 1;
			foreach (Recruit r in w.Recruits)
			{
				if (r.ElapsedSec >= 0)
				{
					r.Started = System.DateTime.Now.AddSeconds(-r.ElapsedSec);
				}
				if (r.RecruitId >= w.m_nextRecruitId)
				{
					w.m_nextRecruitId = r.RecruitId + 1;
				}
			}
			return w;
		}

		private long m_nextItemId;
		private int m_nextRecruitId;

		public long NewItemId() { return m_nextItemId++; }
		public int NewRecruitId() { return m_nextRecruitId++; }

		public Character FindCharacter(int characterId)
		{
			return Characters.Find(c => c.CharacterId == characterId);
		}

		// the account's character or another player
		public Character FindAnyCharacter(int characterId)
		{
			return FindCharacter(characterId) ?? Players.Find(c => c.CharacterId == characterId);
		}

		// the account's last character, else the first (-1: none)
		public int LastCharacterId()
		{
			if (FindCharacter(Account.LastCharacterId) != null)
			{
				return Account.LastCharacterId;
			}
			return Characters.Count > 0 ? Characters[0].CharacterId : -1;
		}

		private System.Random m_gachaRandom;
		public System.Random GachaRandom() { return m_gachaRandom ?? (m_gachaRandom = new System.Random(GachaSeed)); }

		public Recruit FindRecruit(int recruitId)
		{
			return Recruits.Find(r => r.RecruitId == recruitId);
		}

		// the recruit the character is a member of (null: none)
		public Recruit FindRecruitOf(int characterId)
		{
			return Recruits.Find(r => r.Members.Exists(m => m.CharacterId == characterId));
		}

		public Gacha FindGacha(int gachaType, string gachaId)
		{
			if (!string.IsNullOrEmpty(gachaId))
			{
				return Gachas.Find(g => g.GachaId == gachaId);
			}
			return Gachas.Find(g => g.GachaType == gachaType);
		}

		public GachaUser GachaUserOf(Gacha g)
		{
			GachaUser u;
			if (!Account.GachaUsers.TryGetValue(g.GachaId, out u))
			{
				u = new GachaUser();
				Account.GachaUsers[g.GachaId] = u;
			}
			return u;
		}
	}

	// a sign-in (connect) account of the web: its id and password, and the session it signs in to
	public class ConnectAccount
	{
		public string AccountId = "";
		public string Password = "";
		public string SessionId = "";
	}

	// a migration code that a connect account issued, with the password it was issued with
	public class MigrationCode
	{
		public string Key = "";
		public string Password = "";
		public string SessionId = "";
		public bool Taken;							// its account was given (GetMigrationData)
		public bool Recorded;						// the client recorded the finished migration (SetMigration)
	}

	public class GameServerInfo
	{
		public string Id = "1";
		public string Name = "";
		public int State = 1;		// 0 setting up, 1 playable, 2 full
		public int Ppct;			// how full, in percent
		public int WorldId = 1;
	}

	public class Account
	{
		public int TrialCount;
		public bool ChallengeMap;					// the account may play the DragonTower mode
		public int CourseFlags;						// GameDataSet.COURSE_FLAG_*: 0 a free member
		public int TrialLimitLevel = -1;			// a trial member's top level (-1: none)
		public int TrialLimitExp;
		public int BootParam;						// the feature switches, GameDataSet.setBootParam's bits (8191: all on)
		public int SlotMax = 4;
		public int LastCharacterId;					// 0: the first character
		public string Hash = "";
		public LoginRefusal LoginRefusal;			// set: the log-in is refused
		public Dictionary<string, GachaUser> GachaUsers = new Dictionary<string, GachaUser>();	// gacha id -> user data
		public int GachaTutorialState;
		public int Point;							// account points: what a gacha play costs
		public int GachaPoint;						// gacha points: what a gacha-point play costs
		public Dictionary<string, string> GachaImageHashes = new Dictionary<string, string>();	// banner pictures the client kept: URL -> hash
	}

	// SV_LOGOUT_REQUEST_ONREASON: reason = TJL.ITJLState.ERROR_REASON (4 account, 5 maintenance, 6 no game server)
	public class LoginRefusal
	{
		public int Reason = 4;
		public int MainteStart;		// UNIX seconds (maintenance only)
		public int MainteEnd;
	}

	public class Character
	{
		public int CharacterId;
		public string Name = "";
		public string NameId = "";
		public int Level = 1;
		public int Exp;
		public int Sex;
		public int ClassId;
		public int Face;
		public int HairType;
		public int HairColor;
		public List<CharaEquip> Equips = new List<CharaEquip>();
		public int ZoneId;
		public string ZoneName = "";
		public int GsId;
		public int ZoneIdCM = -1;
		public string ZoneNameCM = "";
		public int GsIdCM = -1;
		public int PlaySec;
		public bool FreeTrial;
		public bool ChallengeMap;
		public int NeedChangeName;
		public string ZoneImageUrl = "";
		public int ZoneImageId;
		public int ZoneImageIdCM;
		// shown in a recruit's member list
		public int MaxHP;
		public int MaxMP;
		public int Atk;
		public int Def;
		public int Matk;
		public int ModelId;
		public int ModelScale = 100;
		public int PosX;
		public int PosZ;
		public int TargetGroup, TargetId;			// the draw object it targets (0: none)
		public List<int> Buffs = new List<int>();	// what it does in its zone (DrawObjectHandlers): its buffs' icon numbers,
		public int Emotion;							// the emotion it shows (CharacterNameBB's number, 0: none) and
		public string UsedSkill = "";				// the skill it keeps using on its target ("": none)
		public List<int> Jobs = new List<int>();		// job ids it can change to
		public List<Item> Items = new List<Item>();
		public int ItemMax = 100;
		public List<ClassSkillTree> SkillTree = new List<ClassSkillTree>();	// skill tree state by class
		public List<Achievement> Achievements = new List<Achievement>();
		public string PlayerComment = "";
		public string AvatarUrl = "";				// its avatar picture: a path of the web part's images, or an address
		public Dictionary<string, int> JobLevels = new Dictionary<string, int>();	// job (class id) -> its level (left out: the level)
		public Dictionary<string, int> Tutorials = new Dictionary<string, int>();	// TutorialStatusData: type -> state (2 finished)
		public bool StatAllocation;					// the class allocates stat points (StatHandlers)
		public int[] StatBase = new int[6];			// STR, VIT, AGI, INT, MND, DEX (the SV_PLSTATUS_STR..DEX order)
		public int[] StatAllocated = new int[6];
		public int[] StatBetter = new int[6];		// recommended allocation at level 30
		// the status the client asks for in game (SV_MY_PLSTATUS_NOTIFY5)
		public int Money;
		public int Hp = 100;
		public int Mp = 50;
		public int StPointTotal;
		public int StPointLeft;
		public int SkillPointTotal;
		public int SkillPointLeft;
		public List<int> TitleIds = new List<int> { 0, 0, 0 };	// the chosen title parts (front, middle, back; 0: none)
		public int WorldEventId = -1;			// the defensive war joined (0: no place chosen; -1: none)
		public Dictionary<string, string> LinkSetNames = new Dictionary<string, string>();	// dress-up link set id -> name
		public Dictionary<string, int> JobLinkSets = new Dictionary<string, int>();		// job (class id) -> its link set id
	}

	// a class's skill tree state (SkillTreeStatus.ClassSkillTreeStatus)
	public class ClassSkillTree
	{
		public int ClassId;
		public int TotalPoint;
		public int LeftPoint;
		public int SkillRank;
		public bool SkillTreeMode = true;
		public List<SkillState> Skills = new List<SkillState>();
		public List<int> Quests = new List<int>();				// quest ids done
		public int MaxSuccessionSkillNum;
		public List<int> SuccessionSkills = new List<int>();
	}

	// a class's skill tree: its groups (layout and skills by level) and the order the recommended set takes
	public class SkillTreeClass
	{
		public int ClassId;
		public List<SkillTreeGroup> Groups = new List<SkillTreeGroup>();
		public List<int> Priority = new List<int>();			// skill ids
	}

	public class SkillTreeGroup
	{
		public int BaseSkillId;
		public int ParentBaseSkillId;							// 0: hangs from the centre
		public int Layer = 1;
		public int Index;
		public bool Succession;
		public int PassiveType;									// SkillTreeDataSet.PassiveType
		public List<TreeSkill> Skills = new List<TreeSkill>();	// level 1, 2...
	}

	public class TreeSkill
	{
		public int SkillId;
		public string Name = "";
		public string Exposition = "";
		public int IconNo = 1;
		public int SkillType = 1;								// SkillTreeDataSet.SkillType
		public int TargetType;
		public int NeedMp;
		public int NeedPoint;
		public int NeedSkillRank;
		public List<int> NeedSkills = new List<int>();
	}

	public class SkillState
	{
		public int BaseSkillId;
		public int Level;
		public int SkillId;
		public int SuccessionClassBit;
	}

	public class Achievement
	{
		public int AchievementId;
		public string Title = "";
		public int Category;
		public string Description = "";
		public string Hint = "";
		public List<RewardItem> RewardItems = new List<RewardItem>();
		public int RewardPoint;					// account points the reward gives
		public int Status = 1;					// CAchievementWindow.AchievementStatus: 1 active, 2 achieved, 3 reward taken
		public int ProgressMax = 1;
		public int ProgressNum;
	}

	public class RewardItem
	{
		public string Name = "";
		public int Num = 1;
		public Item Item;					// what the character gets, Num of it (null: nothing in the item box)
	}

	// an equipment in the character list
	public class CharaEquip
	{
		public int EquipPoint;
		public int ModelId;
		public int TexId;
		public string AttachFile = "";
		public int WeaponType;
		public int EquipType;
		public int ArmsId;
		public int BodyId;
		public int BackId;
	}

	// an item (ItemDataSet's fields); a null field is not sent
	public class Item
	{
		public long Id;						// sync data id
		public int ListType = 1;			// SyncItemManager.ItemListType (1 item box, 2 storage ...)
		public int ItemSrcId;
		public string Name = "";
		public int Count = 1;
		public int Category;
		public int SlotType;
		public int SyncFlags;
		public int? StackMax;
		public int? StackCnt;
		public int? EquipPoint;
		public int? EquipPointBit;
		public int? AttachId;
		public int? ModelId;
		public int? TexNo;
		public int? IconNo;
		public string Comment;
		public int? SellPrice;
		public int? BuyPrice;
		public int? WeaponType;
		public int? EquipType;
		public int? Rank;
		public int? LockState;
		public int? LimitLevel;
		public int? LimitClassBit;
		public int? Atk;
		public int? Def;
		public int? PayItemId;
		public int PayCategory;				// the pay shop's category that lists it (2 combining, 3 separating materials)
		public int? SortIdx;
		public int? LimitSexBit;			// 1 male, 2 female
		public int? HealHp;
		public int? HealMp;
		public int? UseFlags;				// GameDataSet.ITEM_USE_FLAG_BIT_*
		public int? UseTargetType;			// GameDataSet.SKILLTGT_TYPE_* (3: self)
		public int? EquipedClassBit;		// the classes (jobs) that have it equipped
		public int? DuFlags;				// GameDataSet.ITEM_DRESS_UP_FLAG_BIT_* (1 a look item, 2 dressed up)
		public string DuName;				// the look it was dressed up with
		public int? DuItemSrcId;
		public List<int> LinkMain;			// dress-up link sets it is the main look of (the dress-up box's items)
		public List<int> LinkSub;			// link sets it is a sub item of
		public List<ItemEffect> Effects;	// what wearing its look gives (the dress-up display effects)

		public Item Copy()
		{
			return (Item)MemberwiseClone();
		}
	}

	public class ItemEffect
	{
		public int Type;
		public string Name = "";
		public int Value;
		public int Rate;
	}

	public class JobSkill
	{
		public int Id;
		public string Name = "";
		public string Exposition = "";
		public int IconId = 1;
		// as the skill list in game (SV_SKILLLIST_NOTIFY3) tells them
		public int SkillType = 1;		// 1: a battle skill
		public int EffectType;
		public int TargetType = 3;		// 3: no target needed
		public int SubTargetType;
		public int Range = -1;			// -1: any distance
		public int Mana;
		public int Ep;
		public int BuffLine;
		public int InheritType;
		public bool View = true;		// listed in the skill window
	}

	public class Gacha
	{
		public int GachaType = 1;			// ItemGachaManager.GachaType
		public string GachaId = "";
		public string Name = "";
		public string GiftText = "";
		public string PublicTo = "";		// "yyyy/MM/dd HH:mm:ss"
		public string LImagePath = "";
		public string SImagePath = "";
		public string AppImagePath = "";
		public string SiteDetailPageUrl = "";
		public int Price;
		public int TicketRatePoint;
		public bool EnableStar;
		public bool CanFreePlay;
		public string CanFreePlayDateTo = "";
		public bool CanSecondHalf;
		public string CanSecondHalfDateTo = "";
		public int BonusStarCost = 10;		// silver stars for one bonus exchange
		public List<GachaBulk> Bulk = new List<GachaBulk>();
		public List<GachaAppExt> AppExt = new List<GachaAppExt>();
		public List<Prize> Prizes = new List<Prize>();
		public List<int> GeneralTicketIds = new List<int>();
	}

	public class GachaBulk
	{
		public int Amount;
		public int DiscountPrice;
	}

	public class GachaAppExt
	{
		public string DataText = "";
		public string ImagePath = "";
		public string Description = "";
	}

	public class Prize
	{
		public int PayItemId;
		public string GachaItemId = "";
		public int Type = 1;				// ItemGachaDataSet.PrizeItemType
		public string Name = "";
		public string Description = "";
		public bool BonusOnly;				// only got by a silver-star exchange
		public int Weight = 1;				// its share of the draws
		public Item Item;					// what the player gets (null: nothing in the item box)
	}

	public class GachaUser
	{
		public int FreePlayStatus = 2;		// ItemGachaDataSet.FreePlayStatus (0 first free, 1 second half, 2 normal)
		public string FreePlayExpireDate = "";
		public int SilverStarNum;
		public int GoldStarNum;
		public List<string> Got = new List<string>();		// gacha item ids got
		public List<GachaTicket> Tickets = new List<GachaTicket>();
	}

	public class GachaTicket
	{
		public int Type = 6;				// ItemGachaDataSet.TicketType
		public int Num;
		public string ExpireDate = "";
	}

	public class Recruit
	{
		public int RecruitId;
		public int RecruitType = 1;			// PartyRecruitManager.RecruitType
		public string RecruitName = "";
		public int RecruitNumber;
		public int OwnerId;
		public int LvFilterMin = 1;
		public int LvFilterMax = 99;
		public int ZoneId;
		public string ZoneName = "";
		public int QuestId;
		public string QuestName = "";
		public int TowerId;
		public string TowerName = "";
		public int ConditionFlags;
		public string Comment = "";
		public string Password = "";
		public int State = 1;				// RecruitState: 1 recruiting, 2 stopped
		public int QuestState;
		public bool OwnerReady;
		public int ElapsedSec = -1;			// seconds since it started, at load (-1: not started)
		public int TimeoutSec;
		public string TowerInfo = "";
		public List<RecruitMember> Members = new List<RecruitMember>();

		// set by the server: when it started (from elapsedSec at load), whether the owner has departed
		[System.Text.Json.Serialization.JsonIgnore]
		public System.DateTime Started = System.DateTime.MinValue;
	}

	public class RecruitMember
	{
		public int CharacterId;
		public string Name = "";
		public string NameId = "";
		public int ClassId;
		public int Level = 1;
		public int MaxHP;
		public int MaxMP;
		public int Atk;
		public int Def;
		public int Matk;
		public int ZoneId;
		public string ZoneName = "";
		public int PosX;
		public int PosZ;
		public bool Onmap = true;
		public bool HidePos;
		public bool Ready;
		public bool EnableWarp;
		public bool Warped;
		public int ModelId;
		public int ModelScale = 100;
		public int FaceNo;
		public int HairType;
		public int HairColor;
		public List<MemberEquip> Equips = new List<MemberEquip>();
	}

	public class MemberEquip
	{
		public int AttachId;
		public int ModelId;
		public int TexId;
		public int WeaponType;
		public int EquipType;
	}

	public class RecruitConditions
	{
		public List<ConditionZone> Zones = new List<ConditionZone>();
		public List<ConditionQuest> Quests = new List<ConditionQuest>();
		public List<ConditionTower> Towers = new List<ConditionTower>();
	}

	public class ConditionZone
	{
		public int ZoneId;
		public string ZoneName = "";
	}

	public class ConditionQuest
	{
		public int QuestId;
		public string QuestName = "";
		public string ZoneName = "";
		public int LvMin = 1;
	}

	public class ConditionTower
	{
		public int TowerId;
		public string Name = "";
		public int MinLevel = 1;
		public int RecommendLevel = 1;
	}

	public class Party
	{
		public int LeaderId;
		public List<int> Members = new List<int>();		// character ids: the account's characters or players
		public List<int> Invited = new List<int>();		// invited characters: each gets the invite when it enters a zone
		public string InviteMessage = "";
	}

	public class FinderContent
	{
		public int ContentId;
		public string Name = "";
		public int Level = 1;				// recommended level
		public int MapId;					// its background picture
		public bool Available = true;
		public bool Cleared;
		public string Info = "";
		public int Waiting;					// other players waiting for it (a party is 4)

		[System.Text.Json.Serialization.JsonIgnore]
		public List<int> Matching = new List<int>();	// the account's characters waiting for it
	}

	// a quest or book of the adventure note (CAdventureNoteWindow's list) and where its warp leads
	public class Quest
	{
		public int QuestId;
		public int ListType;					// 0 quest, 1 book
		public string Title = "";
		public string ConditionTitle = "";
		public string Detail = "";				// the detail window's text
		public int StateFlags;					// QuestCommonState.QCS_FLAG_*
		public int Progress;					// 0 not taken, 1 active, 2 satisfied, 3 complete, 4 complete (repeat)
		public bool Accepted;
		public int RecommendLevelMin;
		public int Flags;						// 1 party, 2 start condition met, 4 no warp, 8 no recruit
		public WarpPlace Warp;					// where its warp leads (null: nowhere)
	}

	public class RoadMap
	{
		public int DataVersion = 1;
		public int NextQuestId;
		public List<RoadMapChapter> Chapters = new List<RoadMapChapter>();
	}

	public class RoadMapChapter
	{
		public int ChapterId;
		public string PreName = "";
		public string Name = "";
		public int BackgroundId;
		public int RewardAccept;				// 0 none, 1 not yet, 2 can take, 3 taken
		public List<RoadMapQuest> Quests = new List<RoadMapQuest>();
	}

	public class RoadMapQuest
	{
		public int QuestId;
		public int ParentQuestId;
		public string Name = "";
		public int X;							// from the quest before
		public int Y;
		public int BossId;
		public int Status;						// 0 locked, 1 appeared, 2 can clear, 3 cleared
		public List<int> Prizes = new List<int>();
	}

	public class WorldArea
	{
		public int AreaId;
		public string Name = "";
	}

	// a place to warp to (a world-map place, a quest's warp, a defensive war colony)
	public class WarpPlace
	{
		public int Id;							// area warp id
		public int Index;						// stage table key
		public int WorldAreaId;
		public string Name = "";
		public int X;							// on the world map
		public int Y;
		public int Z;
		public bool Enable = true;
		public bool Opened = true;
		public bool TransStone;
		public int ZoneId;						// where the character lands
		public string ZoneName = "";
		public int PosX;
		public int PosZ;
	}

	// a part of a title: tag 0 front, 1 middle, 2 back
	public class TitlePart
	{
		public int Id;
		public int Tag;
		public string Name = "";
		public bool New;
	}

	public class DefensiveWar
	{
		public int TimeLeft01;					// seconds left (0: none)
		public int TimeLeft02;
		public string Message = "";
		public string DialogMessage = "";
		public List<WarpPlace> Colonies = new List<WarpPlace>();	// Id and Name shown; the war's map
	}

	public class TreasureBox
	{
		public int CharacterId;					// who dropped it
		public int GroupId = 16;
		public int X;
		public int Y;
		public int Z;
		public bool QuestItem;
		public int Equip = -1;					// equipment kind (-1: none)
		public int EquipRank;
		public bool Money;
		public bool UseItem;
	}

	// another character's position (CharaPosManager): group 1 player, 16 monster, 64 NPC
	public class CharaPos
	{
		public int Group = 1;
		public int CharacterId;
		public int X;
		public int Z;
		public int Flags;
	}

	public class NaviPath
	{
		public int QuestId;
		public int State;
		public List<int[]> Points = new List<int[]>();	// [x, z]
	}
}
