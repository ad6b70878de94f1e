using System;
using System.IO;
using System.Runtime.InteropServices;

namespace FileAllocator
{
	/// <summary>
	/// What the file address map and the PIC file share: a file created at its full size on Open
	/// (what is not written stays zero), written with big-endian numbers, and errors reported
	/// under the file's own code.
	/// </summary>
	public abstract class CSizedBinFile
	{
		private CErrorDetail	m_pError;
		private FileStream		m_fs;
		private uint			m_fileSize;
		private string			m_path;

		protected abstract CErrorDetail.FileAllocatorErrorCode CreateFailCode { get; }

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

		protected bool Write16(ushort value)
		{
			return Write(new byte[] { (byte)(value >> 8), (byte)value });
		}

		protected bool Write32(uint value)
		{
			return Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
		}

		protected bool Write(byte[] buf)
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
				m_pError.SetErrorList(CreateFailCode, this, msg);
				m_pError.SetErrorPath(m_path);
			}
		}
	}
}
