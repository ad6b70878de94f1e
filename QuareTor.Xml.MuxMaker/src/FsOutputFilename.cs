using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// FS 標準出力ファイル情報クラス
	/// </summary>
	public class FsOutputFilename
	{
		protected string image;								//	Image ファイル
		protected string mdcImage;							//	Disc 情報ファイル群
		protected string image0;							//	Image ファイル1(0面)
		protected string image1;							//	Image ファイル2(1面目)
		protected string mdcImage0;							//	Disc 情報ファイル群(0面)
		protected string mdcImage1;							//	Disc 情報ファイル群(1面目)
		protected string cptbl;								//	CP_TBL ファイル
		protected string ucd;								//	UCD ファイル
		protected string cptbl0;							//	CP_TBL ファイル1(0面)
		protected string cptbl1;							//	CP_TBL ファイル2(1面目)
		protected string ucd0;								//	UCD ファイル1(0面)
		protected string ucd1;								//	UCD ファイル2(1面目)
		protected string picInfoMux;						//	PIC_INFO.MUX ファイル
		protected string fileAddrMap;						//	FILE_ADDR.MAP ファイル
		/// <summary>
		/// Defaults to BDCMF. m_isCMFTypeFlg shows whether that default or an explicitly set value
		/// is in use.
		/// </summary>
		protected CMFType m_isCMFType;						//	CMF種別

		protected string m_bdcmf;							//	出力ファイル名
		protected string m_fai;								//	入力ファイル名
		protected bool m_isCMFTypeFlg;						//	CMF種別存在フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FsOutputFilename()
		{
			image					= null;				//	Image ファイル
			mdcImage				= null;				//	Disc 情報ファイル群
			image0					= null;				//	Image ファイル1(0面)
			image1					= null;				//	Image ファイル2(1面目)
			mdcImage0				= null;				//	Disc 情報ファイル群(0面)
			mdcImage1				= null;				//	Disc 情報ファイル群(1面目)
			picInfoMux				= null;				//	PIC_INFO.MUX ファイル
			fileAddrMap				= null;				//	FILE_ADDR.MAP ファイル
			cptbl					= null;				//	CP_TBL ファイル
			ucd						= null;				//	UCD ファイル
			cptbl0					= null;				//	CP_TBL ファイル1(0面)
			cptbl1					= null;				//	CP_TBL ファイル2(1面目)
			ucd0					= null;				//	UCD ファイル1(0面)
			ucd1					= null;				//	UCD ファイル2(1面目)
			m_isCMFType				= CMFType.BDCMF;	//	CMF種別
			m_isCMFTypeFlg			= false;			//	CMF種別存在フラグ
			m_bdcmf					= null;				//	出力ファイル名
			m_fai					= null;				//	入力ファイル名
		}

		/// <summary>
		/// FsOutputFilename.image設定
		/// </summary>
		/// <param name="image">FsOutputFilename.image</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetImage( string image )
		{
			if (image != null)
			{
				// Most file-name setters accept null and empty, and refuse only strings over 512
				// characters, leaving the old value.
				if (image.Length > 512)
				{
					return false;
				}
			}
			this.image = image;
			return true;
		}

		/// <summary>
		/// FsOutputFilename.image取得
		/// </summary>
		/// <returns>FsOutputFilename.image</returns>
		public string GetImage()					// FsOutputFilename.image 取得
		{
			return image;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetMdcImage( string mdcImage )
		{
			if (mdcImage != null)
			{
				if (mdcImage.Length > 512)
				{
					return false;
				}
			}
			this.mdcImage = mdcImage;
			return true;
		}
		public string GetMdcImage()					// FsOutputFilename.mdcImage 取得
		{
			return mdcImage;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetImage0( string image0 )
		{
			if (image0 != null)
			{
				if (image0.Length > 512)
				{
					return false;
				}
			}
			this.image0 = image0;
			return true;
		}
		public string GetImage0()					// FsOutputFilename.image0 取得
		{
			return image0;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetImage1( string image1 )
		{
			if (image1 != null)
			{
				if (image1.Length > 512)
				{
					return false;
				}
			}
			this.image1 = image1;
			return true;
		}
		public string GetImage1()					// FsOutputFilename.image1 取得
		{
			return image1;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetMdcImage0( string mdcImage0 )
		{
			if (mdcImage0 != null)
			{
				if (mdcImage0.Length > 512)
				{
					return false;
				}
			}
			this.mdcImage0 = mdcImage0;
			return true;
		}
		public string GetMdcImage0()					// FsOutputFilename.mdcImage0 取得
		{
			return mdcImage0;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetMdcImage1( string mdcImage1 )
		{
			if (mdcImage1 != null)
			{
				if (mdcImage1.Length > 512)
				{
					return false;
				}
			}
			this.mdcImage1 = mdcImage1;
			return true;
		}
		public string GetMdcImage1()					// FsOutputFilename.mdcImage1 取得
		{
			return mdcImage1;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		/// @date 2008/08/15 ADD FOR dtd->xsd
		public bool SetCptbl( string cptbl )
		{
			// Unlike the numbered CP_TBL and UCD setters, this one refuses null, so cptbl cannot
			// be cleared once set. The constructor still starts it as null.
			if (cptbl != null)
			{
				if (cptbl.Length > 512)
				{
					return false;
				}
			}
			else return false;
			this.cptbl = cptbl;
			return true;
		}
		public string GetCptbl()					// FsOutputFilename.cptbl 取得
		{
			return cptbl;
		}
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		/// @date 2008/08/15 ADD FOR dtd->xsd
		public bool SetUcd( string ucd )
		{
			// Same rule as SetCptbl: null returns false and the stored value is kept.
			if (ucd != null)
			{
				if (ucd.Length > 512)
				{
					return false;
				}
			}
			else return false;
			this.ucd = ucd;
			return true;
		}
		public string GetUcd()					// FsOutputFilename.ucd 取得
		{
			return ucd;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetCptbl0( string cptbl0 )
		{
			// cptbl0, cptbl1, ucd0 and ucd1 accept null, which clears them. Only the unnumbered
			// cptbl and ucd refuse it.
			if (cptbl0 != null)
			{
				if (cptbl0.Length > 512)
				{
					return false;
				}
			}
			this.cptbl0 = cptbl0;
			return true;
		}
		public string GetCptbl0()					// FsOutputFilename.cptbl0 取得
		{
			return cptbl0;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetCptbl1( string cptbl1 )
		{
			if (cptbl1 != null)
			{
				if (cptbl1.Length > 512)
				{
					return false;
				}
			}
			this.cptbl1 = cptbl1;
			return true;
		}
		public string GetCptbl1()					// FsOutputFilename.cptbl1 取得
		{
			return cptbl1;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetUcd0( string ucd0 )
		{
			if (ucd0 != null)
			{
				if (ucd0.Length > 512)
				{
					return false;
				}
			}
			this.ucd0 = ucd0;
			return true;
		}
		public string GetUcd0()					// FsOutputFilename.ucd0 取得
		{
			return ucd0;
		}

		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetUcd1( string ucd1 )
		{
			if (ucd1 != null)
			{
				if (ucd1.Length > 512)
				{
					return false;
				}
			}
			this.ucd1 = ucd1;
			return true;
		}
		public string GetUcd1()					// FsOutputFilename.ucd1 取得
		{
			return ucd1;
		}

		/// <summary>
		/// FsOutputFilename.picInfoMux設定
		/// </summary>
		/// <param name="picInfoMux">FsOutputFilename.picInfoMux</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		/// @date 2008/08/15 visserd.dtd -> visserd.xsd
		public bool SetPicInfoMux( string picInfoMux )
		{
			if(picInfoMux!=null)
			{
				// PIC_INFO.MUX and FILE_ADDR.MAP names also refuse an empty string, needing 1 to
				// 512 characters; null still clears them.
				if(picInfoMux.Length < 1 || picInfoMux.Length > 512)
				{
					return false;
				}
			}
			this.picInfoMux = picInfoMux;
			return true;
		}

		/// <summary>
		/// FsOutputFilename.picInfoMux取得
		/// </summary>
		/// <returns>FsOutputFilename.picInfoMux</returns>
		public string GetPicInfoMux()					// FsOutputFilename.picInfoMux 取得
		{
			return picInfoMux;
		}

		/// <summary>
		/// FsOutputFilename.fileAddrMap設定
		/// </summary>
		/// <param name="fileAddrMap">FsOutputFilename.fileAddrMap</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetFileAddrMap( string fileAddrMap )
		{
			if(fileAddrMap!=null)
			{
				if(fileAddrMap.Length < 1 || fileAddrMap.Length > 512)
				{
					return false;
				}
			}
			this.fileAddrMap = fileAddrMap;
			return true;
		}

		/// <summary>
		/// FsOutputFilename.fileAddrMap取得
		/// </summary>
		/// <returns>FsOutputFilename.fileAddrMap</returns>
		public string GetFileAddrMap()					// FsOutputFilename.fileAddrMap 取得
		{
			return fileAddrMap;
		}

		/// <summary>
		/// CMF種別設定
		/// </summary>
		/// <param name="isCMFType">CMF種別</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetCMFType(CMFType isCMFType)
		{
			// The flag is set even when BDCMF, the constructor default, is passed again, so the
			// flag tells an explicit choice from the default.
			m_isCMFType		= isCMFType;
			m_isCMFTypeFlg	= true;
			return true;
		}

		/// <summary>
		/// CMF種別取得
		/// </summary>
		/// <returns>CMF種別</returns>
		public CMFType GetCMFType()
		{
			return m_isCMFType;
		}

		/// <summary>
		/// CMF種別存在フラグ取得
		/// </summary>
		/// <returns>CMF種別存在フラグ</returns>
		public bool IsIsCMFTypeFlg()
		{
			return(m_isCMFTypeFlg);
		}

		/// <summary>
		/// 出力ファイル名情報設定
		/// </summary>
		/// <param name="bdcmf">出力ファイル名情報</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetBDCMF(string bdcmf)
		{
			// Null is refused here, so the output name can only be replaced, never cleared, once
			// set.
			if (bdcmf != null)
			{
				if (bdcmf.Length > 512)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			m_bdcmf = bdcmf;
			return true;
		}

		/// <summary>
		/// 出力ファイル名情報取得
		/// </summary>
		/// <returns>出力ファイル名情報</returns>
		public string GetBDCMF()
		{
			return m_bdcmf;
		}

		/// <summary>
		/// 入力ファイル名情報設定
		/// </summary>
		/// <param name="fai">入力ファイル名情報</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetFAI(string fai)
		{
			// The input name follows the same rule: null or more than 512 characters returns false
			// and keeps the previous value.
			if (fai != null)
			{
				if (fai.Length > 512)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			m_fai = fai;
			return true;
		}

		/// <summary>
		/// 入力ファイル名情報取得
		/// </summary>
		/// <returns>入力ファイル名情報</returns>
		public string GetFAI()
		{
			return m_fai;
		}
	}
}
