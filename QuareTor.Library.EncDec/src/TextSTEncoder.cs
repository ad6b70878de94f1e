/*
 * Writes a TextSTAsset out as an elementary stream plus an MUI index file. Encode builds the video
 * frame grid that Segment_DPS uses, validates the asset with TextSTChecker, then opens both files.
 * EncodeMain builds the font list, writes one DSS carrying the total page count, then one DPS per
 * dialog presentation in time order, each through the shared data buffer, WriteSegment and
 * WriteMUIFile. Before each DPS, its regions' style references are stamped with the RegionStyleID
 * of the matching DSS style. The static helpers flag regions that repeat the previous page's style
 * and text as continuous.
 */
using System;
using System.Collections;
using QuareTor.Resource;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;
using QuareTor.Common.Exceptions;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	///   エンコード処理クラス
	/// </summary>
	public class TextSTEncoder : Encoder
	{
		/// <summary>
		/// TextSTAsset
		/// </summary>
		private TextSTAsset m_textST = null;
		/// <summary>
		/// Segment_DSSクラス
		/// </summary>
		private Segment_DSS m_segment_DSS = null;
		/// <summary>
		/// Segment_DPSクラス
		/// </summary>
		private Segment_DPS m_segment_DPS = null;
		/// <summary>
		/// TextSTチェッククラス
		/// </summary>
		private TextSTChecker m_checker = null;
		/// <summary>
		/// TextSTFontListクラス
		/// </summary>
		private TextSTFontList m_fontList = null;
		/// <summary>
		/// VideoFrameGrid_TextSTクラス
		/// </summary>
		private VideoFrameGrid_TextST m_videoFrameGrid = null;

		/// <summary>
		///   エンコードクラスのコンストラクタ
		/// </summary>
		/// <param name="pmng">プロジェクトマネージャオブジェクト</param>
		/// <param name="textST">TextSTのアセット</param>
		/// <param name="esFileName">ESのファイル名</param>
		/// <param name="muiFileName">MUIのファイル名</param>
		public TextSTEncoder(
			ProjectMng pmng, TextSTAsset textST
			, string esFileName, string muiFileName)
			: base(pmng, CodingType.TextSubtitle, esFileName, muiFileName)
		{
			m_textST = textST;

			// The font list is shared by both segment encoders; the font register argument is null
			// on this side.
			m_fontList = new TextSTFontList(pmng);

			m_segment_DSS = new Segment_DSS(m_fontList, m_assetFactory, textST, null, textST.VideoWidth, textST.VideoHeight);
			m_segment_DSS.Asset = textST.DialogStyle;
			// Segment_DPS gets the dialog style so presentations encode against the same style set
			// as the DSS.
			m_segment_DPS = new Segment_DPS(m_fontList, m_assetFactory, null, textST.DialogStyle, textST.FrameRate);
			SetFrameRate(textST.FrameRate);

			m_checker = new TextSTChecker(textST, m_frameDuration, EncDecMode.Enc);
		}

		/// <summary>
		/// リソースを解放します。
		/// </summary>
		public new void Dispose()
		{
			// Because this method hides the base Dispose rather than overriding it, it runs only
			// when called through a TextSTEncoder reference.
			base.Dispose();

			m_segment_DSS = null;
			m_checker = null;

			if (m_segment_DPS != null)
			{
				// The DPS segment and frame grid are disposed; the DSS segment and checker are
				// only dropped.
				m_segment_DPS.Dispose();
				m_segment_DPS = null;
			}

			if (m_videoFrameGrid != null)
			{
				m_videoFrameGrid.Dispose();
				m_videoFrameGrid = null;
			}
		}

		/// <summary>
		///  エンコードを行います
		/// </summary>
		public void Encode()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			try
			{
				// The grid is built from base-class video and timing fields, so they must be set
				// before Encode; it is handed to Segment_DPS before any DPS is encoded.
				m_videoFrameGrid = new VideoFrameGrid_TextST(m_videoAsset, m_vesInfo_video
					, m_presentationStartTime, m_presentationEndTime, m_textST, (uint)m_videoOffset
					, m_syncStartPTSOfPlayItem, m_adjustEncodeMode);
				m_segment_DPS.VideoFrameGrid = m_videoFrameGrid;

				// VideoFrameGridの初期化
				if ((result = m_videoFrameGrid.Init()).IsResultSuccess == false)
				{
					Finished(result);
					return;
				}

				// TextSTAssetの問題チェック
				if ((result = CheckTextSTAsset()).IsResultSuccess == false)
				{
					Finished(result);
					return;
				}

				// プログレス開始
				StartProgress("Encoding ES file...", (uint)(m_textST.NumberOfTotalPages + 1));	// DSS付き

				// ESファイルを開く
				if ((result = OpenESFile()).IsResultSuccess == false)
				{
					Finished(result);
					return;
				}
				// MUIファイルを開く
				if ((result = OpenMUIFile()).IsResultSuccess == false)
				{
					// The ES file is closed with the failing result when the MUI file cannot be
					// opened.
					CloseESFile(result);
					Finished(result);
					return;
				}

				// TextSTに対してエンコード処理を行う
				if ((result = EncodeMain()).IsResultSuccess == false)
				{
					CloseESFile(result);
					CloseMUIFile(result);
					Finished(result);
					return;
				}

				CloseESFile(result);
				CloseMUIFile(result);
			}
			catch (Exception exception)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, exception.Message);
				result.Code = AuthAppResultCode.Error;
			}
			Finished(result);
		}

		/// <summary>
		/// TextSTアセットをエンコードする 
		/// </summary>
		/// <returns>処理結果</returns>
		private AuthAppResult EncodeMain()
		{
			AuthAppResult result = null;

			//Segment_DSSがうまくエンコードできるよう、フォントリストを作っておく。
			if ((result = m_fontList.MakeFontList(m_textST)).IsResultSuccess == false)
			{
				return result;
			}

			// DSSを書き込む
			if ((result = EncodeDSS((ushort)m_textST.NumberOfTotalPages)).IsResultSuccess == false)
			{
				return result;
			}
			AddProgress();

			// DPSを書き込む
			ArrayList dps_array = m_textST.GetSortedByTimeArray();
			TextSTDialogPresentation dps_asset = null;
			try
			{
				// The loop also stops once a DPS fails, but AddProgress still counts that DPS.
				for (int i = 0; i < dps_array.Count && result.IsResultSuccess; i++)
				{
					dps_asset = (TextSTDialogPresentation)dps_array[i];
					if (IsCancel())
					{
						result.Code = AuthAppResultCode.Cancel;
						break;
					}

					//DialogRegionに内包される、参照先のRegionStyleRefのアセット情報を元に
					//結線されるRegionStyleRefにRegionStyleIDをセットする
					if ((result = SetRegionStyleRef(m_textST.DialogStyle.RegionStyles, dps_asset)).IsResultSuccess == false)
					{
						break;
					}

					//DPSをエンコードする
					result = EncodeDPS(i, dps_asset);
					AddProgress();
				}
			}
			catch (Exception exception)
			{
				// フレームワークのエラーはここでキャッチ 
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, exception.Message);
				result.Code = AuthAppResultCode.Error;
			}

			// Cancellation is not logged as an error; other failures name the TextST and the last
			// presentation attempted.
			if (result.IsResultSuccess == false
				&& result.Code != AuthAppResultCode.Cancel)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TextSTEncodeError_DialogPresentation"
					, m_textST.Name, dps_asset.Name);
			}
			return result;
		}

		/// <summary>
		/// DSSをエンコードする
		/// </summary>
		/// <param name="number_of_dialog_presentation_segments">DPSの数</param>
		/// <returns>処理結果</returns>
		private AuthAppResult EncodeDSS(ushort number_of_dialog_presentation_segments)
		{
			AuthAppResult result = null;
			// The DSS carries the number of presentation segments that follow.
			m_segment_DSS.NumberOfDialogPresentationSegments = number_of_dialog_presentation_segments;

			// DSSをエンコードする
			if ((result = m_segment_DSS.Encode(m_dataBuff, 0)).IsResultSuccess == false)
			{
				return result;
			}
			// ESファイルに書く
			if ((result = WriteSegment(m_segment_DSS)).IsResultSuccess == false)
			{
				return result;
			}
			// The MUI entry is written only after the segment reached the ES file; each segment is
			// built from buffer offset 0, so the buffer holds one segment at a time.
			result = WriteMUIFile(m_segment_DSS);
			return result;
		}

		/// <summary>
		/// DPSを1つをエンコードする
		/// </summary>
		/// <param name="idx">TextST全体での何番目のエンコードか</param>
		/// <param name="dpsAsset">DPSアセット</param>
		/// <returns>処理結果</returns>
		private AuthAppResult EncodeDPS(int idx, TextSTDialogPresentation dpsAsset)
		{
			AuthAppResult result = null;
			// The single Segment_DPS instance is re-pointed at each presentation in turn.
			m_segment_DPS.Asset = dpsAsset;

			// DPSをエンコードする
			if ((result = m_segment_DPS.Encode(m_dataBuff, 0)).IsResultSuccess == false)
			{
				return result;
			}
			// ESファイルに書く
			if ((result = WriteSegment(m_segment_DPS)).IsResultSuccess == false)
			{
				return result;
			}

			// 調整の場合はエンコード結果を調整データに格納する
			if (m_adjustEncodeMode)
			{
				// In adjust mode the first DPS sets the adjusted start and every DPS overwrites
				// the adjusted end, so with three presentations the start comes from index 0 and
				// the end from index 2; both have the default video offset PTS removed.
				if (idx == 0)
				{
					m_textST.TextSTStartTime_adjusted = m_segment_DPS.DialogStartPTS - EncDecCommon.GetDefaultVideoOffsetPTS();
				}
				m_textST.TextSTEndTime_adjusted = m_segment_DPS.DialogEndPTS - EncDecCommon.GetDefaultVideoOffsetPTS();
			}

			result = WriteMUIFile(m_segment_DPS);
			return result;
		}

		/// <summary>
		/// DialogRegionに内包される、参照先のRegionStyleRefのアセット情報を元に
		/// 結線されるRegionStyleRefにRegionStyleIDをセットする
		/// </summary>
		/// <param name="RegionStyleArray">基本矩形スタイルセットの配列</param>
		/// <param name="dps">ダイアログプレゼンテーション</param>
		/// <returns>処理結果</returns>
		private AuthAppResult SetRegionStyleRef(ArrayList RegionStyleArray, TextSTDialogPresentation dps)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// Matches each region's style reference by asset ID and copies that style's
			// RegionStyleID onto it, so the encoded DPS carries the ID the DSS uses; the walk
			// stops at the first region with no match.
			for (int i = 0; i < dps.DialogRegions.Count; i++)
			{
				TextSTDialogRegion dialog_region = (TextSTDialogRegion)dps.DialogRegions[i];
				bool bIsFind = false;

				for (int j = 0; j < RegionStyleArray.Count; j++)
				{
					TextSTRegionStyle region_style = (TextSTRegionStyle)RegionStyleArray[j];
					if (dialog_region.RegionStyleRef.ID == region_style.ID)
					{
						dialog_region.RegionStyleRef.RegionStyleID = region_style.RegionStyleID;
						bIsFind = true;
						break;
					}
				}

				// ここにくることはない
				if (!bIsFind)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_RegionStyleReferenceNotFound");
					result.Code = AuthAppResultCode.Error;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// TextSTアセットの整合をここで行います。
		/// </summary>
		/// <returns>処理結果</returns>
		private AuthAppResult CheckTextSTAsset()
		{
			AuthAppResult result = null;

			// BASE部分のチェック
			if ((result = m_checker.CheckDSS(m_textST.DialogStyle)).IsResultSuccess == false)
			{
				// A DSS problem is logged with the TextST name; DPS check failures return without
				// an extra line here.
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TextSTEncodeError", m_textST.Name);
				return result;
			}

			// DPS,FontAssetのチェック
			if ((result = m_checker.CheckDPSArray(m_textST.GetSortedByTimeArray())).IsResultSuccess == false)
			{
				return result;
			}

			return result;
		}

		/// <summary>
		/// 字幕拡張スタイルセットの連続表示フラグを自動で設定する
		/// </summary>
		/// <param name="textST">TextSTAsset</param>
		/// <param name="pmng">ProjMng</param>
		public static void SetContinuousPresentFlag(TextSTAsset textST, ProjectMng pmng)
		{
			// Presentations are compared in stored order, each against the one before it; e.g. for
			// pages 0–100 and 100–200 where the second has no palette, a region in it with the
			// same style and text as one in the first page is flagged.
			if (textST.DialogPresentations.Count == 0)
			{
				return;
			}
			TextSTDialogPresentation dps_prev = (TextSTDialogPresentation)textST.DialogPresentations[0];
			for (int i = 1; i < textST.DialogPresentations.Count; i++)
			{
				TextSTDialogPresentation dps_curr = (TextSTDialogPresentation)textST.DialogPresentations[i];
				// 前のDPSのEndTimeが現在のDPSのStartTimeと等しくて、
				// 現在のDPSのパレットが存在しない場合は、連続表示する可能性があるので判定する
				if (dps_curr.StartTime == dps_prev.EndTime && dps_curr.Palette == null)
				{
					// 字幕ごとに前のページに同じ字幕が存在するか判定する
					for (int j = 0; j < dps_curr.DialogRegions.Count; j++)
					{
						TextSTDialogRegion tstream_device_curr = ((TextSTDialogRegion)dps_curr.DialogRegions[j]);
						// Only regions not already flagged are tested, so a flag set earlier is
						// never cleared here; with a null pmng the new flag stays in memory only.
						if (tstream_device_curr.ContinuousPresentFlag == false)
						{
							tstream_device_curr.ContinuousPresentFlag = CheckContinuousPresent(tstream_device_curr, dps_prev);
							if (tstream_device_curr.ContinuousPresentFlag == true && pmng != null)
							{
								pmng.SetAsset(tstream_device_curr);	// save continuous present flag
							}
						}
					}
				}
				// Advances every iteration, so only adjacent presentations are compared.
				dps_prev = dps_curr;
			}
		}

		/// <summary>
		/// 字幕ごとに前のページに同じ字幕が存在するか判定する
		/// </summary>
		/// <param name="currRegion">現在の字幕</param>
		/// <param name="dps_prev">前の字幕</param>
		/// <returns>字幕ごとに前のページに同じ字幕が存在するかどうか</returns>
		public static bool CheckContinuousPresent(TextSTDialogRegion currRegion
			, TextSTDialogPresentation dps_prev)
		{
			bool ret = false;
			for (int i = 0; i < dps_prev.DialogRegions.Count; i++)
			{
				TextSTDialogRegion region_prev = (TextSTDialogRegion)dps_prev.DialogRegions[i];
				// A match needs the same region style asset ID and identical TextData element by
				// element; two empty texts under the same style count as equal, and the first
				// match ends the search.
				if (currRegion.RegionStyleRef.ID == region_prev.RegionStyleRef.ID
					&& currRegion.RegionSubtitle.TextData.Length == region_prev.RegionSubtitle.TextData.Length)
				{
					bool isEqual = true;
					for (int j = 0; j < currRegion.RegionSubtitle.TextData.Length; j++)
					{
						if (currRegion.RegionSubtitle.TextData[j] != region_prev.RegionSubtitle.TextData[j])
						{
							isEqual = false;
							break;
						}
					}
					if (isEqual == true)
					{
						ret = true;
						break;
					}
				}
			}
			return ret;
		}
	}
}
