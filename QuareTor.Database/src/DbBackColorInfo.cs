using System ;
using System.Data.SqlClient ;
using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// 背景色情報のコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbBackColorInfo
	{
		//////////////////////////////////////////////////////////////////////////
		//  メンバ変数
		//////////////////////////////////////////////////////////////////////////
		protected long			m_imageRef;						// 背景色情報<背景静止画表示開始表示>画像参照("ID値"を持つ)
		/// <summary>
		/// The image and video references each have a flag and a clear method, so either one can be
		/// set or withdrawn on its own.
		/// </summary>
		protected long			m_videoRef;						// 背景色情報<背景静止画表示開始表示>動画参照("ID値"を持つ)
		/// <summary>
		/// The PTS has a flag but no clear method, so once set it stays marked as set.
		/// </summary>
		protected UInt64		m_setPts;						// 背景色情報<背景静止画表示開始表示>動画対象PTS
		protected DbYUVPalette	m_yuvPalette;					// 背景静止画用<背景色情報<YUVパレット>

		//////////////////////////////////////////////////////////////////////////
		//  フラグ
		//////////////////////////////////////////////////////////////////////////
		protected bool			m_imageRefFlg;					// 背景色情報<背景静止画表示開始>画像フラグ
		protected bool			m_videoRefFlg;					// 背景色情報<背景静止画表示開始>動画像フラグ
		protected bool			m_setPtsFlg;					// 背景色情報のSetPts設定状態値

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DbBackColorInfo()
		{
			//フラグの初期化
			m_imageRefFlg			= false;
			m_videoRefFlg			= false;
			m_setPtsFlg				= false;
			// The palette has no flag; null alone means it is absent.
			m_yuvPalette			= null;
		}

		/// <summary>
		/// 背景色情報<画像Id>値を返します。
		/// </summary>
		public long GetImageRef()
		{
			return this.m_imageRef;
		}

		/// <summary>
		/// 背景色情報<画像Id>値を設定します。
		/// </summary>
		/// <param name="imageRef">背景色情報<画像Id>値を設定します。</param>
		public void SetImageRef(long imageRef)
		{
			// Any value, zero included, marks the image reference as set.
			this.m_imageRef = imageRef;
			this.m_imageRefFlg = true;
		}

		/// <summary>
		/// 背景色情報<画像Id>値取得有無を返します。
		/// </summary>
		/// <returns>
		/// 背景色情報<<画像Id>取得有無
		/// true の場合　<画像Id>取得有
		/// false の場合　<画像Id>取得無</returns>
		public bool IsImageRefFlg()
		{
			return this.m_imageRefFlg;
		}

		/// <summary>
		/// 背景色情報<動画Id>値を返します。
		/// </summary>
		public long GetVideoRef()
		{
			return this.m_videoRef;
		}

		/// <summary>
		/// 背景色情報<動画Id>値を設定します。
		/// </summary>
		/// <param name="videoRef">背景色情報<動画Id>値を設定します。</param>
		public void SetVideoRef(long videoRef)
		{
			this.m_videoRef = videoRef;
			this.m_videoRefFlg = true;
		}

		/// <summary>
		/// 背景色情報<動画Id>値取得有無を返します。
		/// </summary>
		/// <returns>
		/// 背景色情報<動画Id>取得有無
		/// true の場合　<動画画像Id>取得有
		/// false の場合　<動画画像Id>取得無</returns>
		public bool IsVideoRefFlg()
		{
			return this.m_videoRefFlg;
		}

		/// <summary>
		/// 背景色次開始<動画対象PTS値>を返します。
		/// </summary>
		public UInt64 GetSetPts()
		{
			return this.m_setPts;
		}

		/// <summary>
		/// 背景色次開始<動画対象PTS値>を設定します。
		/// </summary>
		/// <param name="setPts">背景色次開始<動画対象PTS値>を設定します。</param>
		public void SetSetPts(UInt64 setPts)
		{
			// Any value, zero included, marks the PTS as set.
			this.m_setPts = setPts;
			this.m_setPtsFlg = true;
		}

		/// <summary>
		/// 背景色次開始<動画対象PTS値>取得有無を返します。
		/// </summary>
		/// <returns>
		/// 背景色次開始<動画対象PTS値>取得有無
		/// true の場合　<動画対象PTS値>取得有
		/// false の場合　<動画対象PTS値>取得無</returns>
		public bool IsSetPtsFlg()
		{
			return this.m_setPtsFlg;
		}

		/// <summary>
		/// 背景色情報が持つパレットを返します
		/// </summary>
		/// <returns>背景色情報が持つパレット</returns>
		public DbYUVPalette GetYuvPalette()
		{
			return m_yuvPalette;
		}

		/// <summary>
		/// 背景色情報が持つパレットを設定します。
		/// </summary>
		/// <param name="yuvPalette">背景静止画用<背景色情報<YUVパレット></param>
		public void SetYuvPalette(DbYUVPalette yuvPalette)
		{
			// The palette object is kept by reference, not copied.
			m_yuvPalette = yuvPalette;
		}

		/// <summary>
		/// 画像Refのクリア
		/// </summary>
		public void ClearImageRef()
		{
			// Clearing returns the image reference to the unset state of a new object.
			this.m_imageRef		= 0;
			this.m_imageRefFlg	= false;
		}

		/// <summary>
		/// 動画Refのクリア
		/// </summary>
		public void ClearVideoRef()
		{
			this.m_videoRef		= 0;
			this.m_videoRefFlg	= false;
		}

		/// <summary>
		/// YUVパレットのクリア
		/// </summary>
		public void ClearYuvPalette()
		{
			// After this, GetYuvPalette returns null just as on a new object.
			m_yuvPalette		= null;
		}

	}
}
