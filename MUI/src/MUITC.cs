using System;

namespace MUI
{
	/// <summary>
	///	Class to hold the time code (HH:MM:SS:FF)
	/// </summary>
	public class MUITC
	{
		/// <summary>
		/// Fields are single bytes; the constructor does not check the documented ranges, so any 0
		/// to 255 value is stored as given.
		/// </summary>
		private byte m_h;
		private byte m_m;
		private byte m_s;
		private byte m_f;
		private MUITCType m_type;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="h">Hour(0-23)</param>
		/// <param name="m">Minute(0-59)</param>
		/// <param name="s">Second(0-59)</param>
		/// <param name="f">Frame</param>
		/// <param name="type">Type of frame</param>
		public MUITC(byte h, byte m, byte s, byte f, MUITCType type)
		{
			m_h = h;
			m_m = m;
			m_s = s;
			m_f = f;
			m_type = type;
		}

		#region Properties

		/// <summary>
		/// Get or set Hour value
		/// </summary>
		public byte H
		{
			get { return m_h; }
			set { m_h = value; }
		}
		
		/// <summary>
		/// Get or set Minute value
		/// </summary>
		public byte M
		{
			get { return m_m; }	
			set { m_m = value; }
		}
		
		/// <summary>
		/// Get or set Second value
		/// </summary>
		public byte S
		{
			get { return m_s; }	
			set { m_s = value; }
		}
		
		/// <summary>
		/// Get or set Frame value
		/// </summary>
		public byte F
		{
			get { return m_f; }	
			set { m_f = value; }
		}

		/// <summary>
		/// Get or set the TC Type
		/// </summary>
		public MUITCType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}
		#endregion
	}
}
