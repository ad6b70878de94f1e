/*
 * Holds two 16-bit IDs, a start address and a length for one entry that ExtensionData collects.
 * Each value has a flag recording whether its setter was called. The flags start false, and each
 * setter turns its own flag on for good.
 */
using System;

namespace QuareTor.Xml.MuxMaker {
public class ExtDataEntries
{
	protected UInt16 m_id1;

	protected UInt16 m_id2;

	protected uint m_extDataStartAdress;

	protected uint m_extDataLength;

	/// <summary>
	/// These flags let a caller tell a value left at the default of zero from one set to zero on
	/// purpose. No method ever clears them.
	/// </summary>
	protected bool m_id1Flg;

	protected bool m_id2Flg;

	protected bool m_extDataStartAdressFlg;

	protected bool m_extDataLengthFlg;

	public ExtDataEntries()
	{
			m_id1Flg = false;
			m_id2Flg = false;
			m_extDataStartAdressFlg = false;
			m_extDataLengthFlg = false;
	}

	public void SetId1(UInt16 id1)
	{
			m_id1 = id1;
			m_id1Flg = true;
	}

	public UInt16 GetId1()
	{
			return (m_id1);
	}

	public bool IsId1Flg()
	{
			return m_id1Flg;
	}

	public void SetId2(UInt16 id2)
	{
			m_id2 = id2;
			m_id2Flg = true;
	}

	public UInt16 GetId2()
	{
			return (m_id2);
	}

	public bool IsId2Flg()
	{
			return m_id2Flg;
	}

	public void SetExtDataStartAdress(uint extDataStartAdress)
	{
			m_extDataStartAdress = extDataStartAdress;
			m_extDataStartAdressFlg = true;
	}

	public uint GetExtDataStartAdress()
	{
			return (m_extDataStartAdress);
	}

	public bool IsExtDataStartAdressFlg()
	{
			return m_extDataStartAdressFlg;
	}

	public void SetExtDataLength(uint extDataLength)
	{
			m_extDataLength = extDataLength;
			m_extDataLengthFlg = true;
	}

	public uint GetExtDataLength()
	{
			return (m_extDataLength);
	}

	public bool IsExtDataLengthFlg()
	{
			return m_extDataLengthFlg;
	}

}
}
