using System;
using System.Xml;
using System.IO;

namespace DWComp
{
	public partial class CUpdateBDCMF
	{
		/// <summary>
		/// Stamps the current time on the process history of the BDCMF (UpdateProcessHistory),
		/// writes the result to a work file, validates it against the schema, then copies it to
		/// the BD_Destination of the DW descriptor (or back over the BDCMF when there is none) and
		/// verifies the copy.
		/// </summary>
		public DWComp_ErrorCode ExecUpdate()
		{
			DWComp_ErrorCode result = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;

			if( !File.Exists(m_bdcmfPath) ){
				return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_FILE_NOT_FOUND;
			}
			result = readDescriptor();
			if( result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
				return result;
			}
			m_prog.ProgressNotice(0, 4);

			String workFile = Path.GetTempFileName();
			try{
				XmlDocument doc = new XmlDocument();
				try{
					doc.Load(m_bdcmfPath);
					XmlNodeList list = doc.GetElementsByTagName("ProcessHistory");
					for( int i = 0; i < list.Count; i++ ){
						result = UpdateProcessHistory(list.Item(i));
						if( result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
							return result;
						}
					}
					doc.Save(workFile);
				}catch( System.Exception ){
					return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VALIDATING;
				}
				m_prog.ProgressNotice(1, 4);
				if( m_prog.IsAborted() ){
					return DWComp_ErrorCode.DWCOMP_DW_ABORT;
				}

				result = ValidateBDCMF(workFile);
				if( result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
					return result;
				}
				m_prog.ProgressNotice(2, 4);
				if( m_prog.IsAborted() ){
					return DWComp_ErrorCode.DWCOMP_DW_ABORT;
				}

				m_srcPath = workFile;
				m_dstPath = m_bdcmfPath;
				if( m_pBDDestinationName != null || m_pBDDestinationDevice != null ){
					m_dstPath = Path.Combine(
						Path.Combine(m_pBDDestinationDevice == null ? "" : m_pBDDestinationDevice,
									 m_pBDDestinationName == null ? "" : m_pBDDestinationName),
						Path.GetFileName(m_bdcmfPath));
				}
				result = CopyBDCMF(m_srcPath, m_dstPath);
				if( result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
					return result;
				}
				m_prog.ProgressNotice(3, 4);
				if( m_prog.IsAborted() ){
					return DWComp_ErrorCode.DWCOMP_DW_ABORT;
				}

				result = VerifyBDCMF(m_srcPath, m_dstPath);
				if( result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
					return result;
				}
				m_prog.ProgressNotice(4, 4);
			}finally{
				try{
					File.Delete(workFile);
				}catch( System.Exception ){
				}
			}
			return result;
		}

		/// <summary>
		/// Sets the Created attribute of a Process element to now, in the form the BDCMF writer
		/// uses (XmlConvert "s": yyyy-MM-ddTHH:mm:ss).
		/// </summary>
		DWComp_ErrorCode SetCreateDate(XmlNode pNode)
		{
			XmlAttribute attr = pNode.Attributes["Created"];
			if( attr == null ){
				attr = pNode.OwnerDocument.CreateAttribute("Created");
				pNode.Attributes.Append(attr);
			}
			attr.Value = XmlConvert.ToString(DateTime.Now, "s");
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		/// <summary>
		/// The BDCMF schema, BDCMFschema.xsd (the name the BDCMF writer puts in
		/// noNamespaceSchemaLocation), in the folder of this assembly.
		/// </summary>
		String GetBDCMFSchemaPath()
		{
			String dir = Path.GetDirectoryName(typeof(CUpdateBDCMF).Assembly.Location);
			return Path.Combine(dir, "BDCMFschema.xsd");
		}

		/// <summary>
		/// True when the volume whose root is given has at least size bytes free.
		/// </summary>
		bool CheckFreeSpace(String root, long size)
		{
			try{
				DriveInfo drive = new DriveInfo(root);
				return drive.AvailableFreeSpace >= size;
			}catch( System.Exception ){
				return false;
			}
		}

		// DW Descriptor の読込 (BD_Destination, CP_Info, CMF_Info)
		DWComp_ErrorCode readDescriptor()
		{
			XmlDocument doc = new XmlDocument();
			try{
				doc.Load(m_xmlPath);
			}catch( System.Exception ){
				return DWComp_ErrorCode.DWCOMP_ERROR_DW_DESCRIPTOR_READ;
			}
			XmlNodeList reg = doc.DocumentElement.ChildNodes;
			for( int Index=0; Index < reg.Count; Index++ ){
				if( reg.Item(Index).NodeType == XmlNodeType.Element ){
					String name = reg.Item(Index).LocalName;
					if(String.Equals(name, "BD_Destination")){
						setBDDestinationInfo(reg.Item(Index));
					}
					else if( String.Equals(name, "CP_Info") ){
						setCPInfo(reg.Item(Index));
					}
					else if( String.Equals(name, "CMF_Info") ){
						setCMFInfo(reg.Item(Index));
					}
				}
			}
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}
	}
}
