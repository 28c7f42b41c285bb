/*
 * Places six radar-chart markers on a hexagon from per-axis stat values, and keeps the chart root
 * and its camera scaled to the NGUI UIRoot height and the screen orientation. Awake creates one
 * RadarChartParameter per axis, all with base 250, and groups the eighteen marker references into
 * three rows of six. Callers feed values through SetBasePoint, SetPoint and SetMaxPoint, but the
 * markers move only when UpdateRadarChart runs; Start runs it once. Each frame, Update rescales
 * the camera first and then moves the chart root, which depends on the new orthographic size.
 */
using UnityEngine;

public class RadarChartControl : MonoBehaviour
{
    /// <summary>
    /// One axis of the chart. Its marker radius grows with m_base plus the additions, measured
    /// against m_base plus the maximum point value.
    /// </summary>
    public class RadarChartParameter
    {
        // 種類 
        public int m_type;           

        // 基礎値
        public int m_base;
        // 振り分け済みの加算数値
        public int m_add_allocated;
        // 編集中の加算数値
        public int m_add_edit;       
    }

    public GameObject m_objParam00;
    public GameObject m_objParam01;
    public GameObject m_objParam02;
    public GameObject m_objParam03;
    public GameObject m_objParam04;
    public GameObject m_objParam05;

    public GameObject m_objParam10;
    public GameObject m_objParam11;
    public GameObject m_objParam12;
    public GameObject m_objParam13;
    public GameObject m_objParam14;
    public GameObject m_objParam15;

    public GameObject m_objParam20;
    public GameObject m_objParam21;
    public GameObject m_objParam22;
    public GameObject m_objParam23;
    public GameObject m_objParam24;
    public GameObject m_objParam25;

    public GameObject m_objBaseRadarChart;
    public GameObject m_objBasePoint;

    public Camera m_camera;

    const float BASE_HIGHT = 480.0f;

    private UIRoot m_uiRoot;
    private float m_baseOrthographicSize = 1.0f;
    private float m_currentManualHeigt = BASE_HIGHT;

    /// <summary>
    /// Indexed by axis 0 to 5, the same index used for the marker rows and by SetBasePoint and
    /// SetPoint; any other index throws.
    /// </summary>
    RadarChartParameter[] m_params = new RadarChartParameter[6];


    /// <summary>
    /// UpdateRadarChart moves row 0 to base plus allocated and row 1 to that plus the edit value;
    /// it never moves row 2.
    /// </summary>
    GameObject[][] m_objList = new GameObject[3][];

    private int m_max_point = 150;

    void Awake()
    {
        for (int i = 0; i < m_params.Length; i++)
        {
            m_params[i] = new RadarChartParameter();
            m_params[i].m_type = i;
            m_params[i].m_base = 150;
            m_params[i].m_add_allocated = 0;
            m_params[i].m_add_edit = 0;
        }

        GameObject uiRoot = WLUITools.FindUIRoot();

        if ((bool)uiRoot)
        {
            m_uiRoot = uiRoot.GetComponent<UIRoot>();
        }

        m_max_point = 150;

        // アクセサ化して使い易くする
        m_objList[0] = new GameObject[]
		{
			m_objParam00, 
			m_objParam01, 
			m_objParam02, 
			m_objParam03, 
			m_objParam04, 
			m_objParam05
		};

        m_objList[1] = new GameObject[]
		{
			m_objParam10,
			m_objParam11,
			m_objParam12,
			m_objParam13,
			m_objParam14,
			m_objParam15
		};
        m_objList[2] = new GameObject[]
		{
			m_objParam20,
			m_objParam21,
			m_objParam22,
			m_objParam23,
			m_objParam24,
			m_objParam25
		};

        //以降はデバッグ用
        m_params[0].m_base = 250;
        m_params[1].m_base = 250;
        m_params[2].m_base = 250;
        m_params[3].m_base = 250;
        m_params[4].m_base = 250;
        m_params[5].m_base = 250;
    }

    // Use this for initialization
    void Start()
    {
        m_currentManualHeigt = BASE_HIGHT;
        if ((bool)m_camera)
        {
            // Captures the camera's authored size before UpdateCameraParamater first rescales it,
            // because every later size is computed as a multiple of this value.
            m_baseOrthographicSize = m_camera.orthographicSize;
        }

        UpdateRadarChart();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCameraParamater();
        UpdateRadarChartLayout();
    }


    private void UpdateRadarChartLayout()
    {
        if ((bool)m_objBaseRadarChart && (bool)m_objBasePoint && (bool)m_camera)
        {

            WLResolutionSettings settings = WLUITools.FindResolutionSettings();
            float x = m_objBasePoint.transform.localPosition.x;
            float y = m_objBasePoint.transform.localPosition.y;


            // Half the screen height in pixels spans orthographicSize camera units, corrected by
            // ResoScale, so this converts the base point's UI position into camera units.
            float scale = m_camera.orthographicSize;
            float base_height = (float)Screen.height * 0.5f;

            // For example, orthographicSize 1, ResoScale 1, a 960-pixel-high screen and x = 240
            // give x = 240 / 480 = 0.5.
            x = scale * settings.ResoScale * x / base_height;
            y = scale * settings.ResoScale * y / base_height;

            Vector3 mabeto = m_objBaseRadarChart.transform.localPosition;
            m_objBaseRadarChart.transform.localPosition = new Vector3(x, y, mabeto.z);
        }
    }

    /**
	 * レーダーチャートの値を元に各マーカーの位置を再配置する
	 */
    public void UpdateRadarChart()
    {

        Vector3[] pos = new Vector3[6];

        // 基礎位置
        for (int i = 0; i < 6; i++)
        {
            // Axis 0 points straight up and each later axis steps 60 degrees; with the negated
            // cosine, axis 1 lands at the upper left, 2 at the lower left, 3 at the bottom, 4 at
            // the lower right and 5 at the upper right.
            float angle = -(Mathf.PI * 2.0f * i) / 6 + Mathf.PI * 0.5f;

            RadarChartParameter rp = m_params[i];
            // The margin is added to both the numerator and the denominator so that a zero value
            // still sits off the center. With m_max_point 150 the margin is 37: base 250 with
            // nothing allocated gives 287 / 437 ≈ 0.66, and allocating the full 150 gives exactly
            // 1. Base 0 with nothing allocated gives 37 / 187 ≈ 0.20.
            int y = rp.m_base + rp.m_add_allocated + GetBaseMargin();
            int b = rp.m_base + m_max_point + GetBaseMargin();
            float scale = (float)y / (float)b;

            pos[i] = new Vector3(-scale * Mathf.Cos(angle), scale * Mathf.Sin(angle), 0);
        }

        for (int i = 0; i < 6; i++)
        {
            if ((bool)m_objList[0][i])
            {
            	m_objList[0][i].transform.localPosition = pos[i];
            }
        }



        // 編集位置
        for (int i = 0; i < 6; i++)
        {
            float angle = -(Mathf.PI * 2.0f * i) / 6 + Mathf.PI * 0.5f;

            RadarChartParameter rp = m_params[i];
            // The row-1 marker also adds the pending edit, so it runs ahead of the row-0 marker
            // and passes radius 1 once allocated plus edit exceed m_max_point.
            int y = rp.m_base + rp.m_add_allocated + rp.m_add_edit + GetBaseMargin();
            int b = rp.m_base + m_max_point + GetBaseMargin();
            float scale = (float)y / (float)b;

            pos[i] = new Vector3(-scale * Mathf.Cos(angle), scale * Mathf.Sin(angle), 0);
        }

        for (int i = 0; i < 6; i++)
        {
            if ((bool)m_objList[1][i])
            {
                m_objList[1][i].transform.localPosition = pos[i];
            }
        }
    }

    // 基礎値をセットする
    public void SetBasePoint(int nodeId, int basepoint, int allocated)
    {
        RadarChartParameter rp = m_params[nodeId];
        // Integer division drops the last digit, then the allocated points are removed from the
        // base. For example, basepoint 1234 with 20 allocated gives 123 - 20 = 103.
        rp.m_base = (basepoint / 10) - allocated;
        rp.m_add_allocated = allocated;
        // For example, basepoint 50 with 10 allocated gives 5 - 10 = -5, which is clamped to 0.
        if (rp.m_base < 0)
        {
            rp.m_base = 0;
        }
    }

    // 編集値をセットする
    public void SetPoint(int nodeId, int value)
    {
        RadarChartParameter rp = m_params[nodeId];
        rp.m_add_edit = value;
    }

    public void SetMaxPoint(int n)
    {
        m_max_point = n;
    }

    private void UpdateCameraParamater()
    {
        bool landscape = IsLandscape();

        if (landscape)
        {
            if ((bool)m_camera)
            {
                // In landscape, a UI root taller than 480 grows the camera proportionally; manual
                // height 720 gives 1.5 times the base size.
                if (m_uiRoot.manualHeight > BASE_HIGHT)
                {
                    // 最大到達
                    m_currentManualHeigt = m_uiRoot.manualHeight;
                    m_camera.orthographicSize = m_baseOrthographicSize * m_uiRoot.manualHeight / BASE_HIGHT;
                }
                else if (m_currentManualHeigt > BASE_HIGHT || m_camera.orthographicSize != m_baseOrthographicSize)
                {
                    // 最小到達
                    m_currentManualHeigt = BASE_HIGHT;
                    // The size is restored once; it is not reassigned while it already matches the
                    // base.
                    m_camera.orthographicSize = m_baseOrthographicSize;
                }
            }
        }
        else
        {
            if ((bool)m_camera)
            {
                m_currentManualHeigt = m_uiRoot.manualHeight;
                // Portrait recomputes the size every frame with an extra factor of 0.95 / 0.8, so
                // manual height 480 gives 1.1875 times the base size. m_uiRoot must have been
                // found in Awake.
                m_camera.orthographicSize = m_baseOrthographicSize * m_uiRoot.manualHeight / BASE_HIGHT * 0.95f / 0.8f;
            }
        }
    }

    public void SetBasePointGameObject(GameObject obj)
    {
        m_objBasePoint = obj;
    }


    private bool IsLandscape()
    {
        return Screen.width > Screen.height;
    }


    /// <summary>
    /// Integer division, so 150 gives 37, not 37.5.
    /// </summary>
    private int GetBaseMargin()
    {
        return m_max_point / 4;
    }
}
