// SKELETON
namespace misaRex
{
	public class BookDataSet { }
}
