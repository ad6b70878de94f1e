/*
 * Assigns palette IDs and version numbers for interactive-graphics palettes, up to 256 entries. In
 * a new epoch RegistPDS reuses the entry holding the same asset; otherwise it reuses an entry with
 * the same contents. Failing that, it takes a free slot from GetPDSWithinEpoch and bumps its
 * version, or appends a new entry whose ID is its index. SetPrevDisplaySet should be called with
 * the previous display set first, so that a slot whose ID those pages still reference is not
 * handed out.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.UI.Log;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Decoder クラスの概要の説明です。
	/// </summary>
	public class PDSManager_IG : PDSManager
	{
		/// <summary>
		/// Keyed by palette asset ID, each value is the palette object itself.
		/// </summary>
		private SortedList					m_palatteList_prevDisplaySet = null;					/// 現在のエポックのPDSリスト

		#region Constructor/Destructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PDSManager_IG(AssetFactory assetFactory) : base(assetFactory)
		{
			m_codingType = CodingType.InteractiveGraphics;
			m_maxNumberOfPDSs = MAX_NUMBER_OF_PDS_IG;

			m_palatteList_prevDisplaySet = new SortedList();
		}

		/// <summary>
		/// インスタンスを解放を解放
		/// </summary>
		new public void Dispose()
		{
			Displse();
			m_palatteList_prevDisplaySet.Clear();
			m_palatteList_prevDisplaySet = null;
		}
		/// <summary>
		/// 解析前初期化処理
		/// </summary>
		override public void Initialyze()
		{
			base.Initialyze();
			m_palatteList_prevDisplaySet.Clear();
		}

		#endregion

		/// <summary>
		/// PDSにパレットを登録する
		/// </summary>
		/// <param name="isNewEpoch"></param>
		/// <param name="composition_state"></param>
		/// <param name="palette"></param>
		/// <param name="palette_prev"></param>
		/// <returns></returns>
		public AuthAppResult RegistPDS
			(
			bool isNewEpoch
			,EpochFlag composition_state
			,IGPGPalette palette
			,IGPGPalette palette_prev
			)
		{
			AuthAppResult	result = new AuthAppResult(AuthAppResultCode.Success);
			Segment_PDS		pds = null;

			if(isNewEpoch)		// 新エポックの場合
			{
				// In a new epoch, matching is by asset ID rather than contents. A matched entry
				// gives its ID to the palette, and its version and Used flag are left unchanged.
				pds = GetPDSByAssetID(palette.ID);
				if(pds == null)
				{
					pds = GetNewPDS();
					if(pds != null)
					{
						// While ForceEmpty is off, NumberOfPDS-1 equals the new entry's index; for
						// example, the third entry gets ID 2.
						pds.ID = (UInt16)(NumberOfPDS-1);
						palette.PaletteID = (UInt16)pds.ID;
						pds.Asset	 = palette;
						pds.VersionNumber = 0;
						pds.Used = true;
					}
					else
					{
						LogCtrl.OutPutByKey(
							LogWindowType.Result, LogType.Error,
							"NumberOfPalettesExceedsMaximum",
							new Object[]{m_maxNumberOfPDSs});

						result.Code = AuthAppResultCode.Error;
					}
				}
				else
				{
					palette.PaletteID = (UInt16)pds.ID;
				}
			}
			else	//新規エポック以外の場合
			{

				// Outside a new epoch, identical contents reuse the entry's ID and version
				// unchanged.
				pds = GetPDSByPaletteContents(palette);
				if(pds != null)
				{
					palette.PaletteID = (UInt16)pds.ID;
					pds.Asset	 = palette;
					pds.Used = true;
				}
				else
				{
					// 上記以外の場合
					result = GetPDSWithinEpoch(palette, out pds);
					if(result.IsResultSuccess)
					{
						if(pds != null)
						{
							palette.PaletteID = (UInt16)pds.ID;
							pds.Asset	 = palette;
							// GetPDSWithinEpoch skips entries already at version 255, so this byte
							// increment can't wrap.
							pds.VersionNumber += 1;
							pds.Used = true;
						}
						else
						{
							// Success with a null pds means the search stopped at an index equal
							// to Count, so the appended entry's ID is that index.
							pds = GetNewPDS();
							if(pds != null)
							{
								pds.ID = (UInt16)(NumberOfPDS-1);
								palette.PaletteID = (UInt16)pds.ID;
								pds.Asset	 = palette;
								pds.VersionNumber = 0;
								pds.Used = true;
							}
							else
							{
								LogCtrl.OutPutByKey(
									LogWindowType.Result, LogType.Error,
									"NumberOfPalettesExceedsMaximum",
									new Object[]{m_maxNumberOfPDSs});

								result.Code = AuthAppResultCode.Error;
							}
						}
					}
				}
			}
	
			return result;
		}

		/// <summary>
		/// エポック内で未使用のPDSを割り当てる
		/// </summary>
		/// <param name="palette"></param>
		/// <param name="pds"></param>
		/// <returns></returns>
		public AuthAppResult GetPDSWithinEpoch(IGPGPalette palette, out Segment_PDS pds)
		{
			int idx = -1;
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			pds = null;

			for(int i = 0; i < MAX_NUMBER_OF_PDS_IG_WITHIN_EPOCH; i++)
			{
				if(m_pdsArray.Count <= i)
				{
					idx = i;
					break;
				}
				Segment_PDS item = (Segment_PDS)m_pdsArray[i];

				if(item.VersionNumber >= 255)
				{
					continue;
				}

				if(item.Used)
				{
					continue;
				}

				bool isfound = true;
				for(int j = 0; j < m_palatteList_prevDisplaySet.Count; j++)
				{
					IGPGPalette p = (IGPGPalette)m_palatteList_prevDisplaySet.GetByIndex(j);
					if(p.PaletteID == i)
					{
						isfound = false;
						break;
					}
				}
				if(isfound)
				{
					pds = item;
					idx = i;
					break;
				}
			}

			if(idx == -1)
			{
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			return result;
		}

		/// <summary>
		/// 表示単位の対象検出用パレットセットに前表示単位もパレットをセットする
		/// </summary>
		/// <param name="displaySet"></param>
		public void SetPrevDisplaySet(IGDisplaySet displaySet)
		{
			m_palatteList_prevDisplaySet.Clear();
			for(int i = 0; i < displaySet.Pages.Count; i++)
			{
				IGPage page = (IGPage)displaySet.Pages[i];
				if(!m_palatteList_prevDisplaySet.Contains(page.PaletteRef.ID))
				{
					m_palatteList_prevDisplaySet.Add(page.PaletteRef.ID, page.PaletteRef);
				}
				if(page.InEffect.Effects.Count != 0)
				{
					for(int j = 0; j < page.InEffect.Effects.Count; j++)
					{
						Effect effect = (Effect)page.InEffect.Effects[j];
						if(!m_palatteList_prevDisplaySet.Contains(effect.PaletteRef.ID))
						{
							m_palatteList_prevDisplaySet.Add(effect.PaletteRef.ID, effect.PaletteRef);
						}
					}
				}
				if(page.OutEffect.Effects.Count != 0)
				{
					for(int j = 0; j < page.OutEffect.Effects.Count; j++)
					{
						Effect effect = (Effect)page.OutEffect.Effects[j];
						if(!m_palatteList_prevDisplaySet.Contains(effect.PaletteRef.ID))
						{
							m_palatteList_prevDisplaySet.Add(effect.PaletteRef.ID, effect.PaletteRef);
						}
					}
				}
			}
		}
	}
}
