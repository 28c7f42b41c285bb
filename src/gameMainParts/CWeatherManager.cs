namespace gameMainParts
{
	/// <summary>
	/// 天候管理: オプションの天候エフェクトの切り替えを受ける (天候の表示・天候エフェクトの描画は無い)
	/// </summary>
	public class CWeatherManager
	{
		/// <summary>
		/// 天候表示を消す
		/// </summary>
		public void initialize()
		{
		}

		/// <summary>
		/// ゾーンの天候を表示する (オプションで天候エフェクトが切られていれば消したまま)
		/// </summary>
		public void changeWeather()
		{
		}
	}
}
