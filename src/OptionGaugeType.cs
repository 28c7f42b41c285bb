/*
 * Maps an integer range onto a 0–1 slider with arrow buttons, min/max captions and a formatted
 * thumb label. Init stores the range and step, positions the slider, then writes the labels, which
 * also snaps the value to the step size and remembers the thumb format. Later slider changes go
 * through OnChangeValue, which refreshes the thumb label and, once the first LateUpdate has run,
 * sends the integer value to m_owner as OnValueChanged.
 */
using UnityEngine;
using System;

using belmelin;

//============================================================
public class OptionGaugeType : MonoBehaviour {
	public GameObject m_owner;

	//============================
	// Inspector用設定
	//============================
	[SerializeField] UILabel	m_labelLeft;
	[SerializeField] UILabel	m_labelCenter;
	[SerializeField] UILabel	m_labelRight;

	[SerializeField] UISlider	m_slider;
	[SerializeField] UISprite	m_sprSliderFg;
	[SerializeField] UIButton	m_btnArrowLeft;
	[SerializeField] UIButton	m_btnArrowRight;
						 
	[SerializeField] int		m_min = 0;
	[SerializeField] int		m_max = 100;
	[SerializeField] int		m_steps = 5;
	[SerializeField] string		m_thumbformat = "{0}";

	[SerializeField] public Color	m_normalColor  = new Color(1, 1, 1);			// 有効(不透明) スライダ文字色
	[SerializeField] public Color	m_disbaleColor = new Color(0.5f, 0.5f, 0.5f);	// 無効(透明)   スライダ文字色


	//============================
	// 内部ワーク
	//============================
	bool		m_enabled = true;
						 
	/// <summary>
	/// Stays false from Awake until the first LateUpdate, so value changes made during setup are
	/// not reported to the owner.
	/// </summary>
	bool		m_started = false;
	
	//============================
	// OptionGaugeType: MonoBehaviour.
	//============================
	public void Awake() {
		m_started = false;
	}
	public void LateUpdate() {
		if (!m_started) {
			m_started = true;
		}
	}
	//============================
	// OptionGaugeType: Interface
	//============================
	public void Init(string labelMin, string labelMax, string formatThumb, int min, int max, int steps, int value) {
		m_min   = min;
		m_max   = max;
		m_steps = steps;
		// The slider is positioned before the labels are written because SetLabelThumb reads the
		// value back through current.
		current = value;
		
		SetLabelMin(labelMin);
		SetLabelMax(labelMax);
		SetLabelThumb(formatThumb);
	}
	public int current {
		get {
			if (m_slider == null) return 0;
			float value = m_slider.value;	// 0.0 ～ 1.0 の値
			float current = m_min + (m_max-m_min)*value;
			// Example: min 0, max 200 and slider 0.456 give 91.2, returned as 91; Math.Round sends
			// exact halves to the even neighbour.
			int ival = (int)Math.Round(current); // 少数部分を四捨五入
			return ival;
		}
		set {
			if (m_slider == null) return;
			int current = value;
			// Out-of-range values are clamped, e.g. 150 with range 0–100 becomes 100.
			if (current < m_min) current = m_min;
			if (current > m_max) current = m_max;

			// When max is not above min the slider is left where it is, which avoids a division by
			// zero.
			if (m_max > m_min) {
				float v = ((float)(current-m_min)/(float)(m_max-m_min));	// 0.0 ～ 1.0 の値
				m_slider.value = v;
			}
		}
	}

	//========================================
	// 操作: 左ボタンを１回操作
	//========================================
	public void OnArrowLeft() {
		int current = this.current;
		// One arrow press moves a whole step, is clamped at the range end and is written back
		// through the setter.
		current -= m_steps;
		if (current < m_min) current = m_min;
		this.current = current;
	}

	//========================================
	// 操作: 右ボタンを１回操作
	//========================================
	public void OnArrowRight() {
		int current = this.current;
		current += m_steps;
		if (current > m_max) current = m_max;
		this.current = current;
	}
	//========================================
	// 操作: スライダ変更値の取得
	//========================================
	public void OnChangeValue() {
		SetLabelThumb(m_thumbformat);

		// The thumb label updates at once, but the owner is notified only after setup has
		// finished.
		if (m_started) {
			SendValueChanged();
		}
	}
	void SendValueChanged() {
		// 親へ通知
		if (m_owner != null) m_owner.SendMessage("OnValueChanged",  this.current, SendMessageOptions.DontRequireReceiver  );
	}
	//============================
	// OptionGaugeType: Label.
	//============================
	void SetLabelThumb(string format) {
		int current = this.current;

		// ステップ値で補正
		if (m_steps > 1) {
			// Integer division snaps down to a multiple of m_steps, e.g. with steps 5 the value 47
			// becomes 45 and is written back to the slider.
			int valStep = (current / m_steps * m_steps);
			if (current != valStep) {
				current = valStep;
				this.current = current;
			}
		}
		if (m_labelCenter != null) {
			string s = string.Empty;
			try {
				s = string.Format(format, current);
			}
			catch (Exception e) {
				belmelin.Utilwl3d.log(4, "SetLabelThumb: s="+s+" e="+e.ToString());
				// An invalid format string falls back to the bare number, e.g. "45".
				s = string.Empty + current;
			}
			m_labelCenter.text = s;
			// The format is kept so OnChangeValue can redraw the thumb later; it is stored only
			// when a centre label exists.
			m_thumbformat = format;
		}
	}
	void SetLabelMin(string text) {
		if (m_labelLeft != null) m_labelLeft.text = text;
	}
	void SetLabelMax(string text) {
		if (m_labelRight != null) m_labelRight.text = text;
	}
	public bool isEnabled {
		get {
			return m_enabled;
		}
		set {
			m_enabled = value;

			if (m_btnArrowLeft!=null) m_btnArrowLeft.isEnabled = m_enabled;
			if (m_btnArrowRight!=null) m_btnArrowRight.isEnabled = m_enabled;
			if (m_slider!=null) {
				// Disabling the slider component and the arrows blocks input, while the foreground
				// sprite and all three labels switch to the disabled colour.
				m_slider.enabled = m_enabled;
				WLUITools.SetSpriteEnableColor(m_sprSliderFg, m_enabled, m_normalColor, m_disbaleColor);
			}
			WLUITools.SetLabelEnableColor(m_labelLeft, m_enabled, m_normalColor, m_disbaleColor);
			WLUITools.SetLabelEnableColor(m_labelRight, m_enabled, m_normalColor, m_disbaleColor);
			WLUITools.SetLabelEnableColor(m_labelCenter, m_enabled, m_normalColor, m_disbaleColor);
		}
	}
}
