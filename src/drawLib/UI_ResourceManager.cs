namespace drawLib
{
	/// <summary>
	/// UI 部品の管理。枠 (DrawFrame) に部品番号の画像の組を割り当てる。描画の代役: 番号を渡すだけで画像は読まない。
	/// </summary>
	public class UI_ResourceManager
	{
		public void SetParts(DrawFrame frame, int partsNo)
		{
			frame.setParts(partsNo);
		}
	}
}
