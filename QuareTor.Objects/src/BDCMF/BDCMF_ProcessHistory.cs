/*
 * Models the processing-history block of a BDCMF record: an outer object owning facility,
 * operation and tool sub-objects, plus a free-text note, with each sub-object holding two strings.
 * The outer constructor calls Init, which creates all three sub-objects, so the read-only
 * properties are non-null from construction. IsSame and Copy walk the same three sub-objects and
 * the note, handing each sub-object to its own IsSame or Copy. Copy writes into the existing
 * sub-objects instead of replacing them, so references taken from Facility, Operation or Tool stay
 * attached to this object.
 */
namespace QuareTor.Objects.BDCMF
{
	// 2009.01.02 CMF2.3対応 Revision1.0_090205
	#region 処理履歴 Revision0.8
	// BDCMFデータ構造変更 2008/08/05 Ver.0.12
	// ［処理履歴］
	//　→「Common Meta Data File Format (Ver.2.1.3) 20項」
	public class BDCMF_ProcessHistory
	{
		private BDCMF_ProcessHistory_Facility m_Facility = null;
		public BDCMF_ProcessHistory_Facility Facility
		{
			get { return m_Facility; }
		}

		private BDCMF_ProcessHistory_Operation m_Operation = null;
		public BDCMF_ProcessHistory_Operation Operation
		{
			get { return m_Operation; }
		}

		private BDCMF_ProcessHistory_Tool m_Tool = null;
		public BDCMF_ProcessHistory_Tool Tool
		{
			get { return m_Tool; }
		}

		private string m_Note = null;
		public string Note
		{
			get { return m_Note; }
			set { m_Note = value; }
		}

		// ［public为法］
		public BDCMF_ProcessHistory()
		{
			Init();
		}

		/// <summary>
		/// Calling Init again discards the current sub-objects and clears Note, so every string
		/// field is back to null. References taken earlier then point at detached objects.
		/// </summary>
		public void Init()
		{
			m_Note = null;

			m_Facility = new BDCMF_ProcessHistory_Facility();
			m_Operation = new BDCMF_ProcessHistory_Operation();
			m_Tool = new BDCMF_ProcessHistory_Tool();
		}

		/// <summary>
		/// The string fields are compared with the string equality operator, which compares
		/// contents, so null and an empty string count as different. asset and its sub-objects must
		/// not be null.
		/// </summary>
		public bool IsSame(BDCMF_ProcessHistory asset)
		{
			if (!m_Facility.IsSame(asset.Facility)) return false;
			if (!m_Operation.IsSame(asset.Operation)) return false;
			if (!m_Tool.IsSame(asset.Tool)) return false;
			if (m_Note != asset.Note) return false;
			return true;
		}

		/// <summary>
		/// Each step touches a separate field, so the order does not matter. asset and its
		/// sub-objects must be non-null.
		/// </summary>
		public void Copy(BDCMF_ProcessHistory asset)
		{
			m_Facility.Copy(asset.Facility);
			m_Operation.Copy(asset.Operation);
			m_Tool.Copy(asset.Tool);
			m_Note = asset.Note;
		}
	}
	public class BDCMF_ProcessHistory_Facility
	{
		private string m_Name = null;
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		private string m_Location = null;
		public string Location
		{
			get { return m_Location; }
			set { m_Location = value; }
		}

		// ［public为法］
		public BDCMF_ProcessHistory_Facility()
		{
		}
		public bool IsSame(BDCMF_ProcessHistory_Facility asset)
		{
			if (m_Name != asset.Name) return false;
			if (m_Location != asset.Location) return false;
			return true;
		}
		public void Copy(BDCMF_ProcessHistory_Facility asset)
		{
			m_Name = asset.Name;
			m_Location = asset.Location;
		}
	}
	public class BDCMF_ProcessHistory_Operation
	{
		private string m_WorkID = null;
		public string WorkID
		{
			get { return m_WorkID; }
			set { m_WorkID = value; }
		}

		private string m_Operator = null;
		public string Operator
		{
			get { return m_Operator; }
			set { m_Operator = value; }
		}

		// ［public为法］
		public BDCMF_ProcessHistory_Operation()
		{
		}
		public bool IsSame(BDCMF_ProcessHistory_Operation asset)
		{
			if (m_WorkID != asset.WorkID) return false;
			if (m_Operator != asset.Operator) return false;
			return true;
		}
		public void Copy(BDCMF_ProcessHistory_Operation asset)
		{
			m_WorkID = asset.WorkID;
			m_Operator = asset.Operator;
		}
	}

	public class BDCMF_ProcessHistory_Tool
	{
		private string m_Info1 = null;
		public string Info1
		{
			get { return m_Info1; }
			set { m_Info1 = value; }
		}

		private string m_Info2 = null;
		public string Info2
		{
			get { return m_Info2; }
			set { m_Info2 = value; }
		}

		// ［public为法］
		public BDCMF_ProcessHistory_Tool()
		{
		}
		/// <summary>
		/// As in the other holders, both strings must match, and null equals only null.
		/// </summary>
		public bool IsSame(BDCMF_ProcessHistory_Tool asset)
		{
			if (m_Info1 != asset.Info1) return false;
			if (m_Info2 != asset.Info2) return false;
			return true;
		}
		public void Copy(BDCMF_ProcessHistory_Tool asset)
		{
			m_Info1 = asset.Info1;
			m_Info2 = asset.Info2;
		}
	}
	#endregion
}
