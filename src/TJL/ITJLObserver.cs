namespace TJL {

	/// <summary>
	/// 通信関数コールバック用観測(Observer)パターンインターフェース
	/// </summary>
	public interface ITJLObserver {
		// 通信エラー時を運用
		bool TJLStateError(int state);
	} // interface ITJLObserver {
} // namespace TJL {
