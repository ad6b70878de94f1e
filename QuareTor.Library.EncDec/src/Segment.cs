/*
 * Base class for stream segments. It holds the coding type, ID, version number, timestamps, length
 * and the asset a segment describes, plus a bit reader for subclasses. Encode and Decode return
 * Error here and are overridden by concrete segments. The VersionNumber setter records whether the
 * last assignment changed the value, which Segment_PDS.Decode uses to decide whether to parse its
 * payload.
 */
using System;
using QuareTor.Common.Interface;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Decoder クラスの概要の説明です。
	/// </summary>
	public class Segment
	{
		protected CodingType			m_codingType = 0;
		/// <summary>
		/// The full encoded size in bytes, descriptor included, as set by Segment_PDS.Encode.
		/// </summary>
		protected UInt32				m_length;

		// MemberVariable ------------------------------------------------------------
		protected AssetFactory			m_assetFactory = null;								///アセットファクトリー
		protected SegmentManager		m_segmentManager = null;							///上位のセグメントマネージャ
		protected ODS.CBitAccess			m_bitAccess = null;									///ビットアクセスクラス
		protected ESSegmentType			m_segmentType = ESSegmentType.UnKnown;				///セグメントタイプ
		protected UInt16				m_ID = 0;											///ID
		/// <summary>
		/// Int16 lets -1 lie outside the byte range; the getter casts to byte, so -1 reads as 255.
		/// </summary>
		protected Int16				m_versionNumber = -1;								///バージョン番号(-1は未デコード状態)
		protected UInt64				m_PTS = 0;											///PTSタイムスタンプ
		protected UInt64				m_DTS = 0;											///DTSタイムスタンプ
		protected bool				m_isVersionNumberUpdated = false;					///対象セグメントが更新されているかどうか(デコード時のみ有効)
		protected IAssetObject			m_asset = null;										///アセットデータ
		public UInt32	Length{ get{return m_length;}	set{m_length=value;}}

		/// <summary>
		/// segmentManager may be null, as Segment_PDS passes; m_assetFactory then stays null.
		/// </summary>
		public Segment(CodingType codingType, SegmentManager segmentManager)
		{
			m_codingType = codingType;
			m_segmentManager = segmentManager;
			if(segmentManager != null)
			{
				m_assetFactory = segmentManager.AssetFactory;
			}
			m_bitAccess = new ODS.CBitAccess();
		}

		/// <summary>
		/// コンストラクタ（MM用）
		/// </summary>
		public Segment(AssetFactory assetFactory)
		{
			m_codingType = CodingType.Unknown;
			m_assetFactory = assetFactory;
			m_bitAccess = new ODS.CBitAccess();
		}

		//def シーケンス前の下準備用
		public virtual void Initialyze()
		{
			m_ID = 0;
			m_versionNumber = -1;
			m_asset = null;
			m_length = 0;
		}

		/// <summary>
		/// DCのデコード期間を返す
		/// </summary>
		/// <returns>DCのデコード期間(PTS)</returns>
		public virtual UInt64 GetDecodeDuration()
		{
			return 0;
		}

		/// <summary>
		/// DCのデコード期間を返す
		/// </summary>
		/// <returns>DCのデコード期間(PTS)</returns>
		public virtual UInt64 GetDecodeDuration(IAssetObject asset)
		{
			return 0;
		}

		#region Properties

		public ESSegmentType ESSegmentType
		{
			get
			{
				return m_segmentType;
			}
		}

		/// <summary>
		/// ID
		/// </summary>
		public UInt16 ID
		{
			get
			{
				return (UInt16)m_ID;
			}
			set
			{
				m_ID = value;
			}
		}

		/// <summary>
		/// バージョン番号
		/// </summary>
		public byte VersionNumber
		{
			get
			{
				return (byte)m_versionNumber;
			}
			set
			{
				//バージョン番号が更新されていないかどうか
				if(m_versionNumber != value)
				{
					m_isVersionNumberUpdated = true;
				}
				else
				{
					m_isVersionNumberUpdated = false;
				}
				m_versionNumber = value;
			}
		}


		/// <summary>
		/// バージョン番号が更新されているかどうか
		/// </summary>
		public bool IsVersionNumberUpdated
		{
			get
			{
				return m_isVersionNumberUpdated;
			}
		}


		/// <summary>
		/// PTS
		/// </summary>
		public UInt64 PTS
		{
			get
			{
				return m_PTS;
			}
			set
			{
				m_PTS = value;
			}
		}

		/// <summary>
		/// DTS
		/// </summary>
		public UInt64 DTS
		{
			get
			{
				return m_DTS;
			}
			set
			{
				m_DTS = value;
			}
		}

		/// <summary>
		/// アセットデータ
		/// </summary>
		virtual public IAssetObject Asset
		{
			get
			{
				return m_asset;
			}
			set
			{
				m_asset = value;
			}
		}

		#endregion

		/// <summary>
		/// エンコード
		/// </summary>
		/// <param name="dataBuff"></param>
		/// <param name="offset"></param>
		/// <returns></returns>
		virtual public AuthAppResult Encode(byte[] dataBuff, ulong offset)
		{
			return new AuthAppResult(AuthAppResultCode.Error);
		}
		/// <summary>
		/// デコード
		/// </summary>
		/// <param name="muiItem"></param>
		/// <param name="dataBuff"></param>
		/// <param name="offset"></param>
		/// <returns></returns>
		virtual public AuthAppResult Decode(MUIManager.MuiItem muiItem, byte[] dataBuff, ulong offset)
		{
			return new AuthAppResult(AuthAppResultCode.Error);
		}
	}

}
