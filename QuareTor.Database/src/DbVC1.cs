/*
 * VC-1 video record derived from DbVideo with the Video_VC1 encoding. It stores profile, level,
 * aspect, maximum coded size, frame-rate numerator and denominator, interlace mode and buffer
 * size, each with a set-flag. The fields are private, so subclasses must go through the accessors.
 * Nothing derives one field from another.
 */
using System.Data.OleDb;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// DbVC1 の概要の説明です。
	/// </summary>
	public class DbVC1 : DbVideo
	{
		#region メンバー変数
		private byte	m_profile;				// プロファイル
		private byte	m_level;				// レベル
		/// <summary>
		/// A plain bool, so false from GetLongEPS alone may mean either false or unset;
		/// IsLongEPSFlg decides.
		/// </summary>
		private bool	m_longEPS;				// 長編モード
		private byte	m_aspectRatioVC1;		// コンテンツアスペクト情報
		/// <summary>
		/// ushort fields, so each dimension is at most 65535.
		/// </summary>
		private ushort m_maxCodecHeight;		// 垂直解像度
		private ushort m_maxCodecWidth;		// 横解像度
		/// <summary>
		/// Numerator and denominator are separate bytes of 0 through 255, so NR 30 with DR 1 gives
		/// 30 frames per second; a DR of 0 is stored without any check.
		/// </summary>
		private byte	m_frameRateNR;			// フレーム周波数(分子)
		private byte	m_frameRateDR;			// フレーム周波数(分母)
		private bool	m_interlace;			// インターレース/プログレッシブ
		/// <summary>
		/// ulong capacity, stored exactly as passed with no unit conversion.
		/// </summary>
		private ulong	m_bufferSize;			// バッファ容量
		private bool	m_profileFlg;
		private bool	m_levelFlg;
		private bool	m_longEPSFlg;
		private bool	m_aspectRatioVC1Flg;
		private bool	m_maxCodecHeightFlg;
		private bool	m_maxCodecWidthFlg;
		private bool	m_frameRateNRFlg;
		private bool	m_frameRateDRFlg;
		private bool	m_interlaceFlg;
		private bool	m_bufferSizeFlg;
		#endregion

		#region コンストラクタ、デストラクタ
		/// <summary>
		/// Only flags are cleared here; the encoding is handed to DbVideo.
		/// </summary>
		public DbVC1() : base( DbEncodeType.Video_VC1 )
		{
			m_profileFlg = false;
			m_levelFlg = false;
			m_longEPSFlg = false;
			m_aspectRatioVC1Flg = false;
			m_maxCodecHeightFlg = false;
			m_maxCodecWidthFlg = false;
			m_frameRateNRFlg = false;
			m_frameRateDRFlg = false;
			m_interlaceFlg = false;
			m_bufferSizeFlg = false;
		}
		#endregion

		#region メソッド
		//
		// プロファイル
		//
		public byte GetProfile()
		{
			return m_profile;
		}
		public void SetProfile( byte profile )
		{
			m_profile = profile;
			m_profileFlg = true;
		}
		public bool IsProfileFlg()
		{
			return m_profileFlg;
		}

		//
		// レベル
		//
		public byte GetLevel()
		{
			return m_level;
		}
		public void SetLevel( byte level )
		{
			m_level = level;
			m_levelFlg = true;
		}
		public bool IsLevelFlg()
		{
			return m_levelFlg;
		}

		//
		// 長編モード
		//
		public bool GetLongEPS()
		{
			return m_longEPS;
		}
		public void SetLongEPS( bool longEPS )
		{
			m_longEPS = longEPS;
			m_longEPSFlg = true;
		}
		public bool IsLongEPSFlg()
		{
			return m_longEPSFlg;
		}

		//
		// コンテンツアスペクト情報
		//
		public byte GetAspectRatioVC1()
		{
			return m_aspectRatioVC1;
		}
		public void SetAspectRatioVC1( byte aspectratioVC1 )
		{
			m_aspectRatioVC1 = aspectratioVC1;
			m_aspectRatioVC1Flg = true;
		}
		public bool IsAspectRatioVC1Flg()
		{
			return m_aspectRatioVC1Flg;
		}

		//
		// 垂直解像度
		//
		public ushort GetMaxCodecHeight()
		{
			return m_maxCodecHeight;
		}
		public void SetMaxCodecHeight( ushort maxCodecHeight )
		{
			m_maxCodecHeight = maxCodecHeight;
			m_maxCodecHeightFlg = true;
		}
		public bool IsMaxCodecHeightFlg()
		{
			return m_maxCodecHeightFlg;
		}

		//
		// 横解像度
		//
		public ushort GetMaxCodecWidth()
		{
			return m_maxCodecWidth;
		}
		public void SetMaxCodecWidth( ushort maxCodecWidth )
		{
			m_maxCodecWidth = maxCodecWidth;
			m_maxCodecWidthFlg = true;
		}
		public bool IsMaxCodecWidthFlg()
		{
			return m_maxCodecWidthFlg;
		}

		//
		// フレーム周波数(分子)
		//
		public byte GetFrameRateNR()
		{
			return m_frameRateNR;
		}
		public void SetFrameRateNR( byte frameRateNR )
		{
			m_frameRateNR = frameRateNR;
			m_frameRateNRFlg = true;
		}
		public bool IsFrameRateNRFlg()
		{
			return m_frameRateNRFlg;
		}

		//
		// フレーム周波数(分母)
		//
		public byte GetFrameRateDR()
		{
			return m_frameRateDR;
		}
		public void SetFrameRateDR( byte frameRateDR )
		{
			m_frameRateDR = frameRateDR;
			m_frameRateDRFlg = true;
		}
		public bool IsFrameRateDRFlg()
		{
			return m_frameRateDRFlg;
		}

		//
		// インターレース/プログレッシブ
		//
		public bool GetInterlace()
		{
			return m_interlace;
		}
		public void SetInterlace( bool interlace )
		{
			m_interlace = interlace;
			m_interlaceFlg = true;
		}
		public bool IsInterlaceFlg()
		{
			return m_interlaceFlg;
		}

		//
		// バッファ容量
		//
		public ulong GetBufferSize()
		{
			return m_bufferSize;
		}
		public void SetBufferSize( ulong bufferSize )
		{
			m_bufferSize = bufferSize;
			m_bufferSizeFlg = true;
		}
		public bool IsBufferSizeFlg()
		{
			return m_bufferSizeFlg;
		}
		#endregion
	}
}
