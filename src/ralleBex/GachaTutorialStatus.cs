namespace ralleBex {
//==============================================================================
/**
 * ガシャチュートリアルの状態.
 * 値はSV_GACHA_TUTORIAL_STATUS_NOTIFY / CL_GACHA_TUTORIAL_STATUS_RESPONSE の状態バイト.
 */
public class GachaTutorialStatus {
	public enum State {
		NONE		= 0,	//!< チュートリアル対象外(初期値)
		WAIT		= 1,	//!< ガシャを回すのを待っている
		PLAYED		= 2,	//!< チュートリアルのガシャを回した
		GACHA_ERROR	= 3,	//!< チュートリアルのガシャがエラーになった
		FINISHED	= 4,	//!< 説明を表示し終えた
		FINISHED2	= 5,	//!< チュートリアル完了
	}
}
} // namespace
