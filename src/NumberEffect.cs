/*
 * Builds a floating battle number out of NGUI sprites and keeps it turned toward the camera. Init
 * creates child sprites from a prefab: an optional background plate, an optional message sprite,
 * and one sprite per recognised character of the text. Their depths stack upward from 3, and Init
 * then picks an Animator trigger from the message and background types. UpdateParam stores
 * position, sideways offset, alpha and scale, and Update and OnWillRenderObject apply them each
 * frame through adjustTransform. Start fetches the UIWidget that Update writes alpha to.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberEffect : MonoBehaviour{

	/// <summary>
	/// The enum value is used as an index into m_fontNumberMap, so the order must match that array;
	/// MAX has no entry there.
	/// </summary>
	public enum FontColor{
		BLUE,
		GRAY,
		GREEN,
		RED,
		WHITE,
		YELLOW,
		MAX,
	}

	/// <summary>
	/// Values index m_backTypeSpriteNames, so the order must stay in step with that array.
	/// </summary>
	public enum BackType{
		NONE,
		NORMAL,
		MISS,
		SKILL,
		HEAL,
		GUARD,
		COUNTERATTACK
	}

	/// <summary>
	/// Values index m_msgTypeSpriteNames, so the order must stay in step with that array.
	/// </summary>
	public enum MessageType{
		NONE,
		CRITICAL_YEL,
		CRITICAL_RED,
		EXP,
		GUARD,
		COUNTER,
	}

	/// <summary>
	/// Maps each character a number string may contain to a sprite name for one font colour; for
	/// example, prefix FONT_NUM_RED maps '7' to FONT_NUM_RED_7.
	/// </summary>
	private class FontNumberMap{
		private Dictionary<char,string> m_charSpriteNameMap = new Dictionary<char, string>();

		public FontNumberMap(string prefix){
			m_charSpriteNameMap.Add('0',prefix + "_0");
			m_charSpriteNameMap.Add('1',prefix + "_1");
			m_charSpriteNameMap.Add('2',prefix + "_2");
			m_charSpriteNameMap.Add('3',prefix + "_3");
			m_charSpriteNameMap.Add('4',prefix + "_4");
			m_charSpriteNameMap.Add('5',prefix + "_5");
			m_charSpriteNameMap.Add('6',prefix + "_6");
			m_charSpriteNameMap.Add('7',prefix + "_7");
			m_charSpriteNameMap.Add('8',prefix + "_8");
			m_charSpriteNameMap.Add('9',prefix + "_9");
			m_charSpriteNameMap.Add(',',prefix + "_COMMA");
			m_charSpriteNameMap.Add('.',prefix + "_DOT");
			m_charSpriteNameMap.Add('-',prefix + "_MINUS");
			m_charSpriteNameMap.Add('+',prefix + "_PLUS");
			m_charSpriteNameMap.Add('/',prefix + "_SLASH");
		}

		/// <summary>
		/// Returns an empty string for characters with no glyph, such as letters or spaces, and
		/// addFrontData skips those characters.
		/// </summary>
		public string getSpriteName(char c){
			if( m_charSpriteNameMap.ContainsKey(c) ){
				return m_charSpriteNameMap[c];
			}
			
			return string.Empty;
		}
	}

	/// <summary>
	/// Indexed by (int)FontColor, with one map per colour from BLUE to YELLOW.
	/// </summary>
	private static FontNumberMap[] m_fontNumberMap = new FontNumberMap[]{
		new FontNumberMap ("FONT_NUM_BLUE"),
		new FontNumberMap ("FONT_NUM_GRAY"),
		new FontNumberMap ("FONT_NUM_GREEN"),
		new FontNumberMap ("FONT_NUM_RED"),
		new FontNumberMap ("FONT_NUM_WHITE"),
		new FontNumberMap ("FONT_NUM_YELLOW")
	};

	/// <summary>
	/// Indexed by (int)BackType; Init never reads the NONE slot.
	/// </summary>
	private static string[] m_backTypeSpriteNames = new string[]{
		string.Empty,//exception
		"BATTLE_DAMAGE01_003",//NORMAL
		"BATTLE_DAMAGE01_001",//MISS
		"BATTLE_DAMAGE01_004",//SKILL
		"BATTLE_DAMAGE01_002",//HEAL
		string.Empty,
		string.Empty//COUNTERATTACK
	};

	/// <summary>
	/// Indexed by (int)MessageType; Init never reads the NONE slot.
	/// </summary>
	private static string[] m_msgTypeSpriteNames = new string[]{
		string.Empty,//exception
		"FONT_NUM_YELLOW_CRITICAL",//CRITICAL_YEL
		"FONT_NUM_RED_CRITICAL",//CRITICAL_RED
		"FONT_NUM_YELLOW_EXP",//EXP
		"FONT_NUM_GUARD", //GUARD,
		"FONT_NUM_COUNTER" //COUNTER,
	};
	
	/// <summary>
	/// Parent for the background and message sprites, while m_front receives the digit sprites.
	/// </summary>
	[SerializeField]
	private GameObject m_back; 
	[SerializeField]
	private GameObject m_front;
	/// <summary>
	/// addSprite reads a UISprite from each instance, so the prefab must carry one.
	/// </summary>
	[SerializeField]
	private GameObject m_numberEffectSpritePrefab;

	private UIWidget m_widget;
	private string m_frontData = string.Empty;

	/// <summary>
	/// World position set by UpdateParam, before the camera-relative offset is added.
	/// </summary>
	private Vector3 m_basePosition = new Vector3();
	
	/// <summary>
	/// If this is left unset, Start looks up a camera and Update falls back to Camera.main.
	/// </summary>
	public Camera m_targetCamera;
	/// <summary>
	/// The camera Update last used, compared against the rendering camera in OnWillRenderObject.
	/// </summary>
	private Camera m_lastCamera;
	private float m_alphe = 1.0f;
	private float m_scale = 1.0f;

	private FontColor m_fontColor;
	private BackType  m_backType;
	private MessageType m_msgType;

	private float m_moveX = 0.0f;
	private float m_moveY = 0.0f;

	/// <summary>
	/// Each call instantiates new sprite children and never removes earlier ones.
	/// </summary>
	public void Init(FontColor fontColor,string frontData,BackType backType,MessageType msgType){

		// Depth rises by one per created layer, so the background draws below the message, which
		// draws below the digits.
		int depth = 3;

		if( BackType.NONE != backType ){
			UISprite sp_back = addSprite(m_back,m_backTypeSpriteNames[(int)backType],"backType:" + backType);
			sp_back.depth = depth;

			depth ++;
		}
		m_backType = backType;
		
		UISprite sp_msgType = null;
		if( MessageType.NONE != msgType ){
			sp_msgType = addSprite(m_back,m_msgTypeSpriteNames[(int)msgType],"msgType:" + msgType);
			sp_msgType.depth = depth;
			depth ++;
		}
		m_msgType = msgType;

		// The message sprite is placed relative to the last digit: EXP is pivoted top-left at that
		// digit's top-right corner, and other messages are raised to the digit's height.
		if( null != frontData && 0 < frontData.Length ){
			UISprite spLast = addFrontData(fontColor,frontData,depth);
			if( null != spLast && MessageType.EXP == msgType && null != sp_msgType){
				UIWidget widget = sp_msgType.gameObject.GetComponent<UIWidget>();
				widget.pivot = UIWidget.Pivot.TopLeft;
				Vector3 localPos = spLast.transform.localPosition;
				// For example, a 20x30 last digit at x=10, y=0 puts the EXP sprite at (20, 15).
				sp_msgType.transform.localPosition = new Vector3(localPos.x + (spLast.width * 0.5f) ,localPos.y + (spLast.height * 0.5f),0);
			}else if( null != spLast && MessageType.NONE != msgType && null != sp_msgType){
				Vector3 localPos = sp_msgType.transform.localPosition;
				localPos.y = spLast.height;
				sp_msgType.transform.localPosition = localPos;
			}
		}else{
			// With no text, GUARD and COUNTER messages are dropped to y = -30.
			if( MessageType.GUARD == msgType && null != sp_msgType){//ガード表示時はFrontDataが無い
				Vector3 localPos = sp_msgType.transform.localPosition;
				localPos.y = -30;
				sp_msgType.transform.localPosition = localPos;
			}
			if( MessageType.COUNTER == msgType && null != sp_msgType){
				Vector3 localPos = sp_msgType.transform.localPosition;
				localPos.y = -30;
				sp_msgType.transform.localPosition = localPos;
			}
		}


		m_fontColor = fontColor;
		m_frontData = frontData;
		
		// The if order sets priority: CRITICAL_YEL fires Trig_Critical, EXP plays nothing whatever
		// the background, a HEAL background fires Trig_Heal, COUNTER, GUARD and MISS play nothing,
		// and everything else fires Trig_Damage.
		Animator animator = gameObject.GetComponentInChildren<Animator>();
		if( null != animator ){
			if( MessageType.CRITICAL_YEL == msgType ){
				animator.SetTrigger("Trig_Critical");
			}else if( MessageType.EXP == msgType ){
				//BackTypeでは判定しない・・・他が何であろうと無視して個別に再生できるように
			}else if( BackType.HEAL == backType){
				animator.SetTrigger("Trig_Heal");
			}else if( MessageType.COUNTER == msgType || MessageType.GUARD == msgType || BackType.MISS == backType ){
				//MISSでは表示しない
			}else{
				animator.SetTrigger("Trig_Damage");
			}
		}
	}


	/// <summary>
	/// Creates a prefab instance under parent, sets its sprite and sizes it to the atlas sprite's
	/// native width and height at the local origin.
	/// </summary>
	UISprite addSprite(GameObject parent,string spriteName,string name){
		GameObject spriteObj = GameObject.Instantiate(m_numberEffectSpritePrefab) as GameObject;
		spriteObj.name = name;
		spriteObj.transform.parent = parent.transform; 
		spriteObj.transform.localRotation = Quaternion.identity;
		spriteObj.transform.localScale = Vector3.one;

		UISprite sprite = spriteObj.GetComponent<UISprite>();
		sprite.spriteName = spriteName;
		UISpriteData asd = sprite.GetAtlasSprite();
		sprite.SetRect(0,0,asd.width,asd.height);
		spriteObj.transform.localPosition = Vector3.zero;

		return sprite;
	}

	/// <summary>
	/// Lays out one sprite per mapped character in a row centred on m_front, and returns the
	/// rightmost sprite, or null when no character maps.
	/// </summary>
	UISprite addFrontData(FontColor fontColor,string frontData,int depth){

		List<UISprite> spriteList = new List<UISprite>();
		int width = 0;

		FontNumberMap fontMap = m_fontNumberMap[(int)fontColor];
		for( int i = 0 ; i < frontData.Length; i ++ ){
			char c = frontData[i];
			string spriteName = fontMap.getSpriteName(c);
			if( 0 < spriteName.Length){
				UISprite sprite = addSprite(m_front,spriteName,"num_" + c);
				// Adds the layer depth on top of the prefab's own depth.
				sprite.depth = sprite.depth + depth;
				// Every character is spaced by the width of the last added glyph.
				width = sprite.width;
				spriteList.Add(sprite);
			}
		}

		int totalWidth = width * spriteList.Count;
		// For example, three glyphs 20 wide give a total of 60 and start at -20, so they sit at
		// -20, 0 and 20.
		float startPos = (-totalWidth + width) * 0.5f;
		foreach( UISprite sprite in spriteList ){
			Vector3 localPos = new Vector3(startPos,0,0);
			sprite.transform.localPosition = localPos;
			startPos += width;
		}
		if( 0 == spriteList.Count ){
			return null;
		}
		return spriteList[spriteList.Count - 1];
	}

	/// <summary>
	/// Adds a MeshRenderer when neither renderer type is present, since OnWillRenderObject is only
	/// called for objects with a renderer.
	/// </summary>
	void Start(){
		MeshRenderer meshRendere = gameObject.GetComponent<MeshRenderer>();
		SkinnedMeshRenderer skinnedmeshRenderer = gameObject.GetComponent<SkinnedMeshRenderer>();
 		if( null == meshRendere && null == skinnedmeshRenderer ){
 			gameObject.AddComponent<MeshRenderer>();
		}
		if( null == m_targetCamera ){
			m_targetCamera = WLUITools.FindNGUI3DCamera();
		}
		m_widget = GetComponent<UIWidget>();
	}

	void Update(){

		m_lastCamera = m_targetCamera;
		if( null == m_lastCamera ){
			m_lastCamera = Camera.main;
		}

		// Uses the target camera, or Camera.main when none is set.
		adjustTransform(m_lastCamera);

		m_widget.alpha = m_alphe;
	}

	/// <summary>
	/// Places the object at the base position moved m_moveX units to the left along the camera's
	/// right axis, applies a uniform scale, and turns it to face the camera's forward direction.
	/// </summary>
	void adjustTransform(Camera camera){
		
		Vector3 pos = m_basePosition;
		pos = pos + (camera.transform.right * -m_moveX);

		transform.position = pos;

		transform.localScale = new Vector3(m_scale,m_scale,m_scale);

		camera.transform.forward.Normalize();
		transform.LookAt (transform.position + (camera.transform.rotation * Vector3.forward), Vector3.up);
	}

	/// <summary>
	/// Only stores the values; they take effect in the next Update or render callback.
	/// </summary>
	public void UpdateParam(Vector3 pos,float moveX,float moveY,float alpha,float scale){

		m_basePosition = pos;
		m_moveX = moveX;
		m_moveY = moveY;
		m_alphe = alpha;
		m_scale = scale;
	}

	/// <summary>
	/// Runs for each camera that renders the object, so the number faces whichever camera is
	/// drawing it, not only the one Update used.
	/// </summary>
	void OnWillRenderObject(){
		if( null == Camera.current || null == Camera.current.transform){
			return;
		}

		//最後に処理をした物と同じなら処理しない。
		if( Camera.current == m_lastCamera ){
			adjustTransform(m_lastCamera);
			return;
		}
		
		adjustTransform(Camera.current);
	}
}
