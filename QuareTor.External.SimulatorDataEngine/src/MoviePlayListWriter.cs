/*
 * Builds a Blu-ray movie playlist (.mpls) file for one PlayList in an in-memory buffer and flushes
 * it to the writer opened by the base class. Write first runs a sizing pass: SetAutoCalcValue and
 * the CalcSize_ methods add up each section's length in bits, cache PlayItem and STN_table sizes
 * by PlayItem ID, and store the byte start addresses of the PlayList, PlayListMark and
 * ExtensionData sections. The writing pass, Write_mpls and the other Write_ methods, then emits
 * the header, AppInfoPlayList, PlayList, PlayListMark and ExtensionData in that order. Each length
 * field is taken from the same size methods, so both passes must describe the same layout. Fields
 * are written big-endian through the SetInteger overloads into m_buff, and WriteBuff flushes and
 * rewinds it at section boundaries.
 */
using System;
using System.Collections;
using QuareTor.Common.Exceptions;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Common;

namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// BDビデオ PlayListファイルのマスタ書き出し処理と
	/// BDシミュレータ用表示プレイリストファイルの書き出し処理を担う
	/// </summary>
	public class MoviePlayListWriter : WriterBase
	{
		/// <summary>
		/// Every SIZEOF_ and MIN_SIZEOF_ constant counts bits, not bytes. Sums are turned into byte
		/// counts with &gt;&gt; 3 or / 8, so each must stay a multiple of 8. For example, 40 bits
		/// hold the five digits of a clip name and 32 bits hold the four characters of
		/// CLIP_CODEC_IDENTIFIER.
		/// </summary>
		private const uint SIZEOF_TYPE_INDICATOR = 32;
		private const uint SIZEOF_VERSION_NUMBER = 32;
		private const uint SIZEOF_CLIP_INFORMATION_FILE_NAME = 40;
		private const uint SIZEOF_CLIP_CODEC_IDENTIFIER = 32;
		private const uint SIZEOF_LANGUAGE_CODE = 24;
		private const uint SIZEOF_MPL_UO_MASK_TABLE = 64;
		/// <summary>
		/// 144 bits = 18 bytes: the 4-byte value Write_AppInfoPlayList writes first, plus the 14
		/// bytes that follow it.
		/// </summary>
		private const uint SIZEOF_MPL_APPINFOPLAYLIST = 144;
		/// <summary>
		/// Bits from the start of the file to the end of AppInfoPlayList: 32 + 32 + 96 + 160 + 144
		/// = 464 bits, so the PlayList section begins at byte 58. The 160 bits are the ten zero
		/// words from SetPaddingWord(10), and VERSION_NUMBER is counted as 32 bits.
		/// </summary>
		private const uint SIZEOF_HEADER = SIZEOF_TYPE_INDICATOR + SIZEOF_VERSION_NUMBER + 
			32 * 3 +	// playlist_start_address + 
						// playListMark_start_address + 
						// extensionData_start_address
			16 * 10 +	// 未定義領域
			SIZEOF_MPL_APPINFOPLAYLIST;
		/// <summary>
		/// Fixed part of the PlayList section: a 4-byte length, a reserved ushort, the PlayItem
		/// count and the SubPath count, 10 bytes in all.
		/// </summary>
		private const uint MIN_SIZEOF_MPL_PLAYLIST = 32 + 32 + 16;
		/// <summary>
		/// 34 bytes for the fields Write_PlayItem writes before any multi-angle entries.
		/// CalcSize_PlayItem adds the angle entries and the STN_table on top.
		/// </summary>
		private const uint MIN_SIZEOF_MPL_PLAYITEM = 272;		// 可変(マルチアングル、STN_table)
		private const uint MIN_SIZEOF_MPL_MULTICLIP_ENTRIES = 16;
		/// <summary>
		/// One clip reference: the five-digit clip name, the codec identifier and one STC id byte,
		/// 10 bytes.
		/// </summary>
		private const uint SIZEOF_MPL_CLIP = SIZEOF_CLIP_INFORMATION_FILE_NAME + SIZEOF_CLIP_CODEC_IDENTIFIER + 8;
		/// <summary>
		/// Fixed STN_table part written before its streams: length, reserved ushort, seven count
		/// bytes and five zero bytes, 16 bytes.
		/// </summary>
		private const uint MIN_SIZEOF_MPL_STN_TABLE = 128;
		/// <summary>
		/// Matches Write_Stream_entry: the length byte 9, a type byte and 8 more bytes in each of
		/// its three entry layouts.
		/// </summary>
		private const uint SIZEOF_MPL_STREAM_ENTRY = 80;
		/// <summary>
		/// The length byte and coding type byte that open every attribute block. Each type-specific
		/// part adds 4 bytes, so one stream costs 80 + 16 + 32 = 128 bits (16 bytes).
		/// </summary>
		private const uint MIN_SIZEOF_MPL_STREAM_ATTRIBUTE = 8 * 2;
		private const uint SIZEOF_MPL_STREAM_ATTRIBUTE_VIDEO =  32;
		private const uint SIZEOF_MPL_STREAM_ATTRIBUTE_AUDIO =  32;
		private const uint SIZEOF_MPL_STREAM_ATTRIBUTE_PG =  32;
		private const uint SIZEOF_MPL_STREAM_ATTRIBUTE_TEXTST =  32;
		private const uint SIZEOF_MPL_STREAM_ATTRIBUTE_IG =  32;
		/// <summary>
		/// Fixed SubPath part in Write_SubPath: 4-byte length, reserved byte, type byte, repeat
		/// ushort, reserved byte and SubPlayItem count, 10 bytes.
		/// </summary>
		private const uint MIN_SIZEOF_MPL_SUBPATH = SIZEOF_TYPE_INDICATOR * 2 + 16;
		private const uint MIN_SIZEOF_MPL_SUBPLAYITEM = 240;	// 可変
		/// <summary>
		/// A 4-byte length and a 2-byte mark count. Each mark then adds SIZEOF_MPL_PLMARK, 14
		/// bytes.
		/// </summary>
		private const uint MIN_SIZEOF_MPL_PLAYLISTMARK = SIZEOF_TYPE_INDICATOR + 16;
		private const uint SIZEOF_MPL_PLMARK = 112;
		/// <summary>
		/// 192 bits: the 4-byte ExtensionData length plus 20 bytes of fixed fields.
		/// CalsSize_ExtensionData subtracts the length field's own 32 bits.
		/// </summary>
		private const uint MIN_SIZEOF_EXTENSIONDATA = SIZEOF_TYPE_INDICATOR + 32 * 2 + 32 * 3;
		private const uint SIZEOF_EXT_DATA_ENTRY = 32 * 3;
		/// <summary>
		/// Start of the PiP metadata: a 4-byte length and a 2-byte block header count.
		/// </summary>
		private const uint MIN_SIZEOF_PIP_METADATA = 32 + 16;
		/// <summary>
		/// One block header as Write_PipMetaDataBlockHeader writes it: 14 bytes.
		/// </summary>
		private const uint SIZEOF_PIP_METADATA_BLOCK_HEADER = 16 * 5 + 32;
		/// <summary>
		/// One block data entry: a 4-byte time stamp plus a 4-byte packed position and scale value.
		/// </summary>
		private const uint SIZEOF_PIP_METADATA_ENTRY = 32 * 2;
		private const uint SIZEOF_PIP_COMPOSITION_METADATA = 32;
		
		/// <summary>
		/// The four bytes written first in the file, matching the 32 bits of SIZEOF_TYPE_INDICATOR.
		/// </summary>
		private byte[] TYPE_INNDICATOR = { (byte)'M', (byte)'P', (byte)'L', (byte)'S' };
		private string CLIP_CODEC_IDENTIFIER = "M2TS";
		
		/// <summary>
		/// 表示プレイリストのバッファサイズ
		/// </summary>
		private const uint PLAYLIST_BUFF_SIZE = 1 * 1024 * 100;

		/// <summary>
		/// mpls ファイル ヘッダ部の LoopPadding Word 
		/// </summary>
		private const uint NUMBEROF_LOOP_PADDING_WORD = 0;

		/// <summary>
		/// mpls ファイル ごとに固有の値
		/// </summary>
		private const ushort ID1_PIP_METADATA = 0x0001;
		/// <summary>
		/// Write_ExtensionData writes both identifiers back to back, ahead of the PiP metadata.
		/// </summary>
		private const ushort ID2_PIP_METADATA = 0x0001;

		/// <summary>
		/// SimulationAsset クラスのmpls書き出し用メソッドへのインスタンス
		/// </summary>
		private SimulationAsset m_simulationAsset = null;

		/// <summary>
		/// PlayList クラスのインスタンス
		/// </summary>
		private QuareTor.Objects.BD.PlayList m_playList = null;

		/// <summary>
		/// バッファとして使用する配列
		/// </summary>
		private byte[] m_buff = null;

		/// <summary>
		/// 配列上で次に設定されている値がある位置
		/// </summary>
		private uint m_buffOffset = 0;
		
		/// <summary>
		/// Byte offsets from the start of the file. SetAutoCalcValue fills them and Write_mpls
		/// writes them into the header, so they are stale until SetAutoCalcValue has run.
		/// </summary>
		private uint m_playList_start_address = 0;
		
		private uint m_extensionData_start_address = 0;
		
		private uint m_playListMark_start_address = 0;

		/// <summary>
		/// Byte count of the PlayList section after its own 4-byte length field, set as a side
		/// effect of CalcSize_PlayList.
		/// </summary>
		private uint m_length_playList = 0;

		/// <summary>
		/// Size caches in bits, keyed by PlayItem ID. The write pass asks for each size again and
		/// gets the value computed in SetAutoCalcValue. Entries are never removed, so they last for
		/// the life of this writer and carry over into later Write calls.
		/// </summary>
		private SortedList m_LengthTable_PlayItem = null;
		private SortedList m_LengthTable_STNTable = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="simulationAsset">SimulationAsset クラスのインスタンス</param>
		public MoviePlayListWriter( SimulationAsset simulationAsset )
		{
			m_simulationAsset = simulationAsset;
			// One buffer of 1 * 1024 * 100 = 102400 bytes is reused for the whole file. Everything
			// set between two WriteBuff calls must fit, or the array access throws.
			m_buff = new byte[PLAYLIST_BUFF_SIZE];
			m_LengthTable_PlayItem = new SortedList();
			m_LengthTable_STNTable = new SortedList();
		}

		/// <summary>
		/// 表示プレイリストファイル作成の起動
		/// </summary>
		/// <param name="outputPath">表示プレイリストファイルの出力先パス</param>
		/// <param name="playList">プレイリスト</param>
		public void Write( string outputPath, QuareTor.Objects.BD.PlayList playList )
		{
			m_playList = playList;

			// Drops any bytes an earlier failed call left pending, so the new file starts at
			// offset 0.
			m_buffOffset = 0;

			try
			{
				// The file name is the BDID padded to five digits; for example BDID 12 gives
				// 00012.mpls under outputPath.
				Open(outputPath + "\\" + m_playList.BDID.ToString("00000") + ".mpls");

				// 自動計算フィールドの計算
				SetAutoCalcValue();

				// mpls ファイルの作成
				Write_mpls();

				Close();
			}
			catch( Exception ex )
			{
				// Close also runs when any step throws, before the exception propagates.
				Close();
				throw ex;
			}
		}

		/// <summary>
		/// 自動計算フィールドの計算
		/// </summary>
		private void SetAutoCalcValue()
		{
			// Must run before Write_mpls, whose header writes these addresses first. Trace: 464
			// header bits, a 480-bit PlayList and a 48-bit mark section give addresses 58, (464 +
			// 480) >> 3 = 118 and (944 + 48) >> 3 = 124.
			uint tmp = SIZEOF_HEADER;

			m_playList_start_address = tmp >> 3;

			tmp += CalcSize_PlayList();
			m_playListMark_start_address = tmp >> 3;

			tmp += CalcSize_PlayListMark();
			m_extensionData_start_address = tmp >> 3;
		}

		/// <summary>
		/// PlayList の サイズを計算
		/// </summary>
		/// <returns>サイズ</returns>
		private uint CalcSize_PlayList()
		{
			uint size = MIN_SIZEOF_MPL_PLAYLIST;

			for( int i = 0; i < m_playList.Number_of_PlayItems; i++ )
			{
				size += CalcSize_PlayItem( m_playList.GetPlayItemByIdx( i ) );
			}
			for( int i = 0; i < m_playList.Number_of_SubPaths; i++ )
			{
				size += CalcSize_SubPath( m_playList.GetSubPathByIdx( i ) );
			}

			// The length field excludes its own 32 bits. One PlayItem with an empty STN_table
			// gives 80 + 272 + 128 = 480 bits, so (480 - 32) >> 3 = 56 bytes.
			m_length_playList = ( size - 32 ) >> 3;

			return( size );
		}

		/// <summary>
		/// PlayItem の サイズを計算
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		/// <returns>サイズ</returns>
		private uint CalcSize_PlayItem( QuareTor.Objects.BD.PlayItem playItem )
		{
			// A cached size is returned as is, so two PlayItems with the same ID both get the size
			// of the first one computed.
			if (m_LengthTable_PlayItem.Contains(playItem.ID))
			{
				return (uint)(m_LengthTable_PlayItem[playItem.ID]);
			}
			
			uint size = MIN_SIZEOF_MPL_PLAYITEM;

			// Angle entries count only when the item is multi-angle with at least one angle, the
			// same test Write_PlayItem applies. For example, 2 angles add 16 + 2 * 80 = 176 bits.
			if( playItem.Is_multi_angle && playItem.Number_of_angles >= 1 )
			{
				size += MIN_SIZEOF_MPL_MULTICLIP_ENTRIES;
				size += playItem.Number_of_angles * SIZEOF_MPL_CLIP;
			}

			size += CalcSize_STN_table(playItem);
			
			m_LengthTable_PlayItem.Add(playItem.ID, size);
			
			return( size );
		}

		/// <summary>
		/// STN_table の サイズを計算
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		/// <returns>サイズ</returns>
		private uint CalcSize_STN_table( QuareTor.Objects.BD.PlayItem playItem )
		{
			if (m_LengthTable_STNTable.Contains(playItem.ID))
			{
				return (uint)(m_LengthTable_STNTable[playItem.ID]);
			}

			QuareTor.Objects.BD.PlayItem.STN_table stn_table = playItem.GetSTN_table;
			uint size = MIN_SIZEOF_MPL_STN_TABLE;

			// Each primary stream costs a fixed 128 bits, so for example 2 audio streams add 256.
			size += stn_table.Number_of_video_stream_entries * ( SIZEOF_MPL_STREAM_ENTRY + MIN_SIZEOF_MPL_STREAM_ATTRIBUTE + SIZEOF_MPL_STREAM_ATTRIBUTE_VIDEO );
			size += stn_table.Number_of_primary_audio_stream_entries * ( SIZEOF_MPL_STREAM_ENTRY + MIN_SIZEOF_MPL_STREAM_ATTRIBUTE + SIZEOF_MPL_STREAM_ATTRIBUTE_AUDIO );
			size += stn_table.Number_of_PG_textST_stream_entries * ( SIZEOF_MPL_STREAM_ENTRY + MIN_SIZEOF_MPL_STREAM_ATTRIBUTE + SIZEOF_MPL_STREAM_ATTRIBUTE_PG );
			size += stn_table.Number_of_IG_stream_entries * ( SIZEOF_MPL_STREAM_ENTRY + MIN_SIZEOF_MPL_STREAM_ATTRIBUTE + SIZEOF_MPL_STREAM_ATTRIBUTE_IG );
			
			// セカンダリオーディオ
			for( int i = 0; i < stn_table.Number_of_secondary_audio_stream_entries; i++ )
			{
				size += SIZEOF_MPL_STREAM_ENTRY + MIN_SIZEOF_MPL_STREAM_ATTRIBUTE + SIZEOF_MPL_STREAM_ATTRIBUTE_AUDIO;

				QuareTor.Objects.BD.PlayItemStreamInf_SecAudio secAudio = (QuareTor.Objects.BD.PlayItemStreamInf_SecAudio)stn_table.GetSecondaryAudioStream(i);

				// Adds a count byte, a reserved byte and one byte per primary audio reference,
				// padded to an even byte count as Write_SecondaryAudioStream does. For example, 3
				// references give 16 + 24 + 8 = 48 bits.
				size += (uint)(16 + secAudio.CombInfoPriAudio.Number_of_primary_audio_ref_entries * 8);

				if (secAudio.CombInfoPriAudio.Number_of_primary_audio_ref_entries % 2 != 0)
				{
					size += 8;		// パディング
				}
			}
			
			// セカンダリビデオ
			for( int i = 0; i < stn_table.Number_of_secondary_video_stream_entries; i++ )
			{
				size += SIZEOF_MPL_STREAM_ENTRY + MIN_SIZEOF_MPL_STREAM_ATTRIBUTE + SIZEOF_MPL_STREAM_ATTRIBUTE_VIDEO;

				QuareTor.Objects.BD.PlayItemStreamInf_SecVideo secVideo = (QuareTor.Objects.BD.PlayItemStreamInf_SecVideo)stn_table.GetSecondaryVideoStream(i);

				// Two reference lists follow each secondary video. Each is sized and padded like
				// the secondary audio list above, matching Write_SecondaryVideoStream.
				size += (uint)(16 + secVideo.CombInfoCombInfoPiPAudio.Number_of_secondary_audio_ref_entries * 8);
				
				if (secVideo.CombInfoCombInfoPiPAudio.Number_of_secondary_audio_ref_entries % 2 != 0)
				{
					size += 8;		// パディング
				}
				
				size += (uint)(16 + secVideo.CombInfoPiPTextST.Number_of_PG_textST_ref_entries_for_PiP * 8);

				if (secVideo.CombInfoPiPTextST.Number_of_PG_textST_ref_entries_for_PiP % 2 != 0)
				{
					size += 8;		// パディング
				}
			}
			
			m_LengthTable_STNTable.Add(playItem.ID, size);
			
			return( size );
		}

		/// <summary>
		/// SubPath の サイズを計算
		/// </summary>
		/// <param name="subPath">SubPath クラスのインスタンス</param>
		/// <returns>サイズ</returns>
		private uint CalcSize_SubPath( QuareTor.Objects.BD.SubPath subPath )
		{
			uint size = MIN_SIZEOF_MPL_SUBPATH;

			for( int i = 0; i < subPath.Number_of_SubPlayItems; i++ )
			{
				size += CalcSize_SubPlayItem( subPath.GetSubPlayItemByIdx( i ) );
			}

			return( size );
		}

		/// <summary>
		/// SubPlayItem の サイズを計算
		/// </summary>
		/// <param name="subPlayItem">SubPlayItem クラスのインスタンス</param>
		/// <returns>サイズ</returns>
		private uint CalcSize_SubPlayItem( QuareTor.Objects.BD.SubPlayItem subPlayItem )
		{
			uint size = MIN_SIZEOF_MPL_SUBPLAYITEM;

			// The SubPlayItem's own clip is already in the 240-bit fixed part, so only
			// Number_of_Clip_entries - 1 extra clips are added. For example, 3 entries give 240 +
			// 16 + 160 = 416 bits.
			if( subPlayItem.IsMultiClipEntries )
			{
				// Is_MultiClipEntries == 1 は selected_orthogonal_stream_ref_entries であるが
				// オルタネートアングルはありえないので考えなくてよし
				size += MIN_SIZEOF_MPL_MULTICLIP_ENTRIES;
					//現在はサポートしていない 
				size += (uint)(( subPlayItem.Number_of_Clip_entries - 1 ) * SIZEOF_MPL_CLIP);
			}

			return( size );
		}

		/// <summary>
		/// PlayListMark の サイズを計算
		/// </summary>
		/// <returns>サイズ</returns>
		private uint CalcSize_PlayListMark()
		{
			uint size = MIN_SIZEOF_MPL_PLAYLISTMARK;

			// For example, 3 marks give 48 + 3 * 112 = 384 bits.
			size += (uint)(m_playList.Number_of_PlayList_marks * SIZEOF_MPL_PLMARK);

			return( size );
		}

		#region mpls ファイルの作成
		/// <summary>
		/// mpls ファイルの作成
		/// </summary>
		private void Write_mpls()
		{
			// Header fields in file order. Together with AppInfoPlayList they must total
			// SIZEOF_HEADER, or the start addresses computed earlier point at the wrong bytes.
			SetByteArray( TYPE_INNDICATOR );							//MPLS
			SetByteArray( VERSION_NUMBER );
			SetInteger( m_playList_start_address );
			SetInteger( m_playListMark_start_address );					//Write Start address
			SetInteger( m_extensionData_start_address );				//Write Start address
			// Ten zero 16-bit words: the 160-bit gap counted in SIZEOF_HEADER.
			SetPaddingWord( 10 );			// ueserdefined

			// Sections go out in the same order their sizes were added up in SetAutoCalcValue.
			Write_AppInfoPlayList();
			Write_PlayList();
			Write_PlayListMark();
			Write_ExtensionData();
		}

		private void Write_AppInfoPlayList()
		{
			// With the reserved-ushort branch, the fields written after this value add up to 1 + 1
			// + 2 + 8 + 2 = 14 bytes.
			SetInteger( (uint)14 );
			SetInteger( (byte)0 );
			SetInteger( (byte)m_playList.PlayList_playback_type );
			// Playback_count is written only for Random and Shuffle playback. Other types get a
			// zero ushort in the same slot.
			if (m_playList.PlayList_playback_type == QuareTor.Objects.BD.PlayListPlaybackType.Random || m_playList.PlayList_playback_type == QuareTor.Objects.BD.PlayListPlaybackType.Shuffle)
			{
				SetInteger(m_playList.Playback_count);
			}
			else
			{
				SetInteger((ushort)0); //reserved
			}
			// Only the bits set in the mask constant are kept from the UO mask value; the same
			// mask is applied per PlayItem.
			SetInteger( (ulong)( m_playList.UO_mask_table_value & 0x3DBFFDFF40000000UL ) );

			// Three flags packed into the top of a 16-bit word: random access in bit 15, audio mix
			// in bit 14 and lossless bypass in bit 13.
			ushort v = (ushort)( ( (int)m_playList.PlayList_random_access_flag << 15 ) | ( (int)m_playList.PlayList_audio_mix_app_flag << 14 ) | ( (int)m_playList.PlayList_lossless_may_bypass_mixer_flag << 13 ) );
			SetInteger( v );

			// NUMBEROF_LOOP_PADDING_WORD is 0, so this call writes no bytes.
			SetPaddingWord();	//BDAV OnlyだけどPadding確定なのでそのまま

			// Flushes the header and AppInfoPlayList together.
			WriteBuff();
		}

		private void Write_PlayList()
		{
			// This is the value CalcSize_PlayList computed during SetAutoCalcValue.
			SetInteger( (uint)m_length_playList );
			SetInteger( (ushort)0 );
			SetInteger( (ushort)m_playList.Number_of_PlayItems );
			SetInteger( (ushort)m_playList.Number_of_SubPaths );

			for( int i = 0; i < m_playList.Number_of_PlayItems; i++ )
			{
				Write_PlayItem( m_playList.GetPlayItemByIdx( i ) );
			}

			for( int i = 0; i < m_playList.Number_of_SubPaths; i++ )
			{
				Write_SubPath( m_playList.GetSubPathByIdx( i ) );
			}

			// Writes nothing, and this method never calls WriteBuff. The PlayList count fields
			// stay in m_buff and reach the file with the first PlayItem's flush, so byte order is
			// kept.
			SetPaddingWord();	//BDAV OnlyだけどPadding確定なのでそのまま
		}

		/// <summary>
		/// PlayItem の 書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		private void Write_PlayItem( QuareTor.Objects.BD.PlayItem playItem )
		{ 
			uint length = CalcSize_PlayItem(playItem);
			// Counts the bytes after this 2-byte field. For example, 400 bits give (400 - 16) / 8
			// = 48.
			SetInteger( (ushort)( ( length - 16 ) / 8 ) );

			// GetItemClipInfo also marks the clip as referred.
			QuareTor.Objects.BD.ClipInfo clipInfo = GetItemClipInfo(playItem);
				// Main Clip が切り替わらないマルチアングルはありえないので無視

			SetString(clipInfo.BDID.ToString("00000"));
			SetString( this.CLIP_CODEC_IDENTIFIER );

			ushort item = 0;

			bool isMultiAngle = playItem.Is_multi_angle;
			if (playItem.Number_of_angles < 1)
				isMultiAngle = false;

			// Bit 4 flags multi-angle and the low four bits carry the connection condition. For
			// example, condition 5 with angles gives 16 | 5 = 21.
			if (isMultiAngle)
			{
				item
					= (ushort)(16 | ( (int)playItem.Connection_condition & 15 ));
			}
			else
			{
				item
					= (ushort)((int)playItem.Connection_condition & 15);
			}
			
			SetInteger( item );
			SetInteger( (byte)playItem.Ref_to_STC_id );
			SetInteger( playItem.IN_time );
			SetInteger( playItem.OUT_time );
			SetInteger( (ulong)( playItem.UO_mask_table_value & 0x3DBFFDFF40000000UL ) );
			// Prohibited random access sets only the top bit of this byte.
			if( playItem.PlayItem_random_access_flag == QuareTor.Objects.BD.Mask.Prohibited )
			{
				SetInteger( (byte)0x80 );		// '10000000'b，Seamless Video Angle Change In Connection Conditionの機能は未サポート
			}
			else
			{
				SetInteger( (byte)0x00 );		// '00000000'b
			}
			SetInteger( (byte)(int)playItem.Still_mode );
			// The still time is written only for a finite still. Otherwise the slot holds a zero
			// ushort.
			if( playItem.Still_mode == QuareTor.Objects.BD.StillMode.StillFinitDuration )
			{
				SetInteger( playItem.Still_time );
			}
			else
			{
				SetInteger( (ushort)0 );
			}

			if( isMultiAngle )
			{
				Write_Multi_Clip_Entries( playItem );
			}

			Write_STN_table( playItem );

			WriteBuff();
		}

		/// <summary>
		/// プレイアイテムのマルチアングルクリップエントリーを書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		private void Write_Multi_Clip_Entries( QuareTor.Objects.BD.PlayItem playItem )
		{
			// The stored count is Number_of_angles + 1, while the loop below writes
			// Number_of_angles clip entries. This matches the 16 + Number_of_angles * 80 bits
			// counted in CalcSize_PlayItem.
			SetInteger( (byte)(playItem.Number_of_angles + 1) );

			byte v = 0;
			// Bit 1 needs seamless angle change, different audios and at least one angle. Bit 0
			// reflects seamless change alone.
			if (playItem.Number_of_angles != 0 && playItem.Is_seamless_angle_change && playItem.Is_different_audios ){
				v = (byte)2;
			}
			if( playItem.Is_seamless_angle_change )
			{
				v |= 1;
			}

			SetInteger( v );

			for( int i = 0; i < playItem.Number_of_angles; i++ )
			{
				QuareTor.Objects.BD.PlayItem.Angle playItemAngle = playItem.GetAngle( i );
				QuareTor.Objects.BD.ClipInfo clipInfo = GetItemClipInfo(playItemAngle);

				SetString( clipInfo.BDID.ToString("00000") );
				SetString( CLIP_CODEC_IDENTIFIER );
				SetInteger( (byte)playItemAngle.ref_to_STC_id );
			}
		}

		/// <summary>
		/// STN_table を書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		private void Write_STN_table( QuareTor.Objects.BD.PlayItem playItem )
		{
			QuareTor.Objects.BD.PlayItem.STN_table stn_table = playItem.GetSTN_table;

			// Uses the same cached size CalcSize_PlayItem used, minus the 16-bit length field, in
			// bytes.
			SetInteger( (ushort)( ( CalcSize_STN_table( playItem ) - 16 ) / 8 ) );
			SetInteger( (ushort)0 );
			SetInteger( (byte)stn_table.Number_of_video_stream_entries );
			SetInteger( (byte)stn_table.Number_of_primary_audio_stream_entries );
			SetInteger( (byte)stn_table.Number_of_Non_PiP_PG_textST_stream_entries );
			SetInteger( (byte)stn_table.Number_of_IG_stream_entries );
			SetInteger( (byte)stn_table.Number_of_secondary_audio_stream_entries );
			SetInteger( (byte)stn_table.Number_of_secondary_video_stream_entries );
			SetInteger( (byte)stn_table.Number_of_PiP_PG_textST_stream_ref_entries );
			// Five zero bytes complete the 16-byte fixed part.
			SetByteArray( new byte[5] );

			// Streams go out grouped by kind in this fixed order. The PiP reference lists sit
			// inside each secondary stream rather than in a group of their own.
			if( stn_table.Number_of_video_stream_entries != 0 )
			{
				Write_PrimaryVideoStream( playItem );
			}
			if( stn_table.Number_of_primary_audio_stream_entries != 0 )
			{
				Write_PrimaryAudioStream( playItem );
			}
			if( stn_table.Number_of_PG_textST_stream_entries != 0 )
			{
				Write_PGTextSTStream( playItem );
			}
			if( stn_table.Number_of_IG_stream_entries != 0 )
			{
				Write_IGStream( playItem );
			}
			if( stn_table.Number_of_secondary_audio_stream_entries != 0 )
			{
				Write_SecondaryAudioStream( playItem );
			}
			if( stn_table.Number_of_secondary_video_stream_entries != 0 )
			{
				Write_SecondaryVideoStream( playItem );
			}
		}

		/// <summary>
		/// プライマリビデオストリームエントリを書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		private void Write_PrimaryVideoStream( QuareTor.Objects.BD.PlayItem playItem )
		{
			QuareTor.Objects.BD.PlayItem.STN_table stn_table = playItem.GetSTN_table;

			for( int i = 0; i < stn_table.Number_of_video_stream_entries; i++ )
			{
				QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = stn_table.GetVideoStream(i);
				Write_VideoStream(playItem, playItemStreamInf);
			}
		}

		/// <summary>
		/// セカンダリビデオストリームエントリを書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		private void Write_SecondaryVideoStream( QuareTor.Objects.BD.PlayItem playItem )
		{
			QuareTor.Objects.BD.PlayItem.STN_table stn_table = playItem.GetSTN_table;

			for( int i = 0; i < stn_table.Number_of_secondary_video_stream_entries; i++ )
			{
				QuareTor.Objects.BD.PlayItemStreamInf_SecVideo playItemStreamInf
					= (QuareTor.Objects.BD.PlayItemStreamInf_SecVideo)playItem.GetSecondaryVideoStreamFromSTN_table( i );

				Write_VideoStream( playItem, playItemStreamInf );

				// Each secondary video is followed by its secondary audio reference list and then
				// its PiP PG/textST reference list, padded as CalcSize_STN_table counts them.
				QuareTor.Objects.BD.CombInfo_SecVideo_SecAudioForPiP combInfo = playItemStreamInf.CombInfoCombInfoPiPAudio;

				if( combInfo == null )
				{
					throw new InvalidDataException("SecondaryVideo CombInfo_SecVideo_SecAudioForPiP is not found(AssetID=" + playItemStreamInf.StreamID + ")");
				}

				SetInteger( (byte)combInfo.Number_of_secondary_audio_ref_entries );
				SetInteger( (byte)0 );
				for( int j = 0; j < combInfo.Number_of_secondary_audio_ref_entries; j++ )
				{
					// Only the low 8 bits of each reference id are written.
					ushort val = (ushort)combInfo.SecondaryAudioSreamIdRefArray[j];
					SetInteger( (byte)val );
				}
				// An odd count gets one zero byte, so the list stays an even number of bytes.
				if( combInfo.Number_of_secondary_audio_ref_entries % 2 != 0 )
				{
					SetInteger( (byte)0 );
				}

				QuareTor.Objects.BD.CombInfo_SecVideo_PGTextSTForPiP combInfo2 = playItemStreamInf.CombInfoPiPTextST;

				if( combInfo2 == null )
				{
					throw new InvalidDataException("SecondaryVideo comb_info_Secondary_video_PiP_PG_textST is not found(AssetID=" + playItemStreamInf.StreamID + ")");
				}

				SetInteger( (byte)combInfo2.Number_of_PG_textST_ref_entries_for_PiP );
				SetInteger( (byte)0 );
				for( int j = 0; j < combInfo2.Number_of_PG_textST_ref_entries_for_PiP; j++ )
				{
					ushort val = (ushort)combInfo2.PGTextSTIdRefForPiPArray[j];
					SetInteger( (byte)val );
				}
				if( combInfo2.Number_of_PG_textST_ref_entries_for_PiP % 2 != 0 )
				{
					SetInteger( (byte)0 );
				}
			}
		}

		/// <summary>
		/// ビデオストリームエントリを書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		/// <param name="streamInf">PlayItemStreamInf クラスのインスタンス</param>
		private void Write_VideoStream( QuareTor.Objects.BD.PlayItem playItem, QuareTor.Objects.BD.PlayItemStreamInf streamInf )
		{
			QuareTor.Objects.BD.StreamCodingType codingType = QuareTor.Objects.BD.StreamCodingType.Undefined;
			VideoFrameRate frameRate = ( VideoFrameRate.Rate_Unknown );
			VideoFormatCode format = ( VideoFormatCode )0;

			Write_Stream_entry(streamInf);

			// If no asset is found, DataNotFoundException is thrown after the stream entry has
			// already been buffered.
			VideoAsset asset = (VideoAsset)m_simulationAsset.GetStreamAsset(m_playList, playItem, streamInf);

			if (asset == null)
			{
				string exMessage = "Primary video asset not found (PlayItem ID=" + playItem.ID + ").";
				throw new DataNotFoundException(exMessage);
			}

			QuareTor.Common.ObjectType objectType = QuareTor.Common.ObjectType.Unknown;
			codingType = ESGroupInfo.GetStreamCodingType( asset, ref objectType );
			frameRate = asset.FrameRateCode;
			format = ( VideoFormatCode )ESGroupInfo.GetVideoFormat( asset );

			// Attribute length 5: the coding type byte plus the 4-byte packed value.
			SetInteger( (byte)0x05 );
			SetInteger( (byte)( ( int )codingType ) );

			// Format goes in bits 28-31 and frame rate in bits 24-27 of a 4-byte value; the low 24
			// bits stay zero.
			uint v = (uint)( ( ( int )format << 28 ) | ( ( int )frameRate << 24 ) );
			SetInteger( v );
		}

		/// <summary>
		/// プライマリオーディオストリームエントリを書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		private void Write_PrimaryAudioStream( QuareTor.Objects.BD.PlayItem playItem )
		{
			QuareTor.Objects.BD.PlayItem.STN_table stn_table = playItem.GetSTN_table;

			for( int i = 0; i < stn_table.Number_of_primary_audio_stream_entries; i++ )
			{
				QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = stn_table.GetPrimaryAudioStream( i );
				Write_AudioStream( playItem, playItemStreamInf );
			}
		}

		/// <summary>
		/// セカンダリオーディオストリームエントリを書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		private void Write_SecondaryAudioStream( QuareTor.Objects.BD.PlayItem playItem )
		{
			QuareTor.Objects.BD.PlayItem.STN_table stn_table = playItem.GetSTN_table;

			for( int i = 0; i < stn_table.Number_of_secondary_audio_stream_entries; i++ )
			{
				QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = stn_table.GetSecondaryAudioStream( i );
				Write_AudioStream( playItem, playItemStreamInf );

				// セカンダリオーディオのときのみ書き出し
				QuareTor.Objects.BD.PlayItemStreamInf_SecAudio stream = (QuareTor.Objects.BD.PlayItemStreamInf_SecAudio)playItemStreamInf;
				SetInteger( (byte)stream.CombInfoPriAudio.Number_of_primary_audio_ref_entries );
				SetInteger( (byte)0 );
				for( int j = 0; j < stream.CombInfoPriAudio.Number_of_primary_audio_ref_entries; j++ )
				{
					ushort val = (ushort)stream.CombInfoPriAudio.PrimaryAudioSreamIdRefArray[j];
					SetInteger( (byte)val );
				}
				if( stream.CombInfoPriAudio.Number_of_primary_audio_ref_entries % 2 != 0 )
				{
					SetInteger( (byte)0 );
				}
			}
		}

		/// <summary>
		/// オーディオストリームエントリを書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		/// <param name="streamInf">PlayItemStreamInf クラスのインスタンス</param>
		private void Write_AudioStream( QuareTor.Objects.BD.PlayItem playItem, QuareTor.Objects.BD.PlayItemStreamInf streamInf )
		{
			QuareTor.Objects.BD.StreamCodingType codingType = QuareTor.Objects.BD.StreamCodingType.DolbyAC3Audio;
			byte presentationType = 0;
			byte samplingFrequency = 0;
			
			// Used when the asset's LanguageCode is null or not exactly three characters.
			string language = "jpn";

			Write_Stream_entry(streamInf);

			AudioAsset asset = (AudioAsset)m_simulationAsset.GetStreamAsset(m_playList, playItem, streamInf);

			if (asset == null)
			{
				string exMessage = "Primary or secondary audio asset not found (PlayItem ID=" + playItem.ID + ").";
				throw new DataNotFoundException(exMessage);
			}

			QuareTor.Common.ObjectType objectType = QuareTor.Common.ObjectType.Unknown;
			codingType = ESGroupInfo.GetStreamCodingType(asset, ref objectType);
			presentationType = ESGroupInfo.GetAudioPresentationType(asset);
			samplingFrequency = ESGroupInfo.ConvertSamplingFrequency(asset);

			if (asset.LanguageCode != null && asset.LanguageCode.Length == 3)
			{
				language = asset.LanguageCode;
			}
			
			SetInteger( (byte)0x05 );
			SetInteger( (byte)( (int)codingType ) );

			byte v = 0;
			// Presentation type fills the high nibble and sampling frequency the low nibble.
			v = (byte)((presentationType << 4) | (samplingFrequency));
			SetInteger( v );
			SetString( language );
		}

		/// <summary>
		/// PGテキストSTストリームエントリを書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		private void Write_PGTextSTStream( QuareTor.Objects.BD.PlayItem playItem )
		{
			QuareTor.Objects.BD.PlayItem.STN_table stn_table = playItem.GetSTN_table;

			for( int i = 0; i < stn_table.Number_of_PG_textST_stream_entries; i++ )
			{
				QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = stn_table.GetPG_textSTStream( i );
				Write_Stream_entry( playItemStreamInf );
				AbstractAsset asset = m_simulationAsset.GetStreamAsset(m_playList, playItem, playItemStreamInf);

				if (asset == null)
				{
					string exMessage = "PG or TextST asset not found (PlayItem ID=" + playItem.ID + ").";
					throw new DataNotFoundException(exMessage);
				}

				// Assets coded as presentation graphics get the PG layout; any other asset is cast
				// to TextSTAsset.
				if (asset.CodingType == CodingType.PresentionGraphics)
				{
					Write_PGStream((PGAsset)asset);
				}
				else
				{
					Write_TextSTStream((TextSTAsset)asset);
				}
			}
		}

		/// <summary>
		/// PGストリームを書き出し
		/// </summary>
		private void Write_PGStream(PGAsset asset)
		{
			SetInteger((byte)0x05);
			SetInteger((byte)0x90); // PresentationGraphicsStream
			
			if (asset.LanguageCode != null && asset.LanguageCode.Length == 3)
			{
				SetString(asset.LanguageCode);
			}
			else
			{
				SetString("jpn");
			}

			// This trailing zero brings the part after the length byte to the 5 bytes it declares.
			SetInteger((byte)0);
		}
		
		/// <summary>
		/// TextSTストリームを書き出し
		/// </summary>
		private void Write_TextSTStream(TextSTAsset asset)
		{
			SetInteger((byte)0x05);
			SetInteger((byte)0x92); // TextSubtitleStream
			// In this layout the character code comes before the language code, unlike the PG
			// layout.
			SetInteger((byte)asset.CharactorCode);

			if (asset.LanguageCode != null && asset.LanguageCode.Length == 3)
			{
				SetString(asset.LanguageCode);
			}
			else
			{
				SetString("jpn");
			}
		}

		/// <summary>
		/// IGストリームエントリを書き出し
		/// </summary>
		/// <param name="playItem">PlayItem クラスのインスタンス</param>
		private void Write_IGStream( QuareTor.Objects.BD.PlayItem playItem )
		{
			QuareTor.Objects.BD.PlayItem.STN_table stn_table = playItem.GetSTN_table;
			// Declared outside the loop. An asset whose code fails the three-character check keeps
			// the last accepted code, or jpn if none was accepted yet.
			string language = "jpn";

			for (int i = 0; i < stn_table.Number_of_IG_stream_entries; i++)
			{
				QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = stn_table.GetIGStream(i);
				Write_Stream_entry(playItemStreamInf);

				IGAsset asset = (IGAsset)m_simulationAsset.GetStreamAsset(m_playList, playItem, playItemStreamInf);

				if (asset == null)
				{
					string exMessage = "IG asset not found (PlayItem ID=" + playItem.ID + ").";
					throw new DataNotFoundException(exMessage);
				}

				if (asset.LanguageCode != null && asset.LanguageCode.Length == 3)
				{
					language = asset.LanguageCode;
				}

				SetInteger((byte)0x05);
				SetInteger((byte)0x91); // IntractiveGraphicsStream
				SetString(language);
				SetInteger((byte)0);
			}
		}

		/// <summary>
		/// ストリームを書き出し
		/// </summary>
		/// <param name="stream">PlayItemStreamInf クラスのインスタンス</param>
		private void Write_Stream_entry( QuareTor.Objects.BD.PlayItemStreamInf stream )
		{
			// Entry length 9 counts the bytes after this byte, and each branch below pads to that
			// size.
			SetInteger( (byte)9 );
			SetInteger((byte)(int)stream.StreamEntry.EntryType);
			
			if (stream.StreamEntry.EntryType == QuareTor.Objects.BD.StreamEntryType.UsedByPlayItem)
			{
				// The main-clip PID, followed by six zero bytes.
				SetInteger(stream.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
				SetPaddingWord(3);
			}
			else if (stream.StreamEntry.EntryType == QuareTor.Objects.BD.StreamEntryType.UsedBySubPath)
			{
				SetInteger((byte)stream.StreamEntry.Type2Inf.ref_to_SubPath_id);
				SetInteger((byte)stream.StreamEntry.Type2Inf.ref_to_SubClip_entry_id);
				SetInteger(stream.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
				SetPaddingWord(2);
			}
			else if (stream.StreamEntry.EntryType == QuareTor.Objects.BD.StreamEntryType.UsedBySubPathInMux)
			{
				SetInteger((byte)stream.StreamEntry.Type3Inf.ref_to_SubPath_id);
				SetInteger(stream.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
				// Five zero bytes fill the entry to 10 bytes.
				byte[] val = new byte[]{(byte)0, (byte)0, (byte)0, (byte)0, (byte)0};
				SetByteArray(val);
			}
			else
			{
				// Any other entry type stops the write, with the entry's first two bytes already
				// buffered.
				string exMessage = "PlayItemStreamInf.StreamEntry.EntryType is not valid.";
				throw new InvalidDataException(exMessage);
			}
		}
		#endregion

		#region SubPath の 書き出し
		/// <summary>
		/// SubPath の書き出し
		/// </summary>
		/// <param name="subPath">SubPath クラスのインスタンス</param>
		private void Write_SubPath( QuareTor.Objects.BD.SubPath subPath )
		{
			uint size = CalcSize_SubPath( subPath );
			// The length excludes its own 4 bytes. A SubPath with no SubPlayItems gives (80 - 32)
			// / 8 = 6.
			SetInteger( ( uint )( size - 32 ) / 8 );

			SetInteger( ( byte )0 );
			SetInteger( ( byte )(int)subPath.SubPathType );
			// The repeat flag goes in the lowest bit of a 16-bit field.
			if( subPath.IsRepeatSubPath )
			{
				SetInteger( ( ushort )1 );
			}
			else
			{
				SetInteger( ( ushort )0 );
			}
			SetInteger( ( byte )0 );
			SetInteger( ( byte )subPath.Number_of_SubPlayItems );

			for( int i = 0; i < subPath.Number_of_SubPlayItems; i++ )
			{
				Write_SubPlayItem( subPath.GetSubPlayItemByIdx( i ) );
			}
		}

		/// <summary>
		/// SubPlayItem の書き出し
		/// </summary>
		/// <param name="subPlayItem">SubPlayItem クラスのインスタンス</param>
		private void Write_SubPlayItem( QuareTor.Objects.BD.SubPlayItem subPlayItem )
		{
			
			// Length in bytes after this 2-byte field. For example, 240 bits give 28.
			SetInteger((ushort)((CalcSize_SubPlayItem(subPlayItem) - 16) / 8));

			QuareTor.Objects.BD.ClipInfo clipInfo = GetItemClipInfo(subPlayItem);

			SetString(clipInfo.BDID.ToString("00000"));
			SetString(this.CLIP_CODEC_IDENTIFIER);

			// The connection condition sits above bit 0, which carries the multi-clip flag.
			uint v = (uint)subPlayItem.Sp_Connection_Condition << 1;

			if (subPlayItem.IsMultiClipEntries)
			{
				v |= 1;
			}

			SetInteger(v);
			SetInteger(subPlayItem.Ref_to_STC_id);
			SetInteger(subPlayItem.SubPlayItem_IN_time);
			SetInteger(subPlayItem.SubPlayItem_OUT_time);
			SetInteger(subPlayItem.Sync_PlayItem_id);
			SetInteger(subPlayItem.Sync_start_PTS_of_PlayItem);

			if (subPlayItem.IsMultiClipEntries)
			{
				Write_Multi_Clip_Entries_SubPlayItem(subPlayItem);
			}

			WriteBuff();
		}

		/// <summary>
		/// サブプレイアイテムのマルチアングルクリップエントリーを書き出し
		/// </summary>
		/// <param name="subPlayItem">SubPlayItem クラスのインスタンス</param>
		private void Write_Multi_Clip_Entries_SubPlayItem( QuareTor.Objects.BD.SubPlayItem subPlayItem )
		{
			// The count comes before N - 1 clip entries, matching CalcSize_SubPlayItem. With one
			// entry, none follow.
			SetInteger( subPlayItem.Number_of_Clip_entries );
			SetInteger( (byte)0 );
			
				//現在ないはず
			for( int i = 0; i < subPlayItem.Number_of_Clip_entries - 1; i++ )
			{
				QuareTor.Objects.BD.SubPlayItem.MultiClipEntries multiClipEntries = subPlayItem.GetMultiClipEntriesByIdx(i);
				QuareTor.Objects.BD.ClipInfo clipInfo = GetItemClipInfo(multiClipEntries);

				SetString(clipInfo.BDID.ToString("00000"));
				SetString(CLIP_CODEC_IDENTIFIER);
				SetInteger(multiClipEntries.Ref_to_STC_id);
			}
		}
		#endregion
		#region PlayListMark の 書き出し
		/// <summary>
		/// PlayListMark の書き出し
		/// </summary>
		private void Write_PlayListMark()
		{
			uint size = CalcSize_PlayListMark();
			// Bytes after the 4-byte length. For example, 3 marks give (384 - 32) / 8 = 44 = 2 + 3
			// * 14.
			uint length = (size - 32) / 8;
			SetInteger( length );
			SetInteger( (ushort)m_playList.Number_of_PlayList_marks );

			for( int i = 0; i < m_playList.Number_of_PlayList_marks; i++ )
			{
				QuareTor.Objects.BD.PlayList.PlayListMarkData playListMarkData = m_playList.GetPlayListMarkDataByIdx( i );
				SetInteger( (ushort)playListMarkData.Mark_Type );
				SetInteger( (ushort)playListMarkData.Ref_to_PlayItem_id );
				SetInteger( playListMarkData.Mark_time_stamp );
				// Each mark ends with 0xffff and a zero uint, completing its 14 bytes.
				SetInteger( (ushort)0xffff );
				SetInteger( (uint)0 );

				// Flushes once per mark. With no marks, the length and count stay buffered until
				// the flush in Write_ExtensionData.
				WriteBuff();
			}
		}
		#endregion
		#region ExtensionData の 書き出し
		/// <summary>
		/// ExtensionData の書き出し
		/// </summary>
		private void Write_ExtensionData()
		{
			uint size = 0;
			ArrayList metadata_block_data_start_address_list = new ArrayList();

			object pip = m_playList.ExtensionData;

			// Without PiP block headers, the whole section is a single zero 4-byte length.
			if (pip != null && ((QuareTor.Objects.BD.PipMetadata)pip).NumOfPiPBlockHeaderEntries != 0)
			{
				// Also fills metadata_block_data_start_address_list, which Write_PipMetadata reads
				// by header index, so this call must come first.
				size = CalsSize_ExtensionData((QuareTor.Objects.BD.PipMetadata)pip, metadata_block_data_start_address_list);
			}
			else
			{
				size = 0;
			}
			SetInteger( (uint)size );

			// 未定義データの書き出し
			if( size != 0 )
			{
				SetInteger( SIZEOF_LANGUAGE_CODE );

				byte[] language_code = new byte[3];
				SetByteArray( language_code );
				SetInteger( (byte)1 );

				SetInteger( (ushort)ID1_PIP_METADATA );
				SetInteger( (ushort)ID2_PIP_METADATA );
				SetInteger( SIZEOF_LANGUAGE_CODE );

				// size counts the bytes after the 4-byte length. Adding 4 and subtracting 24
				// leaves the PiP metadata's own byte count. Trace: one header with two entries
				// gives size 58 and length 38 = 6 + 14 + 18.
				uint length = size + 4 - SIZEOF_LANGUAGE_CODE;
				SetInteger( length );

				Write_PipMetadata( length, (QuareTor.Objects.BD.PipMetadata)pip, metadata_block_data_start_address_list );
			}

			WriteBuff();
		}

		/// <summary>
		/// ExtensionData のサイズを計算
		/// </summary>
		/// <returns>サイズ（バイト単位）</returns>
		private uint CalsSize_ExtensionData( QuareTor.Objects.BD.PipMetadata pipMetaData, ArrayList metadata_block_data_start_address_list )
		{
			uint size = 0;

			uint metadata_block_data_start_address = 0;
			metadata_block_data_start_address = MIN_SIZEOF_PIP_METADATA;

			// Block data starts after the 6-byte PiP start and all headers. For example, two
			// headers put the first block at (48 + 224) >> 3 = 34 bytes.
			metadata_block_data_start_address += SIZEOF_PIP_METADATA_BLOCK_HEADER * pipMetaData.NumOfPiPBlockHeaderEntries;	// Start Addressは PipMetadataのLen/8からのバイト数

			size = MIN_SIZEOF_EXTENSIONDATA - 32 + MIN_SIZEOF_PIP_METADATA + SIZEOF_PIP_METADATA_BLOCK_HEADER * pipMetaData.NumOfPiPBlockHeaderEntries;
			for (int i = 0; i < pipMetaData.NumOfPiPBlockHeaderEntries; i++)
			{
				QuareTor.Objects.BD.PipMetadata.PipBlockHeader pipMetaDataBlockHeader = pipMetaData.GetPiPInfoByIdx(i);

				uint metadata_block_data = 16 + pipMetaDataBlockHeader.NumOfPiPBlockDataEntries * SIZEOF_PIP_METADATA_ENTRY;
				size += metadata_block_data;

				// Each address is a byte offset. The next block starts 16 bits plus 64 bits per
				// entry later, so 2 entries move it by 18 bytes.
				metadata_block_data_start_address_list.Add(metadata_block_data_start_address >> 3);
				metadata_block_data_start_address += metadata_block_data;
			}

			// Returns the bytes after the ExtensionData length field: 20 fixed bytes plus the
			// whole PiP metadata.
			return (size >> 3);
		}

		/// <summary>
		/// Pip Meta データを書き出し
		/// </summary>
		/// <param name="length">Pip Metaデータのバイト長</param>
		/// <param name="pipMetaData">PipMetadata クラスのインスタンス</param>
		private void Write_PipMetadata( uint length, QuareTor.Objects.BD.PipMetadata pipMetaData, ArrayList metadata_block_data_start_address_list )
		{
			// Writes the PiP byte count minus this 4-byte field itself.
			SetInteger( (uint)length - 4 );
			SetInteger( (ushort)pipMetaData.NumOfPiPBlockHeaderEntries );

			// All headers are written before any block data, which is the order the start
			// addresses assume.
			for( int i = 0; i < pipMetaData.NumOfPiPBlockHeaderEntries; i++ )
			{
				QuareTor.Objects.BD.PipMetadata.PipBlockHeader pipMetaDataBlockHeader = pipMetaData.GetPiPInfoByIdx( i );

				Write_PipMetaDataBlockHeader( pipMetaDataBlockHeader, (uint)metadata_block_data_start_address_list[i] );
			}

			for( int i = 0; i < pipMetaData.NumOfPiPBlockHeaderEntries; i++ )
			{
				QuareTor.Objects.BD.PipMetadata.PipBlockHeader pipMetaDataBlockHeader = pipMetaData.GetPiPInfoByIdx( i );

				Write_PipMetaDataBlockData( pipMetaDataBlockHeader );
			}

			WriteBuff();
		}

		/// <summary>
		/// Pip Meta ブロックヘッダを書き出し
		/// </summary>
		/// <param name="header">PipMetadata.PipBlockHeader クラスのインスタンス</param>
		private void Write_PipMetaDataBlockHeader( QuareTor.Objects.BD.PipMetadata.PipBlockHeader header, uint metadata_block_data_start_address )
		{
			SetInteger( (ushort)header.RefToPlayItemId );
			SetInteger( (byte)header.RefToSecVideoStreamId );
			SetInteger( (byte)0 );
			byte islumakey = ((header.IsLumaKey == true) ? ( byte )1 : ( byte )0);
			byte trickplayingflag = ((header.TrickPlayingFlag == true) ? ( byte )1 : ( byte )0);
			// Timeline type from bit 12 up, luma key in bit 11 and trick play in bit 10.
			ushort v = (ushort)( ( ( int )header.PipTimelineType << 12 ) | ( islumakey << 11 ) | ( trickplayingflag << 10 ) );
			SetInteger( v );
			if( header.IsLumaKey )
			{
				SetInteger( (ushort)header.UpperLimitLumaKey );
			}
			else
			{
				SetInteger( (ushort)0 );
			}
			SetInteger( (ushort)0 );
			SetInteger( metadata_block_data_start_address );
		}

		/// <summary>
		/// Pip Meta データを書き出し
		/// </summary>
		/// <param name="header">PipMetadata.PipBlockHeader クラスのインスタンス</param>
		private void Write_PipMetaDataBlockData( QuareTor.Objects.BD.PipMetadata.PipBlockHeader header )
		{
			SetInteger( (ushort)header.NumOfPiPBlockDataEntries );
			for( int i = 0; i < header.NumOfPiPBlockDataEntries; i++ )
			{
				QuareTor.Objects.BD.PipMetadata.PipBlockHeader.PipBlockData pipComposition = header.GetPiPCompositionByIdx( i );
				SetInteger( (uint)pipComposition.PiPTimeStamp );

				// Full-screen scaling clears the positions on the passed-in object itself, not
				// only in the output.
				if (pipComposition.PiPScaleType == QuareTor.Objects.BD.PipScaleType.FullScreenScaling)
				{
					pipComposition.PiPHorizontalPosition = 0;
					pipComposition.PiPVerticalPosition = 0;
				}
				// Horizontal position from bit 20, vertical position from bit 8 and scale type in
				// bits 4-7 of one 4-byte value.
				uint v = (uint)( ( ( uint )pipComposition.PiPHorizontalPosition << 20 ) | ( ( uint )pipComposition.PiPVerticalPosition << 8 ) | ( ( ( byte )pipComposition.PiPScaleType ) << 4 ) );
				SetInteger( v );
			}
		}
		#endregion

		#region Extension

		private void SetString( string val )
		{
			// Each char is cast to one byte, keeping its low 8 bits. No length or terminator is
			// written.
			for( int i = 0; i < val.Length; i++ )
			{
				m_buff[m_buffOffset + i] = (byte)val[i];
			}

			m_buffOffset += (uint)val.Length;
		}

		private void SetByteArray( byte[] val )
		{
			// Copies the whole array, then moves the offset by its length.
			Array.Copy( val, 0, m_buff, (int)m_buffOffset, val.Length );
			m_buffOffset += (uint)val.Length;
		}

		private void SetInteger( byte val )
		{
			m_buff[m_buffOffset++] = (byte)val;
		}

		private void SetInteger( ushort val )
		{
			for( uint i = 0; i < 2; i++ )
			{
				// Most significant byte first, so 0x1234 is stored as 0x12, 0x34. The uint and
				// ulong overloads follow the same order.
				m_buff[m_buffOffset + i] = (byte)( val >> (int)( ( 1 - i ) * 8 ) );
			}

			m_buffOffset += 2;
		}
		
		private void SetInteger( uint val )
		{
			for( uint i = 0; i < 4; i++ )
			{
				m_buff[m_buffOffset + i] = (byte)( val >> (int)( ( 3 - i ) * 8 ) );
			}

			m_buffOffset += 4;
		}
		
		private void SetInteger( ulong val )
		{
			for( uint i = 0; i < 8; i++ )
			{
				m_buff[m_buffOffset + i] = (byte)( val >> (int)( ( 7 - i ) * 8 ) );
			}

			m_buffOffset += 8;
		}

		private void SetPaddingWord()
		{
			SetPaddingWord(NUMBEROF_LOOP_PADDING_WORD);
		}

		private void SetPaddingWord(uint count)
		{
			// Each count unit is a 16-bit zero word, so count 3 writes 6 bytes.
			for( uint i = 0; i < count*2; i++ )
			{
				m_buff[m_buffOffset + i] = (byte)0;
			}
			
			m_buffOffset += (count*2);
		}

		private void WriteBuff()
		{
			// Sends the pending bytes to m_bw and rewinds the offset; the buffer is reused, never
			// grown.
			if( m_buffOffset != 0 )
			{
				m_bw.Write( m_buff, 0, (int)m_buffOffset );
				m_buffOffset = 0;
			}
		}

		/// <summary>
		/// インタリーブオブジェクトからクリップ情報を取得
		/// </summary>
		/// <param name="asset">クリップ情報を要求するインタリーブオブジェクト</param>
		/// <returns>クリップ情報</returns>
		private QuareTor.Objects.BD.ClipInfo GetItemClipInfo(object asset)
		{
			// Each clip looked up here is also passed to SetReferred before it is returned.
			QuareTor.Objects.BD.ClipInfo clipInfo = m_simulationAsset.GetPartialClipInfo(asset);

			SimulationAsset.ClipExtension.SetReferred(clipInfo);

			return clipInfo;
		}

		#endregion
	}
}
