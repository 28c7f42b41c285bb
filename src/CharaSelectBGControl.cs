using UnityEngine;

public class CharaSelectBGControl : MonoBehaviour {

	/// <summary>
	/// 背景のモード
	/// </summary>
	private enum Mode {
		Normal,
		DragonTower,
	};
	
	private enum Orientation {
		Portrait,
		Landscape,
		unknown = Landscape,
	};
	
	/// <summary>
	/// 前面の地面はplay_bg_groudと共通
	/// </summary>
	[SerializeField]
	public GameObject m_mapQuad;
	
	/// <summary>
	/// 通常とDT用のマテリアル
	/// </summary>
	[SerializeField]
	public Material[]		m_bgMaterials;

	/// <summary>
	/// オーラ
	/// </summary>
	[SerializeField]
	public GameObject		m_auraObject;
	
	/// <summary>
	/// 再生成防止
	/// </summary>
	[SerializeField]
	public GameObject		m_map;
	
	/// <summary>
	/// エフェクトの表示位置まとめ
	/// </summary>
	[SerializeField]
	public Transform[]		m_mapPositions;

	/// <summary>
	/// エフェクトとして表示するマエリアル
	/// </summary>
	[SerializeField]
	public GameObject[]		m_effects;

	/// <summary>
	/// エフェクトの表示位置
	/// </summary>
	[SerializeField]
	public Transform[]		m_effectPositions;

	void Start () {
	}
	
	void Update () {
		
	}
}
