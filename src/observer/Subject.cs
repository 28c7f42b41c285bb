// SKELETON
namespace observer
{
	public class Subject { }
}
