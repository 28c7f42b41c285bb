// SKELETON
namespace misaRex
{
	public class CAdventureNoteWindow { public interface QuestClickListener {} }
}
