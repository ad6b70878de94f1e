using System.Collections;

namespace FileAllocator
{
	/// <summary>
	/// ExtentInfoのファイル出力に使用するクラス
	/// </summary>
	public class CExtentInfo
	{
		private ArrayList				m_extentList;					// エクステントリスト
		private int						m_lastExtentNo;					// もっとも大きいエクステントのエクステントNO

		public CExtentInfo()
		{
			m_extentList = new ArrayList();
			m_lastExtentNo = -1;
		}

		public void Add(CExtent ext)
		{
			m_extentList.Add(ext);
		}
		public void Copy(ArrayList extentList)
		{
			int				i, size;

			m_extentList.Clear();
			size = extentList.Count;
			for(i=0; i<size; ++i)
			{
				m_extentList.Add(extentList[i]);
			}
		}
		public void Copy(CAllocationFile file)
		{
			int				i, size;

			m_extentList.Clear();
			size = file.NumOfExtents;
			for(i=0; i<size; ++i)
			{
				m_extentList.Add(file.GetExtent(i));
			}
		}
		public void SetLastExtentNo(int extentNo)
		{
			m_lastExtentNo = extentNo;
		}
		/// <summary>
		/// Starts from the last counted extent and walks back while each extent ends where the
		/// one after it starts. Returns the AU count of extents 0..i, where i is the first one that
		/// breaks the match, or 0 when none breaks it. For example, extents at LBN 0, 100 and 130,
		/// each 30 sectors long, stop at extent 0 and count only its AUs.
		/// </summary>
		public long GetFirstAUNo()
		{
			CExtent			ext= null;
			int				i, j, max;
			CExtent			extBreak = null;
			long			numOfSectors = 0;

			ext = null;
			extBreak = null;
			max = m_extentList.Count - 1;
			if(m_lastExtentNo >= 0)
			{
				max = m_lastExtentNo;
			}

			if(max < 0)
			{
				return -1;
			}
			else if(max == 0)
			{
				return 0;
			}
			for(i=max;i>=0;--i)
			{
				ext = m_extentList[i] as CExtent;
				if(extBreak != null)
				{
					if( ext.LBN + ext.ExtentSector != extBreak.LBN)
					{
						break;
					}
					extBreak = ext;
				}
				else
				{
					extBreak = ext;
				}
			}
			for(j=0;j<=i;++j)
			{
				ext = m_extentList[j] as CExtent;
				// One AU is 0x1800 bytes (6144, three 2048-byte sectors), and any partial AU is
				// dropped.
				numOfSectors += (long)(ext.ExtentLength / 0x1800);
			}
			return numOfSectors;
		}
		/// <summary>
		/// Index of the last AU up to m_lastExtentNo, or up to the final extent when that is unset.
		/// For example, two 61440-byte extents give 10 + 10 - 1 = 19, and an empty list gives -1.
		/// </summary>
		public long GetLastAUNo()
		{
			CExtent			ext= null;
			int				i, max;
			long			numOfSectors = 0;

			ext = null;
			max = m_extentList.Count - 1;
			if(m_lastExtentNo >= 0)
			{
				max = m_lastExtentNo;
			}
			if(max < 0)
			{
				return -1;
			}
			for(i=0;i<=max;++i)
			{
				ext = m_extentList[i] as CExtent;
				numOfSectors += (long)(ext.ExtentLength / 0x1800);
			}
			return(numOfSectors - 1);
		}
	}
}
