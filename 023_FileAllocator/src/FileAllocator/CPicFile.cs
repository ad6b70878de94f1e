using System;
using System.IO;
using System.Runtime.InteropServices;
using MuxBase;

namespace FileAllocator
{
	/// <summary>
	/// The PIC information file for the mux: the number of layers (8 bits), then for each layer
	/// its number (16 bits), a value given by the caller (32 bits), and the first and last
	/// address of the layer (32 bits each), all big-endian: 14 bytes a layer. The file is given
	/// its full size on Open; what is not written stays zero.
	/// </summary>
	public class CPicFile
	{
		private CErrorDetail	m_pError;
		private FileStream		m_fs;
		private uint			m_fileSize;
		private string			m_path;
		private MuxDriveType	m_driveType;

		public CPicFile()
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

		public void SetDriveType(MuxDriveType type)
		{
			m_driveType = type;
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
		public bool WriteNumOfLayer(byte num)
		{
			return Write(new byte[] { num });
		}

		/// <summary>
		/// One layer's record. FAU and LAU are the first and last address of the layer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool WritePicInfo(int nLayerNo, int nValue, uint nFAU, uint nLAU)
		{
			if(!Write16((ushort)nLayerNo))
			{
				return false;
			}
			if(!Write32((uint)nValue))
			{
				return false;
			}
			if(!Write32(nFAU))
			{
				return false;
			}
			return Write32(nLAU);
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
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_PIC_FILE_CREATE_FAIL, this, msg);
				m_pError.SetErrorPath(m_path);
			}
		}
	}
}
