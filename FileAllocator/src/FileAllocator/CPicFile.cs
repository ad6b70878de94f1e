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
	public class CPicFile : CSizedBinFile
	{
		private MuxDriveType	m_driveType;

		protected override CErrorDetail.FileAllocatorErrorCode CreateFailCode
		{
			get { return CErrorDetail.FileAllocatorErrorCode.STS_PIC_FILE_CREATE_FAIL; }
		}

		public void SetDriveType(MuxDriveType type)
		{
			m_driveType = type;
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
	}
}
