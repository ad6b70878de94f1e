/*
 * Builds a DWDefinition XML tree from a DW object and saves it. AddDW checks and writes the parts
 * in a fixed order: the root with Version, namespace and schema location, then Source with its
 * file lists and settings, then the optional BD_Destination, SONY_Destination and CP_Info, and
 * finally CMF_Info. A failed check returns false at once, after any elements already handed to the
 * shared builder. WriteDW saves that builder's tree, so AddDW must run first on the same instance.
 */
using System;
using System.Collections;

using QuareTor.Xml;

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// DW XML出力クラスです。
	/// </summary>
	public class DWWriter
	{
		private BdAuthoringAccessXml access;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DWWriter()
		{
			this.access = new BdAuthoringAccessXml();
		}
		
		/// <summary>
		/// DWクラスを出力用に設定します。
		/// </summary>
		/// <param name='dw'>出力するDWクラス</param>
		/// <returns>出力に成功した場合はtrue、失敗した場合はfalse</returns>
		public bool AddDW(DW dw)
		{
			bool returnValue = false;
			
			// Source, Version and CmfInfo are required before anything is built; CpInfo and both
			// destinations may be null and are then left out.
			if( null == dw.GetSource()
				|| null == dw.GetVersion()
				|| null == dw.GetCmfInfo())
			{
				return false;
			}

			// namespaceを設定
			access.AddNamespaceInfo( "xsi", "http://www.w3.org/2001/XMLSchema-instance" );

			DbNode dbNode;

			// XmlInfo is filled field by field without new, which C# allows only for a struct once
			// every field is assigned.
			XmlInfo xmlInfo;
			xmlInfo.isQualifiedAttribute = false;	// 属性をQualified属性として出力しない
			xmlInfo.isQualifiedElement = true;		// 要素をQualified属性として出力する
			xmlInfo.xmlNamespaceInfo.xmlNamespaceURI = null;	// デフォルそネームスペースは指定しない
			xmlInfo.xmlNamespaceInfo.xmlPrefix = null;	// プレフィックスは指定しない
			access.SetXmlInfo( xmlInfo );

			// DW定義要素検索
			DbNode dwDefNode = access.SearchElement( null, "DWDefinition", null, null, null, true );

			// 出力するXMLファイルにDW定義要素が存在しなければ、
			if( null == dwDefNode )
			{
				// 定義要素を出力
				dbNode = access.CreateElement( "DWDefinition" );
				dwDefNode = access.AddElement( dbNode, null );

				// Versionを出力
				dwDefNode.SetAttributeText( "Version", dw.GetVersion() );

				access.SetNamespaceDeclare( dwDefNode );

				access.SetSchemaLocation( dw.GetSchemaLocation(), dwDefNode );

				// Source要素を出力
				dbNode = access.CreateElement( "Source" );
				DbNode SourceNode = access.AddElement( dbNode, dwDefNode );

				Source source = dw.GetSource();
				System.Collections.ArrayList imageFileArray = source.GetImageFile();
				System.Collections.ArrayList cptblArray = source.GetCptbl();
				System.Collections.ArrayList ucdArray = source.GetUcd();
				System.Collections.ArrayList sktblArray = source.GetSktbl();
				// Each list may hold zero to two entries; three or more fails, and an empty list
				// writes no element of that kind. Source's Device starts as HDD, so it is null
				// only after SetDevice(null).
				if( 2 < imageFileArray.Count
				 || 2 < cptblArray.Count
				 || 2 < ucdArray.Count
				 || 2 < sktblArray.Count
				 || null == source.GetIgOutputDirectory()
				 || null == source.GetDevice() )
				{
					// 必須項目が未設定のため、エラー
					return false;
				}

				// ImageFileを出力
				foreach(ImageFile imageFile in imageFileArray)
				{
					// Layer must be "0" or "1". A layer never set is null, which differs from both
					// strings, so the entry fails. Example: with Layer "1" the second test is
					// false and the entry is written. CPTBL, UCD, SKTBL and Name use the same
					// test.
					if( null == imageFile.GetImageFile()
						|| (("0" != imageFile.GetLayer())
						&& ("1" != imageFile.GetLayer())) )
					{
						// 必須項目が未設定のため、エラー
						return false;
					}
					DbNode imageFileNode = access.AddTextElement( "ImageFile", imageFile.GetImageFile(), SourceNode );
					imageFileNode.SetAttributeText( "Layer", imageFile.GetLayer() );
				}

				// Cptblを出力
				foreach(Cptbl cptbl in cptblArray)
				{
					if( null == cptbl.GetCptbl()
						|| (("0" != cptbl.GetLayer())
						&& ("1" != cptbl.GetLayer()))
						)
					{
						// 必須項目が未設定のため、エラー
						return false;
					}
					DbNode cptblNode = access.AddTextElement( "CPTBL", cptbl.GetCptbl(), SourceNode );
					cptblNode.SetAttributeText( "Layer", cptbl.GetLayer() );
				}

				// Ucdを出力
				foreach(Ucd ucd in ucdArray)
				{
					if( null == ucd.GetUcd()
						|| (("0" != ucd.GetLayer())
						&& ("1" != ucd.GetLayer()))
						)
					{
						// 必須項目が未設定のため、エラー
						return false;
					}
					DbNode ucdNode = access.AddTextElement( "UCD", ucd.GetUcd(), SourceNode );
					ucdNode.SetAttributeText( "Layer", ucd.GetLayer() );
				}

				// Sktblを出力
				foreach(Sktbl sktbl in sktblArray)
				{
					if( null == sktbl.GetSktbl()
						|| (("0" != sktbl.GetLayer())
						&& ("1" != sktbl.GetLayer()))
						)
					{
						// 必須項目が未設定のため、エラー
						return false;
					}
					DbNode sktblNode = access.AddTextElement( "SKTBL", sktbl.GetSktbl(), SourceNode );
					sktblNode.SetAttributeText( "Layer", sktbl.GetLayer() );
				}

				// FAIを出力
				if( null != source.GetFAI() && "" != source.GetFAI() )
				{
					// FAI is left out when null or empty. AACS1 and AACS2 are left out only when
					// null, so an empty string still gives an empty element.
					access.AddTextElement( "FAI", source.GetFAI(), SourceNode );
				}

				// AACS1を出力
				if( null != source.GetAACS1())
				{
					access.AddTextElement( "AACS1", source.GetAACS1(), SourceNode );
				}

				// AACS2を出力
				if( null != source.GetAACS2())
				{
					access.AddTextElement( "AACS2", source.GetAACS2(), SourceNode );
				}
				// IGOutputDirectoryを出力
				access.AddTextElement( "IGOutputDirectory", source.GetIgOutputDirectory(), SourceNode );

				// Deviceを出力
				access.AddTextElement( "Device", source.GetDevice(), SourceNode );


				// BD_Destination要素を出力
				BDDestination bdDestination = dw.GetBDDestination();
				// BD_Destination is optional; when present, DIR and Device are written as stored,
				// with Device being HDD unless it was changed.
				if(null != bdDestination)
				{
				dbNode = access.CreateElement( "BD_Destination" );
				DbNode BDDestinationNode = access.AddElement( dbNode, dwDefNode );

				// DIRを出力
				access.AddTextElement( "DIR", bdDestination.GetDir(), BDDestinationNode );

				// Deviceを出力
				access.AddTextElement( "Device", bdDestination.GetDevice(), BDDestinationNode );
				}


				// SONY_Destination要素を出力
				SonyDestination sonyDestination = dw.GetSonyDestination();
				if(null != sonyDestination)
				{
					dbNode = access.CreateElement( "SONY_Destination" );
					DbNode SonyDestinationNode = access.AddElement( dbNode, dwDefNode );

					// Nameを出力
					System.Collections.ArrayList nameArray = sonyDestination.GetName();
					// GetName returns the list itself, so callers can add entries past the limit
					// that SetName keeps; this repeats the two-entry check. The SONY_Destination
					// node is already added at this point.
					if( 2 < nameArray.Count || null == sonyDestination.GetDevice())
					{
						return false;
					}

					// Nameを出力
					foreach(Name name in nameArray)
					{
						if( null == name.GetName()
							|| (("0" != name.GetLayer())
							&& ("1" != name.GetLayer()))
							)
						{
							// 必須項目が未設定のため、エラー
							return false;
						}
						DbNode nameNode = access.AddTextElement( "Name", name.GetName(), SonyDestinationNode );
						nameNode.SetAttributeText( "Layer", name.GetLayer() );
					}

					// Deviceを出力
					access.AddTextElement( "Device", sonyDestination.GetDevice(), SonyDestinationNode );
				}

				// CP_Info要素を出力
				CpInfo cpInfo = dw.GetCpInfo();
				if(null != cpInfo)
				{
					// BCA_Flag and Region start as "00", while Version, Layer_Type and CP_Mode
					// start as null, so those three must be set.
					if( null == cpInfo.GetVersion()
						|| null == cpInfo.GetLayerType()
						|| null == cpInfo.GetBcaFlag()
						|| null == cpInfo.GetCpMode()
						|| null == cpInfo.GetRegion()
						)
					{
						// 必須項目が未設定のため、エラー
						return false;
					}

					dbNode = access.CreateElement( "CP_Info" );
					DbNode cpNode = access.AddElement( dbNode, dwDefNode );
				
					// versionを出力
					access.AddTextElement( "Version", cpInfo.GetVersion(), cpNode );
				
					// Layer_Typetを出力
					access.AddTextElement( "Layer_Type", cpInfo.GetLayerType(), cpNode );
				
					// BCA_Flagを出力
					access.AddTextElement( "BCA_Flag", cpInfo.GetBcaFlag(), cpNode );
				
					// CP_Modeを出力
					access.AddTextElement( "CP_Mode", cpInfo.GetCpMode(), cpNode );
				
					// Regionを出力
					access.AddTextElement( "Region", cpInfo.GetRegion(), cpNode );

					// This does not settle the result; the CMF_Info step below sets it again or
					// returns false.
					returnValue = true;
				}

				// CMF_Info要素を出力
				CmfInfo cmfInfo = dw.GetCmfInfo();
				if( null != cmfInfo )
				{
					// Each flag turns true only in its setter, so all four CMF values must have
					// been set explicitly; an unset value would otherwise look like false.
					if( false == cmfInfo.IsBDRomCmfFlg()
						|| false == cmfInfo.IsSonyCmfFlg()
						|| false == cmfInfo.IsBdpFlg()
						|| false == cmfInfo.IsSkFlg()
					)
					{
						// 必須項目が未設定のため、エラー
						return false;
					}

					dbNode = access.CreateElement( "CMF_Info" );
					DbNode cmfNode = access.AddElement( dbNode, dwDefNode );
					
					// BDROM_CMFを出力
					access.AddValueElement( "BDROM_CMF", cmfInfo.GetBDRomCmf(), cmfNode );

					// SONY_CMFを出力
					access.AddValueElement( "SONY_CMF", cmfInfo.GetSonyCmf(), cmfNode );
					
					// BDPを出力
					access.AddValueElement( "BDP", cmfInfo.GetBdp(), cmfNode );
					
					// SKを出力
					access.AddValueElement( "SK", cmfInfo.GetSk(), cmfNode );

					returnValue = true;
				}
				else
				{
					return false;
				}
			}
			// Stays false when DWDefinition already exists in the builder, in which case nothing
			// is added.
			return returnValue;
		}

		/// <summary>
		/// DW XMLファイルを出力します。
		/// </summary>
		/// <param name='filePath'>出力ファイルパス</param>
		/// <returns>出力に成功した場合はtrue、失敗した場合はfalse</returns>
		public bool WriteDW(string filePath)
		{
			bool returnValue = false;

			returnValue = access.SaveXml( filePath );

			return returnValue;
		}
	}
}
