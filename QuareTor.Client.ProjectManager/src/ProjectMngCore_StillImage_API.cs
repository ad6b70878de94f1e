/*
 * Converts between the editor's asset and playlist objects and their database records, in both
 * directions. Background color settings and playlists are read from records into object form, and
 * stored IDs are turned back into loaded objects through GetAsset, GetPlayItem, GetSubPath,
 * GetPLMark and GetPipMetadata. Sound, still image and font assets go the other way. Each Set
 * method picks a record type from the asset's runtime type, fills the shared columns through
 * SetAssetBase, copies its own fields and passes the record to the matching access layer Set call.
 * The AuthAppResult in each Set method starts as Error and changes only on the success path.
 */
using System;
using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Database;
using Oid = System.Int64;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Library;
using PlayListTypes = QuareTor.Objects.BD.PlayList.PlayListTypes;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// ProjectMngCore_StillImage_API の概要の説明です。
	/// </summary>
	public partial class ProjectMngCore
	{
		/// <summary>
		/// BackColorInfoをDatabase.DbBackColorInfoに変換する
		/// </summary>
		/// <param name="bcInfo">変換対象のBackColorInfo</param>
		/// <returns>DbBackColorInfo</returns>
		protected DbBackColorInfo ConvertBackColorInfo( BackColorInfo bcInfo )
		{
			// A null BackColorInfo yields null rather than an empty record, so callers can tell
			// that no background color was given.
			DbBackColorInfo dbBCInfo = null;
			if( bcInfo != null )
			{
				dbBCInfo = new DbBackColorInfo();
				if( bcInfo.StillImageRef != null )
				{
					// Assets are stored only by ID; a missing reference leaves that column unset
					// instead of writing a placeholder.
					dbBCInfo.SetImageRef( bcInfo.StillImageRef.ID );
				}
				if( bcInfo.VideoRef != null )
				{
					dbBCInfo.SetVideoRef( bcInfo.VideoRef.ID );
				}
				// Unlike the two references, SetPTS and the palette entry are copied
				// unconditionally, so the record always gets a PTS and a YUV palette with entry
				// ID, Y, Cr, Cb and T.
				dbBCInfo.SetSetPts( bcInfo.SetPTS );
				YUVPaletteEntry entry = bcInfo.BackColor;
				DbYUVPalette backColor = new DbYUVPalette();
				backColor.SetEntryId( entry.entry_id );
				backColor.SetY( entry.Y );
				backColor.SetCr( entry.Cr );
				backColor.SetCb( entry.Cb );
				backColor.SetT( entry.T );

				dbBCInfo.SetYuvPalette( backColor );
			}
			return dbBCInfo;
		}

		/// <summary>
		/// BackColorInfoテーブルを取得する
		/// </summary>
		/// <param name="dbBcInfo">Database.DbBackColorInfoオブジェクト</param>
		/// <returns>BackColorInfo</returns>
		protected BackColorInfo ConvertBackColorInfo( DbBackColorInfo dbBcInfo)
		{
			// Reverses the conversion above. Each column is read only when its flag says it was
			// stored, so absent values keep the BackColorInfo defaults, and stored asset IDs are
			// resolved back into loaded assets.
			BackColorInfo bcInfo = null;
			if( dbBcInfo != null )
			{
				bcInfo = new BackColorInfo();

				if( dbBcInfo.IsImageRefFlg() )
				{
					bcInfo.StillImageRef = (StillImage)GetAsset( dbBcInfo.GetImageRef(),
						ObjectType.StillImage );

					// ImageName and ImageType are set only if the lookup found the asset; an ID
					// that no longer resolves leaves them at their defaults.
					if( bcInfo.StillImageRef != null )
					{
						bcInfo.ImageName = bcInfo.StillImageRef.Name;
						bcInfo.ImageType = BackColorImageType.StillImageAsset;
					}
				}
				// The video reference is handled after the still image, so when a record carries
				// both, ImageName and ImageType end up describing the video asset.
				if( dbBcInfo.IsVideoRefFlg() )
				{
					bcInfo.VideoRef = (VideoAsset)GetAsset( dbBcInfo.GetVideoRef(),
						ObjectType.Video );

					if( bcInfo.VideoRef != null )
					{
						bcInfo.ImageName = bcInfo.VideoRef.Name;
						bcInfo.ImageType = BackColorImageType.VideoAsset;
					}
				}
				if( dbBcInfo.IsSetPtsFlg() ) 
				{
					bcInfo.SetPTS = dbBcInfo.GetSetPts();
				}

				// The palette is optional; without it BackColor is left untouched, and with it
				// each channel is taken only when flagged, the rest staying at YUVPaletteEntry
				// defaults.
				DbYUVPalette dbYUVPal = dbBcInfo.GetYuvPalette();
				if( dbYUVPal != null )
				{
					YUVPaletteEntry backColor = new YUVPaletteEntry();
					if( dbYUVPal.IsEntryIdFlg() )
					{
						backColor.entry_id = dbYUVPal.GetEntryId();
					}
					if( dbYUVPal.IsYFlg() )
					{
						backColor.Y = dbYUVPal.GetY();
					}
					if( dbYUVPal.IsCrFlg() )
					{
						backColor.Cr = dbYUVPal.GetCr();
					}
					if( dbYUVPal.IsCbFlg() )
					{
						backColor.Cb = dbYUVPal.GetCb();
					}
					if( dbYUVPal.IsTFlg() )
					{
						backColor.T = dbYUVPal.GetT();
					}
					
					bcInfo.BackColor = backColor;
				}
			}
			return bcInfo;
		}

		/// <summary>
		/// Soundオブジェクトのデータを更新する
		/// </summary>
		/// <param name="obj">Database.DbObjectオブジェクト</param>
		/// <returns>処理結果</returns>
		protected AuthAppResult SetSound( object obj )
		{
			// Starting at Error means any input this method does not handle falls through to a
			// failed result without touching the database.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			SoundAsset sound = (SoundAsset)obj;
			if ( sound != null )
			{
				DbSound dbObj = null;

				// SoundWaveの場合
				if( obj is SoundWave )
				{
					// SoundWave is the only sound type converted; for any other SoundAsset the
					// result stays Error and access.SetSound is never reached with the null dbObj.
					dbObj = new DbWave();
					result = this.SetSoundWave( (SoundWave)(object)sound, (DbWave)(object)dbObj );
				}

				// The record is written only after SetSoundWave has filled it, which in turn runs
				// SetSoundBase and SetAssetBase.
				if( result.IsResultSuccess )
				{
					result = this.access.SetSound( dbObj );
				}
			}
			
			return result;
		}

		/// <summary>
		/// SoundBaseオブジェクトのデータを更新する
		/// </summary>
		/// <param name="sound">元データ</param>
		/// <param name="dbSound">更新対象</param>
		/// <returns>処理結果</returns>
		protected AuthAppResult SetSoundBase( SoundAsset sound, DbSound dbSound )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if( sound != null )
			{
				// The common asset columns come first; if they fail the method stops with Error
				// and no sound fields are copied.
				if( !this.SetAssetBase( sound, dbSound ).IsResultSuccess )
				{
					return result;
				}

				dbSound.SetBitsPerSample( sound.BitsPerSample );
				dbSound.SetChannel( sound.Channel );
				dbSound.SetSamplingRate( sound.SamplingRate );
				dbSound.SetDataOffset( sound.DataOffset );
				dbSound.SetDataSize( sound.DataSize );

				dbSound.SetSoundId( sound.SoundID );
			
				dbSound.SetIsUpdate( true );

                result.Code = AuthAppResultCode.Success;
			}

			return result;
		}

		/// <summary>
		/// SoundWaveオブジェクトのデータを更新する
		/// </summary>
		/// <param name="wave">元データ</param>
		/// <param name="dbWave">更新対象</param>
		/// <returns>処理結果</returns>
		protected AuthAppResult SetSoundWave( SoundWave wave, DbWave dbWave )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if( wave != null )
			{
				// Only the SoundBase fields are copied for a wave, so success here just mirrors
				// SetSoundBase.
				if( !this.SetSoundBase( wave, dbWave ).IsResultSuccess )
				{
					return result;
                }

                result.Code = AuthAppResultCode.Success;
			}

			return result;
		}

		/// <summary>
		/// StillImageオブジェクトのデータを更新する
		/// </summary>
		/// <param name="obj">更新対象のStillImage</param>
		/// <returns>処理結果</returns>
		protected AuthAppResult SetStillImage( object obj )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			StillImage tiff = (StillImage)obj;
			if( tiff != null )
			{
				DbStillImage dbObj = null;

				// TiffAssetの場合
				if( obj is TiffAsset )
				{
					// The record type follows the asset's runtime type, checked as Tiff, then Png,
					// then Ods; the first match wins.
					dbObj = new DbTiff();
				}
				else if( obj is PngAsset )
				{
					dbObj = new DbPng();
				}

				else if( obj is OdsAsset )
				{
					dbObj = new DbOds();
				}

					// 何にも該当しない場合
				else
				{
					// An unsupported image type returns Error before SetAssetBase runs, so nothing
					// is written.
					return result;
				}

				if( !this.SetAssetBase( obj, dbObj ).IsResultSuccess )
				{
					return result;
				}
				
				// Height, width and hash are shared by all three image types and are copied after
				// the common asset columns.
				dbObj.SetImageHeight( tiff.Height );
				dbObj.SetImageWidth( tiff.Width );
				dbObj.SetHash( tiff.HashValue );

				//Ods特有の処理を追加
				if (obj is OdsAsset)
				{
					// The cast holds because dbObj was created as DbOds in the matching branch
					// above.
					DbOds dbOds = (DbOds) dbObj;
					OdsAsset odsObj = (OdsAsset) obj;

					dbOds.SetDataLength(odsObj.DataLength);
					dbOds.SetDataOffset(odsObj.DataOffset);
				    // The original image is stored by ID and only when one is linked; otherwise
				    // that column stays unset.
				    if (odsObj.OrigImage != null)
				    {
                        dbOds.SetOrigImageId(odsObj.OrigImage.ID);
				    }
					
				}


				result = this.access.SetStillImage( dbObj );
			}

			return result;
		}

		/// <summary>
		/// FontAssetオブジェクトのデータを更新する
		/// </summary>
		/// <param name="obj">Databaseのオブジェクト</param>
		/// <returns>処理結果</returns>
		protected AuthAppResult SetFont( object obj )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			FontAsset font = (FontAsset)obj;
			if( font != null )
			{
				DbFont dbObj = new DbFont();

				// As with the other asset types, a failed SetAssetBase returns Error and the
				// access layer is not called.
				if( !this.SetAssetBase( obj, dbObj ).IsResultSuccess )
				{
					return result;
				}

				dbObj.SetFontName( font.FontName );
				dbObj.SetFontFileNameId( font.FontFileNameID );
			
				dbObj.SetIsUpdate( true );

				result = this.access.SetFont( dbObj );
			}

			return result;
		}

		////////////////////////////////////////////////////////////////////////////////
		// M3タグ用変換

		/// <summary>
		/// PlayList変換
		/// </summary>
		/// <param name="dbPlayList">Databaseのオブジェクト</param>
		/// <returns>変換した PlayList のインスタンス</returns>
		protected PlayList GetPlayListSequence( DbPlayList dbPlayList )
		{
			PlayList playList = null;
			// A null record, or one without a playlist number, is not converted and yields null.
			if( ( dbPlayList != null ) && ( dbPlayList.IsNumberFlg() ) )
			{
				playList = new PlayList( dbPlayList.GetId(),
										 dbPlayList.GetNumber(),
										 dbPlayList.GetName() );

				if( playList != null )
				{
					if( dbPlayList.IsParentFolderIdFlg() )
					{
						playList.ParentFolderID = dbPlayList.GetParentFolderId();
					}
					AppInfoPlayList dbAppInfo = dbPlayList.GetAppInfoPlayList();
					this.ConvertToAssetAppInfoPlayList( ref playList, dbAppInfo );

					if( dbPlayList.IsIsUpdateFlg() )
					{
						playList.UpdateFlag = dbPlayList.GetIsUpdate();
					}

					// １ー２．PlayItem取得処理
					// PlayItem の ID リストの参照
					System.Collections.ArrayList playItemList = dbPlayList.GetPlayItemIdList();
					// piIndex counts only items that resolved, so the list stays dense: for IDs
					// 10, 11, 12 where 11 is not found, item 10 goes to index 0 and item 12 to
					// index 1.
					int piIndex = 0;

					// 各 PlayItem の取得
					for( int pi = 0; pi < playItemList.Count; pi++ )
					{
						// Entries are boxed values; unboxing with (long) requires each one to be
						// stored as a long.
						PlayItem playItem = (PlayItem)this.GetPlayItem( (long)( playItemList[ pi ] ) );

						if( playItem != null )
						{
							// 作成したPlayItemインスタンスのリストへ格納する
							playList.AddPlayItem( piIndex, (PlayItem)playItem );
							piIndex++;
						}
					}

					// ２ー２．SubPath取得処理
					// SubPath図 ID リストの参照
					System.Collections.ArrayList subPathList = dbPlayList.GetSubPathIdList();
					// SubPaths follow the same rule as PlayItems: unresolved IDs are skipped and
					// spIndex keeps the indices contiguous.
					int spIndex = 0;

					// 各 SubPath の取得
					for( int sp = 0; sp < subPathList.Count; sp++ )
					{
						SubPath subPath = (SubPath)this.GetSubPath( (long)( subPathList[ sp ] ) );

						if( subPath != null )
						{
							// 作成したSubPathインスタンスのリストへ格納する
							playList.AddSubPath( spIndex, (SubPath)subPath );
							spIndex++;
						}
					}

					// ３ー２．PlayListMark取得処理
					// PLMark の ID リストの参照
					System.Collections.ArrayList playListMarkList = dbPlayList.GetPlMarkIdList();

					// 各 PLMark の取得
					if( playListMarkList != null )
					{
						int plIndex = 0;
						for( int pl = 0; pl < playListMarkList.Count; pl++ )
						{
							// Marks are resolved and packed the same way, with plIndex counting
							// only the marks that were found.
							PlayList.PlayListMarkData playListMark = (PlayList.PlayListMarkData)this.GetPLMark( (long)( playListMarkList[ pl ] ) );

							if( playListMark != null )
							{
								// 作成したPlayListMarkインスタンスのリストへ格納する
								playList.AddPlayListMark( plIndex, (PlayList.PlayListMarkData)playListMark );
								plIndex++;
							}
						}
					}

					// ４．PipMeta取得処理
					if( dbPlayList.IsExtensionDataIdRefFlg() )
					{
						// Extension data is loaded as PipMetadata and kept through the
						// ExtensionData base type, only when the record holds a reference to it.
						PipMetadata pipMeta = (PipMetadata)this.GetPipMetadata( dbPlayList.GetExtensionDataIdRef() );

						playList.ExtensionData = (ExtensionData)pipMeta;
					}

					if ( dbPlayList.IsPlayListTypeFlg() )
					{
						playList.PlayListType = ( PlayListTypes ) dbPlayList.GetPlayListType();
					}
					else
					{
						// A record with no stored playlist type is treated as a main movie
						// playlist.
						playList.PlayListType = ( PlayListTypes ) PlayListTypes.MAIN_MOVIE;
					}

					if( dbPlayList.IsIsUsedContentFlg() )
					{
						playList.IsUsedContent = dbPlayList.GetIsUsedContent();
					}
				}
			}

			return playList;
		}
	}
}
