/*
 * Runs one text entry at a time. While idle, proceed offers the entry to each registered observer
 * in order, with a freshly cleaned ImeParam each time. The first observer to accept opens the IME
 * with that parameter's settings. While an entry is active, proceed polls the IME until it is
 * committed or canceled, then returns the text, cut to the maximum length, together with the id
 * and param the observer set.
 */
using System.Collections.Generic;
using observer;

namespace util
{
	/// <summary>
	/// 文字入力の受付。登録された観察者に入力を始めるかを尋ね (checkInputText)、始めた観察者の入力を
	/// wrap.imeSystem で受け、確定・取り消しを resultInputText で返す。proceed を毎フレーム呼ぶ。
	/// </summary>
	public class InputTextManager
	{
		private List<IInputTextObserver> m_observers = new List<IInputTextObserver>();
		private wrap.imeSystem m_ime = new wrap.imeSystem();
		private ImeParam m_imeParam = new ImeParam();
		// 入力中の観察者 (入力していないときは null)
		private IInputTextObserver m_inputObserver;

		public void addObserver(IInputTextObserver obs)
		{
			if (!m_observers.Contains(obs))
			{
				m_observers.Add(obs);
			}
		}

		public void removeObserver(IInputTextObserver obs)
		{
			m_observers.Remove(obs);
			if (m_inputObserver == obs)
			{
				// Removing the active observer ends its entry without any resultInputText call.
				m_inputObserver = null;
				m_ime.clean();
			}
		}

		// 毎フレーム: 入力の開始を尋ねる、または入力の終わりを知らせる
		public void proceed()
		{
			if (m_inputObserver == null)
			{
				// A copy is walked so that observers can add or remove themselves from inside
				// checkInputText.
				IInputTextObserver[] observers = m_observers.ToArray();
				foreach (IInputTextObserver obs in observers)
				{
					m_imeParam.cleanup();
					if (obs.checkInputText(m_imeParam))
					{
						m_inputObserver = obs;
						m_ime.clean();
						m_ime.imeOn(m_imeParam.m_initText, m_imeParam.m_placeHolderText, m_imeParam.getKeyboardType(),
							m_imeParam.isSecure(), m_imeParam.m_multiLine);
						break;
					}
				}
				return;
			}

			m_ime.imeDraw();
			int info = m_ime.imeGetInfo();
			if (info != wrap.imeSystem.IME_TYPE_COMMITTED && info != wrap.imeSystem.IME_TYPE_CANCELED)
			{
				return;
			}
			IInputTextObserver target = m_inputObserver;
			// The field is cleared before the callback so that the next proceed can start another
			// entry.
			m_inputObserver = null;
			m_ime.clean();
			wrap.String text = m_ime.imeGetText();
			if (text.length > m_imeParam.m_maxLength)
			{
				text = text.substring(0, m_imeParam.m_maxLength);
			}
			target.resultInputText(info == wrap.imeSystem.IME_TYPE_COMMITTED, m_imeParam.m_id, m_imeParam.m_param, text);
		}

		// 入力の状態 (wrap.imeSystem.IME_TYPE_*)
		public int imeGetInfo()
		{
			return m_ime.imeGetInfo();
		}

		// 入力中の文字列
		public wrap.String imeGetInputText()
		{
			return m_ime.imeGetInputText();
		}
	}
}
