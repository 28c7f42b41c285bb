/*
 * Spawns projectile effects that fly between two characters, choosing the prefab and color from a
 * numeric effect id, and schedules their removal when a character is no longer needed.
 * InitBulletList must run before AddEffectBullet: it fills the per-instance prefab map and, only
 * while it is empty, the static color map that every instance shares. SetColorMap can replace that
 * shared map. AddEffectBullet instantiates a prefab as a child of this object and sets its path,
 * scale, trail and color. RemoveEffectBullet later finds those children by the characters they
 * reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectBulletList : MonoBehaviour {

	//弾のタイプ
	private enum BaseType
	{
		TYPE_NONE = 0,
		                                                     
        /// <summary>
        /// The declaration order fixes the numeric values that effectId / 100 maps to: 1 is random,
        /// then 2 through 6 are the concrete prefabs.
        /// </summary>
        TYPE_RANDOM,        //!< ランダム


		TYPE_SPARKLES1,			//!<スパークル１
		TYPE_SPARKLES2,			//!<スパークル２
		TYPE_SOAPBUBBLE,		//!<ソープバブル
		TYPE_FAIRYDUST,			//!<フェアリダスト
		TYPE_SOUL,				//!<ソウル

	}

	//弾の色
	private enum ColorType
	{
		COLOR_NONE = 0,
		
		/// <summary>
		/// Values 0 to 8 match the indexes of m_colorTbl and the default keys of ms_colorMap, so
		/// the enum order and the table order must stay aligned.
		/// </summary>
		COLOR_RED,
		COLOR_GREEN,
		COLOR_BLUE,
		COLOR_YELLOW,
		COLOR_CYAN,
		COLOR_PURPLE,
		COLOR_ORANGE,
		COLOR_WHITE,
	}


	/// <summary>
	/// デバッグ用：発射エフェクトのコントロールに使うフラグ
	/// </summary>
	public enum DebugBool
	{
		NONE = 0,				//!<指定なし

		FALSE,					//!<Falseにする
		TRUE,					//!<Trueにする
	}

	/// <summary>
	/// エフェクトコントロールフラグ
	/// </summary>
	private enum EffectCtrlFlag
	{
		NONE = 0x00,					//!<指定なし
		REVERSE_MOVE = 0x01,		        //!< ターゲットからユーザーに飛ばすかどうか
        NODISP_TO_USER = 0x02,              //!< ターゲットまで飛ばして消える(ユーザーに当たらない)
	}

	/// <summary>
	/// デバッグ用：当たり判定枠を表示するか
	/// </summary>
	private enum DebugShowBulletLine
	{
		NONE = 0,				//!<指定なし

		OFF,					//!<Falseにする
		ON,						//!<Trueにする
	}

	/// <summary>
	/// デバッグ用：弾丸リストを表示するか
	/// </summary>
	public enum DebugShowBalloon
	{
		NONE = 0,				//!<指定なし

		OFF,					//!<Falseにする
		ON,						//!<Trueにする
	}

	//----------------------------
	[SerializeField]
    bool m_forceTargetHeight = false;

	[SerializeField]
	float m_targetHeightScale = 1.0f;

	[SerializeField]
	float m_targetHeight = 0.0f;

	[SerializeField]
    BaseType m_debugEffectType = BaseType.TYPE_NONE;

	[SerializeField]
    ColorType m_debugColorType = ColorType.COLOR_NONE;

	[SerializeField]
	bool m_debugUseDirectColor = false;
	[SerializeField]
	Color m_debugDirectColor = new Color();

	[SerializeField]
	bool m_debugUseScale = false;
	[SerializeField]
	float m_debugScale = 1.0f;

	[SerializeField]
	private DebugShowBulletLine m_debugShowBulletLine = DebugShowBulletLine.NONE;

	[SerializeField]
	private DebugBool m_debugReverseMove = DebugBool.NONE;

	public DebugShowBalloon m_debugShowBalloon = DebugShowBalloon.NONE;

	//-----------------------------

    Color[] m_colorTbl =
	{
		new Color(0.0f,0.0f,0.0f),
		new Color(1.0f,0.0f,0.0f),
		new Color(0.0f,1.0f,0.0f),
		new Color(0.0f,0.0f,1.0f),

		new Color(1.0f,1.0f,0.0f),
		new Color(0.0f,1.0f,1.0f),
		new Color(1.0f,0.0f,1.0f),
		new Color(1.0f,0.7f,0.4f),

		new Color(1.0f,1.0f,1.0f),
	};

	

	[SerializeField]
    GameObject m_prefabBulletSparkles1;

	[SerializeField]
    GameObject m_prefabBulletSparkles2;

	[SerializeField]
    GameObject m_prefabBulletSoapBubble;

	[SerializeField]
    GameObject m_prefabBulletFairtDust;

	[SerializeField]
    GameObject m_prefabBulletSoul;

    Dictionary< BaseType, GameObject > m_prefabBulletMap = new Dictionary<BaseType, GameObject>();
    static Dictionary<int, Color> ms_colorMap = new Dictionary<int, Color>();

	// Use this for initialization
	void Start () {
	
	}

    public void InitBulletList()
    {
        // Clearing first lets this method run more than once, because Dictionary.Add throws on a
        // key that is already present.
        m_prefabBulletMap.Clear();

        m_prefabBulletMap.Add(BaseType.TYPE_SPARKLES1, m_prefabBulletSparkles1);
        m_prefabBulletMap.Add(BaseType.TYPE_SPARKLES2, m_prefabBulletSparkles2);
        m_prefabBulletMap.Add(BaseType.TYPE_SOAPBUBBLE, m_prefabBulletSoapBubble);
        m_prefabBulletMap.Add(BaseType.TYPE_FAIRYDUST, m_prefabBulletFairtDust);
        m_prefabBulletMap.Add(BaseType.TYPE_SOUL, m_prefabBulletSoul);

        // A non-empty map, including one installed by SetColorMap, is left untouched.
        if(ms_colorMap.Count == 0) 
        {
            for(int i = 0; i < m_colorTbl.Length; i++)
            {
                ms_colorMap.Add(i, m_colorTbl[i]);
            }
        }
    }

    public void SetColorMap(Dictionary<int,Color> colorMap)
    {
        // Only the reference is stored and the field is static, so this map then serves every
        // instance.
        ms_colorMap = colorMap;
    }



	public bool AddEffectBullet(int effectId, float effectScale, int effectCtrlFlags,
	                            int fireCharacterGroupId, int fireCharacterId, GameObject fireObj, float fireCharaHitEffectHeight, Vector3 fireCharaPos,
		                        int targetCharacterGroupId, int targetCharacterId, GameObject targetObj, float targetCharaHitEffectHeight, Vector3 targetCharaPos, bool showBulletList)
	{
		// The hundreds digit selects the type and the last two digits select the color: 305 gives
		// TYPE_SPARKLES2 (3) and COLOR_CYAN (5).
		BaseType baseType = (BaseType)(effectId / 100);
		ColorType color = (ColorType)(effectId % 100);

		// Any id below 100 yields base 0 and is rejected.
		if( (int)baseType <= 0 ) {
			return false;
		}

		bool reverseMove = (effectCtrlFlags & (int)EffectCtrlFlag.REVERSE_MOVE) != 0;

		GameObject prefabBullet = null;
		if(baseType == BaseType.TYPE_RANDOM) {
			// If InitBulletList was never called, the map is empty and Range(0, 0) gives 0. The
			// loop then never assigns a prefab, so the null check below returns false.
			int idx = Random.Range(0, m_prefabBulletMap.Count);
			int count = 0;
			foreach(KeyValuePair<BaseType, GameObject> pair in m_prefabBulletMap) {
				if(count == idx) {
					prefabBullet = pair.Value;
					break;
				}
				count++;
			}

		}
		else {
			// Base values above 6 have no entry in the map.
			if(!m_prefabBulletMap.ContainsKey( baseType )) {
				return false;
			}

			prefabBullet = m_prefabBulletMap[baseType];
		}

		// A prefab slot left unassigned in the inspector stores null here.
		if(prefabBullet == null) {
			return false;
		}

		GameObject bulletInstance = (GameObject)GameObject.Instantiate(prefabBullet);
		if(bulletInstance == null) {
			return false;
		}

		//親を自分に。ローカルトランスフォームはとりあえずゼロにする
		bulletInstance.transform.parent = gameObject.transform;
		// Reparenting keeps the world pose, so the local transform is reset to sit exactly at this
		// object's origin.
		bulletInstance.transform.localPosition = Vector3.zero;
		bulletInstance.transform.localRotation = Quaternion.identity;
		bulletInstance.transform.localScale = Vector3.one;

        EffectBullet bullet = bulletInstance.GetComponent<EffectBullet>();
        if (bullet == null)
        {
            return false;
        }
		if( reverseMove ) {
			//逆移動：ターゲットからアタッカーへ向かって飛ぶ。
			bullet.SetStartObj( targetCharacterGroupId, targetCharacterId, targetObj, targetCharaHitEffectHeight, targetCharaPos);
			bullet.SetGoalObj( fireCharacterGroupId, fireCharacterId, fireObj, fireCharaHitEffectHeight, fireCharaPos);
		}
		else {
			//通常移動：アタッカーからターゲットへ向かって飛ぶ。
			bullet.SetStartObj( fireCharacterGroupId, fireCharacterId, fireObj, fireCharaHitEffectHeight, fireCharaPos);
			bullet.SetGoalObj( targetCharacterGroupId, targetCharacterId, targetObj, targetCharaHitEffectHeight, targetCharaPos);
		}

		// The fire character's height is used even for reverse moves: a height of 2.0 with an
		// effectScale of 0.5 gives a particle scale of 1.0.
		float scale = fireCharaHitEffectHeight * effectScale;
		bullet.SetParticleScale( scale );

		if(showBulletList == false) {
			bullet.DisableLineTrail();
		} else {
			//アタッカー自身を狙っている場合はOFFにする
			if(fireCharacterId == targetCharacterId && fireCharacterGroupId == targetCharacterGroupId) {
				bullet.DisableLineTrail();
			}
		}

		if(baseType == BaseType.TYPE_RANDOM) {
			// The integer Range excludes its upper bound, so indexes 1 to 7 are drawn, leaving out
			// black at index 0 and white at index 8.
			bullet.SetParicleColor( m_colorTbl[Random.Range(1, m_colorTbl.Length-1)] );
		}
		else {
            bool isCanCountChk = ms_colorMap.ContainsKey((int)color);
            // A color missing from the map falls back to the black entry at index 0. For example,
            // id 209 asks for color 9, which is not in the default map.
            Color col = isCanCountChk ? ms_colorMap[(int)color] : m_colorTbl[(int)ColorType.COLOR_NONE];
            bullet.SetParicleColor(col);
		}


		return true;
	}

    //キャラクター残保険的なもん
	public void RemoveEffectBullet(int characterGroupId, int characterId) {
		// Only the bullets spawned under this object are scanned, and GetComponentsInChildren
		// without arguments skips inactive ones.
		EffectBullet[] bulletList = GetComponentsInChildren<EffectBullet>();

		foreach(EffectBullet bullet in bulletList) 
        {
			if(bullet.IsReferenceCharacter(characterGroupId, characterId)) 
            {
				float destroyTime = bullet.DestroyStart();
				// A negative time from DestroyStart leaves the bullet alive. Otherwise Destroy is
				// deferred by that many seconds.
				if(destroyTime < 0.0f)
                {
					continue;
				}
				else
                {
					GameObject.Destroy( bullet.gameObject, destroyTime );
				}
			}
		}

	}
}
