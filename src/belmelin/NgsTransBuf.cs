// SKELETON
namespace belmelin
{
	public class NgsTransBuf { }
}
