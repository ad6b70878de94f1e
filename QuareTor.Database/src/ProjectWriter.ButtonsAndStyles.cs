/*
 * Turns project database records into XML through an XmlWriter, covering buttons, dialog, region
 * and user control styles, dialog presentations and regions, subtitles, folder trees, playlists,
 * play items and multi-angle blocks. Each method looks up one record by id through
 * m_dataSetAccessor, then writes one element for it, with the ID as an attribute. Optional scalar
 * fields go to InternalWriteElementString together with the record's matching Is...Flg() result.
 * Nested groups are skipped when their getter returns null, and most id lists are skipped when
 * empty. The block writers loop over asset or folder id lists and call the single-record writers.
 * Every method opens and closes its own elements, so each call leaves the writer at the same depth
 * it found it.
 */
using System.Collections;
using System.Xml;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
	/// <summary>
	/// Class for writting Project.
	/// </summary>
	public partial class ProjectWriter
	{
		/*------------------------------------------------------------------------*/
		protected void WriteButton(XmlWriter writer, long id)
		{
			// Writes one Button element for the record with this id. The order is fixed: identity
			// fields, optional scalars, the position group, the neighbor group, up to three state
			// sections, then the navigation reference.
			DbButton button = m_dataSetAccessor.GetDbButtonByID(id);

			writer.WriteStartElement("Button");

			// XmlWriter accepts attributes only right after WriteStartElement and before any child
			// content, so the ID attribute must stay ahead of the Name element.
			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(button.GetId()));

			// Name, ParentObjectID and IsVirtual are always written. The fields after them go
			// through InternalWriteElementString with the record's own Is...Flg() result.
			writer.WriteElementString("Name", button.GetName());

			writer.WriteElementString("ParentObjectID", 
				XmlConvert.ToString(button.GetParentObjectId()));

			writer.WriteElementString("IsVirtual", 
				XmlConvert.ToString(button.GetIsVirtual()));
				
			// XmlConvert builds the value string before the call whatever the flag is, so every
			// getter here runs even for a field whose flag is false.
			InternalWriteElementString(
				writer,
				button.IsButtonIdFlg(),
				"ButtonID",
				XmlConvert.ToString(button.GetButtonId()));

			InternalWriteElementString(
				writer,
				button.IsButtonNumericSelectValueFlg(),
				"NumericSelectValue",
				XmlConvert.ToString(button.GetButtonNumericSelectValue()));

			InternalWriteElementString(
				writer,
				button.IsAutoActionFlagFlg(),
				"AutoActionFlag",
				XmlConvert.ToString(button.GetAutoActionFlag()));

			// ButtonPosition is always opened and closed, so the wrapper appears even when
			// InternalWriteElementString writes neither of its two fields.
			writer.WriteStartElement("ButtonPosition");
			
			InternalWriteElementString(
				writer,
				button.IsButtonHorizontalPosFlg(),
				"HorizontalPos",
				XmlConvert.ToString(button.GetButtonHorizontalPos()));
			InternalWriteElementString(
				writer,
				button.IsButtonVerticalPosFlg(),
				"VerticalPos",
				XmlConvert.ToString(button.GetButtonVerticalPos()));
			
			// Closes ButtonPosition. Every WriteStartElement in this method has exactly one
			// matching WriteEndElement, and moving one would nest later fields under the wrong
			// parent.
			writer.WriteEndElement();

			// NeighborInfo groups the four direction references in the fixed order upper, lower,
			// left, right. Like ButtonPosition, it is written even when all four are left out.
			writer.WriteStartElement("NeighborInfo");

			InternalWriteElementString(
				writer,
				button.IsUpperButtonIdRefFlg(),
				"UpperButtonIDRef",
				XmlConvert.ToString(button.GetUpperButtonIdRef()));
			InternalWriteElementString(
				writer,
				button.IsLowerButtonIdRefFlg(),
				"LowerButtonIDRef",
				XmlConvert.ToString(button.GetLowerButtonIdRef()));
			InternalWriteElementString(
				writer,
				button.IsLeftButtonIdRefFlg(),
				"LeftButtonIDRef",
				XmlConvert.ToString(button.GetLeftButtonIdRef()));
			InternalWriteElementString(
				writer,
				button.IsRightButtonIdRefFlg(),
				"RightButtonIDRef",
				XmlConvert.ToString(button.GetRightButtonIdRef()));

			writer.WriteEndElement();

			// Each of the three state sections is optional. A null from its getter omits the whole
			// element instead of writing an empty one.
			DbButton.NormalStateInfo normalStateInfo = button.GetNormalStateInfo();

			if (normalStateInfo != null)
			{
				writer.WriteStartElement("NormalStateInfo");

				// The ObjectDataIDList wrapper is written only when the list holds at least one
				// id. With ids 5 and 9, it holds two ObjectDataIDRef elements, 5 then 9, in list
				// order.
				if (normalStateInfo.GetObjectDataIdList().Count > 0)
				{
					writer.WriteStartElement("ObjectDataIDList");

					foreach(long objDataId in normalStateInfo.GetObjectDataIdList())
					{
						writer.WriteElementString("ObjectDataIDRef",
							XmlConvert.ToString(objDataId));
					}

					writer.WriteEndElement();
				}

				// In the normal state, RepeatFlag follows the id list, and there is no SoundIDRef,
				// unlike the selected and activated states.
				InternalWriteElementString(
				writer,
				normalStateInfo.IsRepeatFlagFlg(),
				"RepeatFlag",
				XmlConvert.ToString(normalStateInfo.GetRepeatFlag()));

				writer.WriteEndElement();
			}

			DbButton.SelectedStateInfo selectedStateInfo = button.GetSelectedStateInfo();

			if (selectedStateInfo != null)
			{
				// The selected state writes SoundIDRef first, then the id list if it is non-empty,
				// then RepeatFlag.
				writer.WriteStartElement("SelectedStateInfo");

				InternalWriteElementString(
				writer,
				selectedStateInfo.IsSoundIdRefFlg(),
				"SoundIDRef",
				XmlConvert.ToString(selectedStateInfo.GetSoundIdRef()));

				if (selectedStateInfo.GetObjectDataIdList().Count > 0)
				{
					writer.WriteStartElement("ObjectDataIDList");

					foreach(long objDataId in selectedStateInfo.GetObjectDataIdList())
					{
						writer.WriteElementString("ObjectDataIDRef",
							XmlConvert.ToString(objDataId));
					}

					writer.WriteEndElement();
				}

				InternalWriteElementString(
				writer,
				selectedStateInfo.IsRepeatFlagFlg(),
				"RepeatFlag",
				XmlConvert.ToString(selectedStateInfo.GetRepeatFlag()));

				writer.WriteEndElement();
			}

			DbButton.ActivatedStateInfo activatedStateInfo = button.GetActivatedStateInfo();

			if (activatedStateInfo != null)
			{
				// The activated state has a sound reference and an id list but no RepeatFlag.
				writer.WriteStartElement("ActivatedStateInfo");

				InternalWriteElementString(
				writer,
				activatedStateInfo.IsSoundIdRefFlg(),
				"SoundIDRef",
				XmlConvert.ToString(activatedStateInfo.GetSoundIdRef()));

				if (activatedStateInfo.GetObjectDataIdList().Count > 0)
				{
					writer.WriteStartElement("ObjectDataIDList");

					foreach(long objDataId in activatedStateInfo.GetObjectDataIdList())
					{
						writer.WriteElementString("ObjectDataIDRef",
							XmlConvert.ToString(objDataId));
					}

					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}

			// The navigation command reference comes after all state sections, just before Button
			// closes.
			InternalWriteElementString(
				writer,
				button.IsNaviCmdListIdRefFlg(),
				"NavigationCommandsIDRef",
				XmlConvert.ToString(button.GetNaviCmdListIdRef()));

			// Closes the Button element opened at the top of this method.
			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected virtual void WriteDialogStyle(XmlWriter writer, long id)
		{
			// Writes a DialogStyle element. This method and WriteRegionStyle are virtual, so a
			// subclass can change how these two record kinds are written.
			DbDialogStyle dialogStyle = 
				m_dataSetAccessor.GetDbDialogStyleByID(id);

			writer.WriteStartElement("DialogStyle");

			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(dialogStyle.GetId()));

			writer.WriteElementString("Name", dialogStyle.GetName());

			writer.WriteElementString("ParentObjectID", 
				XmlConvert.ToString(dialogStyle.GetParentObjectId()));

			writer.WriteElementString("IsVirtual", 
				XmlConvert.ToString(dialogStyle.GetIsVirtual()));
				
			InternalWriteElementString(
				writer,
				dialogStyle.IsPlayerStyleFlagFlg(),
				"PlayerStyleFlag",
				XmlConvert.ToString(dialogStyle.GetPlayerStyleFlag()));
			
			// Region style references are listed only when there is at least one; otherwise the
			// wrapper is left out.
			if (dialogStyle.GetRegionStyleIdList().Count > 0)
			{
				writer.WriteStartElement("RegionStyleIDList");

				foreach(long dialogRegionId in dialogStyle.GetRegionStyleIdList())
				{
					writer.WriteElementString("RegionStyleIDRef",
						XmlConvert.ToString(dialogRegionId));
				}

				writer.WriteEndElement();
			}

			// The getter's name uses Pallet, but the element is written as PaletteIDRef, and that
			// element name is what appears in the output.
			InternalWriteElementString(
				writer,
				dialogStyle.IsPalletIdRefFlg(),
				"PaletteIDRef",
				XmlConvert.ToString(dialogStyle.GetPalletIdRef()));

			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected virtual void WriteRegionStyle(XmlWriter writer, long id)
		{
			// Writes a RegionStyle element with up to three nested groups, RegionInfo, TextBox and
			// FontInfo. Each group is skipped entirely when its getter returns null, and user
			// control style references follow them.
			DbRegionStyle regionStyle = 
				m_dataSetAccessor.GetDbRegionStyleByID(id);

			writer.WriteStartElement("RegionStyle");

			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(regionStyle.GetId()));

			writer.WriteElementString("Name", regionStyle.GetName());

			writer.WriteElementString("ParentObjectID", 
				XmlConvert.ToString(regionStyle.GetParentObjectId()));

			writer.WriteElementString("IsVirtual", 
				XmlConvert.ToString(regionStyle.GetIsVirtual()));

			InternalWriteElementString(
				writer,
				regionStyle.IsRegionStyleIdFlg(),
				"RegionStyleID",
				XmlConvert.ToString(regionStyle.GetRegionStyleId()));

			// RegionInfo holds a rectangle and a background palette entry reference. Each of its
			// five fields is still gated by its own flag, so a non-null RegionInfo can still
			// produce an empty element.
			RegionInfo regionInfo = regionStyle.GetRegionInfo();

			if (regionInfo != null)
			{
				writer.WriteStartElement("RegionInfo");

				InternalWriteElementString(
					writer,
					regionInfo.IsHorizontalPositionFlg(),
					"HorizontalPosition",
					XmlConvert.ToString(regionInfo.GetHorizontalPosition()));

				InternalWriteElementString(
					writer,
					regionInfo.IsVerticalPositionFlg(),
					"VerticalPosition",
					XmlConvert.ToString(regionInfo.GetVerticalPosition()));

				InternalWriteElementString(
					writer,
					regionInfo.IsWidthFlg(),
					"Width",
					XmlConvert.ToString(regionInfo.GetWidth()));

				InternalWriteElementString(
					writer,
					regionInfo.IsHeightFlg(),
					"Height",
					XmlConvert.ToString(regionInfo.GetHeight()));

				InternalWriteElementString(
					writer,
					regionInfo.IsBackgroundPaletteEntryIdRefFlg(),
					"BackgroundPaletteEntryIDRef",
					XmlConvert.ToString(regionInfo.GetBackgroundPaletteEntryIdRef()));

				writer.WriteEndElement();
			}

			// TextBox repeats the four rectangle fields of RegionInfo and adds text flow and the
			// horizontal and vertical alignments.
			TextBox textBox = regionStyle.GetTextBox();

			if (textBox != null)
			{
				writer.WriteStartElement("TextBox");

				InternalWriteElementString(
					writer,
					textBox.IsHorizontalPositionFlg(),
					"HorizontalPosition",
					XmlConvert.ToString(textBox.GetHorizontalPosition()));

				InternalWriteElementString(
					writer,
					textBox.IsVerticalPositionFlg(),
					"VerticalPosition",
					XmlConvert.ToString(textBox.GetVerticalPosition()));

				InternalWriteElementString(
					writer,
					textBox.IsWidthFlg(),
					"Width",
					XmlConvert.ToString(textBox.GetWidth()));

				InternalWriteElementString(
					writer,
					textBox.IsHeightFlg(),
					"Height",
					XmlConvert.ToString(textBox.GetHeight()));

				InternalWriteElementString(
					writer,
					textBox.IsTextFlowFlg(),
					"TextFlow",
					XmlConvert.ToString(textBox.GetTextFlow()));

				InternalWriteElementString(
					writer,
					textBox.IsHorizontalAlignmentFlg(),
					"HorizontalAlignment",
					XmlConvert.ToString(textBox.GetHorizontalAlignment()));

				InternalWriteElementString(
					writer,
					textBox.IsVerticalAlignmentFlg(),
					"VerticalAlignment",
					XmlConvert.ToString(textBox.GetVerticalAlignment()));

				writer.WriteEndElement();
			}

			// LineSpace sits between TextBox and FontInfo but outside both, so it is written even
			// when both groups are null.
			InternalWriteElementString(
				writer,
				regionStyle.IsLineSpaceFlg(),
				"LineSpace",
				XmlConvert.ToString(regionStyle.GetLineSpace()));

			// FontInfo holds a font reference, style, size, a palette entry reference, an outline
			// palette entry reference and an outline thickness, in that order.
			FontInfo fontInfo = regionStyle.GetFontInfo();

			if (fontInfo != null)
			{
				writer.WriteStartElement("FontInfo");

				InternalWriteElementString(
					writer,
					fontInfo.IsFontIdRefFlg(),
					"FontIDRef",
					XmlConvert.ToString(fontInfo.GetFontIdRef()));

				InternalWriteElementString(
					writer,
					fontInfo.IsFontStyleFlg(),
					"FontStyle",
					XmlConvert.ToString(fontInfo.GetFontStyle()));

				InternalWriteElementString(
					writer,
					fontInfo.IsFontSizeFlg(),
					"FontSize",
					XmlConvert.ToString(fontInfo.GetFontSize()));

				InternalWriteElementString(
					writer,
					fontInfo.IsPaletteEntryIdRefFlg(),
					"PaletteEntryIDRef",
					XmlConvert.ToString(fontInfo.GetPaletteEntryIdRef()));

				InternalWriteElementString(
					writer,
					fontInfo.IsOutLinePaletteEntryIDRefFlg(),
					"OutLinePaletteEntryIDRef",
					XmlConvert.ToString(fontInfo.GetOutLinePaletteEntryIDRef()));

				InternalWriteElementString(
					writer,
					fontInfo.IsOutLineThicknessFlg(),
					"OutLineThickness",
					XmlConvert.ToString(fontInfo.GetOutLineThickness()));

				writer.WriteEndElement();
			}

			// UserControlStyleIDList
			if (regionStyle.GetUserControlStyleIdList().Count > 0)
			{
				// As with the other optional lists here, the wrapper appears only when there is at
				// least one user control style id.
				writer.WriteStartElement("UserControlStyleIDList");

				foreach(long userControlId in regionStyle.GetUserControlStyleIdList())
				{
					writer.WriteElementString("UserControlStyleIDRef",
						XmlConvert.ToString(userControlId));
				}

				writer.WriteEndElement();
			}

			// Closes RegionStyle after its optional groups and list.
			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WriteUserControlStyle(XmlWriter writer, long id)
		{
			// Writes a UserControlStyle element whose nested groups hold direction/delta and
			// increment/decrement pairs rather than absolute values. Each group is omitted when
			// its getter returns null.
			DbUserControlStyle userControlStyle = 
				m_dataSetAccessor.GetDbUserControlStyleByID(id);

			writer.WriteStartElement("UserControlStyle");

			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(userControlStyle.GetId()));

			writer.WriteElementString("Name", userControlStyle.GetName());

			writer.WriteElementString("ParentObjectID", 
				XmlConvert.ToString(userControlStyle.GetParentObjectId()));

			writer.WriteElementString("IsVirtual", 
				XmlConvert.ToString(userControlStyle.GetIsVirtual()));

			InternalWriteElementString(
				writer,
				userControlStyle.IsUserStyleIdFlg(),
				"UserStyleID",
				XmlConvert.ToString(userControlStyle.GetUserStyleId()));

			RegionRect regionRect = 
				userControlStyle.GetRegionRect();

			if (regionRect != null)
			{
				// The RegionRect object is written under the element name RegionStyle, so code
				// that reads this output must look for that name inside UserControlStyle.
				writer.WriteStartElement("RegionStyle");

				InternalWriteElementString(
					writer,
					regionRect.IsHorizontalPositionDirectionFlg(),
					"HorizontalPositionDirection",
					XmlConvert.ToString(
					regionRect.GetHorizontalPositionDirection()));

				InternalWriteElementString(
					writer,
					regionRect.IsHorizontalPositionDeltaFlg(),
					"HorizontalPositionDelta",
					XmlConvert.ToString(
					regionRect.GetHorizontalPositionDelta()));

				InternalWriteElementString(
					writer,
					regionRect.IsVerticalPositionDirectionFlg(),
					"VerticalPositionDirection",
					XmlConvert.ToString(
					regionRect.GetVerticalPositionDirection()));

				InternalWriteElementString(
					writer,
					regionRect.IsVerticalPositionDeltaFlg(),
					"VerticalPositionDelta",
					XmlConvert.ToString(
					regionRect.GetVerticalPositionDelta()));

				writer.WriteEndElement();
			}

			FontSize fontSize = 
				userControlStyle.GetFontSize();

			if (fontSize != null)
			{
				// The FontSize object is written under the element name FontStyle, with its
				// SizeIncDec and SizeDelta fields.
				writer.WriteStartElement("FontStyle");

				InternalWriteElementString(
					writer,
					fontSize.IsSizeIncDecFlg(),
					"SizeIncDec",
					XmlConvert.ToString(fontSize.GetSizeIncDec()));

				InternalWriteElementString(
					writer,
					fontSize.IsSizeDeltaFlg(),
					"SizeDelta",
					XmlConvert.ToString(fontSize.GetSizeDelta()));

				writer.WriteEndElement();
			}

			TextBoxRect textBoxRect = 
				userControlStyle.GetTextBoxRect();

			if (textBoxRect != null)
			{
				// TextBoxRect is written as TextBoxStyle with eight fields: direction and delta
				// for each axis, then width and height, each as an inc/dec value and a delta.
				writer.WriteStartElement("TextBoxStyle");

				InternalWriteElementString(
					writer,
					textBoxRect.IsHorizontalPositionDirectionFlg(),
					"HorizontalPositionDirection",
					XmlConvert.ToString(
						textBoxRect.GetHorizontalPositionDirection()));

				InternalWriteElementString(
					writer,
					textBoxRect.IsHorizontalPositionDeltaFlg(),
					"HorizontalPositionDelta",
					XmlConvert.ToString(
						textBoxRect.GetHorizontalPositionDelta()));

				InternalWriteElementString(
					writer,
					textBoxRect.IsVerticalPositionDirectionFlg(),
					"VerticalPositionDirection",
					XmlConvert.ToString(
						textBoxRect.GetVerticalPositionDirection()));

				InternalWriteElementString(
					writer,
					textBoxRect.IsVerticalPositionDeltaFlg(),
					"VerticalPositionDelta",
					XmlConvert.ToString(
						textBoxRect.GetVerticalPositionDelta()));

				InternalWriteElementString(
					writer,
					textBoxRect.IsWidthIncDecFlg(),
					"WidthIncDec",
					XmlConvert.ToString(
						textBoxRect.GetWidthIncDec()));

				InternalWriteElementString(
					writer,
					textBoxRect.IsWidthDeltaFlg(),
					"WidthDelta",
					XmlConvert.ToString(
						textBoxRect.GetWidthDelta()));

				InternalWriteElementString(
					writer,
					textBoxRect.IsHeightIncDecFlg(),
					"HeightIncDec",
					XmlConvert.ToString(textBoxRect.GetHeightIncDec()));

				InternalWriteElementString(
					writer,
					textBoxRect.IsHeightDeltaFlg(),
					"HeightDelta",
					XmlConvert.ToString(textBoxRect.GetHeightDelta()));

				writer.WriteEndElement();				
			}

			LineSpace lineSpace = 
				userControlStyle.GetLineSpace();

			if (lineSpace != null)
			{
				// LineSpace is written under the element name LineStyle, with its SpaceIncDec and
				// SpaceDelta fields.
				writer.WriteStartElement("LineStyle");

				InternalWriteElementString(
					writer,
					lineSpace.IsSpaceIncDecFlg(),
					"SpaceIncDec",
					XmlConvert.ToString(lineSpace.GetSpaceIncDec()));

				InternalWriteElementString(
					writer,
					lineSpace.IsSpaceDeltaFlg(),
					"SpaceDelta",
					XmlConvert.ToString(lineSpace.GetSpaceDelta()));

				writer.WriteEndElement();				
			}

			// Closes UserControlStyle after the four optional groups.
			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WriteDialogPresentation(XmlWriter writer, long id)
		{
			// Writes a DialogPresentation element: timing fields, palette fields, the dialog
			// region references and an optional back color section handed to WriteBackColorInfo.
			DbDialogPresentation dialogPresentation = 
				m_dataSetAccessor.GetDbDialogPresentationByID(id);

			writer.WriteStartElement("DialogPresentation");

			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(dialogPresentation.GetId()));

			writer.WriteElementString("Name", dialogPresentation.GetName());

			writer.WriteElementString("ParentObjectID", 
				XmlConvert.ToString(dialogPresentation.GetParentObjectId()));

			writer.WriteElementString("IsVirtual", 
				XmlConvert.ToString(dialogPresentation.GetIsVirtual()));

			// StartPTS and EndPTS pass through XmlConvert as stored; this method does no
			// conversion of time units.
			InternalWriteElementString(
				writer,
				dialogPresentation.IsStartPtsFlg(),
				"StartPTS",
				XmlConvert.ToString(dialogPresentation.GetStartPts()));

			InternalWriteElementString(
				writer,
				dialogPresentation.IsEndPtsFlg(),
				"EndPTS",
				XmlConvert.ToString(dialogPresentation.GetEndPts()));

			InternalWriteElementString(
				writer,
				dialogPresentation.IsPaletteUpdateFlagFlg(),
				"PaletteUpdateFlag",
				XmlConvert.ToString(dialogPresentation.GetPaletteUpdateFlag()));

			InternalWriteElementString(
				writer,
				dialogPresentation.IsPaletteIdRefFlg(),
				"PaletteIDRef",
				XmlConvert.ToString(dialogPresentation.GetPaletteIdRef()));

			// Unlike the other id lists in this file, DialogRegionIDList is always written, so an
			// empty list still yields an empty DialogRegionIDList element.
			writer.WriteStartElement("DialogRegionIDList");

			foreach(long dialogRegionId in dialogPresentation.GetDialogRegionIdList())
			{
				writer.WriteElementString("DialogRegionIDRef",
					XmlConvert.ToString(dialogRegionId));
			}

			writer.WriteEndElement();

			// WriteBackColorInfo receives the back color object itself rather than an id, and is
			// not called when the object is null.
			DbBackColorInfo backColorInfo = dialogPresentation.GetBackColorInfo();

			if (backColorInfo != null)
			{
				WriteBackColorInfo(writer, backColorInfo);
			}

			// Closes DialogPresentation after whatever content WriteBackColorInfo added inside it.
			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WriteDialogRegion(XmlWriter writer, long id)
		{
			// Writes a DialogRegion element with four optional fields. Two of them refer to other
			// records: a region style and a region subtitle.
			DbDialogRegion dialogRegion = 
				m_dataSetAccessor.GetDbDialogRegionByID(id);

			writer.WriteStartElement("DialogRegion");

			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(dialogRegion.GetId()));

			writer.WriteElementString("Name", dialogRegion.GetName());

			writer.WriteElementString("ParentObjectID", 
				XmlConvert.ToString(dialogRegion.GetParentObjectId()));

			writer.WriteElementString("IsVirtual", 
				XmlConvert.ToString(dialogRegion.GetIsVirtual()));

			InternalWriteElementString(
				writer,
				dialogRegion.IsContinuousPresentFlagFlg(),
				"ContinuousPresentFlag",
				XmlConvert.ToString(dialogRegion.GetContinuousPresentFlag()));

			InternalWriteElementString(
				writer,
				dialogRegion.IsRegionStyleIdRefFlg(),
				"RegionStyleIDRef",
				XmlConvert.ToString(dialogRegion.GetRegionStyleIdRef()));


			InternalWriteElementString(
				writer,
				dialogRegion.IsRegionSubtitleIdRefFlg(),
				"RegionSubtitleIDRef",
				XmlConvert.ToString(dialogRegion.GetRegionSubtitleIdRef()));
			
			InternalWriteElementString(
				writer,
				dialogRegion.IsForcedOnFlagFlg(),
				"ForcedOnFlag",
				XmlConvert.ToString(dialogRegion.GetForcedOnFlag()));

			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WriteRegionSubtitle(XmlWriter writer, long id)
		{
			// Writes a RegionSubtitle element whose only optional content is the text data.
			DbRegionSubtitle regionSubtitle = 
				m_dataSetAccessor.GetDbRegionSubtitleByID(id);

			writer.WriteStartElement("RegionSubtitle");

			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(regionSubtitle.GetId()));

			writer.WriteElementString("Name", regionSubtitle.GetName());

			writer.WriteElementString("ParentObjectID", 
				XmlConvert.ToString(regionSubtitle.GetParentObjectId()));

			writer.WriteElementString("IsVirtual", 
				XmlConvert.ToString(regionSubtitle.GetIsVirtual()));

			// When GetTextData returns null, TextData is not written whatever its flag says, and
			// InternalConvertFromByteArray is not called.
			if ( regionSubtitle.GetTextData() != null ) 
			{
				InternalWriteElementString(
					writer,
					regionSubtitle.IsTextDataFlg(),
					"TextData",
					InternalConvertFromByteArray(regionSubtitle.GetTextData()));
			}

			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		/*------------------------------------------------------------------------*/
		protected void WriteFolderBlock(XmlWriter writer)
		{
			// Writes Folder_Block with four fixed sections. Each lists the folder trees under one
			// root id given to GetChildObjectIDListInDbFolder: -1 for DataEditor, -2 for
			// StreamEditor, -8 for StreamClip and -9 for StreamSequenceKey.
			writer.WriteStartElement("Folder_Block");

			writer.WriteStartElement("DataEditor");

			ArrayList parentObjectIdList = 
				m_dataSetAccessor.GetChildObjectIDListInDbFolder(-1L);

			foreach(long parentObjectId in parentObjectIdList)
			{
				// Only children whose type is FOLDER start a tree; children of other types under
				// the root are not written here.
				if (m_dataSetAccessor.GetDbDataObjectTypeByID(parentObjectId) == DbDataObjectType.FOLDER)
				{
					WriteFolderHierarchy(writer, parentObjectId);
				}
			}

			writer.WriteEndElement();
			//------------------------------------------------
			writer.WriteStartElement("StreamEditor");

			// The list variable is reassigned for each section, so each section holds only the
			// children of its own root id.
			parentObjectIdList = 
				m_dataSetAccessor.GetChildObjectIDListInDbFolder(-2L);

			foreach(long parentObjectId in parentObjectIdList)
			{
				if (m_dataSetAccessor.GetDbDataObjectTypeByID(parentObjectId) == DbDataObjectType.FOLDER)
				{
					WriteFolderHierarchy(writer, parentObjectId);
				}
			}

			writer.WriteEndElement();
			//------------------------------------------------
			writer.WriteStartElement("StreamClip");

			parentObjectIdList = 
				m_dataSetAccessor.GetChildObjectIDListInDbFolder(-8L);

			foreach(long parentObjectId in parentObjectIdList)
			{
				if (m_dataSetAccessor.GetDbDataObjectTypeByID(parentObjectId) == DbDataObjectType.FOLDER)
				{
					WriteFolderHierarchy(writer, parentObjectId);
				}
			}

			writer.WriteEndElement();
			//------------------------------------------------
			writer.WriteStartElement("StreamSequenceKey");

			parentObjectIdList = 
				m_dataSetAccessor.GetChildObjectIDListInDbFolder(-9L);

			foreach(long parentObjectId in parentObjectIdList)
			{
				if (m_dataSetAccessor.GetDbDataObjectTypeByID(parentObjectId) == DbDataObjectType.FOLDER)
				{
					WriteFolderHierarchy(writer, parentObjectId);
				}
			}

			writer.WriteEndElement();
			//------------------------------------------------

			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WriteFolderHierarchy(XmlWriter writer, long folderID)
		{
			// Writes one Folder element, then recurses into each child that is itself a folder, so
			// nesting in the output follows nesting in the database. For a root child 10 holding
			// folder 11, which holds folder 12, Folder 10 encloses Folder 11, which encloses
			// Folder 12.
			DbFolder folder = m_dataSetAccessor.GetDbFolderByID(folderID);

			writer.WriteStartElement("Folder");
			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(folderID));
			// Both attributes must be written before the recursive calls, because once a child
			// Folder element starts, no more attributes can be added to this one.
			writer.WriteAttributeString("Name",
				folder.GetName());

			ArrayList parentObjectIdList = 
				m_dataSetAccessor.GetChildObjectIDListInDbFolder(folderID);

			foreach(long parentObjectId in parentObjectIdList)
			{
				if (m_dataSetAccessor.GetDbDataObjectTypeByID(parentObjectId) == DbDataObjectType.FOLDER)
				{
					WriteFolderHierarchy(writer, parentObjectId);
				}
			}

			// Closes this folder only after all descendant folders are written, which is what
			// produces the nesting.
			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WritePlayListBlock(XmlWriter writer)
		{
			// Writes every PLAYLIST asset, one PlayList element each, in the order the accessor
			// returns the ids.
			writer.WriteStartElement("PlayList_Block");

			ArrayList playListIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(
				new DbDataObjectType[] { DbDataObjectType.PLAYLIST });

			foreach(long playListId in playListIdList)
			{
				WritePlayList(writer, playListId);
			}

			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WritePlayList(XmlWriter writer, long id)
		{
			DbPlayList playList = m_dataSetAccessor.GetDbPlayListByID(id);

			// All five attributes go before any child element, as XmlWriter requires.
			writer.WriteStartElement("PlayList");
			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(playList.GetId()));
			// BDID comes from GetNumber, not GetId, so it can differ from the ID attribute.
			writer.WriteAttributeString("BDID",
				XmlConvert.ToString(playList.GetNumber()));
			writer.WriteAttributeString("UpdateFlag",
				XmlConvert.ToString(playList.GetIsUpdate()));
			writer.WriteAttributeString("PlayListType",
				XmlConvert.ToString(playList.GetPlayListType()));
			writer.WriteAttributeString("IsUsedContent",
				XmlConvert.ToString(playList.GetIsUsedContent()));

			writer.WriteElementString("Name", playList.GetName());

			// Playlists write ParentFolderID where the other records in this file write
			// ParentObjectID.
			writer.WriteElementString("ParentFolderID", 
				XmlConvert.ToString(playList.GetParentFolderId()));

			// AppInfoPlayList is omitted entirely when null. When present, each of its six fields
			// is gated by its own flag.
			AppInfoPlayList appInfoPlayList = 
				playList.GetAppInfoPlayList();

			if (appInfoPlayList != null)
			{
				writer.WriteStartElement("AppInfoPlayList");

				InternalWriteElementString(writer,
					appInfoPlayList.IsPlayListPlaybackTypeFlg(),
					"PlayList_playback_type",
					XmlConvert.ToString(appInfoPlayList.GetPlayListPlaybackType()));
				
				InternalWriteElementString(writer,
					appInfoPlayList.IsPlaybackCountFlg(),
					"playback_count",
					XmlConvert.ToString(appInfoPlayList.GetPlaybackCount()));

				InternalWriteElementString(writer,
					appInfoPlayList.IsUoMaskTableIdFlg(),
					"UO_mask_table_id_ref",
					XmlConvert.ToString(appInfoPlayList.GetUoMaskTableId()));

				InternalWriteElementString(writer, appInfoPlayList.IsPlayListRandomAccessFlagFlg(),
					"PlayList_random_access_flag",
					XmlConvert.ToString(appInfoPlayList.GetPlayListRandomAccessFlag()));

				InternalWriteElementString(writer, appInfoPlayList.IsPlayListAudioMixAppFlagFlg(),
					"PlayList_audio_mix_app_flag",
					XmlConvert.ToString(appInfoPlayList.GetPlayListAudioMixAppFlag()));

				InternalWriteElementString(writer, appInfoPlayList.IsPlayListLosslessMayBypassMixerFlagFlg(),
					"PlayList_lossless_may_bypass_mixer_flag",
					XmlConvert.ToString(appInfoPlayList.GetPlayListLosslessMayBypassMixerFlag()));

				writer.WriteEndElement();
			}

			// The three id lists are each written only when non-empty, in the fixed order play
			// items, sub paths, marks.
			if (playList.GetPlayItemIdList().Count > 0)
			{
				writer.WriteStartElement("PlayItemIDList");

				foreach(long playItemIdRef in playList.GetPlayItemIdList())
				{
					writer.WriteElementString("PlayItem_id_ref",
						XmlConvert.ToString(playItemIdRef));
				}

				writer.WriteEndElement();
			}

			if (playList.GetSubPathIdList().Count > 0)
			{
				writer.WriteStartElement("SubPathIDList");

				foreach(long subPathIdRef in playList.GetSubPathIdList())
				{
					writer.WriteElementString("SubPath_id_ref",
						XmlConvert.ToString(subPathIdRef));
				}

				writer.WriteEndElement();
			}

			if (playList.GetPlMarkIdList().Count > 0)
			{
				writer.WriteStartElement("PlayListMarkIDList");

				foreach(long plMarkIdRef in playList.GetPlMarkIdList())
				{
					writer.WriteElementString("PL_Mark_id_ref",
						XmlConvert.ToString(plMarkIdRef));
				}

				writer.WriteEndElement();
			}

			// The extension data reference is the last child, written just before PlayList closes.
			InternalWriteElementString(writer,
				playList.IsExtensionDataIdRefFlg(),
				"ExtensionData_id_ref",
				XmlConvert.ToString(playList.GetExtensionDataIdRef()));

			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WritePlayItemBlock(XmlWriter writer)
		{
			// Writes every PLAYITEM asset into PlayItem_Block, the same way WritePlayListBlock
			// handles playlists.
			writer.WriteStartElement("PlayItem_Block");

			ArrayList playItemIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(
				new DbDataObjectType[] { DbDataObjectType.PLAYITEM });

			foreach(long playItemId in playItemIdList)
			{
				WritePlayItem(writer, playItemId);
			}

			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WritePlayItem(XmlWriter writer, long id)
		{
			// Writes one PlayItem element: ID and UpdateFlag attributes, name and parent, optional
			// scalar fields, then the optional multi-angle block and STN table.
			DbPlayItem playItem = m_dataSetAccessor.GetDbPlayItemByID(id);

			writer.WriteStartElement("PlayItem");

			writer.WriteAttributeString("ID", 
				XmlConvert.ToString(playItem.GetId()));

			writer.WriteAttributeString("UpdateFlag",
				XmlConvert.ToString(playItem.GetIsUpdate()));

			writer.WriteElementString("Name", playItem.GetName());

			writer.WriteElementString("ParentObjectID", 
				XmlConvert.ToString(playItem.GetParentObjectId()));

			InternalWriteElementString(
				writer, playItem.IsIsMultiAngleFlg(),
				"is_multi_angle",
				XmlConvert.ToString(playItem.GetIsMultiAngle()));

			InternalWriteElementString(
				writer, playItem.IsConnectionConditionFlg(),
				"connection_condition",
				XmlConvert.ToString(playItem.GetConnectionCondition()));

			InternalWriteElementString(
				writer, 
				playItem.IsRefToStcIdFlg(),
				"ref_to_STC_id",
				XmlConvert.ToString(playItem.GetRefToStcId()));

			InternalWriteElementString(
				writer, playItem.IsClipInfoIdRefFlg(),
				"clip_info_id_ref",
				XmlConvert.ToString(playItem.GetClipInfoIdRef()));

			InternalWriteElementString(
				writer, playItem.IsInTimeFlg(),
				"IN_time",
				XmlConvert.ToString(playItem.GetInTime()));

			InternalWriteElementString(
				writer, playItem.IsOutTimeFlg(),
				"OUT_time",
				XmlConvert.ToString(playItem.GetOutTime()));

			InternalWriteElementString(writer,
				playItem.IsUoMaskTableIdFlg(),
				"UO_mask_table_id_ref",
				XmlConvert.ToString(playItem.GetUoMaskTableId()));

			InternalWriteElementString(writer, playItem.IsPlayItemRandomAccessFlagFlg(),
				"PlayItem_random_access_flag",
				XmlConvert.ToString(playItem.GetPlayItemRandomAccessFlag()));

			// still_mode is turned into text with InternalConvertFromByteArray instead of
			// XmlConvert, as TextData is in WriteRegionSubtitle.
			InternalWriteElementString(
				writer, playItem.IsStillModeFlg(),
				"still_mode",
				InternalConvertFromByteArray(playItem.GetStillMode()));

			InternalWriteElementString(
				writer, playItem.IsStillTimeFlg(),
				"still_time",
				XmlConvert.ToString(playItem.GetStillTime()));

			InternalWriteElementString(writer, playItem.IsIsDifferentAudiosFlg(),
				"is_different_audios",
				XmlConvert.ToString(playItem.GetIsDifferentAudios()));

			// The multi-angle block and STN table nest inside PlayItem. They are written by
			// helpers that receive the objects directly, and either is skipped when its getter
			// returns null.
			MultiAngleBlock playItemMultiAngleBlock = 
				playItem.GetMultiAngleBlock();

			if (playItemMultiAngleBlock != null)
			{
				WriteMultiAngleBlock(writer, playItemMultiAngleBlock);
			}

			DbStnTableBlock playItemStnTableBlock = 
				playItem.GetStnTableBlock();

			if (playItemStnTableBlock != null)
			{
				WriteSTNTable(writer, playItemStnTableBlock);
			}

			// Closes PlayItem after both nested blocks.
			writer.WriteEndElement();
		}

		/*------------------------------------------------------------------------*/
		protected void WriteMultiAngleBlock(XmlWriter writer, MultiAngleBlock multiAngleBlock)
		{
			// Opens three nested wrappers, multi_angle_Block, multi_clip_entries and Loop_angle,
			// then writes one angle element per entry from GetAngle() in the order it yields them.
			writer.WriteStartElement("multi_angle_Block");

			writer.WriteStartElement("multi_clip_entries");

			InternalWriteElementString(
				writer, multiAngleBlock.IsIsSeamlessAngleChangeFlg(),
				"is_seamless_angle_change",
				XmlConvert.ToString(multiAngleBlock.GetIsSeamlessAngleChange()));

			// Loop_angle is always written; if GetAngle() yields no entries, it stays empty.
			writer.WriteStartElement("Loop_angle");

			foreach (Angle angle in multiAngleBlock.GetAngle() )
			{
				// Each angle carries its own STC id and clip info reference, each gated by its own
				// flag.
				writer.WriteStartElement("angle");

				InternalWriteElementString(
					writer, angle.IsRefToStcIdFlg(),
					"ref_to_STC_id",
					XmlConvert.ToString(angle.GetRefToStcId()));

				InternalWriteElementString(
					writer, angle.IsClipInfoIdRefFlg(),
					"clip_info_id_ref",
					XmlConvert.ToString(angle.GetClipInfoIdRef()));
				
				writer.WriteEndElement();
			}

			// These three calls close Loop_angle, multi_clip_entries and multi_angle_Block,
			// innermost first. Dropping one would leave the later PlayItem content nested inside
			// this block.
			writer.WriteEndElement();
			
			writer.WriteEndElement();

			writer.WriteEndElement();
		}
	}
}
