/*
 * Shows a silver-star meter. Awake replaces the child grid's contents with STAR_NUM star
 * instances. SetStarNum turns on the first num star toggles, fills three labels from game messages
 * with either the count or the remaining count, and shows or hides both bonus buttons. Without a
 * prefab or a child UIGrid no stars are created, and SetStarNum then updates only the labels and
 * buttons. The grid object is reactivated on every call.
 */
using System;
using UnityEngine;

public class GachaSilverStarControl : MonoBehaviour {

	private const int STAR_NUM = 10;
	
	[SerializeField] GameObject m_prefabStar;

	[SerializeField] UILabel m_starTopText;
	[SerializeField] UILabel m_starBottomText;
    [SerializeField] GameObject m_getBonusButton;
    [SerializeField] GameObject m_getBonusButtonUp;
	[SerializeField] UILabel m_starNumText;

	private GameObject[] m_starList;
	private GameObject m_gridObj = null;
	
	void Awake() {
		if (m_prefabStar != null) {
			m_starList = new GameObject[STAR_NUM];
			UIGrid grid = base.GetComponentInChildren<UIGrid>();
			if (grid != null) {
				m_gridObj = grid.gameObject;
				WLUITools.DestroyAllChild(grid.gameObject, false);
				for (int i = 0;i < m_starList.Length;i++) {
					GameObject star = UnityEngine.Object.Instantiate(m_prefabStar) as GameObject;
					// Names are zero-padded from the one-based index, giving Star01 to Star10.
					star.name = "Star" + String.Format("{0:D2}", i + 1);
                    // Local position and scale are reset after parenting, and Reposition below
                    // then lays out the grid.
                    star.transform.parent = grid.gameObject.transform;
                    star.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    star.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					m_starList[i] = star;
				}
				grid.Reposition();
			}
		}
	}

    public void SetStarNum(int num, int canBonusExchange) {
		// Any positive canBonusExchange shows both buttons and zero or negative hides them; each
		// SetActive is skipped when the state already matches.
		if(canBonusExchange > 0) {
			if((m_getBonusButton) && (!m_getBonusButton.activeSelf)) {
				m_getBonusButton.SetActive(true);
			}
			if((m_getBonusButtonUp) && (!m_getBonusButtonUp.activeSelf)) {
				m_getBonusButtonUp.SetActive(true);
			}
		}
		else {
			if((m_getBonusButton) && (m_getBonusButton.activeSelf)) {
				m_getBonusButton.SetActive(false);
			}
			if((m_getBonusButtonUp) && (m_getBonusButtonUp.activeSelf)) {
				m_getBonusButtonUp.SetActive(false);
			}
		}
		
		if(m_starNumText) {
			wrap.String buf = util.Util.getGameMessage(2294);
			// The <COUNT> placeholder in each message is replaced by the number as text.
			buf = belmelin.Utilwl3d.replaceString(buf, "<COUNT>", "" + num);
			m_starNumText.text = buf.ToString();
		}

		{
			wrap.String buf = util.Util.getGameMessage(2295);
			buf = belmelin.Utilwl3d.replaceString(buf, "<COUNT>", "" + num);
	        SetStarTopText(buf.ToString());
		}
        // Remaining stars are clamped at zero: num 3 gives 7 and num 12 gives 0.
        int nokori = STAR_NUM - num;
        if (nokori < 0) {
            nokori = 0;
        }
		{
			wrap.String buf = util.Util.getGameMessage(2296);
			buf = belmelin.Utilwl3d.replaceString(buf, "<COUNT>", "" + nokori);
	        SetStarBottomText(buf.ToString());
		}
		if (m_gridObj != null && m_gridObj.activeSelf == false) {
			m_gridObj.SetActive(true);
		}
		if (m_starList != null) {
			for (int i = 0;i < m_starList.Length;i++) {
				GameObject starObj = m_starList[i];
				if (starObj == null) continue;
				UIToggle tgl = starObj.GetComponent<UIToggle>();
				if (tgl == null) continue;
				// Toggle i is on when i < num, so num 3 lights stars 0 to 2, a negative num lights
				// none, and any num of 10 or more lights all.
				tgl.value = (i < num);
			}
		}
    }

    public void SetStarTopText(string text) {
        if (m_starTopText != null) {
            m_starTopText.text = text;
        }
    }

    public void SetStarBottomText(string text) {
        if (m_starBottomText != null) {
            m_starBottomText.text = text;
        }
    }
}
