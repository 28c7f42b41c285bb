/*
 * Stores a character's appearance numbers (sex, model, face, hair, colour and attached items) on a
 * GameObject. Static helpers take the object rather than the component. Every helper does nothing,
 * or returns a default, when the object is null or lacks the component, so addComponent must run
 * before any setter has an effect.
 */
using System.Collections.Generic;

namespace cutscene
{
	/// <summary>
	/// One attached item, keyed by m_attachId; attachItem updates an existing entry with the same
	/// id instead of adding another.
	/// </summary>
	[System.Serializable]
	public class CSModelAttachInfo
	{
		public int m_attachId;

		public int m_model;

		public int m_texture;
	}

	public class CSModelInfo : UnityEngine.MonoBehaviour
	{
		public int m_sex;

		public int m_model;

		public int m_face;

		public int m_hair;

		public int m_color;

		/// <summary>
		/// Starts empty; in this code only attachItem grows it, and nothing removes entries.
		/// </summary>
		public List<CSModelAttachInfo> m_attachItems = new List<CSModelAttachInfo>();

		/// <summary>
		/// Adds the component only when none exists, so repeated calls leave one component with its
		/// earlier values intact.
		/// </summary>
		public static void addComponent(UnityEngine.GameObject obj)
		{
			if (obj == null)
			{
				return;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			if (cSModelInfo == null)
			{
				obj.AddComponent<CSModelInfo>();
			}
		}

		public static CSModelInfo getComponent(UnityEngine.GameObject obj)
		{
			if (obj == null)
			{
				return null;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			return cSModelInfo;
		}

		public static void setSex(UnityEngine.GameObject obj, int sex)
		{
			if (obj == null)
			{
				return;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			if (cSModelInfo != null)
			{
				cSModelInfo.m_sex = sex;
			}
		}

		/// <summary>
		/// Returns 0 both for a stored 0 and for a missing object or component, so callers cannot
		/// tell these apart.
		/// </summary>
		public static int getSex(UnityEngine.GameObject obj)
		{
			if (obj == null)
			{
				return 0;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			if (cSModelInfo != null)
			{
				return cSModelInfo.m_sex;
			}
			return 0;
		}

		public static void setModel(UnityEngine.GameObject obj, int id)
		{
			if (obj == null)
			{
				return;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			if (cSModelInfo != null)
			{
				cSModelInfo.m_model = id;
			}
		}

		/// <summary>
		/// Unlike getSex, this falls back to -1, so a missing component differs from a stored model
		/// of 0.
		/// </summary>
		public static int getModel(UnityEngine.GameObject obj)
		{
			int result = -1;
			if (obj == null)
			{
				return result;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			if (cSModelInfo != null)
			{
				result = cSModelInfo.m_model;
			}
			return result;
		}

		public static void setFace(UnityEngine.GameObject obj, int id)
		{
			if (obj == null)
			{
				return;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			if (cSModelInfo != null)
			{
				cSModelInfo.m_face = id;
			}
		}

		/// <summary>
		/// Writes m_color as well as m_hair, overwriting any colour set earlier through setColor;
		/// call setColor afterwards to keep a separate value.
		/// </summary>
		public static void setHair(UnityEngine.GameObject obj, int hairNo, int hairColorNo)
		{
			if (obj == null)
			{
				return;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			if (cSModelInfo != null)
			{
				cSModelInfo.m_hair = hairNo;
				cSModelInfo.m_color = hairColorNo;
			}
		}

		public static void setColor(UnityEngine.GameObject obj, int colorNo)
		{
			if (obj == null)
			{
				return;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			if (cSModelInfo != null)
			{
				cSModelInfo.m_color = colorNo;
			}
		}

		/// <summary>
		/// Finds the first non-null entry with the same attachId and overwrites its model and
		/// texture; only when none matches is a new entry appended. Example: with ids 3 and 7
		/// present, attachItem(obj, 7, 10, 2) changes the id 7 entry in place, while
		/// attachItem(obj, 9, 10, 2) adds a third entry.
		/// </summary>
		public static void attachItem(UnityEngine.GameObject obj, int attachId, int model, int texture)
		{
			if (obj == null)
			{
				return;
			}
			CSModelInfo cSModelInfo = obj.GetComponent<CSModelInfo>();
			if (cSModelInfo != null)
			{
				bool flag = false;
				using (List<CSModelAttachInfo>.Enumerator enumerator = cSModelInfo.m_attachItems.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						CSModelAttachInfo current = enumerator.Current;
						if (current != null && current.m_attachId == attachId)
						{
							current.m_model = model;
							current.m_texture = texture;
							flag = true;
							break;
						}
					}
				}
				if (!flag)
				{
					CSModelAttachInfo cSModelAttachInfo = new CSModelAttachInfo();
					cSModelAttachInfo.m_attachId = attachId;
					cSModelAttachInfo.m_model = model;
					cSModelAttachInfo.m_texture = texture;
					cSModelInfo.m_attachItems.Add(cSModelAttachInfo);
				}
			}
		}
	}

	public class CSVersion
	{
		public const int VERSION = 1;
	}
}
