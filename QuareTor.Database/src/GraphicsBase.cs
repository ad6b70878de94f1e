/*
 * Shared state for graphics assets on top of the asset base: a DbIsrc object, a language code, a
 * mui file name, video width, height, frame rate and drop setting, and an import file path. The
 * numeric video values and the drop setting carry flags raised by their setters, while the string
 * and object fields use null for unset. Two setters validate their input and report through a bool
 * return, keeping the old value on rejection.
 */
using System;

namespace QuareTor.Database
{
	public class GraphicsBase : DbAssetBase
	{
		protected DbIsrc isrc;
		protected string m_languageCode;
		protected string muiFile;
		protected ushort videoWidth;
		protected ushort videoHeight;
		protected byte videoFrameRate;
		protected bool m_videoDrop;
		
		protected bool videoWidthFlg;
		protected bool videoHeightFlg;
		protected bool videoFrameRateFlg;
		protected bool m_videoDropFlg;

		/// <summary>
		/// This path is separate from the file path held by the asset base, and it is null until
		/// set.
		/// </summary>
		protected string m_importFilePath;
		
		public	GraphicsBase(DbDataObjectType dbType, DbEncodeType encodeType) : base((byte)dbType, encodeType)
		{
			this.isrc = null;
			this.m_languageCode = null;
			this.muiFile = null;
			
			videoWidthFlg = false;
			videoHeightFlg = false;
			videoFrameRateFlg = false;
			m_videoDropFlg = false;

			m_importFilePath = null;
		}
		
		public void SetIsrc(DbIsrc isrc)
		{
			this.isrc = isrc;
		}
		
		public DbIsrc GetIsrc()
		{
			return this.isrc;
		}
		
		/// <summary>
		/// Accepts null or empty to clear the code, and any three-character string such as "eng". A
		/// string like "en" returns false and keeps the previous code. The characters themselves
		/// are not checked.
		/// </summary>
		public bool SetLanguageCode(string languageCode)
		{
			bool f = false;
			if(languageCode == null || languageCode.Equals(string.Empty)){
				m_languageCode = languageCode;
				f = true;
			} else if(languageCode.Length == 3){
				m_languageCode = languageCode;
				f = true;
			}
			return f;
		}
		
		public string GetLanguageCode()
		{
			return m_languageCode;
		}

		public void SetMuiFile(string muiFile)
		{
			this.muiFile = muiFile;
		}
		
		public string GetMuiFile()
		{
			return this.muiFile;
		}
		
		public void SetVideoWidth(ushort videoWidth)
		{
			this.videoWidth = videoWidth;
			this.videoWidthFlg = true;
		}
		
		public ushort GetVideoWidth()
		{
			return this.videoWidth;
		}
		
		public bool IsVideoWidthFlg()
		{
			return this.videoWidthFlg;
		}
		
		public void SetVideoHeight(ushort videoHeight)
		{
			this.videoHeight = videoHeight;
			this.videoHeightFlg = true;
		}
		
		public ushort GetVideoHeight()
		{
			return this.videoHeight;
		}
		
		public bool IsVideoHeightFlg()
		{
			return this.videoHeightFlg;
		}
		
		/// <summary>
		/// Accepts 0 through 7, storing the value and raising its flag. A value of 8 returns false
		/// and leaves both value and flag as they were.
		/// </summary>
		public bool SetVideoFrameRate(byte videoFrameRate)
		{
			bool f = false;
			if(0<=videoFrameRate && videoFrameRate <= 7){
				this.videoFrameRate = videoFrameRate;
				this.videoFrameRateFlg = true;
				f = true;
			}
			return f;
		}
		
		public byte GetVideoFrameRate()
		{
			return this.videoFrameRate;
		}
		
		public bool IsVideoFrameRateFlg()
		{
			return this.videoFrameRateFlg;
		}

		public void SetVideoDrop(bool videoDrop)
		{
			this.m_videoDrop = videoDrop;
			this.m_videoDropFlg = true;
		}
		
		public bool GetVideoDrop()
		{
			return this.m_videoDrop;
		}
		
		public bool IsVideoDropFlg()
		{
			return this.m_videoDropFlg;
		}
		
		public void SetImportFilePath(string importFilePath)
		{
			this.m_importFilePath = importFilePath;
		}
		
		public string GetImportFilePath()
		{
			return this.m_importFilePath;
		}
	}
}
