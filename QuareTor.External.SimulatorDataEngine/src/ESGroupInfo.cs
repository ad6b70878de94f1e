/*
 * Turns a simulation project's clips and their stream assets into the ES group structure that an
 * external simulator consumes, and prepares the asset lists it needs. GetStreamAssetList and
 * GetEncodeAssetList each build their list on the first call and return the cached list on later
 * calls; GetStreamAssetList also checks that the ES files of real video and audio assets exist.
 * GetESGroup walks every referred clip and chooses a frame rate and a main video offset and start
 * time for that clip. It then hands the clip to one builder per stream kind, and each builder
 * fills CEsInfo objects with coding info, file paths and a top PTS. That per-clip state lives in
 * fields, so the builders only give correct results when GetESGroup calls them after setting those
 * fields. Static helpers map asset properties to the coded values for sampling frequency,
 * presentation type, stream type and video format.
 */
using System;
using System.Collections;
using System.IO;  // FileNotFoundException

using QuareTor.Client.ProjectManager;

// 外部ライブラリ
using QuareTor.External.SimulatorProgressBar;

// QUARETOR 共通
using QuareTor.Common;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Common.Exceptions;
using QuareTor.Library.BD;
using QuareTor.Library.EncDec;
using QuareTor.Library;
using QuareTor.Common.Interface;

using QuareTor.UI.Log;
using QuareTor.Common.Error;
using QuareTor.UI.Common;

using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;


namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// ES・MUI組み合わせ情報作成クラス
	/// </summary>
	public class ESGroupInfo
	{
		// 
		#region member

		public const string DEFAULT_LANGUAGE_CODE = "jpn";

		// ES先頭PTSのオフセット(90kHz)
		private const ulong ES_TOP_PTS_OFFSET = 54000000;

		// プログレスバーコントロール用オブジェクト
		private SimulatorProgressBar.SimulatorProgressBar m_progress = null;
		
		// プロジェクトマネージャ
		private ProjectMng m_pmng = null;

		// SimulationAsset
		private SimulationAsset m_simulationAsset = null;
	
		// ストリームアセットリスト(key:アセットID, value:SimulationAsset.StreamAssetInfStruct)
		private SortedList m_streamAssetList = null;

		// エンコードアセットリスト
		private ArrayList m_encodeAssetList = null;

		/// <summary>
		/// Built anew by each GetESGroup call and returned to that caller; no other method in the
		/// class reads it.
		/// </summary>
		private CEsGroup m_esGroup = null;

		//Main PathのMainClipのvideoFrameRateを保持
		private VideoFrameRate m_videoFrameRate = VideoFrameRate.Rate_Unknown;


		/// <summary>
		/// Both holders, like m_videoFrameRate above, are per-clip scratch state. GetESGroup resets
		/// them to 0 for each clip and fills them from the main-path clip's first video ES. They
		/// are then copied into every primary audio, secondary audio, PG, IG and secondary video ES
		/// of that clip. TextST ESs never receive them.
		/// </summary>
		private ulong m_mainVideoOffset = 0;                // ES先頭PTS(Offset+".m2ts"内TS時間コードの先頭)
		private ulong m_mainVideoStartTime = 0;             // ClipInfo.xml内のプレゼンテーション時間開始
		#endregion;


		// 
		#region ctor
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="pmng">プロジェクトマネージャオブジェクトを指定して下さい。</param>
		/// <param name="progress">進捗バーオブジェクトを指定して下さい。</param>
		/// <param name="simulationAsset">SimulationAsset オブジェクトを指定して下さい。</param>
		public ESGroupInfo( ProjectMng pmng, SimulatorProgressBar.SimulatorProgressBar progress, SimulationAsset simulationAsset )
		{
			// Only stores the references. No list or group is built until one of the Get methods
			// is called.
			m_progress = progress;
			m_pmng = pmng;
			m_simulationAsset = simulationAsset;
		}
		
		#endregion;


		// 
		#region method

		/// <summary>
		/// ストリームアセットリストを取得
		/// </summary>
		public SortedList GetStreamAssetList()
		{
			// The table is built on the first call and reused after that, so assets added to the
			// project later are not picked up by the same instance.
			if ( null != m_streamAssetList ) {
				return m_streamAssetList;
			}
	
			// テーブル初期化
			m_streamAssetList = new SortedList();

			// ClipList取得
			SortedList clipList = m_simulationAsset.ClipList;

			// MvbList取得
			ClipStreamLib clipStreamLib = new ClipStreamLib( m_pmng );
			// Clips are visited in the SortedList's key order, and each asset ID is handled once.
			// An asset shared by several clips is checked and stored the first time it is met.
			for( int i = 0; i < clipList.Count; i++ ) 
			{
				// The same ClipStreamLib is pointed at each clip in turn before that clip's assets
				// are read.
				ClipInfo clipInfo = (ClipInfo)clipList.GetByIndex( i );
				clipStreamLib.SetClipInfo( clipInfo );

				// クリップのアセットを取得
				ArrayList assetList = clipStreamLib.GetClipAssetAll();

				foreach( AbstractAsset asset in assetList ) 
				{
					if( m_streamAssetList.Contains( asset.ID ) == true ) {
						continue;
					}

					// The project manager's object is looked up by ID and object type. The
					// graphics test below reads the clip's asset, while the virtual flag and the
					// file checks read this looked-up object.
					AbstractAsset streamAsset = (AbstractAsset)m_pmng.GetAsset( asset.ID, ((IAssetObject)asset).ObjectType );
					
					// インタラクティブストリームとプレゼンテーショングラフィックスとテキストSTは、ES、AUMAPチェックはスキップする
					if ( asset.CodingType == CodingType.InteractiveGraphics ||
						asset.CodingType == CodingType.PresentionGraphics ||
						asset.CodingType == CodingType.TextSubtitle ) { 
				
						// Graphics assets go into the table without the virtual check or the ES
						// file check, whether they are virtual or not.
						AddStreamAssetList( streamAsset );
						continue;
					}

					// ビデオ、オーディオストリームは、バーチャルでないものはES、AUMAPチェックを行う
					if ( streamAsset.IsVirtual == false ) {
						// Every non-graphics asset that is not one of these three video coding
						// types is handled as an AudioAsset in the else branch.
						if ( streamAsset.CodingType == CodingType.Video_MPEG2 ||
							streamAsset.CodingType == CodingType.Video_MPEG4AVC    ||
							streamAsset.CodingType == CodingType.Video_VC1 ) {
							VideoAsset videoAsset = (VideoAsset)streamAsset;
							// A video asset can list several ES files. Each one must exist, and
							// the first missing path aborts the whole build with
							// FileNotFoundException.
							for( int j = 0; j < videoAsset.EsFilePathList.Count; j++ ) {
								// ESとMUIの存在チェック
								string esPath = (string)videoAsset.EsFilePathList[j];
								if( !File.Exists( esPath ) ) {
									string message = string.Format( "The ES file not found. ({0})", esPath );
									throw new FileNotFoundException( message );
								}
							}
						}
						else {
							AudioAsset audioAsset = (AudioAsset)streamAsset;
							
							// ESとMUIの存在チェック
							if( !File.Exists( audioAsset.EsFilePath ) ) {
								string message = string.Format( "The ES file not found. ({0})", audioAsset.EsFilePath );
								throw new FileNotFoundException( message );
							}
						}
						// Reached only after the existence checks pass, so the table holds real
						// video and audio assets whose ES files existed when they were checked.
						AddStreamAssetList( streamAsset );
					}
					else {
						// A virtual video or audio asset is rejected outright, and the name of the
						// asset is put in the message.
						string message = string.Format( "Virtual Asset is used. ({0})", streamAsset.Name );
						throw new FileNotFoundException( message );
					}
				}
			}
			return m_streamAssetList;
		}


		/// <summary>
		/// エンコードアセットリストを取得
		/// </summary>
		public ArrayList GetEncodeAssetList()
		{
			// Cached after the first successful build, so later calls skip the verifier entirely.
			if ( null != m_encodeAssetList ) {
				return m_encodeAssetList;
			}
	
			// アセットリスト初期化
			m_encodeAssetList = new ArrayList();
			
			VerifyClipStream verifyClipStream = m_simulationAsset.StreamVerifier;

			// プレイリストを取得
			PlayList playList = null;
			// With zero playlists or with more than one, playList stays null, and null is what
			// both verifier calls receive.
			if ( m_simulationAsset.PlayListList.Count == 1 ) {
				playList = (PlayList)m_simulationAsset.PlayListList.GetByIndex( 0 );	// SimPILでは「プレイリストは1つのみ」という制限がある
			}

			// EPOCH連続条件チェック
			AuthAppResult result = verifyClipStream.CheckEpochContinueCondition( playList );
			// A failed epoch check is written to the result log window, and null is returned
			// instead of a list, so callers must handle a null result.
			if( !result.IsResultSuccess ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, result.Message );
				return null;
			}


			// アセット
			result = verifyClipStream.GetEncodeObjectInfList( playList, ref m_encodeAssetList );
			// The verifier fills m_encodeAssetList through the ref parameter. On failure the same
			// logging and null return apply.
			if ( !result.IsResultSuccess ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, result.Message );
				return null;
			}

			// Encode objects whose current object has no file path get a generated path under the
			// encode folder from SetESFilePath. Only IG, PG and TextST assets are given one there;
			// any other asset keeps its null path.
			foreach ( EncodeObjectInf targetEncodeObject in m_encodeAssetList ) {
				if ( null == targetEncodeObject.CurrentObject.FilePath ) {
					SetESFilePath( targetEncodeObject.CurrentObject );
				}
			}

			return m_encodeAssetList;
		}

		/// <summary>
		/// ESグループ情報を取得
		/// </summary>
		public CEsGroup GetESGroup()
		{

			// ClipList(際対応)を取得
			SortedList clipList = m_simulationAsset.PartialClipList;

			// BSのオーディオMainパスのPresentationStartTimeをセットする。
			// SUBPATHがあり、オーディオストリームのストリームタイプが0x07のStreamPiDが存在する場合
			// 参照元のオーディオストリームのPresentationStartTimeをセットする。
			SetBSAudioMainParhPresentationStartTime();


			// Counts only clips marked as referred, the same filter the group loop below applies.
			// The count is passed to SetMaxClip before any group is added.
			int clipCount = 0;
			for ( int i = 0; i < clipList.Count; i++ ) 
			{
				// Every clip in PartialClipList is expected to carry a
				// SimulationAsset.ClipExtension as its SimulatorExtension; the cast needs it.
				ClipInfo clipInfo = (ClipInfo)clipList.GetByIndex( i );
				SimulationAsset.ClipExtension clipExtension = (SimulationAsset.ClipExtension)clipInfo.SimulatorExtension;
				if ( clipExtension.isReferred ) {
					clipCount++;
				}
			}
			// A fresh group is created on every call, so nothing from an earlier call is reused.
			// SetBSAudioMainParhPresentationStartTime has already run by this point, so the start
			// times it stores are available to the clip loop below.
			m_esGroup = new CEsGroup();

			// DISC情報(BDMVパスのみ)
			m_esGroup.SetBDMVPath( m_simulationAsset.BDMVPath );
			m_esGroup.SetMaxClip( clipCount );
			m_esGroup.SetAuxPath( m_simulationAsset.AUXDataPath );

			// グループ
			for ( int i = 0; i < clipList.Count; i++ )
			{
				ClipInfo clipInfo = (ClipInfo)clipList.GetByIndex( i );
				SimulationAsset.ClipExtension clipExtension = (SimulationAsset.ClipExtension)clipInfo.SimulatorExtension;
				if ( clipExtension.isReferred ) {
				
					CEsGroupInfo esGroupInfo = new CEsGroupInfo();
					// The application type is passed on as its integer enum value.
					esGroupInfo.SetApplicationType( (int)clipInfo.ApplicationType );

					// シーケンス
					CSeqGroup seqGroup					= new CSeqGroup();
					ulong PST = 0;
					ulong PET = 0;

					//MainClipのPresentationTimeを取得
					PST									= clipInfo.PresentationStartTime;
					PET									= clipInfo.PresentationEndTime;

					// A main-path clip takes its frame rate from its own video asset. Any other
					// clip looks the rate up through the PlayItem that its SubPlayItem is synced
					// to. The result is kept in m_videoFrameRate, where the audio builders and the
					// IG/PG top PTS calculation read it for this clip.
					if ( this.IsMainPathClip( clipInfo ) ) {            // ※「メインClip」
						ClipStreamInfo videoStreamInfo = clipInfo.VideoStream;
						// A main-path clip without a video stream gets no group entry, and none of
						// its other streams are processed.
						if ( null == videoStreamInfo ) {
							// 必須項目だが、とりあえず致命的なエラーにはしない
							continue;
						}

						//MainClipのVideoのFrameRateを今後参照するために取得
						VideoAsset asset = (VideoAsset)videoStreamInfo.StreamAsset;
						m_videoFrameRate = asset.FrameRateCode;
					}
					else {                                          // ※「サブClip」


						//もしClipInfoが「メインClip」ではない場合(IGやPG,オーディオはメインClipにつける?)
						m_videoFrameRate = GetMainPathVideoFrameRate( clipInfo );
					}

					// The sequence group receives the clip and its presentation window. Below, it
					// receives one ES per valid stream, in the order video, primary audio, PG, IG,
					// TextST, secondary audio, secondary video.
					seqGroup.SetClipInfo( clipInfo );
					// The presentation times are held as ulong but narrowed to uint here, so any
					// value above 4294967295 loses its high bits.
					seqGroup.SetPST( (uint)PST );
					seqGroup.SetPET( (uint)PET );

					//CEsInfoのClipStreamInfo.TimeInfのOffsetとStartTimeを格納するHolder
					m_mainVideoOffset                   = 0;
					m_mainVideoStartTime                = 0;

					// Video must be built before the other stream kinds. Its ES, at index 0 of
					// seqGroup, supplies the offset and start time that are copied into the audio
					// and graphics ESs that follow.
					if ( this.IsMainPathClip( clipInfo ) ) {
						// ビデオストリーム
						GetESGroup_PrimaryVideo( clipInfo, seqGroup );

						// Offset、StartTime
						CEsInfo esInfo = seqGroup.GetEsInfo( 0 );
						// Offset and StartTime come from the ES's ClipTimeInf, which
						// GetESGroup_Video copied from the clip's video TimeInf.
						ClipStreamInfo.StreamTimeInf streamTimeInfo = esInfo.ClipTimeInf;
						m_mainVideoOffset               = streamTimeInfo.Offset;
						m_mainVideoStartTime            = streamTimeInfo.StartTime;
					}

					// プライマリーオーディオストリーム
					if ( clipInfo.PrimaryAudioStreamNum != 0 ) {
						// For this application type, the start time is replaced with the main-path
						// PresentationStartTime stored on the clip's extension by
						// SetBSAudioMainParhPresentationStartTime earlier in this call. A clip
						// that method did not touch keeps whatever value its extension already
						// holds.
						if ( clipInfo.ApplicationType == ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath ) {
							//オーディオMainパスのPresentationStartTimeを使用する
							m_mainVideoStartTime             = ((SimulationAsset.ClipExtension)clipInfo.SimulatorExtension).mainPathPresentationStartTime;
						}
						GetESGroup_PrimaryAudio( clipInfo, seqGroup );
					}

					// プレゼンテーショングラフィックスストリーム
					if ( clipInfo.PGStreamNum != 0 ) {
						GetESGroup_PG( clipInfo, seqGroup );
					}

					// インタラクティブストリーム
					if ( clipInfo.IGStreamNum != 0 ) {
						GetESGroup_IG( clipInfo, seqGroup );
					}

					// テキスト字幕ストリーム（DOWNLOADABLEテキスト字幕）
					if ( clipInfo.TextSTStreamNum != 0 ) {
						// TextST is the only builder that is given the CEsGroupInfo, because it
						// also records the clip's font file names there.
						GetESGroup_TextST( clipInfo, seqGroup, esGroupInfo );
					}

					// セカンダリオーディオストリーム
					if ( clipInfo.SecondaryAudioStreamNum != 0 ) {
						GetESGroup_SecondaryAudio( clipInfo, seqGroup );
					}

					// セカンダリビデオストリーム
					if ( clipInfo.SecondaryVideoStreamNum != 0 ) {
						GetESGroup_SecondaryVideo( clipInfo, seqGroup );
					}

					// エンコードするストリームの情報
					esGroupInfo.AddSeqGroup( seqGroup );

					// グループに追加
					m_esGroup.AddEsGroupInfo( clipInfo.BDID, esGroupInfo );

					// LPCM＋DTS DownMixingの係数を取得する
					if ( clipInfo.ExtensionData != null ) {
						// Down-mix coefficients are added only for clips that carry extension
						// data.
						m_esGroup.AddLPCMDownMixCoefficient( clipInfo );
					}
				}
			}
		
			return m_esGroup;
		}


		/// <summary>
		/// BSのオーディオMainパスのPresentationStartTimeを設定
		/// </summary>
		private void SetBSAudioMainParhPresentationStartTime()
		{
			// Only used playlists are considered. When the clip of the first PlayItem is
			// BonusView_3D_LeftViewOnly and the playlist has a sub path at index 0, the clip of
			// that sub path's first SubPlayItem receives the main clip's PresentationStartTime.
			// GetESGroup later reads that value for OneOrMoreElementaryStreamsPath clips.
			IDictionaryEnumerator enumerator = m_simulationAsset.PlayListList.GetEnumerator();
			while ( enumerator.MoveNext() ) {
				PlayList playList = (PlayList)enumerator.Value;
				if ( playList.IsUsed ) {
					// メインパスのClipInfoを取得
					PlayItem playItem = playList.GetPlayItemByIdx( 0 );
					ClipInfo mainClipInfo = m_simulationAsset.GetPartialClipInfo( playItem );
					if ( mainClipInfo.ApplicationType == ClipInfo.ApplicationTypes.BonusView_3D_LeftViewOnly ) {
						SubPath subPath = playList.GetSubPathByIdx( 0 );
						// Playlists without a sub path at index 0 are left unchanged.
						if ( null != subPath ) {
							// サブパスのClipInfoにメインパスのPresentationStartTimeを設定
							SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx( 0 );
							ClipInfo subClipInfo = m_simulationAsset.GetPartialClipInfo( subPlayItem );
							SimulationAsset.ClipExtension.SetMainPathPresentationStartTime( subClipInfo, mainClipInfo.PresentationStartTime );
						}
					}
				}
			}
		}


		/// <summary>
		/// 【プライマリビデオストリーム】のESグループ情報を取得
		/// </summary>
		private void GetESGroup_PrimaryVideo( ClipInfo clipInfo, CSeqGroup seqGroup )
		{
			// Exactly one ES, built from the clip's video stream, is added. It is the ES at index
			// 0 that GetESGroup reads right after this call.
			ClipStreamInfo clipStreamInfo = clipInfo.VideoStream;

			// ES
			CEsInfo esInfo = new CEsInfo();
			GetESGroup_Video( esInfo, clipInfo.VideoStream, (VideoAsset)clipStreamInfo.StreamAsset );
			seqGroup.AddEsInfo( esInfo );
		}


		/// <summary>
		/// ビデオES情報を取得
		/// </summary>
		private void GetESGroup_Video( CEsInfo esInfo, ClipStreamInfo clipStreamInfo, VideoAsset asset )
		{
			// アセット情報を設定
			esInfo.Asset = asset;

			// 本影関数
			SetESTopOffset( esInfo, asset, clipStreamInfo );
			// All three branches fill the same fields: the default language code, the format and
			// sizes from the matching stream-coding-info helper, the asset's frame rate code, ES
			// number 0 and an EP map flag of 1. They differ only in the coding-info class, the
			// helper used and, for MPEG-2, a local header flag taken from the asset. Any other
			// coding type leaves the ES with only its asset and top PTS.
			switch( asset.CodingType ) {

				case CodingType.Video_MPEG2: {
					VideoMPEG2 videoAssetMPEG2 = (VideoMPEG2)asset;

					CMpeg2CodingInfo video = new CMpeg2CodingInfo();

					// MPEG-2 is the only video type whose local header follows the asset's flag;
					// AVC and VC-1 always write 0.
					if ( videoAssetMPEG2.LocalHeader ) {
						video.SetLocalHeader( 1 );
					} else {
						video.SetLocalHeader( 0 );
					}
					// Video always gets the default language code, never one read from the asset.
					video.SetLanguageCode( GetLanguageCode( DEFAULT_LANGUAGE_CODE ) );
					// XPATHで取得したエレメントから必要な値を取得
					int video_format  = 0;
					int h_size        = 0;
					int v_size        = 0;
					int aspect_ratio  = 0;

					// The helper fills all four values through ref, so these zero starting values
					// are replaced in every case.
					GetMPEG2StreamCodingInfo( videoAssetMPEG2, ref video_format, ref h_size, ref v_size, ref aspect_ratio );

					video.SetVideoFormat( video_format );
					video.SetHorizontalSize( h_size );
					video.SetVerticalSize( v_size );
					video.SetFrameRate( (int)videoAssetMPEG2.FrameRateCode );
					video.SetAspectRatio( aspect_ratio );
					
					// GetESGroup_Video is shared with secondary video, and that caller overwrites
					// this ES number afterwards.
					esInfo.SetEsNo( 0 );	// 5.0
					
					// バーチャルでない場合
					if ( asset.IsVirtual == false ) {
						esInfo.SetEsFilePath( GetESFilePath( asset ) );
						SetAUMapFilePath( esInfo, asset );
					}

					// Video ESs carry EP map flag 1, while audio and graphics ESs are given 0.
					esInfo.SetCareersEPMap( 1 );
					esInfo.SetEsCodingInfo( video );

					// ビデオ、オーディオStreamのTimeInfをコピー
					esInfo.ClipTimeInf = clipStreamInfo.TimeInf;

					break;
				}
				
				case CodingType.Video_MPEG4AVC: {
					VideoMPEG4AVC videoAssetAVC = (VideoMPEG4AVC)asset;

					CMpeg4AVCCodingInfo video = new CMpeg4AVCCodingInfo();

					video.SetLocalHeader( 0 );
					video.SetLanguageCode( GetLanguageCode( DEFAULT_LANGUAGE_CODE ) );

					// XPATHで取得したエレメントから必要な値を取得
					int video_format  = 0;
					int h_size        = 0;
					int v_size        = 0;
					int aspect_ratio  = 0;

					GetMPEG4AVCStreamCodingInfo( videoAssetAVC, ref video_format, ref h_size, ref v_size, ref aspect_ratio );

					video.SetVideoFormat( video_format );
					video.SetHorizontalSize( h_size );
					video.SetVerticalSize( v_size );
					video.SetFrameRate( (int)videoAssetAVC.FrameRateCode );
					video.SetAspectRatio( aspect_ratio );
					
					esInfo.SetEsNo( 0 );	// 5.0
					
					// バーチャルでない場合
					if ( asset.IsVirtual == false ) {
						esInfo.SetEsFilePath( GetESFilePath( asset ) );
						SetAUMapFilePath( esInfo, asset );
					}

					esInfo.SetCareersEPMap( 1 );
					esInfo.SetEsCodingInfo( video );

					// ビデオ、オーディオStreamのTimeInfをコピー
					esInfo.ClipTimeInf = clipStreamInfo.TimeInf;

					break;
				}
				
				case CodingType.Video_VC1: {
					VideoVC1 videoAssetVC1 = (VideoVC1)asset;

					CSMPTEVC1CodingInfo video = new CSMPTEVC1CodingInfo();

					video.SetLocalHeader( 0 );
					video.SetLanguageCode( GetLanguageCode( DEFAULT_LANGUAGE_CODE ) );
					
					// XPATHで取得したエレメントから必要な値を取得
					int video_format  = 0;
					int h_size        = 0;
					int v_size        = 0;
					int aspect_ratio  = 0;

					// Unlike the MPEG-2 and AVC helpers, the VC-1 helper passes the asset's sizes
					// through without replacing them with fixed values.
					GetVC1StreamCodingInfo( videoAssetVC1, ref video_format, ref h_size, ref v_size, ref aspect_ratio );

					video.SetVideoFormat( video_format );
					video.SetHorizontalSize( h_size );
					video.SetVerticalSize( v_size );
					video.SetFrameRate( (int)videoAssetVC1.FrameRateCode );
					video.SetAspectRatio( aspect_ratio );
					
					esInfo.SetEsNo( 0 );	// 5.0
					
					// バーチャルでない場合
					if ( asset.IsVirtual == false ) {
						esInfo.SetEsFilePath( GetESFilePath( asset ) );
						SetAUMapFilePath( esInfo, asset );
					}

					esInfo.SetCareersEPMap( 1 );
					esInfo.SetEsCodingInfo( video );

					// ビデオ、オーディオStreamのTimeInfをコピー
					esInfo.ClipTimeInf = clipStreamInfo.TimeInf;

					break;
				}
			}
		}


		/// <summary>
		/// 【xx:プライマリーオーディオストリーム】のESグループ情報を取得
		/// </summary>
		private void GetESGroup_PrimaryAudio( ClipInfo clipInfo, CSeqGroup seqGroup )
		{
			// esNoIndex is also incremented for skipped assets, so it always equals the loop
			// index. For example, if stream 0 is invalid and stream 1 is valid, the only ES added
			// gets number 1.
			int esNoIndex = 0;
			for ( int i = 0; i < clipInfo.PrimaryAudioStreamNum; i++ ) {
				ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.PrimaryAudio, i );
				AudioAsset asset = (AudioAsset)clipStreamInfo.StreamAsset;

				// RecordCounterが0のアセットはスキップ
				if( !m_simulationAsset.IsValidAsset( asset ) ) {
					esNoIndex++;
					continue;
				}

				// アセット情報を設定
				CEsInfo esInfo = new CEsInfo();
				esInfo.Asset = asset;

				esInfo.SetEsNo( esNoIndex++ );
				
				// バーチャルでない場合
				if ( asset.IsVirtual == false ) {
					esInfo.SetEsFilePath( GetESFilePath( asset ) );
					SetAUMapFilePath( esInfo, asset );
				}
		
				// The top PTS is the asset's data start time plus any offset held in the stream's
				// SimulatorExtension.
				esInfo.SetCareersEPMap( 0 );
				
				// 本影関数
				SetESTopOffset( esInfo, asset, clipStreamInfo );

				// Each branch builds the coding info for its format. Every primary branch takes
				// its frame rate from m_videoFrameRate, so GetESGroup must set that field for the
				// current clip before this runs.
				switch( asset.CodingType ) {
					// AC3
					case CodingType.Audio_AC3: {
						AudioAC3 audioAssetAC3 = (AudioAC3)asset;

						CAC3CodingInfo ac3 = new CAC3CodingInfo();

						ac3.SetLocalHeader( 0 );
						// Uses the asset's language code, and falls back to the default code when
						// that is null.
						ac3.SetLanguageCode( GetLanguageCode( audioAssetAC3.Name, audioAssetAC3.LanguageCode ) );
						ac3.SetPresentationType( GetAudioPresentationType( audioAssetAC3 ) );

						ac3.SetSamplingFrequency( ConvertSamplingFrequency( audioAssetAC3 ) );

						// The AC3 coding info receives the frame size code and the channel mode
						// straight from the asset's AC3Info.
						ac3.SetFscod( audioAssetAC3.AC3Info.FrameSizeCode );
						ac3.SetAcmod( audioAssetAC3.AC3Info.Acmod );

						ac3.SetFrameRate( (int)this.m_videoFrameRate );

						esInfo.SetEsCodingInfo( ac3 );
						break;
					}

					// LPCM
					case CodingType.Audio_Wave: {

						AudioWave audioAssetWAVE = (AudioWave)asset;

						CLPCMCodingInfo lpcm = new CLPCMCodingInfo();

						lpcm.SetLocalHeader( 0 );
						lpcm.SetLanguageCode( GetLanguageCode( audioAssetWAVE.Name, audioAssetWAVE.LanguageCode ) );
						lpcm.SetPresentationType( GetAudioPresentationType( audioAssetWAVE ) );
						// The bit depth is stored as a small code: 16, 20 and 24 bits become 1, 2
						// and 3.
						lpcm.SetBitPerSample( this.GetLPCMBitsPerSampleCode( audioAssetWAVE.BitsPerSample ) );
						lpcm.SetChannelAssign( audioAssetWAVE.ChannelAssignment );
						lpcm.SetSamplingFrequency( ConvertSamplingFrequency( audioAssetWAVE ) );

						lpcm.SetFrameRate( (int)this.m_videoFrameRate );

						esInfo.SetEsCodingInfo( lpcm );
						break;
					}

					// DTS
					case CodingType.Audio_DTS: {

						AudioDts audioAssetDts = (AudioDts)asset;

						CDTSCodingInfo dts = new CDTSCodingInfo();

						dts.SetLocalHeader( 0 );
						dts.SetLanguageCode( GetLanguageCode( audioAssetDts.Name, audioAssetDts.LanguageCode ) );
						dts.SetPresentationType( GetAudioPresentationType( audioAssetDts ) );

						dts.SetSamplingFrequency( ConvertSamplingFrequency( audioAssetDts ) );

						dts.SetAmod( audioAssetDts.ChannelArrangement );
						// Sfreq receives the raw sampling frequency value, while
						// SetSamplingFrequency above receives the coded value from
						// ConvertSamplingFrequency.
						dts.SetSfreq( (int)audioAssetDts.SamplingFrequency );

						dts.SetFrameRate( (int)this.m_videoFrameRate );

						esInfo.SetEsCodingInfo( dts );
						break;
					}

					case CodingType.Audio_DolbyLossless: {

						AudioDDLossless audioAssetDDLossless = (AudioDDLossless)asset;

						CDolbyLosslessPrimaryCodingInfo dolby = new CDolbyLosslessPrimaryCodingInfo();

						dolby.SetLocalHeader( 0 );
						dolby.SetLanguageCode( GetLanguageCode( audioAssetDDLossless.Name, audioAssetDDLossless.LanguageCode ) );
						dolby.SetPresentationType( GetAudioPresentationType( audioAssetDDLossless ) );

						dolby.SetSamplingFrequency( ConvertSamplingFrequency( audioAssetDDLossless ) );

						dolby.SetFrameRate( (int)this.m_videoFrameRate );

						esInfo.SetEsCodingInfo( dolby );
						break;
					}

					// Dolby Plus
					case CodingType.Audio_DolbyDigitalPlus_Primary: {

						// The Dolby Digital Plus coding info is constructed with the primary
						// stream type; the secondary builder passes the secondary type to the same
						// class.
						CDolbyPlusCodingInfo dolby = new CDolbyPlusCodingInfo( (int)StreamCodingType.DolbyDigitalPlusAudio );
						dolby.SetLocalHeader( 0 );
						dolby.SetLanguageCode( GetLanguageCode( asset.Name, asset.LanguageCode ) );
						dolby.SetPresentationType( GetAudioPresentationType( asset ) );
						dolby.SetSamplingFrequency( ConvertSamplingFrequency( asset ) );

						dolby.SetFrameRate( (int)this.m_videoFrameRate );

						esInfo.SetEsCodingInfo( dolby );
						break;
					}

					// DTS-HD Audio
					case CodingType.Audio_DTSHD: {
						ObjectType streamObjType = ObjectType.Unknown;

						// A DTS-HD asset whose first extension assignment is 0 is reported as
						// DTSAudio and is encoded with the plain DTS coding info. Any other value
						// gives the XLL or non-XLL type, which is passed to CDTSHDCodingInfo.
						StreamCodingType eStreamCodingType = GetStreamCodingType( asset, ref streamObjType );

						if ( eStreamCodingType == StreamCodingType.DTSAudio ) {

							CDTSCodingInfo dts = new CDTSCodingInfo();

							dts.SetLocalHeader( 0 );
							dts.SetLanguageCode( GetLanguageCode( asset.Name, asset.LanguageCode ) );
							dts.SetPresentationType( GetAudioPresentationType( asset ) );

							dts.SetSamplingFrequency( ConvertSamplingFrequency( asset ) );

							dts.SetAmod( ((AudioDtsHD)asset).ChannelArrangement );
							dts.SetSfreq( (int)asset.SamplingFrequency );

							dts.SetFrameRate( (int)this.m_videoFrameRate );

							esInfo.SetEsCodingInfo( dts );
						}
						else {

							CDTSHDCodingInfo dtsHD = new CDTSHDCodingInfo( (int)eStreamCodingType );
							dtsHD.SetLocalHeader( 0 );
							dtsHD.SetLanguageCode( GetLanguageCode( asset.Name, asset.LanguageCode ) );
							dtsHD.SetPresentationType( GetAudioPresentationType( asset ) );
							dtsHD.SetSamplingFrequency( ConvertSamplingFrequency( asset ) );

							dtsHD.SetFrameRate( (int)this.m_videoFrameRate );

							esInfo.SetEsCodingInfo( dtsHD );
						}

						break;
					}

					default: {
						// Any other audio coding type stops the whole group build with
						// InvalidDataException.
						string message = string.Format( "Unsupported audio coding type. {0}", asset.CodingType );
						throw new InvalidDataException( message );
					}
				}

				// ビデオ、オーディオStreamのTimeInfをコピー
				esInfo.ClipTimeInf = clipStreamInfo.TimeInf;
				// The offset and start time come from the clip's main video ES, or are 0 for a
				// clip without one.
				esInfo.MainVideoOffset = m_mainVideoOffset;
				esInfo.MainVideoStartTime = m_mainVideoStartTime;
				seqGroup.AddEsInfo( esInfo );
			}
		}
		


		/// <summary>
		/// プレゼンテーショングラフィックスESグループ情報を取得
		/// </summary>
		private void GetESGroup_PG( ClipInfo clipInfo, CSeqGroup seqGroup )
		{
			// Validity here uses GraphicAssetExtension.IsValid instead of IsValidAsset. ES numbers
			// track the loop index in the same way as in the audio builder.
			int esNoIndex = 0;
			for ( int i = 0; i < clipInfo.PGStreamNum; i++ ) {
				ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.PG, i );
				PGAsset asset = (PGAsset)clipStreamInfo.StreamAsset;

				// RecordCounterが0のアセットはスキップ
				if( !SimulationAsset.GraphicAssetExtension.IsValid( asset ) ) {
					esNoIndex++;
					continue;
				}

				// ES
				CEsInfo esInfo = new CEsInfo();
				esInfo.Asset = asset;
		
				esInfo.SetEsNo( esNoIndex++ );
			
				// バーチャルでない場合
				if ( asset.IsVirtual == false ) {
					esInfo.SetEsFilePath( GetESFilePath( asset ) );
					SetAUMapFilePath( esInfo, asset );
				}

				// Subtitle 解像度情報を取得(ver 3.0)
				CPGCodingInfo pg = new CPGCodingInfo();
				pg.SetLanguageCode( GetLanguageCode( asset.Name, asset.LanguageCode ) );
	
				esInfo.SetCareersEPMap( 0 );
				esInfo.SetEsCodingInfo( pg );

				// PG uses the asset's own frame rate, not m_videoFrameRate. Graphics pass null as
				// stream info to SetESTopOffset, which reads stream info only for video and audio.
				pg.SetFrameRate( (int)asset.FrameRate );
				
				// 本影関数
				SetESTopOffset( esInfo, asset, null );

				// ビデオ、オーディオStreamのTimeInfをコピー
				esInfo.ClipTimeInf = clipStreamInfo.TimeInf;
				esInfo.MainVideoOffset = m_mainVideoOffset;
				esInfo.MainVideoStartTime = m_mainVideoStartTime;
				seqGroup.AddEsInfo( esInfo );
			}
		}
		

		/// <summary>
		/// インタラクティブグラフィックスESグループ情報を取得
		/// </summary>
		private void GetESGroup_IG( ClipInfo clipInfo, CSeqGroup seqGroup )
		{
			int esNoIndex = 0;
			for ( int i = 0; i < clipInfo.IGStreamNum; i++ ) {
				ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.IG, i );
				IGAsset asset = (IGAsset)clipStreamInfo.StreamAsset;

				// RecordCounterが0のアセットはスキップ
				if( !SimulationAsset.GraphicAssetExtension.IsValid( asset ) ) {
					esNoIndex++;
					continue;
				}

				// Subtitle 解像度情報を取得(ver 3.0)
				CIGCodingInfo ig = new CIGCodingInfo();
				ig.SetLanguageCode( GetLanguageCode( asset.Name, asset.LanguageCode ) );

				// ES
				CEsInfo esInfo = new CEsInfo();
				esInfo.Asset = asset;
		
				esInfo.SetEsNo( esNoIndex++ );

				// バーチャルでない場合
				if ( asset.IsVirtual == false ) {
					esInfo.SetEsFilePath( GetESFilePath( asset ) );
					SetAUMapFilePath( esInfo, asset );
				}
				
				esInfo.SetCareersEPMap( 0 );
				esInfo.SetEsCodingInfo( ig );

				// For a real IG asset, the top PTS is built from the PTS of the first display set
				// in its first epoch, converted with m_videoFrameRate.
				ig.SetFrameRate( (int)asset.FrameRate );

				// 本影関数
				SetESTopOffset( esInfo, asset, null );

				// ビデオ、オーディオStreamのTimeInfをコピー
				esInfo.ClipTimeInf = clipStreamInfo.TimeInf;
				esInfo.MainVideoOffset = m_mainVideoOffset;
				esInfo.MainVideoStartTime = m_mainVideoStartTime;
				seqGroup.AddEsInfo( esInfo );
			}
		}
		

		/// <summary>
		/// テキスト字幕ESグループ情報を取得
		/// </summary>
		/// <param name="clipInfo">ClipInfo オブジェクト</param>
		/// <param name="seqGroup">格納先のCSeqGroupInfo</param>
		/// <param name="esGroupInfo">格納先のCEsGroupInfo</param>
		private void GetESGroup_TextST( ClipInfo clipInfo, CSeqGroup seqGroup, CEsGroupInfo esGroupInfo )
		{
			// Unlike the other builders, TextST ESs get no main video offset or start time. The
			// font handling below runs once for each valid TextST stream.
			int esNoIndex = 0;
			for ( int i = 0; i < clipInfo.TextSTStreamNum; i++ ) {
				ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.TextST, i );
				TextSTAsset asset = (TextSTAsset)clipStreamInfo.StreamAsset;

				// RecordCounterが0のアセットはスキップ
				if( !SimulationAsset.GraphicAssetExtension.IsValid( asset ) ) {
					esNoIndex++;
					continue;
				}

				// ES
				CEsInfo esInfo = new CEsInfo();
				esInfo.Asset = asset;
		
				esInfo.SetEsNo( esNoIndex++ );

				// バーチャルでない場合
				if ( asset.IsVirtual == false ) {
					esInfo.SetEsFilePath( GetESFilePath( asset ) );
					SetAUMapFilePath( esInfo, asset );
				}
		
				// 本影関数
				SetESTopOffset( esInfo, asset, null );

				TextSTAsset text = (TextSTAsset)asset;

				// Subtitle 解像度情報を取得(ver 3.0)
				CTextSTCodingInfo textST = new CTextSTCodingInfo();
				textST.SetLanguageCode( GetLanguageCode( asset.Name, asset.LanguageCode ) );
				// The character code enum is written as its integer value.
				textST.SetCharacterCode( (int)text.CharactorCode );

				textST.SetVideoWidth( text.VideoWidth );
				textST.SetVideoHeight( text.VideoHeight );
				textST.SetFrameRate( (int)text.FrameRate );

				esInfo.SetCareersEPMap( 0 );
				esInfo.SetEsCodingInfo( textST );
				// Kept in step with targetFontList: one entry per font, null for a virtual font,
				// so positions match between the two lists.
				ArrayList fontFileList = new ArrayList();

				// DialogStyleSegment内のregion_style_id_refからフォントを取得
				TextSTFontList fontListObj = new TextSTFontList( m_pmng );
				// FontAssetArray is read only after MakeFontList has been called on the same
				// object for this subtitle asset.
				fontListObj.MakeFontList( text );

				SortedList targetFontList = fontListObj.FontAssetArray;
				// フォントファイルをAUXDATAに配置する
				for ( int j = 0 ; j < targetFontList.Count ; j++ ) {
					// A real font is copied into the AUX data folder under its ID zero-padded to
					// five digits plus .otf, replacing any file with that name; for example, ID 7
					// becomes 00007.otf. A missing source file throws InvalidDataException before
					// any copy.
					FontAsset fontAsset = (FontAsset)targetFontList.GetByIndex( j );
					string fontFileName = null;

					// バーチャルでない場合
					if ( fontAsset.IsVirtual == false ) {
						// 00000.otf (TextSTのフォント名は拡張子付き)
						fontFileName = fontAsset.FontFileNameID.ToString( "00000" ) + ".otf";

						// フォントファイルの存在チェック
						if( !File.Exists( fontAsset.FilePath ) ) {
							string message = string.Format( "Font file not found. {0}", fontAsset.FilePath );
							throw new InvalidDataException( message );
						}

						// BDMV/AUXDATA配置
						File.Copy( fontAsset.FilePath, m_simulationAsset.AUXDataPath + "\\" + fontFileName, true /*上書き*/ );
					}
					else {
						// A virtual font is only logged as a warning. Its entry in fontFileList
						// stays null.
						LogCtrl.OutPutByKey( LogWindowType.Simulate, LogType.Warning, "TextSTUsesVirtualFont",
							text.Name, fontAsset.Name );
					}
					fontFileList.Add( fontFileName );
				}

				// フォントファイルリストを配列に格納
				if ( targetFontList.Count != 0 ) {
					string[] fontFileArray = new string[targetFontList.Count];
					for ( int j = 0 ; j < targetFontList.Count ; j++ ) {
						fontFileArray[j] = (string)fontFileList[j];
					}
					esGroupInfo.SetFontList( fontFileArray );
				}

				seqGroup.AddEsInfo( esInfo );
			}
		}
		
		/// <summary>
		/// 【xx:セカンダリオーディオストリーム】のESグループ情報を取得
		/// </summary>
		private void GetESGroup_SecondaryAudio( ClipInfo clipInfo, CSeqGroup seqGroup )
		{
			// Only Dolby Digital Plus secondary and DTS-HD LBR secondary are accepted. Unlike
			// primary audio, no frame rate is set on their coding info.
			int esNoIndex = 0;
			for ( int i = 0; i < clipInfo.SecondaryAudioStreamNum; i++ ) {
				ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.SecondaryAudio, i );
				AudioAsset asset = (AudioAsset)clipStreamInfo.StreamAsset;

				// RecordCounterが0のアセットはスキップ
				if( !m_simulationAsset.IsValidAsset( asset ) ) {
					esNoIndex++;
					continue;
				}

				// ES
				CEsInfo esInfo = new CEsInfo();
				esInfo.Asset = asset;
				
				esInfo.SetEsNo( esNoIndex++ );

				// バーチャルでない場合
				if ( asset.IsVirtual == false ) {
					esInfo.SetEsFilePath( GetESFilePath( asset ) );
					SetAUMapFilePath( esInfo, asset );
				}
		
				esInfo.SetCareersEPMap( 0 );

				// 本影関数
				SetESTopOffset( esInfo, asset, clipStreamInfo );

				// ESコーディングインフォ
				switch( asset.CodingType ) {
					// Dolby Plus
					case CodingType.Audio_DolbyDigitalPlus_Secondary: {

						CDolbyPlusCodingInfo dolby = new CDolbyPlusCodingInfo( (int)StreamCodingType.DolbyDigitalPlusAudioForSecondary );
						dolby.SetLocalHeader( 0 );
						dolby.SetLanguageCode( GetLanguageCode( asset.Name, asset.LanguageCode ) );
						dolby.SetPresentationType( GetAudioPresentationType( asset ) );
						dolby.SetSamplingFrequency( ConvertSamplingFrequency( asset ) );

						esInfo.SetEsCodingInfo( dolby );

						break;
					}
					
					// DTS-HD Extention Audio
					case CodingType.Audio_DTSHDLBR_Secondary: {

						CDTSHDCodingInfo dtsHD = new CDTSHDCodingInfo( (int)StreamCodingType.DTSHDAudioForSecondary );
						dtsHD.SetLocalHeader( 0 );
						dtsHD.SetLanguageCode( GetLanguageCode( asset.Name, asset.LanguageCode ) );
						dtsHD.SetPresentationType( GetAudioPresentationType( asset ) );
						dtsHD.SetSamplingFrequency( ConvertSamplingFrequency( asset ) );

						esInfo.SetEsCodingInfo( dtsHD );

						break;
					}

					default: {
						string message = string.Format( "Unsupported audio coding type. {0}", asset.CodingType );
						throw new InvalidDataException( message );
					}
				}

				// ビデオ、オーディオStreamのTimeInfをコピー
				esInfo.ClipTimeInf = clipStreamInfo.TimeInf;
				esInfo.MainVideoOffset = m_mainVideoOffset;
				esInfo.MainVideoStartTime = m_mainVideoStartTime;
				seqGroup.AddEsInfo( esInfo );
			}
		}

		/// <summary>
		/// 【xx:セカンダリビデオストリーム】のESグループ情報を取得
		/// </summary>
		private void GetESGroup_SecondaryVideo( ClipInfo clipInfo, CSeqGroup seqGroup )
		{
			// Validity and ES numbering follow the audio builders.
			int esNoIndex = 0;
			for ( int i = 0; i < clipInfo.SecondaryVideoStreamNum; i++ ) {
				ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.SecondaryVideo, i );
				AbstractAsset asset = (AbstractAsset)clipStreamInfo.StreamAsset;

				// RecordCounterが0のアセットはスキップ
				if( !m_simulationAsset.IsValidAsset( asset ) ) {
					esNoIndex++;
					continue;
				}

				// ES
				CEsInfo esInfo = new CEsInfo();
				// Reuses the primary video path, including file paths, coding info, TimeInf and a
				// top PTS taken from this stream's info. The ES number is set only afterwards
				// because that method writes 0.
				this.GetESGroup_Video( esInfo, clipStreamInfo, (VideoAsset)clipStreamInfo.StreamAsset );

				esInfo.SetEsNo( esNoIndex++ );

				esInfo.MainVideoOffset = m_mainVideoOffset;
				esInfo.MainVideoStartTime = m_mainVideoStartTime;
				seqGroup.AddEsInfo( esInfo );
			}
		}

		/// <summary>
		/// ClipInfoからSubPlayItemを返します。
		/// </summary>
		/// <param name="clipInfo">ClipInfoオブジェクト</param>
		/// <param name="playList">PlayListを返します。見つからない時はnullを返します。</param>
		private SubPlayItem GetSubPlayItemFromClipInfo( ClipInfo clipInfo, ref PlayList playList )
		{
			playList = null;

			ClipInfo.RefSubPlayItemInfo subPlayItemInfo = new ClipInfo.RefSubPlayItemInfo();
			
			// クリップ情報が参照しているサブPlayItemの情報から、その参照元となっているPlayListを取得
			ArrayList subPlayItemInfoList = clipInfo.AllSubPlayItemRefs;
			// The loop stops at the first SubPlayItem reference whose PlayListID resolves to a
			// playlist. subPlayItemInfo keeps that reference for the sub path and SubPlayItem
			// lookups. If no reference resolves, or the clip has none, InvalidDataException is
			// thrown.
			int count = 0;
			for( count = 0; count < subPlayItemInfoList.Count && playList == null; count++ ) {
				subPlayItemInfo = (ClipInfo.RefSubPlayItemInfo)subPlayItemInfoList[count];
				playList = m_simulationAsset.GetPlayList( subPlayItemInfo.PlayListID, true );
			}
			if ( null == playList ) {
				string message = string.Format( "PlayList not found. ID={0}", subPlayItemInfo.PlayListID );
				throw new InvalidDataException( message );
			}
			// The sub path and the SubPlayItem are found by ID, not by index. If either is
			// missing, InvalidDataException is thrown.
			SubPath subPath = playList.GetSubPathByID( subPlayItemInfo.SubPathID );
			if( subPath == null ) {
				string message = string.Format( "SubPath not found(PlayList ID={0}, SubPath ID={1}).", subPlayItemInfo.PlayListID, subPlayItemInfo.SubPathID );
				throw new InvalidDataException( message );
			}

			// SubPlayItemを取得
			SubPlayItem subPlayItem = subPath.GetSubPlayItemByID( subPlayItemInfo.SubPlayItemID );
			if ( null == subPlayItem ) {
				string message = string.Format( "SubPlayItem not found(PlayList ID={0}, SubPath ID={1}, SubPlayItem ID={2}).",
					subPlayItemInfo.PlayListID, subPlayItemInfo.SubPathID, subPlayItemInfo.SubPlayItemID );
				throw new InvalidDataException( message );
			}

			return subPlayItem;
		}

		/// <summary>
		/// アセットリストにアセットを追加
		/// </summary>
		private void AddStreamAssetList( AbstractAsset asset )
		{
			// Duplicate IDs are ignored. The stored struct carries the asset and its AUMAP path,
			// which is null when the asset has no file path.
			if ( false == m_streamAssetList.Contains( asset.ID ) ) {
				SimulationAsset.StreamAssetInfStruct streamAsset = new SimulationAsset.StreamAssetInfStruct();
				streamAsset.asset			= asset;
				streamAsset.aumapFilePath	= GetAUMapFilePath( asset );
				m_streamAssetList.Add( asset.ID, streamAsset );
			}
		}


		/// <summary>
		/// ストリームアセットリストから指定したアセットを取得
		/// </summary>
		private AbstractAsset GetStreamAsset( long ID )
		{
			// 指定のperIDを持つアセットの存在チェック
			if ( false == m_streamAssetList.Contains( ID ) ) {
				// Throws InvalidDataException rather than returning null when the ID is not in the
				// table.
				string message = string.Format( "Asset not exist in asset list(ID={0})", ID );
				throw new InvalidDataException( message );
			}
			return ((SimulationAsset.StreamAssetInfStruct)m_streamAssetList[ ID ]).asset;
		}


		/// <summary>
		/// アセットの符号化種別からストリーム型を取得
		/// </summary>
		public static StreamCodingType GetStreamCodingType( AbstractAsset asset, ref ObjectType objectType )
		{
			// Maps each coding type to its stream type and object category. Any other coding type
			// returns Undefined with ObjectType.Unknown, and the caller's objectType is
			// overwritten in every case.
			StreamCodingType streamCodingType = StreamCodingType.Undefined;

			objectType = ObjectType.Unknown;
			switch( asset.CodingType ) {
				case CodingType.Video_MPEG2:
					streamCodingType = StreamCodingType.MPEG2Video;
					objectType = ObjectType.Video;
					break;
				case CodingType.Video_MPEG4AVC:
					streamCodingType = StreamCodingType.MPEG4AVCVideo;
					objectType = ObjectType.Video;
					break;
				case CodingType.Video_VC1:
					streamCodingType = StreamCodingType.VC1Video;
					objectType = ObjectType.Video;
					break;
				case CodingType.Audio_Wave:
					streamCodingType = StreamCodingType.LPCMAudio;
					objectType = ObjectType.Audio;
					break;
				case CodingType.Audio_AC3:
					streamCodingType = StreamCodingType.DolbyAC3Audio;
					objectType = ObjectType.Audio;
					break;
				case CodingType.Audio_DolbyDigitalPlus_Primary:
					streamCodingType = StreamCodingType.DolbyDigitalPlusAudio;
					objectType = ObjectType.Audio;
					break;
				case CodingType.Audio_DolbyLossless:
					streamCodingType = StreamCodingType.DolbyLosslessAudio;
					objectType = ObjectType.Audio;
					break;
				case CodingType.Audio_DTS:
					streamCodingType = StreamCodingType.DTSAudio;
					objectType = ObjectType.Audio;
					break;
				case CodingType.Audio_DTSHD: {
					AudioDtsHD dtsHD = ( (AudioDtsHD) asset );
					// A DTS-HD asset with 0 in its first extension slot is reported as plain DTS,
					// and in that case objectType is left Unknown. 0x05 selects XLL, and any other
					// non-zero value selects the non-XLL type.
					if ( 0 == dtsHD.ExtensionAssignment[0] ) {
						streamCodingType = StreamCodingType.DTSAudio;
					}
					else {
						if ( 0x05 == dtsHD.ExtensionAssignment[0] ) {
							streamCodingType = StreamCodingType.DTSHDAudioXLL;
						}
						else {
							streamCodingType = StreamCodingType.DTSHDAudioExceptXLL;
						}
						objectType = ObjectType.Audio;
					}
					break;
				}
				case CodingType.Audio_DolbyDigitalPlus_Secondary:
					streamCodingType = StreamCodingType.DolbyDigitalPlusAudioForSecondary;
					objectType = ObjectType.Audio;
					break;
				case CodingType.Audio_DTSHDLBR_Secondary:
					streamCodingType = StreamCodingType.DTSHDAudioForSecondary;
					objectType = ObjectType.Audio;
					break;
				case CodingType.PresentionGraphics:
					streamCodingType = StreamCodingType.PresentionGraphics;
					objectType = ObjectType.PG;
					break;
				case CodingType.InteractiveGraphics:
					streamCodingType = StreamCodingType.InteractiveGraphics;
					objectType = ObjectType.IG;
					break;
				case CodingType.TextSubtitle:
					streamCodingType = StreamCodingType.TextSubtitle;
					objectType = ObjectType.TextST;
					break;
			}

			return streamCodingType;
		}


		/// <summary>
		/// モニタが対応するサンプリング周波数に変換
		/// (機能モニタが取り扱う値に変換)
		/// </summary>
		/// <param name="audioAsset">変換対象のオーディオアセットから変換します。</param>
		/// <returns>機能モニタが取り扱う値</returns>
		public static byte ConvertSamplingFrequency( AudioAsset audioAsset ) {
			// Returns Freq_Unknown (0) for coding types not listed below and for frequencies that
			// match none of the branches, for example 44100 Hz LPCM.
			byte result = (byte)SamplingFrequencyCode.Freq_Unknown;

			switch ( audioAsset.CodingType ) {
				// LPCMオーディオ
				case CodingType.Audio_Wave:
				// Dolby AC3
				case CodingType.Audio_AC3:
				// セカンダリ Dolby Plus
				case CodingType.Audio_DolbyDigitalPlus_Secondary:
					// Wave, AC3 and secondary Dolby Digital Plus accept only 48, 96 and 192 kHz.
					if ( audioAsset.SamplingFrequency == 48000 ) {
						result = (byte)SamplingFrequencyCode.Freq_48kHz;
					}
					else if ( audioAsset.SamplingFrequency == 96000 ) {
						result = (byte)SamplingFrequencyCode.Freq_96kHz;
					}
					else if ( audioAsset.SamplingFrequency == 192000 ) {
						result = (byte)SamplingFrequencyCode.Freq_192kHz;
					}
					break;

				// Dolby Plus
				case CodingType.Audio_DolbyDigitalPlus_Primary: {
					AudioDDP dolbyPlusAsset = (AudioDDP)audioAsset;
					if ( dolbyPlusAsset.SamplingFrequency == 48000 ) {
						result = (byte)SamplingFrequencyCode.Freq_48kHz;
					}
					else if ( dolbyPlusAsset.SamplingFrequency == 96000 ) {
						result = (byte)SamplingFrequencyCode.Freq_96kHz;
					}
					else if ( dolbyPlusAsset.SamplingFrequency == 192000 ) {
						result = (byte)SamplingFrequencyCode.Freq_192kHz;
					}
					break;
				}

				// Dolby Lossless
				// ※上位機能モニタが確認している周波数エラーを回避する。
				case CodingType.Audio_DolbyLossless: {
					// The substream frequency is looked up in a static table indexed by the
					// asset's code. 48 kHz with a 192 kHz or 96 kHz substream gives the combined
					// codes; otherwise the main frequency alone decides.
					AudioDDLossless ddLosslessAsset = (AudioDDLossless)audioAsset;

					// Substream の周波数を取得
					ulong nSubSamplingFrequency = AudioDDLossless.subSamplingFrequencyList[ddLosslessAsset.SubSamplingFrequencyCode];

					if( ( ddLosslessAsset.SamplingFrequency == 48000 ) && ( nSubSamplingFrequency == 192000 ) ) {
						result = (byte)SamplingFrequencyCode.Freq_48_192kHz;
					}
					else if( ( ddLosslessAsset.SamplingFrequency == 48000 ) && ( nSubSamplingFrequency == 96000 ) ) {
						result = (byte)SamplingFrequencyCode.Freq_48_96kHz;
					}
					else if ( ddLosslessAsset.SamplingFrequency == 192000 ) {
						result = (byte)SamplingFrequencyCode.Freq_192kHz;
					}
					else if ( ddLosslessAsset.SamplingFrequency == 96000 ) {
						result = (byte)SamplingFrequencyCode.Freq_96kHz;
					}
					else if ( ddLosslessAsset.SamplingFrequency == 48000 ) {
						result = (byte)SamplingFrequencyCode.Freq_48kHz;
					}
					break;
				}

				// DTS
				// ※上位機能モニタが確認している周波数エラーを回避する。
				case CodingType.Audio_DTS:
				case CodingType.Audio_DTSHD: {
					long prmSamplingFreq;
					long ems_ext_sampling_frequency;
					// The combined 48/192 code is chosen when the extension runs at 192 kHz and
					// the primary is 48 or 96 kHz. Otherwise: 48 with a 96 extension gives 48/96,
					// a 192 primary gives 192, a 96 primary gives 96 only with a 96 extension or
					// none, and a 48 primary gives 48. For example, primary 96000 with extension
					// 48000 stays Freq_Unknown.
					GetDTSSamplingFrequency( audioAsset, out prmSamplingFreq, out ems_ext_sampling_frequency );

					if( ( 48000 == prmSamplingFreq ) || ( 96000 == prmSamplingFreq ) ) {
						if ( ems_ext_sampling_frequency == 192000 ) {
							result = (byte)SamplingFrequencyCode.Freq_48_192kHz;
						}
					}

					// 0 is Freq_Unknown, so this block runs only when the first test set nothing.
					if ( 0 == result ) {
						if ( ( 48000 == prmSamplingFreq ) && ( 96000 == ems_ext_sampling_frequency ) ) {
							result = (byte)SamplingFrequencyCode.Freq_48_96kHz;
						}
						else if ( prmSamplingFreq == 192000 ) {
							result = (byte)SamplingFrequencyCode.Freq_192kHz;
						}
						else if ( prmSamplingFreq == 96000 ) {
							if ( ( 96000 == ems_ext_sampling_frequency ) || ( 0 == ems_ext_sampling_frequency ) ) {
								result = (byte)SamplingFrequencyCode.Freq_96kHz;
							}
						}
						else if ( prmSamplingFreq == 48000 ) {
							result = (byte)SamplingFrequencyCode.Freq_48kHz;
						}
					}
					break;
				}

				// DTS-Hd拡張サブストリーム
				case CodingType.Audio_DTSHDLBR_Secondary: {
					// Secondary DTS-HD looks only at the extension sampling frequency.
					AudioDtsHD secondaryDTSHDAsset = (AudioDtsHD)audioAsset;
					if ( secondaryDTSHDAsset.ExSamplingFrequency == 192000 ) {
						result = (byte)SamplingFrequencyCode.Freq_192kHz;
					}
					else if ( secondaryDTSHDAsset.ExSamplingFrequency == 96000 ) {
						result = (byte)SamplingFrequencyCode.Freq_96kHz;
					}
					else if ( secondaryDTSHDAsset.ExSamplingFrequency == 48000 ) {
						result = (byte)SamplingFrequencyCode.Freq_48kHz;
					}
					break;
				}
			}

			return result;
		}


		/// <summary>
		/// DTSのサンプリング周波数を取得
		/// </summary>
		/// <param name="audioAsset">取得したい音声アセット。</param>
		/// <param name="prmSamplingFreq">DTSの基本メインオーディオのサンプリング周波数。</param>
		/// <param name="ems_ext_sampling_frequency">DTSの拡張サブストリームのサンプリング周波数。</param>
		private static void GetDTSSamplingFrequency( AudioAsset audioAsset, out long prmSamplingFreq, out long ems_ext_sampling_frequency ) {

			// The primary frequency defaults to 48000 and becomes 96000 only when the core
			// extension is in use with type 2. The extension frequency is 0 for plain DTS and the
			// asset's ExSamplingFrequency for DTS-HD. The asset is cast to AudioDts for both
			// coding types.
			prmSamplingFreq = 48000;
			ems_ext_sampling_frequency = 0;

			AudioDts audioDts = (AudioDts)audioAsset;
			if ( ( audioDts.IsUsedCoreEXTAudio ) && ( 2 == audioDts.CoreEXTAudioType ) ) {
				prmSamplingFreq = 96000;
			}
			if( ( audioAsset.CodingType == CodingType.Audio_DTSHD ) ) {
				ems_ext_sampling_frequency = (long)( (AudioDtsHD)audioAsset ).ExSamplingFrequency;
			}
		}

		/// <summary>
		/// オーディオストリームが対応するモニタのオーディオチャンネル値を返す
		/// </summary>
		/// <param name="audioAsset">取得したい音声アセット。</param>
		/// <returns>0 : 不明, 1 : Monaural(１ch), 3 : Stereo(2ch), 6 : Multi channel(3ch以上), 12 : Stereo and Multi channel</returns>
		public static byte GetAudioPresentationType( AudioAsset audioAsset ) {

			// A null asset returns Unknown. Stream types that are not handled below, such as video
			// or graphics, also return Unknown.
			byte nPresentationType = (byte)AudioPresentationType.Unknown;

			if ( audioAsset != null ) {

				StreamCodingType streamCodingType = StreamCodingType.Undefined;
				ObjectType objType = ObjectType.Audio;

				streamCodingType = GetStreamCodingType( audioAsset, ref objType );

				switch ( streamCodingType ) {
					//---------------------
					//LPCMオーディオ
					//---------------------
					case StreamCodingType.LPCMAudio: {
						// For LPCM, channel assignment 1 is single and 3 is stereo; any other
						// value, 0 included, counts as multi.
						if ( ( (AudioWave)audioAsset ).ChannelAssignment == 1 ) {
							nPresentationType = (byte)AudioPresentationType.Single;
						} else if ( ( (AudioWave)audioAsset ).ChannelAssignment == 3 ) {
							nPresentationType = (byte)AudioPresentationType.Stereo;
						} else {
							nPresentationType = (byte)AudioPresentationType.Multi;
						}
						break;
					}
					//---------------------
					//Dolby AC3
					//---------------------
					case StreamCodingType.DolbyAC3Audio:
					// AC3 and secondary Dolby Digital Plus are both read as AudioAC3. Acmod 1 is
					// single, acmod 2 without LFE is stereo, and everything else is multi.
					case StreamCodingType.DolbyDigitalPlusAudioForSecondary: {
						if ( ( (AudioAC3)audioAsset ).AC3Info.Acmod == 1 ) {
							nPresentationType = (byte)AudioPresentationType.Single;
						} else if ( ( ( ( (AudioAC3)audioAsset ).AC3Info.Acmod == 2 ) && ( ( (AudioAC3)audioAsset ).AC3Info.LfeOn == 0 ) ) ) {
							nPresentationType = (byte)AudioPresentationType.Stereo;
						} else {
							nPresentationType = (byte)AudioPresentationType.Multi;
						}
						break;
					}
					//---------------------
					//ＤＴＳ
					//---------------------
					case StreamCodingType.DTSAudio: {
						// For DTS, one channel is single, two channels without LFE are stereo, and
						// anything else is multi.
						if ( ( (AudioDts)audioAsset ).NumberOfChannels == 1 ) {
							nPresentationType = (byte)AudioPresentationType.Single;
						} else if ( ( ( ( (AudioDts)audioAsset ).NumberOfChannels == 2 ) && ( ( (AudioDts)audioAsset ).LowFrequencyEffectsFlag == 0 ) ) ) {
							nPresentationType = (byte)AudioPresentationType.Stereo;
						} else {
							nPresentationType = (byte)AudioPresentationType.Multi;
						}
						break;
					}

					//---------------------
					//DTS-HD
					//---------------------
					case StreamCodingType.DTSHDAudioExceptXLL:
					// A two-channel core without LFE is stereo when the extension has fewer than
					// two channels, and stereo-and-multi otherwise. Any other core with two or
					// more channels is multi, and a core with 0 channels stays Unknown.
					case StreamCodingType.DTSHDAudioXLL: {
						AudioDtsHD audioAssetDTSHD = (AudioDtsHD)audioAsset;
						if ( ( audioAssetDTSHD ).NumberOfChannels == 1 ) {
							nPresentationType = (byte)AudioPresentationType.Single;
						}
						else if ( ( ( audioAssetDTSHD ).NumberOfChannels == 2 )
							&& ( ( (AudioDts)audioAsset ).LowFrequencyEffectsFlag == 0 )
							&& ( audioAssetDTSHD.ExNumberOfChannels < 2 ) ) {
							nPresentationType = (byte)AudioPresentationType.Stereo;
						}
						else if ( ( ( audioAssetDTSHD ).NumberOfChannels == 2 )
							&& ( ( (AudioDts)audioAsset ).LowFrequencyEffectsFlag == 0 )
							&& ( audioAssetDTSHD.ExNumberOfChannels >= 2 ) ) {
							nPresentationType = (byte)AudioPresentationType.StereoAndMulti;
						}
						else if ( audioAssetDTSHD.NumberOfChannels >= 2 ) {
							nPresentationType = (byte)AudioPresentationType.Multi;
						}
						break;
					}
					//---------------------
					//DOLBY PLUS
					//---------------------
					case StreamCodingType.DolbyDigitalPlusAudio: {
						AudioDDP audioAssetDDP = (AudioDDP)audioAsset;
						// For Dolby Digital Plus, acmod and sub acmod must both match for single
						// or stereo. Other pairs with acmod 2 or above become multi, and acmod 0
						// stays Unknown.
						if ( ( audioAssetDDP.AC3Info.Acmod == 1 ) && ( audioAssetDDP.SubAcmod == 1 ) ) {
							nPresentationType = (byte)AudioPresentationType.Single;
						} else if ( ( ( ( audioAssetDDP.AC3Info.Acmod == 2 ) && ( audioAssetDDP.AC3Info.LfeOn == 0 ) ) && ( audioAssetDDP.SubAcmod == 2 ) ) ) {
							nPresentationType = (byte)AudioPresentationType.Stereo;
						} else if ( audioAssetDDP.AC3Info.Acmod >= 2 ) {
							nPresentationType = (byte)AudioPresentationType.Multi;
						}
						break;
					}
					//---------------------
					//DOLBY Lossless
					//---------------------
					case StreamCodingType.DolbyLosslessAudio: {
						AudioDDLossless audioAssetDDL = (AudioDDLossless)audioAsset;
						byte chSpec_Cs = 0;
						byte chSpec_Ls = 0;
						byte chSpec_LFE = 0;
						byte numOfChCode = 0;
						ushort numOfChMap = 0;
						float numOfChannel = 0;

						// The substream channel assignment is parsed into a channel map and then a
						// float count. totalNumOfCh is the integer part plus ten times the
						// fractional part, truncated; for example, a count of 2.0 gives 2.
						AudioDDLossless.ParseChannelAssignmentCode( audioAssetDDL.SubChannelAssignmentCode, ref chSpec_Cs, ref chSpec_Ls, ref chSpec_LFE, ref numOfChCode, ref numOfChMap );
						AudioDDLossless.GetNumOfChannel( numOfChMap, ref numOfChannel );
						int totalNumOfCh = (int)numOfChannel;
						totalNumOfCh += (int)( ( numOfChannel - totalNumOfCh ) * 10 );

						// Single needs acmod 1 with one channel. Stereo needs acmod 2 without LFE
						// and two channels. Multi needs acmod above 2 with more than two channels,
						// and stereo-and-multi needs acmod 2 with more than two. Any other pairing
						// stays Unknown.
						if ( ( ( audioAssetDDL.AC3Info.Acmod == 1 ) && ( totalNumOfCh == 1 ) ) ) {
							nPresentationType = (byte)AudioPresentationType.Single;
						} else if ( ( ( ( audioAssetDDL.AC3Info.Acmod == 2 ) && ( audioAssetDDL.AC3Info.LfeOn == 0 ) ) && ( totalNumOfCh == 2 ) ) ) {
							nPresentationType = (byte)AudioPresentationType.Stereo;
						} else if ( ( audioAssetDDL.AC3Info.Acmod > 2 ) && ( totalNumOfCh > 2 ) ) {
							nPresentationType = (byte)AudioPresentationType.Multi;
						} else if ( ( audioAssetDDL.AC3Info.Acmod == 2 ) && ( totalNumOfCh > 2 ) ) {
							nPresentationType = (byte)AudioPresentationType.StereoAndMulti;
						}
						break;
					}
					//---------------------
					//セカンダリDTS-HD
					//---------------------
					case StreamCodingType.DTSHDAudioForSecondary: {
						// Secondary DTS-HD uses only the extension channel count; a count of 0
						// stays Unknown.
						AudioDtsHD audioAssetDTSHD = (AudioDtsHD)audioAsset;
						if ( audioAssetDTSHD.ExNumberOfChannels == 1 ) {
							nPresentationType = (byte)AudioPresentationType.Single;
						} else if ( audioAssetDTSHD.ExNumberOfChannels == 2 ) {
							nPresentationType = (byte)AudioPresentationType.Stereo;
						} else if ( audioAssetDTSHD.ExNumberOfChannels > 2 ) {
							nPresentationType = (byte)AudioPresentationType.Multi;
						}
						break;
					}
				}
			}
			return nPresentationType;
		}

		/// <summary>
		/// エレメンタリーストリームファイルのパスを取得
		/// </summary>
		/// <param name="asset">アセットを指定して下さい。</param>
		/// <returns>エレメンタリーストリームファイルのパスを返します。</returns>
		private string GetESFilePath( AbstractAsset asset )
		{
			// Returns the asset's file path unchanged, null included.
			return asset.FilePath;
		}
		
		/// <summary>
		/// AUMAPファイルのパスを取得
		/// </summary>
		/// <param name="asset">アセットを指定して下さい。</param>
		/// <returns>AUMAPファイルのパスを返します。</returns>
		private string GetAUMapFilePath( AbstractAsset asset )
		{
			// Returns null when the asset has no file path. Graphics keep the whole path and
			// append .aumap, so IG#12.ies becomes IG#12.ies.aumap. Other assets first lose exactly
			// their last four characters, so movie.m2v becomes movie.aumap, and a path shorter
			// than four characters throws.
			if ( null == asset.FilePath ) {        // ファイルパス未設定
				return null;
			}

			string aumapFilePath = null;
			if ( asset.CodingType == CodingType.InteractiveGraphics  ||
				asset.CodingType == CodingType.PresentionGraphics  ||
				asset.CodingType == CodingType.TextSubtitle ) {
				aumapFilePath = asset.FilePath + ".aumap";
			}
			else {
				aumapFilePath = asset.FilePath.Substring( 0, asset.FilePath.Length - 4 ) + ".aumap";
			}
			return aumapFilePath;
		}
		
		/// <summary>
		/// AUMAPファイルのパスを設定
		/// </summary>
		/// <param name="esInfo">ES情報を指定して下さい。</param>
		/// <param name="asset">アセットを指定して下さい。</param>
		private void SetAUMapFilePath( CEsInfo esInfo, AbstractAsset asset )
		{
			// The derived path, which may be null, is stored on the ES as its MUI extension path.
			string aumapFilePath = this.GetAUMapFilePath( asset );
			esInfo.SetMuiExFilePath( aumapFilePath );
		}
		
		/// <summary>
		/// 言語コード（3バイト）を取得
		/// </summary>
		/// <param name="assetName">音声ファイルの名前を設定してください。</param>
		/// <param name="languageCode_str">言語コード文字列（nullの場合はデフォルト言語）</param>
		/// <returns>言語コード</returns>
		private byte[] GetLanguageCode( string assetName, string languageCode_str )
		{
			// 言語コードを取得（取得できない場合はデフォルト言語）
			if ( languageCode_str == null ){
				// Only null selects the default code; any other string is passed on unchanged.
				return GetLanguageCode( DEFAULT_LANGUAGE_CODE );
			} else {
				return GetLanguageCode( languageCode_str );
			}
		}
		
		/// <summary>
		/// 言語コード（3バイト）を取得
		/// </summary>
		/// <param name="languageCode_str">言語コード文字列</param>
		/// <returns>言語コード</returns>
		private byte[] GetLanguageCode( string languageCode_str )
		{
			// Copies the first three characters, each narrowed to its low 8 bits; extra characters
			// are ignored. A string shorter than three characters throws IndexOutOfRangeException.
			byte[] language_code = new byte[3];

			language_code[ 0 ] = (byte)languageCode_str[ 0 ];
			language_code[ 1 ] = (byte)languageCode_str[ 1 ];
			language_code[ 2 ] = (byte)languageCode_str[ 2 ];

			return language_code;
		}

		/// <summary>
		/// 引数のビデオアセットからビデオフォーマットを取得します。
		/// </summary>
		/// <param name="video">対象となるビデオアセット。</param>
		/// <returns>ビデオフォーマット値。</returns>
		public static byte GetVideoFormat( VideoAsset video ) {

			// Dispatches to the per-codec helper, which uses the asset's VideoFormat when it is
			// non-zero and otherwise derives one from the vertical size. Non-video coding types
			// give 0.
			byte result;

			switch ( video.CodingType ) {
				case CodingType.Video_MPEG2: {
					result = GetMpeg2VideoFormat( (VideoMPEG2)video );
					break;
				}
				case CodingType.Video_MPEG4AVC: {
					result = GetAVCVideoFormat( (VideoMPEG4AVC)video );
					break;
				}
				case CodingType.Video_VC1: {
					result = GetVC1VideoFormat( (VideoVC1)video );
					break;
				}
				default: {
					result = 0;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// When VideoFormat is 0, the value is derived from height and scan type. Up to 480 lines
		/// gives i480 for interlaced and stays 0 for progressive. Up to 576 gives p576 or i576. Up
		/// to 720 gives p720, or i1080 when interlaced. Anything taller gives p1080 or i1080. For
		/// example, a progressive 576-line asset gives p576, value 7.
		/// </summary>
		private static byte GetMpeg2VideoFormat( VideoMPEG2 video ) {

			byte result = (byte)video.VideoFormat;
			if ( 0 == result ) {

				if ( video.VerticalSize <= 480 ) {

					if ( !video.ProgressiveSequence ) {
						result = (byte)VIDEO_FORMAT.i480;
					}
				}
				else if ( video.VerticalSize <= 576 ) {

					if ( video.ProgressiveSequence ) {
						result = (byte)VIDEO_FORMAT.p576;
					}
					else {
						result = (byte)VIDEO_FORMAT.i576;
					}
				}
				else if ( video.VerticalSize <= 720 ) {

					if ( video.ProgressiveSequence ) {
						result = (byte)VIDEO_FORMAT.p720;
					}
					else {
						result = (byte)VIDEO_FORMAT.i1080;
					}
				}
				else if ( video.VerticalSize <= 1080 ) {

					if ( video.ProgressiveSequence ) {
						result = (byte)VIDEO_FORMAT.p1080;
					}
					else {
						result = (byte)VIDEO_FORMAT.i1080;
					}
				}
				else if ( video.ProgressiveSequence ) {
					result = (byte)VIDEO_FORMAT.p1080;
				}
				else {
					result = (byte)VIDEO_FORMAT.i1080;
				}
			}

			return result;
		}

		/// <summary>
		/// AVC ignores the scan type: up to 480 lines gives i480, up to 576 gives i576, up to 720
		/// gives p720, and taller gives i1080.
		/// </summary>
		private static byte GetAVCVideoFormat( VideoMPEG4AVC video ) {

			byte result = (byte)video.VideoFormat;
			if ( 0 == result ) {

				if ( video.VerticalSize <= 480 ) {

					result = (byte)VIDEO_FORMAT.i480;
				}
				else if ( video.VerticalSize <= 576 ) {

					result = (byte)VIDEO_FORMAT.i576;
				}
				else if ( video.VerticalSize <= 720 ) {

					result = (byte)VIDEO_FORMAT.p720;
				}
				else if ( video.VerticalSize <= 1080 ) {

					result = (byte)VIDEO_FORMAT.i1080;
				}
				else {
					result = (byte)VIDEO_FORMAT.i1080;
				}
			}

			return result;
		}

		/// <summary>
		/// VC-1 follows the INTERLACE flag, except that up to 720 lines always gives p720 and
		/// anything above 1080 gives i1080.
		/// </summary>
		private static byte GetVC1VideoFormat( VideoVC1 video ) {

			byte result = (byte)video.VideoFormat;
			if ( 0 == result ) {

				if ( video.VerticalSize <= 480 ) {

					if ( video.INTERLACE ) {
						result = (byte)VIDEO_FORMAT.i480;
					}
					else {
						result = (byte)VIDEO_FORMAT.p480;
					}
				}
				else if ( video.VerticalSize <= 576 ) {

					if ( video.INTERLACE ) {
						result = (byte)VIDEO_FORMAT.i576;
					}
					else {
						result = (byte)VIDEO_FORMAT.p576;
					}
				}
				else if ( video.VerticalSize <= 720 ) {

					result = (byte)VIDEO_FORMAT.p720;
				}
				else if ( video.VerticalSize <= 1080 ) {

					if ( video.INTERLACE ) {
						result = (byte)VIDEO_FORMAT.i1080;
					}
					else {
						result = (byte)VIDEO_FORMAT.p1080;
					}
				}
				else {
					result = (byte)VIDEO_FORMAT.i1080;
				}
			}

			return result;
		}

		/// <summary>
		/// For known formats, width and height are replaced by fixed sizes: 480-line formats
		/// 720x480, i576 720x576, p720 1280x720. 1080-line formats get a height of 1080 and a width
		/// of 1920 unless the asset is 1440 wide. p576 and a format of 0 keep the asset's own
		/// sizes, which are first narrowed to 16 bits. An aspect ratio code of 1 is written as 3,
		/// and other codes pass through.
		/// </summary>
		private void GetMPEG2StreamCodingInfo(
			VideoMPEG2 videoAsset, 
			ref int videoFormat, 
			ref int h_size, 
			ref int v_size, 
			ref int aspectRatio )
		{
			videoFormat = (int)videoAsset.VideoFormat;
			if ( 0 == videoFormat ) {
				videoFormat = GetMpeg2VideoFormat( videoAsset );
			}

			h_size = (ushort)videoAsset.HorizontalSize;
			v_size = (ushort)videoAsset.VerticalSize;

			if ( videoFormat == (int)VIDEO_FORMAT.i480 || videoFormat == (int)VIDEO_FORMAT.p480 ) {
				h_size = 720;
				v_size = 480;
			}
			else if ( videoFormat == (int)VIDEO_FORMAT.i576 ) {
				h_size = 720;
				v_size = 576;
			}
			else if ( videoFormat == (int)VIDEO_FORMAT.p720 ) {
				h_size = 1280;
				v_size = 720;
			}
			else if ( videoFormat == (int)VIDEO_FORMAT.i1080 || videoFormat == (int)VIDEO_FORMAT.p1080 ) {
				if ( h_size != 1440 ) {
					h_size = 1920;
				}
				v_size = 1080;
			}

			aspectRatio = (int)videoAsset.AspectRatioCode;
			if ( aspectRatio == 1 ) {    // 数値違い
				aspectRatio = 3;
			}
		}
		
		/// <summary>
		/// Same size rules as the MPEG-2 helper, but the aspect ratio code is passed through
		/// without remapping.
		/// </summary>
		private void GetMPEG4AVCStreamCodingInfo(
			VideoMPEG4AVC videoAsset,
			ref int videoFormat,
			ref int h_size,
			ref int v_size,
			ref int aspectRatio )
		{
			videoFormat = (int)videoAsset.VideoFormat;
			if ( 0 == videoFormat ) {
				videoFormat = GetAVCVideoFormat( videoAsset );
			}

			h_size = (ushort)videoAsset.HorizontalSize;
			v_size = (ushort)videoAsset.VerticalSize;

			if ( videoFormat == (int)VIDEO_FORMAT.i480 || videoFormat == (int)VIDEO_FORMAT.p480 ) {
				h_size = 720;
				v_size = 480;
			}
			else if ( videoFormat == (int)VIDEO_FORMAT.i576 ) {
				h_size = 720;
				v_size = 576;
			}
			else if ( videoFormat == (int)VIDEO_FORMAT.p720 ) {
				h_size = 1280;
				v_size = 720;
			}
			else if ( videoFormat == (int)VIDEO_FORMAT.i1080 || videoFormat == (int)VIDEO_FORMAT.p1080 ) {
				if ( h_size != 1440 ) {
					h_size = 1920;
				}
				v_size = 1080;
			}

			aspectRatio = (int)videoAsset.AspectRatioCode;
		}

		/// <summary>
		/// VC-1 keeps the asset's own sizes, narrowed to 16 bits, and its aspect ratio code
		/// unchanged.
		/// </summary>
		private void GetVC1StreamCodingInfo(
			VideoVC1 videoAsset,
			ref int videoFormat,
			ref int h_size,
			ref int v_size,
			ref int aspectRatio )
		{
			videoFormat = (int)videoAsset.VideoFormat;
			if ( 0 == videoFormat ) {
				videoFormat = GetVC1VideoFormat( videoAsset );
			}

			h_size = (ushort)videoAsset.HorizontalSize;
			v_size = (ushort)videoAsset.VerticalSize;
			aspectRatio = (int)videoAsset.AspectRatioCode;
		}
		
		/// <summary>
		/// LPCM bit per sampleを取得
		/// </summary>
		/// <param name="bitsPerSample">アセット情報（bit per sample）を指定して下さい。</param>
		private byte GetLPCMBitsPerSampleCode( ushort bitsPerSample )
		{
			// 16, 20 and 24 bits map to 1, 2 and 3. Any other depth gives 0.
			byte bit_per_sample = 0;
			ushort bits = bitsPerSample;

			switch( bits ) {
				case 16:
					bit_per_sample	= 1;
					break;
				case 20:
					bit_per_sample	= 2;
					break;
				case 24:
					bit_per_sample	= 3;
					break;
			}
			return bit_per_sample;
		}

		/// <summary>
		/// ClipInfoがメインClipかそうじゃないか判別
		/// </summary>
		private bool IsMainPathClip( ClipInfo clipInfo )
		{
			// Only these three application types count as main-path clips; every other type takes
			// the sub-clip frame rate lookup in GetESGroup.
			if ( clipInfo.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication        ||
				clipInfo.ApplicationType == ClipInfo.ApplicationTypes.BonusView_2D  ||
				clipInfo.ApplicationType == ClipInfo.ApplicationTypes.BonusView_3D_LeftViewOnly ) {

				return true;
			}
			return false;
		}

		/// <summary>
		/// MainClipのVideoのVideo FrameRateを取得
		/// </summary>
		private VideoFrameRate GetMainPathVideoFrameRate( ClipInfo clipInfo )
		{
			// Follows the clip's SubPlayItem to the PlayItem it syncs to, using Sync_PlayItem_id
			// as an index into the playlist. It then reads the first video entry of that
			// PlayItem's STN table and loads the asset from the project manager. Returns
			// Rate_Unknown when the manager returns null; lookup failures inside
			// GetSubPlayItemFromClipInfo throw.
			VideoFrameRate rate = VideoFrameRate.Rate_Unknown;
			
			PlayList playList = null;
			SubPlayItem subPlayItem = GetSubPlayItemFromClipInfo( clipInfo, ref playList );
			
			// 同期先のPlayItemを取得
			PlayItem playItem = playList.GetPlayItemByIdx( (int)subPlayItem.Sync_PlayItem_id );
			PlayItem.STN_table stn_tbl = playItem.GetSTN_table;

			// 同期先のPlayItemのプライマリビデオに含まれるClipInf(MainClipなはず)のFrameRateを取得
			PlayItemStreamInf playItemStreamInf = stn_tbl.GetVideoStream( 0 );	// リストのindex0のPlayItemStreamInfを取得
			
			VideoAsset video = (VideoAsset)this.GetAssetObj( playItemStreamInf.StreamID, playItemStreamInf.StreamObjectType );
			if ( null != video ) {
				rate = video.FrameRateCode;
			}
			return rate;
		}

		/// <summary>
		/// アセット取得
		/// </summary>
		/// <param name="asset_id">ASSET-ID or PER-ID</param>
		/// <param name="objectType">ObjectType</param>
		/// <returns>AbstractAsset</returns>
		private object GetAssetObj( long asset_id, ObjectType objectType )
		{
			// Delegates to the project manager and casts the result to AbstractAsset. It is
			// returned as object, so callers cast it to the type they need.
			AbstractAsset asset = (AbstractAsset)m_pmng.GetAsset( asset_id, objectType );
			return asset;
		}

		/// <summary>
		/// ビデオ、グラフィックスのTopオフセットを算出
		/// </summary>
		/// <param name="esInfo">ES情報</param>
		/// <param name="asset">アセット</param>
		/// <param name="streamInfo">クリップのストリーム情報</param>
		private void SetESTopOffset( CEsInfo esInfo, AbstractAsset asset, ClipStreamInfo streamInfo )
		{
			// Every top PTS is ES_TOP_PTS_OFFSET plus a start value that depends on the stream
			// kind. Virtual IG, PG and TextST assets get no top PTS. The video and audio branches
			// read streamInfo.SimulatorExtension, so callers must pass a non-null streamInfo for
			// them; the graphics callers pass null.
			ClipStreamInfo.StreamTimeInf info = esInfo.ClipTimeInf;
			
			// IGの場合
			if( asset.CodingType == CodingType.InteractiveGraphics ) {
				if ( asset.IsVirtual == false ) {
					IGAsset ig = (IGAsset)asset;

					// Only the first display set of the first epoch is used, so a real IG asset
					// needs at least one epoch containing one display set.
					IGPGEpoch epoch = (IGPGEpoch)ig.Epochs[0];
					IGDisplaySet set = (IGDisplaySet)epoch.DisplaySets[0];

					// Offset+中間ファイル開始PTS＋Actual Pts
					esInfo.SetEsTopPTS( ES_TOP_PTS_OFFSET + ExternalAdjustTimeLib.ConvertActualPTS( set.GetPts(), this.m_videoFrameRate ) );
				}
			}
			// PGの場合
			else if ( asset.CodingType == CodingType.PresentionGraphics ) {
				if ( asset.IsVirtual == false ) {
					PGAsset pg = (PGAsset)asset;

					// For PG, the start is the page start time of the first display set in the
					// first epoch, converted with m_videoFrameRate.
					PGEpoch epoch = (PGEpoch)pg[0];
					PGDisplaySet set = (PGDisplaySet)epoch.DisplaySets[0];

					// Offset+中間ファイル開始PTS＋Actual Pts
					esInfo.SetEsTopPTS( ES_TOP_PTS_OFFSET + ExternalAdjustTimeLib.ConvertActualPTS( set.Page.StartTime, this.m_videoFrameRate ) );
				}
			}
			// TextSTの場合
			else if ( asset.CodingType == CodingType.TextSubtitle ) {
				if ( asset.IsVirtual == false ) {
					// Offset+中間ファイル開始PTS
					esInfo.SetEsTopPTS( ES_TOP_PTS_OFFSET );
				}
			}
			// Videoの場合
			else if ( asset.CodingType == CodingType.Video_MPEG2 ||
				asset.CodingType == CodingType.Video_MPEG4AVC || asset.CodingType == CodingType.Video_VC1 )
			{
				VideoAsset video = (VideoAsset)asset;
				
				// The data start time is a timecode, converted to PTS ticks with the frame mode
				// derived from the asset's frame rate and with its drop-frame flag. A non-null
				// SimulatorExtension on the stream is cast to ulong and added as an extra offset.
				TCFrameMode tcFrameMode = ClipStreamLib.VideoFrameRateToTCFrameMode( ((VideoAsset)asset).FrameRateCode );
				ulong dataStartTimeTick = TimeConverter.TimeCodeToPTS( video.DataStartTime, tcFrameMode, video.IsDropFrame );
				if( streamInfo.SimulatorExtension == null ) {
					esInfo.SetEsTopPTS( ES_TOP_PTS_OFFSET + dataStartTimeTick );
				}
				else {
					esInfo.SetEsTopPTS( ES_TOP_PTS_OFFSET + dataStartTimeTick + (ulong)streamInfo.SimulatorExtension );
				}
				return;
			}
			// Audioの場合（Offsetの値を適応）
			else {
				// Audio adds its DataStartTime directly, with no timecode conversion, plus the
				// same optional SimulatorExtension offset.
				AudioAsset audio = (AudioAsset)asset;
				if( streamInfo.SimulatorExtension == null ) {
					esInfo.SetEsTopPTS( ES_TOP_PTS_OFFSET + audio.DataStartTime );
				}
				else {
					esInfo.SetEsTopPTS( ES_TOP_PTS_OFFSET + audio.DataStartTime + (ulong)streamInfo.SimulatorExtension );
				}
				return;
			}
		}

		/// <summary>
		/// Names the file after the asset ID inside the encode folder; for example, a PG asset with
		/// ID 12 gets EncodePath\PG#12.pes, and its AUMAP path becomes PG#12.pes.aumap. Other
		/// coding types are left unchanged.
		/// </summary>
		private void SetESFilePath( AbstractAsset asset ) {

			if ( asset.CodingType == CodingType.InteractiveGraphics ) {
				asset.FilePath = m_simulationAsset.EncodePath + @"\" + string.Format( "IG#{0}.ies", asset.ID );
			}
			else if ( asset.CodingType == CodingType.PresentionGraphics ) {
				asset.FilePath = m_simulationAsset.EncodePath + @"\" + string.Format( "PG#{0}.pes", asset.ID );
			}
			else if ( asset.CodingType == CodingType.TextSubtitle ) {
				asset.FilePath = m_simulationAsset.EncodePath + @"\" + string.Format( "TextST#{0}.tes", asset.ID );
			}
		}
		#endregion;


		#region enum

		/// <summary>
		/// Values follow declaration order from i480 = 1, so i576 is 2, p480 3, i1080 4, p720 5,
		/// p1080 6 and p576 7. The helpers above compare against these numbers and pass them to
		/// SetVideoFormat.
		/// </summary>
		private enum VIDEO_FORMAT :int
		{
			i480 = 1,
			i576,
			p480,
			i1080,
			p720,
			p1080,
			p576
		};

		/// <summary>
		/// オーディオストリームが対応するモニタのオーディオチャンネル値
		/// </summary>
		private enum AudioPresentationType : byte {
			/// <summary>
			/// These byte values are what GetAudioPresentationType returns and what the builders
			/// pass to SetPresentationType.
			/// </summary>
			Unknown = 0,
			Single = 1,
			Stereo = 3,
			Multi = 6,
			StereoAndMulti = 12
		}

		/// <summary>
		/// 規格書で定められているサンプリング周波数
		/// </summary>
		private enum SamplingFrequencyCode : byte {
			/// <summary>
			/// Freq_Unknown must stay 0, because the DTS branch of ConvertSamplingFrequency tests
			/// its result against the literal 0.
			/// </summary>
			Freq_Unknown	= 0,
			Freq_48kHz		= 1,
			Freq_96kHz		= 4,
			Freq_192kHz		= 5,
			Freq_48_192kHz	= 12,
			Freq_48_96kHz	= 14,
		}
		#endregion;
	}
}
