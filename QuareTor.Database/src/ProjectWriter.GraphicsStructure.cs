/*
 * Serialises graphics and style records held by m_dataSetAccessor into XML through an XmlWriter.
 * Each block method asks the accessor for the asset IDs of one DbDataObjectType, opens a container
 * element and hands each ID to a per-record writer. Each record writer fetches its record by ID,
 * writes ID (and for some types DataType) attributes, then Name, ParentObjectID and IsVirtual,
 * then type-specific optional values through InternalWriteElementString and lists of ID
 * references. Every method closes each element it opens, so the writer ends at the depth where it
 * started and blocks can be written one after another. The writer must already be positioned where
 * an element is allowed.
 */
using System.IO;
using System.Xml;

namespace QuareTor.Database
{
	public partial class ProjectWriter
	{
		#region Business Logic WriteXxxx()

		/// <summary>
		/// Summary: writer IGPGPaletteBlock ( Resource Database Data Stream Definition section 5.4.2.1)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteIGPGPaletteBlock(XmlWriter writer)
		{	
			// The block element is opened before the query, so an empty ID list still yields an
			// empty IGPGPalette_Block element rather than no element.
			writer.WriteStartElement("IGPGPalette_Block");

            // The type array holds only IGPG_PALETTE, so only palettes of that type are listed;
            // each ID goes to WriteIGPGPalette in the order the accessor returns them, and that
            // order is the order of the output.
            foreach (long elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { 
                DbDataObjectType.IGPG_PALETTE}))
			{
				WriteIGPGPalette(writer, elem);
			}

			// Closing here balances the start tag above, leaving the writer back at the caller's
			// depth for the next block.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer TextSTPaletteBlock ( Resource Database Data Stream Definition section 5.4.2.2)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteTextSTPaletteBlock(XmlWriter writer)
		{	
			writer.WriteStartElement("TextSTPalette_Block");

            // Entries are taken as object and unboxed with (long), so each entry must hold a boxed
            // long; a boxed int or any other type throws InvalidCastException at the cast.
            foreach (object elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { 
                DbDataObjectType.TEXTST_PALETTE}))
			{
				WriteTextSTPalette(writer, (long)elem);
			}

			// Closes TextSTPalette_Block after the last palette; with no palettes the element is
			// empty.
			writer.WriteEndElement();
		}
		

		/// <summary>
		/// Summary: writer BOGBlock ( Resource Database Data Stream Definition section 5.4.2.3)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteBOGBlock(XmlWriter writer)
		{	
			writer.WriteStartElement("BOG_Block");

			// Only assets of type BOG are listed; each is written as one BOG element by WriteBOG.
			foreach (object elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.BOG }))
			{
				WriteBOG(writer, (long)elem);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer ButtonBlock ( Resource Database Data Stream Definition section 5.4.2.4)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteButtonBlock(XmlWriter writer)
		{	
			writer.WriteStartElement("Button_Block");

			// Assets typed BO are the ones written inside Button_Block, one WriteButton call per
			// ID.
			foreach (object elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.BO }))
			{
				WriteButton(writer, (long)elem);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer DialogStyleBlock ( Resource Database Data Stream Definition section 5.5.2.1)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteDialogStyleBlock(XmlWriter writer)
		{	
			writer.WriteStartElement("DialogStyle_Block");

			// Dialog styles, region styles and user control styles below follow the same pattern:
			// one type in the query, one record writer per ID.
			foreach (object elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.DIALOG_STYLE }))
			{
				WriteDialogStyle(writer, (long)elem);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer RegionStyleBlock ( Resource Database Data Stream Definition section 5.5.2.2)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteRegionStyleBlock(XmlWriter writer)
		{	
			writer.WriteStartElement("RegionStyle_Block");

			foreach (object elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.REGION_STYLE }))
			{
				WriteRegionStyle(writer, (long)elem);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer UserControlStyleBlock ( Resource Database Data Stream Definition section 5.5.2.3)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteUserControlStyleBlock(XmlWriter writer)
		{	
			writer.WriteStartElement("UserControlStyle_Block");

			foreach (object elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.USER_CONTROL_STYLE }))
			{
				WriteUserControlStyle(writer, (long)elem);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer DialogPresentationBlock ( Resource Database Data Stream Definition section 5.5.2.4)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteDialogPresentationBlock(XmlWriter writer)
		{	
			writer.WriteStartElement("DialogPresentation_Block");

			// Each DIALOG_PRESENTATION ID becomes one child of DialogPresentation_Block, written
			// by WriteDialogPresentation.
			foreach (object elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.DIALOG_PRESENTATION }))
			{
				WriteDialogPresentation(writer, (long)elem);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer DialogRegionBlock ( Resource Database Data Stream Definition section 5.5.2.5)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteDialogRegionBlock(XmlWriter writer)
		{	
			writer.WriteStartElement("DialogRegion_Block");

			// DIALOG_REGION IDs are written in accessor order inside DialogRegion_Block.
			foreach (object elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.DIALOG_REGION }))
			{
				WriteDialogRegion(writer, (long)elem);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer RegionSubtitleBlock ( Resource Database Data Stream Definition section 5.5.2.6)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>				
		protected void WriteRegionSubtitleBlock(XmlWriter writer)
		{	
			writer.WriteStartElement("RegionSubtitle_Block");

			// REGION_SUBTITLE IDs go to WriteRegionSubtitle; the (long) unboxing rule above
			// applies here too.
			foreach (object elem in m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.REGION_SUBTITLE }))
			{
				WriteRegionSubtitle(writer, (long)elem);
			}

			writer.WriteEndElement();
		}


        /// <summary>
        /// Summary: writer IGEpoch ( Resource Database Data Stream Definition section 5.4.3.1)
        /// 
        /// Make sure the dataset has been Resoreted.
        /// </summary>
        protected void WriteIGEpoch(XmlWriter writer, long id)
        {
            // Every value written for this epoch comes from this one record fetched by id.
            DbIgEpoch IGEpoch = m_dataSetAccessor.GetDbIgEpochByID(id);

            writer.WriteStartElement("IGEpoch");
            // ID and DataType are written before any child element because XmlWriter accepts
            // attributes only while the start tag is still open; moving them below Name would
            // throw InvalidOperationException.
            writer.WriteAttributeString("ID", XmlConvert.ToString(IGEpoch.GetId()));
            writer.WriteAttributeString("DataType", XmlConvert.ToString(IGEpoch.GetDataObjectType()));
            // Name, ParentObjectID and IsVirtual are written unconditionally, unlike the optional
            // values handled by InternalWriteElementString in other record writers.
            writer.WriteElementString("Name", IGEpoch.GetName());
            writer.WriteElementString("ParentObjectID", XmlConvert.ToString(IGEpoch.GetParentObjectId()));
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(IGEpoch.GetIsVirtual()));

            // The list wrapper is written only when there is at least one display set, so an epoch
            // with none has no DisplaySetIDList element at all.
            if (IGEpoch.GetDisplaySetIdList().Count > 0)
            {
                writer.WriteStartElement("DisplaySetIDList");
                // Each ID becomes one DisplaySetIDRef; for a list of 5 and 9 the output is
                // DisplaySetIDList containing DisplaySetIDRef 5 then DisplaySetIDRef 9.
                foreach (long elem in IGEpoch.GetDisplaySetIdList())
                {
                    writer.WriteElementString("DisplaySetIDRef", XmlConvert.ToString(elem));
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }


		/// <summary>
		/// Summary: writer PGEpoch ( Resource Database Data Stream Definition section 5.4.3.2)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		protected void WritePGEpoch(XmlWriter writer, long id)
		{	
			// PGEpoch repeats the IGEpoch layout and adds a window list after the display set
			// list.
			DbPgEpoch  pgEpoch = m_dataSetAccessor.GetDbPgEpochByID(id);

			writer.WriteStartElement("PGEpoch");
			writer.WriteAttributeString("ID", XmlConvert.ToString(pgEpoch.GetId()));
			writer.WriteAttributeString("DataType", XmlConvert.ToString(pgEpoch.GetDataObjectType()));
			writer.WriteElementString("Name", pgEpoch.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(pgEpoch.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(pgEpoch.GetIsVirtual()));
			
			if( pgEpoch.GetDisplaySetIdList().Count > 0)  
			{    
				writer.WriteStartElement("DisplaySetIDList");
				foreach( long elem in pgEpoch.GetDisplaySetIdList())
				{
					writer.WriteElementString("DisplaySetIDRef", XmlConvert.ToString(elem));
				}
				writer.WriteEndElement();
			}

			// The window list is checked separately, so either list may appear without the other.
			if( pgEpoch.GetWindowIdList().Count > 0)  
			{    
				writer.WriteStartElement("WindowIDList");
				foreach( long elem in pgEpoch.GetWindowIdList())
				{
					writer.WriteElementString("WindowIDRef", XmlConvert.ToString(elem));
				}
				writer.WriteEndElement();
			}


			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer IGDisplaySet ( Resource Database Data Stream Definition section 5.4.3.3)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		protected void WriteIGDisplaySet(XmlWriter writer, long id)
		{
			DbIgDisplaySet igDisplaySet = m_dataSetAccessor.GetDbIgDisplaySetByID(id);
			
			writer.WriteStartElement("IGDisplaySet");
			writer.WriteAttributeString("ID", XmlConvert.ToString(igDisplaySet.GetId()));
			writer.WriteAttributeString("DataType", XmlConvert.ToString(igDisplaySet.GetDataObjectType()));
			writer.WriteElementString("Name", igDisplaySet.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(igDisplaySet.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(igDisplaySet.GetIsVirtual()));

			// Unlike the epoch lists, PaletteIDList is always written, giving an empty
			// PaletteIDList element when there are no palettes.
			writer.WriteStartElement("PaletteIDList");
			foreach( long elem in igDisplaySet.GetPaletteIdList() )
			{	
				writer.WriteElementString("PaletteIDRef", XmlConvert.ToString(elem));
			}
			writer.WriteEndElement();

			// The flag is passed alongside the formatted value; XmlConvert.ToString and the getter
			// run before the call whatever the flag is.
			InternalWriteElementString(writer, igDisplaySet.IsStreamModelFlg(), "StreamModel", XmlConvert.ToString(igDisplaySet.GetStreamModel()));
			InternalWriteElementString(writer, igDisplaySet.IsUserInterfaceModelFlg(), "UserInterfaceModel", XmlConvert.ToString(igDisplaySet.GetUserInterfaceModel()));
			
			// StreamModelInfo is always opened and closed around the two timeout values, so it can
			// end up with no children.
			writer.WriteStartElement("StreamModelInfo");
			InternalWriteElementString(writer, igDisplaySet.IsCompositionTimeOutPtsFlg(), "CompositionTimeOutPts", XmlConvert.ToString(igDisplaySet.GetCompositionTimeOutPts()));
			InternalWriteElementString(writer, igDisplaySet.IsSelectionTimeOutPtsFlg(), "SelectionTimeOutPts", XmlConvert.ToString(igDisplaySet.GetSelectionTimeOutPts()));
			writer.WriteEndElement();

			InternalWriteElementString(writer, igDisplaySet.IsUserTimeoutDurationFlg(), "UserTimeOutDuration", XmlConvert.ToString(igDisplaySet.GetUserTimeoutDuration()));

			// PageIDList is likewise always written, even when empty.
			writer.WriteStartElement("PageIDList");
			foreach( long elem in igDisplaySet.GetPageIdList() )
			{	
				writer.WriteElementString("PageIDRef", XmlConvert.ToString(elem));
			}
			writer.WriteEndElement();

			// EpochFlag and PTS come after the page list; the order of these calls is the order of
			// the child elements.
			InternalWriteElementString(writer, igDisplaySet.IsEpochFlagFlg(), "EpochFlag", XmlConvert.ToString(igDisplaySet.GetEpochFlag()));
			InternalWriteElementString(writer, igDisplaySet.IsPtsFlg(), "PTS", XmlConvert.ToString(igDisplaySet.GetPts()));
			
			writer.WriteEndElement();
		}


		/// <summary>
		/// Summary: writer PGDisplaySet ( Resource Database Data Stream Definition section 5.4.3.4)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>		
		protected void WritePGDisplaySet(XmlWriter writer, long id)
		{
			DbPgDisplaySet pgDisplaySet = m_dataSetAccessor.GetDbPgDisplaySetByID(id);
			
			// Same common header as the IG display set, with both ID and DataType attributes.
			writer.WriteStartElement("PGDisplaySet");
			writer.WriteAttributeString("ID", XmlConvert.ToString(pgDisplaySet.GetId()));
			writer.WriteAttributeString("DataType", XmlConvert.ToString(pgDisplaySet.GetDataObjectType()));
			writer.WriteElementString("Name", pgDisplaySet.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(pgDisplaySet.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(pgDisplaySet.GetIsVirtual()));
						
			InternalWriteElementString(writer, pgDisplaySet.IsPaletteUpdateFlagFlg(), "PaletteUpdateFlag", XmlConvert.ToString(pgDisplaySet.GetPaletteUpdateFlag()));
			// A PG display set carries a single PaletteIDRef value rather than the PaletteIDList
			// used by the IG display set.
			InternalWriteElementString(writer, pgDisplaySet.IsPalletIdRefFlg(), "PaletteIDRef", XmlConvert.ToString(pgDisplaySet.GetPalletIdRef()));

			// CompositionObjectIDList is always written, empty or not.
			writer.WriteStartElement("CompositionObjectIDList");
			foreach (long elem in pgDisplaySet.GetCompositionObjectIdList())
			{
				writer.WriteElementString("CompositionObjectIDRef", XmlConvert.ToString(elem));
			}
			writer.WriteEndElement();

			InternalWriteElementString(writer, pgDisplaySet.IsPageIdRefFlg(), "PageIDRef", XmlConvert.ToString(pgDisplaySet.GetPageIdRef()));
			InternalWriteElementString(writer, pgDisplaySet.IsEpochFlagFlg(), "EpochFlag", XmlConvert.ToString(pgDisplaySet.GetEpochFlag()));
			
			DbBackColorInfo backColorInfo = pgDisplaySet.GetBackColorInfo();
			// BackColorInfo is optional here; WriteBackColorInfo calls methods on its argument
			// directly, so it is called only when a value is present.
			if (backColorInfo != null)
			{
				WriteBackColorInfo(writer, backColorInfo);
			}


			writer.WriteEndElement();
		}


		/// <summary>
		/// Summary:    writes backcolorinfo
		/// </summary>
		/// <param name="writer"></param>
		protected void WriteBackColorInfo(XmlWriter writer, DbBackColorInfo bcInfo)
		{
			// Writes the three optional references first, then the optional BackColor child, all
			// inside one BackColorInfo element.
			writer.WriteStartElement("BackColorInfo");
			
			InternalWriteElementString(writer, bcInfo.IsImageRefFlg(), "ImageRef", XmlConvert.ToString(bcInfo.GetImageRef()));
			InternalWriteElementString(writer, bcInfo.IsVideoRefFlg(), "VideoRef", XmlConvert.ToString(bcInfo.GetVideoRef()));
			InternalWriteElementString(writer, bcInfo.IsSetPtsFlg(), "SetPTS", XmlConvert.ToString(bcInfo.GetSetPts()));
			
			// write yuv_palette
			DbYUVPalette yuvPalette = bcInfo.GetYuvPalette();
			// BackColor is written only when a YUV palette exists; WriteYuvPalette runs right
			// after the start tag because it adds attributes only.
			if (yuvPalette != null)
			{
				writer.WriteStartElement("BackColor");
				WriteYuvPalette(writer, yuvPalette);
				writer.WriteEndElement();
			}
			
			writer.WriteEndElement();
		}


		/// <summary>
		/// Summary:    writes yuv_palette
		/// </summary>
		/// <param name="writer"></param>
		private void WriteYuvPalette(XmlWriter writer, DbYUVPalette yuvPalette)
		{
			// Adds up to five attributes to whatever element is currently open, each under its own
			// flag; it must be called before any child content of that element, or XmlWriter
			// throws.
			InternalWriteAttributeString(writer, yuvPalette.IsEntryIdFlg(), "EntryID", XmlConvert.ToString(yuvPalette.GetEntryId()));
			InternalWriteAttributeString(writer, yuvPalette.IsYFlg(), "Y", XmlConvert.ToString(yuvPalette.GetY()));
			InternalWriteAttributeString(writer, yuvPalette.IsCrFlg(), "Cr", XmlConvert.ToString(yuvPalette.GetCr()));
			InternalWriteAttributeString(writer, yuvPalette.IsCbFlg(), "Cb", XmlConvert.ToString(yuvPalette.GetCb()));
			InternalWriteAttributeString(writer, yuvPalette.IsTFlg(), "T", XmlConvert.ToString(yuvPalette.GetT()));
		}


		/// <summary>
		/// Summary: writer IGPage ( Resource Database Data Stream Definition section 5.4.3.5)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>	
		protected void WriteIGPage(XmlWriter writer, long id)
		{	
			// The page record supplies all values below, including its BOG list and optional back
			// color.
			DbIgPage igPage = m_dataSetAccessor.GetDbIgPageByID(id);
						
			writer.WriteStartElement("IGPage");
			writer.WriteAttributeString("ID", XmlConvert.ToString(igPage.GetId()));
			writer.WriteAttributeString("DataType", XmlConvert.ToString(igPage.GetDataObjectType()));
			writer.WriteElementString("Name", igPage.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(igPage.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(igPage.GetIsVirtual()));
			
			// Ten optional values follow in a fixed order, each paired with its own flag accessor.
			InternalWriteElementString(writer, igPage.IsPageIdFlg(), "PageID", XmlConvert.ToString(igPage.GetPageId()));
			InternalWriteElementString(writer, igPage.IsPageVersionNumberFlg(), "PageVersionNumber", XmlConvert.ToString(igPage.GetPageVersionNumber()));
			InternalWriteElementString(writer, igPage.IsUoMaskTableIdFlg(), "UOMaskTableIDRef", XmlConvert.ToString(igPage.GetUoMaskTableId()));
			InternalWriteElementString(writer, igPage.IsInEffectIdRefFlg(), "InEffectIDRef", XmlConvert.ToString(igPage.GetInEffectIdRef()));
			InternalWriteElementString(writer, igPage.IsOutEffectIdRefFlg(), "OutEffectIDRef", XmlConvert.ToString(igPage.GetOutEffectIdRef()));
			InternalWriteElementString(writer, igPage.IsAnimationFrameRateCodeFlg(), "AnimationFrameRateCode", XmlConvert.ToString(igPage.GetAnimationFrameRateCode()));
			InternalWriteElementString(writer, igPage.IsDefaultSelectedButtonIdRefFlg(), "DefaultSelectedButtonIDRef", XmlConvert.ToString(igPage.GetDefaultSelectedButtonIdRef()));
			InternalWriteElementString(writer, igPage.IsDefaultActivatedButtonStateFlg(), "DefaultActivatedButtonState", XmlConvert.ToString(igPage.GetDefaultActivatedButtonState()));
			InternalWriteElementString(writer, igPage.IsDefaultActivatedButtonIdRefFlg(), "DefaultActivatedButtonIDRef", XmlConvert.ToString(igPage.GetDefaultActivatedButtonIdRef()));
            InternalWriteElementString(writer, igPage.IsPalletIdRefFlg(), "PaletteIDRef", XmlConvert.ToString(igPage.GetPalletIdRef()));

			// BOGIDList is always written; each BOG ID becomes one BOGIDRef.
			writer.WriteStartElement("BOGIDList");	
			foreach (long elem in igPage.GetBOGIdList())
			{
				writer.WriteElementString("BOGIDRef", XmlConvert.ToString(elem));
			}
			writer.WriteEndElement();
			
			// Back color comes after the BOG list and only when the page has one.
			DbBackColorInfo backColorInfo = igPage.GetBackColorInfo();
			if (backColorInfo != null)
			{
				WriteBackColorInfo(writer, backColorInfo);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer PGPage ( Resource Database Data Stream Definition section 5.4.3.6)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>		
		protected void WritePGPage(XmlWriter writer, long id)
		{	
			DbPgPage pgPage = m_dataSetAccessor.GetDbPgPageByID(id);
						
			// Beyond the common header, a PG page writes only the optional StartTime and EndTime.
			writer.WriteStartElement("PGPage");
			writer.WriteAttributeString("ID", XmlConvert.ToString(pgPage.GetId()));
			writer.WriteAttributeString("DataType", XmlConvert.ToString(pgPage.GetDataObjectType()));
			writer.WriteElementString("Name", pgPage.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(pgPage.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(pgPage.GetIsVirtual()));
            InternalWriteElementString(writer, pgPage.IsStartTimeFlg(), "StartTime", XmlConvert.ToString(pgPage.GetStartTime()));
            InternalWriteElementString(writer, pgPage.IsEndTimeFlg(), "EndTime", XmlConvert.ToString(pgPage.GetEndTime()));

			writer.WriteEndElement();
		}


		/// <summary>
		/// Summary: writer EffectSequence ( Resource Database Data Stream Definition section 5.4.3.7)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>		
		protected void WriteEffectSequence(XmlWriter writer, long id)
		{	
			DbEffectSequence effectSeq = m_dataSetAccessor.GetDbEffectSequenceByID(id);				
			
			// The element is named EffectSeq and, unlike the epochs, display sets and pages, gets
			// no DataType attribute.
			writer.WriteStartElement("EffectSeq");
			writer.WriteAttributeString("ID", XmlConvert.ToString(effectSeq.GetId()));
			writer.WriteElementString("Name", effectSeq.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(effectSeq.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(effectSeq.GetIsVirtual()));

			// Both lists here are written only when non-empty, as in the epoch writers.
			if (effectSeq.GetWindowIdList().Count > 0)
			{	
				writer.WriteStartElement("WindowIDList");
				foreach (long elem in effectSeq.GetWindowIdList())
				{
					writer.WriteElementString("WindowIDRef", XmlConvert.ToString(elem));
				}
				writer.WriteEndElement();
			}

			if (effectSeq.GetEffectIdList().Count > 0)
			{
				writer.WriteStartElement("EffectIDList");
				foreach (long elem in effectSeq.GetEffectIdList())
				{
					writer.WriteElementString("EffectIDRef", XmlConvert.ToString(elem));
				}
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}


		/// <summary>
		/// Summary: writer Window ( Resource Database Data Stream Definition section 5.4.3.8)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		protected void WriteWindow(XmlWriter writer, long id)
		{	
			DbWindow window = m_dataSetAccessor.GetDbWindowByID(id);				
			// Window records get only an ID attribute, no DataType.
			writer.WriteStartElement("Window");
			writer.WriteAttributeString("ID", XmlConvert.ToString(window.GetId()));			
			writer.WriteElementString("Name", window.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(window.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(window.GetIsVirtual()));

			// The AWindow child is always written, with its five values read from the nested
			// record.
			DbAWindow aWindow = window.GetAWindow();
			writer.WriteStartElement("AWindow");

			InternalWriteElementString(writer, aWindow.IsWindowIdFlg(), "WindowID", XmlConvert.ToString(aWindow.GetWindowId()));
            InternalWriteElementString(writer, aWindow.IsWindowHorizontalPosFlg(), "HorizontalPos", XmlConvert.ToString(aWindow.GetWindowHorizontalPos()));
            InternalWriteElementString(writer, aWindow.IsWindowVarticalPosFlg(), "VarticalPos", XmlConvert.ToString(aWindow.GetWindowVarticalPos()));
            InternalWriteElementString(writer, aWindow.IsWindowWidthFlg(), "Width", XmlConvert.ToString(aWindow.GetWindowWidth()));
            InternalWriteElementString(writer, aWindow.IsWindowHeightFlg(), "Height", XmlConvert.ToString(aWindow.GetWindowHeight()));
						
			// The first end tag closes AWindow and the second closes Window; dropping either
			// leaves the writer one level too deep for the next record.
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer Effect ( Resource Database Data Stream Definition section 5.4.3.9)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>		
		protected void WriteEffect(XmlWriter writer, long id)
		{	
			// An effect writes its duration and palette reference, then its composition list and
			// optional back color.
			DbEffect effect = m_dataSetAccessor.GetDbEffectByID(id);
			writer.WriteStartElement("Effect");
			writer.WriteAttributeString("ID", XmlConvert.ToString(effect.GetId()));			
			writer.WriteElementString("Name", effect.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(effect.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(effect.GetIsVirtual()));

            InternalWriteElementString(writer, effect.IsEffectDurationFlg(), "Duration", XmlConvert.ToString(effect.GetEffectDuration()));
            InternalWriteElementString(writer, effect.IsPalletIdRefFlg(), "PaletteIDRef", XmlConvert.ToString(effect.GetPalletIdRef()));

			// CompositionObjectIDList is always written, as in the PG display set.
			writer.WriteStartElement("CompositionObjectIDList");
			foreach (long elem in effect.GetCompositionObjectIdList())
			{
				writer.WriteElementString("CompositionObjectIDRef", XmlConvert.ToString(elem));
			}
			writer.WriteEndElement();

			// Back color is written only when present, through the same helper used by display
			// sets and pages.
			DbBackColorInfo backColorInfo = effect.GetBackColorInfo();
			if (backColorInfo != null)
			{
				WriteBackColorInfo(writer, backColorInfo);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Summary: writer Composition ( Resource Database Data Stream Definition section 5.4.3.10)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>		
		protected void WriteComposition(XmlWriter writer, long id)
		{	
			// A composition writes three optional references, then two grouped position sets, then
			// ForcedOnFlag.
			DbComposition composition = m_dataSetAccessor.GetDbCompositionByID(id);
			
			writer.WriteStartElement("Composition");
			writer.WriteAttributeString("ID", XmlConvert.ToString(composition.GetId()));			
			writer.WriteElementString("Name", composition.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(composition.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(composition.GetIsVirtual()));

            InternalWriteElementString(writer, composition.IsObjectIdRefFlg(), "ObjectIDRef", XmlConvert.ToString(composition.GetObjectIdRef()));
            InternalWriteElementString(writer, composition.IsWindowIdRefFlg(), "WindowIDRef", XmlConvert.ToString(composition.GetWindowIdRef()));
            InternalWriteElementString(writer, composition.IsCroppingFlagFlg(), "CroppingFlag", XmlConvert.ToString(composition.GetCroppingFlag()));

			// CompositionInfo holds the object position; both wrapper elements are always written
			// even if every flag inside is off.
			writer.WriteStartElement("CompositionInfo");
			InternalWriteElementString(writer, composition.IsObjectHorizontalPositionFlg(), "HorizontalPosition", XmlConvert.ToString(composition.GetObjectHorizontalPosition()));
			InternalWriteElementString(writer, composition.IsObjectVerticalPositionFlg(), "VerticalPosition", XmlConvert.ToString(composition.GetObjectVerticalPosition()));
			writer.WriteEndElement();
		
			// Cropping holds a rectangle of position, width and height, written with the shorter
			// element names HorizontalPos and VerticalPos.
			writer.WriteStartElement("Cropping");
			InternalWriteElementString(writer, composition.IsHorizontalPositionFlg(), "HorizontalPos", XmlConvert.ToString(composition.GetHorizontalPosition()));
			InternalWriteElementString(writer, composition.IsVerticalPositionFlg(), "VerticalPos", XmlConvert.ToString(composition.GetVerticalPosition()));
			InternalWriteElementString(writer, composition.IsWidthFlg(), "Width", XmlConvert.ToString(composition.GetWidth()));
			InternalWriteElementString(writer, composition.IsHeightFlg(), "Height", XmlConvert.ToString(composition.GetHeight()));
			writer.WriteEndElement();

			// ForcedOnFlag comes last, after both wrappers have been closed.
			InternalWriteElementString(writer, composition.IsForcedOnFlagFlg(), "ForcedOnFlag", XmlConvert.ToString(composition.GetForcedOnFlag()));

			writer.WriteEndElement();
		}


		/// <summary>
		/// Summary: writer IGPGPalette ( Resource Database Data Stream Definition section 5.4.2.1)
		/// 
		/// PaletteID,PaletteVersionNumber, PalletesValue are optional.
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		protected void WriteIGPGPalette(XmlWriter writer, long id)
		{	
            // The second argument true is passed through to the accessor when fetching the
            // palette.
            DbIgPgPalette igPGPalette = m_dataSetAccessor.GetDbIgPgPaletteByID(id, true);							
			writer.WriteStartElement("IGPGPalette");
			writer.WriteAttributeString("ID", XmlConvert.ToString(igPGPalette.GetId()));
			writer.WriteAttributeString("DataType", XmlConvert.ToString(igPGPalette.GetDataObjectType()));
			writer.WriteElementString("Name", igPGPalette.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(igPGPalette.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(igPGPalette.GetIsVirtual()));
			InternalWriteElementString(writer, igPGPalette.IsPaletteIdFlg(), "PaletteID", XmlConvert.ToString(igPGPalette.GetPaletteId()));
			InternalWriteElementString(writer, igPGPalette.IsPaletteVersionNumberFlg(), "PaletteVersionNumber", XmlConvert.ToString(igPGPalette.GetPaletteVersionNumber()));
            // PalettesValue is already a string, so it is not passed through XmlConvert, and its
            // flag comes from IsValidPalettesValue rather than an Is...Flg accessor.
            InternalWriteElementString(writer, igPGPalette.IsValidPalettesValue(), "PalettesValue", igPGPalette.GetPalettesValueStr());
			writer.WriteEndElement();
		}


		/// <summary>
		/// Summary: writer TextSTPalette ( Resource Database Data Stream Definition section 5.4.2.2)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		protected void WriteTextSTPalette(XmlWriter writer, long id)
		{	
			// The text subtitle palette writes only the common header and PalettesValue.
			DbTextStPalette textSTPalette = m_dataSetAccessor.GetDbTextStPaletteByID(id, true);							
			writer.WriteStartElement("TextSTPalette");
			writer.WriteAttributeString("ID", XmlConvert.ToString(textSTPalette.GetId()));
			writer.WriteAttributeString("DataType", XmlConvert.ToString(textSTPalette.GetDataObjectType()));
			writer.WriteElementString("Name", textSTPalette.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(textSTPalette.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(textSTPalette.GetIsVirtual()));
            InternalWriteElementString(writer, textSTPalette.IsValidPalettesValue(), "PalettesValue", textSTPalette.GetPalettesValueStr());
			writer.WriteEndElement();
		}


		/// <summary>
		/// Summary: writer BOG ( Resource Database Data Stream Definition section 5.4.2.3)
		/// 
		/// Make sure the dataset has been Resoreted.
		/// </summary>
		/// <param name="writer"></param>
		protected void WriteBOG(XmlWriter writer, long id)
		{	
			// BOG records get only an ID attribute, no DataType.
			DbBog bog = m_dataSetAccessor.GetDbBogByID(id);				
			writer.WriteStartElement("BOG");
			writer.WriteAttributeString("ID", XmlConvert.ToString(bog.GetId()));
			writer.WriteElementString("Name", bog.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(bog.GetParentObjectId()));
			writer.WriteElementString("IsVirtual", XmlConvert.ToString(bog.GetIsVirtual()));

			// DefaultValidButtonIDRef is written before the button list.
			InternalWriteElementString(writer, bog.IsDefaultValidButtonIdRefFlg(), "DefaultValidButtonIDRef", XmlConvert.ToString(bog.GetDefaultValidButtonIdRef()));

			// ButtonIDList is always written; each button ID becomes one ButtonIDRef.
			writer.WriteStartElement("ButtonIDList");	
			foreach (long elem in bog.GetButtonIdList())
			{
				writer.WriteElementString("ButtonIDRef", XmlConvert.ToString(elem));
			}
			writer.WriteEndElement();

			writer.WriteEndElement();
		}


		#endregion
	}
}
