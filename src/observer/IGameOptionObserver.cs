namespace observer
{
	// ゲームオプションのオブザーバー
	public interface IGameOptionObserver
	{
		// オプションが更新された
		void optionUpdated();
	}
}
