/*
 * Builds a DLDefinition XML tree from a DLDefinition object and saves it to a file.
 * AddDLDefinition checks the required parts first. It then adds the root with its Version
 * attribute, namespace declaration and schema location, a DLXML_List holding three text children,
 * and a Transaction holding DW_process with two boolean values. WriteDLDefinition saves whatever
 * the shared builder holds, so AddDLDefinition has to run first on the same writer.
 */
using System;

using QuareTor.Xml;

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// DLDefinition XML出力クラスです。
	/// </summary>
	public class DLDefinitionWriter
	{
		/// <summary>
		/// Single builder shared by both methods, so the tree built by AddDLDefinition is the one
		/// WriteDLDefinition saves.
		/// </summary>
		private BdAuthoringAccessXml access;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DLDefinitionWriter()
		{
			this.access = new BdAuthoringAccessXml();
		}

		/// <summary>
		/// DLDefinitionクラスを出力用に設定します。
		/// </summary>
		/// <param name='dlDefinition'>出力するDLDefinitionクラス</param>
		/// <returns>出力に成功した場合はtrue、失敗した場合はfalse</returns>
		public bool AddDLDefinition(DLDefinition dlDefinition)
		{
			bool returnValue = false;

			// Checked before the builder is touched; dlDefinition itself must not be null, since
			// its getters are called directly.
			if( null == dlDefinition.GetDlXmlList()
				|| null == dlDefinition.GetTransaction()
				|| null == dlDefinition.GetVersion()
				|| null == dlDefinition.GetDlXmlList().GetIgDescriptorFile()
				|| null == dlDefinition.GetDlXmlList().GetDwDescriptorFile()
				|| null == dlDefinition.GetDlXmlList().GetBDCmfFile() )
			{
				return false;
			}

			// namespaceを設定
			access.AddNamespaceInfo( "xsi", "http://www.w3.org/2001/XMLSchema-instance" );

			DbNode dbNode;

			XmlInfo xmlInfo;
			xmlInfo.isQualifiedAttribute = false;	// 属性をQualified属性として出力しない
			xmlInfo.isQualifiedElement = true;		// 要素をQualified属性として出力する
			xmlInfo.xmlNamespaceInfo.xmlNamespaceURI = null;	// デフォルそネームスペースは指定しない
			xmlInfo.xmlNamespaceInfo.xmlPrefix = null;	// プレフィックスは指定しない
			access.SetXmlInfo( xmlInfo );

			// DLDefinition要素検索
			DbNode dlDefNode = access.SearchElement( null, "DLDefinition", null, null, null, true );

			// 出力するXMLファイルにDLDefinition要素が存在しなければ、
			if( null == dlDefNode )
			{
				// DLDefinition要素を出力
				dbNode = access.CreateElement( "DLDefinition" );
				dlDefNode = access.AddElement( dbNode, null );

				// Versionを出力
				dlDefNode.SetAttributeText( "Version", dlDefinition.GetVersion() );

				// Namespace declaration and schema location are attached only after the root
				// exists, because both calls take the root node.
				access.SetNamespaceDeclare( dlDefNode );

				access.SetSchemaLocation( dlDefinition.GetSchemaLocation(), dlDefNode );

				// DLXML_List要素を出力
				dbNode = access.CreateElement( "DLXML_List" );
				DbNode dlXmlListNode = access.AddElement( dbNode, dlDefNode );

				DlXmlList dlXmlList;
				dlXmlList = dlDefinition.GetDlXmlList();

				// IGDescriptorFileを出力
				access.AddTextElement( "IGDescriptorFile", dlXmlList.GetIgDescriptorFile(), dlXmlListNode );

				// DWDescriptorFileを出力
				access.AddTextElement( "DWDescriptorFile", dlXmlList.GetDwDescriptorFile(), dlXmlListNode );

				// BDCMFFileを出力
				access.AddTextElement( "BDCMFFile", dlXmlList.GetBDCmfFile(), dlXmlListNode );

				// Transaction要素を出力
				dbNode = access.CreateElement( "Transaction" );
				DbNode transactionNode = access.AddElement( dbNode, dlDefNode );

				Transaction transaction = dlDefinition.GetTransaction();

				// DW_process is required: with no DwProcess the method returns false, although
				// DLXML_List and Transaction have already been handed to the builder.
				if( null == transaction.GetDwProcess())
				{
					// 必須項目が未設定のため、エラー
					return false;
				}

				// DW_process要素を出力
				dbNode = access.CreateElement( "DW_process" );
				DbNode dwProcessNode = access.AddElement( dbNode, transactionNode );

				DwProcess dwProcess = transaction.GetDwProcess();
				// The flags tell an explicit false from a value never set. Example: calling only
				// SetDownloadProcess(false) passes the first test, but IsVerifyProcessFlg is still
				// false, so the method returns false.
				if( false == dwProcess.IsDownloadProcessFlg() || false == dwProcess.IsVerifyProcessFlg() )
				{
					// 必須項目が未設定のため、エラー
					return false;
				}

				// Download_processを出力
				access.AddValueElement( "Download_process", dwProcess.GetDownloadProcess(), dwProcessNode );

				// Verify_processを出力
				access.AddValueElement( "Verify_process", dwProcess.GetVerifyProcess(), dwProcessNode );

				// True only on this path; if the search found an existing DLDefinition element,
				// the block is skipped and false is returned without adding anything.
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// DLDefinition XMLファイルを出力します。
		/// </summary>
		/// <param name='filePath'>出力ファイルパス</param>
		/// <returns>出力に成功した場合はtrue、失敗した場合はfalse</returns>
		public bool WriteDLDefinition(string filePath)
		{
			bool returnValue = false;

			// Passes the result of SaveXml straight back.
			returnValue = access.SaveXml( filePath );

			return returnValue;
		}
	}
}
