/*
 * Builds a Clip Descriptor XML document in memory through one BdAuthoringAccessXml instance and
 * saves it with WriteClipDescriptor. AddClipDescriptorFile must run first to create the
 * CLIPDescriptorFile root. AddClpi then creates one CLPI element per file name, with fixed
 * placeholder children, and records it in m_nodeTable. The other Add methods look up that CLPI by
 * file name and fill or insert sections beside those placeholders, so some depend on earlier
 * calls: AddClipInfo before AddTsTypeInfoBlock, AddAtcDeltaEntries and AddApplicationTypeTextSt,
 * and AddProgramSequences before AddStreamsInPs. Each public Add method reports problems as false
 * rather than throwing, and Dispose clears the DOM.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using QuareTor.Resource;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// Clip Descriptorファイル作成に必要な機能を提供するクラス。
	/// </summary>
	public class ClipDescriptorWriter
	{
		/// <summary>
		/// BdAuthoringAccessXmlオブジェクト。
		/// </summary>
		private BdAuthoringAccessXml access;

		/// <summary>
		/// ハッシュテーブル
		/// キー：ファイル名
		/// バリュー：ノード（CLPI）
		/// </summary>
		private Hashtable m_nodeTable;

		/// <summary>
		/// Clipに対応したCLPIの登録数
		/// </summary>
		private int m_clpiCount = 0;

		/// <summary>
		/// ClipDescriptorWriterクラスのデフォルトコンストラクタ。
		/// BdAuthoringAccessXmlオブジェクトを初期化する。
		/// </summary>
		public ClipDescriptorWriter()
		{
			// BdAuthoringAccessXmlクラスのインスタンスを初期化
			this.access = new BdAuthoringAccessXml();

			// ハッシュテーブルを初期化
			this.m_nodeTable = new Hashtable();
		}

		/// <summary>
		/// Clip Descriptorファイル作成に必要なオブジェクトを解放する。
		/// </summary>
		public void Dispose()
		{
			// BdAuthoringAccessXmlが生成されたDOMツリーを消去
			if (this.access != null)
			{
				// Dispose should be the last call on an instance. Once access is null, every Add
				// method hits a NullReferenceException that its catch turns into false.
				// WriteClipDescriptor has no try block, so calling it after Dispose throws.
				this.access.ClearDom();
				// Clearing the reference makes a second Dispose call a no-op, because the null
				// check above then skips ClearDom.
				this.access = null;
			}
		}

		/// <summary>
		///  ClipDescriptorFileオブジェクトを作成する。
		/// </summary>
		/// <param name="clipDescriptorFile">作成するClipDescriptorFileオブジェクト。</param>
		/// <returns>true：作成成功　false：作成失敗。</returns>
		public bool AddClipDescriptorFile(ClipDescriptorFile clipDescriptorFile)
		{
			// 戻り値初期化
			bool result = false;

			// Any exception in the block, including a NullReferenceException when
			// clipDescriptorFile is null, ends in the catch and yields false.
			try
			{
				// Version is the one required input, because it becomes the root's Version
				// attribute. Returning here leaves the document untouched.
				if (clipDescriptorFile.GetVersion() == null)
				{
					return false;
				}

				// The xsi prefix is registered before the root exists, so SetNamespaceDeclare and
				// SetSchemaLocation below can use it. schemaLocation is an attribute of the XML
				// Schema instance namespace, which is why that namespace is bound here.
				this.access.AddNamespaceInfo("xsi", "http://www.w3.org/2001/XMLSchema-instance");

				// The XmlInfo sets element names as qualified and attribute names as unqualified,
				// with no namespace URI or prefix of its own. Attributes such as Version and
				// FileName are therefore written without a prefix.
				XmlInfo info = new XmlInfo();
				info.isQualifiedAttribute = false;
				info.isQualifiedElement = true;
				info.xmlNamespaceInfo.xmlNamespaceURI = null;
				info.xmlNamespaceInfo.xmlPrefix = null;
				this.access.SetXmlInfo(info);
				// The XmlInfo is read back from access after SetXmlInfo. The prefix and URI passed
				// to CreateElementWithNamespace therefore come from what access holds, not from
				// the local object built above.
				info = this.access.GetXmlInfo();
				// The element name CLIPDescriptorFile is what AddClpi searches for and what the
				// XPath in SearchNodeInClpi matches with local-name(). Because local-name()
				// ignores any prefix, those lookups still work if access supplies a prefix here.
				DbNode dbNode = this.access.CreateElementWithNamespace("CLIPDescriptorFile", info.xmlNamespaceInfo.xmlPrefix, info.xmlNamespaceInfo.xmlNamespaceURI);
				// A null parent is passed, so the root is added without going under an existing
				// node of this class. clpd, the node AddElement returns, is the one that receives
				// the attribute and namespace settings.
				DbNode clpd = this.access.AddElement(dbNode, null);
				clpd.SetAttributeText("Version", clipDescriptorFile.GetVersion());
				// The namespace declarations are put on the root, so every element added under it
				// later falls within their scope.
				this.access.SetNamespaceDeclare(clpd);
				// GetSchemaLocation is not checked for null here. Only the Version value is
				// guarded above.
				this.access.SetSchemaLocation(clipDescriptorFile.GetSchemaLocation(), clpd);
				// This is reached only when every step above ran without throwing. Any failure
				// leaves result false.
				result = true;
			}
			catch (Exception)
			{
				// Whatever was already added to the DOM before the exception stays there. The
				// method does not roll back.
				result = false;
			}
			return result;
		}

		/// <summary>
		/// リストにClpiオブジェクトを追加する。
		/// </summary>
		/// <param name="clpi">Clpiオブジェクト。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddClpi(Clpi clpi)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			// The try covers the limit check and the null checks too. A null clpi argument throws
			// on GetTypeIndicator and comes back as false.
			try
			{
				// m_clpiCount == 4000 の場合：エラー終了
				if (4000 <= this.m_clpiCount)
				{
					// m_clpiCount grows only when a new CLPI is attached. After 4000 successful
					// calls the 4001st returns false here, before anything is looked up or
					// created.
					return false;
				}
				// Clpiオブジェクトに必須項目が設定されていない場合：エラー終了
				if (clpi.GetTypeIndicator() == null
					|| clpi.GetVersionNumber() == null
					|| clpi.GetFileName() == null)
				{
					// TypeIndicator, VersionNumber and FileName are all mandatory. FileName
					// matters most, because it is the Hashtable key and the FileName attribute
					// that every later method uses to find this CLPI.
					return false;
				}
				DbNode dbNode;
				
				// "CLIPDescriptorFile"ノードをSearchElement()により取得
				DbNode clpd = this.access.SearchElement(null, "CLIPDescriptorFile", null, null, null, true);
				// The CLPI is attached under the CLIPDescriptorFile root. If AddClipDescriptorFile
				// has not succeeded yet, the search finds nothing and the call fails without
				// creating a node.
				if (clpd == null)
				{
					return false;
				}
                
				//　新規の場合は"CLPI"ノード作成
				DbNode clpi_node = (DbNode)m_nodeTable[clpi.GetFileName()];
				// A duplicate file name skips the whole block, so ret stays false and the existing
				// CLPI keeps its contents. A second AddClpi for the same name reports failure and
				// does not overwrite anything.
				if (clpi_node == null)
				{
					// 1.要素を生成する。（CLPI）
					
					clpi_node = this.access.CreateElement("CLPI");
					// The node is registered here, before its children are built and before it is
					// attached to the root. If a later step throws, the entry stays in the table,
					// and a retry with the same name takes the duplicate path and returns false.
					if (m_nodeTable.ContainsKey(clpi.GetFileName()) == false)
					{
						m_nodeTable.Add(clpi.GetFileName(), clpi_node);
					}
										
					// 2.テキスト要素を追加する。（type_indicator）
					this.access.AddTextElement("type_indicator", clpi.GetTypeIndicator(), clpi_node);
					
					// 3.テキスト要素を追加する。（version_number）
					this.access.AddTextElement("version_number", clpi.GetVersionNumber(), clpi_node);
					
					// 4.長さ0指定オプションノードを生成する。（ExtensionData_start_address）条件付
					if (clpi.IsExtensionDataStartAddressFlg())
					{
						// ExtensionData_start_address is written only when its flag is set. Unlike
						// the three checked fields, it is optional.
						this.access.AddValueElement("ExtensionData_start_address", clpi.GetExtensionDataStartAddress(), clpi_node);
					}
					
					// 5.長さ0指定オプションノードを生成する。（Loop_padding_word_1)
					dbNode = this.access.CreateElement("Loop_padding_word_1");
					// The order of these children is fixed: Loop_padding_word_1, SequenceInfo,
					// Loop_padding_word_2, ProgramInfo, then Loop_padding_word_3 to _6. Later
					// methods rely on them. ClipInfo, CPI, ClipMark and ExtensionData are inserted
					// next to padding words 1, 3, 4 and 5, and SequenceInfo and ProgramInfo are
					// filled by AddStcSequence and AddProgramSequences.
					this.access.AddElement(dbNode, clpi_node);
					
					// 6.要素を生成する。（SequenceInfo）
					dbNode = this.access.CreateElement("SequenceInfo");
					// SequenceInfo starts empty. AddStcSequence finds it by name through
					// SearchNodeInClpi and builds the ATC/STC sequence tree under it.
					this.access.AddElement(dbNode, clpi_node);
					
					// 7.長さ0指定オプションノードを生成する。（Loop_padding_word_2）
					dbNode = this.access.CreateElement("Loop_padding_word_2");
					this.access.AddElement(dbNode, clpi_node);
					
					// 8.要素を生成する。（ProgramInfo）
					dbNode = this.access.CreateElement("ProgramInfo");
					// ProgramInfo starts empty. AddProgramSequences fills it, and AddStreamsInPs
					// then reaches into it through the path ProgramInfo/Loop_program_sequences.
					this.access.AddElement(dbNode, clpi_node);
					
					// 9.長さ0指定オプションノードを生成する。（Loop_padding_word_3）
					dbNode = this.access.CreateElement("Loop_padding_word_3");
					// AddCpi looks up Loop_padding_word_3 by name and inserts the CPI element next
					// to it. Renaming this element would make that lookup return null.
					this.access.AddElement(dbNode, clpi_node);
					
					// 10.長さ0指定オプションノードを生成する。（Loop_padding_word_4）
					dbNode = this.access.CreateElement("Loop_padding_word_4");
					// AddClipMark inserts ClipMark next to Loop_padding_word_4, found by this
					// exact name.
					this.access.AddElement(dbNode, clpi_node);
					
					// 11.長さ0指定オプションノードを生成する。（Loop_padding_word_5）
					dbNode = this.access.CreateElement("Loop_padding_word_5");
					// AddExtensionData returns false when it cannot find Loop_padding_word_5, so
					// this element must exist before extension data can be added.
					this.access.AddElement(dbNode, clpi_node);
					
					// 12.長さ0指定オプションノードを生成する。（Loop_padding_word_6）
					dbNode = this.access.CreateElement("Loop_padding_word_6");
					this.access.AddElement(dbNode, clpi_node);
					
					// 13.属性を生成する。（@FileName）
					clpi_node.SetAttributeText("FileName", clpi.GetFileName());

					//　clpdに、新規作成のclpi_nodeを追加
					this.access.AddElement(clpi_node, clpd);
                    
					// The count is reached only after the FileName attribute is set and the node
					// is attached under the root. The attribute is what the XPath fallback in
					// SearchNodeInClpi matches on. Failed or duplicate calls never count toward
					// the 4000 limit.
					m_clpiCount++;
					ret = true;
				}
			}
			catch
			{
				// The bare catch also covers non-CLS exceptions. The result is false, and any
				// partial node already created stays where it got to.
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにClipInfoオブジェクトを追加する。
		/// </summary>
		/// <param name="clipInfo">ClipInfoオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddClipInfo(ClipInfo clipInfo, string fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				// 必須項目がオブジェクトに設定されていない場合：エラー終了
				if (!clipInfo.IsClipStreamTypeFlg() || !clipInfo.IsApplicationTypeFlg() || !clipInfo.IsIsAtcDeltaFlg())
				{
					// Clip_stream_type, application_type and is_ATC_delta must all have their
					// flags set. TS_recording_rate is optional and checked separately below.
					return false;
				}

				DbNode dbNode;
				DbNode loopPaddingWordNode;

				// ファイル名に対応する"CLPI"ノードをハッシュテーブルから取得
				DbNode clpi = (DbNode)m_nodeTable[fileName];
				if (clpi == null)
				{
					return false;
				}
				// ClpiノードからClipInfoのみ存在チェック
				DbNode tmepClipInfo = this.access.SearchElement(clpi, "ClipInfo", null, null, null, false);
				// ClipInfo is created at most once per CLPI. A second call finds the existing
				// element, skips the block and returns false without changing it.
				if (tmepClipInfo == null)
				{
					/*7.要素を検索する。（Loop_padding_word_1）*/
					loopPaddingWordNode = this.access.SearchElement(clpi, "Loop_padding_word_1", null, null, null, false);

					// 1.要素を生成する。（ClipInfo）
					dbNode = this.access.CreateElement("ClipInfo");
					// ClipInfoを子要素として追加
					tmepClipInfo = this.access.InsertElement(dbNode, loopPaddingWordNode, false);
					// 2.テキスト要素を追加する。（Clip_stream_type）
					this.access.AddValueElement("Clip_stream_type", clipInfo.GetClipStreamType(), tmepClipInfo);

					// 3.テキスト要素を追加する。（application_type）
					this.access.AddValueElement("application_type", clipInfo.GetApplicationType(), tmepClipInfo);

					// 4.テキスト要素を追加する。（is_ATC_delta）
					this.access.AddValueElement("is_ATC_delta", clipInfo.GetIsAtcDelta(), tmepClipInfo);

					// 5.テキスト要素を追加する。（TS_recording_rate）
					if (clipInfo.IsTsRecordingRateFlg())
					{
						// TS_recording_rate is the only optional field of ClipInfo. It is written
						// after the three required values and before the two Select containers.
						this.access.AddValueElement("TS_recording_rate", clipInfo.GetTsRecordingRate(), tmepClipInfo);
					}

					// 6.長さ0指定オプションノードを生成する。（Select_is_ATC_delta）
					dbNode = this.access.CreateElement("Select_is_ATC_delta");
					// Select_is_ATC_delta is an empty container at this point. AddTsTypeInfoBlock
					// inserts TS_type_info_block next to it, and AddAtcDeltaEntries builds
					// ATC_delta_info inside it via the path ClipInfo/Select_is_ATC_delta.
					this.access.AddElement(dbNode, tmepClipInfo);

					// 7.長さ0指定オプションノードを生成する。（Select_application_type）
					dbNode = this.access.CreateElement("Select_application_type");
					// Select_application_type is filled later by AddApplicationTypeTextSt, which
					// finds it through the path ClipInfo/Select_application_type.
					this.access.AddElement(dbNode, tmepClipInfo);

					// true only on the first successful ClipInfo for this CLPI. Every later call
					// for the same file name returns false.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// TS_type_info_blockを追加する。
		/// </summary>
		/// <param name="tsTypeInfoBlock">TsTypeInfoBlockオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddTsTypeInfoBlock(TsTypeInfoBlock tsTypeInfoBlock, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				// 必須項目がオブジェクトに設定されていない場合：エラー終了
				if (tsTypeInfoBlock.GetValidityFlags() == null
					|| tsTypeInfoBlock.GetFormatIdentifier() == null
					|| tsTypeInfoBlock.GetNetworkInformation() == null
					|| tsTypeInfoBlock.GetStreamFormatName() == null)
				{
					// All four values are strings or objects checked for null. A null argument
					// throws on the first getter and the catch returns false.
					return false;
				}

				DbNode dbNode;
				DbNode nextNode;
				// "ClipInfo"ノードをSearchNodeInClpi()により取得
				DbNode clpi = this.SearchNodeInClpi("ClipInfo", fileName);
				if (clpi == null)
				{
					return false;
				}
				// ClipInfoノードからTS_type_info_blockのみ存在チェック
				DbNode tmepTsTypeInfoBlock = this.access.SearchElement(clpi, "TS_type_info_block", null, null, null, false);
				// TS_type_info_block is built at most once per ClipInfo. It is inserted next to
				// Select_is_ATC_delta, which AddClipInfo always creates, and a repeated call
				// returns false unchanged.
				if (tmepTsTypeInfoBlock == null)
				{
					/*7.要素を検索する。（Select_is_ATC_delta）*/
					nextNode = this.access.SearchElement(clpi, "Select_is_ATC_delta", null, null, null, false);

					// 1.要素を生成する。（TS_type_info_block）
					dbNode = this.access.CreateElement("TS_type_info_block");
					// TS_type_info_blockを子要素として追加
					tmepTsTypeInfoBlock = this.access.InsertElement(dbNode, nextNode, false);

					// 2.テキスト要素を追加する。（Validity_flags）
					this.access.AddValueElement("Validity_flags", tsTypeInfoBlock.GetValidityFlags(), tmepTsTypeInfoBlock);

					// 3.テキスト要素を追加する。（Format_identifier）
					this.access.AddValueElement("Format_identifier", tsTypeInfoBlock.GetFormatIdentifier(), tmepTsTypeInfoBlock);

					// 4.テキスト要素を追加する。（Network_information）
					this.access.AddValueElement("Network_information", tsTypeInfoBlock.GetNetworkInformation(), tmepTsTypeInfoBlock);

					// 5.テキスト要素を追加する。（Stream_format_name）
					this.access.AddValueElement("Stream_format_name", tsTypeInfoBlock.GetStreamFormatName(), tmepTsTypeInfoBlock);

					// true only when the block was newly created here.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにAtcDeltaEntriesオブジェクトを追加する。
		/// </summary>
		/// <param name="atcDeltaEntries">AtcDeltaEntriesオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddAtcDeltaEntries(AtcDeltaEntries atcDeltaEntries, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				// 必須項目がオブジェクトに設定されていない場合：エラー終了
				if (atcDeltaEntries.GetFollowingClipInformationFileName() == null
					|| atcDeltaEntries.GetClipCodecIdentifier() == null)
				{
					// Only these two strings are mandatory. presentation_end_time_27MHz is
					// optional and is consulted only when ATC_delta_info is first created.
					return false;
				}

				DbNode dbNode;
				DbNode loop_ATC_delta_entries;
				int count;

				// ClipInfoノードからSelect_is_ATC_deltaのみ存在チェック
				DbNode select_is_ATC_delta = this.SearchNodeInClpi("ClipInfo/Select_is_ATC_delta", fileName);
				// The path from the CLPI goes through ClipInfo to Select_is_ATC_delta. Without a
				// prior AddClipInfo there is no such node and the call fails.
				if (select_is_ATC_delta == null)
				{
					return false;
				}
				//Select_is_ATC_delta配下のATC_delta_info要素の存在チェック
				DbNode atcDeltaInfo = this.access.SearchElement(select_is_ATC_delta, "ATC_delta_info", null, null, null, false);

				//検索結果が無い場合は、ATC_delta_info情報を新規作成する
				if (atcDeltaInfo == null)
				{
					// 7.要素を生成する。（ATC_delta_info）
					dbNode = this.access.CreateElement("ATC_delta_info");
					// The first call builds ATC_delta_info with a count of 1 and an empty
					// Loop_ATC_delta_entries. The entry itself is appended after the if/else, so
					// both branches share that code.
					atcDeltaInfo = this.access.AddElement(dbNode, select_is_ATC_delta);

					// 8.テキスト要素を追加する。（number_of_ATC_delta_entries）
					this.access.AddTextElement("number_of_ATC_delta_entries", "1", atcDeltaInfo);

					// 9.要素を生成する。（Loop_ATC_delta_entries）
					dbNode = this.access.CreateElement("Loop_ATC_delta_entries");
					loop_ATC_delta_entries = this.access.AddElement(dbNode, atcDeltaInfo);

					// 13.条件により要素を生成する。（presentation_end_time_27MHz）
					if (atcDeltaEntries.IsPresentationEndTime27MHzFlg())
					{
						// presentation_end_time_27MHz is taken only from the first
						// AddAtcDeltaEntries call for a CLPI. It sits under ATC_delta_info after
						// the loop element, and later calls never change it.
						this.access.AddValueElement("presentation_end_time_27MHz", atcDeltaEntries.GetPresentationEndTime27MHz(), atcDeltaInfo);
					}
				}
				else
				{
					//検索結果がある場合は、ATC_delta_info情報を更新する
					DbNode number_of_ATC_delta_entries = this.access.SearchElement(atcDeltaInfo, "number_of_ATC_delta_entries", null, null, null, false);

					// The stored count is read back as an int, so the XML text is the single
					// source of truth for how many entries exist.
					count = (int)number_of_ATC_delta_entries.GetElementValue(typeof(int));

					//登録数上限かの確認（最大16）
					if (16 <= count)
					{
						// The limit is checked before incrementing, which allows at most 16
						// entries. The first call writes 1, calls 2 to 16 raise it to 2 through
						// 16, and the 17th call sees 16 and returns false.
						return false;
					}

					// The count is raised before the new entry element exists. If appending the
					// entry below throws, the count stays one higher than the number of
					// ATC_delta_entries.
					number_of_ATC_delta_entries.AddElementValue(1L);

					//既存のLoop_ATC_delta_entriesを取得する
					loop_ATC_delta_entries = this.access.SearchElement(atcDeltaInfo, "Loop_ATC_delta_entries", null, null, null, false);

				}
				// 10.要素を生成する。（ATC_delta_entries）
				dbNode = this.access.CreateElement("ATC_delta_entries");
				// Each successful call appends one ATC_delta_entries element to the single loop,
				// in call order.
				DbNode atc_delta_entries = this.access.AddElement(dbNode, loop_ATC_delta_entries);

				// 11.テキスト要素を追加する。（following_Clip_Information_file_name）
				this.access.AddTextElement("following_Clip_Information_file_name", atcDeltaEntries.GetFollowingClipInformationFileName(), atc_delta_entries);

				// 12.テキスト要素を追加する。（Clip_codec_identifier）
				this.access.AddTextElement("Clip_codec_identifier", atcDeltaEntries.GetClipCodecIdentifier(), atc_delta_entries);

				// Unlike the create-once methods, this returns true on every accepted call until
				// the 16-entry limit.
				ret = true;
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにApplicationTypeTextStオブジェクトを追加する。
		/// </summary>
		/// <param name="applicationTypeTextSt">ApplicationTypeTextStオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddApplicationTypeTextSt(ApplicationTypeTextSt applicationTypeTextSt, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				// 必須項目がオブジェクトに設定されていない場合：エラー終了
				if (applicationTypeTextSt.GetFontFileNameList() == null
					|| applicationTypeTextSt.GetFontFileNameList().Count == 0
					|| applicationTypeTextSt.GetFontFileNameList().Count > 255)
				{
					// The font list must hold between 1 and 255 names. The Count written below
					// always falls in that range.
					return false;
				}

				DbNode dbNode;

				// ClipInfoノードからSelect_application_typeのみ存在チェック
				DbNode select_application_type = this.SearchNodeInClpi("ClipInfo/Select_application_type", fileName);
				// The path requires ClipInfo to exist under this CLPI, so AddClipInfo must run
				// first.
				if (select_application_type == null)
				{
					return false;
				}
				//Select_application_type配下のapplication_type_textST要素の存在チェック
				DbNode applicationTypeTextStNode = this.access.SearchElement(select_application_type, "application_type_textST", null, null, null, false);

				//検索結果がある場合は既存の値を削除する
				if (applicationTypeTextStNode != null)
				{
					// A repeated call replaces rather than refuses. The old
					// application_type_textST is deleted and rebuilt from the new list, so the
					// last successful call wins.
					this.access.DeleteElement(applicationTypeTextStNode);
				}

				// 要素を生成する。（application_type_textST）
				dbNode = this.access.CreateElement("application_type_textST");
				// The rebuilt element goes at the end of Select_application_type. After a
				// replacement its position is after any other children that container has.
				applicationTypeTextStNode = this.access.AddElement(dbNode, select_application_type);

				// テキスト要素を追加する。（number_of_font_files）
				this.access.AddValueElement("number_of_font_files", applicationTypeTextSt.GetFontFileNameList().Count, applicationTypeTextStNode);

				// 要素を生成する。（Loop_font_file_name）
				DbNode loop_font_file_name = this.access.AddTextElement("Loop_font_file_name", null, applicationTypeTextStNode);

				DbNode node;
				// foreach casts every list item to string. A non-string item throws
				// InvalidCastException and the method returns false, with the old element already
				// deleted and the new one partly built.
				foreach (string font in applicationTypeTextSt.GetFontFileNameList())
				{
					// 要素を生成する。（font_file_data）
					node = this.access.AddTextElement("font_file_data", null, loop_font_file_name);

					// テキスト要素を追加する。（font_file_name）
					dbNode = this.access.AddTextElement("font_file_name", font, node);
				}

				// An existing application_type_textST does not cause false here, unlike ClipInfo
				// or CPI.
				ret = true;
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにStcSequenceオブジェクトを追加する。
		/// </summary>
		/// <param name="stcSequence">StcSequenceオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddStcSequence(StcSequence stcSequence, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				// 必須項目がオブジェクトに設定されていない場合：エラー終了
				if (!stcSequence.IsPresentationStartTimeFlg()
					|| !stcSequence.IsPresentationEndTimeFlg()
					|| stcSequence.GetEsDataTs() == null
					|| stcSequence.GetEsDataTs().Count == 0)
				{
					// Both presentation times must be set, and the ES list must be non-null with
					// at least one item. Every STC_sequence written therefore has at least one
					// ESData_TS child.
					return false;
				}

				DbNode dbNode, loop_stc_sequence, number_of_STC_sequences, loop_ATC_sequence, atc_sequence, stc_sequence, esdataTs;

				// SequenceInfoノードをSearchNodeInClpi()によりClpiから取得
				DbNode sequenceInfo = this.SearchNodeInClpi("SequenceInfo", fileName);
				// SequenceInfo is the empty placeholder created by AddClpi, found by its name
				// under the CLPI.
				if (sequenceInfo == null)
				{
					return false;
				}

				// Loop_STC_sequenceのDbNode取得
				loop_stc_sequence = this.access.SearchElement(sequenceInfo, "Loop_STC_sequence", null, null, null, false);
				// Whether Loop_STC_sequence exists decides first call versus later call. The first
				// call builds the whole ATC wrapper, and later calls only add an STC_sequence to
				// the same loop.
				if (loop_stc_sequence == null)
				{
					// number_of_ATC_sequences is fixed at 1 because this method only ever creates
					// one ATC_sequence per CLPI. Every STC_sequence goes under it.
					this.access.AddTextElement("number_of_ATC_sequences", "1", sequenceInfo);

					//1. 要素を生成する（Loop_ATC_sequence）
					dbNode = this.access.CreateElement("Loop_ATC_sequence");
					loop_ATC_sequence = this.access.AddElement(dbNode, sequenceInfo);

					//2. 要素を生成する（ATC_sequence）
					dbNode = this.access.CreateElement("ATC_sequence");
					atc_sequence = this.access.AddElement(dbNode, loop_ATC_sequence);

					// The STC count starts at 1 for the STC_sequence appended after the if/else in
					// this same call.
					number_of_STC_sequences = this.access.AddTextElement("number_of_STC_sequences", "1", atc_sequence);

					//3. 要素を生成する（Loop_STC_sequence）
					dbNode = this.access.CreateElement("Loop_STC_sequence");
					loop_stc_sequence = this.access.AddElement(dbNode, atc_sequence);
				}
				else
				{
					number_of_STC_sequences = this.access.SearchElement(sequenceInfo, "number_of_STC_sequences", null, null, null, false);
					// The count is read back from the XML, as in AddAtcDeltaEntries.
					int count = (int)number_of_STC_sequences.GetElementValue(typeof(int));
					//登録数上限かの確認（最大255）
					if (255 <= count)
					{
						// Checked before incrementing, so at most 255 STC_sequences can exist. The
						// 255th call raises 254 to 255, and the 256th sees 255 and returns false.
						return false;
					}

					// As with ATC delta entries, the count is raised before the STC_sequence
					// element is appended.
					number_of_STC_sequences.AddElementValue(1L);
				}
				//4. 要素を生成する（STC_sequence）
				dbNode = this.access.CreateElement("STC_sequence");
				// Each accepted call appends one STC_sequence to the shared loop, in call order.
				stc_sequence = this.access.AddElement(dbNode, loop_stc_sequence);

				//5. 条件により要素を生成する（SPN_STC_start）

				if (stcSequence.IsSpnStcStartFlg())
				{
					// SPN_STC_start is optional. When present, it is written before the two
					// presentation times, so the child order depends on the flag.
					this.access.AddValueElement("SPN_STC_start", stcSequence.GetSpnStcStart(), stc_sequence);
				}

				//6. テキスト要素を追加する（presentation_start_time）
				this.access.AddValueElement("presentation_start_time", stcSequence.GetPresentationStartTime(), stc_sequence);

				//7. テキスト要素を追加する（presentation_end_time）
				this.access.AddValueElement("presentation_end_time", stcSequence.GetPresentationEndTime(), stc_sequence);

				//8. 繰り返し要素を生成する（ESData_TS）
				foreach (EsDataTs info in stcSequence.GetEsDataTs())
				{
					//1. 要素を生成する（ESData_TS）
					dbNode = this.access.CreateElement("ESData_TS");
					// One ESData_TS element is added per EsDataTs, in list order. foreach casts
					// each item, so a foreign type throws and yields false after the STC_sequence
					// and count have already been added.
					esdataTs = this.access.AddElement(dbNode, stc_sequence);

					//2. テキスト要素を追加する（stream_PID）
					this.access.AddValueElement("stream_PID", info.GetStreamPid(), esdataTs);

					//3. 条件により要素を生成する（stream_presentation_start_time）
					if (info.IsStreamPresentationStartTime())
					{
						// stream_presentation_start_time is written only when set.
						// VES_InputFilename and MUI_InputFilename below are written
						// unconditionally.
						this.access.AddValueElement("stream_presentation_start_time", info.GetStreamPresentationStartTime(), esdataTs);
					}
					//4. テキスト要素を追加する（VES_InputFilename）
					this.access.AddTextElement("VES_InputFilename", info.GetVesInputFilename(), esdataTs);

					//5. テキスト要素を追加する（MUI_InputFilename）
					this.access.AddTextElement("MUI_InputFilename", info.GetMuiInputFilename(), esdataTs);

					//6. 条件により要素を生成する（ESData_RwBufferSize）
					if (info.IsEsDataRwBufferSizeFlg())
					{
						// ESData_RwBufferSize is optional and comes last in each ESData_TS.
						this.access.AddValueElement("ESData_RwBufferSize", info.GetEsDataRwBufferSize(), esdataTs);
					}

				}
				// The whole ES list has been written at this point. An exception inside the loop
				// would instead leave a partly filled STC_sequence and return false.
				ret = true;
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにProgramSequencesオブジェクトを追加する。
		/// </summary>
		/// <param name="programSequences">ProgramSequencesオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>追加に成功 (true) or 失敗 (false)。</returns>
		public bool AddProgramSequences(ProgramSequences programSequences, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				// 必須項目がオブジェクトに設定されていない場合：エラー終了
				if (!programSequences.IsSpnProgramSequenceStartFlg()
					|| !programSequences.IsProgramMapPidFlg())
				{
					// Both the SPN start and the program_map_PID flags are required. No other part
					// of ProgramSequences is read.
					return false;
				}

				DbNode dbNode, loop_program_sequences, program_sequences;

				// ProgramInfoノードをSearchNodeInClpi()によりClpiから取得
				DbNode programInfo = this.SearchNodeInClpi("ProgramInfo", fileName);
				// ProgramInfo is the placeholder from AddClpi, so AddClpi for this file name must
				// have succeeded.
				if (programInfo == null)
				{
					return false;
				}
				// Loop_program_sequencesのDbNode取得
				loop_program_sequences = this.access.SearchElement(programInfo, "Loop_program_sequences", null, null, null, false);
				// Only the first call builds anything, which leaves exactly one program_sequences
				// element per CLPI. Later calls find Loop_program_sequences, skip the block and
				// return false.
				if (loop_program_sequences == null)
				{
					// number_of_program_sequences is fixed at 1, matching the single
					// program_sequences created here.
					this.access.AddTextElement("number_of_program_sequences", "1", programInfo);

					//2. 要素を生成する（Loop_program_sequences）
					dbNode = this.access.CreateElement("Loop_program_sequences");
					loop_program_sequences = this.access.AddElement(dbNode, programInfo);

					//3. 要素を生成する（program_sequences）
					dbNode = this.access.CreateElement("program_sequences");
					program_sequences = this.access.AddElement(dbNode, loop_program_sequences);

					//4. テキスト要素を2つ生成する
					this.access.AddValueElement("SPN_program_sequence_start", programSequences.GetSpnProgramSequenceStart(), program_sequences);
					// SPN_program_sequence_start and program_map_PID are written in this order,
					// ahead of the stream count and loop.
					this.access.AddValueElement("program_map_PID", programSequences.GetProgramMapPid(), program_sequences);

					//5. テキスト要素を追加する（number_of_streams_in_ps）
					this.access.AddValueElement("number_of_streams_in_ps", 0, program_sequences);

					//6. 要素を生成する（Loop_stream_in_ps）
					dbNode = this.access.CreateElement("Loop_stream_in_ps");
					// Loop_stream_in_ps starts empty. AddStreamsInPs searches for it by name and
					// appends one streams_in_ps element per call.
					this.access.AddElement(dbNode, program_sequences);

					// true only for the first call on a CLPI.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにStreamsInPsオブジェクトを追加する。
		/// </summary>
		/// <param name="streamsInPs">StreamsInPsオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddStreamsInPs(StreamsInPs streamsInPs, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				// 必須項目がオブジェクトに設定されていない場合：エラー終了
				if (!streamsInPs.IsStreamPid() || streamsInPs.GetStreamCodingType() == null
					|| !IsCorrectSelectStreamCodingType(streamsInPs))
				{
					// Besides the PID flag and coding type, IsCorrectSelectStreamCodingType must
					// accept the attached stream object. A StreamsInPs with no stream object at
					// all is rejected there.
					return false;
				}

				DbNode dbNode, number_of_streams_in_ps, loop_stream_in_ps, stream_in_ps, streamCodingInfo, select_stream_coding_type;
				// Loop_program_sequencesノードをSearchNodeInClpi()により取得
				DbNode pSq = this.SearchNodeInClpi("ProgramInfo/Loop_program_sequences", fileName);
				// The path ProgramInfo/Loop_program_sequences requires AddProgramSequences to have
				// run. The stream count and stream loop are then searched for under this node.
				if (pSq == null)
				{
					return false;
				}
				number_of_streams_in_ps = this.access.SearchElement(pSq, "number_of_streams_in_ps", null, null, null, false);
				// The stream count starts at 0, from AddProgramSequences.
				int count = (int)number_of_streams_in_ps.GetElementValue(typeof(int));
				//登録数上限かの確認（最大129）
				if (129 <= count)
				{
					// At most 129 streams are accepted. The count runs 0 to 129 over 129
					// successful calls, and the 130th sees 129 and returns false.
					return false;
				}
				// The count is raised before the stream loop is located or the element is built.
				// If anything after this fails, the count is one higher than the number of
				// streams_in_ps elements.
				number_of_streams_in_ps.AddElementValue(1L);
				loop_stream_in_ps = this.access.SearchElement(pSq, "Loop_stream_in_ps", null, null, null, false);
				// When the loop element cannot be found, nothing is appended and ret stays false,
				// even though the count was already raised.
				if (loop_stream_in_ps != null)
				{
					//2. 要素を生成する（stream_in_ps）
					dbNode = this.access.CreateElement("streams_in_ps");
					// The element name here is streams_in_ps, plural, although the step comment
					// says stream_in_ps. Anything reading the output must use the name written in
					// the code.
					stream_in_ps = this.access.AddElement(dbNode, loop_stream_in_ps);

					//3. テキスト要素を追加する（stream_PID）
					this.access.AddValueElement("stream_PID", streamsInPs.GetStreamPid(), stream_in_ps);

					//4. 要素を生成する（StreamCodingInfo）
					dbNode = this.access.CreateElement("StreamCodingInfo");
					streamCodingInfo = this.access.AddElement(dbNode, stream_in_ps);

					//5. テキスト要素を追加する（streamCodingType）
					this.access.AddValueElement("stream_coding_type", streamsInPs.GetStreamCodingType(), streamCodingInfo);
					//6.要素を追加する（Select_stream_coding_type）
					dbNode = this.access.CreateElement("Select_stream_coding_type");
					// Select_stream_coding_type gets exactly one stream-specific child, chosen by
					// the else-if chain below.
					select_stream_coding_type = this.access.AddElement(dbNode, streamCodingInfo);
					//MPEG2 Video Stream
					if (streamsInPs.GetMpeg2VideoStream() != null)
					{
						// The chain tests MPEG2, MPEG4, VC-1, audio, PG, IG and TextST in the same
						// order as IsCorrectSelectStreamCodingType. The object written is
						// therefore always the one that was validated, and any other stream
						// objects set on the same StreamsInPs are ignored.
						dbNode = this.AddVideoStream(streamsInPs.GetMpeg2VideoStream(), select_stream_coding_type);
						// AddVideoStream writes the common video fields and returns
						// Select_Video_stream. The codec-specific element is then placed inside
						// it.
						this.AddMpeg2VideoStream(streamsInPs.GetMpeg2VideoStream(), dbNode);
					}

					//MPEG4 Video Stream
					else if (streamsInPs.GetMpeg4VideoStream() != null)
					{
						dbNode = this.AddVideoStream(streamsInPs.GetMpeg4VideoStream(), select_stream_coding_type);
						this.AddMpeg4VideoStream(streamsInPs.GetMpeg4VideoStream(), dbNode);
					}

					//VC-1 Video Stream
					else if (streamsInPs.GetVC1VideoStream() != null)
					{
						dbNode = this.AddVideoStream(streamsInPs.GetVC1VideoStream(), select_stream_coding_type);
						this.AddVC1VideoStream(streamsInPs.GetVC1VideoStream(), dbNode);
					}
					//AudioStream
					else if (streamsInPs.GetAudioStream() != null)
					{
						this.AddAudioStream(streamsInPs.GetAudioStream(), select_stream_coding_type);
					}

					//PG Stream
					else if (streamsInPs.GetPgStream() != null)
					{
						this.AddPgStream(streamsInPs.GetPgStream(), select_stream_coding_type);
					}

					//IG Stream
					else if (streamsInPs.GetIgStream() != null)
					{
						this.AddIgStream(streamsInPs.GetIgStream(), select_stream_coding_type);
					}
					//TextStStream
					else if (streamsInPs.GetTextStStream() != null)
					{
						this.AddTextStStream(streamsInPs.GetTextStStream(), select_stream_coding_type);
					}

					// Writer methods throw only when their node argument is null. Such an
					// exception, or any other, lands in the catch and yields false with the count
					// already raised.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}


		/// <summary>
		/// リストにCpiオブジェクトを追加する。
		/// </summary>
		/// <param name="cpi">Cpiオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddCpi(Cpi cpi, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				DbNode dbNode, loop_padding_word_3;

				// ハッシュテーブルから当該"CLPI"ノードを取得
				DbNode clpi = (DbNode)m_nodeTable[fileName];
				if (clpi == null)
				{
					return false;
				}

				DbNode tmepCpi = this.access.SearchElement(clpi, "CPI", null, null, null, false);
				// CPI is created at most once per CLPI, and a repeated call returns false without
				// changes.
				if (tmepCpi == null)
				{
					// 1.要素を生成する。（CPI）
					dbNode = this.access.CreateElement("CPI");
					// The anchor is Loop_padding_word_3, which AddClpi creates after ProgramInfo.
					// CPI is positioned relative to it, passing true as InsertElement's third
					// argument, the same value AddExtensionData uses for its own insert.
					loop_padding_word_3 = this.SearchNodeInClpi("Loop_padding_word_3", fileName);
					// CPIを子要素として追加
					tmepCpi = this.access.InsertElement(dbNode, loop_padding_word_3, true);

					// 2.長さ0指定オプションノードを生成する。（Select_CPI_data）
					dbNode = this.access.CreateElement("Select_CPI_data");
					// Select_CPI_data is left empty. No method in this class fills it.
					this.access.AddElement(dbNode, tmepCpi);

					// true only on first creation.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにClipMarkオブジェクトを追加する。
		/// </summary>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddClipMark(String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				DbNode dbNode, loop_padding_word_4;

				// ハッシュテーブルから当該"CLPI"ノードを取得
				DbNode clpi = (DbNode)m_nodeTable[fileName];
				if (clpi == null)
				{
					return false;
				}

				// ClipMark is also create-once. A second call returns false.
				DbNode tempClipMark = this.access.SearchElement(clpi, "ClipMark", null, null, null, false);
				if (tempClipMark == null)
				{
					// 1.長さ0指定オプションノードを生成する。（ClipMark）
					dbNode = this.access.CreateElement("ClipMark");
					// ClipMark is fully built, with a single length child set to 0, before it is
					// inserted. The insert is the last step.
					this.access.AddValueElement("length", 0, dbNode);
					// The anchor is Loop_padding_word_4, located through SearchNodeInClpi, which
					// can also fall back to XPath when the table has no entry.
					loop_padding_word_4 = this.SearchNodeInClpi("Loop_padding_word_4", fileName);
					// ClipMarkを子要素として追加
					tempClipMark = this.access.InsertElement(dbNode, loop_padding_word_4, true);

					// true only on first creation.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにHdmvTSDescriptorオブジェクトを追加する。
		/// </summary>
		/// <param name="hdmvTSDescriptor">HdmvTSDescriptorオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddHdmvTSDescriptor(HdmvTSDescriptor hdmvTSDescriptor, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				DbNode dbNode;
				//CLPIノード取得
				DbNode clpi = (DbNode)m_nodeTable[fileName];
				// The CLPI must have been created through AddClpi on this instance.
				if (clpi == null)
				{
					return false;
				}

				// Unlike most lookups in this class, this one passes fileName as the fifth
				// SearchElement argument rather than null.
				dbNode = this.access.SearchElement(clpi, "HDMV_TS_Descriptor", null, null, fileName, false);
				//HdmvTSDescriptor　is null
				if (dbNode == null)
				{
					// HDMV_TS_Descriptorを子要素として追加
					dbNode = this.access.AddTextElement("HDMV_TS_Descriptor", null, clpi);

					//BD System Use Descriptorが取得できている場合
					BDSystemUseDescriptor bdSystemUse = hdmvTSDescriptor.GetBDSystemUseDescriptor();
					// Both sub-descriptors are optional. If both are null, the result is an empty
					// HDMV_TS_Descriptor and true.
					if (bdSystemUse != null)
					{
						//必須項目のnull判定
						if (bdSystemUse.GetPrivateDataBytes() == null)
						{
							// private_data_bytes is the only field of the BD system use
							// descriptor, so it is required whenever that descriptor is present.
							return false;
						}
						//BD System Use Descriptor区間の作成
						DbNode bdSystemUseDescriptor = this.access.AddTextElement("BD_system_use_descriptor", null, dbNode);

						this.access.AddValueElement("private_data_bytes", bdSystemUse.GetPrivateDataBytes(), bdSystemUseDescriptor);
					}

					//HdmvCopyControlDescriptor
					HdmvCopyControlDescriptor dmvCopyControl = hdmvTSDescriptor.GetHdmvCopyControlDescriptor();
					//HdmvCopyControlDescriptorが取得できている場合
					if (dmvCopyControl != null)
					{
						//必須項目のnull判定
						if (dmvCopyControl.GetReserved() == null
							|| dmvCopyControl.GetRetentionMoveMode() == null
							|| dmvCopyControl.GetRetentionState() == null
							|| dmvCopyControl.GetEPN() == null
							|| dmvCopyControl.GetCCI() == null
							|| dmvCopyControl.GetReserved2() == null
							|| dmvCopyControl.GetImageConstraintToken() == null
							|| dmvCopyControl.GetAPS() == null)
						{
							// All eight copy-control fields are required together. One missing
							// value rejects the whole descriptor, but the BD system use part
							// written above is kept.
							return false;
						}
						// The copy-control fields are split across two children:
						// private_data_byte1 holds Reserved, RetentionMoveMode, RetentionState,
						// EPN and CCI, and private_data_byte2 holds Reserved2,
						// ImageConstraintToken and APS.
						DbNode hdmvCopyControlDescriptor = this.access.AddTextElement("HDMV_copy_control_descriptor", null, dbNode);
						DbNode privateDataByte1 = this.access.AddTextElement("private_data_byte1", null, hdmvCopyControlDescriptor);

						this.access.AddValueElement("Reserved", dmvCopyControl.GetReserved(), privateDataByte1);
						this.access.AddValueElement("RetentionMoveMode", dmvCopyControl.GetRetentionMoveMode(), privateDataByte1);
						this.access.AddValueElement("RetentionState", dmvCopyControl.GetRetentionState(), privateDataByte1);
						this.access.AddValueElement("EPN", dmvCopyControl.GetEPN(), privateDataByte1);
						this.access.AddValueElement("CCI", dmvCopyControl.GetCCI(), privateDataByte1);

						DbNode privateDataByte2 = this.access.AddTextElement("private_data_byte2", null, hdmvCopyControlDescriptor);
						this.access.AddValueElement("Reserved2", dmvCopyControl.GetReserved2(), privateDataByte2);
						this.access.AddValueElement("ImageConstraintToken", dmvCopyControl.GetImageConstraintToken(), privateDataByte2);
						this.access.AddValueElement("APS", dmvCopyControl.GetAPS(), privateDataByte2);
					}
					// Reached only when every supplied sub-descriptor passed its checks.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにTPExtraHeaderオブジェクトを追加する。
		/// </summary>
		/// <param name="tpExtraHeader">TPExtraHeaderオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddTPExtraHeader(TPExtraHeader tpExtraHeader, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				// 必須項目が null の場合
				if (!tpExtraHeader.IsCopyPermissionIndicatorFlg())
				{
					// This flag check runs before any null test, so a null tpExtraHeader throws
					// here and the catch returns false.
					return false;
				}

				DbNode dbNode;
				DbNode tpExtraHeaderNode;

				// ハッシュテーブルから当該"CLPI"ノードを取得
				DbNode cif = (DbNode)m_nodeTable[fileName];
				// The variable is named cif but holds the CLPI element from the table.
				if (cif == null)
				{
					return false;
				}

				//TP_extra_headerノードの存在チェック
				dbNode = this.access.SearchElement(cif, "TP_extra_header", null, null, fileName, false);
				// TP_extra_header is create-once per CLPI, and a second call returns false.
				if (dbNode == null)
				{
					// TP_extra_headerを子要素として追加
					tpExtraHeaderNode = this.access.AddTextElement("TP_extra_header", null, cif);

					// Only copy_permission_indicator is written inside TP_extra_header.
					if (tpExtraHeader != null)
					{
						// copy_permission_indicator:テキスト要素を追加する。
						this.access.AddValueElement("copy_permission_indicator", tpExtraHeader.GetCopyPermissionIndicator(), tpExtraHeaderNode);
					}
					// true only on first creation.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにMuxOptionオブジェクトを追加する。
		/// </summary>
		/// <param name="muxOption">MuxOptionオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddMuxOption(MuxOption muxOption, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				DbNode dbNode;

				// ハッシュテーブルから当該"CLPI"ノードを取得
				DbNode cif = (DbNode)m_nodeTable[fileName];
				// The CLPI must have been created through AddClpi on this instance.
				if (cif == null)
				{
					return false;
				}

				//MuxOptionノードの存在チェック
				dbNode = this.access.SearchElement(cif, "MuxOption", null, null, fileName, false);
				// MuxOption is create-once. A repeated call returns false and keeps the first set
				// of options.
				if (dbNode == null)
				{
					// MuxOptionを子要素として追加
					dbNode = this.access.AddTextElement("MuxOption", null, cif);
					// A null muxOption is allowed. It produces an empty MuxOption element and
					// true, because only the element creation above is unconditional.
					if (muxOption != null)
					{
						// Each of the five options is written only when its flag is set, in fixed
						// order. With no flags set, the element is empty.
						if (muxOption.IsRecommendIgPtsAtErrorFlg())
						{
							this.access.AddValueElement("RECOMMEND_IG_PTS_AT_ERROR", muxOption.GetRecommendIgPtsAtError(), dbNode);
						}
						if (muxOption.IsVideoPrecedeIGPGWithSamePtsAtStartFlg())
						{
							this.access.AddValueElement("VIDEO_PRECEDE_IGPG_WITH_SAME_PTS_AT_START", muxOption.GetVideoPrecedeIGPGWithSamePtsAtStart(), dbNode);
						}
						if (muxOption.IsVideoPrecedeIGPGWithSamePtsAtAllFlg())
						{
							this.access.AddValueElement("VIDEO_PRECEDE_IGPG_WITH_SAME_PTS_AT_ALL", muxOption.GetVideoPrecedeIGPGWithSamePtsAtAll(), dbNode);
						}
						if (muxOption.IsKeepSameAngleExtentSizeFlg())
						{
							this.access.AddValueElement("KEEP_SAME_ANGLE_EXTENT_SIZE", muxOption.GetKeepSameAngleExtentSize(), dbNode);
						}
						if (muxOption.IsLocatedOnLocalStorageFlg())
						{
							this.access.AddValueElement("LOCATED_ON_LOCAL_STORAGE", muxOption.GetLocatedOnLocalStorage(), dbNode);
						}
					}
					// true when the element was newly created, whatever options it holds.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// リストにM2TsDirectoryListオブジェクトを追加する。
		/// </summary>
		/// <param name="m2TsDirectoryList">M2TsDirectoryListオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddM2TsDirectoryList(M2TsDirectoryList m2TsDirectoryList, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			try
			{
				// 必須項目が null の場合
				if (m2TsDirectoryList.GetTsIntermediatefileDir() == null
					|| m2TsDirectoryList.GetTsM2TsOutputDir() == null)
				{
					// Both directory strings are mandatory. The two buffer sizes are optional,
					// each gated by its own flag.
					return false;
				}

				DbNode dbNode;
				DbNode m2TSDirectoryListNode;

				// ハッシュテーブルから当該"CLPI"ノードを取得
				DbNode cif = this.m_nodeTable[fileName] as DbNode;
				// The as cast yields null for a missing key or a non-DbNode value, and both fail
				// here without throwing.
				if (cif == null)
				{
					return false;
				}
				//M2TSDirectoryListノードの存在チェック
				dbNode = this.access.SearchElement(cif, "M2TSDirectoryList", null, null, fileName, false);
				// M2TSDirectoryList is create-once per CLPI.
				if (dbNode == null)
				{
					// M2TSDirectoryListを子要素として追加
					m2TSDirectoryListNode = this.access.AddTextElement("M2TSDirectoryList", null, cif);

					// TS_Intermediatefile_dir:テキスト要素を追加する。
					this.access.AddTextElement("TS_Intermediatefile_dir", m2TsDirectoryList.GetTsIntermediatefileDir(), m2TSDirectoryListNode);
					// The child order is intermediate directory, optional intermediate buffer
					// size, output directory, then optional output buffer size.
					if (m2TsDirectoryList.IsTsIntermediatefileRwBufferSizeFlg())
					{
						// TS_Intermediatefile_RwBufferSize:テキスト要素を追加する。
						this.access.AddValueElement("TS_Intermediatefile_RwBufferSize", m2TsDirectoryList.GetTsIntermediatefileRwBufferSize(), m2TSDirectoryListNode);
					}
					// TS_M2TS_output_dir:テキスト要素を追加する。
					this.access.AddTextElement("TS_M2TS_output_dir", m2TsDirectoryList.GetTsM2TsOutputDir(), m2TSDirectoryListNode);
					if (m2TsDirectoryList.IsTsM2TSOutputRwBufferSizeFlg())
					{
						// TS_M2TS_output_RwBufferSize:テキスト要素を追加する。
						this.access.AddValueElement("TS_M2TS_output_RwBufferSize", m2TsDirectoryList.GetTsM2TSOutputRwBufferSize(), m2TSDirectoryListNode);
					}
					// true only on first creation.
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// Clip Descriptor格納場所に作成したClipDescriptorファイルを書き込む
		/// </summary>
		/// <param name="filePath">Clip Descriptorファイルの書き込み先</param>
		/// <returns>True:成功、False:失敗</returns>
		public bool WriteClipDescriptor(string filePath)
		{
			bool result = false;
			// SaveXml runs outside any try block, so exceptions from it propagate to the caller
			// instead of becoming false. After Dispose, access is null and this line throws.
			result = this.access.SaveXml(filePath);
			return result;
		}

		#region Privateメソッド

		/// <summary>
		/// SelectStreamCodingTypeが正しい値を取得しているかのチェック
		/// </summary>
		/// <param name="streamsInPs">指定したStreamsInPsオブジェクト</param>
		/// <returns>チェックOK</returns>
		private bool IsCorrectSelectStreamCodingType(StreamsInPs streamsInPs)
		{
			// false is also the result when the StreamsInPs carries no stream object at all,
			// because every branch below is skipped.
			bool ret = false;
			Isrc isrc = null;

			Mpeg2VideoStreamCL mp2 = streamsInPs.GetMpeg2VideoStream();
			Mpeg4VideoStreamCL mp4 = streamsInPs.GetMpeg4VideoStream();
			VC1VideoStreamCL vc1 = streamsInPs.GetVC1VideoStream();

			//ビデオストリーム
			if (mp2 != null || mp4 != null || vc1 != null)
			{
				VideoStreamBase vs = null;

				//MPEG2
				if (mp2 != null)
				{
					//MPEG2　IsCorrectSelect
					if (mp2.IsHorizontalSizeValueFlg()
						&& mp2.IsVerticalSizeValueFlg()
						&& mp2.IsProfileAndLevelIndicatorFlg()
						&& mp2.IsProgressiveSequenceFlg())
					{
						// vs stays null when any codec flag is missing. The common video check
						// below is then skipped and the result is false.
						vs = mp2;
					}
				}
				//MPEG4
				else if (mp4 != null)
				{
					//MPEG4　IsCorrectSelect
					if (mp4.IsProfileIdcFlg()
						&& mp4.IsLevelIdcFlg()
						&& mp4.IsFrameMbsOnlyFlagFlg()
						&& mp4.IsLongGOPFlg())
					{
						vs = mp4;
					}
				}
				//VC-1
				else if (vc1 != null)
				{
					//VC-1　IsCorrectSelect
					if (vc1.IsProfileFlg()
						&& vc1.IsLevelFlg()
						&& vc1.IsLongEPSFlg())
					{
						vs = vc1;
					}
				}

				//VideoStream　IsCorrectSelect
				if (vs != null)
				{
					// The video writers read the four ISRC strings without null checks. This test
					// guarantees they exist before AddVideoStream runs.
					isrc = vs.GetIsrc();
					// The four common flags cover the fields AddVideoStream writes for every
					// codec. Caption and AVC descriptor fields are not checked here, because the
					// writers skip those parts when incomplete.
					if (vs.IsVideoFormatFlg()
						&& vs.IsFrameRateFlg()
						&& vs.IsAspectRatioFlg()
						&& vs.IsCcFlagFlg()
						&& isrc != null
						&& isrc.GetCountryCode() != null
						&& isrc.GetCopyrightHolder() != null
						&& isrc.GetRecordingYear() != null
						&& isrc.GetRecordingNumber() != null)
					{
						ret = true;
					}
				}
			}

			//AudioStream
			else if (streamsInPs.GetAudioStream() != null)
			{
				AudioStreamCL audioStream = streamsInPs.GetAudioStream();
				isrc = audioStream.GetIsrc();

				// Audio needs the presentation type, sampling frequency, language code and a
				// complete ISRC. LPCM, AC3 and DTS details are not validated, because
				// AddAudioStream writes them only when their own fields are complete.
				if (audioStream.IsAudioPresentationTypeFlg()
					&& audioStream.IsSamplingFrequencyFlg()
					&& audioStream.GetAudioLanguageCode() != null
					&& isrc != null
					&& isrc.GetCountryCode() != null
					&& isrc.GetCopyrightHolder() != null
					&& isrc.GetRecordingYear() != null
					&& isrc.GetRecordingNumber() != null)
				{
					ret = true;
				}
			}

			//PG Stream
			else if (streamsInPs.GetPgStream() != null)
			{
				PgStream pgStream = streamsInPs.GetPgStream();
				isrc = pgStream.GetIsrc();

				// PG streams need a language code and the four ISRC strings, matching what
				// AddPgStream writes without checks.
				if (pgStream.GetPgLanguageCode() != null
					&& isrc != null
					&& isrc.GetCountryCode() != null
					&& isrc.GetCopyrightHolder() != null
					&& isrc.GetRecordingYear() != null
					&& isrc.GetRecordingNumber() != null)
				{
					ret = true;
				}
			}

			//IG Stream
			else if (streamsInPs.GetIgStream() != null)
			{
				IgStreamCL igStream = streamsInPs.GetIgStream();
				isrc = igStream.GetIsrc();

				// IG streams have the same requirements as PG: a language code and a complete
				// ISRC.
				if (igStream.GetIgLanguageCode() != null
					&& isrc != null
					&& isrc.GetCountryCode() != null
					&& isrc.GetCopyrightHolder() != null
					&& isrc.GetRecordingYear() != null
					&& isrc.GetRecordingNumber() != null)
				{
					ret = true;
				}
			}

			//TextStStream
			else if (streamsInPs.GetTextStStream() != null)
			{
				TextStStream textStStream = streamsInPs.GetTextStStream();
				isrc = textStStream.GetIsrc();

				// TextST streams also need the character code, which AddTextStStream writes as a
				// value element.
				if (textStStream.GetCharacterCode() != null
					&& textStStream.GetTextStLanguageCode() != null
					&& isrc != null
					&& isrc.GetCountryCode() != null
					&& isrc.GetCopyrightHolder() != null
					&& isrc.GetRecordingYear() != null
					&& isrc.GetRecordingNumber() != null)
				{
					ret = true;
				}
			}

			// The result governs whether AddStreamsInPs writes anything at all.
			return ret;
		}


		/// <summary>
		/// Video StreamのDbNodeを追加する
		/// </summary>
		/// <returns>Select_Video_streamを表すDbNode</returns>
		private DbNode AddVideoStream(VideoStreamBase videoStream, DbNode selectStreamCodingTypeNode)
		{
			DbNode node;
			DbNode dbNode;
			// The ISRC is used without a null check. AddStreamsInPs reaches this only after
			// IsCorrectSelectStreamCodingType has confirmed the ISRC and its four strings are
			// present.
			Isrc isrc = videoStream.GetIsrc();

			//1. 要素を生成する（Video_stream）
			node = this.access.CreateElement("Video_stream");
			// Video_stream goes under Select_stream_coding_type. The common fields and ISRC come
			// first, then Select_Video_stream last.
			DbNode video_stream = this.access.AddElement(node, selectStreamCodingTypeNode);

			//2. テキスト要素を追加する（video_format）
			this.access.AddValueElement("video_format", videoStream.GetVideoFormat(), video_stream);

			//3. テキスト要素を追加する（frame_rate）
			this.access.AddValueElement("frame_rate", videoStream.GetFrameRate(), video_stream);

			//4. テキスト要素を追加する（aspect_ratio）
			this.access.AddValueElement("aspect_ratio", videoStream.GetAspectRatio(), video_stream);

			//5. テキスト要素を追加する（cc_flag）
			this.access.AddValueElement("cc_flag", videoStream.GetCcFlag(), video_stream);

			//6. 要素を追加する（ISRC）
			node = this.access.CreateElement("ISRC");
			DbNode isrc_stream = this.access.AddElement(node, video_stream);

			//7. テキスト要素を追加する（country_code）
			this.access.AddTextElement("country_code", isrc.GetCountryCode(), isrc_stream);

			//8. テキスト要素を追加する（copyright_holder）
			this.access.AddTextElement("copyright_holder", isrc.GetCopyrightHolder(), isrc_stream);

			//9. テキスト要素を追加する（recording_year）
			this.access.AddTextElement("recording_year", isrc.GetRecordingYear(), isrc_stream);

			//10. テキスト要素を追加する（recording_number）
			this.access.AddTextElement("recording_number", isrc.GetRecordingNumber(), isrc_stream);

			//11. 要素を追加する（Select_Video_stream）
			dbNode = this.access.AddTextElement("Select_Video_stream", null, video_stream);

			//12. Select_Video_streamを表わすDbNodeを返却する
			return dbNode;
		}

		/// <summary>
		/// MPEG2 Video Streamの残りの要素を追加する
		/// </summary>
		private void AddMpeg2VideoStream(Mpeg2VideoStreamCL videoStream, DbNode selectStreamCodingTypeNode)
		{
			// A null node throws an Exception carrying the resource message. AddStreamsInPs
			// catches it and returns false, leaving the partial Video_stream in place.
			if (selectStreamCodingTypeNode == null)
			{
				throw new Exception(MessageResourceAccessor.GetMessage("AddMpeg2VideoStreamError"));
			}

			//1.要素を生成する（MPEG2_video_stream）
			DbNode node = this.access.CreateElement("MPEG2_video_stream");
			// The codec element is placed inside the Select_Video_stream returned by
			// AddVideoStream, not directly under Video_stream.
			DbNode mpe2_video_s = this.access.AddElement(node, selectStreamCodingTypeNode);

			//2.テキスト要素を追加する（HorizontalSizeValue）
			this.access.AddValueElement("horizontal_size_value", videoStream.GetHorizontalSizeValue(), mpe2_video_s);

			//3.テキスト要素を追加する（VerticalSizeValue）
			this.access.AddValueElement("vertical_size_value", videoStream.GetVerticalSizeValue(), mpe2_video_s);

			//4.テキスト要素を追加する（ProfileAndLevelIndicator）
			this.access.AddValueElement("profile_and_level_indicator", videoStream.GetProfileAndLevelIndicator(), mpe2_video_s);

			//5.テキスト要素を追加する（ProgressiveSequence）
			this.access.AddValueElement("progressive_sequence", videoStream.GetProgressiveSequence(), mpe2_video_s);

			//6.要素に対応するキャプションサービスディスクリプタを追加する（CaptionServiceDescriptor）
			this.AddCaptionServiceDescriptor(videoStream, mpe2_video_s);

		}

		/// <summary>
		/// MPEG4 Video Streamの残りの要素を追加する
		/// </summary>
		private void AddMpeg4VideoStream(Mpeg4VideoStreamCL videoStream, DbNode selectStreamCodingTypeNode)
		{
			// The same null guard as the MPEG2 writer applies, with its own message key.
			if (selectStreamCodingTypeNode == null)
			{
				throw new Exception(MessageResourceAccessor.GetMessage("AddMpeg4VideoStreamError"));
			}

			//1.要素を生成する（MPEG4_video_stream）
			DbNode node = this.access.CreateElement("MPEG4_video_stream");
			// This follows the MPEG2 layout: four codec values, then the optional caption
			// descriptor, then the two optional AVC descriptors.
			DbNode mpeg4_video_s = this.access.AddElement(node, selectStreamCodingTypeNode);

			//2.テキスト要素を追加する（profile_idc）
			this.access.AddValueElement("profile_idc", videoStream.GetProfileIdc(), mpeg4_video_s);

			//3.テキスト要素を追加する（level_idc）
			this.access.AddValueElement("level_idc", videoStream.GetLevelIdc(), mpeg4_video_s);

			//4.テキスト要素を追加する（frame_mbs_only_flag）
			this.access.AddValueElement("frame_mbs_only_flag", videoStream.GetFrameMbsOnlyFlag(), mpeg4_video_s);

			//4.テキスト要素を追加する（long_GOP）
			this.access.AddValueElement("long_GOP", videoStream.GetLongGOP(), mpeg4_video_s);

			//5.要素に対応するキャプションサービスディスクリプタを追加する（CaptionServiceDescriptor）
			this.AddCaptionServiceDescriptor(videoStream, mpeg4_video_s);

			//6. 条件により要素を生成する（AVCVideoDescriptor）以下の条件
			AvcVideoDescriptor avcVD = videoStream.GetAvcVideoDescriptor();
			// The AVC video descriptor is written only when it exists and all eight of its flags
			// are set. Otherwise it is silently left out, and the stream is still added with true.
			if (avcVD != null
				&& avcVD.IsProfileIdcFlg()
				&& avcVD.IsLevelIdcFlg()
				&& avcVD.IsConstraintSet0FlagFlg()
				&& avcVD.IsConstraintSet1FlagFlg()
				&& avcVD.IsConstraintSet2FlagFlg()
				&& avcVD.IsAvcCompatibleFlagsFlg()
				&& avcVD.IsAvcStillPresentFlg()
				&& avcVD.IsAvc24HourPictureFlagFlg())
			{
				//1.要素を生成する（AVCVideoDescriptor）
				node = this.access.CreateElement("AVCVideoDescriptor");
				DbNode avc_vc = this.access.AddElement(node, mpeg4_video_s);

				//2.テキスト要素を追加する（profile_idc）
				this.access.AddValueElement("profile_idc", avcVD.GetProfileIdc(), avc_vc);

				//3.テキスト要素を追加する（level_idc）
				this.access.AddValueElement("level_idc", avcVD.GetLevelIdc(), avc_vc);

				//4.テキスト要素を追加する（constraint_set0_flag）
				this.access.AddValueElement("constraint_set0_flag", avcVD.GetConstraintSet0Flag(), avc_vc);

				//5.テキスト要素を追加する（constraint_set1_flag）
				this.access.AddValueElement("constraint_set1_flag", avcVD.GetConstraintSet1Flag(), avc_vc);

				//6.テキスト要素を追加する（constraint_set2_flag）
				this.access.AddValueElement("constraint_set2_flag", avcVD.GetConstraintSet2Flag(), avc_vc);

				//7.テキスト要素を追加する（AVC_compatible_flags）
				this.access.AddValueElement("AVC_compatible_flags", avcVD.GetAvcCompatibleFlags(), avc_vc);

				//8.テキスト要素を追加する（AVC_still_present）
				this.access.AddValueElement("AVC_still_present", avcVD.GetAvcStillPresent(), avc_vc);

				//9.テキスト要素を追加する（AVC_24_hour_picture_flag）
				this.access.AddValueElement("AVC_24_hour_picture_flag", avcVD.GetAvc24HourPictureFlag(), avc_vc);
			}


			//7. 条件により要素を生成する（AVCTimingAndHRDDescriptor）
			AvcTimingAndHrdDescriptor avcTHD = videoStream.GetAvcTimingAndHrdDescriptor();
			// The timing and HRD descriptor needs all nine flags. A partial descriptor is dropped
			// without error, as with the AVC video descriptor.
			if (avcTHD != null
				&& avcTHD.IsHrdManagementValidFlagFlg()
				&& avcTHD.IsPictureAndTimingInfoPresetFlg()
				&& avcTHD.Is90kHzFlagFlg()
				&& avcTHD.IsNFlg()
				&& avcTHD.IsKFlg()
				&& avcTHD.IsNumUnitsInTickFlg()
				&& avcTHD.IsFixedFrameRateFlagFlg()
				&& avcTHD.IsTemporalPocFlagFlg()
				&& avcTHD.IsPictureToDisplayConversionFlagFlg())
			{
				//1.要素を生成する（AVCTimingAndHRDDescriptor）
				node = this.access.CreateElement("AVCTimingAndHRDDescriptor");
				DbNode avc_thd = this.access.AddElement(node, mpeg4_video_s);

				//2.テキスト要素を追加する（hrd_management_valid_flag）
				this.access.AddValueElement("hrd_management_valid_flag", avcTHD.GetHrdManagementValidFlag(), avc_thd);

				//3.テキスト要素を追加する（picture_and_timing_info_preset）
				this.access.AddValueElement("picture_and_timing_info_preset", avcTHD.GetPictureAndTimingInfoPreset(), avc_thd);

				//4.テキスト要素を追加する（_90kHz_flag）
				this.access.AddValueElement("_90kHz_flag", avcTHD.Get90kHzFlag(), avc_thd);

				//5.テキスト要素を追加する（_N）
				this.access.AddValueElement("_N", avcTHD.GetN(), avc_thd);

				//6.テキスト要素を追加する（_K）
				this.access.AddValueElement("_K", avcTHD.GetK(), avc_thd);

				//7.テキスト要素を追加する（num_units_in_tick）
				this.access.AddValueElement("num_units_in_tick", avcTHD.GetNumUnitsInTick(), avc_thd);

				//8.テキスト要素を追加する（fixed_frame_rate_flag）
				this.access.AddValueElement("fixed_frame_rate_flag", avcTHD.GetFixedFrameRateFlag(), avc_thd);

				//9.テキスト要素を追加する（temporal_poc_flag）
				this.access.AddValueElement("temporal_poc_flag", avcTHD.GetTemporalPocFlag(), avc_thd);

				//10.テキスト要素を追加する（picture_to_display_conversion_flag）
				this.access.AddValueElement("picture_to_display_conversion_flag", avcTHD.GetPictureToDisplayConversionFlag(), avc_thd);

			}
		}

		/// <summary>
		/// VC-1 Video Stream
		/// </summary>
		private void AddVC1VideoStream(VC1VideoStreamCL videoStream, DbNode selectStreamCodingTypeNode)
		{
			// The same null guard applies, using the VC-1 message key.
			if (selectStreamCodingTypeNode == null)
			{
				throw new Exception(MessageResourceAccessor.GetMessage("AddVC1VideoStreamError"));
			}

			//1.要素を生成する（VC-1_video_stream）
			DbNode node = this.access.CreateElement("VC-1_video_stream");
			// The element name VC-1_video_stream contains a hyphen, which is valid in XML names
			// but not at the start.
			DbNode vc1 = this.access.AddElement(node, selectStreamCodingTypeNode);

			//2.テキスト要素を追加する（profile）
			this.access.AddValueElement("profile", videoStream.GetProfile(), vc1);

			//3.テキスト要素を追加する（level）
			this.access.AddValueElement("level", videoStream.GetLevel(), vc1);

			//4.テキスト要素を追加する（long_EPS）
			this.access.AddValueElement("long_EPS", videoStream.GetLongEPS(), vc1);

			//5.要素に対応するキャプションサービスディスクリプタを追加する（CaptionServiceDescriptor）
			this.AddCaptionServiceDescriptor(videoStream, vc1);
		}

		/// <summary>
		/// キャプションサービスディスクリプタ
		/// </summary>
		private void AddCaptionServiceDescriptor(VideoStreamBase videoStream, DbNode videoStreamNode)
		{
			// The caption descriptor appears only when the language and all five caption flags are
			// present. Any gap omits the whole descriptor without error, for all three video
			// codecs that call this method.
			if (videoStream.GetLanguage() != null
				&& videoStream.IsCcTypeFlg()
				&& videoStream.IsLine21FieldFlg()
				&& videoStream.IsCaptionServiceNumberFlg()
				&& videoStream.IsEasyReaderFlg()
				&& videoStream.IsWideAspectRatioFlg())
			{
				//1.要素を生成する（CaptionServiceDescriptor）
				DbNode node = this.access.CreateElement("CaptionServiceDescriptor");
				// The descriptor is placed under the codec element passed in, after that codec's
				// own values.
				DbNode captionServiceDescriptor = this.access.AddElement(node, videoStreamNode);

				//2.テキスト要素を追加する（language）
				this.access.AddTextElement("language", videoStream.GetLanguage(), captionServiceDescriptor);

				//3.テキスト要素を追加する（ccType）
				this.access.AddValueElement("ccType", videoStream.GetCcType(), captionServiceDescriptor);

				//4.テキスト要素を追加する（line21Field）
				this.access.AddValueElement("line21Field", videoStream.GetLine21Field(), captionServiceDescriptor);

				//5.テキスト要素を追加する（captionServiceNumber）
				this.access.AddValueElement("captionServiceNumber", videoStream.GetCaptionServiceNumber(), captionServiceDescriptor);

				//6.テキスト要素を追加する（easyReader）
				this.access.AddValueElement("easyReader", videoStream.GetEasyReader(), captionServiceDescriptor);

				//7.テキスト要素を追加する（wideAspectRatio）
				this.access.AddValueElement("wideAspectRatio", videoStream.GetWideAspectRatio(), captionServiceDescriptor);
			}
		}

		/// <summary>
		/// AudioStreamCLに対応するDbNodeを追加する
		/// </summary>
		/// <param name="audioStream">AudioStreamCL</param>
		/// <param name="selectStreamCodingTypeNode">Select_stream_coding_typeノードに相当するDbNode</param>
		private void AddAudioStream(AudioStreamCL audioStream, DbNode selectStreamCodingTypeNode)
		{
			// The same null guard pattern applies as in the video writers.
			if (selectStreamCodingTypeNode == null)
			{
				throw new Exception(MessageResourceAccessor.GetMessage("AddAudioStreamError"));
			}
			//AudioStream
			DbNode node;
			// The ISRC is used unchecked. IsCorrectSelectStreamCodingType has already confirmed it
			// for the audio branch.
			Isrc isrc = audioStream.GetIsrc();

			//1.要素を生成する（Audio_stream）
			node = this.access.CreateElement("Audio_stream");
			DbNode audio_stream = this.access.AddElement(node, selectStreamCodingTypeNode);

			//2.テキスト要素を追加する（audio_presentation_type）
			this.access.AddValueElement("audio_presentation_type", audioStream.GetAudioPresentationType(), audio_stream);

			//3.テキスト要素を追加する（sampling_frequency）
			this.access.AddValueElement("sampling_frequency", audioStream.GetSamplingFrequency(), audio_stream);

			//4.テキスト要素を追加する（audio_language_code）
			this.access.AddTextElement("audio_language_code", audioStream.GetAudioLanguageCode(), audio_stream);

			//5.要素を追加する（ISRC）
			node = this.access.CreateElement("ISRC");
			DbNode isrc_stream = this.access.AddElement(node, audio_stream);

			//6.テキスト要素を追加する（country_code）
			this.access.AddTextElement("country_code", isrc.GetCountryCode(), isrc_stream);

			//7.テキスト要素を追加する（copyright_holder）
			this.access.AddTextElement("copyright_holder", isrc.GetCopyrightHolder(), isrc_stream);

			//8.テキスト要素を追加する（recording_year）
			this.access.AddTextElement("recording_year", isrc.GetRecordingYear(), isrc_stream);

			//9.テキスト要素を追加する（recording_number）
			this.access.AddTextElement("recording_number", isrc.GetRecordingNumber(), isrc_stream);

			//10.要素を追加する（Select_Audio_stream）
			DbNode select_A_stream = this.access.AddTextElement("Select_Audio_stream", null, audio_stream);

			//AudioStreamの詳細要素
			LpcmAudio lpcmAudio = audioStream.GetLpcmAudio();
			Ac3Audio ac3Audio = audioStream.GetAc3Audio();
			DtsAudio dtsAudio = audioStream.GetDtsAudio();

			// Only the first non-null subtype among LPCM, AC3 and DTS is considered. Others set on
			// the same stream are ignored.
			if (lpcmAudio != null)
			{
				// LPCM needs payload size, channel assignment and bits per sample. Missing any of
				// them leaves Select_Audio_stream empty, with no error.
				if (lpcmAudio != null
					&& lpcmAudio.IsAudioDataPayloadSizeFlg()
					&& lpcmAudio.IsChannelAssignmentFlg()
					&& lpcmAudio.IsBitsPerSampleFlg())
				{
					//1.要素を生成する（LPCM_audio）
					node = this.access.CreateElement("LPCM_audio");
					DbNode lpcm_audio = this.access.AddElement(node, select_A_stream);

					//2.テキスト要素を追加する（audio_data_payload_size）
					this.access.AddValueElement("audio_data_payload_size", lpcmAudio.GetAudioDataPayloadSize(), lpcm_audio);

					//3.テキスト要素を追加する（channel_assignment）
					this.access.AddValueElement("channel_assignment", lpcmAudio.GetChannelAssignment(), lpcm_audio);

					//4.テキスト要素を追加する（bits_per_sample）
					this.access.AddValueElement("bits_per_sample", lpcmAudio.GetBitsPerSample(), lpcm_audio);
				}
			}
			else if (ac3Audio != null)
			{
				// AC3 requires its stream type, text and twelve flags. mlp_sampling_rate is the
				// only optional field and is appended last.
				if (ac3Audio != null
					&& ac3Audio.GetAc3StreamType() != null
					&& ac3Audio.IsSampleRateCodeFlg()
					&& ac3Audio.IsSampleRateCodeFlg()
					&& ac3Audio.IsBsidFlg()
					&& ac3Audio.IsBitRateCodeFlg()
					&& ac3Audio.IsDsurmodFlg()
					&& ac3Audio.IsBsmodFlg()
					&& ac3Audio.IsNumChannelsFlg()
					&& ac3Audio.IsFullSvcFlg()
					&& ac3Audio.IsLangcodFlg()
					&& ac3Audio.IsLangcod2Flg()
					&& ac3Audio.IsMainidFlg()
					&& ac3Audio.IsAsvcflagsFlg()
					&& ac3Audio.IsTextCodeFlg()
					&& ac3Audio.GetText() != null)
				{
					//1.要素を生成する（AC3_audio）
					node = this.access.CreateElement("AC3_audio");
					DbNode ac3_audio = this.access.AddElement(node, select_A_stream);

					//2.テキスト要素を追加する（ac3_stream_type）
					this.access.AddTextElement("ac3_stream_type", ac3Audio.GetAc3StreamType(), ac3_audio);

					//3.テキスト要素を追加する（sample_rate_code）
					this.access.AddValueElement("sample_rate_code", ac3Audio.GetSampleRateCode(), ac3_audio);

					//4.テキスト要素を追加する（bsid）
					this.access.AddValueElement("bsid", ac3Audio.GetBsid(), ac3_audio);

					//5.テキスト要素を追加する（bit_rate_code）
					this.access.AddValueElement("bit_rate_code", ac3Audio.GetBitRateCode(), ac3_audio);

					//6.テキスト要素を追加する（dsurmod）
					this.access.AddValueElement("dsurmod", ac3Audio.GetDsurmod(), ac3_audio);

					//7.テキスト要素を追加する（bsmod）
					this.access.AddValueElement("bsmod", ac3Audio.GetBsmod(), ac3_audio);

					//8.テキスト要素を追加する（num_channels）
					this.access.AddValueElement("num_channels", ac3Audio.GetNumChannels(), ac3_audio);

					//9.テキスト要素を追加する（full_svc）
					this.access.AddValueElement("full_svc", ac3Audio.GetFullSvc(), ac3_audio);

					//10.テキスト要素を追加する（langcod）
					this.access.AddValueElement("langcod", ac3Audio.GetLangcod(), ac3_audio);

					//11.テキスト要素を追加する（langcod2）
					this.access.AddValueElement("langcod2", ac3Audio.GetLangcod2(), ac3_audio);

					//12.テキスト要素を追加する（mainid）
					this.access.AddValueElement("mainid", ac3Audio.GetMainid(), ac3_audio);

					//13.テキスト要素を追加する（asvcflags）
					this.access.AddValueElement("asvcflags", ac3Audio.GetAsvcflags(), ac3_audio);

					//14.テキスト要素を追加する（text_code）
					this.access.AddValueElement("text_code", ac3Audio.GetTextCode(), ac3_audio);

					//15.テキスト要素を追加する（text）
					this.access.AddTextElement("text", ac3Audio.GetText(), ac3_audio);

					//16.条件により要素を生成する（mlp_sampling_rate）
					if (ac3Audio.GetMlpSamplingRate() != null)
					{
						//1.テキスト要素を追加する（mlp_sampling_rate）
						this.access.AddTextElement("mlp_sampling_rate", ac3Audio.GetMlpSamplingRate(), ac3_audio);
					}
				}
			}
			else if (dtsAudio != null)
			{
				// DTS writes only dts_stream_type, and only when it is non-null.
				if (dtsAudio != null && dtsAudio.GetDtsStreamType() != null)
				{
					//1.要素を生成する（DTS_audio）
					node = this.access.CreateElement("DTS_audio");
					DbNode dts_audio = this.access.AddElement(node, select_A_stream);

					//2.テキスト要素を追加する（dts_stream_type）
					this.access.AddTextElement("dts_stream_type", dtsAudio.GetDtsStreamType(), dts_audio);
				}
			}
		}

		/// <summary>
		/// PgStreamに対応するDbNodeを追加する
		/// </summary>
		/// <param name="pgStream">PgStream</param>
		/// <param name="selectStreamCodingTypeNode">Select_stream_coding_typeノードに相当するDbNode</param>
		private void AddPgStream(PgStream pgStream, DbNode selectStreamCodingTypeNode)
		{
			// The same null guard applies. AddStreamsInPs passes a node returned by AddElement.
			if (selectStreamCodingTypeNode == null)
			{
				throw new Exception(MessageResourceAccessor.GetMessage("AddPgStreamError"));
			}
			//PG Stream
			DbNode node;
			// The ISRC is dereferenced without a check, relying on the PG branch of
			// IsCorrectSelectStreamCodingType.
			Isrc isrc = pgStream.GetIsrc();

			//1.要素を生成する（PG_stream）
			node = this.access.CreateElement("PG_stream");
			DbNode pg_stream = this.access.AddElement(node, selectStreamCodingTypeNode);

			//2.テキスト要素を追加する（PG_language_code）
			this.access.AddTextElement("PG_language_code", pgStream.GetPgLanguageCode(), pg_stream);

			//3.要素を追加する（ISRC）
			node = this.access.CreateElement("ISRC");
			// The ISRC follows the language code, using the same four-field layout as video and
			// audio.
			DbNode isrc_stream = this.access.AddElement(node, pg_stream);

			//4.テキスト要素を追加する（country_code）
			this.access.AddTextElement("country_code", isrc.GetCountryCode(), isrc_stream);

			//5.テキスト要素を追加する（copyright_holder）
			this.access.AddTextElement("copyright_holder", isrc.GetCopyrightHolder(), isrc_stream);

			//6.テキスト要素を追加する（recording_year）
			this.access.AddTextElement("recording_year", isrc.GetRecordingYear(), isrc_stream);

			//7.テキスト要素を追加する（recording_number）
			this.access.AddTextElement("recording_number", isrc.GetRecordingNumber(), isrc_stream);
		}


		/// <summary>
		/// IgStreamに対応するDbNodeを追加する
		/// </summary>
		/// <param name="igStream">IgStreamCL</param>
		/// <param name="selectStreamCodingTypeNode">Select_stream_coding_typeノードに相当するDbNode</param>
		private void AddIgStream(IgStreamCL igStream, DbNode selectStreamCodingTypeNode)
		{
			// The same null guard applies, with the IG message key.
			if (selectStreamCodingTypeNode == null)
			{
				throw new Exception(MessageResourceAccessor.GetMessage("AddIgStreamError"));
			}
			//IG Stream
			DbNode node;
			// The ISRC is used unchecked, relying on the IG branch of the validator.
			Isrc isrc = igStream.GetIsrc();

			//1.要素を生成する（IG_stream）
			node = this.access.CreateElement("IG_stream");
			DbNode ig_stream = this.access.AddElement(node, selectStreamCodingTypeNode);

			//2.テキスト要素を追加する（IG_language_code）
			this.access.AddTextElement("IG_language_code", igStream.GetIgLanguageCode(), ig_stream);

			//3.要素を追加する（ISRC）
			node = this.access.CreateElement("ISRC");
			DbNode isrc_stream = this.access.AddElement(node, ig_stream);

			//4.テキスト要素を追加する（country_code）
			this.access.AddTextElement("country_code", isrc.GetCountryCode(), isrc_stream);

			//5.テキスト要素を追加する（copyright_holder）
			this.access.AddTextElement("copyright_holder", isrc.GetCopyrightHolder(), isrc_stream);

			//6.テキスト要素を追加する（recording_year）
			this.access.AddTextElement("recording_year", isrc.GetRecordingYear(), isrc_stream);

			//7.テキスト要素を追加する（recording_number）
			this.access.AddTextElement("recording_number", isrc.GetRecordingNumber(), isrc_stream);
		}


		/// <summary>
		/// TextStStreamに対応するDbNodeを追加する
		/// </summary>
		/// <param name="textStStream">TextStStream</param>
		/// <param name="selectStreamCodingTypeNode">Select_stream_coding_typeノードに相当するDbNode</param>
		private void AddTextStStream(TextStStream textStStream, DbNode selectStreamCodingTypeNode)
		{
			// The same null guard applies, with the TextST message key.
			if (selectStreamCodingTypeNode == null)
			{
				throw new Exception(MessageResourceAccessor.GetMessage("AddTextStStreamError"));
			}
			//TextSt Stream
			DbNode node;
			// The ISRC is used unchecked, relying on the TextST branch of the validator.
			Isrc isrc = textStStream.GetIsrc();

			//1.要素を生成する（textST_stream）
			node = this.access.CreateElement("textST_stream");
			// character_code is written before the language code, both of which the validator has
			// required.
			DbNode textST_stream = this.access.AddElement(node, selectStreamCodingTypeNode);

			//2.テキスト要素を追加する（character_code）
			this.access.AddValueElement("character_code", textStStream.GetCharacterCode(), textST_stream);

			//3.テキスト要素を追加する（textST_language_code）
			this.access.AddTextElement("textST_language_code", textStStream.GetTextStLanguageCode(), textST_stream);

			//4.要素を追加する（ISRC）
			node = this.access.CreateElement("ISRC");
			DbNode isrc_stream = this.access.AddElement(node, textST_stream);

			//5.テキスト要素を追加する（country_code）
			this.access.AddTextElement("country_code", isrc.GetCountryCode(), isrc_stream);

			//5.テキスト要素を追加する（copyright_holder）
			this.access.AddTextElement("copyright_holder", isrc.GetCopyrightHolder(), isrc_stream);

			//6.テキスト要素を追加する（recording_year）
			this.access.AddTextElement("recording_year", isrc.GetRecordingYear(), isrc_stream);

			//7.テキスト要素を追加する（recording_number）
			this.access.AddTextElement("recording_number", isrc.GetRecordingNumber(), isrc_stream);
		}

		/// <summary>
		/// リストにExtensionDataオブジェクトを追加する。
		/// </summary>
		/// <param name="extensionData">ExtensionDataオブジェクト。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddExtensionData(ExtensionData extensionData, String fileName)
		{
			// 戻り値初期化（失敗）
			bool ret = false;

			// Unlike the other Add methods, this catch is empty, but ret is still false at that
			// point, so every exception becomes a false result.
			try
			{
				// 必須項目が null の場合：エラー終了
				if (extensionData.GetExtDataEntriesList() == null
					|| extensionData.GetdataBlockList() == null)
				{
					// Both lists must be non-null, but either may be empty. An empty entry list
					// writes a count of 0, and an empty data-block list writes one empty
					// data_block.
					return false;
				}

				DbNode loopExtDataEntriesNode, loopDataBlockNode, loopPaddingWordNode;

				//LOOP_Padding_Wordの検索
				loopPaddingWordNode = this.SearchNodeInClpi("Loop_padding_word_5", fileName);
				// The anchor Loop_padding_word_5 must exist. SearchNodeInClpi tries the table
				// first and then an XPath lookup on the FileName attribute.
				if (loopPaddingWordNode == null)
				{
					return false;
				}
				// 1.要素を生成する。（ExtensionData）
				DbNode node = this.access.CreateElement("ExtensionData");

				// ExtensionData is built detached and inserted only at the end. An entry that
				// fails its ID1/ID2 check returns false before insertion, so it leaves the
				// document unchanged. No existing-element check is made, so each successful call
				// adds another ExtensionData.
				if (node != null)
				{
					// 2.属性を生成する。（length）
					if (extensionData.IsLengthFlg())
					{
						// length and data_block_start_address are optional, each added only when
						// its flag is set, before the entry count.
						this.access.AddValueElement("length", extensionData.GetLength(), node);
					}

					// 3.属性を生成する。（data_block_start_address）
					if (extensionData.IsDataBlockStartAdressFlg())
					{
						// data_block_start_address is written as a child element, although the
						// step comment calls it an attribute.
						this.access.AddValueElement("data_block_start_address", extensionData.GetDataBlockStartAdress(), node);
					}

					// 4.テキスト要素を追加する。（number_of_ext_data_entries）
					this.access.AddValueElement("number_of_ext_data_entries", extensionData.GetExtDataEntriesList().Count, node);

					// 5.要素を生成する。（Loop_ext_data_entries）
					loopExtDataEntriesNode = this.access.AddTextElement("Loop_ext_data_entries", null, node);

					// 上で始めた Loop_ext_data_entries 要素の中で ext_data_entry 要素のループ
					foreach (ExtDataEntries extDataEntries in extensionData.GetExtDataEntriesList())
					{
						// 必須項目が null の場合：エラー終了
						if (!extDataEntries.IsId1Flg() || !extDataEntries.IsId2Flg())
						{
							// ID1 and ID2 are required for every entry. The first entry missing
							// either aborts the whole call.
							return false;
						}

						// 6.要素を生成する。（ext_data_entry）
						DbNode extDataEntry = this.access.AddTextElement("ext_data_entry", null, loopExtDataEntriesNode);

						// 7.テキスト要素を追加する。（ID1）
						this.access.AddValueElement("ID1", extDataEntries.GetId1(), extDataEntry);

						// 8.テキスト要素を追加する。（ID2）
						this.access.AddValueElement("ID2", extDataEntries.GetId2(), extDataEntry);

						// 9.属性を生成する。（ext_data_start_address）
						if (extDataEntries.IsExtDataStartAdressFlg())
						{
							// The start address and length of each entry are optional and
							// independent of each other.
							this.access.AddValueElement("ext_data_start_address", extDataEntries.GetExtDataStartAdress(), extDataEntry);
						}

						// 10.属性を生成する。（ext_data_length）
						if (extDataEntries.IsExtDataLengthFlg())
						{
							this.access.AddValueElement("ext_data_length", extDataEntries.GetExtDataLength(), extDataEntry);
						}

						// Loop_ext_data_entries要素の中の要素は loop ここまで
					}
                    
					// 11.長さ0指定オプションノードを生成する。（Loop_padding_word）
					this.access.AddTextElement("Loop_padding_word", null, node);

					// 12.要素を生成する。（Loop_data_block）
					loopDataBlockNode = this.access.AddTextElement("Loop_data_block", null, node);

					// 13.データブロックが無い場合：空のdata_blockを生成する
					if (extensionData.GetdataBlockList().Count == 0)
					{
						// 15.要素を生成する。（data_block）
						this.access.AddTextElement("data_block", null, loopDataBlockNode);
					}
					// 14.データブロック数だけループする
					else
					{
						// Each block is cast to DataBlock_ClipDescripter. A different element type
						// throws InvalidCastException, which the empty catch turns into false. A
						// rejected block returns false before ExtensionData is inserted, so it adds
						// nothing to the document.
						foreach (object dataBlock in extensionData.GetdataBlockList())
						{
							// AddDataBlockを呼び出してdata_block区間を作成する
							if (!this.AddDataBlock((DataBlock_ClipDescripter)dataBlock, loopDataBlockNode))
							{
								// AddDataBlock builds into the detached Loop_data_block, so a
								// rejected block only discards this unattached subtree.
								return false;
							}
						}
					}
					//CLPIのLOOP_Padding_Wordの前に挿入
					this.access.InsertElement(node, loopPaddingWordNode, true);
					// true is set only after the insert has succeeded.
					ret = true;
				}
			}
			catch
			{
			}
			return ret;
		}

		/// <summary>
		/// リストにDataBlockオブジェクトを追加する。
		/// </summary>
		/// <param name="dataBlock">DataBlockオブジェクト。</param>
		/// <param name="loopDatablockNode">Loop_data_blockノード。</param>
		/// <returns>true：追加成功　false：追加失敗。</returns>
		public bool AddDataBlock(DataBlock_ClipDescripter dataBlock, DbNode loopDatablockNode)
		{
			// 戻り値初期化（失敗）
			bool ret = false;
			try
			{
				// 必須項目判定
				if (dataBlock.GetHdmvLpcmDownMixCoefficientEntriesList() == null)
				{
					// Only the coefficient list is required. length is optional.
					return false;
				}

				// The data_block and HDMV_LPCM_down_mix_coefficient elements are created before
				// any entry is checked. When this is called from AddExtensionData, a later false
				// leaves them in the detached tree only.
				DbNode dataBlockNode = this.access.AddTextElement("data_block", null, loopDatablockNode);
				// Every data_block written here contains exactly one
				// HDMV_LPCM_down_mix_coefficient, which holds the optional length, the entry count
				// and the entry loop.
				DbNode hdmvLpcmDownMixCoefficientNode = this.access.AddTextElement("HDMV_LPCM_down_mix_coefficient", null, dataBlockNode);

				//　オプション項目判定
				if (dataBlock.IsLengthFlg())
				{
					// 属性を生成する。（length）
					this.access.AddValueElement("length", dataBlock.GetLength(), hdmvLpcmDownMixCoefficientNode);
				}

				// テキスト要素を追加する。（number_of_HDMV_LPCM_down_mix_coefficient_entries）
				this.access.AddValueElement("number_of_HDMV_LPCM_down_mix_coefficient_entries", dataBlock.GetHdmvLpcmDownMixCoefficientEntriesList().Count, hdmvLpcmDownMixCoefficientNode);


				// HDMV_LPCM_down_mix_coefficient要素をループ
				DbNode loophdmvLpcmDownMixCoefficientNode = this.access.AddTextElement("Loop_HDMV_LPCM_down_mix_coefficient", null, hdmvLpcmDownMixCoefficientNode);
				// foreach casts each item to HdmvLpcmDownMixCoefficient. A foreign type throws,
				// and the empty catch turns that into false.
				foreach (HdmvLpcmDownMixCoefficient hdmvLpcmDownMixCoefficientEntry in dataBlock.GetHdmvLpcmDownMixCoefficientEntriesList())
				{
					// 必須項目判定
					if (!hdmvLpcmDownMixCoefficientEntry.IsRefToStreamIndexFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh1ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh2ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh3ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh4ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh5ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh6ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh7ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh8ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh1ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh2ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh3ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh4ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh5ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh6ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh7ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsMixingPhaseForCh8ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh1ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh2ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh3ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh4ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh5ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh6ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh7ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh8ToLeftFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh1ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh2ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh3ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh4ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh5ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh6ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh7ToRightFlg()
						|| !hdmvLpcmDownMixCoefficientEntry.IsDownMixCoefficientForCh8ToRightFlg())
					{
						// Each entry needs 33 flags: the stream index, plus a mixing phase and a
						// coefficient for each of eight channels to left and to right (1 + 16 +
						// 16). One missing flag fails the whole data block.
						return false;
					}

					// 要素を生成する。（HDMV_LPCM_down_mix_coefficient_entries）
					DbNode hdmvLpcmDownMixCoefficientEntryNode = this.access.AddTextElement("HDMV_LPCM_down_mix_coefficient_entries", null, loophdmvLpcmDownMixCoefficientNode);

					// テキスト要素を追加する。（ref_to_stream_index）
					this.access.AddValueElement("ref_to_stream_index", hdmvLpcmDownMixCoefficientEntry.GetRefToStreamIndex(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch1_to_left）
					this.access.AddValueElement("mixing_phase_for_ch1_to_left", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh1ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch2_to_left）
					this.access.AddValueElement("mixing_phase_for_ch2_to_left", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh2ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch3_to_left）
					this.access.AddValueElement("mixing_phase_for_ch3_to_left", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh3ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch4_to_left）
					this.access.AddValueElement("mixing_phase_for_ch4_to_left", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh4ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch5_to_left）
					this.access.AddValueElement("mixing_phase_for_ch5_to_left", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh5ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch6_to_left）
					this.access.AddValueElement("mixing_phase_for_ch6_to_left", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh6ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch7_to_left）
					this.access.AddValueElement("mixing_phase_for_ch7_to_left", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh7ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch8_to_left）
					this.access.AddValueElement("mixing_phase_for_ch8_to_left", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh8ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch1_to_right）
					this.access.AddValueElement("mixing_phase_for_ch1_to_right", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh1ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch2_to_right）
					this.access.AddValueElement("mixing_phase_for_ch2_to_right", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh2ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch3_to_right）
					this.access.AddValueElement("mixing_phase_for_ch3_to_right", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh3ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch4_to_right）
					this.access.AddValueElement("mixing_phase_for_ch4_to_right", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh4ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch5_to_right）
					this.access.AddValueElement("mixing_phase_for_ch5_to_right", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh5ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch6_to_right）
					this.access.AddValueElement("mixing_phase_for_ch6_to_right", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh6ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch7_to_right）
					this.access.AddValueElement("mixing_phase_for_ch7_to_right", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh7ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（mixing_phase_for_ch8_to_right）
					this.access.AddValueElement("mixing_phase_for_ch8_to_right", hdmvLpcmDownMixCoefficientEntry.GetMixingPhaseForCh8ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch1_to_left）
					this.access.AddValueElement("down_mix_coefficient_for_ch1_to_left", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh1ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch2_to_left）
					this.access.AddValueElement("down_mix_coefficient_for_ch2_to_left", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh2ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch3_to_left）
					this.access.AddValueElement("down_mix_coefficient_for_ch3_to_left", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh3ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch4_to_left）
					this.access.AddValueElement("down_mix_coefficient_for_ch4_to_left", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh4ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch5_to_left）
					this.access.AddValueElement("down_mix_coefficient_for_ch5_to_left", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh5ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch6_to_left）
					this.access.AddValueElement("down_mix_coefficient_for_ch6_to_left", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh6ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch7_to_left）
					this.access.AddValueElement("down_mix_coefficient_for_ch7_to_left", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh7ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch8_to_left）
					this.access.AddValueElement("down_mix_coefficient_for_ch8_to_left", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh8ToLeft(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch1_to_right）
					this.access.AddValueElement("down_mix_coefficient_for_ch1_to_right", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh1ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch2_to_right）
					this.access.AddValueElement("down_mix_coefficient_for_ch2_to_right", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh2ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch3_to_right）
					this.access.AddValueElement("down_mix_coefficient_for_ch3_to_right", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh3ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch4_to_right）
					this.access.AddValueElement("down_mix_coefficient_for_ch4_to_right", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh4ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch5_to_right）
					this.access.AddValueElement("down_mix_coefficient_for_ch5_to_right", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh5ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch6_to_right）
					this.access.AddValueElement("down_mix_coefficient_for_ch6_to_right", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh6ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch7_to_right）
					this.access.AddValueElement("down_mix_coefficient_for_ch7_to_right", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh7ToRight(), hdmvLpcmDownMixCoefficientEntryNode);

					// テキスト要素を追加する。（down_mix_coefficient_for_ch8_to_right）
					this.access.AddValueElement("down_mix_coefficient_for_ch8_to_right", hdmvLpcmDownMixCoefficientEntry.GetDownMixCoefficientForCh8ToRight(), hdmvLpcmDownMixCoefficientEntryNode);
				}
				// Reached after all entries have been written, or at once for an empty list, which
				// writes a count of 0 and an empty loop.
				ret = true;
			}
			catch
			{
			}
			// The catch above is empty, so an exception leaves ret at its initial false.
			return ret;
		}


		/// <summary>
		/// CLIPDescriptorFile以下の<code>fileName</code>に対応するCLPIノードから
		/// <code>elemName</code>要素を含有する<code>DbNode</code>を取得する。
		/// </summary>
		/// <param name="elemName">CLPIノード以下の子ノードの中で探し出したい要素名。</param>
		/// <param name="fileName">CLPIのファイル名。</param>
		/// <returns>elemName要素を含有する<code>DbNode</code>オブジェクト（存在しない場合はnull）。</returns>
		private DbNode SearchNodeInClpi(string elemName, String fileName)
		{
			DbNode ret = null;

			DbNode clpi = null;

			// DbNodeを格納したハッシュテーブルからDbNodeを取得（ファイル名がキー）
			clpi = (DbNode)m_nodeTable[fileName];
			// The table is tried first. The XPath below runs only for a file name with no table
			// entry.
			if (clpi == null)
			{
				// 該当する要素が見つからなかったのでxpathで検索
				string xpath = "/*[local-name() = 'CLIPDescriptorFile']/*[local-name() = 'CLPI'][@FileName=" + ToXPathLiteral(fileName) + "]";
				// The XPath selects a CLPI child of the root whose FileName attribute equals the
				// name. local-name() makes the match independent of any namespace prefix on those
				// elements.
				clpi = this.access.SearchElementByXpath(xpath, null);
			}

			//データの取得ができた場合
			if (clpi != null)
			{
				//2.指定のノードを除く子ノードの中で指定されたノード名と一致するノードのリストを取得
				DbNode searchNode = this.access.SearchElementByXpath(elemName, clpi);

				if (searchNode != null)
				{
					//3.ノードを返却する
					ret = searchNode;
				}
			}
			// null means either the CLPI or the requested element was not found. Every caller
			// treats that as failure.
			return ret;
		}

		/// <summary>
		/// 文字列をXPathの文字列リテラルに変換する。
		/// </summary>
		/// <param name="value">変換する文字列。</param>
		/// <returns>XPathの文字列リテラル。</returns>
		private static string ToXPathLiteral(string value)
		{
			// XPath 1.0 string literals have no escape sequence, so the quote character is chosen
			// to suit the value.
			if (value == null)
			{
				// A null value becomes the empty literal, which matches only an empty FileName
				// attribute.
				return "''";
			}
			if (value.IndexOf('\'') < 0)
			{
				// With no apostrophe, single quotes are used: abc becomes 'abc'.
				return "'" + value + "'";
			}
			if (value.IndexOf('"') < 0)
			{
				// With an apostrophe but no double quote, double quotes are used: it's becomes
				// "it's".
				return "\"" + value + "\"";
			}
			// When both quote kinds appear, the value is split at each apostrophe and joined with
			// concat. For a'b"c the result is concat('a',"'",'b"c'), which XPath evaluates back to
			// the original string.
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		#endregion
	}
}
