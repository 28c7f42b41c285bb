// SKELETON
namespace misaRex
{
	public class TutorialStatusData { public enum State {} }
}
