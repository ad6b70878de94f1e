using System;

namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// Summary description for WriterBase.
	/// </summary>
	public abstract class WriterBase
	{
		#region COMMON METHODS
		/// <summary>
		/// Each of the first four characters is cast straight to a byte, so a value shorter than
		/// four characters throws and extra characters are ignored.
		/// </summary>
		public string VersionNumber
		{
			set
			{
				for (int i = 0; i < VERSION_NUMBER.Length; i++)
					VERSION_NUMBER[i] = (byte)value[i];
			}
		}
		#endregion


		#region COMMON ATTRIBUTES
		protected byte[]	VERSION_NUMBER = new byte[] { 0x30, 0x32, 0x30, 0x30 };				//"0200"
		#endregion


		#region COMMON VARIABLES
		protected System.IO.FileStream		m_fs = null;	
		protected System.IO.BinaryWriter	m_bw = null;
		#endregion 


		#region CONSTRUCTORS
		public WriterBase()
		{
		}
		#endregion


		#region COMMON PROTECTED METHODS
		protected void Open(string fileName)
		{
			try
			{
				// FileMode.Create truncates any existing file of the same name.
				m_fs	= new System.IO.FileStream(	//	File stream
								fileName,		//	File name
								System.IO.FileMode.Create//	Creation mode
								);

				m_bw	= new System.IO.BinaryWriter(m_fs);			
			}
			catch (System.Exception e)
			{
				// Only the message of the original exception is carried over into the new one.
				throw new QuareTor.Common.Exceptions.FileOrFolderCannotCreateException(e.Message);
			}
		}

		/// <summary>
		/// The writer is closed before the stream so its buffered bytes reach the file first.
		/// </summary>
		protected void Close()
		{
			if (m_bw != null)
				m_bw.Close();
			
			if (m_fs != null)
				m_fs.Close();
		}

		/// <summary>
		/// write the "0200" chars at the current position of the stream
		/// </summary>
		protected void WriteVersionNumber()
		{
			m_bw.Write(VERSION_NUMBER);
		}

		protected void WriteByteArray(byte[] val)
		{
			m_bw.Write(val);
		}

		/// <summary>
		/// writes a 'bits'*8 bits integer in big-endian format
		/// </summary>
		/// <param name="val"></param>
		/// <param name="bits"></param>
		protected void WriteInteger(ulong val, int bits)
		{
            // A bits value that is not a multiple of 8 rounds the buffer down, so callers pass
            // whole bytes such as 32.
            byte[] val_bytes = new byte[bits / 8];
			CBitAccess bitAccess	= new CBitAccess(val_bytes);
			bitAccess.SetValue(val, bits);
			m_bw.Write(val_bytes);
		}


		/// <summary>
		/// must the reserved area with 0 for the corresponding number of bits(BIG-Endian).
		/// </summary>
		/// <param name="bits">number of bits</param>
		protected void WriteReservedForFutureUse(int bits)
		{
            // Reserved areas are all zero bytes; 24 * 8 bits gives 24 bytes.
            byte[] reserved_for_future_use
				= new byte[bits / 8];

			m_bw.Write(reserved_for_future_use);
		}

		protected void WriteReservedForFutureUse16()
		{
			// BinaryWriter writes little-endian, which is harmless here only because the value is
			// zero.
			m_bw.Write(System.Convert.ToUInt16(0));
		}

		protected void WriteReservedForFutureUse32()
		{
			m_bw.Write(System.Convert.ToUInt32(0));
		}
		#endregion
	}
}
