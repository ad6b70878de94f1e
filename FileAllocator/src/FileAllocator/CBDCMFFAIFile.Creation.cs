using System;
using System.IO;
using System.Text;
using System.Xml;
using MuxCommon;
using MuxBase;
using System.Runtime.InteropServices;

namespace FileAllocator
{
	/// <summary>
	/// FileAddressInfo.tbl of BD CMF: an XML file (root FileAddressInfoTable) whose
	/// FileAddressInfo element lists every file of the image with its extents:
	///   &lt;FileAddressInfo NumOfLayers="2" L0SectorSize="..." NumOfFiles="..."&gt;
	///     &lt;FileAddress FileID="5" Name="\BDMV\STREAM\00001.m2ts" Size="bytes"&gt;
	///       &lt;Extent Layer="0" LSN="..." Sectors="..." Length="bytes"/&gt; ...
	/// LSN is the extent's LBN plus 288, as in BDCProtect.cmf.
	/// </summary>
	public partial class CBDCMFFAIFile
	{
		public CBDCMFFAIFile(ErrorDelegate pED, WarningDelegate pWD)
			: base(pED, pWD)
		{
			m_pED			= pED;
			m_pWD			= pWD;
			m_xml			= new CXmlBase(pED, pWD);
			m_namespaceURI	= "http://www.w3.org/2001/XMLSchema-instance";
			m_schemaName	= "FileAddressInfo.xsd";
		}

		/// <summary>
		/// Writes the file anew from the volume's logical directory tree, then re-reads it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Create(string path)
		{
			bool bRet;

			m_path = path;
			m_pError.SetErrorPath(path);
			bRet = CreateEmptyFile();
			if(bRet)
			{
				bRet = m_xml.Open(m_path);
				if(!bRet)
				{
					SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, MuxCommon.MuxStatusCode.OSError, m_xml.GetErrorStr());
				}
			}
			if(bRet)
			{
				m_rootFileNode = m_xml.GetDocument().DocumentElement;
				bRet = Update();
			}
			// The reader holds the file open until Close; the document stays loaded for Save.
			m_xml.Close();
			if(bRet)
			{
				bRet = Save();
			}
			if(bRet)
			{
				bRet = Validation();
			}
			return bRet;
		}

		/// <summary>
		/// The declaration and the empty root element (UTF-8), to be opened and filled in.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool CreateEmptyFile()
		{
			XmlTextWriter writer = null;
			try
			{
				writer = new XmlTextWriter(m_path, new UTF8Encoding(true));
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("FileAddressInfoTable");
				writer.WriteAttributeString("xmlns", "xsi", null, m_namespaceURI);
				writer.WriteAttributeString("noNamespaceSchemaLocation", m_namespaceURI, m_schemaName);
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
			catch(Exception e)
			{
				SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, MuxCommon.MuxStatusCode.OSError, e.Message);
				return false;
			}
			finally
			{
				if(writer != null)
				{
					writer.Close();
				}
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool CreateFileAddressInfoElement()
		{
			m_fileAddrInfoNode = m_xml.InsertElement(m_rootFileNode, "FileAddressInfo");
			if(m_fileAddrInfoNode == null
				|| m_xml.InsertAttr(m_fileAddrInfoNode, "NumOfLayers", XmlConvert.ToString(m_volMan.NumOfLayers)) == null
				|| m_xml.InsertAttr(m_fileAddrInfoNode, "L0SectorSize", XmlConvert.ToString(m_volMan.GetLayerLength(0))) == null
				|| m_xml.InsertAttr(m_fileAddrInfoNode, "NumOfFiles", XmlConvert.ToString(m_volMan.GetNumOfAllFiles())) == null)
			{
				SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, MuxCommon.MuxStatusCode.OSError, m_xml.GetErrorStr());
				return false;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool CreateFileAddressElement(CAllocationFile file)
		{
			XmlNode node = m_xml.InsertElement(m_fileAddrInfoNode, "FileAddress");
			bool bRet = (node != null)
				&& m_xml.InsertAttr(node, "FileID", XmlConvert.ToString(file.FileId)) != null
				&& m_xml.InsertAttr(node, "Name", file.PathInImage) != null
				&& m_xml.InsertAttr(node, "Size", XmlConvert.ToString(file.FileSize)) != null;

			for(int i = 0; bRet && i < file.NumOfExtents; ++i)
			{
				CExtent ext = file.GetExtent(i);
				XmlNode extNode = m_xml.InsertElement(node, "Extent");
				bRet = (extNode != null)
					&& m_xml.InsertAttr(extNode, "Layer", XmlConvert.ToString(ext.Layer)) != null
					&& m_xml.InsertAttr(extNode, "LSN", XmlConvert.ToString(ext.LBN + 288)) != null
					&& m_xml.InsertAttr(extNode, "Sectors", XmlConvert.ToString(ext.ExtentSector)) != null
					&& m_xml.InsertAttr(extNode, "Length", XmlConvert.ToString(ext.ExtentLength)) != null;
			}
			if(!bRet)
			{
				SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, MuxCommon.MuxStatusCode.OSError, m_xml.GetErrorStr());
			}
			return bRet;
		}
	}
}
