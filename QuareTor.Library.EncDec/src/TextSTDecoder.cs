/*
 * Rebuilds a TextSTAsset from an elementary stream and its MUI index file. Decode opens both files
 * and hands off to DecodeMain, which fetches one MUI item at a time, reads that segment into the
 * shared buffer and routes it to Segment_DSS, to Segment_DPS or past a termination segment. The
 * first segment must be a DSS. Each DPS has its regions linked to the region styles of the DSS
 * decoded before it, and TextSTChecker validates both kinds before they are attached. After the
 * last segment, parent object IDs are set and the palette, style and subtitle assets are
 * registered with the project; streams of the old version are marked virtual.
 */
using System;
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
	///  デコード処理クラス
	/// </summary>
	public class TextSTDecoder : Decoder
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
		/// フォント情報アセットクラス
		/// </summary>
		private FontRegister m_fontRegister = null;

		/// <summary>
		///  デコードクラスのコンストラクタ
		/// </summary>
		/// <param name="pmng">プロジェクトマネージャオブジェクト</param>
		/// <param name="textST">TextSTのアセット</param>
		/// <param name="esFileName">ESのファイル名</param>
		/// <param name="muiFileName">MUIのファイル名</param>
		public TextSTDecoder(
			ProjectMng pmng, TextSTAsset textST
			, string esFileName, string muiFileName)
			: base(pmng, CodingType.TextSubtitle, esFileName, muiFileName)
		{
			m_textST = textST;

			// The register is handed to Segment_DSS and Segment_DPS so fonts met while decoding
			// are collected per font ID; their first argument, a TextSTFontList when encoding, is
			// null here.
			m_fontRegister = new FontRegister(m_assetFactory);

			m_segment_DSS = new Segment_DSS(null
				, m_assetFactory, textST, m_fontRegister, textST.VideoWidth, textST.VideoHeight);
			m_segment_DSS.Asset = textST.DialogStyle;
			m_segment_DPS = new Segment_DPS(null, m_assetFactory, m_fontRegister, null, textST.FrameRate);
			// Runs before the checker is built, which takes m_frameDuration from the base class.
			SetFrameRate(textST.FrameRate);

			m_checker = new TextSTChecker(textST, m_frameDuration, EncDecMode.Dec);
		}


		/// <summary>
		/// デコードを行います
		/// </summary>
		public void Decode()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			try
			{
				// ESファイルを開く
				if ((result = OpenESFile()).IsResultSuccess == false)
				{
					Finished(result);
					return;
				}
				// MUIファイルを開く
				if ((result = OpenMUIFile()).IsResultSuccess == false)
				{
					// A failed MUI open closes the ES file already opened before reporting.
					CloseESFile();
					Finished(result);
					return;
				}

				// プログレス開始
				StartProgress();

				// デコードのメイン処理
				result = DecodeMain();

				// Both files are closed whether DecodeMain succeeded or not; the MUI close
				// receives the result.
				CloseESFile();
				CloseMUIFile(result);
			}
			catch (Exception exception)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, exception.Message);
				result.Code = AuthAppResultCode.Error;
			}
			// Reached after the main path or an exception; the early returns above call Finished
			// themselves.
			Finished(result);
		}

		/// <summary>
		/// デコードのメイン処理
		/// </summary>
		/// <returns>処理結果</returns>
		private AuthAppResult DecodeMain()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			MUIManager.MuiItem muiItem = null;
			long errSegmentOffset = -1;

			try
			{
				do
				{
					// Reset each pass so only a failure in this pass reports a position.
					errSegmentOffset = -1;
					if (IsCancel())
					{
						result.Code = AuthAppResultCode.Cancel;
						break;
					}

					// MUIファイルよりESファイルのセグメント可変長情報を取得
					if ((result = GetNextMUIItem(ref muiItem)).IsResultSuccess == false)
					{
						// A failed MUI read ends the loop with errSegmentOffset still −1, so no
						// position is logged below.
						break;
					}

					// 最初のセグメントがDSSではない場合はデコードエラーにする
					if (m_totalSegmentCount == 0 && muiItem.segment_type != ESSegmentType.DSS)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error
							, "InvalidSegmentTypeWasFound");
						result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
						// Nothing was read for this segment yet, so the current ES offset is its
						// start.
						errSegmentOffset = (long)m_esFileOffset;
						break;
					}

					if (muiItem != null)
					{
						// ESファイルからセグメント情報を読む
						if ((result = ReadSegment(muiItem)).IsResultSuccess == false)
						{
							errSegmentOffset = (long)m_esFileOffset - muiItem.segment_size;
							break;
						}

						// セグメントをデコードする
						if ((result = DecodeSegment(muiItem)).IsResultSuccess == false)
						{
							// After reading, the ES offset sits past the segment, so subtracting
							// its size gives its start; e.g. offset 1200 after a 200-byte segment
							// points at 1000.
							errSegmentOffset = (long)m_esFileOffset - muiItem.segment_size;
							break;
						}
						m_totalSegmentCount++;
						AddProgress();
					}

				} while (muiItem != null && result.IsResultSuccess);

				// Linking and registration run only when the loop ended without a failing result.
				if(result.IsResultSuccess)
				{
					// 親オブジェクトのIDをセットする
					if ((result = SetParentObjectID()).IsResultSuccess)
					{
						// Either segment reporting the old version triggers conversion of palette
						// entry ID references, a save of the DSS palette only, and marks the
						// TextST virtual before it is added.
						if (m_segment_DSS.IsOldVersionTextST || m_segment_DPS.IsOldVersionTextST)
						{
							//旧バージョンのTextSTを読み込んだ場合
							m_pmng.ConvertTextSTPaletteEntryIDRef(m_textST);

							//旧バージョンできたため、更新ができないようにする。
							// DSS配下のパレットの更新処理だけ行うので、TextSTASSet、及び、DPS配下のパレットの更新はできなくする。
							m_pmng.SetAsset(m_textST.DialogStyle.Palette);	//パレットは更新する

							m_textST.IsVirtual = true;

							LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "TheTextSTBecameVirtualMaterial");
							LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "PleaseReEncodeThisTextST");
						}

						result = AddAsset();
					}
				}
				else if ( errSegmentOffset != -1 )
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TextSTDecodeError",
						m_textST.FilePath, errSegmentOffset);
				}
			}
			catch (InvalidDataException exception)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, exception.Message);
				result.Code = AuthAppResultCode.DataEngine_DecodeFailed;

				if (muiItem != null)
				{
					errSegmentOffset = (long)m_esFileOffset - muiItem.segment_size;
				}
				else { errSegmentOffset = (long)m_esFileOffset; }

				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TextSTDecodeError",
						m_textST.FilePath, errSegmentOffset);
			}
			catch (OutOfRangeException exception)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, exception.Message);
				result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
				if (muiItem != null)
				{
					errSegmentOffset = (long)m_esFileOffset - muiItem.segment_size;
				}
				else { errSegmentOffset = (long)m_esFileOffset; }
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TextSTDecodeError",
						m_textST.FilePath, errSegmentOffset);
			}
			catch (MaxOverException exception)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, exception.Message);
				result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
				if (muiItem != null)
				{
					errSegmentOffset = (long)m_esFileOffset - muiItem.segment_size;
				}
				else { errSegmentOffset = (long)m_esFileOffset; }
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TextSTDecodeError",
						m_textST.FilePath, errSegmentOffset);
			}
			catch (Exception exception)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, exception.Message);
				result.Code = AuthAppResultCode.Error;
			}
			return result;
		}

		/// <summary>
		/// セグメントをデコードする
		/// </summary>
		/// <param name="muiItem">ESファイルの可変長情報</param>
		/// <returns></returns>
		private AuthAppResult DecodeSegment(MUIManager.MuiItem muiItem)
		{
			// Starts as a failure so an unknown segment type returns DataEngine_DecodeFailed after
			// its log line.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);

			if (muiItem.segment_type == ESSegmentType.DSS)
			{
				if ((result = m_segment_DSS.Decode(muiItem, m_dataBuff)).IsResultSuccess == false)
				{
					return result;
				}
				TextSTDialogStyle dialog_style_set = (TextSTDialogStyle)m_segment_DSS.Asset;
				// The decoded style set replaces the asset's only after the checker accepts it; a
				// rejection returns the failure and stops DecodeMain.
				if ((result = m_checker.CheckDSS(dialog_style_set)).IsResultSuccess)
				{
					m_textST.DialogStyle = dialog_style_set;
				}
			}
			else if (muiItem.segment_type == ESSegmentType.DPS)
			{
				if ((result = m_segment_DPS.Decode(muiItem, m_dataBuff)).IsResultSuccess == false)
				{
					return result;
				}

				//紐付けのため、基本矩形スタイルセットを指し示す。
				TextSTDialogPresentation dps = (TextSTDialogPresentation)m_segment_DPS.Asset;
				// Regions are linked to the DSS decoded earlier in the stream, which the
				// first-segment rule makes sure came first.
				if ((result = SetRegionStyleRef((TextSTDialogStyle)m_segment_DSS.Asset, dps))
						.IsResultSuccess == false)
				{
					return result;
				}

				if ((result = m_checker.CheckDPS(dps)).IsResultSuccess)
				{
					m_textST.AddDialogPresentation(dps);
				}
			}
			else if (muiItem.segment_type == ESSegmentType.TRM)
			{
				// Termination セグメントのデコードは何もしない
				result.Code = AuthAppResultCode.Success;
			}
			else
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSegmentTypeWasFound");
			}
			return result;
		}

		/// <summary>
		/// 紐付けのため、基本矩形スタイルセットを指し示す。
		/// </summary>
		/// <param name="dialog_style_set">基本スタイルセット</param>
		/// <param name="dps">ダイアログプレゼンテーションクラス</param>
		/// <returns></returns>
		public static AuthAppResult SetRegionStyleRef(TextSTDialogStyle dialog_style_set
			, TextSTDialogPresentation dps)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// Each region is matched by linear search of RegionStyleID against its
			// RegionStyleIDRef, taking the first hit; the walk stops at the first region left
			// without a reference.
			for (int i = 0; i < dps.NumberOfDialogRegions; i++)
			{
				TextSTDialogRegion dialog_region = (TextSTDialogRegion)dps.DialogRegions[i];

				for (int j = 0; j < dialog_style_set.RegionStyles.Count; j++)
				{
					TextSTRegionStyle region_style = (TextSTRegionStyle)dialog_style_set.RegionStyles[j];
					if (region_style.RegionStyleID == dialog_region.RegionStyleIDRef)
					{
						dialog_region.RegionStyleRef = region_style;
						break;
					}
				}
				// 参照先が見つからない場合はエラー
				if (dialog_region.RegionStyleRef == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidRegionStyleRefWasFound");
					result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
					break;
				}
			}
			return result;
		}


		/// <summary>
		/// デコードしてプロジェクトに登録したアセットの
		/// 親オブジェクトIDを設定します。
		/// </summary>
		/// <returns></returns>
		private AuthAppResult SetParentObjectID()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			long regist_id = 0;

			//ダイアログ基本スタイルセットの親IDを、TextSTAssetのIDに設定
			TextSTDialogStyle dialog_style_set = m_textST.DialogStyle;
			// Parent IDs are assigned top-down from the TextST asset before anything is
			// registered, so each asset already carries its parent when AddAsset sees it.
			dialog_style_set.ParentObjectID = m_textST.ID;

			//ダイアログ基本スタイルセット配下のパレットの親IDを、ダイアログ基本スタイルセットのIDに設定
			dialog_style_set.Palette.ParentObjectID = dialog_style_set.ID;

			//ダイアログ基本スタイルセット配下の各基本矩形スタイルセットの親IDを、ダイアログ基本スタイルセットのIDに設定
			for (int i = 0; i < dialog_style_set.RegionStyles.Count; i++)
			{
				TextSTRegionStyle region_style = (TextSTRegionStyle)dialog_style_set.RegionStyles[i];
				region_style.ParentObjectID = dialog_style_set.ID;

				//各ユーザーコントロールの親IDを、基本矩形スタイルセットのIDに設定
				for (int j = 0; j < region_style.UserControls.Count; j++)
				{
					TextSTUserControlStyle user_control = (TextSTUserControlStyle)region_style.UserControls[j];
					user_control.ParentObjectID = region_style.ID;
				}
			}

			//Palette(Segment_DSS)を登録。
			if ((result = m_pmng.AddAsset(m_textST.DialogStyle.Palette, ref regist_id)).IsResultSuccess == false)
			{
				return result;
			}

			//DialogStyle(Segment_DSS)を登録
			if ((result = m_pmng.AddAsset(m_textST.DialogStyle, ref regist_id)).IsResultSuccess == false)
			{
				return result;
			}

			//DialogPresentations(Segment_DPS)の親IDを設定
			for (int i = 0; i < m_textST.DialogPresentations.Count; i++)
			{
				// Dialog presentations are not registered here; only each region's subtitle is,
				// after its parent IDs are set.
				TextSTDialogPresentation dps = (TextSTDialogPresentation)m_textST.DialogPresentations[i];
				dps.ParentObjectID = m_textST.ID;

				//DialogPresentation配下のパレットの親IDを、DialogPresentationのIDに設定
				if (dps.Palette != null)
				{
					// A DPS may have no palette of its own.
					dps.Palette.ParentObjectID = dps.ID;
				}

				for (int j = 0; j < dps.DialogRegions.Count; j++)
				{
					TextSTDialogRegion dialog_region = (TextSTDialogRegion)dps.DialogRegions[j];

					//DialogRegionの親IDをDialogPresentationsのIDに設定
					dialog_region.ParentObjectID = dps.ID;

					//RegionSubtitleの親IDをDialogRegionのIDに設定
					dialog_region.RegionSubtitle.ParentObjectID = dialog_region.ID;

					//RegionSubtitleを登録
					if ((result = m_pmng.AddAsset(dialog_region.RegionSubtitle, ref regist_id)).IsResultSuccess == false)
					{
						// The first registration failure returns at once, leaving the remaining
						// subtitles unregistered.
						return result;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// フォント情報アセットクラスのフォントアセットリストを
		///	お返しします。
		/// </summary>
		public System.Collections.SortedList FontAssetList
		{
			// Exposes the register's list so callers can reach the fonts collected during
			// decoding.
			get { return m_fontRegister.FontAssetList; }
		}
	}
}
