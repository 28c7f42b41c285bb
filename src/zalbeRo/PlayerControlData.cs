// SKELETON
namespace zalbeRo
{
	public class PlayerControlData { }
}
