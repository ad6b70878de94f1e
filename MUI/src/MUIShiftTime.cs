namespace MUI
{
	/// <summary>
	///	Main operation class to shift the time of VES file
	/// </summary>
	public class MUIShiftTime
	{
		private string m_vesPath;
		private string m_errorString;
		private int m_startUnitNo;
		private int m_frames;
		private bool m_outText;
		private bool m_setParam;
		private MUICaller m_caller;

		#region Constructor

		/// <summary>
		///	Constructor
		/// </summary>
		/// <param name="vesPath">Path of VES file</param>
		public MUIShiftTime(string vesPath)
		{
			Init(vesPath);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Get the error message
		/// </summary>
		public string ErrorString
		{
			get { return m_errorString; }
		}

		/// <summary>
		/// Get or set the output flag of text file
		/// </summary>
		public bool OutText
		{
			get { return m_outText; }
			set { m_outText = value; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Set parameters
		/// </summary>
		/// <param name="startUnit">Start unit number for shifting the time</param>
		/// <param name="frames">Shifting frames</param>
		/// <returns>
		/// S_SUCCESS:Success
		/// Other:Failure
		/// </returns>
		public MUIStatusCode ShiftTime(int startUnit, int frames)
		{
			// Parameters are checked against the file before they are stored; a rejected call
			// keeps the earlier values.
			if (!m_caller.IsValidShiftTime(m_vesPath,
										   startUnit,
										   frames))
			{
				StatusInfo	sts = m_caller.GetStatus();
				m_errorString = sts.pMsgStr;
				return sts.StatusNum;
			}

			m_startUnitNo = startUnit;
			m_frames = frames;
			m_setParam = true;

			return MUIStatusCode.S_SUCCESS;
		}

		/// <summary>
		/// The VES file write in the output destination file 
		/// </summary>
		/// <param name="vesPath">Path of VES file</param>
		/// <returns>
		/// S_SUCCESS:Success
		/// Other:Failure
		/// </returns>
		public MUIStatusCode WriteFile(string vesPath)
		{
			// WriteFile needs a successful ShiftTime call first, so the -1 defaults are never
			// used.
			if (!m_setParam)
			{
				m_errorString = "The parameter is not set.";
				return MUIStatusCode.E_INV_PARAM;
			}

			if (!m_caller.ShiftTime(m_vesPath,
									vesPath,
									m_startUnitNo,
									m_frames,
									m_outText))
			{
				StatusInfo	sts = m_caller.GetStatus();
				m_errorString = sts.pMsgStr;
				return sts.StatusNum;
			}

			return MUIStatusCode.S_SUCCESS;
		}

		#endregion

		#region Helper methods
		/// <summary>
		///	Initialization
		/// </summary>
		/// <param name="vesPath">Path of VES file</param>
		private void Init(string vesPath)
		{
			// A null path is stored as an empty string.
			m_vesPath = "";
			if (vesPath != null)
			{
				m_vesPath = vesPath;
			}
			
			m_errorString = "";

			m_setParam = false;
			m_startUnitNo = -1;
			m_frames = -1;

			m_caller = new MUICaller();
			m_caller.SetStatus(new StatusInfo());
		}
		#endregion
	}
}
