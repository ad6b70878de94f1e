/*
 * Builds a TextST subtitle asset from parsed BDN data. GenerateAssets copies the description
 * fields and resolves BDN font ids to font assets, then builds the dialog style: region styles,
 * user controls, and a palette whose second half duplicates the first. It then walks the events,
 * turning each one into one or more dialog presentations; events with fade effects become timed
 * steps that each carry a palette update. Per-event state lives in fields shared by these methods:
 * the converted-text cache, the continuous-present flag and the previous end time.
 * MakeFontAssetList and CreatePalette must run first, because later steps read the font map and
 * the original palette size.
 */
using System;
using System.Collections;
using System.ComponentModel;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;

using QuareTor.Client.ProjectManager;

using QuareTor.Objects.Asset;

using QuareTor.Library.EncDec;
using QuareTor.Library.BdAnalyze;

using QuareTor.UI.Log;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// Summary description for TextSTAssetGenerator.
	/// </summary>
	public class TextSTAssetGenerator : AssetGenerator
	{
		/// <summary>
		/// The TextST asset being filled; it is created by NewTextST in GenerateAssets, and every
		/// later step hangs its objects under it.
		/// </summary>
		private TextSTAsset m_textST = null;
		/// <summary>
		/// Maps a BDN font id byte to its FontAsset. MakeFontAssetList fills it, and
		/// CreateRegionStyle and the 0x02 branch of ConvertTextData read it.
		/// </summary>
		private SortedList m_fontAssetList = null;

		/// <summary>
		/// Scratch output buffer for ConvertTextData, reused on every call. Each result is copied
		/// out to an exact-size array, so the cached texts do not share it.
		/// </summary>
		private byte[] m_workBuff = null;

		/// <summary>
		/// False at the start of each event and true after its first CreateDialogPresentation call.
		/// When set, the next presentation's start time moves to m_prevEndTime so steps within an
		/// event join end to end.
		/// </summary>
		private bool m_continuous_present_flag = false;

		/// <summary>
		/// Caches converted subtitle bytes by region index. The first presentation that uses the
		/// cache converts the text, and later presentations reuse it, including whichever fade-in
		/// palette offset that first conversion applied.
		/// </summary>
		private ArrayList m_regionSubtitleArray = null;

		/// <summary>
		/// N, the size of the original BDN palette. Entries N..2N-1 are shadow copies that fade-in
		/// text and fade palettes point at.
		/// </summary>
		private int m_numberOfOrigPaletteEntries = 0;

		/// <summary>
		/// End time of the last presentation created, used together with m_continuous_present_flag.
		/// </summary>
		private ulong m_prevEndTime = 0L;

		/// <summary>
		/// Per-frame palettes for divided fades. They are refilled only on a DivideStart effect, so
		/// later divided parts, possibly in later events, index into the lists built then.
		/// </summary>
		private ArrayList m_FadeInPaletteList = new ArrayList();
		private ArrayList m_FadeOutPaletteList = new ArrayList();
		
		/// <summary>
		/// Base time for the frame index in the StepOver methods: idx is the frame count of
		/// (curTime - this value).
		/// </summary>
		private ulong m_DivideFadeEffectStartTime = 0;

		/// <summary>
		/// Only sets up the font map and work buffer; GenerateAssets does all of the building.
		/// </summary>
		public TextSTAssetGenerator(BdnClass bdn,
									BdnImport parent,
									AssetFactory assetFactory,
									ProjectMng pmng) : base(bdn, parent, assetFactory, pmng)
		{
			this.m_fontAssetList = new SortedList();

			// An output that would overrun these 131044 bytes is reported as BdnInvalidValue by
			// ConvertTextData's bounds check instead of throwing.
			this.m_workBuff = new byte[131044];

		}

		/////////////////////////////////////////////////////////////////////////
		public override AuthAppResult GenerateAssets()
		{
			// Each step returns on failure, so a failing step stops everything after it. Inside
			// the event loop the three listed exception types are logged and turned into Error.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// NewTextST fills m_textST through the ref parameter; nothing below is valid if it
			// fails.
			if (!(result = m_assetFactory.NewTextST(ref m_textST)).IsResultSuccess)
			{
				return result;
			}

			this.ParentAsset				= this.m_textST;

			this.m_textST.LanguageCode		= this.m_bdn.Description.LanguageCode;
			this.m_textST.FrameRate			= this.m_bdn.Description.Format.VideoFrameRate;
			this.m_textST.VideoWidth		= (ushort)this.m_bdn.Description.Format.VideoWidth;
			this.m_textST.VideoHeight		= (ushort)this.m_bdn.Description.Format.VideoHeight;
			this.m_textST.DropFrame			= this.m_bdn.Description.Format.DropFrame;
			this.m_textST.CharactorCode		= this.m_bdn.Description.Events.CharactorCode;

			this.m_textST.ImportFilePath	= m_parent.ImportFilePath;

			// m_frameDuration is the length of one frame; the fade code uses twice this value as a
			// minimum hold time.
			this.m_frameDuration			= this.m_bdn.Description.Format.FrameDuration;

			// Fonts must be mapped before region styles are built, since CreateRegionStyle looks
			// up each region's font in m_fontAssetList.
			if (!(result = this.MakeFontAssetList()).IsResultSuccess)
			{
				return result;
			}

			this.m_parent.SetNumberOfTotalTransaction("Creating RegionStyles data structure...",
									(uint)this.m_bdn.NumberOfTextRegions);
			if (!(result = this.CreateDialogStyleSet()).IsResultSuccess)
			{
				return result;
			}

			this.m_parent.SetNumberOfTotalTransaction("Creating DialogPresentation data structure...",
									(uint)this.m_bdn.Events.NumOfEvents);

			// Declared outside the try so the failure report after it can still name the event
			// being processed.
			int		eventIdx = 0;

			TextSTDialogPresentation prevDps = null;

			try
			{				
				// The loop stops on cancel, on a break from a failed step, or when the result
				// turns to failure (for example from AddAsset at the end of an iteration).
				for (eventIdx = 0; (eventIdx < this.m_bdn.Events.NumOfEvents) && result.IsResultSuccess; eventIdx++)
				{
					if (this.IsCancel())
					{
						result.Code = AuthAppResultCode.Cancel;
						break;
					}

					BdnEvent Event		= this.m_bdn.Events[eventIdx];

					ulong startTime		= Event.InTC;
					ulong endTime		= Event.OutTC;

					// Reset per event so the first presentation of this event converts its text
					// afresh and keeps its own start time.
					this.m_regionSubtitleArray = null;
					this.m_continuous_present_flag = false;

					// The count before this event runs, which is the index of the event's first
					// presentation.
					int DPSCount = this.m_textST.DialogPresentations.Count;

					int effCount = 0;
					// Sums the effects over all text objects; any nonzero total sends the event
					// down the effect path.
					for (int objIdx=0; objIdx < Event.NumberOfObjects; objIdx++)
					{
						BdnText dialog_region_src = Event.GetText(objIdx);
						effCount += (int)dialog_region_src.NumberOfEffects;
					}

					// Events without effects produce a single presentation; events with fade effects
					// produce a series of stepped presentations.
					if (effCount == 0)
					{
						if (!(result = this.CreateDialogPresentation(eventIdx, Event, startTime, endTime, null, false, 
															GetDPSName(eventIdx, EffectType.None, FadeType.Else, 0))).IsResultSuccess)
						{
							break;
						}
					}
					else
					{
						// Create-Effect-Dialog-presentation
						if (!(result = this.CreateEffectDialogPresentations(eventIdx, startTime, endTime, Event)).IsResultSuccess)
						{
							break;
						}
					}


					// DPSCount was taken before this event, so this is the event's first
					// presentation. It is compared with the previous event's last presentation,
					// the one just before it.
					TextSTDialogPresentation dps = 
						(TextSTDialogPresentation)this.m_textST.DialogPresentations[DPSCount];
					
					// The first event has no predecessor, so the spacing check begins with the
					// second event.
					if (prevDps != null)
					{
						if (!(result = this.CheckDPSInterval(dps, prevDps)).IsResultSuccess)
						{
							break;
						}
					}

					// Keeps this event's last presentation, since the next event is checked
					// against it.
					prevDps = (TextSTDialogPresentation)this.m_textST.DialogPresentations[this.m_textST.DialogPresentations.Count-1];

					result = m_assetFactory.AddAsset();

					this.AddProgress();
				}

				// Continuous_present_flagをセット
				if (result.IsResultSuccess)
				{
					// Runs only after every event has succeeded, once all presentations exist.
					TextSTEncoder.SetContinuousPresentFlag(m_textST, m_pmng);
				}
			}
			catch (InvalidDataException exception)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnExceptionError,
							exception.Message);
				result.Code = AuthAppResultCode.Error;
			}
			catch (OutOfRangeException exception)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnExceptionError,
							exception.Message);
				result.Code = AuthAppResultCode.Error;
			}
			catch (MaxOverException exception)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnExceptionError,
							exception.Message);
				result.Code = AuthAppResultCode.Error;
			}

			if (!result.IsResultSuccess)
			{
				// A break leaves eventIdx on the failing event, so eventIdx+1 is its 1-based
				// number. When eventIdx equals NumOfEvents, or the run was cancelled, no
				// event-specific error is logged.
				if (!result.IsResultSuccess &&
					result.Code != AuthAppResultCode.Cancel &&
					eventIdx != this.m_bdn.Events.NumOfEvents)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnTextSTProcessError,
											(eventIdx+1));
				}
			}
			
			return result;
		}

		/////////////////////////////////////////////////////////////////////////
		private AuthAppResult MakeFontAssetList()
		{
			// Looks for each BDN font among the project's existing fonts by comparing file paths.
			// A match is reused; otherwise a new FontAsset is created, analyzed, named after the
			// file and registered. A repeated fontIdRef makes SortedList.Add throw
			// ArgumentException.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			ArrayList projectFontList = m_pmng.GetFontAll();

			for (int i=0; i<this.m_bdn.NumberOfFonts; i++)
			{
				byte fontIdRef			= 0;
				string fontFilePath		= this.m_bdn.GetFontFileByIdx(i, ref fontIdRef);

				bool isExisted			= false;

				for (int j=0; j<projectFontList.Count; j++)
				{
					FontAsset projectFont = (FontAsset)projectFontList[j];
					// String.Compare with no options is case-sensitive, so paths that differ only
					// in letter case count as different fonts.
					if (String.Compare(fontFilePath, projectFont.FilePath) == 0)
					{
						m_fontAssetList.Add(fontIdRef, projectFont);
						isExisted = true;
						break;
					}
				}
				
				if (!isExisted)
				{
					// Only fonts not already in the project need the file on disk; a missing file
					// stops the loop with FileNotFound.
					if (!System.IO.File.Exists(fontFilePath))
					{
						// Error 存在しない。
						BdnError.ErrorOutput(AuthAppResultCode.BdnFontFileNotFound, fontFilePath);
						result.Code = AuthAppResultCode.FileNotFound;
						break;
					}

					FontAsset fontAsset = null;
					if (!(result = m_assetFactory.NewFont(ref fontAsset, fontFilePath)).IsResultSuccess)
					{
						break;
					}

					BdFontAnalyze bdFontAnalyze = new BdFontAnalyze();

					if (!(result = bdFontAnalyze.BdAnalyze(fontAsset)).IsResultSuccess)
					{
						break;
					}

					fontAsset.Name				= System.IO.Path.GetFileName(fontFilePath);
					fontAsset.ParentFolderID	= m_parent.ParentFolderID;

					// Both the file size and the last write time must be read; either one failing
					// is reported as a read failure for that path.
					if (!(fontAsset.SetFileSize(fontFilePath) && fontAsset.SetLastWriteTime(fontFilePath)))
					{
						// Error
						BdnError.ErrorOutput(AuthAppResultCode.BdnReadFileFailed, fontFilePath);
						result.Code = AuthAppResultCode.Error;
						break;
					}

					m_fontAssetList.Add(fontIdRef, fontAsset);
					
					// Only newly created fonts are registered as data assets; reused project fonts
					// are only mapped.
					this.RegistDataAsset(fontIdRef, fontAsset);
				}
			}
		
			return result;
		}

		/////////////////////////////////////////////////////////////////////////
		private AuthAppResult CreateDialogStyleSet()
		{
			// Creates one region style per BDN text region, with its user-control styles, under
			// the dialog style. Each region is stored through AddAsset; after the loop the palette
			// is built and registered, followed by the dialog style. result stays null only until
			// the first call assigns it.
			long	assetID		= 0;
			AuthAppResult result	= null;

			TextSTDialogStyle dialog_style = this.m_textST.DialogStyle;
			dialog_style.ParentObjectID = this.m_textST.ID;
			dialog_style.Palette.ParentObjectID = dialog_style.ID;
			
			// PermitPlayerOwnStyle is set regardless of the input data.
			dialog_style.PlayerStyleFlag = PlayerStyleFlagType.PermitPlayerOwnStyle;

			for (int i=0; i < this.m_bdn.NumberOfTextRegions; i++)
			{
				TextSTRegionStyle region_style_src = this.m_bdn.GetTextRegionByIdx(i);
				TextSTRegionStyle region_style_dst = null;

				if (!(result = m_assetFactory.NewRegionStyle(ref region_style_dst)).IsResultSuccess)
				{
					return result;
				}

				region_style_dst.ParentObjectID = dialog_style.ID;

				this.CreateRegionStyle(region_style_src, region_style_dst);

				// ver 7.9 ユーザコントロール情報Support
				for (int j=0; j < region_style_src.UserControls.Count; j++)
				{
					TextSTUserControlStyle user_control_style_src = (TextSTUserControlStyle)region_style_src.UserControls[j];
					TextSTUserControlStyle user_control_style_dst = null;
				
					if (!(result = m_assetFactory.NewUserControlStyle(ref user_control_style_dst)).IsResultSuccess)
					{
						return result;
					}

					user_control_style_dst.ParentObjectID = region_style_dst.ID;

					this.CreateUserControlStyle(user_control_style_src, user_control_style_dst);

					region_style_dst.AddUserControlStyle(user_control_style_dst);
				}

				// The region is attached to the dialog style before AddAsset is called for it.
				dialog_style.AddRegionStyle(region_style_dst);
				
				if (!(result = m_assetFactory.AddAsset()).IsResultSuccess)
				{
					return result;
				}
				
				this.m_parent.AddProgress();
			}

			// The palette is built after all regions, and it must exist before any event is
			// converted, because it sets m_numberOfOrigPaletteEntries.
			if (!(result = this.CreatePalette(dialog_style.Palette)).IsResultSuccess)
			{
				return result;
			}
			
			// Register PaletteInfo
			if (!(result = this.m_pmng.AddAsset(this.m_textST.DialogStyle.Palette, ref assetID)).IsResultSuccess)
			{
				return result;
			}

			// Register DialogStyle
			if (!(result = this.m_pmng.AddAsset(this.m_textST.DialogStyle, ref assetID)).IsResultSuccess)
			{
				return result;
			}

			return result;
		}

		/////////////////////////////////////////////////////////////////////////
		public void CreateRegionStyle(TextSTRegionStyle region_style_src, TextSTRegionStyle region_style_dst)
		{
			// The rectangle is set from the source region and text box together with the video
			// width and height. The font is then linked to the FontAsset mapped for its id.
			region_style_dst.RegionStyleID = region_style_src.RegionStyleID;

			region_style_dst.SetRegionStyleRect(
												region_style_src.RegionRectDB,
												region_style_src.TextBoxDB,
												(ushort)this.m_bdn.Description.Format.VideoWidth,
												(ushort)this.m_bdn.Description.Format.VideoHeight
												);

			region_style_dst.LineSpace = region_style_src.LineSpace;

			// Font
			FontStruct font_struct		= region_style_src.Font;

			// The SortedList indexer returns null for a missing key, so an unmapped font id leaves
			// FontRef null instead of throwing.
			font_struct.FontRef			= (FontAsset)this.m_fontAssetList[font_struct.FontIDRef];
			

			region_style_dst.Font = font_struct;
		}

		/////////////////////////////////////////////////////////////////////////
		public void CreateUserControlStyle(TextSTUserControlStyle user_control_style_src, TextSTUserControlStyle user_control_style_dst)
		{
			// Copies the user-control fields as they are, with no changes.
			user_control_style_dst.UserStyleID		= user_control_style_src.UserStyleID;
			user_control_style_dst.RegionInfo		= user_control_style_src.RegionInfo;
			user_control_style_dst.FontInfo			= user_control_style_src.FontInfo;
			user_control_style_dst.TextBoxInfo		= user_control_style_src.TextBoxInfo;
			user_control_style_dst.LineSpace		= user_control_style_src.LineSpace;
		}

		/////////////////////////////////////////////////////////////////////////
		public AuthAppResult CreatePalette(TextSTPalette palette_dst)
		{
			// Builds a palette of 2N entries. The first N are the BDN entries, converted from RGB
			// to YUV when the color mode is "rgb". The second N copy their Y, Cr and Cb under ids
			// N+i with T set to 0. Fade-in text points at these shadow ids, so a palette update
			// can change them while the original entries stay as they are.
			BdnPalette palette_src = this.m_bdn.GetTextDialogStylePalette();

			byte entry_id	= 0;

			// Clearing first means that calling this again rebuilds the palette instead of
			// appending to it.
			palette_dst.Clear();

			for (byte i=0; i<palette_src.NumberOfEntry; i++)
			{
				BdnPaletteEntry paletteEntry_src = palette_src.GetPaletteEntryByIdx(i, ref entry_id);

				YUVPaletteEntry paletteEntry_dst = new YUVPaletteEntry();
				
				// BDN YUV palette entry
				if (palette_src.ColorMode == "rgb")
				{
					// The color conversion coefficients are chosen from the video's line count.
					ColorMode colorMode = ColorCoefficient.GetColorModeByScanLine((ushort)m_bdn.Description.Format.VideoHeight);
				
					// RGB => YUV 変換
					if (!ColorCoefficient.RGBtoYUV(colorMode,
													paletteEntry_src.R_Y, paletteEntry_src.G_Cb, paletteEntry_src.B_Cr,
													ref paletteEntry_dst.Y, ref paletteEntry_dst.Cr, ref paletteEntry_dst.Cb))
					{
						// error RGB to YUV
						BdnError.ErrorOutput(AuthAppResultCode.BdnPaletteConvertError, new Object[]{});
						return new AuthAppResult(AuthAppResultCode.BdnInvalidValue);
					}
				}
				else
				{
					// YUV palette entry
					paletteEntry_dst.Y	= paletteEntry_src.R_Y;
					paletteEntry_dst.Cb	= paletteEntry_src.G_Cb;
					paletteEntry_dst.Cr	= paletteEntry_src.B_Cr;
				}

				paletteEntry_dst.entry_id	= entry_id;
				paletteEntry_dst.T			= paletteEntry_src.A_T;

				palette_dst.Add(paletteEntry_dst);
			}

			// Stored before the shadow loop, because ConvertTextData and every fade method offset
			// palette ids by this count.
			m_numberOfOrigPaletteEntries = palette_src.NumberOfEntry;

			for (byte i = 0; i < palette_src.NumberOfEntry; i++)
			{
				YUVPaletteEntry paletteEntry_dst = new YUVPaletteEntry();

				YUVPaletteEntry orgYuvPal = palette_dst.GetYUVPaletteEntry(i);
				
				// The sum is cast to byte, so the shadow ids stay distinct from the originals only
				// while N is at most 128; for example, N=4 gives shadow ids 4 to 7.
				paletteEntry_dst.entry_id = (byte)(palette_src.NumberOfEntry + i);
				paletteEntry_dst.Y	= orgYuvPal.Y;
				paletteEntry_dst.Cr	= orgYuvPal.Cr;
				paletteEntry_dst.Cb	= orgYuvPal.Cb;
				paletteEntry_dst.T	= 0;

				palette_dst.Add(paletteEntry_dst);
			}


			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/////////////////////////////////////////////////////////////////////////
		private AuthAppResult CreateDialogPresentation(int eventIdx, BdnEvent Event, ulong startTime, ulong endTime,
										TextSTPalette palette, bool isFadeInEffect, string dpsName)
		{
			// Creates one presentation spanning startTime to endTime. Each BDN object becomes a
			// dialog region, and its subtitle is registered with the project manager. A null
			// palette means no palette update. The presentation is added to the TextST only after
			// the region style refs are set and the two-region checks pass.
			AuthAppResult result				= null;

			TextSTDialogPresentation dialog_presentation		= null;

			if (!(result = m_assetFactory.NewDialogPresentation(ref dialog_presentation)).IsResultSuccess)
			{
				return result;
			}

			dialog_presentation.Name			= dpsName;

			dialog_presentation.ParentObjectID	= this.m_textST.ID;

			dialog_presentation.EndTime			= endTime;

			// Within an event, later presentations start where the previous one ended. For
			// example, if one ran 100 to 200 and this call asks for 210, the start becomes 200.
			if ((m_continuous_present_flag) && (m_prevEndTime != startTime))
			{
				dialog_presentation.StartTime	= m_prevEndTime;
			}
			else
			{
				dialog_presentation.StartTime	= startTime;
			}

			if (palette == null)
			{
				dialog_presentation.PaletteUpdateFlag	= PaletteUpdateFlagType.NonPaletteUpdate;
			}
			else
			{
				palette.ParentObjectID				= dialog_presentation.ID;

				dialog_presentation.PaletteUpdateFlag	= PaletteUpdateFlagType.PaletteUpdate;
				dialog_presentation.Palette				= palette;
			}
			
			for (int i=0; i<Event.NumberOfObjects; i++)
			{
				TextSTDialogRegion dialog_region		= null;

				if (!(result = m_assetFactory.NewDialogRegion(ref dialog_region)).IsResultSuccess)
				{
					break;
				}

				dialog_region.ParentObjectID						= dialog_presentation.ID;
				dialog_region.RegionSubtitle.ParentObjectID			= dialog_region.ID;
	
				if (!(result = this.CreateDialogRegion(Event, dialog_region, Event.GetText(i), 
													this.m_continuous_present_flag, i, isFadeInEffect)).IsResultSuccess)
				{
					break;
				}
				
				dialog_presentation.AddDialogRegion(dialog_region);

				long	assetID = 0;

				if (!(result = this.m_pmng.AddAsset(dialog_region.RegionSubtitle, ref assetID)).IsResultSuccess)
				{
					break;
				}
			}

			// A region failure skips adding the presentation, but the flag and end time below are
			// still updated.
			if (result.IsResultSuccess)
			{
				// RegionStyleRefセット
				TextSTDecoder.SetRegionStyleRef(m_textST.DialogStyle, dialog_presentation);

				// GPチェック
				if (dialog_presentation.NumberOfDialogRegions == 2)
				{
					if (!TextSTCheck.CheckRegionOverlapInGP(dialog_presentation.DialogRegions))
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TwoRegionsWithinADialogPresentationAreOverlappingInGraphicPlane");
						return new AuthAppResult(AuthAppResultCode.BdnInvalidValue);		
					}

					TextSTDialogRegion region0 = (TextSTDialogRegion)dialog_presentation.DialogRegions[0];
					TextSTDialogRegion region1 = (TextSTDialogRegion)dialog_presentation.DialogRegions[1];

					if (region0.RegionStyleRef.TextBoxDB.TextFlow != region1.RegionStyleRef.TextBoxDB.TextFlow)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TwoRegionssTextFlowAreNotSameValueWithinADialogPresentation");
						return new AuthAppResult(AuthAppResultCode.BdnInvalidValue);		
					}
				}

				this.m_textST.AddDialogPresentation(dialog_presentation);
			}

			// From here on, this event's presentations snap their start times to this endTime.
			m_continuous_present_flag = true;
			m_prevEndTime = endTime;

			return result;
		}
		/////////////////////////////////////////////////////////////////////////
		private AuthAppResult CreateDialogRegion(BdnEvent Event, TextSTDialogRegion dialog_region_dst, BdnText dialog_region_src,
												 bool continuous_present_flag, int dialogRegionIdx, bool isFadeInEffect)
		{
			// Fills one dialog region from a BDN text object. The converted text comes from
			// m_regionSubtitleArray when the cache already holds this region index; otherwise it
			// is converted and cached. Cached text therefore keeps the isFadeInEffect value used
			// at its first conversion.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// GenerateAssets calls TextSTEncoder.SetContinuousPresentFlag after every event has
			// been processed.
			dialog_region_dst.ContinuousPresentFlag		= false;
			dialog_region_dst.ForcedOnFlag				= dialog_region_src.Forced;
			dialog_region_dst.RegionStyleIDRef			= dialog_region_src.RegionStyleID;

			byte[] textData = null;

			if (this.m_regionSubtitleArray == null)
			{
				this.m_regionSubtitleArray = new ArrayList();
			}
			
			// The cache is filled in region order, so index i is added on the first pass through
			// region i after a reset.
			if (this.m_regionSubtitleArray.Count <= dialogRegionIdx)
			{
				byte[]	textDataSrc = dialog_region_src.GetRegionSubtitle();

				if (!(result = this.ConvertTextData(
					(ushort)textDataSrc.Length,
					textDataSrc,
					out textData,
					isFadeInEffect)).IsResultSuccess)
				{
					return result;
				}

				this.m_regionSubtitleArray.Add(textData);
			}
			else
			{
				textData = (byte[])this.m_regionSubtitleArray[dialogRegionIdx];
			}
			
			dialog_region_dst.RegionSubtitle.TextData = textData;

			return result;
		}

		/////////////////////////////////////////////////////////////////////////
		// BDNからの取込の場合のみ必要となるメソッド
		private AuthAppResult ConvertTextData(ushort region_subtitle_length, byte[] textData_src, out byte[] textData_dst, bool isFadeInEffect)
		{
			// Rewrites a BDN region subtitle into the stored form. Each element starts with a
			// marker byte, a control code and a parameter length. The font id becomes an 8-byte
			// asset id. With isFadeInEffect, palette ids are shifted by N onto the shadow entries;
			// before a linefeed with no palette set, a palette reference to id N is inserted, and
			// a matching 0x0B restore is emitted later.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			textData_dst = null;

			// Source
			byte[] textData_SRC		= textData_src;

			int		textData_SRC_p	= 0;
			int		region_subtitle_length_remain = region_subtitle_length;
			int		workBuffP		= 0;
			
			int		logp			= 0;

			byte	ctrlCode		= 0x00;
			byte	paramLen		= 0x00;
			
			bool	flg_setPaletteRef = false;
			bool	flg_restorePalette = false;
	
			while (region_subtitle_length_remain > 0)
			{
				// Every element needs its three header bytes, and the element's own size is
				// checked once its code is known.
				if (textData_SRC_p + 3 > textData_SRC.Length)
				{
					result.Code = AuthAppResultCode.BdnInvalidValue;
					break;
				}

				// Keeps the element's start so the bytes consumed can be subtracted from the
				// remaining length at the end.
				logp	= textData_SRC_p;
				ctrlCode= textData_SRC[textData_SRC_p+1];
				paramLen= textData_SRC[textData_SRC_p+2];

				// srcNeed is the number of input bytes the element consumes. dstNeed is the
				// worst-case output, including an inserted restore (for 0x02: 3 + 3 header + 8 id
				// = 14) or an inserted palette reference (for 0x01: 4 + paramLen + 3).
				int srcNeed = 3;
				int dstNeed = 3;

				switch (ctrlCode)
				{
				case 0x01:
					srcNeed = paramLen + 3;
					dstNeed = paramLen + 7;
					break;
				case 0x02:
					srcNeed = 4;
					dstNeed = 14;
					break;
				case 0x03:
					srcNeed = 6;
					dstNeed = 9;
					break;
				case 0x04:
				case 0x0A:
					srcNeed = paramLen + 3;
					dstNeed = paramLen + 6;
					break;
				case 0x05:
					srcNeed = 4;
					dstNeed = 7;
					break;
				}

				// 末尾のパレット復帰コマンド(3バイト)分も確保しておく
				if (textData_SRC_p + srcNeed > textData_SRC.Length ||
					workBuffP + dstNeed + 3 > m_workBuff.Length)
				{
					// If the input is truncated or the output would overrun the work buffer, the
					// conversion stops with BdnInvalidValue and textData_dst stays null.
					result.Code = AuthAppResultCode.BdnInvalidValue;
					break;
				}

				// The 0x01 branch writes nothing here, because the linefeed branch below copies
				// its whole element, header included.
				switch (ctrlCode)
				{
				case 0x02:
				case 0x03:
				case 0x04:
				case 0x05:
					// A pending restore from an inserted palette reference is written before the
					// next font, color, extension or palette command, and both flags are cleared.
					if (flg_restorePalette)
					{
						m_workBuff[workBuffP++] = 0x1B;
						m_workBuff[workBuffP++] = 0x0B;
						m_workBuff[workBuffP++] = 0x00;

						flg_restorePalette = false;
						flg_setPaletteRef = false;
					}
					
					// コマンド識別子
					m_workBuff[workBuffP++] = textData_SRC[textData_SRC_p++];
					// ストリームスタイル識別子
					m_workBuff[workBuffP++] = textData_SRC[textData_SRC_p++];
					break;

				case 0x01:
					break;
					
				default:
					// コマンド識別子
					m_workBuff[workBuffP++] = textData_SRC[textData_SRC_p++];
					// ストリームスタイル識別子
					m_workBuff[workBuffP++] = textData_SRC[textData_SRC_p++];
					break;
				}


				// The source parameter length is skipped and the single font id byte is looked up.
				// The output length byte is 8, followed by the asset id.
				if (ctrlCode == 0x02)	// Font_ID
				{
					m_workBuff[workBuffP++] = 0x08;

					textData_SRC_p++;
					//フォントファイル ID値
					byte fileFontByte = textData_SRC[textData_SRC_p++];
					
					if (!m_fontAssetList.Contains(fileFontByte))
					{
						BdnError.ErrorOutput(
							AuthAppResultCode.BdnNotFoundRefFont,
							fileFontByte);
						return new AuthAppResult(AuthAppResultCode.BdnInvalidValue);
					}

					FontAsset fontAsset = (FontAsset)m_fontAssetList[fileFontByte];

					// Writes the FontAsset's ID in place of the BDN font id byte.
					SetAssetID(fontAsset.ID, m_workBuff, workBuffP);
					workBuffP += 8;
				}
				// ver 7.9 ユーザコントロール情報Support
				else if (ctrlCode == 0x05)	//	User Control Support
				{
					// Fixed length 1 with one palette id. It also marks a palette as set, so a
					// later linefeed inserts no palette reference of its own.
					m_workBuff[workBuffP++] = 0x01;

					textData_SRC_p++;
					// パレットイメージの新しい ID値。
					
					if (!isFadeInEffect)
					{
						m_workBuff[workBuffP] = textData_SRC[textData_SRC_p];
					}
					else
					{
						// With N=4 and fade-in, source id 2 becomes 6, which is its shadow copy.
						m_workBuff[workBuffP] = (byte)(textData_SRC[textData_SRC_p] + this.m_numberOfOrigPaletteEntries);
					}

					textData_SRC_p++;
					workBuffP++;

					flg_setPaletteRef = true;
				}
				else if (ctrlCode == 0x03)	// Font_COLOR
				{
					m_workBuff[workBuffP++] = 0x03;

					textData_SRC_p++;
					//フォントの輪郭の色の ID値 フォントの色の ID値 フォントの背景の色の ID値
					m_workBuff[workBuffP] = textData_SRC[textData_SRC_p++];

					// Only the middle of the three color ids is shifted in fade-in. With N=4,
					// source ids (1,2,3) become (1,6,3).
					if (!isFadeInEffect)
					{
						m_workBuff[workBuffP+1] = textData_SRC[textData_SRC_p++];
					}
					else
					{
						m_workBuff[workBuffP+1] = (byte)(textData_SRC[textData_SRC_p++] + this.m_numberOfOrigPaletteEntries);
					}

					m_workBuff[workBuffP+2] = textData_SRC[textData_SRC_p++];
					workBuffP += 3;
				}
				// ver 7.9 ラインフィード情報Support
				else if (ctrlCode == 0x01)	// Linefeed
				{
					// The inserted 1B 05 01 N has the same layout the 0x05 branch writes, and it
					// selects the first shadow entry. It is inserted once, until a restore or a
					// 0x0B clears the flags.
					if (isFadeInEffect && !flg_setPaletteRef)
					{
						m_workBuff[workBuffP++] = 0x1B;
						m_workBuff[workBuffP++] = 0x05;
						m_workBuff[workBuffP++] = 0x01;
						m_workBuff[workBuffP++] = (byte)this.m_numberOfOrigPaletteEntries;

						flg_setPaletteRef = true;
						flg_restorePalette = true;
					}

					// The linefeed element is copied unchanged: marker, code, length and paramLen
					// parameter bytes.
					Array.Copy(textData_SRC, textData_SRC_p, m_workBuff, workBuffP, paramLen+3);

					textData_SRC_p += paramLen + 3;
					workBuffP += paramLen + 3;
				}
				else if (ctrlCode == 0x04 || ctrlCode == 0x0A)	// APP_EXT (4) Embolden (10)
				{
					// Copies the length byte and then the parameter bytes as they are; a zero
					// length writes only the header.
					m_workBuff[workBuffP++] = paramLen;

					textData_SRC_p++;

					if (paramLen != 0x00)
					{
						Array.Copy(textData_SRC, textData_SRC_p, m_workBuff, workBuffP, paramLen);

						textData_SRC_p	+= paramLen;
						workBuffP		+= paramLen;
					}
				}
				// Ver 7.9 invert_color_support
				else if (ctrlCode == 0x0B)	// invert_color_support
				{
					// A source 0x0B clears any pending restore, so no second restore is written
					// for it.
					m_workBuff[workBuffP++] = 0x00;
					textData_SRC_p++;
					flg_setPaletteRef = false;
					flg_restorePalette = false;
				}
				else
				{
					// The two header bytes are already in the buffer, but the error stops the
					// conversion, and textData_dst stays null.
					BdnError.ErrorOutput(
						AuthAppResultCode.BdnUnknownDataType,
						ctrlCode);

					result.Code = AuthAppResultCode.BdnInvalidValue;
					
					break;
				}

				// Loops end on consumed bytes, not on array length, so the length argument decides
				// how much of the data is read.
				region_subtitle_length_remain -= (textData_SRC_p - logp);
			}

			if (result.IsResultSuccess)
			{
				// A palette reference with no later command still needs its restore at the end;
				// the bounds check above always leaves room for these three bytes.
				if (flg_restorePalette)
				{
					m_workBuff[workBuffP++] = 0x1B;
					m_workBuff[workBuffP++] = 0x0B;
					m_workBuff[workBuffP++] = 0x00;
				}

				// The copy to an exact-size array keeps the returned text separate from the shared
				// work buffer.
				textData_dst = new byte[workBuffP];

				Array.Copy(m_workBuff, 0, textData_dst, 0, workBuffP);
			}

			return result;
		}

		/////////////////////////////////////////////////////////////////////////
		private void SetAssetID(long assetID, byte[] textData, int offset)
		{
			// Writes the id in little-endian order. For example, 0x0102 becomes 02 01 00 00 00 00
			// 00 00. The arithmetic shift fills the higher bytes of a negative id with 0xFF.
			for (int i=0; i<8; i++)
			{
				textData[offset + i] = (byte)assetID;
				assetID = assetID >> 8;
			}
		}

		///////////////////////////////////////////////////////////////////
		private AuthAppResult CreateEffectDialogPresentations(int eventIdx, ulong startTime, ulong endTime, BdnEvent Event)
		{
			// Takes the first fade-in and the first fade-out effect across all objects, in that
			// order. A fade-in produces its steps and then a hold presentation with the final
			// palette. A lone fade-out produces a hold presentation first and then its steps. With
			// both, the fade-out steps follow the hold and reuse the fade-in text, since the cache
			// is not reset between them.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			BdnEffect FadeInDef				= null;
			BdnEffect FadeOutDef				= null;

			ArrayList EffectDispList			= new ArrayList();

			for (int objIdx=0; objIdx<Event.NumberOfObjects; objIdx++)
			{
				BdnText text_region = Event.GetText(objIdx);
			
				for (int j=0; (j<text_region.NumberOfEffects && result.IsResultSuccess); j++)
				{
					BdnEffect eff		= text_region.GetEffect(j);

					if ((eff.Fade.FadeType == FadeType.FadeIn) && FadeInDef == null)
					{
						FadeInDef			= eff;
					}
					else if ((eff.Fade.FadeType == FadeType.FadeOut) && FadeOutDef == null)
					{
						FadeOutDef			= eff;
					}
				}
			}

			if (FadeInDef != null)
			{
				EffectDispList.Add(FadeInDef);
			}

			if (FadeOutDef != null)
			{
				EffectDispList.Add(FadeOutDef);
			}

			// An event whose effects hold no fade-in or fade-out is shown as one without effects.
			if (EffectDispList.Count == 0)
			{
				return this.CreateDialogPresentation(eventIdx, Event, startTime, endTime, null, false,
													GetDPSName(eventIdx, EffectType.None, FadeType.Else, 0));
			}
		
			
			foreach (BdnEffect Eff in EffectDispList)
			{
                // 分割フェードのパターンの場合のみ
                // フェードイン/フェードアウトパレットの生成
                if (Eff.EffectStatus == BdnEffect.EffectStatusInfo.DivideStart)
                {
					// Duration
					TCFrameMode mode = VideoAsset.ConvertToTCFrameMode(m_bdn.Description.Format.VideoFrameRate);
                    TimeCode tc		 = TimeConverter.PTSToTimeCode(Eff.OrgEventOutTc - Eff.OrgEventInTc,
					                                               mode,
					                                               m_bdn.Description.Format.DropFrame);
                    long duraCount	 = TimeConverter.TimeCodeToFrames(tc,
					                                               mode,
					                                               m_bdn.Description.Format.DropFrame);

					if (Eff.Fade.FadeType == FadeType.FadeIn)
					{
						m_FadeInPaletteList.Clear();
						result = this.MakePaletteForEffect(
							this.m_FadeInPaletteList, Eff.Fade.FadeType,
							this.m_textST.DialogStyle.Palette, 
							(int)duraCount, this.m_numberOfOrigPaletteEntries, false);
					}
					else if (Eff.Fade.FadeType == FadeType.FadeOut)
					{
						m_FadeOutPaletteList.Clear();
						result = this.MakePaletteForEffect(
							this.m_FadeOutPaletteList, Eff.Fade.FadeType,
							this.m_textST.DialogStyle.Palette, 
							(int)duraCount, this.m_numberOfOrigPaletteEntries, false);
					}

					if (!result.IsResultSuccess)
					{
						return result;
					}

					// A start-anchored effect counts frames from this event's InTC; any other
					// anchor uses OutTC minus the original event's InTC.
					if (Eff.Anchor == AnchorType.Start)
					{
						m_DivideFadeEffectStartTime = Event.InTC;
					}
					else
					{
						m_DivideFadeEffectStartTime = Event.OutTC - Eff.OrgEventInTc;
					}
				}
				
				ulong perSteps			= 0;
				int max_steps			= 0;
				int setSteps			= (int)Eff.Steps;

				if (Eff.Fade.FadeType == FadeType.FadeIn)
				{
					// The reset makes the first fade-in presentation convert its text with
					// isFadeInEffect true, so every later step and the hold presentation point at
					// the shadow entries.
					this.m_regionSubtitleArray = null;

					// GetMaxSteps gives the step count and sets perSteps, the time between steps,
					// for the fade-in span.
					max_steps			= this.GetMaxSteps(startTime, startTime+Eff.Duration, setSteps, ref perSteps);
				
					// ver 7.9 分割描画 Support
					if (Eff.EffectStatus == BdnEffect.EffectStatusInfo.NoDivide)
					{
						if (!(result = this.FadeInEffect(
							eventIdx, startTime, startTime+Eff.Duration,
							max_steps, perSteps, Event)).IsResultSuccess)
						{
							break;
						}
					}
					else
					{
						if (!(result = this.FadeInEffectStepOver(
							eventIdx, startTime, startTime+Eff.Duration,
							max_steps, perSteps, Event)).IsResultSuccess)
						{
							break;
						}
					}

					// Its shadow entries hold the original colors and transparency, so text
					// converted for the fade-in shows at full strength.
					TextSTPalette palette	= CreateFadeInFinalPalette();

					if (EffectDispList.Count == 1)
					{
						// Effectが1つのみの時にはFadeInの終了時刻からDPS(FinalDialogRegionとなるべきDPS)の終了時刻の間は
						// 最後の画像表示を継続しなければならない
						if (((startTime + Eff.Duration) != endTime) &&
							(endTime - (startTime + Eff.Duration) >= this.m_frameDuration * 2))
						{
							result = this.CreateDialogPresentation(eventIdx, Event, startTime+Eff.Duration, 
																	endTime, palette, false, 
																	GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeIn, max_steps));
						}
					}
					else
					{
						// 2つある際はフェードアウトの開始時刻から2フレーム前までは最後の画像表示で埋める

						BdnEffect fadeOutEff = (BdnEffect)EffectDispList[1];

						// The fade-out may use at most the time left after the fade-in plus a
						// two-frame hold. Example: start 0, end 1000, fade-in 200, frame 10 gives
						// tmpEnd 780; a fade-out of 900 is cut to 780, so the hold runs from 200
						// to 220.
						ulong tmpEnd = endTime-(startTime+Eff.Duration+this.m_frameDuration*2);

						if (fadeOutEff.Duration > tmpEnd)
						{
							BdnError.ErrorOutput(
								AuthAppResultCode.BdnFadeOutEffectAdjusted,
								new Object[]{
												EncDecCommon.GetStringTimeCode(fadeOutEff.Duration, this.m_textST.FrameRate),
												EncDecCommon.GetStringTimeCode(tmpEnd, this.m_textST.FrameRate),
												eventIdx + 1
											});
							// This writes back to the BDN effect, so the fade-out pass below uses
							// the shortened duration.
							fadeOutEff.Duration = tmpEnd;
						}
						if (!(result = this.CreateDialogPresentation(eventIdx, Event, startTime+Eff.Duration, 
																endTime-fadeOutEff.Duration, palette, false, 
																GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeIn, max_steps))).IsResultSuccess)
						{
							break;
						}
					}
				}
				else
				{
					// The step count and interval come from the duration before the adjustments
					// below.
					max_steps			= this.GetMaxSteps(endTime-Eff.Duration, endTime, setSteps, ref perSteps);
					
					if (EffectDispList.Count == 1)
					{
						// Reset so the text is converted with no palette offset, because single
						// fade-out palettes change the original entries.
						this.m_regionSubtitleArray = null;

						ulong dps_startTime		= startTime;
						ulong dps_endTime		= endTime-Eff.Duration;

						// When the fade covers the whole event, the first step becomes the hold
						// presentation and the fade is shortened by one step. For example, with
						// perSteps 50 and an event from 0 to 500, the hold runs from 0 to 50 and
						// the fade from 50 to 500.
						if (startTime == (endTime-Eff.Duration))
						{
							dps_endTime = startTime + perSteps;
							Eff.Duration -= perSteps;
						}
						else if (startTime < (endTime-Eff.Duration))
						{
							dps_startTime	= startTime;
							dps_endTime		= endTime-Eff.Duration;
						}
						else
						{
							result.Code		= AuthAppResultCode.Error;
							return result;
						}

						// The hold must last at least two frames. With start 0, end 500, frame 10
						// and a duration of 490, tmpEnd is 480, so the duration becomes 480 and
						// the hold runs from 0 to 20.
						ulong tmpEnd = endTime-(startTime+this.m_frameDuration*2);

						if (Eff.Duration > tmpEnd)
						{
							BdnError.ErrorOutput(
								AuthAppResultCode.BdnFadeOutEffectAdjusted,
								new Object[]{
												EncDecCommon.GetStringTimeCode(Eff.Duration, this.m_textST.FrameRate),
												EncDecCommon.GetStringTimeCode(tmpEnd, this.m_textST.FrameRate),
												eventIdx + 1
											});
							Eff.Duration = tmpEnd;
							dps_endTime	= endTime-Eff.Duration;
						}
						if (!(result = this.CreateDialogPresentation(eventIdx, Event, 
									dps_startTime, dps_endTime, null, false, 
									GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeOut, 0))).IsResultSuccess)
						{
							break;
						}

						if (Eff.EffectStatus == BdnEffect.EffectStatusInfo.NoDivide)
						{
							result = this.FadeOutEffect(
								eventIdx, dps_endTime, endTime,
								max_steps, perSteps, Event, false);
						}
						else
						{
							result = this.FadeOutEffectStepOver(
								eventIdx, dps_endTime, endTime,
								max_steps, perSteps, Event, false);
						}

					}
					else
					{
						// ver 7.9 分割描画 Support
						if (Eff.EffectStatus == BdnEffect.EffectStatusInfo.NoDivide)
						{
							// With a fade-in present, the fade-out starts at its clamped duration
							// before the end and reuses the shadow-indexed text.
							result = this.FadeOutEffect(
								eventIdx, endTime-Eff.Duration, endTime,
								max_steps, perSteps, Event, true);
						}
						else
						{
							result = this.FadeOutEffectStepOver(
								eventIdx, endTime-Eff.Duration, endTime,
								max_steps, perSteps, Event, true);
						}
					}
				}
			}

			return result;
		}
		
		// ver 7.9 分割描画 Support
		/////////////////////////////////////////////////////////////////////////
		private AuthAppResult FadeInEffectStepOver(int eventIdx, ulong startTime, ulong endTime, 
							int steps, ulong ptsInterval, BdnEvent Event)
		{
			// The first step has no palette update and converts the text for fade-in, so it shows
			// the dialog style's shadow entries, which were built with T=0. Each further step
			// takes the palette for the frame it starts on, appends shadow copies of that
			// palette's first N entries, and lasts one interval; the last step runs to endTime.
			AuthAppResult result			= null;

			ulong curTime					= startTime;

			if (this.m_textST.DialogPresentations.Count > 0)
			{
				TextSTDialogPresentation prevDPS = 
				(TextSTDialogPresentation)this.m_textST.DialogPresentations[m_textST.DialogPresentations.Count-1];
			}

			if (!(result = CreateDialogPresentation(eventIdx, Event, curTime, curTime+ptsInterval, null, true, 
									GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeIn, 0))).IsResultSuccess)
			{
				return result;
			}

			curTime += ptsInterval;

			for (int i=0; i < steps-1 && result.IsResultSuccess; i++)
			{
				TCFrameMode mode = VideoAsset.ConvertToTCFrameMode(m_bdn.Description.Format.VideoFrameRate);
				TimeCode tmpTC = TimeConverter.PTSToTimeCode((curTime-this.m_DivideFadeEffectStartTime), 
															mode, 
															m_bdn.Description.Format.DropFrame);

				int idx = (int)TimeConverter.TimeCodeToFrames(tmpTC, mode, m_bdn.Description.Format.DropFrame);

				// An index past the list means this part lies beyond the frames counted at
				// DivideStart, and this is returned as Error.
				if (idx >= m_FadeInPaletteList.Count)
				{
					return new AuthAppResult(AuthAppResultCode.Error);
				}

				TextSTPalette palette = (TextSTPalette)m_FadeInPaletteList[idx];

				for (int j=0; j<m_numberOfOrigPaletteEntries; j++)
				{
					YUVPaletteEntry paletteEntry_dst = new YUVPaletteEntry();

					YUVPaletteEntry orgYuvPal = palette.GetYUVPaletteEntry((byte)j);
				
					paletteEntry_dst.entry_id	= (byte)(m_numberOfOrigPaletteEntries + j);
					paletteEntry_dst.Y			= orgYuvPal.Y;
					paletteEntry_dst.Cr			= orgYuvPal.Cr;
					paletteEntry_dst.Cb			= orgYuvPal.Cb;
					paletteEntry_dst.T			= orgYuvPal.T;

					palette.Add(paletteEntry_dst);
				}
				
				// When i equals steps-2, this is the last step, so it is stretched to endTime to
				// absorb any rounding left over from perSteps.
				if (i == steps-2)
				{
					result	= CreateDialogPresentation(eventIdx, Event, 
										curTime,
										endTime, palette, true, 
										GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeIn, i+1));
				}
				else
				{
					result	= CreateDialogPresentation(eventIdx, Event, 
										curTime,
										curTime+ptsInterval, palette, true, 
										GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeIn, i+1));
				}

				curTime += ptsInterval;
			}

			return result;
		}

		/////////////////////////////////////////////////////////////////////////
		private AuthAppResult FadeInEffect(int eventIdx, ulong startTime, ulong endTime, 
											int steps, ulong ptsInterval, BdnEvent Event)
		{
			// Works like FadeInEffectStepOver, but builds a palette list of `steps` entries for
			// this event alone. The first step uses no update, so palette 0 is skipped and step
			// i+1 takes paletteList[i+1].
			AuthAppResult result			= null;

			ulong curTime					= startTime;

			ArrayList paletteList			= new ArrayList();

			if (!(result = this.MakePaletteForEffect(paletteList, FadeType.FadeIn,
				this.m_textST.DialogStyle.Palette, steps, this.m_numberOfOrigPaletteEntries, true)).IsResultSuccess)
			{
				return result;
			}

			if (this.m_textST.DialogPresentations.Count > 0)
			{
				TextSTDialogPresentation prevDPS = 
					(TextSTDialogPresentation)this.m_textST.DialogPresentations[m_textST.DialogPresentations.Count-1];
			}

			if (!(result = CreateDialogPresentation(eventIdx, Event, curTime, curTime+ptsInterval, null, true, 
									GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeIn, 0))).IsResultSuccess)
			{
				return result;
			}

			curTime += ptsInterval;

			for (int i=0; i < steps-1 && result.IsResultSuccess; i++)
			{
				TextSTPalette palette = (TextSTPalette)paletteList[i+1];

				for (int j=0; j<m_numberOfOrigPaletteEntries; j++)
				{
					YUVPaletteEntry paletteEntry_dst = new YUVPaletteEntry();

					YUVPaletteEntry orgYuvPal = palette.GetYUVPaletteEntry((byte)j);
				
					paletteEntry_dst.entry_id	= (byte)(m_numberOfOrigPaletteEntries + j);
					paletteEntry_dst.Y			= orgYuvPal.Y;
					paletteEntry_dst.Cr			= orgYuvPal.Cr;
					paletteEntry_dst.Cb			= orgYuvPal.Cb;
					paletteEntry_dst.T			= orgYuvPal.T;

					palette.Add(paletteEntry_dst);
				}
				
				if (i == steps-2)
				{
					result	= CreateDialogPresentation(eventIdx, Event, 
										curTime,
										endTime, palette, true, 
										GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeIn, i+1));
				}
				else
				{
					result	= CreateDialogPresentation(eventIdx, Event, 
										curTime,
										curTime+ptsInterval, palette, true, 
										GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeIn, i+1));
				}

				curTime += ptsInterval;
			}

			return result;
		}
		
		/////////////////////////////////////////////////////////////////////////
		private AuthAppResult FadeOutEffect(
							int eventIdx,
							ulong startTime,
							ulong endTime,
							int steps,
							ulong ptsInterval,
							BdnEvent Event,
							bool isExistFadeIn)
		{
			// Creates steps-1 presentations from palettes 0 to steps-2, each one interval long,
			// with the last running to endTime. Without a fade-in the palettes are used as they
			// are, because the text points at the original entries. With a fade-in, shadow copies
			// are appended for the fade-in-converted text.
			AuthAppResult result			= null;

			ulong curTime					= startTime;

			ArrayList paletteList			= new ArrayList();

			if (!(result = this.MakePaletteForEffect(paletteList, FadeType.FadeOut, this.m_textST.DialogStyle.Palette,
				steps, this.m_numberOfOrigPaletteEntries, true)).IsResultSuccess)
			{
				return result;
			}

			for (int i=0; i<(steps-1) && result.IsResultSuccess; i++)
			{
				TextSTPalette palette = (TextSTPalette)paletteList[i];

				// ver 7.9 分割描画 Support
				if (!isExistFadeIn)
				{
					// The names take i+1 because the hold presentation before this, named
					// FadeOut#1, already used effect index 0.
					if (i == steps-2)
					{
						result	= CreateDialogPresentation(eventIdx, Event, 
											curTime,
											endTime, palette, false, 
											GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeOut, i+1));
					}
					else
					{
						result	= CreateDialogPresentation(eventIdx, Event, 
											curTime,
											curTime+ptsInterval, palette, false, 
											GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeOut, i+1));
					}
				}
				else
				{
					for (int j=0; j<m_numberOfOrigPaletteEntries; j++)
					{
						YUVPaletteEntry paletteEntry_dst = new YUVPaletteEntry();

						YUVPaletteEntry orgYuvPal = palette.GetYUVPaletteEntry((byte)j);
				
						paletteEntry_dst.entry_id	= (byte)(m_numberOfOrigPaletteEntries + j);
						paletteEntry_dst.Y			= orgYuvPal.Y;
						paletteEntry_dst.Cr			= orgYuvPal.Cr;
						paletteEntry_dst.Cb			= orgYuvPal.Cb;
						paletteEntry_dst.T			= orgYuvPal.T;

						palette.Add(paletteEntry_dst);
					}
				
					// With a fade-in there is no FadeOut hold presentation, so numbering starts at
					// i and the first step is named FadeOut#1.
					if (i == steps-2)
					{
						result	= CreateDialogPresentation(eventIdx, Event, 
											curTime,
											endTime, palette, false, 
											GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeOut, i));
					}
					else
					{
						result	= CreateDialogPresentation(eventIdx, Event, 
											curTime,
											curTime+ptsInterval, palette, false, 
											GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeOut, i));
					}
				}

				curTime += ptsInterval;
			}

			return result;
		}
		/// <summary>
		/// The divided counterpart of FadeOutEffect: each step's palette comes from
		/// m_FadeOutPaletteList at the frame index counted from m_DivideFadeEffectStartTime, and an
		/// index past the list returns Error.
		/// </summary>
		private AuthAppResult FadeOutEffectStepOver(
							int eventIdx,
							ulong startTime,
							ulong endTime,
							int steps,
							ulong ptsInterval,
							BdnEvent Event,
							bool isExistFadeIn)
		{
			AuthAppResult result			= new AuthAppResult(AuthAppResultCode.Success);

			ulong curTime					= startTime;

			for (int i=0; i<(steps-1) && result.IsResultSuccess; i++)
			{
				TCFrameMode mode = VideoAsset.ConvertToTCFrameMode(m_bdn.Description.Format.VideoFrameRate);
				TimeCode tmpTC = TimeConverter.PTSToTimeCode((curTime-this.m_DivideFadeEffectStartTime), 
					mode, 
					m_bdn.Description.Format.DropFrame);

				int idx = (int)TimeConverter.TimeCodeToFrames(tmpTC, mode, m_bdn.Description.Format.DropFrame);

				if (idx >= m_FadeOutPaletteList.Count)
				{
					return new AuthAppResult(AuthAppResultCode.Error);
				}

				TextSTPalette palette = (TextSTPalette)m_FadeOutPaletteList[idx];

				// ver 7.9 分割描画 Support
				if (!isExistFadeIn)
				{
					if (i == steps-2)
					{
						result	= CreateDialogPresentation(eventIdx, Event, 
										curTime,
										endTime, palette, false, 
										GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeOut, i+1));
					}
					else
					{
						result	= CreateDialogPresentation(eventIdx, Event, 
										curTime,
										curTime+ptsInterval, palette, false, 
										GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeOut, i+1));
					}
				}
				else
				{
					for (int j=0; j<m_numberOfOrigPaletteEntries; j++)
					{
						YUVPaletteEntry paletteEntry_dst = new YUVPaletteEntry();

						YUVPaletteEntry orgYuvPal = palette.GetYUVPaletteEntry((byte)j);
				
						paletteEntry_dst.entry_id	= (byte)(m_numberOfOrigPaletteEntries + j);
						paletteEntry_dst.Y			= orgYuvPal.Y;
						paletteEntry_dst.Cr			= orgYuvPal.Cr;
						paletteEntry_dst.Cb			= orgYuvPal.Cb;
						paletteEntry_dst.T			= orgYuvPal.T;

						palette.Add(paletteEntry_dst);
					}
				
					if (i == steps-2)
					{
						result	= CreateDialogPresentation(eventIdx, Event, 
										curTime,
										endTime, palette, false, 
										GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeOut, i));
					}
					else
					{
						result	= CreateDialogPresentation(eventIdx, Event, 
										curTime,
										curTime+ptsInterval, palette, false, 
										GetDPSName(eventIdx, EffectType.Fade, FadeType.FadeOut, i));
					}
				}

				curTime += ptsInterval;
			}

			return result;
		}
		
		/////////////////////////////////////////////////////////////////////////
		private string GetDPSName(int eventIdx, EffectType effectType, FadeType fadeType, int effectIdx)
		{
			// Adds one to both numbers so the names count from 1. For example, eventIdx 0 with a
			// fade-in and effectIdx 2 gives DialogPresentation_Event#1_FadeIn#3. An effect type
			// other than None or Fade yields null.
			string name = null;
			
			if (effectType == EffectType.None)
			{
				name = String.Format("DialogPresentation_Event#{0}", eventIdx+1);
			}
			else if (effectType == EffectType.Fade)
			{
				if (fadeType == FadeType.FadeIn)
				{
					name = String.Format("DialogPresentation_Event#{0}_FadeIn#{1}", eventIdx+1, effectIdx+1);
				}
				else
				{
					name = String.Format("DialogPresentation_Event#{0}_FadeOut#{1}", eventIdx+1, effectIdx+1);
				}
			}

			return name;
		}
		/////////////////////////////////////////////////////////////////////////
		private TextSTPalette CreateFadeInFinalPalette()
		{
			// Builds the palette for the hold presentation after a fade-in: the original N
			// entries, then the same values again under ids N to 2N-1, transparency included, so
			// the shadow-indexed text looks the same as the original.
			TextSTPalette orgPalette		= this.m_textST.DialogStyle.Palette;

			TextSTPalette outputPalette		= null;
			this.m_assetFactory.NewTextSTPalette(ref outputPalette);
			
			for (byte j=0; j<this.m_numberOfOrigPaletteEntries; j++)
			{
				YUVPaletteEntry paletteEntry_dst = new YUVPaletteEntry();

				YUVPaletteEntry orgYuvPal = orgPalette.GetYUVPaletteEntry(j);
				
				paletteEntry_dst.entry_id	= j;
				paletteEntry_dst.Y			= orgYuvPal.Y;
				paletteEntry_dst.Cr			= orgYuvPal.Cr;
				paletteEntry_dst.Cb			= orgYuvPal.Cb;
				paletteEntry_dst.T			= orgYuvPal.T;

				outputPalette.Add(paletteEntry_dst);
			}

			for (byte j=0; j<this.m_numberOfOrigPaletteEntries; j++)
			{
				YUVPaletteEntry paletteEntry_dst = new YUVPaletteEntry();

				YUVPaletteEntry orgYuvPal = orgPalette.GetYUVPaletteEntry(j);
				
				paletteEntry_dst.entry_id	= (byte)(m_numberOfOrigPaletteEntries + j);
				paletteEntry_dst.Y			= orgYuvPal.Y;
				paletteEntry_dst.Cr			= orgYuvPal.Cr;
				paletteEntry_dst.Cb			= orgYuvPal.Cb;
				paletteEntry_dst.T			= orgYuvPal.T;

				outputPalette.Add(paletteEntry_dst);
			}

			return outputPalette;
		}

		/////////////////////////////////////////////////////////////////////////
		private AuthAppResult CheckDPSInterval(TextSTDialogPresentation dps, TextSTDialogPresentation dps_prev)
		{
			// GetDecodeingTime fills codedDataBitN through ref and returns the minimum spacing.
			// The check fails when the previous start plus that spacing is later than this start.
			// For example, a previous start of 1000 with an interval of 300 against a start of
			// 1200 fails, because 1300 > 1200.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			int[] codedDataBitN = new int[5];

			// Get interval time
			//  (start-time of next-DPS) - (start-time + decode-time) of this-DPS
			ulong intervalTime = TextSTChecker.GetDecodeingTime(dps, ref codedDataBitN, m_textST.CharactorCode);

			if ((dps_prev.StartTime + intervalTime) > dps.StartTime)
			{
				// error 前後のDPS間隔のチェックエラー
				BdnError.ErrorOutput(
					AuthAppResultCode.BdnStartTimeIntervalMinimum,
					new Object[]{EncDecCommon.GetStringTimeCode(intervalTime, m_textST.FrameRate)});
				result.Code = AuthAppResultCode.BdnStartTimeIntervalMinimum;
			}

			return result;
		}
	}
}
