/*
 * Audio asset that adds stream parameters to the base asset: bit rate, frame rate, sampling
 * frequency, channel count, language and ISRC. Its duration is stored in ticks of a
 * 90000-per-second clock, with conversions to and from seconds. A VES info object is built on
 * first use, cached from a VES file path, and used to pull out the single ES file path that the
 * VES file lists. ReadFile here always reports Error. The parameterized constructor marks the
 * object as Audio with a 29.97 frame rate and zero duration.
 */
using System;
using System.Drawing;			//Point

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects.Project;

using MUI;						//WaveAsset.PCM_Tag

namespace QuareTor.Objects.Asset
{
	[Serializable]
	public class AudioAsset : AbstractAsset
	{
        protected const VideoFrameRate  CONST_DEF_VIDEO_FRAME_RATE  = VideoFrameRate.Rate_29_97;
        /// <summary>
        /// Ticks per second of the clock used for m_duration; 90000 ticks equal one second.
        /// </summary>
        public const ulong              CONST_CLOCK_VALUE           = 90000;

        protected ulong                 m_bitRate;
        protected VideoFrameRate        m_frameRate;
        protected ulong                 m_dataStartTime;
        protected ulong                 m_duration;
        protected ulong                 m_samplingFrequency;
        protected byte                  m_numberOfChannels;
        protected string                m_languageCode;
        protected ISRC                  m_ISRC;

        protected string                m_EsFilePath               = null;
        /// <summary>
        /// Null until GetMuiXuiVesInfo first runs, then reused for every later call on this
        /// instance.
        /// </summary>
        private QuareTor.Library.Mui.MuiXuiVesInfo m_muiXuiVesInfo = null;

        /// <summary>
        /// Starts true on every construction path, since it is a field initializer.
        /// </summary>
        protected bool                  m_updateFlag            = true;

		public AudioAsset()
		{
		}

		//ハッシュ値 ソースファイルパス、ソース名、コーディング、仮想可否
        public AudioAsset( long id, string name, CodingType codingType, bool isVirtualAsset, string esFile )
            : base( id, name, codingType, isVirtualAsset, esFile )
        {
            // Replaces the base default of Unknown so the object identifies as audio.
            m_objectType = ObjectType.Audio;

			m_frameRate = VideoFrameRate.Rate_29_97;
			m_duration = 0;
		}

        #region Methods

        public override AuthAppResult ReadFile( string filePath )
        {
            // Always Error whatever the path; only a subclass override can read audio data.
            return new AuthAppResult( AuthAppResultCode.Error );
        }

        #endregion

        #region Properties

        //Convert into seconds
        public double GetPlaySeconds()
        {
            // Converts ticks to seconds, for example 180000 / 90000 = 2.0 seconds.
            return ((double)m_duration / (double)(CONST_CLOCK_VALUE));
        }

        //Convert from seconds
        protected void SetDuration( double playTime )
        {
            // The cast to ulong truncates the fraction of a tick, for example 1.5 s gives 135000
            // and 0.00001 s gives 0.9, which becomes 0.
            m_duration = (ulong)(playTime * (double)(CONST_CLOCK_VALUE));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The first call fixes the cached instance to that call's path. Later calls ignore
        /// vesFilePath and return the same object even if they pass a different path.
        /// </summary>
        protected QuareTor.Library.Mui.MuiXuiVesInfo GetMuiXuiVesInfo(string vesFilePath)
        {
            if (null == m_muiXuiVesInfo)
            {
                m_muiXuiVesInfo = new QuareTor.Library.Mui.MuiXuiVesInfo(vesFilePath);
            }
            return (m_muiXuiVesInfo);
        }

        public ulong BitRate
        {
            get
            {
                return m_bitRate;
            }
            set
            {
                m_bitRate = value;
            }
        }
        public VideoFrameRate FrameRate
        {
            get
            {
                return m_frameRate;
            }
            set
            {
                m_frameRate = value;
            }
        }
        public ulong DataStartTime
        {
            get
            {
                return m_dataStartTime;
            }
            set
            {
                m_dataStartTime = value;
            }
        }

        /// <summary>
        /// Raw clock ticks, not seconds; use GetPlaySeconds for seconds.
        /// </summary>
        public ulong duration
        {
            get
            {
                return m_duration;
            }
            set
            {
                m_duration = value;
            }
        }
        public ulong SamplingFrequency
        {
            get
            {
                return m_samplingFrequency;
            }
            set
            {
                m_samplingFrequency = value;
            }
        }
        public byte NumberOfChannels
        {
            get
            {
                return m_numberOfChannels;
            }
            set
            {
                m_numberOfChannels = value;
            }
        }
        #region public ISRC Isrc : m_ISRCのプロパティ

        /// <summary>
        /// m_ISRCを取得および設定します。
        /// </summary>
        public ISRC Isrc
        {
            get
            {
                return m_ISRC;
            }
            set
            {
                m_ISRC = value;
            }
        }

        #endregion
        public string LanguageCode
        {
            get
            {
                return m_languageCode;
            }
            set
            {
                m_languageCode = value;
            }
        }
        #region public bool UpdateFlag : m_updateFlagのプロパティ

        /// <summary>
        /// m_updateFlagを取得および設定します。
        /// </summary>
        public bool UpdateFlag
        {
            get
            {
                return m_updateFlag;
            }
            set
            {
                m_updateFlag = value;
            }
        }

        #endregion
        public string EsFilePath
        {
            get
            {
                return m_EsFilePath;
            }
            set
            {
                m_EsFilePath = value;
            }
        }
        #endregion

        /// <summary>
        /// Writes esFilePath only when the VES info lists exactly one ES file. With zero or several
        /// entries it returns and leaves the caller's value untouched. Because it goes through the
        /// cache, vesFilePath matters only on the first call.
        /// </summary>
        protected void GetVesInfo(string vesFilePath, ref string esFilePath)
        {
            QuareTor.Library.Mui.MuiXuiVesInfo muiXuiVesInfo = GetMuiXuiVesInfo(vesFilePath);
                
            int esFileCount = muiXuiVesInfo.EsFilePathList.Count;
            if (1 != esFileCount)
            {
                return;
            }
            // The list is untyped, so the entry is cast to string and would throw if it held
            // another type.
            esFilePath = (string)(muiXuiVesInfo.EsFilePathList[0]);
        }
    }
}
