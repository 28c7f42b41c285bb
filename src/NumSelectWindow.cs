/*
 * Popup that lets the user pick a count with a slider, plus/minus press buttons, max/min buttons
 * or typed text, then reports it through a callback. The chosen value lives as text in m_minLabel
 * and is read back by parsing it. Its setter also moves the slider and the slider's knob sprite.
 * Each Update turns the slider position back into a value and writes it again, which snaps the
 * slider to whole steps, except while a press button is held. The first button passes the value to
 * the callback, the second passes -1, and both hide the window.
 */
using UnityEngine;
using wrap;
using belmelin;

public class NumSelectWindow : MonoBehaviour, observer.IInputTextObserver {
	[SerializeField]
	private UILabel m_titleLabel = null;
	[SerializeField]
	private UILabel[] m_buttonLabel = new UILabel[2];
	[SerializeField]
	private PressButton[] m_pressButton = new PressButton[2];
	[SerializeField]
	private UILabel m_viewLabel = null;
	[SerializeField]
	private UISlider m_slider = null;
	[SerializeField]
	private UILabel m_minLabel = null;
	[SerializeField]
	private UILabel m_maxLabel = null;
	[SerializeField]
	private UISprite m_sliderButtonSprite = null;
	[SerializeField]
	private int m_depth = 100;

    private const int NUM_SELECT_INPUT_TEXT_ID = 8193;
    private const int INPUT_TEXT_MAX = 11;
    /// <summary>
    /// Slider fraction for one step, 1/max after init; value n sits at n times this.
    /// </summary>
    private float m_oneScroll = 0f;



	private System.Action<int> finished{get;set;}

	/**
	 * 開く
	 */
	public void init(int max, int min, System.Action<int> func)
	{
		//初期化
		minNum = min;
		maxNum = max;
		titleLabel = util.Util.getGameMessage(499).ToString();		// 何本にしますか？
		string button1Str = util.Util.getGameMessage(939).ToString();	// 積む
		string button2Str = util.Util.getGameMessage(44).ToString();	// キャンセル
		this.setButtonLabel(button1Str, button2Str);
		// 100f / max / 100f equals 1 / max, so for example max 20 gives 0.05 per step.
		m_oneScroll = 100f / max / 100f;
		m_slider.value = m_oneScroll;
		finishedFunc = func;

		dispEnable = true;
	}


	// 表示/非表示
	public bool dispEnable {
		set {
            gameObject.SetActive(value);
		}
	}

	// Awake
	void Awake()
	{
        UIWidget window = gameObject.transform.FindChild("window").GetComponent<UIWidget>();
        window.depth = m_depth;

		//----------------------
		//初期化
		minNum = 1;
		maxNum = 1;
		m_oneScroll = 1f;
		m_slider.value = m_oneScroll;
		// Placeholder callback that ignores the value, so the buttons have a target until init
		// supplies a real one.
		finishedFunc = numSelectFinished;

        // Overrides the earlier slider assignments and leaves the slider at 0 until init sets it.
        m_slider.value = 0f;
        dispEnable = false;
        m_inputName = new String(string.Empty);
        m_requestInputKey = false;
    }

	// Use this for initialization
	void Start () {
		// Plus and minus repeat through PressButton while held, rather than firing once per click.
		m_pressButton[0].actionFunc = OnClickPlus;
		m_pressButton[1].actionFunc = OnClickMinus;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // プレスボタンが押されていたらsliderとのリンクをしない
        if (m_pressButton[0].pressed || m_pressButton[1].pressed) 
        {
            // Skipping here keeps the slider, which the held button is moving, from overwriting
            // the value that button just set.
            return;
        }

		float max = maxNum;
		double digitNum = System.Math.Pow(10, 2);
		// Rounds the step count up at the second decimal so float error does not lose a step: a
		// quotient of 2.9999998 becomes 3.0 and then 3, not 2. The result is clamped to 1..max and
		// truncated to int.
		float scrollDigitFixedRate = (float)(System.Math.Ceiling(m_slider.value / m_oneScroll * digitNum) / digitNum);
        //スクロール時にバー数字値が小数で取られると残る場合があるので小数点第２位くらいで取る

        minNum = (int)Mathf.Clamp(scrollDigitFixedRate, 1f, max);
    }

	//-----------------------------

	// 説明文設定
	private string titleLabel {
		set {
			m_titleLabel.text = value;
		}
	}

	// ボタンの名前
	private void setButtonLabel(string button1, string button2) {
		m_buttonLabel[0].text = button1;
		m_buttonLabel[1].text = button2;
	}

	// 現在の数値
	private int minNum {
		get {
			// Read back from the label text, so the label must always hold a valid integer.
			return int.Parse(m_minLabel.text);
		}
		set {
			m_minLabel.text = value.ToString();
			m_viewLabel.text = value.ToString();
			// Clamped so the slider never shows less than one step.
			m_slider.value = Mathf.Clamp(this.m_oneScroll * value, this.m_oneScroll, 1f);
            
            // スライダーに対し連動させる
            int absoluteWidth = (int)(m_slider.foregroundWidget.width * m_slider.value);
            // The knob is a 40-unit span centred at minus the filled width: width 400 at value 0.5
            // gives offsets -220 and -180.
            m_sliderButtonSprite.leftAnchor.absolute = -20 - absoluteWidth;
            m_sliderButtonSprite.rightAnchor.absolute = 20 - absoluteWidth;
        }
	}
	// 最大値
	private int maxNum {
		get {
			return int.Parse(m_maxLabel.text);
		}
		set {
			m_maxLabel.text = value.ToString();
		}
	}

	//---------

	// コールバック関数をセット
	public System.Action<int> finishedFunc {
		set {
            this.finished = value;
		}
	}
	// ボタン押下(終了)
	public void OnClickButton1() {
		if(finished != null) {
			finished(minNum);
		}
		else {
			Utilwl3d.log(4, "NumSelectWindow: finishedFunc error!");
		}
		
		// ウインドウ削除
		dispEnable = false;
	}
	public void OnClickButton2() {
		if(finished != null) {
			finished(-1);
		}
		else {
			Utilwl3d.log(4, "NumSelectWindow: finishedFunc error!");
		}
		
		// ウインドウ削除
		dispEnable = false;
	}
	// 上下・左右ボタン
	public void OnClickPlus() {
		int num = minNum + 1;
		// The bounds are 1 and maxNum.
		if(num > maxNum) {
			num = maxNum;
		}
		minNum = num;
	}
	public void OnClickMinus() {
		int num = minNum - 1;
		if(num < 1) {
			num = 1;
		}
		minNum = num;
	}
	public void OnClickMax() {
		minNum = maxNum;
	}
	public void OnClickMin() {
		minNum = 1;
	}

	public void numSelectFinished(int num)
	{
	}

	//-----------------


    // 数値入力欄入力ボタン
    private bool m_requestInputKey;

    // 名前
    private String m_inputName;

    public void OnClickInputName()
    {
        util.InputTextManager inputTextManager = (util.InputTextManager)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.INPUT_TEXT_MANAGER);
        inputTextManager.addObserver(this);
        m_requestInputKey = true;
    }
    /// <summary>
    /// テキスト入力開始要求.observer.IInputTextObserverのオーバーライド
    /// </summary>
    /// <param name="imeParam"></param>
    /// <returns></returns>
    public bool checkInputText(util.ImeParam imeParam)
    {
        if (m_requestInputKey == false)
        {
            return false;// false ＝ 入力開始が要求されていないため、入力画面を起動しない
        }

        // The input field starts filled with the current value, and the id lets resultInputText
        // ignore other inputs.
        m_inputName = new String(minNum.ToString());

        imeParam.initParam(NUM_SELECT_INPUT_TEXT_ID, 0, INPUT_TEXT_MAX, false, 0, 4, m_inputName, null, false);

        // Cleared so that one click opens the input screen only once.
        m_requestInputKey = false;
        return true;
    }

    /// <summary>
    /// 入力結果通知.observer.IInputTextObserverのオーバーライド
    /// </summary>
    /// <param name="result"></param>
    /// <param name="id"></param>
    /// <param name="param"></param>
    /// <param name="text"></param>
    public void resultInputText(bool result, int id, int param, String text)
    {
        if (id != NUM_SELECT_INPUT_TEXT_ID)
        {
            return;
        }
        if (result == true)
        {
            if (text.Length() !=0)
            {
                int addNum = 1;

                try
                {
                    // Parse failures are logged and leave the value unchanged; parsed values are
                    // clamped to 1..maxNum, so for example 0 becomes 1.
                    addNum = Integer.parseInt(text);
                    if(addNum < 1)
                    {
                        addNum = 1;
                    }
                    else if(addNum > maxNum)
                    { 
                        addNum = maxNum;
                    }
                    minNum = addNum;
                }
                catch (System.Exception e)
                {
                    Utilwl3d.log(4, "NumSelectWindow: resultInputText e=" + e.ToString());
                }
            }
            
        }

        // 入力終了
        util.InputTextManager inputTextManager = (util.InputTextManager)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.INPUT_TEXT_MANAGER);
        // The observer is removed whether or not the input was accepted, but only for this
        // window's id.
        inputTextManager.removeObserver(this);
    }    
}
