/*
 * Compares the stream attributes of a current clip or asset against the previous one, one codec at
 * a time. Each method starts from an Error result, logs one message through LogCtrl at the first
 * attribute that differs and returns that Error at once, so later attributes are not examined.
 * Only when every comparison passes does the method switch the code to Success and return it. PG
 * and IG checks compare lists of stream indices against the current clip's stream info of that
 * type. Video checks compare picture geometry, aspect, frame rate and scan type, plus rate and
 * buffer values when seamlessFlag is true. Audio checks compare fields specific to each audio
 * codec.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.UI.Log;
using QuareTor.Library;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;

namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// EPにおけるストリームのチェック
	/// </summary>
	public partial class StreamCheckRoutine
	{
		static private AuthAppResult IsSamePGStream(ClipInfo current, ClipInfo previous
												  , ArrayList curIdxList, ArrayList preIdxList)
		{
			// The result starts as Error, so every mismatch branch below, including the count
			// check that never sets a code, returns Error just by returning this object.
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);

			//リストの配列数が共に0なら、ストリーム無しで正常とする
			if((0 == curIdxList.Count)&&(0 == preIdxList.Count))
			{
				// Two empty lists mean neither clip carries PG streams, which counts as a match.
				errResult.Code = AuthAppResultCode.Success;
				return errResult;
			}
			
			//配列の数が合わない場合はエラー
			if(curIdxList.Count != preIdxList.Count)
			{
				// Lists of different lengths fail before any index is looked at, e.g. cur [0,1]
				// against pre [0].
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_PgStreamNumMismatch);
				return errResult;
			}

			//データ種類のPG取得
			ArrayList curClipStreamInfo = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.PG);

			// Candidate indices run from 0 to one less than the number of PG stream entries in the
			// current clip, so list entries at or above that count are never checked.
			// ArrayList.IndexOf matches with Equals against the boxed int i, so only int entries
			// can be found.
			for(int i=0; i<curClipStreamInfo.Count; i++)
			{
				//ストリームの番号が存在していて
				if(curIdxList.IndexOf(i) != -1)
				{
					//ストリームの番号が異なる場合はエラー
					if(preIdxList.IndexOf(i) != curIdxList.IndexOf(i))
					{
						// An index present in the current list must sit at the same position in
						// the previous list. With cur [0,2] and pre [0,2] both indices match. With
						// cur [0,2] and pre [2,0], i=0 is at position 0 in cur but 1 in pre, so
						// this fails. An index missing from pre gives -1 there and also fails.
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_PgPidMismatch);
						errResult.Code = AuthAppResultCode.Error;
						return errResult;
					}
				}
				//ストリームの番号が存在しない場合は次のギャップインクリメント処理へ
			}

			// Reached when every index below the PG stream count is either absent from the current
			// list or at the same position in both lists.
			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}

		/// <summary>
		/// Same index comparison as the PG check, but bounded by the current clip's IG stream
		/// entries and logging the IG messages.
		/// </summary>
		static private AuthAppResult IsSameIGStream(ClipInfo current, ClipInfo previous
												  , ArrayList curIdxList, ArrayList preIdxList)
		{
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);
			
			//リストの配列数が共に0なら、ストリーム無しで正常とする
			if((0 == curIdxList.Count)&&(0 == preIdxList.Count))
			{
				errResult.Code = AuthAppResultCode.Success;
				return errResult;
			}

			//配列の数が合わない場合はエラー
			if(curIdxList.Count != preIdxList.Count)
			{
				// The IG count mismatch is reported here with its own message before any index is
				// compared.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_IgStreamNumMismatch);
				return errResult;
			}

			//データ種類のIG取得
			ArrayList curClipStreamInfo = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);

			// Candidate indices run from 0 to one less than the current clip's IG stream count,
			// and each found index must have the same position in both lists, as in the PG check.
			for(int i=0; i<curClipStreamInfo.Count; i++)
			{
				//ストリームの番号が存在していて
				if(curIdxList.IndexOf(i) != -1)
				{
					//ストリームの番号が異なる場合はエラー
					if(preIdxList.IndexOf(i) != curIdxList.IndexOf(i))
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_IgPidMismatch);
						errResult.Code = AuthAppResultCode.Error;
						return errResult;
					}
				}
				//ストリームの番号が存在しない場合は次のギャップインクリメント処理へ
			}

			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}
		
		/// <summary>
		/// MPEG2のビデオストリームが一致するかどうか調べる
		/// 一致していなければ、<see cref="AuthAppResultCode.Error"/>を返す。
		/// </summary>
		/// <param name="current">現在のビデオアセット</param>
		/// <param name="previous">直前のビデオアセット</param>
		/// <param name="seamlessFlag">true: シームレス可能</param>
		/// <returns>結果</returns>
		static private AuthAppResult IsSameVideoStreamOfMpeg2(VideoAsset current, VideoAsset previous, bool seamlessFlag)
		{
			// Both assets are cast to VideoMPEG2 before the progressive and seamless checks, so a
			// VideoAsset of another runtime type raises InvalidCastException once those checks are
			// reached.
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);
			
			//水平方向画素数の確認
			if(current.HorizontalSize != previous.HorizontalSize)
			{
				// The five picture-format checks log at Warning level, yet the method still
				// returns Error to the caller.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_Mpeg2HorizontalSizeValueMismatch);
				return errResult;
			}
			
			//垂直方向画素数の確認
			if(current.VerticalSize != previous.VerticalSize)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_Mpeg2VerticalSizeValueMismatch);
				return errResult;
			}
			
			//アスペクト比確認
			if(current.AspectRatioCode != previous.AspectRatioCode)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_Mpeg2AspectRatioCodeMismatch);
				return errResult;
			}
			
			//フレームレートの確認
			if(current.FrameRateCode != previous.FrameRateCode)
			{
				// The frame rate is read from the FrameRateCode property of the VideoAsset base
				// class, the same property used by the AVC check.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_VideoFrameRateMismatch);
				return errResult;
			}
			
			//プログレッシブシーケンスの確認
			if(((VideoMPEG2)current).ProgressiveSequence != ((VideoMPEG2)previous).ProgressiveSequence)
			{
				// Progressive and interlaced sequences must not be mixed, so this must agree even
				// when seamlessFlag is false.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_Mpeg2ProgressiveSequenceMismatch);
				return errResult;
			}
			
			//シームレスの場合のみ
			if(seamlessFlag)
			{
				//ビットレートの確認
				if(((VideoMPEG2)current).BitRate != ((VideoMPEG2)previous).BitRate)
				{
					// Bit rate and VBV buffer size are compared only when seamlessFlag is true,
					// and a mismatch in either is logged at Error level.
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_VideoBitRateMismatch);
					return errResult;
				}

				//VBV Buffer sizeの確認
				if(((VideoMPEG2)current).VBVBufferSize != ((VideoMPEG2)previous).VBVBufferSize)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Mpeg2VBVBufferSizeValueMismatch);
					return errResult;
				}
			}
			
			// Success means all five format fields match, plus bit rate and VBV size when
			// seamless.
			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}
		
		/// <summary>
		/// MPEG4-AVCのビデオストリームが一致するかどうか調べる
		/// </summary>
		/// <param name="current">現在のビデオアセット</param>
		/// <param name="previous">直前のビデオアセット</param>
		/// <param name="seamlessFlag">true: シームレス可能</param>
		/// <returns>結果</returns>
		static private AuthAppResult IsSameVideoStreamOfAvc(VideoAsset current, VideoAsset previous, bool seamlessFlag)
		{
			// Every field except FrameRateCode is read through a cast to VideoMPEG4AVC, so both
			// assets must be that runtime type.
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);
			
			// 幅黙示確認
			if(((VideoMPEG4AVC)current).Pic_width_in_mbs_minus1 != ((VideoMPEG4AVC)previous).Pic_width_in_mbs_minus1)
			{
				// Width is compared in its coded form, macroblocks minus one: 1920 pixels is 120
				// macroblocks, stored as 119. Equal coded values therefore mean equal macroblock
				// widths.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_AvcPicWidthInMbsMinus1Mismatch);
				return errResult;
			}
			
			// 高さ黙示確認
			if(((VideoMPEG4AVC)current).Pic_height_in_map_units_minus1 != ((VideoMPEG4AVC)previous).Pic_height_in_map_units_minus1)
			{
				// Height is in map units minus one, whose size depends on FrameMbsOnlyFlag. That
				// flag is compared further down, so the height match can succeed while the flag
				// check still fails.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_AvcPicHeigheInMapUnitsMinus1Mismatch);
				return errResult;
			}
			
			//アスペクト比確認
			if(((VideoMPEG4AVC)current).Aspect_ratio_idc != ((VideoMPEG4AVC)previous).Aspect_ratio_idc)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_AvcAspectRationIdcMismatch);
				return errResult;
			}
			
			//フレームレートの確認
			if(current.FrameRateCode != previous.FrameRateCode)
			{
				// The frame rate mismatch reuses the shared video message also used by the MPEG2
				// check.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_VideoFrameRateMismatch);
				return errResult;
			}
			
			//フレームフィールドフラグの確認
			if(((VideoMPEG4AVC)current).FrameMbsOnlyFlag != ((VideoMPEG4AVC)previous).FrameMbsOnlyFlag)
			{
				// The geometry, aspect, frame rate and scan checks all log at Warning level while
				// returning Error.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_AvcFrameMbsOnlyFlagMismatch);
				return errResult;
			}
			
			//シームレスの場合のみ
			if(seamlessFlag)
			{
				//ビットレートの確認
				if(((VideoMPEG4AVC)current).BitRate != ((VideoMPEG4AVC)previous).BitRate)
				{
					// Bit rate, CPB size and entropy coding mode are only required to match for a
					// seamless connection, and each mismatch is logged at Error level.
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_VideoBitRateMismatch);
					return errResult;
				}
				
				//CPBサイズの確認
				if(((VideoMPEG4AVC)current).Cpb_size != ((VideoMPEG4AVC)previous).Cpb_size)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_AvcCpbSizeMismatch);
					return errResult;
				}
				
				//エントロピー符号化モードの確認
				if(((VideoMPEG4AVC)current).Entropy_coding_mode_flag != ((VideoMPEG4AVC)previous).Entropy_coding_mode_flag)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_AvcEntropyCodingModelFlagMismatch);
					return errResult;
				}
			}
			
			// Success means the five format fields match, plus the three seamless fields when
			// seamlessFlag is true.
			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}
		
		/// <summary>
		/// VC1のビデオストリームが一致するかどうか調べる
		/// </summary>
		/// <param name="current">現在のビデオアセット</param>
		/// <param name="previous">直前のビデオアセット</param>
		/// <param name="seamlessFlag">true: シームレス可能</param>
		/// <returns>結果</returns>
		static private AuthAppResult IsSameVideoStreamOfVc1(VideoAsset current, VideoAsset previous, bool seamlessFlag)
		{
			// All VC1 fields come from a cast to VideoVC1, and unlike the MPEG2 and AVC checks
			// every mismatch here is logged at Error level.
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);
			
			//MAX_CODED_WIDTHの確認
			if(((VideoVC1)current).MAX_CODED_WIDTH != ((VideoVC1)previous).MAX_CODED_WIDTH)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Vc1MaxCodedWidthMismatch);
				return errResult;
			}
			
			//MAX_CODED_HEIGHTの確認
			if(((VideoVC1)current).MAX_CODED_HEIGHT != ((VideoVC1)previous).MAX_CODED_HEIGHT)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Vc1MaxCodedHeightMismatch);
				return errResult;
			}
			
			//アスペクト比の確認
			if(((VideoVC1)current).ASPECT_RATIO != ((VideoVC1)previous).ASPECT_RATIO)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Vc1AspectRatioMismatch);
				return errResult;
			}
			
			//FRAME RATE NRの確認
			if(((VideoVC1)current).FRAMERATENR != ((VideoVC1)previous).FRAMERATENR)
			{
				// The frame rate is held as separate NR and DR fields, and each must match on its
				// own, so both values have to be identical.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Vc1FrameRateNrMismatch);
				return errResult;
			}
			
			//FRAME RATE DRの確認
			if(((VideoVC1)current).FRAMERATEDR != ((VideoVC1)previous).FRAMERATEDR)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Vc1FrameRateDrMismatch);
				return errResult;
			}
			
			//INTERLACEの確認
			if(((VideoVC1)current).INTERLACE != ((VideoVC1)previous).INTERLACE)
			{
				// INTERLACE plays the same role as the progressive and frame-only checks of the
				// other video codecs.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Vc1InterlaceMismatch);
				return errResult;
			}

			//シームレスの場合のみ
			if(seamlessFlag)
			{
				//ビットレートの確認
				if(((VideoVC1)current).BitRate != ((VideoVC1)previous).BitRate)
				{
					// Bit rate and buffer size are compared only when seamlessFlag is true, after
					// all the format checks have passed.
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_VideoBitRateMismatch);
					return errResult;
				}
				
				//BUFFER SIZEの確認
				if(((VideoVC1)current).BufferSize != ((VideoVC1)previous).BufferSize)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Vc1BufferSizeMismatch);
					return errResult;
				}
			}
			
			// Success means all six format fields match, plus bit rate and buffer size when
			// seamless.
			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}
		
		/// <summary>
		/// LinearPCMのオーディオストリームが一致するかどうか調べる
		/// </summary>
		/// <param name="current">現在のオーディオアセット</param>
		/// <param name="previous">直前のオーディオアセット</param>
		/// <returns>結果</returns>
		static private AuthAppResult IsSameAudioStreamOfLpcm(AudioAsset current, AudioAsset previous)
		{
			// LPCM attributes are read through a cast to AudioWave, and no seamless flag is taken,
			// so all three fields must always match.
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);
			
			//サンプリング周波数
			if(((AudioWave)current).SamplingFrequency != ((AudioWave)previous).SamplingFrequency)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_LpcmSamplingFrequencyMismatch);
				return errResult;
			}
			//量子化bit数
			if(((AudioWave)current).BitsPerSample != ((AudioWave)previous).BitsPerSample)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_LpcmBitsPerSampleMismatch);
				return errResult;
			}
			//ステレオ・モノラル
			if(((AudioWave)current).ChannelAssignment != ((AudioWave)previous).ChannelAssignment)
			{
				// Channel assignment is compared last, so this message appears only when sampling
				// frequency and bit depth already agree.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_LpcmChannelAssignmentMismatch);
				return errResult;
			}
			
			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}
		
		/// <summary>
		/// DolbyDigitalのオーディオストリームが一致するかどうか調べる
		/// </summary>
		/// <param name="current">現在のオーディオアセット</param>
		/// <param name="previous">直前のオーディオアセット</param>
		/// <returns>結果</returns>
		static private AuthAppResult IsSameAudioStreamOfAc3(AudioAsset current, AudioAsset previous)
		{
			// Only two values from the AC3Info block are compared for Dolby Digital: the frame
			// size code and acmod.
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);
			if(((AudioAC3)current).AC3Info.FrameSizeCode != ((AudioAC3)previous).AC3Info.FrameSizeCode)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Ac3FrmsizecodMismatch);
				return errResult;
			}
			if(((AudioAC3)current).AC3Info.Acmod != ((AudioAC3)previous).AC3Info.Acmod)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_Ac3AcmodMismatch);
				return errResult;
			}
			
			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}
		
		/// <summary>
		/// DolbyDigitalPlus(primary)のオーディオストリームが一致するかどうか調べる
		/// </summary>
		/// <param name="current">現在のオーディオアセット</param>
		/// <param name="previous">直前のオーディオアセット</param>
		/// <returns>結果</returns>
		static private AuthAppResult IsSameAudioStreamOfDdp(AudioAsset current, AudioAsset previous)
		{
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);
			// The primary Dolby Digital Plus check first compares the AC3Info core, the same two
			// fields as the AC3 check, then the Sub fields.
			if(((AudioDDP)current).AC3Info.FrameSizeCode != ((AudioDDP)previous).AC3Info.FrameSizeCode)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdpFrmSizecodMismatch);
				return errResult;
			}
			//新フォーマットに対応
			if(((AudioDDP)current).AC3Info.Acmod != ((AudioDDP)previous).AC3Info.Acmod)
			{
				// Both the core acmod mismatch here and the SubAcmod mismatch below log the same
				// DdpAcmodMismatch message, so the log alone does not say which one differed.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdpAcmodMismatch);
				return errResult;
			}
			// The SubFrameSize mismatch is logged with the DdpFrmSizeMismatch message, not the
			// FrmSizecod message used for the core frame size code.
			if(((AudioDDP)current).SubFrameSize != ((AudioDDP)previous).SubFrameSize)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdpFrmSizeMismatch);
				return errResult;
			}
			if(((AudioDDP)current).SubAcmod != ((AudioDDP)previous).SubAcmod)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdpAcmodMismatch);
				return errResult;
			}
			// SubChannelMap is the last of five checks, so passing it means every compared core
			// and Sub field is equal.
			if(((AudioDDP)current).SubChannelMap != ((AudioDDP)previous).SubChannelMap)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdpChanmapMismatch);
				return errResult;
			}

			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}
		
		/// <summary>
		/// DolbyDigitalPlus(secondary)のオーディオストリームが一致するかどうか調べる
		/// </summary>
		/// <param name="current">現在のオーディオアセット</param>
		/// <param name="previous">直前のオーディオアセット</param>
		/// <returns>結果</returns>
		static private AuthAppResult IsSameAudioStreamOfDdpForSecondary(AudioAsset current, AudioAsset previous)
		{
			// The secondary variant compares only SubAcmod and ignores the core AC3Info fields and
			// the other Sub fields.
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);
			if(((AudioDDP)current).SubAcmod != ((AudioDDP)previous).SubAcmod)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdpAcmodMismatch);
				return errResult;
			}

			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}

		/// <summary>
		/// DolbyDigitalLosslessのオーディオストリームが一致するかどうか調べる
		/// </summary>
		/// <param name="current">現在のオーディオアセット</param>
		/// <param name="previous">直前のオーディオアセット</param>
		/// <returns>結果</returns>
		static private AuthAppResult IsSameAudioStreamOfDdl(AudioAsset current, AudioAsset previous)
		{
			AuthAppResult errResult = new AuthAppResult(AuthAppResultCode.Error);
			// Dolby Digital Lossless compares the AC3Info core first, then five Sub and channel
			// fields, six checks in all.
			if(((AudioDDLossless)current).AC3Info.FrameSizeCode != ((AudioDDLossless)previous).AC3Info.FrameSizeCode)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdlFrmSizecodMismatch);
				return errResult;
			}
			if(((AudioDDLossless)current).AC3Info.Acmod != ((AudioDDLossless)previous).AC3Info.Acmod)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdlAcmodMismatch);
				return errResult;
			}
			// Sub sampling frequency is compared as a code, not as a rate in hertz.
			if(((AudioDDLossless)current).SubSamplingFrequencyCode != ((AudioDDLossless)previous).SubSamplingFrequencyCode)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdlSamplingFrequencyMismatch);
				return errResult;
			}
			if(((AudioDDLossless)current).SubNumberOfSubstreams != ((AudioDDLossless)previous).SubNumberOfSubstreams)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdlNumberOfMlpSubstreamsMismatch);
				return errResult;
			}
			// NumberOfChannels and SubChannelAssignmentCode are checked separately, so a stream
			// with the same channel count but a different layout still fails at the next check.
			if(((AudioDDLossless)current).NumberOfChannels != ((AudioDDLossless)previous).NumberOfChannels)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdlNumberOfChannelsMismatch);
				return errResult;
			}
			if(((AudioDDLossless)current).SubChannelAssignmentCode != ((AudioDDLossless)previous).SubChannelAssignmentCode)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DdlAudioChannelAssignmentMismatch);
				return errResult;
			}

			// Success is returned only after all six Lossless fields have matched.
			errResult.Code = AuthAppResultCode.Success;
			return errResult;
		}


	}
}
