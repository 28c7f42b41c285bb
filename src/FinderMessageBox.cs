/*
 * Shows one message box through the MessageBox3 component on the same object once Start runs. A
 * close flag is set when the box's callback fires or tapOKButton is called, and callers poll
 * isClose.
 */
using UnityEngine;

public class FinderMessageBox : MonoBehaviour
{
	private bool m_isClose = false;
	public GameObject BtnOK;
	private MessageBox3 m_mbDefault = null;
	misaRex.GameDataSet gds;

    public FinderMessageBox()
    {
    }

	void Start()
	{
		misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
		gds = (misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);

		Init ();
	}

	private void Init()
	{
		// 初期設定
		m_mbDefault = gameObject.GetComponent<MessageBox3>();
		m_mbDefault.Init();
		string message = string.Empty;
		// A failed lookup is logged and leaves the message empty, and the box is still shown; @n
		// markers become line breaks.
		try
		{
			message = util.Util.getGameMessage(2160).ToString();
			message = message.Replace("@n", "\n");
		}
		catch (System.Exception e)
		{
			belmelin.Utilwl3d.log(belmelin.Utilwl3d.ERROR, string.Empty + e);
		}

		m_mbDefault.Show(message);
		m_mbDefault.callback = delegate {
			m_isClose = true;

		};
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void tapOKButton()
	{
		m_isClose = true;
	}

	public bool isClose()
	{
		return m_isClose;
	}
}
