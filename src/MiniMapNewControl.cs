/// <summary>
/// Draws the player's minimap and large map with NGUI. While the map root is active, Update
/// converts world X/Z positions to map coordinates, places the player arrow, refreshes the text and
/// calls UpdateMiniMapMark. That method takes icons first from live draw objects, then from
/// CharaPosManager's stored lists for characters with no live object. It creates or reuses one
/// sprite per group/character key through SetIconParam, and PurgeIconObject then destroys every
/// icon not touched in that pass. It also places party icons, rotates the arrow and camera sight,
/// scales the party range ring and marks a tracked target. SetType switches layouts, and the tap
/// handlers ask StageAdapter to change modes and start a short guard timer.
/// </summary>
public class MiniMapNewControl : UnityEngine.MonoBehaviour {
	
    /// <summary>
    /// マーク定義用文字列：ボス
    /// </summary>
    private const string MARK_BOSS = "markboss";
    /// <summary>
    /// マーク定義用文字列：BASE
    /// </summary>
    private const string MARK_BASE = "markbase";
    /// <summary>
    /// マーク定義用文字列：四角
    /// </summary>
    private const string MARK_SQUARE = "marksquare";
    /// <summary>
    /// マーク定義用文字列：自分以外のプレイヤー
    /// </summary>
    private const string MARK_PLAYER = "markplayer";
    /// <summary>
    /// マーク定義用文字列：NPC
    /// </summary>
    private const string MARK_NPC = "marknpc";
    /// <summary>
    /// マーク定義用文字列：アイテム
    /// </summary>
    private const string MARK_POTION = "markpotion";
    /// <summary>
    /// マーク定義用文字列：ウエポン
    /// </summary>
    private const string MARK_SWORD = "marksword";
    /// <summary>
    /// マーク定義用文字列：アーマー
    /// </summary>
    private const string MARK_SHIELD = "markshield";
    /// <summary>
    /// マーク定義用文字列：汎用イベント
    /// </summary>
    private const string MARK_ARMS = "markarms";
    /// <summary>
    /// マーク定義用文字列：◎
    /// </summary>
    private const string MARK_TARGET = "markcross";
    /// <summary>
    /// マーク定義用文字列：冒険者⇔微睡の徒の境界石
    /// </summary>
    private const string MARK_CRYSTAL = "markcrystal";
    /// <summary>
    /// マーク定義用文字列：宝箱
    /// </summary>
    private const string MARK_CHEST = "markchest";

    /// <summary>
    /// ラージマップを閉じた後のタッチ無効時間
    /// </summary>
    public const float CLOSE_LARGEMAP_RELEASE_TIME = 0.3f;

    /// <summary>
    /// アイコン用マスク
    /// </summary>
    private const int TYPE_FLAG_MASK = 0xFF0000;

    /// <summary>
    /// ミニマップアイコン種別：ボス
    /// </summary>
    private const int MONSTER_TYPE_FLAG_BOSS = 11;
    /// <summary>
    /// ミニマップアイコン種別：BASE
    /// </summary>
    private const int MONSTER_TYPE_FLAG_BASE = 12;

    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集め商店
    /// </summary>
    private const int NPC_TYPE_FLAG_SHOP = 1;
    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集め武具
    /// </summary>
    private const int NPC_TYPE_FLAG_WEAPON = 2;
    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集め防具
    /// </summary>
    private const int NPC_TYPE_FLAG_ARMOUR = 3;
    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集めアイテム
    /// </summary>
    private const int NPC_TYPE_FLAG_ITEM = 4;
    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集め装備品
    /// </summary>
    private const int NPC_TYPE_FLAG_ARSENAL = 5;
    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集め時限商店街
    /// </summary>
    private const int NPC_TYPE_FLAG_EVENT = 6;
    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集めジョブイベント
    /// </summary>
    private const int NPC_TYPE_FLAG_JOBCHANGE = 7;
    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集めテレポート
    /// </summary>
    private const int NPC_TYPE_FLAG_TELEPORT = 8;
    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集め汎用イベント
    /// </summary>
    private const int NPC_TYPE_FLAG_GENERAL = 9;
    /// <summary>
    /// ミニマップアイコン種別：役立ち情報集め冒険者のお供(誕生日・ザッセキ除く)
    /// </summary>
    private const int NPC_TYPE_FLAG_PROTECTED = 10;

    /// <summary>
    /// 背景.
    /// </summary>
    private const int PRI_BACK = 0;
    /// <summary>
    /// 画像.
    /// </summary>
    private const int PRI_IMAGE = 1;

    /// <summary>
    /// プレイヤー.
    /// </summary>
    private const int PRI_PLAYER = 4;
    /// <summary>
    /// ＮＰＣ.
    /// </summary>
    private const int PRI_NPC = 8;
    /// <summary>
    /// モンスター.
    /// </summary>
    private const int PRI_MONSTER = 10;
    /// <summary>
    /// マスク.
    /// </summary>
    private const int PRI_MASK = 26;
    /// <summary>
    /// パーティ.
    /// </summary>
    private const int PRI_PARTY = 58;
    /// <summary>
    /// 宝箱開始.
    /// </summary>
    private const int PRI_VENDER_START = 62;
    /// <summary>
    /// 宝箱終端.
    /// </summary>
    private const int PRI_VENDER_END = 72;
    /// <summary>
    /// 位置指定.
    /// </summary>
    private const int PRI_TRACKING = 76;
    /// <summary>
    /// 自分.
    /// </summary>
    private const int PRI_ME = 86;
    /// <summary>
    /// 枠.
    /// </summary>
    private const int PRI_FRAME = 100;
    /// <summary>
    /// 文字.
    /// </summary>
    private const int PRI_TEXT = 105;

    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.Transform m_markListRoot;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_uiTop;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_infoObj;
    // Inspector側
    [UnityEngine.SerializeField]
    private UILabel m_infoLabel;
    // Inspector側
    [UnityEngine.SerializeField]
    private CommonHelpWindowControl m_helpWindowControl;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_miniMapFrame;
    // Inspector側
    [UnityEngine.SerializeField]
    private UIScrollView m_scrollView;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_scrollMap;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_iconArrow;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_iconArrowStatic;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_iconSight;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_iconKakko;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_iconRange;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_iconTargetArrow;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject[] m_iconParty;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_worldMapButton;
    // Inspector側
    [UnityEngine.SerializeField]
    private UnityEngine.Animator m_arrowAnimator;
    /// <summary>
    /// Shows the player's grid cell in minimap mode. Update shows or hides it from the option data
    /// set, and always hides it in the other modes.
    /// </summary>
    [UnityEngine.SerializeField]
    private UILabel m_frameLocation;

    // アイコンを管理する値
    public UnityEngine.Vector2 ofspos = new UnityEngine.Vector2(-3f, 3f);
    /// <summary>
    /// Uniform scale given to mark, party and sight icons. The tracking bracket uses 1.5 times this
    /// value.
    /// </summary>
    public float iconSize = 1.8f;
    private UnityEngine.Vector3 m_startPosition = UnityEngine.Vector3.zero;
    /// <summary>
    /// Every live mark icon, keyed by the group id in the high 32 bits and the character id in the
    /// low 32 bits (built in SetIconParam). Entries stay across frames so sprites are reused rather
    /// than rebuilt.
    /// </summary>
    private System.Collections.Generic.Dictionary<long, UnityEngine.GameObject> m_iconObjects = new System.Collections.Generic.Dictionary<long, UnityEngine.GameObject>();
    /// <summary>
    /// Keys touched by SetIconParam since the last purge. PurgeIconObject destroys every icon whose
    /// key is missing here, then empties the list, so each pass must register every icon it wants
    /// to keep.
    /// </summary>
    private System.Collections.Generic.List<long> m_registeredIds = new System.Collections.Generic.List<long>();

    /// <summary>
    /// Current layout. Update, UpdateMiniMapMark and the tracking arrow branch on it, and SetType
    /// assigns it even when the type is None.
    /// </summary>
    public gameMainParts.StageAdapter.MiniMapType m_mapType = gameMainParts.StageAdapter.MiniMapType.None;  //!< 現在の表示状態
    private System.Collections.Generic.Dictionary<gameMainParts.StageAdapter.WorldMapAreaData, PlaceItem> m_placeItemList = new System.Collections.Generic.Dictionary<gameMainParts.StageAdapter.WorldMapAreaData, PlaceItem>();

    private UnityEngine.Vector3 m_targetPosition;
    private float m_moveTime;
    private bool m_bInit = false;
    private bool m_isHelpWindow = false;

    /// <summary>
    /// World units per map cell. The world-to-map formula divides by this and multiplies by
    /// mapchipsize, so 200 world units become 6 map units.
    /// </summary>
    private int cellsize = 200;//1マスの幅
    /// <summary>
    /// Map units per cell. Together with cellsize, one world unit becomes 0.03 map units, and the
    /// range ring divides by their product, 1200.
    /// </summary>
    private int mapchipsize = 6;//画像幅
    private misaRex.CharaPosManager m_charaPosMan = null;
    public bool IsInit {
        get { return m_bInit; }
    }

    // パーティメンバーの位置(name sortの為)
    private int[] m_partyZoneIdList = new int[3];

    // ワールドマップと切り替えの為、ミニマップのフレームが被ったの防ぐ
    private float m_ptAnimTimer;
    /// <summary>
    /// True for CLOSE_LARGEMAP_RELEASE_TIME seconds after the large map is left through a tap
    /// handler. It is exposed through IsCloseLargeMap so other code can ignore touches during that
    /// window.
    /// </summary>
    private bool m_isCloseLargeMap = false;
    /// <summary>
    /// Seconds left in the guard window. Update subtracts the frame time and clears the flag once
    /// this reaches zero or below.
    /// </summary>
    public float m_closeLargeMapTime = 0f;
    public bool IsCloseLargeMap {
        get { return m_isCloseLargeMap; }
    }
    /// <summary>
    /// The player's position from the previous Update. It is compared with the current one to
    /// detect movement and make the large map translucent.
    /// </summary>
    private UnityEngine.Vector3 m_tmpPos;

    // Awake.
    private void Awake() {
        // Keeps one zone slot per party icon, because UpdateMiniMapMark indexes both arrays with
        // the same counter.
        if( m_partyZoneIdList.Length != m_iconParty.Length ) {
            m_partyZoneIdList = new int[m_iconParty.Length];
        }
    }

    // Use this for initialization
    private void Start()
    {
        //------------------------
        //初期化・参照をとる
        //------------------------
        m_charaPosMan = (misaRex.CharaPosManager)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_CHARAPOSMANAGER);
        m_gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        m_GODS = (misaRex.GameOptionDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
        // Seeds the previous position with the current one, so the first Update does not treat the
        // player as moving.
        m_tmpPos = m_gds.m_myPos.getUnity();

        // The frame is anchored to the scene object named "UI Root". If no such object exists, the
        // frame keeps its serialized layout.
        UnityEngine.GameObject rootUIObject = UnityEngine.GameObject.Find("UI Root");

        if (rootUIObject != null)
        {
            // All four anchors use relative 1, the right or top edge of the root. The frame
            // therefore runs from 136 to 8 pixels left of the right edge (128 wide) and from 170
            // to 42 pixels below the top (128 tall), pinning it to the top-right corner.
            UIWidget widget = m_miniMapFrame.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.leftAnchor.target = rootUIObject.transform;
                widget.leftAnchor.absolute = -136;
                widget.leftAnchor.relative = 1;

                widget.bottomAnchor.target = rootUIObject.transform;
                widget.bottomAnchor.absolute = -170;
                widget.bottomAnchor.relative = 1;

                widget.topAnchor.target = rootUIObject.transform;
                widget.topAnchor.absolute = -42;
                widget.topAnchor.relative = 1;

                widget.rightAnchor.target = rootUIObject.transform;
                widget.rightAnchor.absolute = -8;
                widget.rightAnchor.relative = 1;
            }
        }

        //-------------------------
        //パーティ配置順
        //-------------------------
        if( m_partyZoneIdList.Length != m_iconParty.Length ) {
            // Repeats the Awake length check, so the zone list matches the party icon array before
            // any mark update reads it.
            m_partyZoneIdList = new int[m_iconParty.Length];
        }

    }

    /// <summary>
    /// ワールドマップ→ミニマップでやる場合のフレームのタッチ有効ガード.
    /// </summary>
    private void Update() {
        // Counts down the guard started by SetCloseLargeMap. A frame with a large deltaTime can
        // end the 0.3 second window in one step.
        if( m_isCloseLargeMap ) {
            m_closeLargeMapTime -= UnityEngine.Time.deltaTime;
            if( m_closeLargeMapTime <= 0f ) {
                m_isCloseLargeMap = false;
            }
        }

        if( m_uiTop.activeSelf ) {
            // World-to-map conversion used throughout the file: divide by 200, multiply by 6,
            // shift by 190 and add ofspos. For example, world X 2000 becomes 60 - 190 - 3 = -133,
            // and world Z 4000 becomes -120 + 190 + 3 = 73. Z is negated because map Y grows
            // upward.
            float x = m_gds.m_myPos.getX() / cellsize * mapchipsize - 190 + ofspos.x;
            float y = -m_gds.m_myPos.getZ() / cellsize * mapchipsize + 190 + ofspos.y;
            UnityEngine.Transform tr = m_iconArrowStatic.transform;
            
            m_iconArrow.transform.localPosition = new UnityEngine.Vector3(x, y);
            tr.localPosition = new UnityEngine.Vector3(x, y);

            // 移動中はマップを透明にする
            var widget = m_scrollMap.GetComponent<UIWidget>();
            // Alpha drops to 0.7 only in large-map mode and only on frames where the position
            // differs from the previous frame. This comparison must run before m_tmpPos is
            // overwritten below.
            var color = new UnityEngine.Color(1f, 1f, 1f, ((m_tmpPos != m_gds.m_myPos.getUnity()) && (m_mapType == gameMainParts.StageAdapter.MiniMapType.BigMap)) ? 0.7f : 1f);
            widget.color = color;

            m_tmpPos = m_gds.m_myPos.getUnity();
            // In minimap mode the scroll map is moved by the negated arrow position, so the player
            // stays at the centre of the minimap frame while the map slides beneath it.
            if ( m_mapType == gameMainParts.StageAdapter.MiniMapType.MiniMap ) {
                // ミニマップではスクロールしない
                m_scrollMap.transform.localPosition = m_iconArrow.transform.localPosition * -1;

                //----------------------------
                //マップの更新
                //----------------------------
                UpdateMiniMapMark();

                // 座標表示
                ((UnityEngine.Component)m_frameLocation).gameObject.SetActive(m_GODS.isDispMapPos());
                // Cell numbers are 1-based. Integer division truncates toward zero, so X 450 gives
                // 450 / 200 = 2, then 3. The template's <POSX> and <POSY> placeholders receive
                // these values.
                int cs = 200;
                int posX = (int) m_gds.m_myPos.getX();
                int posZ = (int) m_gds.m_myPos.getZ();
                int px = (posX / cs) + 1;
                int pz = (posZ / cs) + 1;
                m_frameLocation.text = util.Util.getGameMessage( 1853 ).ToString().Replace( "<POSX>", "" + px ).Replace( "<POSY>", "" + pz );
            } else {
                UpdateMiniMapMark();

                // 座標表示
                ((UnityEngine.Component)m_frameLocation).gameObject.SetActive(false);

                // マップ情報更新
                SetInfoParam();
            }
        }

        // Once the help window reports closed, or no help window is assigned, the flag is cleared
        // and the game data set is returned to control mode 0.
        if ( m_isHelpWindow == true ) {
            if (m_helpWindowControl != null)
            {
                if (m_helpWindowControl.IsClose == true)
                {
                    m_isHelpWindow = false;
                    m_gds.changeControlMode(0);
                }
            }
            else
            {
                m_isHelpWindow = false;
                m_gds.changeControlMode(0);
            }
        }
    }

    public void SetMiniMapTexture( UnityEngine.Texture tex ) {
        // Needs a UITexture on the scroll map object. Without one the texture is not applied.
        UITexture ut = m_scrollMap.GetComponent<UITexture>();
        if( ut == null ) {
            return;
        }

        ut.mainTexture = tex;
    }

    /// <summary>
    /// ミニマップのタイプ切り替え
    /// </summary>
    /// <param name="type"></param> タイプ
    public void SetType( gameMainParts.StageAdapter.MiniMapType type, bool enable ) {

        // Fetched here as well as in Start, so SetType works even if Start has not run yet.
        if ( m_gds == null ) {
            m_gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        }
        // Raid boss zones and challenge maps of this zone type always end with the map root
        // hidden, whatever the caller asked for.
        if ( m_gds.isRaidBossZone() || m_gds.isChallengeMapZoneType_BA() ) {
            enable = false;
        }
        // Minimap layout: the scroll map is moved under the scroll view at the origin, the static
        // arrow replaces the moving one, and the info panel and world-map button are hidden. The
        // m_uiTop deactivation here is overridden by EnableMiniMap at the end of this method.
        if ( type == gameMainParts.StageAdapter.MiniMapType.MiniMap ) {
            // ミニマップ
            m_infoObj.SetActive( false );
            m_iconArrowStatic.SetActive( true );
            m_iconArrow.SetActive( false );
            m_scrollMap.SetActive( true );
            m_scrollMap.transform.SetParent( m_scrollView.transform );
            m_scrollMap.transform.localPosition = UnityEngine.Vector3.zero;
            m_worldMapButton.SetActive( false );
            m_miniMapFrame.SetActive( true );
            m_uiTop.SetActive( false );
        } else if ( type == gameMainParts.StageAdapter.MiniMapType.BigMap ) {
            // ラージマップ
            SetInfoParam();
            // Large-map layout: the info text is filled first, then the scroll map is reparented
            // under m_uiTop and offset 26 units down. The scroll map is left inactive here; the
            // next UpdateMiniMapMark activates it again.
            m_infoObj.SetActive( true );
            m_iconArrowStatic.SetActive( false );
            m_iconArrow.SetActive( true );
            m_scrollMap.SetActive( false );
            m_scrollMap.transform.SetParent( m_uiTop.transform );
            m_scrollMap.transform.localPosition = new UnityEngine.Vector3( 0, 0-26, 0 );
            m_worldMapButton.SetActive( true );
        }
        // Recorded before the None check, so a None request still changes the mode that Update and
        // UpdateMiniMapMark branch on.
        m_mapType = type;
        if ( type == gameMainParts.StageAdapter.MiniMapType.None ) {
            enable = false;
        }
        EnableMiniMap( enable );
    }

    /// <summary>
    /// インフォメーションラベル更新
    /// </summary>
    public void SetInfoParam(){
        // Fills the template from message 1852 by replacing <PLACE> with the map name, <POSX> and
        // <POSY> with 1-based cell numbers, and <SERVER> with the server name.
        string mes = util.Util.getGameMessage( 1852 ).ToString();
        // エリア名
        mes = mes.Replace( "<PLACE>", m_gds.m_mapName.ToString() );
        // 座標
        int cs = 200;
        int posX = (int) m_gds.m_myPos.getX();
        int posZ = (int) m_gds.m_myPos.getZ();
        int px = ( posX / cs ) +1;
        int pz = ( posZ / cs ) +1;
        mes = mes.Replace( "<POSX>", "" + px ).Replace( "<POSY>", "" + pz );

        mes = mes.Replace( "<SERVER>", misaRex.GameDataSet.m_GameServerName.ToString() );

        // 採取
        if( !m_gds.isTutorialZone() && m_gds.m_myMapCollectMonsterNum > 0 ) {
            // A collection line is appended only outside the tutorial zone and only when the map
            // has a nonzero collection total. With 3 of 10 left, message 2147 gets <NUM0>=3 and
            // <NUM1>=10. Once nothing is left, message 2146 is appended instead.
            if( m_gds.m_myMapLeftCollectMonsterNum > 0 ) {
                string getStaff = "\n" + util.Util.getGameMessage( 2147 ).ToString();
                getStaff = getStaff.Replace( "<NUM0>", "" + m_gds.m_myMapLeftCollectMonsterNum );
                getStaff = getStaff.Replace( "<NUM1>", "" + m_gds.m_myMapCollectMonsterNum );
                mes += getStaff;
            } else {
                string getStaffEnd = "\n" + util.Util.getGameMessage( 2146 ).ToString();
                mes += getStaffEnd;
            }
        }

        m_infoLabel.text = mes;
    }


    /// <summary>
    /// ミニマップのマーク更新
    /// </summary>
    public void UpdateMiniMapMark() {

        // Activates a scroll map that SetType left inactive for the large map. Otherwise it writes
        // the current position back to itself.
        if ( !m_scrollMap.activeSelf ) {
            m_scrollMap.SetActive( true );
        } else {
            // 微小移動を無理やり吸収
            m_scrollMap.transform.localPosition = m_scrollMap.transform.localPosition;
        }

        // Declared outside the loops, so a character whose group matches none of the cases below
        // keeps the previous iteration's sprite name (empty before the first match), with white
        // colour and depth 0.
        string spr = string.Empty;
        dradeVik.DrawObjectManager dobjm = (dradeVik.DrawObjectManager)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.DRAWOBJECT_MANAGER);
        misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );
        
        // 宝箱順
        int drawpri = PRI_VENDER_START;
        //----------------------------
        // mesh
        //----------------------------
        {
            // First pass: every character currently held by the draw object manager. Its current
            // position and state choose the icon.
            for (int i = 0; i < dobjm.getCharaListNum(); i++)
            {
                UnityEngine.Color col = UnityEngine.Color.white;
                dradeVik.DrawObjectManagerObject t = dobjm.getCharaByIndex(i);
                belmelin.Vector3D cpos = t.m_nowPos;
                int pri = 0;
                // Group ids follow the labels in the case comments: 16 for monsters, 1 for
                // players, 64 for NPCs.
                switch (t.m_characterGroupId) {
                case 16:	// モンスター
                    // Dead monsters get no icon this pass, so the purge removes their existing
                    // icon unless the stored-list pass registers the same key.
                    if (t.getNowHP() <= 0) {
                        continue;
                    }
                    switch( t.m_minimapIconId ) {
                    case MONSTER_TYPE_FLAG_BOSS:
                        spr = MARK_BOSS;
                        break;
                    case MONSTER_TYPE_FLAG_BASE:
                        spr = MARK_TARGET;
                        break;
                    default:
                        // Ordinary monsters are red squares, and the one matching the manager's
                        // current selection is grey. Boss and base flags take priority over
                        // selection.
                        if (t.m_characterGroupId == dobjm.getSelectGroupId() &&
                            t.m_characterId == dobjm.getSelectCharacterId()) {
                            spr = MARK_SQUARE;
                            col = UnityEngine.Color.gray;
                        } else {
                            spr = MARK_SQUARE;
                            col = UnityEngine.Color.red;
                        }
                        break;
                    }
                    pri = PRI_MONSTER;
                    break;
                case 1:	// プレイヤー
                    // Party members are skipped here because they are drawn with the dedicated
                    // m_iconParty objects further down.
                    if (gds.isPartyMember(t.m_characterId)) {	//	パーティメンバーはpartyのやつを使う
                        continue;
                    }
                    spr = MARK_NPC;
                    col = new UnityEngine.Color( 0.2f, 0.7f, 1f );
                    pri = PRI_PLAYER;
                    break;
                case 64:	// NPC
                    if (t.m_questIcon != 0) {	// ！マーク
                        spr = MARK_NPC;
                        col = new UnityEngine.Color( 1f, 0.8f, 0f );
                        pri = PRI_NPC;
                    } else if (t.m_minimapIconId >= 1 && t.m_minimapIconId != 7) { //７は生日
                        switch (t.m_minimapIconId) {
                        case NPC_TYPE_FLAG_WEAPON:
                            spr = MARK_SWORD;
                            break;
                        case NPC_TYPE_FLAG_ARMOUR:
                            spr = MARK_SHIELD;
                            break;
                        case NPC_TYPE_FLAG_ITEM:
                            spr = MARK_POTION;
                            break;
                        case NPC_TYPE_FLAG_TELEPORT:
                            spr = MARK_CRYSTAL;
                            break;
                        case NPC_TYPE_FLAG_GENERAL:
                            spr = MARK_ARMS;
                            break;
                        case NPC_TYPE_FLAG_PROTECTED:
                            spr = MARK_BASE;
                            break;
                        default:
                            spr = MARK_CHEST;
                            break;
                        }
                        // Facility icons take depths cycling from 62 to 72. After 72 the counter
                        // returns to 62, so the twelfth facility shares a depth with the first.
                        pri = drawpri;
                        if ((++drawpri) > PRI_VENDER_END) {
                            drawpri = PRI_VENDER_START;
                        }
                    } else {
                        if (t.isStateFlag_NoTarget()) {	// 大都市のモヒカンは非表示
                            continue;
                        }
                        spr = MARK_NPC;
                        col = UnityEngine.Color.magenta;
                        pri = PRI_NPC;
                    }
                    break;
                }
                // Registers the icon for this frame even when it already exists, so it survives
                // the purge below.
                SetIconParam(t.m_characterGroupId, t.m_characterId, cpos, spr, col, pri);
            }
        }
        //----------------------------
        // backup
        //----------------------------
        try {
            // Second pass: CharaPosManager lists 0, 1 and 2 map to groups 1, 16 and 64. This draws
            // characters known only by stored position. Any exception stops the rest of this pass
            // but is logged, and the purge still runs.
            for (int i = 0; i < 3; i++) {
                UnityEngine.Color col = UnityEngine.Color.white;
                misaRex.CharaPosManager.CharaPosData[] l = m_charaPosMan.getCharaPosList(i);
                if (l != null) {
                    int cial = 0;
                    switch (i) {
                    case 0:
                        cial = 1;
                        break;
                    case 1:
                        cial = 16;
                        break;
                    case 2:
                        cial = 64;
                        break;
                    }
                    // The facility depth cycle restarts for each list.
                    drawpri = PRI_VENDER_START;
                    for (int n = 0; n < l.Length; n++) {
                        misaRex.CharaPosManager.CharaPosData k = l[n];
                        // Entries with this flag bit set are ignored.
                        if ((k.m_flags & 0x10000000) != 0) {
                            continue;
                        }
                        // A character that still has a live draw object was already drawn in the
                        // first pass. Skipping it here keeps one icon per key, positioned from the
                        // live data.
                        dradeVik.DrawObjectManagerObject t = dobjm.getChara(cial, k.m_characterId);
                        if (t != null) {
                            continue;
                        }
                        belmelin.Vector3D cpos = k.m_nowPos;
                        int pri = 0;
                        switch (cial) {
                        case 16:	// モンスター
                            // Bits 16 to 23 of the flags carry the icon type, the same ids the
                            // first pass reads from m_minimapIconId. For example, flags 0x0B0000
                            // shift down to 11, the boss type.
                            if ((k.m_flags & TYPE_FLAG_MASK) > 0) {
                                int monsterFlag = (k.m_flags & TYPE_FLAG_MASK) >> 16;
                                switch( monsterFlag ) {
                                case MONSTER_TYPE_FLAG_BOSS:
                                    spr = MARK_BOSS;
                                    break;
                                case MONSTER_TYPE_FLAG_BASE:
                                    spr = MARK_TARGET;
                                    break;
                                default:
                                    spr = MARK_SQUARE;
                                    col = UnityEngine.Color.red;
                                    break;
                                }
                            } else {
                                spr = MARK_SQUARE;
                                col = UnityEngine.Color.red;
                            }
                            pri = PRI_MONSTER;
                            break;
                        case 1:	// プレイヤー
                            // The local player is skipped explicitly here; the first pass does not
                            // do this.
                            if (gds.m_myCharacterId == k.m_characterId) {
                                continue;
                            }
                            if (gds.isPartyMember(k.m_characterId)) {	//	パーティメンバーはpartyのやつを使う
                                continue;
                            }
                            spr = MARK_NPC;
                            col = new UnityEngine.Color( 0.2f, 0.7f, 1f );
                            pri = PRI_PLAYER;
                            break;
                        case 64:	// NPC
                            // Bit 0 of the flags plays the role of the quest icon field in the
                            // first pass and gives the yellow marker.
                            if ((k.m_flags & 0x1) != 0) {	// ！マーク
                                spr = MARK_NPC;
                                col = new UnityEngine.Color( 1f, 0.8f, 0f );
                                pri = PRI_NPC;
                            } else if ((k.m_flags & TYPE_FLAG_MASK) > 0) {
                                int npcFlag = (k.m_flags & TYPE_FLAG_MASK) >> 16;
                                switch( npcFlag ) {
                                case NPC_TYPE_FLAG_WEAPON:
                                    spr = MARK_SWORD;
                                    break;
                                case NPC_TYPE_FLAG_ARMOUR:
                                    spr = MARK_SHIELD;
                                    break;
                                case NPC_TYPE_FLAG_ITEM:
                                    spr = MARK_POTION;
                                    break;
                                case NPC_TYPE_FLAG_TELEPORT:
                                    spr = MARK_CRYSTAL;
                                    break;
                                case NPC_TYPE_FLAG_GENERAL:
                                    spr = MARK_ARMS;
                                    break;
                                case NPC_TYPE_FLAG_PROTECTED:
                                    spr = MARK_BASE;
                                    break;
                                case NPC_TYPE_FLAG_SHOP:
                                default:
                                    spr = MARK_CHEST;
                                    break;
                                }
                                
                                // Facility icons are reset to white because col is declared
                                // outside the entry loop and could hold an earlier entry's colour.
                                col = UnityEngine.Color.white;
                                pri = drawpri;
                                if ((++drawpri) > PRI_VENDER_END) {
                                    drawpri = PRI_VENDER_START;
                                }
                            } else {
                                spr = MARK_NPC;
                                col = UnityEngine.Color.magenta;
                                pri = PRI_NPC;
                            }
                            break;
                        }
                        SetIconParam(cial, k.m_characterId, cpos, spr, col, pri);
                    }
                }
            }
        }
        catch(System.Exception e) {
            // Logs the exception at level 2 and continues with the rest of the update.
            belmelin.Utilwl3d.log(2, "StageAdapter.draw: e=" + e.ToString());
        }
        //----------------------------
        // delete
        //----------------------------
        {
            // Must run after both passes have registered their icons. Any icon not registered in
            // this call is destroyed and its key is forgotten.
            PurgeIconObject();
        }

        //----------------------------
        // party
        //----------------------------
        if ( gds.m_partyMemberInfo != null ) {
            int len = gds.m_partyMemberInfo.Length;
            // Advances a pulse timer at 0.75 per second, capped at 0.125 per frame, and wraps it
            // into the range 0 to 1. The green level is sin(timer·π): 0 at timer 0 and 1 at timer
            // 0.5, giving a pulse of about 1.3 seconds at normal frame rates.
            float t = UnityEngine.Time.deltaTime * 0.75f;
            if( t > 0.125f ) t = 0.125f;
            m_ptAnimTimer += t;
            if( m_ptAnimTimer > 1 ) m_ptAnimTimer -= 1;
            float colorMin = 1f * belmelin.FloatMath.sin( m_ptAnimTimer * (float)System.Math.PI );

            int partyCount = 0;
            int zoneId = 0;
            // Fills icon slots in order for every party entry except the local player, and records
            // the local player's zone from its own entry. A member reporting X and Z both 0 keeps
            // the slot's previous position and colour.
            for (int i = 0;i < len;i++) {
                if (gds.m_myCharacterId == gds.m_partyMemberInfo[i].GetCharacterID()) {
                    zoneId = gds.m_partyMemberInfo[i].m_zoneId;

                } else {
                    m_iconParty[ partyCount ].SetActive( true );
                    // パーティメンバーのzone
                    m_partyZoneIdList[ partyCount ] = gds.m_partyMemberInfo[i].m_zoneId;
                    int posX = ( (int) gds.m_partyMemberInfo[i].GetPosX() );
                    int posZ = ( (int) gds.m_partyMemberInfo[i].GetPosZ() );
                    if ( posX != 0 || posZ != 0 ) {
                        float x = (float)posX / cellsize * mapchipsize - 190 + ofspos.x;
                        float y = -(float)posZ / cellsize * mapchipsize + 190 + ofspos.y;
                    
                        m_iconParty[ partyCount ].transform.localPosition = new UnityEngine.Vector3( x, y );
                        m_iconParty[ partyCount ].transform.localScale = UnityEngine.Vector3.one * iconSize;

                        UIWidget widget = m_iconParty[partyCount].GetComponent<UIWidget>();
                        widget.color = new UnityEngine.Color( 0, colorMin, 0 );
                        widget.depth = PRI_PARTY;
                    }
                    partyCount++;
                }
            }

            // ゾーンが違うメンバーは非表示(Y軸基準でソートされている)
            for( int i = 0; i < m_iconParty.Length; i++ ) {
                // Hides unused slots, and hides every slot when the local player's zone was not
                // found or is 0. It also hides members whose recorded zone differs from the local
                // player's.
                if( i > partyCount-1 || zoneId == 0 || zoneId != m_partyZoneIdList[i] ) {
                    m_iconParty[i].SetActive( false );
                }
            }
        } else {
            m_ptAnimTimer = 0;

            // アイコンをすべて非表示
            foreach( UnityEngine.GameObject obj in m_iconParty ) {
                obj.SetActive( false );
            }
        }
        


        float playerrot = 0f;
        bool isRotateStored = false;
        // The arrow rotation is taken from the player's facing only when the view mode is not 0, 2
        // or 3. Otherwise isRotateStored stays false and the world-matrix branch below computes
        // it.
        if (gds.getMoveBackMode() == 0 ||
            !zalbeRo.PlayerControlData.IsFixedPadMode ) {	// カメラが自動追従しない時かつオートじゃない固定の時は画面中央がプレーヤーに固定
            if (gds.m_viewMode != 2 && gds.m_viewMode != 0 && gds.m_viewMode != 3 ) {	// カメラ固定でない時
                // In battle, or in any view mode other than 1, the last stored minimap rotation is
                // reused. In mode 1 outside battle, the angle 180 minus the player's rotation is
                // computed and stored for those frames.
                if (gds.isBattleMode() || gds.m_viewMode != 1) {
                    playerrot = gds.m_myMinimapRotate;	// 戦闘中とカメラ右固定の時まわる時は回転量を保存する
                } else {
                    playerrot = 180.0f + gds.getRotate() * -1; // 自キャラのアイコン回転角度を取得する
                    gds.m_myMinimapRotate = playerrot;
                }
                isRotateStored = true;
            }
        }
        // Fallback angle: the world transform's forward vector is compared with +Z. acos of their
        // dot product gives 0 to 180 degrees. When the cross product's Y is negative, the angle is
        // reflected onto 180 to 360 so the full turn is covered. Then 180 is added, so facing +Z
        // yields 180 before the sign flip below.
        if ( !isRotateStored ) {	// それ以外は矢印回転する
            // 矢印回転角度
            belmelin.Vector3D vc1 = new belmelin.Vector3D(0f, 0f, 1f);
            belmelin.Vector3D vc2 = new belmelin.Vector3D();
            belmelin.Vector3D vc3 = new belmelin.Vector3D();
            gds.m_myWorld.transVector(vc1, vc2); // pitchつけると下画面向いたとき180度回ってしまう。
            vc2.normalize();
            vc3.cross(vc2, new belmelin.Vector3D(0f, 0f, 1f));
            vc1.set(0f, 0f, 1f);
            float f = vc2.dot(vc1);
            playerrot = belmelin.FloatMath.acos(f) * 180.0f / (float)System.Math.PI;
            if (vc3.getY() < 0) {
                playerrot = 180.0f + (180.0f - playerrot);
            }
            // アイコン回転角度
            playerrot = playerrot + 180f;
        }
        // アイコン回転
        playerrot = -playerrot;
        UnityEngine.Transform tr = m_iconArrowStatic.transform;
        UnityEngine.Vector3 vpos = new UnityEngine.Vector3( 0, 0, playerrot );
        m_iconArrow.transform.localEulerAngles = vpos;
        tr.localEulerAngles = vpos;


        //----------------------------
        // 攻撃マーク
        //----------------------------
        m_iconSight.transform.localPosition = m_iconArrow.transform.localPosition;
        // The sight marker follows the arrow. It is scaled to 0.6 on the minimap and to iconSize
        // on the large map, and it is rotated by the negated camera angle plus 45 degrees.
        m_iconSight.transform.localScale = UnityEngine.Vector3.one * ( (m_mapType == gameMainParts.StageAdapter.MiniMapType.MiniMap) ? 0.6f : iconSize);
        // カメラの回転方向
        m_iconSight.transform.localEulerAngles = new UnityEngine.Vector3( 0, 0, -gds.getCameraRotate() + 45f );//UIがZ軸が反転している為

        //----------------------------
        // パーティ範囲表示
        //----------------------------
        if( m_mapType == gameMainParts.StageAdapter.MiniMapType.BigMap) {
            // The party range ring is shown only on the large map, outside world event zones, and
            // only when there is a party or the GUI manager requests it.
            if ( (gds.m_partyMemberInfo != null || GuiManager.guiManagerInstance().m_showPartyRewordRange) &&  !gds.isWorldEventZone() ) {
                m_iconRange.SetActive( true );
                m_iconRange.transform.localPosition = m_iconArrow.transform.localPosition;
                UIWidget widget = m_iconRange.GetComponentInChildren<UIWidget>();
                widget.depth = PRI_ME+2;
                float range = GuiManager.guiManagerInstance().m_partyRewardDistance;
                // Scale is the reward distance divided by 1200, the world size of one map unit
                // scaled by cellsize and mapchipsize. A 2400 unit range gives a ring scaled by 2.
                m_iconRange.transform.localScale = UnityEngine.Vector3.one * ( range / (cellsize * mapchipsize) );
            } else {
                m_iconRange.SetActive( false );
            }
        } else {
            m_iconRange.SetActive( false );
        }

        //----------------------------
        // 位置指定時
        //----------------------------
        if (gds.m_myStatus.IsTrackingPos()) {
            //----------------------------
            // 位置の特定できない対象
            //----------------------------
            m_iconKakko.SetActive( true );
            m_iconTargetArrow.SetActive( true );
            
            float posx = 0f;
            float posz = 0f;
            {
                // Uses the tracked object's live position when the draw object manager still has
                // it, otherwise the position stored in the player status.
                dradeVik.DrawObjectManagerObject t = dobjm.getObject(gds.m_myStatus.GetTrackingTargetGroupId(),gds.m_myStatus.GetTrackingTargetCharacterId());
                if (t != null) {
                    posx = t.m_nowPos.getX();
                    posz = t.m_nowPos.getZ();
                }
                else {
                    posx = gds.m_myStatus.GetTrackingTargetPosX();
                    posz = gds.m_myStatus.GetTrackingTargetPosZ();
                }
                // Same world-to-map formula as the other icons, nudged by 1 and 1.5 units to
                // centre the bracket sprite.
                float x = posx / cellsize * mapchipsize - 190 + ofspos.x + 1f;
                float y = -posz / cellsize * mapchipsize + 190 + ofspos.y + 1.5f;

                m_iconKakko.transform.localPosition = new UnityEngine.Vector3( x, y );
                m_iconKakko.transform.localScale = UnityEngine.Vector3.one * iconSize * 1.5f;
            }
                
            //----------------------------
            // ラージマップの時は方向指定
            //----------------------------
            if (m_mapType == gameMainParts.StageAdapter.MiniMapType.MiniMap || 
                m_mapType == gameMainParts.StageAdapter.MiniMapType.BigMap ) {
                UnityEngine.Vector3 v3 = new UnityEngine.Vector3(
                    posx,
                    0f,
                    posz);
                UnityEngine.Vector3 v4 = gds.m_myPos.getUnity();
                v4.y = 0;
                v3 -= v4;
                // The direction arrow appears only when the target is more than 1800 world units
                // away on the XZ plane, which is 54 map units.
                if (v3.magnitude > 1800.0f) {
                    v3.Normalize();
                    // Converts the XZ direction into the arrow's Z rotation: atan2 in degrees plus
                    // 270, wrapped by % 360 and subtracted from 360. A target due +X gives 0 + 270
                    // → 360 - 270 = 90. A target due +Z gives 90 + 270 = 360 → 0 → 360.
                    float ff = UnityEngine.Mathf.Atan2(v3.z, v3.x) * 180.0f * (1f / (float)System.Math.PI);	// その２つの差
                    ff += 270.0f;
                    ff = 360.0f - ff % 360;
                    m_iconTargetArrow.SetActive( true );
                    m_iconTargetArrow.transform.localEulerAngles = new UnityEngine.Vector3( 0, 0, ff );
                    // Places the arrow 38 map units from the player arrow along the normalized
                    // direction. Z is negated to match the map's upward Y.
                    m_iconTargetArrow.transform.localPosition = m_iconArrow.transform.localPosition + new UnityEngine.Vector3( v3.x, -v3.z, 0 ) * 38;
                } else {
                    m_iconTargetArrow.SetActive( false );
                }
            } else {
                m_iconTargetArrow.SetActive( false );
            }
        } else {
            m_iconKakko.SetActive( false );
            m_iconTargetArrow.SetActive( false );
        }
    }

    /// <summary>
    /// アイコン描画
    /// </summary>
    /// <param name="groupId">群ID</param>
    /// <param name="characterId">ID</param>
    /// <param name="pos">座標</param>
    /// <param name="sprName">Sprite名</param>
    /// <param name="color">色</param>
    /// <param name="drawPri">表示優先度</param>
    private void SetIconParam(int groupId, int characterId, belmelin.Vector3D pos, string sprName, UnityEngine.Color color, int drawPri) {
        // Uses the shared world-to-map formula, so icons line up with the arrow and the party
        // icons.
        float x = pos.getX() / cellsize * mapchipsize - 190 + ofspos.x;
        float y = -pos.getZ() / cellsize * mapchipsize + 190 + ofspos.y;

        UnityEngine.GameObject iconObject = null;
        // The cast to uint keeps a negative character id from sign-extending over the group bits.
        // Group 16 with id 5 gives 0x0000001000000005.
        long key = ((long)groupId << 32) | (uint)characterId;
        // オブジェクトの存在チェック
        if (m_iconObjects.ContainsKey(key)) {
            // Existing icons are reused. A new icon is instantiated from the MiniMapMark resource
            // prefab under m_markListRoot and stored under its key.
            iconObject = m_iconObjects[key];
        } else {
            iconObject = NGUITools.AddChild(m_markListRoot.gameObject, UnityEngine.Resources.Load("prefabs/ekoNGUI/MiniMap/MiniMapMark") as UnityEngine.GameObject );
            m_iconObjects.Add(key, iconObject);
        }
        iconObject.SetActive( true );
        // 画像設定
        iconObject.transform.localPosition = new UnityEngine.Vector3( x, y );
        UISprite spr = iconObject.GetComponent<UISprite>();
        spr.spriteName = sprName;
        spr.color = color;
        spr.depth = drawPri;
        // Sizing the sprite pixel-perfect comes before the scale assignment, so the final scale is
        // always iconSize.
        spr.MakePixelPerfect();

        iconObject.transform.localScale = UnityEngine.Vector3.one * iconSize;
        // The membership check keeps one entry per key even when both passes draw the same key in
        // one frame.
        if (!m_registeredIds.Contains(key)) {
            m_registeredIds.Add(key);
        }
    }

    /// <summary>
    /// 座標がクリアされていたら破棄する
    /// </summary>
    public void PurgeIconObject(){
        // Keys are collected first and removed afterward, because a dictionary cannot be changed
        // while its Keys collection is being enumerated.
        System.Collections.Generic.List<long> removeKeys = new System.Collections.Generic.List<long>();
        foreach (long key in m_iconObjects.Keys)
        {
            if (!m_registeredIds.Contains(key))
            {
                removeKeys.Add(key);
            }
        }

        foreach (long key in removeKeys)
        {
            UnityEngine.Object.Destroy(m_iconObjects[key]);
            m_iconObjects.Remove(key);
        }
        // Clearing here starts the next registration round. A second purge without new
        // SetIconParam calls would destroy every icon.
        m_registeredIds.Clear();
    }

    /// <summary>
    /// ミニマップのフレーム押下
    /// </summary>
    public void TapMiniMapFrame() {
        // The map change runs only when the shortcut control is in mode 0 and not in its wide
        // view; otherwise the tap does nothing.
        if ( m_gds.m_gameMenu.getGuiShortCutControlProcMode() == 0 && !m_gds.m_gameMenu.IsGuiShortCutCtlWiedView()) {
            gameMainParts.StageAdapter stageAdapter = (gameMainParts.StageAdapter)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER );
            stageAdapter.ChangeMiniMap();

            // ミニマップから移行した場合
            SetCloseLargeMap();
        }
    }
    public void TapCloseBigMap() {
        gameMainParts.StageAdapter stageAdapter = (gameMainParts.StageAdapter)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER );
        // Requests the minimap type explicitly, then starts the same touch guard as a frame tap.
        stageAdapter.ChangeMiniMap( gameMainParts.StageAdapter.MiniMapType.MiniMap );
        
        // ミニマップから移行した場合
        SetCloseLargeMap();
    }

    /// <summary>
    /// ラージマップのワールドマップボタン
    /// </summary>
    public void TapWorldMapButton() {
        gameMainParts.StageAdapter stageAdapter = (gameMainParts.StageAdapter)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER );
        // Delegates opening the world map entirely to StageAdapter.
        stageAdapter.openWorldMap();
    }

    /// <summary>
    /// ワールドマップの2タップ防止の為、残像防止
    /// </summary>
    private void SetCloseLargeMap() {
        // Starts the 0.3 second window that Update counts down and IsCloseLargeMap reports.
        m_isCloseLargeMap = true;
        m_closeLargeMapTime = CLOSE_LARGEMAP_RELEASE_TIME;
    }


    /// <summary>
    /// アイコンの表示非表示を切り替える
    /// </summary>
    /// <param name="f"></param> true:表示 false:非表示
    public void EnableMiniMap(bool f) {
        // Toggles only the map root. Update skips all position and icon work while this object is
        // inactive.
        m_uiTop.SetActive( f );
    }

    /// <summary>
    /// Game data shared by every method here. It is set in Start, or lazily in SetType, and must be
    /// present before Update or the tap handlers run.
    /// </summary>
    private misaRex.GameDataSet m_gds;
    private misaRex.GameOptionDataSet m_GODS;
}
