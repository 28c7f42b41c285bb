/*
 * Opens and closes the stat allocation screen as an exclusive layer and relays the server's
 * command results to it. openLayer publishes itself through the static
 * StatAllocationMain.m_exclusiveLayer, turns on full-screen mode and instantiates the screen
 * prefab from Resources. closeLayer tears the screen down and resets input. Bulk point requests go
 * out through SendMessage under a fresh request number, and the result message is decoded and
 * passed to the screen only while the layer is open.
 */
using misaRex;

/// <summary>
/// 受信 (ビッグエンディアン、GameMain が registerRecvMessage で登録):
///   SV_STAT_ALLOCATION_COMMAND_RESULT: int32 リクエスト番号, int32 コマンド (SendMessage.StatAllocationCommandId),
///     int32 結果 (PlayerDataSet.StatAllocationResult) -> ResultStatAllocationCommand
/// </summary>
public class StatAllocationExclusiveLayer : IExclusiveLayer, observer.IRecvMessageObserver
{
	private InstanceManager m_im;
	private GameDataSet m_iGDS;
	private GameOptionDataSet m_iGOP;
	private SendMessage m_sendMessage;
	
	private bool isOpen;

    private string m_prefabPath;
    private UnityEngine.GameObject m_ui;
    private UnityEngine.GameObject m_dlg;
    private StatAllocationMain m_main;
    private bool m_SaMode;


	private string m_prefabPath2;

    public StatAllocationExclusiveLayer()
    {
		m_prefabPath = "prefabs/ekoNGUI/StatAllocation/StatAllocationMain";
		m_prefabPath2 = "prefabs/ekoNGUI/Dialog/DialogWindow";
    }

	public void initialize()
	{
		m_im = InstanceManager.getInstance();
		m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
		m_iGOP = (GameOptionDataSet)m_im.getInstance(INSTANCEID.GAMEOPTIONDATASET);
		m_sendMessage = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
	}

	public int getType()
	{
		return 75;
	}

	public wrap.String getTypeName()
	{
		return new wrap.String("StatAllocateExclusiveLayer");
	}

	public bool isOpenLayer()
	{
		return isOpen;
	}

	public bool openLayer(int param)
	{
		// This must be set before the prefab is instantiated, because StatAllocationMain.Start
		// builds nothing while it is null.
		StatAllocationMain.m_exclusiveLayer = this;

		isOpen = true;

		m_SaMode = m_iGDS.m_myStatus.isSaModeStatus(m_iGDS.m_myStatus.GetClassID());

		m_iGDS.setFullScreenMode(true);

		// A screen that already exists is reused rather than instantiated again.
		if(!m_ui) {
			Open();
		}
		
		return true;
	}

	private void Open()
	{
		if(!m_ui) {
			UnityEngine.Object prefab = UnityEngine.Resources.Load(m_prefabPath);
			m_ui = UnityEngine.GameObject.Instantiate(prefab) as UnityEngine.GameObject;
		}
		if(m_ui){
			m_main = m_ui.GetComponent<StatAllocationMain>();
		}
	}

	public void closeLayer()
	{
		// Full-screen mode is switched off only if the layer is marked open.
		if(isOpen) {
			m_iGDS.setFullScreenMode(false);
		}
		
		// destroy also lets StatAllocationMain put back the camera culling masks it zeroed.
		destroy();
		
		util.MultiKeyInput multiKeyInput = new util.MultiKeyInput();
		multiKeyInput.cleanup();
		miveVan.InputUnity.Reset();
		isOpen = false;
	}

	private void destroy()
	{
		if(m_main){
			m_main.Destroy();
			m_main = null;
		}
		
		if(m_ui) {
			UnityEngine.Object.Destroy(m_ui);
			m_ui = null;
		}
		if(m_dlg) {
			UnityEngine.Object.Destroy(m_dlg);
			m_dlg = null;
		}
	}

	public void exitLayer()
	{
	}

	public bool keyEventProceed(util.MultiKeyInput mkeyInput)
	{
		return true;

	}

	public bool proceed(float oneFrameSpeed)
	{
		return true;
	}

	public bool isReturnMenu()
	{
		return false;
	}

	public void draw(drawLib.Graphics g)
	{
	}

	public void rotateSetting()
	{
	}

	public bool SendStatAllocationCommandRequest_BulkAddPoint(SendMessage.StatAllocationData[] requestData)
	{
		// The number is stored as the sent request only when SendMessage accepts the request; on
		// failure false is returned and nothing is recorded.
		int reqno = m_iGDS.generateStatAllocationCommandReqNo();

		if(m_sendMessage.clientStatAllocationCommandRequest_BulkAddPoint(reqno, requestData)) {

			m_iGDS.setSendedStatAllocationCommandReqNo(reqno);
			return true;
		}

		return false;
	}

	/// <summary>受信するメッセージを登録する</summary>
	public void registerRecvMessage(RecvMessage rm)
	{
		rm.addRecvProcMap(PROTOCOL_ID.SV_STAT_ALLOCATION_COMMAND_RESULT, this, GameDataSet.GAMEMODE.MAIN, "StatAllocationExclusiveLayer");
	}

	public void recvMessage(int protocolType, util.BinaryAdapter binAdp)
	{
		// The fields must be read in the order of the layout above; the request number is read
		// only to move past it.
		binAdp.readInt32();
		SendMessage.StatAllocationCommandId cmd = (SendMessage.StatAllocationCommandId)binAdp.readInt32();
		ResultStatAllocationCommand((PlayerDataSet.StatAllocationResult)binAdp.readInt32(), cmd);
	}

	public void recvMessage(int protocolType, byte[] data, int dataLength)
	{
		recvMessage(protocolType, new util.BinaryAdapter(data, 0, dataLength));
	}

	public void recvError(int protocolType, long requestId)
	{
	}

	public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
	{
		return false;
	}

	public void ResultStatAllocationCommand(PlayerDataSet.StatAllocationResult res, SendMessage.StatAllocationCommandId cmd)
	{
		// Results that arrive after the layer is closed are dropped.
		if(!isOpen) {
			return;
		}
		if(m_main) {
			m_main.ResultStatAllocationCommand(res, cmd);
		}
	}
}
