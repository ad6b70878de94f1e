/*
 * Describes one image object of an event and extends BdnGraphicTextCommon, which supplies the path
 * and the effects. The Type setter admits only png or tiff, and CodingType is derived from Type on
 * each read. SetFilePath checks the file extension against that type, so Type must be set first
 * for the check to work. Position and size exist twice, as working values and as the ImageOrg
 * values from the XML attributes, next to timestamps, the loaded StillImage, its pixel data and a
 * palette.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Common.Exceptions;

namespace QuareTor.Library.BDNImport
{
    /// <summary>
    /// BdnGraphic の概要の説明です。
    /// </summary>
	public class BdnGraphic : BdnGraphicTextCommon
	{
		
		/// <summary>
		/// Empty until Type is set, and while it is empty CodingType yields the enum's zero value.
		/// </summary>
		private string m_sType = "";
		/// <summary>
		/// タイプ
		/// </summary>
		public string Type
		{
			get	    
			{
				return m_sType;
			}
			set
			{
				// The comparison ignores case, so "PNG" passes and is stored as written. Values
				// such as "tif" or "jpg" are logged and thrown, and the old type stays in place.
				if(value.ToLower() != "png" && value.ToLower() != "tiff")
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidType, value);
					throw new InvalidDataException(value.ToString());
				}
				else
				{
					m_sType = value;
				}
			}
		}

		/// <summary>
		/// コーディングタイプ
		/// </summary>
		public CodingType CodingType
		{
			get
			{
				// Zero is returned when the type matches neither name; after the setter's check,
				// that happens only before Type is first set.
				CodingType codingType = 0;
				if(m_sType.ToLower() == "png")
				{
					// png
					codingType = CodingType.Still_PNG;
				}
				else if(m_sType.ToLower()=="tiff")
				{
					// tiff
					codingType = CodingType.Still_TIFF;
				}
			
				return codingType;
			}
		}

		/// <summary>
		/// ファイル名
		/// </summary>
		public string FileName
		{
			get
			{
				// Returns the name between the last backslash and the last dot. For
				// "C:\subs\ev001.png", idx is 7 and idxExt is 13, giving Substring(8, 5) =
				// "ev001". With no backslash, idx is -1 and the name starts at 0.
				int idx = m_sFilePath.LastIndexOf("\\");
				int idxExt = m_sFilePath.LastIndexOf(".");
				return m_sFilePath.Substring(idx+1, idxExt-idx-1);
			}
			set
			{
				// Stores the value as the whole path with no extension check, so reading FileName
				// back gives only the stripped name.
				m_sFilePath = value;
			}
		}

		private bool m_bAutoCrop = false;
		/// <summary>
		/// オートクロップ
		/// </summary>
		public bool AutoCrop
		{
			get
			{
				return m_bAutoCrop;
			}
			set
			{
				m_bAutoCrop = value;
			}
		}


		private int m_iPosX = 0;
		/// <summary>
		/// X座標
		/// </summary>
		public int PosX
		{
			get
			{
				return m_iPosX;
			}
			set
			{
				try
				{
					m_iPosX = value;
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidGraphicX, value);
					throw new InvalidDataException(value.ToString());
				}
			}
		}

		private int m_iPosY = 0;
		/// <summary>
		/// Y座標
		/// </summary>
		public int PosY
		{
			get
			{
				return m_iPosY;
			}
			set
			{
				try
				{
					m_iPosY = value;
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidGraphicY, value);
					throw new InvalidDataException(value.ToString());
				}
			}
		}

		private int m_iWidth = 0;
		/// <summary>
		/// 幅
		/// </summary>
		public int Width
		{
			get
			{
				return m_iWidth;
			}
			set
			{
				m_iWidth = value;
			}
		}

		private int m_iHeight = 0;
		/// <summary>
		/// 高さ
		/// </summary>
		public int Height
		{
			get
			{
				return m_iHeight;
			}
			set
			{
				m_iHeight = value;
			}
		}

		private string m_sPaletteID = null;
		/// <summary>
		/// パレットID
		/// </summary>
		public string PaletteID
		{
			get
			{
				return m_sPaletteID;
			}
			set
			{
				m_sPaletteID = value;
			}
		}

		// 画像情報
		private StillImage m_stillImage = null;

		// DTS(Decode TimeStamp)
		private ulong m_DTS = 0;
		// PTS(Presentation TimeStamp)
		private ulong m_PTS = 0;

		/// <summary>
		/// DTS
		/// </summary>
		public ulong DTS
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
		/// PTS
		/// </summary>
		public ulong PTS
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

		// オートサイズ
		private bool m_bAutoSize = false;
		/// <summary>
		/// オートサイズ
		/// </summary>
		public bool AutoSize
		{
			get 
			{
				return m_bAutoSize;
			}
			set 
			{
				m_bAutoSize = value;
			}
		}

		/// <summary>
		/// オートサイズ幅
		/// </summary>
		public int AutoSizeWidth
		{
			get 
			{ 
				// Returns -1 until assigned, from the field initializer below.
				return m_AutoSizeWidth; 
			}
			set 
			{ 
				m_AutoSizeWidth = value; 
			}
		}

		// オートサイズ幅
		private int m_AutoSizeWidth = -1;

		/// <summary>
		/// オートサイズ高さ
		/// </summary>
		public int AutoSizeHeight
		{
			get 
			{ 
				return m_AutoSizeHeight; 
			}
			set 
			{ 
				m_AutoSizeHeight = value; 
			}
		}

		// オートサイズ高さ
		private int m_AutoSizeHeight = -1;

		// BDNXML上のImageWidth属性
		private int m_OrgImageWidth = 0;

		/// <summary>
		/// BDNXML上のImageWidth属性
		/// </summary>
		public int ImageOrgWidth
		{
			get 
			{
				return m_OrgImageWidth;
			}
			set 
			{
				m_OrgImageWidth = value;
			}
		}

		// BDNXML上のImageHeight属性
		private int m_OrgImageHeight = 0;
		/// <summary>
		/// BDNXML上のImageHeight属性
		/// </summary>
		public int ImageOrgHeight
		{
			get 
			{
				return m_OrgImageHeight;
			}
			set 
			{
				m_OrgImageHeight = value;
			}
		}
		
		// BDNXML上のImageOrgPosX属性
		private int m_OrgPosX = 0;
		/// <summary>
		/// BDNXML上のImageOrgPosX属性
		/// </summary>
		public int ImageOrgPosX
		{
			get
			{
                // Kept apart from PosX and PosY, so the XML position survives changes to the
                // working one.
                return m_OrgPosX;
			}
			set 
			{
				try
				{
                    m_OrgPosX = value;
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidGraphicX, value);
					throw new InvalidDataException(value.ToString());
				}
			}
		}

		// BDNXML上のImageOrgPosY属性
		private int m_OrgPosY = 0;
		/// <summary>
		/// BDNXML上のImageOrgPosY属性
		/// </summary>
		public int ImageOrgPosY
		{
			get
			{
                return m_OrgPosY;
			}
			set 
			{
				try
				{
                    m_OrgPosY = value;
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidGraphicY, value);
					throw new InvalidDataException(value.ToString());
				}
			}
		}

		/// <summary>
		/// 画像情報
		/// </summary>
		public StillImage StillImage
		{
			get 
			{
				return m_stillImage;
			}
			set 
			{
				m_stillImage = value;
			}
		}

		private StillImage.PixelData m_PixelData;

		// PixelData
		public StillImage.PixelData PixelData
		{
			get 
			{
				return m_PixelData;
			}
			set 
			{
				m_PixelData = value;
			}
		}


		// イメージのEntryIDを格納するSortedList
		// keyがAllocationID
        // ValueがImageSignatureInfo
		private SortedList m_Iamge_EntryIDInfoList = new SortedList();

		/// <summary>
		/// イメージのEntryIDを格納するSortedList
		/// </summary>
		public SortedList  IamgeEntryIDInfoList
		{
			get 
			{
				// SortedList keeps its keys in order, and its Add throws on a duplicate key.
				return m_Iamge_EntryIDInfoList; 
			}
			set 
			{
				m_Iamge_EntryIDInfoList = value;
			}
		}

		// コンポジションオブジェクトのパレット
		private  IGPGPalette m_Palette = null;
		/// <summary>
		/// コンポジションオブジェクトのパレット
		/// </summary>
		public  IGPGPalette  ImagePalette
		{
			get 
			{
				return m_Palette; 
			}
			set 
			{
				m_Palette = value;
			}
		}
        // グラフィックを間引くか
        private bool m_canOmitt = false;

        /// <summary>
        /// 間引き
        /// </summary>
        public bool CanOmitt
        {
            get
            {
                return m_canOmitt;
            }
            set
            {
                m_canOmitt = value;
            }
        }

        //BDNから取得した画像名（圧縮の対象とする画像名でない場合があるので？）
        private string m_OrgImageName = null;
        /// <summary>
        /// BDNから取得した画像名
        /// </summary>
        public string OrgImageName
        {
            get
            {
                return m_OrgImageName;
            }
            set
            {
                m_OrgImageName = value;
            }
        }

		public void SetFilePath(string filePath)
		{
			// GetExtension includes the dot, as in ".png", and keeps the case used in the path.
			string ext = System.IO.Path.GetExtension(filePath);

			// Only these two spellings are mapped to ".tif", so that a ".tiff" file matches a tiff
			// type.
			if(ext == ".tiff" || ext == ".TIFF" ) ext = ".tif";

			// && binds tighter than ||, so this reads as png with a non-png extension, or tiff
			// with a non-tif one. For Type "png" and "a.TIF", ".tif" differs from ".png", so the
			// mismatch is logged.
			if(CodingType == CodingType.Still_PNG && ext.ToLower() != ".png" 
				|| CodingType == CodingType.Still_TIFF && ext.ToLower() != ".tif")
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnTypeExtensionMissMach, filePath, m_sType);
			}

			// The path is stored even after a mismatch, because the check above only logs and
			// neither throws nor returns.
			m_sFilePath = filePath;
		}

		/// <summary>
		/// 専用リソースの破棄
		/// </summary>
		public void FreePixelData()
		{
			// Any exception while clearing is swallowed, so the call never throws. Only the data
			// reference is dropped; the StillImage and the palette stay.
			try
			{
				if(m_PixelData.data != null) m_PixelData.data = null;
			}
			catch
			{
			}
		}
	}
}
