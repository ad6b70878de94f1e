/*
 * Serializes a CMFInfo object into an indented UTF-8 XML document with no BOM, whose root CMFInfo
 * element references the schema file BDCMFschema.xsd. Write calls the object's Validate method
 * first and moves on only if it returns true. WriteDocument then streams each section through an
 * XmlTextWriter into a temporary file, which is the target path with .tmp appended. The protected
 * Write methods each emit one element subtree, and the order of calls inside WriteDocument and
 * inside each method sets the element order of the output. After the writer is closed,
 * ConvertSmallUTF8String copies the temporary file line by line to the target, upper-casing the
 * encoding name and dropping the final line break, and then deletes the temporary file.
 */
namespace QuareTor.Xml.BDCMFMaker
{
    using System;
	using System.Xml;

	/// <summary>
	/// 内部で使用するXMLファイルライターのような働きをするクラス
	/// </summary>
	public class BDCMFWriter
	{	
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BDCMFWriter()
		{
		}
		//パブリックなメソッド

		//Writeメソッド
		public bool Write(string filePath,CMFInfo cmfInfoData)
		{
			// Returns true only when validation, XML generation and the final copy all succeed. A
			// failed validation writes no file at all.
			bool blnRes = false;

			//CMFInfoオブジェクトをXMLフォーマットに適合させるようにバリデートする
			blnRes = cmfInfoData.Validate();

			//CMFInfoオブジェクトバリデート成功したら、ドキュメント生成・出力
			if(blnRes==true)
			{
				// Exceptions thrown while the XML is built are not caught here or in
				// WriteDocument, so they reach the caller instead of turning into a false result.
				blnRes = WriteDocument(filePath,cmfInfoData);
			}

			return blnRes;
		}



		//プライベートなメソッド
		protected bool WriteDocument(string xmlPath,CMFInfo cmfInfoData)
		{
			bool blnRes = false;
			// Output goes to a side file first. For a target of out.xml the writer produces
			// out.xml.tmp, and only the converted copy ends up at out.xml.
			string xmlPath_tmp = "";

			System.Xml.XmlTextWriter writer = null;

			//まずは、一時ファイルに出力する
			xmlPath_tmp = xmlPath + ".tmp";

			try{
				//インスタンスを生成する
				//Encodingクラスで、UTF-8を選択し、UTF-8Encodingクラスの実体を渡すようにする
				//ただし、このコンストラクターを使用し、falseを渡すとUTF-8で出力する時に先頭に付くBOM記号が無くなる
				System.Text.UTF8Encoding encodeUTF8NoBOM = new System.Text.UTF8Encoding(false);
				// This XmlTextWriter constructor creates the file, or overwrites it if one already
				// exists at that path.
				writer = new System.Xml.XmlTextWriter(xmlPath_tmp,encodeUTF8NoBOM);
			

				//プロパティＩｎｄｅｎｔｉｎｇを指定した場合、
				//出力するＸＭＬが構文ごとに改行し、インデントされるように、
				//プロパティＦｏｒｍａｔｔｉｎｇにＦｏｒｍａｔｔｉｎｇ.Ｉｎｄｅｎｔを設定します。
				
				//ドキュメント生成
				writer.Formatting = System.Xml.Formatting.Indented;

				//XML宣言
				writer.WriteStartDocument();

		
				//ルートエレメント
				writer.WriteStartElement("CMFInfo");

				//schemaと対象関連付け
				writer.WriteAttributeString("xmlns:xsi", null,"http://www.w3.org/2001/XMLSchema-instance");
				// Binds the xsi prefix and names the schema with no target namespace, so the
				// output's elements carry no namespace.
				writer.WriteAttributeString("xsi:noNamespaceSchemaLocation", null,"BDCMFschema.xsd");


				//ドキュメント（General)
				this.WriteGeneralData(writer, cmfInfoData.General);

				//ドキュメント（DiscInfo)
				this.WriteDiscInfo(writer, cmfInfoData.DiscInfo);

				//ドキュメント(TitleInfo)
				this.WriteTitleInfo(writer, cmfInfoData.TitleInfo);

				//ドキュメント（ContentProctection)
				if(cmfInfoData.ContentProtection!=null)
				{
					// ContentProtection, ImageData and ProcessHistory are optional and are skipped
					// when null. General, DiscInfo and TitleInfo are always written.
					this.WriteContentProtection(writer, cmfInfoData.ContentProtection);
				}

				//ドキュメント（ImageData)
				if(cmfInfoData.ImageData!=null)
				{
					this.WriteImmageData(writer, cmfInfoData.ImageData);
				}
			
				//ドキュメント（ProcessHistory)
				if(cmfInfoData.ProcessHistory!=null)
				{
					this.WriteProcessHistory(writer, cmfInfoData.ProcessHistory);
				}

				Object wriStream = writer.BaseStream;
				// Closes the root CMFInfo element. WriteEndDocument then closes anything still
				// open and ends the document.
				writer.WriteEndElement();			/*ルートエレメント終了*/
				writer.WriteEndDocument();			

				//正常終了
				blnRes = true;
			}
			finally
			{
				if (writer!=null)
				{
					// Close flushes the buffered output and releases the temporary file. This must
					// happen before ConvertSmallUTF8String opens that file for reading.
					writer.Close();
				}
			}

			//正常終了なら、UTF8→UTF-8に変更し、書き込むファイルを作る。
			if(blnRes==true)
			{
				// Runs only after the finally block has closed the writer, because the conversion
				// reads the finished temporary file.
				blnRes = this.ConvertSmallUTF8String(xmlPath_tmp, xmlPath);
			}

			return blnRes;
		}

		//General要素生成
		protected void WriteGeneralData(System.Xml.XmlWriter writer, extGeneral generalData)
		{
			//ドキュメント（General)
			writer.WriteStartElement("General");

			// A null generalData still yields an empty General element, because the start and end
			// tags are written outside this check.
			if(generalData != null)
			{
				writer.WriteElementString("CMFVersion", generalData.CMFVersion);
				// ToString on an enum gives the member name, so CMFType values are written as V,
				// A, AX and so on.
				writer.WriteElementString("CMFType", generalData.CMFType.ToString());
				writer.WriteElementString("MasterID", generalData.MasterID);
				// ContentCategory is a value that cannot be null, so the separate Specified flag
				// decides whether the element appears at all.
				if(generalData.ContentCategorySpecified==true)
				{
					writer.WriteElementString("ContentCategory", generalData.GetStringOfGeneralContentCategory(generalData.ContentCategory));
				}
				if(generalData.CPS!=null)
				{
					writer.WriteStartElement("CPS");
					// CPS, BDBookRef, BDPlusBookRef and AACSBookRef are each written as an empty
					// element that carries only attributes, and only when the object is present.
					writer.WriteAttributeString("AACS", generalData.CPS.AACS.ToString());
					writer.WriteAttributeString("BDPlus", generalData.CPS.BDPlus.ToString());
					writer.WriteEndElement();
				}
				if(generalData.BDBookRef!=null)
				{
					writer.WriteStartElement("BDBookRef");
					writer.WriteAttributeString("Part1", generalData.BDBookRef.Part1);
					writer.WriteAttributeString("Part2", generalData.BDBookRef.Part2);
					writer.WriteAttributeString("Part3", generalData.BDBookRef.Part3);
					writer.WriteAttributeString("Hybrid", generalData.BDBookRef.Hybrid);
					writer.WriteEndElement();
				}
				if(generalData.BDPlusBookRef!=null)
				{
					writer.WriteStartElement("BDPlusBookRef");
					writer.WriteAttributeString("BDPlus", generalData.BDPlusBookRef.BDPlus.ToString());
					writer.WriteEndElement();
				}
				if(generalData.AACSBookRef!=null)
				{
					writer.WriteStartElement("AACSBookRef",null);
					writer.WriteAttributeString("Common", generalData.AACSBookRef.Common);
					writer.WriteAttributeString("Pre-recorded", generalData.AACSBookRef.Prerecorded);
					writer.WriteAttributeString("BDPre-recorded", generalData.AACSBookRef.BDPrerecorded);
					writer.WriteEndElement();
				}
				// Free-text Note elements are written only when the string is neither null nor
				// empty. The same rule applies to every Note and optional text in this class.
				if(generalData.Note!=null && generalData.Note!="")
				{
					writer.WriteElementString("Note", generalData.Note);
				}
			}
			writer.WriteEndElement();
		}
		
		//DiscInfo要素生成
		protected void WriteDiscInfo(System.Xml.XmlWriter writer, extDiscInfo discInfoData)
		{
			writer.WriteStartElement("DiscInfo");

				writer.WriteStartElement("DiscType",null);
				// DiscType and LayerInfo are written without null checks, so discInfoData and both
				// of these members must be set.
				writer.WriteAttributeString("GeneralType", discInfoData.GetStringOfDiscTypeGeneralType(discInfoData.DiscType.GeneralType));
				writer.WriteAttributeString("BDType", discInfoData.DiscType.BDType.ToString());
				writer.WriteAttributeString("HybridType", discInfoData.DiscType.GetStringOfDiscTypeHybridType(discInfoData.DiscType.HybridType));
				writer.WriteAttributeString("DiscSize", discInfoData.GetStringOfDiscTypeDiscSize(discInfoData.DiscType.DiscSize));
				writer.WriteEndElement();

				writer.WriteStartElement("LayerInfo",null);
				// XmlConvert formats numbers independently of the current culture, so the
				// attribute text does not change with locale settings.
				writer.WriteAttributeString("Total", System.Xml.XmlConvert.ToString(discInfoData.LayerInfo.Total));
				writer.WriteAttributeString("BD", System.Xml.XmlConvert.ToString(discInfoData.LayerInfo.BD));
				writer.WriteAttributeString("L0SectorSize", System.Xml.XmlConvert.ToString(discInfoData.LayerInfo.L0SectorSize));
				writer.WriteEndElement();

			// Picks the child element by the runtime type of Item. Anything that is not an
			// extBDInfo is cast to extBD9Info, so Item must be one of those two types.
			if(discInfoData.Item is extBDInfo)
			{
				this.WriteDiscInfoBDInfo(writer, (extBDInfo)discInfoData.Item);
			}
			else
			{
				this.WriteDiscInfoBD9Info(writer, (extBD9Info)discInfoData.Item);
			}

			if(discInfoData.Note!=null && discInfoData.Note!="")
			{
				writer.WriteElementString("Note", discInfoData.Note);
			}

			writer.WriteEndElement();
		}
		//DiscInfo内のBDInfo
		protected void WriteDiscInfoBDInfo(System.Xml.XmlWriter writer, extBDInfo BDInfoData)
		{
			writer.WriteStartElement("BDInfo");

				writer.WriteAttributeString("Density", BDInfoData.GetStringOfBDInfoDensity(BDInfoData.Density));
				writer.WriteAttributeString("ROM-Mark", BDInfoData.ROMMark.ToString());

				// BCAInfo is optional. Its four attributes are written together when present.
				if(BDInfoData.BCAInfo!=null)
				{
					writer.WriteStartElement("BCAInfo");
					writer.WriteAttributeString("BDI", BDInfoData.BCAInfo.BDI.ToString());
					writer.WriteAttributeString("PMSN", BDInfoData.BCAInfo.GetStringOfBCAInfoPMSN(BDInfoData.BCAInfo.PMSN));
					writer.WriteAttributeString("BCAID-SN", BDInfoData.BCAInfo.BCAIDSN.ToString());
					writer.WriteAttributeString("BCAID-UD", BDInfoData.BCAInfo.BCAIDUD.ToString());
					writer.WriteEndElement();
				}
			writer.WriteEndElement();
	}
		//DiscInfo内のBD9Info
		protected void WriteDiscInfoBD9Info(System.Xml.XmlWriter writer, extBD9Info BD9InfoData)
		{
			writer.WriteStartElement("BD9Info");
			// All three BD9Info attributes are written from their ToString form, with no optional
			// parts.
			writer.WriteAttributeString("TrackPath", BD9InfoData.TrackPath.ToString());
			writer.WriteAttributeString("ROM-Mark", BD9InfoData.ROMMark.ToString());
			writer.WriteAttributeString("BCA", BD9InfoData.BCA.ToString());
			writer.WriteEndElement();
		}

		//TitleInfo要素生成
		protected void WriteTitleInfo(System.Xml.XmlWriter writer, extTitleInfo titleInfoData)
		{
			writer.WriteStartElement("TitleInfo");

				if(titleInfoData.TitleName!=null && titleInfoData.TitleName!="")
				{
					writer.WriteElementString("TitleName", titleInfoData.TitleName);
				}
				if(titleInfoData.CopyrightNotice!=null && titleInfoData.CopyrightNotice!="")
				{
					writer.WriteElementString("CopyrightNotice", titleInfoData.CopyrightNotice);
				}
				if(titleInfoData.ContentInfo!=null)
				{
					writer.WriteStartElement("ContentInfo");
					writer.WriteAttributeString("BD-J", titleInfoData.ContentInfo.BDJ.ToString());
					writer.WriteAttributeString("BD-Live", titleInfoData.ContentInfo.BDLive.ToString());
					writer.WriteEndElement();
				}
				// Writes one PlayingTimeInfo element per array entry, in array order. Each entry
				// must be non-null, because its Codec and Duration are read directly.
				if(titleInfoData.PlayingTimeInfo!=null && titleInfoData.PlayingTimeInfo.Length>0)
				{
					extPlayingTimeInfo[] playingTimeInfoData = titleInfoData.PlayingTimeInfo;
					foreach(extPlayingTimeInfo playingTimeInfoData_curr in playingTimeInfoData)
					{
						writer.WriteStartElement("PlayingTimeInfo");
						writer.WriteAttributeString("Codec", playingTimeInfoData_curr.Codec);
						writer.WriteAttributeString("Duration", playingTimeInfoData_curr.Duration);
						writer.WriteEndElement();
					}
				}
				if(titleInfoData.Region!=null)
				{
					writer.WriteStartElement("Region");
					// Each region attribute is written only when its Specified flag is set. With
					// no flags set, an empty Region element is still written because Region is
					// non-null.
					if(titleInfoData.Region.ASpecified==true)
					{
						writer.WriteAttributeString("A", titleInfoData.Region.GetStringOfRegionValue(titleInfoData.Region.A));
					}
					if(titleInfoData.Region.BSpecified==true)
					{
						writer.WriteAttributeString("B", titleInfoData.Region.GetStringOfRegionValue(titleInfoData.Region.B));
					}
					if(titleInfoData.Region.CSpecified==true)
					{
						writer.WriteAttributeString("C", titleInfoData.Region.GetStringOfRegionValue(titleInfoData.Region.C));
					}
					writer.WriteEndElement();
				}
				if(titleInfoData.ContentOwnerNote!=null && titleInfoData.ContentOwnerNote!="")
				{
					writer.WriteElementString("ContentOwnerNote", titleInfoData.ContentOwnerNote);
				}
				if(titleInfoData.Note!=null && titleInfoData.Note!="")
				{
					writer.WriteElementString("Note", titleInfoData.Note);
				}
			writer.WriteEndElement();
		}
		
		//ContentProtection要素生成
		protected void WriteContentProtection(System.Xml.XmlWriter writer, extContentPro[] contentProtectionData)
		{
			// Each entry becomes its own ContentProtection element directly under the root, with
			// no wrapper element. An empty array writes nothing.
			if(contentProtectionData.Length>0)
			{
				foreach(extContentPro contentProtectionData_curr in contentProtectionData)
				{
					this.WriteContentProtectionData(writer, contentProtectionData_curr);
				}
			}
		}
		protected void WriteContentProtectionData(System.Xml.XmlWriter writer, extContentPro contentProtectionData)
		{
			writer.WriteStartElement("ContentProtection");

			writer.WriteAttributeString("CPType", contentProtectionData.CPType.ToString());
			
			if(contentProtectionData.Option!=null)
			{
				writer.WriteStartElement("Option");
				writer.WriteAttributeString("SK", contentProtectionData.Option.SK.ToString());
				writer.WriteAttributeString("SRM-DTCP", contentProtectionData.Option.SRMDTCP.ToString());
				writer.WriteAttributeString("SRM-HDCP", contentProtectionData.Option.SRMHDCP.ToString());
				writer.WriteEndElement();
			}
			
			if(contentProtectionData.Key!=null)
			{
				this.WriteContentProtectionKeyData(writer, contentProtectionData.Key);
			}
			// The AACSFileInfo wrapper is written only when at least one file is present, so an
			// empty array produces no empty wrapper.
			if(contentProtectionData.AACSFileInfo!=null && contentProtectionData.AACSFileInfo.Length>0)
			{
				writer.WriteStartElement("AACSFileInfo");
				foreach(extAACSFileInfoFile aacsFileInfoFile_curr in contentProtectionData.AACSFileInfo)
				{
					this.WriteContentProtectionAACSFileInfoFileData(writer, aacsFileInfoFile_curr);
					
				}
				writer.WriteEndElement();
			}
			if(contentProtectionData.ClipAVFileInfo!=null)
			{
				this.WriteContentProtectionClipAVFileInfoData(writer, contentProtectionData.ClipAVFileInfo);
			}
			writer.WriteEndElement();
		}
		protected void WriteContentProtectionKeyData(System.Xml.XmlWriter writer, extKey contentProtectionKeyData)
		{
			writer.WriteStartElement("Key");
			
			// BitConverter.ToString renders bytes as upper-case hex pairs joined by hyphens, so
			// the bytes 0x1A and 0x2B become 1A-2B. An empty but non-null array still produces a
			// KCD element with empty text.
			if(contentProtectionKeyData.KCD!=null && contentProtectionKeyData.KCD.Length>=0)
			{
				writer.WriteElementString("KCD", BitConverter.ToString(contentProtectionKeyData.KCD));
			}
			if(contentProtectionKeyData.VID!=null && contentProtectionKeyData.VID.Length>=0)
			{
				foreach(extVID VID_curr in contentProtectionKeyData.VID)
				{
					// A VID entry whose Value is null is skipped completely, so no VID element is
					// written for it. InserterID is added as an attribute only when present.
					if(VID_curr.Value!=null && VID_curr.Value.Length>=0)
					{
						writer.WriteStartElement("VID");
						
						if(VID_curr.InserterID!=null)
						{
							writer.WriteAttributeString("InserterID", BitConverter.ToString(VID_curr.InserterID));
						}
						writer.WriteString(BitConverter.ToString(VID_curr.Value));
						writer.WriteEndElement();
					}
				}
			}
			if(contentProtectionKeyData.Km!=null && contentProtectionKeyData.Km.Length>=0)
			{
				writer.WriteElementString("Km", BitConverter.ToString(contentProtectionKeyData.Km));
			}
			if(contentProtectionKeyData.Kmv!=null && contentProtectionKeyData.Kmv.Length>=0)
			{
				foreach(extKmv Kmv_curr in contentProtectionKeyData.Kmv)
				{
					writer.WriteStartElement("Kmv");
					// SKBNumber and VariantNumber are always written. The element's hex text is
					// added only when Value is non-null, so otherwise the Kmv element is empty.
					writer.WriteAttributeString("SKBNumber", System.Xml.XmlConvert.ToString(Kmv_curr.SKBNumber));
					writer.WriteAttributeString("VariantNumber", System.Xml.XmlConvert.ToString(Kmv_curr.VariantNumber));
					if(Kmv_curr.Value!=null)
					{
						writer.WriteString(BitConverter.ToString(Kmv_curr.Value));
					}
					writer.WriteEndElement();
				}
			}

			writer.WriteEndElement();
		}
		protected void WriteContentProtectionAACSFileInfoFileData(System.Xml.XmlWriter writer, extAACSFileInfoFile contentProtectionaacsFileInfoFileData)
		{
			writer.WriteStartElement("File");
			
			writer.WriteAttributeString("Type", contentProtectionaacsFileInfoFileData.Type.ToString());
			writer.WriteAttributeString("Name", contentProtectionaacsFileInfoFileData.GetStringOfAACSFileInfoFileName(contentProtectionaacsFileInfoFileData.Name));
			writer.WriteAttributeString("Size", System.Xml.XmlConvert.ToString(contentProtectionaacsFileInfoFileData.Size));
			writer.WriteAttributeString("Access", contentProtectionaacsFileInfoFileData.Access.ToString());
			writer.WriteStartElement("FileLocation");
			// FileLocation is nested inside File and must be non-null. Main and Duplicate are
			// always written, and Offset only when OffsetSpecified is true.
			writer.WriteAttributeString("Main", System.Xml.XmlConvert.ToString(contentProtectionaacsFileInfoFileData.FileLocation.Main));
			writer.WriteAttributeString("Duplicate", System.Xml.XmlConvert.ToString(contentProtectionaacsFileInfoFileData.FileLocation.Duplicate));
			if(contentProtectionaacsFileInfoFileData.FileLocation.OffsetSpecified == true)
			{
				writer.WriteAttributeString("Offset", System.Xml.XmlConvert.ToString(contentProtectionaacsFileInfoFileData.FileLocation.Offset));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		protected void WriteContentProtectionClipAVFileInfoData(System.Xml.XmlWriter writer, extClipAVFileInfo contentProtectionClipAVFileInfo)
		{
			writer.WriteStartElement("ClipAVFileInfo");

			// NumOfCPSUnit is written as it is stored and is not derived from the File array. Both
			// the File array and each file's Extent array are iterated without null checks, so
			// they must be non-null.
			writer.WriteElementString("NumOfCPSUnit", System.Xml.XmlConvert.ToString(contentProtectionClipAVFileInfo.NumOfCPSUnit));
			foreach(extClipAVFileInfoFile clipAVFileInfoFile_curr in contentProtectionClipAVFileInfo.File)
			{
				writer.WriteStartElement("File");
				writer.WriteAttributeString("Type", clipAVFileInfoFile_curr.Type.ToString());
				writer.WriteAttributeString("Name", clipAVFileInfoFile_curr.Name.ToString());
				writer.WriteAttributeString("Size", clipAVFileInfoFile_curr.Size.ToString());
				writer.WriteAttributeString("Access", clipAVFileInfoFile_curr.Access.ToString());
				// Inside each File, the attributes come first, then CPSUnitNo and Encryption as
				// child elements, then one Extent element per extent in array order.
				writer.WriteElementString("CPSUnitNo", System.Xml.XmlConvert.ToString(clipAVFileInfoFile_curr.CPSUnitNo));
				writer.WriteElementString("Encryption", clipAVFileInfoFile_curr.GetStringOfClipAVFileInfoFileEncryption(clipAVFileInfoFile_curr.Encryption));
				
				foreach(extExtent extent_curr in clipAVFileInfoFile_curr.Extent)
				{
					writer.WriteStartElement("Extent");
					writer.WriteAttributeString("Start", System.Xml.XmlConvert.ToString(extent_curr.Start));
					writer.WriteAttributeString("Size", System.Xml.XmlConvert.ToString(extent_curr.Size));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		//ImageData要素生成
		protected void WriteImmageData(System.Xml.XmlWriter writer, extImageData immageData)
		{
			writer.WriteStartElement("ImageData");

			// The File array is iterated without a null check, so an ImageData object must carry a
			// non-null File array, even if it is empty.
			foreach(extImageDataFile imageDataFile_curr in immageData.File)
			{
				writer.WriteStartElement("File");
				writer.WriteAttributeString("Type", imageDataFile_curr.Type.ToString());
				writer.WriteAttributeString("Name", imageDataFile_curr.GetStringOfImageDataFileName(imageDataFile_curr.Name));
				writer.WriteAttributeString("Size", System.Xml.XmlConvert.ToString(imageDataFile_curr.Size));
				// Access is optional and is written as a raw string. Type and Name are always
				// written.
				if(imageDataFile_curr.Access!=null && imageDataFile_curr.Access!="")
				{
					writer.WriteAttributeString("Access", imageDataFile_curr.Access);
				}
				// StartPSN is written as hyphenated hex whenever the array is non-null.
				if(imageDataFile_curr.StartPSN!=null && imageDataFile_curr.StartPSN.Length>=0)
				{
					writer.WriteElementString("StartPSN", BitConverter.ToString(imageDataFile_curr.StartPSN));
				}
				writer.WriteStartElement("HashValue");
				writer.WriteAttributeString("HashType", imageDataFile_curr.HashValue.GetStringOfHashHexBinaryHashType(imageDataFile_curr.HashValue.HashType));

				// Joins all strings in HashValue.Text with no separator, so the parts AB and CD
				// become ABCD. A null Text array would throw here.
				String hashStr = "";
				foreach(String hashText_curr in imageDataFile_curr.HashValue.Text)
				{
					hashStr += hashText_curr;
				}

				writer.WriteString(hashStr);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		//ProcessHistory要素生成
		protected void WriteProcessHistory(System.Xml.XmlWriter writer, extProcess[] processHistoryData)
		{
			// Unlike ContentProtection, the entries are wrapped in a single ProcessHistory
			// element. An empty array writes no wrapper, and null entries are skipped.
			if(processHistoryData.Length>0)
			{
				writer.WriteStartElement("ProcessHistory");

				foreach(extProcess processHistoryData_curr in processHistoryData)
				{
					if(processHistoryData_curr!=null)
					{
						writer.WriteStartElement("Process");

						writer.WriteAttributeString("CMFProcess", processHistoryData_curr.CMFProcess.ToString());
						// The s format writes the date and time as a sortable string, with a T
						// between them, no fractional seconds and no time-zone suffix.
						writer.WriteAttributeString("Created", System.Xml.XmlConvert.ToString(processHistoryData_curr.Created,"s"));

						writer.WriteStartElement("Facility");
						// Facility must be non-null. Its Name attribute is always written, and
						// Location only when it is non-empty.
						writer.WriteAttributeString("Name", processHistoryData_curr.Facility.Name);
						if(processHistoryData_curr.Facility.Location!=null && processHistoryData_curr.Facility.Location!="")
						{
							writer.WriteAttributeString("Location", processHistoryData_curr.Facility.Location);
						}
						writer.WriteEndElement();

						if(processHistoryData_curr.Operation!=null)
						{
							this.WriteProcessOperationData(writer, processHistoryData_curr.Operation);
						}
				
						// WriteProcessTool is called without a null check, so every non-null
						// process must carry a non-null Tool array. An empty array writes no Tool
						// elements.
						this.WriteProcessTool(writer, processHistoryData_curr.Tool);
				
						if(processHistoryData_curr.Note!=null && processHistoryData_curr.Note!="")
						{
							writer.WriteElementString("Note", processHistoryData_curr.Note);
						}
				
						writer.WriteEndElement();
					}
				}
			writer.WriteEndElement();
			}

		}
		protected void WriteProcessOperationData(System.Xml.XmlWriter writer, extOperation processOperationData)
		{
			writer.WriteStartElement("Operation");

			// WorkID and Operator are each optional. With neither set, an empty Operation element
			// is written.
			if(processOperationData.WorkID!=null && processOperationData.WorkID!="")
			{
				writer.WriteAttributeString("WorkID", processOperationData.WorkID);
			}
			if(processOperationData.Operator!=null && processOperationData.Operator!="")
			{
				writer.WriteAttributeString("Operator", processOperationData.Operator);
			}

			writer.WriteEndElement();
		}
		protected void WriteProcessTool(System.Xml.XmlWriter writer, extTool[] processToolData)
		{
			// Writes one Tool element per array entry, in array order, with Name and Version
			// always present.
			foreach(extTool processToolData_curr in processToolData)
			{
				writer.WriteStartElement("Tool");
				writer.WriteAttributeString("Name", processToolData_curr.Name);
				writer.WriteAttributeString("Version", processToolData_curr.Version);
				// The VenderUnique element is written whenever the object exists, even if both
				// Info1 and Info2 are empty, in which case it carries no attributes.
				if(processToolData_curr.VenderUnique!=null)
				{
					writer.WriteStartElement("VenderUnique");
					if(processToolData_curr.VenderUnique.Info1!=null && processToolData_curr.VenderUnique.Info1!="")
					{
						writer.WriteAttributeString("Info1", processToolData_curr.VenderUnique.Info1);
					}
					if(processToolData_curr.VenderUnique.Info2!=null && processToolData_curr.VenderUnique.Info2!="")
					{
						writer.WriteAttributeString("Info2", processToolData_curr.VenderUnique.Info2);
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}
		//ファイル編集（XML宣言のutf-8をUTF-8に変換し、最終行の改行を除去）
		private bool ConvertSmallUTF8String(string xmlPath_tmp, string xmlPath) 
		{
			try
			{
				// Removes any earlier output before copying. File.Delete does not throw when the
				// file is missing, so a first run proceeds normally.
				System.IO.File.Delete(xmlPath);

				// The temporary file is read as text line by line. ReadLine strips the line
				// terminators, and the loop then decides which terminators to write back.
				using(System.IO.StreamReader sr = new System.IO.StreamReader(xmlPath_tmp))
				{
					// File.CreateText writes UTF-8 without a BOM, so the BOM-less output of the
					// XmlTextWriter stays BOM-less in the final file.
					using( System.IO.StreamWriter sw = System.IO.File.CreateText(xmlPath))
					{
						string one_line;
						int currentCounter = 0;
						//読み込んだデータを出力
						while (null != (one_line=sr.ReadLine()))
						{
							// Only the first line, which holds the XML declaration, is changed.
							// For example, encoding="utf-8" becomes encoding="UTF-8". Indented
							// output puts the root element on a later line, so element content is
							// not touched.
							if(currentCounter==0)
							{
								one_line = one_line.Replace("utf-8", "UTF-8");
							}

							// Peek returns -1 when nothing is left to read, so the last line is
							// written without a terminator and the file does not end with a line
							// break. Every other line gets the StreamWriter's default newline.
							if(sr.Peek()==-1)
							{
								sw.Write(one_line);
							}
							else
							{
								sw.WriteLine(one_line);
			}
							currentCounter++;
		}
					}
				}
				// The temporary file is deleted only after both streams are disposed, because it
				// cannot be deleted while the reader still holds it open.
				System.IO.File.Delete(xmlPath_tmp);
	}
			catch (Exception)
			{
	// Any I/O failure returns false. The earlier output may already have been deleted, and the
	// .tmp file is left in place.
	return false;
}
			return true;
		}
	}
}
