/// <summary>
/// Reads and writes bit fields of up to 64 bits in a byte buffer, most significant bit first. The
/// buffer is the given array held by reference, a copy of its first iSize bytes, or a big-endian
/// image of an integer. The sequential overloads use a cursor made of a fixed base plus a movable
/// start bit, and they advance only the movable part; the positional overloads take an absolute bit
/// index. SetValue wraps the value in its own CBitAccess so it reads the value's bits in the same
/// order it writes them.
/// </summary>
public class CBitAccess
{
	private byte[] m_pSrcData;
	private int m_iStartBit;
	private int m_iFixedStartBit;
	
	/// <summary>
	/// Entry n masks the lowest n bits, for n from 0 to 8.
	/// </summary>
	private byte[] m_bBitMaskTable = new byte[]
	{
		0, 1, 3, 7, 15, 31, 63, 127, 255,
	};

	/// <summary>
	/// Row s - 1, column c gives s bits starting c bits below the top of a byte; row 2, column 3 is
	/// 28, covering bits 3 to 5. SetValue uses it only when a field fits inside one byte, and
	/// column 0 for the top bits of a field's last byte.
	/// </summary>
	private byte[,] m_bSetMaskTable = new byte[8,8]
	{
		{ 128, 64, 32, 16, 8,  4, 2, 1 },
		{ 192, 96, 48, 24, 12, 6, 3, 1 },
		{ 224, 112, 56, 28, 14, 7, 3, 1, },
		{ 240, 120, 60, 30, 15, 7, 3, 1,},
		{ 248, 124, 62, 31, 15, 7, 3, 1,},
		{ 252, 126, 63, 31, 15, 7, 3, 1, },
		{ 254, 127, 63, 31, 15, 7, 3, 1,}, 
		{ 255, 127, 63, 31, 15, 7, 3, 1, },
	}; 
		

	public CBitAccess(byte[] pData)
	{
		m_pSrcData = pData;
		m_iStartBit = 0;
		m_iFixedStartBit = 0;
	}

	public CBitAccess(byte[] pData, int iSize)
	{
		int idx;
		m_pSrcData = new byte[iSize];
		for (idx = 0; idx < iSize; idx++)
		{
			m_pSrcData[idx] = pData[idx];
		}
		m_iStartBit = 0;
		m_iFixedStartBit = 0;
	}

	public CBitAccess(ulong ulSrcData)
	{
		int idx;

		m_pSrcData = new byte[8];

		for (idx = 0; idx < 8; idx++)
		{
			// The most significant byte goes first, so bit 0 of the buffer is bit 63 of the value.
			m_pSrcData[idx] = (byte)((ulSrcData >> ((7 - idx) * 8)) & 0xff);
		}
		m_iStartBit = 0;
		m_iFixedStartBit = 0;
	}

	public CBitAccess(uint uiSrcData)
	{
		int idx;

		m_pSrcData = new byte[4];

		for (idx = 0; idx < 4; idx++)
		{
			m_pSrcData[idx] = (byte)((uiSrcData >> ((3 - idx) * 8)) & 0xff);
		}
		m_iStartBit = 0;
		m_iFixedStartBit = 0;
	}

	public CBitAccess(ushort usSrcData)
	{
		int idx;

		m_pSrcData = new byte[2];

		for (idx = 0; idx < 2; idx++)
		{
			m_pSrcData[idx] = (byte)((usSrcData >> ((1 - idx) * 8)) & 0xff);
		}
		m_iStartBit = 0;
		m_iFixedStartBit = 0;
	}

	public CBitAccess(byte bSrcData)
	{
		m_pSrcData = new byte[1];

		m_pSrcData[0] = bSrcData;
		m_iStartBit = 0;
		m_iFixedStartBit = 0;
	}

	public void SetFixedStartBit(int iFixedStartBit)
	{
		m_iFixedStartBit = iFixedStartBit;
	}

	public void SetStartBit(int iStartBit)
	{
		m_iStartBit = iStartBit;
	}

	public int GetStartBit()
	{
		return m_iStartBit + m_iFixedStartBit;
	}

	public byte[] GetSrc()
	{
		return m_pSrcData;
	}

	public void AddStartBit(int iCount)
	{
		m_iStartBit = m_iStartBit + iCount;
	}

	public ulong GetValue(int iStart, int iSize)
	{
		ulong ulValue = 0;
		ulong ulCurrSrcData;

		// With iStart 5 and iSize 12, the field takes the low 3 bits of byte 0, all of byte 1 in
		// the loop and the top bit of byte 2: 3 + 8 + 1 = 12 bits.
		int idxCurrSrcData = iStart / 8;
		int iCurrSrcDataStart = iStart % 8;
		int idxNextSrcData = (iStart + iSize) / 8;
		int iNextSrcDataEnd = (iStart + iSize) % 8;

		ulCurrSrcData = (ulong)m_pSrcData[idxCurrSrcData] & 0xff;

		// Zero when the field reaches the end of its first byte; otherwise the number of bits left
		// below the field in that byte.
		int iCurrShiftCount = iCurrSrcDataStart + iSize >= 8 ? 0 : 8 - (iCurrSrcDataStart + iSize);

		if (iCurrShiftCount == 0)
		{
			ulValue = ulCurrSrcData & m_bBitMaskTable[8 - iCurrSrcDataStart];
		}
		else
		{
			ulValue = (ulCurrSrcData >> iCurrShiftCount) & m_bBitMaskTable[iSize];
		}

		for (int i = idxCurrSrcData + 1; i < idxNextSrcData; i++)
		{
			ulValue = ulValue << 8;
			ulCurrSrcData = (ulong)(m_pSrcData[i] & 0xff);
			ulValue = ulValue | ulCurrSrcData;
		}

		// Skipped when the field ends exactly on a byte boundary, so the following byte is not
		// read.
		if (idxNextSrcData > idxCurrSrcData && iNextSrcDataEnd > 0)
		{
			ulValue = ulValue << iNextSrcDataEnd;
			ulCurrSrcData = (ulong)(m_pSrcData[idxNextSrcData] & 0xff);
			ulValue = ulValue | ((ulCurrSrcData >> (8-iNextSrcDataEnd)) & m_bBitMaskTable[iNextSrcDataEnd]);
		}

		return ulValue;
	}

	public ulong GetValue(int iSize)
	{
		// Reads at the fixed base plus the start bit, then moves only the start bit.
		ulong data = GetValue(m_iFixedStartBit + m_iStartBit, iSize);
		m_iStartBit += iSize;
		return data;
	}

	public void SetValue(int iStart, ulong ulSrcData, int iSize)
	{
		CBitAccess localBitAccess = new CBitAccess(ulSrcData);
		byte temp;

		int idxCurrSrcData = iStart / 8;
		int iCurrSrcDataStart = iStart % 8;
		int idxNextSrcData = (iStart + iSize) / 8;
		int iNextSrcDataEnd = (iStart + iSize) % 8;

		// Starting 64 - iSize bits into the value's 8-byte image makes later reads return its low
		// iSize bits in order; any higher bits of ulSrcData are ignored.
		localBitAccess.SetStartBit(64 - iSize);

		// calculate next.
		int iNextShiftCount = (iCurrSrcDataStart + iSize) >= 8 ? 0 : (8 - (iCurrSrcDataStart + iSize));


		if (iNextShiftCount == 0)
		{
			int iCurrLen = 8 - iCurrSrcDataStart;
			temp = (byte)(m_pSrcData[idxCurrSrcData] & ~m_bBitMaskTable[iCurrLen]);
			m_pSrcData[idxCurrSrcData] = (byte)(temp | localBitAccess.GetValue(iCurrLen));
		}
		else
		{
			// The field fits in this byte: with iStart 2 and iSize 3, mask 56 clears bits 2 to 4,
			// and the 3 value bits are shifted up by 8 - 5 = 3 into place.
			temp = (byte)(m_pSrcData[idxCurrSrcData] & ~m_bSetMaskTable[iSize-1,iCurrSrcDataStart]);
			m_pSrcData[idxCurrSrcData] = (byte)(temp | (byte)(localBitAccess.GetValue(iSize) << iNextShiftCount));

		}

		for (int i = idxCurrSrcData + 1; i < idxNextSrcData; i++)
		{
			m_pSrcData[i] = (byte)localBitAccess.GetValue(8);
		}

		if (idxNextSrcData > idxCurrSrcData && iNextSrcDataEnd > 0)
		{
			// Clears and refills only the top iNextSrcDataEnd bits of the last byte, keeping the
			// bits after the field.
			m_pSrcData[idxNextSrcData] = (byte)(m_pSrcData[idxNextSrcData] & ~m_bSetMaskTable[iNextSrcDataEnd - 1, 0]);
			m_pSrcData[idxNextSrcData] = (byte)(m_pSrcData[idxNextSrcData] | ((byte)localBitAccess.GetValue(iNextSrcDataEnd) << (8 - iNextSrcDataEnd)));
		}
	}

	public void SetValue(ulong ulSrcData, int iSize)
	{
		// Writes at the fixed base plus the start bit, then advances only the start bit.
		SetValue(m_iFixedStartBit + m_iStartBit, ulSrcData, iSize);
		m_iStartBit += iSize;
	}
}
