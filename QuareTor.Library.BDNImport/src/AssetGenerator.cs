/*
 * Abstract base for generators that turn one parsed BDN into project assets: fade and effect
 * palette ramps, PG/Text step timing, timecode strings, palettes looked up by palette ID, and ODS
 * files encoded from still images. Each instance holds the BDN, the parent import (which receives
 * progress and cancel queries), the asset factory, the project manager and a keyed list of data
 * assets. Derived classes override GenerateAssets, whose base version only returns an Error
 * result. ParentAsset must be set before the palette, step or ODS helpers run, because they read
 * its CodingType and ID.
 */
using System;
using System.IO;
using QuareTor.Library.EncDec;
using QuareTor.Objects.Asset;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// AssetGenerator の概要の説明です。
	/// </summary>
	public abstract class AssetGenerator
	{
		/// <summary>
		/// Stores the collaborators and creates an empty data-asset list; ParentAsset,
		/// m_frameDuration and the two encode buffers are not set here.
		/// </summary>
		public AssetGenerator(BdnClass bdn, BdnImport parent, QuareTor.Library.EncDec.AssetFactory assetFactory, QuareTor.Client.ProjectManager.ProjectMng   pmng)
		{
			m_parent = parent;
			m_assetFactory = assetFactory;
			m_bdn = bdn;
			m_dataAssetList = new System.Collections.SortedList();
			m_pmng = pmng;
		}
		#region プロパティ
		/// <summary>
		/// BDNのアセットを作成するアセットを返します
		/// </summary>
		public QuareTor.Objects.Asset.AbstractAsset ParentAsset
		{
			set
			{
				// The helpers read CodingType from this asset to choose PresentionGraphics
				// palettes over TextST palettes, and CreateOdsAsset uses its ID in the output
				// folder name.
				m_parentAsset = value;
			}
			get
			{
				return m_parentAsset;
			}
		}

		/// <summary>
		/// A SortedList, so all keys registered in it must be comparable with each other.
		/// </summary>
		public System.Collections.SortedList DataAssetList
		{
			get
			{
				return m_dataAssetList;
			}
		}

		#endregion

		#region メソッド

		/// <summary>
		/// Returns Error unless a derived class overrides it.
		/// </summary>
		public virtual QuareTor.Common.Error.AuthAppResult GenerateAssets()
		{
			return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Error);
		}

		public virtual void Free()
		{

		}
		
		/// <summary>
		/// A duplicate key is ignored, so the first asset registered under a key is kept.
		/// </summary>
		public void RegistDataAsset(object key, QuareTor.Common.Interface.IAssetObject asset)
		{
			if (!m_dataAssetList.Contains(key))
				m_dataAssetList.Add(key, asset);
		}

		/// <summary>
		/// Returns null when the key is not registered.
		/// </summary>
		public QuareTor.Common.Interface.IAssetObject GetDataAsset(object key)
		{
			QuareTor.Common.Interface.IAssetObject r = null;

			if (m_dataAssetList.Contains(key))
			{
				r = (QuareTor.Common.Interface.IAssetObject)m_dataAssetList[key];
			}

			return r;
		}

		/// <summary>
		/// Passes progress and cancel queries through to the owning BdnImport.
		/// </summary>
		public void AddProgress()
		{
			m_parent.AddProgress();
		}
		public bool IsCancel()
		{
			return m_parent.IsCancel();
		}
		#endregion

		#region Protectedメソッド

		/// <summary>
		/// Builds `steps` palettes that ramp each entry's transparency T in fixed point scaled by
		/// 10000, appending them to paletteList in order; a factory failure stops the loop and its
		/// result is returned.
		/// </summary>
		protected QuareTor.Common.Error.AuthAppResult MakePaletteForEffect(System.Collections.ArrayList paletteList,
																			FadeType fadeType,
																			QuareTor.Objects.Asset.BasePalette palette_src,
																			int steps,
																			int entryCount,
																			bool isSetAssetList)
		{
			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);
			
			//パレットのコントラスト差分値を保存する領域
			int[] pltDifferenceVal_conData = new int[256];
			//パレットのコントラスト差分値
			int[] pltDifferenceVal_diff = new int[256];
			int pltWork = 0;

			// 最初のステップ時点では、作成パレットはソースパレットの透明度のみ異なるので
			// 色は別途計算必要なし
			for (int i = 0; i < entryCount && result.IsResultSuccess; i++)
			{
				// Entries whose entry_id is 0xff are treated as unused: they get no step value and
				// are left out of every output palette.
				YUVPaletteEntry src = palette_src[(byte)i];
				if (src.entry_id != 0xff && src.T != 0)
				{
					//パレットのコントラスト差分値
					int pasTh = (int)((int)src.T * 10000 / steps);
					// Per-step change in T, scaled by 10000; for T=200 and steps=4 this is
					// 2000000/4=500000, i.e. 50 per step.
					pltDifferenceVal_diff[i] = pasTh;
				}
			}

			// With T=200 and steps=4, fade-in yields 0, 50, 100, 150 and fade-out yields 150, 100,
			// 50, 0, so this variant emits neither the full source T nor, for fade-in, a final
			// 0-to-T endpoint.
			for (int j = 0; j < steps && result.IsResultSuccess; j++)
			{
				QuareTor.Objects.Asset.IGPGPalette outPlt = null;
				QuareTor.Objects.Asset.TextSTPalette outTextPlt = null;
				// isSetAssetList picks NewPalette, which registers the palette in the asset list,
				// over GetNewPaletteObject for PG.
				if (m_parentAsset.CodingType == QuareTor.Objects.Asset.CodingType.PresentionGraphics)
				{
					//アセットリストに登録
					if (isSetAssetList)
					{
						if (!(result = m_assetFactory.NewPalette(ref outPlt)).IsResultSuccess)
							break;
					}
					else
					{
						if (!(result = m_assetFactory.GetNewPaletteObject(ref outPlt)).IsResultSuccess)
							break;
					}
					// Each new palette is added to paletteList before it is filled, so list order
					// matches step order.
					paletteList.Add(outPlt);
				}
				else
				{
					//アセットリストに登録
					if (isSetAssetList)
					{
						if (!(result = m_assetFactory.NewTextSTPalette(ref outTextPlt)).IsResultSuccess)
							break;
					}
					else
					{
						if (!(result = m_assetFactory.NewTextSTPalette(ref outTextPlt)).IsResultSuccess)
							break;
					}
					// The TextST palette is cleared before entries are appended, so it holds only
					// this step's entries.
					outTextPlt.Clear();
					paletteList.Add(outTextPlt);
				}
				
				// Colour (Y, Cr, Cb) is copied unchanged; only T varies between steps.
				for (int k = 0; k < entryCount; k++)
				{
					YUVPaletteEntry src = palette_src[(byte)k];
					if (src.entry_id != 0xff)
					{
						YUVPaletteEntry dst;
						dst = new YUVPaletteEntry();
						dst.entry_id = src.entry_id;
						dst.Y = src.Y;
						dst.Cr = src.Cr;
						dst.Cb = src.Cb;

						// An entry that is already fully transparent stays at 0 in every step.
						if (src.T == 0)
						{
							//もともと不透明度が0の場合は0のまま。
							dst.T = 0;
						}
						else if (fadeType == FadeType.FadeIn)
						{
							//フェードイン 
							if (j == 0)
							{
								dst.T = 0;
								//パレットのコントラスト差分値を保存する変数に初期値を代入
								pltDifferenceVal_conData[k] = 0;
							}
							else
							{
								// pltDifferenceVal_conData[k] keeps the running scaled T between
								// steps, so truncation happens only when the byte is taken and
								// rounding error does not build up.
								pltWork = pltDifferenceVal_conData[k] + pltDifferenceVal_diff[k];
								dst.T = (byte)(pltWork / 10000);

								//パレットのコントラスト差分値を保存
								pltDifferenceVal_conData[k] = pltWork;
							}
						}
						else
						{
							//フェードアウト
							if (j == 0)
							{
								// Fade-out starts one step below the source: T*10000 minus one
								// step.
								pltWork = src.T * 10000 - pltDifferenceVal_diff[k];
							}
							else
							{
								pltWork = pltDifferenceVal_conData[k] - pltDifferenceVal_diff[k];
							}

							// The running value is floored at 0; with the integer-divided step it
							// cannot drop below 0 within `steps` steps.
							if (pltWork >= 0)
							{
								//パレットのコントラスト差分値を保存
								pltDifferenceVal_conData[k] = pltWork;
							}
							else
							{
								//パレットのコントラスト差分値を保存
								pltDifferenceVal_conData[k] = 0;
							}
							dst.T = (byte)(pltWork / 10000);
						}
						
						if (m_parentAsset.CodingType == QuareTor.Objects.Asset.CodingType.PresentionGraphics)
						{
							outPlt.Add(dst);
						}
						else
						{
							outTextPlt.Add(dst);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns how many steps fit between startTime and endTime and sets ptsInterval to the PTS
		/// gap per step; steps_in must be nonzero because it is the divisor.
		/// </summary>
		protected int GetMaxSteps(ulong startTime, ulong endTime, int steps_in, ref ulong ptsInterval)
		{
			int steps = steps_in;
			// Unsigned subtraction, so endTime is expected to be at least startTime.
			ulong diffTime = endTime - startTime;
			ulong minFrameTime = 0;

			// m_frameDuration is the smallest allowed gap per step for PG; TextST needs twice
			// that.
			if (m_parentAsset.CodingType == QuareTor.Objects.Asset.CodingType.PresentionGraphics)
				minFrameTime = m_frameDuration;
			else
				minFrameTime = m_frameDuration * 2;

			// Example: diffTime=9000, steps_in=10, minFrameTime=1500 gives 900, below the minimum,
			// so steps becomes 9000/1500=6 and ptsInterval becomes 1500.
			ptsInterval = diffTime / (ulong)steps;
			if (ptsInterval < minFrameTime)
			{
				// Capped at 256 so the cast is small, then 255 is the largest step count used; if
				// diffTime is shorter than one frame the result is 0 steps.
				steps = (int)Math.Min(diffTime / minFrameTime, 256UL);
				if (steps > 255)
				{
					steps = 255;
					ptsInterval = (ulong)(diffTime / 255);
				}
				else
					ptsInterval = minFrameTime;

				// Reports the adjustment with the new step count; the method still returns
				// normally.
				BdnError.ErrorOutput(QuareTor.Common.Error.AuthAppResultCode.BdnEffectStepsAdjusted, steps.ToString());
			}

			return steps;
		}
		/// <summary>
		/// Converts a PTS to "HH:MM:SS:FF", each field zero-padded to two digits, using the frame
		/// mode derived from the frame rate.
		/// </summary>
		public static string GetStringTimeCode(ulong pts, QuareTor.Objects.Asset.VideoFrameRate frameRate, bool dropFrame)
		{
			TCFrameMode tcmode = QuareTor.Objects.Asset.VideoAsset.ConvertToTCFrameMode(frameRate);
			TimeCode tc = TimeConverter.PTSToTimeCode(pts, tcmode, dropFrame);
			string str = string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", tc.Hours, tc.Minutes, tc.Seconds, tc.Frames);
			return str;
		}

		/// <summary>
		/// フェードイン、フェードアウト用のパレット作成
		/// </summary>
		/// <param name="paletteList">[out] 出力先パレットリスト</param>
		/// <param name="fadeType">フェードイン / フェードアウト</param>
		/// <param name="steps">ステップ数</param>
		/// <param name="graphicNum">グラフィックカウンタ</param>
		/// <param name="bdnEvent">BDNイベントオブジェクト</param>
		protected QuareTor.Common.Error.AuthAppResult MakePaletteForFade(
															System.Collections.ArrayList paletteList,
															FadeType fadeType,
															int steps,
															int graphicNum,
															BdnEvent bdnEvent)
		{
			// Unlike MakePaletteForEffect, this builds steps+1 palettes with exact endpoints, and
			// only this graphic's range of entries is faded; the other entries are copied
			// unchanged so each palette stays complete. Any exception is returned as Error.
			QuareTor.Common.Error.AuthAppResult r = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);

			try
			{
				//パレットエントリーごとのパレットコントラスト差分値
				int[] paleteWorkDiff = new int[256];
				int[] paleteDiff = new int[256];
				int workCnt =0;

				// Starts as the event palette's entry count; it is narrowed below to the working
				// palette's size and to this graphic's range.
				int paletteEntryCount = bdnEvent.Palette.YUVPalette.EntryCount;
				ushort useStart = 0;

				IGPGPalette yuvPalette = null;

				// A scratch palette, not registered as an asset, used as the source for every
				// step.
				if (!(r = m_assetFactory.GetNewPaletteObject(ref yuvPalette)).IsResultSuccess)
				{
					r.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
					return r;
				}
				
				//クリア
				yuvPalette.Clear();

				//前回のイベントのパレットを引継ぐ場合、assetに設定されているパレットは
				//前回終了時のパレットとし、そのパレットをそのまま利用する
				if (bdnEvent.ContinueEventFalg && fadeType == FadeType.FadeIn)
				{
					try
					{
						//元のパレットをyuvPalette(デー塔RAMにあるのは確実だから)にコピー
						yuvPalette.YUVPalette = this.m_bdn.OrgYUVPalette;
					}
					catch
					{
						r.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
						return r;
					}
				}
				else
				{
					//パレッドをコピー
					for (int i = 0; i < bdnEvent.Palette.YUVPalette.EntryCount; i++)
						yuvPalette.Add(bdnEvent.Palette.YUVPalette.entries[i]);
				}

				// Keeps the entry count within the working palette, which can be smaller when the
				// continued BDN palette was used.
				if(bdnEvent.Palette.YUVPalette.EntryCount > yuvPalette.YUVPalette.EntryCount)
				{
					paletteEntryCount = yuvPalette.YUVPalette.EntryCount;
				}

				// Clamps the offset on the event itself, so later readers of bdnEvent also see at
				// most 255.
				if(bdnEvent.PaletteEntryOffset > 255)
				{
					bdnEvent.PaletteEntryOffset = 255;
				}

				// グラフィックが一つだけの場合は先頭から使用する 
				// 1グラフィックで位置指定している場合を考慮していない。。。
				if (graphicNum == 0)
				{
					// The first graphic starts at entry 0; when the event has several objects it
					// owns only the entries below PaletteEntryOffset.
					useStart = 0;
					if(bdnEvent.NumberOfObjects > 1)
						paletteEntryCount = bdnEvent.PaletteEntryOffset;
				}

				//2つ目のグラフィックの場合はパレットオフセットを
				//考慮して使用可能パレット数を算出
				if (graphicNum == 1)
				{
					// The second graphic owns the entries from PaletteEntryOffset to the end of
					// the palette.
					paletteEntryCount = yuvPalette.YUVPalette.EntryCount - bdnEvent.PaletteEntryOffset;
					useStart = bdnEvent.PaletteEntryOffset;
				}

				//値がセットされているパレットをパレットエントリーごとに
				//ステップ数で等分し、パレットコントラスト差分用パレットにセットする
				for (int i = 0; yuvPalette != null && i < paletteEntryCount && r.IsResultSuccess; i++)
				{
					// Indexes are shifted by useStart, while paleteDiff and paleteWorkDiff stay
					// indexed from 0 within this graphic's range.
					YUVPaletteEntry src = yuvPalette.YUVPalette.entries[(byte)i + useStart];
					if (src.entry_id != 0xff && src.T != 0)
					{
						//パレットのコントラスト差分値
						int pasTh = (int)(src.T * 10000 / steps);
						paleteDiff[i] = pasTh;
					}
				}

				// steps+1 iterations: j=0 and j=steps are the exact endpoints. With T=200 and
				// steps=4, fade-in gives 0, 50, 100, 150, 200 and fade-out gives 200, 150, 100,
				// 50, 0.
				for (int j = 0; j < steps + 1 && r.IsResultSuccess; j++)
				{
					IGPGPalette outPalette = null;

					TextSTPalette outTextPalette = null;

					if (m_parentAsset.CodingType == CodingType.PresentionGraphics)
					{
						if (!(r = m_assetFactory.GetNewPaletteObject(ref outPalette)).IsResultSuccess)
						{
							break;
						}
						outPalette.Clear();
						paletteList.Add(outPalette);
					}
					else
					{
						if (!(r = m_assetFactory.NewTextSTPalette(ref outTextPalette)).IsResultSuccess)
						{
							break;
						}
						outTextPalette.Clear();
						paletteList.Add(outTextPalette); 
					}
					
					//useCountごとにパレット作成
					for (int k = 0; k < paletteEntryCount; k++)
					{
						YUVPaletteEntry src = yuvPalette.YUVPalette.entries[(byte)k + useStart];
						if (src.entry_id != 0xff)
						{
							YUVPaletteEntry dst = new YUVPaletteEntry();
							dst.entry_id = src.entry_id;
							dst.Y = src.Y;
							dst.Cr = src.Cr;
							dst.Cb = src.Cb;

							if (src.T == 0)
							{
								//もともと不透明度が0の場合は0のまま。
								dst.T = 0;
							}
							else 
							{
								if (fadeType == FadeType.FadeIn)
								{
									//フェードイン 
									//ステップ0はすべてのエントリーを透明で
									//ステップが最大のときには迷わず最大値を
									//パレットコントラストに代入
									if (j == 0)
									{
										dst.T = 0;

										//パレットのコントラスト差分値を保存する変数に初期値を代入
										workCnt = 0;
										paleteWorkDiff[k] = 0;
									}
									else if (j == steps)
									{
										// The last fade-in step uses the source T directly, so
										// truncation cannot leave it short of full opacity; the
										// 255 stored afterwards is not read again, since this is
										// the final step.
										workCnt = (int)src.T * 10000;
										
										//パレットのコントラスト差分値を保存する変数に代入
										paleteWorkDiff[k] = 255;
									}
									else
									{
										workCnt = paleteWorkDiff[k] + paleteDiff[k];
										//パレットのコントラスト差分値を保存する変数に代入
										paleteWorkDiff[k] = workCnt;
									}
								}
								else
								{
									//フェードアウト
									if (j == 0)
									{
										// The first fade-out step stores the full scaled T, which
										// is the value the next step subtracts from.
										workCnt = src.T * 10000;
									}
									else if (j == steps)
									{
										workCnt = 0;
									}
									else
									{
										workCnt = paleteWorkDiff[k] - paleteDiff[k];
									}

									if (workCnt >= 0)
									{
										//パレットのコントラスト差分値を保存
										paleteWorkDiff[k] = workCnt;
									}
									else
									{
										//パレットのコントラスト差分値を保存
										paleteWorkDiff[k] = 0;
									}
								}
								// Every branch sets workCnt, so dividing by 10000 converts the
								// scaled value back to a byte T.
								dst.T = (byte)(workCnt / 10000);
							}

							if (m_parentAsset.CodingType == CodingType.PresentionGraphics)
							{
								outPalette.Add(dst);
							}
							else
							{
								outTextPalette.Add(dst);
							}
						}
					}

					//未使用パレットはそのまま書き出し
					if (graphicNum == 0)
					{
						// For the first graphic, the entries above its range are appended
						// unchanged; for the second, the entries below the offset are appended, so
						// every step palette carries the whole palette.
						for (int i = paletteEntryCount; i < yuvPalette.YUVPalette.EntryCount; i++)
						{
							YUVPaletteEntry src = yuvPalette.YUVPalette.entries[(byte)i];
							if (m_parentAsset.CodingType == QuareTor.Objects.Asset.CodingType.PresentionGraphics)
								outPalette.Add(src);
							else
								outTextPalette.Add(src);
						}
					}
					else
					{
						for (int i = 0; i < useStart; i++)
						{
							YUVPaletteEntry src = yuvPalette.YUVPalette.entries[(byte)i];
							if (m_parentAsset.CodingType == QuareTor.Objects.Asset.CodingType.PresentionGraphics)
								outPalette.Add(src);
							else
								outTextPalette.Add(src);
						}
					}
				}

				return r;
			}
			catch
			{
				r.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
				return r;
			}
		}

		/// <summary>
		/// パレットの設定
		/// </summary>
		protected QuareTor.Common.Error.AuthAppResult SetYuvPaletteFromPaletteID(ref YUVPalette yuvPalette, string paletteID)
		{
			QuareTor.Common.Error.AuthAppResult ret = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);

			//paletteIDからパレットを取得
			BdnPalette palette = m_bdn.GetPaletteByPaletteID(paletteID);

			// An unknown palette ID is reported with the ID as text and returned as
			// BdnInvalidRegionPaletteID.
			if (palette == null)
			{
				ret.Code = QuareTor.Common.Error.AuthAppResultCode.BdnInvalidRegionPaletteID;
				BdnError.ErrorOutput(ret.Code, paletteID);
				return ret;
			}

			// The RGB-to-YUV coefficients are chosen from the video height.
			ColorMode yuvMode = ColorCoefficient.GetColorModeByScanLine((ushort)m_bdn.Description.Format.VideoHeight);

			//パレットをセット
			yuvPalette.entries = new YUVPaletteEntry[palette.NumberOfEntry];
			// The entries array is replaced with one sized to the BDN palette; the BDN fields are
			// read in the order given by GetPaletteEntryByIdx, and each entry_id comes back
			// through the ref argument.
			for (ushort i = 0; i < palette.NumberOfEntry; i++)
			{
				byte entryID = 0;
				BdnPaletteEntry src = palette.GetPaletteEntryByIdx((byte)i, ref entryID);

				YUVPaletteEntry dst = new YUVPaletteEntry();

				//YUVに変換
				if (string.Compare(palette.ColorMode.ToLower(), "rgb") == 0)
				{
					// The colour mode is compared case-insensitively with "rgb"; any other value
					// is taken as YUV values already in the same fields.
					RGBPaletteEntry rgbe = new RGBPaletteEntry();
					
                    rgbe.A = src.A_T;
                    rgbe.B = src.B_Cr;
                    rgbe.G = src.G_Cb;
                    rgbe.R = src.R_Y;
					if (!ColorCoefficient.RGBtoYUV(yuvMode, rgbe, ref dst))
					{
						// On a failed conversion the method returns early, leaving the entries
						// array partly filled and EntryCount unchanged.
						ret.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
						BdnError.ErrorOutput(ret.Code);
						return ret;
					}
				}
				else 
				{
					dst.Cb = src.G_Cb;
					dst.Cr = src.B_Cr;
					dst.Y  = src.R_Y;
					dst.T  = src.A_T;
				}

				yuvPalette.entries[i].entry_id = entryID;
				yuvPalette.entries[i].Cb = dst.Cb; 
				yuvPalette.entries[i].Cr = dst.Cr;
				yuvPalette.entries[i].Y  = dst.Y;
				yuvPalette.entries[i].T  = dst.T;
			}

			// EntryCount is set only after every entry has been converted.
			yuvPalette.EntryCount = (ushort)palette.NumberOfEntry;

			return ret;
		}

		/// <summary>
		/// エフェクト用のパレットを取得
		/// </summary>
		/// <param name="dstRGBA">基本エフェクト終了後の色</param>
		/// <param name="srcRGBAEntry">基本エフェクト開始時の色</param>
		/// <param name="steps">エフェクト作成ステップ数</param>
		/// <param name="stepCnt">現在のステップ</param>
		protected RGBPaletteEntry GetEffectRgbPaletteEntry(RGBPaletteEntry dstRGBA, RGBPaletteEntry srcRGBAEntry, int steps, int stepCnt)
		{
			// Linear interpolation from srcRGBAEntry toward dstRGBA for step stepCnt of steps,
			// done per channel with a float step size and truncated toward zero.
			RGBPaletteEntry newEntry = new RGBPaletteEntry();

			// 変更値を算出：コントラスト差分値
			int diffR = 0;
			int diffG = 0;
			int diffB = 0;
			int diffA = 0;

			float difWork = 0;

			//最後のステップの場合は、計算せずに目的値を代入
			if (dstRGBA.R >= srcRGBAEntry.R)
			{
				difWork = (float)(dstRGBA.R - srcRGBAEntry.R) / steps;
				diffR = (int)(difWork * stepCnt);
			}
			else
			{
				difWork = (float)(srcRGBAEntry.R - dstRGBA.R) / steps;
				// Example: src R=100, dst R=50, steps=4, stepCnt=1 gives a step of 12.5, diffR=-12
				// and R=88.
				diffR = (int)(difWork * stepCnt) * (-1);
			}

			if (dstRGBA.G >= srcRGBAEntry.G)
			{
				difWork = (float)(dstRGBA.G - srcRGBAEntry.G) / steps;
				diffG = (int)(difWork * stepCnt);
			}
			else
			{
				difWork = (float)(srcRGBAEntry.G - dstRGBA.G) / steps;
				diffG = (int)(difWork * stepCnt) * (-1);
			}

			if (dstRGBA.B >= srcRGBAEntry.B)
			{
				difWork = (float)(dstRGBA.B - srcRGBAEntry.B) / steps;
				diffB = (int)(difWork * stepCnt);
			}
			else
			{
				difWork = (float)( srcRGBAEntry.B - dstRGBA.B ) / steps;
				diffB = (int)(difWork * stepCnt) * (-1);
			}

			if (dstRGBA.A >= srcRGBAEntry.A)
			{
				difWork = (float)(dstRGBA.A - srcRGBAEntry.A) / steps;
				diffA = (int)(difWork * stepCnt);
			}
			else
			{
				difWork = (float)( srcRGBAEntry.A - dstRGBA.A ) / steps;
				diffA = (int)(difWork * stepCnt) * (-1);
			}

			// At the final step the destination colour is returned exactly, so truncation cannot
			// leave the fade short of its target.
			if (steps == stepCnt)
			{
				newEntry.R = dstRGBA.R;
				newEntry.G = dstRGBA.G;
				newEntry.B = dstRGBA.B;
				newEntry.A = dstRGBA.A;
				return newEntry;
			}
				
			if (srcRGBAEntry.R + diffR > 0)
			{
				// Sums above 255 are clamped to 0xFF.
				if (srcRGBAEntry.R + diffR <= 255)
				{
					newEntry.R = (byte)(srcRGBAEntry.R + diffR);
				}
				else
				{
					newEntry.R = 0xFF;
				}
			}
			else
			{
				//目的の値が0の時用。
				srcRGBAEntry.R = 0;
			}

			if (srcRGBAEntry.G + diffG > 0)
			{
				if (srcRGBAEntry.G + diffG <= 255)
				{
					newEntry.G = (byte)(srcRGBAEntry.G + diffG);
				}
				else
				{
					newEntry.G = 0xFF;
				}
			}
			else
			{
				//目的の値が0の時用。
				srcRGBAEntry.G = 0;
			}

			if (srcRGBAEntry.B + diffB> 0)
			{
				if (srcRGBAEntry.B + diffB <= 255)
				{
					newEntry.B = (byte)(srcRGBAEntry.B + diffB);
				}
				else
				{
					newEntry.B = 0xFF;
				}
			}
			else
			{
				//目的の値が0の時用。
				srcRGBAEntry.B = 0;
			}

			if (srcRGBAEntry.A + diffA > 0)
			{
				if (srcRGBAEntry.A + diffA <= 255)
				{
					newEntry.A = (byte)(srcRGBAEntry.A + diffA);
				}
				else
				{
					newEntry.A = 0xFF;
				}
			}
			else
			{
				//目的の値が0の時用。
				srcRGBAEntry.A = 0;
			}

			return newEntry;
		}
	
	
	
		/// <summary>
		/// スチルイメージからODSを作成
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult CreateOdsAsset(BdnEvent bdnEvent, bool registStillImage)
		{
			QuareTor.Common.Error.AuthAppResult r = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);
			
			try
			{
				//出力先フォルダ取得
				QuareTor.Objects.Project.ProjectInfoAsset projInfo = (QuareTor.Objects.Project.ProjectInfoAsset)m_pmng.GetProjectInfo();
				// Output goes to <EncodePath>\<ProjectName>_PrePg_ODS\PgStream_<parent asset ID>,
				// and both folders are created if absent.
				string outDir = projInfo.EncodePath + "\\" + projInfo.ProjectName + "_PrePg_ODS";

				//エンコードパスは必ず存在しなければならないのでないとエラー
				if (!System.IO.Directory.Exists(projInfo.EncodePath))
				{
					// EncodePath itself is never created; if it is missing, the method reports
					// DirectoryNotFound and stops.
					r.Code = QuareTor.Common.Error.AuthAppResultCode.DirectoryNotFound;

					string message = "Encode Path: " + projInfo.EncodePath;
					BdnError.ErrorOutput(r.Code, message);
					return r;
				}

				if (!System.IO.Directory.Exists(outDir))
				{
					System.IO.Directory.CreateDirectory(outDir);
				}

				string streamDir = outDir + "\\PgStream_" + m_parentAsset.ID.ToString();

				if (!System.IO.Directory.Exists(outDir))
				{
					r.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
					BdnError.ErrorOutput(r.Code);
					return r;
				}
				else
				{
					if (!System.IO.Directory.Exists(streamDir))
					{
						System.IO.Directory.CreateDirectory(streamDir);
					}
				}

				System.Collections.ArrayList objList = bdnEvent.ObjectList;

				// Each graphic object of the event becomes one ODS asset and one file; a factory
				// failure returns at once without an error report.
				for (int i = 0; i < bdnEvent.ObjectList.Count; i++)
				{
					QuareTor.Objects.Asset.OdsAsset ods = null;
					if (!(r = m_assetFactory.NewODS(ref ods)).IsResultSuccess)
						return r;

					BdnGraphic graphData = (BdnGraphic)objList[i];
					QuareTor.Objects.Asset.StillImage	stillAsset = graphData.StillImage;

					//アセットパラメータ設定
					ods.Name = Path.GetFileNameWithoutExtension(stillAsset.FilePath) + ".ods";
					ods.Width = (uint)graphData.PixelData.width;
					ods.Height = (uint)graphData.PixelData.height;
					
					// Name collisions inside the stream folder are avoided by numbering: if a.ods
					// and a(1).ods both exist, the file becomes a(2).ods.
					int divideCnt = 1;
					string fileName = ods.Name;

					while (true)
					{
						if (System.IO.File.Exists(streamDir + "\\" + fileName))
						{
							fileName = Path.GetFileNameWithoutExtension(ods.Name) + "(" + divideCnt.ToString() + ")" + ".ods";
							divideCnt++;
						}
						else
						{
							break;
						}
					}
					
					ods.Name = fileName;
					ods.FilePath = streamDir + "\\" + ods.Name;

					// The original still image is kept on the ODS only when the event does not
					// have two objects, NoDivideEventFalg is set, a single object has neither
					// AutoCrop nor AutoSize, and the caller asked for it.
					bool saveFlg= true;
					if (bdnEvent.NumberOfObjects == 2)
						saveFlg = false;

					else if(!bdnEvent.NoDivideEventFalg)
						saveFlg = false;

					else if(bdnEvent.NumberOfObjects == 1)
						if(graphData.AutoCrop || graphData.AutoSize)
							saveFlg = false;

					if(saveFlg)
						if(registStillImage)
							ods.OrigImage = stillAsset;

						
					//エンコード
					SegmentManager segMgr = new SegmentManager(CodingType.PresentionGraphics, m_bdn.Description.Format.VideoFrameRate, m_assetFactory, ods.FilePath);

					// The two shared buffers are cleared before each object because they are
					// reused for every ODS encoded by this instance.
					System.Array.Clear(m_segmentDataBuff, 0, m_segmentDataBuff.Length);
					Segment_ODS segOds   = new Segment_ODS(CodingType.PresentionGraphics, segMgr, m_segmentDataBuff);
					segOds.Asset = stillAsset;
					segOds.IsBdn = true;
					segOds.PixelData = graphData.PixelData;
					
					System.Array.Clear(m_OdsDataBuff, 0, m_OdsDataBuff.Length);
					// Encodes the object's pixel data into m_OdsDataBuff; segOds.Length is the
					// byte count written to the file.
					segOds.FullEncode(m_OdsDataBuff, 0, true, CodingType.PresentionGraphics, null);

					// FileMode.Create overwrites, but the numbering above has already picked a
					// name not in use.
					FileStream fs = new FileStream(ods.FilePath, FileMode.Create, FileAccess.ReadWrite);
					ods.DataLength = (ulong)segOds.Length;
					//ODSアセット更新
					ods.SetImageData(segOds.PixelData); //先に更新が必要
					// SetImageData runs first, then the graphic's StillImage is replaced by the
					// ODS, so later processing of this event uses the encoded asset.
					graphData.StillImage = ods;
					//ODSを書き出し
					fs.Write(m_OdsDataBuff, 0, (int)segOds.Length);
					fs.Close();
					fs = null;
					segOds = null;
					segMgr.Dispose();
					segMgr = null;
				}
			}
			catch
			{
				// Any exception, including I/O failures, is reported and returned as Error; ODS
				// files already written stay on disk.
				r.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
				BdnError.ErrorOutput(r.Code);
				return r;
			}

			return r;
		}
	
		#endregion

		#region member variable
		/// <summary>
		/// Buffers shared by every CreateOdsAsset call; they must be allocated and large enough for
		/// one encoded ODS before that method runs.
		/// </summary>
		protected byte[] m_segmentDataBuff;
		protected byte[] m_OdsDataBuff;

		protected QuareTor.Library.EncDec.AssetFactory m_assetFactory = null;
		protected BdnImport       m_parent = null;
		protected QuareTor.Objects.Asset.AbstractAsset  m_parentAsset = null;
		/// <summary>
		/// Data assets registered by key through RegistDataAsset.
		/// </summary>
		protected System.Collections.SortedList m_dataAssetList = null;

		protected BdnClass m_bdn = null;
		protected QuareTor.Client.ProjectManager.ProjectMng m_pmng = null;
		/// <summary>
		/// Minimum PTS gap per effect step for PG; GetMaxSteps doubles it for TextST and needs it
		/// to be nonzero.
		/// </summary>
		protected ulong m_frameDuration = 0;
		#endregion
	}
}
