namespace eko3DEngine {
	using IntervalCheck = timeUtility.IntervalCheck;
	using IntegerObject = util.IntegerObject;
	using StringObject = util.StringObject;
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
