/*
 * Reads bit fields from a seekable stream, most significant bit first. The stream stays on the
 * byte holding the next unread bit, and m_bitOffset counts how many high bits of that byte are
 * already used. ReadBits advances this pair. ReadBytes and SeekBytes first drop the rest of a
 * partly read byte, and SeekBits skips forward by bits.
 */
using System.IO;

namespace QuareTor.Library
{
	public class BitsReader
	{
		private BinaryReader m_binaryReader;
		/// <summary>
		/// Bits already used in the current byte, 0 to 7, counted from its most significant bit.
		/// </summary>
		private int m_bitOffset;

		public BitsReader(Stream stream)
		{
			m_binaryReader = new BinaryReader(stream);
		}

		/// <summary>
		/// ビット単位読み込みをします。
		/// </summary>
		/// <param name="bitCount">読み込みをしたいビット数を指定します。</param>
		/// <returns>読み込みビット数が0未満、もしくは64より大きい値の場合は0を返します。</returns>
		public ulong ReadBits(int bitCount)
		{
			if (bitCount < 0 || bitCount > 64)
			{
				return 0;
			}

			byte[] byteArray;
			// Reads every byte the field touches: offset 3 with 7 bits covers bits 3 to 9, so (3 +
			// 7) / 8 + 1 = 2 bytes.
			if ((m_bitOffset + bitCount) % 8 == 0)
			{
				byteArray = m_binaryReader.ReadBytes((m_bitOffset + bitCount) / 8);
				// A short read means the stream ended inside the field, so nothing partial is
				// returned.
				if (byteArray.Length < (m_bitOffset + bitCount) / 8)
				{
					throw new EndOfStreamException();
				}
			}
			else
			{
				byteArray = m_binaryReader.ReadBytes((m_bitOffset + bitCount) / 8 + 1);
				if (byteArray.Length < (m_bitOffset + bitCount) / 8 + 1)
				{
					throw new EndOfStreamException();
				}
			}

			ulong value = 0;
			byte b = 0;
			for (int i = 0; i < byteArray.Length; i++)
			{
				b = byteArray[i];
				if (i == 0)
				{
					// Shifting left and then right inside a byte clears the high bits used by
					// earlier reads; offset 3 keeps the low 5 bits.
					b = (byte)((byte)(b << m_bitOffset) >> m_bitOffset);
				}
				if (i > 0 && i < byteArray.Length - 1)
				{
					value <<= 8;
				}
				if (i == byteArray.Length - 1)
				{
					if ((m_bitOffset + bitCount) % 8 == 0)
					{
						value <<= 8;
					}
					else
					{
						// In the example 3 + 7 = 10, so 10 % 8 = 2 bits of the last byte are kept
						// and its low 6 bits are dropped.
						b >>= 8 - (m_bitOffset + bitCount) % 8;
						value <<= (m_bitOffset + bitCount) % 8;
					}
				}
				value |= b;
			}

			if ((m_bitOffset + bitCount) % 8 != 0)
			{
				// Steps back so the partly read byte is read again by the next call; this is why
				// the stream must allow seeking.
				m_binaryReader.BaseStream.Seek(-1, SeekOrigin.Current);
			}
			m_bitOffset = (m_bitOffset + bitCount) % 8;

			return value;
		}

		/// <summary>
		/// byte(1byte) 単位での読み込みをします。
		/// </summary>
		public byte[] ReadBytes(int count)
		{
			// Skips the unread rest of a partly read byte so the copy starts on a byte boundary.
			if (m_bitOffset > 0)
			{
				m_bitOffset = 0;
				m_binaryReader.BaseStream.Seek(1, SeekOrigin.Current);
			}

			return m_binaryReader.ReadBytes(count);
		}

		public void SeekBytes(long offset, SeekOrigin origin)
		{
			if (m_bitOffset > 0)
			{
				m_bitOffset = 0;
				m_binaryReader.BaseStream.Seek(1, SeekOrigin.Current);
			}

			m_binaryReader.BaseStream.Seek(offset, origin);
		}

		public void SeekBits(int bitOffset)
		{
			// Negative amounts are ignored, so bit seeking only moves forward.
			if (bitOffset < 0)
			{
				return;
			}

			if (m_bitOffset + bitOffset < 8)
			{
				m_bitOffset += bitOffset;
				return;
			}

			// Offset 5 plus 6 bits is 11, so 1 byte is skipped and the offset becomes 3.
			m_binaryReader.BaseStream.Seek((m_bitOffset + bitOffset) / 8, SeekOrigin.Current);
			m_bitOffset = (m_bitOffset + bitOffset) % 8;
		}

		public long BytePosition
		{
			get
			{
				// While a byte is partly read, this is the position of that byte, because ReadBits
				// steps back onto it.
				return m_binaryReader.BaseStream.Position;
			}
		}

		public int BitPosition
		{
			get
			{
				return m_bitOffset;
			}
		}
	}
}
