/*
 * Checks stream combinations for a spec verifier: a primary/secondary video pair for
 * picture-in-picture, where a scaled secondary picture sits inside the primary frame, whether
 * video attributes stay the same across the play items of a play list, whether primary audio is
 * present wherever secondary audio is, and whether codecs stay the same across consecutive sub
 * play items of synchronous PiP sub paths. Each check builds an AuthAppResult and reads the shared
 * m_option to choose between returning the first failure and recording failures through
 * SetErrorCode. The play list and sub path checks read clips through GetClipInfo and gather
 * failure codes in a list before recording them. CheckPiPCombination continues only under
 * LogoutAndContinue, while the play list and sub path checks return early only under Interrupt.
 */
using System;
using System.Drawing;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Environment;
using QuareTor.Library;
using QuareTor.Library.CPS;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.Xml.MetadataMaker;
using static QuareTor.Library.BD.BDSpecVerifier;
using QuareTor.Client.ProjectManager;
using EncDec = QuareTor.Library.EncDec;
using QuareTor.UI.Log;
using QuareTor.Library.Mui;

namespace QuareTor.Library.BD
{
	#region VerifyClipStream

	public partial class VerifyClipStream : VerifyBase
	{
		#region private method

		/// <summary>
		/// Checks one primary/secondary video pair for picture-in-picture. In LogoutAndContinue mode
		/// every failure is recorded and checking goes on, so the returned code is the last failure
		/// found. In any other mode the first failure is returned at once.
		/// </summary>
		private AuthAppResult CheckPiPCombination(VideoAsset priVideo, VideoAsset secVideo, long piID, long spiID)
		{
			// The result starts as Success and each failed check overwrites Code, so in continue
			// mode the caller receives only the last failure while every failure has been
			// recorded.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// MinBitRate stays zero when the secondary format is not recognised, and the bit-rate
			// checks below are then skipped entirely.
			ulong MinBitRate = 0;
			ulong MaxBitRate = 0;

			// SD secondary formats get limits of 8,000,000 and 40,000,000, and HD formats get
			// 40,000,000 and 80,000,000. For example, a 720p secondary gets 40,000,000 and
			// 80,000,000.
			switch (secVideo.VideoFormat)
			{
				case VideoFormatCode.Format_480i:
				case VideoFormatCode.Format_576i:
				case VideoFormatCode.Format_480p:
				case VideoFormatCode.Format_576p:
					MinBitRate = 8000000;
					MaxBitRate = 40000000;
					break;
				case VideoFormatCode.Format_1080i:
				case VideoFormatCode.Foramt_720p:
				case VideoFormatCode.Format_1080p:
					MinBitRate = 40000000;
					MaxBitRate = 80000000;
					break;
				// In continue mode this break leaves both limits at zero, so only the coding,
				// format, frame rate and aspect checks still run for this pair.
				default:
					result.Code = AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamInvalidVideoCoding;
					if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
					{
						// The unsupported secondary format is recorded against the sub play item,
						// while the later pair failures are recorded against the play item.
						SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID"), secVideo.CodingType, secVideo.ID));
					}
					else
					{
						return result;
					}
					break;
			}

			if (0 != MinBitRate)
			{
				// The secondary bit rate alone fails once it exceeds MinBitRate. For example, a
				// 480p secondary at 10,000,000 exceeds 8,000,000 and fails.
				if (MinBitRate < secVideo.BitRate)
				{
					// A MaxBitRate of 40,000,000 is set only by the SD branch, so it selects the
					// SDMV code over the HDMV code.
					result.Code = (MaxBitRate == 40000000) ? AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_SDMV_BitRate_Over : AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_HDMV_BitRate_Over;
					if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
					{
						SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID"), secVideo.CodingType, secVideo.ID));
					}
					else
					{
						return result;
					}
				}

				// The combined rate of both videos is checked against MaxBitRate. For example, a
				// 30,000,000 primary plus a 9,000,000 SD secondary gives 39,000,000, which is
				// under 40,000,000 and passes.
				ulong totalBitRate = priVideo.BitRate + secVideo.BitRate;
				if (MaxBitRate < totalBitRate)
				{
					result.Code = AuthAppResultCode.VRFY_PiP_TotalBitRate_Over;
					if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
					{
						SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_VideoTotalBitRate"), priVideo.CodingType, priVideo.ID, spiID , secVideo.CodingType, secVideo.ID , totalBitRate));
					}
					else
					{
						return result;
					}
				}
			}

			// An MPEG-2 primary accepts a secondary of any coding type; any other primary needs a
			// secondary with exactly the same coding type.
			if ((CodingType.Video_MPEG2 != priVideo.CodingType)
				&& (priVideo.CodingType != secVideo.CodingType))
			{
				result.Code = AuthAppResultCode.VRFY_PiP_InvalidCodingType_Conbination;
				if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
				{
					SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
				}
				else
				{
					return result;
				}
			}

			// Allowed secondary formats by primary format are: 1080i takes 1080i, 576i or 480i;
			// 1080p and 720p take their own format, 480p or 576p; 480i and 576i take only
			// themselves. Any other primary format, such as 480p, is rejected outright.
			switch (priVideo.VideoFormat)
			{
				case VideoFormatCode.Format_1080i:
					if ((VideoFormatCode.Format_1080i != secVideo.VideoFormat)
							&& (VideoFormatCode.Format_576i != secVideo.VideoFormat)
							&& (VideoFormatCode.Format_480i != secVideo.VideoFormat))
					{
						result.Code = AuthAppResultCode.VRFY_PiP_PrimaryVideo_1080i_Pixels_Irrelevance_or_different_ScanType;
						if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
						{
							SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
						}
						else
						{
							return result;
						}
					}
					break;
				case VideoFormatCode.Format_1080p:
					if ((VideoFormatCode.Format_1080p != secVideo.VideoFormat)
						&& (VideoFormatCode.Format_480p != secVideo.VideoFormat)
						&& (VideoFormatCode.Format_576p != secVideo.VideoFormat))
					{
						result.Code = AuthAppResultCode.VRFY_PiP_PrimaryVideo_1080p_Pixels_Irrelevance_or_different_ScanType;
						if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
						{
							SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
						}
						else
						{
							return result;
						}
					}
					break;
				case VideoFormatCode.Foramt_720p:
					if ((VideoFormatCode.Foramt_720p != secVideo.VideoFormat)
						&& (VideoFormatCode.Format_480p != secVideo.VideoFormat)
						&& (VideoFormatCode.Format_576p != secVideo.VideoFormat))
					{
						result.Code = AuthAppResultCode.VRFY_PiP_PrimaryVideo_720p_Pixels_Irrelevance_or_different_ScanType;
						if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
						{
							SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
						}
						else
						{
							return result;
						}
					}
					break;
				case VideoFormatCode.Format_480i:
					if (VideoFormatCode.Format_480i != secVideo.VideoFormat)
					{
						result.Code = AuthAppResultCode.VRFY_PiP_PrimaryVideo_480i_Pixels_Irrelevance_or_different_ScanType;
						if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
						{
							SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
						}
						else
						{
							return result;
						}
					}
					break;
				case VideoFormatCode.Format_576i:
					if (VideoFormatCode.Format_576i != secVideo.VideoFormat)
					{
						result.Code = AuthAppResultCode.VRFY_PiP_PrimaryVideo_576i_Pixels_Irrelevance_or_different_ScanType;
						if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
						{
							SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
						}
						else
						{
							return result;
						}
					}
					break;
				default:
					// This code covers every primary format not listed above, whatever the
					// secondary format is.
					result.Code = AuthAppResultCode.VRFY_PiP_PrimaryVideoFormat_SDMV_Progressive_Irrelevance;
					if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
					{
						SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimaryVideoInfo"), priVideo.CodingType, priVideo.ID));
					}
					else
					{
						return result;
					}
					break;
			}

			// Frame rates must match, with two exceptions: a 60 primary with a 30 secondary, and a
			// 50 primary with a 25 secondary. The empty branches accept those pairs.
			if (priVideo.FrameRateCode != secVideo.FrameRateCode)
			{
				if (VideoFrameRate.Rate_60_00 == priVideo.FrameRateCode && VideoFrameRate.Rate_30_00 == secVideo.FrameRateCode)
				{
				}
				else
				{
					if (VideoFrameRate.Rate_50_00 == priVideo.FrameRateCode && VideoFrameRate.Rate_25_00 == secVideo.FrameRateCode)
					{
					}
					else
					{
						result.Code = AuthAppResultCode.VRFY_PiP_InvalidFrameRate_Conbination;
						if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
						{
							SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
						}
						else
						{
							return result;
						}
					}
				}
			}

			// Both aspect codes must be 4:3 or 16:9, and any other code on either side fails. Two
			// valid codes that differ fail only when the primary is 480i or 576i, so a 16:9 1080i
			// primary with a 4:3 secondary passes.
			if ((AspectRatio.AspectRatio_4_3 == priVideo.AspectRatioCode) || (AspectRatio.AspectRatio_16_9 == priVideo.AspectRatioCode))
			{
				if ((AspectRatio.AspectRatio_4_3 == secVideo.AspectRatioCode) || (AspectRatio.AspectRatio_16_9 == secVideo.AspectRatioCode))
				{
					if ((priVideo.AspectRatioCode != secVideo.AspectRatioCode)
						&& (VideoFormatCode.Format_480i == priVideo.VideoFormat || VideoFormatCode.Format_576i == priVideo.VideoFormat))
					{
						result.Code = AuthAppResultCode.VRFY_PiP_SDMV_InvalidAspectRaito_Conbination;
						if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
						{
							SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
						}
						else
						{
							return result;
						}
					}
				}
				else
				{
					result.Code = AuthAppResultCode.VRFY_PiP_SDMV_InvalidAspectRaito_Conbination;
					if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
					{
						SetErrorCode(ObjectType.PlayItem, piID, result.Code,
							String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
					}
					else
					{
						return result;
					}
				}
			}
			else
			{
				result.Code = AuthAppResultCode.VRFY_PiP_SDMV_InvalidAspectRaito_Conbination;
				if (BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option)
				{
					SetErrorCode(ObjectType.PlayItem, piID, result.Code,
						String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_PrimarySecondaryVideoInfos"), priVideo.CodingType, priVideo.ID, spiID, secVideo.CodingType, secVideo.ID));
				}
				else
				{
					return result;
				}
			}

			// Reaching here with Success means the pair passed every check in either mode.
			return result;
		}
		/// <summary>
		/// Places the secondary, scaled by the block's scale type, at the block's position and
		/// fails unless its whole rectangle lies inside the primary size and neither coordinate is
		/// negative. For example, a 1920-wide primary with a position of 1500 and a scaled width of
		/// 480 gives 1920 - 1980 = -60 and fails. Nothing is recorded here; the caller must handle
		/// the code.
		/// </summary>
		private AuthAppResult CheckSecondaryVideoPosition(VideoAsset priVideo, VideoAsset secVideo, PipMetadata.PipBlockHeader.PipBlockData pipBlock)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			Size targetSize = PiPMetadataLib.GetScaleSize(priVideo, secVideo, pipBlock.PiPScaleType);
			Size primaryVideoSize = PiPMetadataLib.GetScaleSizePrimaryVideo(priVideo);
			if ((primaryVideoSize.Width - (pipBlock.PiPHorizontalPosition + targetSize.Width) < 0) || (pipBlock.PiPHorizontalPosition < 0)
				|| (primaryVideoSize.Height - (pipBlock.PiPVerticalPosition + targetSize.Height) < 0) || (pipBlock.PiPVerticalPosition < 0))
			{
				result.Code = AuthAppResultCode.VRFY_PiP_SecondaryVideo_InvalidPosition;
			}
			return result;
		}

		/// <summary>
		/// 再生リスト内の各再生項目のビデオストリームが、前の再生項目のビデオストリームと同じ属性を持つか確認します。
		/// </summary>
		/// <param name="playList">再生リスト</param>
		/// <returns>チェック結果</returns>
		private AuthAppResult VerifyVideoStreamInPlayList(PlayList playList)
		{
			// The Error code is never returned from this method; the result is set to Success
			// before the end, and failures reach the caller only through SetErrorCode or the
			// Interrupt return.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			ArrayList errList = new ArrayList();

			VideoAsset cvideo = null;
			// pvideo is the video of the last play item that qualified, and each later qualifying
			// item is compared against it.
			VideoAsset pvideo = null;

			for (int i = 0; i < playList.Number_of_PlayItems; i++)
			{
				PlayItem pi = playList.GetPlayItemByIdx(i);
				if (null == pi)
				{
					continue;
				}
				if (false == pi.HasClip)
				{
					continue;
				}
				ClipInfo clInfo = GetClipInfo(pi.ClipInfoID);
				if ((null == clInfo) || !clInfo.HasVideoStream)
				{
					continue;
				}
				// A play item whose STN table has no video entry at index 0 is skipped, even
				// though the comparison itself uses the clip's video stream.
				if (null == pi.GetVideoStreamFromSTN_table(0))
				{
					continue;
				}
				// The first qualifying play item only sets the baseline and is not compared.
				if (null == pvideo)
				{
					pvideo = (VideoAsset)clInfo.VideoStream.StreamAsset;
					continue;
				}

				cvideo = (VideoAsset)clInfo.VideoStream.StreamAsset;

				// IsSameVideoStream appends codes to errList, and the loop stops at the first pair
				// that adds any, so at most one mismatching pair is reported.
				IsSameVideoStream(cvideo, pvideo, errList);
				if (0 < errList.Count)
				{
					break;
				}

				// Skipped play items leave the baseline unchanged, so a play item without video
				// does not break the chain of comparisons.
				pvideo = cvideo;
			}

			//エラー登録
			foreach (AuthAppResultCode code in errList)
			{
				// In Interrupt mode the first code is returned without being recorded; otherwise
				// every code is recorded on the play list.
				if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
				{
					return new AuthAppResult(code);
				}
				SetErrorCode(ObjectType.PlayList, playList.ID, code);
			}

			//エラーが１件でもあれば、追加登録
			if (0 < errList.Count)
			{
				// One summary code is added after the individual codes whenever any mismatch was
				// found.
				SetErrorCode(ObjectType.PlayList, playList.ID
							, AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem);
			}

			// Success is returned even when errors were recorded, so callers learn of failures
			// only from the recorded codes unless Interrupt mode is set.
			result.Code = AuthAppResultCode.Success;
			return result;
		}
		/// <summary>
		/// 再生リストに定義されているプライマリ音声がセットされているかを確認
		/// </summary>
		/// <param name="playList">再生リスト</param>
		/// <returns>チェック結果</returns>
		private AuthAppResult VerifyAudioNumInPlayList(PlayList playList)
		{
			// The Error code is returned only when a null play item is met, which also stops the
			// scan of later items.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			for (int i = 0; i < playList.Number_of_PlayItems; ++i)
			{
				PlayItem pi = playList.GetPlayItemByIdx(i);
				if ( pi == null)
				{
					return result;
				}
				// A play item that has secondary audio entries but no primary audio entries fails
				// this check.
				if (pi.Number_of_secondary_audio_stream_entries > 0 && pi.Number_of_primary_audio_stream_entries == 0)
				{
					if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
					{
						result.Code = AuthAppResultCode.VRFY_InvalidPlayItem_ThereIsNoPriAudio_butIsSecAudio;
						return result;
					}
					else
					{
						// Outside Interrupt mode the same code is recorded once for each offending
						// play item.
						SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.VRFY_InvalidPlayItem_ThereIsNoPriAudio_butIsSecAudio);
					}
				}
			}
			result.Code = AuthAppResultCode.Success;
			return result;
		}
		/// <summary>
		/// 同期サブパス内で連続するサブプレイアイテム間の、プライマリ音声・セカンダリ音声・セカンダリビデオのコーデック一致チェック
		/// </summary>
		/// <param name="subPath">サブパス</param>
		/// <returns>チェック結果</returns>
		private AuthAppResult VerifyStreamInSubPath(SubPath subPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			ArrayList errList = new ArrayList();

			// Only the two synchronous PiP sub path types are checked; every other type passes at
			// once.
			if (subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES ||
				subPath.SubPathType == SubPathType.InMux_Sync_PiP)
			{
			}
			else
			{
				//同期対象ではない
				result.Code = AuthAppResultCode.Success;
				return result;
			}

			SubPlayItem cSubPlayItem = null;//チェック対象のサブプレイアイテム
			SubPlayItem pSubPlayItem = null;//チェック対象の前のサブプレイアイテム
			ClipInfo cClipInfo = null;//チェック対象
			ClipInfo pClipInfo = null;//チェック対象の前
			ArrayList cclipStreamUsedStatusList = null;//利用可能なストリームか？
			ArrayList pclipStreamUsedStatusList = null;//利用可能なストリームか？

			for (int i = 0; i < subPath.Number_of_SubPlayItems; i++)
			{
				cSubPlayItem = subPath.GetSubPlayItemByIdx(i);//対象サブプレイアイテム
				if (null == cSubPlayItem || false == cSubPlayItem.HasClip)
				{
					continue;
				}
				cClipInfo = GetClipInfo(cSubPlayItem.ClipInfoID);//Clipインフォの取得
				if (null == cClipInfo)
				{
					continue;
				}

				SubPlayItem relationSubPlayItem = null;
				// A sub play item at index 0 among those synced to its play item supplies its own
				// usable-stream list. Any later one takes the list from that group's first sub
				// play item, so every member of a group is judged by the same usable streams.
				if (0 == subPath.GetSubPlayItemIdxSameSyncPI(cSubPlayItem.ID))
				{
					relationSubPlayItem = cSubPlayItem;
				}
				else
				{
					long relationSubPlayItemID = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)cSubPlayItem.Sync_PlayItem_id, 0);
					relationSubPlayItem = subPath.GetSubPlayItemByID(relationSubPlayItemID);
				}
				//対象のストリーム利用可能なストリーム取得
				cclipStreamUsedStatusList = ClipStreamLib.GetUsedStreamList(m_prjMng, relationSubPlayItem, 0);
				if (null == cclipStreamUsedStatusList)
				{
					// A missing list skips the item without moving the baseline, so the next item
					// is compared with the last one that had a list.
					continue;
				}
				//クリップ情報の取得が成功した
				if (pSubPlayItem != null && cclipStreamUsedStatusList != null)
				{
					if (pClipInfo != null && cClipInfo != null)
					{
						//オーディオチェック
						if (0 < pClipInfo.PrimaryAudioStreamNum && 0 < cClipInfo.PrimaryAudioStreamNum)
						{
							ArrayList pclipStreamOnPlayItemUsedStatusList = (ArrayList)pclipStreamUsedStatusList[(int)ClipStreamType.PrimaryAudio];
							ArrayList cclipStreamOnPlayItemUsedStatusList = (ArrayList)cclipStreamUsedStatusList[(int)ClipStreamType.PrimaryAudio];

							ArrayList pPrimaryAudioStreamList = (ArrayList)pClipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
							ArrayList cPrimaryAudioStreamList = (ArrayList)cClipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
							// Streams are paired by index, and a pair is compared only when that
							// index is usable in both the previous and the current sub play item.
							for (int aIndex = 0; aIndex < cPrimaryAudioStreamList.Count; aIndex++)
							{
								if (pclipStreamOnPlayItemUsedStatusList.Contains(aIndex))
								{																		//使用できるストリームか？
									if (cclipStreamOnPlayItemUsedStatusList.Contains(aIndex))
									{																	//使用できるストリームか？
										AudioAsset pPrimaryAudioAsset = (AudioAsset)((ClipStreamInfo)pPrimaryAudioStreamList[aIndex]).StreamAsset;
										AudioAsset cPrimaryAudioAsset = (AudioAsset)((ClipStreamInfo)cPrimaryAudioStreamList[aIndex]).StreamAsset;

										if (pPrimaryAudioAsset.CodingType != cPrimaryAudioAsset.CodingType)
										{
											AuthAppResultCode audioErr = AuthAppResultCode.VRFY_Different_CurAudio_PreAudio_CodingType;
											errList.Add(audioErr);
											// The first codec mismatch ends the primary audio loop
											// only; the secondary audio and secondary video checks
											// still run and may add more codes.
											break;
										}
									}
								}
							}
						}//オーディオチェック

						//セカンダリオーディオチェック
						if (0 < pClipInfo.SecondaryAudioStreamNum && 0 < cClipInfo.SecondaryAudioStreamNum)
						{
							ArrayList pclipStreamOnPlayItemUsedStatusList = (ArrayList)pclipStreamUsedStatusList[(int)ClipStreamType.SecondaryAudio];
							ArrayList cclipStreamOnPlayItemUsedStatusList = (ArrayList)cclipStreamUsedStatusList[(int)ClipStreamType.SecondaryAudio];

							ArrayList pSecondaryAudioStreamList = (ArrayList)pClipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);
							ArrayList cSecondaryAudioStreamList = (ArrayList)cClipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);
							for (int aIndex = 0; aIndex < cSecondaryAudioStreamList.Count; aIndex++)
							{
								if (pclipStreamOnPlayItemUsedStatusList.Contains(aIndex))
								{																		//使用できるストリームか？
									if (cclipStreamOnPlayItemUsedStatusList.Contains(aIndex))
									{																	//使用できるストリームか？
										AudioAsset pSecondaryAudioAsset = (AudioAsset)((ClipStreamInfo)pSecondaryAudioStreamList[aIndex]).StreamAsset;
										AudioAsset cSecondaryAudioAsset = (AudioAsset)((ClipStreamInfo)cSecondaryAudioStreamList[aIndex]).StreamAsset;

										if (pSecondaryAudioAsset.CodingType != cSecondaryAudioAsset.CodingType)
										{
											AuthAppResultCode audioErr = AuthAppResultCode.VRFY_Different_CurAudio_PreAudio_CodingType;
											errList.Add(audioErr);
											break;
										}
									}
								}
							}
						}//セカンダリオーディオチェック

						//セカンダリビデオチェック
						if (0 < pClipInfo.SecondaryVideoStreamNum && 0 < cClipInfo.SecondaryVideoStreamNum)
						{
							ArrayList pclipStreamOnPlayItemUsedStatusList = (ArrayList)pclipStreamUsedStatusList[(int)ClipStreamType.SecondaryVideo];
							ArrayList cclipStreamOnPlayItemUsedStatusList = (ArrayList)cclipStreamUsedStatusList[(int)ClipStreamType.SecondaryVideo];

							ArrayList pSecondaryVideoStreamList = (ArrayList)pClipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryVideo);
							ArrayList cSecondaryVideoStreamList = (ArrayList)cClipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryVideo);
							for (int aIndex = 0; aIndex < cSecondaryVideoStreamList.Count; aIndex++)
							{
								if (pclipStreamOnPlayItemUsedStatusList.Contains(aIndex))
								{																		//使用できるストリームか？
									if (cclipStreamOnPlayItemUsedStatusList.Contains(aIndex))
									{																	//使用できるストリームか？
										VideoAsset pSecondaryVideoAsset = (VideoAsset)((ClipStreamInfo)pSecondaryVideoStreamList[aIndex]).StreamAsset;
										VideoAsset cSecondaryVideoAsset = (VideoAsset)((ClipStreamInfo)cSecondaryVideoStreamList[aIndex]).StreamAsset;

										if (pSecondaryVideoAsset.CodingType != cSecondaryVideoAsset.CodingType)
										{
											AuthAppResultCode secondaryVideoErr = AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_CodingType;
											errList.Add(secondaryVideoErr);
											break;
										}
										// Once the secondary video codecs match, the
										// codec-specific comparison judges the remaining
										// parameters, and any failure adds the summary code as
										// well as the codes the comparison appended.
										switch (cSecondaryVideoAsset.CodingType)
										{
											case CodingType.Video_MPEG2:
												result = IsSameVideoStreamOfMpeg2(cSecondaryVideoAsset, pSecondaryVideoAsset, false, errList);
												break;
											case CodingType.Video_MPEG4AVC:
												result = IsSameVideoStreamOfAvc(cSecondaryVideoAsset, pSecondaryVideoAsset, false, errList);
												break;
											case CodingType.Video_VC1:
												result = IsSameVideoStreamOfVc1(cSecondaryVideoAsset, pSecondaryVideoAsset, false, errList);
												break;
										}
										if (!result.IsResultSuccess)
										{
											AuthAppResultCode secondaryVideoErr = AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem;
											errList.Add(secondaryVideoErr);
											break;
										}
									}
								}
							}
						}//セカンダリビデオチェック
					}
				}//クリップ情報の取得が成功した

				// Checking stops at the first pair of sub play items that produced any code.
				if (0 < errList.Count)
				{
					break;
				}
				//取得できた情報の保存
				pSubPlayItem = cSubPlayItem;
				pclipStreamUsedStatusList = cclipStreamUsedStatusList;
				pClipInfo = cClipInfo;

			}


			//まとめてエラー登録
			foreach (AuthAppResultCode code in errList)
			{
				// As in the play list check, Interrupt returns the first code unrecorded;
				// otherwise every code is recorded on the sub path and Success is returned.
				if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
				{
					return new AuthAppResult(code);
				}
				SetErrorCode(ObjectType.SubPath, subPath.ID, code);
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}
		/// <summary>
		/// Targetとなるセカンダリ音声ストリームのコーデックか
		/// </summary>
		/// <param name="audioStream">音声ストリーム</param>
		/// <returns>対象のコーデックであればtrue</returns>
		private bool IsTargetAudioStreamCodingTypeForIsDifferentAudios(AbstractAsset audioStream)
		{
			// Returns true only for the three coding types listed; every other coding type is not
			// a target.
			switch (audioStream.CodingType)
			{
				case CodingType.Audio_Wave:
				case CodingType.Audio_DolbyDigitalPlus_Primary:
				case CodingType.Audio_DTSHDLBR_Secondary:
					return true;
			}

			return false;

		}

		/// <summary>
		/// 同じ音声ストリームか
		/// </summary>
		/// <param name="mainAudioStream">メインの音声ストリーム</param>
		/// <param name="angleAudioStream">アングルの音声ストリーム</param>
		/// <returns>IDまたはファイルパスが同じであればtrue</returns>
		private bool IsSameAudioStreamForIsDifferentAudios(AudioAsset mainAudioStream, AudioAsset angleAudioStream)
		{
			// Two streams count as the same when either their IDs match or their file paths are
			// equal, so a copy under a new ID but at the same path still matches.
			if (mainAudioStream.ID == angleAudioStream.ID)
			{
				return true;
			}
			if (mainAudioStream.FilePath.Equals(angleAudioStream.FilePath))
			{
				return true;
			}

			return false;
		}


		#endregion
	}

	#endregion
}
