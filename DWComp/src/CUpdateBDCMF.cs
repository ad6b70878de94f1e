/*
 * Handles the BDCMF step: copying a file to a destination, checking the copy byte by byte, and
 * validating XML against a schema. Helpers read destination, CP and CMF settings from XML child
 * elements into fields. Init supplies the descriptor path, the BDCMF path and the progress object,
 * and CProcThread calls it just before ExecUpdate. Exceptions raised inside the try blocks shown
 * here become DWComp_ErrorCode values.
 */
using System;
using System.Xml;
using System.IO;

namespace DWComp
{
	public partial class CUpdateBDCMF
	{

		public CUpdateBDCMF()
		{
			m_srcPath = "";

			m_dstPath = "";

			m_xmlPath = "";

			m_bdcmfPath = "";

		}


		public void Init(
			String	xmlPath,
			String	bdcmfPath,
			CProgress	prog
		)
		{
			m_xmlPath = xmlPath;

			m_bdcmfPath = bdcmfPath;

			m_prog = prog;

		}



		public void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs args)
		{
			m_bInvalidXML = true;
			String pMessage = args.Message;
		}

		/// <summary>
		/// Only element children count. DIR and Device are matched by local name with exact case, a
		/// repeated name overwrites the earlier value, and other names are ignored. Always returns
		/// SUCCESSFUL, even when nothing matched.
		/// </summary>
		public DWComp_ErrorCode setBDDestinationInfo(XmlNode pNode)
		{
			XmlNodeList reg = pNode.ChildNodes;
			for( int Index=0; Index < reg.Count; Index++ ){
				if( reg.Item(Index).NodeType == XmlNodeType.Element ){
					String name = reg.Item(Index).LocalName;
					if(String.Equals(name, "DIR")){
						m_pBDDestinationName = reg.Item(Index).InnerText;
					}
					else if( String.Equals(name, "Device") ){
						m_pBDDestinationDevice = reg.Item(Index).InnerText;
					}
				}
			}
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		/// <summary>
		/// Same pattern as setBDDestinationInfo for Version, Layer_Type, BCA_Flag and CP_Mode;
		/// fields that are not found keep their previous values.
		/// </summary>
		public DWComp_ErrorCode setCPInfo(XmlNode pNode)
		{
			XmlNodeList reg = pNode.ChildNodes;
			for( int Index=0; Index < reg.Count; Index++ ){
				if( reg.Item(Index).NodeType == XmlNodeType.Element ){
					String name = reg.Item(Index).LocalName;
					if(String.Equals(name, "Version")){
						m_Version = reg.Item(Index).InnerText;
					}
					else if( String.Equals(name, "Layer_Type") ){
						m_LayerType = reg.Item(Index).InnerText;
					}
					else if( String.Equals(name, "BCA_Flag") ){
						m_BCAFlag = reg.Item(Index).InnerText;
					}
					else if( String.Equals(name, "CP_Mode") ){
						m_CPMode = reg.Item(Index).InnerText;
					}
				}
			}
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		/// <summary>
		/// Same pattern for BDROM_CMF, SONY_CMF, BDP and SK.
		/// </summary>
		public DWComp_ErrorCode setCMFInfo(XmlNode pNode)
		{
			XmlNodeList reg = pNode.ChildNodes;
			for( int Index=0; Index < reg.Count; Index++ ){
				if( reg.Item(Index).NodeType == XmlNodeType.Element ){
					String name = reg.Item(Index).LocalName;
					if(String.Equals(name, "BDROM_CMF")){
						m_BDCMF = reg.Item(Index).InnerText;
					}
					else if( String.Equals(name, "SONY_CMF") ){
						m_SonyCMF = reg.Item(Index).InnerText;
					}
					else if( String.Equals(name, "BDP") ){
						m_BDP = reg.Item(Index).InnerText;
					}
					else if( String.Equals(name, "SK") ){
						m_SK = reg.Item(Index).InnerText;
					}
				}
			}
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		/// <summary>
		/// Looks through Process child elements for a CMFProcess attribute whose trimmed value is
		/// "A" or "V". The first such element is passed to SetCreateDate and its result is
		/// returned, so later matches are not visited. With no match it returns SUCCESSFUL.
		/// </summary>
		DWComp_ErrorCode UpdateProcessHistory(XmlNode pNode)
		{
			bool b = true;
			for( int i = 0; i < pNode.ChildNodes.Count; i++){
				XmlNode node = pNode.ChildNodes.Item(i);
				if( XmlNodeType.Element == node.NodeType && String.Equals(node.LocalName, "Process") == b) {
					for( int j = 0; j < node.Attributes.Count; j++){
						XmlAttribute attr = node.Attributes[j];
						if( String.Equals(attr.LocalName, "CMFProcess") == b ){
							String s = attr.InnerText;
							if( String.Equals(s.Trim(), "A") == b || String.Equals(s.Trim(), "V") == b){
								return SetCreateDate(node);
							}
						}
					}
				}
			}
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		/// <summary>
		/// Checks that m_bdcmfPath and the schema file exist, then loads pSrcFile through a
		/// schema-validating reader. The loaded document is discarded, and only whether loading
		/// succeeded matters.
		/// </summary>
		DWComp_ErrorCode ValidateBDCMF( String pSrcFile )
		{
			DWComp_ErrorCode result = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
			FileInfo	fileInfo = new FileInfo( m_bdcmfPath );
			if( !fileInfo.Exists ){
				return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_FILE_NOT_FOUND;
			}
			FileInfo schemafile = new FileInfo( GetBDCMFSchemaPath() );
			if( !schemafile.Exists ) {
				return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_SCHEMA_EXIST;
			}
			XmlTextReader r = null;
			System.Xml.XmlValidatingReader vr = null;
			try{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				r = new System.Xml.XmlTextReader(pSrcFile);
				// Null resolvers stop the readers from fetching external resources that the file
				// refers to, so the schema comes only from schemafile.
				r.XmlResolver = null;
				vr = new XmlValidatingReader(r);
				vr.Schemas.Add(null, schemafile.FullName);
				vr.XmlResolver = null;
				vr.ValidationType = ValidationType.Schema;
				doc.Load( vr );
			}catch( System.Xml.XmlException ){
				result = DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VALIDATING;
			}catch( System.Exception ){
				result = DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VALIDATING;
			}
			// The readers are closed on both success and failure, vr first because it wraps r.
			if(vr != null){vr.Close();};
			if(r != null){r.Close();};
			return result;
		}

		/// <summary>
		/// Requires at least the source's length to be free on the root of the destination drive,
		/// as judged by CheckFreeSpace, and overwrites an existing destination.
		/// </summary>
		DWComp_ErrorCode CopyBDCMF(String pSrcFile, String pDstFile)
		{
			DWComp_ErrorCode result = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
			FileInfo srcFile = new FileInfo(pSrcFile);
			DirectoryInfo drive = new DirectoryInfo( (new FileInfo(pDstFile)).DirectoryName);
		    if(!CheckFreeSpace( drive.Root.ToString(), srcFile.Length)){
				return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_COPY_NO_FREE_SPACE;
			}
			try{
				srcFile.CopyTo( pDstFile, true );
			}catch( System.Exception ){
				result = DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_COPY;
			}
			return result;

		}

		/// <summary>
		/// Equal-length files are compared one byte at a time, with fs2 reading the source and fs1
		/// the destination. For example, 01 02 03 against 01 02 04 stops at the third byte with
		/// DWCOMP_ERROR_BDCMF_VERIFY.
		/// </summary>
		DWComp_ErrorCode VerifyBDCMF(String pSrcFile, String pDstFile )
		{
			DWComp_ErrorCode result = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;

			FileInfo srcFile = new FileInfo(pSrcFile);
			FileInfo dstFile = new FileInfo( pDstFile );
			if( !srcFile.Exists ){
				return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY_SOURCE_OPEN;
			}
			if( !dstFile.Exists ){
				return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY_DESTINATION_OPEN;
			}
			if( srcFile.Length != dstFile.Length ){
				return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY;
			}

			FileStream fs2 = null;
			FileStream fs1 = null;
			try{
				fs2 = new FileStream( pSrcFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				fs1 = new FileStream( pDstFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);

				int a = -1;
				while( true ){
					a = fs2.ReadByte();
					if( a == -1 ){
						break;
					}
					int b = fs1.ReadByte();
					if( b == -1 ){
						result = DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY;
						break;
					}
					if( a != b ){
						result = DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY;
						break;
					}
				}
			}catch( System.Exception ){
				result = DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY;
			}
			// A failure while closing also turns the result into a verify error, even after a
			// matching compare.
			try{
			    if(fs1 != null){fs1.Close();}
				if(fs2 != null){fs2.Close();}
			}catch(System.Exception){
				result = DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY;
			}
			return result;

		}

		String m_srcPath;
		String m_dstPath;
		String m_xmlPath;
		String m_bdcmfPath;
		String m_p0SourceImageFile;
		String m_p1SourceImageFile;
		String m_p0UCD;
		String m_p1UCD;
		String m_p0SKTBL;
		String m_p1SKTBL;
		String m_pFAI;
		String m_pSourceOutputDirectory;
		String m_pSourceDevice;
		String m_pBDDestinationName;
		String m_pBDDestinationDevice;
		String m_p0SonyDestinationName;
		String m_p1SonyDestinationName;
		String m_pSonyDestinationDevice;
		bool m_bInvalidXML;
		String m_Version;
		String m_LayerType;
		String m_BCAFlag;
		String m_CPMode;
		String m_BDCMF;
		String m_SonyCMF;
		String m_BDP;
		String m_SK;
		int m_layer;
		CProgress m_prog;
	}
}
