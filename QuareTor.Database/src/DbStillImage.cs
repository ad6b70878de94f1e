/*
 * Still-image asset records. DbStillImage passes STILL_IMAGE and an encoding to DbAssetBase and
 * stores width, height and a hash, each with a set-flag. DbTiff, DbPng and DbOds fix the encoding.
 * DbOds also stores a data offset, a data length and the id of an original image. Getters return
 * defaults when nothing was set, so callers check Is...Flg first.
 */
using System.Data.OleDb;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// 静止画クラスの概要の説明です。
	/// </summary>
	public class DbStillImage : DbAssetBase
	{
		#region メンバー変数
		protected uint	m_imageWidth;
		protected uint	m_imageHeight;
		protected byte[]	m_hash;	// ハッシュ値 20byte
		protected bool	m_imageWidthFlg;
		protected bool	m_imageHeightFlg;
		protected bool	m_hashFlg;
		#endregion

		#region コンストラクタ、デストラクタ
		public DbStillImage(DbEncodeType encode) : base( (byte)DbDataObjectType.STILL_IMAGE, encode )
		{
			m_imageWidthFlg = false;
			m_imageHeightFlg = false;
			// Pre-allocated zero-filled 20-byte array, so GetHash never returns null even before
			// SetHash; IsHashFlg tells whether it holds a supplied hash.
			m_hash = new byte[ 20 ];
			m_hashFlg = false;
		}
		#endregion

		//
		// 横方向の解像度をsetする
		//
		public void SetImageWidth( uint imageWidth )
		{
			m_imageWidth = imageWidth;
			m_imageWidthFlg = true;
		}
		//
		// 横解像度をgetする
		//
		public uint GetImageWidth()
		{
			return m_imageWidth;
		}
		//
		// 横解像度のフラグを返す
		//
		public bool IsImageWidthFlg()
		{
			return m_imageWidthFlg;
		}

		//
		// 縦方向の解像度をsetする
		//
		public void SetImageHeight( uint imageHeight )
		{
			m_imageHeight = imageHeight;
			m_imageHeightFlg = true;
		}
		//
		// 縦解像度をgetする
		//
		public uint GetImageHeight()
		{
			return m_imageHeight;
		}
		//
		// 縦解像度のフラグを返す
		//
		public bool IsImageHeightFlg()
		{
			return m_imageHeightFlg;
		}

		//
		// ハッシュ値をsetする
		//
		public bool SetHash( byte[] hash )
		{
			// The caller's array is kept rather than copied and its length is not checked; a null
			// argument leaves the previous array and flag untouched and returns false.
			bool	f = false;
			if ( hash != null ) {
				m_hash = hash;
				m_hashFlg = true;
				f = true;
			}
			return f;
		}
		//
		// ハッシュ値をgetする
		//
		public byte[] GetHash()
		{
			// Returns the stored array itself, so writing into it changes this object's hash.
			return m_hash;
		}
		// ハッシュ値のフラグを返す
		//
		public bool IsHashFlg()
		{
			return m_hashFlg;
		}
	}

	/// <summary>
	/// TIFFクラスの概要の説明です。
	/// </summary>
	public class DbTiff : DbStillImage
	{
		public DbTiff() : base( DbEncodeType.Still_TIFF )
		{
		}
	}

	/// <summary>
	/// PNGクラスの概要の説明です。
	/// </summary>
	public class DbPng : DbStillImage
	{
		public DbPng() : base( DbEncodeType.Still_PNG )
		{
		}
	}

	/// <summary>
	/// ODSクラスの概要の説明です。
	/// </summary>
	public class DbOds : DbStillImage
	{
		#region メンバー変数
		/// <summary>
		/// Offset and length are ulong here, wider than the uint offset and size of DbSound.
		/// </summary>
		protected ulong			m_dataOffset;
		protected ulong			m_dataLength;
		/// <summary>
		/// Signed long; IsOrigImageIdFlg, not any sentinel value, tells whether an id was set.
		/// </summary>
		protected long			m_origImageId;
		protected bool			m_origImageIdFlg;
		protected bool			m_dataOffsetFlg;
		protected bool			m_dataLengthFlg;
		#endregion

		#region コンストラクタ、デストラクタ
		public DbOds() : base( DbEncodeType.Still_ODSImage )
		{
			m_dataOffsetFlg = false;
			m_dataLengthFlg = false;
			m_origImageIdFlg = false;
		}
		#endregion

		#region メソッド
		//
		// offsetの値をセットする
		//
		public void SetDataOffset( ulong dataOffset )
		{
			m_dataOffset = dataOffset;
			m_dataOffsetFlg = true;
		}
		//
		// offset値を読み込む
		//
		public ulong GetDataOffset()
		{
			return m_dataOffset;
		}
		//
		// offsetフラグを返す
		//
		public bool IsDataOffsetFlg()
		{
			return m_dataOffsetFlg;
		}

		//
		// lengthの値をセットする
		//
		public void SetDataLength( ulong dataLength )
		{
			m_dataLength = dataLength;
			m_dataLengthFlg = true;
		}
		//
		// length値を読み込む
		//
		public ulong GetDataLength()
		{
			return m_dataLength;
		}
		//
		// lengthフラグを返す
		//
		public bool IsDataLengthFlg()
		{
			return m_dataLengthFlg;
		}

		//
		// 元画像IDの値をセットする
		//
		public void SetOrigImageId( long origImageId )
		{
			m_origImageId = origImageId;
			m_origImageIdFlg = true;
		}
		//
		// 元画像IDを読み込む
		//
		public long GetOrigImageId()
		{
			return m_origImageId;
		}
		//
		// 元画像IDフラグを返す
		//
		public bool IsOrigImageIdFlg()
		{
			return m_origImageIdFlg;
		}
		#endregion
	}
}
