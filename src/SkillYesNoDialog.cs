/*
 * Shows a modal yes/no dialog by scaling its object, and reports the choice through IsOpen and
 * Result, which callers poll. OpenDialog resets the result to None, fills the labels, rewinds the
 * message scroll view, and tweens the scale from 0.1 up to 1 over 0.2 seconds. Either button
 * records Yes or No and tweens the scale to zero. IsOpen turns false at once, while the shrink
 * still plays.
 */
using UnityEngine;

public class SkillYesNoDialog : MonoBehaviour {

    // 結果の項目
    public enum YesNoResult
    {
        None,   // なし
        Yes,    // はい
        No,     // いいえ
    };

    [SerializeField]
    private UILabel m_title;

    [SerializeField]
    private UILabel m_message = null;

    [SerializeField]
    private UILabel m_cancelButtonLabel = null;

    [SerializeField]
    private UILabel m_selectButtonLabel = null;

    private bool m_isOpen;

    private YesNoResult m_result;


	// UI表示判定関数
    public bool IsOpen
    {
        get { return m_isOpen; }
    }

    // 結果取得用プロパティ
    public YesNoResult Result
    {
        get { return m_result; }
    }

	// Use this for initialization
	void Start () {
        Init();
	}
	
	// Update is called once per frame
	void Update () {

	}

    // 初期化処理
    private void Init()
    {
        m_isOpen = false;
        m_result = YesNoResult.None;

        // 座標等を初期化
        this.transform.localScale = Vector3.zero;
    }

    // ダイアログを開く処理
    public void OpenDialog(string title, string message, string cancelText, string selectText)
    {
        Init();

        this.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        // 表示するテキストを設定
		m_title.text = title;
		m_message.gameObject.GetComponent<WLUIWrapText>().SetMessage(message);
        m_cancelButtonLabel.text = cancelText;
        m_selectButtonLabel.text = selectText;

        // スクロールバーを一番上に戻す
        UIScrollView sv = m_message.transform.parent.GetComponent<UIScrollView>();
        // The message label's parent must carry a UIScrollView. Setting the bar to 0 and resetting
        // the view returns to the top of a message that an earlier opening left scrolled down.
        sv.verticalScrollBar.value = 0.0f;
        sv.ResetPosition();
        sv.UpdateScrollbars();

        m_isOpen = true;
        TweenScale.Begin(gameObject, 0.2f, Vector3.one);
    }

    // キャンセルボタンをタップした時の処理
    public void TapCancelButton()
    {
        m_result = YesNoResult.No;

        CloseDialog();
    }

    // 決定ボタンをタップした時の処理
    public void TapSelectButton()
    {
        m_result = YesNoResult.Yes;

        CloseDialog();
    }

    // ダイアログを閉じる処理
    private void CloseDialog()
    {
        TweenScale.Begin(gameObject, 0.1f, Vector3.zero);
        m_isOpen = false;
    }
}
