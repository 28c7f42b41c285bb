using System.Collections.Generic;
using UnityEngine;
using Vector3D = belmelin.Vector3D;

namespace dradeVik
{
	/// <summary>
	/// 描画オブジェクト(キャラクター・モンスター・NPC)の管理: グループIDとキャラクターIDで引き、
	/// 選択中(ターゲット)のオブジェクトを答える。描画は無い。
	/// </summary>
	public class DrawObjectManager
	{
		private List<DrawObjectManagerObject>	m_charaList = new List<DrawObjectManagerObject>();

		private int		m_selectGroupId = -1;		// 選択中のグループID (-1:無し)
		private int		m_selectCharacterId = -1;	// 選択中のキャラクターID

		// 名前ボード: (グループID << 32 | キャラクターID) -> ボード、と吹き出しを消す時刻
		private const string PREFAB_NAME_BB = "prefabs/ekoNGUI/CharacterNameBB/CharacterNameBB";
		private Dictionary<long, CharacterNameBB>	m_nameBBs = new Dictionary<long, CharacterNameBB>();
		private Dictionary<long, float>				m_balloonEnd = new Dictionary<long, float>();

		/// <summary>
		/// 選択中のオブジェクト (無ければ null)
		/// </summary>
		public DrawObjectManagerObject getSelect()
		{
			return getObject(m_selectGroupId, m_selectCharacterId);
		}

		public int getSelectGroupId()
		{
			return m_selectGroupId;
		}

		public int getSelectCharacterId()
		{
			return m_selectCharacterId;
		}

		public DrawObjectManagerObject getObject(int groupId, int characterId)
		{
			foreach (DrawObjectManagerObject o in m_charaList)
			{
				if (o.m_characterGroupId == groupId && o.m_characterId == characterId)
				{
					return o;
				}
			}
			return null;
		}

		public DrawObjectManagerObject getChara(int groupId, int characterId)
		{
			return getObject(groupId, characterId);
		}

		public int getCharaListNum()
		{
			return m_charaList.Count;
		}

		public DrawObjectManagerObject getCharaByIndex(int index)
		{
			return m_charaList[index];
		}

		/// <summary>
		/// 毎フレーム (ゲーム中): 自キャラと描画オブジェクトそれぞれの頭上に名前ボード (CharacterNameBB) を置き、
		/// 名前・位置・モンスターのHPを合わせる。リストから消えたオブジェクトのボードは片付ける。
		/// チャットの吹き出しはオプションの秒数 (GameOptionDataSet.getSendBalloonShowSec) で消す。
		/// </summary>
		public void proceed()
		{
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			misaRex.GameDataSet gds = (misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
			misaRex.GameOptionDataSet opt = (misaRex.GameOptionDataSet)im.getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
			CharacterNameBB my = getNameBB(SORT_GROUP.FRONTCHARACTER, gds.m_myCharacterId);
			my.NameHeight = gds.m_myNameHeight;
			updateNameBB(my, gds.m_myStatus.GetName(), gds.m_myPos, opt.isDispNamePC());
			foreach (DrawObjectManagerObject o in m_charaList)
			{
				CharacterNameBB bb = getNameBB(o.m_characterGroupId, o.m_characterId);
				updateNameBB(bb, o.m_name, o.m_nowPos, o.m_characterGroupId == SORT_GROUP.MONSTER ? opt.isDispNameMonster() : o.isNPC() ? opt.isDispNameNPC() : opt.isDispNamePC());
				if (o.m_characterGroupId == SORT_GROUP.MONSTER)
				{
					bb.SetHpBar(o.getNowHP() / 100f);	// HP はクライアントでは 1% 単位
				}
			}
			foreach (KeyValuePair<long, CharacterNameBB> e in new List<KeyValuePair<long, CharacterNameBB>>(m_nameBBs))
			{
				bool mine = e.Key == nameBBKey(SORT_GROUP.FRONTCHARACTER, gds.m_myCharacterId);
				if (!mine && getObject((int)(e.Key >> 32), (int)e.Key) == null)
				{
					Object.Destroy(e.Value.gameObject);
					m_nameBBs.Remove(e.Key);
				}
				else if (m_balloonEnd.ContainsKey(e.Key) && Time.time >= m_balloonEnd[e.Key])
				{
					e.Value.SetEnableChatBalloon(false);
					m_balloonEnd.Remove(e.Key);
				}
			}
		}

		/// <summary>キャラクター (グループID, キャラクターID) の名前ボード。無ければ作る</summary>
		public CharacterNameBB getNameBB(int groupId, int characterId)
		{
			CharacterNameBB bb;
			if (!m_nameBBs.TryGetValue(nameBBKey(groupId, characterId), out bb))
			{
				GameObject root = WLUITools.FindUIRoot3D();
				bb = WLUITools.OpenPrefab(root, (GameObject)Resources.Load(PREFAB_NAME_BB), false).GetComponent<CharacterNameBB>();
				bb.setCharacterId(groupId, characterId);
				m_nameBBs.Add(nameBBKey(groupId, characterId), bb);
			}
			return bb;
		}

		/// <summary>
		/// キャラクター (自キャラか、持っている描画オブジェクト) の頭上にチャットの吹き出しを出す
		/// (オプションで吹き出しを出さないときは出さない)
		/// </summary>
		public void startChatBalloon(int groupId, int characterId, wrap.String name, wrap.String text)
		{
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			misaRex.GameOptionDataSet opt = (misaRex.GameOptionDataSet)im.getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
			bool mine = groupId == SORT_GROUP.FRONTCHARACTER && characterId == ((misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET)).m_myCharacterId;
			if (!opt.isShowChatBalloon() || (!mine && getObject(groupId, characterId) == null))
			{
				return;
			}
			getNameBB(groupId, characterId).StartChatBalloon(name.ToString(), Color.white, string.Empty, Color.white,
				text.ToString(), Color.black, Color.white, false);
			m_balloonEnd[nameBBKey(groupId, characterId)] = Time.time + opt.getSendBalloonShowSec();
		}

		/// <summary>名前ボードをすべて片付ける (ゲーム画面を出るとき)</summary>
		public void destroyNameBB()
		{
			foreach (CharacterNameBB bb in m_nameBBs.Values)
			{
				Object.Destroy(bb.gameObject);
			}
			m_nameBBs.Clear();
			m_balloonEnd.Clear();
		}

		private static void updateNameBB(CharacterNameBB bb, wrap.String name, Vector3D pos, bool dispName)
		{
			bb.CharacterName = name.ToString();
			bb.SetEnableNameGroup(dispName);
			bb.BasePosition = pos.getUnity();
		}

		private static long nameBBKey(int groupId, int characterId)
		{
			return ((long)groupId << 32) | (uint)characterId;
		}

		public void setCharaCreateMax(int max)
		{
		}

		public void setDispEquipOther(bool disp)
		{
		}

		public void setShowShadow(bool show)
		{
		}

		public void setDispSilhouette(bool disp)
		{
		}

		/// <summary>
		/// 地面の高さを調べる: (x,z) の真上から下へマップのコライダーに当てる。
		/// 座標はゲーム座標 (Unity の x はゲームの -x)。当たらなければ y をそのまま返す。
		/// </summary>
		public static bool testHitGround(float x, float y, float z, out float groundY)
		{
			RaycastHit hit;
			Ray ray = new Ray(new Vector3(-x, y + GROUND_TEST_HEIGHT, z), Vector3.down);
			if (Physics.Raycast(ray, out hit, GROUND_TEST_HEIGHT * 2.0f))
			{
				groundY = hit.point.y;
				return true;
			}
			groundY = y;
			return false;
		}

		private const float GROUND_TEST_HEIGHT = 10000.0f;	// 地面を探す高さ
	}
}
