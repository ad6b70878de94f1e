/*
 * Presentation graphics display set tied to a parent object. It holds a page id reference, a
 * palette update flag byte, a palette id reference, an epoch flag byte, an optional back color
 * info and a list of composition object ids. Each scalar setter raises its own flag, so an unset
 * reference can be told apart from id 0. The back color info has no flag, and null means none.
 */
using System.Collections;

namespace QuareTor.Database
{
	public class DbPgDisplaySet : DbAssetSubordinate
	{
		protected long m_pageIdRef;
		protected byte m_paletteUpdateFlag;
		protected long m_palletIdRef;
		/// <summary>
		/// Holds boxed long ids in the order added. Get returns this list itself, and Set replaces
		/// it with the caller's object without copying.
		/// </summary>
		protected ArrayList m_compositionObjectIdList;
		protected byte m_epochFlag;
		protected DbBackColorInfo m_backColorInfo = null;

		protected bool m_pageIdRefFlg;
		protected bool m_paletteUpdateFlagFlg;
		protected bool m_palletIdRefFlg;
		protected bool m_epochFlagFlg;
		
		public	DbPgDisplaySet() : base((byte)DbDataObjectType.PG_DISPLAY_SET)
		{
			this.m_compositionObjectIdList = new ArrayList();
			this.m_pageIdRefFlg = false;
			this.m_paletteUpdateFlagFlg = false;
			this.m_palletIdRefFlg = false;
			this.m_epochFlagFlg = false;
			this.m_backColorInfo = null;
		}

		public void AddCompositionObjectId(long compositionObjectId)
		{
			this.m_compositionObjectIdList.Add(compositionObjectId);
		}
		
		public ArrayList GetCompositionObjectIdList()
		{
			return this.m_compositionObjectIdList;
		}
		
		public void SetCompositionObjectIdList(ArrayList compositionObjectIdList)
		{
			m_compositionObjectIdList = compositionObjectIdList;
		}
		
		public void SetPageIdRef(long pageId)
		{
			this.m_pageIdRef = pageId;
			this.m_pageIdRefFlg = true;
		}
		
		public long GetPageIdRef()
		{
			return this.m_pageIdRef;
		}
		
		public bool IsPageIdRefFlg()
		{
			return this.m_pageIdRefFlg;
		}
		
		/// <summary>
		/// The byte is stored as given with no range check. Its Flg method tracks whether it was
		/// set, not what value it holds.
		/// </summary>
		public void SetPaletteUpdateFlag(byte paletteUpdateFlag)
		{
			this.m_paletteUpdateFlag = paletteUpdateFlag;
			this.m_paletteUpdateFlagFlg = true;
		}
		
		public byte GetPaletteUpdateFlag()
		{
			return this.m_paletteUpdateFlag;
		}
		
		public bool IsPaletteUpdateFlagFlg()
		{
			return this.m_paletteUpdateFlagFlg;
		}

		public void SetPalletIdRef(long palletIdRef)
		{
			this.m_palletIdRef = palletIdRef;
			this.m_palletIdRefFlg = true;
		}
		
		public long GetPalletIdRef()
		{
			return this.m_palletIdRef;
		}
		
		public bool IsPalletIdRefFlg()
		{
			return this.m_palletIdRefFlg;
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

		public void SetBackColorInfo(DbBackColorInfo backColorInfo)
		{
			this.m_backColorInfo = backColorInfo;
		}
		
		public DbBackColorInfo GetBackColorInfo()
		{
			return this.m_backColorInfo;
		}
	}
}
