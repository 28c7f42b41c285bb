/*
 * A plain record pairing an EKOPlayerCharacter with its CSModelInfo and a kind code (human 0,
 * monster 1, map 2). The constructor starts both flags as false.
 */
using cutscene;
using eko3DEngine;
using UnityEngine;

namespace cutscene
{
	internal class CutsceneCharacter
	{
		public const int TYPE_HUMAN = 0;

		public const int TYPE_MONSTER = 1;

		public const int TYPE_MAP = 2;

		public int m_type;

		public EKOPlayerCharacter m_chara;

		public CSModelInfo m_modelinfo;

		public bool m_changeparent;

		public bool m_skip;

		public CutsceneCharacter(int type, EKOPlayerCharacter c, CSModelInfo i)
		{
			this.m_type = type;
			this.m_chara = c;
			this.m_modelinfo = i;
			this.m_changeparent = false;
			this.m_skip = false;
		}
	}
}
