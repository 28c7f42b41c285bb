// SKELETON
namespace drawLib
{
	public class ImageHolder { }
}
