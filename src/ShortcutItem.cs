/*
 * Displays one shortcut slot, identified by m_id, whose content comes from ShortcutManager2's data
 * for that id: an item (type 1), a skill (type 2) or one of the boost entries (item ids 1 to 3).
 * makeItem builds the slot from scratch and Update refreshes it every frame. Update treats the
 * icon object's active state as the sign that the slot has been built. Usability is stored only as
 * the icon colour, white or gray, and OnClickItem refuses clicks unless it is white. Recast
 * progress is kept on the shared ShortcutData and drawn by updateGaugeBar.
 */
using drawLib;
using misaRex;
using UnityEngine;
using wrap;

public class ShortcutItem : MonoBehaviour
{
	#region フィールド
	
	/// <summary>
	/// -1 marks an unassigned slot; makeItem, Update and OnClickItem then return early.
	/// </summary>
	[SerializeField]
	private int m_id = -1;
	
	// スプライト
	[SerializeField]
	private UISprite m_numberSprite = null; // 番号
	[SerializeField]
	private UISprite m_iconSprite = null; // アイコン
	[SerializeField]
	private UILabel m_nameLabel = null; // 名称
	[SerializeField]
	private UILabel m_itemNumLabel = null; // アイテム数
	[SerializeField]
	private UILabel m_healHp = null; // HP回復数表示
	[SerializeField]
	private UILabel m_healMp = null; // MP回復数表示
	[SerializeField]
	private UISprite m_gaugeBarSprite = null; // ゲージバー
	
	[SerializeField]
	private Animator m_useAnimator = null; // 使用時のアニメーション
	
	[SerializeField]
	private GameObject m_flashAnimObj = null; // 点滅アニメーション用
	
	[SerializeField]
	private GameObject m_naviCursorObj = null; // メニューナビゲーションカーソル用
	
	[SerializeField]
	private GameObject m_skillStackObj = null; // スキルスタック中オブジェクト
	
	private GameDataSet m_iGDS = null;
	
	/// <summary>
	/// Set for item entries 1 to 3. It makes Update and OnClickItem look up the substitute heal
	/// item instead of the stored id.
	/// </summary>
	private bool m_specialFlag = false; // 特別なアイテムフラグ
	private float m_animTimer = 0.0f;
	#endregion
	
	private void Awake() {
		// 初期化
		initialize();
		// Only Awake resets the slot to its empty look: number shown, icon hidden so the slot
		// counts as unbuilt, gauge cleared and icon gray. Start only repeats the instance lookup.
		initItem();	// アイテム初期化
	}
	
	private void Start() {
		// 初期化
		initialize();
	}
	
	// 初期化
	private void initialize() {
		
		// インスタンス取得
		if(m_iGDS == null) {
			m_iGDS = (GameDataSet) InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}
	}
	
	// アイテム初期化
	private void initItem() {
		
		// カウント
		m_numberSprite.gameObject.SetActive(true);
		
		// アイコン
		m_iconSprite.gameObject.SetActive(false);

		// ゲージバー
		updateGaugeBar(0.0f, 0xff);
		
		// スキルスタックオブジェクト
		m_skillStackObj.SetActive(false);
		
		// 特別なアイテム
		m_specialFlag = false;

		// 操作可能フラグ
		isEnable = false;
		
		// アニメーションの初期化
		initAnim();
		
		// カーソル
		if(m_naviCursorObj != null) {
			m_naviCursorObj.SetActive(false);
		}
	}
	
	/// <summary>IDの取得</summary>
	public int getId() {
		return m_id;
	}
	
	/// <summary>特殊ブースト設定</summary>
	private void setSpecialBoost() {
		// 名称
		m_nameLabel.text = string.Empty;
		
		// アイコン
		m_iconSprite.spriteName = GuiImage.getItemIconSpriteName(20069);
		
		// ダメージ表示
		m_healHp.gameObject.SetActive(false);
		m_healMp.gameObject.SetActive(false);
		
		// アイテム数表示
		m_itemNumLabel.gameObject.SetActive(false);
		
		// Boost slots end up enabled here, and Update returns early for them, so no later count or
		// recast update changes that.
		m_specialFlag = true;
		isEnable = true;
	}
	
	// 以下メソッド
	
	/// <summary>アイテムの作成</summary>
	public void makeItem() {
		
		// アイテム初期化
		initItem();
		
		// 無効なショートカット
		if(m_id == -1 || m_iGDS == null) {
			// The slot has just been reset, so any early return leaves it empty and unbuilt.
			return;
		}
		
		ShortcutManager2.ShortcutData sData = m_iGDS.m_MainUI.m_shortcutManager2.getShortcutData(m_id);

		// 無効なショートカットアイコン
		if(sData.m_icon == GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START) {
			// A NOSUBSTANCE_START icon means nothing is registered in this slot.
			return;
		}
		
		// 編集したので表示を更新する
		m_iconSprite.spriteName = GuiImage.getItemIconSpriteName((int)sData.m_icon);

		// アイコン
		m_iconSprite.gameObject.SetActive(true);
		
		// カウント
		m_numberSprite.gameObject.SetActive(false);
		
		// アイテムやスキルはとりあえず使える状態で作っておく。
		m_specialFlag = false;
		// Items and skills start white, and the lookups below may turn them gray again.
		isEnable = true;

		// スロットに入ってるのがアイテムなら
		if(sData.m_type == 1) {
			// Entries 1 and 2 stand for the current HP or MP heal item, whose id comes from the
			// game data, and get a fixed icon. Entry 3 is the special boost and leaves here
			// without touching the info flag.
			int itemId = sData.m_id;
			// 特殊ブーストの状態を把握する
			switch(sData.m_id) {
			case 1:		// HPブースト用HP回復アイテム
				itemId = m_iGDS.hpHealItemSrcId;		// HP回復アイテムID
				m_specialFlag = true;
				
				// アイコンスプライト設定
				m_iconSprite.spriteName = GuiImage.getItemIconSpriteName(210068);
				break;
			case 2:		// MPブースト用MP回復アイテム
				itemId = m_iGDS.mpHealItemSrcId;		// MP回復アイテムID
				m_specialFlag = true;
				
				// アイコンスプライト設定
				m_iconSprite.spriteName = GuiImage.getItemIconSpriteName(210070);
				break;
				
			case 3:		// 特殊ブースト
				setSpecialBoost();
				return;
			}

			// アイテムのデータを取得する
			ItemDataSet itemDataSet = m_iGDS.findItemDataSet(itemId);
			// When the item is found, its name and a single heal figure are shown: HP when
			// positive, otherwise MP when positive, otherwise neither.
			if(itemDataSet != null) {
				// 名称
				m_nameLabel.text = itemDataSet.getName().ToString();
				
				// ダメージ表示
				if(itemDataSet.nUseHealHp > 0) {
					m_healHp.gameObject.SetActive(true);
					m_healHp.text = "+" + itemDataSet.nUseHealHp;
					m_healMp.gameObject.SetActive(false);
				}
				else {
					m_healHp.gameObject.SetActive(false);
					if(itemDataSet.nUseHealMp > 0) {
						m_healMp.gameObject.SetActive(true);
						m_healMp.text = "+" + itemDataSet.nUseHealMp;
					}
					else {
						m_healMp.gameObject.SetActive(false);
					}
				}

				// アイテムの更新
				updateItem(itemDataSet);
			}
			else if(m_specialFlag){
				//登録されているアイテムがなくて、ブーストフラグが立ったままの場合

				// 名称
				m_nameLabel.text = string.Empty;
				
				// ダメージ表示
				m_healHp.gameObject.SetActive(false);
				// The icon set above stays visible, so the slot shows a gray boost icon with no
				// name, heal figure or count.
				m_healMp.gameObject.SetActive(false);
				
				// アイテム数表示
				m_itemNumLabel.gameObject.SetActive(false);

				//アイコンを灰色
				isEnable = false;
			}

		}
		// スキル
		else if(sData.m_type == 2) {
			// スキルのデータを取得する
			SkillDataSet skillDataSet = m_iGDS.getSkillDataSetFromAll(sData.m_id);
			// Skills never show a count or heal figure; updateSkill decides enablement, flashing
			// and the cursor.
			if(skillDataSet != null) {
				
				// アイテム数表示
				m_itemNumLabel.gameObject.SetActive(false);
				
				// ダメージ表示
				m_healHp.gameObject.SetActive(false);
				m_healMp.gameObject.SetActive(false);
				
				// 名称
				m_nameLabel.text = skillDataSet.getName().ToString();
				
				// スキルの更新
				updateSkill(skillDataSet);
			}
		}
		
		// 名称情報表示フラグオフ
		sData.setInfoDispFlag();
	}
	
	// 有効で操作可能か
	private bool isEnable {
		// Write-only: usability is kept only as the icon colour. OnClickItem compares that colour
		// against white before it acts on a click.
		set {
			// 色反映
			m_iconSprite.color = value ? Color.white : Color.gray;
		}
	}

	private void Update() {
		
		// Unassigned slots skip all per-frame work.
		if(m_id == -1) {
			return;
		}
		
		// 更新処理。アイコン表示の間はそれ以外でも更新処理を行うので注意。
		ShortcutManager2.ShortcutData sData =
					m_iGDS.m_MainUI.m_shortcutManager2.getShortcutData(m_id);
		
		// Unlike makeItem, this method accepts a missing ShortcutData and simply returns.
		if(sData == null) {
			return;
		}
		// アイテム
		if(sData.m_type == 1) {
			// While the icon is hidden the slot is unbuilt: a missing item leaves it as it is, and
			// a found one triggers makeItem. Once the slot is built, updateItem refreshes it and
			// resets the slot if the item is gone.
			ItemDataSet itemDataSet = null;
			// Boost entries look up their heal item again every frame, so a new heal item, or
			// running out of it, shows without a rebuild.
			if(m_specialFlag == true) {
				// 特別なアイテムは所持品からアイテムデータを探し直す
				switch(sData.m_id) {
				case 1: // HPブースト用HP回復アイテム
					itemDataSet = m_iGDS.findItemDataSet(m_iGDS.hpHealItemSrcId);	// HP回復アイテムID
					break;
				case 2:		// MPブースト用MP回復アイテム
					itemDataSet = m_iGDS.findItemDataSet(m_iGDS.mpHealItemSrcId);	// MP回復アイテムID
					break;
				// The special boost slot gets no per-frame refresh, including the info flag and
				// the gauge.
				case 3:		// 特殊ブースト
					return;
				}
				
				// 特撰アイテムのアイテムIDに該当するアイテムデータが見つからない場合
				if (itemDataSet == null) {
					m_nameLabel.text = string.Empty;
					isEnable = false;
					return;
				}
			}
			else {
				// ロジック上で設定したアイテムの固有IDからアイテムデータを探す
				itemDataSet = m_iGDS.findItemDataSet(sData.m_id);
			}
			
			// 作成されているのでアイテムオブジェクトが見つからない
			if(itemDataSet == null && m_iconSprite.gameObject.activeSelf == false) {
				
				// この段階では描画できるアイテムが不明
				
				return;
			}
			// 未作成で
			else if(itemDataSet != null && m_iconSprite.gameObject.activeSelf == false) {
				
				// アイテム作成
				makeItem();
			}
			else {
				// アイテム更新
				updateItem(itemDataSet);
			}
		}
		// スキル
		else if(sData.m_type == 2) {
			
			// 作成されているか
			if(m_iconSprite.gameObject.activeSelf == false) {
				// Skill slots are refreshed only after makeItem has built them; Update never
				// builds a skill slot.
				return;
			}
			
			// スキルのデータを取得する
			SkillDataSet skillDataSet = m_iGDS.getSkillDataSetFromAll(sData.m_id);
			
			// スキルの更新
			updateSkill(skillDataSet);
		}
		
		// 名称情報表示フラグ反映
		m_nameLabel.gameObject.SetActive(sData.m_infoDispFlag);
		
		// リキャストバー設定
		if(sData.m_recastBar == 0) {
			// A zero bar hides the gauge, so the colour argument has no effect here.
			updateGaugeBar(0.0f, 0xff);
		}
		else {
			// リキャストバー
			float ratio = (float)sData.m_recastBar / 100.0f;
			// m_recastBar is a percentage, so 45 gives a fill of 0.45. Any nonzero value also
			// grays the icon, which blocks clicks.
			updateGaugeBar(ratio, sData.m_recastBarColor);

			// 操作不能
			isEnable = false;
		}

		// 情報表示フラグ更新
		sData.updateInfoDispTimer();
	}
	
	// アイテム更新
	private void updateItem(ItemDataSet itemDataSet) {
		// アイテムが空(装備品か所持品にの箱に入っていない)
		if (itemDataSet == null) {
			// A missing item resets the slot to its empty, unbuilt look, and Update rebuilds it
			// through makeItem once the item is found again.
			initItem();
			return;
		}

		// The shown count is stack count times item number, so 3 stacks of 5 show x15; a total of
		// 0 resets the slot.
		int num = itemDataSet.getStackCnt() * itemDataSet.getItemNum();
		// アイテム数が０なら初期化
		if(num == 0) {
			initItem();
			return;
		}

		//	アイテム数
		m_itemNumLabel.text = "x" + num;
		m_itemNumLabel.gameObject.SetActive(true);

		// 特別アイテムは回復量表示する
		if(m_specialFlag) {
			// 名称
			m_nameLabel.text = itemDataSet.getName().ToString();
			
			// ダメージ表示
			if(itemDataSet.nUseHealHp > 0) {
				m_healHp.gameObject.SetActive(true);
				m_healHp.text = "+" + itemDataSet.nUseHealHp;
				m_healMp.gameObject.SetActive(false);
			}
			else {
				m_healHp.gameObject.SetActive(false);
				if(itemDataSet.nUseHealMp > 0) {
					m_healMp.gameObject.SetActive(true);
					m_healMp.text = "+" + itemDataSet.nUseHealMp;
				}
				else {
					m_healMp.gameObject.SetActive(false);
				}
			}
		}

		//アイテム効果の有無
		bool isEnableEffect = m_iGDS.m_MainUI.m_shortcutManager2.isUseItemRange(itemDataSet.getItemSrcId());
		// The range check sets the colour first, but a usage limit below can still turn it gray.
		if( isEnableEffect ) {
			isEnable = true;
		}
		else {
			isEnable = false;
		}

		// リキャスト有無取得
		ShortcutManager2.ShortcutData sData = m_iGDS.m_MainUI.m_shortcutManager2.getShortcutData(m_id);
		
		//毎回利用可能声明が来るとは限らないので、使用制限が来たときだけブラックアウトする。
		bool isAvailable = m_iGDS.checkUseItemLimit(itemDataSet, false);
		// Recast progress advances only while the item is limited, has skill status and has a
		// running recast timer. The bar is cleared when the item is available, or when it is
		// limited but has no skill status.
		if(isAvailable == false) {
			isEnable = false;
			
			//アイテムリキャストの状態を確認
			SkillStatusSet skilset = m_iGDS.getSkillStatusSet(itemDataSet);
			if(skilset != null) {
				if(sData.m_recastAnimTimer != 0) {
					// Gives the milliseconds since the recast started. Once that reaches
					// m_recastTime the timer is cleared; otherwise the bar is the elapsed share in
					// whole percent. With a 2000 ms recast and 500 ms elapsed, 100 - 1500*100/2000
					// = 25.
					int recastTime = (int)(JavaSystem.currentTimeMillisStatic() - sData.m_recastAnimTimer);
					if (recastTime >= sData.m_recastTime) {
						sData.m_recastAnimTimer = 0;
					} else {
						sData.m_recastBar = 100 - ( (sData.m_recastTime - recastTime) * 100 / sData.m_recastTime );
					}
				}
			}
			else {
				sData.m_recastBar = 0;
			}
		}
		else {
			sData.m_recastBar = 0;
		}

	}

	// スキル更新
	private void updateSkill(SkillDataSet skillDataSet) {
		if(skillDataSet == null) {
			// A skill that can no longer be found resets the slot to empty.
			initItem();
			return;
		}
		
		// 使用可能確認
		ShortcutManager2.ShortcutData sData = m_iGDS.m_MainUI.m_shortcutManager2.getShortcutData(m_id);
		
		GameDataSet.SkillEnableResult result = m_iGDS.m_MainUI.m_shortcutManager2.checkUseSkill(sData.m_id);
		// NULL from checkUseSkill resets the shared slot data. Any other result records whether
		// use is OK and advances the recast bar the same way as updateItem.
		if (result == GameDataSet.SkillEnableResult.NULL) {
			sData.reset();
		} 
		else {
			sData.m_enable = (result == GameDataSet.SkillEnableResult.OK) ? true : false;
			if(sData.m_recastAnimTimer != 0) {
				int recastTime = (int)(JavaSystem.currentTimeMillisStatic() - sData.m_recastAnimTimer);
				if (recastTime >= sData.m_recastTime) {
					sData.m_recastAnimTimer = 0;
				} else {
					sData.m_recastBar = 100 - ( (sData.m_recastTime - recastTime) * 100 / sData.m_recastTime );
				}
				// The bar is then zeroed when the skill is usable, when it is casting, or when its
				// timer has just finished.
				if(result == GameDataSet.SkillEnableResult.OK ||
				   result == GameDataSet.SkillEnableResult.CASTING || 
				   sData.m_recastAnimTimer == 0) {
					sData.m_recastBar = 0;
				}
			}
		}
		
		// スキルがスキルスタック中
		m_skillStackObj.SetActive(sData.m_id == m_iGDS.m_gameMenu.getSkillStackId());

		// 有効確認
		GameDataSet.SkillEnableResult isLimit = m_iGDS.isSkillEnable(skillDataSet.getId(), true, true, true);
		// Enablement follows isSkillEnable, not sData.m_enable. Flashing and the navigation cursor
		// appear only when the result is OK in battle mode. The cursor also needs the manager's
		// navigationFlag and a skill type of 1.
		if(isLimit != GameDataSet.SkillEnableResult.OK) {
			isEnable = false;
			
			// スキルの点滅
			stopFlashAnim();
			
			// カーソル表示
			if(m_naviCursorObj != null) {
				m_naviCursorObj.SetActive(false);
			}
		}
		else {
			isEnable = true;
			
			// 戦闘中
			if(m_iGDS.isBattleMode() == true) {
				
				// スキルの点滅
				startFlashAnim();
				
				// カーソル表示
				if(m_naviCursorObj != null) {
					
					// メニューナビゲーション用のカーソル表示が有効で、対象のスロットが戦闘用スロットであれば表示
					if(m_iGDS.m_MainUI.m_shortcutManager2.navigationFlag && skillDataSet.m_skillType == 1) {
						m_naviCursorObj.SetActive(true);
					}
					else {
						m_naviCursorObj.SetActive(false);
					}
				}
			}
			// 非戦闘中
			else {
				
				// スキルの点滅
				stopFlashAnim();
				
				// カーソル表示
				if(m_naviCursorObj != null) {
					m_naviCursorObj.SetActive(false);
				}
			}

		}
	}
	
	/// <summary>ゲージバー更新</summary>
	public void updateGaugeBar(float fillAmount, int color) {
                
		// A fill of 0 or below resets the bar, stops any blink and hides the gauge's parent
		// object.
		if (fillAmount <= 0.0f) {
			// 表示リセット
			m_gaugeBarSprite.fillAmount = 0.0f;

			// 点灯
			TweenAlpha tweenAlpha = m_gaugeBarSprite.gameObject.GetComponent<TweenAlpha>();
			if(tweenAlpha != null && tweenAlpha.enabled == true) {
				tweenAlpha.enabled = false;
				m_gaugeBarSprite.alpha = 1.0f;
			}
		
			// リキャストしていないので
			m_gaugeBarSprite.transform.parent.gameObject.SetActive(false);
		}
		else {
			
			// リキャスト中なので
			m_gaugeBarSprite.transform.parent.gameObject.SetActive(true);
		
			// 表示
			m_gaugeBarSprite.fillAmount = fillAmount;
			
			// 点滅 -> 点灯
			if(fillAmount >= 0.9f) {
				
				// リキャスト終了色表示
				m_gaugeBarSprite.color = Color.white;
				
				// 点滅開始
				TweenAlpha tweenAlpha = m_gaugeBarSprite.gameObject.GetComponent<TweenAlpha>();
				// From 90% fill the bar turns white and blinks. The tween is restarted only when
				// it is not already running, so it is not reset every frame.
				if(tweenAlpha != null && tweenAlpha.enabled == false) {
					tweenAlpha.enabled = true;
					tweenAlpha.ResetToBeginning();
					tweenAlpha.PlayForward();
				}
			}
			// 点灯
			else {
				
				// 赤（）
				float rate = (color >> 16) & 0xff;
				// color is packed as 0xRRGGBB, and each byte is scaled to 0..1: 0xff8000 gives red
				// 1, green 128/255 ≈ 0.5 and blue 0.
				if(rate != 0.0f) {
					rate /= 0xff;
				}
				else {
					rate = 0.0f;
				}
				
				// 緑
				float g = (color >> 8) & 0xff;
				if(g != 0.0f) {
					g /= 0xff;
				}
				else {
					g = 0.0f;
				}
				
				// 青
				float b = color & 0xff;
				if(b != 0.0f) {
					b /= 0xff;
				}
				else {
					b = 0.0f;
				}
				
				// RGBを合成した色
				m_gaugeBarSprite.color = new Color(rate, g, b);
				
				// 点滅停止
				TweenAlpha tweenAlpha = m_gaugeBarSprite.gameObject.GetComponent<TweenAlpha>();
				// Below 90% any blink is stopped and full alpha is restored, so the coloured bar
				// stays solid.
				if(tweenAlpha != null && tweenAlpha.enabled == true) {
					tweenAlpha.enabled = false;
					m_gaugeBarSprite.alpha = 1.0f;
				}
			}
		}
	}
	
	/// <summary>アニメーションの初期化</summary>
	private void initAnim() {
		
		// アニメーションタイマー初期化
		m_animTimer = 0.0f;
		
		// 使用アニメーション停止
		stopUseAnim();
		
		// 点滅アニメーション停止
		stopFlashAnim();
	}

	/// <summary>使用時のアニメーション停止</summary>
	private void stopUseAnim() {
		m_useAnimator.Play("ShortcutUseStop");		
	}
		
	/// <summary>使用時のアニメーション開始</summary>
	public void startUseAnim() {
		m_useAnimator.Play("ShortcutUseStart");
	}
	
	/// <summary>点滅アニメーションの停止</summary>
	private void stopFlashAnim() {
		m_flashAnimObj.SetActive(false);
	}
	
	/// <summary>点滅アニメーションの開始</summary>
	private void startFlashAnim() {
		m_flashAnimObj.SetActive(true);
	}

	/// <summary>押下時の処理</summary>
	private void OnPress(bool pressed) {
		// ショートカットのメッセージ表示を更新
		if( m_iGDS.m_gameMenu.m_shortcutControl != null ) {
			// Passes both press and release, with this slot's id, so ShortcutMessage can update
			// for this slot.
			m_iGDS.m_gameMenu.m_shortcutControl.shortcutMessage.setMessage( pressed, m_id );
		}
	}

	/// <summary>アイテムボタン押下時処理</summary>
	public void OnClickItem() {

		// The character controller event is reset before any check, so even a rejected click
		// clears it.
		m_iGDS.m_gameMenu.resetCharacterControllerEvent();

		// 無効なショートカット
		if(m_id == -1 || m_iGDS == null) {
			return;
		}
		// 操作不可能
		if(m_iconSprite.color != Color.white) {
			// Gray icons, caused by recast, limits or missing items, reject the click.
			return;
		}
		
		ShortcutManager2.ShortcutData sData = m_iGDS.m_MainUI.m_shortcutManager2.getShortcutData(m_id);
		
		// アイテム
		if(sData.m_type == 1) {
			ItemDataSet itemDataSet = null;
			if(m_specialFlag == true) {
				// 特別なアイテム
				switch(sData.m_id) {
				case 1: // HPブースト用HP回復アイテム
					itemDataSet = m_iGDS.findItemDataSet(m_iGDS.hpHealItemSrcId);		// HP回復アイテムID
					break;
				case 2: // MPブースト用MP回復アイテム
					itemDataSet = m_iGDS.findItemDataSet(m_iGDS.mpHealItemSrcId);		// MP回復アイテムID
					break;
				case 3: // 特殊ブースト
					// The special boost entry opens the item window instead of using an item.
					m_iGDS.openItemWindow(7);
					return;
				}
			}
			else {
				// アイテム
				itemDataSet = m_iGDS.findItemDataSet(sData.m_id);
			}
			
			if(itemDataSet == null) {
				return;
			}
			
			// ターゲット選択
			m_iGDS.m_itemShortCutWindow.checkShortCutItem(itemDataSet);
		}
		// スキル
		else if(sData.m_type == 2) {
			SkillDataSet skillDataSet =
						m_iGDS.m_skillShortCutWindow.getSkillDataSetFromSkillId(sData.m_id);
			
			if(skillDataSet == null) {
				return;
			}

			// Clicking the stacked skill while casting clears the stack data. Otherwise an action
			// command for the skill is sent and the manager's navigation flag is cleared.
			if (m_iGDS.isCasting() && m_iGDS.m_gameMenu.getSkillStackId() == skillDataSet.m_id) {
				m_iGDS.m_gameMenu.initSkillStackData();
			} else {
				// テストアクション発行
				SendMessage sendMessage = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
				sendMessage.clientActionCommandNotify(m_iGDS.m_myPos, m_iGDS.getJumpCounter(), 65542, skillDataSet.m_id, skillDataSet.m_targetType, skillDataSet.m_name);
				m_iGDS.m_MainUI.m_shortcutManager2.navigationFlag = false;
			}
		}
		
		sData.setInfoDispFlag();
	}
}
