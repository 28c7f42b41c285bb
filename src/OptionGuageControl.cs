/*
 * Drives a horizontal gauge whose UISlider holds a 0–1 position and exposes it as an integer
 * between m_min and m_max. Awake finds the child slider and routes the held left and right arrow
 * buttons to the same stepping code as single clicks. SetValue turns an integer into a slider
 * position, and GetValue turns the position back into an integer. OnValueChange snaps the value to
 * the step size, redraws the centre label with the last format string, and then calls the callback
 * bound by SetOnChangeCallback.
 */
using System;
using UnityEngine;

public class OptionGuageControl : MonoBehaviour
{
    /// <summary>
    /// Parameterless handler; SetOnChangeCallback binds one of the listener's per-item change
    /// methods to it.
    /// </summary>
    private delegate void OnCahngeCallback();

    private string PATH_LABEL_LEFT = "LabelLeft";

    private string PATH_LABEL_RIGHT = "LabelRight";

    private string PATH_ARROW_LEFT = "ArrowLeft";

    private string PATH_ARROW_RIGHT = "ArrowRight";

    private string PATH_LABEL_CENTER = "LabelCenter";

    private string PATH_GUAGE = "Guage";

    private UISlider m_slider;

    private int m_min;

    /// <summary>
    /// Defaults to a 0..100 range in steps of 1 until SetMinMax is called.
    /// </summary>
    private int m_max = 100;

    private int m_steps = 1;

    /// <summary>
    /// Last format string passed to SetLabelThumb; OnValueChange reuses it to redraw the thumb
    /// label.
    /// </summary>
    private string m_thumbtext = "{0}";

    private OnCahngeCallback callback;

    private void Awake()
    {
        Transform transform = base.gameObject.transform.FindChild(PATH_GUAGE);
        if (transform != null)
        {
            m_slider = transform.gameObject.GetComponent<UISlider>();
        }

        SetRepeatCallback(PATH_ARROW_LEFT);
        SetRepeatCallback(PATH_ARROW_RIGHT);
    }

    private void SetRepeatCallback(string pathObject)
    {
        Transform transform = base.gameObject.transform.FindChild(pathObject);
        if (transform != null)
        {
            RepeatButton component = transform.gameObject.GetComponent<RepeatButton>();
            if (component != null)
            {
                // Held arrows step through OnRepeat, so a repeat moves the value exactly as one
                // arrow click does.
                component.OnRepeatCallback = OnRepeat;
            }
        }
    }

    private void OnRepeat(int buttonid)
    {
        // Id 0 steps left; any other id steps right.
        if (buttonid == 0)
        {
            OnClickArrowLeft();
        }
        else
        {
            OnClickArrowRight();
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void SetLabelLeft(string text)
    {
        Transform transform = base.gameObject.transform.FindChild(PATH_LABEL_LEFT);
        if (transform != null)
        {
            OptionWindowControl.SetUILabelText(transform.gameObject, text);
        }
    }

    public void SetLabelRight(string text)
    {
        Transform transform = base.gameObject.transform.FindChild(PATH_LABEL_RIGHT);
        if (transform != null)
        {
            OptionWindowControl.SetUILabelText(transform.gameObject, text);
        }
    }

    public void SetLabelThumb(string text)
    {
        int value = GetValue();
        // Snaps down to a multiple of m_steps counted from zero, not from m_min. For example, 37
        // with steps 5 becomes 35, and the slider is moved to match.
        if (m_steps > 1)
        {
            int num = value / m_steps * m_steps;
            if (value != num)
            {
                value = num;
                SetValue(value);
            }
        }

        Transform transform = base.gameObject.transform.FindChild(PATH_LABEL_CENTER);
        if (transform != null)
        {
            string text2 = string.Empty;
            // A bad format string falls back to the bare number instead of throwing.
            try
            {
                text2 = string.Format(text, value);
            }
            catch (Exception)
            {
                text2 = string.Empty + value;
            }

            OptionWindowControl.SetUILabelText(transform.gameObject, text2);
            // The format is stored only when the centre label exists.
            m_thumbtext = text;
        }
    }

    /// <summary>
    /// The slider position is not changed here, so GetValue will read the same position against the
    /// new range; call SetValue afterwards to keep the old number.
    /// </summary>
    public void SetMinMax(int min, int max, int steps)
    {
        m_min = min;
        m_max = max;
        m_steps = steps;
    }

    public void SetValue(int n)
    {
        // Without a slider this does nothing.
        if (!(m_slider == null))
        {
            if (n < m_min)
            {
                n = m_min;
            }

            if (n > m_max)
            {
                n = m_max;
            }

            // When max is not greater than min, the slider is left untouched, which also avoids
            // dividing by zero.
            if (m_max > m_min)
            {
                float value = (float)(n - m_min) / (float)(m_max - m_min);
                m_slider.value = value;
            }
        }
    }

    public int GetValue()
    {
        if (m_slider == null)
        {
            return 0;
        }

        float value = m_slider.value;
        // Linear map back from the slider. For example, min 10, max 50 and position 0.5 give 30;
        // Math.Round then picks the nearest integer.
        float num = (float)m_min + (float)(m_max - m_min) * value;
        int result = (int)Math.Round(num);
        return result;
    }

    public void OnClickArrowLeft()
    {
        int value = GetValue();
        // Steps by m_steps and clamps to m_min; SetValue clamps again.
        value -= m_steps;
        if (value < m_min)
        {
            value = m_min;
        }

        SetValue(value);
    }

    public void OnClickArrowRight()
    {
        int value = GetValue();
        value += m_steps;
        if (value > m_max)
        {
            value = m_max;
        }

        SetValue(value);
    }

    public void OnValueChange()
    {
        SetLabelThumb(m_thumbtext);
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Only indices 0–3 bind a handler; any other index, or a null listener, keeps the previous
    /// callback.
    /// </summary>
    public void SetOnChangeCallback(int index, OptionWindowListener listener)
    {
        if (listener != null)
        {
            switch (index)
            {
                case 0:
                    callback = listener.OnChangeItem0;
                    break;
                case 1:
                    callback = listener.OnChangeItem1;
                    break;
                case 2:
                    callback = listener.OnChangeItem2;
                    break;
                case 3:
                    callback = listener.OnChangeItem3;
                    break;
            }
        }
    }
}
