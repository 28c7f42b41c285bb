/*
 * Plays cutscenes built as uSequencer prefabs. Play instantiates a copy, builds a player-character
 * model under each CSModelInfo inside it, and starts the sequencer and a timeout. The constructor
 * registers this instance's methods through the CSEvent types' static setDelegate calls and the
 * camera assistant, so the sequence's events call back into the fade, letterbox, dialog, motion
 * and camera code here. Playback ends when the sequencer finishes, when Stop is called, or when a
 * poll of IsPlaying finds the timeout passed. A message-wait event pauses the sequencer until the
 * awaited dialog ends.
 */
using System.Collections.Generic;
using UnityEngine;
using WellFired;
using eko3DEngine;

namespace cutscene
{
	/// <summary>
	/// カットシーン管理: 再生中のシーケンス(プレハブ)を持ち、指定の時間が過ぎたら終える。
	/// シーケンスの中身(イベント)は uSequencer 側が動かし、各イベント(CSEvent*)の処理はここが受け持つ:
	/// フェード、レターボックス、会話と会話終了待ち、終わりのマスク、PCのモーション、カメラの開始。
	/// </summary>
	public class CutsceneManager
	{
		private const string DIALOG_PREFAB = "prefabs/ekoNGUI/Dialog/DialogWindow";	// 会話の表示

		private GameObject		m_sequence = null;					// 再生中のシーケンス
		private USSequencer		m_sequencer = null;
		private CutsceneTimeout	m_timeout = new CutsceneTimeout();	// 再生の終了時刻
		private List<CutsceneCharacter> m_characters = new List<CutsceneCharacter>();	// シーケンスの中のキャラクター

		private CutsceneFadeScreenControl	m_fade = null;
		private CutsceneLetterBoxControl	m_letterBox = null;
		private DialogWindow	m_dialog = null;
		private int				m_messageEventId = -1;		// 表示中の会話 (-1:無し)
		private int				m_waitMessageEventId = -1;	// 終わりを待っている会話 (-1:無し)

		public CutsceneManager()
		{
			CSEventFade.setDelegate(fireFade);
			CSEventLetterBox.setDelegate(fireLetterBox, null);
			CSEventMessage.setDelegate(fireMessage, processMessage);
			// The process callback ignores running time and repeats the same flag check as the
			// fire callback.
			CSEventWaitMessage.setDelegate(waitMessage, (e, runningTime) => waitMessage(e));
			CSEventEndScreenMask.setDelegate(fireEndScreenMask);
			CSEventPCMotion.setDelegate(firePCMotion, processPCMotion);
			CSCameraAssistant.OnStartDelegate = startCamera;
		}

		/// <summary>
		/// シーケンスを複製して再生する (再生中のものは止める)。最後まで進むか playTimeMillis を過ぎたら終える
		/// </summary>
		public bool Play(GameObject sequence, long playTimeMillis)
		{
			// Stopping first tears down any previous copy, its characters and overlays, so only
			// one sequence is live at a time.
			Stop();
			if (sequence == null)
			{
				return false;
			}
			// The passed object is only a template; the instance is what plays and is destroyed
			// later.
			m_sequence = (GameObject)Object.Instantiate(sequence);
			m_sequence.SetActive(true);
			// Message flags are reset so waits in this run don't see states left from an earlier
			// one.
			CSEventMessageFlag.Clear();
			// Inactive children are included as well, so every model slot gets a character.
			foreach (CSModelInfo info in m_sequence.GetComponentsInChildren<CSModelInfo>(true))
			{
				m_characters.Add(createCharacter(info));
			}
			m_sequencer = m_sequence.GetComponent<USSequencer>();
			// Reaching the end calls Stop, which destroys the instance and its characters.
			m_sequencer.PlaybackFinished = (s) => Stop();
			m_sequencer.Play();
			m_timeout.Start(playTimeMillis);
			return true;
		}

		public void Stop()
		{
			if (m_sequence != null)
			{
				Object.Destroy(m_sequence);
				m_sequence = null;
				m_sequencer = null;
			}
			foreach (CutsceneCharacter c in m_characters)
			{
				c.m_chara.destroy();
			}
			m_characters.Clear();
			// closeMessage runs after m_sequencer has been cleared, so the endMessage it triggers
			// cannot resume the destroyed sequencer. The wait id is reset right after.
			closeMessage();
			m_waitMessageEventId = -1;
			if (m_letterBox != null)
			{
				m_letterBox.Reset();
			}
			if (m_fade != null)
			{
				m_fade.SetActive(false);
			}
			m_timeout.Reset();
		}

		public bool IsPlaying()
		{
			if (m_sequence == null)
			{
				return false;
			}
			// Polling is what enforces playTimeMillis: once the timeout has passed, the cutscene
			// is stopped here and reported as not playing.
			if (m_timeout.Check())
			{
				Stop();
				return false;
			}
			return true;
		}

		// CSModelInfo の見た目でモデルを作り、その GameObject の下に置く
		private CutsceneCharacter createCharacter(CSModelInfo info)
		{
			EKOPlayerCharacter chara = new EKOPlayerCharacter();
			chara.create();
			chara.loadModel(info.m_model, new wrap.String(info.name), 1.0f, 1.0f);
			chara.setFace(info.m_face);
			chara.setHair(info.m_hair, info.m_color);
			foreach (CSModelAttachInfo a in info.m_attachItems)
			{
				chara.setAttachItem(a.m_attachId, a.m_model, a.m_texture, -2, -2, null);
			}
			chara.setVisible(true);
			// Reparented under the CSModelInfo object, keeping its local transform values, so the
			// sequence's animation of that object carries the model along.
			chara.findLinkModel().gameObject.transform.SetParent(info.transform, false);
			CutsceneCharacter c = new CutsceneCharacter(CutsceneCharacter.TYPE_HUMAN, chara, info);
			c.m_changeparent = true;
			return c;
		}

		private CutsceneCharacter findCharacter(GameObject obj)
		{
			// A linear search matching the event's affected object against each character's
			// CSModelInfo object. It returns null when there is no match.
			foreach (CutsceneCharacter c in m_characters)
			{
				if (c.m_modelinfo.gameObject == obj)
				{
					return c;
				}
			}
			return null;
		}

		// 画面の部品は初めて使うときに作る (Awake で UI Root の下に入る)
		private CutsceneFadeScreenControl getFade()
		{
			if (m_fade == null)
			{
				// Created from the prefab on first use and kept across plays. Stop only hides or
				// resets it.
				m_fade = ((GameObject)Object.Instantiate(Resources.Load(CutsceneFadeScreenControl.preafab))).GetComponent<CutsceneFadeScreenControl>();
			}
			return m_fade;
		}

		private CutsceneLetterBoxControl getLetterBox()
		{
			if (m_letterBox == null)
			{
				m_letterBox = ((GameObject)Object.Instantiate(Resources.Load(CutsceneLetterBoxControl.preafab))).GetComponent<CutsceneLetterBoxControl>();
			}
			return m_letterBox;
		}

		// ------------------------------------------------
		// イベント

		private void fireFade(CSEventFade e)
		{
			getFade().SetColor(e.m_color);
			getFade().SetActive(e.m_mode == CSEventFade.Mode.ON);
		}

		private void fireLetterBox(CSEventLetterBox e)
		{
			if (e.m_mode == CSEventLetterBox.Mode.ON)
			{
				getLetterBox().Open();
			}
			else
			{
				getLetterBox().Close();
			}
		}

		// 会話を出す。タップか、イベントの長さが過ぎると終わる
		private void fireMessage(CSEventMessage e)
		{
			if (m_dialog == null)
			{
				m_dialog = WLUITools.OpenPrefab(null, (GameObject)Resources.Load(DIALOG_PREFAB), false).GetComponent<DialogWindow>();
			}
			// A message already showing is closed first. This ends its flag, and it may resume a
			// waiting sequence before the new message begins.
			closeMessage();
			CSEventMessageFlag.Begin(e.messageEventId);
			m_messageEventId = e.messageEventId;
			// A tap that closes the dialog reaches endMessage through this callback.
			m_dialog.open((status) => endMessage(), util.Util.getGameMessage(e.messageId).ToString(), false);
		}

		private void processMessage(CSEventMessage e, float runningTime)
		{
			// Only the message currently shown is auto-closed, so an older event that is still
			// running cannot close a newer dialog.
			if (e.messageEventId == m_messageEventId && runningTime >= e.Duration)
			{
				closeMessage();
			}
		}

		private void closeMessage()
		{
			// m_messageEventId is -1 when nothing is shown, and then no dialog is touched.
			if (m_messageEventId >= 0)
			{
				m_dialog.close();
				endMessage();
			}
		}

		// 会話が終わった: 待っていたシーケンスを進める
		private void endMessage()
		{
			CSEventMessageFlag.End(m_messageEventId);
			m_messageEventId = -1;
			// Resumes only while a wait is pending and the awaited event's flag no longer reads 1.
			if (m_waitMessageEventId >= 0 && CSEventMessageFlag.Check(m_waitMessageEventId) != 1)
			{
				m_waitMessageEventId = -1;
				if (m_sequencer != null)
				{
					m_sequencer.Play();
				}
			}
		}

		// 会話が終わるまでシーケンスを止める
		private void waitMessage(CSEventWaitMessage e)
		{
			// The pause happens only while the awaited event's flag reads 1; otherwise the
			// sequence runs on.
			if (m_sequencer != null && CSEventMessageFlag.Check(e.messageEventId) == 1)
			{
				m_waitMessageEventId = e.messageEventId;
				m_sequencer.Pause();
			}
		}

		// 終わりのマスク: シーケンスを片付けるまで画面を覆う
		private void fireEndScreenMask(CSEventEndScreenMask e)
		{
			// Forced to black and shown; Stop hides it again.
			getFade().SetColor(Color.black);
			getFade().SetActive(true);
		}

		private void firePCMotion(CSEventPCMotion e)
		{
			CutsceneCharacter c = findCharacter(e.AffectedObject);
			if (c != null)
			{
				c.m_chara.changeCutsceneMotion(e.motionNo, false, true);
			}
		}

		// モーションの時刻を進める
		private void processPCMotion(CSEventPCMotion e, float runningTime)
		{
			CutsceneCharacter c = findCharacter(e.AffectedObject);
			if (c != null)
			{
				// Advances the character's animation by this frame's delta each time the event is
				// processed.
				c.m_chara.proceed(Time.deltaTime, 100, wrap.JavaSystem.currentTimeMillisStatic(), true);
			}
		}

		// シーケンスのカメラ: フィールドの空カメラを写して子 SkyCamera にする (CSCameraAssistant が画面に合わせる)
		private void startCamera(GameObject camera)
		{
			GameObject sky = miveVan.MainCameraUtil.getSkyCameraObject();
			// Copies the field's sky camera under the cutscene camera at most once, because the
			// name check stops repeat starts from adding more copies. With no sky camera, nothing
			// is added.
			if (sky != null && camera.transform.Find("SkyCamera") == null)
			{
				GameObject copy = (GameObject)Object.Instantiate(sky, camera.transform);
				copy.name = "SkyCamera";
			}
		}
	}
}
