/*
 * Builds an XML tree describing a BD title's playing-time entries and BD-J use, then saves it to a
 * file. The constructor creates the tree accessor, SetContents fills it, Write saves it, and
 * Dispose clears it and sets the accessor to null. SetContents must run before Write for the file
 * to hold any content. After Dispose, calling any other method dereferences the null accessor.
 */
using QuareTor.Xml;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// BDCMF Contents Information Writer Class
	/// </summary>
	public class INFOforBDCMFWriter
	{
		private const string SchemaFileName = "BDCMFschema.xsd";
		private QuareTor.Xml.BdAuthoringAccessXml access;

		/// <summary>
		/// Constructor
		/// </summary>
		public INFOforBDCMFWriter()
		{
			access = new QuareTor.Xml.BdAuthoringAccessXml();
		}

		/// <summary>
		/// Releases the DOM.
		/// </summary>
		public void Dispose()
		{
			// The null check lets Dispose be called more than once without error.
			if (access != null)
			{
				access.ClearDom();
				access = null;
			}
		}

		/// <summary>
		/// Set BDCMF file contents.
		/// </summary>
		/// <param name="playingTimeInfo">Play-time information container.</param>
		public bool SetContents(QuareTor.Library.BD.PlayingTimeInfo playingTimeInfo)
		{
			bool result = false;
			QuareTor.Xml.DbNode node;
			QuareTor.Xml.XmlInfo xmlInfo = new QuareTor.Xml.XmlInfo();

			
			try
			{
				//Namespace
				access.AddNamespaceInfo("xsi", "http://www.w3.org/2001/XMLSchema-instance");
				//XmlInfo
				xmlInfo.isQualifiedAttribute = false;
				// Elements are written namespace-qualified and attributes unqualified, with no
				// default namespace URI or prefix set.
				xmlInfo.isQualifiedElement = true;
				xmlInfo.xmlNamespaceInfo.xmlNamespaceURI = null;
				xmlInfo.xmlNamespaceInfo.xmlPrefix = null;
				access.SetXmlInfo(xmlInfo);


				// The tree is built only when this search finds nothing. If a node is found,
				// nothing is added and SetContents returns false.
				QuareTor.Xml.DbNode node_bdcmf = access.SearchElement(null, "BDCMFInfo2", null, null, null, true);
				if (node_bdcmf == null)
				{
					//<BDCMFInfo>
					node = access.CreateElement("BDCMFInfo");
					// Added with no parent and then used as the parent of everything below, so
					// this node also receives the namespace declaration and the schema location.
					node_bdcmf = access.AddElement(node, null);
					//Namespace set
					access.SetNamespaceDeclare(node_bdcmf);
					access.SetSchemaLocation(SchemaFileName, node_bdcmf);
					//<TitleInfo>
					node = access.CreateElement("TitleInfo");
					QuareTor.Xml.DbNode node_titleinfo = access.AddElement(node, node_bdcmf);
					//<PlayingTimeInfo>
					System.Collections.ArrayList arrayList = playingTimeInfo.GetPlayingTimeTable();
					// Each table entry adds one PlayingTimeInfo child under TitleInfo, carrying
					// its Codec and Duration. An empty table adds none, but ContentInfo is still
					// written.
					foreach (QuareTor.Library.BD.PlayingTimeInfo.PlayingTime playingTime in arrayList)
					{
						node = access.CreateElement("PlayingTimeInfo");
						QuareTor.Xml.DbNode node_playingtimeinfo = access.AddElement(node, node_titleinfo);
						node_playingtimeinfo.SetAttributeText("Codec", playingTime.codec);
						node_playingtimeinfo.SetAttributeText("Duration", playingTime.GetDuration());

					}
					//<ContentInfo>
					node = access.CreateElement("ContentInfo");
					{
						QuareTor.Xml.DbNode node_contentinfo = access.AddElement(node, node_titleinfo);
						// The BD-J attribute is USE when the flag is set, otherwise NONE.
						if (playingTimeInfo.BDJ)
						{
							node_contentinfo.SetAttributeText("BD-J", "USE");
						}
						else
						{
							node_contentinfo.SetAttributeText("BD-J", "NONE");
						}
						node_contentinfo.SetAttributeText("BD-Live", "NONE"); //fixed.
						// Reached only after the whole tree has been built, so a true result means
						// new content was added.
						result = true;
					}
				}
			}
			catch
			{
				throw;
			}
			return(result);
		}

		/// <summary>
		///  Output Contents Information DomTree to file
		/// </summary>
		/// <param name="filePath">Output file path</param>
		public bool Write(string filePath)
		{
			bool result = false;
			// Passes on the accessor's save result unchanged.
			result = access.SaveXml(filePath);
			return(result);
		}
	}
}
