/*
 * Callbacks that an option window's owner implements: each tap, item change or flick in the window
 * arrives as one method call, and flicks also pass the source object and a direction.
 */
using UnityEngine;

/// <summary>オプションウィンドウの操作を受け取る側</summary>
public interface OptionWindowListener
{
	void OnClickArrowLeft();
	void OnClickArrowRight();
	void OnClickBack();
	void OnClickClose();
	void OnClickItem0();
	void OnClickItem1();
	void OnClickItem2();
	void OnClickItem3();
	void OnChangeItem0();
	void OnChangeItem1();
	void OnChangeItem2();
	void OnChangeItem3();
	void OnFlick(GameObject objFrom, int direction);
}
