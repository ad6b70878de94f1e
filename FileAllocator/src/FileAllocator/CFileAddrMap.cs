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
	public class CFileAddrMap : CSizedBinFile
	{
		protected override CErrorDetail.FileAllocatorErrorCode CreateFailCode
		{
			get { return CErrorDetail.FileAllocatorErrorCode.STS_MAP_FILE_CREATE_FAIL; }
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
	}
}
