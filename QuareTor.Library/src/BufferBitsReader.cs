/*
 * Reads fields of 1 to 8 bits from a byte array, most significant bit first, tracking a byte index
 * and a bit index within that byte; a field may cross into the next byte.
 */
namespace QuareTor.Library
{
	public class BufferBitsReader
	{
		private byte[] m_array;

		private int m_currentByte = 0;
		private int m_currentBit = 0;
		/// <summary>
		/// Entry k has its lowest k + 1 bits set, so a width is looked up at width - 1.
		/// </summary>
		private byte[] m_maskArray;

		public BufferBitsReader(byte[] byteArray, int startBit)
		{
			m_array = byteArray;

			m_currentByte = startBit / 8;
			m_currentBit = startBit % 8;

			m_maskArray = new byte[8];
			m_maskArray[0] = 1;
			m_maskArray[1] = 3;
			m_maskArray[2] = 7;
			m_maskArray[3] = 15;
			m_maskArray[4] = 31;
			m_maskArray[5] = 63;
			m_maskArray[6] = 127;
			m_maskArray[7] = 255;
		}

		public int GetBits(int numOfBits)
		{
			if (m_currentByte * 8 + m_currentBit + numOfBits > m_array.Length * 8)
			{
				return -1;
			}

			if (numOfBits < 1 || numOfBits > 8)
			{
				return -1;
			}

			int retval;

			int temp = 8 - m_currentBit - numOfBits;
			// The field crosses a byte boundary: with bit index 6 and 4 bits, the low 2 bits of
			// this byte are joined above the top 2 bits of the next byte.
			if (8 - m_currentBit - numOfBits < 0)
			{
				int y = 8 - m_currentBit;
				int tt1 = m_array[m_currentByte] & m_maskArray[y - 1];
				int tt2 = (m_array[m_currentByte + 1] >> (8 - (numOfBits - y))) & m_maskArray[numOfBits - y - 1];
				retval = (tt1 << numOfBits - y) + tt2;
			}
			else
			{
				retval = (m_array[m_currentByte] >> temp) & m_maskArray[numOfBits - 1];
			}

			m_currentBit += numOfBits;
			// The index grows by at most 7 + 8 = 15, so one subtraction keeps it within 0 to 7.
			if (m_currentBit > 7)
			{
				m_currentBit -= 8;
				m_currentByte++;
			}
			return retval;
		}
	}
}
