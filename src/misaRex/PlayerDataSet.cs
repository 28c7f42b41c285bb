// SKELETON
namespace misaRex
{
	public class PlayerDataSet { public class PotentialSkillData {} public class StatAllocationResult {} public enum StatusId {} }
}
