using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace FileAllocator
{
	/// <summary>
	/// The file address map: the number of files (16 bits), then for each file its name length
	/// (16 bits), its name, its number of extents (16 bits), and for each extent the first and last
	/// LSN (32 bits each), all big-endian. The file is given its full size on Open; what is not
	/// written stays zero.
	/// </summary>
	public class CFileAddrMap
	{
		private CErrorDetail	m_pError;
		private FileStream		m_fs;
		private uint			m_fileSize;
		private string			m_path;

		public CFileAddrMap()
		{
			m_pError = null;
			m_fs = null;
			m_fileSize = 0;
			m_path = null;
		}

		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}

		public void SetFileSize(uint size)
		{
			m_fileSize = size;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Open(string path)
		{
			m_path = path;
			try
			{
				m_fs = new FileStream(path, FileMode.Create, FileAccess.Write);
				m_fs.SetLength(m_fileSize);
			}
			catch(Exception ex)
			{
				SetFileError(ex.Message);
				return false;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool WriteNumOfFile(int num)
		{
			return Write16((ushort)num);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool WriteFileHeader(int nameLength, string name, int numOfExtents)
		{
			if(!Write16((ushort)nameLength))
			{
				return false;
			}
			if(!Write(Encoding.ASCII.GetBytes(name)))
			{
				return false;
			}
			return Write16((ushort)numOfExtents);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool WriteUnit(uint start, uint end)
		{
			if(!Write32(start))
			{
				return false;
			}
			return Write32(end);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Close()
		{
			try
			{
				if(m_fs != null)
				{
					m_fs.Close();
					m_fs = null;
				}
			}
			catch(Exception ex)
			{
				SetFileError(ex.Message);
				return false;
			}
			return true;
		}

		private bool Write16(ushort value)
		{
			return Write(new byte[] { (byte)(value >> 8), (byte)value });
		}

		private bool Write32(uint value)
		{
			return Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
		}

		private bool Write(byte[] buf)
		{
			try
			{
				m_fs.Write(buf, 0, buf.Length);
			}
			catch(Exception ex)
			{
				SetFileError(ex.Message);
				return false;
			}
			return true;
		}

		private void SetFileError(string msg)
		{
			if(m_pError != null)
			{
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_MAP_FILE_CREATE_FAIL, this, msg);
				m_pError.SetErrorPath(m_path);
			}
		}
	}
}
