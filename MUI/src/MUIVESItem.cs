using System.Collections;

namespace MUI
{
	/// <summary>
	///	Class to hold the generation information of one VES file
	///  Generation of the relevant VES file is the registration of the ES file to generate 
	/// </summary>
	public class MUIVESItem
	{
		private string m_vesPath;
		private long m_startPTS;
		private ArrayList m_items;
		private bool m_outTextFile;
		private int m_nVesChannelAssign;

		/// <summary>
		/// Constructor
		/// A PTS value of the start unit is set to 131070
		/// </summary>
		/// <param name="outVesPath">Output path of VES file</param>
		public MUIVESItem(string outVesPath)
		{
			// The default start PTS is 131070 when none is given.
			Init(outVesPath, 131070L);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="outVesPath">Output path of VES file</param>
		/// <param name="startPTS">PTS value of the start unit</param>
		public MUIVESItem(string outVesPath, long startPTS)
		{
			Init(outVesPath, startPTS);
		}

		#region Properties

		/// <summary>
		/// Set PTS value at start of media
		/// </summary>
		public long StartPTS
		{
			get { return m_startPTS; }
			set { m_startPTS = value; }
		}

		/// <summary>
		/// Get or set output flag of text file
		/// </summary>
		public bool OutTextFile
		{
			get { return m_outTextFile; }
			set { m_outTextFile = value; }
		}

		/// <summary>
		/// Set LPCM channel assignment
		/// </summary>
		public int ChannelAssign
		{
			get { return m_nVesChannelAssign; }
			set { m_nVesChannelAssign = value; }
		}

		/// <summary>
		///	Generation infomation of ES file
		/// </summary>
		internal ArrayList Items
		{
			get { return m_items; }
		}

		/// <summary>
		/// Get path of output file
		/// </summary>
		internal string VesPath
		{
			get { return m_vesPath; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Adding generation information of one ES file 
		/// </summary>
		/// <param name="esItem">Gereration information of one ES file</param>
		/// <returns>S_SUCCESS Success</returns>
		public MUIStatusCode AddItem(MUIESItem esItem)
		{
			// Items keep their insertion order, and nothing is checked or deduplicated.
			m_items.Add(esItem);
			return MUIStatusCode.S_SUCCESS;
		}

		/// <summary>
		/// Adding generation information of multi channel LPCM
		/// </summary>
		/// <param name="esItem">Multi channel LPCM ES file information</param>
		/// <returns>S_SUCCESS Success</returns>
		public MUIStatusCode AddItem(MuiMultiWavESItem esItem)
		{
			m_items.Add(esItem);
			// Adding a multichannel item replaces ChannelAssign with that item's assignment; the
			// last one added wins.
			m_nVesChannelAssign = esItem.nMultilpcmChAssign;
			return MUIStatusCode.S_SUCCESS;
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Initialization
		/// </summary>
		/// <param name="outVesPath">Output path of VES file</param>
		/// <param name="startPTS">PTS value of the start unit</param>
		private void Init(string outVesPath, long startPTS)
		{
			m_vesPath = outVesPath;
			m_startPTS = startPTS;
			m_items = new ArrayList();
			m_outTextFile = false;
		}
		#endregion
	}
}
