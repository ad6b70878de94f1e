/*
 * Reads and writes unsigned bit fields of up to 64 bits in a byte array. Bits are numbered from
 * the most significant bit of byte 0, so a field's first bit is its most significant. Constructors
 * either share a caller's array, copy part of one, or store an integer as big-endian bytes. The
 * cursor methods add a fixed skip to a variable start, read or write at that position, and then
 * advance only the variable part, so repeated GetValue(size) or SetValue(value, size) calls walk
 * through the data in order. SetValue feeds its value through a second instance that reads the
 * value's low bits in order.
 */
using System;

namespace QuareTor.Library.ODS
{
    /// <summary>
    ///  ビット単位のデータアクセスを行うクラス
    ///  1byte 単位での配列にをするが、ビット単位でのindexでのアクセスを可能にする
    /// </summary>
    public class CBitAccess
    {
        /// <summary>
        /// Entry n masks the low n bits, for n from 0 to 8; for example, entry 3 is 0x07. Used to
        /// keep the tail of a start byte and the head of an end byte.
        /// </summary>
        private Byte[] m_bBitMaskTable = { 0, 0x01, 0x03, 0x07, 0x0F, 0x1F, 0x3F, 0x7F, 0xFF };
        /// <summary>
        /// Row k, column s masks k+1 bits starting at bit s counted from the top of a byte; for
        /// example, row 2, column 1 is 0x70. Where a field would pass the byte end, the entry holds
        /// only the bits that fit, and those entries are only reached for fields that stay within
        /// the byte or start at column 0.
        /// </summary>
        private Byte[,] m_bSetMaskTable = { {0x80,0x40,0x20,0x10,0x08,0x04,0x02,0x01},
                                            {0xC0,0x60,0x30,0x18,0x0C,0x06,0x03,0x01},
                                            {0xE0,0x70,0x38,0x1C,0x0E,0x07,0x03,0x01},
                                            {0xF0,0x78,0x3C,0x1E,0x0F,0x07,0x03,0x01},
                                            {0xF8,0x7C,0x3E,0x1F,0x0F,0x07,0x03,0x01},
                                            {0xFC,0x7E,0x3F,0x1F,0x0F,0x07,0x03,0x01},
                                            {0xFE,0x7F,0x3F,0x1F,0x0F,0x07,0x03,0x01},
                                            {0xFF,0x7F,0x3F,0x1F,0x0F,0x07,0x03,0x01} };

        /// <summary>
        /// Shared by reference when passed to the single-array constructor or to Init, so SetValue
        /// and Copy change the caller's array.
        /// </summary>
        Byte[] m_pSrcData;

        /// <summary>
        /// Variable part of the cursor position, in bits; advanced by each cursor read, cursor
        /// write and Copy.
        /// </summary>
        int m_iStartBit;            //read bit
        /// <summary>
        /// Bits added to every cursor position and never advanced; Init sets it to a byte offset
        /// times 8.
        /// </summary>
        int m_iFixedStartBit;       // 固定読み飛ばし

        public CBitAccess()
        {
            m_pSrcData = null;

            m_iStartBit = 0;
            m_iFixedStartBit = 0;
        }

        /// <summary>
        /// バイト列を参照してBitAccessオブジェクトを初期化
        /// </summary>
        /// <param name="pData">元データの参照</param>
        public CBitAccess(Byte[] pData)
        {
            // The array is referenced, not copied, so later writes go to the caller's buffer.
            m_pSrcData = pData;

            m_iStartBit = 0;
            m_iFixedStartBit = 0;
        }

        /// <summary>
        /// バイト列からBitAccessオブジェクトを初期化
        /// </summary>
        /// <param name="pData">初期化データ</param>
        /// <param name="iSize">初期化データのバイトサイズ</param>
        public CBitAccess(Byte[] pData, Int32 iSize)
        {
            // Copies only the first iSize bytes; a pData shorter than iSize throws
            // IndexOutOfRangeException.
            m_pSrcData = new Byte[iSize];

            for (Int32 i = 0; i < iSize; i++)
            {
                m_pSrcData[i] = pData[i];
            }

            m_iStartBit = 0;
            m_iFixedStartBit = 0;
        }

        /// <summary>
        /// U64からBitAccessオブジェクトを初期化
        /// </summary>
        /// <param name="ulSrcData">初期化データ</param>
        public CBitAccess(UInt64 ulSrcData)
        {
            m_pSrcData = new Byte[8];

            for (Int32 i = 0; i < 8; i++)
            {
                // Byte 0 takes the top eight bits, so 0x0102030405060708 is stored as 01 02 … 08
                // and bit 0 is the value's most significant bit.
                m_pSrcData[i] = Convert.ToByte((ulSrcData >> ((7 - i) * 8)) & 0xFF);
            }

            m_iStartBit = 0;
            m_iFixedStartBit = 0;
        }

        /// <summary>
        /// U32からBitAccessオブジェクトを初期化
        /// </summary>
        /// <param name="uiSrcData">初期化データ</param>
        public CBitAccess(UInt32 uiSrcData)
        {
            m_pSrcData = new Byte[4];

            for (Int32 i = 0; i < 4; i++)
            {
                // Same big-endian layout as the 64-bit constructor, over four bytes.
                m_pSrcData[i] = Convert.ToByte((uiSrcData >> ((3 - i) * 8)) & 0xFF);
            }

            m_iStartBit = 0;
            m_iFixedStartBit = 0;
        }

        /// <summary>
        /// U16からBitAccessオブジェクトを初期化
        /// </summary>
        /// <param name="usSrcData">初期化データ</param>
        public CBitAccess(UInt16 usSrcData)
        {
            m_pSrcData = new Byte[2];

            for (Int32 i = 0; i < 2; i++)
            {
                // Same big-endian layout, over two bytes.
                m_pSrcData[i] = Convert.ToByte((usSrcData >> ((1 - i) * 8)) & 0xFF);
            }

            m_iStartBit = 0;
            m_iFixedStartBit = 0;
        }

        /// <summary>
        /// U8からBitAccessオブジェクトを初期化
        /// </summary>
        /// <param name="bSrcData">初期化データ</param>
        public CBitAccess(Byte bSrcData)
        {
            m_pSrcData = new Byte[1];
            m_pSrcData[0] = bSrcData;

            m_iStartBit = 0;
            m_iFixedStartBit = 0;
        }

        /// <summary>
        /// 固定読み飛ばし数をセット
        /// </summary>
        public void SetFixedStartBit(Int32 iFixedStartBit)
        {
            m_iFixedStartBit = iFixedStartBit;
        }


        /// <summary>
        /// 読み込み可変開始ビット位置をセット。
        /// </summary>
        public void SetStartBit(Int32 iStartBit)
        {
            m_iStartBit = iStartBit;
        }

        /// <summary>
        /// 読み込み開始ビット位置を取得
        /// </summary>
        public Int32 GetStartBit()
        {
            // Returns the absolute position including the fixed skip, while SetStartBit sets only
            // the variable part, so passing this result back to SetStartBit adds the skip twice.
            return (m_iStartBit + m_iFixedStartBit);
        }

        /// <summary>
        /// gets the start address
        /// </summary>
        /// <returns>Starting address to be operated</returns>
        public Byte[] GetSrc()
        {
            return m_pSrcData;
        }

        /// <summary>
        /// Add start offset
        /// </summary>
        public void AddStartBit(int iCount)
        {
            m_iStartBit += iCount;
        }

        /// <summary>
        /// ビットフィールドタイプでビット情報を解析
        /// </summary>
        /// <param name="iStart">開始ビット</param>
        /// <param name="iSize">操作するビット数</param>
        public UInt64 GetValue(Int32 iStart, Int32 iSize)
        {
            UInt64 ulRetMask = 0;
            UInt64 ulVal;

            Int32 iStartByte = iStart >> 3; //iStart/8
            Int32 iStartBit = iStart & 7;   //iStart%8

            Int32 iEndByte = (iStart + iSize) >> 3;//(iStart+iSize)/8
            Int32 iEndBit = (iStart + iSize) & 7;  //(iStart+iSize)%8

            ulVal = m_pSrcData[iStartByte];

            // Worked case: iStart 4 and iSize 8 on bytes 0xAB 0xCD. The field passes the byte end,
            // so the offset is 0. The start byte gives 0xAB & 0x0F = 0x0B, and no whole middle
            // bytes follow. The end step shifts in the top 4 bits of 0xCD, giving 0xBC.
            Int32 iOffset = (((iStartBit + iSize) >= 8) ? 0 : (8 - (iStartBit + iSize)));

            if (iOffset == 0)
            {
                ulRetMask = (ulVal & m_bBitMaskTable[8 - iStartBit]);
            }
            else
            {
                // The field lies inside one byte: drop the bits below it and keep iSize bits. For
                // example, iStart 2 and iSize 3 on 0xAB gives (0xAB >> 3) & 0x07 = 5.
                ulRetMask = (((ulVal >> iOffset) & m_bBitMaskTable[iSize]));
            }



            // Whole bytes strictly between the start byte and the end byte are appended eight bits
            // at a time.
            for (Int32 i = iStartByte + 1; i < iEndByte; i++)
            {
                ulRetMask = (ulRetMask << 8);
                ulVal = (UInt64)(m_pSrcData[i] & 0xFF);
                ulRetMask |= ulVal;
            }

            // When the field ends exactly on a byte boundary, the end byte is not read, so a field
            // ending at the last bit of the array does not index past it.
            if ((iEndByte > iStartByte) && (iEndBit > 0))
            {
                ulRetMask <<= iEndBit;
                ulVal = m_pSrcData[iEndByte];
                ulRetMask |= ((ulVal >> (8 - iEndBit)) & m_bBitMaskTable[iEndBit]);
            }

            return ulRetMask;
        }

        /// <summary>
        /// ビットフィールドタイプでビット情報を解析
        /// ※m_iStartBitから自動的にシフトしながら取得して、m_iStartBitをインクリメントする
        /// </summary>
        /// <param name="iSize">操作するビット数</param>
        public UInt64 GetValue(Int32 iSize)
        {
            UInt64 ulRetMask;

            // Reads at the fixed skip plus the variable start; only the variable part advances, so
            // the skip applies again to the next read.
            ulRetMask = GetValue((m_iFixedStartBit + m_iStartBit), iSize);

            m_iStartBit += iSize;

            return ulRetMask;
        }


        /// <summary>
        /// Writes the low iSize bits of ulSrcData into the field that starts at bit iStart, leaving
        /// bits outside the field unchanged. For example, iStart 4, value 0xBC and size 8 on bytes
        /// 00 00 gives 0B C0.
        /// </summary>
        public void SetValue(Int32 iStart, UInt64 ulSrcData, int iSize)
        {
            CBitAccess tmp = new CBitAccess(ulSrcData);

            Int32 iStartByte = iStart >> 3; //iStart/8
            Int32 iStartBit = iStart & 7;   //iStart%8

            Int32 iEndByte = (iStart + iSize) >> 3;//(iStart+iSize)/8
            Int32 iEndBit = (iStart + iSize) & 7;  //(iStart+iSize)%8

            // tmp holds the value as eight big-endian bytes. Starting its cursor at bit 64 - iSize
            // makes its reads yield the value's low iSize bits from most to least significant, the
            // order in which they are written below.
            tmp.SetStartBit(64 - iSize);

            int iOffset = (((iStartBit + iSize) >= 8) ? 0 : (8 - (iStartBit + iSize)));

            if (iOffset == 0)
            {
                Int32 iSet = 8 - iStartBit;
                // The field reaches or passes the byte end: clear the low iSet bits and fill them
                // with the value's first iSet bits.
                m_pSrcData[iStartByte] = (Byte)((m_pSrcData[iStartByte] & ~m_bBitMaskTable[iSet]) | (Byte)tmp.GetValue(iSet));
            }
            else
            {
                // The field fits inside the byte: clear its bits with the row iSize-1, column
                // iStartBit mask, then place the value shifted up past the unused low bits.
                m_pSrcData[iStartByte] = (Byte)((m_pSrcData[iStartByte] & ~m_bSetMaskTable[iSize - 1, iStartBit]) | (Byte)(tmp.GetValue(iSize) << iOffset));
            }

            for (Int32 i = iStartByte + 1; i < iEndByte; i++)
            {
                // Middle bytes are replaced whole by the next eight bits of the value.
                m_pSrcData[i] = (Byte)tmp.GetValue(8);
            }

            if ((iEndByte > iStartByte) && (iEndBit > 0))
            {
                // Row iEndBit-1, column 0 masks the top iEndBit bits. The value's last iEndBit
                // bits are shifted into them, and the end byte's lower bits are kept.
                m_pSrcData[iEndByte] = (Byte)((m_pSrcData[iEndByte] & ~m_bSetMaskTable[iEndBit - 1, 0]) | (Byte)(tmp.GetValue(iEndBit) << (8 - iEndBit)));
            }
        }

        public void SetValue(UInt64 ulSrcData, int iSize)
        {
            // Writes at the same absolute position that the cursor GetValue reads, then advances
            // only the variable part by iSize.
            SetValue((m_iFixedStartBit + m_iStartBit), ulSrcData, iSize);

            m_iStartBit += iSize;
        }
        public void Copy(Byte[] srcData, Int32 srcDataOffset, int iSize)
        {
            // The cursor bit position becomes a byte index by dropping its low three bits, so the
            // copy always starts on a byte boundary.
            int iStart = (m_iFixedStartBit + m_iStartBit) >> 3;

            System.Array.Copy(srcData, srcDataOffset, m_pSrcData, iStart, iSize);

            // iSize counts bytes here, so the cursor moves by eight bits per byte copied.
            m_iStartBit += iSize * 8;

        }

        /// <summary>
        /// Rebinds to pData without copying and resets the variable position. offset is in bytes,
        /// so offset 3 makes every cursor access start at bit 24.
        /// </summary>
        public void Init(Byte[] pData, Int32 offset)
        {
            m_pSrcData = pData;

            m_iStartBit = 0;
            m_iFixedStartBit = offset * 8;
        }
    }
}
