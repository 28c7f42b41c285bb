/// <summary>称号一覧の項目タップを受け取る側</summary>
public interface DegreeClickItemListener
{
	/// <summary>
	/// Receives the tapped item's tag, list number and text.
	/// </summary>
	void OnClickItem(int tagNo, int itemListNo, string text);
}
