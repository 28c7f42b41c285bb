/*
 * Holds one player's gacha badge state: a free-play grant, three counted kinds of free ticket with
 * their expiries, a list of general tickets, and lists of first-free and second-half offers.
 * Callers fill the public fields directly, and then the query methods read them. The time-based
 * queries compare against DateTime.Now at each call, so the same object can give different answers
 * as time passes. expiration() combines the per-kind expiry checks with scans of the three lists.
 * clear() puts every field back to its starting value.
 */
namespace ralleBex
{
	using System;
	using wrap;

	public class ItemGachaBadgeInfo
	{
        public wrap.String	m_freePlayGachaId	= new wrap.String();
        /// <summary>
        /// Defaults to DateTime.MinValue (year 1), so a set gacha id with no date counts as lapsed,
        /// because Now is always later than MinValue.
        /// </summary>
        public DateTime		m_freePlayDateTo = new DateTime();
        public int			m_freeTicketNum;
        /// <summary>
        /// If left at MinValue, this expiry falls under the year-2000 guard in
        /// expirationOfFreeTicket and is treated as not expired.
        /// </summary>
        public DateTime		m_freeTicketExpire = new DateTime();
        public int			m_premiumFreeTicketNum;
        public DateTime		m_premiumFreeTicketExpire = new DateTime();
        public int			m_specialFreeTicketNum;
        public DateTime		m_specialFreeTicketExpire = new DateTime();
        public int			m_lotteryPlayCount;
        public int          m_minimumNeedGachaPoint;
        public int			m_rareLotteryPlayCount;
        /// <summary>
        /// These start as empty arrays rather than null, so the foreach loops in the query methods
        /// run zero times before any data is set.
        /// </summary>
        public TicketInfo[] m_ticketInfoList = new TicketInfo[0];
        public FirstFreeInfo[] m_firstFreeInfoList = new FirstFreeInfo[0];
        public SecondHalfInfo[] m_secondHalfInfoList = new SecondHalfInfo[0];
        public bool         m_loading = false;


        /// <summary>
        /// ガチャバッジ情報初期化
        /// </summary>

        public void clear()
        {
            // clear assigns new objects and arrays instead of emptying the old ones, so any
            // reference taken earlier keeps its old contents.
            m_freePlayGachaId = new wrap.String();
            m_freePlayDateTo = new DateTime();
            m_freeTicketNum = 0;
            m_freeTicketExpire = new DateTime();
            m_premiumFreeTicketNum = 0;
            m_premiumFreeTicketExpire = new DateTime();
            m_specialFreeTicketNum = 0;
            m_specialFreeTicketExpire = new DateTime();
            m_lotteryPlayCount = 0;
            m_minimumNeedGachaPoint = 0;
            m_rareLotteryPlayCount = 0;
            m_ticketInfoList = new TicketInfo[0];
            m_firstFreeInfoList = new FirstFreeInfo[0];
            m_secondHalfInfoList = new SecondHalfInfo[0];
            m_loading = false;
        }


        /// <summary>
        /// 無料特典フラグを取得する.
        /// </summary>
        /// <returns>true=特典あり</returns>

        public bool isFreePlayFlag()
        {
            // An empty id means there is no free-play grant, and this check wins over any date.
            if (m_freePlayGachaId.Length() == 0) {
                return false;
            }
            // The comparison is strict, so the grant still counts at exactly the end instant and
            // lapses one tick later. DateTime comparison uses ticks only and ignores Kind, so
            // stored times must be local to line up with DateTime.Now.
            if (DateTime.Now > m_freePlayDateTo) {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 無料特典期限を取得する.
        /// </summary>
        /// <returns>true=期限切れ</returns>

        public bool expirationOfFreePlayFlag()
        {
            // This mirrors isFreePlayFlag: with an id set, exactly one of the two returns true,
            // and with no id both return false.
            if (m_freePlayGachaId.Length() == 0) {
                return false;
            }
            return DateTime.Now > m_freePlayDateTo;
        }


        /// <summary>
        /// ノーマル無料チケット枚数を取得する.
        /// </summary>
        /// <returns>枚数</returns>

        public int getFreeTicketNum()
        {
            return m_freeTicketNum;
        }


        /// <summary>
        /// ノーマル無料チケット期限を取得する.
        /// </summary>
        /// <returns>true=期限切れ</returns>

        public bool expirationOfFreeTicket()
        {
            // With no tickets there is nothing to expire. The year check treats an unset expiry
            // (MinValue, year 1) as having no deadline, so 3 tickets whose expiry is left at
            // default give false rather than true.
            if (m_freeTicketNum == 0) {
                return false;
            }
            if (m_freeTicketExpire.Year < 2000) {
                return false;
            }
            return DateTime.Now > m_freeTicketExpire;
        }


        /// <summary>
        /// プレミアム無料チケット枚数を取得する.
        /// </summary>
        /// <returns>枚数</returns>

        public int getPremiumFreeTicketNum()
        {
            return m_premiumFreeTicketNum;
        }


        /// <summary>
        /// プレミアム無料チケット期限を取得する.
        /// </summary>
        /// <returns>true=期限切れ</returns>

        public bool expirationOfPremiumFreeTicket()
        {
            // Applies the same two guards as expirationOfFreeTicket, here to the premium count and
            // expiry.
            if (m_premiumFreeTicketNum == 0) {
                return false;
            }
            if (m_premiumFreeTicketExpire.Year < 2000) {
                return false;
            }
            return DateTime.Now > m_premiumFreeTicketExpire;
        }


        /// <summary>
        /// プレミアム一般チケットフラグ取得する.
        /// </summary>
        /// <returns>true=あり</returns>

        public bool isGeneralPremiumTicket()
        {
            // Skips expired entries and returns at the first live entry of PREMIUM type; only the
            // type and the expiry are compared.
            foreach (TicketInfo info in m_ticketInfoList) {
                if (DateTime.Now > info.m_ticketExpire) {
                    continue;				// 期限切れ.
                }
                if (info.m_ekoTicketType==ItemGachaDataSet.IXSAVIOTicketType.PREMIUM) {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// スペシャル一般チケットフラグ取得する.
        /// </summary>
        /// <returns>true=あり</returns>

        public bool isGeneralSpecialTicket()
        {
            // Same scan as isGeneralPremiumTicket, matching the SPECIAL type instead.
            foreach (TicketInfo info in m_ticketInfoList) {
                if (DateTime.Now > info.m_ticketExpire) {
                    continue;				// 期限切れ.
                }
                if (info.m_ekoTicketType==ItemGachaDataSet.IXSAVIOTicketType.SPECIAL) {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// ノーマル一般チケットフラグ取得する.
        /// </summary>
        /// <returns>true=あり</returns>

        public bool isGeneralNormalTicket()
        {
            // Same scan again, matching the NORMAL type.
            foreach (TicketInfo info in m_ticketInfoList) {
                if (DateTime.Now > info.m_ticketExpire) {
                    continue;				// 期限切れ.
                }
                if (info.m_ekoTicketType==ItemGachaDataSet.IXSAVIOTicketType.NORMAL) {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 指定の一般チケットフラグ取得する.
        /// </summary>
        /// <param name="ticketIdList">ticketIdList.</param>
        /// <returns>true=あり</returns>

        public bool isGeneralTicket(int[] ticketIdList)
        {
            // Returns true as soon as any unexpired ticket's id appears in ticketIdList. An empty
            // ticketIdList gives false, and the list is only read once an unexpired entry exists.
            // The work grows with the number of entries times the number of ids.
            foreach (TicketInfo info in m_ticketInfoList) {
                if (DateTime.Now > info.m_ticketExpire) {
                    continue;				// 期限切れ.
                }
                for (int ii=0; ii<ticketIdList.Length; ii++) {
                    if (info.m_ticketId==ticketIdList[ii]) {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// スペシャル無料チケット枚数を取得する.
        /// </summary>
        /// <returns>枚数</returns>

        public int getSpecialFreeTicketNum()
        {
            return m_specialFreeTicketNum;
        }


        /// <summary>
        /// スペシャル無料チケット期限を取得する.
        /// </summary>
        /// <returns>true=期限切れ</returns>

        public bool expirationOfSpecialFreeTicket()
        {
            // Applies the same guards as the other counted tickets, here to the special count and
            // expiry.
            if (m_specialFreeTicketNum == 0) {
                return false;
            }
            if (m_specialFreeTicketExpire.Year < 2000) {
                return false;
            }
            return DateTime.Now > m_specialFreeTicketExpire;
        }


        /// <summary>
        /// バッジ期限切れチェックする.
        /// </summary>

        public bool expiration()
        {
            // 各チケット期限切れチェック.
            if (expirationOfFreePlayFlag()) {
                // The checks stop at the first hit; each one only reads fields, so their order
                // decides where the method stops, not its result.
                return true;
            }
            if (expirationOfSpecialFreeTicket()) {
                return true;
            }
            if (expirationOfPremiumFreeTicket()) {
                return true;
            }
            if (expirationOfFreeTicket()) {
                return true;
            }
            // Unlike the counted tickets, list entries have no year-2000 guard, so an entry whose
            // expiry was left at default counts as expired here.
            foreach (TicketInfo info in m_ticketInfoList) {
                if (DateTime.Now > info.m_ticketExpire) {
                    return true;
                }
            }
            foreach (FirstFreeInfo info in m_firstFreeInfoList) {
                if (DateTime.Now > info.m_expire) {
                    return true;
                }
            }
            foreach (SecondHalfInfo info in m_secondHalfInfoList) {
                if (DateTime.Now > info.m_expire) {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 無料ガチャチケット判定.
        /// </summary>
        /// <returns>true=あり</returns>

        public bool hasFreeTreeTicket()
        {
            // Counted tickets are judged by count alone, without their expiry, so an
            // m_freeTicketNum of 1 with a past expiry still returns true.
            if (getFreeTicketNum() > 0) {
                return true;
            }
            if (getPremiumFreeTicketNum() > 0) {
                return true;
            }
            if (getSpecialFreeTicketNum() > 0) {
                return true;
            }
            // Any unexpired list entry is enough, whatever its type.
            foreach (TicketInfo info in m_ticketInfoList) {
                if (DateTime.Now > info.m_ticketExpire) {
                    continue;				// 期限切れ.
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// ファーストガチャ判定.
        /// </summary>
        /// <param name="gachaType">gachaType.</param>
        /// <param name="isNewest">isNewest.</param>
        /// <returns>true=あり</returns>

        public bool isFirstFreeGacha(ItemGachaManager.GachaType gachaType,bool isNewest)
        {
            // An entry qualifies when it is unexpired, has the same gacha type and, only when
            // isNewest is requested, is flagged newest; with isNewest false the flag is ignored.
            foreach (FirstFreeInfo info in m_firstFreeInfoList) {
                if (DateTime.Now > info.m_expire) {
                    continue;				// 期限切れ.
                }
                if (info.m_gachaType != gachaType) {
                    continue;
                }
                if (isNewest && !(info.m_isNewest)) {
                    continue;
                }
                return true;
            }
            return false;
        }


        public bool isMatchFirstFreeGacha(string gachaId)
        {
            foreach (FirstFreeInfo info in m_firstFreeInfoList) {
                if (DateTime.Now > info.m_expire) {
                    continue;				// 期限切れ.
                }
                // C# string == compares content ordinally, so case matters, and a null gachaId
                // matches only an entry whose id is null.
                if (info.m_gachaId == gachaId) {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// ハーフガチャ判定.
        /// </summary>
        /// <param name="gachaType">gachaType.</param>
        /// <param name="isNewest">isNewest.</param>
        /// <returns>true=あり</returns>

        public bool isSecondHalfGacha(ItemGachaManager.GachaType gachaType,bool isNewest)
        {
            // Uses the same three-step filter as isFirstFreeGacha, over the second-half list.
            foreach (SecondHalfInfo info in m_secondHalfInfoList) {
                if (DateTime.Now > info.m_expire) {
                    continue;				// 期限切れ.
                }
                if (info.m_gachaType != gachaType) {
                    continue;
                }
                if (isNewest && !(info.m_isNewest)) {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定したIDのハーフ提供対象ガチャか判定
        /// </summary>
        /// <param name="gachaId">gachaId.</param>
        /// <returns>true=あり</returns>
        public bool isMatchSecondHalfGacha(string gachaId)
        {
            foreach (SecondHalfInfo info in m_secondHalfInfoList) {
                if (DateTime.Now > info.m_expire) {
                    continue;				// 期限切れ.
                }
                // Uses the same ordinal string match as isMatchFirstFreeGacha, over the
                // second-half list.
                if (info.m_gachaId == gachaId) {
                    return true;
                }
            }
            return false;
        }

        public int getMinimumNeedGachaPoint()
        {
            // This is a plain read of the stored value, with no time check.
            return m_minimumNeedGachaPoint;
        }

        /// <summary>
        /// One general ticket entry, set by the constructor. The queries read its id, type and
        /// expiry.
        /// </summary>
        public class TicketInfo
        {
            public TicketInfo(int ticketId,ItemGachaDataSet.IXSAVIOTicketType ekoTicketType,int ticketNum,DateTime ticketExpire)
            {
                m_ticketId = ticketId;
                m_ekoTicketType = ekoTicketType;
                m_ticketNum = ticketNum;
                m_ticketExpire = ticketExpire;
            }
            public int		m_ticketId;
            public ItemGachaDataSet.IXSAVIOTicketType	m_ekoTicketType;
            public int		m_ticketNum;
            public DateTime m_ticketExpire;
        }


        /// <summary>
        /// One first-free offer: the gacha type and id it applies to, its expiry, and whether it is
        /// flagged newest for the isNewest filter.
        /// </summary>
        public class FirstFreeInfo
        {
            public FirstFreeInfo(ItemGachaManager.GachaType gachaType,string gachaId,DateTime expire,bool isNewest)
            {
                m_gachaType = gachaType;
                m_gachaId = gachaId;
                m_expire = expire;
                m_isNewest = isNewest;
            }
            public ItemGachaManager.GachaType	m_gachaType;
            public string		m_gachaId;
            public DateTime m_expire;
            public bool m_isNewest;
        }


        /// <summary>
        /// Has the same shape as FirstFreeInfo, kept as a separate type for the second-half list.
        /// </summary>
        public class SecondHalfInfo
        {
            public SecondHalfInfo (ItemGachaManager.GachaType gachaType,string gachaId,DateTime expire,bool isNewest)
            {
                m_gachaType = gachaType;
                m_gachaId = gachaId;
                m_expire = expire;
                m_isNewest = isNewest;
            }
            public ItemGachaManager.GachaType	m_gachaType;
            public string		m_gachaId;
            public DateTime m_expire;
            public bool m_isNewest;
        }
    }
}
