/*
 * Builds and runs partial re-encodes of the PG, IG and TextST graphic streams referenced by the
 * used play lists, writing the new files into a PartialES folder under the simulation path. The
 * constructor fixes the output folder and empties it. PartialEncode then walks each used play
 * list's play items, angles, sub paths and multi-clip entries, and resolves each clip through a
 * cache. For each graphic stream it decides whether the clip's item window needs a partial encode,
 * and queues an ESInfForPartialEncode for each one that does. Encode runs a PartialEncoder per
 * queued entry and writes the returned timing back into the stream's offset from video. The
 * encoder's result callback replaces the shared m_result.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Project;
using QuareTor.Client.ProjectManager;

using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Library.EncDec;
using QuareTor.Library.Mui;
using QuareTor.Resource;
using QuareTor.UI.Common;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;

using MUI;
using BD = QuareTor.Objects.BD;

namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// Control Partial Encode 
	/// ñÃâvä«óùÉNÉâÉXÇÃÉtÉåÅ[ÉÄèÓïÒéÊìæÇ©ÇÁÉGÉÑÅ[É}ÉìÇÃéÊìæÇÃñ ÇÂÇ»É|ÉãÇ»ÇÃÇ≈ï ÇÌÇ∑
	/// </summary>
	public class ESPartialEncodeCtrl
	{
		/// <summary>
		/// One queued encode job: the graphic stream to re-encode and the time values that
		/// RegistEncodeAssetList works out and Encode later hands to PartialEncoder.
		/// </summary>
		public class ESInfForPartialEncode
		{
			public BD.ClipStreamInfo	streamInfo_graphicES		=	null;
			/// <summary>
			/// Holds the clip's PresentationStartTime doubled, and is passed unchanged to
			/// SetAdjustParam.
			/// </summary>
			public ulong				presentationStartTime_mainPath	=	0;
			public ulong				presentationEndTime_mainPath	=	0;
			public ulong				itemOffset						=	0;
			public ulong				offsetFromVideo					=	0;
			/// <summary>
			/// Start of the encode window measured inside the ES, and its length; both are set by
			/// the isNeedPartialEncode_* methods.
			/// </summary>
			public ulong				esOffset						=	0;
			public ulong				esDuration						=	0;

			public ESInfForPartialEncode()
			{
			}
		}

		#region îÒpublicÉÅÉìÉoïœêî
		/// <summary>
		/// Values are PlayList objects; only the enumerated values are read, so the key order only
		/// sets the order in which jobs are queued.
		/// </summary>
		private	SortedList	m_playListList	=	null;
		/// <summary>
		/// Cache of ClipInfo keyed by clip ID, shared with the caller; GetClipInfo adds the clips
		/// it fetches from the project manager.
		/// </summary>
		private	SortedList	m_clipList		=	null;
		private	Hashtable	m_vesInfoList	=	null;

		/// <summary>
		/// Project Manager
		/// </summary>
		private ProjectMng					m_pmng				=	null;

		/// <summary>
		/// ProgressObject
		/// </summary>
		private QuareTor.UI.ProgressBar.ProgressBar	m_progress			=	null;

		/// <summary>
		/// Queue of ESInfForPartialEncode jobs; PartialEncode clears and rebuilds it on every run.
		/// </summary>
		private ArrayList					m_encodeAssetList	=	null;
		/// <summary>
		/// Shared with GetNonActualOffsetPTS, which reads it to convert PTS values, so it must be
		/// set from the current asset before that call.
		/// </summary>
		private VideoFrameRate				m_frameRate			= VideoFrameRate.Rate_Unknown;
		/// <summary>
		/// Output folder, worked out once in Init from the project's SimulatePath and not
		/// recomputed on later Init calls.
		/// </summary>
		private string						m_encodePath		=	null;
		/// <summary>
		/// Prefix shown above each encoder status line, in the form "[n/total]".
		/// </summary>
		private string						m_encodingStatusMsg	=	null;

		/// <summary>
		/// Overwritten by NoticeResult whenever the encoder reports, so its Code after each Encode
		/// call decides whether the loop goes on.
		/// </summary>
		private	AuthAppResult	m_result	=	new AuthAppResult( AuthAppResultCode.Success );
		#endregion

		/// <summary>
		/// èâä˙âªèàóù
		/// </summary>
		/// <param name="pmng">ÉvÉçÉWÉFÉNÉgÉ}ÉlÅ[ÉWÉÉ</param>
		/// <param name="progress">ÉvÉçÉOÉåÉXÉoÅ[Éãî{Ç·ÇÒÈ∂Ç÷ÅÇÇÃÉIÉuÉWÉFÉNÉg</param>
		public ESPartialEncodeCtrl( ProjectMng pmng, SortedList playListList, SortedList clipList, Hashtable vesInfoList, QuareTor.UI.ProgressBar.ProgressBar progress )
		{
			// Param
			m_pmng		=	pmng;
			m_progress	=	progress;
			m_playListList      =   playListList;
            m_clipList          =   clipList;
			m_vesInfoList	=	vesInfoList;

			m_encodeAssetList	=	new ArrayList();

			// Init empties the output folder here, so every file SetNewFilePath later picks starts
			// from a clean directory.
			Init();
		}


		/// <summary>
		/// èâä˙âªèàóù
		/// </summary>
		private void Init()
		{
			// Any failure while creating or emptying the folder is swallowed, so construction
			// never throws from here.
			try
			{
				//ÉtÉHÉãÉ_ÇéÊìæ
				if( m_encodePath == null )
				{
					ProjectInfoAsset		info	=	m_pmng.GetProjectInfo() as ProjectInfoAsset;
					// With a SimulatePath of C:\Sim the folder becomes C:\Sim\BDMV\PartialES.
					m_encodePath	=	info.SimulatePath + @"\BDMV\PartialES";
				}

				//ÇªÇÃÉtÉHÉãÉ_Ç™Ç»Ç∑Ç»ÇÁçÏê¨
				if( !Directory.Exists( m_encodePath ) )
				{
					Directory.CreateDirectory( m_encodePath );
				}
				//ÉtÉHÉãÉ_Çì‡ïîÇ‡çÌèú
				string[]	fileNames		=	Directory.GetFiles( m_encodePath );
				// Only top-level files are deleted; subfolders are left alone.
				foreach( string fileName in fileNames )
				{
					File.Delete( fileName );
				}
			}
			catch( Exception )
			{
			}

		}


		/// <summary>
		/// ÉGÉìÉRÅ[Éh
		/// </summary>
		public AuthAppResult PartialEncode()
		{
			try
			{
				// Reset first, because m_result keeps the last encoder result from an earlier run.
				m_result.Code	=	AuthAppResultCode.Success;

				m_encodeAssetList.Clear();
				GetEncodeAssetList();
                //ÉGÉìÉRÅ[ÉhÇ∑ÇÈÇ‡ÇÃÇ™ñ≥Ç©ÇÁÇŒÇªÇÃÇ‹Ç‹ëŒâûÇ∑ÇÈ
                if (m_encodeAssetList.Count != 0)
                {
                    // With an empty queue no encoder is built and the result stays Success.
                    Encode();
                }

				//èàóùÇ‡ÇØÇ∂ÇÈ
			}
			catch( Exception ex )
			{
				// Any exception while building the queue or encoding is logged to the Simulate
				// window and turned into an Error result instead of being thrown on.
				LogCtrl.OutPut( LogWindowType.Simulate, LogType.Error, ex.Message );
				m_result.Code			=	AuthAppResultCode.Error;
			}
	
			// On error or cancel, Init runs again to delete the partial files written so far.
			if( m_result.IsResultSuccess == false )
			{
				Init();
			}
			return m_result;
		}


		//=========================================================================
		// <summary>ÉGÉìÉRÅ[ÉhÉAÉZÉbÉgÉäÉXÉgÇçÏÇÈÅB</summary>
		//=========================================================================
		private void GetEncodeAssetList()
		{
			//Ç‹Ç∏PlayItemÇ∆SubPathÇëŒè€Ç…ÉÅÉCÉìÇ©ÇÁÉAÉZÉbÉgÉäÉXÉgÇçÏÇÈ
			//ÉÅÉCÉìÇ™Ç„ÇÃÉAÉZÉbÉgéÊìæÇ™ó]å±èoÇªèàóù
			//èïìÀÇ‡éÊìæÇ»ÇÃÇ≈ìríÜÇÃÇ‚Ç¬ÇÕèÍèäÇÇ∆Ç¡ä∑Ç¶ÇÈ?
			IDictionaryEnumerator		ie			=	m_playListList.GetEnumerator();
			// Play lists whose IsUsed is false are skipped; each used one adds its main-path jobs
			// first and then its sub-path jobs.
			while( ie.MoveNext() )
			{
				PlayList	playList	=	(PlayList)ie.Value;
				if( !playList.IsUsed )
				{
					continue;
				}
				//PlayItemÇÃñÇÇÍÇ∂Ç·ÅÇÇÍÇ∂Ç·
				RegistEncodeAssetList_fromPlayItem( playList );

				//SubPathÇÃñÇÇÍÇ
				RegistEncodeAssetList_fromSubPath( playList );
			}
		}

		/// <summary>
		/// Queues jobs for every play item whose clip is flagged partial, covering the item's own
		/// clip and each angle that has a clip. The angles are not checked for their own partial
		/// flag; they are registered under the play item's flag.
		/// </summary>
		private void RegistEncodeAssetList_fromPlayItem( PlayList playList )
		{
			int			pNum		=	playList.Number_of_PlayItems;
			for( int i=0 ; i<pNum ; i++ )
			{
				PlayItem		playItem		=	playList.GetPlayItemByIdx( i );
				// GetClipInfo throws DataNotFoundException instead of returning null, so the cast
				// below gets a real clip.
				ClipInfo		clip_forItem	=	GetClipInfo( playItem );	//GetClipInfo Can't Null


				SimulationAsset.ClipExtension	extension		=	clip_forItem.SimulatorExtension as SimulationAsset.ClipExtension;
				if( !extension.isPartial )
				{
					continue;
				}

				//è„íiè„ÇµÇ®
				RegistEncodeAssetList_fromMainClip( playItem, clip_forItem );

				//PlayItemçÇÇÍÇ´Ç
				int		aNum	=	playItem.Number_of_angles;
				for( int j=0 ; j<aNum ; j++ )
				{
					PlayItem.Angle	angle		=	playItem.GetAngle( j );

					//0Çø·ÇÕú
					if( !angle.HasClip )
					{
						// Angles without a clip are skipped; the others use the play item's IN/OUT
						// times.
						continue;
					}
					ClipInfo		clip_forAngle	=	GetClipInfo( angle );	//GetClipInfo Can't Null
					RegistEncodeAssetList_fromMainClip( playItem, clip_forAngle );
				}
			}
		}


		/// <summary>
		/// Queues jobs for sub play items whose clip is flagged partial, skipping in-mux sync PiP
		/// and out-of-mux sync PiP sub paths entirely.
		/// </summary>
		private void RegistEncodeAssetList_fromSubPath( PlayList playList )
		{
			int		spNum	=	playList.Number_of_SubPaths;
			for( int i=0 ; i<spNum ; i++ )
			{
				SubPath		subPath	=	playList.GetSubPathByIdx( i );

				//Çæâﬁëÿïsâ¬
				if( subPath.SubPathType == SubPathType.InMux_Sync_PiP )
				{
					continue;
				}
				//Sync PIP PG
				if( subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES )
				{
					continue;
				}

				// Each sub play item's own clip is registered, and then its extra multi-clip
				// entries if it has them.
				ushort	pNum	=	subPath.Number_of_SubPlayItems;
				for( ushort j=0 ; j<pNum ; j++ )
				{
					SubPlayItem		subPlayItem			=	subPath.GetSubPlayItemByIdx( j );
					ClipInfo		clip_forSubPlayItem	=	GetClipInfo( subPlayItem ); //GetClipInfo Can't Null

					SimulationAsset.ClipExtension	extension			=	clip_forSubPlayItem.SimulatorExtension as SimulationAsset.ClipExtension;
					if( !extension.isPartial )
					{
						continue;
					}

					//SubPlayItemè„ÇÆé¿ëÃ
					RegistEncodeAssetList_fromSubClip( subPlayItem, clip_forSubPlayItem );

					//SubPlayItemÇ≈MultiClipEntriesÇïsìÆ
					if( !subPlayItem.IsMultiClipEntries )
					{
						continue;
					}

					//MultiClipEntriesç≈èâÇÃóvëfÇÕé¿ëÃÇ≈égÇøçœÇ›ÇθÇžÇÔÇÃÇ≈ÇªÇÃëÊ2ÉÅÉìÉoÇ©ÇÁÇ∏ÇÁÇ∑ÇÊÇÀÇŽ
					int		cNum	=	subPlayItem.Number_of_Clip_entries - 1;
					// Runs Number_of_Clip_entries minus one times, from index 0, because the sub
					// play item's own clip was registered just above; with three clip entries it
					// reads indices 0 and 1. These entries are queued without checking their own
					// partial flag.
					for( int k=0 ; k<cNum ; k++ )
					{
						ClipInfo	clip_forMultiClipEntries	=	GetClipInfo( subPlayItem.GetMultiClipEntriesByIdx( k ) );	//GetClipInfo Can't Null

						RegistEncodeAssetList_fromSubClip( subPlayItem, clip_forMultiClipEntries );
					}
				}
			}
		}

		/// <summary>
		/// Main-path clips add only IG and PG streams, each limited to the play item's IN and OUT
		/// times. No video stream info is passed, since both video arguments are null.
		/// </summary>
		private void RegistEncodeAssetList_fromMainClip( PlayItem playItem, ClipInfo clipInfo )
		{
			MUIVESInfo	ves_video	=	null;
			int	num;

			//IG
			num			=	clipInfo.IGStreamNum;
			for( int i = 0; i < num; i++ )
			{
				BD.ClipStreamInfo	streamInfo	=	clipInfo.GetClipStreamInfo( ClipStreamType.IG, i );



				// The offset from video comes from the stream's own TimeInf, so a stream already
				// adjusted by an earlier run starts from its stored offset.
				RegistEncodeAssetList( clipInfo, playItem.IN_time, playItem.OUT_time, null, ves_video, streamInfo, streamInfo.TimeInf.OffsetFromVideo );
			}

			//PG
			num			=	clipInfo.PGStreamNum;
			for( int i = 0; i < num; i++ )
			{
				BD.ClipStreamInfo	streamInfo	=	clipInfo.GetClipStreamInfo( ClipStreamType.PG, i );

				RegistEncodeAssetList( clipInfo, playItem.IN_time, playItem.OUT_time, null, ves_video, streamInfo, streamInfo.TimeInf.OffsetFromVideo );
			}
		}


		/// <summary>
		/// Sub-path clips add IG, PG and TextST streams, each limited to the sub play item's IN and
		/// OUT times.
		/// </summary>
		private void RegistEncodeAssetList_fromSubClip( SubPlayItem subPlayItem, ClipInfo clipInfo )
		{
			MUIVESInfo	ves_video	=	null;
			int	num;

			//IG
			num			=	clipInfo.IGStreamNum;
			for( int i = 0; i < num; i++ )
			{
				BD.ClipStreamInfo	streamInfo	=	clipInfo.GetClipStreamInfo( ClipStreamType.IG, i );

				RegistEncodeAssetList( clipInfo, subPlayItem.SubPlayItem_IN_time, subPlayItem.SubPlayItem_OUT_time, null, ves_video, streamInfo, streamInfo.TimeInf.OffsetFromVideo );
			}

			//PG
			num			=	clipInfo.PGStreamNum;
			for( int i = 0; i < num; i++ )
			{
				BD.ClipStreamInfo	streamInfo	=	clipInfo.GetClipStreamInfo( ClipStreamType.PG, i );

				RegistEncodeAssetList( clipInfo, subPlayItem.SubPlayItem_IN_time, subPlayItem.SubPlayItem_OUT_time, null, ves_video, streamInfo, streamInfo.TimeInf.OffsetFromVideo );
			}

			//TextST
			num			=	clipInfo.TextSTStreamNum;
			for( int i = 0; i < num; i++ )
			{
				BD.ClipStreamInfo	streamInfo	=	clipInfo.GetClipStreamInfo( ClipStreamType.TextST, i );

				RegistEncodeAssetList( clipInfo, subPlayItem.SubPlayItem_IN_time, subPlayItem.SubPlayItem_OUT_time, null, ves_video, streamInfo, streamInfo.TimeInf.OffsetFromVideo );
			}
		}


		/// <summary>
		/// ï êÏÇÊÇ›Ç€
		/// </summary>
		private void RegistEncodeAssetList( ClipInfo clipInfo, uint inTime, uint outTime, BD.ClipStreamInfo streamInfo_video, MUIVESInfo ves_video, BD.ClipStreamInfo streamInfo_graphicES, ulong offsetFromVideo )
		{
			// Stay 0 unless the type-specific check sets them.
			ulong		esOffset	=	0;
			ulong		esDuration	=	0;

			AbstractAsset	asset		=	streamInfo_graphicES.StreamAsset as AbstractAsset;
			// Must run before GetNonActualOffsetPTS, which converts the clip's item times using
			// m_frameRate.
			m_frameRate					=	GetFrameRate( asset );

			SimulationAsset.ClipExtension	extension	=	clipInfo.SimulatorExtension as SimulationAsset.ClipExtension;

			ulong			itemOffset;
			ulong			itemDuration;
			// Converts the clip extension's item offset and IN/OUT span into PTS clock units,
			// giving the window to compare against the stream's timing.
			GetNonActualOffsetPTS( extension, out itemOffset, out itemDuration );

			//é¿ïWÇ™ïsìÆÇ©ÅHÅâPGÇÃèÍçáÇÕEpochÇÃStart,End,EpochÇÃÉåÉìÉWÇçlÇ¡Ç±Ç≠ðóŒÀŒÀ
			if( asset.CodingType == CodingType.PresentionGraphics )
			{
				// The asset's CodingType picks the check: PG, then IG, and anything else goes to
				// the TextST check. A check that returns false queues nothing.
				if( !isNeedPartialEncode_PG( itemOffset, itemDuration, streamInfo_graphicES, offsetFromVideo, out esOffset, out esDuration ) )
				{
					return;
				}
			}
				//IGÇÃèÍçáÇÕ
			else if( asset.CodingType == CodingType.InteractiveGraphics )
			{
				if( !isNeedPartialEncode_IG( itemOffset, itemDuration, streamInfo_graphicES, offsetFromVideo, out esOffset, out esDuration ) )
				{
					return;
				}
			}
				//TextSTÇÃèÍçáÇÕ
			else
			{
				if( !isNeedPartialEncode_TextST( itemOffset, itemDuration, streamInfo_graphicES, out esOffset, out esDuration ) )
				{
					return;
				}
			}

			ESInfForPartialEncode	esInfForPartialEncode					=	new ESInfForPartialEncode();
			esInfForPartialEncode.streamInfo_graphicES						=	streamInfo_graphicES;
			// Both presentation times are doubled before storage; Encode passes them to
			// SetAdjustParam as they are.
			esInfForPartialEncode.presentationStartTime_mainPath			=	clipInfo.PresentationStartTime * 2;
			esInfForPartialEncode.presentationEndTime_mainPath				=	clipInfo.PresentationEndTime * 2;
			esInfForPartialEncode.itemOffset								=	itemOffset;
			esInfForPartialEncode.offsetFromVideo							=	offsetFromVideo;
			esInfForPartialEncode.esOffset									=	esOffset;
			esInfForPartialEncode.esDuration								=	esDuration;

			m_encodeAssetList.Add( esInfForPartialEncode );
		}


			
		/// <summary>
		/// Compares the item window with the PG stream's span. Returns false when the window lies
		/// wholly outside the span, and also when it starts at or before the stream's offset from
		/// video. Otherwise it turns the window into ES-relative esOffset and esDuration values.
		/// </summary>
		private bool isNeedPartialEncode_PG(	ulong					itemOffset,
												ulong					itemDuration,
												BD.ClipStreamInfo		streamInfo_graphicES,
												ulong					offsetFromVideo,
												out ulong				esOffset,
												out ulong				esDuration )
		{
			bool	isNeedEncode		=	true;

			PGAsset	asset				=	streamInfo_graphicES.StreamAsset as PGAsset;
			esOffset					=	0;
			// Full PG span, from the first display set's start to the last display set's end.
			esDuration					=	GetDuration_PG( asset );


			//ç°âÒPato1,pato2 ÇÃÉpÉ^Å[ÉìÇ…ïœçXÅiPG,TExtSTÅj
			//èâPtoÇ»ÇÁoffsetFromVideoÉ[Éç
			if( offsetFromVideo == 0 )
			{
				// With no offset, a window starting at or past the span's end holds no graphics.
				// For example, a span of 1000 with itemOffset 1500 marks the asset as having no
				// valid display set and skips it.
				if( itemOffset >= esDuration )
				{
					SimulationAsset.GraphicAssetExtension.SetNoValidDisplaySet( asset );
					isNeedEncode	=	false;
				}
			}
			//èâpatoÇ»ÇÁoffsetFromVideo > 0
			else
			{
				// With offset 200 and span 1000, any itemOffset of 1200 or more is past the end;
				// exactly 200 clears the stored offset to 0 and skips the encode.
				if( itemOffset >= offsetFromVideo )
				{
					if( itemOffset >= offsetFromVideo + esDuration )
					{
						SimulationAsset.GraphicAssetExtension.SetNoValidDisplaySet( asset );
						isNeedEncode	=	false;
					}
					
					if( itemOffset == offsetFromVideo )
					{
						ClearOffsetFromVideo( streamInfo_graphicES );
						isNeedEncode	=	false;
					}
				}
				else
				{
					// A window starting before the offset always returns false here; the asset is
					// also marked as having no valid display set only if the window ends at or
					// before the offset.
					if( itemOffset + itemDuration <= offsetFromVideo )
					{
						SimulationAsset.GraphicAssetExtension.SetNoValidDisplaySet( asset );
						isNeedEncode	=	false;
					}
					isNeedEncode	=	false;
				}
			}

			if( !isNeedEncode )
			{
				return	false;
			}


			// Makes the start relative to the ES: offset 200 with itemOffset 500 gives esOffset
			// 300. The earlier checks ensure itemOffset is greater than the offset here, so the
			// unsigned subtraction cannot wrap.
			if( offsetFromVideo == 0 )
			{
				esOffset	=	itemOffset;
			}
			else
			{
				esOffset	=	itemOffset - offsetFromVideo;
			}

			// The encode length is the item window's length, not the ES span.
			esDuration		=	itemDuration;

			return	true;
		}

		/// <summary>
		/// Works like the PG check, using the IG span from GetDuration_IG. When that span is 0 the
		/// decision goes to isNeedPartialEncode_IG_compTimeOutPTSIsZero, which has no end to
		/// compare against.
		/// </summary>
		private bool isNeedPartialEncode_IG(	ulong				itemOffset,
												ulong				itemDuration,
												BD.ClipStreamInfo	streamInfo_graphicES,
												ulong				offsetFromVideo,
												out ulong			esOffset,
												out ulong			esDuration )
		{
			bool	isNeedEncode		=	true;

			IGAsset	asset				=	streamInfo_graphicES.StreamAsset as IGAsset;
			esOffset					=	0;
			esDuration					=	GetDuration_IG( asset );


			//ç°âÒPato1,pato2 ÇÃÉpÉ^Å[ÉìÇ…ïœçXÅiÅiPG,TExtSTÅj
			//èâPtoÇ»ÇÁoffsetFromVideoÉ[Éç
			if( esDuration != 0 )
			{
				if( offsetFromVideo == 0 )
				{
					if( itemOffset >= esDuration )
					{
						SimulationAsset.GraphicAssetExtension.SetNoValidDisplaySet( asset );
						isNeedEncode	=	false;
					}
				}
					//èâpatoÇ»ÇÁoffsetFromVideo > 0
				else
				{
					if( itemOffset >= offsetFromVideo )
					{
						if( itemOffset >= offsetFromVideo + esDuration )
						{
							SimulationAsset.GraphicAssetExtension.SetNoValidDisplaySet( asset );
							isNeedEncode	=	false;
						}
					
						// Unlike the PG check, a window starting exactly at the offset is still
						// encoded, and the stored offset is kept.
						if( itemOffset == offsetFromVideo )
						{
							isNeedEncode	=	true;	//ÇøÇÂÇ¡Ç∆ÉçÉWÉbÉNÇÕïœÇµíºÇ¡ÇƒÇ»Ç®ÇÈÇ©Ç‡
						}
					}
					else
					{
						if( itemOffset + itemDuration <= offsetFromVideo )
						{
							SimulationAsset.GraphicAssetExtension.SetNoValidDisplaySet( asset );
							isNeedEncode	=	false;
						}
						isNeedEncode	=	false;
					}
				}
			}
				//	compTimeoutPtsÇ™0ÇÃÇÕÇŸÇ‘ñ}ÅiÇΩÇ‘ÇÒÇΩÇ‘ÇÒÇæÇÒÇæÇÒÅj
			else
			{
				// Reached when the last display set has a composition timeout of 0, making
				// GetDuration_IG return 0.
				isNeedEncode	=	isNeedPartialEncode_IG_compTimeOutPTSIsZero( streamInfo_graphicES, offsetFromVideo, itemOffset, itemDuration );
			}

			if( !isNeedEncode )
			{
				return	false;
			}


			// Same ES-relative conversion as the PG check: with a nonzero offset, esOffset is
			// itemOffset minus the offset.
			if( offsetFromVideo == 0 )
			{
				esOffset	=	itemOffset;
			}
			else
			{
				esOffset	=	itemOffset - offsetFromVideo;
			}

			esDuration		=	itemDuration;

			return	true;
		}

		//	compTimeoutPtsÇ™0ÇÃÇÕÇŸÇ‘ñ}ÅiÇΩÇ‘ÇÒÇΩÇ‘ÇÒÇæÇÒÇæÇÒÅj
		private bool isNeedPartialEncode_IG_compTimeOutPTSIsZero(	BD.ClipStreamInfo	streamInfo_graphicES,
																	ulong				offsetFromVideo,
																	ulong				itemOffset,
																	ulong				itemDuration )
		{
			// With no span to test, a zero offset always means encode. With a nonzero offset, a
			// start exactly on the offset clears the offset and skips. A start before the offset
			// always skips, and marks the asset as having no valid display set only if the window
			// ends at or before the offset. A later start is encoded.
			bool isNeedEncode			=   true;
			
			if( offsetFromVideo != 0 )
			{
				if( itemOffset >= offsetFromVideo )
				{
					if( itemOffset == offsetFromVideo )
					{
						ClearOffsetFromVideo( streamInfo_graphicES );
						isNeedEncode   =   false;
					}
				}
				else
				{
					if( itemOffset + itemDuration <= offsetFromVideo )
					{
						SimulationAsset.GraphicAssetExtension.SetNoValidDisplaySet( streamInfo_graphicES.StreamAsset as AbstractAsset );
						isNeedEncode	=	false;
					}
					isNeedEncode	=	false;
				}
			}
			
			return	isNeedEncode;
		}


		/// <summary>
		/// Ç©Ç©ÇÈÉNÉâÉXÇ∆ÇÃóþÇªë©ÇÍÇÇÔÇ∑Ç´ÇƒÇÒÇ¡ÇƒÅB
		/// </summary>
		/// <param name="streamInfo"></param>
		private void ClearOffsetFromVideo( BD.ClipStreamInfo streamInfo )
		{
			// Writes 0 into the stream info through SetOffsetFromVideo, so later runs see the
			// stream as having no offset.
			streamInfo.SetOffsetFromVideo( 0 );
		}


		/// <summary>
		/// TextST streams are always queued: the item window is used directly as the ES window and
		/// the offset from video is not considered.
		/// </summary>
		private bool isNeedPartialEncode_TextST(	ulong				itemOffset,
													ulong				itemDuration,
													BD.ClipStreamInfo	streamInfo_graphicES,
													out ulong			esOffset,
													out ulong			esDuration )
		{
			TextSTAsset		asset		=	streamInfo_graphicES.StreamAsset as TextSTAsset;
			esOffset					=	0;
			esDuration					=	GetDuration_TextST( asset );
			//íºê⁄ì\ÇËë÷Ç¶

			esOffset					=	itemOffset;
			// This replaces the span computed just above, so that span is not used.
			esDuration					=	itemDuration;

			return	true;
		}


		/// <summary>
		/// Span of a PG asset: first display set's page StartTime to last display set's page
		/// EndTime. It expects at least one epoch with at least one display set, and an end time
		/// not below the start.
		/// </summary>
		private ulong GetDuration_PG( PGAsset asset )
		{
			PGEpoch			firstEp				=	asset.Epochs[ 0 ] as PGEpoch;
			PGEpoch			endEp				=	asset.Epochs[ asset.Epochs.Count-1 ] as PGEpoch;

			ArrayList		dsList				=	firstEp.DisplaySets;
			PGDisplaySet	firstDS				=	dsList[ 0 ] as PGDisplaySet;
			// When the first and last epochs differ, the last display set is taken from the last
			// epoch's list.
			if( firstEp.ID != endEp.ID )
			{
				dsList			=	endEp.DisplaySets;
			}
			PGDisplaySet	endDS				=	dsList[ endEp.DisplaySets.Count-1 ] as PGDisplaySet;

			ulong			startPts			=	firstDS.Page.StartTime;
			ulong			endPts				=	endDS.Page.EndTime;

			return	( endPts - startPts );
		}


		/// <summary>
		/// Span of an IG asset: first display set's PTS to last display set's composition timeout
		/// PTS, or 0 when that timeout is 0.
		/// </summary>
		private ulong GetDuration_IG( IGAsset asset )
		{
			ulong			duration			=	0;

			IGEpoch			firstEp				=	asset.Epochs[ 0 ] as IGEpoch;
			IGEpoch			endEp				=	asset.Epochs[ asset.Epochs.Count-1 ] as IGEpoch;

			ArrayList		dsList				=	firstEp.DisplaySets;
			IGDisplaySet	firstDS				=	dsList[ 0 ] as IGDisplaySet;
			if( firstEp.ID != endEp.ID )
			{
				dsList			=	endEp.DisplaySets;
			}
			IGDisplaySet	endDS				=	dsList[ endEp.DisplaySets.Count-1 ] as IGDisplaySet;

			ulong			startPts			=	firstDS.GetPts();
			ulong			endTimeout			=	endDS.GetCompositionTimeoutPts();
			//endTimeoutÇ™0Ç»ÇÁÇŒÇªÇÃÅAIGÇÕpageControlDataÇÃÇ—Ç¡ÇƒóÔîıÇ‚Ç™ÇËÇ‰Ç±ÇøÇ†Ç™ÇË

			if( endTimeout != 0 )
			{
				// For example, a start PTS of 90000 with a timeout of 990000 gives 900000.
				duration			=	endTimeout - startPts;
			}
		
			return	duration;
		}


		/// <summary>
		/// Span of a TextST asset, from the first dialog presentation's StartTime to the last one's
		/// EndTime.
		/// </summary>
		private ulong GetDuration_TextST( TextSTAsset asset )
		{
			TextSTDialogPresentation	startTextST			=	asset.DialogPresentations[ 0 ] as TextSTDialogPresentation;
			TextSTDialogPresentation	endTextST			=	asset.DialogPresentations[asset.DialogPresentations.Count-1] as TextSTDialogPresentation;

			ulong			startPts			=	startTextST.StartTime;
			ulong			endPts				=	endTextST.EndTime;
			
			return	( endPts - startPts );
		}

		private void GetNonActualOffsetPTS( SimulationAsset.ClipExtension clipExtension, out ulong itemOffset, out ulong itemDuration )
		{
			itemOffset		=	EncDecCommon.PTSToPTSClock( clipExtension.itemOffset, m_frameRate );
			// The duration is the OUT time minus the IN time before conversion; for example, IN
			// 1000 and OUT 4000 give 3000, which is then converted at m_frameRate.
			itemDuration	=	EncDecCommon.PTSToPTSClock( clipExtension.item_OUT_time - clipExtension.item_IN_time, m_frameRate );
		}

		
		//=========================================================================
		// <summary>ÉGÉìÉRÅ[Éh çsÇ¢Ç‹Ç∑</summary>
		//=========================================================================
		private void Encode()
		{
			// Clears any earlier dialog result on the progress bar before the first encoder runs.
			m_progress.SetDialogResult( DialogResult.None );
			int		count		=	0;

			foreach( ESInfForPartialEncode info in m_encodeAssetList )
			{
				// The counter is shown one-based, for example "[1/3]" for the first of three jobs.
				m_encodingStatusMsg					=	String.Format( "Encoding partial graphic ES files. [{0}/{1}]", count+1, m_encodeAssetList.Count );

				AbstractAsset		asset			=	info.streamInfo_graphicES.StreamAsset as AbstractAsset;

				// Points asset.FilePath at a free name in the output folder; the encoder then gets
				// this new path and the same path with ".mui" added.
				SetNewFilePath( asset );

				//ÉGÉìÉRÅ[Éhèàóù
				PartialEncoder		enc				=	new PartialEncoder( m_pmng, asset, asset.FilePath, asset.FilePath + ".mui" );		//ëIëçÇÈÇ»ÇÁÇŒasset
				enc.NoticeProgress					+=	new NoticeProgressAndStatusHandler( UpdateProgressWappar );
				enc.InquireCancel					+=	new InquireCancelHandler( m_progress.IsCancel );
				enc.NoticeResult					+=	new NoticeResultHandler( NoticeResult );
				enc.EnableCancel					+=	new ProgressEnableCancelHandler( m_progress.ProgressEnableCancel );
				// Gives the encoder the stream's current offset from video and the doubled
				// presentation start and end times of the clip.
				enc.SetAdjustParam( null, null, info.offsetFromVideo, info.presentationStartTime_mainPath, info.presentationEndTime_mainPath, 0 );

				//isPatatoSame	î€èÿPresentationCommon
				bool		isPatatoSame	=	false;


				
				ulong		retPts			=	0;
				// Encodes the ES window. isPatatoSame and retPts come back from the encoder, and
				// the result arrives through NoticeResult.
				enc.Encode( info.esOffset, info.esDuration, info.itemOffset, out isPatatoSame, out retPts );

				enc								=	null;

				count++;
			
				// Stops at the first non-success result; a cancel is also logged as info. Assets
				// already adjusted keep their changes.
				if( m_result.IsResultSuccess == false )
				{
					if( m_result.Code == AuthAppResultCode.Cancel )
					{
						LogCtrl.OutPutByKey( LogWindowType.Simulate, LogType.Info, "PartialEncodeOfGraphicESWasCanceled" );
					}
					break;
				}
				//pato1,pato2àÍívÇµÇ⁄ÇŒ
				if( isPatatoSame )
				{
					// When isPatatoSame is true the asset is marked as having no valid display set
					// and its timing is left unchanged.
					SimulationAsset.GraphicAssetExtension.SetNoValidDisplaySet( asset );
				}
				else
				{
					//patoÇ™àÍí˙Ç∑ÇÈÇ©ñ≥Ç‡Ç≈Ç‡à»â∫ÇÃÇ»Ç©Ç™ïœÇÌÇÈÇ©Ç‡ÅB
					m_frameRate			=	GetFrameRate( asset );

					// Moves the offset by retPts minus itemOffset. With itemOffset 900000 and
					// retPts 945000, a zero offset becomes 45000 and an offset of 10000 becomes
					// 55000.
					BD.ClipStreamInfo.StreamTimeInf	timeInf					=	info.streamInfo_graphicES.TimeInf;

					if( timeInf.OffsetFromVideo == 0 )
					{
						timeInf.OffsetFromVideo		=	retPts - info.itemOffset;
					}
					else
					{
						timeInf.OffsetFromVideo		=	timeInf.OffsetFromVideo + retPts - info.itemOffset;
					}

					info.streamInfo_graphicES.SetOffsetFromVideo( timeInf.OffsetFromVideo );

					SimulationAsset.GraphicAssetExtension.SetAdjusted( asset );
				}
			}
		}

		/// <summary>
		/// TextSubtitle assets read FrameRate as TextSTAsset; every other coding type is cast to
		/// GraphBaseAsset.
		/// </summary>
		private VideoFrameRate GetFrameRate( AbstractAsset asset )
		{

			VideoFrameRate		frameRate;

			if( asset.CodingType == CodingType.TextSubtitle )
			{
				frameRate			=	( (TextSTAsset)asset ).FrameRate;
			}
			else
			{
				frameRate			=	( (GraphBaseAsset)asset ).FrameRate;
			}
			
			return	frameRate;

		}

		/// <summary>
		/// Builds folder\name-N.ext, trying N = 0, 1, 2 and so on until no file has that name. For
		/// example, "menu.ies" becomes "menu-0.ies", or "menu-1.ies" if an earlier job already
		/// wrote "menu-0.ies".
		/// </summary>
		private void SetNewFilePath( AbstractAsset asset )
		{
			string			newPath		=	null;
			string			fileName	=	Path.GetFileNameWithoutExtension( asset.FilePath );
			string			baseName	=	m_encodePath + "\\" + fileName;
			string			ext			=	Path.GetExtension( asset.FilePath );	//. ÇÕÇ¬Ç¢ÇƒÇ›ÇÈ
			
			for( ulong sufix = 0 ; sufix<UInt64.MaxValue ; sufix++ )
			{
				newPath					=	baseName + "-" + sufix.ToString() + ext;

				if( !File.Exists( newPath ) )
				{
					break;
				}
			}
			asset.FilePath					=	newPath;
		}


		/// <summary>
		/// Progress handler for the encoder: puts the job counter line, a blank line and the
		/// encoder's status together in the progress bar.
		/// </summary>
		public void UpdateProgressWappar( string status, int percentage )
		{
			m_progress.UpdateProgressAndStatus( m_encodingStatusMsg + "\n\n" + status, percentage );
		}

		/// <summary>
		/// Result handler for the encoder; the loop in Encode and then PartialEncode read what it
		/// stores.
		/// </summary>
		public void NoticeResult( AuthAppResult ret )
		{
			m_result			=	ret;
		}


		/// <summary>
		/// Looks up the clip for a play item, sub play item, angle or multi-clip entry by its
		/// ClipInfoID. It checks the shared cache first, then asks the project manager and caches
		/// any hit. Another object type looks up ID 0.
		/// </summary>
		private BD.ClipInfo GetClipInfo( object asset )
		{
			BD.ClipInfo		clipInfo	=	null;
			long			clipInfoID	=	0;

			if( asset is PlayItem )
			{
				clipInfoID	=	( (PlayItem)asset ).ClipInfoID;
			}
			else if( asset is SubPlayItem )
			{
				clipInfoID	=	( (SubPlayItem)asset ).ClipInfoID;
			}
			else if( asset is PlayItem.Angle )
			{
				clipInfoID	=	( (PlayItem.Angle)asset ).ClipInfoID;
			}
			else if( asset is SubPlayItem.MultiClipEntries )
			{
				clipInfoID	=	( (SubPlayItem.MultiClipEntries)asset ).ClipInfoID;
			}

			if( m_clipList.Contains( clipInfoID ) )
			{
				clipInfo	=	(BD.ClipInfo)m_clipList[ clipInfoID ];
			}
			else
			{
				clipInfo	=	m_pmng.GetClipInfo( clipInfoID ) as BD.ClipInfo;
				if( clipInfo != null )
				{
					m_clipList.Add( clipInfo.ID, clipInfo );
				}
			}

			// A clip found in neither place throws DataNotFoundException, with the object's
			// IAssetObject Name in the message; the callers depend on never receiving null.
			if( clipInfo == null )
			{
				string		errMsg	=	String.Format( MessageResourceAccessor.GetMessage("DoesNotHaveClip"), ((IAssetObject)asset).Name ) ;
				throw new DataNotFoundException( errMsg );
			}
			return	clipInfo;
		}
	}
}
