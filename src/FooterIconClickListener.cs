/// <summary>フッターアイコンのタップを受け取る側</summary>
public interface FooterIconClickListener
{
	/// <summary>
	/// Receives the index of the tapped footer icon.
	/// </summary>
	void OnClickIcon(int index);
}
