// SKELETON
namespace util
{
	public class ResourceIdDataSet { }
}
