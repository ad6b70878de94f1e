namespace FileAllocator
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Xml;
	using MuxBase;

	/// <summary>
	/// Summary description for CAACS1File.
	/// </summary>
	public partial class CAACS1File
		:CMuxBase		
	{
		private     CErrorDetail	m_pError;
		private		ErrorDelegate	m_pED;
		private		WarningDelegate	m_pWD;
		/*---------------------------*/
		private		string			m_path;
		private		CXmlBase		m_xmlBase;
		private		ArrayList		m_files;
		private		CAllocator		m_allocator;

		//---------------------------------------------
		// Constraction
		//---------------------------------------------
		public CAACS1File( ErrorDelegate pED, WarningDelegate pWD )
			:base( pED, pWD )
		{
			m_pED = pED;
			m_pWD = pWD;
			m_xmlBase = new CXmlBase( pED, pWD );
			m_files = null;
			m_allocator = null;
		}

		//---------------------------------------------
		// Accesser
		//---------------------------------------------
		// 引数: エラー情報クラスインスタンス
		// 机上構築用エラーオブジェクトを取得する
		// 戻値: 無し
		public void SetError( CErrorDetail pError )
		{
			m_pError = pError;
		}

		// 引数: ファイル情報リスト
		// 机上構築用CBaseFile[ファイル情報リスト]を取得する
		// 戻値: 無し
		public void SetFileList( ArrayList list )
		{
			m_files = list;
		}

		// 引数: 物理構築用クラスインスタンス
		// 物理構築用Allocatorを取得する
		// 戻値: 無し
		public void SetAllocator( CAllocator aloc )
		{
			m_allocator = aloc;
		}

		// 引数: 無し
		// xmlファイルを閉じる。
		// 戻値: 成功：True, 失敗：False
		public bool Close()
		{
			bool ret = m_xmlBase.Close();
			return ret;
		}

		/// <summary>
		/// Update CPS Unit 
		/// </summary>
		/// <returns></returns>
		public bool Update()
		{
			bool ret = true;

			// Each step runs only after the previous one succeeds, and the first failure stops the
			// chain.
			ret = CheckCpsUnitNo();
			if(ret)
				ret = SetExtentInfo();

			// Close is called before Save, so Save depends on the document still being held after
			// Close.
			if(ret)
				ret = Close();
			
			if(ret)
				ret = Save();

			return ret;
		}

		/// <summary>
		/// Save XML DOM to File
		/// </summary>
		/// <returns></returns>
		public bool Save()
		{
			bool bRet = false;

			bRet = m_xmlBase.Save();

			return bRet;
		}

		private bool Init()
		{
			bool ret = true;

			return ret;
		}

		#region Find Methods

		/// <summary>
		/// Find Name Attribute of specified node
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private XmlAttribute FindFileNameAttr(XmlNode node)
		{
			XmlAttribute	tmpAttr = null;
			XmlAttributeCollection tmpAttrs = null;

			tmpAttr = null;
			tmpAttrs = node.Attributes;
			for ( int i = 0; i < tmpAttrs.Count; i++ )
			{
				tmpAttr = tmpAttrs[i];
				if ( XmlNodeType.Attribute != tmpAttr.NodeType )
				{
					continue;
				}
				// Unlike the base finder, this match ignores case.
				if ( 0 == String.Compare( tmpAttr.LocalName, "Name", true ) )
				{
					return tmpAttr;
				}
			}
			return null;
		}

		/// <summary>
		/// 指定したFile要素の、子要素であるExtent要素をすべて削除する
		/// </summary>
		/// <param name="fileNode"></param>
		/// <returns></returns>
		private bool DeleteFileExtentElement(XmlNode fileNode)
		{
			XmlNode tmpExtent = null;

			// The search restarts after each removal because deleting changes the child list.
			tmpExtent = m_xmlBase.FindElement( fileNode, "Extent" );
			while ( null != tmpExtent )
			{
				if(!m_xmlBase.DeleteChildElement( fileNode, tmpExtent ))
					return false;
				tmpExtent = m_xmlBase.FindElement( fileNode, "Extent" );
			}
			return true;
		}

		/// <summary>
		/// Find File that is named from File List
		/// </summary>
		/// <param name="name"></param>
		/// <param name="back"></param>
		/// <returns></returns>
		private CAllocationFile FindFile(string name, bool back)
		{
			CBaseFile tmp = null;
			CAllocationFile tmpFile = null;
			CAllocationDirectory tmpDir = null;

			for(int i = 0; i<m_files.Count; i++)
			{
				tmp = m_files[i] as CBaseFile;
				// FileType 2 is the file kind cast to CAllocationFile; the name is compared
				// ignoring case.
				if((2 == tmp.FileType)
					&&(0 == String.Compare(tmp.FileName, name, true)))
				{
					tmpFile = tmp as CAllocationFile;
					tmpDir = tmpFile.ParentDir as CAllocationDirectory;
					// Of files with the same name, only one in an AACS directory whose backup flag
					// matches back is returned.
					if(tmpDir.IsAACSDirectory && ( tmpDir.IsBackUpDirectory == back ))
						return tmpFile;
				}
			}
			return null;
		}

		/// <summary>
		/// Convert LBN Address into LSN Address, that parameter is true LBN Number
		/// </summary>
		/// <param name="nLBN"></param>
		/// <returns></returns>
		private uint LBN2LSN(uint nLBN)
		{
			// A fixed offset of 288 sectors; for example LBN 10 becomes LSN 298.
			uint LSN = nLBN + 288;
			return LSN;
		}

		#endregion


	}
}
