/*
 * Collects the child objects of an authoring asset as type-and-ID pairs, creates new media assets
 * from a coding type, stores folders, and turns database records into asset objects.
 * GetChildObjectInfo walks from graphics, epochs, display sets, pages, effects, buttons and
 * text-subtitle styles down to their parts. It appends to one caller-owned list and recurses when
 * asked. The New* factories pick a concrete class by coding type, and most of them then read the
 * project description through the shared access object to stamp its language code on the new
 * asset. The Get* wrappers and ConvertToAssetBlock route a database record to the matching
 * ConvertToAsset* method, either by testing its runtime type or by its data object type code.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Database;
using QuareTor.Objects.Asset;
using QuareTor.Xml.SysInfoMaker;

namespace QuareTor.Client.ProjectManager
{
	public partial class ProjectMngCore
	{
		/// <summary>
		/// Adds an ObjectInfo for every direct child of assetObject to getAssetList, with objType
		/// choosing how to walk it. When flag is true it descends depth first, so each child is
		/// followed at once by its own descendants. The list is never cleared or checked for
		/// repeats: it keeps what the caller passed in, and a child reached through two parents is
		/// added twice. objType must match assetObject's real class, or the cast in the chosen case
		/// throws.
		/// </summary>
		public	bool	GetChildObjectInfo( ObjectType objType, object assetObject, bool flag, ref ArrayList getAssetList )
		{
			bool										ret		= true;
			GraphBaseAsset								pgAsset;
			ObjectInfo									objInfo;
			PGAsset										pgAss;
			ObjectInfo									objInfo2;
			IGEpoch										igEpoch;
			ObjectInfo									objInfo3;
			PGEpoch										pgEpoch;
			ObjectInfo									objInfo4;
			ObjectInfo									objInfo5;
			IGDisplaySet								igSet;
			ObjectInfo									objInfo6;
			ObjectInfo									objInfo7;
			PGDisplaySet								pgSet;
			ObjectInfo									objInfo8;
			ObjectInfo									objInfo9;
			ObjectInfo									objInfo10;
			IGPage										igPage;
			ObjectInfo									objInfo11;
			ObjectInfo									objInfo12;
			ObjectInfo									objInfo13;
			ObjectInfo									objInfo14;
			EffectSequence								effectSeq;
			ObjectInfo									objInfo15;
			ObjectInfo									objInfo16;
			Effect										effect;
			ObjectInfo									objInfo17;
			ButtonOverlapGroup							btnOlGrp;
			ObjectInfo									objInfo18;
			Button										btn;
			ObjectInfo									objInfo19;
			TextSTAsset									txtStAsset;
			ObjectInfo									objInfo20;
			ObjectInfo									objInfo21;
			TextSTDialogStyle							dlgStyle;
			ObjectInfo									objInfo22;
			ObjectInfo									objInfo23;
			TextSTRegionStyle							regnStyle;
			ObjectInfo									objInfo24;
			TextSTDialogPresentation					dlgPresent;
			ObjectInfo									objInfo25;
			ObjectInfo									objInfo26;
			TextSTDialogRegion							dlgRegn;
			ObjectInfo									objInfo27;
			// Example with flag true: an IGPage whose InEffect holds one Window and two Effects,
			// each with one CompositionObject, adds the sequence, the window, effect 1, its
			// composition, effect 2 and its composition, in that order. With flag false only the
			// sequence is added from that branch.
			switch (objType)
			{
				case ObjectType.IG:
					pgAsset			= (GraphBaseAsset)assetObject;
					// IG assets are read through the graphics base class. On recursion, each
					// epoch's own ObjectType picks the case that walks it.
					foreach ( IGPGEpoch epoch in pgAsset.Epochs )
					{
						objInfo		= new ObjectInfo( epoch.ObjectType, epoch.ID );

						getAssetList.Add( objInfo );
						if ( flag == true )
						{
							GetChildObjectInfo( epoch.ObjectType, epoch, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.PG:
					pgAss			= (PGAsset)assetObject;
					//Epoch欠落の場合Epochの情報を取得する
					if ( true != pgAss.HasValidEpochs )
					{
						// Only the local reference switches to the reloaded instance, and the loop
						// below reads the epochs of that instance.
						pgAss		= (PGAsset)this.GetAssetWithInstance( pgAss.ID, ObjectType.PG, 1 );
					}
					foreach ( IGPGEpoch epoch in pgAss.Epochs )
					{
						objInfo		= new ObjectInfo( epoch.ObjectType, epoch.ID );

						getAssetList.Add( objInfo );
						if ( flag == true )
						{
							GetChildObjectInfo( epoch.ObjectType, epoch, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.IGEpoch:
					igEpoch			= (IGEpoch)assetObject;
					foreach ( IGDisplaySet igDs in igEpoch.DisplaySets )
					{
						objInfo2	= new ObjectInfo( igDs.ObjectType, igDs.ID );

						getAssetList.Add( objInfo2 );
						if ( flag == true )
						{
							GetChildObjectInfo( igDs.ObjectType, igDs, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.PGEpoch:
					pgEpoch			= (PGEpoch)assetObject;
					//DisplaySet・Window欠落の場合Epochの情報を取得する
					if ( ( true != pgEpoch.HasValidDisplaySets ) ||
						 ( true != pgEpoch.HasValidWindows ) )
					{
						// A missing list of either kind triggers one reload of the whole epoch,
						// and both loops below then read the reloaded instance.
						pgEpoch		= (PGEpoch)this.GetAssetWithInstance( pgEpoch.ID, ObjectType.PGEpoch, 1 );
					}
					foreach ( IGPGDisplaySet pgDs in pgEpoch.DisplaySets )
					{
						objInfo4	= new ObjectInfo( pgDs.ObjectType, pgDs.ID );

						getAssetList.Add( objInfo4 );
						if ( flag == true )
						{
							GetChildObjectInfo( pgDs.ObjectType, pgDs, flag, ref getAssetList );
						}
					}
					// Windows are listed as leaves: they are added but never walked into, whatever
					// flag says.
					foreach ( Window win in pgEpoch.Windows )
					{
						objInfo5	= new ObjectInfo( win.ObjectType, win.ID );

						getAssetList.Add( objInfo5 );
					}
					break;
				case ObjectType.IGDisplaySet:
					igSet			= (IGDisplaySet)assetObject;
					// Palettes are leaves here; only pages are descended into.
					foreach ( IGPGPalette palette in igSet.Palettes )
					{
						objInfo6	= new ObjectInfo( palette.ObjectType, palette.ID );

						getAssetList.Add( objInfo6 );
					}
					foreach ( IGPage page in igSet.Pages )
					{
						objInfo7	= new ObjectInfo( page.ObjectType, page.ID );

						getAssetList.Add( objInfo7 );
						if ( flag == true )
						{
							GetChildObjectInfo( page.ObjectType, page, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.PGDisplaySet:
					pgSet			= (PGDisplaySet)assetObject;
					//Composition欠落の場合Displayset情報を取得する
					if ( true != pgSet.HasValidCompositions )
					{
						// The display set is reloaded as a whole when compositions are missing, so
						// the palette reference and page read below also come from the reloaded
						// instance.
						pgSet		= (PGDisplaySet)this.GetAssetWithInstance( pgSet.ID, ObjectType.PGDisplaySet, 1 );
					}
					// The palette, the compositions and the page are all added without recursion,
					// so a PG display set ends its branch of the walk even when flag is true.
					if ( null != pgSet.PaletteRef )
					{
						objInfo8	= new ObjectInfo( pgSet.PaletteRef.ObjectType, pgSet.PaletteRef.ID );

						getAssetList.Add( objInfo8 );
					}
					foreach ( CompositionObject compo in pgSet.CompositionObject )
					{
						objInfo9	= new ObjectInfo( compo.ObjectType, compo.ID );

						getAssetList.Add( objInfo9 );
					}
					if ( null != pgSet.Page )
					{
						objInfo10	= new ObjectInfo( pgSet.Page.ObjectType, pgSet.Page.ID );

						getAssetList.Add( objInfo10 );
					}
					break;
				case ObjectType.IGPage:
					igPage			= (IGPage)assetObject;
					// Each optional part is added only when present. The mask table is a leaf,
					// while the two effect sequences and the button groups are descended into when
					// flag is true.
					if ( null != igPage.UOMaskTable )
					{
						objInfo11	= new ObjectInfo( igPage.UOMaskTable.ObjectType, igPage.UOMaskTable.ID );

						getAssetList.Add( objInfo11 );
					}
					if ( null != igPage.InEffect )
					{
						objInfo12	= new ObjectInfo( igPage.InEffect.ObjectType, igPage.InEffect.ID );

						getAssetList.Add( objInfo12 );
						if ( flag == true )
						{
							GetChildObjectInfo( igPage.InEffect.ObjectType, igPage.InEffect, flag, ref getAssetList );
						}
					}
					if ( null != igPage.OutEffect )
					{
						objInfo13	= new ObjectInfo( igPage.OutEffect.ObjectType, igPage.OutEffect.ID );

						getAssetList.Add( objInfo13 );
						if ( flag == true )
						{
							GetChildObjectInfo( igPage.OutEffect.ObjectType, igPage.OutEffect, flag, ref getAssetList );
						}
					}
					foreach ( ButtonOverlapGroup group in igPage.ButtonOverlapGroup )
					{
						objInfo14	= new ObjectInfo( group.ObjectType, group.ID );

						getAssetList.Add( objInfo14 );
						if ( flag == true )
						{
							GetChildObjectInfo( group.ObjectType, group, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.IGEffectSequence:
					effectSeq		= (EffectSequence)assetObject;
					// The sequence's windows come before its effects in the list, and they are not
					// recursed into.
					foreach ( Window win in effectSeq.Windows )
					{
						objInfo15	= new ObjectInfo( win.ObjectType, win.ID );

						getAssetList.Add( objInfo15 );
					}
					foreach ( Effect eff in effectSeq.Effects )
					{
						objInfo16	= new ObjectInfo( eff.ObjectType, eff.ID );

						getAssetList.Add( objInfo16 );
						if ( flag == true )
						{
							GetChildObjectInfo( eff.ObjectType, eff, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.IGEffect:
					effect			= (Effect)assetObject;
					// Composition objects of an effect are leaves.
					foreach ( CompositionObject compo in effect.CompositionObjects )
					{
						objInfo17	= new ObjectInfo( compo.ObjectType, compo.ID );

						getAssetList.Add( objInfo17 );
					}
					break;
				case ObjectType.IGButtonOverlapGroup:
					btnOlGrp		= (ButtonOverlapGroup)assetObject;
					// With flag true, each button is followed in the list by its navigation
					// command list, when it has one.
					foreach ( Button button in btnOlGrp.Buttons )
					{
						objInfo18	= new ObjectInfo( button.ObjectType, button.ID );

						getAssetList.Add( objInfo18 );
						if ( flag == true )
						{
							GetChildObjectInfo( button.ObjectType, button, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.IGButton:
					btn				= (Button)assetObject;
					if ( null != btn.NaviCmdList )
					{
						objInfo19	= new ObjectInfo( btn.NaviCmdList.ObjectType, btn.NaviCmdList.ID );

						getAssetList.Add( objInfo19 );
					}
					break;
				case ObjectType.TextST:
					// The dialog style goes into the list before any presentation. With flag set,
					// its palette, region styles and their user controls follow it before the
					// first presentation appears.
					txtStAsset		= (TextSTAsset)assetObject;
					//Region Style情報追加
					if ( null != txtStAsset.DialogStyle )
					{
						objInfo20	= new ObjectInfo( txtStAsset.DialogStyle.ObjectType, txtStAsset.DialogStyle.ID );

						getAssetList.Add( objInfo20 );
					}
					// With flag set, the dialog style is descended into here when it is present.
					if ( ( flag == true ) && ( null != txtStAsset.DialogStyle ) )
					{
						this.GetChildObjectInfo( txtStAsset.DialogStyle.ObjectType, txtStAsset.DialogStyle, flag, ref getAssetList );
					}
					foreach ( TextSTDialogPresentation present in txtStAsset.DialogPresentations )
					{
						objInfo21	= new ObjectInfo( present.ObjectType, present.ID );

						getAssetList.Add( objInfo21 );
						if ( flag == true )
						{
							GetChildObjectInfo( present.ObjectType, present, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.TextSTDialogStyle:
					dlgStyle		= (TextSTDialogStyle)assetObject;
					//palette情報取得
					if ( null != dlgStyle.Palette )
					{
						objInfo22	= new ObjectInfo( dlgStyle.Palette.ObjectType, dlgStyle.Palette.ID );

						getAssetList.Add( objInfo22 );
					}
					// With flag set, each region style is followed by its user control styles.
					foreach ( TextSTRegionStyle rgStyle in dlgStyle.RegionStyles )
					{
						objInfo23	= new ObjectInfo( rgStyle.ObjectType, rgStyle.ID );

						getAssetList.Add( objInfo23 );
						if ( flag == true )
						{
							GetChildObjectInfo( rgStyle.ObjectType, rgStyle, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.TextSTRegionStyle:
					regnStyle		= (TextSTRegionStyle)assetObject;
					foreach ( TextSTUserControlStyle usrStyle in regnStyle.UserControls )
					{
						objInfo24	= new ObjectInfo( usrStyle.ObjectType, usrStyle.ID );

						getAssetList.Add( objInfo24 );
					}
					break;
				case ObjectType.TextSTDialogPresentation:
					dlgPresent		= (TextSTDialogPresentation)assetObject;
					//palette情報取得
					if ( null != dlgPresent.Palette )
					{
						objInfo25	= new ObjectInfo( dlgPresent.Palette.ObjectType, dlgPresent.Palette.ID );

						getAssetList.Add( objInfo25 );
					}
					// With flag set, each dialog region is followed by its subtitle, when it has
					// one.
					foreach ( TextSTDialogRegion dlgRegion in dlgPresent.DialogRegions )
					{
						objInfo26	= new ObjectInfo( dlgRegion.ObjectType, dlgRegion.ID );

						getAssetList.Add( objInfo26 );
						if ( flag == true )
						{
							GetChildObjectInfo( dlgRegion.ObjectType, dlgRegion, flag, ref getAssetList );
						}
					}
					break;
				case ObjectType.TextSTDialogRegion:
					dlgRegn			= (TextSTDialogRegion)assetObject;
					// The region's subtitle is the last level; it is added without recursion.
					if ( null != dlgRegn.RegionSubtitle )
					{
						objInfo27	= new ObjectInfo( dlgRegn.RegionSubtitle.ObjectType, dlgRegn.RegionSubtitle.ID );

						getAssetList.Add( objInfo27 );
					}
					break;

				//以下、何もせずにreturn
				case ObjectType.Video:
					// Media assets have no children to list here, so the list is left unchanged.
					break;
				case ObjectType.Audio:
					break;
				case ObjectType.StillImage:
					break;

				default:
					//期待しない値
					break;
			}

			// ret keeps its initial true on every path.
			return ret;
		}

		/// <summary>
		/// Asks the access object for every composition record carrying referenceId and converts
		/// each with GetCompositionObject, dropping conversions that come back null. With no
		/// matching rows the result is an empty list, not null.
		/// </summary>
		public	ArrayList	GetCompositionObjectByReferenceId( long referenceId )
		{
			ArrayList				getAssetList	= new ArrayList();
			object					obj;

			foreach ( DbComposition dbCompo in this.access.GetDbCompositionObjectByReferenceId( referenceId ) )
			{
				obj				= this.GetCompositionObject( dbCompo );

				if ( null != obj )
				{
					getAssetList.Add( obj );
				}
			}

			return	getAssetList;
		}

		/// <summary>
		/// Same pattern as the composition lookup, for button records converted through GetButton.
		/// </summary>
		public	ArrayList	GetButtonObjectByReferenceId( long referenceId )
		{
			ArrayList				getAssetList	= new ArrayList();
			object					obj;

			foreach ( DbButton dbButton in this.access.GetDbButtonObjectByReferenceId( referenceId ) )
			{
				obj				= this.GetButton( dbButton );

				if ( null != obj )
				{
					getAssetList.Add( obj );
				}
			}

			return	getAssetList;
		}

		/// <summary>
		/// Creates the audio class that matches codingType from the caller's id, virtual flag and
		/// path, with the fixed starting name "Audio#?". It then copies the project's language code
		/// onto the asset through the AudioAsset base.
		/// </summary>
		protected	object	NewAudio( CodingType codingType, bool isVirtual, string filePath, long id )
		{
			object						resultObj		= null;
			ProjectDesc					prjDesc;


			switch ( codingType )
			{
				case CodingType.Audio_AC3:
					resultObj	= new AudioAC3( id, "Audio#?", codingType, isVirtual, filePath );
					break;
				case CodingType.Audio_DTS:
					// The literal CodingType.Audio_DTS equals codingType on this branch.
					resultObj	= new AudioDts( id, "Audio#?", isVirtual, filePath, CodingType.Audio_DTS );
					break;
				case CodingType.Audio_Wave:
					resultObj	= new AudioWave( id, "Audio#?", isVirtual, filePath );
					break;
				// Both Dolby Digital Plus codes share one class; passing codingType through keeps
				// which of the two was requested.
				case CodingType.Audio_DolbyDigitalPlus_Primary:	// AC3 Plus
				case CodingType.Audio_DolbyDigitalPlus_Secondary:		// DD+
					resultObj	= new AudioDDP(id, "Audio#?", codingType, isVirtual, filePath);
					break;
				// The two DTS-HD codes likewise share AudioDtsHD, which takes codingType as its
				// last argument.
				case CodingType.Audio_DTSHD:		// DTS-HD
				case CodingType.Audio_DTSHDLBR_Secondary:	// DTS-HDXLL
					resultObj	= new AudioDtsHD( id, "Audio#?", isVirtual, filePath, codingType );
					break;
				case CodingType.Audio_DolbyLossless:
					resultObj	= new AudioDDLossless(id, "Audio#?", codingType, isVirtual, filePath);
					break;
				default:
					//代入なし
					break;
			}

			// プロジェクトの言語コードを設定する
			prjDesc						= this.access.GetProjectInfo();
			( (AudioAsset)resultObj ).LanguageCode		= prjDesc.GetLanguageCode();

			return resultObj;
		}

		/// <summary>
		/// Creates an MPEG-2, MPEG-4 AVC or VC-1 video asset. The project's language goes into a
		/// new closed caption info that replaces the asset's ClosedCaptionInfo, instead of into a
		/// LanguageCode property as in the other factories.
		/// </summary>
		protected	object	NewVideo( CodingType codingType, bool isVirtual, string filePath, long id )
		{
			object						resultObj		= null;
			ProjectDesc					prjDesc;
			ClosedCaptionInfoStruct		clsCapInfo;


			switch ( codingType )
			{
				case CodingType.Video_MPEG2:
					resultObj	= new VideoMPEG2( id, "Video#?", isVirtual, filePath );
					break;
				case CodingType.Video_MPEG4AVC:
					resultObj	= new VideoMPEG4AVC( id, "Video#?", isVirtual, filePath );
					break;
				case CodingType.Video_VC1:
					resultObj	= new VideoVC1( id, "Video#?", isVirtual, filePath );
					break;
				default:
					//代入なし
					break;
			}

			// プロジェクトの言語コードを設定する
			prjDesc						= this.access.GetProjectInfo();
			// The caption info is filled in completely before it is assigned, so the asset
			// receives it with its language already set.
			clsCapInfo					= new ClosedCaptionInfoStruct();
			clsCapInfo.Lauguage			= prjDesc.GetLanguageCode();
			( (VideoAsset)resultObj ).ClosedCaptionInfo		= clsCapInfo;

			return resultObj;
		}

		/// <summary>
		/// Builds an IG asset only for CodingType.InteractiveGraphics and sets its language code to the project's
		/// through the shared graphics base class.
		/// </summary>
		protected	object	NewIg( CodingType codingType, bool isVirtual, string filePath, long id )
		{
			object						resultObj		= null;
			ProjectDesc					prjDesc;


			switch ( codingType )
			{
				case CodingType.InteractiveGraphics:
					// As in every factory here, the name is fixed text; only id, virtual flag and
					// path come from the caller.
					resultObj	= new IGAsset( id, "IG#?", isVirtual, filePath );
					break;
				default:
					//代入なし
					break;
			}

			// プロジェクトの言語コードを設定する
			prjDesc						= this.access.GetProjectInfo();
			( (GraphBaseAsset)(IGAsset)resultObj ).LanguageCode		= prjDesc.GetLanguageCode();

			return resultObj;
		}

		/// <summary>
		/// Builds a PG asset only for CodingType.PresentionGraphics and sets its language code to the project's
		/// through the shared graphics base class.
		/// </summary>
		protected	object	NewPg( CodingType codingType, bool isVirtual, string filePath, long id )
		{
			object						resultObj		= null;
			ProjectDesc					prjDesc;


			switch ( codingType )
			{
				case CodingType.PresentionGraphics:
					resultObj	= new PGAsset( id, "PG#?", isVirtual, filePath );
					break;
				default:
					//代入なし
					break;
			}

			// プロジェクトの言語コードを設定する
			prjDesc						= this.access.GetProjectInfo();
			( (GraphBaseAsset)(PGAsset)resultObj ).LanguageCode		= prjDesc.GetLanguageCode();

			return resultObj;
		}

		/// <summary>
		/// Returns a SoundWave for Sound_Wave and null for every other code. No project lookup or
		/// language code is involved.
		/// </summary>
		protected	object	NewSound( CodingType codingType, bool isVirtual, string filePath, long id )
		{
			object						resultObj		= null;

			switch ( codingType )
			{
				case CodingType.Sound_Wave:
					resultObj	= new SoundWave( id, "Sound#?", isVirtual, filePath );
					break;
				default:
					//代入なし
					break;
			}

			return resultObj;
		}

		/// <summary>
		/// Only Font_OpenType yields an asset; codingType is also handed to FontAsset. Every other
		/// code returns null.
		/// </summary>
		protected	object	NewFont( CodingType codingType, bool isVirtual, string filePath, long id )
		{
			object						resultObj		= null;

			switch ( codingType )
			{
				case CodingType.Font_OpenType:
					resultObj	= new FontAsset( id, "Font#?", codingType, isVirtual, filePath );
					break;
				default:
					//代入なし
					break;
			}

			return resultObj;
		}

		/// <summary>
		/// Maps the three still image codes to three classes that share the name "StillImage#?",
		/// and returns null for any other code. No language code is set.
		/// </summary>
		protected	object	NewStillImage( CodingType codingType, bool isVirtual, string filePath, long id )
		{
			object						resultObj		= null;

			switch ( codingType )
			{
				case CodingType.Still_OSDImage:
					resultObj	= new OdsAsset( id, "StillImage#?", isVirtual, filePath );
					break;
				case CodingType.Still_PNG:
					resultObj	= new PngAsset( id, "StillImage#?", isVirtual, filePath );
					break;
				case CodingType.Still_TIFF:
					resultObj	= new TiffAsset( id, "StillImage#?", isVirtual, filePath );
					break;
				default:
					//代入なし
					break;
			}

			return resultObj;
		}

		/// <summary>
		/// Creates a TextST asset plus a default dialog style made through NewAsset. If the dialog
		/// style cannot be created, the whole result is discarded and null is returned, so a caller
		/// never receives a TextST asset without a dialog style.
		/// </summary>
		protected	object	NewTextSt( CodingType codingType, bool isVirtual, string filePath, long id )
		{
			TextSTAsset					resultObj		= null;
			object						retObj;
			ProjectDesc					prjDesc;

			switch ( codingType )
			{
				case CodingType.TextSubtitle:
					resultObj	= new TextSTAsset( id, "TextST#?", isVirtual, filePath );
					break;
				default:
					//代入なし
					break;
			}

			if ( null != resultObj )
			{
				retObj		= null;
				// retObj is read only when NewAsset reports success.
				if ( NewAsset( ObjectType.TextSTDialogStyle, 0, true, null, null, ref retObj ).IsResultSuccess == true )
				{
					resultObj.DialogStyle		= (TextSTDialogStyle)retObj;
					// The style's parent ID is the id just given to the TextST asset, which links
					// the style back to it.
					resultObj.DialogStyle.ParentObjectID		= id;
				}
				else
				{
					resultObj	= null;
				}
			}

			// プロジェクトの言語コードを設定する
			prjDesc						= this.access.GetProjectInfo();
			// The project description is read even when creation failed, but the language code is
			// applied only to a surviving asset.
			if ( null != resultObj )
			{
				resultObj.LanguageCode		= prjDesc.GetLanguageCode();
			}

			return resultObj;
		}

		/// <summary>
		/// Copies folder's ID and name into a new DbFolder, links it to parentFolderId and writes
		/// it through the access object; a successful write marks the project Updated. If SetName
		/// rejects the name, nothing is written and the initial Error result is returned. A failed
		/// write returns the access object's result and leaves the project state alone.
		/// </summary>
		protected	AuthAppResult		SetFolderProc( Folder folder, long parentFolderId )
		{
			AuthAppResult				result			= new AuthAppResult( AuthAppResultCode.Error );
			DbFolder					folderDB		= new DbFolder();

			folderDB.SetId( folder.ID );
			if		( folderDB.SetName( folder.Name ) )
			{
				folderDB.SetParentFolderId( parentFolderId );

				result		= this.access.SetFolder( folderDB );
				if ( true == result.IsResultSuccess )
				{
					this.SetProjectState( ProjectState.Updated );
				}
			}

			return	result;
		}

		/// <summary>
		/// Convert Asset::Folder type from DbFolder type.
		/// </summary>
		/// <param name="dbFolder"></param>
		/// <returns></returns>
		protected	Folder				ConvertToFolder( DbFolder dbFolder )
		{
			// A record without its ID flag yields null even if other fields are set. The parent ID
			// is copied only when its own flag is set; otherwise ParentFolderID keeps whatever the
			// Folder constructor gave it.
			Folder						convResult		= null;

			if ( null != dbFolder )
			{
				// (is)
				if ( dbFolder.IsIdFlg() )
				{
					convResult		= new Folder( dbFolder.GetId(), dbFolder.GetName() );
				}

				// (other)
				if ( ( null != convResult )&&
					 ( dbFolder.IsParentFolderIdFlg() ) )
				{
					convResult.ParentFolderID		= dbFolder.GetParentFolderId();
				}
			}

			return	convResult;
		}

		/// <summary>
		/// Converts a DbVideo through ConvertToAssetVideo. Any other object, including null, yields
		/// null, and an exception during conversion is caught and also turned into null, so a
		/// failed conversion looks the same as a wrong type.
		/// </summary>
		protected	object	GetVideo( object dbObj )
		{
			object				resultObj		= null;

			try
			{
				if		( dbObj is DbVideo )
				{
					resultObj		= this.ConvertToAssetVideo( (DbVideo)dbObj );
				}

			}
			catch
			{
				return	null;
			}

			return	resultObj;
		}

		/// <summary>
		/// Same pattern as GetVideo for DbAudio records: a wrong type or any exception gives null.
		/// </summary>
		protected	object	GetAudio( object dbObj )
		{
			object				resultObj		= null;

			try
			{
				if		( dbObj is DbAudio )
				{
					resultObj		= this.ConvertToAssetAudio( (DbAudio)dbObj );
				}

			}
			catch
			{
				return	null;
			}

			return	resultObj;
		}

		/// <summary>
		/// Only a DbPresentationGraphics is converted; everything else, and any failure, becomes
		/// null.
		/// </summary>
		protected	object	GetPG( object dbObj )
		{
			object				resultObj		= null;

			try
			{
				if		( dbObj is DbPresentationGraphics )
				{
					resultObj		= this.ConvertToAssetPg( (DbPresentationGraphics)dbObj );
				}

			}
			catch
			{
				return	null;
			}

			return	resultObj;
		}

		/// <summary>
		/// TextST counterpart: only a DbTextSubtitle reaches ConvertToAssetTextSt, and failures
		/// become null.
		/// </summary>
		protected	object	GetTextST( object dbObj )
		{
			object				resultObj		= null;

			try
			{
				if		( dbObj is DbTextSubtitle )
				{
					resultObj		= this.ConvertToAssetTextSt( (DbTextSubtitle)dbObj );
				}

			}
			catch
			{
				return	null;
			}

			return	resultObj;
		}

		/// <summary>
		/// Only a DbInteractiveGraphics reaches ConvertToAssetIg; other input and exceptions give
		/// null.
		/// </summary>
		protected	object	GetIG( object dbObj )
		{
			object				resultObj		= null;

			try
			{
				if		( dbObj is DbInteractiveGraphics )
				{
					resultObj		= this.ConvertToAssetIg( (DbInteractiveGraphics)dbObj );
				}

			}
			catch
			{
				return	null;
			}

			return	resultObj;
		}

		/// <summary>
		/// Only a DbStillImage is converted; other input and exceptions give null.
		/// </summary>
		protected	object	GetStillImage( object dbObj )
		{
			object				resultObj		= null;

			try
			{
				if		( dbObj is DbStillImage )
				{
					resultObj		= this.ConvertToAssetStillImage( (DbStillImage)dbObj );
				}

			}
			catch
			{
				return	null;
			}

			return	resultObj;
		}

		/// <summary>
		/// Only a DbSound is converted; other input and exceptions give null.
		/// </summary>
		protected	object	GetSound( object dbObj )
		{
			object				resultObj		= null;

			try
			{
				if		( dbObj is DbSound )
				{
					resultObj		= this.ConvertToAssetSound( (DbSound)dbObj );
				}

			}
			catch
			{
				return	null;
			}

			return	resultObj;
		}

		/// <summary>
		/// Only a DbFont is converted; other input and exceptions give null.
		/// </summary>
		protected	object	GetFont( object dbObj )
		{
			object				resultObj		= null;

			try
			{
				if		( dbObj is DbFont )
				{
					resultObj		= this.ConvertToAssetFont( (DbFont)dbObj );
				}

			}
			catch
			{
				return	null;
			}

			return	resultObj;
		}

		/// <summary>
		/// Dispatches on the record's data object type code rather than its runtime type, then
		/// casts to the matching Db class. The record must implement IDbDataObject and carry a code
		/// consistent with its class, or a cast throws; unlike the Get* wrappers, nothing here
		/// catches exceptions. Null input and unlisted codes return null.
		/// </summary>
		protected	object	ConvertToAssetBlock( object dbObj )
		{
			object			resultObj		= null;

			if ( null != dbObj )
			{
				switch ( ( (IDbDataObject)dbObj ).GetDataObjectType() )
				{
					case 4:		// Video
						resultObj		= this.ConvertToAssetVideo( (DbVideo)dbObj );
						break;
					case 3:		// Audio
						resultObj		= this.ConvertToAssetAudio( (DbAudio)dbObj );
						break;
					case 2:		// PG
						resultObj		= this.ConvertToAssetPg( (DbPresentationGraphics)dbObj );
						break;
					case 1:		// IG
						resultObj		= this.ConvertToAssetIg( (DbInteractiveGraphics)dbObj );
						break;
					case 31:	// TextST
						resultObj		= this.ConvertToAssetTextSt( (DbTextSubtitle)dbObj );
						break;
					case 7:		// StillImage
						resultObj		= this.ConvertToAssetStillImage( (DbStillImage)dbObj );
						break;
					case 9:		// Font
						resultObj		= this.ConvertToAssetFont( (DbFont)dbObj );
						break;
					case 8:		// Sound
						resultObj		= this.ConvertToAssetSound( (DbSound)dbObj );
						break;
					case 43:	// Jar
						// Jar is the one case passed on without a cast: GetJar receives the record
						// as it is.
						resultObj		= this.GetJar( dbObj );
						break;
					default:
						//なにもしない
						break;
				}
			}

			return	resultObj;
		}
	}
}
