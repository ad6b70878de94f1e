/*
 * Serializes the project data set held by m_dataSetAccessor into nested XML elements on a
 * caller-supplied XmlWriter. The block methods for index, command lists, registers, layout, mux
 * and downloader data each open one wrapper element, then either call per-section writers in a
 * fixed order or loop over an id list from the accessor and look up each item by id, and finally
 * close the wrapper. Optional scalar fields go through InternalWriteElementString together with a
 * presence test, which is either the item's own Is...Flg() result or a non-null check on a string
 * getter. None of these methods writes a document declaration or flushes, so the caller must
 * position the writer where an element may start.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
	/// <summary>
	/// Writer for Database Manager.
	/// </summary>
	public partial class ProjectWriter
	{
		/// <summary>
		/// Write a instance of DbVariant to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		/// <param name="variant">The instance of DbVariant.</param>
		protected void WriteVariant(System.Xml.XmlWriter writer, DbVariant variant)
		{
			// Writes one Variant element with its id attribute, the optional clip reference, and a
			// multi_angle group when the variant has multi-angle entries. Unlike the index writers
			// below, it receives the item from the caller instead of fetching it from
			// m_dataSetAccessor.
			writer.WriteStartElement("Variant"); // <Variant
			writer.WriteAttributeString("id", System.Xml.XmlConvert.ToString(variant.GetId())); // id="%ld"

			// The presence flag travels next to the value. The value string is built by XmlConvert
			// before the call whatever the flag is, so GetClipInfoIdRef is called every time.
			InternalWriteElementString(writer, variant.IsClipInfoIdRefFlg(),
				"clip_info_id_ref",
				System.Xml.XmlConvert.ToString(variant.GetClipInfoIdRef())); // <clip_info_id_ref>%ld</clip_info_id_ref>

			// Count is cast to uint so the attribute goes through the unsigned XmlConvert
			// overload. For a list of three ids this gives count="3" followed by three
			// clip_info_id_ref children.
			uint u4_count = (uint)variant.GetMultiAngleList().Count;
			// An empty list produces no multi_angle element at all, not one with count="0".
			if (u4_count != 0)
			{
				writer.WriteStartElement("multi_angle"); // <multi_angle
				writer.WriteAttributeString("count",
					System.Xml.XmlConvert.ToString(u4_count)); // count="%d"

				// Each entry is unboxed as long and written in list order. These children reuse
				// the clip_info_id_ref name of the single reference above and are told apart from
				// it only by their multi_angle parent.
				foreach (long clip_info_id_ref in variant.GetMultiAngleList())
				{
					writer.WriteElementString("clip_info_id_ref",
						System.Xml.XmlConvert.ToString(clip_info_id_ref)); // <clip_info_id_ref>%ld</clip_info_id_ref>
				}

				writer.WriteEndElement(); // </multi_angle>
			}

			writer.WriteEndElement(); // </Variant>
		}

		/// <summary>
		/// Write a instance of IndexBlock to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteIndexBlock(System.Xml.XmlWriter writer)
		{
			// Groups the four index sections, and the call order below fixes their order in the
			// output: FirstPlayback, TopMenu, Title_Block, then MovieObject_Block. Each callee
			// fetches its own data from m_dataSetAccessor, so only the writer is passed on.
			writer.WriteStartElement("Index_Block"); // <Index_Block
			this.WriteFirstPlayback(writer);
			this.WriteTopMenu(writer);
			this.WriteTitleBlock(writer);
			this.WriteMovieObjectBlock(writer);
			writer.WriteEndElement(); // </Index_Block
		}

		/// <summary>
		/// Write a instance of DbFirstPlayback to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteFirstPlayback(System.Xml.XmlWriter writer)
		{
			// The single first-playback record comes from the accessor and is dereferenced without
			// a null check, so the accessor has to return one.
			DbFirstPlayback d_item = m_dataSetAccessor.GetDbFirstPlayback();

			// All three attributes are written before any child element, because XmlWriter only
			// accepts attributes directly after the start tag.
			writer.WriteStartElement( "FirstPlayback" ); // <FirstPlayback
			writer.WriteAttributeString( "ID",
				System.Xml.XmlConvert.ToString(d_item.GetId()) ); // ID="%ld"
			// BDID here comes from GetBdId, while Title and MovieObject fill the same attribute
			// from GetNumber.
			writer.WriteAttributeString( "BDID",
				System.Xml.XmlConvert.ToString(d_item.GetBdId()) ); // BDID="%d"
			writer.WriteAttributeString( "UpdateFlag",
				System.Xml.XmlConvert.ToString(d_item.GetIsUpdate()) ); // UpdateFlag="%d"
			
			// The four optional fields follow in a fixed order, and each is paired with its own
			// Is...Flg() result rather than one flag for the whole record.
			InternalWriteElementString( writer, 
				d_item.IsIndexObjectTypeFlg(), 
				"FirstPlayback_object_type",
				System.Xml.XmlConvert.ToString(d_item.GetIndexObjectType()) ); // <FirstPlayback_object_type>%d</FirstPlayback_object_type>
			
			InternalWriteElementString( writer, 
				d_item.IsHdmvTitlePlaybackTypeFlg(), 
				"HDMV_Title_playback_type",
				System.Xml.XmlConvert.ToString(d_item.GetHdmvTitlePlaybackType()) ); // <HDMV_Title_playback_type>%d</HDMV_Title_playback_type>
			
			InternalWriteElementString( writer, 
				d_item.IsMoIdRefFlg(), 
				"FirstPlayback_obj_id_ref",
				System.Xml.XmlConvert.ToString(d_item.GetMoIdRef()) ); // <FirstPlayback_obj_id_ref>%d</FirstPlayback_obj_id_ref>
			
			InternalWriteElementString( writer, 
				d_item.IsBdjTitlePlaybackTypeFlg(), 
				"BD-J_Title_playback_type",
				System.Xml.XmlConvert.ToString(d_item.GetBdjTitlePlaybackType()) ); // <BD-J_Title_playback_type>%d</BD-J_Title_playback_type>
			
			writer.WriteEndElement(); // </FirstPlayback>
		}

		/// <summary>
		/// Write a instance of DbTopMenu to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteTopMenu(System.Xml.XmlWriter writer)
		{
			// Same shape as WriteFirstPlayback, but the object type and object reference elements
			// carry a TopMenu_ prefix. The HDMV_Title_playback_type and BD-J_Title_playback_type
			// names are shared by both records.
			DbTopMenu d_item = m_dataSetAccessor.GetDbTopMenu();

			writer.WriteStartElement( "TopMenu" ); // <TopMenu
			writer.WriteAttributeString( "ID",
				System.Xml.XmlConvert.ToString(d_item.GetId()) ); // ID="%ld"
			writer.WriteAttributeString( "BDID",
				System.Xml.XmlConvert.ToString(d_item.GetBdId()) ); // BDID="%d"
			writer.WriteAttributeString( "UpdateFlag",
				System.Xml.XmlConvert.ToString(d_item.GetIsUpdate())); // UpdateFlag="%d"
			
			InternalWriteElementString( writer, 
				d_item.IsIndexObjectTypeFlg(), 
				"TopMenu_object_type",
				System.Xml.XmlConvert.ToString(d_item.GetIndexObjectType())); // <TopMenu_object_type>%d</TopMenu_object_type>
			
			InternalWriteElementString( writer, 
				d_item.IsHdmvTitlePlaybackTypeFlg(), 
				"HDMV_Title_playback_type",
				System.Xml.XmlConvert.ToString(d_item.GetHdmvTitlePlaybackType()) ); // <HDMV_Title_playback_type>%d</HDMV_Title_playback_type>
			
			InternalWriteElementString( writer, 
				d_item.IsMoIdRefFlg(), 
				"TopMenu_obj_id_ref",
				System.Xml.XmlConvert.ToString(d_item.GetMoIdRef()) ); // <TopMenu_obj_id_ref>%d</TopMenu_obj_id_ref>
			
			InternalWriteElementString( writer, 
				d_item.IsBdjTitlePlaybackTypeFlg(), 
				"BD-J_Title_playback_type",
				System.Xml.XmlConvert.ToString(d_item.GetBdjTitlePlaybackType())); // <BD-J_Title_playback_type>%d</BD-J_Title_playback_type>
			
			writer.WriteEndElement(); // </TopMenu>
		}

		/// <summary>
		/// Write a instance of TitleBlock to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteTitleBlock(System.Xml.XmlWriter writer)
		{
			// Titles are written in the order of the id list returned by the accessor, and
			// WriteTitle resolves each id again through GetDbTitleByID. An empty list still yields
			// an empty Title_Block element.
			writer.WriteStartElement("Title_Block"); // <Title_Block
			ArrayList t_id_list = m_dataSetAccessor.GetTitleIdList();
			// Each ArrayList entry is unboxed as long, the type WriteTitle takes for its id.
			foreach (long id_title in t_id_list)
			{
				this.WriteTitle(writer, id_title);
			}
			writer.WriteEndElement(); // </Title_Block>
		}

		/// <summary>
		/// Write a instance of MovieObjectBlock to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteMovieObjectBlock(System.Xml.XmlWriter writer)
		{
			// Mirrors WriteTitleBlock for movie objects: ids come from GetMovieObjectIdList, each
			// id gives one MovieObject element, and the wrapper is empty when there are none.
			writer.WriteStartElement("MovieObject_Block"); // <MovieObject_Block
			ArrayList m_id_list = m_dataSetAccessor.GetMovieObjectIdList();
			foreach (long id_movie_object in m_id_list)
			{
				this.WriteMovieObject(writer, id_movie_object);
			}
			writer.WriteEndElement(); // </MovieObject_Block>
		}

		/// <summary>
		/// Write a instance of DbTitle to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		/// <param name="id">The id of the DbTitle</param>
		protected void WriteTitle(System.Xml.XmlWriter writer, long id)
		{
			// The id is an entry from WriteTitleBlock's list, and the title looked up for it is
			// used without a null check.
			DbTitle d_item = m_dataSetAccessor.GetDbTitleByID(id);

			writer.WriteStartElement( "Title" ); // <Title
			writer.WriteAttributeString( "ID",
				System.Xml.XmlConvert.ToString(d_item.GetId()) ); // ID="%ld"
			// BDID takes the title's number, not a separate BD id getter.
			writer.WriteAttributeString( "BDID",
				System.Xml.XmlConvert.ToString(d_item.GetNumber()) ); // BDID="%d"
			writer.WriteAttributeString( "UpdateFlag",
				System.Xml.XmlConvert.ToString(d_item.GetIsUpdate()) ); // UpdateFlag="%d"

			// Name is written unconditionally, unlike the flag-guarded fields after it.
			writer.WriteElementString( "Name", d_item.GetName() ); // <Name>%s</Name>
			
			InternalWriteElementString( writer, 
				d_item.IsIndexObjectTypeFlg(), 
				"Title_object_type",
				System.Xml.XmlConvert.ToString(d_item.GetIndexObjectType())); // <Title_object_type>%d</Title_object_type>
			
			// The access type is a byte array, so it is turned into text by
			// InternalConvertFromByteArray rather than by XmlConvert like the other fields.
			InternalWriteElementString( writer, 
				d_item.IsTitleAccessTypeFlg(), 
				"Title_access_type",
				this.InternalConvertFromByteArray(d_item.GetTitleAccessType())); // <Title_access_type>%2x</Title_access_type>
			
			InternalWriteElementString( writer, 
				d_item.IsTitlePlaybackTypeFlg(), 
				"Title_playback_type",
				System.Xml.XmlConvert.ToString(d_item.GetTitlePlaybackType()) ); // <Title_playback_type>%d</Title_playback_type>
			
			InternalWriteElementString( writer, 
				d_item.IsTitleMobjIdRefFlg(), 
				"Title_obj_id_ref",
				System.Xml.XmlConvert.ToString(d_item.GetTitleMobjIdRef())); // <Title_obj_id_ref>%d</Title_obj_id_ref>
			
			writer.WriteEndElement(); // </Title>
		}

		/// <summary>
		/// Write a instance of DbMovieObject to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		/// <param name="id">The id of the DbMovieObject.</param>
		protected void WriteMovieObject(System.Xml.XmlWriter writer, long id)
		{
			// Same lookup-and-write pattern as WriteTitle: the movie object's number becomes BDID,
			// and the Name element is always present.
			DbMovieObject d_item = m_dataSetAccessor.GetDbMovieObjectByID(id);
			
			writer.WriteStartElement("MovieObject"); // <MovieObject
			writer.WriteAttributeString( "ID",
				System.Xml.XmlConvert.ToString(d_item.GetId()) ); // ID="%ld"
			writer.WriteAttributeString( "BDID",
				System.Xml.XmlConvert.ToString(d_item.GetNumber()) ); // BDID="%d"
			writer.WriteAttributeString( "UpdateFlag",
				System.Xml.XmlConvert.ToString(d_item.GetIsUpdate()) ); // UpdateFlag="%d"

			writer.WriteElementString("Name", d_item.GetName()); // <Name>%s</Name>
			
			// Element names do not always match their getters. IsTtleSearchMaskFlg guards
			// title_search_mask, and GetCmdListId fills CmdList_id_ref, so search by element name
			// when changing one of these fields.
			InternalWriteElementString( writer, 
				d_item.IsParentObjectIdFlg(), 
				"ParentObjectID",
				System.Xml.XmlConvert.ToString(d_item.GetParentObjectId())); // <ParentObjectID>%d</ParentObjectID>
			
			InternalWriteElementString( writer, 
				d_item.IsResumeIntentionFlagFlg(), 
				"resume_intention_flag",
				System.Xml.XmlConvert.ToString(d_item.GetResumeIntentionFlag())); // <resume_intention_flag>%d</resume_intention_flag>
			
			InternalWriteElementString( writer, 
				d_item.IsMenuCallMaskFlg(), 
				"menu_call_mask",
				System.Xml.XmlConvert.ToString(d_item.GetMenuCallMask())); // <menu_call_mask>%d</menu_call_mask>
			
			InternalWriteElementString( writer, 
				d_item.IsTtleSearchMaskFlg(), 
				"title_search_mask",
				System.Xml.XmlConvert.ToString(d_item.GetTitleSearchMask())); // <title_search_mask>%d</title_search_mask>
			
			InternalWriteElementString( writer, 
				d_item.IsCmdListIdFlg(), 
				"CmdList_id_ref",
				System.Xml.XmlConvert.ToString(d_item.GetCmdListId()) ); // <CmdList_id_ref>%d</CmdList_id_ref>
			
			writer.WriteEndElement(); // </MovieObject>
		}

		/// <summary>
		/// Write a instance of CmdListBlock to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteCmdListBlock(System.Xml.XmlWriter writer)
		{
			// Command lists are written in the order given by GetNaviCmdListIdList, and
			// WriteCmdList resolves each one by id.
			writer.WriteStartElement("CmdList_Block"); // <CmdList_Block
			ArrayList cl_id_list = m_dataSetAccessor.GetNaviCmdListIdList();
			foreach (long id_navi_cmd_list in cl_id_list)
			{
				this.WriteCmdList(writer, id_navi_cmd_list);
			}
			writer.WriteEndElement(); // </CmdList_Block>
		}

		/// <summary>
		/// Write a instance of CmdList to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		/// <param name="id">The id of the CmdList.</param>
		protected void WriteCmdList(System.Xml.XmlWriter writer, long id)
		{
			// Writes one command list: identifying attributes, an optional parent id, then the
			// CmdInfo section followed by the LabelInfo section.
			CmdList c_item = m_dataSetAccessor.GetCmdListByID(id);

			writer.WriteStartElement( "CmdList" ); // <CmdList
			writer.WriteAttributeString( "ID",
				System.Xml.XmlConvert.ToString(c_item.GetId()) ); // ID="%ld"
			// Unlike the other item writers, the name goes into an attribute rather than a Name
			// child element.
			writer.WriteAttributeString("Name", c_item.GetName()); // Name="%s"
			writer.WriteAttributeString( "MovieOrButton",
				System.Xml.XmlConvert.ToString(c_item.GetMovieOrBurron()) ); // MovieOrButton="%d"
			
			InternalWriteElementString( writer, 
				c_item.IsParentObjectIdFlg(), 
				"ParentObjectID",
				System.Xml.XmlConvert.ToString(c_item.GetParentObjectId())); // <ParentObjectID>%d</ParentObjectID>

			// CmdInfo is emitted even when there are no commands. Each command becomes a Cmd
			// element wrapping one operation_code child, so two commands give two Cmd siblings in
			// list order.
			writer.WriteStartElement("CmdInfo"); // <CmdInfo
			foreach (Cmd cmd in c_item.GetCmdList())
			{
				writer.WriteStartElement("Cmd");
				// The operation code is written as element text exactly as returned, since
				// WriteElementString takes the string directly.
				writer.WriteElementString("operation_code", cmd.GetOperationCode()); // <operation_code %s>
				writer.WriteEndElement();
			}
			writer.WriteEndElement(); // </CmdInfo>

			// Labels come after the commands. Each Label holds its Name and a CommandID, the
			// latter written as a number through XmlConvert.
			writer.WriteStartElement("LabelInfo"); // <LabelInfo
			foreach(LabelInfo label_info in c_item.GetLabelInfoList())
			{
				writer.WriteStartElement( "Label" ); // <Label
				writer.WriteElementString( "Name", label_info.GetName() ); // <Name %s>
				writer.WriteElementString( "CommandID",
					System.Xml.XmlConvert.ToString(label_info.GetCommandId()) ); // <CommandID %d>

				writer.WriteEndElement(); // </Label>
			}
			writer.WriteEndElement(); // </LabelInfo>

			writer.WriteEndElement(); // </CmdList>
		}

		/// <summary>
		/// Write a instance of GPRList to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteGPRListBlock(System.Xml.XmlWriter writer)
		{
			// Register entries are written in the order of GetNaviRegisterIdList, one GPR element
			// per id.
			writer.WriteStartElement("GPRList_Block"); // <GPRList_Block
			ArrayList ingpr_id_list = m_dataSetAccessor.GetNaviRegisterIdList();
			foreach (long id in ingpr_id_list)
			{
				this.WriteGPR(writer, id);
			}
			writer.WriteEndElement(); // </GPRList_Block>
		}

		/// <summary>
		/// Write a instance of DbNaviRegister to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		/// <param name="id">The id of the DbNaviRegister</param>
		protected void WriteGPR(System.Xml.XmlWriter writer, long id)
		{
			// A register carries only the GPR_ID attribute and unconditional Name and Explanation
			// children. It has no UpdateFlag and no flag-guarded fields.
			DbNaviRegister d_item = m_dataSetAccessor.GetDbNaviRegisterByNaviRegisterID(id);

			writer.WriteStartElement("GPR"); // <GPR
			writer.WriteAttributeString( "GPR_ID",
				System.Xml.XmlConvert.ToString(d_item.GetId())); // GPR_ID="%ld"
			writer.WriteElementString("Name", d_item.GetName()); // <Name>%s</Name>
			writer.WriteElementString("Explanation", d_item.GetExplanation()); // <Explanation>%s</Explanation>
			writer.WriteEndElement(); // </GPR>
		}

		/// <summary>
		/// Write a instance of LayoutBlock to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteLayoutBlock(System.Xml.XmlWriter writer)
		{
			// The eight layout sections are written in a fixed order, and each callee reads its
			// own data from m_dataSetAccessor. Reordering these calls reorders the children of
			// Layout_Block.
			writer.WriteStartElement("Layout_Block"); // <Layout_Block
			this.WriteVolumeInfo(writer);
			this.WriteFileEntryList(writer);
			this.WriteVirtualPackageDirStruct(writer);
			this.WriteBindingUnitDirStruct(writer);
			this.WriteInterleaveGroupingStruct(writer);
			this.WriteIndexTitleContents(writer);
			this.WriteProgressivePlayList(writer);
			this.WriteLayerInfo(writer);
			writer.WriteEndElement(); // </Layout_Block>
		}

		/// <summary>
		/// Write a instance of VolumeInfo to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteVolumeInfo(System.Xml.XmlWriter writer)
		{
			// The UpdateFlag attribute comes from the accessor, not from the VolumeInfo item. The
			// other layout sections that carry an UpdateFlag split it the same way.
			VolumeInfo d_item = m_dataSetAccessor.GetVolumeInfo();

			writer.WriteStartElement("VolumeInfo"); // <VolumeInfo
			writer.WriteAttributeString( "UpdateFlag",
				System.Xml.XmlConvert.ToString(m_dataSetAccessor.GetLayoutVolumeUpdateFlag()) ); // UpdateFlag="%d"
			// Volume_ID is written as the string the item returns, with no presence test.
			writer.WriteElementString("Volume_ID", d_item.GetVolumeId()); // <Volume_ID>%s</Volume_ID>
			writer.WriteEndElement(); // </VolumeInfo>
		}

		/// <summary>
		/// Write a instance of FileEntryList to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteFileEntryList(System.Xml.XmlWriter writer)
		{
			// Every file entry from GetFileEntryList goes inside one wrapper. The list-level
			// UpdateFlag is written first, so it stays an attribute of the wrapper and not of the
			// first entry.
			writer.WriteStartElement("File_entry_list"); // <File_entry_list
			writer.WriteAttributeString("UpdateFlag",
				System.Xml.XmlConvert.ToString(m_dataSetAccessor.GetLayoutFileEntryListUpdateFlag())); // UpdateFlag="%d"
			ArrayList list = m_dataSetAccessor.GetFileEntryList();

			foreach(FileEntry f_item in list)
			{
				writer.WriteStartElement("File_entry");
				writer.WriteAttributeString( "File_ID",
					System.Xml.XmlConvert.ToString(f_item.GetFileId()) ); // File_ID="%d"

				// For the three string fields the presence test is a null check on the same
				// getter, which is therefore called twice. The three numeric flags that follow use
				// Is...Flg() methods instead.
				InternalWriteElementString( writer, 
					f_item.GetFilename() != null, 
					"Filename",
					f_item.GetFilename() ); // <Filename>%s</Filename>

				InternalWriteElementString( writer, 
					f_item.GetBindingUnitName() != null, 
					"BindingUnitName",
					f_item.GetBindingUnitName() ); // <BindingUnitName>%s</BindingUnitName>

				InternalWriteElementString( writer, 
					f_item.GetSourcepath() != null, 
					"Sourcepath",
					f_item.GetSourcepath() ); // <Sourcepath>%s</Sourcepath>

				InternalWriteElementString( writer, 
					f_item.IsIsDirFlg(), 
					"is_dir",
					System.Xml.XmlConvert.ToString(f_item.GetIsDir()) ); // <is_dir>%d</is_dir>
				
				InternalWriteElementString( writer, 
					f_item.IsIsUserFlg(), 
					"is_user",
					System.Xml.XmlConvert.ToString(f_item.GetIsUser())); // <is_user>%d</is_user>
				
				InternalWriteElementString( writer, 
					f_item.IsIsDiscFlg(), 
					"is_disc",
					System.Xml.XmlConvert.ToString(f_item.GetIsDisc())); // <is_disc>%d</is_disc>
				
				writer.WriteEndElement(); // </File_entry>
			}

			writer.WriteEndElement(); // </File_entry_list>
		}

		/// <summary>
		/// Write a instance of VirtualPackage_dir_struct to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteVirtualPackageDirStruct(System.Xml.XmlWriter writer)
		{
			// Each DirEntry becomes a Dir_entry element with its own Dir_ID attribute, and its
			// child directory ids, if any, are grouped in a nested Dir_entry element without
			// attributes. For an entry with id 1 and children 2 and 3 the output is <Dir_entry
			// Dir_ID="1"><Dir_entry><Dir_ID>2</Dir_ID><Dir_ID>3</Dir_ID></Dir_entry></Dir_entry>.
			writer.WriteStartElement("VirtualPackage_dir_struct"); // <VirtualPackage_dir_struct
			writer.WriteAttributeString("UpdateFlag",
				System.Xml.XmlConvert.ToString(m_dataSetAccessor.GetLayoutVirtualPackageUpdateFlag()) ); // UpdateFlag="%d"
			ArrayList list = m_dataSetAccessor.GetVirtualPackageList();
			// Declared outside the loop and reassigned for each entry.
			ArrayList d_id_list;

			foreach(DirEntry d_item in list)
			{
				writer.WriteStartElement("Dir_entry");
				writer.WriteAttributeString( "Dir_ID",
					System.Xml.XmlConvert.ToString(d_item.GetDirId()) ); // Dir_ID="%d"

				d_id_list = d_item.GetDirIdList();
				// A directory with an empty id list gets no nested element, so its Dir_entry
				// closes right after the attribute.
				if (d_id_list.Count > 0)
				{
					writer.WriteStartElement("Dir_entry"); // <Dir_entry
					// Entries are unboxed as uint, matching the unsigned XmlConvert overload used
					// for the text.
					foreach(uint d_id in d_id_list)
					{
						writer.WriteElementString( "Dir_ID",
							System.Xml.XmlConvert.ToString(d_id) ); // <Dir_ID>%d</Dir_ID>
					}
					writer.WriteEndElement(); // </Dir_entry>
				}
				
				writer.WriteEndElement(); // </Dir_entry>
			}
			writer.WriteEndElement(); // </VirtualPackage_dir_struct>
		}

		/// <summary>
		/// Write a instance of BindingUnit_dir_struct to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteBindingUnitDirStruct(System.Xml.XmlWriter writer)
		{
			// Uses the same nested Dir_entry layout as WriteVirtualPackageDirStruct, but this
			// wrapper carries no UpdateFlag attribute.
			writer.WriteStartElement("BindingUnit_dir_struct"); // <BindingUnit_dir_struct
			ArrayList list = m_dataSetAccessor.GetBindingUnitList();
			ArrayList d_id_list;

			foreach(DirEntry d_item in list)
			{
				writer.WriteStartElement("Dir_entry");
				writer.WriteAttributeString( "Dir_ID",
					System.Xml.XmlConvert.ToString(d_item.GetDirId()) ); // Dir_ID="%d"

				d_id_list = d_item.GetDirIdList();
				if (d_id_list.Count > 0)
				{
					writer.WriteStartElement("Dir_entry"); // <Dir_entry
					foreach(uint d_id in d_id_list)
					{
						writer.WriteElementString( "Dir_ID",
							System.Xml.XmlConvert.ToString(d_id) ); // <Dir_ID>%d</Dir_ID>
					}
					writer.WriteEndElement(); // </Dir_entry>
				}
				writer.WriteEndElement(); // </Dir_entry>
			}

			writer.WriteEndElement(); // </BindingUnit_dir_struct>
		}

		/// <summary>
		/// Write a instance of Interleave_grouping_struct to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteInterleaveGroupingStruct(System.Xml.XmlWriter writer)
		{
			// Each group unit becomes either a Sequence_unit or an Interleave_unit, chosen by its
			// group type. Both kinds carry a Group_ID attribute and one File_ID child per file id,
			// in list order.
			writer.WriteStartElement("Interleave_grouping_struct"); // <Interleave_grouping_struct
			writer.WriteAttributeString("UpdateFlag",
				System.Xml.XmlConvert.ToString(m_dataSetAccessor.GetLayoutInterleaveGroupingUpdateFlag())); // UpdateFlag="%d"

			ArrayList list = m_dataSetAccessor.GetInterleaveUnit();
			foreach(GroupUnit g_item in list)
			{
				// The enum member is cast to uint so it can be compared with the group's type
				// value.
				if (g_item.GetInterleaveGroupType() == (uint)InterleaveGroupType.Sequence)
				{
					writer.WriteStartElement("Sequence_unit");
					writer.WriteAttributeString( "Group_ID",
						System.Xml.XmlConvert.ToString(g_item.GetGroupId()) ); // Group_ID="%d"

					foreach(uint f_id in g_item.GetFileIdList())
					{
						writer.WriteElementString( "File_ID",
							System.Xml.XmlConvert.ToString(f_id) ); // <File_ID>%d</File_ID>
					}
				}
				else if (g_item.GetInterleaveGroupType() == (uint)InterleaveGroupType.Interleave)
				{
					writer.WriteStartElement("Interleave_unit");
					writer.WriteAttributeString( "Group_ID",
						System.Xml.XmlConvert.ToString(g_item.GetGroupId()) ); // Group_ID="%d"

					foreach(uint f_id in g_item.GetFileIdList())
					{
						writer.WriteElementString( "File_ID",
							System.Xml.XmlConvert.ToString(f_id) ); // <File_ID>%d</File_ID>
					}
				}
				// This call sits after both branches, so one call closes the unit element opened
				// by whichever branch ran.
				writer.WriteEndElement();// </Sequence_unit> or </Interleave_unit>
			}
			writer.WriteEndElement(); // </Interleave_grouping_struct>
		}

		/// <summary>
		/// Write a instance of Index_Title_Contents to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteIndexTitleContents(System.Xml.XmlWriter writer)
		{
			// Each TitleContents becomes a Title_Contents element keyed by its Title_ID attribute,
			// with its content file ids as Contents_File_ID children. A title with no files still
			// gets an empty Title_Contents element.
			writer.WriteStartElement("Index_Title_Contents"); // <Index_Title_Contents
			ArrayList list = m_dataSetAccessor.GetTitleContentsList();

			foreach (TitleContents t_item in list)
			{
				writer.WriteStartElement("Title_Contents");
				writer.WriteAttributeString( "Title_ID",
					System.Xml.XmlConvert.ToString(t_item.GetTitleId()) ); // Title_ID="%d"

				// Entries of GetContentsFileId are unboxed as uint.
				foreach (uint f_id in t_item.GetContentsFileId())
				{
					writer.WriteElementString( "Contents_File_ID",
						System.Xml.XmlConvert.ToString(f_id) ); // <Contents_File_ID>%d</Contents_File_ID>
				}
				writer.WriteEndElement(); // </Title_Contents>
			}
			writer.WriteEndElement(); // </Index_Title_Contents>
		}

		/// <summary>
		/// Write a instance of Progressive_PlayList to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteProgressivePlayList(System.Xml.XmlWriter writer)
		{
			// The wrapper is opened before the null check, so a missing playlist still produces an
			// empty Progressive_PlayList element. This section has no UpdateFlag attribute.
			writer.WriteStartElement("Progressive_PlayList"); // <Progressive_PlayList
			ProgressivePlayList p_item = m_dataSetAccessor.GetProgressivePlayList();

			if (p_item != null)
			{
				// Playlist file ids become PlayList_File_ID children directly under the wrapper,
				// in list order.
				foreach (uint p_fid in p_item.GetPlayListFileId())
				{
					writer.WriteElementString( "PlayList_File_ID",
						System.Xml.XmlConvert.ToString(p_fid) ); // <PlayList_File_ID>%d</PlayList_File_ID>
				}
			}

			writer.WriteEndElement(); // </Progressive_PlayList>
		}

		/// <summary>
		/// Write a instance of Layer_Info to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteLayerInfo(System.Xml.XmlWriter writer)
		{
			// The layer record is fetched before the element opens and is dereferenced without a
			// null check. Its fields are split around two fixed sub-elements: Layer_max_size and
			// number_of_layer come first, then Layer_break and Metadata_Mirror, then DiscType
			// directly under Layer_Info.
			LayerInfo l_item = m_dataSetAccessor.GetLayerInfo();

			writer.WriteStartElement("Layer_Info"); // <Layer_Info
			writer.WriteAttributeString("UpdateFlag",
				System.Xml.XmlConvert.ToString(m_dataSetAccessor.GetLayoutLayerUpdateFlag())); // UpdateFlag="%d"
			
			InternalWriteElementString( writer, 
				l_item.IsLayerMaxSizeFlg(), 
				"Layer_max_size",
				System.Xml.XmlConvert.ToString(l_item.GetLayerMaxSize())); // <Layer_max_size>%d</Layer_max_size>
			
			InternalWriteElementString( writer, 
				l_item.IsNumberOfLayerFlg(), 
				"number_of_layer",
				System.Xml.XmlConvert.ToString(l_item.GetNumberOfLayer())); // <number_of_layer>%d</number_of_layer>

			// Layer_break is always written, even when none of its five fields is flagged as
			// present.
			writer.WriteStartElement("Layer_break"); // <Layer_break
			
			InternalWriteElementString( writer, 
				l_item.IsBreakBeforeFileIdFlg(), 
				"break_before_File_ID",
				System.Xml.XmlConvert.ToString(l_item.GetBreakBeforeFileId())); // <break_before_File_ID>%d</break_before_File_ID>
			
			// Is_LayerBreak_PTS and Layer_break_PTS are separate fields, each with its own flag.
			InternalWriteElementString( writer, 
				l_item.IsIsLayerBreakPTSFlg(), 
				"Is_LayerBreak_PTS",
				System.Xml.XmlConvert.ToString(l_item.GetIsLayerBreakPTS())); // <Is_LayerBreak_PTS>%d</Is_LayerBreak_PTS>
			
			InternalWriteElementString( writer, 
				l_item.IsLayerBreakPTSFlg(), 
				"Layer_break_PTS",
				System.Xml.XmlConvert.ToString(l_item.GetLayerBreakPTS())); // <Layer_break_PTS>%d</Layer_break_PTS>
			
			InternalWriteElementString( writer, 
				l_item.IsStcIdFlg(), 
				"stc_ID",
				System.Xml.XmlConvert.ToString(l_item.GetStcId()) ); // <stc_ID>%d</stc_ID>
			
			InternalWriteElementString( writer, 
				l_item.IsLayerBreakPTSToleranceFlg(), 
				"Layer_break_PTS_Tolerance",
				System.Xml.XmlConvert.ToString(l_item.GetLayerBreakPTSTolerance())); // <Layer_break_PTS_Tolerance>%d</Layer_break_PTS_Tolerance>

			writer.WriteEndElement(); // </Layer_break>

			writer.WriteStartElement("Metadata_Mirror"); // <Metadata_Mirror
			
			InternalWriteElementString( writer, 
				l_item.IsMirrorBeforeFileIdFlg(), 
				"mirror_before_File_ID",
				System.Xml.XmlConvert.ToString(l_item.GetMirrorBeforeFileId())); // <mirror_before_File_ID>%d</mirror_before_File_ID>

			writer.WriteEndElement(); // </Metadata_Mirror>

			// DiscType comes after Metadata_Mirror has closed, so it is a child of Layer_Info and
			// not of either sub-element.
			InternalWriteElementString( writer, 
				l_item.IsDiscTypeFlg(), 
				"DiscType",
				System.Xml.XmlConvert.ToString(l_item.GetDiscType())); // <DiscType>%d</DiscType>

			writer.WriteEndElement(); // </Layer_Info>
		}

		/// <summary>
		/// Write a instance of DbMuxInfo to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteMUXInfoBlock(System.Xml.XmlWriter writer)
		{
			// The MUXInfo element is opened first, so a null DbMuxInfo yields an empty element.
			// Otherwise the children follow in this order: message level and folders, up to two
			// result blocks, FSOutputFiles, CompletedFiles, up to two request blocks, the output
			// and processing types, OptionInfo, then CmfOutputType and LastOutputDiscType.
			writer.WriteStartElement("MUXInfo"); // <MUXInfo
			DbMuxInfo m_info = m_dataSetAccessor.GetDbMuxInfo();

			if (m_info != null)
			{
				InternalWriteElementString( writer, 
					m_info.IsMessageLevelFlg(), 
					"MessageLevel",
					System.Xml.XmlConvert.ToString(m_info.GetMessageLevel()) ); // <MessageLevel>%d</MessageLevel>

				InternalWriteElementString( writer, 
					m_info.GetOutputRootFolder() != null, 
					"OutputRootFolder",
					m_info.GetOutputRootFolder() ); // <OutputRootFolder>%s</OutputRootFolder>

				InternalWriteElementString( writer, 
					m_info.GetDiskImageFolder() != null,
					"DiskImageFolder",
					m_info.GetDiskImageFolder()) ; // <DiskImageFolder>%s</DiskImageFolder>

				InternalWriteElementString( 
					writer, 
					m_info.GetEsOutputFolder() != null, 
					"EsOutputFolder",
					m_info.GetEsOutputFolder() ); // <EsOutputFolder>%s</EsOutputFolder>
				
				// Slot 0 of MuxResultList becomes MuxResultInfo and slot 1 becomes
				// MuxResultInfo_2nd. The list is indexed directly, so it must have both slots even
				// when they hold null, and a null slot omits its element.
				DbMuxResultStruct m_result = m_info.MuxResultList[0];
				if (m_result != null)
				{
					writer.WriteStartElement("MuxResultInfo"); // <MuxResultInfo
					
					// The four result fields are written the same way for both slots; only the
					// wrapper name differs.
					InternalWriteElementString( writer, 
						m_result.IsIsDoneDBFlg(), 
						"IsDoneDB",
						System.Xml.XmlConvert.ToString(m_result.GetIsDoneDB()) ); // <IsDoneDB>%d</IsDoneDB>
					
					InternalWriteElementString( writer, 
						m_result.IsIsDoneFSFlg(), 
						"IsDoneFS",
						System.Xml.XmlConvert.ToString(m_result.GetIsDoneFS()) ); // <IsDoneFS>%d</IsDoneFS>
					
					InternalWriteElementString( writer, 
						m_result.IsIsDoneTSFlg(), 
						"IsDoneTS",
						System.Xml.XmlConvert.ToString(m_result.GetIsDoneTS()) ); // <IsDoneTS>%d</IsDoneTS>
					
					InternalWriteElementString( writer, 
						m_result.IsIsSetKeepSameExtentSizeFlg(), 
						"IsSetKeepSameExtentSize",
						System.Xml.XmlConvert.ToString(m_result.GetIsSetKeepSameExtentSize()) ); // <IsSetKeepSameExtentSize>
					
					writer.WriteEndElement(); // </MuxResultInfo>
				}

				m_result = m_info.MuxResultList[1];
				if (m_result != null)
				{
					writer.WriteStartElement("MuxResultInfo_2nd"); // <MuxResultInfo_2nd
					
					InternalWriteElementString( writer, 
						m_result.IsIsDoneDBFlg(), 
						"IsDoneDB",
						System.Xml.XmlConvert.ToString(m_result.GetIsDoneDB()) ); // <IsDoneDB>%d</IsDoneDB>
					
					InternalWriteElementString( writer, 
						m_result.IsIsDoneFSFlg(), 
						"IsDoneFS",
						System.Xml.XmlConvert.ToString(m_result.GetIsDoneFS()) ); // <IsDoneFS>%d</IsDoneFS>
					
					InternalWriteElementString( writer, 
						m_result.IsIsDoneTSFlg(), 
						"IsDoneTS",
						System.Xml.XmlConvert.ToString(m_result.GetIsDoneTS())); // <IsDoneTS>%d</IsDoneTS>
					
					InternalWriteElementString( writer, 
						m_result.IsIsSetKeepSameExtentSizeFlg(), 
						"IsSetKeepSameExtentSize",
						System.Xml.XmlConvert.ToString(m_result.GetIsSetKeepSameExtentSize()) ); // <IsSetKeepSameExtentSize>
					
					writer.WriteEndElement(); // </MuxResultInfo_2nd>
				}

				// FSOutputFiles
				FsOutputFiles fs_files = m_info.GetFsOutputFiles();
				// A null FsOutputFiles omits the whole FSOutputFiles element. Inside it, each of
				// the six paths is paired with its own non-null test.
				if (fs_files != null)
				{
					writer.WriteStartElement("FSOutputFiles"); // <FSOutputFiles
					
					InternalWriteElementString( writer, 
						fs_files.GetFsImageLayer0File() != null, 
						"FSImageLayer0File",
						fs_files.GetFsImageLayer0File() ); // <FSImageLayer0File>%s</FSImageLayer0File>

					InternalWriteElementString( writer, 
						fs_files.GetFsImageLayer1File() != null, 
						"FSImageLayer1File",
						fs_files.GetFsImageLayer1File() ); // <FSImageLayer1File>%s</FSImageLayer1File>

					InternalWriteElementString( writer, 
						fs_files.GetMDCFSImageLayer0File() != null, 
						"MDCFSImageLayer0File",
						fs_files.GetMDCFSImageLayer0File() ); // <MDCFSImageLayer0File>%s</MDCFSImageLayer0File>

					InternalWriteElementString( writer, 
						fs_files.GetMDCFSImageLayer1File() != null, 
						"MDCFSImageLayer1File",
						fs_files.GetMDCFSImageLayer1File() ); // <MDCFSImageLayer1File>%s</MDCFSImageLayer1File>

					InternalWriteElementString( writer, 
						fs_files.GetPicInfoMuxFile() != null, 
						"PicInfoMuxFile",
						fs_files.GetPicInfoMuxFile() ); // <PicInfoMuxFile>%s</PicInfoMuxFile>

					InternalWriteElementString( writer, 
						fs_files.GetFileAddrMapFile() != null, 
						"FileAddrMapFile",
						fs_files.GetFileAddrMapFile() ); // <FileAddrMapFile>%s</FileAddrMapFile>

					writer.WriteEndElement(); // </FSOutputFiles>
				}

				// CompletedFiles
				CompletedFiles cf = m_info.GetCompletedFiles();
				// Whether CompletedFiles appears depends only on the file-info list being
				// non-null. An empty list gives an empty element, and each MuxFileInfo is written
				// by WriteFileInfo in list order.
				IList finfo_list = cf.GetFileInfoList();
				if (finfo_list != null)
				{
					writer.WriteStartElement("CompletedFiles"); // <CompletedFiles

					foreach (MuxFileInfo finfo in finfo_list)
					{
						this.WriteFileInfo(writer, finfo);
					}
					writer.WriteEndElement(); // </CompletedFiles>
				}

				// Requests follow the same two-slot pattern as results: slot 0 becomes
				// MuxRequestInfo and slot 1 becomes MuxRequestInfo_2nd. The wrapper is written
				// here and WriteMUXRequest fills in its content, so one body serves both names.
				DbMuxRequestStruct m_request = m_info.MuxRequestList[0];
				if (m_request != null)
				{
					writer.WriteStartElement("MuxRequestInfo"); // <MuxRequestInfo
					this.WriteMUXRequest(writer, m_request);
					writer.WriteEndElement(); // </MuxRequestInfo>
				}

				m_request = m_info.MuxRequestList[1];
				if (m_request != null)
				{
					writer.WriteStartElement("MuxRequestInfo_2nd"); // <MuxRequestInfo_2nd
					this.WriteMUXRequest(writer, m_request);
					writer.WriteEndElement(); // </MuxRequestInfo_2nd>
				}

				// These two type fields sit between the request blocks and OptionInfo in the
				// output order.
				InternalWriteElementString( writer, 
					m_info.IsMuxOutputTypeFlg(), 
					"MuxOutputType",
					System.Xml.XmlConvert.ToString(m_info.GetMuxOutputType()) ); // <MuxOutputType>%d</MuxOutputType>

				InternalWriteElementString( writer, 
					m_info.IsMuxProcessingTypeFlg(), 
					"MuxProcessingType",
					System.Xml.XmlConvert.ToString(m_info.GetMuxProcessingType()) ); // <MuxProcessingType>%d</MuxProcessingType>

				// OptionInfo is written whenever DbMuxInfo exists and holds the two option fields.
				writer.WriteStartElement("OptionInfo"); // <OptionInfo

				InternalWriteElementString( writer, 
					m_info.IsKeepSameAngleExtentSizeFlg(), 
					"KeepSameAngleExtentSize",
					System.Xml.XmlConvert.ToString(m_info.GetKeepSameAngleExtentSize()) ); // <KeepSameAngleExtentSize>%d</KeepSameAngleExtentSize>
				
				InternalWriteElementString( writer, 
					m_info.IsDisableFSProcessingFlg(), 
					"DisableFSProcessing",
					System.Xml.XmlConvert.ToString(m_info.GetDisableFSProcessing()) ); // <DisableFSProcessing>%d</DisableFSProcessing>

				writer.WriteEndElement(); // </OptionInfo>

				InternalWriteElementString( writer, 
					m_info.IsCmfOutputTypeFlg(), 
					"CmfOutputType",
					System.Xml.XmlConvert.ToString(m_info.GetCmfOutputType()) ); // <CmfOutputType>%d</CmfOutputType>

				InternalWriteElementString( writer, 
					m_info.IsLastOutputDiscTypeFlg(), 
					"LastOutputDiscType",
					System.Xml.XmlConvert.ToString(m_info.GetLastOutputDiscType()) ); // <LastOutputDiscType>%d</LastOutputDiscType>
			}
			writer.WriteEndElement(); // </MUXInfo>
		}

		/// <summary>
		/// Write a instance of DbMuxRequestStruct to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		/// <param name="muxRequest">The instance of DbMuxRequestStruct.</param>
		protected void WriteMUXRequest(System.Xml.XmlWriter writer, DbMuxRequestStruct muxRequest)
		{
			// Writes the children of one request without a wrapper of its own; the caller opens
			// and closes MuxRequestInfo or MuxRequestInfo_2nd around it. The scalar fields come
			// first, then the five path lists, and the keep-same-extent-size field comes last.
			InternalWriteElementString( writer, 
				muxRequest.GetMuxServer() != null, 
				"MuxServer",
				muxRequest.GetMuxServer() ); // <MuxServer>%s</MuxServer>

			InternalWriteElementString( writer, 
				muxRequest.IsMuxRequestIDFlg(), 
				"MuxRequestID",
				System.Xml.XmlConvert.ToString(muxRequest.GetMuxRequestID()) ); // <MuxRequestID>%d</MuxRequestID>
			
			InternalWriteElementString( writer, 
				muxRequest.IsRequestTSProcessFlg(), 
				"MuxRequestTSProcess",
				System.Xml.XmlConvert.ToString(muxRequest.GetRequestTSProcess()) ); // <MuxRequestTSProcess>%d</MuxRequestTSProcess>
			
			InternalWriteElementString( writer, 
				muxRequest.IsRequestIndexProcessFlg(), 
				"MuxRequestIndexProcess",
				System.Xml.XmlConvert.ToString(muxRequest.GetRequestIndexProcess()) ); // <MuxRequestIndexProcess>%d</MuxRequestIndexProcess>
			
			InternalWriteElementString( writer, 
				muxRequest.IsRequestMoProcessFlg(), 
				"MuxRequestMOProcess",
				System.Xml.XmlConvert.ToString(muxRequest.GetRequestMoProcess()) ); // <MuxRequestMOProcess>%d</MuxRequestMOProcess>
			
			InternalWriteElementString( writer, 
				muxRequest.IsRequestMplsProcessFlg(), 
				"MuxRequestMPLSProcess",
				System.Xml.XmlConvert.ToString(muxRequest.GetRequestMplsProcess()) ); // <MuxRequestMPLSProcess>%d</MuxRequestMPLSProcess>
			
			InternalWriteElementString( writer, 
				muxRequest.IsRequestClpiProcessFlg(), 
				"MuxRequestCLPIProcess",
				System.Xml.XmlConvert.ToString(muxRequest.GetRequestClpiProcess()) ); // <MuxRequestCLPIProcess>%d</MuxRequestCLPIProcess>
			
			InternalWriteElementString( writer, 
				muxRequest.IsRequestFSProcessFlg(), 
				"MuxRequestFSProcess",
				System.Xml.XmlConvert.ToString(muxRequest.GetRequestFSProcess()) ); // <MuxRequestFSProcess>%d</MuxRequestFSProcess>

			// Each path list follows the same rule: a null array omits its wrapper, an empty array
			// gives an empty wrapper, and each path becomes one child element in array order. Two
			// TS paths, for example, give MuxRequestTSFiles with two MuxRequestTSFile children.
			string[] tsPathList = muxRequest.GetRequestTSFiles();
			if (tsPathList != null)
			{
				writer.WriteStartElement("MuxRequestTSFiles"); // <MuxRequestTSFiles
				foreach (string item in tsPathList)
				{
					writer.WriteElementString("MuxRequestTSFile", item); // <MuxRequestTSFile>%s</MuxRequestTSFile>
				}
				writer.WriteEndElement(); // </MuxRequestTSFiles>
			}
			string[] clpiPathList = muxRequest.GetRequestClpiFiles();
			if (clpiPathList != null)
			{
				writer.WriteStartElement("MuxRequestCLPIFiles"); // <MuxRequestCLPIFiles
				foreach (string item in clpiPathList)
				{
					writer.WriteElementString("MuxRequestCLPIFile", item); // <MuxRequestCLPIFile>%s</MuxRequestCLPIFile>
				}
				writer.WriteEndElement(); // </MuxRequestCLPIFiles>
			}
			string[] mppsPathList = muxRequest.GetRequestMplsFiles();
			if (mppsPathList != null)
			{
				writer.WriteStartElement("MuxRequestMPLSFiles"); // <MuxRequestMPLSFiles
				foreach (string item in mppsPathList)
				{
					writer.WriteElementString("MuxRequestMPLSFile", item); // <MuxRequestMPLSFile>%s</MuxRequestMPLSFile>
				}
				writer.WriteEndElement(); // </MuxRequestMPLSFiles>
			}
			string[] fsPathList = muxRequest.GetRequestFsFiles();
			if (fsPathList != null)
			{
				writer.WriteStartElement("MuxRequestFSFiles"); // <MuxRequestFSFiles
				foreach (string item in fsPathList)
				{
					writer.WriteElementString("MuxRequestFSFile", item); // <MuxRequestFSFile>%s</MuxRequestFSFile>
				}
				writer.WriteEndElement(); // </MuxRequestFSFiles>
			}
			string[] esPathList = muxRequest.GetRequestESPaths();
			if (esPathList != null)
			{
				writer.WriteStartElement("MuxRequestESPaths"); // <MuxRequestESPaths
				foreach (string item in esPathList)
				{
					writer.WriteElementString("MuxRequestESPath", item); // <MuxRequestESPath>%s</MuxRequestESPath>
				}
				writer.WriteEndElement(); // </MuxRequestESPaths>
			}
			
			// Written after the path lists, so it is the last child inside the request wrapper.
			InternalWriteElementString( writer, 
				muxRequest.IsRequestKeepSameExtentSizeFlg(), 
				"MuxRequestKeepSameExtentSize",
				System.Xml.XmlConvert.ToString(muxRequest.GetRequestKeepSameExtentSize()) ); // <MuxRequestKeepSameExtentSize>
		}

		/// <summary>
		/// Write a instance of FileInfo to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		/// <param name="fileInfo">The instance of MuxFileInfo</param>
		protected void WriteFileInfo(System.Xml.XmlWriter writer, MuxFileInfo fileInfo)
		{
			// Writes one completed-file record. The two numeric fields are guarded by their flags
			// and the two strings by null checks on their getters.
			writer.WriteStartElement("FileInfo"); // <FileInfo
			
			InternalWriteElementString( writer, 
				fileInfo.IsFileUseFlg(), 
				"FileUse",
				System.Xml.XmlConvert.ToString(fileInfo.GetFileUse()) ); // <FileUse>%d</FileUse>
			
			InternalWriteElementString( writer, 
				fileInfo.IsFileTypeFlg(), 
				"Type",
				System.Xml.XmlConvert.ToString(fileInfo.GetFileType()) ); // <Type>%d</Type>
			
			InternalWriteElementString( writer, 
				fileInfo.GetFilePath() != null, 
				"FilePath",
				fileInfo.GetFilePath() ); // <FilePath>%s</FilePath>
			
			InternalWriteElementString( writer, 
				fileInfo.GetDataOfCreate() != null, 
				"DataOfCreate",
				fileInfo.GetDataOfCreate() ); // <DataOfCreate>%s</DataOfCreate>
			
			writer.WriteEndElement(); // </FileInfo>
		}

		/// <summary>
		/// Write a instance of DbDownloaderInfo to a file.
		/// </summary>
		/// <param name="writer">The writer for writing.</param>
		protected void WriteDownloaderInfoBlock(System.Xml.XmlWriter writer)
		{
			// The DownloaderInfo element is opened before the null check, which gives an empty
			// element when there is no downloader data. The config and result data are passed to
			// their own writers and skipped when null.
			writer.WriteStartElement("DownloaderInfo"); // <DownloaderInfo
			DbDownloaderInfo down_info = m_dataSetAccessor.GetDbDownloaderInfo();

			if (down_info != null)
			{
				DownloaderConfigInfo dconfig_info = down_info.GetDownloaderConfigInfo();
				if (dconfig_info != null)
				{
					this.WriteDownloaderConfigInfo(writer, dconfig_info);
				}
				DownloaderResultData dresult_data = down_info.GetDownloaderResultData();
				if (dresult_data != null)
				{
					this.WriteDownloaderResultData(writer, dresult_data);
				}
				
				// The server and request id come after the delegated sections, so they are the
				// last children of DownloaderInfo.
				InternalWriteElementString( writer, 
					down_info.GetDWServer() != null, 
					"DownloaderServer",
					down_info.GetDWServer() ); // <DownloaderServer>%s</DownloaderServer>
				
				InternalWriteElementString( writer, 
					down_info.IsDWRequestIDFlg(), 
					"DownloaderRequestID",
					System.Xml.XmlConvert.ToString(down_info.GetDWRequestID()) ); // <DownloaderRequestID>%d</DownloaderRequestID>
			}

			writer.WriteEndElement(); // </DownloaderInfo>
		}
	}
}
