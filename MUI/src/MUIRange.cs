namespace MUI
{
	/// <summary>
	///	Main operation class to change the range information 
	/// </summary>
	public class MUIRange
	{
		private string m_vesPath;
		private string m_errorString;
		private int m_unitOffset;
		private int m_unitCount;
		private bool m_outText;
		private bool m_setParam;
		/// <summary>
		/// Each instance owns its own caller and status, so errors from one range object never show
		/// in another.
		/// </summary>
		private MUICaller m_caller;

		#region Constructor

		/// <summary>
		///	Constructor
		/// </summary>
		/// <param name="vesPath">Path to the VES file</param>
		public MUIRange(string vesPath)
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
		/// Get or set output flag of text file
		/// </summary>
		public bool OutText
		{
			get { return m_outText; }
			set { m_outText = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Set the information range
		/// </summary>
		/// <param name="unitOffset">Unit offset</param>
		/// <param name="unitCount">Number of unit</param>
		/// <returns>
		/// S_SUCCESS:Success
		/// Other:Failure
		/// </returns>
		public MUIStatusCode SetRange(int unitOffset, int unitCount)
		{
			// The range is checked against the source file now, so WriteFile can rely on stored
			// values that already passed validation.
			if (!m_caller.IsValidSetRange(m_vesPath, unitOffset, unitCount))
			{
				StatusInfo	sts = m_caller.GetStatus();
				m_errorString = sts.pMsgStr;
				return sts.StatusNum;
			}

			// Offset and count are stored only after validation succeeds; a failed call keeps the
			// previous valid range.
			m_unitOffset = unitOffset;
			m_unitCount = unitCount;
			m_setParam = true;

			return MUIStatusCode.S_SUCCESS;
		}

		/// <summary>
		/// Specified range began cut off a designated by the range change the information was set VES file, output to another file
		/// </summary>
		/// <param name="vesPath">Path of VES file</param>
		/// <returns>
		/// S_SUCCESS:Success
		/// Other:Failure
		/// </returns>
		public MUIStatusCode WriteFile(string vesPath)
		{
			// WriteFile needs a successful SetRange first; the -1 defaults from Init are never
			// passed on.
			if (!m_setParam)
			{
				m_errorString = "The parameter is not set.";
				return MUIStatusCode.E_INV_PARAM;
			}

			if (!m_caller.SetRange(m_vesPath, vesPath, m_unitOffset, m_unitCount, m_outText))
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
			// A null path is stored as an empty string so later calls never receive null.
			m_vesPath = "";
			if (vesPath != null)
			{
				m_vesPath = vesPath;
			}
			
			m_errorString = "";
			m_unitOffset = -1;
			m_unitCount = -1;
			m_outText = false;
			m_setParam = false;

			m_caller = new MUICaller();
			m_caller.SetStatus(new StatusInfo());
		}
		#endregion
	}
}
