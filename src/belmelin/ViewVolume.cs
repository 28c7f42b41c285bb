// SKELETON
namespace belmelin
{
	public class ViewVolume { }
}
