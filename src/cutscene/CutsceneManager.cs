// SKELETON
namespace cutscene
{
	public class CutsceneManager { }
}
