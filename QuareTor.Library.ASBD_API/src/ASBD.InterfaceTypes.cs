/*
 * Declares the COM contract of the ASBD API: the IASBD interface, the IASBDTickler progress
 * callback and the enums passed across it. Every IASBD call returns an ASBD_Error. Object handles
 * come back through ref long parameters, and later calls take those handles as parent or target
 * ids. A project is therefore built by chaining calls, for example ASBD_Project_NewIGAsset,
 * ASBD_IG_NewEpoch, ASBD_IG_NewDisplaySet, ASBD_IG_NewPage, ASBD_IG_NewButtonOverlapGroup and then
 * ASBD_IG_NewButton. Long-running calls take an IASBDTickler alongside their other arguments.
 */
using System;
using System.Runtime.InteropServices;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library.EncDec;
using QuareTor.Library.CPS;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.ASBD_API
{
    #region Error Code enum
    [System.Runtime.InteropServices.GuidAttribute("029A71F4-A3D4-4e56-A26D-E7D794AC6F6D")]
    public enum ASBD_Error
    {
        /// <summary>
        /// Error is zero, so default(ASBD_Error), or a field of this type that was never assigned,
        /// reads as a failure rather than as Success.
        /// </summary>
        Error = 0,
        Success = 1,
        /// <summary>
        /// MuxProcess.WriteVolume returns MuxCancelled, and DWProcess.WriteDLFile returns
        /// DLCancelled, when their controller reports 1; any other nonzero controller result maps
        /// to Error.
        /// </summary>
        MuxCancelled = 2,
        DLCancelled = 3
    };
    #endregion Error Code enum

    /// <summary>ASBD interface definition.</summary> 
    [ Guid( "8378E72E-66AE-4a32-8104-EA6CB0EA7B31" ) ]
    public interface IASBD
	{
        #region General API
		ASBD_Error ASBD_Init();	
        ASBD_Error ASBD_Quit();	
		ASBD_Error ASBD_NewProject(string inFilePath, string inProjectName, string inOrganizeID , string inDiscID );	
		ASBD_Error ASBD_Project_Open(string inFilePath);
        ASBD_Error ASBD_Project_Save(string inFilePath);
        ASBD_Error ASBD_Project_Close();
        /// <summary>
        /// The Get calls fill their ref parameter with the id of an object the project already has,
        /// instead of creating a new one.
        /// </summary>
        ASBD_Error ASBD_Project_GetFirstPlayback(ref long outFirstPlaybackId);
        ASBD_Error ASBD_Project_GetTopMenu(ref long outTopMenuId);
		ASBD_Error ASBD_Project_SetLanguageCode(long inAssetId, string inLanguage);
		ASBD_Error ASBD_Project_RenameObject(long inObjectId, string inName);

        #endregion General API
        
        #region Asset Manager API 
        /// <summary>
        /// Both import calls take an IASBDTickler, like the other long-running calls, and return
        /// the id of the imported item in outMediaId.
        /// </summary>
        ASBD_Error ASBD_Project_ImportVideo(long inParentId, string inFilePath, VideoType inVideoType, ref long outMediaId , IASBDTickler inTickler );
        ASBD_Error ASBD_Project_ImportMedia(long inParentId, string inFilePath, ref long outMediaId , IASBDTickler inTickler );
		ASBD_Error ASBD_Project_AddAsset(long inParentId, string inFilePath, ref long outAssetId);
		/// <summary>
		/// Returns two ids: one for the title and one for its movie object. The second is the same
		/// kind of id that ASBD_Title_NewMovieObject returns.
		/// </summary>
		ASBD_Error ASBD_Project_NewTitle( ref long outTitleId, ref long outTitleMOId );
		ASBD_Error ASBD_Title_NewMovieObject( long inParentObjectId, ref long outMovieObjectId );
		ASBD_Error ASBD_Title_SetPlaybackType( long inTitleId , TitlePlaybackType titlePlaybackType );
		//0 to discard resume intention
		//1 to suspend resume intention
		ASBD_Error ASBD_MovieObject_SetResumeIntentionFlag( long inMovieObjectId , ResumeIntentionFlag inFlag );
        #endregion Asset Manager   API

        #region IG/PG API
        /// <summary>
        /// Width and height are ushort, which limits them to 0 to 65535. The returned id is the
        /// root id that ASBD_IG_NewEpoch or ASBD_PG_NewEpoch takes.
        /// </summary>
        ASBD_Error ASBD_Project_NewIGAsset( long inParentId, ushort inVideoWidth, ushort inVideoHeight, VideoFrameRate inVideoFrameRate, string inLanguage, ref long outIGId ); 
        ASBD_Error ASBD_Project_NewPGAsset( long inParentId, ushort inVideoWidth, ushort inVideoHeight, VideoFrameRate inVideoFrameRate, string inLanguage, ref long outPGId );
        ASBD_Error ASBD_IG_NewEpoch( long inIGId, ref long outEpochId );
        /// <summary>
        /// The presentation time and the two time-out values are passed as strings, so parsing them
        /// and checking their format happen inside the implementation.
        /// </summary>
        ASBD_Error ASBD_IG_NewDisplaySet( long inEpochId, string inPts, string inPtsSelectionTO, string inPtsCompositionTO, EpochFlag inEpochFlag, ref long outDespSetId );
        ASBD_Error ASBD_IG_NewPalette( long inDisplaySetId, ref long outPaletteId );
        ASBD_Error ASBD_IG_NewPage( long inDeisplaySetId, ref long outPageId );
        ASBD_Error ASBD_IG_NewButtonOverlapGroup( long inPageId, ref long outBOGId );
        ASBD_Error ASBD_IG_NewButton( long inBOGId, ref long outButtonId );
        ASBD_Error ASBD_Palette_LoadPalette( long inPaletteId, string inFilePath );
        ASBD_Error ASBD_IGPage_SetPalette( long inPageId, long inPaletteId );
        ASBD_Error ASBD_IGPage_SetSelectedButton(  long inPageId, long inButtonId );
        ASBD_Error ASBD_IGPage_SetActivatedButton(  long inPageId, long inButtonId );
        ASBD_Error ASBD_IGBog_SetDefaultButton(  long inBogId, long inButtonId );
        /// <summary>
        /// Button setters take both the IG asset id and the button id, while the page and
        /// button-overlap-group setters above take only the owning page or group id.
        /// </summary>
        ASBD_Error ASBD_IGButton_SetPosition(  long inIGId, long inButtonId, ushort inHorizontalPos, ushort inVerticalPos );
        ASBD_Error ASBD_IGButton_SetNeigbor(  long inIGId, long inButtonId, long inUpBtnId, long inDownBtnId, long inLeftBtnId, long inRightBtnId );
        ASBD_Error ASBD_IGButton_SetSelectedValue(  long inIGId, long inButtonId, ushort inSelectedValue );
        ASBD_Error ASBD_IGButton_SetAutoAction(  long inIGId, long inButtonId, bool inAutoAction );
        ASBD_Error ASBD_IGButton_AddImage(  long inButtonId, long inImageId, ButtonState inButtonState );
        /// <summary>
        /// A PG epoch also returns a window id. ASBD_PG_NewWindow returns further window ids for
        /// the same epoch id.
        /// </summary>
        ASBD_Error ASBD_PG_NewEpoch( long inPGId, ref long outEpochId, ref long outWindowId );
        /// <summary>
        /// Unlike the IG display set, a PG display set takes its start time, end time and a palette
        /// file path directly, with no separate palette object.
        /// </summary>
        ASBD_Error ASBD_PG_NewDisplaySet( long inEpochId, string inStartTime, string inEndTime, string inPaletteFilePath, EpochFlag inEpochFlag, ref long outDispId );
		ASBD_Error ASBD_PG_NewWindow( long inEpochId, ref long outWindowId);
        /// <summary>
        /// A composition links three earlier ids: the display set, an image asset and a window from
        /// the same epoch.
        /// </summary>
        ASBD_Error ASBD_PG_NewCompositionObjectAsset( long inDispId, long inImageId, long inWindowId, ref long outCompositionId );
        ASBD_Error ASBD_PGCOM_SetPosition(  long inPGId, long inCompositionId, ushort inHorizontalPos, ushort inVerticalPos );

        /// <summary>
        /// MuxProcess.ESEncode calls this once for each IG or PG virtual asset of each clip. It
        /// passes the asset's ID and a path made of the ES folder, a backslash and the asset's
        /// Name.
        /// </summary>
        ASBD_Error ASBD_IGPG_Encode( long inIGPGId, string inEncodeFilePath , IASBDTickler inTickler );
        #endregion IG/PG API

        #region Playback API
        /// <summary>
        /// The returned clip id is what ASBD_Clip_AddAsset, the two time setters below and
        /// ASBD_PlayList_AddClip take.
        /// </summary>
        ASBD_Error ASBD_Project_NewClip( long inParentId, ApplicationTypes inApplicationType, ref long outClipId );
        ASBD_Error ASBD_Clip_AddAsset( long inClipId, long inAssetId );
        /// <summary>
        /// The offset and duration are strings. inStreamIdx picks a stream within the asset given
        /// by inAssetId.
        /// </summary>
        ASBD_Error ASBD_Clip_SetAssetESTime( long inClipId, long inAssetId, int inStreamIdx, bool inIsSecVideo, string inOffsetTime, string inDurationTime );
        ASBD_Error ASBD_Clip_SetESOffsetTimeFromVideo( long inClipId, long inAssetId, int inStreamIdx, string inVideoOffset );
        #endregion Playback API


        #region Navigation Command API
        ASBD_Error ASBD_NaviCmd_NewPlayPL( long inObjectId, long inPlaylistId );
        ASBD_Error ASBD_NaviCmd_NewPlayPI( long inObjectId, long inPlayitemId );
        ASBD_Error ASBD_NaviCmd_NewPlayPM( long inObjectId, long inPlaymarkId );
        ASBD_Error ASBD_NaviCmd_NewCallTitle( long inObjectId, long inTitleId );
        ASBD_Error ASBD_NaviCmd_NewCallObject( long inObjectId, long inMOId );
        ASBD_Error ASBD_NaviCmd_NewJumpTitle( long inObjectId, long inTitleId );
        ASBD_Error ASBD_NaviCmd_NewJumpObject( long inObjectId, long inMOId );

        ASBD_Error ASBD_NaviCmd_NewLinkPI( long inObjectId, long inPlayitemId );
        ASBD_Error ASBD_NaviCmd_NewLinkPM( long inObjectId, long inPlaymarkId );
        ASBD_Error ASBD_NaviCmd_NewSelectButton( long inObjectId, long inButtonId );
		ASBD_Error ASBD_NaviCmd_NewSelectButtonAtGPRegister( long inObjectId, uint inGPRId );
        ASBD_Error ASBD_NaviCmd_NewSetStream( long inObjectId, UInt32 inAudioParam, UInt32 inPgParam, bool inbPgDisplaySet );
        ASBD_Error ASBD_NaviCmd_NewPG( long inObjectId, UInt32 inPgParam, bool inbDisplaySet );
        ASBD_Error ASBD_NaviCmd_NewNop( long inObjectId );
        ASBD_Error ASBD_NaviCmd_NewResume( long inObjectId );
        ASBD_Error ASBD_NaviCmd_NewGoToLabel( long inObjectId, string  inLabelName );

        /// <summary>
        /// The AtGPR variants take a SYS_GPRID, which limits the register to the five named ids
        /// from 4091 to 4095. The AtGPRegister variants accept any uint register number.
        /// </summary>
        ASBD_Error ASBD_NaviCmd_NewSetGPRValue( long inObjectId, SYS_GPRID inGPRId, uint inValue );
		ASBD_Error ASBD_NaviCmd_NewSetGPRegisterValue( long inObjectId, uint inGPRId, uint inValue );
        ASBD_Error ASBD_NaviCmd_NewPlayPMAtGPR( long inObjectId, SYS_GPRID inPLGPRId, SYS_GPRID inPMGPRId );
        ASBD_Error ASBD_NaviCmd_NewJumpTitleAtGPR( long inObjectId, SYS_GPRID inGPRId );
		ASBD_Error ASBD_NaviCmd_NewJumpTitleAtGPRegister( long inObjectId, uint inGPRId );
		ASBD_Error ASBD_NaviCmd_NewJumpObjectAtGPR( long inObjectId, SYS_GPRID inGPRId );
		ASBD_Error ASBD_NaviCmd_NewJumpObjectAtGPRegister( long inObjectId, uint inGPRId );
		ASBD_Error ASBD_NaviCmd_NewGoToLabelAtGPRegister( long inObjectId, uint inGPRId );
        /// <summary>
        /// The audio and PG registers are passed as register numbers, not as values. The parameters
        /// of ASBD_NaviCmd_NewSetStream above are values instead.
        /// </summary>
        ASBD_Error ASBD_NaviCmd_NewSetStreamAtGPRegister( long inObjectId, uint inAudioGPR, uint inPgGPR, bool inbPgDisplaySet );
        ASBD_Error ASBD_NaviCmd_NewSetAudioStreamAtGPRegister( long inObjectId, bool inSetFlag, uint inAudioGPR );
        ASBD_Error ASBD_NaviCmd_NewSetPGStreamAtGPRegister( long inObjectId, bool inSetFlag, uint inPgGPR, bool inbPgDisplaySet );

        /// <summary>
        /// Sets a label on an existing command of the object, chosen by its index inCmdId.
        /// ASBD_NaviCmd_NewGoToLabel can then refer to that label by name.
        /// </summary>
        ASBD_Error ASBD_NaviCmd_SetCmdLabelName( long inObjectId, int inCmdId, string inLabelName );
        /// <summary>
        /// The SetNextCmd calls take no object id. Whatever they set must therefore be held in the
        /// implementation's own state until a later command-creating call reads it.
        /// </summary>
        ASBD_Error ASBD_NaviCmd_SetNextCmdLabel( string inLabelName );
        ASBD_Error ASBD_NaviCmd_SetNextCmdInsertPos( int inPosition );
        /// <summary>
        /// inCompareType selects one of the NaviCmdCompareType tests, applied to the register and
        /// inCompareValue.
        /// </summary>
        ASBD_Error ASBD_NaviCmd_SetNextCmdCompareGPR( NaviCmdCompareType inCompareType, SYS_GPRID inGPRId, uint inCompareValue );
        ASBD_Error ASBD_NaviCmd_SetNextCmdCompareGPRegister( NaviCmdCompareType inCompareType, uint inGPRId, uint inCompareValue );

        #endregion Navigation Command API

        #region PlayList API
        /// <summary>
        /// One call returns three ids: the new playlist, its first play item and a default play
        /// mark.
        /// </summary>
        ASBD_Error ASBD_Project_NewPlayList( long inParentId, ref long outPlayListId, ref long outPlayItemId, ref long outDafaultPlayMarkId );
        /// <summary>
        /// inPlayItemIdx gives the position of the new item within the playlist. The call returns
        /// the new item's id and its default mark id, as ASBD_Project_NewPlayList does.
        /// </summary>
        ASBD_Error ASBD_PlayList_NewPlayItem( long inPlayListId, int inPlayItemIdx, ref long outPlayItemId, ref long outDafaultPlayMarkId );
        ASBD_Error ASBD_PlayList_AddClip( long inPlayItemId, long inClipId );
        /// <summary>
        /// The mark time is a string, passed together with the frame rate it is read against.
        /// </summary>
        ASBD_Error ASBD_PlayList_AddMark( long inPlayListId, long inPlayItemId, VideoFrameRate inVideoFrameRate, string inMarkTimeStamp, ref long outPlMarkId );
        ASBD_Error ASBD_PlayItem_SetStillMode( long inPlayItemId, StillMode inStillMode, ushort inTime );
        /// <summary>
        /// The UO mask is a 64-bit ulong that is read and written whole.
        /// ASBD_PlayListItem_SetUOMask_ChapterSearch sets a single bool instead of the whole mask.
        /// </summary>
        ASBD_Error ASBD_PlayListItem_GetUOMask( long inObjectId, ref ulong outUoMaskVal );
        ASBD_Error ASBD_PlayListItem_SetUOMask( long inObjectId, ulong inUoMaskVal );
		ASBD_Error ASBD_PlayListItem_SetUOMask_ChapterSearch( long inObjectId, bool inChapterSearch );

        #endregion Playlist API

        #region Mux Controller API
        ASBD_Error ASBD_Project_ShowMuxController();
        ASBD_Error ASBD_Project_WriteVolume(  string inVolumePath , IASBDTickler inTickler);
        /// <summary>
        /// bKeepVolumeFiles is passed along with the image path.
        /// </summary>
        ASBD_Error ASBD_Project_WriteImage(  string inImagePath, bool bKeepVolumeFiles , IASBDTickler inTickler);
        #endregion Mux Controller API

        #region DL Controller API
		ASBD_Error ASBD_Project_WriteDLFile( string inOutputPath , IASBDTickler inTickler );
        ASBD_Error ASBD_Project_GetNaviCmdID( long inObjectId, ref int outNaviCmdId );
        #endregion DL Controller API

        #region BD-J Essential API
        ASBD_Error ASBD_Project_SetCPInfo( bool inIsPMSN, string inUniqueId , string inISAN , bool inIsDigitalOnly );
        ASBD_Error ASBD_Project_WriteCMF( string inOutputPath , string inCMFPath, IASBDTickler inTickler );
        #endregion BD-J Essential API

        ASBD_Error ASBD_Project_SetLayerBreak();

	}
	
    /// <summary>IASBDTickler interface definition.</summary>
	[Guid("BEEBF12E-EE3A-4c70-B644-ACDBEF8E832B"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface  IASBDTickler
	{
		/// <summary>
		/// MuxProcess wraps the tickler in an ASBDTicklerContext and subscribes that context's
		/// Message, IsCancelled and Tickle to the mux controller's BeginProgress, InquireCancel and
		/// NoticeProgress events.
		/// </summary>
		void            Message( string msg );
		/// <summary>
		/// MUIControl calls Tickle with whole percentages, calls it with 100 on completion, and
		/// swallows any exception it throws.
		/// </summary>
		void            Tickle( int percentage );
		/// <summary>
		/// MUIControl polls this on each progress message; when it returns true, MUIControl reports
		/// Cancel and stops the conversion.
		/// </summary>
		bool            IsCancelled();
	}

    /// <summary>ApplicationTypes enum</summary>
    [System.Runtime.InteropServices.GuidAttribute("BE7CDEE8-E149-486c-A07F-ABAE9B5822A0")]
	public enum ApplicationTypes
    {
        /// <summary>
        /// Unknown is 0, so default(ApplicationTypes) is Unknown. The named types run from 1 to 7.
        /// </summary>
        Unknown = 0,
        MovieApplication = 1,
        TimebaseSlideshow = 2,
        BrowsableSlideshow = 3,
        MusicForBrowsableSlideShow = 4,
        PopupMenu = 5,
        TextSubtitle = 6,
        OneOrMoreElementaryStreamsPath = 7
    };


    /// <summary>VideoType enum</summary>
    [System.Runtime.InteropServices.GuidAttribute("56B519FD-0ABA-4c6c-884B-CCBACE72950A")]
	public enum VideoType
    {
        /// <summary>
        /// No member has the value 0, so default(VideoType) is an unnamed value. Unknown is -1.
        /// </summary>
        Unknown = -1,
        Movie = 1,
        TimebaseSlideShow = 2,
        BrowsableSlideShow = 3
    };

    /// <summary>VideoFrameRate enum</summary>
    [System.Runtime.InteropServices.GuidAttribute("DD26AADD-C72D-4030-834C-E7CE88D9FDCB")]
	public enum VideoFrameRate
    {
        /// <summary>
        /// Rate_Unknown is -1, which leaves 0 to Rate_Reserved_0; that is the value
        /// default(VideoFrameRate) gives. The named rates run from 1 to 8.
        /// </summary>
        Rate_Unknown = -1,
        Rate_Reserved_0 = 0,
        Rate_23_97   = 1,
        Rate_24_00   = 2,
        Rate_25_00   = 3,
        Rate_29_97   = 4,
        Rate_30_00   = 5,
        Rate_50_00   = 6,
        Rate_59_94   = 7,
        Rate_60_00   = 8,
    };

	[System.Runtime.InteropServices.GuidAttribute("6566629E-432D-41a3-AAA5-D44A4A63D99D")]
	public enum EpochFlag: byte
	{
        /// <summary>
        /// The values use only the top two bits of the byte: 0x00, 0x40, 0x80 and 0xC0. The flag
        /// sits in bits 6 and 7, and the low six bits are always zero.
        /// </summary>
        NormalCase      = 0x00,
        AcquisitionPoint= 0x40,
        EpochStart      = 0x80,
        EpochContinue   = 0xC0
	};

	[System.Runtime.InteropServices.GuidAttribute("652E46DC-50A0-42b5-AACC-C0227359AD29")]
	public enum ResumeIntentionFlag: byte
	{
		Discarded = 0,
		Suspended = 1
	};
	
	[System.Runtime.InteropServices.GuidAttribute("B4F6E365-AD1E-4b04-A289-3CCC8BFB91E0")]
	public enum StillMode: byte
	{
		/// <summary>
		/// ASBD_PlayItem_SetStillMode takes one of these together with a ushort time.
		/// </summary>
		NotStill = 0,
		StillFinitDuration = 1,
		StillInFinitDuration = 2

	};

    //Title Object
	[System.Runtime.InteropServices.GuidAttribute("7FECDAD2-915E-4240-BA0E-9F0E664A3572")]
    public enum TitlePlaybackType : byte
    {
        /// <summary>
        /// Stored as a byte with values 0 to 3; ASBD_Title_SetPlaybackType takes it.
        /// </summary>
        MovieTitle = 0,
        InteractiveTitle = 1,
        BDJ_MovieTitle = 2,
        BDJ_InteractiveTitle = 3
    };
	
    //GPR ID
	[System.Runtime.InteropServices.GuidAttribute("43CF4A40-0317-42a4-BC68-59E07F5B5EAB")]
	public enum SYS_GPRID : uint
    {
		/// <summary>
		/// The five ids are the consecutive numbers 4091 to 4095. The enum is backed by uint so
		/// that it matches the uint register parameters of the AtGPRegister calls.
		/// </summary>
		SK_PLAYLIST   =  4091,
        IS_CHAP_JMP     = 4092,
        CHAP_MO         = 4093,
        CHAP_PL         = 4094,
        CHAP_PLMARK	    = 4095,
    };

	[System.Runtime.InteropServices.GuidAttribute("78E8CB39-05E1-4e45-8775-0BA0F436F8D0")]
	public enum SetStreamParam : uint
	{
		/// <summary>
		/// AudioNotSet and PGNotSet both equal 0, and MinAudioParam and MinPGParam both equal 1. At
		/// run time each pair is the same value, so ToString on 0 or 1 may return either name.
		/// </summary>
		AudioNotSet = 0,
		PGNotSet = 0,
		MinAudioParam = 1,
		/// <summary>
		/// Together these give 0 for "not set", 1 to 32 for audio and 1 to 255 for PG.
		/// </summary>
		MaxAudioParam = 32,
		MinPGParam =1,
		MaxPGParam =255
	};

	[System.Runtime.InteropServices.GuidAttribute("BB18152D-27BB-4e59-B569-0F203234D51D")]
	public enum NaviCmdCompareType : int
	{
		/// <summary>
		/// BC is 0x0F, and the other comparisons follow consecutively from 0x10 to 0x15.
		/// </summary>
		BC = 0x0F,   //GPR[Reg] & Cmp.Val == 0
		EQ = 0x10,  //GPR[Reg] == Cmp.Val 
		NE = 0x11,  //GPR[Reg] != Cmp.Val
		GE = 0x12,  //GPR[Reg] >= Cmp.Val
		GT = 0x13,  //GPR[Reg] >  Cmp.Val
		LE = 0x14,  //GPR[Reg] <= Cmp.Val
		LT = 0x15   //GPR[Reg] <  Cmp.Val
	};

	[System.Runtime.InteropServices.GuidAttribute("F86A23B6-DDE6-4854-9D51-F8FB7BCCA0A2")]
	public enum DefinedId : int
	{
		/// <summary>
		/// Unknown, at -1, is the only member.
		/// </summary>
		Unknown		= -1
	}

	[System.Runtime.InteropServices.GuidAttribute("1B1603BE-600C-40a3-BA83-F66E6120C00E")]
	public enum ButtonState : int
	{
		/// <summary>
		/// Unknown is -1, so default(ButtonState) is NormalState. ASBD_IGButton_AddImage takes one
		/// of these to attach an image to a button state.
		/// </summary>
		Unknown  = -1,
		NormalState = 0 ,
		SelectedState = 1,
		ActivatedState = 2		
	}
}
