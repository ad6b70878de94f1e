/*
 * Holds data passed between ShowSyncPISettingDialog and SyncSPISettingDlg: the caller fills
 * PlayItemList and FrameRate, and the dialog sets Result and Offset.
 */
using System.Collections;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// Summary description for SyncSPISettingDlgIO.
	/// </summary>
	public class SyncSPISettingDlgIO
	{
		// Property.
		ArrayList m_playItemList = null;
		int m_frameRate = 0;
		/// <summary>
		/// False until the dialog's OK button sets it, which the caller treats as a cancel.
		/// </summary>
		bool m_result = false;
		int m_selectedPiIdx;
		string m_offsetStr;

		// Accessor
		public ArrayList PlayItemList { get { return m_playItemList; } set { m_playItemList = value; } }
		public int FrameRate { get { return m_frameRate; } set { m_frameRate = value; } }
		public bool Result { get { return m_result; } set { m_result = value; } }
		public int SelectedPiIdx { get { return m_selectedPiIdx; } set { m_selectedPiIdx = value; } }
		public string Offset { get { return m_offsetStr; } set { m_offsetStr = value; } }
	}
}
