// SKELETON
namespace gameMainParts
{
	public class MyCharacterController { }
}
