/*
 * Reads fields of up to 32 bits from a byte array, most significant bit first. It loads the bytes
 * a field covers into a 32-bit window, masks the field and shifts it down to bit 0.
 */
using System;

namespace QuareTor.Library
{
	public class BufferBitsReader32
	{
		private byte[] m_array;

		private int m_currentByteIndex = 0;
		private int m_currentBitIndex = 0;

		public BufferBitsReader32(byte[] byteArray, int startBit)
		{
			m_array = byteArray;

			m_currentByteIndex = startBit / 8;
			m_currentBitIndex = startBit % 8;
		}

		public uint GetBits(int numOfBits)
		{
			if (numOfBits > 32)
			{
				return 0;
			}

			// A field that spans five bytes is read as two smaller fields.
			if (numOfBits + m_currentBitIndex > 32)
			{
				uint high = GetBits(numOfBits - 8);
				return (high << 8) | GetBits(8);
			}

			uint temp;

			uint currentByteValue = 0;
			// Places the bytes big-endian in the window; bit index 3 with 10 bits loads (13 + 7) /
			// 8 = 2 bytes into the top 16 bits.
			for (temp = 0; temp < (numOfBits + m_currentBitIndex + 7) / 8; ++temp)
			{
				currentByteValue += (uint)m_array[m_currentByteIndex + temp] << ((3 - (int)temp) * 8);
			}

			int mod = m_currentBitIndex % 8;
			uint ret = currentByteValue & GetMask(numOfBits, mod);
			// Moves the field down to bit 0: in the example it shifts right by 32 - 13 = 19.
			ret >>= 32 - (mod + numOfBits);

			// In the example 13 bits advance one byte, and the bit index becomes 5.
			m_currentByteIndex += (m_currentBitIndex + numOfBits)/8;
			m_currentBitIndex = (m_currentBitIndex + numOfBits) % 8;
			return ret;
		}

		private uint GetMask(int bitSize, int startBitIndex)
		{
			// Makes bitSize set bits whose highest bit sits startBitIndex bits below bit 31.
			uint ret = UInt32.MaxValue >> (32 - bitSize);
			ret <<= 32 - (startBitIndex + bitSize);
			return ret;
		}
	}
}
