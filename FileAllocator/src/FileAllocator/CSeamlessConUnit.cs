using System;
using System.Collections;

namespace FileAllocator
{
	/// <summary>
	/// シームレス再生制御情報管理クラス
	/// The seamless connections of the FSDescriptor: each Seamless_connection_unit names previous
	/// files (Previous.File_ID) and the files played on after each of them (Current_File_ID). They
	/// are kept both ways: from a file to the files after it, and to a file from the files before it.
	/// </summary>
	public class CSeamlessConUnit
	{
		private NewDataSet		m_pFsDesc;
		private CAllocator		m_pAllocator;
		private CErrorDetail	m_pError;
		/// <summary>key: previous file ID, value: ArrayList of the uint IDs played after it</summary>
		private Hashtable		m_toIds;
		/// <summary>key: current file ID, value: ArrayList of the uint IDs played before it</summary>
		private Hashtable		m_fromIds;

		public CSeamlessConUnit(NewDataSet pFsDesc, CAllocator pAllocator)
		{
			m_pFsDesc = pFsDesc;
			m_pAllocator = pAllocator;
			m_pError = null;
			m_toIds = new Hashtable();
			m_fromIds = new Hashtable();
		}

		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}

		/// <summary>
		/// Reads the connections; answers their number, or -1 when one names a file the
		/// allocator does not have.
		/// </summary>
		public int ReadFromFsDesc()
		{
			int count = 0;
			foreach(NewDataSet.Seamless_connection_unitRow unit in m_pFsDesc.Seamless_connection_unit.Rows)
			{
				foreach(NewDataSet.PreviousRow prev in unit.GetPreviousRows())
				{
					uint fromId = (uint)prev[m_pFsDesc.Previous.File_IDColumn];
					if(!CheckFile(fromId))
					{
						return -1;
					}
					foreach(NewDataSet.Current_File_IDRow cur in prev.GetCurrent_File_IDRows())
					{
						uint toId = (uint)cur[m_pFsDesc.Current_File_ID.Current_File_ID_textColumn];
						if(!CheckFile(toId))
						{
							return -1;
						}
						Add(m_toIds, fromId, toId);
						Add(m_fromIds, toId, fromId);
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>The IDs of the files played before nFileID, or null when there are none.</summary>
		public ArrayList GetFromIDs(uint nFileID)
		{
			return m_fromIds[nFileID] as ArrayList;
		}

		/// <summary>The IDs of the files played after nFileID, or null when there are none.</summary>
		public ArrayList GetToIDs(uint nFileID)
		{
			return m_toIds[nFileID] as ArrayList;
		}

		/// <summary>True when the connection from nFromID to nToID crosses the layer break.</summary>
		public bool IsLayerOver(uint nFromID, uint nToID)
		{
			return m_pAllocator.IsLayerOver(nFromID, nToID);
		}

		private bool CheckFile(uint nFileID)
		{
			if(m_pAllocator.FindFile(nFileID) != null)
			{
				return true;
			}
			if(m_pError != null)
			{
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, string.Format("Seamless_connection_unit File_ID is not found. ID={0}", nFileID));
			}
			return false;
		}

		private static void Add(Hashtable table, uint key, uint id)
		{
			ArrayList ids = table[key] as ArrayList;
			if(ids == null)
			{
				ids = new ArrayList();
				table[key] = ids;
			}
			ids.Add(id);
		}
	}
}
