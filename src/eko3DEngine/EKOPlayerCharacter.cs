/*
 * キャラクターモデル (データのみ: 描画は無い)。
 * 性別/モデルID、顔、髪、基本テクスチャ、装備品(アタッチ)、位置(Transform)、行動フォーム、モーションを持つ。
 * モデルを読み込むと GameObject と LinkModel を作る。proceed は時刻を進め、draw は描画回数だけを数える。
 */
using System.Collections.Generic;
using UnityEngine;
using zalbeRo;

namespace eko3DEngine
{
	/// <summary>
	/// Typical order: create, then loadModel, then proceed and draw each frame; destroy releases
	/// the GameObject. The face, hair, texture and action form setters only store values in this
	/// class.
	/// </summary>
	public class EKOPlayerCharacter
	{
		/// <summary>
		/// 装備品1つの表示情報 (アタッチ位置、モデル、テクスチャ、武器タイプ、装備タイプ、ラベル)
		/// </summary>
		public class EquipItemInfo
		{
			public int			m_attachId = -1;
			public int			m_modelId = 0;
			public int			m_texId = 0;
			public int			m_weaponType = -2;
			public int			m_equipType = -2;
			public wrap.String	m_label = null;
		}

		private bool	m_created = false;			// create 済み
		private bool	m_saveCache = false;		// 読み込んだリソースをキャッシュに残す
		private bool	m_async = false;			// 非同期読み込み
		private bool	m_asyncNoWait = false;		// 非同期読み込みの完了を待たない

		private int			m_modelId = -1;
		private wrap.String	m_label = null;
		private float		m_scale = 100.0f;		// 拡大率(%)
		private float		m_heightScale = 100.0f;	// 身長方向の拡大率(%)
		private LinkModel	m_linkModel = null;

		private int		m_face = 0;
		private int		m_hairType = 0;
		private int		m_hairColor = 0;
		private int		m_baseTexture = 0;
		private int		m_baseTexture2 = 0;

		// 装備品: アタッチIDごと
		private Dictionary<int, EquipItemInfo> m_attachItems = new Dictionary<int, EquipItemInfo>();

		/// <summary>
		/// Indices follow setActionForm's parameters in order, 0 to 9.
		/// </summary>
		private bool[]	m_actionForm = new bool[10];	// setActionForm で指定された行動フォーム
		private bool	m_visible = false;
		private bool	m_activeUnity = true;
		private long	m_nowTime = 0L;				// モデルの時刻(ms)
		private int		m_drawCount = 0;			// draw の呼ばれた回数

		private wrap.Transform	m_transform = new wrap.Transform();	// ワールド変換

		/// <summary>
		/// 装備情報のテーブル (要素は null; 使う要素は createEquipItemInfo で作る)
		/// </summary>
		public static EquipItemInfo[] createEquipItemInfoTable()
		{
			// Every slot starts null; callers fill the slots they use with createEquipItemInfo.
			return new EquipItemInfo[dradeVik.DOR3Index.DORA_ATTACH_MAX];
		}

		public static EquipItemInfo createEquipItemInfo()
		{
			return new EquipItemInfo();
		}

		/// <summary>
		/// キャラクターを作り直す (読み込んだモデルと装備品を捨てる)
		/// </summary>
		public void create()
		{
			// isModelCreated needs both create and a later loadModel, because create drops any
			// loaded model.
			destroyModel();
			m_attachItems.Clear();
			m_created = true;
		}

		public void destroy()
		{
			destroyModel();
			m_attachItems.Clear();
			m_created = false;
		}

		private void destroyModel()
		{
			if (m_linkModel != null)
			{
				if (m_linkModel.gameObject != null)
				{
					// Unity's Object.Destroy removes the GameObject at the end of the frame, not
					// immediately.
					Object.Destroy(m_linkModel.gameObject);
				}
				m_linkModel = null;
			}
			// Visibility is reset here, so setVisible must be called again after a reload before
			// draw counts.
			m_modelId = -1;
			m_visible = false;
		}

		/// <summary>
		/// モデルを読み込む (GameDataSet.createHumanModel から): GameObject を作り LinkModel でつなぐ
		/// </summary>
		public void loadModel(int modelId, wrap.String label, float scale, float heightScale)
		{
			destroyModel();
			m_modelId = modelId;
			m_label = label;
			// Scales arrive as fractions and are stored as percent: 1.2 becomes 120.
			m_scale = scale * 100.0f;
			m_heightScale = heightScale * 100.0f;

			// Without a label, the GameObject is named from the model id, for example Model12.
			GameObject obj = new GameObject(label != null ? label.ToString() : ("Model" + modelId));
			// Applies the flag stored by setActiveUnity, so a call made before loading still takes
			// effect.
			obj.SetActive(m_activeUnity);
			m_linkModel = new LinkModel(obj);
			m_linkModel.model.SetParam(new CharacterParam());
			// Starts the model at the time last given to proceed.
			m_linkModel.model.setTime(m_nowTime);
		}

		public void setSaveCache(bool saveCache)
		{
			m_saveCache = saveCache;
		}

		public void setAsync(bool async)
		{
			m_async = async;
		}

		public void setAsyncNoWait(bool noWait)
		{
			m_asyncNoWait = noWait;
		}

		public void setFace(int face)
		{
			m_face = face;
		}

		public void setHair(int hairType, int hairColor)
		{
			m_hairType = hairType;
			m_hairColor = hairColor;
		}

		public void setBaseTexture(int texId, int texId2)
		{
			m_baseTexture = texId;
			m_baseTexture2 = texId2;
		}

		/// <summary>
		/// 装備品を付ける (同じアタッチIDのものは置き換える; モデルIDが負なら外す)
		/// </summary>
		public void setAttachItem(int attachId, int modelId, int texId, int weaponType, int equipType, wrap.String label)
		{
			// A negative model id removes the entry. An attach id that is already present is
			// replaced, never duplicated.
			if (modelId < 0)
			{
				m_attachItems.Remove(attachId);
				return;
			}
			EquipItemInfo info = new EquipItemInfo();
			info.m_attachId = attachId;
			info.m_modelId = modelId;
			info.m_texId = texId;
			info.m_weaponType = weaponType;
			info.m_equipType = equipType;
			info.m_label = label;
			m_attachItems[attachId] = info;
		}

		/// <summary>
		/// 指定の武器タイプの装備品を付けているか
		/// </summary>
		public bool findWeaponType(int weaponType)
		{
			foreach (EquipItemInfo info in m_attachItems.Values)
			{
				if (info.m_weaponType == weaponType)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 行動フォーム (待機・歩き・走り・抜刀などの強制指定) を設定する
		/// </summary>
		public void setActionForm(bool forceQuick, bool form1, bool forceWalk, bool form3, bool forceUnarmed,
								  bool forceRun, bool forceSneak, bool forceArm, bool form8, bool equip)
		{
			m_actionForm[0] = forceQuick;
			m_actionForm[1] = form1;
			m_actionForm[2] = forceWalk;
			m_actionForm[3] = form3;
			m_actionForm[4] = forceUnarmed;
			m_actionForm[5] = forceRun;
			m_actionForm[6] = forceSneak;
			m_actionForm[7] = forceArm;
			m_actionForm[8] = form8;
			m_actionForm[9] = equip;
		}

		/// <summary>
		/// カットシーン用のモーションを再生する
		/// </summary>
		public void changeCutsceneMotion(int motionId, bool loop, bool restart)
		{
			if (m_linkModel == null)
			{
				return;
			}
			// If the same motion is still running, it is left alone unless restart is set. Once it
			// has ended, it is played again.
			if (!restart && m_linkModel.model.getMotionId() == motionId && !m_linkModel.model.isAnimEnd())
			{
				return;
			}
			m_linkModel.model.playMotion(motionId, loop, m_nowTime);
		}

		/// <summary>
		/// 時刻を進める
		/// </summary>
		public void proceed(float flameSpeed, int animSpeed, long nowTime, bool updateAnim)
		{
			// The time is stored even when updateAnim is false, so later loads and motion starts
			// use the latest value.
			m_nowTime = nowTime;
			if (m_linkModel != null && updateAnim)
			{
				m_linkModel.model.setTime(nowTime);
			}
		}

		/// <summary>
		/// 描画 (描画は無い: 回数だけ数える)
		/// </summary>
		public void draw()
		{
			// Counts only when a model is loaded and visible.
			if (m_linkModel != null && m_visible)
			{
				m_drawCount++;
			}
		}

		public wrap.Transform getTransform()
		{
			return m_transform;
		}

		public LinkModel findLinkModel()
		{
			return m_linkModel;
		}

		/// <summary>
		/// 拡大率(%)
		/// </summary>
		public float getScale()
		{
			return m_scale;
		}

		public bool isModelCreated()
		{
			return m_created && m_linkModel != null;
		}

		/// <summary>
		/// モデルと装備品が全て読み込まれたか (読み込みは即時)
		/// </summary>
		public bool isModelCreatedAll()
		{
			// Loading is immediate here, so this method and isModelAndTextureCreated give the same
			// answer as isModelCreated.
			return isModelCreated();
		}

		/// <summary>
		/// モデルとテクスチャが読み込まれたか (読み込みは即時)
		/// </summary>
		public bool isModelAndTextureCreated()
		{
			return isModelCreated();
		}

		public bool isVisible()
		{
			return m_visible;
		}

		public void setVisible(bool visible)
		{
			m_visible = visible;
		}

		/// <summary>
		/// モデルの GameObject の表示を切り替える
		/// </summary>
		public void setActiveUnity(bool active)
		{
			m_activeUnity = active;
			// Applies the flag at once if a model exists; otherwise the next loadModel uses the
			// stored flag.
			if (m_linkModel != null && m_linkModel.gameObject != null)
			{
				m_linkModel.gameObject.SetActive(active);
			}
		}
	}
}
