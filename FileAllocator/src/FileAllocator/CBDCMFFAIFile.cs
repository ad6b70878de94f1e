/*
 * Builds an XML file-address document for the allocated file tree, saves it, and can check the
 * saved file or write a hash file. Update adds the FileAddressInfo element first. It then walks
 * the volume manager's logical root depth-first, adding one FileAddress element per file. Save
 * writes the XML and then strips the byte-order mark from the file at m_path. Failures go through
 * SetErrorMsg, which records them in the shared error detail and in the base status.
 */
using System.Xml;
using System.IO;
using MuxCommon;
using MuxBase;
using System.Runtime.InteropServices;

namespace FileAllocator
{
	public partial class CBDCMFFAIFile : CMuxBase
	{

		protected CErrorDetail				m_pError;
		protected	ErrorDelegate			m_pED;
		protected	WarningDelegate			m_pWD;
		protected CVolumeManager			m_volMan;
		protected string					m_path;
		protected CXmlBase					m_xml;
		protected string					m_namespaceURI;
		protected string					m_schemaName;
		protected XmlNode					m_rootFileNode;
		protected XmlNode					m_fileAddrInfoNode;


		public void SetError(CErrorDetail pError)
		{
			m_pError	= pError;
		}
		/// <summary>
		/// Must be called before Update, which reads the logical root from this manager.
		/// </summary>
		public void SetVolumeManager(CVolumeManager volMan)
		{
			m_volMan = volMan;
		}

		[return: MarshalAs(UnmanagedType.U1)]		protected bool Update()
		{
			bool	bRet;

			//
			// FileAddressInfo settings
			//
			bRet = CreateFileAddressInfoElement();
			//
			// FileAddress settings
			//
			if(bRet)
			{
				// Runs only after the info element was created.
				bRet = InsertFileAddrress(m_volMan.GetLogicalRootDirectory());
			}
			return bRet;
		}

		[return: MarshalAs(UnmanagedType.U1)]		protected bool Save()
		{
			if(!m_xml.Save())
			{
				SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, MuxCommon.MuxStatusCode.OSError, m_xml.GetErrorStr());
				return false;
			}
			// The BOM is removed from the file at m_path after saving, using the encoding the XML
			// was written with.
			CBDCMFBomRemover bomRem = new CBDCMFBomRemover(m_path, m_xml.GetEncoding());
			bool bRet = bomRem.Remove();
			if(!bRet)
			{
				SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, MuxCommon.MuxStatusCode.OSError, bomRem.GetErrorStr());
			}
			return bRet;
		}

		/// <summary>
		/// Recurses into subdirectories in GetDirectoryOrFile order, so files are added
		/// depth-first. The first failing element or subdirectory stops the walk and returns false,
		/// and an empty directory returns true. Entries that are neither a file nor a directory are
		/// skipped.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]		protected bool InsertFileAddrress(	CAllocationDirectory parent)
		{
			int						i;
			CAllocationFile			file = null;
			CAllocationDirectory	dir  = null;
			bool					bRet = true;

			for(i=0; i<parent.NumOfFilesAndDirectories; ++i)
			{
				file = parent.GetDirectoryOrFile(i) as CAllocationFile;
				if(file != null)
				{
					if(!CreateFileAddressElement(file))
					{
						bRet = false;
						break;
					}
				}
				else
				{
					dir = parent.GetDirectoryOrFile(i) as CAllocationDirectory;
					if(dir != null)
					{
						if(!InsertFileAddrress(dir))
						{
							bRet = false;
							break;
						}
					}
				}
			}
			return bRet;
		}

		[return: MarshalAs(UnmanagedType.U1)]		protected bool Validation()
		{
			// Opening the saved file with the XML reader is the whole check; the reader is closed
			// whether or not it opened.
			bool bRet = m_xml.Open(m_path);
			if(!bRet)
			{
				SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, MuxCommon.MuxStatusCode.OSError, m_xml.GetErrorStr());
			}
			m_xml.Close();
			return bRet;
		}

		/// <summary>
		/// Writes to the given path, not to m_path, and returns false if the file cannot be opened
		/// or written.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]		protected bool WriteHash(string path, byte[] hash)
		{
			CBinFile binFile = null;

			binFile = new CBinFile(m_pED, m_pWD);
			binFile.SetError(m_pError);
			binFile.SetPath(path);
			if(!binFile.OpenWrite(FileMode.OpenOrCreate, false))
			{
				return false;
			}
			bool bRet = binFile.Write(hash);
			binFile.Close();
			return bRet;
		}

		protected void SetErrorMsg(CErrorDetail.FileAllocatorErrorCode fsErrCode, MuxCommon.MuxStatusCode cmnErrCode, string msg)
		{
			string	detail = null;

			// The XML object's own error text wins, and msg is used only when that text is empty.
			detail = m_xml.GetErrorStr();
			if(detail.Length <= 0)
			{
				detail = msg;
			}

			m_pError.SetErrorList(fsErrCode, this, detail);
			SetErrorInfo(cmnErrCode, m_pError.GetErrorList());
			return;
		}

	} // class CBDCMFFAIFile


}
