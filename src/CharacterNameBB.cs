/*
 * Drives a per-character billboard that shows name and title labels, HP and skill-cast bars, chat
 * and emotion balloons, icons and party target marks for one character. Callers push values in
 * through setters, and most setters compare against the widget's current state before writing, so
 * a repeated call with unchanged values leaves labels, colors and sprites alone. Awake hides the
 * main widgets, so nothing appears until a caller enables it. Each frame, Update moves the
 * billboard to BasePosition raised by (name height + offset) × model scale, clamped below the top
 * edge of the screen. The visibility flag from OnBecameVisible/Invisible decides whether action
 * balloons are mirrored into a 2D list, and a tap selects this character through the draw-object
 * manager using the stored IDs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャラクター名とそれに紐づく情報を認知するビルボード
/// </summary>
public class CharacterNameBB : MonoBehaviour
{
	// ------------------------------------------------------------------------------------

	/// <summary>
	/// キャラクターのIDをセット
	/// </summary>
	public void setCharacterId(int characterGroupId, int characterId)
	{
		// OnClick passes this pair to the draw-object manager, and AddPartyTargetMark hands it to
		// each mark; m_characterId is -1 until this is called.
		m_characterGroupId = characterGroupId;
		m_characterId = characterId;
	}

	/// <summary>
	/// キャラクターグループID
	/// </summary>
	public int CharacterGroupId{
		get{ return m_characterGroupId; }
	}

	/// <summary>
	/// キャラクターID
	/// </summary>
	public int CharacterId{
		get{ return m_characterId; }
	}

	/// <summary>
	/// キャラクター名表示を有効化切り替え
	/// </summary>
	public void SetEnableNameGroup(bool enable)
	{
		WLUITools.SetObjActive(m_nameGroup, enable);
	}

	/// <summary>
	/// チャット表示を有効化切り替え
	/// </summary>
	public void SetEnableChatBalloon(bool enable)
	{
		WLUITools.SetObjActive(m_chatBalloonBase, enable);
	}

	/// <summary>
	/// 感情表示切り替え
	/// </summary>
	public void SetEnableEmotionBalloon(bool enable)
	{
		WLUITools.SetObjActive(m_emotionBalloon, enable);
	}

	public void SetEnableHpBar(bool enable)
	{
		// SetHpBar turns the bar back on each time it updates the value, so hiding it only lasts
		// until the next update.
		WLUITools.SetObjActive(m_hpBar, enable);
	}

	public void SetEnableSkillCastBar(bool enable)
	{
		// SetSkillCastBar likewise reactivates the bar on every update.
		WLUITools.SetObjActive(m_skillCastBar, enable);
	}

	/// <summary>
	/// キャラ名
	/// </summary>
	public string CharacterName{
		get{
			if(m_labelName != null){
				return m_labelName.text;
			}
			return string.Empty;
		}
		set{
			if(m_labelName != null){
				// value must not be null, since .Length is read. An empty name hides the label
				// object but still stores the empty text, so the getter then returns an empty
				// string.
				if(value.Length == 0){
					WLUITools.SetObjActive(m_labelName, false);
				}else{
					WLUITools.SetObjActive(m_labelName, true);
				}
				// The text is assigned only when it differs, so setting the same name every frame
				// does not relabel the widget.
				if(m_labelName.text.Equals(value) == false){
					m_labelName.text = value;
				}
			}
		}
	}

	/// <summary>
	/// キャラ依頼名
	/// </summary>
	public string CharacterTitle{
		get{
			if(m_labelTitle != null){
				return m_labelTitle.text;
			}
			return string.Empty;
		}
		set{
			if(m_labelTitle != null){
				// Same rule as the name: an empty title hides the title label.
				if(value.Length == 0){
					WLUITools.SetObjActive(m_labelTitle, false);
				}else{
					WLUITools.SetObjActive(m_labelTitle, true);
				}
				if(m_labelTitle.text.Equals(value) == false){
					m_labelTitle.text = value;
				}
			}
		}
	}

	/// <summary>
	/// 名前文字色
	/// </summary>
	public Color CharacterNameColor{
		get{
			if(m_labelName != null){
				return m_labelName.color;
			}
			// Without a name label this returns new Color(), with all components zero.
			return new Color();
		}
		set{
			if(m_labelName != null){
				// The color is written only when it changes.
				if(m_labelName.color.Equals(value) == false){
					m_labelName.color = value;
				}
			}
		}
	}

	/// <summary>
	/// 名前縁取り文字色
	/// </summary>
	public Color CharacterNameOutlineColor{
		get{
			if(m_labelName != null){
				// effectColor is the label's outline or effect color.
				return m_labelName.effectColor;
			}
			return new Color();
		}
		set{
			if(m_labelName != null){
				if(m_labelName.effectColor.Equals(value) == false){
					m_labelName.effectColor = value;
				}
			}
		}
	}

	/// <summary>
	/// 依頼文字色
	/// </summary>
	public Color CharacterTitleColor{
		get{
			if(m_labelTitle != null){
				return m_labelTitle.color;
			}
			return new Color();
		}
		set{
			if(m_labelTitle != null){
				if(m_labelTitle.color.Equals(value) == false){
					m_labelTitle.color = value;
				}
			}
		}
	}

	/// <summary>
	/// 依頼縁取り文字色
	/// </summary>
	public Color CharacterTitleOutlineColor{
		get{
			if(m_labelTitle != null){
				return m_labelTitle.effectColor;
			}
			return new Color();
		}
		set{
			if(m_labelTitle != null){
				if(m_labelTitle.effectColor.Equals(value) == false){
					m_labelTitle.effectColor = value;
				}
			}
		}
	}

	public float NameHeight{
		get{ return m_nameHeight; }
		set{
			// While m_setNameHeight is false, assignments are ignored and the inspector value
			// stays; Update reads m_nameHeight either way.
			if(m_setNameHeight == true){
				m_nameHeight = value;
			}
		}
	}

	/// <summary>
	/// モデルのスケール値
	/// </summary>
	public float ModelScale{
		// Multiplies the lift in Update; for example, height 2 plus offset 0.5 at scale 1.5 raises
		// the billboard by 3.75 units.
		get{ return m_modelScale; }
		set{ m_modelScale = value; }
	}

	/// <summary>
	/// 簡易アイコン
	/// </summary>
	public void SetSamllEmotionIcon(int smallIconNo, int questIconNo)
	{
		// The icon is hidden only when there is neither a small emotion (negative) nor a quest
		// icon (zero or negative).
		if(smallIconNo < 0 && questIconNo <= 0){
			WLUITools.SetObjActive(m_smallEmotionIcon, false);
		}else{
			WLUITools.SetObjActive(m_smallEmotionIcon, true);
		}
		// A quest icon takes precedence over an emotion icon. It is cached as 100 + number so it
		// does not match an emotion number; quest 5 caches 105 and uses sprite "ICON_QUEST_005".
		if(0 < questIconNo){
			if(m_smallIconNo != 100 + questIconNo){
				if(m_smallEmotionIcon != null){
					string iconName = "ICON_QUEST_" + string.Format ("{0:D3}", questIconNo);
					m_smallEmotionIcon.spriteName = iconName;
				}
				m_smallIconNo = 100 + questIconNo;
			}
		}else if(0 <= smallIconNo){
			if(m_smallIconNo != smallIconNo){
				if(m_smallEmotionIcon != null){
					// Emotion sprite names are one-based and padded to three digits: smallIconNo 0
					// becomes "EMO_ICON_001". The cache is not cleared when the icon is hidden, so
					// showing the same number again only reactivates the object.
					string iconName = "EMO_ICON_" + string.Format ("{0:D3}", smallIconNo + 1);
					m_smallEmotionIcon.spriteName = iconName;
				}
				m_smallIconNo = smallIconNo;
			}
		}
	}

	/// <summary>
	/// 対象アクションアイコン
	/// </summary>
	public void SetTargetActionIcon(int targetActionMode)
	{
		// A negative mode hides the icon. If the mode also changed, the switch below finds no
		// prefix and keeps it hidden.
		if(targetActionMode < 0){
			WLUITools.SetObjActive(m_targetActionIcon, false);
		}
		if(m_targetActionMode != targetActionMode){
			if(m_targetActionIcon != null){
				// ここで値からプレフィックスを指定
				string prefix = null;
				// Only modes 2 and 4 have an animation prefix; 3 and every other value leave
				// prefix null and hide the icon.
				switch(targetActionMode){
				case 2:
					prefix = "TARGETICON_03_BATTLE_";
					break;
				case 4:
					prefix = "TARGETICON_03_BALLOON_";
					break;
				case 3:
					break;
				}
				if(prefix != null){
					WLUITools.SetObjActive(m_targetActionIcon, true);
					// After the prefix changes, the sprite list is rebuilt and the animation
					// restarts from its first frame before playback is enabled.
					m_targetActionIcon.namePrefix = prefix;
					m_targetActionIcon.RebuildSpriteList();
					m_targetActionIcon.ResetToBeginning();
					m_targetActionIcon.enabled = true;
				}else{
					WLUITools.SetObjActive(m_targetActionIcon, false);
				}
			}
			// The mode is cached even when no icon is assigned, so an identical later call does
			// nothing.
			m_targetActionMode = targetActionMode;
		}
	}

	/// <summary>
	/// チャットバルーン
	/// </summary>
	public void StartChatBalloon(string name, Color nameColor, string guildName, Color guildNameColor, 
	                             string text, Color textColor, Color bgColor, bool bFlip)
	{
		// The method returns early only when both the text label and the base are missing. The
		// wrapping below measures by writing into m_chatBalloonText, so that label must exist.
		if(m_chatBalloonText == null && m_chatBalloonBase == null) return;
		WLUITools.SetObjActive(m_chatBalloonBase, true);
		List<string> collect = new List<string>();
		
		// 自動で折り返し
		int head = 0;
		int tail = text.Length;
		int maxWidth = 0;
		int size = 40;
		int marginBase = 20;
		int marginBalloon = marginBase * 2;
		int refWidth = size * 8 + size / 2;
		// Greedy wrap. The rest of the text from head is measured; if it is wider than refWidth
		// (40 × 8 + 20 = 340), tail shrinks one character at a time until the piece fits, and that
		// piece becomes a line. Each pass takes at least one character, so text.Length passes are
		// always enough.
		for(int i = 0 ; i < text.Length ; ++i){
			if(head >= tail) break;
			string sub = text.Substring(head, tail - head);
			m_chatBalloonText.text = sub;
			Vector2 printed = m_chatBalloonText.printedSize;
			if((int)printed.x > refWidth){
				// 幅を超えている
				while(--tail > head){
					sub = text.Substring(head, tail - head);
					m_chatBalloonText.text = sub;
					printed = m_chatBalloonText.printedSize;
					if((int)printed.x <= refWidth){
						// 折り返して格納
						maxWidth = refWidth;
						collect.Add(sub);
						head = tail;
						tail = text.Length;
						break;
					}
				}
				// 幅がある程度大きいと1文字も納まらず
				// fontSize倍角を超えてしまうはず
				if(tail <= head){
					// 4バイトに対応していない？
					// 保険 : 先頭から1文字を追加
					collect.Add(text.Substring(head, 1));
					// When not even one character fits, that single character becomes its own line
					// and wrapping continues after it.
					++head;
					tail = text.Length;
				}
			}else{
				// 幅を超えていない
				if(printed.x > maxWidth){
					maxWidth = (int)printed.x;
				}
				// 格納
				collect.Add(sub);
				head = tail;
				tail = text.Length;
			}
		}
		// The pieces are joined with newlines; empty text yields no pieces and an empty message.
		string msg = string.Empty;
		for(int i = 0 ; i < collect.Count ; ++i){
			if(i > 0) msg += "\n";
			msg += collect[i];
		}
		m_chatBalloonText.text = msg;
		m_chatBalloonText.color = textColor;
		// The frame size is half the printed size plus margins: +40 wide and +30 high, at least 60
		// × 50. For example, printed 340 × 60 gives a 210 × 60 frame.
		Vector2 size2 = m_chatBalloonText.printedSize * 0.5f;
		size2.x += marginBalloon;
		size2.y += marginBase + 10;
		if(size2.x < marginBase * 3){
			size2.x = marginBase * 3;
		}
		if(size2.y < marginBase * 2.5f){
			size2.y = marginBase * 2.5f;
		}
		m_chatBalloonFrame.color = bgColor;
		// bFlip mirrors the frame horizontally.
		m_chatBalloonFrame.flip = bFlip ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
		m_chatBalloonFrame.width = (int)size2.x;
		m_chatBalloonFrame.height = (int)size2.y;

		// キャラクター名
		if(m_chatBalloonCharaName != null){
			m_chatBalloonCharaName.color = nameColor;
			m_chatBalloonCharaName.text = name;
		}
		// ギルド名
		if(m_chatBalloonGuildName != null){
			m_chatBalloonGuildName.color = guildNameColor;
			m_chatBalloonGuildName.text = guildName;
		}
	}

	/// <summary>
	/// チャットバルーンのオフセット値をセット
	/// </summary>
	public void SetChatBalloonOffsetY(float ofsY)
	{
		if(m_chatBalloonBase != null){
			float adjustScale = 1.0f;
			float adjustOfsY = 0.0f;
			// On Oculus Rift the offset is halved and shifted by -40: ofsY 100 gives local y -100
			// normally and -90 on Rift.
			if(miveVan.MainCameraUtil.isEnableOculusRift() == true){
				adjustScale = 0.5f;
				adjustOfsY = -40.0f;	// あたり判定を少し上にずらす処理が入っているので、それに合わせてずらす
			}
			
			m_chatBalloonBase.transform.localPosition = new Vector3(0, adjustOfsY - ofsY * adjustScale, 0);
		}
	}

	/// <summary>
	/// チャットバルーンに表示するキャラ名やギルド名の表示切り替え
	/// </summary>
	public void SetChatBalloonShowName(bool showName, bool showGroupName)
	{
		// This toggles the label components' enabled flags rather than their GameObjects, and
		// writes only when the state differs.
		if(m_chatBalloonCharaName != null 
		   && m_chatBalloonCharaName.enabled != showName){
			m_chatBalloonCharaName.enabled = showName;
		}
		if(m_chatBalloonGuildName != null 
		   && m_chatBalloonGuildName.enabled != showGroupName){
			m_chatBalloonGuildName.enabled = showGroupName;
		}
	}

	/// <summary>
	/// 現在チャットバルーン中
	/// </summary>
	public bool isSeeChatBalloon()
	{
		// チャットバルーン表示していない
		if(m_chatBalloonBase == null || m_chatBalloonBase.gameObject.activeSelf == false){
			return false;
		}
		// Only an active balloon counts; whether it is on screen is then decided by the camera
		// utility for the whole billboard object.
		return miveVan.MainCameraUtil.checkSeeObjectForNGUI3D(gameObject);
	}

	/// <summary>
	/// HPバー
	/// </summary>
	public void SetHpBar(float percent)
	{
		if(m_hpBar != null){
			WLUITools.SetObjActive(m_hpBar, true);
			m_hpBar.SetBarPercent(percent);
		}
	}

	/// <summary>
	/// スキル詠唱残時間表示
	/// </summary>
	public void SetSkillCastBar(misaRex.SkillDataSet skillDataSet, int nextSkillId, float percent, int remainingTime)
	{
		// Both overloads show the bar and forward percent and remaining time unchanged; they
		// differ only in how the skill is described.
		if(m_skillCastBar != null){
			WLUITools.SetObjActive(m_skillCastBar, true);
			m_skillCastBar.SetSkillCast(skillDataSet, nextSkillId, percent, remainingTime);
		}
	}

	/// <summary>
	/// スキル詠唱残時間表示
	/// </summary>
	public void SetSkillCastBar(
			string skillName, int skillEffectType, int nextSkillId, float percent, int remainingTime)
	{
		if(m_skillCastBar != null){
			WLUITools.SetObjActive(m_skillCastBar, true);
			m_skillCastBar.SetSkillCast(skillName, skillEffectType, nextSkillId, percent, remainingTime);
		}
	}

	/// <summary>
	/// 感情エフェクトバルーン
	/// </summary>
	public void SetEmotionBalloon(int emotionId)
	{
		// Id 0 or less hides the shared sprite. Otherwise the id must index the table, and the
		// entry's atlas index must fall inside m_atlasList. Entries with -1 (ids 2 and 3) fail
		// that check and change nothing.
		if(emotionId <= 0){
			WLUITools.SetObjActive(m_emotionBalloon, false);
		}else if(m_emotionBalloon != null 
		         && emotionId < m_emotionSpriteData.Length 
		         && m_atlasList != null){
			// 各ステータスの情報を参照
			EmotionSpriteData data = m_emotionSpriteData[emotionId];
			// アトラス位置取得
			if(0 <= data.m_atlasIndex 
			   && data.m_atlasIndex < m_atlasList.Length){
				// アトラスが登録されている
				UIAtlas atlas = m_atlasList[data.m_atlasIndex];
				if(atlas != null){
					// Create-type entries (atlas index other than 0) get their own sprite object,
					// a sibling of m_emotionBalloon named after the sprite. That name is the key
					// that Clear and SetEmotionBalloonOffsetY look up, and it is why a second
					// request is ignored while one exists.
					if(data.isCreateType()){
						// 親を取得
						Transform parent = m_emotionBalloon.gameObject.transform.parent;
						for(int i = 0 ; i < parent.childCount ; ++i){
							Transform child = parent.GetChild(i);
							if(child.gameObject && child.gameObject.name.Equals(data.m_spriteName)){
								// 同じエフェクトが再生中はリターン
								return;
							}
						}
						// 指定があれば生成して登録
						GameObject obj = new GameObject();
						// The spawned object copies the billboard's layer so the same camera draws
						// it.
						obj.layer = gameObject.layer;
						UISprite uiSprite = obj.AddComponent<UISprite>();
						uiSprite.atlas = atlas;
						uiSprite.spriteName = data.m_spriteName;	// アトラス確認後にスプライト名を指定する必要がある
						UISpriteData uiSpriteData = uiSprite.GetAtlasSprite();
						// SetRect sizes the new sprite to the atlas sprite's native width and
						// height.
						uiSprite.SetRect(0, 0, uiSpriteData.width, uiSpriteData.height);
						obj.name = data.m_spriteName;
						// The new object sits at the parent's origin with the entry's uniform
						// scale until SetEmotionBalloonOffsetY moves it.
						obj.transform.parent = parent;
						obj.transform.localPosition = Vector3.zero;
						obj.transform.localRotation = Quaternion.identity;
						obj.transform.localScale = new Vector3(data.m_scale, data.m_scale, data.m_scale);
					}else{
						// 表示にする
						WLUITools.SetObjActive(m_emotionBalloon, true);
						// アトラスを登録
						if(m_emotionBalloon.atlas != atlas){
							m_emotionBalloon.atlas = atlas;
						}
						// スプライト名を指定
						if(m_emotionBalloon.spriteName.Equals(data.m_spriteName) == false){
							m_emotionBalloon.spriteName = data.m_spriteName;
						}
						// 大きさを指定
						if(m_emotionBalloon.gameObject.transform.localScale.x != data.m_scale){
							// Only x is compared, since the scale is always set uniformly.
							m_emotionBalloon.gameObject.transform.localScale = new Vector3(data.m_scale, data.m_scale, data.m_scale);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 感情エフェクトバルーンクリア
	/// </summary>
	public void ClearEmotionBalloon(int emotionId)
	{
		// For create-type entries, the first sibling carrying the entry's sprite name is
		// destroyed. Ids 26, 31 and 34 all use "ce_lv_2", so clearing any of them removes
		// whichever of those exists. Shared-sprite entries hide m_emotionBalloon whatever it
		// currently shows.
		if(emotionId <= 0){
			WLUITools.SetObjActive(m_emotionBalloon, false);
		}else if(m_emotionBalloon != null 
		         && emotionId < m_emotionSpriteData.Length 
		         && m_atlasList != null){
			// 各ステータスの情報を参照
			EmotionSpriteData data = m_emotionSpriteData[emotionId];
			if(data.isCreateType()){
				// 親を取得
				Transform parent = m_emotionBalloon.gameObject.transform.parent;
				for(int i = 0 ; i < parent.childCount ; ++i){
					Transform child = parent.GetChild(i);
					if(child.gameObject && child.gameObject.name.Equals(data.m_spriteName)){
						// 削除
						Object.Destroy(child.gameObject);
						return;
					}
				}
			}else{
				// 非表示にする
				WLUITools.SetObjActive(m_emotionBalloon, false);
			}
		}
	}

	/// <summary>
	/// 感情エフェクトバルーンのオフセット値をセット
	/// </summary>
	public void SetEmotionBalloonOffsetY(int emotionId, float ofsY)
	{
		// Moves either that entry's spawned object or the shared sprite to local y = ofsY. There
		// is no sign flip or Rift adjustment here, unlike the chat balloon.
		if(0 < emotionId 
		   && m_emotionBalloon != null 
		   && emotionId < m_emotionSpriteData.Length 
		   && m_atlasList != null){
			// 各ステータスの情報を参照
			EmotionSpriteData data = m_emotionSpriteData[emotionId];
			if(data.isCreateType()){
				// 親を取得
				Transform parent = m_emotionBalloon.gameObject.transform.parent;
				for(int i = 0 ; i < parent.childCount ; ++i){
					Transform child = parent.GetChild(i);
					if((bool)child.gameObject && child.gameObject.name.Equals(data.m_spriteName)){
						// 座標を更新
						child.localPosition = new Vector3(0, ofsY, 0);
						return;
					}
				}
			}else if(m_emotionBalloon != null){
				// 座標を更新
				m_emotionBalloon.transform.localPosition = new Vector3(0, ofsY, 0);
			}
		}
	}
	
	/// <summary>
	/// レベルアップ表示中
	/// </summary>
	public bool isShowLevelUpEffectBalloon()
	{
		// Returns true while any sibling is named like entry 1, 29 or 30 ("eff_lvup",
		// "eff_skillrankup", "eff_statusup"). Object.Destroy takes effect at the end of the frame,
		// so an object cleared this frame still counts until then.
		if(m_emotionBalloon != null){
			// 親を取得
			Transform parent = m_emotionBalloon.gameObject.transform.parent;
			for(int i = 0 ; i < parent.childCount ; ++i){
				Transform child = parent.GetChild(i);
				if((bool)child.gameObject){
					string checkObjectName = child.gameObject.name;
					if(checkObjectName.Equals(m_emotionSpriteData[1].m_spriteName) 
					   || checkObjectName.Equals(m_emotionSpriteData[29].m_spriteName) 
					   || checkObjectName.Equals(m_emotionSpriteData[30].m_spriteName)){
						// 該当
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 簡易ブックマークアイコン
	/// </summary>
	public void SetBookMarkIcon(bool enable)
	{
		WLUITools.SetObjActive(m_bookIcon, enable);
	}

	/// <summary>
	/// 簡易収集アイコン
	/// </summary>
	public void SetCollectMarkIcon(bool enable)
	{
		WLUITools.SetObjActive(m_collectIcon, enable);
	}

	// ------------------------------------------------------------------------------------
	
	/// <summary>
	/// Actionバルーン開始
	/// </summary>
	public void StartActionBalloon(string actionName, string prefix, string charaName, bool typeFrom, int effectType)
	{
		if(m_actionBalloonList == null || m_prefabActionBalloon == null) return;
		// Depth is taken before instantiating: the highest depth under this billboard plus 10,
		// added to the new balloon so it draws above existing widgets.
		int baseDepth = WLUITools.GetMaxDepth(gameObject) + 10;
		GameObject actionBalloonObj = (GameObject)Instantiate(m_prefabActionBalloon);
		if(actionBalloonObj == null) return;
		// 親を指定して初期化
		actionBalloonObj.transform.parent = m_actionBalloonList.transform;
		actionBalloonObj.transform.localPosition = Vector3.zero;
		actionBalloonObj.transform.localRotation = Quaternion.identity;
		actionBalloonObj.transform.localScale = Vector3.one;
		WLUITools.AddDepth(actionBalloonObj, baseDepth);
		// 親の中にActionを表示
		ActionBalloon actionBalloon = actionBalloonObj.GetComponent<ActionBalloon>();
		if(actionBalloon != null){
			// The 3D balloon is always created; the 2D copy is added only while the billboard is
			// not rendered.
			actionBalloon.Init(actionName, prefix, charaName, typeFrom, effectType);
		}
		// 3DのシーンDepth問題
		if(IsRendered == false && m_actionBalloon2DList != null){
			// 画面に表示されていない場合は2DUIに表示する
			/* 3Dのバルーンが描画順序の影響で2Dの前に行ってしまうので、見えないものは2D側で描画する */
			m_actionBalloon2DList.StartActionBalloon(actionName, prefix, charaName, typeFrom, effectType);
		}
	}
	
	/// <summary>
	/// Action時にキャラクター名を表示するか
	/// </summary>
	public void SetActionBalloonShowName(bool showName)
	{
		if(m_actionBalloon2DList != null){
			// Only the 2D list receives this setting; 3D balloons get the character name through
			// Init.
			m_actionBalloon2DList.SetActionBalloonShowName(showName);
		}
	}

	/// <summary>
	/// 現在のターゲット
	/// </summary>
	public void AddPartyTargetMark(int partyMemberNo, int partyCharacterId)
	{
		// Keeps one mark per party character ID. A mark with the same ID and member number is left
		// alone, a mark with the same ID but a different number is re-initialised in place, and a
		// new mark is instantiated only when none matches.
		if(m_partyTargetMarkList == null || m_prefabPartyTargetMark == null) return;
		// 既に同じIDの人物が登録されているなら情報を更新
		PartyTargetMark[] targetMarkList = m_partyTargetMarkList.GetComponentsInChildren<PartyTargetMark>();
		foreach(PartyTargetMark targetMark in targetMarkList){
			if(targetMark.PartyCharacterId == partyCharacterId){
				if(targetMark.PartyMemberNo == partyMemberNo){
					// 優先度も同じならリターン
					return;
				}
				targetMark.Init(partyMemberNo, partyCharacterId, CharacterGroupId, CharacterId);
				return;
			}
		}
		GameObject targetMarkObj = (GameObject)Instantiate(m_prefabPartyTargetMark);
		if(targetMarkObj == null) return;
		// 親を指定して初期化
		targetMarkObj.transform.parent = m_partyTargetMarkList.transform;
		targetMarkObj.transform.localPosition = Vector3.zero;
		targetMarkObj.transform.localRotation = Quaternion.identity;
		targetMarkObj.transform.localScale = Vector3.one;
		// 親の中にTargetを表示
		PartyTargetMark partyTargetMark = targetMarkObj.GetComponent<PartyTargetMark>();
		if(partyTargetMark != null){
			partyTargetMark.Init(partyMemberNo, partyCharacterId, CharacterGroupId, CharacterId);
		}
	}

	public bool IsShowFixedSize{
		get{
			// Proxies the scaling billboard's fixed-size flag; reads false and ignores writes when
			// none is assigned.
			if(m_limitScaleBB == null){
				return false;
			}
			return m_limitScaleBB.m_showFixedSize;
		}
		set{
			if(m_limitScaleBB != null){
				m_limitScaleBB.m_showFixedSize = value;
			}
		}
	}

	public float FrontOffset{
		get{
			// EDIT : VectorオブジェクトのLimitScaleBillboardAutoで座標をいじる処理を追加し、さらに親にオフセットを持たせるのでフロントオブジェクトをみるように変更
			if(m_objFront != null){
				// Reads and writes only the z of the front object's local position, keeping x and
				// y.
				return m_objFront.transform.localPosition.z;
			}
			return 0;
		}
		set{
			if(m_objFront != null){
				if(m_objFront.transform.localPosition.z != value){
					m_objFront.transform.localPosition = new Vector3(m_objFront.transform.localPosition.x, 
					                                                 m_objFront.transform.localPosition.y, 
					                                                 value);
				}
			}
		}
	}

	public Vector3 BasePosition
	{
		// Update reads this every frame, so a new value moves the billboard on the next frame.
		get{ return m_basePosition; }
		set{ m_basePosition = value; }
	}

	/// <summary>
	/// バフリストをセット
	/// </summary>
	public void SetBuffList(dradeVik.DrawObjBuffData[] buffList, uint keyId)
	{
		if(m_buffIconListBar != null){
			m_buffIconListBar.SetBuffList(buffList, keyId);
		}
	}

	public bool IsRendered
	{
		// False until Unity reports the object visible; StartActionBalloon reads it to choose
		// whether to mirror into 2D.
		get{ return m_rendered; }
	}

	// ------------------------------------------------------------------------------------

	private void Awake(){
		// 表示更新系初期化
		SetEnableNameGroup(false);
		// The 2D list found by name here replaces any inspector-assigned value.
		SetEnableChatBalloon(false);
		SetEnableEmotionBalloon(false);
		SetEnableHpBar(false);
		SetEnableSkillCastBar(false);
		// 参照
		m_actionBalloon2DList = WLUITools.FindComponent<ActionBalloon2DList>("ActionBalloon2DList");
	}
	private void Start(){
		// NOTE : m_baseScaleの版数シリアライズ値を参照できないのでここで調整しておく
		if(miveVan.MainCameraUtil.isEnableOculusRift() == true){
			if(m_limitScaleBB != null){
				// On Rift the base scale is quartered once per instance, when Start runs.
				m_limitScaleBB.m_baseScale *= 0.25f;
			}
		}
	}

	private void Update(){
		// 基準座標に上部座標を見せる(動的にしたので高さはUnityの座標系)
		Vector3 basePos = BasePosition;
		// For example, base y 10, height 1.8, offset 0.2 and scale 1 give y 12. The default height
		// of -1 places the anchor below the base until a height is set.
		basePos.y += (m_nameHeight + m_nameHeightOffset) * m_modelScale;
		// 画面サイズを考慮して、チャットでの縦はみ出しを防止する
		Camera uiCamera = WLUITools.FindNGUI3DCamera();
		if(uiCamera != null){
			// The raised point is projected through the NGUI 3D camera. If its screen y is above
			// Screen.height - margin (80 × layout scale, so 1000 at 1080 px and scale 1), only y
			// is pulled back to that line at the same x and depth.
			Vector3 screenPos = uiCamera.WorldToScreenPoint(basePos);
			float margin = 80f * miveVan.LayoutObject.AdjustBaseScale;	// 80はデバッグ数値
			if(screenPos.y > Screen.height - margin){
				basePos.y = uiCamera.ScreenToWorldPoint(new Vector3(screenPos.x, Screen.height - margin, screenPos.z)).y;
			}
		}
		if(transform.position.Equals(basePos) == false){
			// The position is written only when it changes.
			transform.position = basePos;
		}
	}

	/// <summary>
	/// タップ: このキャラクターをターゲットにする
	/// </summary>
	private void OnClick(){
		dradeVik.DrawObjectManager dom = (dradeVik.DrawObjectManager)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.DRAWOBJECT_MANAGER);
		// The draw-object manager is fetched from the instance registry and cast, then asked to
		// select this character by the stored IDs.
		dom.setSelect(m_characterGroupId, m_characterId);
	}

	private void OnBecameVisible()
	{
		m_rendered = true;
	}
	private void OnBecameInvisible()
	{
		m_rendered = false;
	}

	// ------------------------------------------------------------------------------------

	[SerializeField]
		private int			m_characterGroupId;
	[SerializeField]
		private int			m_characterId = -1;

	[SerializeField]
		private GameObject	m_objFront;
	[SerializeField]
		WLLimitScaleBillboard	m_limitScaleBB;
	[SerializeField]
		private GameObject	m_nameGroup;
	[SerializeField]
		private UILabel		m_labelName;
	[SerializeField]
		private UILabel		m_labelTitle;

	[SerializeField]
		private UISprite	m_smallEmotionIcon;
	[SerializeField]
		private UISpriteAnimation	m_targetActionIcon;
	[SerializeField]
		private UISprite	m_collectIcon;
	[SerializeField]
		private UISprite	m_bookIcon;

	[SerializeField]
		private GameObject	m_chatBalloonBase;
	[SerializeField]
		private UISprite	m_chatBalloonFrame;
	[SerializeField]
		private UILabel		m_chatBalloonText;
	[SerializeField]
		private UILabel		m_chatBalloonCharaName;
	[SerializeField]
		private UILabel		m_chatBalloonGuildName;

	[SerializeField]
		private UISprite	m_emotionBalloon;
		
	[SerializeField]
		private SimpleHpBar	m_hpBar;
	[SerializeField]
		private SkillCastBar	m_skillCastBar;

	[SerializeField]
		private GameObject			m_actionBalloonList;
	[SerializeField]
		private GameObject			m_prefabActionBalloon;
	[SerializeField]
		private ActionBalloon2DList	m_actionBalloon2DList;

	[SerializeField]
		private GameObject			m_partyTargetMarkList;
	[SerializeField]
		private GameObject			m_prefabPartyTargetMark;

	/// <summary>
	/// 感情エフェクトスプライトの情報
	/// </summary>
	private class EmotionSpriteData{

		/// <summary>
		/// Lookups index the table by emotion ID and never read m_emotionId, so each entry must sit
		/// at the position equal to its ID.
		/// </summary>
		public int		m_emotionId;
		public int		m_atlasIndex;	// UIAtlasWLEmoBalloon_xxx.prefabの内のどれか。value : 0-2=UIAtlasWLEmoBalloon_1-3, -1=そのまま
		public string	m_spriteName;
		/// <summary>
		/// Applied uniformly to x, y and z of the sprite's local scale.
		/// </summary>
		public float	m_scale;
		public EmotionSpriteData(int emotionId, int atlasIndex, string spriteName, float scale){
			m_emotionId	= emotionId;
			m_atlasIndex	= atlasIndex;
			m_spriteName	= spriteName;
			m_scale		= scale;
		}

		/// <summary>
		/// 生成するタイプのエフェクトか
		/// </summary>
		public bool isCreateType(){
			// Anything other than 0 counts as create type, including -1; only index-0 entries
			// reuse the shared m_emotionBalloon sprite.
			return (m_atlasIndex != 0);	// 定義CommonCaptionScene.UI_ATLAS_TYPE.USUALが対象
		}
	}
	// 注意:EmotionSpriteDataクラスの作成した変数名は、各デフォーマションプレファブのEmotionSlotと関連するのでプレファブを変えると対応はずれる
	// 見たもの : クエストのプレファブ「 1_Hero1_001 」
	// eqDefine.cs : eqCharacterEmotionEnum
	static private EmotionSpriteData[] m_emotionSpriteData = new EmotionSpriteData[]{
		new EmotionSpriteData(0, -1, string.Empty, 1.0f),
		new EmotionSpriteData(1, 1, "eff_lvup", 1.0f),
		new EmotionSpriteData(2, -1, string.Empty, 1.0f),
		new EmotionSpriteData(3, -1, string.Empty, 1.0f),
		new EmotionSpriteData(4, 0, "EMOTION_ICON_EXCLAMATION", 1.0f),
		new EmotionSpriteData(5, 0, "EMOTION_ICON_QUESTION", 1.0f),
		new EmotionSpriteData(6, 0, "EMOTION_ICON_NOTE", 1.0f),
		new EmotionSpriteData(7, 0, "EMOTION_ICON_HEART", 1.0f),
		new EmotionSpriteData(8, 0, "EMOTION_ICON_SWEAT", 1.0f),
		new EmotionSpriteData(9, 0, "EMOTION_ICON_ANGER", 1.0f),
		new EmotionSpriteData(10, 0, "EMOTION_ICON_EUREKA", 1.0f),
		new EmotionSpriteData(11, 0, "EMOTION_ICON_MUTE", 1.0f),
		new EmotionSpriteData(12, 0, "EMOTION_ICON_THANKS", 1.0f),
		new EmotionSpriteData(13, 0, "EMOTION_ICON_SORRY", 1.0f),
		new EmotionSpriteData(14, 0, "EMOTION_ICON_GOOD", 1.0f),
		new EmotionSpriteData(15, 0, "EMOTION_ICON_HELP", 1.0f),
		new EmotionSpriteData(16, 0, "EMOTION_ICON_SIGH", 1.0f),
		new EmotionSpriteData(17, 0, "EMOTION_ICON_X", 1.0f),
		new EmotionSpriteData(18, 0, "EMOTION_ICON_O", 1.0f),
		new EmotionSpriteData(19, 0, "EMOTION_ICON_LOWHP", 1.0f),
		new EmotionSpriteData(20, 0, "EMOTION_ICON_LOWMP", 1.0f),
		new EmotionSpriteData(21, 0, "EMOTION_ICON_SLEEP", 1.0f),
		new EmotionSpriteData(22, 0, "EMOTION_ICON_X", 1.0f),
		new EmotionSpriteData(23, 0, "EMOTION_ICON_ROOT", 1.0f),
		new EmotionSpriteData(24, 0, "EMOTION_ICON_POISON", 1.0f),
		new EmotionSpriteData(25, 0, "EMOTION_ICON_MUTE", 1.0f),
		new EmotionSpriteData(26, 1, "ce_lv_2", 1.0f),
		new EmotionSpriteData(27, 1, "ce_lv_3", 1.0f),
		new EmotionSpriteData(28, 1, "ce_max", 1.0f),
		new EmotionSpriteData(29, 1, "eff_skillrankup", 1.0f),
		new EmotionSpriteData(30, 1, "eff_statusup", 1.0f),
		new EmotionSpriteData(31, 1, "ce_lv_2", 1.0f),
		new EmotionSpriteData(32, 1, "ce_lv_3", 1.0f),
		new EmotionSpriteData(33, 1, "ce_max", 1.0f),
		new EmotionSpriteData(34, 1, "ce_lv_2", 1.0f),
		new EmotionSpriteData(35, 1, "ce_lv_3", 1.0f),
		new EmotionSpriteData(36, 1, "ce_max", 1.0f)
	};
	// 感情エフェクトのスプライトを参照するアトラスの指定
	[SerializeField]
		private UIAtlas[]		m_atlasList;

	// id管理
	private int				m_smallIconNo = -1;
	/// <summary>
	/// Both caches start at -1, so the first real value passed to SetSamllEmotionIcon or
	/// SetTargetActionIcon is always applied.
	/// </summary>
	private int				m_targetActionMode = -1;

	[SerializeField]
		private BuffIconListBar	m_buffIconListBar;

	/// <summary>
	/// Written only by OnBecameVisible and OnBecameInvisible.
	/// </summary>
	private bool			m_rendered;

	[SerializeField]
		private float			m_nameHeight = -1.0f;
	[SerializeField]
		private float			m_nameHeightOffset = 0f;
	[SerializeField]
		private bool			m_setNameHeight = true;
	[SerializeField]
		private float			m_modelScale = 1.0f;

	/// <summary>
	/// The world anchor that Update lifts and clamps; it stays at the origin until a caller sets
	/// BasePosition.
	/// </summary>
	private Vector3			m_basePosition = new Vector3();
}
