namespace misaRex
{
public class CGuildList
{
	/// <summary>
	/// ギルドのデータリスト
	/// </summary>
	CGuildData[] m_list;
	
	/// <summary>
	/// ギルドのデータリスト数
	/// </summary>
	int m_listCount;
	
	/// <summary>
	/// ギルドのデータリストサイズ
	/// </summary>
	int m_listSize;
	
	//------------------------------------------------------------------
	/// <summary>
	/// 構築処理です.
	/// </summary>
	public CGuildList()
	{
	}
	
	//------------------------------------------------------------------
	/// <summary>
	/// ギルドデータ構造体
	/// </summary>
	public class CGuildData
	{
		
		/// <summary>
		/// ギルドID
		/// </summary>
		wrap.String m_guildId = new wrap.String();
		
		/// <summary>
		/// ギルド名
		/// </summary>
		wrap.String m_guildName = new wrap.String();
		
		/// <summary>
		/// ギルド紹介文
		/// </summary>
		wrap.String m_guildInfo = new wrap.String();
		
		/// <summary>
		/// メンバー数
		/// </summary>
		int m_memberNum;
		
		/// <summary>
		/// オンラインメンバー数
		/// </summary>
		int m_onlineNum;
		
		/// <summary>
		/// ギルドマスター判定
		/// </summary>
		bool m_isMaster;
		
		/// <summary>
		/// 加入の権限
		/// </summary>
		bool m_isInvitationAuth;
		
		/// <summary>
		/// 公式フラグ
		/// </summary>
		bool m_isOfficial;
		
		/// <summary>
		/// ギルドチャットの招待受付許可
		/// </summary>
		bool m_enableGuildChat;
		
		/// <summary>
		/// ギルドページの招待受付許可
		/// </summary>
		bool m_enableGuildPage;
		
		/// <summary>
		/// 拡張パラメータ
		/// </summary>
		wrap.String m_extParam = new wrap.String();
		
		//------------------------------------------------------------------
		/// <summary>
		/// 構築処理です.
		/// </summary>
		public CGuildData
		(wrap.String guildId,
		 wrap.String guildName,
		 wrap.String guildInfo,
		 bool enableGuildChat,
		 bool enableGuildPage,
		 int memberNum,
		 int onlineNum,
		 bool isMaster,
		 bool isInvitationAuth,
		 bool isOfficial,
		 wrap.String extParam
		)
		{
			m_guildId = new wrap.String( guildId );		// ギルドID
			m_guildName = new wrap.String( guildName );	// ギルド名
			m_guildInfo = new wrap.String( guildInfo );	// ギルド紹介文
			m_enableGuildChat = enableGuildChat;		// ギルドチャットの招待受付許可
			m_enableGuildPage = enableGuildPage;		// ギルドページの招待受付許可
			m_memberNum = memberNum;					// メンバー数
			m_onlineNum = onlineNum;					// オンラインメンバー数
			m_isMaster = isMaster;						// ギルドマスター判定
			m_isInvitationAuth = isInvitationAuth;		// 加入の権限
			m_isOfficial = isOfficial;					// 公式フラグ
			m_extParam = new wrap.String( extParam );	// 拡張パラメータ
		}
		
		//-----------------------------------------------------------------
		/// <summary>
		/// ギルドIDの取得
		/// </summary>
		public wrap.String getGuildId()
		{
			return m_guildId;
		}
		
		/// <summary>
		/// ギルドIDの判定
		/// </summary>
		public bool isGuildId()
		{
			return (0 == m_guildId.Length()) ? false : true;
		}
		
		/// <summary>
		/// ギルド名の取得
		/// </summary>
		public wrap.String getGuildName()
		{
			return m_guildName;
		}
		
		/// <summary>
		/// ギルド名の判定
		/// </summary>
		public bool isGuildName()
		{
			return (0 == m_guildName.Length()) ? false : true;
		}

		/// <summary>
		/// ギルド紹介文の取得
		/// </summary>
		public wrap.String getGuildInfo()
		{
			return m_guildInfo;
		}
		
		/// <summary>
		/// ギルドチャット招待受付許可取得
		/// </summary>
		public bool isEnableGuildChat()
		{
			return m_enableGuildChat;
		}
		
		/// <summary>
		/// ギルドページ招待受付許可取得
		/// </summary>
		public bool isEnableGuildPage()
		{
			return m_enableGuildPage;
		}

		/// <summary>
		/// メンバー数の取得
		/// </summary>
		public int getMemberNum()
		{
			return m_memberNum;
		}

		/// <summary>
		/// オンラインメンバー数の取得
		/// </summary>
		public int getInvitationAuth()
		{
			return m_onlineNum;
		}
		
		/// <summary>
		/// ギルドマスター判定取得
		/// </summary>
		public bool isMaster()
		{
			return m_isMaster;
		}

		/// <summary>
		/// 加入の権限判定取得
		/// </summary>
		public bool isInvitationAuth()
		{
			return m_isInvitationAuth;
		}
		
		/// <summary>
		/// 公式フラグ取得
		/// </summary>
		public bool isOfficial()
		{
			return m_isOfficial;
		}

		/// <summary>
		/// 拡張パラメータの取得
		/// </summary>
		public wrap.String getExtParam()
		{
			return m_extParam;
		}
	};
	
	//------------------------------------------------------------------
	/// <summary>
	/// 消去処理です.
	/// </summary>
	public void cleanup()
	{
		m_list = null;
		m_listCount = 0;
		m_listSize = 0;
	}
	
	//------------------------------------------------------------------
	/// <summary>
	/// ギルド情報リストの初期化
	/// </summary>
	public void setup( int listSize )
	{
		cleanup();
		
		m_listSize = listSize;
		m_list = new CGuildData[ m_listSize ];
	}
	
	//------------------
	/// <summary>
	/// リストに格納されているサイズを取得
	/// </summary>
	public int	getListSize()
	{
		return	m_listCount;
	}
	
	/// <summary>
	/// リストサイズを取得
	/// </summary>
	public int	getListMax()
	{
		return	m_listSize;
	}

	/// <summary>
	/// リストに追加
	/// </summary>
	public bool	addList
	(
		wrap.String  guildId, 
		wrap.String  guildName, 
		wrap.String  guildInfo, 
		bool  enableGuildChat, 
		bool  enableGuildPage, 
		int  memberNum, 
		int  onlineNum, 
		bool  isMaster, 
		bool  isInvitationAuth, 
		bool  isOfficial, 
		wrap.String  extParam 
	)
	{
		if( m_listCount >= m_listSize )
		{
			return	false;
		}
		
		m_list[ m_listCount++ ] = new CGuildData
		(
			guildId, 
			guildName, 
			guildInfo, 
			enableGuildChat, 
			enableGuildPage, 
			memberNum, 
			onlineNum, 
			isMaster, 
			isInvitationAuth, 
			isOfficial, 
			extParam
		);
		
		return true;
	}

	/// <summary>
	/// ギルド情報の参照
	/// </summary>
	public CGuildData getDataFromIndex( int index )
	{
		if( 0 > index || m_listCount <= index )
		{
			return null;
		}
		
		return	m_list[ index ];
	}

	/// <summary>
	/// ギルドIDからギルドデータ検索
	/// </summary>
	public CGuildData findDataFromGuildId( wrap.String guildId )
	{
		if( null == guildId )
		{
			return null;
		}
		
		for( int i = 0; i < m_listCount; ++i )
		{
			if( m_list[i].getGuildId().equals( guildId ) )
			{
				return	m_list[i];
			}
		}
		
		return null;
	}

	/// <summary>
	/// ギルドIDからギルドデータ検索
	/// 検索されたインデックスを返す
	/// </summary>
	public int findDataIndexFromGuildId( wrap.String guildId )
	{
		if( null == guildId )
		{
			return	-1;
		}
		
		for( int i = 0; i < m_listCount; ++i )
		{
			if( m_list[i].getGuildId().equals( guildId ) )
			{
				return	i;
			}
		}
		
		return	-1;
	}

}
}
