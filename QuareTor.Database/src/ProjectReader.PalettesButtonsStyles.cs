/*
 * Reads the project XML sections for IGPGPalette and TextSTPalette palettes, BOG button groups,
 * buttons, dialog styles, region styles and user-control styles, and builds one database object
 * from each top-level element. Each top-level reader takes an optional ID attribute (default -1)
 * and walks the child elements. Each child goes first to that type's AnalyzeTable; only children
 * the table declines are matched here against named lists and nested blocks, and anything still
 * unknown is skipped. The finished object goes through ConvertDateTime and is stored through
 * m_dataSetAccessor before the closing tag is consumed. Nested blocks use small helpers that
 * return without moving the reader when it is not on the element they expect.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using QuareTor.Common;

namespace QuareTor.Database
{
	/// <summary>
	/// 工程文件读取器类
	/// </summary>
	public partial class ProjectReader
	{
		/// <summary>
		/// 读取合成信息中的内容
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		protected void ReadContentOfCompositionInfo(SafeXmlTextReader reader, DbComposition composition)
		{
			// The caller must already have consumed the start tag. The loop stops on the parent's
			// end tag without consuming it, so the caller must follow with ReadEndElement. Only
			// Element nodes carry data; every other node is skipped.
			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					// When Analyze returns true, no Skip follows. The loop can only move on if
					// Analyze itself has read past the element it accepted.
					if (false == CompositionInfoAnalyzeTable.Analyze(reader, composition))
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}
		/// <summary>
		/// 读取剪切信息中的内容
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		protected void ReadContentOfCropping(SafeXmlTextReader reader, DbComposition composition)
		{
			// Works the same way as the composition reader but uses CroppingAnalyzeTable, with the
			// same rule that the caller owns the start and end tags.
			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (false == CroppingAnalyzeTable.Analyze(reader, composition))
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}
		/// <summary>
		/// 读取IG/PG调色板数据
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		protected void ReadIGPGPalette(SafeXmlTextReader reader)
		{
			// If the reader is not on an IGPGPalette element, nothing is read and the reader is
			// left where MoveToContent put it, so the caller can try another element reader.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"IGPGPalette")))
			{
				// -1 stands for an ID attribute that is absent. A present attribute always
				// overwrites it.
				long id = -1;

				DbDataObjectType dataType = DbDataObjectType.UNKNOWN;

				if (reader.MoveToAttribute("ID"))
				{
					// XmlConvert.ToInt64 throws FormatException on non-integer text and
					// OverflowException outside the long range. ID="42" gives 42.
					id = XmlConvert.ToInt64(reader.Value);
				}
				if (reader.MoveToAttribute("DataType"))
				{
					dataType = (DbDataObjectType)XmlConvert.ToByte(reader.Value);
				}

				DbIgPgPalette igPgPalette = new DbIgPgPalette();
	
				igPgPalette.SetId(id);

				// MoveToAttribute leaves the reader on an attribute node, so the reader is brought
				// back to the element before its start tag is read.
				reader.MoveToElement();
				reader.ReadStartElement("IGPGPalette");
				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Scalar children are handled by the table. APaletteList is only looked at
						// when the table returns false for it.
						if (false == IGPGPaletteAnalyzeTable.Analyze(reader, igPgPalette))
						{
							if (string.Equals(reader.Name, "APaletteList"))
							{
								ArrayList paletteList = new ArrayList();

								ReadAPaletteList(reader, paletteList);
								// The entry count comes from the number of APalette elements
								// parsed, not from their EntryID values. Three APalette children
								// with EntryIDs 0, 5 and 9 give a count of 3. An empty
								// APaletteList still sets an empty list and a count of 0.
								igPgPalette.SetPaletteListToPalettesValue(paletteList);
								igPgPalette.SetPaletteEntryCount(paletteList.Count);
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}
				
				// The date conversion runs only after every child has been read, and the object is
				// stored before the end tag is read. If the end tag is malformed, the object is
				// already in the data set.
				this.ConvertDateTime(igPgPalette);
				this.m_dataSetAccessor.SetDbIgPgPalette(igPgPalette);
				
				// Consumes the closing tag, leaving the reader on whatever follows the palette
				// element.
				reader.ReadEndElement();
			}
		}
		/// <summary>
		/// 读取调色板列表
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="paletteList">对调色板列表的引用</param>
		protected void ReadAPaletteList(SafeXmlTextReader reader, ArrayList paletteList)
		{
			// The list element is only read when the reader is actually on APaletteList. Otherwise
			// the list is left untouched.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"APaletteList")))
			{
				// A self-closing element has no end tag. ReadStartElement would consume it, and
				// the loop would then run over the parent's later content, with ReadEndElement
				// eating the parent's end tag. Skip keeps the reader aligned and adds nothing to
				// the list.
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("APaletteList");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (string.Equals(reader.Name, "APalette"))
							{
								// Every APalette child gets a fresh DbYUVPalette, appended in
								// document order. Other child elements are dropped.
								DbYUVPalette aPalette = new DbYUVPalette();
								
								ReadAPalette(reader, aPalette);
								paletteList.Add(aPalette);
							}
							else
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取调色板元素
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="yuvPalette">对调色板对象的引用</param>
		protected void ReadAPalette(SafeXmlTextReader reader, DbYUVPalette yuvPalette)
		{
			// The element name is not checked here. The caller has already matched "APalette".
			reader.MoveToContent();
			// Two layouts are accepted: values as attributes, or values as child elements. The
			// choice rests on HasAttributes alone, so an APalette with any attribute is read from
			// its attributes only and its children are never examined.
			if (reader.HasAttributes)
			{
				if (reader.MoveToAttribute("EntryID"))
				{
					// Each value goes through XmlConvert.ToByte, so it must be an integer from 0
					// to 255. "256" or "-1" throws OverflowException. An absent attribute leaves
					// that setter uncalled and the palette keeps its default.
					yuvPalette.SetEntryId(XmlConvert.ToByte(reader.Value));
				}
				if (reader.MoveToAttribute("Y"))
				{
					yuvPalette.SetY(XmlConvert.ToByte(reader.Value));
				}
				if (reader.MoveToAttribute("Cr"))
				{
					yuvPalette.SetCr(XmlConvert.ToByte(reader.Value));
				}
				if (reader.MoveToAttribute("Cb"))
				{
					yuvPalette.SetCb(XmlConvert.ToByte(reader.Value));
				}
				if (reader.MoveToAttribute("T"))
				{
					yuvPalette.SetT(XmlConvert.ToByte(reader.Value));
				}
				reader.MoveToElement();
				// Skip passes over the whole element, including any children, so the reader ends
				// up after this APalette in both layouts.
				reader.Skip();
			}
			else
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("APalette");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							// In the child layout a repeated child calls its setter again, so the
							// last occurrence wins. The same 0 to 255 byte range applies as in the
							// attribute layout.
							if (string.Equals(reader.Name, "EntryID"))
							{
								yuvPalette.SetEntryId(XmlConvert.ToByte(InternalReadElementString(reader)));
							}
							else if (string.Equals(reader.Name, "Y"))
							{
								yuvPalette.SetY(XmlConvert.ToByte(InternalReadElementString(reader)));
							}
							else if (string.Equals(reader.Name, "Cr"))
							{
								yuvPalette.SetCr(XmlConvert.ToByte(InternalReadElementString(reader)));
							}
							else if (string.Equals(reader.Name, "Cb"))
							{
								yuvPalette.SetCb(XmlConvert.ToByte(InternalReadElementString(reader)));
							}
							else if (string.Equals(reader.Name, "T"))
							{
								yuvPalette.SetT(XmlConvert.ToByte(InternalReadElementString(reader)));
							}
							else
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取文字字幕调色板数据
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		protected void ReadTextSTPalette(SafeXmlTextReader reader)
		{
			// Mirrors the IGPGPalette reader but uses DbTextStPalette and
			// TextSTPaletteAnalyzeTable, with the same APaletteList handling and the same
			// count-from-parsed-entries rule.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"TextSTPalette")))
			{
				long id = -1;

				DbDataObjectType dataType = DbDataObjectType.UNKNOWN;
				
				if (reader.MoveToAttribute("ID"))
				{
					id = XmlConvert.ToInt64(reader.Value);
				}
				if (reader.MoveToAttribute("DataType"))
				{
					dataType = (DbDataObjectType)XmlConvert.ToByte(reader.Value);
				}

				DbTextStPalette textStPalette = new DbTextStPalette();
	
				textStPalette.SetId(id);

				reader.MoveToElement();
				reader.ReadStartElement("TextSTPalette");
				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Children that TextSTPaletteAnalyzeTable declines are checked for
						// APaletteList and otherwise skipped whole.
						if (false == TextSTPaletteAnalyzeTable.Analyze(reader, textStPalette))
						{
							if (string.Equals(reader.Name, "APaletteList"))
							{
								ArrayList paletteList = new ArrayList();

								// The same palette list reader as the graphic palette, so each
								// entry is a DbYUVPalette in document order.
								ReadAPaletteList(reader, paletteList);
								textStPalette.SetPaletteListToPalettesValue(paletteList);
								textStPalette.SetPaletteEntryCount(paletteList.Count);
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}
				
				// The text palette is converted and stored before its end tag is consumed, in the
				// same order as the graphic palette.
				this.ConvertDateTime(textStPalette);
				this.m_dataSetAccessor.SetDbTextStPalette(textStPalette);
				
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// 读取BOG元素
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		protected void ReadBOG(SafeXmlTextReader reader)
		{
			// A BOG element reads only its ID attribute. Its other data comes from child elements.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"BOG")))
			{
				long id = -1;
				
				if (reader.MoveToAttribute("ID"))
				{
					id = XmlConvert.ToInt64(reader.Value);
				}

				DbBog bog = new DbBog();
				bog.SetId(id);
				
				reader.MoveToElement();
				reader.ReadStartElement("BOG");
				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (false == BOGAnalyzeTable.Analyze(reader, bog))
						{
							if (string.Equals(reader.Name, "ButtonIDList"))
							{
								ArrayList refIdList = new ArrayList();
								
								// The shared ID-list helper is told both the list element name and
								// the item element name, and fills refIdList.
								InternalReadIDList(reader, "ButtonIDList", "ButtonIDRef", refIdList);
								// The foreach unboxes each entry as long, so the list must hold
								// boxed long values. Button IDs are added in list order.
								foreach (long refId in refIdList)
								{
									bog.AddButtonIdList(refId);
								}
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}
				
				// The BOG is converted and stored only after its button ID list and table-handled
				// children have been read.
				this.ConvertDateTime(bog);
				this.m_dataSetAccessor.SetDbBog(bog);
				
				reader.ReadEndElement();
			}
		}
		/// <summary>
		/// 读取Button元素
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		protected void ReadButton(SafeXmlTextReader reader)
		{
			// A Button element is built from its ID attribute, table-handled scalars, a position
			// block, a neighbour block and up to three state blocks.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"Button")))
			{
				long id = -1;
				
				if (reader.MoveToAttribute("ID"))
				{
					id = XmlConvert.ToInt64(reader.Value);
				}

				DbButton button = new DbButton();
				button.SetId(id);
				
				reader.MoveToElement();
				reader.ReadStartElement("Button");
				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (false == ButtonAnalyzeTable.Analyze(reader, button))
						{
							if (string.Equals(reader.Name, "ButtonPosition"))
							{
								// ReadButtonPosition and ReadNeighborInfo check this same element
								// name again. If the name here and in the helper ever differ, the
								// helper returns without moving, and this loop sees the same
								// element forever.
								ReadButtonPosition(reader, button);
							}
							else if (string.Equals(reader.Name, "NeighborInfo"))
							{
								ReadNeighborInfo(reader, button);
							}
							else if (string.Equals(reader.Name, "NormalStateInfo"))
							{
								// An empty state element is skipped and its setter is never
								// called. This differs from the region style blocks, where a
								// default object is still set.
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									// Each of the three state kinds is passed to
									// ReadContentOfButtonStateInfo through its
									// DbButton.ButtonStateInfo parameter, so all share one content
									// reader.
									DbButton.NormalStateInfo normalStateInfo = new DbButton.NormalStateInfo();
									
									reader.ReadStartElement("NormalStateInfo");
									// The content reader stops on the end tag without consuming
									// it, which is why ReadStartElement and ReadEndElement wrap
									// the call here.
									ReadContentOfButtonStateInfo(reader, normalStateInfo);
									reader.ReadEndElement();
									button.SetNormalStateInfo(normalStateInfo);
								}
							}
							else if (string.Equals(reader.Name, "SelectedStateInfo"))
							{
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									DbButton.SelectedStateInfo selectedStateInfo = new DbButton.SelectedStateInfo();
									
									reader.ReadStartElement("SelectedStateInfo");
									ReadContentOfButtonStateInfo(reader, selectedStateInfo);
									// The selected state is stored only after its closing tag has
									// been consumed.
									reader.ReadEndElement();
									button.SetSelectedStateInfo(selectedStateInfo);
								}
							}
							else if (string.Equals(reader.Name, "ActivatedStateInfo"))
							{
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									DbButton.ActivatedStateInfo activatedStateInfo = new DbButton.ActivatedStateInfo();
									
									reader.ReadStartElement("ActivatedStateInfo");
									// The activated state is read the same way as the normal and
									// selected states.
									ReadContentOfButtonStateInfo(reader, activatedStateInfo);
									reader.ReadEndElement();
									button.SetActivatedStateInfo(activatedStateInfo);
								}
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}
				
				this.ConvertDateTime(button);
				// The button is stored after all its blocks have been read, and before the Button
				// end tag is consumed.
				this.m_dataSetAccessor.SetDbButton(button);
				
				reader.ReadEndElement();
			}
		}
		/// <summary>
		/// 读取按钮位置
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="button">Button对象</param>
		protected void ReadButtonPosition(SafeXmlTextReader reader, DbButton button)
		{
			// For an empty or missing ButtonPosition, nothing is written to the button.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"ButtonPosition")))
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("ButtonPosition");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							// Position values are written straight into the button by
							// ButtonPositionAnalyzeTable, not into a separate object.
							if (false == ButtonPositionAnalyzeTable.Analyze(reader, button))
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取按钮邻居关系
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="button">Button对象</param>
		protected void ReadNeighborInfo(SafeXmlTextReader reader, DbButton button)
		{
			// The neighbour data is also written straight into the button, through
			// NeighborInfoAnalyzeTable. An empty NeighborInfo is skipped.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"NeighborInfo")))
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("NeighborInfo");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (false == NeighborInfoAnalyzeTable.Analyze(reader, button))
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取按钮状态信息中的内容
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="buttonStateInfo">ButtonStateInfo对象</param>
		protected void ReadContentOfButtonStateInfo(SafeXmlTextReader reader, DbButton.ButtonStateInfo buttonStateInfo)
		{
			// No AnalyzeTable is used here. Only SoundIDRef, ObjectDataIDList and RepeatFlag are
			// recognised, and every other child is skipped whole.
			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (string.Equals(reader.Name, "SoundIDRef"))
					{
						// The sound reference is parsed as a 64-bit integer. A repeated SoundIDRef
						// overwrites the earlier value.
						buttonStateInfo.SetSoundIdRef(XmlConvert.ToInt64(InternalReadElementString(reader)));
					}
					else if (string.Equals(reader.Name, "ObjectDataIDList"))
					{
						ArrayList refIdList = new ArrayList();
						// Object data IDs are collected by the shared list helper and added in
						// document order.
						InternalReadIDList(reader, "ObjectDataIDList", "ObjectDataIDRef", refIdList);
						foreach (long refId in refIdList)
						{
							buttonStateInfo.AddObjectDataIdList(refId);
						}
					}
					else if (string.Equals(reader.Name, "RepeatFlag"))
					{
						// RepeatFlag must fit a byte (0 to 255), or XmlConvert throws.
						buttonStateInfo.SetRepeatFlag(XmlConvert.ToByte(InternalReadElementString(reader)));
					}
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}
		/// <summary>
		/// 读取对话框样式
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		protected void ReadDialogStyle(SafeXmlTextReader reader)
		{
			// A DialogStyle element takes its ID attribute, table-handled scalars and an optional
			// list of region style references.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name, "DialogStyle")))
			{
				long id = -1;
				
				if (reader.MoveToAttribute("ID"))
				{
					id = XmlConvert.ToInt64(reader.Value);
				}

				DbDialogStyle dialogStyle = new DbDialogStyle();
				dialogStyle.SetId(id);
				
				reader.MoveToElement();
				reader.ReadStartElement("DialogStyle");
				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (false == DialogStyleAnalyzeTable.Analyze(reader, dialogStyle))
						{
							if (string.Equals(reader.Name, "RegionStyleIDList"))
							{
								ArrayList refIdList = new ArrayList();
								
								// Region style IDs are read from RegionStyleIDRef items and added
								// in list order.
								InternalReadIDList(reader, "RegionStyleIDList", "RegionStyleIDRef", refIdList);
								foreach (long refId in refIdList)
								{
									dialogStyle.AddRegionStyleId(refId);
								}
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}
				
				// The dialog style is converted and stored before its end tag is consumed.
				this.ConvertDateTime(dialogStyle);
				this.m_dataSetAccessor.SetDbDialogStyle(dialogStyle);

				reader.ReadEndElement();
			}
		}
		/// <summary>
		/// 读取区域样式
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		protected void ReadRegionStyle(SafeXmlTextReader reader)
		{
			// A top-level RegionStyle is read here. Inside UserControlStyle the same element name
			// is read by ReadRegionRect instead, so which reader applies depends on where the
			// caller meets the element.
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "RegionStyle"))
			{
				long id = -1;
				
				if (reader.MoveToAttribute("ID"))
				{
					id = XmlConvert.ToInt64(reader.Value);
				}

				DbRegionStyle regionStyle = new DbRegionStyle();
				regionStyle.SetId(id);
				
				reader.MoveToElement();
				reader.ReadStartElement("RegionStyle");
				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (false == RegionStyleAnalyzeTable.Analyze(reader, regionStyle))
						{
							if (string.Equals(reader.Name, "RegionInfo"))
							{
								// RegionInfo, TextBox and FontInfo objects are created and set
								// even when their element is empty. A <RegionInfo/> still gives
								// SetRegionInfo a default RegionInfo.
								RegionInfo regionInfo = new RegionInfo();
								
								ReadRegionInfo(reader, regionInfo);
								regionStyle.SetRegionInfo(regionInfo);
							}
							else if (string.Equals(reader.Name, "TextBox"))
							{
								TextBox textBox = new TextBox();

								ReadTextBox(reader, textBox);
								regionStyle.SetTextBox(textBox);
							}
							else if (string.Equals(reader.Name, "FontInfo"))
							{
								FontInfo fontInfo = new FontInfo();

								ReadFontInfo(reader, fontInfo);
								regionStyle.SetFontInfo(fontInfo);
							}
							else if (string.Equals(reader.Name, "UserControlStyleIDList"))
							{
								ArrayList refIdList = new ArrayList();
								
								// User control style IDs are read from UserControlStyleIDRef items
								// and added in list order.
								InternalReadIDList(reader, "UserControlStyleIDList", "UserControlStyleIDRef", refIdList);
								foreach (long refId in refIdList)
								{
									regionStyle.AddUserControlStyleIdList(refId);
								}
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}
				
				// The region style is stored only after all nested blocks have been read.
				this.ConvertDateTime(regionStyle);
				this.m_dataSetAccessor.SetDbRegionStyle(regionStyle);

				reader.ReadEndElement();
			}
		}
		/// <summary>
		/// 读取区域信息
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="regionInfo">RegionInfo对象</param>
		protected void ReadRegionInfo(SafeXmlTextReader reader, RegionInfo regionInfo)
		{
			// Region info values are filled by RegionInfoAnalyzeTable. Unknown children are
			// skipped.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"RegionInfo")))
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("RegionInfo");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (false == RegionInfoAnalyzeTable.Analyze(reader, regionInfo))
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取文本框信息
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="textBox">TextBox对象</param>
		protected void ReadTextBox(SafeXmlTextReader reader, TextBox textBox)
		{
			// Text box values are filled by TextBoxAnalyzeTable. An empty TextBox leaves the new
			// object at its defaults.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"TextBox")))
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("TextBox");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (false == TextBoxAnalyzeTable.Analyze(reader, textBox))
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取字体信息
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="fontInfo">FontInfo对象</param>
		protected void ReadFontInfo(SafeXmlTextReader reader, FontInfo fontInfo)
		{
			// Font values are filled by FontInfoAnalyzeTable. An empty FontInfo leaves the object
			// at its defaults.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"FontInfo")))
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("FontInfo");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (false == FontInfoAnalyzeTable.Analyze(reader, fontInfo))
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取用户控制样式
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		protected void ReadUserControlStyle(SafeXmlTextReader reader)
		{
			// A UserControlStyle element is built from its ID attribute, table-handled scalars and
			// four nested blocks.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name, "UserControlStyle")))
			{
				long id = -1;
				
				if (reader.MoveToAttribute("ID"))
				{
					id = XmlConvert.ToInt64(reader.Value);
				}

				DbUserControlStyle userControlStyle = new DbUserControlStyle();
				userControlStyle.SetId(id);
				
				reader.MoveToElement();
				reader.ReadStartElement("UserControlStyle");
				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (false == UserControlStyleAnalyzeTable.Analyze(reader, userControlStyle))
						{
							// The element names differ from the types they fill: RegionStyle fills
							// RegionRect, FontStyle fills FontSize, TextBoxStyle fills TextBoxRect
							// and LineStyle fills LineSpace. Each helper checks the same name, so
							// the two must stay in step or this loop stops advancing.
							if (string.Equals(reader.Name, "RegionStyle"))
							{
								RegionRect regionRect = new RegionRect();

								ReadRegionRect(reader, regionRect);
								userControlStyle.SetRegionRect(regionRect);
							}
							else if (string.Equals(reader.Name, "FontStyle"))
							{
								FontSize fontSize = new FontSize();

								ReadFontSize(reader, fontSize);
								userControlStyle.SetFontSize(fontSize);
							}
							else if (string.Equals(reader.Name, "TextBoxStyle"))
							{
								TextBoxRect textBoxRect = new TextBoxRect();

								ReadTextBoxRect(reader, textBoxRect);
								userControlStyle.SetTextBoxRect(textBoxRect);
							}
							else if (string.Equals(reader.Name, "LineStyle"))
							{
								LineSpace lineSpace = new LineSpace();

								ReadLineSpace(reader, lineSpace);
								userControlStyle.SetLineSpace(lineSpace);
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}
				
				// The user control style is converted and stored before its end tag is consumed.
				this.ConvertDateTime(userControlStyle);
				this.m_dataSetAccessor.SetDbUserControlStyle(userControlStyle);

				reader.ReadEndElement();
			}
		}
		/// <summary>
		/// 读取区域位置和大小
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="regionRect">RegionRect对象</param>
		protected void ReadRegionRect(SafeXmlTextReader reader, RegionRect regionRect)
		{
			// This reads the RegionStyle block nested in a user control style into a RegionRect,
			// not a top-level region style.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"RegionStyle")))
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("RegionStyle");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (false == RegionRectAnalyzeTable.Analyze(reader, regionRect))
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取字体大小
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="fontSize">FontSize对象</param>
		protected void ReadFontSize(SafeXmlTextReader reader, FontSize fontSize)
		{
			// The FontStyle element is read into a FontSize through FontSizeAnalyzeTable.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"FontStyle")))
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("FontStyle");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (false == FontSizeAnalyzeTable.Analyze(reader, fontSize))
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取文本框位置和大小
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="textBoxRect">TextBoxRect对象</param>
		protected void ReadTextBoxRect(SafeXmlTextReader reader, TextBoxRect textBoxRect)
		{
			// The TextBoxStyle element is read into a TextBoxRect through TextBoxRectAnalyzeTable.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"TextBoxStyle")))
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("TextBoxStyle");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (false == TextBoxRectAnalyzeTable.Analyze(reader, textBoxRect))
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
		/// <summary>
		/// 读取行间距
		/// </summary>
		/// <param name="reader">XmlReader对象</param>
		/// <param name="lineSpace">LineSpace对象</param>
		protected void ReadLineSpace(SafeXmlTextReader reader, LineSpace lineSpace)
		{
			// The LineStyle element is read into a LineSpace through LineSpaceAnalyzeTable. An
			// empty element leaves its defaults.
			if ((reader.MoveToContent() == XmlNodeType.Element) && (string.Equals(reader.Name,"LineStyle")))
			{
				if (reader.IsEmptyElement)
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement("LineStyle");
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (false == LineSpaceAnalyzeTable.Analyze(reader, lineSpace))
							{
								reader.Skip();
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}
	}
}
