using System;
using System.IO;
using MuxBase;
using MuxCommon;
using DM_Hash;
using System.Runtime.InteropServices;

namespace FileAllocator
{
	/// <summary>
	/// A binary file read and written field by field; 16- and 32-bit values are stored big-endian.
	/// Each call answers false on failure and records the error in the error object.
	/// </summary>
	public class CBinFile : CMuxBase
	{
		protected CErrorDetail		m_pError;
		protected string			m_path;
		protected FileStream		m_fs;
		protected CDMHash			m_hash;

		public CBinFile(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			m_pError = null;
			m_path = null;
			m_fs = null;
			m_hash = null;
		}

		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}

		public virtual void SetPath(string path)
		{
			m_path = path;
		}

		/// <summary>
		/// With OpenOrCreate the file is cut to length 0, so it ends up exactly as long as what is
		/// written; with bHash a hash object is kept for the file.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool OpenWrite(FileMode mode, [MarshalAs(UnmanagedType.U1)] bool bHash)
		{
			try
			{
				m_fs = new FileStream(m_path, mode, FileAccess.Write);
				if(mode == FileMode.OpenOrCreate)
				{
					m_fs.SetLength(0);
				}
			}
			catch(Exception ex)
			{
				SetFileError(ex.Message);
				return false;
			}
			m_hash = bHash ? new CDMHash() : null;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool OpenRead()
		{
			try
			{
				m_fs = new FileStream(m_path, FileMode.Open, FileAccess.Read);
			}
			catch(Exception ex)
			{
				SetFileError(ex.Message);
				return false;
			}
			return true;
		}

		public virtual void Close()
		{
			if(m_fs != null)
			{
				m_fs.Close();
				m_fs = null;
			}
			m_hash = null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Seek(long offset)
		{
			try
			{
				m_fs.Seek(offset, SeekOrigin.Begin);
			}
			catch(Exception ex)
			{
				SetFileError(ex.Message);
				return false;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Write(byte[] buf)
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

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Write(byte value)
		{
			return Write(new byte[] { value });
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Write(ushort value)
		{
			return Write(new byte[] { (byte)(value >> 8), (byte)value });
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Write(uint value)
		{
			return Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
		}

		/// <summary>
		/// Answers null when the file holds fewer than count bytes from the current position.
		/// </summary>
		public byte[] ReadBytes(uint count)
		{
			byte[] buf = new byte[count];
			int total = 0;
			try
			{
				while(total < buf.Length)
				{
					int n = m_fs.Read(buf, total, buf.Length - total);
					if(n <= 0)
					{
						break;
					}
					total += n;
				}
			}
			catch(Exception ex)
			{
				SetFileError(ex.Message);
				return null;
			}
			if(total < buf.Length)
			{
				SetFileError(string.Format("Unexpected end of file. {0}", m_path));
				return null;
			}
			return buf;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Read16(ref ushort value)
		{
			byte[] buf = ReadBytes(2);
			if(buf == null)
			{
				return false;
			}
			value = (ushort)((buf[0] << 8) | buf[1]);
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Read32(ref uint value)
		{
			byte[] buf = ReadBytes(4);
			if(buf == null)
			{
				return false;
			}
			value = ((uint)buf[0] << 24) | ((uint)buf[1] << 16) | ((uint)buf[2] << 8) | buf[3];
			return true;
		}

		private void SetFileError(string msg)
		{
			if(m_pError != null)
			{
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, msg);
				m_pError.SetErrorPath(m_path);
			}
		}
	}
}
