/*
 * Presentation graphics epoch tied to a parent object, holding two independent ordered ArrayLists
 * of boxed long ids: one for display sets and one for windows. Add methods append, Get methods
 * return the live list, and Set methods replace the list with the caller's object.
 */
using System.Collections;

namespace QuareTor.Database
{
	public class DbPgEpoch : DbAssetSubordinate
	{
		protected ArrayList m_displaySetIdList;
		protected ArrayList m_windowIdList;
		
		public	DbPgEpoch() : base((byte)DbDataObjectType.PG_EPOCH)
		{
			this.m_displaySetIdList = new ArrayList();
			this.m_windowIdList = new ArrayList();
		}

		public void AddDisplaySetIdList(long displaySetId)
		{
			this.m_displaySetIdList.Add(displaySetId);
		}
		
		public ArrayList GetDisplaySetIdList()
		{
			return this.m_displaySetIdList;
		}
		
		public void SetDisplaySetIdList(ArrayList displaySetIdList)
		{
			m_displaySetIdList = displaySetIdList;
		}
		
		public void AddWindowIdList(long windowId)
		{
			this.m_windowIdList.Add(windowId);
		}
		
		public ArrayList GetWindowIdList()
		{
			return this.m_windowIdList;
		}
		
		public void SetWindowIdList(ArrayList windowIdList)
		{
			m_windowIdList = windowIdList;
		}
	}
}
