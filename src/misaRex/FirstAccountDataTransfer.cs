/*
 * Runs the startup data-transfer step through one lazily created instance. cleanUp reuses the
 * transfer window kept in GameDataSet, or creates, initializes and registers a new one, and opens
 * it in START_UP mode. The caller then passes keys and draws each frame until isFinish reports the
 * window closed, and delete closes it and drops the instance.
 */
namespace misaRex
{
	/// <summary>
	/// 起動時のデータ引き継ぎ。引き継ぎウィンドウ (GameDataSet.m_accountDataTransferWindow) を起動時の形
	/// (CAccountDataTransferWindow.MODE.START_UP) で開き、キー入力と描画を渡し、閉じたら終わり。
	/// </summary>
	public class FirstAccountDataTransfer
	{
		private static FirstAccountDataTransfer s_instance;

		private CAccountDataTransferWindow m_window;
		private bool m_finish;

		public static FirstAccountDataTransfer getInstance()
		{
			if (s_instance == null)
			{
				s_instance = new FirstAccountDataTransfer();
			}
			return s_instance;
		}

		// 引き継ぎウィンドウを開く (開けなければすぐ終わり)
		public void cleanUp()
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			m_window = gds.m_accountDataTransferWindow;
			if (m_window == null)
			{
				m_window = new CAccountDataTransferWindow();
				m_window.initialize();
				gds.m_accountDataTransferWindow = m_window;
				// 移行コードとパスワードの入力を受ける
				((util.InputTextManager)InstanceManager.getInstance().getInstance(INSTANCEID.INPUT_TEXT_MANAGER)).addObserver(m_window);
			}
			// If openLayer returns false, the step counts as finished at once, so keyEventProceed
			// and draw do nothing.
			m_finish = !m_window.openLayer((int)CAccountDataTransferWindow.MODE.START_UP);
		}

		// 引き継ぎウィンドウが閉じたか
		public bool isFinish()
		{
			// Once the window is closed or missing, the finished flag latches true and stays true.
			if (!m_finish && (m_window == null || !m_window.isOpenLayer()))
			{
				m_finish = true;
			}
			return m_finish;
		}

		public void keyEventProceed(util.MultiKeyInput mkeyInput)
		{
			if (isFinish())
			{
				return;
			}
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			m_window.keyEventProceed(mkeyInput);
			m_window.proceed(gds.m_oneFlameSpeed);
		}

		public void draw()
		{
			if (isFinish())
			{
				return;
			}
			drawLib.Graphics g = (drawLib.Graphics)InstanceManager.getInstance().getInstance(INSTANCEID.GRAPHICS);
			m_window.draw(g);
		}

		public void rotateSetting()
		{
			if (m_window != null)
			{
				m_window.rotateSetting();
			}
		}

		// 引き継ぎを終える: 開いていれば閉じ、インスタンスを捨てる
		public void delete()
		{
			if (m_window != null && m_window.isOpenLayer())
			{
				m_window.closeLayer();
			}
			m_window = null;
			m_finish = true;
			// With the instance cleared, the next getInstance builds a fresh object, which needs
			// cleanUp again before use.
			s_instance = null;
		}
	}
}
