// Stands in for the game server: reading requests and writing replies in the client's wire format.
// Frame: int32 length (of what follows), int32 protocol id, body. Everything big-endian.
// Strings: Str = int32 length + UTF-8 + 0 (the length counts the 0), as the client's TJLTcp2.writeString32 writes
// and util.BinaryAdapter.readString reads; Str8 / Str16 have a 1 / 2 byte length.
using System;
using System.IO;
using System.Text;

namespace ServerStandIn
{
	/// <summary>Reads a request body.</summary>
	public class FrameReader
	{
		private readonly byte[] m_buf;
		private int m_pos;
		private readonly int m_end;

		public FrameReader(byte[] buf, int offset, int length)
		{
			m_buf = buf;
			m_pos = offset;
			m_end = offset + length;
		}

		public int Left { get { return m_end - m_pos; } }

		private int Take(int n)
		{
			if (n < 0 || n > Left)
			{
				throw new EndOfStreamException("request too short: need " + n + ", " + Left + " left");
			}
			int p = m_pos;
			m_pos += n;
			return p;
		}

		public int I8()
		{
			return m_buf[Take(1)];
		}

		public bool Bool()
		{
			return I8() != 0;
		}

		public int I32()
		{
			int p = Take(4);
			return (m_buf[p] << 24) | (m_buf[p + 1] << 16) | (m_buf[p + 2] << 8) | m_buf[p + 3];
		}

		public long Long()
		{
			long hi = I32();
			long lo = (uint)I32();
			return (hi << 32) | lo;
		}

		// int32 length + bytes; the text ends at the first 0
		public string Str()
		{
			int len = I32();
			int p = Take(len);
			int n = 0;
			while (n < len && m_buf[p + n] != 0)
			{
				n++;
			}
			return Encoding.UTF8.GetString(m_buf, p, n);
		}
	}

	/// <summary>Writes a reply body; Frame(id) gives the whole frame.</summary>
	public class FrameWriter
	{
		private readonly MemoryStream m_ms = new MemoryStream();

		private FrameWriter Put(long v, int bytes)
		{
			for (int i = bytes - 1; i >= 0; i--)
			{
				m_ms.WriteByte((byte)(v >> (8 * i)));
			}
			return this;
		}

		public FrameWriter I8(int v) { return Put(v, 1); }
		public FrameWriter Bool(bool v) { return Put(v ? 1 : 0, 1); }
		public FrameWriter I16(int v) { return Put(v, 2); }
		public FrameWriter I24(int v) { return Put(v, 3); }
		public FrameWriter I32(int v) { return Put(v, 4); }

		// int32 high + int32 low
		public FrameWriter Long(long v) { return Put(v, 8); }

		private FrameWriter PutString(string s, int lenBytes)
		{
			byte[] b = Encoding.UTF8.GetBytes(s ?? string.Empty);
			Put(b.Length + 1, lenBytes);
			m_ms.Write(b, 0, b.Length);
			m_ms.WriteByte(0);
			return this;
		}

		public FrameWriter Str(string s) { return PutString(s, 4); }
		public FrameWriter Str8(string s) { return PutString(s, 1); }
		public FrameWriter Str16(string s) { return PutString(s, 2); }

		public FrameWriter Bytes(byte[] b)
		{
			m_ms.Write(b, 0, b.Length);
			return this;
		}

		public byte[] ToArray()
		{
			return m_ms.ToArray();
		}

		public byte[] Frame(int protocolId)
		{
			byte[] body = m_ms.ToArray();
			FrameWriter f = new FrameWriter();
			f.I32(body.Length + 4).I32(protocolId).Bytes(body);
			return f.ToArray();
		}
	}
}
