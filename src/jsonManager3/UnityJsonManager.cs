// SKELETON
namespace jsonManager3
{
	public class UnityJsonManager { }
}
