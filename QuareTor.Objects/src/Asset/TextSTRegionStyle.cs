using System;
using System.Collections;

using QuareTor.Resource;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// TextSTRegionStyle class.
	/// </summary>
	[Serializable()]
	public class TextSTRegionStyle : GraphAsset.DataAsset
	{
		/// <summary>
		/// Region Style ID.
		/// </summary>
		private byte				m_bRegionStyleID = 0;
		/// <summary>
		/// Region Info Struct.
		/// </summary>
		private RegionRectStruct	m_bRegionRect = new RegionRectStruct();
		/// <summary>
		/// Text Box Info Struct.
		/// </summary>
		private TextBoxStruct		m_bTextBox = new TextBoxStruct();
		/// <summary>
		/// Line Space Value.
		/// </summary>
		private byte				m_bLineSpace = 0;
		/// <summary>
		/// Font Info Struct.
		/// </summary>
		private FontStruct			m_bFont = new FontStruct();
		/// <summary>
		/// List of User Control Style
		/// </summary>
		private ArrayList			m_bUserControls = new ArrayList();
		/// <summary>
		/// User Control最大減少サイズ：比較用キャッシュ値
		/// </summary>
		private ushort				m_max_font_size_dec_delta = 65535;
		/// <summary>
		/// User Control最大拡大サイズ：比較用キャッシュ値
		/// </summary>
		private ushort				m_max_font_size_inc_delta = 65535;



		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="lID">ID of Asset</param>
		/// <param name="strName">Name of Asset</param>
		public TextSTRegionStyle(long lID, string strName) : base(lID, strName)
		{
			this.ObjectType = QuareTor.Common.ObjectType.TextSTRegionStyle;
			InitInfo();
		}

		/// <summary>
		/// Gets and sets the Region Style ID.
		/// </summary>
		public byte RegionStyleID
		{
			get
			{
				return m_bRegionStyleID;
			}
			set
			{
				// Check Region Style ID. 59 or less
				if ( value > 59 )
				{
					throw new OutOfRangeException( string.Format(
						MessageResourceAccessor.GetMessage( "OutOfRange_0_59_VALUE" ),
						value ) );
				}
				m_bRegionStyleID = value;
			}
		}

		/// <summary>
		/// TextSTRegionStyle情報設定
		/// </summary>
		private void InitInfo()
		{
			m_bRegionRect.HorizontalPos				= 0;
			m_bRegionRect.VerticalPos				= 0;
			m_bRegionRect.Width						= 1;
			m_bRegionRect.Height					= 1;
			m_bRegionRect.BackgroundPaletteEntryIDRef = 0xFE;

			m_bTextBox.HorizontalPos				= 0;
			m_bTextBox.VerticalPos					= 0;
			m_bTextBox.Width						= 1;
			m_bTextBox.Height						= 1;
			m_bTextBox.HorizontalAlignment			= TextHorizontalAlignmentType.Left;
			m_bTextBox.VerticalAlignment			= TextVerticalAlignmentType.Top;
			m_bTextBox.TextFlow						= TextFlowType.LeftRightChar_TopBottomLine_Progression;

			m_bFont.FontRef							= null;
			// This default of 24 lies inside the 8..144 range that the Font setter enforces.
			m_bFont.FontSize						= 24;					// 24 は予約の 0 と言うよりデフォルトサイズの意味。
			m_bFont.FontStyle						= FontStyleType.Normal;
			m_bFont.PaletteEntryIDRef				= 0;
			m_bFont.OutLinePaletteEntryIDRef		= 0xFE;
			m_bFont.OutLineThickness				= OutlineTicknessType.Medium;

			// Line space starts equal to the font size, so 24 here. Later font changes do not
			// update it.
			m_bLineSpace							= m_bFont.FontSize;		// 行送りはフォントサイズを引き継ぐ。
		}

		/// <summary>
		/// Gets and sets the Line Space.
		/// </summary>
		public byte LineSpace
		{
			get
			{
				return m_bLineSpace;
			}
			set
			{
				m_bLineSpace = value;
			}
		}

		/// <summary>
		/// Gets and sets the Font Info.
		/// </summary>
		/// <exception cref="OutOfRangeException">フォント情報の値が不正</exception>
		public FontStruct Font
		{
			get
			{
				return m_bFont;
			}
			set
			{
				// The size must lie in 8..144 inclusive and a font reference is required;
				// otherwise nothing is stored.
				if( value.FontSize < 8 || value.FontSize > 144
				||  null == value.FontRef )
				{
					string strError = String.Format(
						"FontSize             :{0}\n"
						+ "FontStyle            :{1}\n"
						+ "FontRef.ID           :{2}\n"
						+ "PaletteEntryIDRef    :{3}"
						,
						value.FontSize
						,value.FontStyle.ToString()
						,null != value.FontRef ? (object)value.FontRef.ID : null
						,value.PaletteEntryIDRef
						);
					throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_FontStruct" ));	
				}
				m_bFont = value;
			}
		}

		/// <summary>
		/// Gets and sets the User Control Styles.
		/// </summary>
		public ArrayList UserControls
		{
			get
			{
				return m_bUserControls;
			}
			set
			{
				if( null == value )
				{
					throw new InvalidDataException( MessageResourceAccessor.GetMessage( "InvalidData_CanNotBeNull" ) );
				}
				m_bUserControls = value;
				ResetFontSizeDeltaCache();
			}
		}

		/// <summary>
		/// Tex配置情報取得
		/// </summary>
		/// <returns>アプリケーションから見てfreeな情報を返す。</returns>
		public TextBoxStruct GetTextBox()
		{
			return m_bTextBox;
		}
		/// <summary>
		/// Tex配置情報設定
		/// </summary>
		/// <param name="bTextBox">アプリケーションから見てfreeな情報を格納する。</param>
		/// <exception cref="OutOfRangeException">bTextBoxの値が不正</exception>
		public void SetTextBox( TextBoxStruct bTextBox )
		{
			// The text box is checked against the region currently stored. For a region 100 wide,
			// a box at HorizontalPos 90 may be at most 10 wide.
			if( bTextBox.HorizontalPos > m_bRegionRect.Width - 1
			||  bTextBox.VerticalPos > m_bRegionRect.Height - 1
			||  bTextBox.Width < 1 || bTextBox.Width > m_bRegionRect.Width - bTextBox.HorizontalPos
			||  bTextBox.Height < 1 || bTextBox.Height > m_bRegionRect.Height - bTextBox.VerticalPos )
			{
				string strError = String.Format(
					"HorizontalPosition   :{0}\n"
					+ "VerticalPosition     :{1}\n"
					+ "Width                :{2}\n"
					+ "Height               :{3}\n"
					+ "Flow                 :{4}\n"
					+ "HorizontalAlignment  :{5}\n"
					+ "VerticalAlignment    :{6}"
					,
					bTextBox.HorizontalPos
					,bTextBox.VerticalPos
					,bTextBox.Width
					,bTextBox.Height
					,bTextBox.TextFlow.ToString()
					,bTextBox.HorizontalAlignment.ToString()
					,bTextBox.VerticalAlignment.ToString()
					);
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_TextBoxStruct" ));	
			}

			// The box must also stay inside the region after every user control style's position
			// and size deltas are applied.
			if( false == CheckTextBoxDelta(m_bRegionRect, bTextBox ) )
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_TextBoxArea_AddUserControlStyle" ));	
			}

			// Nothing is stored unless every check passed, so a rejected box leaves the previous
			// one in place.
			m_bTextBox = bTextBox;
		}

		/// <summary>
		/// Region配置情報設定
		/// </summary>
		/// <param name="bRegionRect"></param>
		/// <param name="sVideoWidth"></param>
		/// <param name="sVideoHeight"></param>
		public void SetRegionInfo( RegionRectStruct bRegionRect, UInt16 sVideoWidth, UInt16 sVideoHeight )
		{
			bool err_flg = false;
			// The region must start inside the video frame and fit within it. In a 1920-wide
			// frame, a region at 1800 may be at most 120 wide.
			err_flg |= bRegionRect.HorizontalPos > sVideoWidth - 1;
			err_flg |= bRegionRect.VerticalPos > sVideoHeight - 1;
			err_flg |= bRegionRect.Width < 1 || bRegionRect.Width > sVideoWidth - bRegionRect.HorizontalPos;
			err_flg |= bRegionRect.Height < 1 || bRegionRect.Height > sVideoHeight - bRegionRect.VerticalPos;
			// テキスト表示領域より小さくするのは許容しない
			err_flg |= bRegionRect.Width < m_bTextBox.HorizontalPos+m_bTextBox.Width;
			err_flg |= bRegionRect.Height < m_bTextBox.VerticalPos+m_bTextBox.Height;
			
			if( err_flg )
			{
				string strError = String.Format(
					 "HorizontalPosition   :{0}\n"
					+ "VerticalPosition     :{1}\n"
					+ "Width                :{2}\n"
					+ "Height               :{3}\n"
					+ "Background Color Entry :{4}"
					,
					bRegionRect.HorizontalPos
					,bRegionRect.VerticalPos
					,bRegionRect.Width
					,bRegionRect.Height
					,bRegionRect.BackgroundPaletteEntryIDRef
					);
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_RegionRectStruct" ));	
			}

			// Every user control style shift must keep the region on screen as well.
			if( false == CheckRegionDelta(bRegionRect, sVideoWidth, sVideoHeight) )
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_RegionArea_AddUserControlStyle" ));	
			}

			// The stored text box must still fit the new region once each user control style's
			// deltas are applied.
			if( false == CheckTextBoxDelta( bRegionRect, m_bTextBox ) )
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_TextBoxArea_AddUserControlStyle" ));	
			}
			// The region is assigned only after all three checks pass.
			m_bRegionRect = bRegionRect;
		}

		/// <summary>
		/// Region配置情報取得
		/// </summary>
		/// <returns>アプリケーションから見てfreeな情報を返す。</returns>
		public RegionRectStruct GetRegionRect()
		{
			return m_bRegionRect;
		}



		/// <summary>
		/// Region配置情報設定
		/// </summary>
		/// <param name="bRegionRect">アプリケーションから見てfreeな情報を格納する。</param>
		/// <param name="bTextBox">アプリケーションから見てfreeな情報を格納する。</param>
		/// <param name="sVideoWidth">ビデオストリームの幅</param>
		/// <param name="sVideoHeight">ビデオストリームの高さ</param>
		/// <exception cref="OutOfRangeException">bRegionRect,bTextBoxの値が不正</exception>
		public void SetRegionStyleRect( RegionRectStruct bRegionRect, TextBoxStruct bTextBox, UInt16 sVideoWidth, UInt16 sVideoHeight )
		{
			// 全体に対するRegion位置
			if( bRegionRect.HorizontalPos > sVideoWidth - 1
			||  bRegionRect.VerticalPos > sVideoHeight - 1
			||  bRegionRect.Width < 1 || bRegionRect.Width > sVideoWidth - bRegionRect.HorizontalPos
			||  bRegionRect.Height < 1 || bRegionRect.Height > sVideoHeight - bRegionRect.VerticalPos )
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_RegionArea" ));	
			}

			if( false == CheckRegionDelta(bRegionRect, sVideoWidth, sVideoHeight) )
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_RegionArea_AddUserControlStyle" ));	
			}
            
			// Regionに対するtext配置位置。
			// TextBoxのWidth/Heightは１文字でも存在できる。
			if( bTextBox.HorizontalPos > bRegionRect.Width - 1
				|| bTextBox.VerticalPos > bRegionRect.Height - 1
				|| bTextBox.Width < 1
				|| bTextBox.Height < 1
				|| bTextBox.Width > bRegionRect.Width - bTextBox.HorizontalPos
				|| bTextBox.Height > bRegionRect.Height - bTextBox.VerticalPos )
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_TextBoxArea" ));	
			}

			if( false == CheckTextBoxDelta( bRegionRect, bTextBox ) )
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage( "OutOfRange_TextBoxArea_AddUserControlStyle" ));	
			}

			// Both values are assigned only after every check passes, so a failure changes
			// neither.
			m_bRegionRect = bRegionRect;
			m_bTextBox = bTextBox;
		}

		/// <summary>
		/// Check full for User Control Style.
		/// </summary>
		/// <returns>true : ok / false : error</returns>
		public bool CheckFullUserControlStyle()
		{
			// Check maximum num
			if( 25 <= m_bUserControls.Count )
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Throw exception for full User Control Style.
		/// </summary>
		public void ThrowMaxOverExceptionUserControlStyle()
		{
			// Throw exception
			throw new MaxOverException( string.Format( MessageResourceAccessor.GetMessage( "OverMax_UserControlStyleIsMaximumNumber" ), 25 ) );
		}

		/// <summary>
		/// Remove the UserControlStyle by asset id from the list.
		/// </summary>
		/// <param name="lID">Asset ID</param>
		/// <returns>true : exist / false : not exist</returns>
		public bool RemoveUserControlStyleByAssetID( long lID )
		{
			bool bRemoved = GraphAsset.SortByAsset.RemoveItemByAssetID( lID, m_bUserControls );
			ResetFontSizeDeltaCache();
			return( bRemoved );
		}

		/// <summary>
		/// Create the new UserControlStyle and add the list.
		/// </summary>
		/// <param name="lID">ID</param>
		/// <param name="strName">Name</param>
		/// <returns>true : ok / false : error</returns>
		public bool CreateUserControlStyle( long lID, string strName )
		{
			// Check maximum num
			if( !CheckFullUserControlStyle() )
			{
				ThrowMaxOverExceptionUserControlStyle();
			}

			// Create
			TextSTUserControlStyle newUserControl = new TextSTUserControlStyle( lID, strName );
			m_bUserControls.Add( newUserControl );
			ResetFontSizeDeltaCache();
			return true;
		}

		/// <summary>
		/// Add the UserControlStyle to the last position of the list.
		/// </summary>
		/// <param name="usrStyle">UserControlStyle</param>
		/// <returns>true : ok / false : error</returns>
		public bool AddUserControlStyle( TextSTUserControlStyle usrStyle )
		{
			if( null == usrStyle )
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage( "InvalidData_MustNotBeNullData" ) );
			}

			// Check maximum num
			if( !CheckFullUserControlStyle() )
			{
				ThrowMaxOverExceptionUserControlStyle();
			}

			// Add
			m_bUserControls.Add( usrStyle );
			ResetFontSizeDeltaCache();
			return true;
		}

		/// <summary>
		/// Insert the UserControlStyle to the specified position of the list.
		/// </summary>
		/// <param name="nPos">Position of the list( 0 base )</param>
		/// <param name="usrStyle">UserControlStyle</param>
		/// <returns>true : ok / false : error</returns>
		public bool InsertUserControlStyle( int nPos, TextSTUserControlStyle usrStyle )
		{
			if( null == usrStyle )
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage( "InvalidData_MustNotBeNullData" ) );
			}
			// The position is checked before the capacity, and nPos may equal Count to append.
			if( nPos < 0 || nPos > m_bUserControls.Count )
			{
				throw new OutOfRangeException( string.Format(MessageResourceAccessor.GetMessage( "OutOfRange_0_MAX_ERRVALUE" ),m_bUserControls.Count,nPos) );
			}

			// Check maximum num
			if( !CheckFullUserControlStyle() )
			{
				ThrowMaxOverExceptionUserControlStyle();
			}

			// Insert
			m_bUserControls.Insert( nPos, usrStyle );
			ResetFontSizeDeltaCache();
			return true;
		}

		/// <summary>
		/// Remove the instance by the specified position from the list.
		/// </summary>
		/// <param name="nPos">Position of the list( 0 base )</param>
		/// <returns>true : ok / false : error</returns>
		public bool RemoveUserControlStyle( int nPos )
		{
			// Valid positions are 0..Count-1; on an empty list every position throws.
			if( nPos < 0 || nPos > m_bUserControls.Count - 1 )
			{
				throw new OutOfRangeException( string.Format(MessageResourceAccessor.GetMessage( "OutOfRange_0_MAX_ERRVALUE" ),m_bUserControls.Count - 1,nPos) );
			}

			// Remove
			m_bUserControls.RemoveAt( nPos );
			ResetFontSizeDeltaCache();
			return true;
		}

		/// <summary>
		/// Remove all the instance from the list.
		/// </summary>
		/// <returns>true : ok / false : error</returns>
		public bool ClearUserControlStyles()
		{
			// Clear
			m_bUserControls.Clear();
			ResetFontSizeDeltaCache();
			return true;
		}

		/// <summary>
		/// Clears the cached font size deltas.
		/// </summary>
		private void ResetFontSizeDeltaCache()
		{
			m_max_font_size_dec_delta = 65535;
			m_max_font_size_inc_delta = 65535;
		}

		/// <summary>
		/// TextBoxはpublicにしないと、TextSTRegionStyle.TextBoxDB.VerticalAlignment=TextVerticalAlignmentType.CenterのようにPropertyGridが書く事が出来ない。
		/// 要望があれば、このPropertyを"非表示"Attribute 付きで用意すれば回避できる。
		/// </summary>
		public TextBoxStruct TextBoxDB
		{
			get
			{
				return m_bTextBox;
			}
			// Unlike SetTextBox, this setter applies no range or delta checks.
			set
			{
				m_bTextBox = value;
			}
		}

		/// <summary>
		/// RegionRectはpublicにしないと、RegionStyle.RegionRect.Y = 20のようにPropertyGridが書く事が出来ない。
		/// 要望があれば、このPropertyを"非表示"Attribute 付きで用意すれば回避できる。
		/// </summary>
		public RegionRectStruct RegionRectDB
		{
			get
			{
				return m_bRegionRect;
			}
			// Unlike SetRegionInfo, this setter applies no checks against the video frame or the
			// text box.
			set
			{
				m_bRegionRect = value;
			}
		}
		/// <summary>
		/// FontはpublicにしないとPropertyGirdに表示されない。
		/// </summary>
		public FontStruct FontDB
		{
			get
			{
				return m_bFont;
			}
			// Unlike Font, this setter does not enforce the 8..144 size range or a non-null font
			// reference.
			set
			{
				m_bFont = value;
			}
		}
		/// <summary>
		/// m_max_font_size_dec_delta,m_max_font_size_inc_deltaの最大値を求める。
		/// </summary>
		/// <param name="max_font_size_dec_delta">User Control最大減少サイズ</param>
		/// <param name="max_font_size_inc_delta">User Control最大拡大サイズ</param>
		public void GetMinMaxFontSizeDelta( ref ushort max_font_size_dec_delta, ref ushort max_font_size_inc_delta )
		{
			// 65535 marks the cache as empty. Once it is filled, the stored values are returned
			// without walking UserControls again.
			if( m_max_font_size_dec_delta != 65535 )
			{
				max_font_size_dec_delta = m_max_font_size_dec_delta;
				max_font_size_inc_delta = m_max_font_size_inc_delta;
				return;
			}

			// この後、User Controlのサイズを拡大もしくは減少した場合があっても良いように求める。
			// 有りえないケースを含んでしまっても許容する。

			// 有効文字数モードは固定ではないため、それぞれの比較をやる
			max_font_size_dec_delta = 0;
			max_font_size_inc_delta = 0;
			for( int i = 0; UserControls.Count > i; i++ )
			{
				TextSTUserControlStyle us = (TextSTUserControlStyle)m_bUserControls[i];
				FontInfoStruct fInfo = us.FontInfo;

				if( fInfo.SizeIncDec == IncDecType.Decrease )
				{
					if( max_font_size_dec_delta < fInfo.SizeDelta )
					{
						max_font_size_dec_delta = fInfo.SizeDelta;
					}
				}
				else
				{
					if( max_font_size_inc_delta < fInfo.SizeDelta )
					{
						max_font_size_inc_delta = fInfo.SizeDelta;
					}
				}
			}
			
			// An empty list caches 0 and 0, which differ from the 65535 marker, so later calls
			// return them.
			m_max_font_size_dec_delta = max_font_size_dec_delta;
			m_max_font_size_inc_delta = max_font_size_inc_delta;
		}

		/// <summary>
		/// 配下のUserControlStyleを表示した場合に、positionが画面外に行かないことをチェック
		/// </summary>
		/// <param name="bRegionRect">チェック対象</param>
		/// <param name="sVideoWidth">VideoStream.Width</param>
		/// <param name="sVideoHeight">VideoStream.Height</param>
		/// <returns>true : OK / false : NG</returns>
		public bool CheckRegionDelta( RegionRectStruct bRegionRect, UInt16 sVideoWidth, UInt16 sVideoHeight )
		{
			// With no user control styles, this always returns true.
			for( int i = 0; UserControls.Count > i; i++ )
			{
				TextSTUserControlStyle us = (TextSTUserControlStyle)m_bUserControls[i];
				if( null != us )
				{	// id 無しの場合あり
					RegionInfoStruct region = us.RegionInfo;
					// A copy of the region is shifted, so the caller's rectangle is not changed.
					// Width and height stay fixed; only the position moves.
					RegionRectStruct newRect = bRegionRect;

					if( region.HorizontalPositionDirection == HorizontalDirectionType.Left )
					{
						newRect.HorizontalPos		-= region.HorizontalPositionDelta;
					}
					else
					{
						newRect.HorizontalPos		+= region.HorizontalPositionDelta;
					}
					if( region.VerticalPositionDirection == VerticalDirectionType.Up )
					{
						newRect.VerticalPos		-= region.VerticalPositionDelta;
					}
					else
					{
						newRect.VerticalPos		+= region.VerticalPositionDelta;
					}
			
					// These are the same frame bounds used for the unshifted region. A region at
					// x=10 shifted left by 20 must still pass them.
					if( newRect.HorizontalPos > sVideoWidth - 1
						||  newRect.VerticalPos > sVideoHeight - 1
						||  newRect.Width < 1 || newRect.Width > sVideoWidth - newRect.HorizontalPos
						||  newRect.Height < 1 || newRect.Height > sVideoHeight - newRect.VerticalPos )
					{
						// The first user control style that would push the region off screen fails
						// the whole check.
						return false;
					}

				}
			}
			return true; 
		}
		/// <summary>
		/// 配下のUserControlStyleを表示した場合に、positionが画面外に行かないことをチェック
		/// </summary>
		/// <param name="bRegionRect">チェック対象</param>
		/// <param name="bTextBox">チェック対象</param>
		/// <returns>OK/NG</returns>
		public bool CheckTextBoxDelta( RegionRectStruct bRegionRect, TextBoxStruct bTextBox )
		{
			for( int i = 0; UserControls.Count > i; i++ )
			{
				TextSTUserControlStyle us = (TextSTUserControlStyle)m_bUserControls[i];
				if( null != us )
				{	// id 無しの場合あり
					TextBoxInfoStruct textBox = us.TextBoxInfo;
					// Each user control style is applied to its own copy of the box, so deltas do
					// not add up across styles.
					TextBoxStruct newTextBox = bTextBox;
					if( textBox.HorizontalPositionDirection == HorizontalDirectionType.Left )
					{
						newTextBox.HorizontalPos	-= textBox.HorizontalPositionDelta;
					}
					else
					{
						newTextBox.HorizontalPos	+= textBox.HorizontalPositionDelta;
					}
					if( textBox.VerticalPositionDirection == VerticalDirectionType.Up )
					{
						newTextBox.VerticalPos		-= textBox.VerticalPositionDelta;
					}
					else
					{
						newTextBox.VerticalPos		+= textBox.VerticalPositionDelta;
					}
					// Width and height change as well as position. A width of 5 decreased by 5
					// becomes 0 and fails the minimum of 1 below.
					if( textBox.WidthIncDec == IncDecType.Decrease )
					{
						newTextBox.Width			-= textBox.WidthDelta;
					}
					else
					{
						newTextBox.Width			+= textBox.WidthDelta;
					}
					if( textBox.HeightIncDec == IncDecType.Decrease )
					{
						newTextBox.Height			-= textBox.HeightDelta;
					}
					else
					{
						newTextBox.Height			+= textBox.HeightDelta;
					}

					// Regionに対するtext配置位置。
					// TextBoxのWidth/Heightは１文字でも存在できる。
					if( newTextBox.HorizontalPos > bRegionRect.Width - 1
						|| newTextBox.VerticalPos > bRegionRect.Height - 1
						|| newTextBox.Width < 1
						|| newTextBox.Height < 1
						|| newTextBox.Width > bRegionRect.Width - newTextBox.HorizontalPos
						|| newTextBox.Height > bRegionRect.Height - newTextBox.VerticalPos )
					{
						return false;
					}
				}
			}
			return true; 
		}
	}
}
