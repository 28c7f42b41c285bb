using UnityEngine;
using UnityEngine.SceneManagement;

public class GachaDummyBG : MonoBehaviour 
{
	[SerializeField]
	private GameObject			m_dummyBG;
	
	private misaRex.GameDataSet m_iGDS;
	misaRex.InstanceManager m_im = misaRex.InstanceManager.getInstance();
	
	private void SetupEko() 
	{
		if(null != m_iGDS)
		{
			return;
		}

		if(SceneManager.GetActiveScene().name == "TestKagami")
		{
			return;
		}
		m_iGDS = (misaRex.GameDataSet)m_im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
	}
	
	// Use this for initialization
	void Start () 
	{
		SetupEko ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		SetupEko();

		//--------------------------------------
		//	初回ガチャ演出シナリオを鑑賞するには、
		//	ゲーム起動→
		//	クエスト１－１をクリアする→
		//	トップに戻る→ガチャアイコン押下→
		//	ガチャ可能画面でバック
		//
		// 	上記の方法でガチャ画面を発生させます。
		//	トップ画面でガチャの背景が見えない状態になるので、
		//	ダミー背景をガチャ画面以外で見えないように修正しました。
		if(SceneManager.GetActiveScene().name == "TestKagami")
		{
			return;
		}
		if(m_dummyBG && m_dummyBG.activeSelf)
		{
			m_dummyBG.SetActive(false);
		}
	}

} // end GachaDummyBG

///========================================================================
///EOF
