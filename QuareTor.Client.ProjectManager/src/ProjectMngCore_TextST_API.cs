/*
 * Converts Text subtitle styling assets, region styles and dialog styles, between object form and
 * database records, and also creates and deletes them. The Set methods fill the shared columns
 * through SetAssetSubordinate, store nested fields and referenced assets as IDs, save through the
 * access layer and then call SetUpdateFlag after a successful write. The Get methods rebuild
 * objects from records, reading only flagged columns and turning stored IDs back into assets with
 * GetAsset; any exception makes them return null. The Remove methods delete by ID and object type
 * and call ReturnUsedId only after a successful delete. A new dialog style is created together
 * with its own palette.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Database;
using Oid = System.Int64;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using PlayListTypes = QuareTor.Objects.BD.PlayList.PlayListTypes;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// ProjectMngCore_TextST_API の概要の説明です。
	/// </summary>
	public partial class ProjectMngCore
	{
		/// <summary>
		/// RegionStyleを更新する
		/// </summary>
		/// <param name="obj">更新対象のRegionStyle</param>
		/// <returns>処理結果</returns>
		protected AuthAppResult SetTextSTRegionStyle( object obj )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			TextSTRegionStyle localObj = (TextSTRegionStyle)obj;
			DbRegionStyle dbObj = new DbRegionStyle();

			// festStyleの特有の処理
			result = SetAssetSubordinate( obj, dbObj );
			// The shared columns must succeed first; on failure the caller gets
			// SetAssetSubordinate's own result rather than a generic Error.
			if( !result.IsResultSuccess )
			{
				return result;
			}
			dbObj.SetRegionStyleId( localObj.RegionStyleID );

			FontInfo dbFontInfo = new FontInfo();
			
			// The font is referenced by ID only; without a FontRef that column stays unset while
			// size, style, colors and outline are still written.
			if( localObj.Font.FontRef != null )
			{
				dbFontInfo.SetFontIdRef( localObj.Font.FontRef.ID );
			}
			dbFontInfo.SetFontSize( localObj.Font.FontSize );
			// FontStyle and OutLineThickness are stored as bytes and cast back to FontStyleType
			// and OutlineTicknessType when GetTextSTRegionStyle reads them.
			dbFontInfo.SetFontStyle( (byte)localObj.Font.FontStyle );
			dbFontInfo.SetPaletteEntryIdRef( localObj.Font.PaletteEntryIDRef );
			dbFontInfo.SetOutLinePaletteEntryIDRef( localObj.Font.OutLinePaletteEntryIDRef );
			dbFontInfo.SetOutLineThickness( (byte)localObj.Font.OutLineThickness );
			
			dbObj.SetFontInfo( dbFontInfo );

			dbObj.SetLineSpace( localObj.LineSpace );

			RegionInfo dbRegionInfo = new RegionInfo();

			// Region and text box geometry go into new RegionInfo and TextBox records whose fields
			// mirror the RegionRectStruct and TextBoxStruct read back in GetTextSTRegionStyle.
			dbRegionInfo.SetBackgroundPaletteEntryIdRef( localObj.GetRegionRect().BackgroundPaletteEntryIDRef );
			dbRegionInfo.SetHeight( localObj.GetRegionRect().Height );
			dbRegionInfo.SetHorizontalPosition( localObj.GetRegionRect().HorizontalPos );
			dbRegionInfo.SetVerticalPosition( localObj.GetRegionRect().VerticalPos );
			dbRegionInfo.SetWidth( localObj.GetRegionRect().Width );

			dbObj.SetRegionInfo( dbRegionInfo );

			TextBox dbTextBox = new TextBox();

			dbTextBox.SetHeight( localObj.GetTextBox().Height );
			dbTextBox.SetHorizontalAlignment( (byte)localObj.GetTextBox().HorizontalAlignment );
			dbTextBox.SetHorizontalPosition( localObj.GetTextBox().HorizontalPos );
			dbTextBox.SetTextFlow( (byte)localObj.GetTextBox().TextFlow );
            dbTextBox.SetVerticalAlignment((byte)localObj.GetTextBox().VerticalAlignment);
			dbTextBox.SetVerticalPosition( localObj.GetTextBox().VerticalPos );
			dbTextBox.SetWidth( localObj.GetTextBox().Width );

			dbObj.SetTextBox( dbTextBox );

			// User control styles are stored as an ordered list of IDs, and GetTextSTRegionStyle
			// restores them in that order through GetAsset.
			foreach( TextSTUserControlStyle userControlStyle in localObj.UserControls )
			{
				dbObj.AddUserControlStyleIdList( userControlStyle.ID );
			}

			result = this.access.SetRegionStyle( dbObj );

			// The update flag is set only after the write succeeds, so a failed save leaves the
			// object's flag as it was.
			if( result.IsResultSuccess )
			{
				// 保存に成功したら更新フラグをセットする
				this.SetUpdateFlag( localObj.ID, ObjectType.TextSTRegionStyle, true );
			}

			return result;
		}

		/// <summary>
		/// RegionStyleを取得する
		/// </summary>
		/// <param name="dbObj">Database.DbObjectオブジェクト</param>
		/// <returns>Objects.Asset.DataObjectV2オブジェクト</returns>
		protected object GetTextSTRegionStyle( object dbObj )
		{
			// Stays null for a record that is not a DbRegionStyle, and the catch below also
			// returns null for any exception during conversion.
			TextSTRegionStyle obj = null;
			try
			{
				if( dbObj is DbRegionStyle )
				{
					DbRegionStyle assetObj = (DbRegionStyle)dbObj;
					obj = new TextSTRegionStyle( assetObj.GetId(), assetObj.GetName() );
					// Shared columns are restored first; each style column after them is read only
					// when its flag is set, so missing ones keep the constructor's defaults.
					this.GetAssetSubordinate( obj, assetObj );
					if( assetObj.IsLineSpaceFlg() ) obj.LineSpace = assetObj.GetLineSpace();
					if( assetObj.IsRegionStyleIdFlg() ) obj.RegionStyleID = assetObj.GetRegionStyleId();
					
					// Each nested structure is built only when the record holds it; if GetFontInfo
					// returns null, FontDB is not assigned at all.
					FontInfo dbFontInfo = assetObj.GetFontInfo();
					if( dbFontInfo != null )
					{
						FontStruct localStruct = new FontStruct();
						if( dbFontInfo.IsFontIdRefFlg() )
						{
							long id = dbFontInfo.GetFontIdRef();
							// The stored ID is resolved into the loaded FontAsset, the reverse of
							// storing FontRef.ID in SetTextSTRegionStyle.
							localStruct.FontRef = (FontAsset)this.GetAsset( id, ObjectType.Font );
						}
						if( dbFontInfo.IsFontSizeFlg() )
						{
							localStruct.FontSize = dbFontInfo.GetFontSize();
						}
						if( dbFontInfo.IsFontStyleFlg() )
						{
							localStruct.FontStyle = (FontStyleType)dbFontInfo.GetFontStyle();
						}
						if( dbFontInfo.IsPaletteEntryIdRefFlg() )
						{
							localStruct.PaletteEntryIDRef = dbFontInfo.GetPaletteEntryIdRef();
						}
						if( dbFontInfo.IsOutLinePaletteEntryIDRefFlg() )
						{
							localStruct.OutLinePaletteEntryIDRef = dbFontInfo.GetOutLinePaletteEntryIDRef();
						}
						if( dbFontInfo.IsOutLineThicknessFlg() )
						{
							localStruct.OutLineThickness = (OutlineTicknessType)dbFontInfo.GetOutLineThickness();
						}
						
						obj.FontDB = localStruct;
					}

					RegionInfo dbRegionInfo = assetObj.GetRegionInfo();
					if( dbRegionInfo != null )
					{
						RegionRectStruct localStruct = new RegionRectStruct();
						if( dbRegionInfo.IsBackgroundPaletteEntryIdRefFlg() )
						{
							localStruct.BackgroundPaletteEntryIDRef = dbRegionInfo.GetBackgroundPaletteEntryIdRef();
						}
						if( dbRegionInfo.IsHeightFlg() )
						{
							localStruct.Height = dbRegionInfo.GetHeight();
						}
						if( dbRegionInfo.IsHorizontalPositionFlg() )
						{
							localStruct.HorizontalPos = dbRegionInfo.GetHorizontalPosition();
						}
						if( dbRegionInfo.IsVerticalPositionFlg() )
						{
							localStruct.VerticalPos = dbRegionInfo.GetVerticalPosition();
						}
						if( dbRegionInfo.IsWidthFlg() )
						{
							localStruct.Width = dbRegionInfo.GetWidth();
						}
						
						obj.RegionRectDB = localStruct;
					}

					TextBox dbTextBox = assetObj.GetTextBox();
					if( dbTextBox != null )
					{
						TextBoxStruct localStruct = new TextBoxStruct();
						if( dbTextBox.IsHeightFlg() )
						{
							localStruct.Height = dbTextBox.GetHeight();
						}
						if( dbTextBox.IsHorizontalAlignmentFlg() )
						{
							localStruct.HorizontalAlignment = (TextHorizontalAlignmentType)dbTextBox.GetHorizontalAlignment();
						}
						if( dbTextBox.IsHorizontalPositionFlg() )
						{
							localStruct.HorizontalPos = dbTextBox.GetHorizontalPosition();
						}
						if( dbTextBox.IsTextFlowFlg() )
						{
							localStruct.TextFlow = (TextFlowType)dbTextBox.GetTextFlow();
						}
						if( dbTextBox.IsVerticalAlignmentFlg() )
						{
							localStruct.VerticalAlignment = (TextVerticalAlignmentType)dbTextBox.GetVerticalAlignment();
						}
						if( dbTextBox.IsVerticalPositionFlg() )
						{
							localStruct.VerticalPos = dbTextBox.GetVerticalPosition();
						}
						if( dbTextBox.IsWidthFlg() )
						{
							localStruct.Width = dbTextBox.GetWidth();
						}
						
						obj.TextBoxDB = localStruct;
					}

					// Each ID becomes an asset lookup in stored order; the cast means an asset of
					// another type throws, which the catch turns into a null result.
					foreach( long id in assetObj.GetUserControlStyleIdList() )
					{
						obj.AddUserControlStyle( (TextSTUserControlStyle)this.GetAsset( id, ObjectType.TextSTUserControlStyle ) );
					}
				}
			}
			catch
			{
				return null;
			}

			return obj;
		}

		/// <summary>
		/// RegionStyleを削除する
		/// </summary>
		/// <param name="obj">削除対象のRegionStyle</param>
		/// <returns>処理結果</returns>
		protected AuthAppResult RemoveTextSTRegionStyle( object obj )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
			try
			{
				TextSTRegionStyle localObj = (TextSTRegionStyle)obj;

				// Deletion is keyed by the object's ID together with its own ObjectType.
				result = this.access.RemoveAsset( localObj.ID, localObj.ObjectType );

				if( result.IsResultSuccess )
				{
					// The ID is handed back only after the database delete succeeds.
					this.ReturnUsedId( localObj.ID );
				}

			}
			catch( Exception e )
			{
				// Any exception, including a failed cast of obj, becomes a result code instead of
				// propagating to the caller.
				result.Code = this.ConvertExceptionToPmngCode( e );
			}
			
			return result;
		}

		/// <summary>
		/// DialogStyleを新規作成し、返す
		/// </summary>
		/// <param name="codingType">CodingType</param>
		/// <param name="isVirtual">true：VirtualDataで作成する、false：ファイルから取得する</param>
		/// <param name="filePath">ファイルパス</param>
		/// <param name="id">ID</param>
		/// <returns>TextSTDialogStyle</returns>
		protected object NewTextSTDialogStyle( CodingType codingType, bool isVirtual, string filePath, Oid id )
		{
			TextSTDialogStyle localObj = null;
			try
			{
				// The style takes the caller's ID with a fixed name.
				localObj = new TextSTDialogStyle( id, "DialogStyle" );

				if( localObj != null )
				{
					object obj = null;
					// Each new dialog style gets its own virtual palette from NewAsset, and the
					// palette records the dialog style's ID as its parent.
					this.NewAsset( ObjectType.TextSTPalette, CodingType.TextSubtitle, true, null, null, ref obj );
					localObj.Palette = (TextSTPalette)obj;
					localObj.Palette.ParentObjectID = id;
				}
				else
				{
					localObj = null;
				}
			}
			catch
			{
			}

			// Exceptions are swallowed: null comes back only if the constructor threw; otherwise
			// the style is returned as far as it was built, possibly without its palette.
			return localObj;
		}

		/// <summary>
		/// DialogStyleを更新する
		/// </summary>
		/// <param name="obj">Database.DbObjectオブジェクト</param>
		/// <returns>処理結果</returns>
		protected AuthAppResult SetTextSTDialogStyle( object obj )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
			
			TextSTDialogStyle localObj = (TextSTDialogStyle)obj;
			DbDialogStyle dbObj = new DbDialogStyle();

			// festStyleの特有の処理
			result = this.SetAssetSubordinate( obj, dbObj );
			if( !result.IsResultSuccess )
			{
				return result;
			}

			if( localObj.Palette != null )
			{
				// The palette is stored as an ID reference; with no palette the column stays
				// unset.
				dbObj.SetPalletIdRef( localObj.Palette.ID );
			}
			// PlayerStyleFlag is stored as a byte and read back through int into
			// PlayerStyleFlagType by GetTextSTDialogStyle.
			dbObj.SetPlayerStyleFlag( (byte)localObj.PlayerStyleFlag );

			// Region styles are stored as an ordered ID list, which GetTextSTDialogStyle reads
			// back in the same order.
			foreach( TextSTRegionStyle regionStyle in localObj.RegionStyles )
			{
				dbObj.AddRegionStyleId( regionStyle.ID );
			}
		
			result = this.access.SetDialogStyle( dbObj );

			// As for region styles, the update flag is set only after a successful write.
			if( result.IsResultSuccess )
			{
				// 保存に成功したら更新フラグをセットする
				this.SetUpdateFlag( localObj.ID, ObjectType.TextSTDialogStyle, true );
			}

			return result;
		}

		/// <summary>
		/// DialogStyleを取得する
		/// </summary>
		/// <param name="dbObj">Database.DbObjectオブジェクト</param>
		/// <returns>Objects.Asset.DataObjectV2オブジェクト</returns>
		protected object GetTextSTDialogStyle( object dbObj )
		{
			TextSTDialogStyle obj = null;
			try
			{
				if( dbObj is DbDialogStyle )
				{
					DbDialogStyle assetObj = (DbDialogStyle)dbObj;
					obj = new TextSTDialogStyle( assetObj.GetId(), assetObj.GetName() );
					this.GetAssetSubordinate( obj, assetObj );

					if( assetObj.IsPalletIdRefFlg() )
					{
						long id = assetObj.GetPalletIdRef();
						obj.Palette = (TextSTPalette)this.GetAsset( id, ObjectType.TextSTPalette );
					}
					if( assetObj.IsPlayerStyleFlagFlg() ) obj.PlayerStyleFlag = (PlayerStyleFlagType)(int)assetObj.GetPlayerStyleFlag();

					// RegionStyles is replaced by a new list built in stored ID order; each
					// GetAsset result is added as returned, with no cast or null check.
					ArrayList regionStyles = new ArrayList();
					foreach( long id in assetObj.GetRegionStyleIdList() )
					{
						regionStyles.Add( this.GetAsset( id, ObjectType.TextSTRegionStyle ) );
					}
					obj.RegionStyles = regionStyles;
				}
			}
			catch
			{
				return null;
			}

			return obj;
		}

		/// <summary>
		/// DialogStyleを削除する
		/// </summary>
		/// <param name="obj">削除対象のDialogStyle</param>
		/// <returns>処理結果</returns>
		protected AuthAppResult RemoveTextSTDialogStyle( object obj )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
			try
			{
				TextSTDialogStyle localObj = (TextSTDialogStyle)obj;

				// Follows the same rule as RemoveTextSTRegionStyle: delete by ID and ObjectType,
				// release the ID on success, and turn any exception into a result code.
				result = this.access.RemoveAsset( localObj.ID, localObj.ObjectType );

				if( result.IsResultSuccess )
				{
					this.ReturnUsedId( localObj.ID );
				}

			}
			catch( Exception e )
			{
				result.Code = this.ConvertExceptionToPmngCode( e );
			}
			
			return result;
		}
	}
}
