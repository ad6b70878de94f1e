/*
 * Keeps an ordered list of palette definition segments for one coding type and finds them by
 * index, palette ID, asset ID or palette contents. Subclasses set the coding type and the cap
 * m_maxNumberOfPDSs. GetNewPDS is the only method that appends entries, and it returns null once
 * the cap is reached. DecodePDS reads a segment header, the palette ID and the version from a
 * buffer, then creates an entry with a new palette asset that decodes its own entries. While
 * ForceEmpty is set, NumberOfPDS reports 0, which hides all entries from the lookups bounded by
 * it.
 */
using System;
using System.Collections;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.Common;
using QuareTor.UI.Log;


namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Decoder クラスの概要の説明です。
	/// </summary>
	public class PDSManager
	{
		/// <summary>
		/// Caps per coding type and per-epoch limits that the subclasses apply.
		/// </summary>
		protected const UInt16 MAX_NUMBER_OF_PDS_IG			= 256;
		protected const UInt16 MAX_NUMBER_OF_PDS_IG_WITHIN_EPOCH	= 256;
		protected const UInt16 MAX_NUMBER_OF_PDS_PG_WITHIN_EPOCH	= 8;
		protected const UInt16 MAX_NUMBER_OF_PDS_PG			= 1;


		// MemberVariable ------------------------------------------------------------
		protected ArrayList			m_pdsArray = null;						/// PDSリスト
		protected AssetFactory		m_assetFactory = null;					/// アセットファクトリー
		protected CodingType		m_codingType = 0;						/// コーディングタイプ
		/// <summary>
		/// This is 0 in the base class, so GetNewPDS on a plain PDSManager returns null at once.
		/// </summary>
		protected int				m_maxNumberOfPDSs = 0;					/// PDSの最大数
		/// <summary>
		/// m_currentPDS is the cursor that GetNextPDS advances and Rewind resets.
		/// </summary>
		protected UInt16			m_currentPDS = 0;						/// カレントPDSのIndex
		protected bool				m_isEmpty = false;

		#region Constructor/Destructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PDSManager(AssetFactory assetFactory)
		{
			m_assetFactory = assetFactory;
			m_pdsArray = new ArrayList();
		}

		/// <summary>
		/// インスタンスを解放
		/// </summary>
		public void Displse()
		{
			m_pdsArray.Clear();
			m_pdsArray = null;
		}

		/// <summary>
		/// 解析前初期化処理
		/// </summary>
		public virtual void Initialyze()
		{
			// The list is replaced rather than cleared, so an ArrayList already obtained through
			// PDSArray keeps its entries.
			m_pdsArray = new ArrayList();
			m_currentPDS = 0;
			m_isEmpty = false;
		}

		/// <summary>
		/// カレントPDSのIndexを0に移動する
		/// </summary>
		public void Rewind()
		{
			m_currentPDS = 0;
		}

		/// <summary>
		/// Clears Used on every entry, so GetNextPDS skips them until the flag is set again.
		/// </summary>
		public void ResetUsedFlag()
		{
			for(int i = 0; i < m_pdsArray.Count; i++)
			{
				Segment_PDS	pds = (Segment_PDS)m_pdsArray[i];
				pds.Used = false;
			}

		}
		#endregion

		#region Properties

		public UInt16 NumberOfPDS
		{
			get
			{
				UInt16 result = 0;

				if(!m_isEmpty)
				{
					result = (UInt16)m_pdsArray.Count;
				}
				return result;
			}
		}

		public ArrayList PDSArray
		{
			get
			{
				return m_pdsArray;
			}
		}
		public bool ForceEmpty
		{
			get
			{
				return m_isEmpty;
			}
			set
			{
				m_isEmpty = value;
			}
		}

		#endregion

		/// <summary>
		/// PDSを解放する
		/// </summary>
		public void RemovePDS()
		{
			m_pdsArray = new ArrayList();
		}

		/// <summary>
		/// PDSの参照を取得する
		/// </summary>
		/// <param name="idx"></param>
		/// <returns></returns>
		public Segment_PDS GetPDS(int idx)
		{
			Segment_PDS result = null;

			// The bound is NumberOfPDS, so every index returns null while ForceEmpty is set.
			if(idx < NumberOfPDS)
			{
				result = (Segment_PDS)m_pdsArray[idx];
			}
			return result;
		}

		/// <summary>
		/// 同期モード用
		/// </summary>
		/// <param name="pdsManager"></param>
		public void RegistPDS(PDSManager pdsManager)
		{
			CopyPDS(pdsManager.PDSArray);
		}

		/// <summary>
		/// PDSをデコードする。
		/// </summary>
		/// <param name="muiItem"></param>
		/// <param name="dataBuff"></param>
		public AuthAppResult DecodePDS(MUIManager.MuiItem muiItem, byte[] dataBuff)
		{
			AuthAppResult result = null;
			IGPGPalette palette = null;

			ODS.CBitAccess bitAccess = new ODS.CBitAccess();

			bitAccess.Init(dataBuff, 0);

			// セグメント記述子部を解析する
			Library.EncDec.ESSegmentType	segType = ESSegmentType.UnKnown;
			UInt32						segSize = 0;

			// Segment_PDS.Encode writes a 3-byte descriptor whose length excludes those 3 bytes,
			// and the size passed here drops them too.
			result = Library.EncDec.Decoder.DecodeSegmentDescriptor(
				ESSegmentType.PDS
				, muiItem.segment_size - 3
				, ref segType
				, ref segSize
				, bitAccess
				);

			if(!result.IsResultSuccess)
				return result;

			// ここからパレット定義セグメント
			byte paletteID = (byte)bitAccess.GetValue(8);
			byte version = (byte)bitAccess.GetValue(8);

			Segment_PDS pds = null;

			// GetNewPDS returns null once the maximum is reached; the segment is then skipped.
			pds = GetNewPDS();
			// When the cap is reached the descriptor's success result is returned as is.
			if(pds == null)
				return result;
			pds.ID = paletteID;
			// A new entry stores version -1, so this assignment always marks it as updated, and
			// that flag makes pds.Decode parse the palette entries.
			pds.VersionNumber = version;

			result = m_assetFactory.NewPalette(ref palette);

			if(!result.IsResultSuccess)
				return result;

			pds.Asset = (IAssetObject)palette;

			return pds.Decode(muiItem, dataBuff, 5);
		}

		/// <summary>
		/// 次のPDSを取得する。
		/// </summary>
		/// <returns></returns>
		public Segment GetNextPDS()
		{
			Segment_PDS	result = null;

			if(m_currentPDS < NumberOfPDS)
			{
				for(int idx = m_currentPDS; idx < NumberOfPDS; idx++)
				{
					Segment_PDS pds = (Segment_PDS)m_pdsArray[idx];

					if(pds.Used == true)
					{
						result = pds;
						m_currentPDS = (UInt16)(idx + 1);
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// PaletteIDからPDSを取得する。
		/// </summary>
		/// <param name="paletteID"></param>
		/// <returns></returns>
		public Segment_PDS GetPDSByPaletteID(byte paletteID)
		{
			Segment_PDS result = null;

			for(int idx = 0; idx < NumberOfPDS; idx++)
			{
				Segment_PDS pds = (Segment_PDS)m_pdsArray[idx];

				if(pds.ID == paletteID)
				{
					result = pds;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// インデックスからPDSを取得する。
		/// </summary>
		/// <param name="idx"></param>
		/// <returns></returns>
		public Segment_PDS GetPDSByIdx(byte idx)
		{
			Segment_PDS result = null;

			if(m_pdsArray.Count > idx)
			{
				result = (Segment_PDS)m_pdsArray[idx];
			}

			return result;
		}
		
		/// <summary>
		/// アセットIDからPDSを取得する。
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public Segment_PDS GetPDSByAssetID(long ID)
		{
			Segment_PDS	result = null;

			for(int idx = 0; idx < NumberOfPDS; idx++)
			{
				Segment_PDS pds = (Segment_PDS)m_pdsArray[idx];

				// Every entry scanned must have a non-null Asset.
				if(pds.Asset.ID == ID)
				{
					result = pds;
					break;
				}
			}

			return result;
		}
		
		/// <summary>
		/// パレットの中身からPDSを取得する
		/// </summary>
		/// <param name="palette"></param>
		/// <returns></returns>
		public Segment_PDS GetPDSByPaletteContents(IGPGPalette palette)
		{
			Segment_PDS result = null;

			for(int i = 0; i < NumberOfPDS; i++)
			{
				Segment_PDS			pds = (Segment_PDS)m_pdsArray[i];

				if(ESPalette.IsSame(((BasePalette)pds.Asset), palette))
				{
					result = pds;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// PDSの配列をコピーする
		/// </summary>
		/// <param name="pdsArray">元</param>
		public void CopyPDS(ArrayList pdsArray)
		{
			m_pdsArray = new ArrayList();
			for(int i = 0; i < pdsArray.Count; i++)
			{
				Segment_PDS	pds = GetNewPDS();
				Segment_PDS	srcPds = (Segment_PDS)pdsArray[i];
				pds.Copy(srcPds);
			}
		}

		/// <summary>
		/// 新しいPDSをアクセスするためのメソッド
		/// </summary>
		/// <returns></returns>
		protected Segment_PDS		GetNewPDS()
		{
			Segment_PDS result = null;
			// A null result tells callers the cap is reached.
			if(NumberOfPDS == m_maxNumberOfPDSs)
			{
				return null;
			}

			result = new Segment_PDS(m_codingType);
			m_pdsArray.Add(result);
			return result;
		}
	}
}
