// SKELETON
namespace misaRex
{
	public class ConstParameter { public enum COMMAND_ID {} }
}
