// SKELETON
namespace iop
{
	public class Iopcodec { }
}
