// SKELETON
namespace misaRex
{
	public class SendMessage { public class SkillTreeUnlockSkillData {} public enum StatAllocationCommandId {} public class StatAllocationData {} }
}
