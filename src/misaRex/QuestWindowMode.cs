namespace misaRex
{
	/// <summary>
	/// クエスト画面 (CAdventureNoteWindow) の開き方。START: 最初の一覧から開いた状態。
	/// </summary>
	public enum QuestWindowMode
	{
		START = 0,
	}
}
