namespace gameMainParts
{
	/// <summary>
	/// 天候管理: ゾーンの天候と、表示中の天候を持つ (天候エフェクトの描画は無い)
	/// </summary>
	public class CWeatherManager
	{
		public const int WEATHER_NONE = 0;

		private int m_weather		= WEATHER_NONE;		// ゾーンの天候
		private int m_dispWeather	= WEATHER_NONE;		// 表示中の天候

		/// <summary>
		/// ゾーンの天候を設定して表示に反映する
		/// </summary>
		public void setWeather(int weather)
		{
			m_weather = weather;
			changeWeather();
		}

		/// <summary>
		/// 天候表示を消す
		/// </summary>
		public void initialize()
		{
			m_dispWeather = WEATHER_NONE;
		}

		/// <summary>
		/// ゾーンの天候を表示する (オプションで天候エフェクトが切られていれば消したまま)
		/// </summary>
		public void changeWeather()
		{
			misaRex.GameOptionDataSet gop = (misaRex.GameOptionDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
			if (gop != null && !gop.isWeatherEffect())
			{
				m_dispWeather = WEATHER_NONE;
				return;
			}
			m_dispWeather = m_weather;
		}

		public int getDispWeather()
		{
			return m_dispWeather;
		}
	}
}
