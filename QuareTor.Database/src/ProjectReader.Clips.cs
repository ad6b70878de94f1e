using System;
using System.Xml;
using System.Collections;

using QuareTor.Common;

namespace QuareTor.Database
{
public partial class ProjectReader
{
  /// <summary>
  /// Reads one ClipInfo element and stores the resulting clip. If the reader is not on a ClipInfo
  /// element after skipping whitespace and comments, it returns without consuming anything.
  /// </summary>
  protected void ReadClipInfo( SafeXmlTextReader reader )
  {
    // check node-map.
    if ( reader.MoveToContent() != XmlNodeType.Element || ! string.Equals(reader.Name, "ClipInfo") )
      return;

    // set attribute.
    Int64   id             = -1;
    // Defaults used when an attribute is absent: ID -1, BDID 0, both flags off, and the content
    // counted as used.
    Int32   bdId           = 0;
    Boolean updateFlag     = false;
    Boolean tsUpdateFlag   = false;
    Boolean is_used_content = true;
    if( reader.MoveToAttribute("ID") ){
      // XmlConvert throws on a malformed value, so a bad attribute aborts the whole clip read.
      id = XmlConvert.ToInt64( reader.Value );
    }
    if ( reader.MoveToAttribute("BDID") ){
      bdId = XmlConvert.ToInt32( reader.Value );
    }
    if ( reader.MoveToAttribute("UpdateFlag") ){
      updateFlag = XmlConvert.ToBoolean( reader.Value );
    }
    if ( reader.MoveToAttribute("TSUpdateFlag") ){
      tsUpdateFlag = XmlConvert.ToBoolean( reader.Value );
    }
    if ( reader.MoveToAttribute( "IsUsedContent" ) ){
      is_used_content = XmlConvert.ToBoolean( reader.Value );
    }

    DbClipInfo dbClip = new DbClipInfo();
    dbClip.SetId( id );
    dbClip.SetBDID( bdId );
    dbClip.SetIsUpdate( updateFlag );
    dbClip.SetTsUpdateFlag( tsUpdateFlag );
    dbClip.SetIsUsedContent( is_used_content );

    // move to content.
    reader.MoveToElement();

    if ( reader.IsEmptyElement ){
      m_dataSetAccessor.SetDbClipInfo( dbClip );
      reader.Skip();
      return;
    }

    // start to read.
    reader.ReadStartElement("ClipInfo");

    // clip info primary member.
    while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
      // Text and other non-element nodes are skipped so the loop always advances.
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      // When the table reports the element as handled, the loop goes straight to the next node.
      // Only unhandled names fall through to the list branches below.
      if ( ClipInfoAnalyzeTable.Analyze( reader, dbClip ) )
        continue;
      
      if ( string.Equals(reader.Name, "RefPlayItemInfoList") ){
        // An empty element has no end tag, so ReadStartElement followed by ReadEndElement would
        // fail. Skip consumes it in one step and adds nothing.
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          // The whole list is read before any item is added, so a read that throws part way leaves
          // the clip without these items.
          ArrayList refPlayItemInfoList = new ArrayList();
          reader.ReadStartElement("RefPlayItemInfoList");
          ReadContentOfRefPlayItemInfoList( reader, refPlayItemInfoList );
          reader.ReadEndElement();

          foreach ( DbRefPlayItemInfo refPlayItemInfo in refPlayItemInfoList )
            dbClip.AddRefPlayItemInfo( refPlayItemInfo );
        }
      }else if ( string.Equals(reader.Name, "RefSubPlayItemInfoList") ){
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          ArrayList refSubPlayItemInfoList = new ArrayList();
          reader.ReadStartElement("RefSubPlayItemInfoList");
          ReadContentOfRefSubPlayItemInfoList( reader, refSubPlayItemInfoList );
          reader.ReadEndElement();
          
          foreach ( DbRefSubPlayItemInfo refSubPlayItemInfo in refSubPlayItemInfoList )
            dbClip.AddRefSubPlayItemInfo( refSubPlayItemInfo );
        }
      }else if ( string.Equals(reader.Name, "Loop_VideoStream") ){
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          ArrayList loop_VideoStream = new ArrayList();
          reader.ReadStartElement("Loop_VideoStream");
          ReadContentOfLoop_VideoStream( reader, loop_VideoStream );
          reader.ReadEndElement();

          foreach ( DbClipStreamInfo clipStreamInfo in loop_VideoStream )
            dbClip.AddLoop_VideoStream( clipStreamInfo );
        }
      }else if ( string.Equals(reader.Name, "LoopPrimaryAudioStream") ){
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          ArrayList loopPrimaryAudioStream = new ArrayList();
          reader.ReadStartElement("LoopPrimaryAudioStream");
          ReadContentOfLoopPrimaryAudioStream_Clip( reader, loopPrimaryAudioStream );
          reader.ReadEndElement();

          foreach ( DbClipStreamInfo clipStreamInfo in loopPrimaryAudioStream )
            dbClip.AddLoopPrimaryAudioStream( clipStreamInfo );
        }
      }else if ( string.Equals(reader.Name, "LoopPGStream") ){
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          ArrayList loopPGStream = new ArrayList();
          reader.ReadStartElement("LoopPGStream");
          ReadContentOfLoopPGStream( reader, loopPGStream );
          reader.ReadEndElement();

          foreach ( DbClipStreamInfo clipStreamInfo in loopPGStream )
            dbClip.AddLoopPGStream( clipStreamInfo );
        }
      }else if ( string.Equals(reader.Name, "LoopIGStream") ){
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          ArrayList loopIGStream = new ArrayList();
          reader.ReadStartElement("LoopIGStream");
          ReadContentOfLoopIGStream_Clip( reader, loopIGStream );
          reader.ReadEndElement();

          foreach ( DbClipStreamInfo clipStreamInfo in loopIGStream )
            dbClip.AddLoopIGStream( clipStreamInfo );
        }
      }else if ( string.Equals(reader.Name, "LoopTextSTStream") ){
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          ArrayList loopTextSTStream = new ArrayList();
          reader.ReadStartElement("LoopTextSTStream");
          ReadContentOfLoopTextSTStream( reader, loopTextSTStream );
          reader.ReadEndElement();

          foreach ( DbClipStreamInfo clipStreamInfo in loopTextSTStream )
            dbClip.AddLoopTextSTStream( clipStreamInfo );
        }
      }else if ( string.Equals(reader.Name, "LoopSecondaryAudioStream") ){
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          ArrayList loopSecondaryAudioStream = new ArrayList();
          reader.ReadStartElement("LoopSecondaryAudioStream");
          ReadContentOfLoopSecondaryAudioStream_Clip( reader, loopSecondaryAudioStream );
          reader.ReadEndElement();

          foreach ( DbClipStreamInfo clipStreamInfo in loopSecondaryAudioStream )
            dbClip.AddLoopSecondaryAudioStream( clipStreamInfo );
        }
      }else if ( string.Equals(reader.Name, "LoopSecondaryVideoStream") ){
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          ArrayList loopSecondaryVideoStream = new ArrayList();
          reader.ReadStartElement("LoopSecondaryVideoStream");
          ReadContentOfLoopSecondaryVideoStream_Clip( reader, loopSecondaryVideoStream );
          reader.ReadEndElement();

          foreach ( DbClipStreamInfo clipStreamInfo in loopSecondaryVideoStream )
            dbClip.AddLoopSecondaryVideoStream( clipStreamInfo );
        }
      }else if (string.Equals(reader.Name, "HDMVCopyControlDescriptor")){
        if (reader.IsEmptyElement) {
          reader.Skip();
        }
        else {
          // A non-empty copy-control descriptor forces both update flags on. This overrides
          // whatever the UpdateFlag and TSUpdateFlag attributes said. The descriptor's content is
          // then skipped and never stored.
          dbClip.SetIsUpdate(true);
          dbClip.SetTsUpdateFlag(true);
          reader.Skip();
        }
      }else if (string.Equals(reader.Name, "IsSetCopyControlDescriptor")) {
        // Copy-control settings are read past without being kept, the same as unknown elements.
        reader.Skip();
      }
      else if (string.Equals(reader.Name, "CopyPermissionIndicator")) {
        reader.Skip();
      }
      else if (string.Equals(reader.Name, "IsSetCopyPermissionIndicator")) {
        reader.Skip();
      }
      else{
        // Unknown elements are skipped so that newer or foreign content does not stop the load.
        reader.Skip();
      }
    }// ClipInfo primary member.

    // The clip is handed to the data set before its closing tag is consumed.
    m_dataSetAccessor.SetDbClipInfo( dbClip );
    reader.ReadEndElement();
  }

  /// <summary>
  /// Collects only non-empty RefPlayItemInfo children. Empty ones and other names are dropped, so
  /// the list may be shorter than the element count.
  /// </summary>
  protected void ReadContentOfRefPlayItemInfoList( SafeXmlTextReader reader, ArrayList refPlayItemInfoList )
  {
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "RefPlayItemInfo") ){
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }else{
          DbRefPlayItemInfo refPlayItemInfo = new DbRefPlayItemInfo();
          reader.ReadStartElement("RefPlayItemInfo");
          ReadContentOfRefPlayItemInfo( reader, refPlayItemInfo );
          reader.ReadEndElement();
          refPlayItemInfoList.Add( refPlayItemInfo );
        }
      }else{
        reader.Skip();
      }
    }
  }
  protected void ReadContentOfRefPlayItemInfo( SafeXmlTextReader reader, DbRefPlayItemInfo refPlayItemInfo )
  {
    // RefPlayItemInfo primary member.
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      // Members the table does not recognise are skipped.
      if ( RefPlayItemInfoAnalyzeTable.Analyze( reader, refPlayItemInfo ) )
        continue;
      else
        reader.Skip();
    }// RefPlayItemInfo primary member.
  }
  /// <summary>
  /// Same rules as the RefPlayItemInfo list: only non-empty RefSubPlayItemInfo children are kept.
  /// </summary>
  protected void ReadContentOfRefSubPlayItemInfoList( SafeXmlTextReader reader, ArrayList refSubPlayItemInfoList )
  {
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "RefSubPlayItemInfo") )
      {
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }
        else{
          DbRefSubPlayItemInfo refSubPlayItemInfo = new DbRefSubPlayItemInfo();
          reader.ReadStartElement("RefSubPlayItemInfo");
          ReadContentOfRefSubPlayItemInfo( reader, refSubPlayItemInfo );
          reader.ReadEndElement();
          refSubPlayItemInfoList.Add( refSubPlayItemInfo );
        }
      }
      else{
        reader.Skip();
      }
    }
  }
  protected void ReadContentOfRefSubPlayItemInfo( SafeXmlTextReader reader, DbRefSubPlayItemInfo refSubPlayItemInfo )
  {
    // RefSubPlayItemInfo primary member.
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( RefSubPlayItemInfoAnalyzeTable.Analyze( reader, refSubPlayItemInfo ) )
        continue;
      else
        reader.Skip();
    }// RefSubPlayItemInfo primary member.
  }

  /// <summary>
  /// All seven stream loops read ClipStreamInfo children the same way. Only the list they fill
  /// differs.
  /// </summary>
  protected void ReadContentOfLoop_VideoStream( SafeXmlTextReader reader, ArrayList loop_VideoStream )
  {
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "ClipStreamInfo") )
      {
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }
        else{            
          DbClipStreamInfo clipStreamInfo = new DbClipStreamInfo();
          reader.ReadStartElement("ClipStreamInfo");
          ReadContentOfClipStreamInfo( reader, clipStreamInfo );
          reader.ReadEndElement();
          loop_VideoStream.Add( clipStreamInfo );
        }
      }
      else{
        reader.Skip();
      }
    }
  }

  protected void ReadContentOfLoopPrimaryAudioStream_Clip( SafeXmlTextReader reader, ArrayList loopPrimaryAudioStream )
  {
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "ClipStreamInfo") )
      {
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }
        else{
          DbClipStreamInfo clipStreamInfo = new DbClipStreamInfo();
          reader.ReadStartElement("ClipStreamInfo");
          ReadContentOfClipStreamInfo( reader, clipStreamInfo );
          reader.ReadEndElement();
          loopPrimaryAudioStream.Add( clipStreamInfo );
        }
      }
      else{
        reader.Skip();
      }
    }
  }
  protected void ReadContentOfLoopPGStream( SafeXmlTextReader reader, ArrayList loopPGStream )
  {
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "ClipStreamInfo") )
      {
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }
        else{
          DbClipStreamInfo clipStreamInfo = new DbClipStreamInfo();
          reader.ReadStartElement("ClipStreamInfo");
          ReadContentOfClipStreamInfo( reader, clipStreamInfo );
          reader.ReadEndElement();
          loopPGStream.Add( clipStreamInfo );
        }
      }
      else{
        reader.Skip();
      }
    }
  }
  protected void ReadContentOfLoopIGStream_Clip( SafeXmlTextReader reader, ArrayList loopIGStream )
  {
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "ClipStreamInfo") )
      {
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }
        else{
          DbClipStreamInfo clipStreamInfo = new DbClipStreamInfo();
          reader.ReadStartElement("ClipStreamInfo");
          ReadContentOfClipStreamInfo( reader, clipStreamInfo );
          reader.ReadEndElement();
          loopIGStream.Add( clipStreamInfo );
        }
      }
      else{
        reader.Skip();
      }
    }
  }
  protected void ReadContentOfLoopTextSTStream( SafeXmlTextReader reader, ArrayList loopTextSTStream )
  {
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "ClipStreamInfo") )
      {
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }
        else{
          DbClipStreamInfo clipStreamInfo = new DbClipStreamInfo();
          reader.ReadStartElement("ClipStreamInfo");
          ReadContentOfClipStreamInfo( reader, clipStreamInfo );
          reader.ReadEndElement();
          loopTextSTStream.Add( clipStreamInfo );
        }
      }
      else{
        reader.Skip();
      }
    }
  }
  protected void ReadContentOfLoopSecondaryAudioStream_Clip( SafeXmlTextReader reader, ArrayList loopSecondaryAudioStream )
  {
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "ClipStreamInfo") )
      {
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }
        else{
          DbClipStreamInfo clipStreamInfo = new DbClipStreamInfo();
          reader.ReadStartElement("ClipStreamInfo");
          ReadContentOfClipStreamInfo( reader, clipStreamInfo );
          reader.ReadEndElement();
          loopSecondaryAudioStream.Add( clipStreamInfo );
        }
      }
      else{
        reader.Skip();
      }
    }
  }
  protected void ReadContentOfLoopSecondaryVideoStream_Clip( SafeXmlTextReader reader, ArrayList loopSecondaryVideoStream )
  {
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "ClipStreamInfo") )
      {
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }
        else{
          DbClipStreamInfo clipStreamInfo = new DbClipStreamInfo();
          reader.ReadStartElement("ClipStreamInfo");
          ReadContentOfClipStreamInfo( reader, clipStreamInfo );
          reader.ReadEndElement();
          loopSecondaryVideoStream.Add( clipStreamInfo );
        }
      }
      else{
        reader.Skip();
      }
    }
  }

  /// <summary>
  /// Shared by every stream loop. Fields come from the table, plus an optional nested
  /// StreamTimeInfo.
  /// </summary>
  protected void ReadContentOfClipStreamInfo( SafeXmlTextReader reader, DbClipStreamInfo clipStreamInfo )
  {
    //ClipStreamInfo common member.
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( ClipStreamInfoAnalyzeTable.Analyze( reader, clipStreamInfo ) )
        continue;
      else if ( string.Equals(reader.Name, "StreamTimeInfo") )
      {
        if ( reader.IsEmptyElement ){
          reader.Skip();
        }
        else{
          DbStreamTimeInfo streamTimeInfo = new DbStreamTimeInfo();
          reader.ReadStartElement("StreamTimeInfo");
          ReadContentOfStreamTimeInfo( reader, streamTimeInfo );
          reader.ReadEndElement();
          // SetStreamTimeInfo is called once for each non-empty StreamTimeInfo element in the
          // stream.
          clipStreamInfo.SetStreamTimeInfo( streamTimeInfo );
        }
      }
      else{
        reader.Skip();
      }
    }// ClipStreamInfo common member.
  }

  protected void ReadContentOfStreamTimeInfo( SafeXmlTextReader reader, DbStreamTimeInfo streamTimeInfo )
  {
    // StreamTimeInfo primary member.
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( StreamTimeInfoAnalyzeTable.Analyze( reader, streamTimeInfo ) )
        continue;
      else
        reader.Skip();
    }// StreamTimeInfo primary member.
  }

  /// <summary>
  /// Reads a block of DownMixCoefficient elements. An empty block adds nothing to the data set.
  /// </summary>
  protected void ReadDownMixCoefficientBlock( SafeXmlTextReader reader )
  {
    // check node-map.
    if ( reader.MoveToContent() != XmlNodeType.Element || ! string.Equals(reader.Name, "DownMixCoefficient_Block") )
      return;
    
    if( reader.IsEmptyElement )
    {
      reader.Skip();
      return;
    }
    reader.ReadStartElement("DownMixCoefficient_Block");

    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "DownMixCoefficient") )
        ReadDownMixCoefficient( reader );

      else
        reader.Skip();
    }
    reader.ReadEndElement();
  }
  /// <summary>
  /// Each non-empty coefficient is stored in the data set on its own, once its whole content is
  /// read.
  /// </summary>
  protected void ReadDownMixCoefficient( SafeXmlTextReader reader )
  {
    // check node-map.
    if ( reader.MoveToContent() != XmlNodeType.Element || ! string.Equals(reader.Name, "DownMixCoefficient") )
      return;
    
    // An empty element is dropped even if it carries an ID attribute, because the attribute is
    // never read.
    if( reader.IsEmptyElement )
    {
      reader.Skip();
      return;
    }
    
    // set attribute.
    Int64 id = -1;
    // Without an ID attribute the coefficient is stored with ID -1.
    if( reader.MoveToAttribute("ID") ){
      id = XmlConvert.ToInt64( reader.Value );
    }

    DbDownMixCoefficient downMixCoeff = new DbDownMixCoefficient();
    downMixCoeff.SetId( id );

    // move to content.
    reader.MoveToElement();

    // start to read.
    reader.ReadStartElement("DownMixCoefficient");

    // DownMixCoefficient primary member.
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( DownMixCoefficientAnalyzeTable.Analyze( reader, downMixCoeff ) )
        continue;

      else if ( string.Equals(reader.Name, "CoefficientEntry") )
        ReadCoefficientEntry( reader, downMixCoeff );

      else
        reader.Skip();
    }// DownMixCoefficient primary member.

    // Storing happens after all entries are attached, so the data set receives the complete
    // coefficient.
    m_dataSetAccessor.SetDbDownMixCoefficient( downMixCoeff );
    reader.ReadEndElement();
  }
  /// <summary>
  /// Builds one entry and attaches it to the given coefficient. An empty CoefficientEntry is not
  /// attached.
  /// </summary>
  protected void ReadCoefficientEntry( SafeXmlTextReader reader, DbDownMixCoefficient coeff )
  {
    // check node-map.
    if ( reader.MoveToContent() != XmlNodeType.Element || ! string.Equals(reader.Name, "CoefficientEntry") )
      return;
    
    if( reader.IsEmptyElement )
    {
      reader.Skip();
      return;
    }
    
    DbCoefficientEntry coeffEntry = new DbCoefficientEntry();

    // start to read.
    reader.ReadStartElement("CoefficientEntry");

    // CoefficientEntry primary member.
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( CoefficientEntryAnalyzeTable.Analyze( reader, coeffEntry ) )
        continue;

      else if ( string.Equals(reader.Name, "CoefficientInfo") )
        ReadCoefficientInfo( reader, coeffEntry );

      else
        reader.Skip();
    }// CoefficientEntry primary member.

    // The entry is added only after its CoefficientInfo children are read, so it reaches the
    // coefficient complete.
    coeff.AddCoefficientEntry( coeffEntry );
    reader.ReadEndElement();
  }
  /// <summary>
  /// An empty CoefficientInfo adds nothing. Otherwise the info is attached to the entry after its
  /// members are read.
  /// </summary>
  protected void ReadCoefficientInfo( SafeXmlTextReader reader, DbCoefficientEntry coeffEntry )
  {
    // check node-map.
    if ( reader.MoveToContent() != XmlNodeType.Element || ! string.Equals(reader.Name, "CoefficientInfo") )
      return;
    
    if( reader.IsEmptyElement )
    {
      reader.Skip();
      return;
    }
    
    DbCoefficientInfo coeffInfo = new DbCoefficientInfo();

    // start to read.
    reader.ReadStartElement("CoefficientInfo");

    // CoefficientInfo primary member.
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( CoefficientInfoAnalyzeTable.Analyze( reader, coeffInfo ) )
        continue;
      else
        reader.Skip();
    }// CoefficientInfo primary member.

    coeffEntry.AddCoefficientInfo( coeffInfo );
    reader.ReadEndElement();
  }

  /// <summary>
  /// Reads a block of user-operation mask tables. Each table is stored as it is read.
  /// </summary>
  protected void ReadUOMaskTableBlock( SafeXmlTextReader reader )
  {
    // check node-map.
    if ( reader.MoveToContent() != XmlNodeType.Element || ! string.Equals(reader.Name, "UO_mask_table_Block") )
      return;
    
    if( reader.IsEmptyElement )
    {
      reader.Skip();
      return;
    }
    reader.ReadStartElement("UO_mask_table_Block");

    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( string.Equals(reader.Name, "UO_mask_table") )
        ReadUOMaskTable( reader );

      else
        reader.Skip();
    }
    reader.ReadEndElement();
  }
  /// <summary>
  /// Without an ID attribute the table is stored with ID -1.
  /// </summary>
  protected void ReadUOMaskTable( SafeXmlTextReader reader )
  {
    // check node-map.
    if ( reader.MoveToContent() != XmlNodeType.Element || ! string.Equals(reader.Name, "UO_mask_table") )
      return;
    
    // set attribute.
    long id = -1;
    if ( reader.MoveToAttribute("ID") ){
      id = XmlConvert.ToInt64( reader.Value );
    }

    // create result.
    DbUoMaskTable dbUoMaskTable = new DbUoMaskTable();
    dbUoMaskTable.SetId( id );

    // move to content.
    reader.MoveToElement();

    if ( reader.IsEmptyElement ){
      m_dataSetAccessor.SetDbUoMaskTable( dbUoMaskTable );
      reader.Skip();
      return;
    }

    // start to read.
    reader.ReadStartElement("UO_mask_table");

    // Analysis Primary Member.
    while ( reader.MoveToContent() != XmlNodeType.EndElement )
    {
      if ( reader.NodeType != XmlNodeType.Element ){
        reader.Skip();
        continue;
      }

      if ( UOMaskTableAnalyzeTable.Analyze( reader, dbUoMaskTable ) )
        continue;

      else if ( string.Equals(reader.Name, "PG_textST_change_mask") )
        reader.Skip();
      else if( string.Equals( reader.Name, "select_menu_language_mask" ) )
        reader.Skip();
      else if( string.Equals( reader.Name, "PiP_PG_textST_enable_disable_mask" ) )
        reader.Skip();
      else
        reader.Skip();
    }// Analysis Primary Member.

    // this data is valid ( useable read ). then add data set.
    m_dataSetAccessor.SetDbUoMaskTable( dbUoMaskTable );

    reader.ReadEndElement();
  }
}
}
