namespace FileAllocator
{
	using System;
	using System.Xml;
	using MuxBase;
	using MuxCommon;

	/// <summary>
	/// CAACS1File: the checks and the addresses written on Update. The document lists AACS files
	/// as File elements (Name attribute); those inside a DUPLICATE element stand for the backup
	/// copies in \AACS\DUPLICATE. Each gets one Extent element per extent of the file, with its
	/// first LSN and its length in bytes.
	/// </summary>
	public partial class CAACS1File
	{
		/// <summary>
		/// The CPS unit of every stream file (0: none given) must have its usage rule file
		/// (\AACS\CPSUnitNNNNN.cci) on the disc.
		/// </summary>
		private bool CheckCpsUnitNo()
		{
			CAllocationFile tmpFile = null;
			string cciName = null;

			for(int i = 0; i<m_files.Count; i++)
			{
				tmpFile = m_files[i] as CAllocationFile;
				if((null == tmpFile) || !tmpFile.IsStreamFile || (0 == tmpFile.CpsUnitNo))
					continue;
				cciName = String.Format("CPSUnit{0:D5}.cci", tmpFile.CpsUnitNo);
				if(null == FindFile(cciName, false))
				{
					SetError(String.Format("There is no CCI File of the CPS unit {0} of {1}.", tmpFile.CpsUnitNo, tmpFile.FileName));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Replaces the Extent elements of every File element with the extents the file was given.
		/// </summary>
		private bool SetExtentInfo()
		{
			XmlDocument doc = m_xmlBase.GetDocument();
			if((null == doc) || (null == doc.DocumentElement))
			{
				SetError("The AACS file list is not open.");
				return false;
			}
			return SetExtentInfo(doc.DocumentElement, false);
		}

		private bool SetExtentInfo(XmlNode parent, bool back)
		{
			XmlNode tmpNode = null;

			for(int i = 0; i<parent.ChildNodes.Count; i++)
			{
				tmpNode = parent.ChildNodes[i];
				if(XmlNodeType.Element != tmpNode.NodeType)
					continue;
				if(0 == String.Compare(tmpNode.LocalName, "File"))
				{
					if(!SetFileExtent(tmpNode, back))
						return false;
				}
				else if(!SetExtentInfo(tmpNode, back || (0 == String.Compare(tmpNode.LocalName, "DUPLICATE"))))
				{
					return false;
				}
			}
			return true;
		}

		private bool SetFileExtent(XmlNode fileNode, bool back)
		{
			XmlAttribute nameAttr = FindFileNameAttr(fileNode);
			CAllocationFile tmpFile = (null == nameAttr) ? null : FindFile(nameAttr.Value, back);
			CExtent tmpExt = null;
			XmlNode extNode = null;

			if(null == tmpFile)
			{
				SetError(String.Format("The file is not on the disc. {0}", (null == nameAttr) ? "" : nameAttr.Value));
				return false;
			}
			if(!DeleteFileExtentElement(fileNode))
			{
				SetError(m_xmlBase.GetErrorStr());
				return false;
			}
			for(int i = 0; i<tmpFile.NumOfExtents; i++)
			{
				tmpExt = tmpFile.GetExtent(i);
				extNode = m_xmlBase.InsertElement(fileNode, "Extent");
				if((null == extNode)
					|| (null == m_xmlBase.InsertAttr(extNode, "LSN", LBN2LSN(tmpExt.LBN).ToString()))
					|| (null == m_xmlBase.InsertAttr(extNode, "Length", tmpExt.ExtentLength.ToString())))
				{
					SetError(m_xmlBase.GetErrorStr());
					return false;
				}
			}
			return true;
		}

		private void SetError(string msg)
		{
			m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, msg);
			SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
		}
	}
}
