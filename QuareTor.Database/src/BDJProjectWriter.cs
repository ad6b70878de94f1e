/*
 * Serializes a project's data set to XML in the layout used for the BDJ editor by overriding block
 * writers of ProjectWriter. WriteContentOfDocumentV1 fixes the block sequence. Each block method
 * opens an element, delegates to per-item writers, and closes it, so every WriteStartElement is
 * matched by one WriteEndElement within the same method. Per-item writers look each record up by
 * ID through the inherited m_dataSetAccessor.
 */
using System.Xml;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
	public class BDJProjectWriter : ProjectWriter
	{
		public BDJProjectWriter( DataSetAccessor dataSetAccessor )
			: base( dataSetAccessor )
		{
		}

		
		/// <summary>
		/// Blocks are written in this fixed order, with the style block ahead of the playlist and
		/// clip blocks; reordering these calls changes the sequence of elements in the output
		/// document.
		/// </summary>
		protected override void WriteContentOfDocumentV1( XmlWriter writer )
		{
			WriteDBFileInfoBlock( writer );

			WriteProjectInfoBlock( writer );

			WriteAssetBlock( writer );

			WritePGIGTextSTBlock( writer );
			WritePlayListBlock( writer );
			WritePlayItemBlock( writer );
			WritePLMarkBlock( writer );
			WriteSubPathBlock( writer );
			WriteSubPlayItemBlock( writer );
			WriteClipInfoBlock( writer );

			WriteIndexBlock( writer );

			WriteBDJavaBlock( writer );
		}


		/// <summary>
		///  DBファイルの情報
		/// </summary>
		/// <param name="writer"></param>
		protected override void WriteDBFileInfoBlock( XmlWriter writer )
		{
			writer.WriteStartElement( "DBFileInfo" );
			// ToString on the enum writes the member name, so the attribute reads "ForBDJEditor";
			// renaming that member changes the file type written.
			writer.WriteAttributeString( "DBFileType", DBFileFormat.ForBDJEditor.ToString() );
			writer.WriteEndElement();	
		}


		protected override void WriteAssetBlock( XmlWriter writer )
		{
			// Only these five asset kinds are written inside Asset_Block, in this order.
			writer.WriteStartElement( "Asset_Block" );
			{
				WriteAudioBlock( writer );
				WritePGBlock( writer );
				WriteTextSTBlock( writer );
				WriteSoundBlock( writer );
				WriteFontBlock( writer );
			}
			writer.WriteEndElement(); //Asset_Block
		}
		

		/// <summary>
		/// 1つのテキスト字幕エレメントの記述
		/// </summary>
		protected override void WriteTextST( XmlWriter writer, long id )
		{
			DbTextSubtitle textST = m_dataSetAccessor.GetDbTextSubtitleByID( id );
			writer.WriteStartElement( "TextST" );
			writer.WriteAttributeString( "ID", XmlConvert.ToString( textST.GetId() ) );
			// The encode type is written as the enum's integer value; for
			// DbEncodeType.TextSubtitle, counting from Unknown as 0, that is 10.
			writer.WriteAttributeString( "EncodeType", XmlConvert.ToString( (int)textST.GetDbEncodeType() ) );
			writer.WriteAttributeString( "UpdateFlag", XmlConvert.ToString( textST.GetIsUpdate() ) );
			InternalWriteElementString( writer, textST.IsDialogStyleIdRefFlg(), "DialogStyleIDRef", 
				XmlConvert.ToString( textST.GetDialogStyleIdRef() ) );
			writer.WriteEndElement(); //TextST
		}


		protected override void WritePGIGTextSTBlock( XmlWriter writer )
		{
			writer.WriteStartElement( "PGIGTextST_Block" );
			WriteDialogStyleBlock( writer );
			WriteRegionStyleBlock( writer );
			writer.WriteEndElement();	//PGIGTextST_Block
		}


		/// <summary>
		/// DialogStyleの記述
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="id"></param>
		protected override void WriteDialogStyle( XmlWriter writer, long id )
		{
			DbDialogStyle dialogStyle = m_dataSetAccessor.GetDbDialogStyleByID( id );
			writer.WriteStartElement( "DialogStyle" );
			writer.WriteAttributeString( "ID", XmlConvert.ToString( dialogStyle.GetId() ) );
			// With an empty region style list the RegionStyleIDList wrapper is left out, so the
			// DialogStyle element carries only its ID; otherwise each ID becomes one
			// RegionStyleIDRef child.
			if ( dialogStyle.GetRegionStyleIdList().Count > 0 ) {
				writer.WriteStartElement( "RegionStyleIDList" );
				foreach ( long regionStyleIDRef in dialogStyle.GetRegionStyleIdList() ) {
					writer.WriteElementString( "RegionStyleIDRef", 
						XmlConvert.ToString( regionStyleIDRef ) );
				}
				writer.WriteEndElement(); //RegionStyleIDList
			}
			writer.WriteEndElement(); //DialogStyle
		}


		/// <summary>
		/// RegionStyleの記述
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="id"></param>
		protected override void WriteRegionStyle( XmlWriter writer, long id )
		{
			DbRegionStyle regionStyle = m_dataSetAccessor.GetDbRegionStyleByID( id );
			writer.WriteStartElement( "RegionStyle" );
			writer.WriteAttributeString( "ID", XmlConvert.ToString( regionStyle.GetId() ) );
			if ( regionStyle.GetUserControlStyleIdList().Count > 0 ) {
				writer.WriteStartElement( "UserControlStyleIDList" );
				// The loop variable holds user control style IDs, each written as one
				// UserControlStyleIDRef child; an empty list leaves out the wrapper, as in
				// WriteDialogStyle.
				foreach ( long regionStyleIDRef in regionStyle.GetUserControlStyleIdList() ) {
					writer.WriteElementString( "UserControlStyleIDRef", 
						XmlConvert.ToString( regionStyleIDRef ) );
				}
				writer.WriteEndElement(); //UserControlStyleIDList
			}
			writer.WriteEndElement(); //RegionStyle
		}
	}
}
