/*
 * Roots the metadata tree: one DiscInfo for the whole disc and an ordered list of TitleInfo
 * entries, one per title, addressed by index.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Root...
	/// Name : Metadata Authoring Tool For DiscLib
	/// </summary>
	public class DiscLib
	{
		protected DiscInfo m_discInfo;
		protected ArrayList m_titleInfo;

		public DiscLib()
		{
			m_discInfo = null;
			m_titleInfo = new ArrayList();
		}

		public DiscInfo GetDiscInfo()
		{
			return m_discInfo;
		}

		public void SetDiscInfo(DiscInfo discInfo)
		{
			m_discInfo = discInfo;
		}

		public ArrayList GetTitleInfo()
		{
			return m_titleInfo;
		}

		public bool SetTitleInfo(TitleInfo titleInfo)
		{
			// Appends only while the list holds 1001 entries or fewer, so this method can grow it
			// to 1002.
			if(m_titleInfo.Count > 1001) return false;
			m_titleInfo.Add(titleInfo);
			return true;
		}

		public bool UpdateTitleInfo(TitleInfo titleInfo, int idx)
		{
			// Removing and then inserting at the same index replaces the entry in place; an idx
			// outside 0..Count-1 throws from RemoveAt before the list changes.
			m_titleInfo.RemoveAt(idx);
			m_titleInfo.Insert(idx, titleInfo);
			return true;
		}

		public bool InsertTitleInfo(TitleInfo titleInfo, int idx)
		{
			m_titleInfo.Insert(idx, titleInfo);
			return true;
		}

		public bool RemoveTitleInfo(int idx)
		{
			m_titleInfo.RemoveAt(idx);
			return true;
		}
	}
}
