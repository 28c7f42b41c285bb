/*
 * Reads big-endian numbers, length-prefixed strings and length-prefixed byte blobs from a window
 * of a byte array, moving a cursor forward in the order the reads are called. Every read reserves
 * its bytes through take, which checks the remaining size and advances the cursor. readUnsigned
 * builds each value most significant byte first. Nothing moves the cursor backwards, so a caller
 * must read fields in wire order.
 */
using System;

namespace util
{
	/// <summary>
	/// 受信データの読み出し (ビッグエンディアン)。
	/// 数値: readInt8/readUByte 1バイト(符号なし)、readInt16 2バイト、readInt24 3バイト(符号なし)、readInt32 4バイト。
	/// 末尾 s (readInt16s, readInt24s) は符号付きで int に広げる。
	/// 文字列: 長さ(readString8 は 1バイト、readString16 は 2、skipString24 は 3、readString は 4バイト)の後に
	/// その長さのバイト列。バイト列は UTF-8 で 0 終端を含む (長さ 0 は空文字列)。最初の 0 までを文字列とする。
	/// バイナリ: 長さ(readBin16 は 2バイト、skipBin8/24/32 は 1/3/4バイト)の後にその長さのバイト列。
	/// 残りより長く読むと EndOfStreamException (パーサ側の try で拾われる)。
	/// </summary>
	public class BinaryAdapter
	{
		private byte[] m_buff;
		private int m_pos;		// 次に読む位置
		private int m_end;		// データの終わり (この位置は含まない)

		/// <summary>
		/// The array is held by reference, not copied, so later changes to it are seen by later
		/// reads.
		/// </summary>
		public BinaryAdapter(byte[] buff, int offset, int length)
		{
			m_buff = buff;
			m_pos = offset;
			m_end = offset + length;
		}

		// 未読のバイト数
		public int leftSize()
		{
			return m_end - m_pos;
		}

		// 未読部分のコピー (leftSize() バイト、先頭から)
		public byte[] getBuff()
		{
			byte[] data = new byte[leftSize()];
			Array.Copy(m_buff, m_pos, data, 0, data.Length);
			return data;
		}

		/// <summary>
		/// Returns where the reserved bytes start and moves the cursor past them. It throws before
		/// moving, so a failed read leaves the cursor unchanged. A negative size is rejected too,
		/// which matters when a 4-byte length has its top bit set.
		/// </summary>
		private int take(int size)
		{
			if (size < 0 || size > leftSize())
			{
				throw new System.IO.EndOfStreamException("BinaryAdapter: need " + size + " bytes, " + leftSize() + " left");
			}
			int pos = m_pos;
			m_pos += size;
			return pos;
		}

		/// <summary>
		/// Example with bytes 01 02: (0&lt;&lt;8)|1 = 1, then (1&lt;&lt;8)|2 = 258. With 4 bytes
		/// and a top bit of 1, the int comes out negative.
		/// </summary>
		private int readUnsigned(int bytes)
		{
			int pos = take(bytes);
			int value = 0;
			for (int i = 0; i < bytes; i++)
			{
				value = (value << 8) | m_buff[pos + i];
			}
			return value;
		}

		public byte readInt8()
		{
			return (byte)readUnsigned(1);
		}

		public int readUByte()
		{
			return readUnsigned(1);
		}

		/// <summary>
		/// The cast keeps the low 16 bits as a signed value, so FF FE gives -2. readInt16s returns
		/// the same value widened to int.
		/// </summary>
		public short readInt16()
		{
			return (short)readUnsigned(2);
		}

		public int readInt16s()
		{
			return (short)readUnsigned(2);
		}

		public int readInt24()
		{
			return readUnsigned(3);
		}

		public int readInt24s()
		{
			// Shifting left puts bit 23 in the sign bit, and the arithmetic right shift copies it
			// back down. For FF FF FE, 0xFFFFFE00 is -512, and -512>>8 is -2.
			return (readUnsigned(3) << 8) >> 8;
		}

		public int readInt32()
		{
			return readUnsigned(4);
		}

		/// <summary>
		/// All size bytes are consumed even when a zero comes earlier, so the cursor lands after
		/// the whole field. Only the bytes before the first zero are decoded, for example 61 62 00
		/// 00 gives "ab". With no zero, the whole field is decoded.
		/// </summary>
		private wrap.String readStringBody(int size)
		{
			int pos = take(size);
			int len = 0;
			while (len < size && m_buff[pos + len] != 0)
			{
				len++;
			}
			return new wrap.String(System.Text.Encoding.UTF8.GetString(m_buff, pos, len));
		}

		public wrap.String readString()
		{
			return readStringBody(readInt32());
		}

		// size バイトの固定長の欄の文字列 (UTF-8、最初の 0 まで)
		public wrap.String readStringFixed(int size)
		{
			return readStringBody(size);
		}

		public wrap.String readString8()
		{
			return readStringBody(readUnsigned(1));
		}

		public wrap.String readString16()
		{
			return readStringBody(readUnsigned(2));
		}

		public byte[] readBin16()
		{
			int size = readUnsigned(2);
			int pos = take(size);
			// A length of 0 gives an empty array.
			byte[] data = new byte[size];
			Array.Copy(m_buff, pos, data, 0, size);
			return data;
		}

		public void skipInt8()
		{
			take(1);
		}

		public void skipInt16()
		{
			take(2);
		}

		public void skipInt24()
		{
			take(3);
		}

		public void skipInt32()
		{
			take(4);
		}

		// 文字列もバイナリも「長さ + 本体」なので同じ読み飛ばし
		public void skipString()
		{
			// The length prefix is consumed before take checks the body, so if the body is too
			// short the cursor is already past the prefix.
			take(readInt32());
		}

		public void skipString8()
		{
			take(readUnsigned(1));
		}

		public void skipString16()
		{
			take(readUnsigned(2));
		}

		public void skipString24()
		{
			take(readUnsigned(3));
		}

		public void skipBin8()
		{
			take(readUnsigned(1));
		}

		public void skipBin16()
		{
			take(readUnsigned(2));
		}

		public void skipBin24()
		{
			take(readUnsigned(3));
		}

		public void skipBin32()
		{
			take(readInt32());
		}

		// size バイト読み飛ばす。what は足りなかったときの例外メッセージに入る
		public void skipData(int size, string what)
		{
			// This is the same check as take, but the message carries the caller's label. On
			// failure the cursor does not move.
			if (size < 0 || size > leftSize())
			{
				throw new System.IO.EndOfStreamException("BinaryAdapter.skipData(" + what + "): need " + size + " bytes, " + leftSize() + " left");
			}
			m_pos += size;
		}
	}
}
