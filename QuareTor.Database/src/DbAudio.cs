/*
 * Holds the properties of one audio stream as a record built on DbAssetBase, passing 3 and the
 * caller's encode type to the base constructor. Each numeric field and the ES file path is paired
 * with a Boolean flag. A setter stores the value and raises its flag, and nothing here clears a
 * flag. A getter returns the stored value whether or not it was ever set, so a caller checks the
 * matching Is...Flg method to tell an unset field from a real zero. The ISRC has no flag, and the
 * language code is checked in its setter instead.
 */
using System;
using QuareTor.Common;
using QuareTor.Library;

namespace QuareTor.Database
{
	/// <summary>
	/// Audio情報の定義
	/// </summary>
	public class DbAudio : DbAssetBase
	{
		/// <summary>
		/// 当該Audioのビットレート
		/// </summary>
		protected UInt64 bitRate;						

		/// <summary>
		/// 当該Audioのフレームレート
		/// </summary>
		protected Byte frameRate;						

		/// <summary>
		/// 当該Audioデータ開始時間
		/// </summary>
		protected UInt64 dataStartTime;					

		/// <summary>
		/// 当該Audioのサンプリング周波数
		/// </summary>
		protected UInt64 samplingFrequency;				

		/// <summary>
		/// 当該AudioのISRC
		/// </summary>
		protected DbIsrc isrc;							

		/// <summary>
		/// 当該Audioのチャンネル数
		/// </summary>
		protected Byte numOfChannel;					

		/// <summary>
		/// 当該Audioの時間長
		/// </summary>
		protected UInt64 duration;						

		/// <summary>
		/// 外部入力ファイル情報（Esの実体ファイル）
		/// </summary>
		protected String esFilePath;					

		/// <summary>
		/// LanguageCode
		/// </summary>
		protected String m_languageCode;				

		/// <summary>
		/// BitRate比較フラグ
		/// </summary>
		protected Boolean bitRateFlg;					

		/// <summary>
		/// FrameRate比較フラグ
		/// </summary>
		protected Boolean frameRateFlg;					

		/// <summary>
		/// NumOfFrame比較フラグ
		/// </summary>
		protected Boolean numOfFramesFlg;				

		/// <summary>
		/// DataStartTime比較フラグ
		/// </summary>
		protected Boolean dataStartTimeFlg;				

		/// <summary>
		/// SamplingFrequency比較フラグ
		/// </summary>
		protected Boolean samplingFrequencyFlg;			

		/// <summary>
		/// NumOfChannel比較フラグ
		/// </summary>
		protected Boolean numOfChannelFlg;				

		/// <summary>
		/// Duration比較フラグ
		/// </summary>
		protected Boolean durationFlg;					

		/// <summary>
		/// EsFilePath比較フラグ
		/// </summary>
		protected Boolean esFilePathFlg;				

		//
		//-----<< Constructor >>-----
		//

		public DbAudio(DbEncodeType dbEncodeType) : 
			base(3, dbEncodeType)
		{
			// Reference fields start null. The UInt64 and Byte values keep their C# default of 0,
			// so the flags below, not the values, tell whether anything was set.
			m_languageCode		= null;
			isrc				= null;
			esFilePath			= null;

			bitRateFlg			= false;
			frameRateFlg		= false;
			numOfFramesFlg		= false;
			samplingFrequencyFlg= false;
			numOfChannelFlg		= false;
			durationFlg			= false;
			dataStartTimeFlg	= false;
			esFilePathFlg		= false;
		}

		//
		//-----<< Method >>-----
		//

		/// <summary>
		/// LanguageCode
		/// </summary>
		public Boolean SetLanguageCode(String languageCode)
		{
			// Stores the code and returns true when it is null, empty or exactly three characters
			// long. For example "jpn" is stored, while "en" or "engl" returns false and leaves the
			// previous code in place. Accepting null or empty lets a caller clear the code.
			Boolean f = false;
			if( (languageCode==null) || (languageCode.Equals(String.Empty)))
			{
				m_languageCode = languageCode;
				f = true;
			}
			else if(languageCode.Length == 3)
			{
				m_languageCode = languageCode;
				f = true;
			}
			return(f);
		}
		public String GetLanguageCode()
		{
			return(m_languageCode);
		}

		public void SetBitRate(UInt64 bitRate)
		{
			this.bitRate = bitRate;
			bitRateFlg = true;
		}
		public UInt64 GetBitRate()
		{
			return(bitRate);
		}
		public Boolean IsBitRateFlg()
		{
			return(bitRateFlg);
		}

		public void SetFrameRate(Byte frameRate)
		{
			this.frameRate = frameRate;
			frameRateFlg = true;
		}
		public Byte GetFrameRate()
		{
			return(frameRate);
		}
		public Boolean IsFrameRateFlg()
		{
			return(frameRateFlg);
		}

		public void SetDataStartTime(UInt64 dataStartTime)
		{
			this.dataStartTime = dataStartTime;
			dataStartTimeFlg = true;
		}
		public UInt64 GetDataStartTime()
		{
			return(dataStartTime);
		}
		public Boolean IsDataStartTimeFlg()
		{
			return(dataStartTimeFlg);
		}

		public void SetSamplingFrequency(UInt64 samplingFrequency)
		{
			this.samplingFrequency = samplingFrequency;
			samplingFrequencyFlg = true;
		}
		public UInt64 GetSamplingFrequency()
		{
			return(samplingFrequency);
		}
		public Boolean IsSamplingFrequencyFlg()
		{
			return(samplingFrequencyFlg);
		}

		/// <summary>
		/// Unlike the other setters, this one raises no flag. Only a null check on GetIsrc shows
		/// whether an ISRC is present.
		/// </summary>
		public void SetIsrc(DbIsrc isrc)
		{
			this.isrc = isrc;
		}
		public DbIsrc GetIsrc()
		{
			return(isrc);
		}

		public void SetNumOfChannel(Byte numOfChannel)
		{
			this.numOfChannel = numOfChannel;
			numOfChannelFlg = true;
		}
		public Byte GetNumOfChannel()
		{
			return(numOfChannel);
		}
		public Boolean IsNumOfChannelFlg()
		{
			return(numOfChannelFlg);
		}

		public void SetDuration(UInt64 duration)
		{
			this.duration = duration;
			durationFlg = true;
		}
		public UInt64 GetDuration()
		{
			return(duration);
		}
		public Boolean IsDurationFlg()
		{
			return(durationFlg);
		}

		/// <summary>
		/// The flag is raised even when the path passed is null, so IsEsFilePathFlg means a setter
		/// call happened, not that a path exists.
		/// </summary>
		public void SetEsFilePath(String esFilePath)
		{
			this.esFilePath = esFilePath;
			esFilePathFlg = true;
		}
		public String GetEsFilePath()
		{
			return(esFilePath);
		}
		public Boolean IsEsFilePathFlg()
		{
			return(esFilePathFlg);
		}
	}
}
