// SKELETON
namespace jsonUtility
{
	public class GlobalWork { }
}
