using System;
using System.IO;
using System.Globalization;

using QuareTor.Xml;

using QuareTor.Objects.Asset;

using QuareTor.Common.Error;



namespace QuareTor.Library.BDNImport
{
	/// <summary>
	///	BdnReadDom
	/// </summary>
	public class BdnReadDom
	{
		#region PROPERTY

		/// <summary>
		/// Directory of the BDN file, with a trailing backslash added in Read. It is the base Uri
		/// for the FontFile attributes and the Graphic image names.
		/// </summary>
		private string				m_BDNfileDirectory;

		#endregion
		
		
		/// <summary>
		///	The import class that has called this class
		/// </summary>
		
		private BdnImport			m_parent		= null;

		/// <summary>
		///	The class that gives the BDN data
		/// </summary>
		private	BdnClass			m_bBdn			= new BdnClass();

		/// <summary>
		///	The class that gives the pointer that indicates the element
		/// </summary>
		private	DbNode				m_bDb			= new DbNode();

		/// <summary>
		///	The class that gives the pointer that indicates the element
		/// </summary>
		private	DbNode				m_currDBNode	= null;

		/// <summary>
		///	The class that gives XML-operations
		/// </summary>
		private BdAuthoringAccessXml	m_bAccXml		= null;
				
		/// <summary>
		///	The information of location at error
		/// </summary>
		private string				m_errLocationInf	= null;

		/// <summary>
		///	The detailed information of location at error
		/// </summary>
		private string				m_innerLocationInf	= null;

		/// <summary>
		/// construct
		/// </summary>
		/// <param name="parent">
		/// </param>
		public BdnReadDom(BdnImport parent)
		{
			// Read and the section readers call SetNumberOfTotalTransaction, IsCancel and
			// AddProgress on this parent, so it must not be null when Read runs.
			m_parent = parent;
		}

		/// <summary>
		/// Read the specific BDN
		/// </summary>
		/// <param name="strFile">
		///				The BDN-file path
		/// </param>
		/// <param name="bBdn">
		///				The class that gives the BDN-data
		/// </param>
		/// <returns>
		///				If it succeed return true
		/// </returns>
		public AuthAppResult Read(string strFile, ref BdnClass bBdn)
		{
			// Default failure result; each later step replaces it with its own result.
			AuthAppResult	ret	= new AuthAppResult(AuthAppResultCode.Error);

			// A missing or unreachable file is rejected before any XML is opened, and the XML
			// references are dropped so no state from this call is left behind.
			if(!  File.Exists(strFile))
			{
				m_bDb = null;
				m_bAccXml = null;
				ret.Code = AuthAppResultCode.FileNotFound;
				BdnError.ErrorOutput( ret.Code, strFile); //'%sファイルが存在しないか、アクセス権がありません
				return ret;
			}

			//BDNファイルが保存されているディレクトリを取得
			m_BDNfileDirectory = Path.GetDirectoryName(strFile);
			// Appending the separator makes Uri resolution treat the path as a directory. For
			// example, "C:\bdn\a.xml" gives "C:\bdn\", so "font.ttf" resolves to
			// "C:\bdn\font.ttf". Without the separator the last directory name would be replaced
			// instead.
			m_BDNfileDirectory = m_BDNfileDirectory.Insert(m_BDNfileDirectory.Length, "\\");

			// initRead fills this with the number of TextRegion children plus Event children. That
			// is the number of AddProgress calls made when every region and event is read.
			uint numberOfTransaction = 0;	//number of transaction


			//make initial parameter
			if(!  (ret = initRead(strFile, ref numberOfTransaction)).IsResultSuccess)
			{
				m_bDb = null;
				m_bAccXml = null;
				return ret;
			}

			//progress bar
			m_parent.SetNumberOfTotalTransaction("Parsing xml file...", numberOfTransaction);

			//Read BDN File
			ret = Parse();
			// Only genuine failures get the generic DOM-read code. Cancel keeps its own code. Some
			// failure paths in readNodeEvents set the cursor to null after printing their own
			// message, and this test keeps a second, generic message from being added on top.
			if(	!ret.IsResultSuccess && ret.Code != AuthAppResultCode.Cancel &&  m_currDBNode != null)
			{
				ret.Code = AuthAppResultCode.BdnInvalidInvalidDomRead;
				if(m_errLocationInf != null)
				{
					// The section and inner location are joined, for example "<Palettes>
					// <Palette>#2 <Entry>#5", so the message points at the element being read when
					// parsing stopped.
					string locationInf = m_errLocationInf + " " +m_innerLocationInf;
					BdnError.ErrorOutput( ret.Code, strFile, locationInf);	//%s字以下がBDNファイルとして解析できませんでした。 Location:(%s)
				}
				else
					BdnError.ErrorOutput( ret.Code, strFile); //%s字以下がBDNファイルとして解析できませんでした。
			}

			// The caller receives the object that was being filled even when parsing failed
			// part-way, so it may hold partly read data.
			bBdn = m_bBdn;
			// Releases the node and XML accessor references whatever the outcome. A later Read
			// builds fresh ones in initRead and readNodeBdnRoot.
			m_bDb = null;
			m_bAccXml = null;
			return ret;
		}


		/// <summary>
		/// Read all elements of the BDN file in order.
		/// </summary>
		/// <returns>
		/// </returns>
		private AuthAppResult Parse()
		{
			AuthAppResult	ret	= new AuthAppResult(AuthAppResultCode.Error);

			// The order of these calls matters: each reader continues from the node the previous
			// one stored in m_bDb, so a reader cannot be moved or skipped without changing where
			// the next one starts.
			try
			{
				//Get XML root element
				if(!  (ret = readNodeBdnRoot()).IsResultSuccess){
					return ret;
				}
				
				//Get Description element
				if(!  (ret = readNodeDescription()).IsResultSuccess)
				{
					return ret;
				}

				//Get Palettes element
				if(!  (ret = readNodePalettes()).IsResultSuccess)
				{
					return ret;
				}

				//Get Fonts element
				if(!  (ret = readNodeFonts()).IsResultSuccess)
				{
					return ret;
				}

				//Get TextRegions element
				if(!  (ret = readNodeTextRegions()).IsResultSuccess)
				{
					return ret;
				}

				//Get Effects element
				if(!  (ret = readNodeEffects()).IsResultSuccess)
				{
					return ret;
				}

				//Get Events element
				if(!  (ret = readNodeEvents()).IsResultSuccess)
				{
					return ret;
				}

			}
			catch
			{
				// Any exception thrown inside a section reader becomes a plain Error. Read then
				// adds the location message, provided the cursor is still set.
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			// Success is returned only after all seven readers have succeeded.
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Get the initial parameter.
		/// </summary>
		/// <param name="strFile">
		/// </param>
		/// <param name="numberOfTransaction">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult initRead(string strFile, ref uint numberOfTransaction)
		{
			// The result starts as Success; only an exception while opening or searching the XML
			// turns it into a parse error.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
			numberOfTransaction		= 0;

			try
			{
				// The accessor is built from the file path here. If the file is not well-formed
				// XML, the exception is caught below and reported as Bdn_ParseError.
				m_bAccXml			= new BdAuthoringAccessXml(strFile);

				DbNode rootElement	= m_bAccXml.GetRootElement();


				//Get the number of TextRegion element
				DbNode elementCurrent	= m_bAccXml.SearchElementByXpath("TextRegions", rootElement);

				if(elementCurrent != null)
				{
					// For example, 3 Region children and 120 Event children give a progress total
					// of 123. A missing section adds nothing.
					numberOfTransaction = numberOfTransaction + (uint)(elementCurrent.GetChildElementNum());
				}

				//Get the number of Event element
				elementCurrent = m_bAccXml.SearchElementByXpath("Events", rootElement);

				if(elementCurrent != null)
				{
					numberOfTransaction = numberOfTransaction + (uint)(elementCurrent.GetChildElementNum());
				}


			}
			catch
			{
				//The inputted BDN-file isn't an XML-file.
				ret.Code = AuthAppResultCode.Bdn_ParseError;
				BdnError.ErrorOutput(	ret.Code, strFile);	//%s字以下がBDNファイルとして解析できませんでした。
			}
			// numberOfTransaction stays 0 when an exception happens before either count is added.
			return ret;
		}
		

		/// <summary>
		/// Get the XML root element
		/// </summary>
		/// <returns>
		/// </returns>
		private AuthAppResult readNodeBdnRoot()
		{
			m_currDBNode = m_bDb;

			BdAuthoringAccessXml bAccXml = m_bAccXml;
			BdnClass bBdn = m_bBdn;

			
			string currNodeName = "";

			//Get the XML root
			m_currDBNode	= bAccXml.GetRootElement();

			//Get XML root name
			currNodeName	= m_currDBNode.GetElementName();

			//Get the BDN-file version
			currNodeName = m_currDBNode.GetAttributeText("Version");
			// The Version attribute is stored as found, without any check, and is null when
			// absent.
			bBdn.Version = currNodeName;
			

			// The root becomes the starting point, so readNodeDescription takes the root's first
			// child as Description.
			m_bDb = m_currDBNode;

			// The root reader has no failure path of its own; a problem here surfaces as an
			// exception caught in Parse.
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Get the Description element
		/// </summary>
		/// <returns></returns>
		private AuthAppResult readNodeDescription()
		{
		    AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
			// The cursor restarts at the root stored by readNodeBdnRoot.
			m_currDBNode = m_bDb;

			BdAuthoringAccessXml accXml = m_bAccXml;
			BdnClass bBdn = m_bBdn;


			string currNodeName = "";
			ulong timeCode	= 0;
			int iAttributeVal = 0;

			// The section label stays "<Description>" while the inner label is moved from child to
			// child, so failures name the child element.
			m_errLocationInf	= "<Description>";
			m_innerLocationInf	= null;
			///////////////////////////
			/*<Description>*/
			m_currDBNode = accXml.GetFirstChildElement(m_currDBNode);
			// Description must be the root's first child element; anything else is reported as a
			// missing Description.
			if(m_currDBNode == null)
			{
				ret.Code = AuthAppResultCode.BdnChildAttributeRequiredError;
				BdnError.ErrorOutput(ret.Code, "Description");	//"<%s>要素の子要素がありません
				return ret;
			}

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			if(currNodeName != "Description")
			{
				ret.Code = AuthAppResultCode.BdnDescriptionRequiredError;
				BdnError.ErrorOutput(ret.Code, "Description" );	//"<%s>要素がありません
				return ret;
			}

			///////////////////////////
			/*<Name>*/
			m_innerLocationInf = "<Name>";

			// Name must be Description's first child, and only its Title attribute is kept.
			m_currDBNode = accXml.GetFirstChildElement(m_currDBNode);
			if(m_currDBNode == null)
			{
				ret.Code = AuthAppResultCode.BdnDescriptionRequiredError;
				BdnError.ErrorOutput(ret.Code, "Name");	//"<%s>要素の子要素がありません
				return ret;
			}

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			if(currNodeName != "Name" )
			{
				ret.Code = AuthAppResultCode.BdnElementRequiredError;
				BdnError.ErrorOutput(ret.Code, "Name");	//"<%s>要素がありません
				return ret;
			}
            
			//Get element attribute
			currNodeName = m_currDBNode.GetAttributeText("Title");
			bBdn.Description.Name.Title = currNodeName;


			///////////////////////////
			/*<OtherData>*/
			m_innerLocationInf = "<OtherData>";
			///////////////////////////
			m_currDBNode = accXml.GetNextElement(m_currDBNode);

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			// OtherData is optional. When the next sibling is something else, the cursor steps
			// back so that the following GetNextElement lands on that same sibling again, which is
			// expected to be Language.
			if(currNodeName != "OtherData")
			{
				m_currDBNode = accXml.GetPreviousElement(m_currDBNode);
			}

			///////////////////////////
			/*<Language Code="eng"/>*/
			m_innerLocationInf = "<Language>";
			///////////////////////////
			m_currDBNode = accXml.GetNextElement(m_currDBNode);
			if(m_currDBNode == null)
			{
				ret.Code = AuthAppResultCode.BdnElementRequiredError;
				BdnError.ErrorOutput(ret.Code, "Language");	//"<%s>要素がありません
				return ret;
			}

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			if(currNodeName != "Language" )
			{
				ret.Code = AuthAppResultCode.BdnElementRequiredError;
				BdnError.ErrorOutput(ret.Code, "Language");	//"<%s>要素がありません
				return ret;
			}
			//Get element attribute
			currNodeName = m_currDBNode.GetAttributeText("Code");
			currNodeName = currNodeName.ToLower();
            // The code is lower-cased before the check, so "FRA" is tested as "fra". A code
            // CheckLanguageCode rejects is replaced by "eng" without any message.
            if (!bBdn.Description.CheckLanguageCode(currNodeName))
                bBdn.Description.LanguageCode = "eng";
            else
                bBdn.Description.LanguageCode = currNodeName;
			
			///////////////////////////
			/*<Format VideoFormat="1080p" FrameRate="23.976" DropFrame="false"/>*/
			m_innerLocationInf = "<Format>";
			///////////////////////////
			m_currDBNode = accXml.GetNextElement(m_currDBNode);
			// Format must come right after Language (or after OtherData).
			if(m_currDBNode == null)
			{
				ret.Code = AuthAppResultCode.BdnElementRequiredError;
				BdnError.ErrorOutput(ret.Code, "Format");	//"<%s>要素がありません
				return ret;
			}

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			if(currNodeName != "Format" )
			{
				ret.Code = AuthAppResultCode.BdnElementRequiredError;
				BdnError.ErrorOutput(ret.Code, "Format");	//"<%s>要素がありません
				return ret;
			}


			//Get element attribute
			currNodeName = m_currDBNode.GetAttributeText("VideoFormat");
		    // Only the exact lower- or upper-case spellings in the cases are accepted. For
		    // example, "1080i" gives VideoFormat 1080 with Interlace true. A missing attribute
		    // gets the required-attribute code, and any other text, such as "1080p50", gets
		    // BdnVideoFormatInvalid.
		    switch (currNodeName)
		    {
                case null:
		            //Illegal VideoFormat
		            ret.Code = AuthAppResultCode.BdnVideoFormatRequiredError;
		            BdnError.ErrorOutput(ret.Code, currNodeName); //<VideoFormat>の属性値が指定された値と一致しません "%s"
		            return ret;
		        case "480i":case "480I":
		            bBdn.Description.Format.VideoFormat = 480;
		            bBdn.Description.Format.Interlace = true;
		            break;
		        case "480p":case "480P":
		            bBdn.Description.Format.VideoFormat = 480;
		            bBdn.Description.Format.Interlace = false;
		            break;
		        case "576i":case "576I":
		            bBdn.Description.Format.VideoFormat = 576;
		            bBdn.Description.Format.Interlace = true;
		            break;
		        case "720p":case "720P":
		            bBdn.Description.Format.VideoFormat = 720;
		            bBdn.Description.Format.Interlace = false;
		            break;
		        case "1080i":case "1080I":
		            bBdn.Description.Format.VideoFormat = 1080;
		            bBdn.Description.Format.Interlace = true;
		            break;
		        case "1080p":case "1080P":
		            bBdn.Description.Format.VideoFormat = 1080;
		            bBdn.Description.Format.Interlace = false;
		            break;
		        default:
                    //なし
                    ret.Code = AuthAppResultCode.BdnVideoFormatInvalid;
                    BdnError.ErrorOutput(ret.Code, currNodeName); //<VideoFormat>の属性が指定された値と一致しません "%s"
                    return ret;
            }

			//DropFrame
			currNodeName = m_currDBNode.GetAttributeText("DropFrame");
			// Drop frame is on only for "true", "TRUE" or "1"; "True" or a missing attribute turns
			// it off.
			if(currNodeName == "true" || currNodeName == "TRUE" || currNodeName == "1")
			{
				bBdn.Description.Format.DropFrame = true;
			}
			else
			{
				bBdn.Description.Format.DropFrame = false;
			}

			//FrameRate
			currNodeName = m_currDBNode.GetAttributeText("FrameRate");
			TCFrameMode frameRate;
			// FrameRate must match one of these strings exactly; "29.970" or "30" is reported as
			// an invalid frame rate.
			switch (currNodeName)
			{
				case null:
					ret.Code = AuthAppResultCode.BdnElementRequiredError;
					BdnError.ErrorOutput(ret.Code, "FrameRate");
					return ret;
				case "23.976":
					frameRate = TCFrameMode.TC_Rate_23_976;
					break;
				case "24":
					frameRate = TCFrameMode.TC_Rate_24;
					break;
				case "25":
					frameRate = TCFrameMode.TC_Rate_25;
					break;
				case "29.97":
					frameRate = TCFrameMode.TC_Rate_29_97;
					break;
				case "59.94":
					frameRate = TCFrameMode.TC_Rate_59_94;
					break;
				case "50":
					frameRate = TCFrameMode.TC_Rate_50;
					break;
				default:
					ret.Code = AuthAppResultCode.BdnFramerateInvalid;
					BdnError.ErrorOutput(ret.Code, currNodeName);
					return ret;
			}

			//Drop frame is only allowed for the NTSC frame rates
			if(bBdn.Description.Format.DropFrame && currNodeName != "23.976" && currNodeName != "29.97" && currNodeName != "59.94")
			{
				// The mismatch is reported but parsing goes on, with drop frame switched off. For
				// example, FrameRate="25" with DropFrame="true" ends with DropFrame false.
				BdnError.ErrorOutput(AuthAppResultCode.BdnDropFrameReplace);
				bBdn.Description.Format.DropFrame = false;
			}
			// Frame rate and drop frame must be stored before the Events attributes below, because
			// GetPTS converts time codes with both.
			bBdn.Description.Format.FrameRate = frameRate;
                	
			///////////////////////////
			/*<Events>*/
			m_innerLocationInf = "<Events>";
			///////////////////////////

			m_currDBNode = accXml.GetNextElement(m_currDBNode);
			// This Events element is Description's child holding the timing summary; the event
			// list itself is a later sibling of Description, read by readNodeEvents.
			if(m_currDBNode == null)
			{
				ret.Code = AuthAppResultCode.BdnElementRequiredError;
				BdnError.ErrorOutput(ret.Code, "Events");	//"<%s>要素がありません
				return ret;
			}

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			if(currNodeName != "Events" )
			{
				ret.Code = AuthAppResultCode.BdnElementRequiredError;
				BdnError.ErrorOutput(ret.Code, "Events");	//"<%s>要素がありません
				return ret;
			}

			//EventType
			currNodeName = m_currDBNode.GetAttributeText("Type");
			// Type is required. Later readers compare it case-sensitively with "text" and
			// "graphic", except readNodeEvents, which lower-cases it first.
			if(currNodeName == null)
			{
				ret.Code = AuthAppResultCode.BdnAttributeRequiredError;
				BdnError.ErrorOutput(ret.Code,	"Type");	//<%s>属性の値が取得できません
				return ret;
			}
			// The stored type decides later whether Palettes, Fonts and TextRegions are required
			// and which effects are allowed.
			bBdn.Description.Events.Type = currNodeName;


			
			//CharacterCode
			if(bBdn.Description.Events.Type == "text")
			{
				// Text files need a CharacterCode from 1 to 7, which is cast to
				// TextSTCharactorCode. Graphic files skip it.
				if((ret = GetNumericAttributeValue("CharacterCode", ref iAttributeVal, 1, 7)).IsResultSuccess)
				{
					bBdn.Description.Events.CharactorCode = (TextSTCharactorCode)((byte)iAttributeVal);
				}
				else
				{
					return ret;
				}
			}

			//flush drop check
			ConvertTime convTime = new ConvertTime(bBdn.Description.Format.FrameRate);

			//FirstEventInTC
			currNodeName = m_currDBNode.GetAttributeText("FirstEventInTC");
			// The four summary time codes are optional. When present, each must be an 11-character
			// time code that GetPTS can convert, or the whole Description fails.
			if(  currNodeName != null)
			{
				if(! (ret = GetPTS("FirstEventInTC", currNodeName, ref timeCode)).IsResultSuccess)
				{
					return ret;
				}
				bBdn.Description.Events.FirstEventInTC = timeCode;
			}

			//LastEventOutTC
			currNodeName = m_currDBNode.GetAttributeText("LastEventOutTC");
			if(  currNodeName != null)
			{

				if(! (ret = GetPTS("LastEventOutTC", currNodeName, ref timeCode)).IsResultSuccess)
				{
					return ret;
				}
				bBdn.Description.Events.LastEventOutTC = timeCode;
			}

			//NumberofEvents,
			try
			{
				// NumberofEvents is optional, and any failure to read it as an int is ignored,
				// leaving the previous value in place.
				int NumOfEve = (int)(m_currDBNode.GetAttributeValue("NumberofEvents", typeof(int)));
				bBdn.Description.Events.NumberofEvents = NumOfEve;
			}
			catch{}
	  


			//ContentInTC
			currNodeName = m_currDBNode.GetAttributeText("ContentInTC");
			if(  currNodeName != null)
			{
				if(! (ret = GetPTS("ContentInTC", currNodeName, ref timeCode)).IsResultSuccess)
				{
					return ret;
				}
				bBdn.Description.Events.ContentInTC = timeCode;
			}

			//ContentOutTC
			currNodeName = m_currDBNode.GetAttributeText("ContentOutTC");
			if(  currNodeName != null)
			{
				if(! (ret = GetPTS("ContentOutTC", currNodeName, ref timeCode)).IsResultSuccess)
				{
					return ret;
				}
				bBdn.Description.Events.ContentOutTC = timeCode;
			}

			// The cursor climbs from Events back to Description, which becomes m_bDb, so the
			// Palettes reader looks at Description's next sibling.
			m_currDBNode = accXml.GetParentElement(m_currDBNode);
			m_bDb = m_currDBNode;

			// ret may still hold the result of the last GetPTS call, so its code is set
			// explicitly.
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// Get the Palettes element
		/// </summary>
		/// <returns>
		/// </returns>
		private AuthAppResult readNodePalettes()
		{
			// The result starts as Success because graphic files may omit Palettes entirely.
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.Success);
			
			m_currDBNode = m_bDb;

			BdAuthoringAccessXml accXml = m_bAccXml;
			BdnClass bBdn = m_bBdn;


			string currNodeName = "";

			m_errLocationInf	= "<Palettes>";
			m_innerLocationInf	= null;


			///////////////////////////
			/*<Palettes>*/
			m_currDBNode = accXml.GetNextElement(m_currDBNode);
			// Text files require a Palettes section directly after Description.
			if(m_currDBNode == null && (m_bBdn.Description.Events.Type == "text"))
			{
				ret.Code = AuthAppResultCode.BdnPalettesRequiredError;
				BdnError.ErrorOutput(ret.Code);	//"<%s>要素がありません
				return ret;
			}

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			// For graphic files a different element is not an error. The cursor steps back and
			// m_bDb is left at Description, so the Fonts reader examines the same sibling.
			if(currNodeName != "Palettes" )
			{
				if(m_bBdn.Description.Events.Type == "text")
				{
					ret.Code = AuthAppResultCode.BdnPalettesRequiredError;
					BdnError.ErrorOutput(ret.Code);	//"<%s>要素がありません
					return ret;
				}
				else
				{
					// Returning Success here leaves m_bDb unchanged, so the next reader starts
					// from the same node.
					m_currDBNode = accXml.GetPreviousElement(m_currDBNode);

					return ret;
				}
			}
			// A Palettes element that is present must contain at least one Palette, whatever the
			// event type.
			int numOfPaletteElements = m_currDBNode.GetChildElementNum();


			///////////////////////////
			/*<Palette PaletteID="123" ColorMode="...">*/
			///////////////////////////
			if(numOfPaletteElements == 0)
			{
				ret.Code = AuthAppResultCode.BdnElementRequiredError;
				BdnError.ErrorOutput(ret.Code,	"Palette");	//"<%s>要素の子要素がありません
				return ret;
			}


			/* Get <Palettes><Palette> element*/
			
			m_currDBNode =  accXml.GetFirstChildElement(m_currDBNode);


			///////////////////////////
			/*<Entry Index="0" Y_R="0" Cb_G="0" Cr_B="0" T_A="0">*/
			///////////////////////////
			string currPaletteID	= null;

			// The loop walks Palette siblings and stops early on cancel or failure.
			for(int i = 0; i < numOfPaletteElements && ret.IsResultSuccess; i++)
			{
				// The location is counted from 1, so the second Palette is "<Palette>#2".
				m_innerLocationInf = String.Format("<Palette>#{0}", (i+1));

				//Operation cancelled
				if(m_parent.IsCancel())
				{
					ret.Code = AuthAppResultCode.Cancel;
					break;
				}

				BdnPalette palette = new BdnPalette();


				//Get the PaletteID attribute
				currPaletteID = m_currDBNode.GetAttributeText("PaletteID");
				// PaletteID is kept as text and becomes the key passed to AddPalette below.
				if(currPaletteID == null)
				{
					ret.Code = AuthAppResultCode.BdnElementRequiredError;
					BdnError.ErrorOutput(ret.Code,	"PaletteID");	//"<%s>属性の値が取得できません
					return ret;
				}


				//Get the ColorMode attribute
				currNodeName = m_currDBNode.GetAttributeText("ColorMode");
				if(currNodeName == null)
				{
					ret.Code = AuthAppResultCode.BdnElementRequiredError;
					BdnError.ErrorOutput(ret.Code,	"ColorMode");	//"<%s>属性の値が取得できません
					return ret;
				}
				palette.ColorMode = currNodeName;

				

				//Get the Entry element that elements under the this element
				int numOfPaletteEntryElements	= m_currDBNode.GetChildElementNum();
				
				// A Palette with no Entry children is rejected.
				if(numOfPaletteEntryElements == 0)
				{
					ret.Code = AuthAppResultCode.BdnAttributeRequiredError;
					BdnError.ErrorOutput(ret.Code,	"Palette Entry");	//"<%s>属性の値が取得できません
					return ret;
				}


				//<Palette> element
				m_currDBNode =  accXml.GetFirstChildElement(m_currDBNode);


				//<Entry> element
				string currLocationInf = m_innerLocationInf;

				// The cursor moves between Entry siblings but not past the last one, so
				// GetParentElement afterwards returns this Palette.
				for(int j = 0; j < numOfPaletteEntryElements && ret.IsResultSuccess; j++)
				{
					// For example, "<Palette>#2 <Entry>#5" names the fifth Entry of the second
					// Palette.
					m_innerLocationInf = String.Format("{0} <Entry>#{1}", currLocationInf,j+1);

					currNodeName = m_currDBNode.GetElementName();

					BdnPaletteEntry entry = new BdnPaletteEntry();
					byte Idx = 0;

					// readPaletteEntry reads the Entry under the cursor, and addEntry then checks
					// the entry against the event type before it is stored at the Index read from
					// it.
					if((ret = readPaletteEntry( entry, ref Idx)).IsResultSuccess)
					{	
						if((ret = palette.addEntry(entry, Idx, m_bBdn.Description.Events.Type)).IsResultSuccess)
						{
							// Advancing only between entries keeps the cursor on an Entry node
							// when the loop ends.
							if(j != numOfPaletteEntryElements -1)
							{
								m_currDBNode =  accXml.GetNextElement(m_currDBNode);
							}
						}
						else
							return ret;
					}
					else
						return ret;


				}


				//Add to paletteData
				if(ret.IsResultSuccess)
				{
					// The finished palette is added under its PaletteID, and a rejected add ends
					// the section with that result.
					if(!  (ret = bBdn.AddPalette(palette, currPaletteID)).IsResultSuccess)
					{
						return ret;
					}

					// The cursor climbs back to the Palette and then moves to the next one, except
					// after the last, so it ends on the last Palette.
					m_currDBNode =  accXml.GetParentElement(m_currDBNode);

					if(i != numOfPaletteElements -1)
					{
						m_currDBNode =  accXml.GetNextElement(m_currDBNode);
					}
				}
			}

			if(ret.IsResultSuccess)
			{
				// The parent of the last Palette is Palettes, which becomes the start point for
				// the Fonts reader.
				m_currDBNode =  accXml.GetParentElement(m_currDBNode);

				m_bDb = m_currDBNode;
			}

			return ret;
		}

		/// <summary>
		/// Get <Entry> data
		/// </summary>
		/// <param name="entry">
		/// </param>
		/// <param name="index">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult readPaletteEntry(BdnPaletteEntry entry, ref byte index)
		{
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.BdnInvalidValue);

			// Index must be 0 to 255. The call passes false, so a missing or unparsable Index
			// prints nothing inside the helper, but a range error is still printed there; then the
			// generic message below follows.
			int attributeVal = 0;
			
			//Get the Index attribute
			if((ret = GetNumericAttributeValue("Index", ref attributeVal, 0, 255, false)).IsResultSuccess)
			{
				index = (byte)attributeVal;
			}
			else
			{
				// This message carries only the result code, not the attribute name.
				BdnError.ErrorOutput(ret.Code);
				return ret;
			}		

			//Each color attribute may be written in either of two notations.

			//Get the R_Y/Y_R attribute
			if((ret = GetNumericAttributeValue("R_Y", ref attributeVal, 0, 255, false)).IsResultSuccess)
			{
				// Each colour component may come under either of two attribute names, and the
				// first name wins. For example, an Entry with only Y_R="16" fails the silent R_Y
				// lookup, then stores 16 in R_Y.
				entry.R_Y = (byte)attributeVal;
			}
			else if((ret = GetNumericAttributeValue("Y_R", ref attributeVal, 0, 255, false)).IsResultSuccess)
			{
				entry.R_Y = (byte) attributeVal;
			}
			else
			{
				BdnError.ErrorOutput(ret.Code);
				return ret;
			}

			//Get the G_Cr/Cb_G attribute
			if((ret = GetNumericAttributeValue("G_Cr", ref attributeVal, 0, 255, false)).IsResultSuccess)
			{
				// G_Cr or Cb_G both fill G_Cb, with G_Cr taking priority.
				entry.G_Cb = (byte)attributeVal;
			}
			else if((ret = GetNumericAttributeValue("Cb_G", ref attributeVal, 0, 255, false)).IsResultSuccess)
			{
				entry.G_Cb = (byte) attributeVal;
			}
			else
			{
				BdnError.ErrorOutput(ret.Code);
				return ret;
			}


			//Get the B_Cb/Cr_B attribute
			if((ret = GetNumericAttributeValue("B_Cb", ref attributeVal, 0, 255, false)).IsResultSuccess)
			{
				// B_Cb or Cr_B both fill B_Cr, with B_Cb taking priority.
				entry.B_Cr = (byte)attributeVal;
			}
			else if((ret = GetNumericAttributeValue("Cr_B", ref attributeVal, 0, 255, false)).IsResultSuccess)
			{
				entry.B_Cr = (byte) attributeVal;
			}
			else
			{
				BdnError.ErrorOutput(ret.Code);
				return ret;
			}

			//Get the A_T/T_A attribute
			if((ret = GetNumericAttributeValue("A_T", ref attributeVal, 0, 255, false)).IsResultSuccess)
			{
				// A_T or T_A both fill A_T. When neither name is present, the Entry fails with the
				// code from the second lookup.
				entry.A_T = (byte) attributeVal;
			}
			else if((ret = GetNumericAttributeValue("T_A", ref attributeVal, 0, 255, false)).IsResultSuccess)
			{
				entry.A_T = (byte) attributeVal;
			}
			else
			{
				BdnError.ErrorOutput(ret.Code);
				return ret;
			}
			
			// ret still holds the last lookup's result, so the code is set to Success explicitly.
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}


		/// <summary>
		/// Get the Fonts element
		/// </summary>
		/// <returns>
		/// </returns>
		private AuthAppResult readNodeFonts()
		{
			// The result starts as Success because graphic files may omit Fonts.
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.Success);


			m_currDBNode = m_bDb;

			BdAuthoringAccessXml accXml = m_bAccXml;
			BdnClass bBdn = m_bBdn;

			
			string currNodeName = "";


			m_errLocationInf	= "<Fonts>";
			m_innerLocationInf	= null;


			///////////////////////////
			/*<Fonts>*/
			///////////////////////////
			m_currDBNode = accXml.GetNextElement(m_currDBNode);
			// Text files need a Fonts section immediately after Palettes.
			if(m_currDBNode == null && (m_bBdn.Description.Events.Type == "text"))
			{
				ret.Code = AuthAppResultCode.BdnFontsRequiredError;
				BdnError.ErrorOutput(ret.Code);	//"<%s>要素がありません
				return ret;
			}

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			// As with Palettes, graphic files step back and return, leaving m_bDb where it was.
			if(currNodeName != "Fonts" )
			{
				if(m_bBdn.Description.Events.Type == "text")
				{
					ret.Code = AuthAppResultCode.BdnFontsRequiredError;
					BdnError.ErrorOutput(ret.Code);	//"<%s>要素がありません
					return ret;
				}
				else
				{
					m_currDBNode = accXml.GetPreviousElement(m_currDBNode);
					return ret;
				}
			}

			// Graphic files may carry a Fonts element, but its children are not read. m_bDb moves
			// to it so the TextRegions reader checks the element after it.
			if (m_bBdn.Description.Events.Type == "graphic")
			{
				m_bDb = m_currDBNode;
				return ret;
			}

			// A text file needs at least one Font child.
			int numOfFontElements = m_currDBNode.GetChildElementNum();
			
			if(numOfFontElements == 0)
			{
				ret.Code = AuthAppResultCode.BdnFontsRequiredError;
				BdnError.ErrorOutput(ret.Code);	//"<%s>要素がありません
				return ret;
			}
			///////////////////////////
			/*<Font FontID="0 - 254" FontFile="*/
			///////////////////////////
			m_currDBNode =  accXml.GetFirstChildElement(m_currDBNode);

			string currFontID		= null;
			
			// The loop stops on cancel or on a failed AddFont; in both cases m_bDb is left
			// unchanged.
			for(int i = 0; i < numOfFontElements && ret.IsResultSuccess; i++)
			{
				m_innerLocationInf = String.Format("<Font>#{0}", (i+1));

				//Operation cancelled
				if(m_parent.IsCancel())
				{
					ret.Code = AuthAppResultCode.Cancel;
					break;
				}

				//Get the FontID attribute
				currFontID = m_currDBNode.GetAttributeText("FontID");

				// FontID is kept as text and used as the key for AddFont. readFontInfo later looks
				// fonts up by a numeric FontID.
				if(currFontID == null)
				{
					ret.Code = AuthAppResultCode.BdnAttributeRequiredError;
					BdnError.ErrorOutput(ret.Code, "FontID" );	//"<%s>属性の値が取得できません
					return ret;
				}

				//Get the FontFile attribute
				currNodeName = m_currDBNode.GetAttributeText("FontFile");
				// FontFile is required, but the file's existence is not checked here.
				if(currNodeName == null)
				{
					ret.Code = AuthAppResultCode.BdnAttributeRequiredError;
					BdnError.ErrorOutput(ret.Code, "FontID");	//"<%s>属性の値が取得できません
					return ret;
				}
				
				//Add to FileData's list
				Uri currPath			= new Uri(m_BDNfileDirectory);
				Uri fontPath			= new Uri(currPath, currNodeName);

				// A failed add ends the loop with that result.
				if(!  (ret = bBdn.AddFont(fontPath.LocalPath, currFontID)).IsResultSuccess)
				{
					break;
				}

				// The cursor stays on the last Font so that GetParentElement returns Fonts.
				if(i != numOfFontElements -1)
				{
					m_currDBNode =  accXml.GetNextElement(m_currDBNode);
				}
			}

			if(ret.IsResultSuccess)
			{
				// Fonts becomes the start point for the TextRegions reader.
				m_currDBNode =  accXml.GetParentElement(m_currDBNode);
				m_bDb = m_currDBNode;
			}
			return ret;
		}

		/// <summary>
		/// Get the TextRegion element
		/// </summary>
		/// <returns>
		/// </returns>
		private AuthAppResult readNodeTextRegions()
		{
			// The result starts as Success because graphic files may omit TextRegions.
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.Success);
			
			m_currDBNode = m_bDb;

			BdAuthoringAccessXml bAccXml = m_bAccXml;
			BdnClass bBdn = m_bBdn;

			
			string currNodeName = "";


			m_errLocationInf	= "<TextRegions>";
			m_innerLocationInf	= null;


			///////////////////////////
			/*<TextRegions>*/
			///////////////////////////
			m_currDBNode = bAccXml.GetNextElement(m_currDBNode);
			// For text files a missing section is reported with its own code, but the return value
			// is a plain Error.
			if(m_currDBNode == null && (m_bBdn.Description.Events.Type == "text"))
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnTextSTRegionRequiredError);
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			if(currNodeName != "TextRegions" )
			{
				if(m_bBdn.Description.Events.Type == "text")
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnTextSTRegionRequiredError);
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				else
				{
					m_currDBNode = bAccXml.GetPreviousElement(m_currDBNode);
					return ret;
				}
			}

			// Graphic files may contain TextRegions, but it is skipped, and m_bDb moves to it so
			// Effects is looked for after it.
			if (m_bBdn.Description.Events.Type == "graphic")
			{
				m_bDb = m_currDBNode;
				return ret;
			}

			// A text file needs between 1 and 60 Region children.
			int numOfTextRegionsElements =  m_currDBNode.GetChildElementNum();

			///////////////////////////
			/*<Region RegionStyleID="0 - 59">*/
			///////////////////////////
			if(numOfTextRegionsElements == 0)
			{
				AuthAppResultCode code = AuthAppResultCode.BdnElementRequiredError;
				BdnError.ErrorOutput(code, "RegionCount");	//"<%s>属性の値が取得できません
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			// For example, 61 Region children are rejected before any of them is read.
			if(numOfTextRegionsElements > 60)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnRegionMaxOver);
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			// The cursor descends to the first Region; the loop below moves across Region
			// siblings.
			m_currDBNode = bAccXml.GetFirstChildElement(m_currDBNode);

			string currRegionStyleName	= null;

			// Each pass builds one TextSTRegionStyle from a Region and its children, then adds it
			// under its RegionStyleID.
			for(int i = 0; i < numOfTextRegionsElements && ret.IsResultSuccess; i++)
			{
				m_innerLocationInf = String.Format("<Region>#{0}",(i+1));

				//Operation cancelled
				if(m_parent.IsCancel())
				{
					ret.Code = AuthAppResultCode.Cancel;
					break;
				}

				// A new style object per Region keeps values from one region out of the next.
				TextSTRegionStyle region = new TextSTRegionStyle(0, "");

				//Get the RegionStyleID attribute
				currRegionStyleName = m_currDBNode.GetAttributeText("RegionStyleID");
				// RegionStyleID is kept as text and is the key for AddTextRegion; readText later
				// looks regions up by a number from 0 to 59.
				if(currRegionStyleName == null)
				{
					AuthAppResultCode code = AuthAppResultCode.BdnAttributeRequiredError;
					BdnError.ErrorOutput(code, "RegionStyleID");	//"<%s>属性の値が取得できません
					ret.Code = AuthAppResultCode.Error;
					break;
				}

				//Get the RegionStyle element that under the this element
				int numOfRegionStyleElements = m_currDBNode.GetChildElementNum();

				//TextRegion element's child element
				m_currDBNode =  bAccXml.GetFirstChildElement(m_currDBNode);

				// regionRC is filled by readRegionStyle and then bounds the TextBox values read by
				// readTextBox, so RegionStyle has to be read first.
				RegionRectStruct regionRC = new RegionRectStruct();
				TextBoxStruct textBox = new TextBoxStruct();

				string				currLocationInf	= m_innerLocationInf;

				//<RegionStyle>
				bool bRS_get = false;
				// These flags record which required children have been read. Each child also needs
				// the one before it, giving the order RegionStyle, TextBox, LineSpace, FontInfo,
				// then optional UserChangeableStyles.
				bool bTB_get = false;
				bool bLS_get = false;
				bool bFI_get = false;

				// Each child is dispatched by its name, and the loop ends at the first failed
				// child.
				for(int j = 0; j < numOfRegionStyleElements && ret.IsResultSuccess; j++)
				{
					// Names are lower-cased first, so "regionStyle" and "RegionStyle" are treated
					// the same.
					currNodeName = m_currDBNode.GetElementName().ToLower();

					if(string.Compare(currNodeName, "regionstyle") == 0)
					{
						//<RegionStyle RegionHorizontalPosition="0 - 1919" ...

						m_innerLocationInf = String.Format("{0} <RegionStyle>" , currLocationInf); 

						// The flag is set even if reading failed; the failed result ends the loop,
						// so the flag is not used further.
						ret = readRegionStyle( ref regionRC);

						bRS_get = true;
					}
					else if(string.Compare(currNodeName, "textbox") == 0)
					{
						//<TextBox TextBoxHorizontalPosition="0 - 1" TextBoxVerticalPosition="0 - 1" 
						//	TextBoxWidth="1 - 1920/1080 - TextBoxHorizontalPosition"
						//	TextBoxHeight="1 - 1080/1080 - TextBoxVerticalPosition" TextFlow="1 - 3"
						//	TextHorizontalAlignment="1 - 3" TextVerticalAlignment="1 - 3"/>

						if(! bRS_get)
						{
							// A TextBox that comes before any RegionStyle is an ordering error.
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "RegionStyle");	//"<%s>要素がありません
							ret.Code = AuthAppResultCode.Error;
							break;
						}

						m_innerLocationInf = String.Format("{0} <TextBox>" , currLocationInf); 

						// The region rectangle and text box are combined here with the video size.
						// An exception from SetRegionStyleRect is reported as out of range, with
						// its message.
						if((ret =readTextBox(regionRC, ref textBox)).IsResultSuccess)
						{
							try{
								// VideoWidth and VideoHeight come from the Format read in
								// readNodeDescription and are cast to ushort for this call.
								region.SetRegionStyleRect(regionRC, textBox, (ushort)m_bBdn.Description.Format.VideoWidth, (ushort)m_bBdn.Description.Format.VideoHeight);
							}
							catch (Exception e)
							{
								BdnError.ErrorOutput(AuthAppResultCode.BdnUserControlStyleOutOfRange, e.Message);
								ret.Code = AuthAppResultCode.Error;
								break;
							}
						}

						// Reaching this line with a failed readTextBox result still sets the flag,
						// but the loop condition then stops at the failure.
						bTB_get = true;

					}
					else if(string.Compare(currNodeName, "linespace") == 0)
					{
						//<LineSpace>

						if(! bTB_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "TextBox");	//"<%s>要素がありません
							ret.Code = AuthAppResultCode.Error;
							break;
						}

						m_innerLocationInf = String.Format("{0} <LineSpace>" , currLocationInf); 

						// The region's LineSpace may come only after TextBox.
						ret = readRegionLineSpace(region);

						bLS_get = true;

					}
					else if(string.Compare(currNodeName, "fontinfo") == 0)
					{
						//<FontInfo FontID="0 - 254" FontSize="8 - 144" FontStyle="0x00 - 0x07" 
						//	FontPaletteEntryID="0 - 254" FontOutlinePaletteEntryID="0 - 254" 
						//	FontOutlineThickness="1 - 3" />

						if(! bLS_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "LineSpace");	//"<%s>要素がありません
							ret.Code = AuthAppResultCode.Error;
							break;
						}

						m_innerLocationInf = String.Format("{0} <FontInfo>" , currLocationInf); 

						// FontInfo needs LineSpace first, and readFontInfo checks the FontID
						// against fonts already read by readNodeFonts.
						ret = readFontInfo(region);

						bFI_get = true;

					}
					else if(string.Compare(currNodeName, "userchangeablestyles") == 0)
					{
						if(! bFI_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "FontInfo");	//"<%s>要素がありません
							ret.Code = AuthAppResultCode.Error;
							break;
						}

						m_innerLocationInf = String.Format("{0} <UserChangeableStyles>" , currLocationInf); 

						// readUserChangeableStyles moves the cursor to the UserChangeableStyles
						// element itself when it succeeds, so GetParentElement after this loop
						// still reaches the Region.
						ret = readUserChangeableStyles(bAccXml, region);
					}
					else
					{
						// An unknown child is reported but not treated as an error, and reading
						// continues with the next sibling.
						BdnError.ErrorOutput(AuthAppResultCode.BdnUnknownElement,m_currDBNode.GetElementName());	//知らない要素名 "%s"
					}

					// Not moving past the last child keeps the cursor inside this Region, so
					// GetParentElement below returns the Region.
					if(j != numOfRegionStyleElements -1)
					{
						m_currDBNode =  bAccXml.GetNextElement(m_currDBNode);
					}

					if(ret.IsResultSuccess)
					{
						// After a successful child the location returns to the region level, so a
						// later failure is not attributed to the previous child.
						m_innerLocationInf = currLocationInf;
					}
				}
				
				if(ret.IsResultSuccess)
				{
					m_innerLocationInf	= String.Format("<Region>#{0}",(i+1));

					// RegionStyle, TextBox, LineSpace and FontInfo are all required; every missing
					// one gets its own message before the region fails.
					if(! bRS_get ||  !bTB_get ||  !bLS_get ||  !bFI_get)
					{
						if(! bRS_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "RegionStyle");	//"<%s>要素がありません
						}
						if(! bTB_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "TextBox");	//"<%s>要素がありません
						}
						if(! bLS_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "LineSpace");	//"<%s>要素がありません
						}
						if(! bFI_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "FontInfo");	//"<%s>要素がありません
						}
						// The cursor is reset to a known node before returning, so Read can add
						// the location message.
						m_currDBNode = m_bDb;

					
						ret.Code = AuthAppResultCode.Error;
						return ret;
					}

					// A rejected add, for example one BdnClass refuses for its RegionStyleID, ends
					// the loop with that result.
					if(!  (ret = bBdn.AddTextRegion(region, currRegionStyleName)).IsResultSuccess)
						break;

					// The cursor climbs to the Region and moves to the next one, except after the
					// last, leaving it on the last Region.
					m_currDBNode =  bAccXml.GetParentElement(m_currDBNode);

					if(i != numOfTextRegionsElements -1)
					{
						m_currDBNode =  bAccXml.GetNextElement(m_currDBNode);
					}

					// One progress step per region, matching the count made in initRead.
					m_parent.AddProgress();
				}
			}

			if(ret.IsResultSuccess)
			{
				// The parent of the last Region is TextRegions, which becomes the start point for
				// the Effects reader. This also replaces the m_bDb set by
				// readUserChangeableStyles.
				m_currDBNode =  bAccXml.GetParentElement(m_currDBNode);

				m_bDb = m_currDBNode;
			}


			return ret;
		}

		/// <summary>
		/// Get the <RegionStyle> element
		/// </summary>
		/// <param name="regionRC">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult readRegionStyle(ref RegionRectStruct regionRC)
		{
			// Attributes are read from the RegionStyle element under the shared cursor.
			AuthAppResult ret	= null;

			string currNodeStr	= null;

			// Positions must lie inside the frame. For a 1920x1080 format, the horizontal position
			// is 0..1919 and the vertical position is 0..1079.
			int num = 0;

			//Get the RegionPosition attribute
			//HPos

			if((ret = GetNumericAttributeValue("RegionHorizontalPosition",ref num, 0, m_bBdn.Description.Format.VideoWidth-1)).IsResultSuccess)
			{
				regionRC.HorizontalPos = (ushort)num;
			}
			else
			{
				return ret;
			}

			//VPos

			if ((ret = GetNumericAttributeValue("RegionVerticalPosition", ref num, 0, m_bBdn.Description.Format.VideoHeight-1)).IsResultSuccess)
			{
				regionRC.VerticalPos = (ushort)num;
			}
			else
			{
				return ret;
			}	

			//Width

			// 1920/1080 - HPos
			if((ret = GetNumericAttributeValue("RegionWidth", ref num, 1,m_bBdn.Description.Format.VideoWidth - regionRC.HorizontalPos)).IsResultSuccess)
			{
				// The width was limited to 1..VideoWidth-HorizontalPos, so the region cannot
				// extend past the right edge. For example, at position 100 in a 1920-wide frame
				// the width may be at most 1820.
				regionRC.Width = (ushort)num;
			}
			else
			{
				return ret;
			}

			//Height

			// 1080/1080 - VPos
			if((ret = GetNumericAttributeValue("RegionHeight", ref num, 1,m_bBdn.Description.Format.VideoHeight - regionRC.VerticalPos)).IsResultSuccess)
			{
				// The height is limited the same way, to 1..VideoHeight-VerticalPos.
				regionRC.Height = (ushort)num;
			}
			else
			{
				return ret;
			}

			//Get the RegionPaletteID attribute
			currNodeStr = m_currDBNode.GetAttributeText("RegionPaletteID");
			// RegionPaletteID is required and is handed to BdnClass as the palette for the text
			// dialog style; if it is refused, the region fails.
			if(currNodeStr != null)
			{
				if(! (ret = m_bBdn.SetTextDialogStylePalette(currNodeStr)).IsResultSuccess)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidRegionPaletteID, currNodeStr);	//変換できるデータが見つかりません
					return ret;
				}
			}

			else
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "RegionPaletteID");	//%sの属性がありません
				return new AuthAppResult(AuthAppResultCode.Error);
			}


			//Get the BackgroundPaletteEntryID attribute
			if((ret = GetNumericAttributeValue("BackgroundPaletteEntryID", ref num, 0, 254)).IsResultSuccess)
			{
				// The background entry must be 0..254 and also accepted by
				// IsValidTextPaletteEntryID, which is checked against palette data read earlier.
				if (! m_bBdn.IsValidTextPaletteEntryID((byte)num))
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidBackgroundPaletteEntryID, num);
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				regionRC.BackgroundPaletteEntryIDRef = (byte)num;
			}
			else
			{
				return ret;
			}

			// Every field of regionRC has been set when this point is reached.
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Get the <TextBox> element
		/// </summary>
		/// <param name="regionRC">
		/// </param>
		/// <param name="textBox">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult readTextBox(RegionRectStruct regionRC, ref TextBoxStruct textBox)
		{
			// Bounds here are relative to the region read just before, not to the frame.
			AuthAppResult ret	= null;

			// For example, in a region 1820 wide a text box at horizontal position 20 may be at
			// most 1800 wide.
			int num = 0;

			//Get the TextBoxPosition attribute
			//HPos

			if ((ret = GetNumericAttributeValue("TextBoxHorizontalPosition", ref num, 0, regionRC.Width - 1)).IsResultSuccess)
				{
					textBox.HorizontalPos = (ushort)num;
				}
				else
				{
					return ret;
				}


			//VPos
			if ((ret = GetNumericAttributeValue("TextBoxVerticalPosition",ref num, 0, regionRC.Height - 1)).IsResultSuccess)
				{
					textBox.VerticalPos = (ushort)num;
				}
				else
				{
					return ret;
				}

			//Width
			if ((ret = GetNumericAttributeValue("TextBoxWidth", ref num, 1, regionRC.Width - textBox.HorizontalPos)).IsResultSuccess)
			{
				// The maximum width is regionRC.Width minus the horizontal position already stored
				// in textBox, so the horizontal position must be read first.
				textBox.Width = (ushort)num;
			}
			else
			{
				return ret;
			}

			//Height
			if ((ret = GetNumericAttributeValue("TextBoxHeight", ref num, 1, regionRC.Height - textBox.VerticalPos)).IsResultSuccess)
			{
				textBox.Height = (ushort)num;
			}
			else
			{
				return ret;
			}

			//Get the TextFlow attribute
			if ((ret = GetNumericAttributeValue("TextFlow", ref num, 1, 3)).IsResultSuccess)
			{
				// TextFlow and both alignments must each be 1..3 and are cast straight to their
				// enum types.
				textBox.TextFlow = (TextFlowType)((byte)num);
			}
			else
			{
				return ret;
			}

			//Get the TextHorizontalAlignment attribute
				if ((ret = GetNumericAttributeValue("TextHorizontalAlignment", ref num, 1, 3)).IsResultSuccess)
				{
					textBox.HorizontalAlignment = (TextHorizontalAlignmentType)((byte)num);
				}
				else
				{
					return ret;
				}


			//Get the TextVerticalAlignment attribute
				if ((ret = GetNumericAttributeValue("TextVerticalAlignment", ref num, 1, 3)).IsResultSuccess)
				{
					textBox.VerticalAlignment = (TextVerticalAlignmentType)((byte)num);
				}
				else
				{
					return ret;
				}

			// Reaching the end means the last lookup succeeded, so its result is returned as
			// success.
			return ret;
		}

		/// <summary>
		/// Get the <LineSpace>element
		/// </summary>
		/// <param name="region">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult readRegionLineSpace(TextSTRegionStyle region)
		{
			// The region's line space is a single attribute in the range 0..255.
			AuthAppResult ret	= null;
			int		num = 0;

			//LineSpace
			if(!  (ret =GetNumericAttributeValue("LineSpace", ref num, 0, 255)).IsResultSuccess)
			{
				return ret;
			}
			// Stored only after the value is range checked.
			region.LineSpace = (byte) num;

			return ret;
		}

		/// <summary>
		/// Get the FontInfo element
		/// </summary>
		/// <param name="region">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult readFontInfo(TextSTRegionStyle region)
		{
			// FontInfo is read into a new FontStruct that is attached to the region only when
			// every attribute passes.
			string currNodeName	= null;
			int attributeVal = 0;
			int num = 0;
			AuthAppResult ret = null;

			//Get the FontID,
			FontStruct font = new FontStruct();

			if((ret = GetNumericAttributeValue("FontID", ref attributeVal, 0, 254)).IsResultSuccess)
			{
				// The FontID must refer to a font added by readNodeFonts; otherwise it is reported
				// with its value.
				if(m_bBdn.GetFontFileByFontID((byte)attributeVal) != null)
					font.FontIDRef = (byte) attributeVal;
				else
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnNotFoundRefFont, attributeVal);	//変換できるデータが見つかりません
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}
			else
				{
					return ret;
				}

			//Get the FontSize
			if ((ret = GetNumericAttributeValue("FontSize", ref attributeVal, 8, 144)).IsResultSuccess)
			{
				// FontSize must be 8..144.
				font.FontSize = (byte) attributeVal;
			}
			else
			{
				return ret;
			}

			//Get the FontStyle
			currNodeName = m_currDBNode.GetAttributeText("FontStyle");
			// FontStyle is required and goes through GetValOfHexString, so "0x05" and "5" both
			// give 5.
			if(currNodeName != null)
			{
			
				byte tmpFntStl = 0;
				if(! (ret = GetValOfHexString(currNodeName, ref tmpFntStl)).IsResultSuccess)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidFontStyle);	//不正な形式の文字列
					return ret;
				}
				
				// Only 0..7 is accepted before the cast to FontStyleType.
				if(tmpFntStl < 0 || tmpFntStl > 7)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnFontStyleOutOfRange);	//不正なフォントスタイル値
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				font.FontStyle = (FontStyleType)tmpFntStl;
			}
			else
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "FontStyle");	//%sの属性がありません
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			
			//Get the FontPaletteEntryID
			if((ret = GetNumericAttributeValue("FontPaletteEntryID", ref attributeVal, 0, 254)).IsResultSuccess)
			{
				// The fill and outline entries must each be 0..254 and accepted by
				// IsValidTextPaletteEntryID.
				if (! m_bBdn.IsValidTextPaletteEntryID((byte)attributeVal))
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidFontPaletteEntryID, attributeVal);	//変換できるデータが見つかりません
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				font.PaletteEntryIDRef = (byte)attributeVal;
			}
			else
			{
				return ret;
			}
			//Get the FontOutlinePaletteEntryID
			if((ret = GetNumericAttributeValue("FontOutlinePaletteEntryID", ref num, 0, 254)).IsResultSuccess)
			{
				// FontOutlinePaletteEntryID is range checked before its entry is checked against
				// the palette.
				if (! m_bBdn.IsValidTextPaletteEntryID((byte)num))
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "FontOutlinePaletteEntryID", num);	//変換できるデータが見つかりません
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				font.OutLinePaletteEntryIDRef = (byte)num;
			}
			else
			{
				return ret;
			}

			//Get the FontOutlineThickness
			currNodeName = m_currDBNode.GetAttributeText("FontOutlineThickness");
			// FontOutlineThickness is required, uses the same hex-or-decimal parser, and must be
			// 1..3.
			if(currNodeName != null)
			{
				byte tmpThick = 0;
				if(! (ret = GetValOfHexString(currNodeName, ref tmpThick)).IsResultSuccess)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidFontOutlineThickness);	//不正な形式の文字列
					return ret;
				}
				if(tmpThick < 1 || tmpThick > 3)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnFontOutlineThicknessOutOfRange);	//不正なアウトライン値
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				font.OutLineThickness = (OutlineTicknessType)tmpThick;
			}
			else
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "FontOutlineThickness");	//%sの属性がありません
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			//FontRef
			font.FontRef = new FontAsset(0, "", default(CodingType), true, "");

			// The font is attached only after every attribute above has passed, so a failed
			// FontInfo leaves region.Font unset.
			region.Font = font;
			return new AuthAppResult(AuthAppResultCode.Success);
		}



		/// <summary>
		/// Reads the UserChangeableStyle children of the UserChangeableStyles element under the
		/// cursor into region.UserControls. On success it leaves the cursor on that element and
		/// stores it in m_bDb.
		/// </summary>
		private AuthAppResult readUserChangeableStyles(BdAuthoringAccessXml ac, TextSTRegionStyle region)
		{
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.Success);
			string currNodeName	= "";
			int attributeVal	= 0;

			// The location prefix is saved so each style's message can append
			// "<UserChangeableStyle>#n" to it.
			string currLocationInf	= m_innerLocationInf;

			// Between 1 and 25 styles are allowed; for example, 26 children are rejected before
			// any is read.
			int numOfUserCS	= m_currDBNode.GetChildElementNum();

			if(numOfUserCS == 0)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "UserChangeableStyle");	//%sの要素がありません
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}
			if(numOfUserCS > 25)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnUserChangeableStyleMaxOver);	//'%d' ユーザ変更可能スタイルの最大数を超えました
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}
			// The cursor descends to the first UserChangeableStyle; the loop below moves across
			// siblings.
			m_currDBNode = ac.GetFirstChildElement(m_currDBNode);

			// The loop ends on cancel or on the first failed style.
			for(int i = 0; i < numOfUserCS && ret.IsResultSuccess; i++)
			{

				m_innerLocationInf = String.Format("{0} <UserChangeableStyle>#{1}" , currLocationInf, (i+1)); 

				//Operation cancelled
				if(m_parent.IsCancel())
				{
					ret.Code = AuthAppResultCode.Cancel;
					break;
				}

				TextSTUserControlStyle userControlStyle = new TextSTUserControlStyle(0, "");

				ac.GetLineNumber(m_currDBNode);

				//Get the UserStyleID attribute
				if((ret = GetNumericAttributeValue("UserStyleID", ref attributeVal, 0, 24)).IsResultSuccess)
				{
					// UserStyleID must be 0..24, and the first style must have ID 0.
					if(i == 0 && attributeVal != 0)
					{
						BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidUserStyleIDStartValue);
						ret.Code = AuthAppResultCode.Error;
						break;
					}
				}
				else
				{
					return ret;
				}
				// The ID is stored before the children are read; duplicates are checked only after
				// all four children are read.
				userControlStyle.UserStyleID = (byte) attributeVal;

				//Get the UserChangeableStyle element that under the this element
				int numOfUserChangeableStyleElements = m_currDBNode.GetChildElementNum();

				// The four children must come in the order RegionPosition, TextBoxPositionAndSize,
				// LineSpace, FontSize, each needing the one before it.
				m_currDBNode = ac.GetFirstChildElement(m_currDBNode);


				//<UserChangeableStyle>
				string styleLocationInf	= m_innerLocationInf;
				// These flags record which required children have been read; FontSize sets
				// bFI_get.
				bool bRP_get = false;
				bool bTP_get = false;
				bool bLS_get = false;
				bool bFI_get = false;

				for(int j = 0; j < numOfUserChangeableStyleElements && ret.IsResultSuccess; j++)
				{
					// Names are lower-cased first, so matching ignores case.
					currNodeName = m_currDBNode.GetElementName().ToLower();

					if(string.Compare(currNodeName, "regionposition") == 0)
					{
						//<RegionPosition RegionHorizontalPositionDirection="0 - 1"
						//	RegionHorizontalPositionDelta="0 - 1919" 
						//	RegionVerticalPositionDirection="0 - 1" 
						//	RegionVerticalPositionDelta="0 - 1079" />
						m_innerLocationInf = String.Format("{0} <RegionPosition>" , styleLocationInf); 

						// Each reader builds its own struct and assigns it to userControlStyle
						// only after all of its attributes pass.
						ret = readRegionPosition(userControlStyle);

						bRP_get = true;
					}
					else if(string.Compare(currNodeName, "textboxpositionandsize") == 0)
					{
						//<TextBoxPositionAndSize TextBoxHorizontalPositionDirection="0 - 1" 
						//TextBoxHorizontalPositionDelta="0" TextBoxVerticalPositionDirection="0 - 1" 
						//TextBoxVerticalPositionDelta="0" TextBoxWidthIncDec="0 - 1" TextBoxWidthDelta="0"
						//TextBoxHeightIncDec="0 - 1" TextBoxHeightDelta="0"/>

						if(!bRP_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "RegionPosition");	//"<%s>要素がありません
							ret.Code = AuthAppResultCode.Error;
							break;
						}

						m_innerLocationInf = String.Format("{0} <TextBoxPositionAndSize>" , styleLocationInf); 

						ret = readTextBoxPositionAndSize(userControlStyle);

						bTP_get = true;

					}
					else if(string.Compare(currNodeName, "linespace") == 0)
					{
						//<LineSpace LineSpaceIncDec="0 - 1" LineSpaceDelta="0 - 127"/>

						if(! bTP_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "TextBoxPositionAndSize");	//"<%s>要素がありません
							ret.Code = AuthAppResultCode.Error;
							break;
						}

						m_innerLocationInf = String.Format("{0} <LineSpace>" , styleLocationInf); 

						ret = readUserChangeableStyleLineSpace(userControlStyle);
		
						bLS_get = true;
					}
					else if(string.Compare(currNodeName, "fontsize") == 0)
					{
						//<FontSize FontSizeIncDec="0 - 1" FontSizeDelta="0 - 127"/>

						if(! bLS_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "LineSpace");	//"<%s>要素がありません
							ret.Code = AuthAppResultCode.Error;
							break;
						}

						m_innerLocationInf = String.Format("{0} <FontSize>" , styleLocationInf); 

						ret = readFontSize(userControlStyle);

						bFI_get = true;

					}
					else
					{
						// As in readNodeTextRegions, an unknown child is reported but does not
						// stop reading.
						BdnError.ErrorOutput(AuthAppResultCode.BdnUnknownElement,m_currDBNode.GetElementName());	//知らない要素名 "%s"
					}

					// Keeping the cursor on the last child makes GetParentElement below return the
					// UserChangeableStyle.
					if(j != numOfUserChangeableStyleElements -1)
					{
						m_currDBNode =  ac.GetNextElement(m_currDBNode);
					}

					if(ret.IsResultSuccess)
					{
						m_innerLocationInf = styleLocationInf;
					}
				}


				if(ret.IsResultSuccess)
				{
					m_innerLocationInf = styleLocationInf;

					// All four children are required, and every missing one is named before the
					// style fails.
					if(!bRP_get || !bTP_get || !bLS_get ||  !bFI_get)
					{
						if(!bRP_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "RegionPosition");	//"<%s>要素がありません
						}
						if(! bTP_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "TextBoxPositionAndSize");	//"<%s>要素がありません
						}
						if(! bLS_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "LineSpace");	//"<%s>要素がありません
						}
						if(! bFI_get)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "FontSize");	//"<%s>要素がありません
						}

						ret.Code = AuthAppResultCode.Error;

						// The cursor is reset to m_bDb so Read can still add the location message.
						m_currDBNode = m_bDb;
					}

					else
					{
						//same check
						for(int u = 0; u < region.UserControls.Count; u++)
						{
							// A style whose UserStyleID already appears in region.UserControls
							// makes the result an error.
							TextSTUserControlStyle ustyle = (TextSTUserControlStyle)region.UserControls[u];
							if((ustyle.UserStyleID) == userControlStyle.UserStyleID)
							{
								BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidUserChangeableStyleNum);	//"ユーザ変更可能なスタイル要素カウントが等しくありません
								ret.Code = AuthAppResultCode.Error;
								break;
							}
							
						}

						// region check
						if(! TextSTCheck.CheckRegionOfUserControlStyle(region, userControlStyle.RegionInfo,(ushort) m_bBdn.Description.Format.VideoWidth, (ushort)m_bBdn.Description.Format.VideoHeight))
						{
							// The style's region offsets, applied to the base region, must fit the
							// video size, as decided by TextSTCheck.
							BdnError.ErrorOutput(AuthAppResultCode.BdnUserControlStyleOutOfRange, "Region");	//"<%s>の値が不正です
							ret.Code = AuthAppResultCode.Error;
							break;
						}
						// textBox check
						if(! TextSTCheck.CheckTextBoxOfUserControlStyle(region, userControlStyle.TextBoxInfo))
						{
							// The style's text box changes must also pass TextSTCheck against the
							// base region.
							BdnError.ErrorOutput(AuthAppResultCode.BdnUserControlStyleOutOfRange, "TextBox");	//"<%s>の値が不正です
							ret.Code = AuthAppResultCode.Error;
							break;
						}

						// Styles are added in document order after passing every check.
						region.UserControls.Add(userControlStyle);

						// The cursor climbs back to the UserChangeableStyle and moves on, except
						// after the last, ending on the last style.
						m_currDBNode =  ac.GetParentElement(m_currDBNode);

						if(i != numOfUserCS -1)
						{
							m_currDBNode =  ac.GetNextElement(m_currDBNode);
						}
					}
				}
			}

			if(ret.IsResultSuccess)
			{
				// The parent of the last style is the UserChangeableStyles element. It becomes
				// m_bDb here, and readNodeTextRegions replaces m_bDb with TextRegions once every
				// region succeeds.
				m_currDBNode =  ac.GetParentElement(m_currDBNode);

				m_bDb = m_currDBNode;
			}
			return ret;
			
		}

		/// <summary>
		/// Get the <RegionPosition> element
		/// </summary>
		/// <returns>
		/// </returns>
		private AuthAppResult readRegionPosition(TextSTUserControlStyle userControlStyle)
		{
			AuthAppResult ret	= null;

			int attributeVal = 0;
			// The four attributes fill one RegionInfoStruct that is assigned only when all
			// succeed.
			RegionInfoStruct rInfo = new RegionInfoStruct();

			//Get the RegionHorizontalPositionDirection
			if((ret = GetNumericAttributeValue("RegionHorizontalPositionDirection",ref attributeVal, 0, 1)).IsResultSuccess)
			{
				// A direction of 0 or 1 is multiplied by 128 before the cast, so the enum receives
				// 0 or 128; for example, 1 becomes 128.
				rInfo.HorizontalPositionDirection = (HorizontalDirectionType)(((byte) attributeVal)* 128);
			}
			else
				return ret;


			//Get the RegionHorizontalPositionDelta
			if((ret = GetNumericAttributeValue("RegionHorizontalPositionDelta",ref attributeVal, 0, 1919)).IsResultSuccess)
			{
				// The delta limits are fixed at 0..1919 horizontally and 0..1079 vertically,
				// whatever the video format; the fit to the frame is checked later by TextSTCheck.
				rInfo.HorizontalPositionDelta = (ushort)attributeVal;
			}
			else
				return ret;

			//Get the RegionVerticalPositionDirection
			if((ret = GetNumericAttributeValue("RegionVerticalPositionDirection", ref attributeVal, 0, 1)).IsResultSuccess)
			{
				rInfo.VerticalPositionDirection = (VerticalDirectionType) (((byte) attributeVal)* 128);
			}
			else
				return ret;


			//Get the RegionVerticalPositionDelta
			if((ret = GetNumericAttributeValue("RegionVerticalPositionDelta", ref attributeVal, 0, 1079)).IsResultSuccess)
			{
				rInfo.VerticalPositionDelta = (ushort)attributeVal;
			}
			else
				return ret;


			// Stored only after all four attributes passed.
			userControlStyle.RegionInfo = rInfo;

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Get the <TextBoxPositionAndSize> element
		/// </summary>
		/// <param name="userControlStyle">
		/// </param>
		/// <returns></returns>
		private AuthAppResult readTextBoxPositionAndSize(TextSTUserControlStyle userControlStyle)
		{
			AuthAppResult ret	= null;

			//Get the TextBoxHorizontalPositionDirection
			int attributeVal = 0;
			// Direction and increase/decrease flags use the same 0/1 times 128 mapping as
			// readRegionPosition.
			TextBoxInfoStruct tInfo = new TextBoxInfoStruct();

			if((ret = GetNumericAttributeValue("TextBoxHorizontalPositionDirection", ref attributeVal, 0, 1)).IsResultSuccess)
			{
				// For example, TextBoxHorizontalPositionDirection="1" stores 128 in
				// HorizontalPositionDirection.
				tInfo.HorizontalPositionDirection = (HorizontalDirectionType)(((byte) attributeVal)* 128);
			}
			else
				return ret;

			//Get the TextBoxHorizontalPositionDelta
			if((ret =GetNumericAttributeValue("TextBoxHorizontalPositionDelta", ref attributeVal, 0, 1918)).IsResultSuccess)
			{
				// Position and width deltas are limited to 0..1918; vertical position and height
				// deltas to 0..1078.
				tInfo.HorizontalPositionDelta = (ushort)attributeVal;
			}
			else
				return ret;

			//Get the TextBoxVerticalPositionDirection
			if((ret =GetNumericAttributeValue("TextBoxVerticalPositionDirection", ref attributeVal, 0, 1)).IsResultSuccess)
			{
				tInfo.VerticalPositionDirection = (VerticalDirectionType) (((byte) attributeVal)* 128);
			}
			else
				return ret;

			//Get the TextBoxVerticalPositionDelta
			if((ret =GetNumericAttributeValue("TextBoxVerticalPositionDelta", ref attributeVal, 0, 1078)).IsResultSuccess)
			{
				tInfo.VerticalPositionDelta = (ushort)attributeVal;
			}
			else
				return ret;

			//Get the TextBoxWidthIncDec
			if((ret =GetNumericAttributeValue("TextBoxWidthIncDec", ref attributeVal, 0, 1)).IsResultSuccess)
			{
				// Width and height changes store the 0/1 flag times 128 as IncDecType, followed by
				// the size of the change.
				tInfo.WidthIncDec = (IncDecType)(((byte) attributeVal)* 128);
			}
			else
				return ret;

			//Get the TextBoxWidthDelta
			if((ret =GetNumericAttributeValue("TextBoxWidthDelta", ref attributeVal, 0, 1918)).IsResultSuccess)
			{
				tInfo.WidthDelta = (ushort)attributeVal;
			}
			else
				return ret;

			//Get the TextBoxHeightIncDec
			if((ret =GetNumericAttributeValue("TextBoxHeightIncDec", ref attributeVal, 0, 1)).IsResultSuccess)
			{
				tInfo.HeightIncDec = (IncDecType)(((byte) attributeVal)* 128);
			}
			else
				return ret;

			//Get the TextBoxHeightDelta
			if((ret =GetNumericAttributeValue("TextBoxHeightDelta", ref attributeVal, 0, 1078)).IsResultSuccess)
			{
				tInfo.HeightDelta = (ushort)attributeVal;
			}
			else
				return ret;

			// The struct is assigned only when all eight attributes passed.
			userControlStyle.TextBoxInfo = tInfo;
			return ret;
		}

		/// <summary>
		/// Get the <LineSpace> element
		/// </summary>
		/// <param name="userControlStyle">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult readUserChangeableStyleLineSpace(TextSTUserControlStyle userControlStyle)
		{
			AuthAppResult ret	= null;

			//Get the LineSpaceIncDec
			int attributeVal = 0;
			// LineSpaceIncDec is 0 or 1, stored times 128, and LineSpaceDelta is 0..127.
			LineSpaceStruct lSpace = new LineSpaceStruct();

			if((ret = GetNumericAttributeValue("LineSpaceIncDec", ref attributeVal, 0, 1)).IsResultSuccess)
			{
				// For example, LineSpaceIncDec="1" is stored as IncDecType 128.
				lSpace.SpaceIncDec = (IncDecType)(((byte) attributeVal)* 128);
			}
			else
				return ret;

			//Get the LineSpaceDelta
			if((ret = GetNumericAttributeValue("LineSpaceDelta", ref attributeVal, 0, 127)).IsResultSuccess)
			{
				// The delta fits a byte because its maximum is 127.
				lSpace.SpaceDelta = (byte)attributeVal;
			}
			else
				return ret;

			userControlStyle.LineSpace = lSpace;

			return ret;
		}

		/// <summary>
		/// Get the FontSize
		/// </summary>
		/// <param name="userControlStyle">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult readFontSize(TextSTUserControlStyle userControlStyle)
		{
			AuthAppResult ret	= null;

			//Get the FontSizeIncDec
			int attributeVal = 0;
			// FontSizeIncDec and FontSizeDelta follow the same rules as LineSpace: a 0/1 flag
			// times 128 and a delta of 0..127.
			FontInfoStruct fInfo = new FontInfoStruct();

			if((ret = GetNumericAttributeValue("FontSizeIncDec", ref attributeVal, 0, 1)).IsResultSuccess)
			{
				// For example, FontSizeIncDec="0" is stored as IncDecType 0.
				fInfo.SizeIncDec = (IncDecType)(((byte) attributeVal)* 128);
			}
			else
				return ret;

			//Get the FontSizeDelta
			if((ret = GetNumericAttributeValue("FontSizeDelta", ref attributeVal, 0, 127)).IsResultSuccess)
			{
				// FontInfo is assigned only when both attributes passed.
				fInfo.SizeDelta = (byte)attributeVal;
			}
			else
				return ret;

			userControlStyle.FontInfo = fInfo;

			return ret;
		}



		/// <summary>
		/// Get the Effects element
		/// </summary>
		/// <returns>
		/// </returns>
		private AuthAppResult readNodeEffects()
		{
			// The result starts as Error, but each exit either returns a reader's result or sets a
			// code explicitly.
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.Error);
			
			m_currDBNode = m_bDb;

			BdAuthoringAccessXml accXml = m_bAccXml;

			
			string currNodeName = "";

			m_errLocationInf	= "<Effects>";
			m_innerLocationInf	= null;


			///////////////////////////
			/*<Effects>*/
			///////////////////////////
			m_currDBNode = accXml.GetNextElement(m_currDBNode);
			// Effects is optional for both event types. If the next sibling is something else, the
			// cursor steps back and Success is returned with m_bDb unchanged.
			currNodeName = m_currDBNode.GetElementName();
			if( currNodeName != "Effects" )
			{
				m_currDBNode = accXml.GetPreviousElement(m_currDBNode);

				ret.Code = AuthAppResultCode.Success;
				return ret;
			}

			// Each Effect child is read in document order and stored by its EffectID.
			int numOfEffectElements = m_currDBNode.GetChildElementNum();

			///////////////////////////
			/*<Effect>*/
			///////////////////////////

			m_currDBNode = accXml.GetFirstChildElement(m_currDBNode);

			// There is no result test in the loop condition; every failure path returns directly.
			for(int i = 0; i < numOfEffectElements; i++)
			{
				BdnEffect effect = new BdnEffect();

				//Operation cancelled
				if(m_parent.IsCancel())
				{
					ret.Code = AuthAppResultCode.Cancel;
					return ret;
				}

				//Read each Effect element
				ret = readEffect(effect);

				if(! ret.IsResultSuccess)
				{
					return ret;
				}
				
				
				// EffectList is keyed by EffectID, so two Effect elements with the same ID are
				// rejected.
				if(m_bBdn.EffectList.ContainsKey(effect.EffectID))
				{
					ret.Code = AuthAppResultCode.BdnSameEffectIDDefined;
					BdnError.ErrorOutput(ret.Code);
					return ret;
				}
				// Events read later look effects up here by ID in SetEffectToEvent and
				// readInlineEffect.
				m_bBdn.EffectList.Add(effect.EffectID, effect); 

				// readEffect leaves the cursor back on the Effect element, so GetNextElement moves
				// to the next Effect sibling.
				if(i != numOfEffectElements -1)
				{
					m_currDBNode = accXml.GetNextElement(m_currDBNode);
				}
			}

			if(ret.IsResultSuccess)
			{
				// The parent of the last Effect is Effects, which becomes the start point for
				// readNodeEvents.
				m_currDBNode = accXml.GetParentElement(m_currDBNode);

				m_bDb = m_currDBNode;
			}

			// The code is set to Success explicitly after the loop completes.
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// Get the Events element
		/// </summary>
		/// <returns>
		/// </returns>
		private AuthAppResult readNodeEvents()
		{
			// The result starts as Error, the value returned when the Events element is missing or
			// misnamed.
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.Error);
			m_currDBNode = m_bDb;

			BdAuthoringAccessXml accXml = m_bAccXml;
			BdnClass bBdn = m_bBdn;


			string currNodeName = "";

			m_errLocationInf	= "<Events>";
			m_innerLocationInf	= null;

			///////////////////////////
			/*<Events>*/
			///////////////////////////
			m_currDBNode = accXml.GetNextElement(m_currDBNode);
			// Events must follow the previous section. Setting the cursor to null stops Read from
			// adding its generic DOM-read message on top of this one.
			if(m_currDBNode == null)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "Events");	//"<%s>要素がありません
				m_currDBNode = null;
				return ret;
			}

			//Get element name
			currNodeName = m_currDBNode.GetElementName();
			if(currNodeName != "Events" )
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "Events");	//"<%s>要素がありません
				m_currDBNode = null;
				return ret;
			}

			///////////////////////////
			/*<Event InTC="00:00:13:28" OutTC="00:00:14:13">*/
			///////////////////////////
			int numOfEves	= m_currDBNode.GetChildElementNum();
			ulong timeCode	= 0;

			// Setting Success before the loop lets it run and makes zero events a success.
			ret.Code = AuthAppResultCode.Success;
			m_currDBNode = accXml.GetFirstChildElement(m_currDBNode);

			for(int i = 0; i < numOfEves && ret.IsResultSuccess; i++)
			{
				m_innerLocationInf = String.Format("<Event>#{0}",(i+1));

				//Operation cancelled
				if(m_parent.IsCancel())
				{
					ret.Code = AuthAppResultCode.Cancel;
					break;
				}

				// Each event is created with the file's event type, which decides whether it takes
				// Graphic or Text objects.
				BdnEvent eve = new BdnEvent(m_bBdn.Description.Events.Type);

				// InTC is required; a null value is reported by GetPTS as a missing attribute.
				string currEveInTC	= m_currDBNode.GetAttributeText("InTC");

				// The converted value is stored both as the working InTC and as InTC_XML.
				if(! (ret = GetPTS("InTC", currEveInTC, ref timeCode)).IsResultSuccess)
				{
					break;
				}
				eve.InTC = timeCode;
				eve.InTC_XML = timeCode;

				string currEveOutTC = m_currDBNode.GetAttributeText("OutTC");
				if(! (ret = GetPTS("OutTC", currEveOutTC, ref timeCode)).IsResultSuccess)
				{
					break;
				}
				eve.OutTC = timeCode;
				eve.OutTC_XML = timeCode;
				
				// The event must end after it starts. For example, InTC and OutTC both
				// "00:00:14:13" are rejected.
				if(eve.InTC >= eve.OutTC)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "OutTC", currEveOutTC);	//OutTC="%s"の属性値が正しい時間ではありません
					ret.Code = AuthAppResultCode.Error;
					break;
				}


				string currLocationInf	= m_innerLocationInf;


				ret.Code = AuthAppResultCode.Success;
				// The Event's children are dispatched by lower-cased name, much as in
				// readNodeTextRegions.
				int numOfChildElements = m_currDBNode.GetChildElementNum();

				m_currDBNode = accXml.GetFirstChildElement(m_currDBNode);

				// checker counts Graphic or Text children read for this event.
				int checker = 0;

				for(int j = 0; j < numOfChildElements && ret.IsResultSuccess; j++)
				{

					currNodeName = m_currDBNode.GetElementName().ToLower();

					// Once two objects have been read, a third Graphic or Text child is rejected,
					// so an event holds at most two.
					if(checker == 2)
					{
						if(currNodeName.Equals("graphic") || string.Compare(currNodeName, "text") == 0)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnUserMuximumGraphicTextSTOver);	//"<%s>要素の子要素の数が多いです
							ret.Code = AuthAppResultCode.Error;
							m_innerLocationInf = currLocationInf;
							break;
						}
					}


					if(currNodeName.Equals("graphic"))
					{
						m_innerLocationInf = String.Format("{0} <Graphic>" , currLocationInf); 
						
						// Graphic children are accepted only in files whose Events type is
						// "graphic", compared here without regard to case.
						if(string.Compare(m_bBdn.Description.Events.Type.ToLower(), "graphic") == 0)
						{
							ret = readGraphic(eve);
							checker++;
						}
						else
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnGrammaticalError);	//"<%s>要素の連結親要素が違います
							ret.Code = AuthAppResultCode.Error;
						}
					}
					else if(currNodeName.Equals("text"))
					{
						m_innerLocationInf = String.Format("{0} <Text>" , currLocationInf); 

						// Text children likewise need the "text" event type.
						if(string.Compare(m_bBdn.Description.Events.Type.ToLower(), "text") == 0)
						{
							ret = readText(eve);
							checker++;
						}
						else
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnGrammaticalError);	//"<%s>要素の連結親要素が違います
							ret.Code = AuthAppResultCode.Error;
						}
					}
					else if(string.Compare(currNodeName, "inlineeffect") == 0)
					{
						m_innerLocationInf = String.Format("{0} <InlineEffect>" , currLocationInf); 

						// InlineEffect is applied to the objects already added to this event, so
						// it must come after the Graphic or Text children it is meant for.
						ret = readInlineEffect(accXml, eve, bBdn);
					}
					else if(string.Compare(currNodeName, "effect") == 0)
					{
						m_innerLocationInf = String.Format("{0} <InlineEffect>" , currLocationInf); 

						// An Effect child refers to an effect defined earlier in Effects; it too
						// applies only to objects already added.
						ret = SetEffectToEvent(eve);
					}
					else
					{
						// Unknown children are reported but do not stop the event.
						BdnError.ErrorOutput(AuthAppResultCode.BdnUnknownElement,m_currDBNode.GetElementName());	//知らない要素名 "%s"
					}

					// On failure the method returns at once, leaving the cursor on the failing
					// child and the location naming it.
					if(! ret.IsResultSuccess)
					{
						return ret;
					}

					// Keeping the cursor on the last child makes GetParentElement below return the
					// Event.
					if(j != numOfChildElements -1)
					{
						m_currDBNode = accXml.GetNextElement(m_currDBNode);
					}
				}

				if(ret.IsResultSuccess)
				{
					m_innerLocationInf = currLocationInf;
					
					// An event with no Graphic or Text is rejected, and the message names the
					// element the file's type expects.
					if(checker == 0)
					{
						if(string.Compare(m_bBdn.Description.Events.Type.ToLower(), "graphic") == 0)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "Graphic");	//"<%s>要素がありません
						}
						else
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "Text");	//"<%s>要素がありません
						}
						ret.Code = AuthAppResultCode.Error;
						m_currDBNode = m_bDb;
					}
					else
					{
						//Add to Events list for event
						if(! (ret = bBdn.Events.Add(eve)).IsResultSuccess)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnParameterError, (i+1), currEveInTC, currEveOutTC);	//#%dのイベントの時間が指定した条件を満たしていません "%s","%s"
							// Clearing the cursor keeps Read from adding the generic DOM-read
							// message after this event-specific one.
							m_currDBNode = null;
							break;
						}
						
						// The cursor climbs to the Event and moves to the next one, except after
						// the last.
						m_currDBNode =  accXml.GetParentElement(m_currDBNode);
						if(i != numOfEves -1)
						{
							m_currDBNode =  accXml.GetNextElement(m_currDBNode);
						}

						// One progress step per event, matching the count from initRead.
						m_parent.AddProgress();
					}
				}

			}
			// A cancelled loop returns Cancel, which Read passes through without an error message.
			return ret;
		}

		/// <summary>
		/// Builds one BdnGraphic from the Graphic element under the cursor and adds it to the
		/// event; only the attributes and the element text are read.
		/// </summary>
		private AuthAppResult readGraphic(BdnEvent eve)
		{
			string currNodeName = "";

			BdnGraphic graphic = new BdnGraphic();


			//Get the Graphic type
			currNodeName = m_currDBNode.GetAttributeText("Type");
			// A missing Type defaults to "PNG".
			if(currNodeName != null)
			{
				graphic.Type  = currNodeName;
			}
			else
			{
				graphic.Type = "PNG";
			}


			//Get the Graphic autocrop
			currNodeName = m_currDBNode.GetAttributeText("AutoCrop");
			if(currNodeName != null)
			{
				// AutoCrop, like AutoSize and Forced below, is turned on only by "true" in any
				// case or by "1"; other values leave the graphic's setting unchanged.
				if(currNodeName.ToLower().Equals("true") ||
					currNodeName == "1")
				{
					graphic.AutoCrop = true;
				}
			}

			//Get the Graphic autosize
			currNodeName = m_currDBNode.GetAttributeText("AutoSize");
			if(currNodeName != null)
			{
				if(currNodeName.ToLower().Equals("true") ||
					currNodeName == "1")
				{
					graphic.AutoSize = true;
				}
			}

			//Get the Graphic X
			try
			{
				// X and Y are required to convert to int; any failure in GetAttributeValue is
				// reported with the attribute's raw text.
				int GrXpos = (int)(m_currDBNode.GetAttributeValue("X", typeof(int)));

				graphic.ImageOrgPosX = GrXpos;
			}
			catch
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue,"X", m_currDBNode.GetAttributeText("X") );	//属性の値が正しくありません
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			//Get the Graphic Y
			try
			{
				int GrYpos = (int)(m_currDBNode.GetAttributeValue("Y", typeof(int)));

				graphic.ImageOrgPosY = GrYpos;
			}
			catch
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Y", m_currDBNode.GetAttributeText("Y"));	//属性の値が正しくありません
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			//Get the Graphic width
			try
			{
				string GrWidth = m_currDBNode.GetAttributeText("Width");
				// Width and Height are optional. When AutoSize is on, a value of zero or less is
				// rejected; otherwise any int is stored.
				if(GrWidth != null)
				{
					int GrWidthNum = (int)(m_currDBNode.GetAttributeValue("Width", typeof(int)));
					if(graphic.AutoSize)
					{
						if(GrWidthNum <= 0)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "AutoSizeWidth", graphic.AutoSizeWidth.ToString());
							return new AuthAppResult(AuthAppResultCode.Error);
						}
					}
					graphic.AutoSizeWidth = (int)GrWidthNum;
				}

			}
			catch
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Width", m_currDBNode.GetAttributeText("Width") );	//属性の値が正しくありません
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			//Get the Graphic height
			try
			{
				string GrHeight = m_currDBNode.GetAttributeText("Height");
				if(GrHeight != null)
				{
					int GrHeightNum = (int)(m_currDBNode.GetAttributeValue("Height", typeof(int)));
					if(graphic.AutoSize)
					{
						if(GrHeightNum <= 0)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "AutoSizeHeight", graphic.AutoSizeHeight.ToString());	//属性の値が正しくありません
							return new AuthAppResult(AuthAppResultCode.Error);
						}
					}
					graphic.AutoSizeHeight = (int)GrHeightNum;
				}
			}
			catch
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Height", m_currDBNode.GetAttributeText("Height"));	//属性の値が正しくありません
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			//Get the Graphic palette
			currNodeName = m_currDBNode.GetAttributeText("PaletteID");
			if(currNodeName != null)
			{
				graphic.PaletteID  = currNodeName;
			}

			//Get the Graphic filePath
			currNodeName = m_currDBNode.GetElementText();
			// The element text is the image file name and must not be null.
			if(currNodeName == null)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnGraphicFileNameRequiredError);	//イメージファイルの名前が見つからない
				return new AuthAppResult(AuthAppResultCode.BdnGraphicFileNameRequiredError);
			}

			// The name is resolved against the BDN directory as for fonts. For example,
			// "img\0001.png" becomes "C:\bdn\img\0001.png" for a file in "C:\bdn\".
			Uri currPath		= new Uri(m_BDNfileDirectory);
			Uri graphicPath		= new Uri(currPath, currNodeName);
			// The image must exist at the resolved path, or the event fails with FileNotFound.
			if(!File.Exists(graphicPath.LocalPath))
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnImageFileNotFound, currNodeName);	//%s BDNファイルからリンクされているイメージファイルがありません
				return new AuthAppResult(AuthAppResultCode.FileNotFound);
				
			}
			graphic.SetFilePath(graphicPath.LocalPath);

			//Get the Graphic forced
			graphic.Forced = false;

			// Forced is first reset to false, so only an explicit "true" or "1" turns it on.
			currNodeName = m_currDBNode.GetAttributeText("Forced");
			if(currNodeName != null)
			{
				if(currNodeName.ToLower().Equals("true") ||
					currNodeName == "1")
				{
					graphic.Forced = true;
				}
			}

			// The graphic joins the event only after every check has passed.
			eve.AddGraphic(graphic);

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Reads an InlineEffect element under the cursor and attaches the resulting effect to
		/// every object the event already holds.
		/// </summary>
		private AuthAppResult readInlineEffect(BdAuthoringAccessXml ac, BdnEvent eve, BdnClass bdn)
		{
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.Success);

			string currNodeName = null;

			//flush drop check
			new ConvertTime(bdn.Description.Format.FrameRate);


			BdnEffect effect = new BdnEffect();

			//Get the effect type
			currNodeName = m_currDBNode.GetAttributeText("Type");
			// Type is required before readEffect runs, and readEffect checks it again.
			if(currNodeName == null)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "Type");	//"<%s>属性の値が取得できません
				return new AuthAppResult(AuthAppResultCode.Error);
			}


				// When the new effect's EffectID is null, the element is read by readEffect.
				// Otherwise an ID already present in EffectList makes the stored definition be
				// used instead of reading the element.
				if(effect.EffectID == null)
				{
					ret = readEffect(effect);
				}
				else
				{
					if(! bdn.EffectList.ContainsKey(effect.EffectID))
					{
						ret = readEffect(effect);
					}
					else
					{
						effect = (BdnEffect)(bdn.EffectList[effect.EffectID]);
					}
				}

				if(! ret.IsResultSuccess)
				{
					return ret;
				}


			// Objects are fetched by index according to the event's type string, which must be
			// exactly "graphic" or "text".
			for(int i =0; i <eve.NumberOfObjects; i++)
			{
				if(eve.BdnType ==  "graphic")
				{
					BdnGraphic graphic = (BdnGraphic)eve.GetGraphic(i);
					ret = graphic.AddEffect(effect);
				}
				else if(eve.BdnType == "text")
				{
					BdnText text = (BdnText)eve.GetText(i);
					ret = text.AddEffect(effect);
				}
				else
				{
					// Any other type string makes the result an error at the first object.
					ret.Code = AuthAppResultCode.Error;
				}

				if(! ret.IsResultSuccess)
				{
					return ret;
				}
			}
			
			return ret;
		}

		/// <summary>
		/// Attaches an effect defined in the Effects section, referred to by the EffectID attribute
		/// of the Effect child, to every object already in the event.
		/// </summary>
		private AuthAppResult SetEffectToEvent(BdnEvent eve)
		{
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.Success);

			//Get the effect ID
			string effectID = m_currDBNode.GetAttributeText("EffectID");
			// A missing ID and an ID not found in EffectList get the same message.
			if(effectID == null || ! m_bBdn.EffectList.ContainsKey(effectID))
			{
				ret.Code = AuthAppResultCode.BdnAttributeRequiredError;
				BdnError.ErrorOutput(ret.Code, "EffectID");	//"<%s>属性の値が取得できません
				return ret;
			}
			
			// The object stored in EffectList is passed to AddEffect for each graphic or text.
			BdnEffect effect = (BdnEffect)(m_bBdn.EffectList[effectID]);

			

			// With no objects yet in the event the loop does nothing and Success is returned.
			for(int i =0; i < eve.NumberOfObjects; i++)
			{
				if(eve.BdnType ==  "graphic")
				{
					BdnGraphic graphic = (BdnGraphic)eve.GetGraphic(i);
					ret = graphic.AddEffect(effect);
				}
				else if(eve.BdnType == "text")
				{
					BdnText text = (BdnText)eve.GetText(i);
					ret = text.AddEffect(effect);
				}
				else
				{
					ret.Code = AuthAppResultCode.Error;
				}

				if(! ret.IsResultSuccess)
				{
					return ret;
				}
			}

			return ret;
		}

		/// <summary>
		/// Get the data from <Effect> to BdnEffect
		/// </summary>
		/// <param name="effect">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult readEffect(BdnEffect effect)
		{
			// Reads the attributes of the Effect or InlineEffect under the cursor, then its single
			// detail child (Fade, Color, Position or Crop), and returns with the cursor back on
			// the effect element.
			AuthAppResult ret	= new AuthAppResult(AuthAppResultCode.Success);

			string currNodeName = null;

			//flush drop check
			ConvertTime convTime = new ConvertTime(m_bBdn.Description.Format.FrameRate);


			BdAuthoringAccessXml ac = m_bAccXml;


			//Get the effectID
			currNodeName = m_currDBNode.GetAttributeText("EffectID");
			// EffectID is optional here; readNodeEffects stores the effect under it.
			if( currNodeName != null)
			{
				effect.EffectID = currNodeName;
			}

			//Get the effect type
			currNodeName = m_currDBNode.GetAttributeText("Type");
			if(currNodeName == null)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "Type");	//"<%s>属性の値が取得できません
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			// Text files allow only "fade"; graphic files allow fade, crop, color and position.
			// Both comparisons ignore case.
			if(m_bBdn.Description.Events.Type == "text")
			{
				if(currNodeName.ToLower() != "fade")
				{
					ret.Code = AuthAppResultCode.BdnNotSupportedEffect;
					BdnError.ErrorOutput(ret.Code);
					return ret;
				}
			}
			else
			{
				if(currNodeName.ToLower() != "fade" && currNodeName.ToLower() != "crop" &&
					currNodeName.ToLower() != "color" && currNodeName.ToLower() != "position")
				{
					ret.Code = AuthAppResultCode.BdnNotSupportedEffect;
					BdnError.ErrorOutput(ret.Code);
					return ret;
				}
			}
			// SetType receives the attribute text as written.
			effect.SetType(currNodeName);
			
			
			//Get the OffsetStartTC
			string startTC = m_currDBNode.GetAttributeText("OffsetStartTC");
			// Offset times are converted by ConvertTime at the file's frame rate. Unlike GetPTS,
			// this path reports no adjusted values, and any exception becomes
			// BdnOffsetStartTceInvalid.
			if(  startTC != null)
			{
				try
				{
					// Both the working and the original copies get the same converted value.
					convTime.StringTimeCode = startTC;
					effect.OffsetStartTC = convTime.PTSClock;
					effect.OrgOffsetStartTC = convTime.PTSClock;
				}
				catch
				{
					ret.Code = AuthAppResultCode.BdnOffsetStartTceInvalid;
					BdnError.ErrorOutput(ret.Code);	//エフェクトのオフセットスタートタイムが正しくありません
					return ret;
				}
			}

			
			//Get the OffsetEndTC
			string endTC = m_currDBNode.GetAttributeText("OffsetEndTC");
			if(  endTC != null)
			{
				try
				{
					convTime.StringTimeCode = endTC;
					effect.OffsetEndTC = convTime.PTSClock;
					effect.OrgOffsetEndTC = convTime.PTSClock;
				}
				catch
				{
					ret.Code = AuthAppResultCode.BdnOffsetEndTcInvalid;
					BdnError.ErrorOutput(ret.Code);	//エフェクトのオフセットエンドタイムが正しくありません
					return ret;
				}

				// The end offset must be later than OffsetStartTC as it stands after the start
				// attribute was read.
				if(effect.OffsetEndTC <= effect.OffsetStartTC)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "OffsetEndTC", endTC);	//<OffsetEndTC/>属性にある='%s' 値が正しくありません
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}

			//Get the effect duration

			//flush drop check

			convTime = new ConvertTime(m_bBdn.Description.Format.FrameRate);

			// A new converter is made for Duration, which is also optional and converted the same
			// way.
			string durationTC = m_currDBNode.GetAttributeText("Duration");
			if(  durationTC != null)
			{
				try
				{
					convTime.StringTimeCode = durationTC;
					effect.Duration = convTime.PTSClock;
					effect.OrgDuration = convTime.PTSClock;
				}
				catch
				{

					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Duration", durationTC);	//<Duration>属性にある='%s' 値が正しくありません
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}

			//Get the anchor
			
			currNodeName = m_currDBNode.GetAttributeText("Anchor");
			// Anchor text is passed to SetAnchor; the timing checks at the end compare the result
			// with AnchorType.Else.
			if(  currNodeName != null)
			{
				effect.SetAnchor(currNodeName);
			}

			//Get the Inclusive attribute
			currNodeName = m_currDBNode.GetAttributeText("Inclusive");
			if(currNodeName != null)
			{
				// Inclusive is set to false only by "false" in any case or "0"; any other value
				// leaves it unchanged.
				if(currNodeName.ToLower() == "false" ||
					currNodeName == "0")
				{
					effect.Inclusive = false;
				}
			}

			//Get the steps
				currNodeName = m_currDBNode.GetAttributeText("Steps");
				// A missing Steps attribute is stored as -1; a value that is not an int is
				// reported as invalid.
				if(currNodeName == null)
				{
					effect.Steps = -1;
				}
				else
				{
					try
					{
						int attributeNum = (int)(m_currDBNode.GetAttributeValue("Steps", typeof(int)));
						effect.Steps = attributeNum;
					}
					catch
					{
						BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Steps", m_currDBNode.GetAttributeText("Steps"));	//%s属性の値が正しくありません(全角を使用していませんか？)
						return new AuthAppResult( AuthAppResultCode.Error);
					}
				}

			//Get the effect's child element
			DbNode currDBNode = m_currDBNode;

			m_currDBNode = ac.GetFirstChildElement(m_currDBNode);
			// An effect needs a child element. The cursor is restored to the effect element before
			// the error is returned.
			if(m_currDBNode == null)
			{
				m_currDBNode = currDBNode;
				BdnError.ErrorOutput(AuthAppResultCode.BdnChildAttributeRequiredError, "Effect");	//"<%s>要素の子要素がありません
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			//Get the element name
			currNodeName = m_currDBNode.GetElementName();


			///////////////////////////
			/*<Fade FadeType="1">*/
			///////////////////////////
			if(currNodeName == "Fade")
			{
				currNodeName = m_currDBNode.GetAttributeText("FadeType");
				if(currNodeName == null)
				{
					ret.Code = AuthAppResultCode.BdnFadeTypeInvalid;
					BdnError.ErrorOutput(ret.Code);	//"<%s>属性の値が取得できません");
					return ret;
				}
				effect.SetFadeType(currNodeName);

				// A FadeIn is rejected when BdnClass reports that a start effect is not allowed.
				if(effect.Fade.FadeType == FadeType.FadeIn && ! m_bBdn.IsStartEffectOK)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnNotSupportedEffect);	//正しくないフェードインの先頭位置判定が行われました。
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}

			///////////////////////////
			/*<Color IsRelative="true">*/
			/*	<Palette PaletteID="127"/>*/
			/*	<Factor Y_R="1.264" Cb_G="0.827" Cr_B="2.032" T_A="1.000"/>*/
			/*</Color>*/
			///////////////////////////
			else if(currNodeName == "Color")
			{
				//Get the IsRelative attribute
				currNodeName = m_currDBNode.GetAttributeText("IsRelative");
				if(currNodeName != null && (currNodeName.ToLower() == "true"))
				{
					effect.Color.IsRelative  = true;
				}

				//Get the Color content
				if(m_currDBNode.GetChildElementNum() > 0)
				{
					// Only the first child of Color is examined: it is tested as Palette and then,
					// as the same node, as Factor, so one Color uses either a Palette or a Factor
					// child.
					m_currDBNode = ac.GetFirstChildElement(m_currDBNode);	

					//Get the Palette
					currNodeName = m_currDBNode.GetElementName();
					// Element names here are compared case-sensitively, unlike the lower-cased
					// dispatch in the event and region readers.
					if(string.Compare(currNodeName,"Palette") == 0)
					{
						currNodeName = m_currDBNode.GetAttributeText("PaletteID");
						if(currNodeName != null)
						{
							effect.Color.PaletteID  = currNodeName;
						}
					}

					//Get the Factor
					currNodeName = m_currDBNode.GetElementName();
					if(string.Compare(currNodeName ,"Factor") == 0)
					{
						effect.Color.IsFactor  = true;

						currNodeName = m_currDBNode.GetAttributeText("ColorMode");
						// ColorMode is changed only when the attribute is exactly "YCrCb".
						if(string.Compare(currNodeName, "YCrCb") == 0)
						{
							effect.Color.ColorMode = "YCrCb";
						}

						try
						{
							string	Coeff = null;
							string	Coeff2 = null;
							string	Coeff3 = null;
							string	Coeff4 = null;

							// Each factor accepts either of two attribute names, the first taking
							// priority, and all four must be present.
							Coeff		= m_currDBNode.GetAttributeText("R_Y");
							if(Coeff == null)
							{
								Coeff	= m_currDBNode.GetAttributeText("Y_R");
							}

							Coeff2	= m_currDBNode.GetAttributeText("G_Cr");
							if(Coeff2== null)
							{
								Coeff2	= m_currDBNode.GetAttributeText("Cb_G");
							}

							Coeff3	= m_currDBNode.GetAttributeText("B_Cb");
							if(Coeff3== null)
							{
								Coeff3	= m_currDBNode.GetAttributeText("Cr_B");
							}

							Coeff4	= m_currDBNode.GetAttributeText("A_T");
							if(Coeff4== null)
							{
								Coeff4	= m_currDBNode.GetAttributeText("T_A");
							}

							if(Coeff == null || Coeff2 == null || Coeff3 == null || Coeff4 == null)
							{
								ret.Code = AuthAppResultCode.BdnElementRequiredError;
								BdnError.ErrorOutput(ret.Code, "Factor Element");	//変換できるデータが見つかりません
								return ret;
							}

							// Parsing uses the invariant culture, so "0.827" is read the same way
							// whatever the system locale.
							effect.Color.Coefficients_Y_R  = (float)(Convert.ToDouble(Coeff, CultureInfo.InvariantCulture));
							
							effect.Color.Coefficients_Cb_G  = (float)(Convert.ToDouble(Coeff2, CultureInfo.InvariantCulture));

							effect.Color.Coefficients_Cr_B  = (float)(Convert.ToDouble(Coeff3, CultureInfo.InvariantCulture));

							effect.Color.Coefficients_T_A  = (float)(Convert.ToDouble(Coeff4, CultureInfo.InvariantCulture));

							// Each factor must lie between 0.0 and 1.0; for example, Y_R="1.264"
							// is rejected with its parsed value.
							if(effect.Color.Coefficients_Y_R > 1.0 ||
								effect.Color.Coefficients_Y_R < 0.0 )
							{
								ret.Code = AuthAppResultCode.BdnInvalidValue;
								BdnError.ErrorOutput(ret.Code, "Y_R", effect.Color.Coefficients_Y_R.ToString());	//<Factor/>の属性値が範囲外です%s = %s
								return ret;
							}
							if(effect.Color.Coefficients_Cb_G  > 1.0 ||
								effect.Color.Coefficients_Cb_G  < 0.0 )
							{
								ret.Code = AuthAppResultCode.BdnInvalidValue;
								BdnError.ErrorOutput(ret.Code, "Cb_G", effect.Color.Coefficients_Cb_G.ToString());	//<Factor/>の属性値が範囲外です%s = %s
								return ret;
							}
							if(effect.Color.Coefficients_Cr_B > 1.0 ||
								effect.Color.Coefficients_Cr_B < 0.0 )
							{
								ret.Code = AuthAppResultCode.BdnInvalidValue;
								BdnError.ErrorOutput(ret.Code, "Cr_B", effect.Color.Coefficients_Cr_B.ToString());	//<Factor/>の属性値が範囲外です%s = %s
								return ret;
							}
							if(effect.Color.Coefficients_T_A > 1.0 ||
								effect.Color.Coefficients_T_A < 0.0 )
							{
								ret.Code = AuthAppResultCode.BdnInvalidValue;
								BdnError.ErrorOutput(ret.Code, "T_A", effect.Color.Coefficients_T_A.ToString());	//<Factor/>の属性値が範囲外です%s = %s
								return ret;
							}

						}
						catch
						{
							// A factor that is not a number is reported as a malformed Factor
							// element.
							ret.Code = AuthAppResultCode.BdnElementRequiredError;
							BdnError.ErrorOutput(ret.Code, "Factor");	//<%s>要素の形式が正しくありません
							return ret;
						}
					}

					// The cursor climbs from the Color's child back to Color, so the final
					// GetParentElement reaches the effect element.
					m_currDBNode = ac.GetParentElement(m_currDBNode);	
				}
				else
				{
					// A Color element without children is rejected.
					ret.Code = AuthAppResultCode.BdnChildAttributeRequiredError;
					BdnError.ErrorOutput(ret.Code, "Color");	//"<%s>要素の子要素がありません
					return ret;
				}
			}
			
			///////////////////////////
			/*<Position X="0" Y="60"/>*/
			///////////////////////////
			else if(currNodeName == "Position")
			{
				//Get the IsRelative attribute
				currNodeName = m_currDBNode.GetAttributeText("IsRelative");
				// IsRelative and IsDelta are turned on only by "true" in any case; they stay
				// unchanged otherwise.
				if(currNodeName != null && (currNodeName.ToLower() == "true"))
				{
					effect.Position.IsRelative  = true;
				}

				//Get the IsDelta attribute
				currNodeName = m_currDBNode.GetAttributeText("IsDelta");
				if(currNodeName != null && (currNodeName.ToLower() == "true"))
				{
					effect.Position.IsDelta  = true;
				}

				//Get the X attribute
				try
				{
					// X and Y are both required and must convert to int; negative values are
					// accepted.
					currNodeName = m_currDBNode.GetAttributeText("X");
					if(currNodeName != null)
					{
						int attributeVal = (int)(m_currDBNode.GetAttributeValue("X", typeof(int)));
						effect.Position.X = attributeVal;
					}
					else
					{
						ret.Code = AuthAppResultCode.BdnElementRequiredError;
						BdnError.ErrorOutput(ret.Code, "X");	//%sの属性がありません
						return ret;
					}
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "X", m_currDBNode.GetAttributeText("X"));	//変換できるデータが見つかりません
					return new AuthAppResult(AuthAppResultCode.Error);
				}

				//Get the Y attribute
				try
				{
					currNodeName = m_currDBNode.GetAttributeText("Y");
					if(currNodeName != null)
					{
						int attributeVal = (int)(m_currDBNode.GetAttributeValue("Y", typeof(int)));
						effect.Position.Y = attributeVal;
					}
					else
					{
						ret.Code = AuthAppResultCode.BdnElementRequiredError;
						BdnError.ErrorOutput(ret.Code, "Y");	//%sの属性がありません
						return ret;
					}
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Y", m_currDBNode.GetAttributeText("Y"));	//変換できるデータが見つかりません
					return new AuthAppResult(AuthAppResultCode.Error);
				}

			}

			///////////////////////////
			/*<Crop IsRelative="false" IsRect="false" Y_Top="0" X_Left="0" 
					Height_Bottom="480" Width_Right="720"/>*/
			///////////////////////////
			else if(currNodeName == "Crop")
			{
				//Get the IsRelative attribute
				currNodeName = m_currDBNode.GetAttributeText("IsRelative");
				if(currNodeName != null && (currNodeName.ToLower() == "true"))
				{
					effect.Crop.IsRelative = true;
				}

				//Get the IsRect attribute
				currNodeName = m_currDBNode.GetAttributeText("IsRect");
				if(currNodeName != null && (currNodeName.ToLower() == "true"))
				{
					effect.Crop.IsRect = true;
				}

				//Get the Y_Top attribute
				try
				{
					// The four Crop values are required, must convert to int, and must not be
					// negative.
					currNodeName = m_currDBNode.GetAttributeText("Y_Top");
					if(currNodeName != null)
					{
						int attributeVal = (int)(m_currDBNode.GetAttributeValue("Y_Top", typeof(int)));
						effect.Crop.Y_Top = attributeVal;
						// The value is stored first and then checked, so a failed effect may
						// already hold the rejected number.
						if(effect.Crop.Y_Top < 0 )
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Y_Top", effect.Crop.Y_Top.ToString());	//変換できるデータが見つかりません
							return new AuthAppResult(AuthAppResultCode.Error);
						}
					}
					else
					{
						ret.Code = AuthAppResultCode.BdnElementRequiredError;
						BdnError.ErrorOutput(ret.Code, "Y_Top");	//%sの属性がありません
						return ret;
					}
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Y_Top", m_currDBNode.GetAttributeText("Y_Top"));	//変換できるデータが見つかりません
					return new AuthAppResult(AuthAppResultCode.Error);
				}

				//Get the X_Left attribute
				try
				{
					currNodeName = m_currDBNode.GetAttributeText("X_Left");
					if(currNodeName != null)
					{
						int attributeVal = (int)(m_currDBNode.GetAttributeValue("X_Left", typeof(int)));
						effect.Crop.X_Left = attributeVal;
						if(effect.Crop.X_Left  < 0 )
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "X_Left", effect.Crop.X_Left.ToString());	//属性値が範囲外です%s = %s
							return new AuthAppResult(AuthAppResultCode.Error);
						}
					}
					else
					{
						ret.Code = AuthAppResultCode.BdnElementRequiredError;
						BdnError.ErrorOutput(ret.Code, "X_Left");	//%sの属性がありません
						return ret;
					}
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "X_Left", m_currDBNode.GetAttributeText("X_Left"));	//変換できるデータが見つかりません
					return new AuthAppResult(AuthAppResultCode.Error);
				}

				//Get the Height_Bottom attribute
				try
				{
					currNodeName = m_currDBNode.GetAttributeText("Height_Bottom");
					if(currNodeName != null)
					{
						int attributeVal = (int)(m_currDBNode.GetAttributeValue("Height_Bottom", typeof(int)));

						effect.Crop.Height_Bottom = attributeVal;
						if(effect.Crop.Height_Bottom < 0 )
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Height_Bottom", effect.Crop.Height_Bottom.ToString());	//属性値が範囲外です%s = %s
							return new AuthAppResult(AuthAppResultCode.Error);
						}
					}
					else
					{
						ret.Code = AuthAppResultCode.BdnElementRequiredError;
						BdnError.ErrorOutput(ret.Code, "Height_Bottom");	//%sの属性がありません
						return ret;
					}
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Height_Bottom", m_currDBNode.GetAttributeText("Height_Bottom"));	//変換できるデータが見つかりません
					return new AuthAppResult(AuthAppResultCode.Error);
				}

				//Get the Width_Right attribute
				try
				{
					currNodeName = m_currDBNode.GetAttributeText("Width_Right");
					if(currNodeName != null)
					{
						int attributeVal = (int)(m_currDBNode.GetAttributeValue("Width_Right", typeof(int)));
						effect.Crop.Width_Right = attributeVal;
						if(effect.Crop.Width_Right < 0 )
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Width_Right", effect.Crop.Width_Right.ToString());	//属性値が範囲外です%s = %s
							return new AuthAppResult(AuthAppResultCode.Error);
						}
					}
					else
					{
						ret.Code = AuthAppResultCode.BdnElementRequiredError;
						BdnError.ErrorOutput(ret.Code, "Width_Right");	//%sの属性がありません
						return ret;
					}
				}
				catch
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "Width_Right", m_currDBNode.GetAttributeText("Width_Right"));	//変換できるデータが見つかりません
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				
			}
			else
			{
				// Any other child name ends the effect with a plain Error and no message of its
				// own.
				return new AuthAppResult(AuthAppResultCode.Error);
			}


			// Offsets come as a pair and exclude both Anchor and Duration. For example,
			// OffsetStartTC without OffsetEndTC fails, and so do both offsets together with a
			// Duration.
			if(startTC != null || endTC != null)
			{
				if(startTC == null || endTC == null)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnElementRequiredError, "Effect TC");	//%sなる属性の値が指定されてません
					return new AuthAppResult(AuthAppResultCode.Error);
				}

				if(effect.Anchor != AnchorType.Else || durationTC != null)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnElementRequiredError, "Effect TC");	//%sなる属性の値が正しくありません
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}

			// Anchor and Duration must be given together. When Anchor is Else and no timing
			// attribute is present, both checks pass.
			if(effect.Anchor != AnchorType.Else ||  durationTC != null)
			{
				if(effect.Anchor == AnchorType.Else ||  durationTC == null)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnElementRequiredError, "Effect TC");	//%sなる属性の値が指定されてません
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}
			// The cursor climbs from the detail child back to the effect element, which both
			// callers rely on to find the next sibling.
			m_currDBNode = ac.GetParentElement(m_currDBNode);
			return ret;
		}

		/*
		 **********************************************
		 *	BdnRead::readText()
		 **********************************************
		 *	@param		: eve
		 *	@return		: AuthAppResult
		 */
		private AuthAppResult readText(BdnEvent eve)
		{	
			// Builds one BdnText from the Text element under the cursor and adds it to the event.
			AuthAppResult ret  = null;
			int textRef = 0;

			BdnText text = new BdnText();


			//Get the region reference
			if((ret = GetNumericAttributeValue("RegionStyleID",ref textRef, 0, 59)).IsResultSuccess)
			{
				// RegionStyleID must be 0..59 and must match a region read by readNodeTextRegions.
				if(m_bBdn.GetTextRegionByRegionID(textRef) != null)
				{
					text.RegionStyleID = (byte)textRef;	
				}
				else
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, "RegionStyleID", textRef);
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}
			else
			{
				return ret;
			}


			//Get the Text
			string str = m_currDBNode.GetElementText();
			// The element text is the subtitle itself and must not be null.
			if(str == null)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, "Text");	//"<%s>属性の値が取得できません
				return new AuthAppResult(AuthAppResultCode.Error);
			}


			//Set the Subtitle text
			if(!  (ret = text.SetRegionSubtitle(str)).IsResultSuccess)
			{
				return ret;
			}


			//Add to Events list for text
			return eve.AddText(text);
		}

		/// <summary>
		/// Convenience overload with error messages switched on.
		/// </summary>
		private AuthAppResult GetNumericAttributeValue(string attributeName, ref int attributeVal, int minVal, int maxVal)
		{
			return GetNumericAttributeValue(attributeName, ref attributeVal, minVal, maxVal, true);
		}

		/// <summary>
		/// Get the attribute that is numerical value
		/// </summary>
		/// <param name="attributeName">
		/// </param>
		/// <param name="attributeVal">
		/// </param>
		/// <param name="minVal">
		/// </param>
		/// <param name="maxVal">
		/// </param>
		/// <param name="b_MsgOutput">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult GetNumericAttributeValue(string attributeName, ref int attributeVal, int minVal, int maxVal, bool b_MsgOutput)
		{

			//Get the attribute
			attributeVal = 0;
			// attributeVal is reset to 0 first, so a failed lookup leaves 0 in the caller's
			// variable.
			string strVal = m_currDBNode.GetAttributeText(attributeName);
			if(strVal != null)
			{
				try
				{
					// Convert.ToInt32 reads decimal text only. For example, "12" gives 12, while
					// "0x0C" or "12.5" throws and is reported as an invalid value; overflow is
					// caught the same way.
					attributeVal = System.Convert.ToInt32(strVal);
					//Check max <-> min
					if(minVal != 0 || maxVal != 0)
					{
						// The range test is skipped when both bounds are 0. A range error is
						// printed even when b_MsgOutput is false, which readPaletteEntry relies on
						// when it tries alternate names.
						if(attributeVal < minVal || attributeVal > maxVal)
						{
							BdnError.ErrorOutput(AuthAppResultCode.BdnValidOutOfRange, attributeName, minVal, maxVal);	//属性'%s'の値は '%d' 〜 '%d' の範囲です
							return new AuthAppResult(AuthAppResultCode.Error);
						}
					}
				}
				catch
				{
					// With b_MsgOutput false, parse failures and missing attributes return Error
					// silently, so the caller can try another attribute name.
					if(b_MsgOutput)
						BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, attributeName, strVal);	//属性の値が正しくありません
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}
			else
			{
				// A missing attribute gets the required-attribute code when messages are on.
				if(b_MsgOutput)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, attributeName);	//属性の値が正しくありません
				}
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			// Success means attributeVal holds a parsed value within range, or any parsed value
			// when both bounds are 0.
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Get the attribute's hex value
		/// </summary>
		/// <param name="str">
		/// </param>
		/// <param name="val">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult GetValOfHexString(string str, ref byte val)
		{
			// The result stays Error unless one of the two accepted forms parses.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
			val = 0;

			// Surrounding spaces are removed before the length test, so " 0x05 " is treated as
			// "0x05".
			str = str.Trim();

			//Convert str to byte because it is string of hex.
			try
			{
				// A 4-character value must start with "0x0", and only its last digit is parsed, as
				// decimal. For example, "0x07" gives 7, while "0x0A", "0x10" and "0007" leave
				// Error.
				if(str.Length == 4)
				{
					if(str.Substring(0, 3) == "0x0")
					{
						val = System.Convert.ToByte(str.Substring(3, 1));
						ret.Code = AuthAppResultCode.Success;
					}
				}
				else
				{
					// Any other length is parsed as a decimal byte: "5" gives 5, while "256"
					// overflows and leaves Error.
					val = System.Convert.ToByte(str);
					ret.Code = AuthAppResultCode.Success;
				}
			}
			catch{}

			// Exceptions are swallowed here; callers print their own message when the result is
			// Error.
			return ret;
		}

		/// <summary>
		/// Get the PTS
		/// </summary>
		/// <param name="name">
		/// </param>
		/// <param name="val">
		/// </param>
		/// <param name="pts">
		/// </param>
		/// <returns>
		/// </returns>
		private AuthAppResult GetPTS(string name, string val, ref ulong pts)
		{
			// The result stays Error unless an 11-character time code converts successfully.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			//Get the PTS check
			if(val == null)
			{
				// A null value is reported as a missing attribute, under the attribute name passed
				// in.
				BdnError.ErrorOutput(AuthAppResultCode.BdnAttributeRequiredError, name );	//%sなる属性の値が指定されてません
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}

			// Trimming lets " 00:00:13:28 " pass the length test.
			val = val.Trim();

			//Time code check
			try
			{
				//Convert the value stored string to PTS
				if(val.Length == 11)
				{
					// Only the form HH:MM:SS:FF is converted. The separator positions are not
					// checked, so "00;00;13;28" reads the same as "00:00:13:28", while
					// "0:00:13:28" is rejected.
					TimeCode tc;

					string strTime = null;

					// For example, "00:00:13:28" gives 0 hours, 0 minutes, 13 seconds and 28
					// frames. Text that is not a number throws, and the exception is swallowed
					// below.
					strTime = val.Substring(0, 2);
					tc.Hours = System.Convert.ToByte(strTime);

					strTime = val.Substring(3, 2);
					tc.Minutes = System.Convert.ToByte(strTime);

					strTime = val.Substring(6, 2);
					tc.Seconds = System.Convert.ToByte(strTime);

					strTime = val.Substring(9, 2);
					tc.Frames = System.Convert.ToByte(strTime);


					// The time code is checked against the file's frame rate and drop-frame
					// setting. When TimeConverter returns a different time code, the replacement
					// is reported and used instead.
					TimeCode conTc = TimeConverter.ConvertToValidTimeCode(tc, m_bBdn.Description.Format.FrameRate, m_bBdn.Description.Format.DropFrame);
					if(tc.Hours != conTc.Hours || tc.Minutes != conTc.Minutes || tc.Seconds != conTc.Seconds || tc.Frames != conTc.Frames)
					{
						string str = String.Format( "{0:D2}:{1:D2}:{2:D2}:{3:D2}", conTc.Hours, conTc.Minutes, conTc.Seconds, conTc.Frames);
						BdnError.ErrorOutput(AuthAppResultCode.BdnAdjustedSteps, name, val, str);	//'%s'の '%s' は '%s' と変更されました。
					}
					// The PTS is computed from the possibly adjusted time code, so Format must
					// already be read; readNodeDescription stores the frame rate before its first
					// GetPTS call.
					pts = TimeConverter.TimeCodeToPTS(conTc, m_bBdn.Description.Format.FrameRate, m_bBdn.Description.Format.DropFrame);
					ret.Code = AuthAppResultCode.Success;
				}

			}
			catch{}

			// Every failure after the null check reaches this single message, which shows the
			// trimmed text.
			if(!ret.IsResultSuccess)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidValue, name, val);	//%sなる属性の値が正しくありません "%s"
			}
			return ret;
		}

	}
}
