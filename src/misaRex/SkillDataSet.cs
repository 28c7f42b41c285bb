// SKELETON
namespace misaRex
{
	public class SkillDataSet { }
}
