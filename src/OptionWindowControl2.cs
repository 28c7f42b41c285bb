/*
 * Runs an options window in which the host registers settings per category, shows one category at
 * a time in a recycling scroll list, and reports each edit back through delegates. Start calls
 * onLoadOption so the host can fill the option map. The first Update then builds the list for the
 * current or restored category and reapplies saved scroll positions. Each row is filled from an
 * OptionValue by OnUpdateItem. User edits arrive in OnValueChanged, which records the new value
 * and forwards it along with the value first registered. The Default and LightWeight buttons ask
 * for confirmation; on Yes, the host resets its options, the window reloads them, pushes every
 * value, and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using belmelin;
using wrap;

public class OptionWindowControl2 : MonoBehaviour
{
    public enum Category
    {
        Graphics,
        Sound,
        Display,
        Chat,
        Operation,
        Notification,
        Net,
        Reset
    }

    public enum ButtonType
    {
        Default,
        LightWeight
    }

    public delegate void OnLoadOption(OptionWindowControl2 optWindow);

    public delegate void OnCloseOption(OptionWindowControl2 optWindow);

    public delegate void OnUpdateOptionValue(int id, int newValue, int initValue, bool allUpdate);

    public delegate void OnDefaultOption();

    public delegate void OnLightWeightOption();

    public delegate bool OnCheckEnableOption(int id);

    public delegate void OnEventReturn();

    public delegate void OnEventDestroy();

    /// <summary>
    /// Snapshot of the selected category and each category's scroll position, used to reopen the
    /// window where it was left.
    /// </summary>
    public class LastSetting
    {
        public Dictionary<Category, float> m_scrollBarValueMap = new Dictionary<Category, float>();

        public Category m_category = Category.Display;
    }

    /// <summary>
    /// One registered option. m_nowValue keeps the value given at registration, and m_newValue
    /// tracks the user's edit. Buttons set neither value.
    /// </summary>
    private class OptionValue
    {
        public OptionElement.Type m_type;

        public int m_id;

        public string m_title;

        public string m_info;

        public string m_label0;

        public string m_label1;

        public string m_label2;

        public int m_min;

        public int m_max;

        public int m_steps;

        public int m_nowValue;

        public int m_newValue;

        public ButtonType m_btnType;

        public void SetRadio2(int id, string title, string info, string label0, string label1, int value)
        {
            m_type = OptionElement.Type.Radio2;
            m_id = id;
            m_title = title;
            m_info = info;
            m_label0 = label0;
            m_label1 = label1;
            m_nowValue = (m_newValue = value);
        }

        public void SetRadio3(int id, string title, string info, string label0, string label1, string label2, int value)
        {
            m_type = OptionElement.Type.Radio3;
            m_id = id;
            m_title = title;
            m_info = info;
            m_label0 = label0;
            m_label1 = label1;
            m_label2 = label2;
            m_nowValue = (m_newValue = value);
        }

        public void SetStrnum(int id, string title, string info, int value)
        {
            m_type = OptionElement.Type.Strnum;
            m_id = id;
            m_title = title;
            m_info = info;
            m_nowValue = (m_newValue = value);
        }

        public void SetGauge(int id, string title, string info, string labelMin, string labelMax, string formatThumb,
            int min, int max, int steps, int value)
        {
            m_type = OptionElement.Type.Gauge;
            m_id = id;
            m_title = title;
            m_info = info;
            // For gauges, label0 and label1 hold the end labels and label2 holds the thumb format
            // string.
            m_label0 = labelMin;
            m_label1 = labelMax;
            m_label2 = formatThumb;
            m_min = min;
            m_max = max;
            m_steps = steps;
            m_nowValue = (m_newValue = value);
        }

        public void SetButton(int id, string title, string info, string labelButton, ButtonType btnType)
        {
            m_type = OptionElement.Type.Button;
            m_id = id;
            m_title = title;
            m_info = info;
            m_label0 = labelButton;
            m_btnType = btnType;
        }
    }

    /// <summary>
    /// \u30ab\u30c6\u30b4\u30ea\u30de\u30c3\u30d7
    /// </summary>
    private Dictionary<Category, List<OptionValue>> m_optionValueMap = new Dictionary<Category, List<OptionValue>>();

    /// <summary>
    /// \u30b9\u30af\u30ed\u30fc\u30eb\u30d0\u30fc\u4f4d\u7f6e
    /// </summary>
    private Dictionary<Category, float> m_scrollBarValueMap = new Dictionary<Category, float>();

    [SerializeField]
    private GameObject m_prefabElement;

    [SerializeField]
    private GameObject m_prefabMsgBox;

    [SerializeField]
    private WLUIVrWrapContent m_vrWrapContent;

    [SerializeField]
    private UIScrollBar m_scrollBar;

    [SerializeField]
    private UILabel m_titleLabel;

    public Category m_category = Category.Display;

    [SerializeField]
    private Category m_initCategory = Category.Display;

    [SerializeField]
    private TweenScale m_openTweenScale;

    public OnLoadOption onLoadOption;

    public OnCloseOption onCloseOption;

    public OnUpdateOptionValue onUpdateOptionValue;

    public OnDefaultOption onDefaultOption;

    public OnLightWeightOption onLightWeightOption;

    public OnCheckEnableOption onCheckEnableOption;

    public OnEventReturn onEventReturn;

    public OnEventDestroy onEventDestroy;

    /// <summary>
    /// Stays 0 from Start until the first Update builds the list, then becomes 1, so that build
    /// runs only once.
    /// </summary>
    private int m_setupSeq;

    private LastSetting m_lastSetting;

    private List<OptionValue> m_currentOptionList;

    /// <summary>
    /// Set while a row is being filled so that changes reported during filling are not treated as
    /// user edits.
    /// </summary>
    private bool m_disableOnValueChanged;

    public LastSetting GetLastSetting()
    {
        // The current category's scroll position is saved first, so the snapshot includes it.
        if (m_scrollBar != null)
        {
            m_scrollBarValueMap[m_category] = m_scrollBar.value;
        }

        LastSetting lastSetting = new LastSetting();
        lastSetting.m_category = m_category;
        foreach (KeyValuePair<Category, float> item in m_scrollBarValueMap)
        {
            // Entries are copied, so later scrolling does not alter a returned snapshot.
            lastSetting.m_scrollBarValueMap.Add(item.Key, item.Value);
        }

        return lastSetting;
    }

    public void SetLastSetting(LastSetting ls)
    {
        // Only read during the first Update, so it has to be set before then to take effect.
        m_lastSetting = ls;
    }

    private void Start()
    {
        LoadOption();
        m_setupSeq = 0;
    }

    private void Update()
    {
        int setupSeq = m_setupSeq;
        if (setupSeq == 0)
        {
            // Advancing the counter first keeps this block from running on later frames.
            m_setupSeq++;
            if (m_lastSetting != null)
            {
                m_category = m_lastSetting.m_category;
            }

            // The scroll position is not resumed here because the restored map is not yet in
            // place; it is applied below, after the copy.
            InitList(m_category, false);
            if (m_lastSetting != null)
            {
                m_scrollBarValueMap.Clear();
                foreach (KeyValuePair<Category, float> item in m_lastSetting.m_scrollBarValueMap)
                {
                    m_scrollBarValueMap.Add(item.Key, item.Value);
                }

                ResumeScrollBarValue();
            }
        }
    }

    private void OnDestroy()
    {
        // Tells the host the window is closing whenever the component is destroyed.
        CloseOptionNotification();
    }

    public void RegisterOptionRadio2(int id, Category category, string title, string info, string label0, string label1,
        int value)
    {
        OptionValue optVal = new OptionValue();
        optVal.SetRadio2(id, title, info, label0, label1, value);
        RegisterOption(category, optVal);
    }

    public void RegisterOptionRadio3(int id, Category category, string title, string info, string label0, string label1,
        string label2, int value)
    {
        OptionValue optVal = new OptionValue();
        optVal.SetRadio3(id, title, info, label0, label1, label2, value);
        RegisterOption(category, optVal);
    }

    public void RegisterOptionStrnum(int id, Category category, string title, string info, int value)
    {
        OptionValue optVal = new OptionValue();
        optVal.SetStrnum(id, title, info, value);
        RegisterOption(category, optVal);
    }

    public void RegisterOptionGauge(int id, Category category, string title, string info, string labelMin,
        string labelMax, string formatThumb, int min, int max, int steps, int value)
    {
        OptionValue optVal = new OptionValue();
        optVal.SetGauge(id, title, info, labelMin, labelMax, formatThumb, min, max, steps, value);
        RegisterOption(category, optVal);
    }

    public void RegisterOptionButton(int id, Category category, string title, string info, string labelButton,
        ButtonType btnType)
    {
        OptionValue optVal = new OptionValue();
        optVal.SetButton(id, title, info, labelButton, btnType);
        RegisterOption(category, optVal);
    }

    /// <summary>
    /// Options keep their registration order within a category. Ids are not checked for duplicates.
    /// </summary>
    private void RegisterOption(Category category, OptionValue optVal)
    {
        if (!m_optionValueMap.ContainsKey(category))
        {
            m_optionValueMap.Add(category, new List<OptionValue>());
        }

        m_optionValueMap[category].Add(optVal);
    }

    public int GetOptionNewValue(int id)
    {
        // Searches every category and returns the first option whose id matches. If no option has
        // that id, it returns int.MinValue.
        foreach (KeyValuePair<Category, List<OptionValue>> item in m_optionValueMap)
        {
            foreach (OptionValue item2 in item.Value)
            {
                if (item2.m_id == id)
                {
                    return item2.m_newValue;
                }
            }
        }

        return int.MinValue;
    }

    private void InitList(Category category, bool resumeScrollBarValue)
    {
        // The old rows are removed before the previous category's scroll position is stored and
        // the new category is switched in.
        m_vrWrapContent.DestroyAllChild();
        if (m_scrollBar != null)
        {
            m_scrollBarValueMap[m_category] = m_scrollBar.value;
        }

        m_category = category;
        SetTitleLabel(m_category);
        m_currentOptionList = GetCategoryList(m_category);
        int num = 0;
        // A category with no registered options yields an empty list.
        if (m_currentOptionList != null)
        {
            num = m_currentOptionList.Count;
        }

        int itemSize = m_vrWrapContent.itemSize;
        bool reverse;
        // The wrap content reports how many row objects to create; rows are recycled, so this can
        // be fewer than the option count.
        int num2 = m_vrWrapContent.SetupItemBegin(num, itemSize, out reverse);
        int num3 = 0;
        int depth = WLUITools.GetDepth(m_vrWrapContent.gameObject);
        for (int i = 0; i < num2; i++)
        {
            GameObject gameObject = WLUITools.OpenPrefab(m_vrWrapContent.gameObject, m_prefabElement, false, true, 1);
            // Rows are stacked downward. For example, with itemSize 80, rows 0, 1 and 2 sit at y =
            // 0, −80 and −160.
            gameObject.transform.localPosition = new Vector3(0f, num3, 0f);
            WLUITools.SetDepth(gameObject, depth);
            gameObject.name = "item " + i;
            WLUIVrItem component = gameObject.GetComponent<WLUIVrItem>();
            if (component != null)
            {
                component.ItemIndex = i;
                // The delegate finds OnUpdateItem by its name, so renaming that method breaks row
                // refreshes. The row object is passed as its parameter so the wrap content can
                // refill that row after changing its index.
                EventDelegate eventDelegate = new EventDelegate(this, "OnUpdateItem");
                EventDelegate.Parameter parameter = eventDelegate.parameters[0];
                parameter.obj = gameObject;
                component.onUpdateItem.Add(eventDelegate);
            }

            // Each row is filled right away rather than waiting for the first refresh.
            OnUpdateItem(gameObject);
            num3 -= itemSize;
        }

        m_vrWrapContent.SetupItemEnd(num, itemSize, reverse);
        if (resumeScrollBarValue)
        {
            ResumeScrollBarValue();
        }
    }

    private void ResumeScrollBarValue()
    {
        // Categories that were never shown have no saved position and keep the scroll bar as it
        // is.
        if (m_scrollBar != null && m_scrollBarValueMap.ContainsKey(m_category))
        {
            m_scrollBar.value = m_scrollBarValueMap[m_category];
        }
    }

    private bool CheckEnableOption(int id)
    {
        if (onCheckEnableOption != null)
        {
            return onCheckEnableOption(id);
        }

        // With no host check, every option is enabled.
        return true;
    }

    private void OnUpdateItem(GameObject obj)
    {
        m_disableOnValueChanged = false;
        WLUIVrItem component = obj.GetComponent<WLUIVrItem>();
        int itemIndex = component.ItemIndex;
        if (m_currentOptionList == null)
        {
            return;
        }

        // Rows whose index falls outside the option list are left unchanged.
        if (itemIndex < 0 || itemIndex >= m_currentOptionList.Count)
        {
            return;
        }

        OptionValue optionValue = m_currentOptionList[itemIndex];
        m_disableOnValueChanged = true;
        try
        {
            OptionElement component2 = obj.GetComponent<OptionElement>();
            switch (optionValue.m_type)
            {
                case OptionElement.Type.Radio2:
                    component2.SetDataRadio2(base.gameObject, optionValue.m_id, optionValue.m_title, optionValue.m_info,
                        optionValue.m_label0, optionValue.m_label1, optionValue.m_newValue);
                    break;
                case OptionElement.Type.Radio3:
                    component2.SetDataRadio3(base.gameObject, optionValue.m_id, optionValue.m_title, optionValue.m_info,
                        optionValue.m_label0, optionValue.m_label1, optionValue.m_label2, optionValue.m_newValue);
                    break;
                case OptionElement.Type.Strnum:
                    component2.SetDataStrnum(base.gameObject, optionValue.m_id, optionValue.m_title, optionValue.m_info,
                        optionValue.m_newValue);
                    break;
                case OptionElement.Type.Gauge:
                    component2.SetDataGauge(base.gameObject, optionValue.m_id, optionValue.m_title, optionValue.m_info,
                        optionValue.m_label0, optionValue.m_label1, optionValue.m_label2, optionValue.m_min,
                        optionValue.m_max, optionValue.m_steps, optionValue.m_newValue);
                    break;
                case OptionElement.Type.Button:
                    // The handler is named from the enum, giving OnButtonDefault or
                    // OnButtonLightWeight; renaming either the enum members or the methods breaks
                    // the buttons.
                    component2.SetDataButton(base.gameObject, optionValue.m_id, optionValue.m_title, optionValue.m_info,
                        optionValue.m_label0, "OnButton" + optionValue.m_btnType);
                    break;
            }

            // Each refill asks the host again whether the option may be used.
            component2.isEnabled = CheckEnableOption(optionValue.m_id);
        }
        catch (Exception ex)
        {
            // A failure is logged with the option id and is not rethrown, so one bad row does not
            // stop the others.
            Utilwl3d.log(4, "OptionWindowControl2.OnUpdateItem: id=" + optionValue.m_id + " e=" + ex);
        }
        finally
        {
            // The flag is cleared even on failure, so later user edits are not lost.
            m_disableOnValueChanged = false;
        }
    }

    private List<OptionValue> GetCategoryList(Category category)
    {
        if (m_optionValueMap.ContainsKey(category))
        {
            return m_optionValueMap[category];
        }

        return null;
    }

    private void SetTitleLabel(Category category)
    {
        // Each category maps to its own message id, and any other value falls back to a default
        // message.
        string text = string.Empty;
        switch (category)
        {
            case Category.Graphics:
                text = global::util.Util.getGameMessage(1238).ToString();
                break;
            case Category.Sound:
                text = global::util.Util.getGameMessage(1239).ToString();
                break;
            case Category.Display:
                text = global::util.Util.getGameMessage(1234).ToString();
                break;
            case Category.Operation:
                text = global::util.Util.getGameMessage(1235).ToString();
                break;
            case Category.Notification:
                text = global::util.Util.getGameMessage(1236).ToString();
                break;
            case Category.Chat:
                text = global::util.Util.getGameMessage(1237).ToString();
                break;
            case Category.Net:
                text = global::util.Util.getGameMessage(1240).ToString();
                break;
            case Category.Reset:
                text = global::util.Util.getGameMessage(1241).ToString();
                break;
            default:
                text = global::util.Util.getGameMessage(1233).ToString();
                break;
        }

        if (m_titleLabel != null)
        {
            m_titleLabel.text = text;
        }
    }

    public void OnClickCategoryGraphics(OptionCategoryButton ocb)
    {
        // Switches category and restores that category's last scroll position.
        InitList(Category.Graphics, true);
    }

    public void OnClickCategorySound(OptionCategoryButton ocb)
    {
        InitList(Category.Sound, true);
    }

    public void OnClickCategoryDisplay(OptionCategoryButton ocb)
    {
        InitList(Category.Display, true);
    }

    public void OnClickCategoryNotification(OptionCategoryButton ocb)
    {
        InitList(Category.Notification, true);
    }

    public void OnClickCategoryOperation(OptionCategoryButton ocb)
    {
        InitList(Category.Operation, true);
    }

    public void OnClickCategoryChat(OptionCategoryButton ocb)
    {
        InitList(Category.Chat, true);
    }

    public void OnClickCategoryNet(OptionCategoryButton ocb)
    {
        InitList(Category.Net, true);
    }

    public void OnClickCategoryReset(OptionCategoryButton ocb)
    {
        InitList(Category.Reset, true);
    }

    /// <summary>
    /// The pair holds an option id and its new value. Only the category on screen is searched.
    /// </summary>
    private void OnValueChanged(KeyValuePair<int, int> p)
    {
        if (!m_disableOnValueChanged)
        {
            int key = p.Key;
            int value = p.Value;
            bool flag = false;
            if (m_currentOptionList != null)
            {
                foreach (OptionValue currentOption in m_currentOptionList)
                {
                    if (currentOption.m_id == key)
                    {
                        currentOption.m_newValue = value;
                        // The host receives both the new value and the value first registered,
                        // with allUpdate false.
                        UpdateOptionValue(key, currentOption.m_newValue, currentOption.m_nowValue, false);
                        flag = true;
                        break;
                    }
                }
            }

            if (!flag)
            {
                // An unknown id is only logged.
                Utilwl3d.log(4, "OnValueChanged: not found. id=" + key + " value=" + value);
            }
        }
    }

    private void LoadOption()
    {
        // Existing options are cleared before the host is called, so the host must register the
        // full set again inside onLoadOption.
        m_currentOptionList = null;
        m_optionValueMap.Clear();
        if (onLoadOption != null)
        {
            onLoadOption(this);
        }
    }

    private void CloseOptionNotification()
    {
        if (onCloseOption != null)
        {
            onCloseOption(this);
        }
    }

    private void UpdateOptionValue(int id, int newValue, int initValue, bool allUpdate)
    {
        if (onUpdateOptionValue != null)
        {
            onUpdateOptionValue(id, newValue, initValue, allUpdate);
        }
    }

    private void AllUpdateValueOption()
    {
        foreach (KeyValuePair<Category, List<OptionValue>> item in m_optionValueMap)
        {
            foreach (OptionValue item2 in item.Value)
            {
                switch (item2.m_type)
                {
                    default:
                        // Every non-button option in every category is pushed with allUpdate true.
                        UpdateOptionValue(item2.m_id, item2.m_newValue, item2.m_nowValue, true);
                        break;
                    case OptionElement.Type.Button:
                        break;
                }
            }
        }
    }

    private void OpenConfirmDialog(string message, string btnText0, string btnText1, string command)
    {
        // Command names the method the dialog calls with its result, such as
        // OnConfirmResult_Default, and 100 is passed to OpenDialog along with it.
        GameObject gameObject = WLUITools.OpenDialog(base.gameObject, m_prefabMsgBox, 100, this, command);
        var component = gameObject.GetComponent<WLDialogResult>();
        component.SetMessage(message);
        component.SetButtonLabel(0, btnText0);
        component.SetButtonLabel(1, btnText1);
        WLUITools.SetDimmerColor(gameObject);
        WLUITools.AddOpenDialogScaleTween(gameObject);
    }

    private void OnButtonDefault()
    {
        var gameMessage = global::util.Util.getGameMessage(1213);
        var gameMessage2 = global::util.Util.getGameMessage(1214);
        var gameMessage3 = global::util.Util.getGameMessage(1215);
        OpenConfirmDialog(gameMessage.ToString(), gameMessage2.ToString(), gameMessage3.ToString(),
            "OnConfirmResult_Default");
    }

    private void OnConfirmResult_Default(GameObject dlg)
    {
        var result = dlg.GetComponent<WLDialogResult>().Result;
        if (result == WLDialogResult.ResultCode.Yes)
        {
            Utilwl3d.log(2, "OnConfirmResult_Default.Yes");
            // The host performs the reset first. The window then reloads the options the host
            // registers, pushes them all, and returns to the initial category.
            if (onDefaultOption != null)
            {
                onDefaultOption();
            }

            LoadOption();
            AllUpdateValueOption();
            InitList(m_initCategory, true);
        }
    }

    private void OnButtonLightWeight()
    {
        var gameMessage = global::util.Util.getGameMessage(1216);
        var gameMessage2 = global::util.Util.getGameMessage(1217);
        var gameMessage3 = global::util.Util.getGameMessage(1218);
        OpenConfirmDialog(gameMessage.ToString(), gameMessage2.ToString(), gameMessage3.ToString(),
            "OnConfirmResult_LightWeight");
    }

    private void OnConfirmResult_LightWeight(GameObject dlg)
    {
        var result = dlg.GetComponent<WLDialogResult>().Result;
        if (result == WLDialogResult.ResultCode.Yes)
        {
            Utilwl3d.log(2, "OnConfirmResult_LightWeight.Yes");
            if (onLightWeightOption != null)
            {
                onLightWeightOption();
            }

            // The steps run in the same order as the default reset, after the host's lightweight
            // setup.
            LoadOption();
            AllUpdateValueOption();
            InitList(m_initCategory, true);
        }
    }

    public void OnEventSimpleDestroy()
    {
        if (onEventDestroy != null)
        {
            onEventDestroy();
        }
    }

    public void OnEventSimpleDestroyReturn()
    {
        if (onEventReturn != null)
        {
            onEventReturn();
        }
    }

    public void SetEnableOpenTweenScale(bool enable)
    {
        // Only disabling has an effect: the open tween stops and the scale snaps to full size.
        // Passing true changes nothing.
        if (m_openTweenScale != null && !enable)
        {
            m_openTweenScale.enabled = enable;
            m_openTweenScale.gameObject.transform.localScale = Vector3.one;
        }
    }
}
