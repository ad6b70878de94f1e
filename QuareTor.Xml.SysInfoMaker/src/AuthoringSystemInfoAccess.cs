/*
 * Reads and writes the system settings section of an authoring XML document held by a
 * BdAuthoringAccessXml, converting between elements under system_Info and settings objects:
 * DbSystemInfo plus its MUX, DL, Simulator, safety area and extension list blocks. Reads walk a
 * block's children by name and fill a fresh object. Writes clear a block's children, describe its
 * flat elements in a DbElementInfoList indexed by a per-block enum, pass that list to
 * XmlBasicAccess.AddNodeTree, and then add repeated child items one by one. A block element must
 * already exist before it can be written; the constructor and RemoveSystemInfo make sure it does.
 */
using System;
using System.Collections;
using QuareTor.Xml;

namespace QuareTor.Xml.SysInfoMaker
{
	/// <summary>
	/// 編集システム情報を操作するクラスです。
	/// </summary>
	public class AuthoringSystemInfoAccess
	{
		#region 列挙型

		/// <summary>
		/// システム情報エレメントのパス番号
		/// </summary>
		protected enum SystemInfoId : byte
		{
			/// <summary>
			/// INI情報: カルチャ
			/// </summary>
			Culture,
			/// <summary>
			/// INI情報: ファイルパス
			/// </summary>
			UserInfomationFilePath,
			/// <summary>
			/// システム情報: MUX_Block
			/// </summary>
			MUX_Block,
			/// <summary>
			/// システム情報: DL_Block
			/// </summary>
			DL_Block,
			/// <summary>
			/// システム情報: Simulator_Block
			/// </summary>
			Simulator_Block,
			/// <summary>
			/// システム情報: SafetyAreaData
			/// </summary>
			Safety_Area,
			/// <summary>
			/// システム情報: AutoBackup_Interval
			/// </summary>
			AutoBackup_Interval,
			/// <summary>
			/// システム情報: IsLogging
			/// </summary>
			IsLogging,
			/// <summary>
			/// システム情報: LogFilePath
			/// </summary>
			LogFilePath,
			/// <summary>
			/// システム情報: NumBackupPrjOpened
			/// </summary>
			NumBackupPrjOpened,
			/// <summary>
			/// システム情報: ProjectBackupPath
			/// </summary>
			ProjectBackupPath,
			/// <summary>
			/// システム情報: NumberingPageIDType → 廃止
			/// </summary>
			NumberingPageIDType,
			/// <summary>
			/// システム情報: NumberingType
			/// </summary>
			NumberingType,
			/// <summary>
			/// システム情報: ExtentionList
			/// </summary>
			EextentionList,
			/// <summary>
			/// システム情報: APIntervalPGAutoEncode
			/// </summary>
			APIntervalPGAutoEncode,
			/// <summary>
			/// システム情報: エレメント数
			/// </summary>
			SYSTEM_ELEMENT_NUM
		};

		/// <summary>
		/// MUXブロック情報のエレメントパス番号
		/// </summary>
		protected enum MUXBlockInfoId : byte
		{
			/// <summary>
			/// MUX_PC
			/// </summary>
			MUX_PC_Loop,
			/// <summary>
			/// Network_IOSize
			/// </summary>
			Network_IOSize,
			/// <summary>
			/// Local_IOSize
			/// </summary>
			Local_IOSize,
			/// <summary>
			/// MUXブロック情報: エレメント数
			/// </summary>
			MUXBLOCK_ELEMENT_NUM
		};

		/// <summary>
		/// DLブロック情報のエレメントパス番号
		/// </summary>
		protected enum DLBlockInfoId : byte
		{
			/// <summary>
			/// DL_PC
			/// </summary>
			DL_PC_Loop,
			/// <summary>
			/// DLブロック情報:エレメント数
			/// </summary>
			DLBLOCK_ELEMENT_NUM
		};

		/// <summary>
		/// SimulatorブロックのエレメントパスのNo.
		/// </summary>
		protected enum SimulatorBlockInfoId : byte
		{
			/// <summary>
			/// InstallFolder
			/// </summary>
			InstallFolder,
			/// <summary>
			/// Parameter
			/// </summary>
			Parameter,
			/// <summary>
			/// PSRs
			/// </summary>
			PSRs,
			/// <summary>
			/// IsSaveSimulatorData
			/// </summary>
			IsSaveSimulatorData,
			/// <summary>
			/// SimulatorエレメントPath
			/// </summary>
			SIMULATOR_BLOCK_ELEMENT_NUM
		};

		/// <summary>
		/// 安全領域情報のエレメントパスのNo.
		/// </summary>
		protected enum SafetyAreaInfoId : byte
		{
			/// <summary>
			/// Title_Area
			/// </summary>
			Title_Area,
			/// <summary>
			/// Action_Area
			/// </summary>
			Action_Area,
			/// <summary>
			/// SafetyAreaエレメントPath
			/// </summary>
			SAFETYAREA_ELEMENT_NUM
		};
		/// <summary>
		/// 拡張エレメント情報のエレメントパスのNo.
		/// </summary>
		protected enum EextentionListBlockInfoId : byte
		{
			/// <summary>
			/// CodingType_Loop
			/// </summary>
			CodingType_Loop,
			/// <summary>
			/// 拡張子権限リスト情報のエレメントパス
			/// </summary>
			EextentionListBLOCK_ELEMENT_NUM
		};

		#endregion

		#region メンバーフィールド

		/// <summary>
		/// XMLファイルアクセスクラス
		/// </summary>
		protected BdAuthoringAccessXml	access;

		/// <summary>
		/// システム情報のエレメントパス
		/// </summary>
		protected const string SystemInfoElementPath = "system_Info";

		/// <summary>
		/// MUXブロック情報のエレメントパス
		/// </summary>
		protected const string	MUXBlockElementPath = "system_Info/MUX_Block";

		/// <summary>
		/// DLブロック情報のエレメントパス
		/// </summary>
		protected const string	DLBlockElementPath = "system_Info/DL_Block";

		/// <summary>
		/// Simulatorブロック情報のエレメントパス
		/// </summary>
		protected const string SimulatorBlockElementPath = "system_Info/Simulator_Block";

		/// <summary>
		/// 安全領域情報のエレメントパス
		/// </summary>
		protected const string SafetyAreaElementPath = "system_Info/Safety_Area";

		/// <summary>
		/// 拡張子権限リスト情報のエレメントパス
		/// </summary>
		protected const string ExtentionListElementPath = "system_Info/ExtentionList_Block";
		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public AuthoringSystemInfoAccess()
		{
			// XMLファイルを生成する
			access = new BdAuthoringAccessXml();
			// システム情報が存在しない場合、空データを挿入する。

			// システム情報の場所を探す
			DbNode rootNode = access.SearchElementByXpath(SystemInfoElementPath, null );

			// システム情報エレメントがなかったら、作成する
			if(rootNode == null)
			{
				//ルートを取得
				DbNode parentRootNode = this.access.SearchElementByXpath("AuthoringDBFile", null);
				// The section element is created directly under the AuthoringDBFile root, with the
				// section path text used as its element name. The block checks below then attach
				// their elements to this node.
				rootNode = access.AddTextElement(SystemInfoElementPath, null, parentRootNode);
			}
			// Mux_Block:(Mux_PCループ)
			DbNode muxNode = access.SearchElementByXpath(MUXBlockElementPath, null);
			// Each of the five block elements is created empty only when it is missing, so a
			// document that already has one keeps its contents. Every setter and remover looks
			// these blocks up by absolute path and returns false when the block is absent.
			if( muxNode == null )
			{
				// The element is added by its bare name under rootNode, which makes it reachable
				// through MUXBlockElementPath.
				muxNode = access.AddTextElement("MUX_Block", null, rootNode);
			}
			// DL_Block:(DL_PCループ)
			DbNode dlNode = access.SearchElementByXpath(DLBlockElementPath, null);
			if( dlNode == null )
			{
				dlNode = access.AddTextElement("DL_Block", null, rootNode);
			}
			// SimulatorBlock;
			DbNode simulatorNode = access.SearchElementByXpath(SimulatorBlockElementPath, null);
			if( simulatorNode == null )
			{
				simulatorNode = access.AddTextElement("Simulator_Block", null, rootNode);
			}
			// SafetyArea;
			DbNode safetyAreaNode = access.SearchElementByXpath(SafetyAreaElementPath, null);
			if( safetyAreaNode == null )
			{
				safetyAreaNode = access.AddTextElement("Safety_Area", null, rootNode);
			}
			// ExtentionrList;
			DbNode extentionListNode = access.SearchElementByXpath(ExtentionListElementPath, null);
			if( extentionListNode == null )
			{
				// After the constructor, all five block paths resolve. This holds until
				// LoadSystemXML swaps in a document that may not contain them.
				extentionListNode = access.AddTextElement("ExtentionList_Block", null, rootNode);
			}
		}

		#endregion

		#region システム情報有効領域取得

		/// <summary>
		/// システム情報有効領域情報を取得します。
		/// </summary>
		/// <returns>システム情報有効領域情報構造体</returns>
		public DbSystemInfo GetSystemInfo()
		{
			// Stays null when the system_Info element is missing, so callers must check the result
			// before using it.
			DbSystemInfo	dbSystemInfo = null;
			// まだ有効領域が存在するか？
			DbNode nodeSystemInfo = access.SearchElementByXpath( SystemInfoElementPath, null);
			if(nodeSystemInfo != null)
			{
				// 存在したら
				dbSystemInfo = CreateSystemInfoStruct(nodeSystemInfo);
			}

			// An existing but empty section still yields a new DbSystemInfo with nothing set.
			return dbSystemInfo;
		}

		/// <summary>
		/// MUXブロック情報を取得します。
		/// </summary>
		/// <returns>MUXブロック情報構造体</returns>
		public MUX_BlockInfo GetMUXBlock()
		{
			// The result is null only when the MUX_Block element is missing. An empty block gives
			// a new MUX_BlockInfo with no PCs and neither size set.
			MUX_BlockInfo muxBlockInfo = null;
			DbNode muxBlockNode = access.SearchElementByXpath(MUXBlockElementPath, null);
			if(muxBlockNode != null)
			{
				muxBlockInfo = CreateMUX_BlockInfoStruct(muxBlockNode);
			}

			return muxBlockInfo;
		}

		/// <summary>
		/// DLブロック情報を取得します。
		/// </summary>
		/// <returns>DLブロック情報</returns>
		public DL_BlockInfo GetDLBlock()
		{
			// As with MUX, a missing block returns null and an empty block returns an empty
			// DL_BlockInfo.
			DL_BlockInfo	dlBlockInfo = null;
			DbNode dlBlockNode = access.SearchElementByXpath(DLBlockElementPath, null);
			if(dlBlockNode != null)
			{
				dlBlockInfo = this.CreateDL_BlockInfoStruct(dlBlockNode);
			}

			return dlBlockInfo;
		}

		/// <summary>
		/// Simulatorブロック情報を取得します。
		/// </summary>
		/// <returns>Simulatorブロック情報構造体</returns>
		public SimulatorBlockInfo GetSimulatorBlock()
		{
			// A missing block returns null. An empty block returns a fresh SimulatorBlockInfo on
			// which no setter has been called.
			SimulatorBlockInfo simulatorInfo = null;
			DbNode simulatorBlockNode = access.SearchElementByXpath(SimulatorBlockElementPath, null);
			if(simulatorBlockNode != null)
			{
				simulatorInfo = CreateSimulatorBlockInfoStruct(simulatorBlockNode);
			}

			return simulatorInfo;
		}

		/// <summary>
		/// 安全領域情報を取得します。
		/// </summary>
		/// <returns>安全領域情報構造体</returns>
		public SafetyAreaInfo GetSafetyAreaInfo()
		{
			// A missing block returns null, and an empty block returns a fresh SafetyAreaInfo with
			// neither area set.
			SafetyAreaInfo safetyAreaInfo = null;
			DbNode safetyAreaNode = access.SearchElementByXpath(SafetyAreaElementPath, null);
			if(safetyAreaNode != null)
			{
				safetyAreaInfo = CreateSafetyAreaInfoStruct(safetyAreaNode);
			}

			return safetyAreaInfo;
		}

		/// <summary>
		/// 拡張エレメント情報を取得します。
		/// </summary>
		/// <returns>拡張エレメント情報</returns>
		public SortedList GetExtentionListInfo()
		{
			// Null both when the block is missing and when it has no children, because
			// CreateExtentionListInfoStruct only allocates the list once the block has a child.
			SortedList extentionListInfo = null;
			DbNode extentionListNode = access.SearchElementByXpath(ExtentionListElementPath, null);
			if(extentionListNode != null)
			{
				extentionListInfo = CreateExtentionListInfoStruct(extentionListNode);
			}

			return extentionListInfo;
		}

		#endregion

		#region システム設定情報登録

		/// <summary>
		/// MUXブロック情報を設定します。
		/// </summary>
		/// <param name="objectInfo">設定したいMUXブロック情報構造体</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool SetMUXBlock(MUX_BlockInfo objectInfo)
		{
			// Starts false, so a null argument or a missing MUX_Block element returns false
			// without touching the document.
			bool	ret = false;
			if(objectInfo != null)
			{
				DbNode muxBlockNode = access.SearchElementByXpath(MUXBlockElementPath, null);
				if(muxBlockNode != null)
				{
					//	子エレメント削除
					access.DeleteChildrenElement(muxBlockNode);
					//	エレメントを追加する
					XmlBasicAccess tempAccess = new XmlBasicAccess();
					// The descriptor list starts with every entry disabled. SetDbMUXBlockInfo then
					// enables only the entries that hold data, so AddNodeTree writes just those.
					DbElementInfoList setElemInfo = InitDbMUXBlockInfoList();
					SetDbMUXBlockInfo(objectInfo, ref setElemInfo);
					// The old children were cleared just above, so this rebuild replaces the block
					// instead of adding duplicates. Its result becomes the return value unless a
					// PC item fails to be added below.
					ret = tempAccess.AddNodeTree(setElemInfo, access , muxBlockNode);
					// The loop element exists only if the PC list was non-empty, because
					// SetDbMUXBlockInfo enables it only in that case. An empty list therefore
					// skips this branch.
					DbNode muxPCLoopNode = access.SearchElementByXpath("MUX_PC_Loop", muxBlockNode);
					if(muxPCLoopNode != null)
					{
						// M網機器コード分
						ArrayList arrayList = objectInfo.GetMUX_PC();
						// Each string becomes one MUX_PC text element, in list order, and
						// CreateMUX_BlockInfoStruct reads them back in the same order. Entries
						// must be strings, or the foreach cast throws InvalidCastException.
						foreach(string itemString in arrayList)
						{
							//	ストリングの追加
							if(access.AddTextElement("MUX_PC",itemString,muxPCLoopNode) == null)
							{
								//	失敗発生したら失敗フラグON,ループブレーク
								ret = false;
								// Elements added before the failure stay in the document. Only the
								// return value reports the failure.
								break;
							}
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// DLブロック情報を設定します。
		/// </summary>
		/// <param name="objectInfo">設定したいDLブロック情報構造体</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool SetDLBlock(DL_BlockInfo objectInfo)
		{
			// Starts false, so a null argument or a missing DL_Block element returns false.
			bool	ret = false;
			if(objectInfo != null)
			{
				DbNode dlBlockNode = access.SearchElementByXpath(DLBlockElementPath, null);
				if(dlBlockNode != null)
				{
					//	子エレメント削除
					access.DeleteChildrenElement(dlBlockNode);
					//	エレメントを追加する
					XmlBasicAccess tempAccess = new XmlBasicAccess();
					DbElementInfoList setElemInfo = InitDbDLBlockInfoList();
					SetDbDLBlockInfo(objectInfo, ref setElemInfo);
					// Same sequence as SetMUXBlock: clear the block, rebuild its single loop
					// descriptor, then add one DL_PC text element per list entry under DL_PC_Loop.
					ret = tempAccess.AddNodeTree(setElemInfo, access , dlBlockNode);
					DbNode dlPCLoopNode = access.SearchElementByXpath("DL_PC_Loop", dlBlockNode);
					if(dlPCLoopNode != null)
					{
						// M網機器コード分
						ArrayList arrayList = objectInfo.GetDL_PC();
						// List entries must be strings. The first failed add ends the loop and
						// turns the result to false.
						foreach(string itemString in arrayList)
						{
							//	ストリングの追加
							if(access.AddTextElement("DL_PC",itemString,dlPCLoopNode) == null)
							{
								//	失敗発生したら失敗フラグON,ループブレーク
								ret = false;
								break;
							}
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Simulatorブロック情報を設定します。
		/// </summary>
		/// <param name="objectInfo">設定したいSimulatorブロック情報構造体</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool SetSimulatorBlock(SimulatorBlockInfo objectInfo)
		{
			// Starts false, so a null argument or a missing Simulator_Block element returns false.
			bool	ret = false;
			if(objectInfo != null)
			{
				DbNode simulatorNode = access.SearchElementByXpath(SimulatorBlockElementPath, null);
				if(simulatorNode != null)
				{
					//	子エレメント削除
					access.DeleteChildrenElement(simulatorNode);
					//	エレメントを追加する
					XmlBasicAccess tempAccess = new XmlBasicAccess();
					DbElementInfoList setElemInfo = InitSimulatorBlockInfoList();
					SetSimulatorBlockInfo(objectInfo, ref setElemInfo);
					// InstallFolder and Parameter are always written, even when their values are
					// null. PSRs and IsSaveSimulatorData are written only when
					// SetSimulatorBlockInfo has enabled them.
					ret = tempAccess.AddNodeTree(setElemInfo, access , simulatorNode);
					
					// PSRs exists only when the hashtable was non-null and non-empty. Otherwise no
					// PSR elements and no count attribute are written.
					DbNode PSRNode = access.SearchElementByXpath("PSRs", simulatorNode);
					if(PSRNode != null)
					{
						// PSRはHashtable
						Hashtable hashTable = objectInfo.GetPSR();
						if(hashTable != null)
						{
							// PSRをカウント追加
							PSRNode.SetAttributeValue("count",hashTable.Count, typeof(Int32));

							// PSR順番にソートしてから、要素を追加する。
							// PSR番号Key取得
							ICollection keySet = hashTable.Keys;
							// The keys are copied out and sorted so that PSR elements appear in
							// ascending key order; for example, keys 7, 2, 5 are written as 2, 5,
							// 7. ArrayList.Sort needs keys that can be compared with each other.
							ArrayList sortedKeyArray = new ArrayList(keySet);
							sortedKeyArray.Sort();

							// The foreach casts each key to int, so every hashtable key must be a
							// boxed int.
							foreach(int psrKey in sortedKeyArray)
							{
								// The value is written through AddValueElement. The number
								// attribute set next is what CreateSimulatorBlockInfoStruct uses
								// as the hashtable key when reading the value back as UInt32.
								DbNode psrElement = access.AddValueElement("PSR", hashTable[psrKey], PSRNode);
								if(psrElement == null)
								{
									//	失敗発生したら失敗フラグON,ループブレーク
									ret = false;
									// The remaining keys are skipped and the method returns false.
									break;
								}
								//	次の機能では番号の昇順で処理するので属性を持っておく
								psrElement.SetAttributeValue("number", psrKey, typeof(Int32));
							}
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// 安全領域情報を設定します。
		/// </summary>
		/// <param name="objectInfo">設定したい安全領域情報構造体</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool SetSafetyAreaInfo(SafetyAreaInfo objectInfo)
		{
			bool	ret = false;
			if(objectInfo != null)
			{
				DbNode safetyAreaNode = access.SearchElementByXpath(SafetyAreaElementPath, null);
				if(safetyAreaNode != null)
				{
					//	子エレメント削除
					access.DeleteChildrenElement(safetyAreaNode);
					//	エレメントを追加する
					XmlBasicAccess tempAccess = new XmlBasicAccess();
					DbElementInfoList setElemInfo = InitDbSafetyAreaInfoList();
					SetDbSafetyAreaInfo(objectInfo, ref setElemInfo);
					// This block has only flat value elements, so AddNodeTree's result is the
					// whole outcome.
					ret = tempAccess.AddNodeTree(setElemInfo, access , safetyAreaNode);
				}
			}

			return ret;
		}
		/// <summary>
		/// 拡張エレメント情報を設定します。
		/// </summary>
		/// <param name="objectInfo">設定したい権限リスト情報</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool SetExtentionListInfo(SortedList objectInfo)
		{
			// Starts false, so a null list or a missing ExtentionList_Block element returns false.
			bool	ret = false;

			if(objectInfo != null)
			{
				// 拡張エレメントルートの位置を取得する
				DbNode extentionListNode = access.SearchElementByXpath(ExtentionListElementPath, null);
				if(extentionListNode != null)
				{
					//	子エレメント削除
					access.DeleteChildrenElement(extentionListNode);
					//	エレメントを追加する
					XmlBasicAccess tempAccess = new XmlBasicAccess();
					DbElementInfoList setElemInfo = InitDbEextentionListInfoList();
					SetDBExtentionListBlockInfo(objectInfo, ref setElemInfo);
					// The return value reflects only this rebuild. Failures while adding
					// CodingType or Extention elements below do not change it.
					ret = tempAccess.AddNodeTree(setElemInfo, access , extentionListNode);

					// CodingType_Loop is present only when the SortedList had at least one entry.
					DbNode extentionTypeNode = access.SearchElementByXpath("CodingType_Loop", extentionListNode);
					if(extentionTypeNode != null)
					{
						// A SortedList enumerates its keys in sorted order, so CodingType elements
						// are written in key order, each carrying its key in the Type attribute.
						foreach(string key in objectInfo.Keys)
						{
							DbNode extensions = access.AddTextElement("CodingType",null, extentionTypeNode);
							extensions.SetAttributeText("Type",key);
							if(extensions != null)
							{
								// Each value must be an ArrayList of strings; any other type makes
								// the cast or the foreach throw InvalidCastException.
								ArrayList arrayList = (ArrayList)objectInfo[key];
								foreach(string itemString in arrayList)
								{
									//	ストリングの追加
									access.AddTextElement("Extention",itemString,extensions);
								}
							}
						}
					}
				}
			}
			
			return ret;
		}

		/// <summary>
		/// 全体的なシステム情報を設定します。
		/// </summary>
		/// <param name="objectInfo">設定したいシステム情報</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool SetSystemInfo(DbSystemInfo objectInfo)
		{
			// Starts false, so a null argument returns false without calling any block setter.
			bool	ret = false;
			if(objectInfo != null)
			{

				// When system_Info is missing, the flat values are skipped, but the block setters
				// below still run and each returns false because its block element cannot be
				// found.
				DbNode rootNode = access.SearchElementByXpath(SystemInfoElementPath, null);
				if(rootNode != null)
				{
					// 位置情報取得
					//	子エレメント削除
					access.DeleteChildrenElement(rootNode);

					XmlBasicAccess tempAccess = new XmlBasicAccess();
					// Clearing the section removes the five block elements too. SetDbSystemInfo
					// always enables them with no value, so AddNodeTree recreates them empty
					// before the block setters below look them up by path.
					DbElementInfoList setElemInfo = InitDbSystemInfoList();
					SetDbSystemInfo(objectInfo, ref setElemInfo);
					// ret holds only this result. The block setters' results below are discarded,
					// so a failed block write still lets this method return true.
					ret = tempAccess.AddNodeTree(setElemInfo, access , rootNode);
				}
				//	エレメントを追加する
				SetMUXBlock(objectInfo.GetMUX_Block());
				//	エレメントを追加する
				SetDLBlock(objectInfo.GetDL_Block());
				//	エレメントを追加する
				SetSimulatorBlock(objectInfo.GetSimulatorBlockInfo());
				
				//	エレメントを追加する
				SetSafetyAreaInfo(objectInfo.GetSafety_Area());
				//	エレメントを追加する
				SetExtentionListInfo(objectInfo.GetExtentionList());
			}
			return ret;
		}

		#endregion

		#region ブロック情報作成

		/// <summary>
		/// MUXブロック情報構造体を作成します。
		/// </summary>
		/// <param name="parentNode">MUXブロック情報が格納されているルートのエレメント</param>
		/// <returns>MUXブロック情報構造体</returns>
		protected MUX_BlockInfo CreateMUX_BlockInfoStruct(DbNode parentNode)
		{
			// Always returns a new object, even for an empty block, which lets GetMUXBlock tell a
			// missing block (null) apart from an empty one.
			MUX_BlockInfo	muxBlockInfo = new MUX_BlockInfo();
			//	子エレメントを取得
			int	childNum = parentNode.GetChildElementNum();
			// Children are visited childNum times, starting from the first child and moving
			// through GetNextElement siblings. Unrecognised names are skipped, so the order of
			// elements does not matter.
			if(childNum != 0 )
			{
				//	1番目の子エレメントの位置情報を取得
				DbNode childNode = access.GetFirstChildElement(parentNode);
				string elemName = null;
				//	子エレメントのエレメント数回ループ
				for(int i = 0; i < childNum; i++)
				{
					if(childNode != null)
					{
						// 子エレメントの名称
						elemName = childNode.GetElementName();

						// TEXTかつMUX_PC_LOOPかどうか
						if(elemName == "MUX_PC_Loop" )
						{
							// Every MUX_PC child of the loop element is appended in document
							// order. Other names inside the loop are ignored.
							DbNode MUX_PCNode = access.GetFirstChildElement(childNode);
							while(MUX_PCNode != null)
							{
								//	もし、MUX_PCだったら、内容を取得
								if(MUX_PCNode.GetElementName() == "MUX_PC")
								{
									// MUX_PCに内容を格納する
									muxBlockInfo.SetMUX_PC(MUX_PCNode.GetElementText());
								}
								// 次のエレメント
								MUX_PCNode = access.GetNextElement(MUX_PCNode);
							}
						}
						// ネットワーク
						else if(elemName  == "Network_IOSize")
						{
							// The value is unboxed straight to uint, so GetElementValue must
							// return a boxed uint here. If the element appears twice, the later
							// one wins.
							muxBlockInfo.SetNetwork_IOSize((uint)childNode.GetElementValue(typeof(uint)));
						}
						// ローカル
						else if(elemName == "Local_IOSize")
						{
							muxBlockInfo.SetLocal_IOSize((uint)childNode.GetElementValue(typeof(uint)));
						}
					}
					//	次の子を取得する
					childNode = access.GetNextElement(childNode);
				}
			}

			return muxBlockInfo;
		}

		/// <summary>
		/// DLブロック情報構造体を作成します。
		/// </summary>
		/// <param name="parentNode">DLブロック情報が格納されているルートのエレメント</param>
		/// <returns>DLブロック情報構造体</returns>
		protected DL_BlockInfo CreateDL_BlockInfoStruct(DbNode parentNode)
		{
			// Returns a new object whether or not any DL_PC elements are found.
			DL_BlockInfo	dlBlockInfo = new DL_BlockInfo();
			//	子エレメントを取得
			int	childNum = parentNode.GetChildElementNum();
			if(childNum != 0 )
			{
				//	1番目の子エレメントの位置情報を取得
				DbNode childNode = access.GetFirstChildElement(parentNode);
				string elemName = null;
				//	子エレメントのエレメント数回ループ
				for(int i = 0; i < childNum; i++)
				{
					if(childNode != null)
					{
						// 子エレメントの名称
						elemName = childNode.GetElementName();

						// DL_PC_Loopかどうか
						if(elemName == "DL_PC_Loop" )
						{
							// Only DL_PC_Loop is read. Any other child of DL_Block is ignored, and
							// within the loop only DL_PC elements are collected, in document
							// order.
							DbNode DL_PCNode = access.GetFirstChildElement(childNode);
							while(DL_PCNode != null)
							{
								//	もし、DL_PCだったら、内容を取得
								if(DL_PCNode.GetElementName() == "DL_PC")
								{
									// DL_PCに内容を格納する
									dlBlockInfo.SetDL_PC(DL_PCNode.GetElementText());
								}
								// 次のエレメント
								DL_PCNode = access.GetNextElement(DL_PCNode);
							}
						}
					}
					//	次の子を取得する
					childNode = access.GetNextElement(childNode);
				}
			}

			return dlBlockInfo;
		}

		/// <summary>
		/// Simulatorブロック情報を作成します。
		/// </summary>
		/// <param name="parentNode">Simulatorブロック情報が格納されているルートのエレメント</param>
		/// <returns>Simulatorブロック情報構造体</returns>
		protected SimulatorBlockInfo CreateSimulatorBlockInfoStruct(DbNode parentNode)
		{
			// Returns a new object even when the block is empty. Fields whose elements are absent
			// are left as the object's constructor set them.
			SimulatorBlockInfo	simulatorBlockInfo = new SimulatorBlockInfo();
			//	子エレメントを取得
			Int32	childNum = parentNode.GetChildElementNum();
			if(childNum != 0 )
			{
				//	1番目の子エレメントの位置情報を取得
				DbNode childNode = access.GetFirstChildElement(parentNode);
				string elemName = null;
				//	子エレメントのエレメント数回ループ
				for(int i = 0; i < childNum; i++)
				{
					if(childNode != null)
					{
						// 子エレメントの名称
						elemName = childNode.GetElementName();

						// インストールフォルダ
						if(elemName == "InstallFolder" )
						{
							//	内容を取得
							simulatorBlockInfo.SetSimulatorInstallFolder(childNode.GetElementText());
						}
						// パラメータ
						else if(elemName == "Parameter")
						{
							// パラメータに内容を格納する
							simulatorBlockInfo.SetSimulatorParameter(childNode.GetElementText());
						}
						// PSRs;
						else if(elemName == "PSRs")
						{
							// The count attribute is only tested for presence. Its number is never
							// compared with how many PSR elements follow.
							object psrsCount = childNode.GetAttributeValue("count",typeof(Int32));
							DbNode psrNode = access.GetFirstChildElement(childNode);
							// Without a count attribute or without any child element, SetPSR is
							// never called and the object keeps its initial PSR state.
							if((psrsCount != null) && (psrNode != null))
							{
								// PSRとHashTable
								Hashtable psrHash = new Hashtable();
								while(psrNode != null)
								{
									// PSR
									if(psrNode.GetElementName() == "PSR")
									{
										//	番号属性から取得
										object psrNo = null;
										// PSR elements that lack a number attribute are skipped.
										// The number becomes the hashtable key, and the element
										// value, read as UInt32, becomes the entry.
										psrNo = psrNode.GetAttributeValue("number",typeof(Int32));
										if( psrNo != null )
										{
											// Hashtable.Add throws ArgumentException if two PSR
											// elements share a number, for example two elements
											// both numbered 3.
											psrHash.Add( (Int32)psrNo, 
												(UInt32)psrNode.GetElementValue(typeof(UInt32)));
										}
									}

									psrNode = access.GetNextElement(psrNode);
								}
								//	データ追加
								simulatorBlockInfo.SetPSR(psrHash);
							}
						}
						// SimulatorDataを保存するか?
						else if(elemName == "IsSaveSimulatorData")
						{
							// Unboxed to bool, so GetElementValue must yield a boxed bool for this
							// element.
							simulatorBlockInfo.SetIsSaveSmulatorData((bool)childNode.GetElementValue(typeof(bool)));
						}
					}
					//	次の子を取得する
					childNode = access.GetNextElement(childNode);
				}
			}
			return simulatorBlockInfo;
		}

		/// <summary>
		/// 安全領域情報を作成します。
		/// </summary>
		/// <param name="parentNode">安全領域が格納されているルートのエレメント</param>
		/// <returns>安全領域情報構造体</returns>
		protected SafetyAreaInfo CreateSafetyAreaInfoStruct(DbNode parentNode)
		{
			// Returns a new object even when the block is empty.
			SafetyAreaInfo	safetyAreaInfo = new SafetyAreaInfo();
			//	子エレメントを取得
			int	childNum = parentNode.GetChildElementNum();
			if(childNum != 0 )
			{
				//	1番目の子エレメントの位置情報を取得
				DbNode childNode = access.GetFirstChildElement(parentNode);
				string elemName = null;
				//	子エレメントのエレメント数回ループ
				for(int i = 0; i < childNum; i++)
				{
					if(childNode != null)
					{
						// 子エレメントの名称
						elemName = childNode.GetElementName();
						if(elemName == "Title_Area")
						{
							// Both areas are read as uint. A missing child leaves its setter
							// uncalled, which is how the Is…Flg checks on the write side later
							// tell that the value was never set.
							safetyAreaInfo.SetTitleArea((uint)childNode.GetElementValue(typeof(uint)));
						}
						else if(elemName == "Action_Area")
						{
							safetyAreaInfo.SetActionArea((uint)childNode.GetElementValue(typeof(uint)));
						}
					}
					//	次の子を取得する
					childNode = access.GetNextElement(childNode);
				}
			}

			return safetyAreaInfo;
		}

		/// <summary>
		/// 拡張子権限リストを作成します。
		/// </summary>
		/// <param name="parentNode">拡張子権限リストが格納されているルートのエレメント</param>
		/// <returns>拡張子権限リストの構造体</returns>
		protected SortedList CreateExtentionListInfoStruct(DbNode parentNode)
		{
			// Stays null when the block has no children, unlike the other Create methods, which
			// always return an object.
			SortedList extentionListInfo = null;
			//	子エレメントを取得
			int	childNum = parentNode.GetChildElementNum();
			if(childNum != 0 )
			{
				extentionListInfo = new SortedList();
				//	1番目の子エレメントの位置情報を取得
				DbNode childNode = access.GetFirstChildElement(parentNode);
				string elemName = null;
				//	子エレメントのエレメント数回ループ
				for(int i = 0; i < childNum; i++)
				{
					if(childNode != null)
					{
						// 子エレメントの名称
						elemName = childNode.GetElementName();
						// Only CodingType_Loop is read. Other children of ExtentionList_Block are
						// ignored.
						if(elemName == "CodingType_Loop")
						{
							DbNode extentionTypeNode = access.GetFirstChildElement(childNode);
							
							while(extentionTypeNode != null)
							{
								// 拡張エレメントタイプ
								if(extentionTypeNode.GetElementName() == "CodingType")
								{
									// The Type attribute becomes the SortedList key.
									// SortedList.Add throws ArgumentException for a Type that
									// appears twice and ArgumentNullException for a null key.
									string extentionType = extentionTypeNode.GetAttributeText("Type");
									// Type別の拡張子権限リストを作成
									ArrayList extentionArrayList = new ArrayList();
									// Each CodingType gets its own ArrayList holding its Extention
									// texts in document order. A CodingType with no Extention
									// children maps to an empty list.
									DbNode extentionNode = access.GetFirstChildElement(extentionTypeNode);
									while(extentionNode != null)
									{
										// Extention
										if(extentionNode.GetElementName() == "Extention")
										{
											// 拡張子権限リストを追加
											extentionArrayList.Add(extentionNode.GetElementText());
										}
										extentionNode = access.GetNextElement(extentionNode);
									}
									// Type別の拡張子権限リストを追加
									extentionListInfo.Add(extentionType,extentionArrayList);
								}
								// Names other than CodingType inside the loop are stepped over
								// without being read.
								extentionTypeNode = access.GetNextElement(extentionTypeNode);
							}
						}
					}
					//	次の子を取得する
					childNode = access.GetNextElement(childNode);
				}
			}

			return extentionListInfo;
		}

		/// <summary>
		/// システム情報構造体を作成します。
		/// </summary>
		/// <param name="parentNode">システム情報が格納されているルートのエレメント</param>
		/// <returns>システム情報構造体</returns>
		protected DbSystemInfo CreateSystemInfoStruct(DbNode parentNode)
		{
			// Returns a new object even when the section is empty. Settings whose elements are
			// absent are simply not set.
			DbSystemInfo dbSystemInfo = new DbSystemInfo();
			//	子エレメントを取得
			int	childNum = parentNode.GetChildElementNum();
			if(childNum != 0 )
			{
				//	1番目の子エレメントの位置情報を取得
				DbNode childNode = access.GetFirstChildElement(parentNode);
				string elemName = null;
				//	子エレメントのエレメント数回ループ
				for(int i = 0; i < childNum; i++)
				{
					if(childNode != null)
					{
						// 子エレメントの名称
						elemName = childNode.GetElementName();

						// カルチャ
						if(elemName == "Culture" )
						{
							//	内容を取得
							dbSystemInfo.SetCulture(childNode.GetElementText());
						}
						// ファイルパス
						else if(elemName == "UserInfomationFilePath")
						{
							// The element name matched here is UserInfomationFilePath, the same
							// spelling used when writing.
							dbSystemInfo.SetFilePath(childNode.GetElementText());
						}
						// MUX_Block;
						else if(elemName == "MUX_Block")
						{
							// Block entries are not parsed from childNode. The matching Get method
							// searches its absolute path again, so the first element on that path
							// is what gets used.
							dbSystemInfo.SetMUX_Block(GetMUXBlock());
						}
						// DL_Block
						else if(elemName == "DL_Block" )
						{
							dbSystemInfo.SetDL_Block(GetDLBlock());
						}
						// Simulator_Block
						else if(elemName == "Simulator_Block")
						{
							dbSystemInfo.SetSimulatorBlockInfo(GetSimulatorBlock());
						}
							// SafetyArea実体に関しては、GetBlockにおいて取得する。
						else if(elemName == "Safety_Area")
						{
							// 実体取得
							dbSystemInfo.SetSafety_Area(GetSafetyAreaInfo());
						}
						// オートバックアップインターバル
						else if(elemName == "AutoBackupInterval")
						{
							// The element is named AutoBackupInterval, without the underscore the
							// enum member has; InitDbSystemInfoList writes this same spelling.
							dbSystemInfo.SetAutoBackupInterval((int)childNode.GetElementValue(typeof(int)));
						}
						// ログ出力するかどうか
						else if(elemName == "IsLogging")
						{
							dbSystemInfo.SetIsLogging((bool)childNode.GetElementValue(typeof(bool)));
						}
						// ログ出力先のパス
						else if(elemName == "LogFilePath")
						{
							dbSystemInfo.SetLogFilePath(childNode.GetElementText());
						}
						// 開いている最大プロジェクト数
						else if(elemName == "NumBackupPrjOpened")
						{
							dbSystemInfo.SetNumBackupPrjOpened((int)childNode.GetElementValue(typeof(int)));
						}
						else if(elemName == "ProjectBackupPath")
						{
							dbSystemInfo.SetProjectBackupPath(childNode.GetElementText());
						}
						else if(elemName == "NumberingPageIDType")
						{
							// NumberingPageIDType and NumberingType both feed SetNumberingType.
							// When both are present, the one later in document order wins, and
							// only NumberingType is written back.
							dbSystemInfo.SetNumberingType((int)childNode.GetElementValue(typeof(int)));
						}
						else if(elemName == "NumberingType")
						{
							dbSystemInfo.SetNumberingType((int)childNode.GetElementValue(typeof(int)));
						}
						// ExtentionList;
						else if(elemName == "ExtentionList_Block")
						{
							// 値ではなく、権限リストの実体を取得
							SortedList extentionListInfo = GetExtentionListInfo();
							// A block with no children yields null, and then SetExtentionList is
							// not called.
							if(extentionListInfo != null)
							{
								dbSystemInfo.SetExtentionList(extentionListInfo);
							}
						}
						else if(elemName == "APIntervalPGAutoEncode")
						{
							// Unboxed to ulong, so GetElementValue must yield a boxed ulong for
							// this element.
							dbSystemInfo.SetAPIntervalPGAutoEncode((ulong)childNode.GetElementValue(typeof(ulong)));
						}
					}
					//	次の子を取得する
					childNode = access.GetNextElement(childNode);
				}
			}

			return dbSystemInfo;
		}

		#endregion

		#region XMLエレメント情報作成（登録用）

		/// <summary>
		/// MUXブロック情報リストをXML追加用の情報リストに埋める処理です。
		/// </summary>
		/// <param name="dbMUXBlockInfoList">埋めるべきMUXブロック情報リスト</param>
		/// <param name="objectInfo">element</param>
		protected void SetDbMUXBlockInfo(MUX_BlockInfo objectInfo, ref DbElementInfoList dbMUXBlockInfoList)
		{
			// GetMUX_PC must return a list, because Count is read without a null check.
			ArrayList siteIDInfo = objectInfo.GetMUX_PC();
			if(siteIDInfo.Count != 0)
			{
				// 追加データ有効化
				dbMUXBlockInfoList.dbElemInfo[(int)MUXBlockInfoId.MUX_PC_Loop].isValidData = true;
				// The loop entry is a parent element with no value. SetMUXBlock adds its MUX_PC
				// items afterwards.
				dbMUXBlockInfoList.dbElemInfo[(int)MUXBlockInfoId.MUX_PC_Loop].elemObject = null;
			}
			// Each size is written only when its flag is set. An unset size leaves no element, and
			// the reader then leaves that size unset as well.
			if(objectInfo.IsNetwork_IOSizeFlg())
			{
				// 追加データ有効化
				dbMUXBlockInfoList.dbElemInfo[(int)MUXBlockInfoId.Network_IOSize].isValidData = true;
				dbMUXBlockInfoList.dbElemInfo[(int)MUXBlockInfoId.Network_IOSize].elemObject = objectInfo.GetNetwork_IOSize();
			}
			if(objectInfo.IsLocal_IOSizeFlg())
			{
				// 追加データ有効化
				dbMUXBlockInfoList.dbElemInfo[(int)MUXBlockInfoId.Local_IOSize].isValidData = true;
				dbMUXBlockInfoList.dbElemInfo[(int)MUXBlockInfoId.Local_IOSize].elemObject = objectInfo.GetLocal_IOSize();
			}
		}

		/// <summary>
		/// DLブロック情報リストをXML追加用の情報リストに埋める処理です。
		/// </summary>
		/// <param name="dbDLBlockInfoList">埋めるべきDLブロック情報リスト</param>
		/// <param name="objectInfo">element</param>
		protected void SetDbDLBlockInfo(DL_BlockInfo objectInfo, ref DbElementInfoList dbDLBlockInfoList)
		{
			// GetDL_PC must return a list, because Count is read directly.
			ArrayList DL_PClist = objectInfo.GetDL_PC();
			if(DL_PClist.Count != 0)
			{
				// 追加データ有効化
				dbDLBlockInfoList.dbElemInfo[(int)DLBlockInfoId.DL_PC_Loop].isValidData = true;
				// As with MUX, the loop element is enabled only for a non-empty list, and
				// SetDLBlock fills it with items afterwards.
				dbDLBlockInfoList.dbElemInfo[(int)DLBlockInfoId.DL_PC_Loop].elemObject = null;
			}
		}

		/// <summary>
		/// Simulatorブロック情報リストをXML追加用の情報リストに埋める処理です。
		/// </summary>
		/// <param name="dbSimulatorInfoList">埋めるべきsimulatorブロック情報リスト</param>
		/// <param name="objectInfo">element</param>
		protected void SetSimulatorBlockInfo(SimulatorBlockInfo objectInfo, ref DbElementInfoList dbSimulatorInfoList)
		{
			// InstallFolder
			dbSimulatorInfoList.dbElemInfo[(int)SimulatorBlockInfoId.InstallFolder].isValidData = true;
			// Install folder and parameter are enabled unconditionally, so they are written even
			// when their values are null.
			dbSimulatorInfoList.dbElemInfo[(int)SimulatorBlockInfoId.InstallFolder].elemObject 
				= objectInfo.GetSimulatorInstallFolder();

			// Parameter
			dbSimulatorInfoList.dbElemInfo[(int)SimulatorBlockInfoId.Parameter].isValidData = true;
			dbSimulatorInfoList.dbElemInfo[(int)SimulatorBlockInfoId.Parameter].elemObject
				= objectInfo.GetSimulatorParameter();
			// PSR
			if(objectInfo.GetPSR() != null && objectInfo.GetPSR().Count > 0)
			{
				// The check passes only for a non-null hashtable with at least one entry.
				// Otherwise PSRs is never created and SetSimulatorBlock skips the PSR items.
				dbSimulatorInfoList.dbElemInfo[(int)SimulatorBlockInfoId.PSRs].isValidData = true;
				dbSimulatorInfoList.dbElemInfo[(int)SimulatorBlockInfoId.PSRs].elemObject = null;
			}

			// The IsSaveSimulatorData element is enabled only when IsIsSaveSmulatorData returns
			// true.
			if(objectInfo.IsIsSaveSmulatorData())
			{
				dbSimulatorInfoList.dbElemInfo[(int)SimulatorBlockInfoId.IsSaveSimulatorData].isValidData = true;
				dbSimulatorInfoList.dbElemInfo[(int)SimulatorBlockInfoId.IsSaveSimulatorData].elemObject 
					= objectInfo.GetIsSaveSmulatorData();
			}
		}
		/// <summary>
		/// 安全領域情報リストをXML追加用の情報リストに埋める処理です。
		/// </summary>
		/// <param name="dbSafetyAreaInfoList">埋めるべき安全領域情報リスト</param>
		/// <param name="objectInfo">element</param>
		protected void SetDbSafetyAreaInfo(SafetyAreaInfo objectInfo, ref DbElementInfoList dbSafetyAreaInfoList)
		{
			// Title_Area
			if(objectInfo.IsTitleAreaFlg())
			{
				// Each area is written only when its flag reports that it was set.
				dbSafetyAreaInfoList.dbElemInfo[(int)SafetyAreaInfoId.Title_Area].isValidData = true;
				dbSafetyAreaInfoList.dbElemInfo[(int)SafetyAreaInfoId.Title_Area].elemObject 
					= objectInfo.GetTitleArea();
			}

			if(objectInfo.IsAction_AreaFlg())
			{
				dbSafetyAreaInfoList.dbElemInfo[(int)SafetyAreaInfoId.Action_Area].isValidData = true;
				dbSafetyAreaInfoList.dbElemInfo[(int)SafetyAreaInfoId.Action_Area].elemObject 
					= objectInfo.GetActionArea();
			}
		}

		/// <summary>
		/// 拡張子権限リスト情報リストをXML追加用の情報リストに埋める処理です。
		/// </summary>
		/// <param name="dbExtentionListInfoList">埋めるべき拡張子権限リスト情報リスト</param>
		/// <param name="objectInfo">element</param>
		protected void SetDBExtentionListBlockInfo(SortedList objectInfo, ref DbElementInfoList dbExtentionListInfoList)
		{
			
			// A null or empty list leaves CodingType_Loop disabled, so SetExtentionListInfo writes
			// an empty block.
			if(objectInfo != null && objectInfo.Count > 0)
			{
				dbExtentionListInfoList.dbElemInfo[(int)EextentionListBlockInfoId.CodingType_Loop].isValidData = true;
				dbExtentionListInfoList.dbElemInfo[(int)EextentionListBlockInfoId.CodingType_Loop].elemObject = null;
			}
		}

		/// <summary>
		/// 全体的なシステム情報リストをXML追加用の情報リストに埋める処理です。
		/// </summary>
		/// <param name="dbSystemInfoList">埋めるべきシステムブロック情報リスト</param>
		/// <param name="objectInfo">element</param>
		protected void SetDbSystemInfo(DbSystemInfo objectInfo, ref DbElementInfoList dbSystemInfoList)
		{
			// 文字列
			string traStr = null;

			// Text settings are enabled whenever their getter returns non-null, so an empty string
			// is still written as an element.
			if((traStr = objectInfo.GetCulture()) != null)
			{
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.Culture].isValidData = true;
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.Culture].elemObject = traStr;
			}

			// UserInfomationFilePath
			if((traStr = objectInfo.GetFilePath()) != null)
			{
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.UserInfomationFilePath].isValidData = true;
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.UserInfomationFilePath].elemObject = traStr;
			}

			// 有効とする
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.MUX_Block].isValidData = true;
			// The block entries are always enabled with no value so that the rebuilt section
			// contains an empty element for every block. SetSystemInfo's block setters look those
			// elements up afterwards.
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.MUX_Block].elemObject = null;

			// DL_Block
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.DL_Block].isValidData = true;
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.DL_Block].elemObject = null;


			// Simulator_Block
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.Simulator_Block].isValidData = true;
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.Simulator_Block].elemObject = null;

			//Safety_Area
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.Safety_Area].isValidData = true;
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.Safety_Area].elemObject = null;

			// オートバックアップインターバル
			if(objectInfo.IsAutoBackupIntervalFlg())
			{
				// AutoBackupInterval
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.AutoBackup_Interval].isValidData = true;
				// Value settings, unlike text settings, are gated by their Is…Flg methods rather
				// than by a null check.
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.AutoBackup_Interval].elemObject
					= objectInfo.GetAutoBackupInterval();
			}
			//	ログを出力するかどうか
			if(objectInfo.IsIsLoggingFlg())
			{
				// IsLogging
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.IsLogging].isValidData = true;
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.IsLogging].elemObject 
					= objectInfo.GetIsLogging();
			}
			// 文字列
			if((traStr = objectInfo.GetLogFilePath()) != null)
			{
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.LogFilePath].isValidData = true;
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.LogFilePath].elemObject = traStr;
			}

			if(objectInfo.IsNumBackupPrjOpenedFlg())
			{
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.NumBackupPrjOpened].isValidData = true;
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.NumBackupPrjOpened].elemObject 
					= objectInfo.GetNumBackupPrjOpened();
			}
			if((traStr = objectInfo.GetProjectBackupPath()) != null)
			{
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.ProjectBackupPath].isValidData = true;
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.ProjectBackupPath].elemObject = traStr;
			}

			// Module表示モード
			if(objectInfo.IsNumberingTypeFlg())
			{
				// Only the NumberingType slot is ever enabled. The NumberingPageIDType slot stays
				// disabled, so that element is never written.
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.NumberingType].isValidData = true;
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.NumberingType].elemObject
					= objectInfo.GetNumberingType();
			}

			// Like the other blocks, the extension list entry is always enabled with no value, so
			// SetExtentionListInfo can find its block.
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.EextentionList].isValidData = true;
			dbSystemInfoList.dbElemInfo[(int)SystemInfoId.EextentionList].elemObject = null;

			//	偶発点自動生成の生成間隔
			if(objectInfo.IsAPIntervalPGAutoEncodeFlg())
			{
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.APIntervalPGAutoEncode].isValidData = true;
				// The ulong value here is read back in CreateSystemInfoStruct by unboxing to
				// ulong.
				dbSystemInfoList.dbElemInfo[(int)SystemInfoId.APIntervalPGAutoEncode].elemObject 
					= objectInfo.GetAPIntervalPGAutoEncode();
			}
		}

		#endregion

		#region XMLエレメント情報初期化

		/// <summary>
		/// MUXブロック情報リストに格納されるXMLエレメント情報を初期化します。
		/// </summary>
		/// <returns>MUXブロック情報リスト</returns>
		private DbElementInfoList InitDbMUXBlockInfoList()
		{
			// 格納される要素の数を初期化
			DbElementInfo[] elemInfoArray
				= new DbElementInfo[(int)MUXBlockInfoId.MUXBLOCK_ELEMENT_NUM];

			// 要素の初期化
			// MUX_PC_Loop
			elemInfoArray[(int)MUXBlockInfoId.MUX_PC_Loop].elemName = "MUX_PC_Loop";
			// Fields are assigned directly on the array slots, so DbElementInfo must be a value
			// type. The array length comes from the sentinel MUXBLOCK_ELEMENT_NUM, which is 3: one
			// slot for each real member.
			elemInfoArray[(int)MUXBlockInfoId.MUX_PC_Loop].elemType = (byte)DbElemType.DB_PARENT_ELEM;

			// Network_IOSize
			elemInfoArray[(int)MUXBlockInfoId.Network_IOSize].elemName = "Network_IOSize";
			// Value entries carry a typed object in elemObject once enabled, while the parent loop
			// entry carries none.
			elemInfoArray[(int)MUXBlockInfoId.Network_IOSize].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// Local_IOSize
			elemInfoArray[(int)MUXBlockInfoId.Local_IOSize].elemName = "Local_IOSize";
			elemInfoArray[(int)MUXBlockInfoId.Local_IOSize].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// 有効データフラグの初期化
			for(int i = 0; i < (int)MUXBlockInfoId.MUXBLOCK_ELEMENT_NUM; i++)
			{
				// XMLに登録する属性値のみ設定
				elemInfoArray[i].isValidData = false;
			}

			DbElementInfoList dbElementInfoList;
			dbElementInfoList.dbElemInfo = elemInfoArray;
			// elemNum holds the same count as the array length. The valid flags decide which
			// descriptors are actually written.
			dbElementInfoList.elemNum = (uint)MUXBlockInfoId.MUXBLOCK_ELEMENT_NUM;

			return dbElementInfoList;
		}

		/// <summary>
		/// DLブロック情報リストに格納されるXMLエレメント情報を初期化します。
		/// </summary>
		/// <returns>DLブロック情報リスト</returns>
		private DbElementInfoList InitDbDLBlockInfoList()
		{
			// 格納される要素の数を初期化
			DbElementInfo[] elemInfoArray
				= new DbElementInfo[(int)DLBlockInfoId.DLBLOCK_ELEMENT_NUM];

			// 要素の初期化
			// DL_PC_Loop
			elemInfoArray[(int)DLBlockInfoId.DL_PC_Loop].elemName = "DL_PC_Loop";
			// DL has a single descriptor, since DLBLOCK_ELEMENT_NUM is 1.
			elemInfoArray[(int)DLBlockInfoId.DL_PC_Loop].elemType = (byte)DbElemType.DB_PARENT_ELEM;

			// 有効データフラグの初期化
			for(int i = 0; i < (int)DLBlockInfoId.DLBLOCK_ELEMENT_NUM; i++)
			{
				// XMLに登録する属性値のみ設定
				elemInfoArray[i].isValidData = false;
			}

			DbElementInfoList dbElementInfoList;
			dbElementInfoList.dbElemInfo = elemInfoArray;
			// elemNum matches the one-slot array.
			dbElementInfoList.elemNum = (uint)DLBlockInfoId.DLBLOCK_ELEMENT_NUM;

			return dbElementInfoList;
		}

		/// <summary>
		/// Simulatorブロック情報リストに格納されるXMLエレメント情報を初期化します。
		/// </summary>
		/// <returns>Simulatorブロック情報リスト</returns>
		private DbElementInfoList InitSimulatorBlockInfoList()
		{
			// 格納される要素の数を初期化
			DbElementInfo[] elemInfoArray
				= new DbElementInfo[(int)SimulatorBlockInfoId.SIMULATOR_BLOCK_ELEMENT_NUM];

			// 要素の初期化
			// InstallFolder
			elemInfoArray[(int)SimulatorBlockInfoId.InstallFolder].elemName = "InstallFolder";
			// InstallFolder and Parameter are text entries whose elemObject receives the strings
			// set in SetSimulatorBlockInfo.
			elemInfoArray[(int)SimulatorBlockInfoId.InstallFolder].elemType = (byte)DbElemType.DB_TEXT_ELEM;

			// Parameter
			elemInfoArray[(int)SimulatorBlockInfoId.Parameter].elemName = "Parameter";
			elemInfoArray[(int)SimulatorBlockInfoId.Parameter].elemType = (byte)DbElemType.DB_TEXT_ELEM;

			// PSRs
			elemInfoArray[(int)SimulatorBlockInfoId.PSRs].elemName = "PSRs";
			// PSRs is a parent entry. SetSimulatorBlock adds its PSR children and count attribute.
			elemInfoArray[(int)SimulatorBlockInfoId.PSRs].elemType = (byte)DbElemType.DB_PARENT_ELEM;
			
			// IsSaveSimulatorData
			elemInfoArray[(int)SimulatorBlockInfoId.IsSaveSimulatorData].elemName = "IsSaveSimulatorData";
			// IsSaveSimulatorData is a value entry holding the bool from GetIsSaveSmulatorData.
			elemInfoArray[(int)SimulatorBlockInfoId.IsSaveSimulatorData].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// 有効データフラグの初期化
			for(int i = 0; i < (int)SimulatorBlockInfoId.SIMULATOR_BLOCK_ELEMENT_NUM; i++)
			{
				// XMLに登録する属性値のみ設定
				elemInfoArray[i].isValidData = false;
			}

			DbElementInfoList dbElementInfoList;
			dbElementInfoList.dbElemInfo = elemInfoArray;
			// SIMULATOR_BLOCK_ELEMENT_NUM is 4, one slot for each of the four real members.
			dbElementInfoList.elemNum = (uint)SimulatorBlockInfoId.SIMULATOR_BLOCK_ELEMENT_NUM;

			return dbElementInfoList;
		}

		/// <summary>
		/// 安全領域情報リストに格納されるXMLエレメント情報を初期化します。
		/// </summary>
		/// <returns>安全領域情報リスト</returns>
		private DbElementInfoList InitDbSafetyAreaInfoList()
		{
			// 格納される要素の数を初期化
			DbElementInfo[] elemInfoArray
				= new DbElementInfo[(int)SafetyAreaInfoId.SAFETYAREA_ELEMENT_NUM];

			// 要素の初期化
			// Title_Area
			elemInfoArray[(int)SafetyAreaInfoId.Title_Area].elemName = "Title_Area";
			// Both areas are value entries, matching the uint reads in CreateSafetyAreaInfoStruct.
			elemInfoArray[(int)SafetyAreaInfoId.Title_Area].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// Action_Area
			elemInfoArray[(int)SafetyAreaInfoId.Action_Area].elemName = "Action_Area";
			elemInfoArray[(int)SafetyAreaInfoId.Action_Area].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// 有効データフラグの初期化
			for(int i = 0; i < (int)SafetyAreaInfoId.SAFETYAREA_ELEMENT_NUM; i++)
			{
				// XMLに登録する属性値のみ設定
				elemInfoArray[i].isValidData = false;
			}

			DbElementInfoList dbElementInfoList;
			dbElementInfoList.dbElemInfo = elemInfoArray;
			// SAFETYAREA_ELEMENT_NUM is 2.
			dbElementInfoList.elemNum = (uint)SafetyAreaInfoId.SAFETYAREA_ELEMENT_NUM;

			return dbElementInfoList;
		}

		/// <summary>
		/// 拡張子権限リスト情報リストに格納されるXMLエレメント情報を初期化します。
		/// </summary>
		/// <returns>拡張子権限リスト情報リスト</returns>
		private DbElementInfoList InitDbEextentionListInfoList()
		{
			// 格納される要素の数を初期化
			DbElementInfo[] elemInfoArray
				= new DbElementInfo[(int)EextentionListBlockInfoId.EextentionListBLOCK_ELEMENT_NUM];

			// 要素の初期化
			// CodingType_Loop
			elemInfoArray[(int)EextentionListBlockInfoId.CodingType_Loop].elemName = "CodingType_Loop";
			// CodingType_Loop is described as a text entry with a null value, while
			// CreateExtentionListInfoStruct treats it only as a container of CodingType children.
			elemInfoArray[(int)EextentionListBlockInfoId.CodingType_Loop].elemType = (byte)DbElemType.DB_TEXT_ELEM;
			// 有効データフラグの初期化
			for(int i = 0; i < (int)EextentionListBlockInfoId.EextentionListBLOCK_ELEMENT_NUM; i++)
			{
				// XMLに登録する属性値のみ設定
				elemInfoArray[i].isValidData = false;
			}

			DbElementInfoList dbElementInfoList;
			dbElementInfoList.dbElemInfo = elemInfoArray;
			// EextentionListBLOCK_ELEMENT_NUM is 1.
			dbElementInfoList.elemNum = (uint)EextentionListBlockInfoId.EextentionListBLOCK_ELEMENT_NUM;

			return dbElementInfoList;
		}
		/// <summary>
		/// システムブロック情報リストに格納されるXMLエレメント情報を初期化します。
		/// </summary>
		/// <returns>システムブロック情報リスト</returns>
		private DbElementInfoList InitDbSystemInfoList()
		{
			// 格納される要素の数を初期化
			DbElementInfo[] elemInfoArray
				= new DbElementInfo[(int)SystemInfoId.SYSTEM_ELEMENT_NUM];

			// 要素の初期化
			// Culture
			elemInfoArray[(int)SystemInfoId.Culture].elemName = "Culture";
			// SYSTEM_ELEMENT_NUM is 15, so the slots run from 0 to 14 in enum order. The
			// NumberingPageIDType slot (11) gets no name or type here and is never enabled.
			elemInfoArray[(int)SystemInfoId.Culture].elemType = (byte)DbElemType.DB_TEXT_ELEM;

			// UserInfomationFilePath
			elemInfoArray[(int)SystemInfoId.UserInfomationFilePath].elemName = "UserInfomationFilePath";
			elemInfoArray[(int)SystemInfoId.UserInfomationFilePath].elemType = (byte)DbElemType.DB_TEXT_ELEM;

			// MuxBlock
			elemInfoArray[(int)SystemInfoId.MUX_Block].elemName = "MUX_Block";
			// The five block entries are parent entries. Their contents are written separately by
			// the block setters.
			elemInfoArray[(int)SystemInfoId.MUX_Block].elemType = (byte)DbElemType.DB_PARENT_ELEM;

			// DL_BLock
			elemInfoArray[(int)SystemInfoId.DL_Block].elemName = "DL_Block";
			elemInfoArray[(int)SystemInfoId.DL_Block].elemType = (byte)DbElemType.DB_PARENT_ELEM;

			// Simulator_Block
			elemInfoArray[(int)SystemInfoId.Simulator_Block].elemName = "Simulator_Block";
			elemInfoArray[(int)SystemInfoId.Simulator_Block].elemType = (byte)DbElemType.DB_PARENT_ELEM;

			// Safety_Area
			elemInfoArray[(int)SystemInfoId.Safety_Area].elemName = "Safety_Area";
			elemInfoArray[(int)SystemInfoId.Safety_Area].elemType = (byte)DbElemType.DB_PARENT_ELEM;

			// AutoBackup_Interval
			elemInfoArray[(int)SystemInfoId.AutoBackup_Interval].elemName = "AutoBackupInterval";
			// The written element name AutoBackupInterval differs from the enum member name.
			// CreateSystemInfoStruct matches the written spelling.
			elemInfoArray[(int)SystemInfoId.AutoBackup_Interval].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// IsLogging
			elemInfoArray[(int)SystemInfoId.IsLogging].elemName = "IsLogging";
			elemInfoArray[(int)SystemInfoId.IsLogging].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// LogFilePath
			elemInfoArray[(int)SystemInfoId.LogFilePath].elemName = "LogFilePath";
			elemInfoArray[(int)SystemInfoId.LogFilePath].elemType = (byte)DbElemType.DB_TEXT_ELEM;

			// NumBackupPrjOpened
			elemInfoArray[(int)SystemInfoId.NumBackupPrjOpened].elemName = "NumBackupPrjOpened";
			elemInfoArray[(int)SystemInfoId.NumBackupPrjOpened].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// ProjectBackupPath
			elemInfoArray[(int)SystemInfoId.ProjectBackupPath].elemName = "ProjectBackupPath";
			elemInfoArray[(int)SystemInfoId.ProjectBackupPath].elemType = (byte)DbElemType.DB_TEXT_ELEM;

			// NumberingType
			elemInfoArray[(int)SystemInfoId.NumberingType].elemName = "NumberingType";
			elemInfoArray[(int)SystemInfoId.NumberingType].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// EextentionList;
			elemInfoArray[(int)SystemInfoId.EextentionList].elemName = "ExtentionList_Block";
			// The enum member is spelled EextentionList, but the element name is
			// ExtentionList_Block, the same name used in ExtentionListElementPath.
			elemInfoArray[(int)SystemInfoId.EextentionList].elemType = (byte)DbElemType.DB_PARENT_ELEM;

			//	偶発点自動生成の生成間隔
			elemInfoArray[(int)SystemInfoId.APIntervalPGAutoEncode].elemName = "APIntervalPGAutoEncode";
			elemInfoArray[(int)SystemInfoId.APIntervalPGAutoEncode].elemType = (byte)DbElemType.DB_VALUE_ELEM;

			// 有効データフラグの初期化
			for(int i = 0; i < (int)SystemInfoId.SYSTEM_ELEMENT_NUM; i++)
			{
				// XMLに登録する属性値のみ設定
				elemInfoArray[i].isValidData = false;
			}

			DbElementInfoList dbElementInfoList;
			dbElementInfoList.dbElemInfo = elemInfoArray;
			// elemNum equals the full array length of 15, including the unnamed slot.
			dbElementInfoList.elemNum = (uint)SystemInfoId.SYSTEM_ELEMENT_NUM;

			return dbElementInfoList;
		}

		#endregion
		#region 削除処理

		/// <summary>
		/// MUXブロック情報を削除します。
		/// </summary>
		/// <returns>true:成功、false:失敗</returns>
		public bool RemoveMUXBlock()
		{
			// Starts false, so a missing block returns false.
			bool	ret = false;
			DbNode muxBlockNode = access.SearchElementByXpath(MUXBlockElementPath, null);
			if(muxBlockNode != null)
			{
				// ノードを削除する
				access.DeleteChildrenElement(muxBlockNode);
				// true means the block was found and its children cleared. The empty block element
				// itself stays, so later setters can still find it.
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// DLブロック情報を削除します。
		/// </summary>
		/// <returns>true:成功、false:失敗</returns>
		public bool RemoveDLBlock()
		{
			bool	ret = false;
			DbNode dlBlockNode = access.SearchElementByXpath(DLBlockElementPath, null);
			if(dlBlockNode != null)
			{
				// ノードを削除する
				access.DeleteChildrenElement(dlBlockNode);
				// Only DL_Block's children are removed; the element remains for SetDLBlock.
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// Simulatorブロック情報を削除します。
		/// </summary>
		/// <returns>true:成功、false:失敗</returns>
		public bool RemoveSimulatorBlock()
		{
			bool	ret = false;
			DbNode simulatorNode = access.SearchElementByXpath(SimulatorBlockElementPath, null);
			if(simulatorNode != null)
			{
				// ノードを削除する
				access.DeleteChildrenElement(simulatorNode);
				// The PSRs count and all simulator values go with the children; the
				// Simulator_Block element stays.
				ret = true;
			}
			
			return ret;
		}

		/// <summary>
		/// 安全領域情報を削除します。
		/// </summary>
		/// <returns>true:成功、false:失敗</returns>
		public bool RemoveSafetyAreaInfo()
		{
			bool	ret = false;
			DbNode safetyAreaNode = access.SearchElementByXpath(SafetyAreaElementPath, null);
			if(safetyAreaNode != null)
			{
				// ノードを削除する
				access.DeleteChildrenElement(safetyAreaNode);
				// Both area elements are removed, so a later read returns a SafetyAreaInfo with
				// neither area set.
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// 拡張子権限リストを削除します。
		/// </summary>
		/// <returns>true:成功、false:失敗</returns>
		public bool RemoveExtentionListBlock()
		{
			bool	ret = false;

			// 拡張エレメントルートの位置を取得する
			DbNode extentionListNode = access.SearchElementByXpath(ExtentionListElementPath, null);
			if(extentionListNode != null)
			{
				// ノードを削除する
				access.DeleteChildrenElement(extentionListNode);
				// After clearing, GetExtentionListInfo returns null, because the block has no
				// children.
				ret = true;
			}
			
			return ret;
		}

		/// <summary>
		/// 全体的なシステム情報を削除します。
		/// </summary>
		/// <returns>true:成功、false:失敗</returns>
		public bool RemoveSystemInfo()
		{
			// Starts false, so a missing system_Info element returns false.
			bool	ret = false;
			DbNode rootNode = access.SearchElementByXpath(SystemInfoElementPath, null);
			if(rootNode != null)
			{
				// ノードを削除する
				access.DeleteChildrenElement(rootNode);
				// The block elements are added again empty so that later Set calls can find them.
				access.AddTextElement("MUX_Block", null, rootNode);
				access.AddTextElement("DL_Block", null, rootNode);
				access.AddTextElement("Simulator_Block", null, rootNode);
				access.AddTextElement("Safety_Area", null, rootNode);
				access.AddTextElement("ExtentionList_Block", null, rootNode);
				// Flat settings such as Culture and LogFilePath are gone after this; only the five
				// empty block elements remain.
				ret = true;
			}
			
			return ret;
		}
		#endregion

		#region ファイル操作関連

		/// <summary>
		/// システム情報をファイルに保存します。
		/// </summary>
		/// <param name="filePath">保存するファイルパス</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool SaveSystemXML(string filePath)
		{
			// Persists the whole document held by access, not only the system section, and returns
			// whatever SaveXml reports.
			return access.SaveXml(filePath);
		}

		/// <summary>
		/// ファイルからシステム情報を取得する（usrinfo.xml）
		/// ※XMLインスタンスが強制的に上書きされる
		/// </summary>
		/// <param name="filePath">ロードするファイルパス</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool LoadSystemXML(string filePath)
		{
			// The previous access object is dropped, so any DbNode obtained from it no longer
			// belongs to the current document.
			bool ret = false;
			// 現在のインスタンスを解放
			access = null;
			// XMLファイルを生成する
			access = new BdAuthoringAccessXml(filePath);
			// Returns true unconditionally. Unlike the constructor, this path does not add missing
			// system_Info or block elements, so on a file lacking them the getters return null and
			// the setters return false.
			ret = true;
			return ret;
		}

		#endregion
    }
}
