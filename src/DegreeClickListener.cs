/// <summary>称号ウィンドウのボタン操作を受け取る側</summary>
public interface DegreeClickListener
{
	void OnClickBack();
	void OnClickClose();
	/// <summary>
	/// tagNo is the tab the player tapped in the title window.
	/// </summary>
	void OnClickTag(int tagNo);
	void OnClickDecide();
	void OnClickConfirm();
}
