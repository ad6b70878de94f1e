/*
 * Reads the graphics and media sections of a project XML stream into database objects and hands
 * each finished object to m_dataSetAccessor. Each media reader (IG, TextST, StillImage, Sound,
 * Font) first checks that the reader is on its own element and takes the ID and other attributes.
 * It then walks the children: the matching analyze table gets the first try, a few element names
 * get dedicated handling, and anything else is skipped. After the children are read, stored file
 * paths go through ConvertPath and ConvertDateTime is applied before the object is stored.
 * ReadPGIGTextSTBlock calls a fixed sequence of block readers, and each block reader loops over
 * its repeated child elements, passing each one to a per-item reader.
 */
using System;
using System.Xml;
using System.Collections;

using QuareTor.Resource;
using QuareTor.Common.Error;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
	/// <summary>
	/// Xmlファイルからのデータ読込みをおこなう
	/// </summary>
	public partial class ProjectReader
	{
		/// <summary>
		/// IGブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadIG(SafeXmlTextReader reader)
		{
			// MoveToContent first skips whitespace and comments. If the node is not an IG element,
			// the method returns without consuming anything, so the caller can try another reader
			// at the same position.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "IG"))
			{
				return;
			}

			// These defaults apply when an attribute is absent: an IG with no ID keeps -1, while
			// ID="42" gives 42. XmlConvert throws on text that is not a valid number or boolean,
			// and that exception propagates out of this method.
			long tId = -1;
			DbEncodeType tEncodeType = DbEncodeType.Unknown;
			bool tUpdate = false;

			//tId＝IDの値
			if (reader.MoveToAttribute("ID"))
				tId = XmlConvert.ToInt64(reader.Value);

			//EncodeType＝EncodeTypeの値
			if (reader.MoveToAttribute("EncodeType"))
				tEncodeType = (DbEncodeType)XmlConvert.ToInt32(reader.Value);

			//tUpdate＝アップデートフラグ
			if (reader.MoveToAttribute("UpdateFlag"))
				tUpdate = XmlConvert.ToBoolean(reader.Value);

			// The object is created after all attributes are parsed, so the id and update flag are
			// already set before any child handler fills it.
			DbInteractiveGraphics tElement = new DbInteractiveGraphics();
			tElement.SetId(tId);
			tElement.SetIsUpdate(tUpdate);

			// MoveToAttribute left the reader on an attribute node. Returning to the owning
			// element lets ReadStartElement consume the IG start tag.
			reader.MoveToElement();

			reader.ReadStartElement("IG");

			// The loop runs until the IG end tag. Every path through the body must move the reader
			// forward: a handler that returns true must leave the reader past its element, and
			// anything else goes through Skip. Otherwise MoveToContent would return the same node
			// forever.
			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				// The analyze table is consulted first, so a name it handles never reaches the
				// ISRC, EpochIDList or BackColorInfo branches below.
				if (reader.NodeType == XmlNodeType.Element)
				{
					//解析テーブルにIGにより提供される解析可能な要素があれば追加読込みを行なう
					if (IGAnalyzeTable.Analyze(reader, tElement))
						continue;

					if (String.Equals(reader.Name, "ISRC"))
					{
						//ISRC解析
						if(reader.IsEmptyElement)
						{
							// An empty <ISRC/> has no separate end tag, so the
							// ReadStartElement/ReadEndElement pair below cannot be used. Skip
							// consumes it, and no ISRC is attached to the element.
							reader.Skip();
							continue;
						}

						DbIsrc tIsrc = new DbIsrc();
						reader.ReadStartElement("ISRC");

						// ISRCAnalyzeTable fills tIsrc from the ISRC children. Reading has to stop
						// at the ISRC end tag, because the next line consumes exactly that tag.
						InternalReadContent(reader, "ISRC", ISRCAnalyzeTable, tIsrc);
						
						reader.ReadEndElement();

						//取得したISRCデータをIGデータに設定する
						tElement.SetIsrc(tIsrc);

						continue;
					}

					//EpochIDListはDbPageのCとよく似た方法で読み込み
					if (String.Equals(reader.Name, "EpochIDList"))
					{
						// InternalReadIDList collects the EpochIDRef values into the list. The
						// foreach unboxes each entry as long, so an entry of any other boxed type
						// would throw InvalidCastException. Ids are added in the order they appear
						// in the document.
						ArrayList tArray = new ArrayList();
						InternalReadIDList(reader, "EpochIDList", "EpochIDRef", tArray);

						foreach (long tEpochIdRef in tArray)
						{
							tElement.AddEpochIdList(tEpochIdRef);
						}
						continue;
					}

					if (String.Equals(reader.Name, "BackColorInfo"))
					{
						DbBackColorInfo tBackColorInfo = new DbBackColorInfo();

						// ReadBackColorInfo must leave the reader past the BackColorInfo element,
						// because the loop continues without calling Skip.
						ReadBackColorInfo(reader, tBackColorInfo);

						tElement.SetBackColorInfo(tBackColorInfo);
						continue;
					}

					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			//いったん格納したIGイメージファイルのパスを変換します
			//パスの変換はこの時点で格納したデータを変換します。
			if (null != tElement.GetFilePath())
				tElement.SetFilePath(ConvertPath(tElement.GetFilePath()));

			//IGmultiItemファイルのパスを変換します(InGroup)
			if (null != tElement.GetMuiFile())
				tElement.SetMuiFile(ConvertPath(tElement.GetMuiFile()));

			// Path conversion runs only after the loop, because FilePath or MuiFile may have been
			// set by any child handler; a null path is left null. ConvertDateTime is likewise
			// applied to the fully populated object.
			ConvertDateTime(tElement);

			//ブロックの読込みが成功したのでデータベースにデータを格納する
			m_dataSetAccessor.SetDbInteractiveGraphics(tElement);

			// The object is stored before the closing IG tag is consumed. ReadEndElement throws
			// XmlException if the reader is not on that end tag.
			reader.ReadEndElement();
		}

		/// <summary>
		/// TextSTブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadTextST(SafeXmlTextReader reader)
		{
			// The same guard, attribute defaults and child dispatch are used here as for IG. The
			// result is a DbTextSubtitle, and its own analyze table takes the first try at each
			// child.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "TextST"))
			{
				return;
			}

			long tId = -1;
			DbEncodeType tEncodeType = DbEncodeType.Unknown;
			bool tUpdate = false;

			//tId＝IDの値
			if (reader.MoveToAttribute("ID"))
				tId = XmlConvert.ToInt64(reader.Value);

			//EncodeType＝EncodeTypeの値
			if (reader.MoveToAttribute("EncodeType"))
				tEncodeType = (DbEncodeType)XmlConvert.ToInt32(reader.Value);

			//tUpdate＝アップデートフラグ
			if (reader.MoveToAttribute("UpdateFlag"))
				tUpdate = XmlConvert.ToBoolean(reader.Value);

			DbTextSubtitle tElement = new DbTextSubtitle();
			tElement.SetId(tId);
			tElement.SetIsUpdate(tUpdate);

			reader.MoveToElement();

			// MoveToElement above is again needed because the last attribute read left the reader
			// on an attribute node.
			reader.ReadStartElement("TextST");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					//解析テーブルにTextSTにより提供される解析可能な要素があれば追加読込みを行なう
					if (TextSTAnalyzeTable.Analyze(reader, tElement))
						continue;

					if (String.Equals(reader.Name, "ISRC"))
					{
						//ISRC解析
						if(reader.IsEmptyElement)
						{
							reader.Skip();
							continue;
						}

						DbIsrc tIsrc = new DbIsrc();
						reader.ReadStartElement("ISRC");

						// ISRC children are parsed with the same ISRCAnalyzeTable as in IG blocks,
						// so both element types get identical ISRC handling.
						InternalReadContent(reader, "ISRC", ISRCAnalyzeTable, tIsrc);
						
						reader.ReadEndElement();

						//取得したISRCデータをTextSTデータに設定する
						tElement.SetIsrc(tIsrc);

						continue;
					}

					//DialogPresentationIDListを読み込む
					if (String.Equals(reader.Name, "DialogPresentationIDList"))
					{
						ArrayList tArray = new ArrayList();
						// DialogPresentationIDRef values are unboxed as long in document order. A
						// non-long entry would throw InvalidCastException.
						InternalReadIDList(reader, "DialogPresentationIDList", "DialogPresentationIDRef", tArray);

						foreach (long tDialogPresentationRef in tArray)
						{
							tElement.AddDialogPresentationIdList(tDialogPresentationRef);
						}
						continue;
					}

					if (String.Equals(reader.Name, "BackColorInfo"))
					{
						DbBackColorInfo tBackColorInfo = new DbBackColorInfo();

						// ReadBackColorInfo is expected to consume the whole BackColorInfo element
						// before the loop continues.
						ReadBackColorInfo(reader, tBackColorInfo);

						tElement.SetBackColorInfo(tBackColorInfo);
						continue;
					}

					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			//いったん格納したテキストファイルのパスを変換します
			//パスの変換はこの時点で格納したデータを変換します。
			if (null != tElement.GetFilePath())
				tElement.SetFilePath(ConvertPath(tElement.GetFilePath()));

			//IGmultiItemファイルのパスを変換します(TextInGroup)
			if (null != tElement.GetMuiFile())
				tElement.SetMuiFile(ConvertPath(tElement.GetMuiFile()));

			// Both paths were converted only after every child was read. Dates are converted last,
			// just before the object is stored.
			ConvertDateTime(tElement);

			//ブロックの読込みが成功したのでデータベースにデータを格納する
			m_dataSetAccessor.SetDbTextSubtitle(tElement);

			// This consumes the TextST end tag that ended the loop.
			reader.ReadEndElement();
		}

		/// <summary>
		/// StillImageブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadStillImage(SafeXmlTextReader reader)
		{
			// This reader parses no UpdateFlag attribute; only ID and EncodeType are read.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "StillImage"))
			{
				return;
			}

			long tId = -1;
			DbEncodeType tEncodeType = DbEncodeType.Unknown;

			//tId＝IDの値
			if (reader.MoveToAttribute("ID"))
				tId = XmlConvert.ToInt64(reader.Value);

			//EncodeType＝EncodeTypeの値
			if (reader.MoveToAttribute("EncodeType"))
				tEncodeType = (DbEncodeType)XmlConvert.ToInt32(reader.Value);

			DbStillImage tElement = null;

			// The encode type selects the concrete subclass, so an EncodeType attribute whose
			// integer equals Still_TIFF creates a DbTiff. A missing attribute leaves Unknown,
			// which falls to the default case.
			switch (tEncodeType)
			{
				case DbEncodeType.Still_PNG:
					tElement = new DbPng();
					break;

				case DbEncodeType.Still_TIFF:
					tElement = new DbTiff();
					break;

				case DbEncodeType.Still_ODSImage:
					tElement = new DbOds();
					break;

				default:
					//未対応のEncodeTypeならStillImageをスキップする
					reader.MoveToElement();
					// For an unsupported type the reader is returned to the element, and Skip then
					// drops the whole StillImage subtree, including its children. Nothing is
					// stored for it.
					reader.Skip();
					return;
			}

			tElement.SetId(tId);
			// Only the id is set before the children are read; the rest comes from the analyze
			// table and OdsInfo.
			reader.MoveToElement();

			reader.ReadStartElement("StillImage");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					//解析テーブルにStillImageにより提供される解析可能な要素があれば追加読込みを行なう
					if (StillImageAnalyzeTable.Analyze(reader, tElement))
						continue;

					// The encode-type check guards the downcast below. For a PNG or TIFF image, an
					// OdsInfo child is not handled here and falls through to Skip.
					if (String.Equals(reader.Name, "OdsInfo") &&
						(tElement.GetDbEncodeType() == DbEncodeType.Still_ODSImage))
					{
						//OdsInfoなら追加でODS関連エレメントを読み込む
						//ダウンキャストを行なって渡す。
						DbOds tOdsStillImage = (DbOds)tElement;

						// ReadOdsInfo writes DataOffset, DataLength and OrigImageId directly into
						// the same object that is stored later.
						ReadOdsInfo(reader, tOdsStillImage);

						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			//いったん格納したImageファイルのパスを変換します
			//パスの変換はこの時点で格納したデータを変換します。
			if (null != tElement.GetFilePath())
				tElement.SetFilePath(ConvertPath(tElement.GetFilePath()));

			// Still images have no MuiFile, so only FilePath is converted before the dates.
			ConvertDateTime(tElement);

			//ブロックの読込みが成功したのでデータベースにデータを格納する
			m_dataSetAccessor.SetDbStillImage(tElement);

			reader.ReadEndElement();
		}

		/// <summary>
		/// OdsInfo用にStillImageの追加読込みを行なう
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		/// <param name="stillImage">StillImageデータ</param>
		protected void ReadOdsInfo(SafeXmlTextReader reader, DbOds stillImage)
		{
			// The name check lets ReadOdsInfo be called safely even if the reader is not on
			// OdsInfo; in that case nothing is consumed.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "OdsInfo"))
			{
				return;
			}

			// An empty <OdsInfo/> has no end tag for ReadEndElement, so Skip consumes it and the
			// offsets keep whatever values they already had.
			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("OdsInfo");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "DataOffset"))
					{
						// DataOffset and DataLength are parsed as unsigned 64-bit values: "1024"
						// gives 1024, while a negative text such as "-1" makes XmlConvert throw
						// OverflowException.
						stillImage.SetDataOffset(XmlConvert.ToUInt64(InternalReadElementString(reader)));
						continue;
					}
					if (String.Equals(reader.Name, "DataLength"))
					{
						stillImage.SetDataLength(XmlConvert.ToUInt64(InternalReadElementString(reader)));
						continue;
					}
					if (String.Equals(reader.Name, "OrigImageID"))
					{
						// OrigImageID, by contrast, is signed, so a negative id is accepted.
						stillImage.SetOrigImageId(XmlConvert.ToInt64(InternalReadElementString(reader)));
						continue;
					}

					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}
			
			// This consumes the OdsInfo end tag, leaving the StillImage loop on the next sibling.
			reader.ReadEndElement();
		}

		/// <summary>
		/// Soundブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadSound(SafeXmlTextReader reader)
		{
			// Sound follows the same attribute pattern but also reads a SoundID attribute.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "Sound"))
			{
				return;
			}

			long tId = -1;
			// SoundID defaults to 0 when the attribute is absent. It is parsed as unsigned 32-bit,
			// so "-1" throws OverflowException.
			uint tSoundId = 0;
			DbEncodeType tEncodeType = DbEncodeType.Unknown;
			bool tUpdate = false;

			//tId＝IDの値
			if (reader.MoveToAttribute("ID"))
				tId = XmlConvert.ToInt64(reader.Value);

			//tSoundId＝SoundIDの値
			if (reader.MoveToAttribute("SoundID"))
				tSoundId = XmlConvert.ToUInt32(reader.Value);

			//EncodeType＝EncodeTypeの値
			if (reader.MoveToAttribute("EncodeType"))
				tEncodeType = (DbEncodeType)XmlConvert.ToInt32(reader.Value);

			//tUpdate＝アップデートフラグ
			if (reader.MoveToAttribute("UpdateFlag"))
				tUpdate = XmlConvert.ToBoolean(reader.Value);

			// The encode type is passed to the DbSound constructor, and the other attribute values
			// are set before any child is read.
			DbSound tElement = new DbSound(tEncodeType);
			tElement.SetId(tId);
			tElement.SetSoundId(tSoundId);
			tElement.SetIsUpdate(tUpdate);

			reader.MoveToElement();

			reader.ReadStartElement("Sound");

			// Every child is either handled by SoundAnalyzeTable, which must move the reader past
			// it, or skipped.
			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					//解析テーブルにSoundにより提供される解析可能な要素があれば追加読込みを行なう
					if (SoundAnalyzeTable.Analyze(reader, tElement))
						continue;

					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			//いったん格納したサウンドファイルのパスを変換します
			//パスの変換はこの時点で格納したデータを変換します。
			if (null != tElement.GetFilePath())
				tElement.SetFilePath(ConvertPath(tElement.GetFilePath()));

			// FilePath was converted above only when it was non-null, and dates are converted
			// last, just before storing.
			ConvertDateTime(tElement);

			//ブロックの読込みが成功したのでデータベースにデータを格納する
			m_dataSetAccessor.SetDbSound(tElement);

			// This consumes the Sound end tag.
			reader.ReadEndElement();
		}

		/// <summary>
		/// Fontブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadFont(SafeXmlTextReader reader)
		{
			// Font uses only its analyze table for children. It has no ISRC, ID list or background
			// color handling.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "Font"))
			{
				return;
			}

			long tId = -1;
			DbEncodeType tEncodeType = DbEncodeType.Unknown;
			bool tUpdate = false;

			//tId＝IDの値
			if (reader.MoveToAttribute("ID"))
				tId = XmlConvert.ToInt64(reader.Value);

			//EncodeType＝EncodeTypeの値
			if (reader.MoveToAttribute("EncodeType"))
				tEncodeType = (DbEncodeType)XmlConvert.ToInt32(reader.Value);

			//tUpdate＝アップデートフラグ
			if (reader.MoveToAttribute("UpdateFlag"))
				tUpdate = XmlConvert.ToBoolean(reader.Value);

			// Id and update flag are set before the children are read, as for IG and TextST.
			DbFont tElement = new DbFont();
			tElement.SetId(tId);
			tElement.SetIsUpdate(tUpdate);

			reader.MoveToElement();

			reader.ReadStartElement("Font");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					//解析テーブルにFontにより提供される解析可能な要素があれば追加読込みを行なう
					if (FontAnalyzeTable.Analyze(reader, tElement))
						continue;

					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}
			//いったん格納したフォントファイルのパスを変換します
			//パスの変換はこの時点で格納したデータを変換します。
			if (null != tElement.GetFilePath())
				tElement.SetFilePath(ConvertPath(tElement.GetFilePath()));

			// Dates are converted after the path, on the fully read font, just before it is
			// stored.
			ConvertDateTime(tElement);

			//ブロックの読込みが成功したのでデータベースにデータを格納する
			m_dataSetAccessor.SetDbFont(tElement);

			// This consumes the Font end tag after the font has been stored.
			reader.ReadEndElement();
		}

		/// <summary>
		/// PGIGTextSTBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadPGIGTextSTBlock(SafeXmlTextReader reader)
		{
			// This is the container for every IG, PG and TextST sub-block. The guard returns
			// without consuming anything when the current element has another name.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "PGIGTextST_Block"))
			{
				return;
			}

			// An empty <PGIGTextST_Block/> holds no sub-blocks, and Skip is required because it
			// has no end tag for ReadEndElement.
			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("PGIGTextST_Block");

			// The sub-blocks are read strictly in this order. Each reader returns without
			// consuming anything if its block is missing, so absent blocks are tolerated. A block
			// that appears out of this order is read by none of them, and ReadEndElement at the
			// end then meets it instead of the end tag and throws.
			ReadIGEpochBlock(reader);
			ReadPGEpochBlock(reader);

			ReadIGDisplaySetBlock(reader);
			ReadPGDisplaySetBlock(reader);

			ReadIGPageBlock(reader);
			ReadPGPageBlock(reader);

			ReadEffectSequenceBlock(reader);
			ReadWindowBlock(reader);
			ReadEffectBlock(reader);
			ReadCompositionBlock(reader);

			ReadIGPGPaletteBlock(reader);
			ReadTextSTPaletteBlock(reader);

			ReadBOGBlock(reader);
			ReadButtonBlock(reader);

			ReadDialogStyleBlock(reader);
			ReadRegionStyleBlock(reader);
			ReadUserControlStyleBlock(reader);

			ReadDialogPresentationBlock(reader);
			ReadDialogRegionBlock(reader);

			ReadRegionSubtitleBlock(reader);

			// This is reached only after every sub-block reader has had its turn; the reader must
			// now be on the PGIGTextST_Block end tag.
			reader.ReadEndElement();
		}

		/// <summary>
		/// IGEpochBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadIGEpochBlock(SafeXmlTextReader reader)
		{
			// Each _Block reader below uses the same pattern: check the element name, skip an
			// empty element, loop over the children and hand each matching child to its per-item
			// reader, skip everything else, then consume the end tag.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "IGEpoch_Block"))
			{
				return;
			}

			// An empty block element has no end tag, so ReadStartElement followed by
			// ReadEndElement would fail on it. Skip consumes it instead.
			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("IGEpoch_Block");

			// The loop relies on ReadIGEpoch to move past each IGEpoch element, because after that
			// call the loop continues without Skip.
			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					//IGEpochはそのまま読めばいいよね

					if (String.Equals(reader.Name, "IGEpoch"))
					{
						ReadIGEpoch(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// PGEpochBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadPGEpochBlock(SafeXmlTextReader reader)
		{
			// This holds the repeated PGEpoch elements; any other child is skipped.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "PGEpoch_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("PGEpoch_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "PGEpoch"))
					{
						// ReadPGEpoch must consume the whole PGEpoch element before the loop
						// checks the next node.
						ReadPGEpoch(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// IGDisplaySetBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadIGDisplaySetBlock(SafeXmlTextReader reader)
		{
			// Reads each IGDisplaySet child in document order.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "IGDisplaySet_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("IGDisplaySet_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "IGDisplaySet"))
					{
						ReadIGDisplaySet(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// PGDisplaySetBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadPGDisplaySetBlock(SafeXmlTextReader reader)
		{
			// Reads each PGDisplaySet child in document order.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "PGDisplaySet_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("PGDisplaySet_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "PGDisplaySet"))
					{
						ReadPGDisplaySet(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// IGPageBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadIGPageBlock(SafeXmlTextReader reader)
		{
			// IGPage children are passed one by one to ReadIGPage.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "IGPage_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("IGPage_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "IGPage"))
					{
						ReadIGPage(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// PGPageBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadPGPageBlock(SafeXmlTextReader reader)
		{
			// PGPage children are passed one by one to ReadPGPage.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "PGPage_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("PGPage_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "PGPage"))
					{
						ReadPGPage(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// EffectSequenceBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadEffectSequenceBlock(SafeXmlTextReader reader)
		{
			// The block element name is EffectSequence_Block, but each child element is named
			// EffectSeq.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "EffectSequence_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("EffectSequence_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "EffectSeq"))
					{
						ReadEffectSeq(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// WindowBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadWindowBlock(SafeXmlTextReader reader)
		{
			// Window children are read by ReadWindow, and any other child is skipped.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "Window_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("Window_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "Window"))
					{
						ReadWindow(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// EffectBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadEffectBlock(SafeXmlTextReader reader)
		{
			// Effect children are read by ReadEffect, and any other child is skipped.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "Effect_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("Effect_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "Effect"))
					{
						ReadEffect(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// CompositionBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadCompositionBlock(SafeXmlTextReader reader)
		{
			// Composition children are read by ReadComposition, and any other child is skipped.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "Composition_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("Composition_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "Composition"))
					{
						ReadComposition(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// IGPGPaletteBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadIGPGPaletteBlock(SafeXmlTextReader reader)
		{
			// This reads the palettes shared by IG and PG; TextST palettes have their own block,
			// which comes next in the sequence.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "IGPGPalette_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("IGPGPalette_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "IGPGPalette"))
					{
						ReadIGPGPalette(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// TextSTPaletteBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadTextSTPaletteBlock(SafeXmlTextReader reader)
		{
			// TextSTPalette children are read one by one by ReadTextSTPalette.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "TextSTPalette_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("TextSTPalette_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "TextSTPalette"))
					{
						ReadTextSTPalette(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// BOGBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadBOGBlock(SafeXmlTextReader reader)
		{
			// BOG children are read one by one by ReadBOG. This block precedes Button_Block in the
			// container sequence.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "BOG_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("BOG_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "BOG"))
					{
						ReadBOG(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// ButtonBlockブロックを読み込む
		/// </summary>
		/// <param name="reader">xml解析リーダ</param>
		protected void ReadButtonBlock(SafeXmlTextReader reader)
		{
			// Button children are read one by one by ReadButton. The end tag is consumed at the
			// end so the container can continue with the dialog style blocks.
			if (reader.MoveToContent() != XmlNodeType.Element ||
				!String.Equals(reader.Name, "Button_Block"))
			{
				return;
			}

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("Button_Block");

			while (reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Equals(reader.Name, "Button"))
					{
						ReadButton(reader);
						continue;
					}
					//解析可能な要素が見つからなかった場合Elementをスキップする
					reader.Skip();
				}
				else
				{
					//解析可能な要素ではない可能性があればスキップする
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}
	}
}
