/*
 * Builds an AU map for one asset's stream in memory and writes it out as a binary file.
 * ExecuteStart or ExecuteStart_forOffset loads per-unit information and returns the unit count, or
 * -1 on failure. For video and audio that information comes from MUIVESInfo; for other types it
 * comes from a MuiManager item list. The caller then calls ExecuteNext or ExecuteNext_forOffset
 * repeatedly, each call adding one fine entry and possibly one coarse entry, until it returns
 * false; Writer then serializes the header, base data and both tables. Running offsets, counters
 * and first-PTS latches live in fields that nothing resets, so each instance serves a single pass.
 */
using QuareTor.Library.Mui;

using System;
using System.Collections;
using System.IO;

using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Library.BD;
using QuareTor.Library.EncDec;

using MUI;
using QuareTor.Library;
using QuareTor.UI.Log;
using QuareTor.Resource;

namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// AuMapGenerator のWork Packageの概要の説明です。
	/// </summary>
	public class AuMapGenerator
	{
		/// <summary>
		/// In-memory image of the map: coarse_entry and fine_entry hold 9-byte arrays in the order
		/// they were added, and the two counters are incremented alongside each Add.
		/// </summary>
		private class AU_map
		{
			public Header			header;
			public byte				stream_coding_type;
			public ushort			number_of_coarse_entries;
			public uint				number_of_fine_entries;
			public uint				fine_table_start_offset;
			public ArrayList		coarse_entry;
			public ArrayList		fine_entry;
		}
		
		/// <summary>
		/// symbol (7 bytes), file_type (1) and version (2) are written verbatim and together make
		/// the 10 bytes counted by m_HeaderSize.
		/// </summary>
		private struct Header
		{
			public byte[]			symbol;
			public byte				file_type;
			public byte[]			version;
		}

		/// <summary>
		/// Byte sizes used by Writer to compute fine_table_start_offset; both entry kinds are 9
		/// bytes, that is 72 bits of packed fields.
		/// </summary>
		private const int           m_HeaderSize		= 10;
		private const int           m_BaseDataSize		= 10;
		private const int           m_CoarseTableSize	= 9;
		private const int           m_FineTableSize		= 9;
		
		private AU_map				m_AU_map			= null;
		
		/// <summary>
		/// Byte offset of the current unit from the start of the data, built by adding the previous
		/// unit's size before each new unit is recorded.
		/// </summary>
		private ulong				m_AUoffset;
		/// <summary>
		/// Index of the fine entry being added; a new coarse entry stores it to point at its first
		/// fine entry.
		/// </summary>
		private uint				m_fine_id;

		/// <summary>
		/// Key of the last coarse entry emitted: PTS bits 19 to 32 and offset bits 22 to 35.
		/// </summary>
		private ulong				m_Save_PTS_of_coarse;
		private ulong				m_Save_offset_of_coarse;
		
		private MuiManager			m_MuiManager		= null;

		/// <summary>
		/// Cursor into m_MuiManager's item list; it is null until the first GetMuiItem call.
		/// </summary>
		private MuiManager.MuiItems	m_currentMuiItem;
		
		private MUIVESInfo			m_MuiVesInfo		= null;
		
		/// <summary>
		/// Unit index last passed to GetNextUnit; -1 before any unit has been read.
		/// </summary>
		private	int					m_unitNo			= -1;

/***** Added for ComboDisc Output [Start] *****/
		private int					m_startUnitNo		= -1;
		/// <summary>
		/// Inclusive unit range chosen by ExecuteStart_forOffset; m_numberOfUnits is set to end
		/// minus start plus one.
		/// </summary>
		private int					m_endUnitNo			= -1;
		/// <summary>
		/// The first unit's PTS is latched once so later PTS values are taken relative to it.
		/// </summary>
		private AbstractAsset		m_asset				= null;
		private ulong				m_muiFirstPTS		= 0;
		private bool				m_muiFirstPTSSet	= false;
/***** Added for ComboDisc Output [End] *****/

		private ObjectType			m_objectType		= ObjectType.Unknown;
		/// <summary>
		/// Number of ExecuteNext calls so far. It is incremented before the work, so on the Nth
		/// call it equals N, and the termination tests compare against it.
		/// </summary>
		private int					m_count				= 0;

		private int					m_numberOfUnits		= 0;
		
		/// <summary>
		/// Size of the previous unit, added to m_AUoffset at the start of the next unit.
		/// </summary>
		private ulong				m_prevUnitDataSize	= 0;
		
		/// <summary>
		/// 選択されたAssetのTopに割り当てたクリップのPTS値を取得する
		/// </summary>
		private ulong				m_assetStartTime	= 0;

		/// <summary>
		/// Signed shift computed on the first ExecuteNext_forOffset call and applied to every later
		/// PTS.
		/// </summary>
		private long				m_adjustTime		= 0;
		
		/// <summary>
		/// Set only by ExecuteStart_forOffset; ExecuteNext_forOffset reads it and fails if it was
		/// never set.
		/// </summary>
		private CEsInfo				m_esInfo			= null;
		
		/// <summary>
		/// 調整時間(アサインの配置タイミングによるボリュームから取得)
		/// </summary>
		private ulong				m_presentation_start_time	= 0;
		/// <summary>
		/// 入力 Time Inf Offset値
		/// </summary>
		private ulong				m_timeInfOffset		= 0;	// Time Offset FromVideo

		/// <summary>
		/// ビデオフレームレート
		/// </summary>
		private VideoFrameRate		m_frameRate			= VideoFrameRate.Rate_Unknown;

		/// <summary>
		/// AuMapGeneratorの初期化
		/// </summary>
		public AuMapGenerator()
		{
			m_AU_map						= new AU_map();
			
			// These header bytes are written as they stand by Writer.
			m_AU_map.header.symbol			= new byte[7] { 0x24, 0x42, 0x44, 0x52, 0x4f, 0x4d, 0x41 };
			m_AU_map.header.file_type		= 0x30;
			m_AU_map.header.version			= new byte[2] { 0x00, 0x10 };
			
			m_AU_map.coarse_entry			= new ArrayList();
			m_AU_map.fine_entry				= new ArrayList();

			m_AUoffset	= 0;
			m_fine_id	= 0;
			
			// All ones can never equal a 14-bit PTS part or a masked offset, so the first entry
			// always produces a coarse entry.
			m_Save_PTS_of_coarse				= 0xffffffffffffffff;
			m_Save_offset_of_coarse				= 0xffffffffffffffff;

			// Filled only on the non-video, non-audio load path, where GetFine_Else reads it.
			m_MuiManager					= new MuiManager();
		}

		/// <summary>
		/// 指定アセットの準備
		/// pMuiにはすでにレンダ開始位置Offsetを算出して渡される
		/// </summary>
		/// <param name="asset">アセット</param>
		/// <param name="timeInfOffset">タイムインフォメーションオフセット</param>
		/// <returns>アイテムの数</returns>
		public int ExecuteStart( AbstractAsset asset, ulong timeInfOffset )
		{
			// AU_MAP immediateに入れるstream_coding_type
			m_AU_map.stream_coding_type = (byte)ESGroupInfo.GetStreamCodingType(asset, ref m_objectType );

			// Set Asset
			m_asset = asset;
			
			// タイムインフォメーションオフセットの設定
			m_timeInfOffset = timeInfOffset;
			
			// Any exception during loading is logged and turned into -1, the same result as a
			// stream with zero units.
			try
			{
				// Load MUI
				if ( m_objectType == ObjectType.Video || m_objectType == ObjectType.Audio )
				{
					m_MuiVesInfo = new MUIVESInfo( asset.FilePath );
					if ( m_MuiVesInfo.UnitCount == 0 )
					{
						LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "FailedInReadingOfAVESFileOrAnMUIFile", m_asset.FilePath);
						return -1;
					}
					m_numberOfUnits = m_MuiVesInfo.UnitCount;

					if( m_objectType == ObjectType.Video )
					{
						// フレームレートを設定
						VideoAsset videoAsset = (VideoAsset)m_asset;
						// Used by GetFine_Video to convert the asset's start timecode into a PTS.
						m_frameRate = videoAsset.FrameRateCode;
					}
				}
				else
				{
					// The MUI file is read twice: LoadMUI_First gives a count, and one less than
					// that count is kept. The stream is then rewound and loaded whole into
					// m_MuiManager.
					using ( FileStream fs = new FileStream( SimulationAsset.GetMUIFilePath( asset ), FileMode.Open, FileAccess.Read, FileShare.Read ) )
					{
						MuiManager muiManager = new MuiManager();
						m_numberOfUnits = muiManager.LoadMUI_First( fs, 0 ) - 1;
						muiManager = null;

						fs.Seek( 0, SeekOrigin.Begin );

						using ( BinaryReader reader = new BinaryReader( fs ) )
						{
							byte[] contentLoadBuffer = reader.ReadBytes( (int)fs.Length );
							m_MuiManager.Load( contentLoadBuffer, 0, (int)fs.Length );
						}
					}
				}
			}
			catch
			{
				LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "FailedInReadingOfAVESFileOrAnMUIFile", m_asset.FilePath);
				return -1;
			}
			return m_numberOfUnits;
		}

		/// <summary>
		/// 全アセットのFine, Coarseデータを生成
		/// </summary>
		/// <returns>アイテムが存在するかどうか</returns>
		public bool ExecuteNext()
		{
			// Each call adds exactly one fine entry and possibly one coarse entry.
			bool			returnvalue		= true;
			bool			isTerminate		= false;
			
			byte[]			fineTable		= new byte[m_FineTableSize];
			CBitAccess		fineTable_bitAccess	= new CBitAccess( fineTable );
			
			ulong			pts				= 0;
			ulong			dataSize		= 0;

			// Incremented before dispatch so the GetFine_* termination tests see the 1-based
			// number of this call.
			m_count++;
			// ObjectTypeにより分岐
			if ( m_objectType == ObjectType.Video )
			{
				returnvalue = GetFine_Video( fineTable_bitAccess, ref pts, ref dataSize, ref isTerminate );
				// Only video PTS values get the time information offset added in this path.
				pts = pts + m_timeInfOffset;
			}
			else if ( m_objectType == ObjectType.Audio )
			{
				returnvalue = GetFine_Audio( fineTable_bitAccess, ref pts, ref dataSize, ref isTerminate );
			}
			else
			{
				returnvalue = GetFine_Else( fineTable_bitAccess, ref pts, ref dataSize, ref isTerminate );
			}

			if( returnvalue == false )
			{
				return returnvalue;
			}

			// are_flag
			if ( isTerminate )
			{
				// None of the GetFine_* termination paths write the first four bits of the entry,
				// so the end marker fills them here.
				fineTable_bitAccess.SetValue( 7, 3 );
				fineTable_bitAccess.SetValue( 0, 1 );
			}

			// 予約ビットの設定
			fineTable_bitAccess.SetValue( 0, 3 );

			// Coarse POUからPTSの33ビットを取り出す
			ulong			ptsOfCoarse		= ( pts & 0x0001fff80000 ) >> 19;
			// ptsOfCoarse is PTS bits 19 to 32 (14 bits) and ptsOfFine is bits 9 to 19 (11 bits);
			// bit 19 appears in both and bits 0 to 8 are dropped. For example, pts 0x180200 gives
			// coarse 0x3 and fine 0x401.
			ulong			ptsOfFine		= ( pts & 0x0000000ffe00 ) >> 9;
			// The fine entry layout is 4 bits type/flag, 3 reserved, 11 PTS, 22 offset and 32
			// size, which is 72 bits.
			fineTable_bitAccess.SetValue( ptsOfFine, 11 );
			// Only the low 22 offset bits fit here; the higher bits are carried by the coarse
			// entry.
			fineTable_bitAccess.SetValue( m_AUoffset & 0x3fffff, 22 );
			
			// set value of fine table
			fineTable_bitAccess.SetValue( dataSize, 32 );
			m_AU_map.fine_entry.Add( fineTable );
			m_AU_map.number_of_fine_entries++;

			//////////////////////////////////////

			ulong			coarseOffset	= m_AUoffset & 0x000fffc00000;

			// A new coarse entry starts whenever the coarse PTS part changes or the offset crosses
			// a 4 MiB (2^22 byte) boundary, so offsets 4194303 and 4194304 fall under different
			// coarse entries.
			if( m_Save_PTS_of_coarse != ptsOfCoarse		||
			    m_Save_offset_of_coarse != coarseOffset )
			{
				byte[]			coarseTable		= new byte[m_FineTableSize];
				CBitAccess		coarseTable_bitAccess	= new CBitAccess( coarseTable );
				
				// m_fine_id has not yet been incremented, so it is the index of the fine entry
				// just added; the coarse layout is 22 + 14 + 36 = 72 bits.
				coarseTable_bitAccess.SetValue( (uint)m_fine_id, 22 );
				coarseTable_bitAccess.SetValue( ptsOfCoarse, 14 );
				// The full offset is stored here, not only its masked upper part.
				coarseTable_bitAccess.SetValue( m_AUoffset, 36 );
				
				m_AU_map.coarse_entry.Add( coarseTable );

				if( m_Save_PTS_of_coarse != ptsOfCoarse )
				{
					m_Save_PTS_of_coarse	= ptsOfCoarse;
				}
				if( m_Save_offset_of_coarse != coarseOffset )
				{
					m_Save_offset_of_coarse	= coarseOffset;
				}
				m_AU_map.number_of_coarse_entries++;
			}
			// is_terminate フラグがONなら処理終了
			if( isTerminate )
			{
				// The terminating fine entry is already in the map; returning false tells the
				// caller to stop, and m_fine_id is not advanced.
				return false;
			}
			m_fine_id++;
			
			// 次のオフセット値取得用に、前回のデータサイズを保持する
			m_prevUnitDataSize	= dataSize;
			// 次のオフセット値をセット
			if ( m_objectType == ObjectType.WavPcmMono       ||
				m_objectType == ObjectType.WavPcmStereo ||
				m_objectType == ObjectType.MpegAudio        ||
				m_objectType == ObjectType.Audio && m_count == m_numberOfUnits-1 )
			{
				// && binds tighter than ||, so the count test applies only to Audio. The PCM and
				// MPEG audio types go through GetFine_Else, which never moves m_AUoffset, so they
				// advance here. Other GetFine_Else types keep the offset unchanged.
				m_AUoffset	+= dataSize;
			}
			return true;
		}

		/// <summary>
		/// ビデオタイプのエンコードアイテムを作成
		/// </summary>
		/// <param name="fineTable_bitAccess">ビデオ情報</param>
		/// <param name="pts">PTS値</param>
		/// <param name="dataSize">データサイズ</param>
		/// <param name="isTerminate">終了フラグ</param>
		/// <returns>存在フラグ</returns>
		public bool GetFine_Video( CBitAccess fineTable_bitAccess, ref ulong pts, ref ulong dataSize, ref bool isTerminate )
		{
			pts					= 0;
			dataSize			= 0x0000;
			isTerminate			= false;

			// A negative result is logged and then thrown as InvalidDataException, which
			// ExecuteNext does not catch.
			m_unitNo = m_MuiVesInfo.GetNextUnit( m_unitNo, MUIFrameType.FR_UNKNOWN );
			if ( m_unitNo < 0 )
			{
				LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "InternalError_CannotGetNextUnit", m_asset.FilePath);
				throw new QuareTor.Common.Exceptions.InvalidDataException( "" );
			}

			MUI.MUIUnitInfo unitInfo = m_MuiVesInfo.GetVirtualUnitInfo( m_unitNo );

			// オフセット時間
			ulong			offset_time			= 0x0000000337f980;

			// MUIの先頭PTS値から、アサインの総再生時間(先頭位置)を差し引いてアサインの実際のPTS値を求める
			if ( !m_muiFirstPTSSet )
			{
				// The first call latches the first unit's PTS and converts the asset's start
				// timecode using m_frameRate, so ExecuteStart must have set the frame rate.
				m_muiFirstPTSSet	= true;
				m_muiFirstPTS		= (ulong)unitInfo.PTS;

				VideoAsset		videoAsset					= (VideoAsset) m_asset;
				m_assetStartTime	= TimeConverter.TimeCodeToPTS( videoAsset.DataStartTime,
															 ClipStreamLib.VideoFrameRateToTCFrameMode( m_frameRate ),
															 videoAsset.IsDropFrame );
			}
			// For example, unit PTS 1000, first PTS 400 and start time 0 give 600 plus
			// offset_time.
			pts						= (ulong)unitInfo.PTS - m_muiFirstPTS + offset_time + m_assetStartTime;

			dataSize				= (ulong)unitInfo.Size;

			// The call after the last counted unit (m_count == units + 1) or a 0xFF unit type ends
			// the map with a zero-size entry whose offset is not advanced.
			if ( (int)unitInfo.Type == 0xFF || m_count == m_numberOfUnits + 1)
			{
				isTerminate			= true;
				dataSize			= 0x0000;
			}
			else
			{
				fineTable_bitAccess.SetValue( (ulong)(int)unitInfo.Type, 3 );
				fineTable_bitAccess.SetValue( 0x01, 1 );

				// CLIPデータブロック先頭からの相対オフセットを求める
				m_AUoffset				+= m_prevUnitDataSize;
				m_prevUnitDataSize		= dataSize;
			}

			return true;
		}

		/// <summary>
		/// オーディオタイプのエンコードアイテムを作成
		/// </summary>
		/// <param name="fineTable_bitAccess">オーディオ情報</param>
		/// <param name="pts">PTS値</param>
		/// <param name="dataSize">データサイズ</param>
		/// <param name="isTerminate">終了フラグ</param>
		/// <returns>存在フラグ</returns>
		public bool GetFine_Audio( CBitAccess fineTable_bitAccess, ref ulong pts, ref ulong dataSize, ref bool isTerminate )
		{
			// Audio stops on the call where m_count equals the unit count, one call earlier than
			// video, and leaves pts and dataSize at the caller's zeros.
			if ( m_count == m_numberOfUnits )
			{
				isTerminate		= true;
				return true;
			}

			m_unitNo = m_MuiVesInfo.GetNextUnit( m_unitNo, MUIFrameType.FR_UNKNOWN );
			if ( m_unitNo < 0 )
			{
				LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "InternalError_CannotGetNextUnit", m_asset.FilePath);
				throw new QuareTor.Common.Exceptions.InvalidDataException( "" );
			}

			MUI.MUIUnitInfo unitInfo = m_MuiVesInfo.GetVirtualUnitInfo( m_unitNo );

			// オフセット時間
			ulong			offset_time			= 0x0000000337f980;
			// MUIの先頭PTS値から、クリップの総再生時間(先頭位置)を差し引いてクリップの実際のPTS値を求める
			if ( !m_muiFirstPTSSet )
			{
				m_muiFirstPTSSet	= true;
				m_muiFirstPTS		= (ulong)unitInfo.PTS;
				
				AudioAsset	audioAsset	= (AudioAsset)m_asset;
				// Unlike video, the audio start time is used directly with no timecode conversion.
				m_assetStartTime		= audioAsset.DataStartTime;
			}
			pts						= (ulong)unitInfo.PTS - m_muiFirstPTS + offset_time + m_assetStartTime;
			dataSize				= (ulong)unitInfo.Size;
			
			// Audio entries always carry type 3 with the flag bit cleared.
			fineTable_bitAccess.SetValue( 0x03, 3 );
			fineTable_bitAccess.SetValue( 0x00, 1 );

			// CLIPデータブロック先頭からの相対オフセットを求める
			m_AUoffset				+= m_prevUnitDataSize;
			m_prevUnitDataSize		= dataSize;
			
			return true;
		}

		/// <summary>
		/// その他のエンコードアイテムを作成
		/// </summary>
		/// <param name="fineTable_bitAccess">その他の情報</param>
		/// <param name="pts">PTS値</param>
		/// <param name="dataSize">データサイズ</param>
		/// <param name="isTerminate">終了判定</param>
		/// <returns>存在フラグ</returns>
		public bool GetFine_Else( CBitAccess fineTable_bitAccess, ref ulong pts, ref ulong dataSize, ref bool isTerminate )
		{
			// Each call moves the cursor one item along the list.
			MuiManager.MuiItems unitInfo = GetMuiItem();

			// オフセット時間
			ulong	offsetTime = 0x0000000337f980;

			// stream_coding_type による分岐
			if ( m_AU_map.stream_coding_type == 0x90 )
			{
				// PGStream
				pts = unitInfo.ulPTS + offsetTime;
			}
			else if ( m_AU_map.stream_coding_type == 0x91 )
			{
				// Real IGStream
				IGAsset		igAsset		= (IGAsset)m_asset;
				// Only the first epoch's first display set decides how IG timing is computed.
				IGPGEpoch	igEpoch		= (IGPGEpoch)igAsset.Epochs[0];
				IGDisplaySet igDisplaySet = (IGDisplaySet)igEpoch.DisplaySets[ 0 ];
				if ( igDisplaySet.StreamModel == StreamModelType.Multiplexed )
				{
					// IGAnimationStream
					pts			= unitInfo.ulPTS + offsetTime;
				}
				else
				{
					// IGNormalStream
					if ( !m_muiFirstPTSSet )
					{
						// For a non-multiplexed IG stream, PTS is taken relative to the first
						// item's PTS.
						m_muiFirstPTSSet = true;
						m_muiFirstPTS = unitInfo.ulPTS;
					}
					pts					= offsetTime + (unitInfo.ulPTS - m_muiFirstPTS );
				}
			}
			else
			{
				// Text Subtitle Stream
				pts = unitInfo.ulPTS + offsetTime;
			}

			// An item type of 0xff marks the end of the list.
			if ( unitInfo.bxxxxEncItemType != 0xff )
			{
				fineTable_bitAccess.SetValue( 0x03, 3 );
				fineTable_bitAccess.SetValue( 0x00, 1 );
			}
			else
			{
				isTerminate = true;
			}

			// The terminating item's size is kept, so the final fine entry records it.
			dataSize = unitInfo.uiEncItemSize;

			return true;
		}
		
/***** Added for ComboDisc Output [Start] *****/
		/// <summary>
		/// 指定アセットの準備(動画用)
		/// pMuiにはすでにレンダ開始位置Offsetを算出して渡される
		/// </summary>
		/// <param name="clipInfo">クリップ情報</param>
		/// <param name="esInfo">レンダ情報</param>
		/// <param name="muiFilePath">読み込み先ファイルパス</param>
		/// <param name="presentation_start_time">プレゼンテーション開始時間</param>
		/// <returns>アイテムの数</returns>
		public int ExecuteStart_forOffset( ClipInfo clipInfo, CEsInfo esInfo, string muiFilePath,
										   ulong presentation_start_time )
		{
			// Stored for ExecuteNext_forOffset, which reads the clip time information and reports
			// the top PTS back through it.
			m_esInfo = esInfo;
			
			// AU_MAP immediateに入れるstream_coding_type
			m_AU_map.stream_coding_type = (byte)m_esInfo.GetEsCodingInfo().GetStreamType();
			
			// Set Asset
			m_asset = esInfo.Asset;

			ClipStreamInfo.StreamTimeInf	streamTimeInf	= m_esInfo.ClipTimeInf;
			m_objectType		= m_esInfo.GetEsCodingInfo().ObjectType;
			
			// フレームレートを設定
			m_frameRate			= (VideoFrameRate) m_esInfo.GetEsCodingInfo().GetFrameRate();

			// 調整時間
			if( streamTimeInf.OffsetFromVideo != 0 )
			{
				// The presentation start time is doubled and then the offset from video is added:
				// raw for audio, converted for other types. For example, 1000 with no offset gives
				// 2000.
				if( m_objectType == ObjectType.Audio )
				{
					m_presentation_start_time = ( presentation_start_time * 2 ) + streamTimeInf.OffsetFromVideo;
				}
				else
				{
					m_presentation_start_time = ( presentation_start_time * 2 ) + ExternalAdjustTimeLib.ConvertActualPTS( streamTimeInf.OffsetFromVideo, m_frameRate );
				}
			}
			else
			{
				m_presentation_start_time = ( presentation_start_time * 2 );
			}

			// Load failures and empty streams both return -1, as in ExecuteStart.
			try
			{
				// Load MUI
				if ( m_objectType == ObjectType.Video || m_objectType == ObjectType.Audio )
				{
					m_MuiVesInfo = new MUIVESInfo( m_esInfo.GetEsFilePath() );
					if ( m_MuiVesInfo.UnitCount == 0 )
					{
						LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "FailedInReadingOfAVESFileOrAnMUIFile", m_asset.FilePath);
						return -1;
					}
					
					// クリップのオフセットプレイリストの場合
					if ( streamTimeInf.Offset != 0 || streamTimeInf.Duration != (streamTimeInf.EndTime - streamTimeInf.StartTime ) )
					{
						// A partial range applies when the clip has an offset or a duration
						// different from its end minus start time.
						if ( m_objectType == ObjectType.Video )
						{
							MuiXuiVesInfo		muiXuiVesInfo		= new MuiXuiVesInfo( m_esInfo.GetEsFilePath() );

							// Raw PTSがOffsetの値で設定されている
							UnitInfo			unitInfo			= new UnitInfo();

							// クリップのオフセット位置
							ulong				offsetVideo			= streamTimeInf.Offset;

							// n is the unit found for the raw offset; it is compared below with
							// the GOP-head unit actually used.
							int					n					= m_MuiVesInfo.FindUnit( (long)(m_MuiVesInfo.StartPTS + (long)offsetVideo), MUIFrameType.FR_UNKNOWN, 90000L );
							// OFFSET で指定されている値を含むGOPのiフレームを探す
							if ( muiXuiVesInfo.GetHeadMuiUnitInGopFromActualPts( offsetVideo, ref unitInfo ).IsResultSuccess == false )
							{
								string.Format( "Failed to create partial aumap File(offset is invalid). {0}", m_esInfo.GetEsFilePath() );
								return -1;
							}

							// 開始UNIT番号を取得
							m_startUnitNo		= (int) m_MuiVesInfo.FindUnit( unitInfo.PTS, MUIFrameType.FR_UNKNOWN, 90000L );
							// When the GOP-head unit differs from n, a warning is logged with the
							// clip item offset shown as a timecode.
							if( n != m_startUnitNo )
							{
								// VideoStreamがずれている
								SimulationAsset.ClipExtension	videoClip		= (SimulationAsset.ClipExtension) clipInfo.SimulatorExtension;
								ulong				offsetAdjustTime	= EncDecCommon.PTSToPTSClock( videoClip.itemOffset, m_frameRate );
								TCFrameMode			tcMode			= ClipStreamLib.VideoFrameRateToTCFrameMode( m_frameRate );
								TimeCode			tc				= TimeConverter.PTSToTimeCode( offsetAdjustTime, tcMode, false );
								LogCtrl.OutPutByKey(LogWindowType.Simulate,
								                    LogType.Warning, 
								                    "MayNotSyncVideoAndAudio",
								                    clipInfo.Name,
								                    m_asset.Name,
							                        tc.Hours,
							                        tc.Minutes,
							                        tc.Seconds,
							                        tc.Frames
								                   );
							}
							// 終了UNIT番号を取得
							
							ulong				endTime				= streamTimeInf.Offset + streamTimeInf.Duration;
							// When the unit found for offset plus duration is not a 0xff unit, the
							// end is moved to the head unit of the GOP containing that time.
							m_endUnitNo = (int)m_MuiVesInfo.FindUnit( (long)(m_MuiVesInfo.StartPTS + (long)endTime), MUIFrameType.FR_UNKNOWN, 90000L );
							if( (int)(m_MuiVesInfo.GetUnitInfo( m_endUnitNo ).Type) != 0xff )
							{
								// オフセットを含む Unit
							    UnitInfo		unitInfoEnd	= new UnitInfo();

								if ( muiXuiVesInfo.GetHeadMuiUnitInGopFromActualPts( endTime, ref unitInfoEnd ).IsResultSuccess == false )
								{
									string.Format( "Failed to create partial aumap File(duration is invalid). {0}", m_esInfo.GetEsFilePath() );
									return -1;
								}

								m_endUnitNo	= (int)m_MuiVesInfo.FindUnit(unitInfoEnd.PTS, MUIFrameType.FR_UNKNOWN, 90000L );
							}
						}
						else
						{
							MUIFrameType	framType;
							if ( m_MuiVesInfo.Type == MUIESType.AVC  ||
								 m_MuiVesInfo.Type == MUIESType.AVC  ||
								 m_MuiVesInfo.Type == MUIESType.AVC )
							{
								framType = MUIFrameType.FR_I;
							}
							else
							{
								framType = MUIFrameType.FR_UNKNOWN;
							}
							// 開始UNIT番号を取得
							ulong		startTime	= streamTimeInf.Offset;
							ulong		endTime		= streamTimeInf.Offset + streamTimeInf.Duration;
							m_startUnitNo 	= (int) m_MuiVesInfo.FindUnit( m_MuiVesInfo.StartPTS + (long)startTime, framType, 90000L );
							// 終了UNIT番号を取得
							m_endUnitNo		= (int) m_MuiVesInfo.FindUnit( m_MuiVesInfo.StartPTS + (long)endTime, framType, 90000L );
						}
						MUIUnitInfo	eachUnitInfo = null;
						// Walks the units before the start with the same previous-size rule as
						// GetFine_*. For start 2 with sizes 500 and 300, this leaves offset 500
						// and previous size 300, so the next call records 800.
						for ( int i = 0; i < m_startUnitNo; i++)
						{
							eachUnitInfo = m_MuiVesInfo.GetVirtualUnitInfo( i );
							
							m_AUoffset += m_prevUnitDataSize;
							m_prevUnitDataSize = (ulong)eachUnitInfo.Size;
						}
					}
					else
					{
						// 全領域指定
						m_startUnitNo		= 0;
						// Without an offset, the range is the whole stream.
						m_endUnitNo			= m_MuiVesInfo.UnitCount - 1;
					}
					// The range is inclusive, so start 10 and end 19 give 10 units.
					m_numberOfUnits = m_endUnitNo - m_startUnitNo + 1;
					if( m_startUnitNo == 0 )
					{
						m_unitNo = -1;
					}
					else
					{
						m_unitNo = m_startUnitNo - 1;
					}
				}
				else
				{
					// Non-video, non-audio streams are read from the given MUI path rather than
					// the asset path.
					using ( FileStream fs = new FileStream( muiFilePath, FileMode.Open, FileAccess.Read, FileShare.Read ) )
					{
						MuiManager muiManager = new MuiManager();
						m_numberOfUnits = muiManager.LoadMUI_First( fs, 0 ) - 1;
						muiManager = null;

						fs.Seek( 0, SeekOrigin.Begin );

						using ( BinaryReader reader = new BinaryReader( fs ) )
						{
							byte[] contentLoadBuffer = reader.ReadBytes( (int)fs.Length );
							m_MuiManager.Load( contentLoadBuffer, 0, (int)fs.Length );
						}
					}
				}
			}
			catch
			{
				LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "FailedInReadingOfAVESFileOrAnMUIFile", m_asset.FilePath);
				return -1;
			}
			return m_numberOfUnits;
		}

		/// <summary>
		/// 全アセットのFine, Coarseデータを生成
		/// </summary>
		/// <returns>アイテムが存在するかどうか</returns>
		public bool ExecuteNext_forOffset()
		{
			// Follows ExecuteNext but differs in three ways: it does not add the time information
			// offset, it adds the clip offset to video PTS, and it shifts PTS to the presentation
			// start time.
			bool			returnvalue		= true;
			bool			isTerminate		= false;
			
			byte[]			fineTable		= new byte[m_FineTableSize];
			CBitAccess		fineTable_bitAccess	= new CBitAccess( fineTable );
			
			ulong			pts				= 0;
			ulong			dataSize		= 0;
			
			m_count++;
			// ObjectTypeにより分岐
			if ( m_objectType == ObjectType.Video )
			{
				returnvalue = GetFine_Video( fineTable_bitAccess, ref pts, ref dataSize, ref isTerminate );

				// クリップのオフセットplaylistの場合
				ClipStreamInfo.StreamTimeInf streamTimeInf	= m_esInfo.ClipTimeInf;
				// Only video gets the clip offset added here.
				if ( streamTimeInf.Offset != 0 )
				{
					// コマンドラインで指定された開始位置より小さい値が返ってくるので、オフセット時間を加算する
					pts							+= streamTimeInf.Offset;
				}
			}
			else if ( m_objectType == ObjectType.Audio )
			{
				returnvalue = GetFine_Audio( fineTable_bitAccess, ref pts, ref dataSize, ref isTerminate );
			}
			else
			{
				returnvalue = GetFine_Else( fineTable_bitAccess, ref pts, ref dataSize, ref isTerminate );
			}

			if( returnvalue == false )
			{
				return returnvalue;
			}

			if ( m_presentation_start_time != 0 )
			{
				if ( m_count == 1 )
				{
					// The first call fixes the shift so the first PTS equals the presentation
					// start time. With a start of 2000 and a first PTS of 5000 the shift is -3000,
					// and adding it as a ulong wraps, so a later PTS of 5100 becomes 2100.
					m_adjustTime		= (long)( (long) m_presentation_start_time - (long) pts );
				}

				pts						+= (ulong) m_adjustTime;
			}

			if ( m_count == 1 )
			{
				// The first entry's PTS, after any shift, is reported back as the stream's top
				// PTS.
				m_esInfo.SetEsTopPTS( pts );
			}
			
			// are_flag
			if ( isTerminate )
			{
				fineTable_bitAccess.SetValue( 0x7, 3 );
				fineTable_bitAccess.SetValue( 0x0, 1 );
			}

			// 予約ビットの設定
			fineTable_bitAccess.SetValue( 0, 3 );

			// Coarse POUからPTSの33ビットを取り出す
			ulong			ptsOfCoarse		= ( pts & 0x0001fff80000 ) >> 19;
			ulong			ptsOfFine		= ( pts & 0x0000000ffe00 ) >> 9;
			fineTable_bitAccess.SetValue( ptsOfFine, 11 );
			fineTable_bitAccess.SetValue( m_AUoffset & 0x3fffff, 22 );
			
			// set value of fine table
			fineTable_bitAccess.SetValue( dataSize, 32 );
			m_AU_map.fine_entry.Add( fineTable );
			m_AU_map.number_of_fine_entries++;

			//////////////////////////////////////

			ulong			coarseOffset	= m_AUoffset & 0x000fffc00000;

			// The coarse entry rule and the offset stepping below are the same as in ExecuteNext.
			if( m_Save_PTS_of_coarse != ptsOfCoarse		||
			    m_Save_offset_of_coarse != coarseOffset )
			{
				byte[]			coarseTable		= new byte[m_FineTableSize];
				CBitAccess		coarseTable_bitAccess	= new CBitAccess( coarseTable );
				
				coarseTable_bitAccess.SetValue( (uint)m_fine_id, 22 );
				coarseTable_bitAccess.SetValue( ptsOfCoarse, 14 );
				coarseTable_bitAccess.SetValue( m_AUoffset, 36 );
				
				m_AU_map.coarse_entry.Add( coarseTable );

				if( m_Save_PTS_of_coarse != ptsOfCoarse )
				{
					m_Save_PTS_of_coarse	= ptsOfCoarse;
				}
				if( m_Save_offset_of_coarse != coarseOffset )
				{
					m_Save_offset_of_coarse	= coarseOffset;
				}
				m_AU_map.number_of_coarse_entries++;
			}
			// is_terminate フラグがONなら処理終了
			if( isTerminate )
			{
				return false;
			}
			m_fine_id++;
			
			// 次のオフセット値取得用に、前回のデータサイズを保持する
			m_prevUnitDataSize	= dataSize;
			// 次のオフセット値をセット
			if ( m_objectType == ObjectType.WavPcmMono        ||
				m_objectType == ObjectType.WavPcmStereo   ||
				m_objectType == ObjectType.MpegAudio        ||
				m_objectType == ObjectType.Audio && m_count == m_numberOfUnits-1 )
			{
				m_AUoffset	+= dataSize;
			}
			return true;
		}
/***** Added for ComboDisc Output [End] *****/
		/// <summary>
		/// 次に読み込むMUI情報を取得する
		/// </summary>
		/// <returns>MUI情報</returns>
		private MuiManager.MuiItems GetMuiItem()
		{
			// The first call takes the list head's pNext, so the head node itself is never
			// returned.
			if ( m_currentMuiItem == null )
			{
				m_currentMuiItem = m_MuiManager.MuiItemList.pNext;
			}
			else
			{
				m_currentMuiItem = m_currentMuiItem.pNext;
			}
			
			return m_currentMuiItem;
		}
		
		/// <summary>
		/// AU_map出力
		/// </summary>
		/// <param name="au_mapFilePath">出力先ファイルパス</param>
		/// <returns>処理結果</returns>
		public bool Writer( string au_mapFilePath )
		{
			// メニュー用の output ファイル
			FileStream		fs2				= new FileStream( au_mapFilePath, FileMode.Create );
			// FileMode.Create overwrites any existing file. Write errors are not caught, so the
			// method returns true only when it completes.
			BinaryWriter	writer			= new BinaryWriter( fs2 );
			
			// header
			writer.Write( m_AU_map.header.symbol );					// symbol
		    writer.Write( m_AU_map.header.file_type );				// file_type
		    writer.Write( m_AU_map.header.version );				// version

			// base data
			byte[]		base_Data		= new byte[m_BaseDataSize];
			CBitAccess	base_Data_bitAccess	= new CBitAccess( base_Data );

			// Field widths 8 + 16 + 22 + 2 + 32 make the 80 bits of m_BaseDataSize;
			// fine_table_start_offset starts at byte 16, which is where AuMapAnalyze reads it.
			base_Data_bitAccess.SetValue( m_AU_map.stream_coding_type, 8 );						// stream_coding_type
			base_Data_bitAccess.SetValue( m_AU_map.number_of_coarse_entries, 16 );				// number_of_coarse_entries
			base_Data_bitAccess.SetValue( m_AU_map.number_of_fine_entries, 22 );				// number_of_fine_entries
			base_Data_bitAccess.SetValue( 0, 2 );												// reserved1
			// The fine table starts after the header, the base data and all coarse entries; three
			// coarse entries give 10 + 27 + 10 = 47.
			m_AU_map.fine_table_start_offset = (uint)( m_HeaderSize + ( m_CoarseTableSize * m_AU_map.coarse_entry.Count ) + m_BaseDataSize );
			base_Data_bitAccess.SetValue( m_AU_map.fine_table_start_offset, 32 );				// fine_table_start_offset
		    writer.Write( base_Data );

			// Coarse Table
			for( int i = 0; i < m_AU_map.coarse_entry.Count; i++ )
			{
				// Entries are written in the order they were added, with no sorting.
				writer.Write( (byte[])m_AU_map.coarse_entry[i] );
			}

			// Fine Table
			for( int i = 0; i < m_AU_map.fine_entry.Count; i++ )
			{
				writer.Write( (byte[])m_AU_map.fine_entry[i] );
			}
			
			writer.Close();
			fs2.Close();
			return true;
		}
	}
}
