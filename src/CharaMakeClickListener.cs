/// <summary>キャラクター作成画面の操作を受け取る側</summary>
public interface CharaMakeClickListener
{
	void OnClick(int type);
	void OnClickJob(int type);
	void OnClickHeader(int type);
	void OnClickInputName();
	void OnClickRandom();
	void OnClickStart();
	void OnClickItem(int mode, int index);
	/// <summary>
	/// Receives the button result of a dialog shown during character creation.
	/// </summary>
	void OnClickDialog(WLDialogResult.ResultCode code);
}
