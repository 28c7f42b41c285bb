/*
 * Keeps the main action button's look in step with the player's state. Each frame Update works out
 * a ButtonType from the player's status, auto-battle settings, casting and the target's action
 * mode. setButtonType applies sprites, press tint, the colour tween and enablement, but only when
 * that type changes. While the type is ELEMENTAL_BURST, Update also swaps the normal sprite
 * between two frames every 0.2 seconds, and a click is passed straight to the game menu.
 */
using misaRex;
using UnityEngine;

public class ActionButtonType : MonoBehaviour {
	/// <summary>ボタンのタイプ</summary>
	public enum ButtonType {
		NORMAL,			// 通常
		ELEMENTAL_BURST,// エレメンタルバースト
		AUTO_SKILL,		// 自動スキル
		ACTION,			// アクション攻撃
		NO_ANIMATION,	// アニメーション無し
		DISABLE,		// 非表示（ボタンを押せない状態）
	}

	#region フィールド

	[SerializeField]
	private ButtonType m_buttonType;

	private GameDataSet m_iGDS;
	private GameOptionDataSet m_iGOP;

	private UISprite m_sprite = null;
	private UIButton m_button = null;
	private TweenColor m_tweenColor = null;

	private float m_animTimer = 0.0f;
	#endregion

	private void Awake() {
		// 初期化
		initialize();
	}

	private void Start() {
		// 初期化
		initialize();
	}

	// 初期化
	private void initialize() {

		m_animTimer = 0.0f;

		// インスタンス取得
		if(m_iGDS == null) {
			m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}

		// インスタンス取得
		if(m_iGOP == null) {
			m_iGOP = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
		}

		// ボタンに設定されているコンポーネント取得
		if(m_sprite == null) {
			m_sprite = gameObject.GetComponent<UISprite>();
		}
		if(m_button == null) {
			m_button = gameObject.GetComponent<UIButton>();
		}
		if(m_tweenColor == null) {
			m_tweenColor = gameObject.GetComponent<TweenColor>();
		}

		// 初期表示
		setButtonType(m_buttonType, true);

	}

	private void Update() {

		// アクションボタン状態を更新
		updateActionButton();

		// エレメンタルチャージ時アニメーション更新
		if(m_buttonType == ButtonType.ELEMENTAL_BURST) {
			// The timer counts up to 0.2 seconds and is zeroed on each swap. setButtonType also
			// zeroes it, so a new burst state starts with a full interval.
			m_animTimer += Time.deltaTime;
			if(m_animTimer >= 0.2f) {
				m_animTimer = 0.0f;
				if(m_button.normalSprite.Equals("MAIN_ELEM_BURST1") == true) {
					m_button.normalSprite = "MAIN_ELEM_BURST2";
				}
				else {
					m_button.normalSprite = "MAIN_ELEM_BURST1";
				}
			}
		}
	}

	// アクションボタン状態を更新
	private void updateActionButton() {

		bool buttonDisable = false;
		// The do/while(false) acts as a block that break can leave early, so the first matching
		// condition decides whether the button is disabled.
		do {

			// 自分のステータスが取得できていない
			if(m_iGDS.m_myStatus == null) {
				buttonDisable = true;
				break;
			}

			// 自分が行動できない（死亡時など）
			if(m_iGDS.m_myStatus.isActable() == false) {
				buttonDisable = true;
				break;
			}

			// 戦闘オートON
			if(m_iGDS.isBattleMode() == true) {

				// オートスキル設定（オートスキルオフ）
				if(m_iGOP.getAutoSkillType() == 2) {
					buttonDisable = true;
					break;
				}

				// オートスキルの行動可否取得（行動可能）
				buttonDisable = !m_iGDS.m_autoSkill.isActionSkill();
				break;
			}

			// 詠唱中
			if(m_iGDS.isCasting() == true) {
				buttonDisable = true;
				break;
			}

		} while(false);

		// ボタンを使用不可にして抜ける
		if(buttonDisable == true) {
			setButtonType(ButtonType.DISABLE);
			return;
		}


		// 追いかけ中orターゲットしている
		ButtonType targetButtonType = ButtonType.NORMAL;
		if(m_iGDS.isBattleMode() == true) {
			// アクションボタン（表示のみ）
			targetButtonType = ButtonType.NO_ANIMATION;
		}
		else {
			// ターゲットの行動モード取得
			switch(m_iGDS.getTargetActionMode()) {
			// Action modes 2 to 4 give ACTION, 1 and 5 to 7 give NORMAL, and any other value gives
			// NO_ANIMATION.
			case 2:
			case 3:
			case 4:
				targetButtonType = ButtonType.ACTION;
				break;
			case 1:
			case 5:
			case 6:
			case 7:
				targetButtonType = ButtonType.NORMAL;
				break;
			default:
				targetButtonType = ButtonType.NO_ANIMATION;
				break;
			}
		}

		// 触媒スキルに必要な触媒が装着されているかを判定する
		CAutoSkill.ActionSkill as_act = m_iGDS.m_autoSkill.getActionSkill();
		// A pending auto-skill with a nonzero skill or item id overrides the type chosen above,
		// but only when the control mode is 0.
		if(as_act != null && m_iGDS.getControlMode() == 0) {
			if((as_act.m_skillId != 0) || (as_act.m_itemId != 0)) {
				targetButtonType = as_act.m_elementalCharge ? ButtonType.ELEMENTAL_BURST : ButtonType.AUTO_SKILL;
			}
		}

		// ボタンの状態を設定
		setButtonType(targetButtonType);
	}

	// ボタンを設定
	private void setButtonType(ButtonType buttonType, bool forced = false) {
		// 非表示中は何もしない
		if(gameObject.activeSelf == false) {
			// While the object is inactive nothing is applied and m_buttonType is left as it was,
			// so the change is applied again once the object is active.
			return;
		}
		// 前回と同じ種別ならなぁーんもしない
		if(buttonType == m_buttonType && forced == false) {
			// initialize passes forced so the serialized starting type is applied even though it
			// already equals m_buttonType.
			return;
		}
		// ボタンスプライトの設定
		switch(buttonType) {
		case ButtonType.ELEMENTAL_BURST:
			m_button.normalSprite = "MAIN_ELEM_BURST1";
			m_button.pressedSprite = string.Empty;
			break;
		case ButtonType.AUTO_SKILL:
		case ButtonType.ACTION:
			m_button.normalSprite = "MAIN_AUTOSKILL";  // 通常
			m_button.pressedSprite = string.Empty;     // 押した
			break;
		case ButtonType.NO_ANIMATION:
		case ButtonType.DISABLE:
			m_button.normalSprite = "MAIN_ACTION"; // 通常
			m_button.pressedSprite = "MAIN_ACTION";       // 押した
			break;
		case ButtonType.NORMAL:
		default:
			m_button.normalSprite = "MAIN_ACTION";     // 通常
			m_button.pressedSprite = "MAIN_ACTION_SEL"; // 押した
			break;
		}

		// Types with no pressed sprite (burst, auto-skill, action) tint gray when pressed; the
		// others keep white and use their pressed sprite.
		m_button.pressed = (m_button.pressedSprite.Length == 0) ? Color.gray : Color.white;

		// ボタン色変えアニメの設定
		m_tweenColor.from = Color.white;
		// Every type gets the same white-to-gray ping-pong setup, but only AUTO_SKILL enables the
		// tween, and only DISABLE turns the button off.
		m_tweenColor.to = Color.gray;
		m_tweenColor.style = UITweener.Style.PingPong;
		m_tweenColor.duration = 0.5f;

		// ボタン色リセット
		m_sprite.color = Color.white;

		// ボタン色変えアニメのON・OFF設定
		m_tweenColor.enabled = (buttonType == ButtonType.AUTO_SKILL) ? true : false;

		// ボタンの有効無効設定
		m_button.isEnabled = (buttonType == ButtonType.DISABLE) ? false : true;


		m_animTimer = 0.0f;

		// ボタン種別反映
		m_buttonType = buttonType;
	}

	// ボタン押下時処理
	public void OnClickButton() {
		m_iGDS.m_gameMenu.OnClickActionButton();
	}
}
