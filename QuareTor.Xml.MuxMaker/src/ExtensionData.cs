/*
 * Stores a length and a data block start address, each with a set-flag that works as in
 * ExtDataEntries. It also keeps two lists that only grow: one of ExtDataEntries objects and one of
 * untyped data block objects. Items stay in the order they were added.
 */
using System;
using System.Collections;

namespace QuareTor.Xml.MuxMaker {
public class ExtensionData
{
	protected uint m_length;

	protected uint m_dataBlockStartAdress;

	protected ArrayList m_extDataEntriesList;

	protected ArrayList m_dataBlockList;

	protected bool m_lengthFlg;

	protected bool m_dataBlockStartAdressFlg;


	public ExtensionData()
	{
			m_extDataEntriesList = new ArrayList();
			m_dataBlockList = new ArrayList();
			m_lengthFlg = false;
			m_dataBlockStartAdressFlg = false;
	}

	public void SetLength(uint length)
	{
			m_length = length;
			m_lengthFlg = true;
	}

	public uint GetLength()
	{
			return (m_length);
	}

	public bool IsLengthFlg()
	{
			return m_lengthFlg;
	}

	public void SetDataBlockStartAdress(uint dataBlockStartAdress)
	{
			m_dataBlockStartAdress = dataBlockStartAdress;
			m_dataBlockStartAdressFlg = true;
	}

	public uint GetDataBlockStartAdress()
	{
			return (m_dataBlockStartAdress);
	}

	public bool IsDataBlockStartAdressFlg()
	{
			return m_dataBlockStartAdressFlg;
	}

	public void AddExtDataEntriesList(ExtDataEntries extDataEntries)
	{
			m_extDataEntriesList.Add(extDataEntries);
	}

	/// <summary>
	/// Returns the stored list itself, not a copy, so any change the caller makes shows up in this
	/// object.
	/// </summary>
	public ArrayList GetExtDataEntriesList()
	{
			return (m_extDataEntriesList);
	}

	public void AddDataBlockList(Object dataBlock)
	{
			m_dataBlockList.Add(dataBlock);
	}

	public ArrayList GetdataBlockList()
	{
			return (m_dataBlockList);
	}

}
}
