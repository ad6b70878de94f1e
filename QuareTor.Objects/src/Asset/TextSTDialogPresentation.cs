/*
 * Holds one dialog presentation of a text subtitle stream: its start and end times, an optional
 * palette with a flag that tracks it, a list of dialog regions, and background colour info. The
 * Palette setter, AddPalette and RemovePalette set the palette update flag to match whether a
 * palette is present. The PaletteUpdateFlag setter can still change the flag on its own. Create,
 * Add and Insert call CheckFullDialogRegion first, so through them the list never grows past two
 * entries. The DialogRegions setter replaces the whole list without that count check. Start and
 * end times are not checked against each other when set, so CheckTime must be called on its own to
 * confirm the start comes before the end.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset {
	#region TextSTDialogPresentation
	[Serializable]
	public class TextSTDialogPresentation : DataAsset {
		#region Member variable
		/// <summary>
		/// Start time. StartTime keeps it within 33 bits, but StartTimeDB writes it unchecked.
		/// </summary>
		ulong m_lDialogStartPts = 0; 
		/// <summary>
		/// A new object has start 0 and end 90000, so CheckTime returns true until one of them is
		/// changed.
		/// </summary>
		ulong m_lDialogEndPts = 90000;

		//flag (palette_update_flags)
		PaletteUpdateFlagType m_bPaletteUpdateFlag = PaletteUpdateFlagType.NonPaletteUpdate;
		//bitmap subtitle has a palette
		TextSTPalette m_bPalette = null;
		//list
		ArrayList m_bDialogRegions = new ArrayList();

		// item 13-19
		BackColorInfo m_BackColorInfo = new BackColorInfo();
		#endregion

		#region Access interface
		public TextSTDialogPresentation(long lID, string strName) : base(lID, strName) {
			ObjectType = ObjectType.TextSTDialogPresentation;
		}
		public ulong StartTime { // 6.2.18.5 
			get {
				return m_lDialogStartPts; 
			}
			set {
				// 0x1FFFFFFFF is 2^33 - 1, so 0x1FFFFFFFF is stored and 0x200000000 throws.
				if(value > 0x1FFFFFFFFUL) {
					throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_Less_33bits"), value));
				}
				m_lDialogStartPts = value; 
			}
		}

		public ulong EndTime { // 6.2.18.5 
			get {
				return m_lDialogEndPts;
			}
			set {
				if(value > 0x1FFFFFFFFUL) {
					throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_Less_33bits"), value));
				}
				m_lDialogEndPts = value; 
			}
		}

		/// <summary>
		/// True only when start is strictly less than end. Equal times, for example both 0, return
		/// false.
		/// </summary>
		public bool CheckTime() {
			if(m_lDialogStartPts >= m_lDialogEndPts) {
				return false; 
			}
			return true;
		}
		public PaletteUpdateFlagType PaletteUpdateFlag {  
			//PaletteUpdateFlag
			get {
				return m_bPaletteUpdateFlag;
			}
			set {
				m_bPaletteUpdateFlag = value;
			}
		}
		//bitmap subtitle has a palette
		public TextSTPalette Palette { 
			//opt
			get {
				return m_bPalette;

			}
			// Assigning a palette also overwrites the update flag: PaletteUpdate for a non-null
			// value, NonPaletteUpdate for null.
			set {
				m_bPalette = value;
				if(value != null) {
					m_bPaletteUpdateFlag = PaletteUpdateFlagType.PaletteUpdate;
				} else {
					m_bPaletteUpdateFlag = PaletteUpdateFlagType.NonPaletteUpdate;
				}
			}
		}

		//list
		public ArrayList DialogRegions {
			get {
				return m_bDialogRegions; 
			}
			set {
				// Rejecting null lets Count and the region methods use the list without null
				// checks. The count and element types of the new list are not checked.
				if(value == null) {
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
				}
				m_bDialogRegions = value; 
			}

		}

		public byte NumberOfDialogRegions { // field 
			get {
				// Count is narrowed to byte. Through the Create, Add and Insert methods it stays
				// between 0 and 2.
				return (byte)m_bDialogRegions.Count; 
			}
		}

		public BackColorInfo BackColorInfo {
			get { 
				return m_BackColorInfo; 
			}
			set {
				m_BackColorInfo = value; 
			}
		}

		/// <summary>
		/// True while there is room: 0 or 1 regions give true, 2 or more give false.
		/// </summary>
		public bool CheckFullDialogRegion() {
			if(m_bDialogRegions.Count >= 2) {
				return false;
			} 
			return true;
		}
		public void ThrowMaxOverExceptionDialogRegion() {
			// Always throws, with 2 formatted into the message as the maximum.
			throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_DialogRegionIsMaximumNumber"), 2));
		}
		public bool RemoveDialogRegionByAssetID(long lID) {
			return SortByAsset.RemoveItemByAssetID(lID, m_bDialogRegions);
		}
		public bool CreateDialogRegion(long lID, string strName) {
			// The capacity is checked before construction, so a full list throws without creating
			// a region.
			if(!CheckFullDialogRegion()) {
				ThrowMaxOverExceptionDialogRegion();
			}
			TextSTDialogRegion dlgReg = new TextSTDialogRegion(lID, strName);
			m_bDialogRegions.Add(dlgReg);
			return true;
		}

		public bool AddDialogRegion (TextSTDialogRegion dlgReg) {
			if(dlgReg == null) {
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData")); 
			}
			if(!CheckFullDialogRegion()) {
				ThrowMaxOverExceptionDialogRegion();
			}
			m_bDialogRegions.Add(dlgReg);
			return true;
		}
		public bool InsertDialogRegion (int nPos, TextSTDialogRegion dlgReg) {
			if(dlgReg == null) {
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData")); 
			}
			// nPos may equal Count to append. With one region, 0 and 1 are valid and 2 throws. The
			// position is checked before capacity, so on a full list a bad position reports out of
			// range rather than the maximum.
			if(nPos < 0 || nPos > m_bDialogRegions.Count) {
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bDialogRegions.Count, nPos));
			}
			if(!CheckFullDialogRegion()) {
				ThrowMaxOverExceptionDialogRegion();
			}
			m_bDialogRegions.Insert(nPos, dlgReg); 
			return true;
		}
		public bool RemoveDialogRegion(int nPos) {
			// Valid positions run from 0 to Count - 1. On an empty list every position throws, and
			// the message reports -1 as the upper bound.
			if(nPos < 0 || nPos > m_bDialogRegions.Count -1) {
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bDialogRegions.Count -1, nPos));
			}
			m_bDialogRegions.RemoveAt(nPos);
			return true;
		}
		public bool ClearDialogRegions() {
			// The palette and its flag are left as they are.
			m_bDialogRegions.Clear();
			return true;
		}

		//palette
		public bool AddPalette (TextSTPalette palette) {
			// Only one palette is allowed, so a second call throws. Passing null while empty
			// stores null and sets NonPaletteUpdate.
			if(m_bPalette != null) {
				throw new MaxOverException(MessageResourceAccessor.GetMessage("OverMax_PaletteInTextSTDialogPresentation"));
			}
			m_bPalette = palette;
			if(palette != null) {
				m_bPaletteUpdateFlag = PaletteUpdateFlagType.PaletteUpdate;
			} else {
				m_bPaletteUpdateFlag = PaletteUpdateFlagType.NonPaletteUpdate;
			}
			return true;
		}
		public bool RemovePalette() {
			// With no palette, returns false and leaves the flag unchanged.
			if(m_bPalette == null) {
				return false;
			}
			m_bPalette = null;
			m_bPaletteUpdateFlag = PaletteUpdateFlagType.NonPaletteUpdate;
			return true;
		}

		public ulong StartTimeDB {
			set {
				// Stores directly, without the 33-bit check that StartTime applies.
				m_lDialogStartPts = value;
			}
			get {
				return m_lDialogStartPts;
			}
		}

		public ulong EndTimeDB {
			set {
				// Stores directly, without the 33-bit check that EndTime applies.
				m_lDialogEndPts = value;
			}
			get {
				return m_lDialogEndPts;
			}
		}
		#endregion
	}
	#endregion
}
