/*
 * Compresses a byte array with an LZ77-style scheme and restores it. encode keeps, for every
 * two-byte key, a newest-first chain of recent positions in a 4096-node ring (m_root holds chain
 * heads, m_tree holds the links). It searches that chain for the longest earlier match and emits
 * either a literal byte or a back-reference. Each token is announced by flag bits packed MSB-first
 * into bytes that come before their tokens. The output starts with the original length as a 4-byte
 * big-endian integer and ends with a zero 16-bit long reference; decode reads this format and
 * returns null on malformed input. The tables are instance fields reset at each encode call, so
 * one instance cannot run two encodes at the same time.
 */
using System;

namespace ALNERO
{
    public class LZComp
    {
        /// <summary>
        /// One dictionary entry: a position in src, linked into the chain of earlier positions that
        /// start with the same two bytes.
        /// </summary>
        private class Node
        {
            /// <summary>
            /// Newer neighbour in the chain (a node index below 4096), or the one's complement of
            /// the two-byte key when this node is the chain head, or 65536 when the node is
            /// unlinked; deleteNode tells these three cases apart by range.
            /// </summary>
            public uint Par;

            /// <summary>
            /// Older neighbour in the chain, or 32768 at the chain's end.
            /// </summary>
            public ushort Cil;

            /// <summary>
            /// Index in src of the second byte of the pair; the pair itself starts one byte
            /// earlier.
            /// </summary>
            public int Adr_idx;
        }

        /// <summary>
        /// Ring size: encode wraps node indices with &amp; 4095, which also keeps match distances
        /// within 12 bits.
        /// </summary>
        private const int N_MAX = 4096;

        /// <summary>
        /// Longest match the long token can express: a 4-bit length field plus 3.
        /// </summary>
        private const int L_MAX = 18;

        /// <summary>
        /// Number of two-byte keys in m_root; the same value marks an unlinked node in Node.Par.
        /// </summary>
        private const int ROOT_MAX = 65536;

        /// <summary>
        /// End-of-chain marker in m_root and Node.Cil; it exceeds every ring index, so tests such
        /// as cil &lt; 4096 reject it.
        /// </summary>
        private const int NIL_C = 32768;

        /// <summary>
        /// Chain head per key (first byte times 256 plus second byte), or 32768 when the key has
        /// not been seen.
        /// </summary>
        private ushort[] m_root;

        private Node[] m_tree;

        private int inf0;

        private int inf1;

        private int inf2;

        private int inf3;

        private int inf4;

        private int inf5;

        private int inf6;

        private int cccc;

        private int bbbb;

        private int aaaa;

        /// <summary>
        /// Allocates the tables once; encode resets their contents on each call.
        /// </summary>
        public LZComp()
        {
            this.m_root = new ushort[65536];
            this.m_tree = new Node[4097];
            for (int i = 0; i < this.m_tree.Length; i++)
            {
                this.m_tree[i] = new Node();
            }
        }

        /// <summary>
        /// Closes the current flag slot and opens the next one; the caller sets bit 0 of flag
        /// beforehand to make the slot 1. When flg_ct drops below zero, the full byte, holding the
        /// eight most recent slots with the oldest in bit 7, is stored at its reserved index
        /// dst_f_idx, and the next output byte is reserved for the following flag byte.
        /// </summary>
        private void BITSET0(ref int flg_ct, byte[] dst, ref int dst_f_idx, ref int dst_idx, ref byte flag)
        {
            int num = flg_ct - 1;
            flg_ct = num;
            if (num < 0)
            {
                flg_ct = 7;
                dst[dst_f_idx] = flag;
                int num2;
                dst_idx = (num2 = dst_idx) + 1;
                dst_f_idx = (num = num2);
            }
            // Shifting frees bit 0 for the next slot; bits older than eight slots fall off the
            // byte.
            flag = (byte)(flag + flag);
        }

        /// <summary>
        /// Unlinks ring node loc before encode reuses it. Its parent (a node, or through ~Par the
        /// m_root entry) is pointed at its child, and the child's Par at that parent, so the chain
        /// stays connected. For an unlinked node (Par 65536) no neighbour changes, and the node
        /// always ends with Par 65536 and Cil 32768.
        /// </summary>
        private void deleteNode(int loc)
        {
            uint par = this.m_tree[loc].Par;
            uint cil = (uint)this.m_tree[loc].Cil;
            this.m_tree[loc].Par = 65536u;
            this.m_tree[loc].Cil = 32768;
            if (par < 65536u)
            {
                this.m_tree[par].Cil = (ushort)cil;
            }
            else if (par != 65536u)
            {
                this.m_root[~par] = (ushort)cil;
            }
            if (cil < 4096u)
            {
                this.m_tree[cil].Par = par;
            }
        }

        public byte[] encode(byte[] src)
        {
            // Empties every bucket and node so nothing from a previous call can be matched.
            for (int i = 0; i < 65536; i++)
            {
                this.m_root[i] = 32768;
            }
            for (int j = 0; j < 4096; j++)
            {
                this.m_tree[j].Par = 65536u;
                this.m_tree[j].Cil = 32768;
            }
            // k is the ring slot for the next inserted position; b, num3 and num8 are the flag
            // byte, its free-slot counter and its reserved index, all handed to BITSET0.
            int k = 0;
            byte b = 0;
            int num3 = 8;
            // The output buffer starts at the input size and grows to twice its size plus one
            // whenever a write would pass its end.
            byte[] array2 = new byte[src.Length];
            // num4 keeps the input length for the header; num5 counts the input bytes not yet
            // consumed.
            int num4 = src.Length;
            int num5 = num4;
            int num6 = 0;
            int srcIdx = 0;
            int num7 = 0;
            int num8 = 0;
            // Reserves output byte 0 for the first flag byte; num9 stays 0, so the payload length
            // later equals num7.
            int num9 = num7++;
            int num10;
            int num11;
            uint num12;
            uint num14;
            while (true)
            {
                if (num7 >= array2.Length)
                {
                    int newSize = num7 * 2 + 1;
                    byte[] array3 = new byte[newSize];
                    Array.Copy(array2, array3, array2.Length);
                    array2 = array3;
                }
                // Closes the previous token's slot and opens one for this token; the slot stays 0
                // for a literal.
                this.BITSET0(ref num3, array2, ref num8, ref num7, ref b);
                // With two or fewer bytes left, no match is searched; those bytes go out as
                // literals below.
                if (num5 <= 2)
                {
                    break;
                }
                num5--;
                // Builds the key of the pair starting at the current byte; srcIdx now points at
                // its second byte, the position stored in the node.
                num11 = (int)src[srcIdx++];
                num10 = num11 << 8;
                num10 += src[srcIdx];
                // Pushes the new node to the head of the key's chain, keeping the old head as its
                // older neighbour.
                num12 = (uint)this.m_root[num10];
                this.m_root[num10] = (ushort)k;
                this.m_tree[k].Par = (uint)(~num10);
                this.m_tree[k].Cil = (ushort)num12;
                this.m_tree[k].Adr_idx = srcIdx;
                // A key never seen before cannot match, so the byte is emitted as a literal.
                if (num12 == 32768)
                {
                    // Advancing the ring and unlinking the next slot drops the oldest position, so
                    // chains cover at most 4096 positions.
                    k = (k + 1 & 4095);
                    this.deleteNode(k);
                    if (num7 >= array2.Length)
                    {
                        int newSize2 = num7 * 2 + 1;
                        byte[] array4 = new byte[newSize2];
                        Array.Copy(array2, array4, array2.Length);
                        array2 = array4;
                    }
                    array2[num7++] = (byte)num11;
                }
                else
                {
                    // The old head now points back to the new node as its newer neighbour.
                    this.m_tree[num12].Par = (uint)k;
                    k = (k + 1 & 4095);
                    this.deleteNode(k);
                    int num15 = 0;
                    uint num16 = num12;
                    // Match length is capped at 258, the short token's limit, and at the bytes
                    // remaining.
                    int num17 = 258;
                    if (num17 > num5)
                    {
                        num17 = num5;
                    }
                    int num18 = 0;
                    // At most 250 candidates are tried per position, which bounds the cost on
                    // highly repetitive input.
                    do
                    {
                        int num19 = srcIdx + 1;
                        int num20 = this.m_tree[num12].Adr_idx + 1;
                        // The two key bytes already match, so comparison starts at length 2 with
                        // the byte after each pair.
                        for (num10 = 2; num10 < num17; num10++)
                        {
                            if (src[num19] != src[num20])
                            {
                                break;
                            }
                            num19++;
                            num20++;
                        }
                        // Strict > keeps the first, newest and so nearest candidate on ties; a
                        // 258-byte match ends the search.
                        if (num10 > num15)
                        {
                            num15 = num10;
                            num16 = num12;
                            if (num15 >= 258)
                            {
                                break;
                            }
                        }
                        num12 = (uint)this.m_tree[num12].Cil;
                        num18++;
                    }
                    while (num12 != 32768 && num18 < 250);
                    // Matches shorter than 3 bytes are not worth a token, so the first byte is
                    // sent literally.
                    if (num15 < 3)
                    {
                        if (num7 >= array2.Length)
                        {
                            int newSize3 = num7 * 2 + 1;
                            byte[] array5 = new byte[newSize3];
                            Array.Copy(array2, array5, array2.Length);
                            array2 = array5;
                        }
                        array2[num7++] = (byte)num11;
                    }
                    else
                    {
                        // First flag bit 1 marks a back-reference; the slot BITSET0 opens next
                        // selects the token form.
                        b += 1;
                        if (num7 >= array2.Length)
                        {
                            int newSize4 = num7 * 2 + 1;
                            byte[] array6 = new byte[newSize4];
                            Array.Copy(array2, array6, array2.Length);
                            array2 = array6;
                        }
                        this.BITSET0(ref num3, array2, ref num8, ref num7, ref b);
                        // Distance back to the matched pair; both positions are second bytes, so
                        // the difference is the same as between pair starts.
                        num12 = (uint)(srcIdx - this.m_tree[num16].Adr_idx);
                        // Short form (second flag bit 1): one distance byte, then length minus 3,
                        // covering lengths 3 to 258. Example: distance 5, length 10 gives bytes 5
                        // and 7.
                        if (num12 < 256u)
                        {
                            b += 1;
                            if (num15 > 258)
                            {
                                num15 = 258;
                            }
                            if (num7 + 2 >= array2.Length)
                            {
                                int num21 = num7 * 2 + 2;
                                byte[] array7 = new byte[num21];
                                Array.Copy(array2, array7, array2.Length);
                                array2 = array7;
                            }
                            array2[num7++] = (byte)num12;
                            array2[num7++] = (byte)(num15 - 3 & 255);
                        }
                        else
                        {
                            // Long form (second flag bit 0): a 16-bit big-endian value with the
                            // distance in the top 12 bits and length minus 3 in the low 4, so
                            // lengths are cut to 18. Example: distance 300, length 10 gives
                            // 300*16+7 = 4807, bytes 0x12 0xC7. The distance is at least 256 here,
                            // so the value is never 0, the end marker.
                            if (num15 > 18)
                            {
                                num15 = 18;
                            }
                            num12 <<= 4;
                            num12 |= (uint)(num15 - 3 & 15);
                            if (num7 + 2 >= array2.Length)
                            {
                                int num21 = num7 * 2 + 2;
                                byte[] array7 = new byte[num21];
                                Array.Copy(array2, array7, array2.Length);
                                array2 = array7;
                            }
                            array2[num7++] = (byte)(num12 >> 8);
                            array2[num7++] = (byte)(num12 & 255u);
                        }
                        // The match's first byte was consumed above; the other length-1 bytes are
                        // skipped here, each still inserted into the dictionary so later matches
                        // can start inside this one. Example: length 5 advances srcIdx four more
                        // times.
                        num15--;
                        num5 -= num15;
                        num10 = num15;
                        while (num10 > 0)
                        {
                            num10--;
                            num14 = (uint)src[srcIdx++];
                            num14 <<= 8;
                            num14 += src[srcIdx];
                            num12 = (uint)this.m_root[num14];
                            this.m_root[num14] = (ushort)k;
                            this.m_tree[k].Par = (uint)(~num14);
                            this.m_tree[k].Cil = (ushort)num12;
                            this.m_tree[k].Adr_idx = srcIdx;
                            // 32768 fails the < 4096 test, so the back link is set only when the
                            // key already had a chain.
                            if (num12 < 4096u)
                            {
                                this.m_tree[num12].Par = (uint)k;
                            }
                            k = (k + 1 & 4095);
                            this.deleteNode(k);
                        }
                    }
                }
            }
            // Sends the last bytes as literals; each BITSET0 closes a 0 slot for the byte just
            // written.
            while (num5 > 0)
            {
                if (num7 >= array2.Length)
                {
                    int newSize5 = num7 * 2 + 1;
                    byte[] array8 = new byte[newSize5];
                    Array.Copy(array2, array8, array2.Length);
                    array2 = array8;
                }
                array2[num7++] = src[srcIdx++];
                if (num7 >= array2.Length)
                {
                    int newSize6 = num7 * 2 + 1;
                    byte[] array9 = new byte[newSize6];
                    Array.Copy(array2, array9, array2.Length);
                    array2 = array9;
                }
                this.BITSET0(ref num3, array2, ref num8, ref num7, ref b);
                num5--;
            }
            // End marker: flag bits 1 then 0, followed by two zero bytes that decode reads as a
            // long value of 0.
            b += 1;
            if (num7 >= array2.Length)
            {
                int newSize7 = num7 * 2 + 1;
                byte[] array10 = new byte[newSize7];
                Array.Copy(array2, array10, array2.Length);
                array2 = array10;
            }
            this.BITSET0(ref num3, array2, ref num8, ref num7, ref b);
            if (num7 + 3 >= array2.Length)
            {
                int newSize8 = num7 * 2 + 3;
                byte[] array11 = new byte[newSize8];
                Array.Copy(array2, array11, array2.Length);
                array2 = array11;
            }
            // Flushes the partly filled flag byte, shifting the open slot up to its bit position
            // so slot order stays MSB-first.
            array2[num8] = (byte)(b << num3);
            array2[num7++] = 0;
            array2[num7++] = 0;
            num6 = num7 - num9;
            byte[] array12 = new byte[num6 + 4];
            // Header: original length as four big-endian bytes.
            array12[0] = (byte)(num4 >> 24 & 255);
            array12[1] = (byte)(num4 >> 16 & 255);
            array12[2] = (byte)(num4 >> 8 & 255);
            array12[3] = (byte)(num4 & 255);
            Array.Copy(array2, 0, array12, 4, num6);
            return array12;
        }

        /// <summary>
        /// Reverses encode. Returns null for a null or short input, a declared length of 0, or a
        /// length above 129 times the payload, since a 2-byte short token yields at most 258 bytes.
        /// It also returns null on any read past the payload, write past the declared length, or
        /// reference before the output's start.
        /// </summary>
        public byte[] decode(byte[] src)
        {
            if (src == null)
            {
                return null;
            }
            if (src.Length < 4)
            {
                return null;
            }
            int num = src.Length - 4;
            int num2 = (int)src[0] << 24 | (int)src[1] << 16 | (int)src[2] << 8 | (int)src[3];
            if (num2 < 0)
            {
                return null;
            }
            if (num2 == 0)
            {
                return null;
            }
            if ((long)num2 > (long)num * 129L)
            {
                return null;
            }
            byte[] array = new byte[num2];
            int num3 = 4;
            int num4 = num3;
            int num5 = 0;
            int num6 = num5;
            // num7 holds the current flag byte plus a marker at bit 23; after eight shifts the
            // marker reaches bit 31, the value turns negative and the next flag byte is loaded.
            int num7 = -1;
            for (; ; )
            {
                if (num7 < 0)
                {
                    if (num4 - num3 >= num)
                    {
                        return null;
                    }
                    num7 = (int)(src[num4++] | 8388608);
                }
                num7 <<= 1;
                // Bit 8 is the flag bit just shifted out of the byte, so bits are read MSB-first.
                if ((num7 & 256) == 0)
                {
                    if (num4 - num3 >= num)
                    {
                        return null;
                    }
                    if (num6 - num5 >= num2)
                    {
                        return null;
                    }
                    array[num6++] = src[num4++];
                }
                else
                {
                    int num8 = num6;
                    int num9;
                    if (num7 < 0)
                    {
                        if (num4 - num3 >= num)
                        {
                            return null;
                        }
                        num7 = (int)(src[num4++] | 8388608);
                    }
                    num7 <<= 1;
                    // Second bit 1: short token with one distance byte and one length byte.
                    if ((num7 & 256) != 0)
                    {
                        if (num4 - num3 + 1 >= num)
                        {
                            return null;
                        }
                        int num10 = (int)src[num4];
                        num8 -= num10;
                        if (num8 < num5)
                        {
                            return null;
                        }
                        num9 = 3 + (int)src[num4 + 1];
                        num4 += 2;
                        // Distance 1 is a run of the previous byte, filled directly; the result
                        // equals the general copy.
                        if (num10 == 1)
                        {
                            byte value = array[num8];
                            while (num9 > 0)
                            {
                                if (num6 - num5 >= num2)
                                {
                                    return null;
                                }
                                array[num6++] = value;
                                num9--;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        if (num4 - num3 + 1 >= num)
                        {
                            return null;
                        }
                        num9 = (int)src[num4];
                        num9 <<= 8;
                        num9 += (int)src[num4 + 1];
                        num4 += 2;
                        // A long value of 0 is encode's end marker; the array of the declared
                        // length is returned.
                        if (num9 == 0)
                        {
                            break;
                        }
                        num8 -= num9 >> 4;
                        if (num8 < num5)
                        {
                            return null;
                        }
                        num9 = 3 + (num9 & 15);
                    }
                    // Copies forward one byte at a time so overlapping references repeat data:
                    // distance 2, length 6 after "ab" gives "ababab".
                    while (num9 > 0)
                    {
                        if (num6 - num5 >= num2)
                        {
                            return null;
                        }
                        array[num6++] = array[num8++];
                        num9--;
                    }
                }
            }
            return array;
        }
    }
}
