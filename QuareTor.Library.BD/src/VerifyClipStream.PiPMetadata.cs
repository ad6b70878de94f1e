/*
 * Checks the picture-in-picture (PiP) metadata attached to a playlist and the secondary video
 * streams it points to, collecting errors in m_errList. VerifyPiPMetadata is the entry point: for
 * each block header of the playlist's PiP metadata it calls CheckPiPVideoStream and then
 * CheckPiPTimeStampInterval. CheckPiPVideoStream resolves the play item, the sub play item, the
 * clip and the primary and secondary VideoAsset objects, then calls CheckSecondaryVideoStream.
 * That method uses the IsAllowedToSetSecondaryVideo overloads to match codec parameters against
 * per-codec format tables before it applies bit-rate and buffer limits. Every check reads
 * m_option: with LogoutAndContinue it adds an entry through SetErrorCode, and with Interrupt the
 * callers return on the first failure.
 */
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;
using QuareTor.Xml.MetadataMaker;
using QuareTor.Library;
using QuareTor.Library.CPS;

namespace QuareTor.Library.BD {
	/// <summary>
	/// クリップストリームのベリファイを行うクラス
	/// </summary>
	public partial class VerifyClipStream : VerifyBase {

		#region private method
		/// <summary>
		/// オブジェクトタイプ → 文字列に変換
		/// </summary>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <returns>文字列</returns>
		private string GetObjectTypeString(ObjectType objectType) {
			// Maps each listed ObjectType to a fixed label; any other value, including PlayList
			// and SubPlayItem, yields "Unknown".
			string ret = null;
			switch (objectType) {
				case ObjectType.Video: ret = "Video"; break;
				case ObjectType.Audio: ret = "Audio"; break;
				case ObjectType.PG:    ret = "PG"; break;
				case ObjectType.IG:    ret = "IG"; break;
				case ObjectType.TextST:ret = "TextST"; break;
				default:               ret = "Unknown"; break;
			}
			return ret;
		}
		/// <summary>
		/// ストリームタイプ → 文字列に変換
		/// </summary>
		/// <param name="streamType">ストリームタイプ</param>
		/// <returns>文字列</returns>
		private string GetStreamTypeString(StreamType streamType) {
			// PrimaryAudio maps to the plain label "Audio", while SecondaryAudio keeps its own
			// label; stream types not listed yield "Unknown".
			string ret = null;
			switch (streamType) {
				case StreamType.Video:   ret = "Video"; break;
				case StreamType.PrimaryAudio:   ret = "Audio"; break;
				case StreamType.PG_TextST: ret = "PG_TextST"; break;
				case StreamType.IG:      ret = "IG"; break;
				case StreamType.SecondaryAudio:    ret = "SecondaryAudio"; break;
				case StreamType.SecondaryVideo:    ret = "SecondaryVideo"; break;
				default:                           ret = "Unknown"; break;
			}
			return ret;
		}
		/// <summary>
		/// エラーコードを設定
		/// </summary>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <param name="assetID">アセットID</param>
		/// <param name="errCode">エラーコード</param>
		private void SetErrorCode( ObjectType objectType, long assetID, AuthAppResultCode errCode ) {
			// Wraps one failure in a new ErrorStatus and appends it to m_errList; every call in
			// this class is guarded by m_option being LogoutAndContinue, so no entry is kept in
			// the other modes.
			BDSpecVerifier.ErrorStatus		err = new BDSpecVerifier.ErrorStatus();
			err.objectType			= objectType;
			err.assetID				= assetID;
			err.errCode				= errCode;
			m_errList.Add( err );
		}
		/// <summary>
		/// エラーコードを設定
		/// </summary>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <param name="assetID">アセットID</param>
		/// <param name="errCode">エラーコード</param>
		/// <param name="addInf">付加情報</param>
		private void SetErrorCode( ObjectType objectType, long assetID, AuthAppResultCode errCode, string addInf ) {
			// Works like the three-argument overload but also stores a free-text detail, such as
			// the referenced ID or a formatted resource message, in addtionalInfo.
			BDSpecVerifier.ErrorStatus		err = new BDSpecVerifier.ErrorStatus();
			err.objectType			= objectType;
			err.assetID				= assetID;
			err.errCode				= errCode;
			err.addtionalInfo		= addInf;
			m_errList.Add( err );
		}
		/// <summary>
		/// PiPメタデータのベリファイを行う
		/// </summary>
		/// <param name="playList">プレイリスト</param>
		/// <returns>結果</returns>
		private AuthAppResult VerifyPiPMetadata( PlayList playList ) {
			// Starts as Success, so a playlist with no secondary video entry passes without any
			// check.
			AuthAppResult	result		= new AuthAppResult(AuthAppResultCode.Success);

			// i is declared outside the loop because its final value shows whether a play item
			// with secondary video entries was found; null play items are skipped.
			int i = 0;
			for( ; i < playList.Number_of_PlayItems; ++i ) {
				PlayItem playItem = playList.GetPlayItemByIdx(i);
				if( null != playItem && 0 < playItem.Numbre_of_secondary_video_stream_entries ) {
					break;
				}
			}
			// If no play item has a secondary video entry, i equals Number_of_PlayItems and the
			// playlist needs no PiP metadata.
			if( i < playList.Number_of_PlayItems ) {
				// プレイリストはセカンダリビデオアセットを含む
				PipMetadata pip = (PipMetadata)playList.ExtensionData;
				// The direct cast above throws if ExtensionData holds some other type; a null
				// value passes the cast and is reported here as missing PiP metadata.
				if( null == pip ) {
					result.Code		= AuthAppResultCode.VRFY_PiP_PlayListIsNotFoundPiPMetadata;	// -2600
					if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
						SetErrorCode(ObjectType.PlayList, playList.ID, result.Code);
					}
					return result;
				}
				// pipメタデータをベリファイしていく
				for( int n = 0; n < pip.NumOfPiPBlockHeaderEntries; ++n ) {
					PipMetadata.PipBlockHeader pipHeader = pip.GetPiPInfoByIdx(n);

					// result is replaced by each check, so outside Interrupt mode the value
					// returned reflects only the last check run; earlier failures that were logged
					// remain in m_errList.
					result = CheckPiPVideoStream( playList, pipHeader );
					if( !result.IsResultSuccess && BDSpecVerifier.VerifyErrorOption.Interrupt == m_option ) {
						return result;
					}
					// The timestamp check runs even when the stream check failed, unless m_option
					// is Interrupt.
					result = CheckPiPTimeStampInterval( playList, pipHeader );
					if( !result.IsResultSuccess && BDSpecVerifier.VerifyErrorOption.Interrupt == m_option ) {
						return result;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// PiPビデオストリームのチェックを行う
		/// </summary>
		/// <param name="playList">プレイリスト</param>
		/// <param name="pipHeader">pipメタデータのブロックヘッダ</param>
		/// <returns>結果</returns>
		private AuthAppResult CheckPiPVideoStream( PlayList playList, PipMetadata.PipBlockHeader pipHeader ) {
			AuthAppResult	result		= new AuthAppResult(AuthAppResultCode.Success);

			// RefToPlayItemId is cast and used directly as the play item index; when that index
			// has no item, the error is recorded against the playlist with the referenced value.
			PlayItem playItem = playList.GetPlayItemByIdx((int)pipHeader.RefToPlayItemId);
			if( null == playItem ) {
				result.Code		= AuthAppResultCode.VRFY_PiP_PrimaryVideoStreamNotFound;	// -2601
				if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
					SetErrorCode(ObjectType.PlayList
							, playList.ID, result.Code, string.Format("{0}", (long)pipHeader.RefToPlayItemId));
				}
				return result;
			}
			// Looks up, through m_prjMng, the sub play item behind the referenced secondary video
			// stream number of this play item.
			SubPlayItem spi = ClipStreamLib.GetSubPlayItemByStreamIdx( playItem
					, StreamType.SecondaryVideo, pipHeader.RefToSecVideoStreamId, m_prjMng );
			if( null == spi ) {
				result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamNotFound;	// -2602
				if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
					SetErrorCode(ObjectType.PlayItem
							, playItem.ID, result.Code, string.Format("{0}", pipHeader.RefToSecVideoStreamId));
				}
				return result;
			}
			// The clip index, -1 when not found, is needed together with the sub play item to
			// fetch the secondary VideoAsset; this lookup failure and a null asset report the same
			// error code as a missing sub play item.
			int idxClip = PiPMetadataLib.GetClipIdxBySecondaryVideoID( m_prjMng, playItem, pipHeader.RefToSecVideoStreamId );
			if( -1 == idxClip ) {
				result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamNotFound;	// -2602
				if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
					SetErrorCode(ObjectType.PlayItem
							, playItem.ID, result.Code, string.Format("{0}", pipHeader.RefToSecVideoStreamId));
				}
				return result;
			}
			VideoAsset secVideo = PiPMetadataLib.GetSecondaryVideo(m_prjMng, spi, idxClip);
			if( null == secVideo ) {
				result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamNotFound;	// -2602
				if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
					SetErrorCode(ObjectType.PlayItem
							, playItem.ID, result.Code, string.Format("{0}", pipHeader.RefToSecVideoStreamId));
				}
				return result;
			}

			// セカンダリビデオのベリファイ
			result = CheckSecondaryVideoStream( secVideo, spi.ID );
			if( !result.IsResultSuccess && BDSpecVerifier.VerifyErrorOption.Interrupt == m_option ) {
				return result;
			}

			// プライマリビデオ情報を取得
			VideoAsset primaryVideo = PiPMetadataLib.GetPrimaryVideo(m_prjMng, playItem);
			// A missing primary video is recorded against the playlist with the referenced play
			// item index, the same way as the failed lookup at the top.
			if( null == primaryVideo ) {
				result.Code		= AuthAppResultCode.VRFY_PiP_PrimaryVideoStreamNotFound;	// -2601
				if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
					SetErrorCode(ObjectType.PlayList
							, playList.ID, result.Code, string.Format("{0}", (long)pipHeader.RefToPlayItemId));
				}
				return result;
			}
			// プライマリとセカンダリの組み合わせチェック
			result = CheckPiPCombination(primaryVideo, secVideo, playItem.ID, spi.ID);
			// Unlike the other checks, a failed primary/secondary combination ends the method
			// whatever m_option is, so position checks run only for a valid pair; no m_errList
			// entry is added here for it.
			if( !result.IsResultSuccess ) {
				return result;
			}

			// ビデオストリーム毎のpipメタデータをチェックする
			for( int n = 0; n < pipHeader.NumOfPiPBlockDataEntries; ++n ) {
				// Null composition entries are skipped here, whereas CheckPiPTimeStampInterval
				// treats them as an error.
				PipMetadata.PipBlockHeader.PipBlockData pipData = pipHeader.GetPiPCompositionByIdx(n);
				if( null == pipData ) {
					continue;
				}
				// pp10.4.1  セカンダリビデオストリームとの整合性
				result = CheckSecondaryVideoPosition(primaryVideo, secVideo, pipData);
				// The first entry whose position fails stops the loop, so at most one position
				// error per block header is logged; it carries the secondary asset ID and the sub
				// play item ID.
				if( !result.IsResultSuccess ) {
					if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
						SetErrorCode(ObjectType.PlayList
							, playList.ID, result.Code
							, string.Format( MessageResourceAccessor.GetMessage("AdditionalInfo_SecondaryVideoInfo")
											, secVideo.ID, spi.ID));
					}
					break;
				}
			}

			return result;
		}
		/// <summary>
		/// TimeStampのインターバルチェックを行う
		/// </summary>
		/// <param name="playList">プレイリスト</param>
		/// <param name="pipHeader">pipメタデータのヘッダ</param>
		/// <returns>結果</returns>
		private AuthAppResult CheckPiPTimeStampInterval( PlayList playList, PipMetadata.PipBlockHeader pipHeader ) {
			AuthAppResult	result		= new AuthAppResult(AuthAppResultCode.Success);

			// With fewer than two composition entries there is nothing to compare, and the check
			// passes.
			if( 1 < pipHeader.NumOfPiPBlockDataEntries ) {
				// Compares each consecutive pair n and n+1, so the loop stops one short of the
				// last entry.
				for( int n = 0; n < pipHeader.NumOfPiPBlockDataEntries - 1; ++n ) {
					PipMetadata.PipBlockHeader.PipBlockData data1 = pipHeader.GetPiPCompositionByIdx(n);
					// A missing entry yields the generic Error code and adds no m_errList entry.
					if( null == data1 ) {
						result.Code		= AuthAppResultCode.Error;
						return result;
					}
					PipMetadata.PipBlockHeader.PipBlockData data2 = pipHeader.GetPiPCompositionByIdx(n+1);
					if( null == data2 ) {
						result.Code		= AuthAppResultCode.Error;
						return result;
					}
					// Each timestamp must be at least 45000 above the one before it. With 1000
					// then 46000 the difference is 45000 and passes; with 1000 then 40000 the
					// difference is 39000 and fails. A decreasing timestamp gives a negative
					// difference and also fails.
					if( 45000 > (data2.PiPTimeStamp - data1.PiPTimeStamp) ) {
						result.Code		= AuthAppResultCode.VRFY_PiP_InvalidPiPTimeStampInterval;	// -2623
						if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
							// The additional info repeats the playlist ID; only the first failing
							// pair is reported.
							SetErrorCode(ObjectType.PlayList, playList.ID, result.Code, string.Format("{0}", playList.ID));
						}
						return result;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// セカンダリビデオ毎のチェック
		/// </summary>
		/// <param name="secVideo">セカンダリビデオストリーム情報</param>
		/// <param name="spiID">Sub PlayItem ID</param>
		/// <returns>結果</returns>
		private AuthAppResult CheckSecondaryVideoStream( VideoAsset secVideo, long spiID ) {
			// Coding types other than MPEG-2, MPEG-4 AVC and VC-1 fall to the default branch and
			// return Success unchecked.
			AuthAppResult	result		= new AuthAppResult(AuthAppResultCode.Success);

			switch( secVideo.CodingType ) {
				case CodingType.Video_MPEG2: {
						VideoMPEG2	mpeg2 = secVideo as VideoMPEG2;
						// The as-cast catches a CodingType that disagrees with the object's
						// concrete class, and that case is reported as an invalid coding.
						if( null == mpeg2 ) {
							// ここには来ない
							result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamInvalidVideoCoding;	// -2603
							if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
								SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
											, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																, secVideo.CodingType, secVideo.ID));
							}
							return result;
						}
						// The stream's parameters must match a row of the MPEG-2 format table
						// before any bit-rate limit applies; a stream with no matching row is
						// reported as an invalid format.
						if( IsAllowedToSetSecondaryVideo(mpeg2) ) {
							// The listed SD formats are capped at 8000000 and the 1080/720 formats
							// at 40000000, compared against BitRate; a format matched by the table
							// but in neither group gets no bit-rate limit.
							if( VideoFormatCode.Format_480i == mpeg2.VideoFormat
								|| VideoFormatCode.Format_576i == mpeg2.VideoFormat
								|| VideoFormatCode.Format_480p == mpeg2.VideoFormat
								|| VideoFormatCode.Format_576p == mpeg2.VideoFormat ) {
								// Here the MPEG-2 branch does not return early even in Interrupt
								// mode, but it reaches the final return with this failure code
								// anyway.
								if( 8000000 < mpeg2.BitRate ) {
									result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_SDMV_BitRate_Over;	// -2604
									if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
										SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
													, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																		, mpeg2.CodingType, mpeg2.ID));
									}
								}
							}
							else if( VideoFormatCode.Format_1080i == mpeg2.VideoFormat
										|| VideoFormatCode.Format_1080p == mpeg2.VideoFormat
										|| VideoFormatCode.Foramt_720p == mpeg2.VideoFormat ) {
								if( 40000000 < mpeg2.BitRate ) {
									result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_HDMV_BitRate_Over;	// -2605
									if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
										SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
													, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																		, mpeg2.CodingType, mpeg2.ID));
									}
								}
							}
						}
						else {
							result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamInvalidVideoFormat;	// -2610
							if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
								SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
											, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																, mpeg2.CodingType, mpeg2.ID));
							}
						}
					} break;
				case CodingType.Video_MPEG4AVC: {
						VideoMPEG4AVC	mpeg4avc = secVideo as VideoMPEG4AVC;
						if( null == mpeg4avc ) {
							// ここには来ない
							result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamInvalidVideoCoding;	// -2603
							if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
								SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
											, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																, secVideo.CodingType, secVideo.ID));
							}
							return result;
						}
						// For SD formats AVC adds limits beyond bit rate, checked in this order:
						// bit rate, level, Cpb_size, then MaxDecFrameBuffering. In Interrupt mode
						// the first failure returns; in logging mode each failure is logged and
						// result keeps the last one.
						if( IsAllowedToSetSecondaryVideo(mpeg4avc) ) {
							if( VideoFormatCode.Format_480i == mpeg4avc.VideoFormat
								|| VideoFormatCode.Format_576i == mpeg4avc.VideoFormat
								|| VideoFormatCode.Format_480p == mpeg4avc.VideoFormat
								|| VideoFormatCode.Format_576p == mpeg4avc.VideoFormat ) {
								if( 8000000 < mpeg4avc.BitRate ) {
									result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_SDMV_BitRate_Over;	// -2604
									if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
										SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
													, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																		, mpeg4avc.CodingType, mpeg4avc.ID));
									}
									else {
										return result;
									}
								}
								// Cpb_size and MaxDecFrameBuffering are checked only when Level is
								// exactly Level_4_1; any other level is reported and skips both
								// checks.
								if( MPEG4Level.Level_4_1 != mpeg4avc.Level ) {
									result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_Mpeg4_InvalidLevel;	// -2606
									if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
										SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
													, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																		, mpeg4avc.CodingType, mpeg4avc.ID));
									}
									else {
										return result;
									}
								}
								else {
									if( 12000000 < mpeg4avc.Cpb_size ) {
										result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_Mpeg4_CpbSize_Over;	// -2607
										if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
											SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
														, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																			, mpeg4avc.CodingType, mpeg4avc.ID));
										}
										else {
											return result;
										}
									}
									// The limit is exclusive of equality: a value of 3110400
									// passes and 3110401 fails.
									if( 3110400 < mpeg4avc.MaxDecFrameBuffering ) {
										result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_Mpeg4_DPBSize_Over;	// -2608
										if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
											SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
														, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																			, mpeg4avc.CodingType, mpeg4avc.ID));
										}
										else {
											return result;
										}
									}
								}
							}
							else if( VideoFormatCode.Format_1080i == mpeg4avc.VideoFormat
										|| VideoFormatCode.Format_1080p == mpeg4avc.VideoFormat
										|| VideoFormatCode.Foramt_720p == mpeg4avc.VideoFormat ) {
								// For 1080/720 AVC only the bit-rate cap applies; level and buffer
								// sizes are not checked.
								if( 40000000 < mpeg4avc.BitRate ) {
									result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_HDMV_BitRate_Over;	// -2605
									if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
										SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
													, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																		, mpeg4avc.CodingType, mpeg4avc.ID));
									}
								}
							}
						}
						else {
							result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamInvalidVideoFormat;	// -2610
							if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
								SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
											, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																, mpeg4avc.CodingType, mpeg4avc.ID));
							}
						}
					} break;
				case CodingType.Video_VC1: {
						VideoVC1	vc1 = secVideo as VideoVC1;
						if( null == vc1 ) {
							// ここには来ない
							result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamInvalidVideoCoding;	// -2603
							if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
								SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
											, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																, secVideo.CodingType, secVideo.ID));
							}
							return result;
						}
						// VC-1 follows the same pattern as MPEG-2, a format-table match and then
						// bit-rate caps, with no extra limits.
						if( IsAllowedToSetSecondaryVideo(vc1) ) {
							if( VideoFormatCode.Format_480i == vc1.VideoFormat
								|| VideoFormatCode.Format_480p == vc1.VideoFormat
								|| VideoFormatCode.Format_576i == vc1.VideoFormat
								|| VideoFormatCode.Format_576p == vc1.VideoFormat ) {
								if( 8000000 < vc1.BitRate ) {
									result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_SDMV_BitRate_Over;	// -2604
									if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
										SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
													, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																		, vc1.CodingType, vc1.ID));
									}
								}
							}
							else if( VideoFormatCode.Format_1080i == vc1.VideoFormat
										|| VideoFormatCode.Format_1080p == vc1.VideoFormat
										|| VideoFormatCode.Foramt_720p == vc1.VideoFormat ) {
								if( 40000000 < vc1.BitRate ) {
									result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_HDMV_BitRate_Over;	// -2605
									if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
										SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
													, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																		, vc1.CodingType, vc1.ID));
									}
								}
							}
						}
						else {
							result.Code		= AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamInvalidVideoFormat;	// -2610
							if( BDSpecVerifier.VerifyErrorOption.LogoutAndContinue == m_option ) {
								SetErrorCode(ObjectType.SubPlayItem, spiID, result.Code
											, string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_StreamType_ID")
																, vc1.CodingType, vc1.ID));
							}
						}
					} break;
				default: { // ここには来ない
						break;
					}
			}
			return result;
		}
		/// <summary>
		/// セカンダリビデオストリームの組み合わせチェック
		/// </summary>
		/// <param name="videoMpeg2">ビデオストリーム(MPEG2)</param>
		/// <returns>結果</returns>
		private bool IsAllowedToSetSecondaryVideo(VideoMPEG2 videoMpeg2) {
			// Builds a four-value vector in the column order the MPEG-2 table is compared with:
			// width, height, 1 for a progressive sequence or else 0, and the frame rate code.
			int[]	secParam = new int[4];
			// ブロックパラメータを作成
			{
				secParam[0]		= videoMpeg2.HorizontalSize;
				secParam[1]		= videoMpeg2.VerticalSize;
				if( videoMpeg2.ProgressiveSequence ) {
					secParam[2]		= 1;
				}
				else {
					secParam[2]		= 0;
				}
				secParam[3]		= (int)videoMpeg2.FrameRateCode;
			}
			return IsAllowedToSetSecondaryVideo( secParam, Mpeg2SecondaryVideoFormatList );
		}
		/// <summary>
		/// セカンダリビデオストリームの組み合わせチェック
		/// </summary>
		/// <param name="videoMpeg4Avc">ビデオストリーム(MPEG4AVC)</param>
		/// <returns>結果</returns>
		private bool IsAllowedToSetSecondaryVideo(VideoMPEG4AVC videoMpeg4Avc) {
			// The AVC vector has six values: width, height, 1 when FrameMbsOnlyFlag is set, the
			// frame rate code, then the raw Pic_width_in_mbs_minus1 and
			// Pic_height_in_map_units_minus1 fields, so the table must hold those minus-one values
			// as stored.
			int[]	secParam = new int[6];
			// ブロックパラメータを作成
			{
				secParam[0]		= videoMpeg4Avc.HorizontalSize;
				secParam[1]		= videoMpeg4Avc.VerticalSize;
				if( videoMpeg4Avc.FrameMbsOnlyFlag ) {
					secParam[2]		= 1;
				}
				else {
					secParam[2]		= 0;
				}
				secParam[3]		= (int)videoMpeg4Avc.FrameRateCode;
				secParam[4]		= videoMpeg4Avc.Pic_width_in_mbs_minus1;
				secParam[5]		= videoMpeg4Avc.Pic_height_in_map_units_minus1;
			}
			return IsAllowedToSetSecondaryVideo( secParam, Mpeg4AvcSecondaryVideoFormatList );
		}
		/// <summary>
		/// セカンダリビデオストリームの組み合わせチェック
		/// </summary>
		/// <param name="videoVc1">ビデオストリーム(VC1)</param>
		/// <returns>結果</returns>
		private bool IsAllowedToSetSecondaryVideo(VideoVC1 videoVc1) {
			// The VC-1 vector puts 1 in the third column when INTERLACE is set, the opposite sense
			// to the MPEG-2 progressive flag, so the VC-1 table's third column is compared against
			// the interlace flag.
			int[]	secParam = new int[4];
			// ブロックパラメータを作成
			{
				secParam[0]		= videoVc1.MAX_CODED_WIDTH;
				secParam[1]		= videoVc1.MAX_CODED_HEIGHT;
				if( videoVc1.INTERLACE ) {
					secParam[2]		= 1;
				}
				else {
					secParam[2]		= 0;
				}
				secParam[3]		= (int)videoVc1.FrameRateCode;
			}
			return IsAllowedToSetSecondaryVideo( secParam, Vc1SecondaryVideoFormatList );
		}
		/// <summary>
		/// セカンダリビデオストリームの組み合わせチェック
		/// </summary>
		/// <param name="videoParam">ビデオストリームのパラメータ</param>
		/// <param name="formatList">ビデオストリーム組み合わせリスト</param>
		/// <returns>結果</returns>
		private bool IsAllowedToSetSecondaryVideo(int[] videoParam, int[,] formatList) {
			// Returns true at the first row whose leading videoParam.Length columns all equal the
			// vector; any further columns are ignored, and an empty table gives false. For the
			// vector {1, 2, 0, 3} against rows {1, 2, 1, 3} and {1, 2, 0, 3}, the first row fails
			// at column 2 and the second row matches.
			bool	match = false;
			for( int i = 0; i < formatList.GetLength(0); ++i ) {
				match = true;
				for( int n = 0; n < videoParam.Length; ++n ) {
					if( videoParam[n] != formatList[i, n] ) {
						match = false;
						break;
					}
				}
				if( match ) {
					return true;
				}
			}
			return false;
		}
		#endregion

	}

}
