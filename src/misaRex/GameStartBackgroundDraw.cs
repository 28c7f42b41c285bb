// SKELETON
namespace misaRex
{
	public class GameStartBackgroundDraw { }
}
