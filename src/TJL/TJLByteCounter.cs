/*
 * Accumulates sent and received byte totals and keeps a 60-slot ring of received bytes per second
 * for a one-minute average. Every access takes m_lock, so the network threads can add bytes while
 * the game loop reads the figures.
 */
using System;

namespace TJL
{
	/// <summary>
	/// 送受信バイト数の集計 (合計と直近60秒の毎秒平均)。受信スレッドからも呼ばれるのでロックする。
	/// </summary>
	public class TJLByteCounter
	{
		private const int AVE_SEC = 60;

		private readonly object m_lock = new object();
		private long m_totalRecv;
		private long m_totalSend;
		private long[] m_recvPerSec = new long[AVE_SEC];	// 秒ごとの受信量 (リング)
		private long[] m_recvSecNo = new long[AVE_SEC];		// その枠の秒番号

		private static long nowSec()
		{
			return DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
		}

		public void addRecv(int size)
		{
			long sec = nowSec();
			// The slot is the current second modulo 60, so each slot is reused once a minute.
			int idx = (int)(sec % AVE_SEC);
			lock (m_lock)
			{
				m_totalRecv += size;
				// A slot that still holds an older second is cleared before the new bytes are
				// added.
				if (m_recvSecNo[idx] != sec)
				{
					m_recvSecNo[idx] = sec;
					m_recvPerSec[idx] = 0;
				}
				m_recvPerSec[idx] += size;
			}
		}

		public void addSend(int size)
		{
			lock (m_lock)
			{
				m_totalSend += size;
			}
		}

		public long getTotalRecvBytes()
		{
			lock (m_lock)
			{
				return m_totalRecv;
			}
		}

		public long getTotalSendBytes()
		{
			lock (m_lock)
			{
				return m_totalSend;
			}
		}

		// 直近60秒の受信量の毎秒平均 ("1.50KB/s" など)
		public string getRecvAveSize60secString()
		{
			long sec = nowSec();
			long sum = 0;
			lock (m_lock)
			{
				for (int i = 0; i < AVE_SEC; i++)
				{
					// Slots whose second is 60 or more seconds old are skipped, and so are
					// never-used slots, which hold second 0.
					if (sec - m_recvSecNo[i] < AVE_SEC)
					{
						sum += m_recvPerSec[i];
					}
				}
			}
			// The sum is always divided by 60, even when fewer seconds had traffic. For example,
			// 61440 bytes in the window gives 1024 B/s, which formats as "1.00KB/s".
			double ave = sum / (double)AVE_SEC;
			if (ave >= 1024.0 * 1024.0)
			{
				return string.Format("{0:0.000}MB/s", ave / (1024.0 * 1024.0));
			}
			if (ave >= 1024.0)
			{
				return string.Format("{0:0.00}KB/s", ave / 1024.0);
			}
			return string.Format("{0:0}B/s", ave);
		}
	}
}
