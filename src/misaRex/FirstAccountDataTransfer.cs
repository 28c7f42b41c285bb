// SKELETON
namespace misaRex
{
	public class FirstAccountDataTransfer { }
}
