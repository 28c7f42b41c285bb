// SKELETON
namespace misaRex
{
	public class CItemSimpleWindow { public interface ItemSimpleClickListener {} }
}
