using System;

namespace MUI
{
	/// <summary>
	/// Class to hold the information of VES file
	/// </summary>
	public class MUIVESInfo : IDisposable
	{
		#region Member variables

		private string m_vesPath;
		/// <summary>
		/// Handle into the caller's VES information; -1 means none is open, and only values 0 and
		/// above are released.
		/// </summary>
		private int m_handle;
		private int m_version;
		private byte m_subVersion;
		private MUIESType m_esType;
		private long m_startPTS;
		private long m_duration;
		private int m_unitCount;
		private int m_GOPCount;
		private int m_closedGOPCount;
		private int	m_nVesInfoMltiFileCount;
		private int m_nVesInfoMltiChnnlNo;
		private string m_videoUsage;
		private string[] m_ESFiles;
		private int m_specUnitOffset;
		private int m_specUnitCount;
		private long m_specPTSOffset;
		private long m_specDuration;
		private string m_originalVES;

		private string m_errorString;
		private MUICaller m_caller;
		private bool m_disposed;
		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="vesPath">Path of VES file</param>
		public MUIVESInfo(string vesPath)
		{
			m_disposed = false;
			Init(vesPath);
			// Loading happens in the constructor; on failure the object still exists with defaults
			// and ErrorString set.
			GetVesInfo();
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~MUIVESInfo()
		{
			// Dispose and the finalizer share this guard, and the handle is reset to -1, so it is
			// released at most once.
			if (!m_disposed && m_handle >= 0)
			{
				m_caller.DeleteVesInfo(m_handle);
				m_handle = -1;
			}
			m_disposed = true;
		}
		#endregion

		#region Properties

		/// <summary>
		///	Version of the VES file 
		/// </summary>
		public int Version
		{
			get { return m_version; }
		}

		/// <summary>
		/// Sub-version of the VES file
		/// </summary>
		public byte SubVersion
		{
			get { return m_subVersion; }
		}

		/// <summary>
		/// Type of the VES file
		/// </summary>
		public MUIESType Type
		{
			get { return m_esType; }
		}

		/// <summary>
		///	PTS at start of media (pts)
		/// </summary>
		public long StartPTS
		{
			get { return m_startPTS; }
		}

		/// <summary>
		/// Time length of the VES file (pts)
		/// </summary>
		public long Duration
		{
			get { return m_duration; }
		}

		/// <summary>
		/// Total number of the new unit that is included in the VES file
		/// </summary>
		public int UnitCount
		{
			get { return m_unitCount; }
		}

		/// <summary>
		/// The total number of GOP contained in the VES file
		/// </summary>
		public int GOPCount
		{
			get { return m_GOPCount; }
		}

		/// <summary>
		///	The number of GOP closed contained in the VES file
		/// </summary>
		public int ClosedGOPCount
		{
			get { return m_closedGOPCount; }
		}

		/// <summary>
		///	Video usage of the VES file
		/// </summary>
		public string VideoUsage
		{
			get { return m_videoUsage; }
		}

		/// <summary>
		///	Information of the elementary stream file　that belongs to the VES file
		/// </summary>
		public string[] ESFiles
		{
			get { return m_ESFiles; }
		}

		/// <summary>
		/// Start unit of the shift time range
		/// </summary>
		public int SpecUnitOffset
		{
			get { return m_specUnitOffset; }
		}

		/// <summary>
		/// Effective unit number of the shift time range
		/// </summary>
		public int SpecUnitCount
		{
			get { return m_specUnitCount; }
		}

		/// <summary>
		/// Represents Start PTS value of the shift time range (pts)
		/// </summary>
		public long SpecPTSOffset
		{
			get { return m_specPTSOffset; }
		}

		/// <summary>
		/// Represents effective width of the shift time range (pts)
		/// </summary>
		public long SpecDuration
		{
			get { return m_specDuration; }
		}

		/// <summary>
		/// This field holds the type of VES file that is the source
		/// </summary>
		public string OriginalVES
		{
			get { return m_originalVES; }
		}

		/// <summary>
		/// Get the error message
		/// </summary>
		public string ErrorString
		{
			get { return m_errorString; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Release the VES information resources
		/// </summary>
		public void Dispose()
		{
			if (!m_disposed && m_handle >= 0)
			{
				m_caller.DeleteVesInfo(m_handle);
				m_handle = -1;
			}
			m_disposed = true;
		}
		
		/// <summary>
		///	Search a number unit of given condition
		/// </summary>
		/// <param name="pts">SearchPTS (pts)</param>
		/// <param name="frameType">Type of desired frame</param>
		/// <param name="effectiveRange">Effective range of PTS</param>
		/// <returns>Unit number</returns>
		public int FindUnit(long pts, MUIFrameType frameType, long effectiveRange)
		{
			// A negative result means not found or failure, and the caller's message is copied
			// into ErrorString.
			int ret = m_caller.FindUnit(m_handle, pts, frameType, effectiveRange);
			if (ret < 0)
			{
				SetErrorString();
			}
			return ret;
		}

		/// <summary>
		/// Is searched for in the frame unit number of a matched type after the specified unit
		/// </summary>
		/// <param name="start">Unit number when start</param>
		/// <param name="frameType">Type of desired frame</param>
		/// <returns>Unit number</returns>
		public int GetNextUnit(int start, MUIFrameType frameType)
		{
			int ret = m_caller.GetNextUnit(m_handle, start, frameType);
			if (ret < 0)
			{
				SetErrorString();
			}
			return ret;
		}

		/// <summary>
		/// Is searched for in the frame unit number of a matched type prior to the specified unit
		/// </summary>
		/// <param name="start">Unit number when start</param>
		/// <param name="frameType">Type of desired frame</param>
		/// <returns>Unit number</returns>
		public int GetPrevUnit(int start, MUIFrameType frameType)
		{
			int ret = m_caller.GetPrevUnit(m_handle, start, frameType);
			if (ret < 0)
			{
				SetErrorString();
			}
			return ret;
		}

		/// <summary>
		/// Get the unit information of the given number
		/// </summary>
		/// <param name="unitNo">Unit number</param>
		/// <returns>MUIUnitInfo</returns>
		public MUIUnitInfo GetUnitInfo(int unitNo)
		{
			StUnitInfo	inf = new StUnitInfo();
			// Returns null on failure instead of a half-filled object.
			if (!m_caller.GetUnitInfo(m_handle, unitNo, ref inf))
			{
				SetErrorString();
				return null;
			}

			MUIUnitInfo ret = new MUIUnitInfo();
			ret.UnitNo = unitNo;
			ret._Type = (MUIFrameType)inf.type;
			ret._Size = inf.size;
			ret._OffsetInFile = inf.offsetInFile;
			ret._ESName = inf.esName;
			ret._DTS = inf.DTS;
			ret._PTS = inf.PTS;
			ret._ClosedGOP = inf.closedGOP;
			ret._SequenceEnd = inf.sequenceEnd;
			ret._BeginningOfGop = inf.beginningOfGop;

			return ret;
		}

		/// <summary>
		/// Get the unit information of the given number
		/// </summary>
		/// <param name="unitNo">Unit number</param>
		/// <param name="nMultiChannelNum">Multi channel number</param>
		/// <returns>MUIUnitInfo</returns>
		public MUIUnitInfo GetUnitInfo(int unitNo, int nMultiChannelNum)
		{
			// The same as the single-argument overload, but the unit is read from the given
			// channel of a multichannel file.
			StUnitInfo inf = new StUnitInfo();
			if (!m_caller.GetUnitInfo(m_handle, unitNo, nMultiChannelNum, ref inf))
			{
				SetErrorString();
				return null;
			}

			MUIUnitInfo ret = new MUIUnitInfo();
			ret.UnitNo = unitNo;
			ret._Type = (MUIFrameType)inf.type;
			ret._Size = inf.size;
			ret._OffsetInFile = inf.offsetInFile;
			ret._ESName = inf.esName;
			ret._DTS = inf.DTS;
			ret._PTS = inf.PTS;
			ret._ClosedGOP = inf.closedGOP;
			ret._SequenceEnd = inf.sequenceEnd;
			ret._BeginningOfGop = inf.beginningOfGop;

			return ret;
		}

		/// <summary>
		/// Get the unit information of the given number that is contained within the shift time range
		/// </summary>
		/// <param name="unitNo">Unit number</param>
		/// <returns>MUIUnitInfo</returns>
		public MUIUnitInfo GetVirtualUnitInfo(int unitNo)
		{
			StUnitInfo	inf = new StUnitInfo();
			// Unit numbers here count within the shift time range, not from the start of the file.
			if (!m_caller.GetVirtualUnitInfo(m_handle, unitNo, ref inf))
			{
				SetErrorString();
				return null;
			}

			MUIUnitInfo ret = new MUIUnitInfo();
			ret.UnitNo = unitNo;
			ret._Type = (MUIFrameType)inf.type;
			ret._Size = inf.size;
			ret._OffsetInFile = inf.offsetInFile;
			ret._ESName = inf.esName;
			ret._DTS = inf.DTS;
			ret._PTS = inf.PTS;
			ret._ClosedGOP = inf.closedGOP;
			ret._SequenceEnd = inf.sequenceEnd;
			ret._BeginningOfGop = inf.beginningOfGop;

			return ret;
		}

		/// <summary>
		/// Get the parameter data as string
		/// </summary>
		/// <param name="tag">Tag name for obtained parameter</param>
		/// <returns>Parameter data</returns>
		public string GetParamString(string tag)
		{
			string ret = m_caller.GetVesParamString(m_handle, tag);
			// A null result marks failure; an empty string is a valid value.
			if (ret == null)
			{
				SetErrorString();
			}
			return ret;
		}

		/// <summary>
		/// Set the parameter data as string
		/// </summary>
		/// <param name="tag">Tag name for obtained parameter</param>
		/// <param name="data">Data for setting to VES file</param>
		/// <returns>True:Success</returns>
		public bool SetParamString(string tag, string data)
		{
			return m_caller.SetVesParamString(m_handle, tag, data);
		}

		/// <summary>
		///	Calculate the 27MHz video grid from PTS
		/// </summary>
		/// <param name="pts">PTS value</param>
		/// <returns>Grid value</returns>
		public ulong GetVideoGrid27M(long pts)
		{
			return m_caller.GetVideoGrid27M(m_handle, pts);
		}

		/// <summary>
		/// Get the number of multi channels
		/// </summary>
		/// <returns></returns>
		public int GetMltChnnlNo()
		{
			return m_nVesInfoMltiChnnlNo;
		}

		/// <summary>
		/// Get number of multi files
		/// </summary>
		/// <returns></returns>
		public int GetMltFielCount()
		{
			return m_nVesInfoMltiFileCount;
		}
		#endregion

		#region Helper methods
		/// <summary>
		///	Initialization
		/// </summary>
		/// <param name="vesPath">Path of VES file</param>
		private void Init(string vesPath)
		{
			m_vesPath = "";
			if (vesPath != null)
			{
				m_vesPath = vesPath;
			}
			
			m_handle = -1;
			m_version = 0;
			m_subVersion = 0;
			m_esType = MUIESType.UNKNOWN;
			m_startPTS = 0;
			m_duration = 0;
			m_unitCount = 0;
			m_GOPCount = 0;
			m_closedGOPCount = 0;
			m_videoUsage = "";
			m_specUnitOffset = 0;
			m_specUnitCount = 0;
			m_specPTSOffset = 0;
			m_specDuration = 0;
			m_originalVES = "";
			m_ESFiles = new string[0];

			m_errorString = "";
			m_caller = new MUICaller();
			m_caller.SetStatus(new StatusInfo());
		}

		/// <summary>
		/// Get the information of VES file
		/// </summary>
		/// <returns>True:Success</returns>
		private bool GetVesInfo()
		{
			// A second call keeps the open handle instead of opening another one.
			if (m_handle >= 0)
			{
				// MUIVESInfo already has been created
				return true;
			}

			m_handle = m_caller.CreateVesInfo(m_vesPath);
			if (m_handle < 0)
			{
				SetErrorString();
				return false;
			}

			// Get information from MUI 
			StVesInfo	inf = new StVesInfo();
			// If this read fails the handle stays open and is released by Dispose.
			if (!m_caller.GetVesInfo(m_handle, ref inf))
			{
				SetErrorString();
				return false;
			}

			// The multichannel counts are copied here because SetVesInfo does not copy them.
			m_nVesInfoMltiFileCount = inf.m_nForVesInfoMltiFileCount;
			m_nVesInfoMltiChnnlNo = inf.m_nForVesInfoMltiChnnlNo;
			// save information from MUI 
			SetVesInfo(inf, m_caller.GetVesEsNames(m_handle));

			return true;
		}

		/// <summary>
		/// Save the information from the MUI
		/// </summary>
		/// <param name="src">Basic information of VES file</param>
		/// <param name="esNames">The information of ES file</param>
		private void SetVesInfo(StVesInfo src, string[] esNames)
		{
			m_version = src.version;
			m_subVersion = src.subVersion;
			m_esType = (MUIESType)src.esType;
			m_startPTS = src.startUpTS;
			m_duration = src.duration;
			m_unitCount = src.unitCount;
			m_GOPCount = src.GOPCount;
			m_closedGOPCount = src.closedGOPCount;
			m_videoUsage = src.videoUsage;
			m_specUnitOffset = src.specUnitOffset;
			m_specUnitCount = src.specUnitCount;
			m_specPTSOffset = src.specPTSOffset;
			m_specDuration = src.specDuration;
			m_originalVES = src.originalVES;
			// The names are copied into a new array so later changes to the caller's array do not
			// reach this object.
			m_ESFiles = new string[esNames.Length];
			for (int i = 0; i < esNames.Length; i++)
			{
				m_ESFiles[i] = esNames[i];
			}
		}
		
		/// <summary>
		/// Set the error information
		/// </summary>
		private void SetErrorString()
		{
			StatusInfo	sts = m_caller.GetStatus();
			m_errorString = sts.pMsgStr;
		}
		#endregion
	}
}
