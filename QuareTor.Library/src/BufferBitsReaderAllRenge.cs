/*
 * Reads bit fields most-significant bit first from a byte array, starting at a given bit. A byte
 * index and a bit index (0 to 7) are kept and advanced by GetBits and the seek methods, so
 * successive calls consume consecutive bits.
 */
using System;

namespace QuareTor.Library
{
    public class BufferBitsReaderAllRenge
    {
        byte[] m_array;
        int m_currentByteIndex = 0;
        int m_currentBitIndex = 0;

        public BufferBitsReaderAllRenge(byte[] byteArray, int startBit)
        {
            m_array = byteArray;
            m_currentByteIndex = (startBit / 8);
            m_currentBitIndex = (startBit % 8);
        }

        /// <summary>
        /// Each new bit becomes the lowest bit of the result; for byte 0xA5 read from bit 0,
        /// GetBits(3) gives binary 101, which is 5. Reading past the array end returns
        /// UInt32.MaxValue, with the position already moved past the bits read before that.
        /// </summary>
        public UInt32 GetBits(int numOfBits)
        {
            UInt32 tval = 0;

            try
            {
                for (int i = 0; i < numOfBits; i++)
                {
                    if (tval != 0)
                    {
                        tval <<= 1;
                    }
                    tval += (UInt32)((m_array[m_currentByteIndex] >> (7 - m_currentBitIndex)) & 0x01);

                    m_currentBitIndex++;
                    if (m_currentBitIndex >= 8)
                    {
                        m_currentByteIndex++;
                        m_currentBitIndex -= 8;
                    }

                }

            }
            catch
            {
                return UInt32.MaxValue;
            }
            return tval;
        }
        /// <summary>
        /// Also drops any partial bit position, so reading resumes at bit 0 of the target byte.
        /// </summary>
        public void SeekByte(UInt32 seek)
        {
            m_currentByteIndex += (int)seek;
            m_currentBitIndex = 0;
        }

        public void SeekBit(UInt32 seek)
        {
            m_currentBitIndex += (int)seek;
            while (m_currentBitIndex >= 8)
            {
                m_currentByteIndex++;
                m_currentBitIndex -= 8;
            }

        }

        public void GetSeek(ref UInt32 byteIndex, ref UInt32 bitIndex)
        {
            byteIndex = (UInt32)m_currentByteIndex;
            bitIndex = (UInt32)m_currentBitIndex;
        }
    }

}
