/*
 * Keeps one shared registry that maps resource id strings to loaded resources. Each entry holds
 * one reference counted under a fixed owner name. Adding takes a reference and releases the one it
 * replaces, while removing or releasing everything gives references back and drops the entries.
 * The increments and decrements pair up, so each stored entry carries exactly one increment from
 * this class.
 */
using System.Collections.Generic;
using miveVan;

namespace util
{
	/// <summary>
	/// ゲーム全体で持ち続ける共通リソース。リソースIDごとに読み込んだものを1つ持ち (参照を1つ加える)、
	/// 外すときに参照を返す。
	/// </summary>
	public class CommonResourceManager
	{
		/// <summary>
		/// This name is passed to every increment and decrement so the two always match.
		/// </summary>
		private const string OWNER = "CommonResourceManager";

		private static CommonResourceManager s_instance = new CommonResourceManager();

		/// <summary>
		/// Keys are the id's ToString text, so ids with equal text share one entry.
		/// </summary>
		private Dictionary<string, IDownloadResource> m_resources = new Dictionary<string, IDownloadResource>();

		public static CommonResourceManager getInstance()
		{
			return s_instance;
		}

		// 読み込んだリソースを共通リソースにする (ResourceManager の resourcesReady で受けたもの)
		public void addCommonResources(ResourceIdDataSet[] idList, IDownloadResource[] datas, string from)
		{
			// The loop stops at the shorter array and ignores the extra items. A null array throws
			// when its Length is read.
			for (int i = 0; i < idList.Length && i < datas.Length; i++)
			{
				if (idList[i] == null || datas[i] == null)
				{
					continue;
				}
				string id = idList[i].getId().ToString();
				IDownloadResource old;
				if (m_resources.TryGetValue(id, out old))
				{
					// Storing the same object again is skipped so it is not counted twice. A
					// different object releases the old one first.
					if (old == datas[i])
					{
						continue;
					}
					old.decRefCounter(OWNER);
				}
				datas[i].incRefCounter(OWNER);
				m_resources[id] = datas[i];
			}
			// num is the total number held, not the number added by this call.
			belmelin.Utilwl3d.log(3, "CommonResourceManager.addCommonResources: num=" + m_resources.Count + " from=" + from);
		}

		// 一覧のリソースが全部そろっているか
		public bool isLoadedCommonResources(ResourceIdDataSet[] idList, string from)
		{
			if (idList == null)
			{
				return false;
			}
			foreach (ResourceIdDataSet ids in idList)
			{
				// Null entries are skipped, so an empty list or a list of only nulls returns true.
				// Only a null list returns false.
				if (ids != null && !m_resources.ContainsKey(ids.getId().ToString()))
				{
					return false;
				}
			}
			return true;
		}

		// 一覧のリソースを外す。外した数を返す
		public int removeCommonResources(ResourceIdDataSet[] idList, string from)
		{
			int count = 0;
			if (idList == null)
			{
				return count;
			}
			foreach (ResourceIdDataSet ids in idList)
			{
				if (ids == null)
				{
					continue;
				}
				string id = ids.getId().ToString();
				IDownloadResource res;
				// Absent ids are neither counted nor released. A repeated id counts once, because
				// its entry is gone after the first match.
				if (m_resources.TryGetValue(id, out res))
				{
					res.decRefCounter(OWNER);
					m_resources.Remove(id);
					count++;
				}
			}
			belmelin.Utilwl3d.log(3, "CommonResourceManager.removeCommonResources: removed=" + count + " from=" + from);
			return count;
		}

		// 全部外す
		public void releaseCommonResources(string from)
		{
			foreach (IDownloadResource res in m_resources.Values)
			{
				res.decRefCounter(OWNER);
			}
			// Clearing after the loop avoids changing the dictionary while its Values are being
			// enumerated.
			m_resources.Clear();
			belmelin.Utilwl3d.log(3, "CommonResourceManager.releaseCommonResources: from=" + from);
		}
	}
}
