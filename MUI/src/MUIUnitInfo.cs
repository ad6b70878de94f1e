using System;

namespace MUI
{
	/// <summary>
	/// Class to hold the unit information
	/// </summary>
	public class MUIUnitInfo
	{
		/// <summary>
		/// Read-only to clients; values are filled through the internal underscore setters from the
		/// caller's unit record.
		/// </summary>
		private int m_unitNo;
		private MUIFrameType m_type;
		private int m_size;
		private long m_offsetInFile;
		private string m_esName;
		private long m_DTS;
		private long m_PTS;
		private bool m_closedGOP;
		private bool m_sequenceEnd;
		private bool m_beginningOfGop;

		/// <summary>
		/// Constructor
		/// </summary>
		public MUIUnitInfo()
		{
			Init();		
		}

		#region Properties
		
		/// <summary>
		/// Frame type
		/// </summary>
		public MUIFrameType Type
		{
			get { return m_type; }
		}

		/// <summary>
		/// Unit size
		/// </summary>
		public int Size
		{
			get { return m_size; }
		}

		/// <summary>
		/// Offset from the beginning of the ES file
		/// </summary>
		public long OffsetInFile
		{
			get { return m_offsetInFile; }
		}

		/// <summary>
		/// Name of ES file
		/// </summary>
		public string ESName
		{
			get { return m_esName; }
		}

		/// <summary>
		/// Decoding time stamp
		/// </summary>
		public long DTS
		{
			get { return m_DTS; }
		}

		/// <summary>
		/// Pts
		/// </summary>
		public long PTS
		{
			get { return m_PTS; }
		}

		/// <summary>
		/// Closed GOP flag
		/// </summary>
		public bool ClosedGOP
		{
			get { return m_closedGOP; }
		}

		/// <summary>
		/// It is the end sequence
		/// </summary>
		public bool SequenceEnd
		{
			get { return m_sequenceEnd; }
		}

		/// <summary>
		/// It is the beginning of the GOP
		/// </summary>
		public bool BeginningOfGop
		{
			get { return m_beginningOfGop; }
		}

		/// <summary>
		/// UnitNo
		/// </summary>
		internal int UnitNo
		{
			get { return m_unitNo; }
			set { m_unitNo = value; }
		}

		/// <summary>
		/// Frame type
		/// </summary>
		internal MUIFrameType _Type
		{
			set { m_type = value; }
		}

		/// <summary>
		/// Unit size
		/// </summary>
		internal int _Size
		{
			set { m_size = value; }
		}

		/// <summary>
		/// Offset from the beginning of the ES file
		/// </summary>
		internal long _OffsetInFile
		{
			set { m_offsetInFile = value; }
		}

		/// <summary>
		/// Name of ES file
		/// </summary>
		internal string _ESName
		{
			set { m_esName = value; }
		}

		/// <summary>
		/// Decoding time stamp
		/// </summary>
		internal long _DTS
		{
			set { m_DTS = value; }
		}

		/// <summary>
		/// Pts
		/// </summary>
		internal long _PTS
		{
			set { m_PTS = value; }
		}

		/// <summary>
		/// Closed GOP flag
		/// </summary>
		internal bool _ClosedGOP
		{
			set { m_closedGOP = value; }
		}

		/// <summary>
		/// It is the end sequence
		/// </summary>
		internal bool _SequenceEnd
		{
			set { m_sequenceEnd = value; }
		}

		/// <summary>
		/// It is the beginning of the GOP
		/// </summary>
		internal bool _BeginningOfGop
		{
			set { m_beginningOfGop = value; }
		}
		#endregion

		#region Helper methods
		private void Init()
		{
			// -1 marks a unit that has not been filled from a file.
			m_unitNo = -1;
			// FR_START is the placeholder frame type until a real unit is loaded.
			m_type = MUIFrameType.FR_START;
			m_size = 0;
			m_offsetInFile = 0;
			m_esName = "";
			m_DTS = 0;
			m_PTS = 0;
			m_closedGOP = false;
			m_sequenceEnd = false;
			m_beginningOfGop = false;
		}
		#endregion
	}
}
