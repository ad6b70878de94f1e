/*
 * Manages presentation-graphics palettes. m_pdsArray holds one working entry at index 0 for the
 * current display set, while m_epochPDSList, keyed by ID, holds the palettes issued in the epoch.
 * RegistPDS puts a palette into the working entry with ID 0 and version 0. SetIDAndVersionNumber
 * then gives it the ID and version of an epoch entry with identical contents, or of a slot from
 * GetPDSWithinEpoch. SetOmittInf and SetLastPrecedingAP maintain the CanOmitt flags on the working
 * and epoch entries. RegistPDS must run before SetIDAndVersionNumber and SetOmittInf, since both
 * read m_pdsArray[0].
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Common.Exceptions;
using QuareTor.Common;
using QuareTor.UI.Log;
using QuareTor.Resource;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Decoder クラスの概要の説明です。
	/// </summary>
	public class PDSManager_PG : PDSManager
	{
		/// <summary>
		/// Supplies the display sets that are still valid at a given PCS.
		/// </summary>
		private PGValidDisplaySetManager	m_validDisplaySetmanager = null;		/// 有効なPCSを管理するクラス
		
		/// <summary>
		/// Keys are boxed int IDs from 0 to 7, each mapped to its epoch entry.
		/// </summary>
		private SortedList					m_epochPDSList = null;					/// 現在のエポックのPDSリスト

		#region Constructor/Destructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PDSManager_PG(AssetFactory assetFactory, PGValidDisplaySetManager validDisplaySetmanager) : base(assetFactory)
		{
			m_codingType = CodingType.PresentionGraphics;
			m_maxNumberOfPDSs = MAX_NUMBER_OF_PDS_PG;
			
			m_validDisplaySetmanager = validDisplaySetmanager;

			m_epochPDSList = new SortedList();
		}

		/// <summary>
		/// インスタンスを解放を解放
		/// </summary>
		new public void Dispose()
		{
			Displse();
			m_epochPDSList.Clear();
			m_epochPDSList = null;
		}

		/// <summary>
		/// 解析前初期化処理
		/// </summary>
		override public void Initialyze()
		{
			base.Initialyze();
			// Starts a fresh epoch list.
			m_epochPDSList = new SortedList();
		}

		#endregion

		/// <summary>
		/// 仮登録が済んでいるパレットについて、
		/// StreamFormatとしてふさわしいIDとVersionNumberを割り当てる
		/// 互換性を徹底的に排除する不完全実装
		/// </summary>
		/// <param name="palette"></param>
		/// <param name="isPaletteUpdate"></param>
		public void RegistPDS(IGPGPalette palette, bool isPaletteUpdate)
		{
			// Reuses entry 0 when one exists. Assigning version 0 to an entry already at 0 leaves
			// IsVersionNumberUpdated false.
			Segment_PDS	pds = null;
			if(NumberOfPDS == 0)
			{
				pds = GetNewPDS();
				
			}
			else
			{
				pds = (Segment_PDS)m_pdsArray[0];
			}
			
			pds.ID = 0;
			palette.PaletteID = 0;
			pds.Asset	 = palette;
			pds.VersionNumber = 0;

			pds.Used = true;
		}

		/// <summary>
		/// PDSにIDとバージョンナンバーをセットする
		/// </summary>
		/// <param name="pcs">PCS</param>
		/// <param name="compositionState">コンポジションステイト　フラグ</param>
		/// <returns>成否</returns>
		public AuthAppResult SetIDAndVersionNumber(Segment_PCS pcs, EpochFlag compositionState)
		{
			// Throws when the list is empty, so RegistPDS must have run first.
			Segment_PDS	pds = (Segment_PDS)m_pdsArray[0];

			//同一のパレットがエポック内部に登録されているかどうか

			Segment_PDS	epochPds = null;

			epochPds = GetPDSByPaletteContentsDuringEpoch((IGPGPalette)pds.Asset);

			// An identical palette in the epoch gives its ID and version unchanged, and that epoch
			// entry is marked omittable.
			if(epochPds != null)
			{
				pds.ID = epochPds.ID;
				pds.VersionNumber = epochPds.VersionNumber;
				epochPds.CanOmitt = true;
			}
			else
			{
				AuthAppResult result;
				Segment_PDS setePDS = null;

				if((result = GetPDSWithinEpoch(pcs, ref setePDS)).IsResultSuccess == false)
				{
					return result;
				}

				// The epoch slot takes the working entry's Used flag and asset, so later content
				// matches find this palette.
				setePDS.Used = pds.Used;
				setePDS.Asset = pds.Asset;

				pds.ID = setePDS.ID;
				pds.VersionNumber = setePDS.VersionNumber;
				setePDS.CanOmitt = true;
			}

			// pcs.Asset must be a PGDisplaySet. Its palette receives the final ID.
			IGPGPalette setePalette = ((PGDisplaySet)pcs.Asset).PaletteRef;
			setePalette.PaletteID = pds.ID;

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// PDSに省略可能か否かの情報をセットする
		/// </summary>
		/// <param name="pcs"></param>
		/// <param name="compositionState"></param>
		public void SetOmittInf(Segment_PCS pcs, EpochFlag compositionState)
		{
			
			PGDisplaySet	page = (PGDisplaySet)pcs.Asset;

			// 記録された（パレットの内容）
			//
			// 新規エポック/Normalだった場合はそれ以前のPDSはResetされたので、
			// Resetされたものを省略のために再利用することはできない。
			//
			// Acquisitionだった場合はそれ以前の記録を踏襲する。
			//
			if(compositionState != EpochFlag.AcquisitionPoint)
			{
				SetAllPDSCanNotOmitt();
			}

			// ここで記録する（上書きする）
			Segment_PDS	pcsPds = (Segment_PDS)m_pdsArray[0];

			pcsPds.CanOmitt = false;

			// Only at an acquisition point does the working entry inherit the flag of the epoch
			// entry with the same contents; in every other state it stays false.
			Segment_PDS prevPds = GetPDSByPaletteContentsDuringEpoch((IGPGPalette)pcsPds.Asset);

			if(prevPds != null && compositionState == EpochFlag.AcquisitionPoint)
			{
				pcsPds.CanOmitt = prevPds.CanOmitt;
			}
			

		}


		/// <summary>
		/// AP時に最後に書き込んだDisplaySetのPDSにOmit可能フラグを立てる
		/// </summary>
		/// <param name="pds_ap">AP時のPDS</param>
		public void SetLastPrecedingAP(Segment_PDS pds_ap)
		{
			SetAllPDSCanNotOmitt();
			// The int cast is needed because the keys are boxed ints, and comparing a boxed UInt16
			// against them would throw.
			if(m_epochPDSList.Contains((int)pds_ap.ID) == true)
			{
				//下手に上書きしないで、decodeで作った方を読んで書き込める手もあるが、
				//念のため
				Segment_PDS prevPds = (Segment_PDS)m_epochPDSList[(int)pds_ap.ID];
				prevPds.CanOmitt = true;
				return;
			}

			// 有り得ない状況
			string message = MessageResourceAccessor.GetMessage("InternalError_CanNotFindPDSAsset_SetLastPrecedingAP");
			throw new InvalidDataException(message);
		}

		/// <summary>
		///  現Epoch中のPDSのomit可能フラグをFalseにする
		/// </summary>
		private void SetAllPDSCanNotOmitt()
		{
			//Compの時にエポック内の全表示情報にCanNotOmittを設定し、
			//AP時に更新する
			for(int i = 0; i < m_epochPDSList.Count; i++)
			{
				Segment_PDS pds = (Segment_PDS)m_epochPDSList.GetByIndex(i);
				pds.CanOmitt = false;
			}
		}

		
		/// <summary>
		/// 現Epoch中で有効なPDS番号を得る
		/// </summary>
		/// <returns></returns>
		public AuthAppResult GetPDSWithinEpoch(Segment_PCS pcs, ref Segment_PDS pds)
		{
			//有効なPCSの数を取得する
			ArrayList validPcsList = new ArrayList();
			int numberOfValidPCSs = m_validDisplaySetmanager.GetNumberOfValidDisplaySet(pcs, validPcsList);

			if(numberOfValidPCSs > MAX_NUMBER_OF_PDS_PG_WITHIN_EPOCH)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error,
					"AtMost8PCSShallBeValidAtAnyPointOfTimeInAEpoch");
				return new AuthAppResult(AuthAppResultCode.DifferentValueDuringEpoch);
			}

			// Epoch内での未処理PDS番号を探す
			int	isUsable = -1;
			for(int idx = 0; idx < MAX_NUMBER_OF_PDS_PG_WITHIN_EPOCH; idx++)
			{
				if(m_epochPDSList.Count <= idx)
				{
					isUsable = idx;
					break;
				}

				// This is a lookup by key, not position. It still matches the position because
				// keys stay contiguous from 0: a new key is added only when idx equals Count.
				Segment_PDS localPds = (Segment_PDS)m_epochPDSList[idx];

				if(!(localPds.VersionNumber < 255))
				{
					continue;
				}
				
				bool found = true;
				for(int displaySetIdx = 0; displaySetIdx < numberOfValidPCSs; displaySetIdx++)
				{
					PGDisplaySet dsRef = (PGDisplaySet)validPcsList[displaySetIdx];

					// A valid display set blocks a slot through its palette's ID, or through
					// PaletteIDRef when it has no palette object.
					if(dsRef.PaletteRef != null)
					{
						IGPGPalette paletteReference = dsRef.PaletteRef;

						if(paletteReference.PaletteID == idx)
						{
							found = false;
							break;
						}
					}
					else
					{
						if(dsRef.PaletteIDRef == idx)
						{
							found = false;
							break;
						}
					}
				}

				if(found)
				{
					isUsable = idx;
					break;
				}
			}

			if(isUsable == -1)
			{
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			if(!m_epochPDSList.Contains(isUsable))
			{
				// A new entry stores version -1, so setting 0 marks it as updated.
				pds = new Segment_PDS(CodingType.PresentionGraphics);
				pds.ID = (UInt16)isUsable;
				pds.VersionNumber = 0;
				m_epochPDSList.Add(isUsable, pds);
			}
			else
			{
				pds = (Segment_PDS)m_epochPDSList[isUsable];
				pds.VersionNumber++;
			}

			return new AuthAppResult(AuthAppResultCode.Success);
		}
		
		/// <summary>
		/// 同一のパレット内容がエポック内部に登録されているかどうかを見る
		/// </summary>
		/// <param name="palette"></param>
		/// <returns></returns>
		public Segment_PDS GetPDSByPaletteContentsDuringEpoch(IGPGPalette palette)
		{
			Segment_PDS result = null;

			for(int i = 0; i < m_epochPDSList.Count; i++)
			{
				Segment_PDS			pds = (Segment_PDS)m_epochPDSList.GetByIndex(i);

				if(ESPalette.IsSame(((BasePalette)pds.Asset), palette))
				{
					result = pds;
					break;
				}
			}
			return result;
		}
	}
}
