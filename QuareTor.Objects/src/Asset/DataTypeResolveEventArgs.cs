/*
 * Event data describing a file whose data type could not be settled on its own, carrying its path
 * and the candidate types for the handler to pick from. The handler writes its choice into
 * ObjectType, CodingType or VideoType, or sets Cancel. Each constructor sets the reason: wave type
 * with object and coding candidates, video type with video candidates, or Dolby/DTS family judged
 * from the first coding candidate. The default constructor resets everything to None, Unknown or
 * empty values before any specific constructor runs.
 */
using System;
using QuareTor.Common;

namespace QuareTor.Objects.Asset
{
    public class DataTypeResolveEventArgs : System.EventArgs
    {
        private DataTypeResolveEventReason m_reason;
        /// <summary>
        /// False by default; a handler sets it to true to abandon the resolution.
        /// </summary>
        private bool m_cancel;

        private ObjectType m_objType;
        private CodingType m_codingType;

        private string m_pathToData;

        private VideoType m_videoType;

        private ObjectType[] m_objTypeCandidates;
        private CodingType[] m_codingTypeCandidates;
        /// <summary>
        /// Left null by the default constructor, so it is non-null only after the video-type
        /// constructor assigns it.
        /// </summary>
        private VideoType[] m_videoTypeCandidates;

        public DataTypeResolveEventReason Reason
        {
            get
            {
                return this.m_reason;
            }
        }

        public bool Cancel
        {
            get
            {
                return this.m_cancel;
            }
            set
            {
                this.m_cancel = value;
            }
        }

        public ObjectType ObjectType
        {
            get
            {
                return this.m_objType;
            }
            set
            {
                this.m_objType = value;
            }
        }

        public CodingType CodingType
        {
            get
            {
                return this.m_codingType;
            }
            set
            {
                this.m_codingType = value;
            }
        }

        public ObjectType[] ObjectTypeCandidates
        {
            get { return this.m_objTypeCandidates; }
        }

        public CodingType[] CodingTypeCandidates
        {
            get { return this.m_codingTypeCandidates; }
        }

        public string PathToData
        {
            get { return this.m_pathToData; }
        }

        public VideoType VideoType
        {
            get { return this.m_videoType;  }
            set { this.m_videoType = value; }
        }

        public VideoType[] VideoTypeCandidates
        {
            get { return this.m_videoTypeCandidates; }
        }

        public DataTypeResolveEventArgs()
        {
            this.m_reason = DataTypeResolveEventReason.None;
            this.m_cancel = false;
            this.m_objType = ObjectType.Unknown;
            this.m_codingType = CodingType.Unknown;
            // Object and coding candidates start as empty arrays rather than null; the video
            // candidate array is not initialized here.
            this.m_objTypeCandidates = new ObjectType[0];
            this.m_codingTypeCandidates = new CodingType[0];
            this.m_pathToData = string.Empty;
            this.m_videoType = VideoType.VideoType_Unknown;
        }

        /// <summary>
        /// this() runs first, so VideoType stays Unknown and the video candidates stay null.
        /// </summary>
        public DataTypeResolveEventArgs(string pathToData, ObjectType[] objTypeCandidates, CodingType[] codingTypeCandidates): this()
        {
            this.m_reason = DataTypeResolveEventReason.WaveTypeUnresolved;
            this.m_pathToData = pathToData;
            this.m_objTypeCandidates = objTypeCandidates;
            this.m_codingTypeCandidates = codingTypeCandidates;
        }

        public DataTypeResolveEventArgs(string pathToData, VideoType[] videoTypeCandidates): this()
        {
            this.m_reason = DataTypeResolveEventReason.VideoTypeUnresolved;
            this.m_pathToData = pathToData;
            this.m_videoTypeCandidates = videoTypeCandidates;
        }

        /// <summary>
        /// The reason comes from the first candidate only. For example, {Audio_DTSHD, ...} gives
        /// DTSTypeUnresolved. A first candidate outside both families leaves the reason at None. An
        /// empty array throws IndexOutOfRangeException, and a null array throws
        /// NullReferenceException.
        /// </summary>
        public DataTypeResolveEventArgs(string pathToData, CodingType[] codingTypeCandidates): this()
        {
            if ((codingTypeCandidates[0] == CodingType.Audio_DolbyDigitalPlus_Primary)
            || (codingTypeCandidates[0] == CodingType.Audio_DolbyDigitalPlus_Secondary)
            || (codingTypeCandidates[0] == CodingType.Audio_DolbyLossless))
            {
                this.m_reason = DataTypeResolveEventReason.DDPlusTypeUnresolved;
            }
            else if ((codingTypeCandidates[0] == CodingType.Audio_DTS)
            || (codingTypeCandidates[0] == CodingType.Audio_DTSHD)
            || (codingTypeCandidates[0] == CodingType.Audio_DTSHDLBR_Secondary))
            {
                this.m_reason = DataTypeResolveEventReason.DTSTypeUnresolved;
            }

            this.m_pathToData = pathToData;
            this.m_codingTypeCandidates = codingTypeCandidates;
        }
    }
}
