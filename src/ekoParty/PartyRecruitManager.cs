// SKELETON
namespace ekoParty
{
	public class PartyRecruitManager { public enum JoinRecruitResult {} public class PartyRecruitFilterInfo {} public enum QuestState {} public class RecruitDetailInfo {} public enum RecruitInfoResult {} public class RecruitListInfo {} public enum RecruitState {} public enum RecruitType {} public enum StartRecruitResult {} }
}
