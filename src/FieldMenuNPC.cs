/// <summary>
/// フィールドのNPCメニュー
/// </summary>
public class FieldMenuNPC
{
	/// <summary>
	/// NPCの頭上に出るクエストアイコン (DrawObjectManagerObject.getQuestIcon の値; 0 は無し)
	/// </summary>
	public enum questIcon
	{
		NONE		= 0,
		EXCLAMATON	= 1,	// ！マーク
	}
}
