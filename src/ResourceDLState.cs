/*
 * Shows network traffic figures on a label while the shared game data's m_showResourceDLState flag
 * is set and the game is in the MAIN, ZONELOGIN or ZONEINITIALIZE mode; in other modes the label
 * is hidden. The first line holds the count and byte total from one protocol check of the
 * received-message instance, the second the total received bytes and the 60-second average, and
 * the third the total sent bytes. The totals come from the TCP or HTTP static counters, depending
 * on the active net type.
 */
using System;
using UnityEngine;
using TJL;
using misaRex;
using miveVan;

public class ResourceDLState : MonoBehaviour
{
	[SerializeField]
	private UILabel m_label;
	
	private GameDataSet m_iGDS = null;
	private GameDataSet cachedGDS
	{
		get
		{
			if(m_iGDS == null)
			{
				m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			}
			return m_iGDS;
		}
	}	
	private RecvMessage m_recvMessage = null;
	private RecvMessage cachedRecvMessage
	{
		get
		{
			if(m_recvMessage == null)
			{
				m_recvMessage = (RecvMessage)InstanceManager.getInstance().getInstance(INSTANCEID.RECV_MESSAGE);
			}
			return m_recvMessage;
		}
	}

	private void Awake()
	{
		if(m_label == null)
		{
			m_label = this.GetComponent<UILabel>();
		}
	}

	// Use this for initialization
	void Start()
	{
		GameDataSet gds = cachedGDS;
		if(gds != null)
		{
			WLUITools.SetEnabled(m_label, false);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// gameDataSetで管理
		GameDataSet gds = cachedGDS;
		if(gds != null)
		{
			GameDataSet.GAMEMODE m = gds.getGameMode();
			if(m != GameDataSet.GAMEMODE.MAIN && 
			   m != GameDataSet.GAMEMODE.ZONELOGIN && 
			   m != GameDataSet.GAMEMODE.ZONEINITIALIZE)
			{
				WLUITools.SetEnabled(m_label, false);
				return;
			}
			
			WLUITools.SetEnabled(m_label, gds.m_showResourceDLState); // gameDataSetで管理
			if(gds.m_showResourceDLState == true)
			{
				// ダウンロード受信量と毎秒受信量を表示（updateへ移動:受信量は常時計算されているので）
				RecvMessage recvMessage = cachedRecvMessage;
				if(recvMessage != null)
				{
					// リソースダウンロードの表示
					RecvMessage.ProtocolCheck recvMessageNowMesurement = recvMessage.getProtocolCheck(139265);
					// These defaults stay when the protocol check or the net instance is missing,
					// so the label still shows zeros.
					string text3 = "0B";
					string text4 = "0";
					if(recvMessageNowMesurement != null)
					{
						text3 = MakeByteSize(recvMessageNowMesurement.recivedByte);
						text4 = String.Format("{0}", recvMessageNowMesurement.recvCount);
					}

					// 下り受信量
					ITJL itjl = (ITJL)InstanceManager.getInstance().getInstance(INSTANCEID.TJL);
					string text0 = "0B";
					string text1 = string.Empty;
					string text2 = "0B";
					if(itjl != null)
					{
						if(itjl.getNetType() == TJLNetType.NET_TYPE_TJL_TCP)
						{
							text0 = MakeByteSize(TJLTcp2.getTotalRecvBytes());
							text1 = TJLTcp2.getRecvAveSize60secString();
							text2 = MakeByteSize(TJLTcp2.getTotalSendBytes());
						}
						else
						{
							text0 = MakeByteSize(TJLHttp.getTotalRecvBytes());
							text1 = TJLHttp.getRecvAveSize60secString();
							text2 = MakeByteSize(TJLHttp.getTotalSendBytes());
						}
					}
					
					string text = String.Format("{0}  {1}\n{2}  {3}\n{4}", text4, text3, text0, text1, text2);
					WLUITools.SetLabel(m_label, text);
				}
			}
		}
	}
	
	/// <summary>
	/// Picks the largest unit reached, in steps of 1024: 1536 gives 1.50KB, 1048576 gives 1.000MB,
	/// and anything under 1024 is shown as whole bytes.
	/// </summary>
	private string MakeByteSize(long size)
	{
		if (size >= 1024 * 1024 * 1024L)
		{
			float fSize = size * 1.0f / (1024.0f * 1024.0f * 1024.0f);
			return String.Format("{0:0.000}GB", fSize);
		}
		else if (size >= 1024 * 1024L)
		{
			float fSize = size * 1.0f / (1024.0f * 1024.0f);
			return String.Format("{0:0.000}MB", fSize);
		}
		else if (size >= 1024L)
		{
			float fSize = size * 1.0f / (1024.0f);
			return String.Format("{0:0.00}KB", fSize);
		}
		return string.Format("{0}B", size);
	}
}
