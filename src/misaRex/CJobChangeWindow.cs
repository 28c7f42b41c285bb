/*
 * Caches, for each job, the skill list the server sends, along with the list of job IDs the server
 * sends, and draws the current character's skills into a ListSlide. recvMessage fills m_skillList,
 * keyed by the job ID as a decimal string, and refills m_jobList. requestSkillList and
 * requestJobList send a request only when nothing is cached or setReload(true) was called. Drawing
 * and exposition selection both go through getMySkillList, so they show nothing until a reply has
 * arrived for the character's current job. destroy empties the caches and drops m_animScale, so
 * that updateAnimScale grows the list back to full size.
 */
using wrap;
using util;
using drawLib;
using observer;

namespace misaRex
{
	/// <summary>
	/// 職業のスキル一覧と転職できる職業の一覧をサーバーから受け取って持ち、スキル一覧画面 (CSkillListWindow) に渡す。
	/// 受信 (ビッグエンディアン):
	///   SV_JOB_CHANGE_LIST_RESULT: int32 件数, 件数分 {int32 職業ID}
	///   SV_JOB_SKILL_LIST_RESULT : int32 職業ID, int32 件数, 件数分 {int32 スキルID, string 名前, string 説明, int32 アイコン番号}
	/// 描画はリストの各行にアイコンと名前を置き、選んでいるスキルの説明をその下に置くだけ (画面への描画は ListSlide 側)。
	/// </summary>
	public class CJobChangeWindow : PROTOCOL_ID, IRecvMessageObserver
	{
		/// <summary>スキル一覧の1件</summary>
		public class SkillListDataSet
		{
			public int		m_id;
			public String	m_name;
			public String	m_exposition;		// 説明
			public int		m_iconId;			// アイコン番号 (1から)
		}

		/// <summary>
		/// Keys are built as string.Empty + id, so job 12 is stored under "12". Every lookup must
		/// build the key the same way or it misses.
		/// </summary>
		private Hashtable	m_skillList = new Hashtable();	// 職業ID (10進の文字列) -> Vector of SkillListDataSet
		private Vector		m_jobList = new Vector();		// 転職できる職業ID (int)
		private String		m_skillExposition;				// 選んでいるスキルの説明 (null: なし)
		/// <summary>
		/// Set through setReload. requestJobList clears it when it sends, while requestSkillList
		/// only reads it.
		/// </summary>
		private bool		m_reload = false;				// 次の要求で取り直す
		private float		m_animScale = 1.0f;				// 一覧の拡大アニメーション
		private const float ANIM_SCALE_STEP = 0.1f;
		private const float ANIM_SCALE_MIN = 0.5f;

		/// <summary>受信するメッセージを登録する</summary>
		public void registerRecvMessage(RecvMessage rm)
		{
			rm.addRecvProcMap(SV_JOB_CHANGE_LIST_RESULT, this, GameDataSet.GAMEMODE.MAIN, "CJobChangeWindow");
			rm.addRecvProcMap(SV_JOB_SKILL_LIST_RESULT, this, GameDataSet.GAMEMODE.MAIN, "CJobChangeWindow");
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			switch (protocolType)
			{
			case SV_JOB_CHANGE_LIST_RESULT:
				{
					// The old list is dropped before reading, so each reply replaces it rather
					// than adding to it. A count of 0 leaves it empty.
					m_jobList.removeAllElements();
					int num = binAdp.readInt32();
					for (int i = 0; i < num; i++)
					{
						m_jobList.addElement(binAdp.readInt32());
					}
				}
				break;
			case SV_JOB_SKILL_LIST_RESULT:
				{
					int classId = binAdp.readInt32();
					int num = binAdp.readInt32();
					Vector list = new Vector();
					for (int i = 0; i < num; i++)
					{
						SkillListDataSet s = new SkillListDataSet();
						s.m_id = binAdp.readInt32();
						s.m_name = binAdp.readString();
						s.m_exposition = binAdp.readString();
						s.m_iconId = binAdp.readInt32();
						list.addElement(s);
					}
					// A later reply for the same job replaces the earlier Vector under that key.
					m_skillList.put(string.Empty + classId, list);
				}
				break;
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			recvMessage(protocolType, new BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}

		/// <summary>職業のスキル一覧を要求する (持っていて取り直しでなければ送らない)。送れなければ false</summary>
		public bool requestSkillList(int classId)
		{
			// Returning true here means the cached list is usable, the same result as a sent
			// request, so the caller cannot tell the two apart.
			if (m_skillList.containsKey(string.Empty + classId) && !m_reload)
			{
				return true;
			}
			// The old entry is removed before sending, so getMySkillList returns null and drawing
			// shows nothing until the reply arrives.
			m_skillList.remove(string.Empty + classId);
			SendMessage sm = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
			// False when no SendMessage instance is registered or when the send itself reports
			// failure.
			return sm != null && sm.clientJobSkillListRequest(classId);
		}

		/// <summary>転職できる職業の一覧を要求する</summary>
		public void requestJobList()
		{
			// Only a non-empty list counts as cached, so a reply with a count of 0 asks again on
			// the next call.
			if (m_jobList.size() > 0 && !m_reload)
			{
				return;
			}
			m_reload = false;
			m_jobList.removeAllElements();
			SendMessage sm = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
			if (sm != null)
			{
				sm.clientJobChangeListRequest();
			}
		}

		public Hashtable getSkillList()		{ return m_skillList; }
		public Vector getJobList()			{ return m_jobList; }
		public void setReload(bool reload)	{ m_reload = reload; }

		/// <summary>自キャラの職業が転職できる職業の一覧にあるか</summary>
		public bool checkJobId()
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			int classId = gds.m_myStatus.GetClassID();
			for (int i = 0; i < m_jobList.size(); i++)
			{
				// recvMessage stored the elements as boxed ints, so this unboxing cast matches
				// them.
				if ((int)m_jobList.elementAt(i) == classId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>自キャラの職業のスキル一覧の index 番目の説明を選ぶ</summary>
		public void setSkillExposition(int index)
		{
			m_skillExposition = null;
			Vector list = getMySkillList();
			if (list != null && index >= 0 && index < list.size())
			{
				m_skillExposition = ((SkillListDataSet)list.elementAt(index)).m_exposition;
			}
		}

		/// <summary>説明を直接設定する (null で消す)</summary>
		public void setSkillExposition(String exposition)
		{
			m_skillExposition = exposition;
		}

		/// <summary>一覧の拡大アニメーションを1コマ進める</summary>
		public void updateAnimScale()
		{
			// Starting from ANIM_SCALE_MIN 0.5, five steps of 0.1 reach 1.0, and the clamp below
			// catches float rounding past 1.0.
			if (m_animScale < 1.0f)
			{
				m_animScale += ANIM_SCALE_STEP;
				if (m_animScale > 1.0f)
				{
					m_animScale = 1.0f;
				}
			}
		}

		/// <summary>自キャラの職業のスキル一覧を並べる (newSkillId の行は色を変える)</summary>
		public void drawSkillList(Graphics g, ListSlide listSlide, int newSkillId)
		{
			Vector list = getMySkillList();
			if (g == null || listSlide == null || list == null)
			{
				return;
			}
			int white = Graphics.getColorOfRGB(255, 255, 255);
			int yellow = Graphics.getColorOfRGB(255, 255, 0);
			for (int i = 0; i < list.size(); i++)
			{
				SkillListDataSet s = (SkillListDataSet)list.elementAt(i);
				// Icon numbers start at 1, so icon 3 maps to SKILL_ICON_START + 2. A value of 0 or
				// below falls back to the first icon.
				listSlide.imageDraw(i, GuiImageIndex.IMAGE_NO.SKILL_ICON_START + (s.m_iconId > 0 ? s.m_iconId - 1 : 0), 0, 0, 1);
				// The row whose skill ID equals newSkillId is drawn in yellow and the others in
				// white. m_animScale scales the text.
				listSlide.buttonMsg(i, s.m_name, (s.m_id == newSkillId) ? yellow : white, 70, 20, 0, 2, m_animScale);
			}
			// 選んでいるスキルの説明は、見えている最後の行の下に出す
			if (m_skillExposition != null && listSlide.m_listSliderUD.disp_end > 0)
			{
				int x = 0, y = 0, w = 0, h = 0;
				// The rect of row disp_end - 1 anchors the text, which is drawn at y + h + 8. The
				// check above keeps that index from going below 0.
				listSlide.getButtonRect(listSlide.m_listSliderUD.disp_end - 1, ref x, ref y, ref w, ref h);
				GuiManager.setColor(white);
				GuiManager.drawString(m_skillExposition, x, y + h + 8, 2);
			}
		}

		/// <summary>持っている一覧を捨てる</summary>
		public void destroy()
		{
			m_skillList.clear();
			m_jobList.removeAllElements();
			m_skillExposition = null;
			// Starting at ANIM_SCALE_MIN makes the next display grow from half size through
			// updateAnimScale.
			m_animScale = ANIM_SCALE_MIN;
		}

		private Vector getMySkillList()
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			string key = string.Empty + gds.m_myStatus.GetClassID();
			// Null when no reply has arrived yet for the character's current job.
			return m_skillList.containsKey(key) ? (Vector)m_skillList.get(key) : null;
		}
	}
}
