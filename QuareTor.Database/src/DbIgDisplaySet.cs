/*
 * Records one interactive graphics display set as the child of a parent object. It holds stream
 * and interface model bytes, composition and selection time-out PTS values, a user time-out, an
 * epoch flag, a PTS, and lists of page ids and palette ids. Scalar values pair with flags raised
 * by their setters, which tell an unset field from a real zero. The id lists start empty and grow
 * through the Add methods. A Set method swaps in the caller's list object itself, so later changes
 * made by either side are seen by both.
 */
using System.Collections;

namespace QuareTor.Database
{
	public class DbIgDisplaySet : DbAssetSubordinate
	{
		protected byte m_streamModel;
		protected byte m_userInterfaceModel;
		/// <summary>
		/// Time-out values use ulong, like m_pts, so none of them can hold a negative value.
		/// </summary>
		protected ulong m_compositionTimeOutPts;
		protected ulong m_selectionTimeOutPts;
		protected uint m_userTimeoutDuration;
		/// <summary>
		/// Holds boxed long page ids in insertion order. Duplicates are kept because Add does no
		/// check.
		/// </summary>
		protected ArrayList m_pageIdList;
		protected ArrayList m_paletteIdList;
		protected byte m_epochFlag;
		protected ulong m_pts;
		protected bool m_streamModelFlg;
		protected bool m_userInterfaceModelFlg;
		protected bool m_compositionTimeOutPtsFlg;
		protected bool m_selectionTimeOutPtsFlg;
		protected bool m_userTimeoutDurationFlg;
		protected bool m_epochFlagFlg;
		protected bool m_ptsFlg;
		
		public	DbIgDisplaySet() : base((byte)DbDataObjectType.IG_DISPLAY_SET)
		{
			this.m_pageIdList = new ArrayList();
			this.m_paletteIdList = new ArrayList();
			this.m_streamModelFlg = false;
			this.m_userInterfaceModelFlg = false;
			this.m_compositionTimeOutPtsFlg = false;
			this.m_selectionTimeOutPtsFlg = false;
			this.m_userTimeoutDurationFlg = false;
			this.m_epochFlagFlg = false;
			this.m_ptsFlg = false;
		}

		/// <summary>
		/// Adds the id as a boxed long, so readers of the ArrayList must cast each entry back to
		/// long.
		/// </summary>
		public void AddPaletteIdList(long paletteId)
		{
			this.m_paletteIdList.Add(paletteId);
		}
		
		/// <summary>
		/// Returns the live list, not a copy, so changes made by the caller alter this display set.
		/// </summary>
		public ArrayList GetPaletteIdList()
		{
			return this.m_paletteIdList;
		}
		
		/// <summary>
		/// Replaces the list reference, so AddPaletteIdList then appends to the caller's list.
		/// </summary>
		public void SetPaletteIdList(ArrayList paletteIdList)
		{
			m_paletteIdList = paletteIdList;
		}
		
		public void SetStreamModel(byte streamModel)
		{
			this.m_streamModel = streamModel;
			this.m_streamModelFlg = true;
		}
		
		public byte GetStreamModel()
		{
			return this.m_streamModel;
		}
		
		public bool IsStreamModelFlg()
		{
			return this.m_streamModelFlg;
		}
		
		public void SetUserInterfaceModel(byte userInterfaceModel)
		{
			this.m_userInterfaceModel = userInterfaceModel;
			this.m_userInterfaceModelFlg = true;
		}
		
		public byte GetUserInterfaceModel()
		{
			return this.m_userInterfaceModel;
		}
		
		public bool IsUserInterfaceModelFlg()
		{
			return this.m_userInterfaceModelFlg;
		}
		
		public void SetCompositionTimeOutPts(ulong compositionTimeOutPts)
		{
			this.m_compositionTimeOutPts = compositionTimeOutPts;
			this.m_compositionTimeOutPtsFlg = true;
		}
		
		public ulong GetCompositionTimeOutPts()
		{
			return this.m_compositionTimeOutPts;
		}
		
		public bool IsCompositionTimeOutPtsFlg()
		{
			return this.m_compositionTimeOutPtsFlg;
		}
		
		public void SetSelectionTimeOutPts(ulong selectionTimeOutPts)
		{
			this.m_selectionTimeOutPts = selectionTimeOutPts;
			this.m_selectionTimeOutPtsFlg = true;
		}
		
		public ulong GetSelectionTimeOutPts()
		{
			return this.m_selectionTimeOutPts;
		}
		
		public bool IsSelectionTimeOutPtsFlg()
		{
			return this.m_selectionTimeOutPtsFlg;
		}

		public void SetUserTimeoutDuration(uint userTimeoutDuration)
		{
			this.m_userTimeoutDuration = userTimeoutDuration;
			this.m_userTimeoutDurationFlg = true;
		}
		
		public uint GetUserTimeoutDuration()
		{
			return this.m_userTimeoutDuration;
		}
		
		public bool IsUserTimeoutDurationFlg()
		{
			return this.m_userTimeoutDurationFlg;
		}

		public void AddPageIdList(long pageId)
		{
			this.m_pageIdList.Add(pageId);
		}
		
		public ArrayList GetPageIdList()
		{
			return this.m_pageIdList;
		}
		
		/// <summary>
		/// Follows the same sharing rule as SetPaletteIdList: the page list becomes the caller's
		/// object.
		/// </summary>
		public void SetPageIdList(ArrayList pageIdList)
		{
			m_pageIdList = pageIdList;
		}
		
		public void SetEpochFlag(byte epochFlag)
		{
			this.m_epochFlag = epochFlag;
			this.m_epochFlagFlg = true;
		}
		
		public byte GetEpochFlag()
		{
			return this.m_epochFlag;
		}
		
		public bool IsEpochFlagFlg()
		{
			return this.m_epochFlagFlg;
		}
		
		public void SetPts(ulong pts)
		{
			this.m_pts = pts;
			this.m_ptsFlg = true;
		}
		
		public ulong GetPts()
		{
			return this.m_pts;
		}
		
		public bool IsPtsFlg()
		{
			return this.m_ptsFlg;
		}
	}
}
