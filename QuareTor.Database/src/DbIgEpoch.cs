/*
 * Interactive graphics epoch tied to a parent object. It holds an ordered ArrayList of boxed long
 * display set ids that Add appends to and Set replaces by reference.
 */
using System.Collections;

namespace QuareTor.Database
{
	public class DbIgEpoch : DbAssetSubordinate
	{
		protected ArrayList m_displaySetIdList;
		
		public	DbIgEpoch() : base((byte)DbDataObjectType.IG_EPOCH)
		{
			this.m_displaySetIdList = new ArrayList();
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
	}
}
