using System.Collections.Generic;
using UnityEngine;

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
