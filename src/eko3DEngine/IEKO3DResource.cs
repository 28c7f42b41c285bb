namespace eko3DEngine {
	using Graphics = drawLib.Graphics;


	/// <summary>
	/// リソースインターフェース
	/// </summary>
	public interface IEKO3DResource {
		// コンストラクタ
		bool initialize();
		// デストラクタ
		bool cleanup();
		bool exit();
	}
}
