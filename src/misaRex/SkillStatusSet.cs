// SKELETON
namespace misaRex
{
	public class SkillStatusSet { }
}
