/*
 * Holds a user control style: an ID limited to 0 through 24, and four sets of direction and delta
 * adjustments for region position, font size, text box and line spacing. The constructor runs
 * InitInfo, which sets every delta to 0 with Right, Down or Increase directions. Each setter
 * range-checks the deltas and then replaces the whole value; direction fields are never checked.
 * CheckFontInfo is not called by any setter. It compares the font delta against the text box and
 * line space settings and must be invoked once all values are set.
 */
using System;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset {
	#region TextSTUserControlStyle
	[Serializable]
	public class TextSTUserControlStyle : DataAsset {
		#region Member variable

		// byte userStyleID (user_control_style_id)
		byte m_bUserStyleID = 0;
		//RegionInfo (region_x/y/horizontal_direction/vertical_direction)
		RegionInfoStruct m_bRegionInfo = new RegionInfoStruct();
		//FontInfo (font_size_increase_decrease_flag/font_size_delta)
		FontInfoStruct m_bFontInfo = new FontInfoStruct();
		//TextBoxInfo (textbox_x/y/horizontal_direction/vertical_direction... and increase_decrease)
		TextBoxInfoStruct m_bTextBoxInfo = new TextBoxInfoStruct();
		//LineSpace (space_increase_decrease_flag/space_delta)
		LineSpaceStruct m_bLineSpace = new LineSpaceStruct();
		#endregion

		#region Access interface
		public TextSTUserControlStyle(long lID, string strName) : base(lID, strName) {
			ObjectType = ObjectType.TextSTUserControlStyle;
			InitInfo();
		}
		public byte UserStyleID { // 6.2.18.4
			get {
				return m_bUserStyleID;
			}
			set {
				// Range is 0 through 24 inclusive, so 25 throws.
				if (value > 24) {
					throw new QuareTor.Common.Exceptions.OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_24"), value));
				}
				m_bUserStyleID = value;
			}
		}
		
		//for RegionInfo
		public RegionInfoStruct RegionInfo {
			get {
				return m_bRegionInfo;
			}
			set {
				// 32767 is the largest 15-bit value, so 32767 is accepted and 32768 throws. The
				// directions are not checked.
				if(value.HorizontalPositionDelta > (ushort) 32767 || value.VerticalPositionDelta > (ushort) 32767 ) {
					string strInfo = "HorizontalPositionDelta:{0}\nVerticalPositionDelta:{1}\nHorizontalPositionDirection:{2}\nVerticalPositionDirection:{3}"; 
					string strErr = string.Format(strInfo, value.HorizontalPositionDelta, value.VerticalPositionDelta, value.HorizontalPositionDirection.ToString(),value.VerticalPositionDirection.ToString());
					throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_FontStruct"));
				}
				m_bRegionInfo = value;
			}
		}
		//for FontInfo
		public FontInfoStruct FontInfo {
			get {
				return m_bFontInfo;
			}
			set {
				// 127 is the largest 7-bit value, so 128 throws. SizeIncDec is not checked.
				if( value.SizeDelta > (byte) 127 ) {
					throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_SizeDeltaMustBeLess_0x7F"), value.SizeDelta));
				}
				m_bFontInfo = value;
			}
		}

		//for TextBoxInfo
		public TextBoxInfoStruct TextBoxInfo {
			get {
				return m_bTextBoxInfo;
			}
			set {
				// If any one of the four deltas is over 32767, the setter throws and nothing is
				// stored.
				if(value.HorizontalPositionDelta > (ushort) 32767 || value.VerticalPositionDelta > (ushort) 32767 || value.WidthDelta > (ushort) 32767 || value.HeightDelta > (ushort) 32767 ) {
					string strInfo = "HorizontalPositionDelta:{0}\nVerticalPositionDelta:{1}\nWidthDelta           :{2}\nHeightDelta          :{3}\nHorizontalPositionDirection:{4}\nVerticalPositionDirection:{5}\nWidthIncDec          :{6}\nHeightIncDec         :{7}";
					string strErr = string.Format(strInfo, value.HorizontalPositionDelta, value.VerticalPositionDelta, value.WidthDelta, value.HeightDelta, value.HorizontalPositionDirection.ToString(), value.VerticalPositionDirection.ToString(), value.WidthIncDec.ToString(), value.HeightIncDec.ToString());
					throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_FontStruct"));
				}
				m_bTextBoxInfo = value;
			}
		}

		//for LineSpace
		public LineSpaceStruct LineSpace { 
			get {
				return m_bLineSpace;
			}
			set {
				// Same 7-bit limit as the font delta: 127 is stored, 128 throws.
				if( value.SpaceDelta > (byte)127 ) {
					throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_SpaceDeltaMustBeLess_0x7F"), value.SpaceDelta));
				}
				m_bLineSpace = value;
			}
		}

		/// <summary>
		/// These defaults are exactly the values CheckFontInfo compares against, so a freshly built
		/// style passes CheckFontInfo.
		/// </summary>
		void InitInfo() {
			//for RegionInfo
			m_bRegionInfo.HorizontalPositionDirection = HorizontalDirectionType.Right;  
			m_bRegionInfo.HorizontalPositionDelta = 0; 
			m_bRegionInfo.VerticalPositionDirection = VerticalDirectionType.Down;      
			m_bRegionInfo.VerticalPositionDelta = 0; 
				
			//for TextBoxInfo
			m_bTextBoxInfo.HeightIncDec = IncDecType.Increase;
			m_bTextBoxInfo.HeightDelta = 0; 
			m_bTextBoxInfo.WidthIncDec = IncDecType.Increase; 
			m_bTextBoxInfo.WidthDelta = 0;  
			m_bTextBoxInfo.HorizontalPositionDirection = HorizontalDirectionType.Right; 
			m_bTextBoxInfo.HorizontalPositionDelta = 0; 
			m_bTextBoxInfo.VerticalPositionDirection = VerticalDirectionType.Down;      
			m_bTextBoxInfo.VerticalPositionDelta = 0; 



			//for FontInfo
			m_bFontInfo.SizeIncDec = IncDecType.Increase;
			m_bFontInfo.SizeDelta = 0; // 127 or less value

			//for LineSpace
			m_bLineSpace.SpaceIncDec = IncDecType.Increase;
			m_bLineSpace.SpaceDelta = 0;  // 127 or less value
		}
		public bool CheckFontInfo() {
			// With a font size delta of 0, returns true only if the text box and line space still
			// hold their InitInfo defaults. For example, SizeDelta 0 with WidthDelta 5 gives
			// false, while any non-zero SizeDelta gives true. RegionInfo and SizeIncDec are never
			// considered.
			if (m_bFontInfo.SizeDelta == 0 ) {
				if (m_bTextBoxInfo.HeightIncDec != IncDecType.Increase || m_bTextBoxInfo.HeightDelta != 0 
					|| m_bTextBoxInfo.WidthIncDec != IncDecType.Increase || m_bTextBoxInfo.WidthDelta != 0
					|| m_bTextBoxInfo.HorizontalPositionDirection != HorizontalDirectionType.Right || m_bTextBoxInfo.HorizontalPositionDelta != 0
					|| m_bTextBoxInfo.VerticalPositionDirection != VerticalDirectionType.Down || m_bTextBoxInfo.VerticalPositionDelta != 0    
					|| m_bLineSpace.SpaceIncDec != IncDecType.Increase || m_bLineSpace.SpaceDelta != 0) {
					return false;
				}
			}
			return true;
		}
		#endregion
	}

	#endregion
}
