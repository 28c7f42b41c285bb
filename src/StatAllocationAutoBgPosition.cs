/*
 * Keeps a background sprite square and large enough to cover the UI root, and redoes the fit only
 * when the screen size changes.
 */
using UnityEngine;

public class StatAllocationAutoBgPosition : MonoBehaviour {
	private UISprite m_sprite;
	private int m_width;
	private int m_height;

	// Use this for initialization
	void Start () {
		m_sprite    = GetComponent<UISprite>(); 
	}
	
	// Update is called once per frame
	void Update () {
		if(m_width != Screen.width || m_height != Screen.height){
			UIRoot root     = NGUITools.FindInParents<UIRoot>(gameObject);
			// Anchoring to the root and then clearing the anchor leaves the sprite at the root's
			// size, but free to be resized by hand below.
			m_sprite.SetAnchor(root.gameObject, 0, 0, 0, 0);
			m_sprite.SetAnchor( (Transform)null );

			int w           = m_sprite.width;
			int h           = m_sprite.height;
			// When the sprite is wider than tall, it becomes a square of the width and moves up by
			// half the surplus; 1136 by 640 gives height 1136 and a y offset of 248.
			if(w > h){
				m_sprite.width = w + 2;
				m_sprite.height = w;
				this.transform.localPosition = new Vector3(0.0f, (w * 0.5f) - (h * 0.5f), 0.0f);
			}else{
				m_sprite.width = h + 2;
				m_sprite.height = h + 2;
				this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			}

			m_width     = Screen.width;
			m_height    = Screen.height;
		}

	}
}
