using System;
using System.Collections;

namespace FileAllocator
{
	/// <summary>
	/// 配置グループ情報
	/// One placement group: its type (an AlgoType value) and its files in the order they are
	/// laid out.
	/// </summary>
	public class CPhysicalAllocationInfo
	{
		private byte		m_byAllocationType;	// 配置グループタイプ
		private ArrayList	m_pFiles;			// CAllocationFile

		public CPhysicalAllocationInfo(byte byAllocationType)
		{
			m_byAllocationType = byAllocationType;
			m_pFiles = new ArrayList();
		}

		/// <summary>
		/// ファイルを追加する
		/// </summary>
		public void AddFile(CAllocationFile pFile)
		{
			m_pFiles.Add(pFile);
		}

		/// <summary>
		/// nIdx番目のファイル (null when out of range)
		/// </summary>
		public CAllocationFile GetFile(int nIdx)
		{
			if(nIdx < 0 || nIdx >= m_pFiles.Count)
			{
				return null;
			}
			return m_pFiles[nIdx] as CAllocationFile;
		}

		/// <summary>
		/// AllocationTypeプロパティ
		/// </summary>
		public byte AllocationType
		{
			get
			{
				return m_byAllocationType;
			}
		}

		/// <summary>
		/// NumOfFilesプロパティ
		/// </summary>
		public int NumOfFiles
		{
			get
			{
				return m_pFiles.Count;
			}
		}
	}
}
