/*
 * Reads and writes the parts of m_dataSet that describe asset file dependencies, update flags,
 * background colours and ordered child rows. GetDependentFilePathsByTypes collects row IDs from
 * the asset tables for each requested type and passes each ID to GetDependentFilePathsByID. That
 * method returns the registered file path plus extra paths from a type-specific Fetch helper,
 * several of which derive .mui and .xui names from a path ending in .ves. Object flags are read
 * and written on rows found by primary key, while layout flags live in a one-row table that the
 * setter creates on first use. The Util region keeps owner-linked child tables in step with a new
 * ID list by rewriting Order values and deleting rows that are no longer listed.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Library.Mui;

using QuareTor.Common.Error;

namespace QuareTor.Database.DataSet
{
	public partial class DataSetAccessor
	{
		#region ODS Method

		/// <summary>
		/// O-DSディスク構成情報のID一覧を返します。
		/// </summary>
		/// <returns>O-DSディスク構成情報のID配列。</returns>
		public ArrayList GetODSIdList()
		{
			// Returns the ID column of the O-DS table through the shared column helper; the same
			// table is used below to short-circuit dependency lookups.
			return GetColumnObjectList("ID", m_dataSet.OdsesTable);
		}

		#endregion

		#region GetObjectReferenceOriginIdList Method Group

		/// <summary>
		/// 参照元オブジェクトIDリストを返す。
		/// </summary>
		/// <param name="idRef">そのテーブルから参照されているかもしれないID</param>
		/// <returns>参照元オブジェクトIDリスト</returns>
		private ArrayList GetAssetReferenceOriginIdList(long idRef)
		{
			// Reverse lookup: the asset is found through ClipStreamInfo rows whose StreamAssetId
			// equals idRef, and the owners of those rows are returned.
			ArrayList result = new ArrayList();

			// Every stream row that points at the asset is returned, so one parent holding two
			// such streams appears twice in the result.
			ArrayList rows = SelectDataRows(m_dataSet.ClipStreamInfoTable, "StreamAssetId", idRef);

			foreach(System.Data.DataRow row in rows)
			{
				// A field that was never set reads as DBNull, not null; both are skipped so that
				// only real owner IDs reach Convert.
				if(!(row["ParentObjectID"] == System.DBNull.Value || row["ParentObjectID"] == null))	// ParentObjectIDがnullでなかったら
				{
					// Convert.ToInt64 accepts any numeric column type and gives a uniform long,
					// whatever integer width ParentObjectID is stored with.
					result.Add( Convert.ToInt64( row["ParentObjectID"] ) );
				}
			}

			return result;
		}

		/// <summary>
		/// 参照元オブジェクトIDリストを返す。
		/// </summary>
		/// <param name="idRef">Audioとして参照先になっているかもしれない資源のID</param>
		/// <returns>参照元オブジェクトIDリスト</returns>
		public ArrayList GetAudioReferenceOriginIdList(long idRef)
		{
			// The asset kind does not change the query: all three public wrappers run the same
			// StreamAssetId search.
			return GetAssetReferenceOriginIdList(idRef);
		}

		/// <summary>
		/// 参照元オブジェクトIDリストを返す。
		/// </summary>
		/// <param name="idRef">PGTextStとして参照先になっているかもしれない資源のID</param>
		/// <returns>参照元オブジェクトIDリスト</returns>
		public ArrayList GetPgTextStReferenceOriginIdList(long idRef)
		{
			// Same shared lookup as the Audio variant, for PGTextSt assets.
			return GetAssetReferenceOriginIdList(idRef);
		}

		/// <summary>
		/// 参照元オブジェクトIDリストを返す。
		/// </summary>
		/// <param name="idRef">IGとして参照先になっているかもしれない資源のID</param>
		/// <returns>参照元オブジェクトIDリスト</returns>
		public ArrayList GetIgReferenceOriginIdList(long idRef)
		{
			// Same shared lookup as the Audio variant, for IG assets.
			return GetAssetReferenceOriginIdList(idRef);
		}

		#endregion


		#region GetFileSystemDependentAssetPaths

		/// <summary>
		/// 指定したテーブルの全行からIDを取得し、リストに格納する。
		/// </summary>
		/// <remarks>
		/// 取得対象となるのは、Row.State != Detached, Deletedのもの
		/// </remarks>
		/// <param name="table">対象とするテーブル</param>
		/// <param name="idList">IDの格納先</param>
		private void AddIDsOfTable(System.Data.DataTable table, ref ArrayList idList)
		{
			// Scans every row in the collection, including rows removed from the DataSet view, so
			// state filtering is done by hand.
			foreach (System.Data.DataRow row in table.Rows)
			{
				// Reading a field of a Deleted row's current version throws
				// DeletedRowInaccessibleException, so these rows must be skipped before the ID is
				// read.
				if (row.RowState == System.Data.DataRowState.Detached ||
					row.RowState == System.Data.DataRowState.Deleted)
				{
					continue;
				}
				// The boxed column value is stored as it is; GetDependentFilePathsByTypes later
				// unboxes each entry as long, so the ID column must hold longs.
				idList.Add(row["ID"]);
			}
		}

		/// <summary>
		/// 指定された型の資産に依存するファイルのパスを
		/// 取得し、返す。
		/// </summary>
		/// <param name="types">DB資産型</param>
		/// <param name="includesVirtualAssets">バーチャル資産を含むかどうか</param>
		/// <returns>(<c>key</c>: 資産のID, <c>value</c>: ファイルのパスの配列) 
		/// 型のペアが格納された辞書</returns>
		public IDictionary GetDependentFilePathsByTypes(DbDataObjectType[] types, bool includesVirtualAssets)
		{
			// Scratch list of boxed IDs from every table that matches the requested types, in
			// table order.
			ArrayList ids = new ArrayList();
			// Each requested type adds the IDs of one or more tables; types that match no table
			// add nothing.
			foreach (DbDataObjectType type in types)
			{
				switch (type)
				{
					// Playlists and play items have no asset table here, so they are skipped the
					// same way as unknown types.
					case DbDataObjectType.PLAYLIST:
					case DbDataObjectType.PLAYITEM:
					{
						continue;
					}
						
					case DbDataObjectType.IG:
					{
						AddIDsOfTable(m_dataSet.IGsTable, ref ids);
						continue;
					}
					
					case DbDataObjectType.PG:
					{
						AddIDsOfTable(m_dataSet.PGsTable, ref ids);
						continue;
					}
					case DbDataObjectType.TEXT_SUBTITLE:
					{
						AddIDsOfTable(m_dataSet.TextSTsTable, ref ids);
						continue;
					}
					case DbDataObjectType.AUDIO:
					{
						AddIDsOfTable(m_dataSet.AudiosTable, ref ids);
						continue;
					}
					case DbDataObjectType.VIDEO:
					{
						AddIDsOfTable(m_dataSet.VideosTable, ref ids);
						continue;
					}
					case DbDataObjectType.STILL_IMAGE:
					{
						// STILL_IMAGE covers two tables: PNG IDs are added first, then TIFF IDs.
						AddIDsOfTable(m_dataSet.PngsTable, ref ids);
						AddIDsOfTable(m_dataSet.TiffsTable, ref ids);
						continue;
					}
					case DbDataObjectType.SOUND:
					{
						AddIDsOfTable(m_dataSet.SoundsTable, ref ids);
						continue;
					}
					case DbDataObjectType.FONT:
					{
						AddIDsOfTable(m_dataSet.FontsTable, ref ids);
						continue;
					}
					case DbDataObjectType.BDJO:
					{
						AddIDsOfTable(m_dataSet.BDJObjectsTable, ref ids);
						continue;
					}
					case DbDataObjectType.JAR:
					{
						AddIDsOfTable(m_dataSet.JarsTable, ref ids);
						continue;
					}
					default:
					{
						continue;
					}
				}
			}
			// 資産のIDごとに依存しているファイルのパスを求める
			Hashtable dependencies = null;
			// Pre-sizing the Hashtable to the ID count avoids rehashing; an empty list falls back
			// to the default capacity.
			if (ids.Count > 0)
			{
				dependencies = new Hashtable(ids.Count);
			}
			else
			{
				dependencies = new Hashtable();
			}

			// Every ID becomes a key. If a type is listed twice, or an ID occurs in two tables,
			// Hashtable.Add throws ArgumentException, so the caller must pass distinct types whose
			// IDs do not overlap.
			foreach (long id in ids)
			{
				// Virtual assets are not dropped here: when includesVirtualAssets is false they
				// still get a key, mapped to an empty array.
				string[] filePaths = GetDependentFilePathsByID(id, includesVirtualAssets);
				dependencies.Add(id, filePaths);
			}
			// The list is local scratch; only the dictionary is returned.
			ids.Clear();

			return dependencies;
		}

		/// <summary>
		/// 指定された資産に依存するファイルのパスを取得し、ファイルのパスの配列として返す。
		/// </summary>
		/// <remarks>
		/// 資産に依存するファイルとは、TS作成時できれば配置していることが望ましいとされている
		/// ファイルのこと。
		/// つまり、資産ファイル自身(MUIFilePath のことではなく、DBに登録されたファイルのパスのこと)、
		/// オーサリングツールで自動生成したDBと同市フォルダ直下のMUIファイル、特殊資産の部品とみなされるVESファイル等。
		/// </remarks>
		/// <example>
		/// 資産のエンコードタイプが
		/// <c>DbEncodeType.Video_*</c>であった場合、
		/// <list type="bullet">
		/// <item>foo/bar.m2v</item>
		/// <item>foo/bar.m2v.mui</item>
		/// <item>foo/bar_video1.ves</item>
		/// <item>foo/bar_video2.ves</item>
		/// </list>
		/// の4つのファイルに依存している。<br />
		/// 返す場合、<br />
		/// <c>{"foo/bar.m2v", "foo/bar.m2v.mui", "foo/bar_video1.ves", "foo/bar_video2.ves"}</c>
		/// のように、ファイルパスのstring配列にして返す。<br />
		/// 場合によっては、ファイルパスの重複等、未整理のファイルパスを返すこともあるため、
		/// 呼び出し側で整理する必要がある。
		/// </example>
		/// <param name="id">資産のID</param>
		/// <param name="includesVirtualAssets">バーチャル資産を含むかどうか</param>
		/// <returns>ファイルパスの配列。
		/// DbPOPをIDにしてるときは常に長さ0の配列を返す。</returns>
		public string[] GetDependentFilePathsByID(long id, bool includesVirtualAssets)
		{
			//*********************************************************************
			// DbPOPの場合はコピー処理対象にするファイルは存在せず、
			// 単に、Objectディレクトリを作成するのみ
			// 必ずDbVideo, DbAudio, DbGraphicsのいずれかが呼び出し元にいるため、
			// 0の要素しかないものを返して終了する。
			// 現状GUIの都合上DbPOPは、これらの型以外になりえないのでそのままにしておく
			//*********************************************************************
			if (m_dataSet.OdsesTable.Rows.Find(id) != null)
			{
				// O-DS IDs return an empty array before any other lookup, so the virtual-asset
				// check and the type switch never run for them.
				string[] strs = new string[0];
				return strs;
			}

			//*********************************************************************
			// バーチャルの場合はバーチャルの資産処理であるべき。
			//*********************************************************************
			if (!includesVirtualAssets)
			{
				// The virtual check runs only when virtual assets are excluded; a missing or
				// Deleted DbObjects row falls through and is treated as non-virtual.
				System.Data.DataRow dataRow1 = m_dataSet.DbObjectsTable.Rows.Find(id);
				if (dataRow1 != null && dataRow1.RowState != System.Data.DataRowState.Deleted)
				{
					object obj1 = dataRow1["IsVirtual"];
					// IsVirtual counts only when it is a real true value; DBNull or null is
					// treated as non-virtual.
					if (obj1 != System.DBNull.Value && obj1 != null && (bool)obj1 == true)
					{
						string[] strs = new string[0];
						return strs;
					}
				}
			}

			//*********************************************************************
			// 取得の開始
			//*********************************************************************
			ArrayList list = new ArrayList();

			// 中心となるファイルのパス
			string ownerPath = null;

			// 登録されたリソースのパスを取得
			System.Data.DataRow row1 = m_dataSet.FileResourcesTable.Rows.Find(id);
			// Without a live FileResources row, ownerPath stays null, and the helpers that derive
			// names from it then add nothing.
			if(row1 != null && row1.RowState != System.Data.DataRowState.Deleted)
			{
				object obj1 = row1["FilePath"];
				if(obj1 != System.DBNull.Value && obj1 != null)
				{
					// The registered path is both the first element of the result and the base
					// from which the helpers derive sidecar names.
					ownerPath = (string)obj1;
					list.Add((string)obj1);						// 資産ファイルのパス
				}
			}

			// それぞれのエンコード形式でのみ返すファイル
			DbDataObjectType type = GetDbDataObjectTypeByID(id);
			switch (type)
			{
				// Example: owner "foo/bar.ves" with EsFilePathList {"foo/a.m2v"} gives
				// {"foo/bar.ves", "foo/a.m2v", "foo/bar.mui", "foo/bar.xui"}.
				case DbDataObjectType.VIDEO:
				{
					FetchDependentFilePathsOfVideo(id, ownerPath, list);
				}
				break;
			
				case DbDataObjectType.AUDIO:
				{
					FetchDependentFilePathsOfAudio(id, ownerPath, list);
				}
				break;
				
				// All three graphics kinds share one rule: the owner path with ".mui" appended.
				case DbDataObjectType.IG:
				case DbDataObjectType.PG:
				case DbDataObjectType.TEXT_SUBTITLE:
				{
					FetchDependentFilePathsOfGraphics(id, ownerPath, list);
				}
				break;
				
				// ownerでは得られない資材
				case DbDataObjectType.PLAYLIST:
				// These types get no extra paths, so the result holds at most the registered file
				// path.
				case DbDataObjectType.PLAYITEM:
				case DbDataObjectType.STILL_IMAGE:
				case DbDataObjectType.SOUND:
				case DbDataObjectType.FONT:
				case DbDataObjectType.BDJO:
				case DbDataObjectType.JAR:
				default:
				{
				}
				break;
			}

			// 結果出力
			string[] strs1 = new string[list.Count];
			list.CopyTo(strs1);
			return strs1;
		}

		/// <summary>
		/// ビデオエンコードされたDBに登録されているファイルの依存関係を
		/// 取得する。
		/// </summary>
		/// <param name="id">ビデオエンコードされたDB資産のID</param>
		/// <param name="fileResourcePath">メインとなるファイルのパス</param>
		/// <param name="list">依存関係を登録するリスト</param>
		private void FetchDependentFilePathsOfVideo(long id, string fileResourcePath, ArrayList list)
		{
			// m2vを取得
			System.Data.DataRow row1 = m_dataSet.VideosTable.Rows.Find(id);
			// A missing or Deleted video row skips the list, but the VES step below still runs on
			// the owner path.
			if (row1 != null && row1.RowState != System.Data.DataRowState.Deleted)
			{
				// EsFilePathList holds a collection object that is copied in whole.
				object obj1 = row1["EsFilePathList"];

				// VESファイルのリスト（MUI, XUI）を取得
				if (obj1 != System.DBNull.Value && obj1 != null)
				{
					// All entries are appended in collection order, with no duplicate check; the
					// summary above already notes that callers must clean up the list.
					list.AddRange( (ICollection)obj1 );
				}
			}
			// Adds the .mui/.xui pair only when the owner path ends in .ves.
			FetchDependentFilePathsFromVES(fileResourcePath, list);
		}

		/// <summary>
		/// オーディオエンコードされたDBに登録されているファイルの依存関係を取得する。
		/// </summary>
		/// <param name="id">オーディオエンコードされたDB資産のID</param>
		/// <param name="fileResourcePath">メインとなるファイルのパス</param>
		/// <param name="list">依存関係を登録するリスト</param>
		private void FetchDependentFilePathsOfAudio(long id, string fileResourcePath, ArrayList list)
		{
			// Even when the audio row is missing or Deleted, the final VES step after this block
			// still runs on the owner path.
			System.Data.DataRow row1 = m_dataSet.AudiosTable.Rows.Find(id);
			if(row1 != null && row1.RowState != System.Data.DataRowState.Deleted)
			{
				//*****************************************************************
				// (LPCM B)LPCMのVESファイルの依存関係（マルチチャンネルの場合はファイル選択ダイアログで選択したファイルは全てもしくは最低限表示に必要なもの）
				//*****************************************************************
				if (DbEncodeType.Audio_Wave == (DbEncodeType)row1["EncodeType"]) 
				{
					// Only Wave audio is tested for multi-channel. When the test succeeds, the
					// helper has already added its own .mui, ES and XUI paths, and the early
					// return skips EsFilePath, the Dolby Lossless list and the final VES step.
					if (FetchDependentFilePathsOfMultiChannelWaveFromVES(fileResourcePath, list))
					{
						return; // マルチチャンネルの場合はここで終了
					}
				}

				// DB登録情報として格納されたMUIファイルのパスを取得
				object obj1 = row1["EsFilePath"];
				// Adds the single EsFilePath registered for the asset, when one is set.
				if(obj1 != System.DBNull.Value && obj1 != null)
				{
					list.Add( (string)obj1 );
				}

				//*****************************************************************
				// (Dolby Lossless B) DLLAの場合はサブプレイリスト
				//*****************************************************************
				if (DbEncodeType.Audio_DolbyLossless == (DbEncodeType)row1["EncodeType"])	// DolbyLosslessの場合
				{
					// The sub-file list is stored in AudioAc3Table under the same ID as the audio
					// row.
					System.Data.DataRow row2 = m_dataSet.AudioAc3Table.Rows.Find(id);
					if (row2 != null)
					{
						obj1 = row2["SubMLPFilePaths"];
						if (obj1 != System.DBNull.Value && 
							obj1 != null && 
							obj1 is ArrayList)	// サブプレイリストを表現するMlpFileOnDiskオブジェクトの配列に変換
						{
							// Each element is cast to string by the foreach, so any non-string
							// entry throws InvalidCastException.
							ArrayList mlpFileOnDisks = (ArrayList)obj1;
							foreach (string mlpPath in mlpFileOnDisks)
							{
								// Sub-file paths are appended in stored order after EsFilePath.
								list.Add(mlpPath);
							}
						}
					}
				}
			}
			//*****************************************************************
			// ESファイルの依存関係 (ESファイルを作る予定のもの) (LPCM A)
			//*****************************************************************
			FetchDependentFilePathsFromVES(fileResourcePath, list);
		}

		/// <summary>
		/// ビットマップ形式の画像がエンコードされたDBに登録されているファイルの依存関係を
		/// 取得する。
		/// </summary>
		/// <param name="id">ビットマップ形式の画像がエンコードされたDB資産のID</param>
		/// <param name="fileResourcePath">メインとなるファイルのパス</param>
		/// <param name="list">依存関係を登録するリスト</param>
		private void FetchDependentFilePathsOfGraphics(long id, string fileResourcePath, ArrayList list)
		{
			// A null owner means no registered file, so there is no name to derive. Example:
			// "menu/btn.png" adds "menu/btn.png.mui"; the suffix is added to the full name,
			// extension included, unlike the VES helper, which replaces the extension.
			if (fileResourcePath == null)
			{
				return;
			}
			// ownerのMUIファイルへのパスを取得
			list.Add(fileResourcePath + ".mui");
		}

		/// <summary>
		/// MPEGエンコードされたビデオ、ビットマップから生成される画像、
		/// オーディオのビデオのエレメンタリーファイル（VESファイル）の
		/// 元となるものやメタデータの依存関係をリストにして返す。
		/// </summary>
		/// <remarks>
		/// エレメンタリーファイルのパスのみを返す。
		/// DBを操作して依存関係にあるファイルを取得する場合は、FetchDependentFilePathsOfVideo(), 
		/// FetchDependentFilePathsOfGraphics(), FetchDependentFilePathsOfAudio() など、
		/// 個別の型に対応した同クラスのメソッドを使う。
		/// </remarks>
		/// <param name="fileResourcePath">処理対象のファイルのパス(メインとなるESファイルのこと)</param>
		/// <param name="list">依存関係を登録するリスト</param>
		private void FetchDependentFilePathsFromVES(string fileResourcePath, ArrayList list)
		{
			// No owner path means no VES name to derive from.
			if (fileResourcePath == null)
			{
				return;
			}
			// The lowercase copy is used only for the extension test; the added paths keep the
			// original casing. Example: "Foo/Bar.VES" (length 11) has ".ves" at index 7 = 11 - 4,
			// so "Foo/Bar.mui" and "Foo/Bar.xui" are added; the length test rejects a bare ".ves".
			string path = fileResourcePath.ToLower();

			// ownerのVESファイルへのパス				
			// もし、OWNERファイルがVESファイルでなかったら依存関係を記す必要はない。
			if (fileResourcePath.Length > 4 &&		// 少なくとも.VES以下の文字列以上の長さがないといけない
				path.LastIndexOf(".ves") == (path.Length - 4))	// 拡張子はVES
			{
				// VESファイルが示すMUIファイルへのパスを取得
				string ownerPathWithoutExtension = fileResourcePath.Remove(
					fileResourcePath.Length - 4, 4);
				// The .mui path is added first, then .xui; the caller's result keeps this order.
				list.Add(ownerPathWithoutExtension + ".mui");
				// VESファイルが示すXUIファイルへのパスを取得
				list.Add(ownerPathWithoutExtension + ".xui");
			}
		}

		/// <summary>
		/// マルチチャンネルのLPCMの場合は依存するESファイルのパスの算出 
		/// </summary>
		/// <returns>マルチチャンネルだったかどうか</returns>
		/// <param name="fileResourcePath">VESのファイルパス</param>
		/// <param name="list">依存ファイルパスを格納</param>
		private bool FetchDependentFilePathsOfMultiChannelWaveFromVES(string fileResourcePath, ArrayList list)
		{
			// Stays false for a null path, a non-VES path or a single-channel file; the audio
			// caller reads false as "continue with the normal steps".
			bool isMultiChannel = false;

			if(fileResourcePath == null)
			{
				return isMultiChannel;
			}

			// Lowercased for the case-insensitive extension test; the same lowercase path is
			// passed to MuiXuiVesInfo below.
			string path = fileResourcePath.ToLower();
			// ownerのVESファイルへのパス				
			// もし、OWNERファイルがVESファイルでなかったら依存関係を記す必要はない。
			if (fileResourcePath.Length > 4 &&		// 少なくとも.VES以下の文字列以上の長さがないといけない
				path.LastIndexOf(".ves") == (path.Length - 4))	// 拡張子はVES
			{
				// The VES metadata is read only after the extension test passes, so non-VES owners
				// never create this object.
				MuiXuiVesInfo vesInfo = new MuiXuiVesInfo(path);

				// This result decides whether FetchDependentFilePathsOfAudio returns early.
				isMultiChannel = vesInfo.IsMultiChannelLPCM();

				// ownerのマルチチャンネルのVESファイルへのパス		
				if( isMultiChannel ) 
				{
					// mui
					// VESファイルが示すMUIファイルへのパスを取得
					string ownerPathWithoutExtension = fileResourcePath.Remove(
						fileResourcePath.Length - 4, 4);
					// Same .mui rule as FetchDependentFilePathsFromVES: the last four characters
					// of the original-case path are replaced.
					list.Add(ownerPathWithoutExtension + ".mui");

					// es
					ArrayList allPath = vesInfo.GetAllESPathMultiChannelLPCM();		// VESがマルチチャンネルの場合のESファイルパス

					// ES paths reported by the VES info are appended only when there are any,
					// before the XUI paths.
					if( allPath.Count > 0 )
					{
						list.AddRange(allPath);	
					}

					// xui
					allPath = vesInfo.GetAllXUIPathMultiChannelLPCM();	// VESがマルチチャンネルの場合のXUIファイルパス

					// XUI paths come last, after the .mui path and the ES paths.
					if( allPath.Count > 0 )
					{
						list.AddRange(allPath);	
					}
				}

				// The VES info is disposed once its paths have been read, in both the
				// multi-channel and the single-channel case.
				if (vesInfo != null)
				{
					vesInfo.Dispose();
				}
			}

			// True only when the owner is a VES file that reports multi-channel LPCM.
			return isMultiChannel;
		}

		#endregion


		/// <summary>
		/// 資産のエンコードタイプを返す。
		/// </summary>
		/// <param name="id">資産ID</param>
		/// <returns>資産エンコードタイプ</returns>
		public DbEncodeType GetDbEncodeTypeByID(long id)
		{
			// The object type decides whether the encode type comes from a table row or from a
			// fixed value.
			DbDataObjectType type = GetDbDataObjectTypeByID(id);

			// Stays Unknown when a table-backed type has no row for the ID.
			DbEncodeType encodeType = DbEncodeType.Unknown;
			switch (type)
			{
				case DbDataObjectType.VIDEO:
				{
					System.Data.DataRow row1 = m_dataSet.VideosTable.Rows.Find(id);
					if (row1 != null)
					{
						// EncodeType is unboxed as int and then converted to the enum, so the
						// column must store an int.
						encodeType = (DbEncodeType)(int)row1["EncodeType"];
					}
				}
				break;
			
				case DbDataObjectType.AUDIO:
				{
					System.Data.DataRow row1 = m_dataSet.AudiosTable.Rows.Find(id);
					if (row1 != null)
					{
						encodeType = (DbEncodeType)(int)row1["EncodeType"];
					}
				}
				break;

				case DbDataObjectType.STILL_IMAGE:
				{
					// Still images are looked up in StillImagesTable, not the PNG or TIFF tables
					// used by GetDependentFilePathsByTypes.
					System.Data.DataRow row1 = m_dataSet.StillImagesTable.Rows.Find(id);
					if (row1 != null)
					{
						encodeType = (DbEncodeType)(int)row1["EncodeType"];
					}
				}
				break;

				case DbDataObjectType.SOUND:
				{
					System.Data.DataRow row1 = m_dataSet.SoundsTable.Rows.Find(id);
					if (row1 != null)
					{
						encodeType = (DbEncodeType)(int)row1["EncodeType"];
					}
				}
				break;

				// IG, PG, text subtitle and font kinds each have a fixed encode type, and no row
				// is looked up.
				case DbDataObjectType.IG:
				{
					encodeType = DbEncodeType.InteractiveGraphics;
				}
				break;
				
				case DbDataObjectType.PG:
				{
					encodeType = DbEncodeType.PresentionGraphics;
				}
				break;

				case DbDataObjectType.TEXT_SUBTITLE:
				{
					encodeType = DbEncodeType.TextSubtitle;
				}
				break;

				case DbDataObjectType.FONT:
				{
					encodeType = DbEncodeType.Font_OpenType;
				}
				break;

				// Playlists, play items and any other types return Unknown at once.
				case DbDataObjectType.PLAYLIST:
				case DbDataObjectType.PLAYITEM:
				default:
				{
					return encodeType;		// default value
				}
			}

			return encodeType;
		}

		/// <summary>
		/// IsUpdateの値を取得する。
		/// </summary>
		/// <remarks>指定されたIDのオブジェクトタイプが、指定されたオブジェクトタイプで
		/// なかった場合の動作は不定。</remarks>
		/// <param name="id">オブジェクトのID</param>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <returns>IsUpdateの値</returns>
		public bool GetUpdateFlag(long id, DbDataObjectType objectType)
		{
			// A DBNull IsUpdate reads as true. objectType is not consulted; the lookup is by ID in
			// DbObjectsTable only.
			bool result = true;
			// The ID must exist: a missing row leaves dataRow null, and the indexer below throws
			// NullReferenceException.
			System.Data.DataRow dataRow = m_dataSet.DbObjectsTable.Rows.Find(id);
			
			if(dataRow["IsUpdate"] != System.DBNull.Value) 
			{
				result = (bool)dataRow["IsUpdate"];
			}

			return result;
		}

		/// <summary>
		/// IsUpdateの値をセットする。
		/// </summary>
		/// <remarks>指定されたIDのオブジェクトタイプが、指定されたオブジェクトタイプで
		/// なかった場合の動作は不定。</remarks>
		/// <param name="id">オブジェクトのID</param>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <param name="flag">IsUpdateの値</param>
		/// <returns>正常終了ならtrue</returns>
		public bool SetUpdateFlag(long id, DbDataObjectType objectType, bool flag)
		{
			// As in the getter, objectType plays no part; the ID must exist in DbObjectsTable, or
			// the assignment throws.
			System.Data.DataRow dataRow = m_dataSet.DbObjectsTable.Rows.Find(id);
			dataRow["IsUpdate"] = flag;
			// Returns true whenever no exception was thrown.
			return true;
		}

		/// <summary>
		/// IsUpdateの値をセットする。
		/// </summary>
		/// <param name="id">オブジェクトのID</param>
		/// <param name="flag">IsUpdateの値</param>
		/// <returns>正常終了ならtrue</returns>
		public bool SetUpdateFlag(long id, bool flag)
		{
			// Same write as the typed overload, with no type argument.
			System.Data.DataRow dataRow = m_dataSet.DbObjectsTable.Rows.Find(id);
			dataRow["IsUpdate"] = flag;
			return true;
		}

		/// <summary>
		/// ClipInfoTableのTsUpdateFlagをセットする。
		/// </summary>
		/// <param name="id">オブジェクトのID</param>
		/// <param name="flag">TsUpdateFlagの値</param>
		/// <returns>正常終了ならtrue</returns>
		public bool SetTSUpdateFlag(long id, bool flag)
		{
			// Writes TsUpdateFlag on the ClipInfos row; the ID must exist there, or the assignment
			// throws.
			System.Data.DataRow dataRow = m_dataSet.ClipInfosTable.Rows.Find(id);
			dataRow["TsUpdateFlag"] = flag;
			return true;
		}

		/// <summary>
		/// IsUpdateの値を取得する。(layout)
		/// </summary>
		/// <param name="column">オブジェクトのカラム名</param>
		/// <returns>IsUpdateの値</returns>
		private bool GetLayoutUpdateFlag(string column)
		{
			// Before any layout flag has been set, the table is empty and every layout flag reads
			// as true.
			if(this.m_dataSet.LayoutUpdatedInfoTable.Rows.Count == 0)		// もし資産が存在しなかったら
			{
				return true;
			}
			else
			{
				// Only the first row is read. The named column must hold a bool, because a DBNull
				// value makes the cast throw InvalidCastException.
				return (bool)(this.m_dataSet.LayoutUpdatedInfoTable.Rows[0][column]);
			}
		}

		/// <summary>
		/// IsUpdateの値を取得する。(layout)
		/// </summary>
		/// <returns>IsUpdateの値</returns>
		public bool GetLayoutVolumeUpdateFlag()
		{
			// Each public getter reads one fixed column of the shared single layout row.
			return GetLayoutUpdateFlag("VolumeInfo");
		}

		/// <summary>
		/// IsUpdateの値を取得する。(layout)
		/// </summary>
		/// <returns>IsUpdateの値</returns>
		public bool GetLayoutLayerUpdateFlag()
		{
			// Reads the LayerInfo column of the same row.
			return GetLayoutUpdateFlag("LayerInfo");
		}

		/// <summary>
		/// IsUpdateの値を取得する。(layout)
		/// </summary>
		/// <returns>IsUpdateの値</returns>
		public bool GetLayoutFileEntryListUpdateFlag()
		{
			return GetLayoutUpdateFlag("FileEntryListInfo");
		}

		/// <summary>
		/// IsUpdateの値を取得する。(layout)
		/// </summary>
		/// <returns>IsUpdateの値</returns>
		public bool GetLayoutVirtualPackageUpdateFlag()
		{
			return GetLayoutUpdateFlag("VirtualPackageInfo");
		}

		/// <summary>
		/// IsUpdateの値を取得する。(layout)
		/// </summary>
		/// <returns>IsUpdateの値</returns>
		public bool GetLayoutInterleaveGroupingUpdateFlag()
		{
			return GetLayoutUpdateFlag("InterleaveGroupingInfo");
		}

		/// <summary>
		/// IsUpdateの値を取得する。(layout)
		/// </summary>
		/// <returns>IsUpdateの値</returns>
		public bool GetLayoutCPInfoUpdateFlag()
		{
			// Reads the CPInfo column of the same row.
			return GetLayoutUpdateFlag("CPInfo");
		}

		/// <summary>
		/// IsUpdateの値をセットする。(layout)
		/// </summary>
		/// <param name="column">オブジェクトのカラム名</param>
		/// <param name="flag">IsUpdateの値</param>
		/// <returns>正常終了ならtrue</returns>
		private bool SetLayoutUpdateFlag(string column, bool flag)
		{														// 結局行数1を保ちたいだけの処理
			// Keeps the layout table at one row: the first call creates it and later calls update
			// row 0.
			System.Data.DataRow dataRow = null;


			if(this.m_dataSet.LayoutUpdatedInfoTable.Rows.Count == 0)		//　もし資産が存在しなかったら
			{
				// A new row is Detached until it is added below; its other flag columns keep the
				// table's column defaults.
				dataRow = m_dataSet.LayoutUpdatedInfoTable.NewRow();
			}
			else
			{
				dataRow = this.m_dataSet.LayoutUpdatedInfoTable.Rows[0];
			}		
			// The value is written before the row joins the table, so the added row already
			// carries the requested flag.
			dataRow[column] = flag;

			// Only a new row is added; row 0 is already in the table and must not be added twice.
			if(dataRow.RowState == System.Data.DataRowState.Detached)
			{
				m_dataSet.LayoutUpdatedInfoTable.Rows.Add(dataRow);	
			}

			return true;
		}

		/// <summary>
		/// IsUpdateの値をセットする。(layout)
		/// </summary>
		/// <param name="flag">IsUpdateの値</param>
		/// <returns>正常終了ならtrue</returns>
		public bool SetLayoutVolumeUpdateFlag(bool flag)
		{
			// Each public setter writes one fixed column of the single layout row, which is
			// created on the first call.
			return SetLayoutUpdateFlag("VolumeInfo", flag);
		}

		/// <summary>
		/// IsUpdateの値をセットする。(layout)
		/// </summary>
		/// <param name="flag">IsUpdateの値</param>
		/// <returns>正常終了ならtrue</returns>
		public bool SetLayoutLayerUpdateFlag(bool flag)
		{
			return SetLayoutUpdateFlag("LayerInfo", flag);
		}

		/// <summary>
		/// IsUpdateの値をセットする。(layout)
		/// </summary>
		/// <param name="flag">IsUpdateの値</param>
		/// <returns>正常終了ならtrue</returns>
		public bool SetLayoutFileEntryListUpdateFlag(bool flag)
		{
			return SetLayoutUpdateFlag("FileEntryListInfo", flag);
		}

		/// <summary>
		/// IsUpdateの値をセットする。(layout)
		/// </summary>
		/// <param name="flag">IsUpdateの値</param>
		/// <returns>正常終了ならtrue</returns>
		public bool SetLayoutVirtualPackageUpdateFlag(bool flag)
		{
			return SetLayoutUpdateFlag("VirtualPackageInfo", flag);
		}

		/// <summary>
		/// IsUpdateの値をセットする。(layout)
		/// </summary>
		/// <param name="flag">IsUpdateの値</param>
		/// <returns>正常終了ならtrue</returns>
		public bool SetLayoutInterleaveGroupingUpdateFlag(bool flag)
		{
			return SetLayoutUpdateFlag("InterleaveGroupingInfo", flag);
		}

		/// <summary>
		/// IsUpdateの値をセットする。(layout)
		/// </summary>
		/// <param name="flag">IsUpdateの値</param>
		/// <returns>正常終了ならtrue</returns>
		public bool SetLayoutCPInfoUpdateFlag(bool flag)
		{
			// Writes the CPInfo column of the same row.
			return SetLayoutUpdateFlag("CPInfo", flag);
		}

		/// <summary>
		/// IsUsedContentフラグを設定する。
		/// </summary>
		/// <param name="id">objectのID</param>
		/// <param name="type">objectの型</param>
		/// <param name="isUsedContent">itemsの値</param>
		/// <returns>成功すればtrue</returns>
		public bool SetIsUsedContentFlag(long id, DbDataObjectType type, bool isUsedContent)
		{
			bool result = false;

			// Only playlists and clip infos carry IsUsedContent; any other type returns false and
			// writes nothing.
			switch (type)
			{
				case DbDataObjectType.PLAYLIST:
				{
					// Playlists are keyed in PlayListsTable, clip infos in ClipInfosTable below.
					result = SetIsUsedContentFlagCore(m_dataSet.PlayListsTable, id, isUsedContent);
				}
				break;
				case DbDataObjectType.CLIP_INFO:
				{
					result = SetIsUsedContentFlagCore(m_dataSet.ClipInfosTable, id, isUsedContent);
				}
				break;
				// Unsupported types fall through with result still false.
				default:
				{
				}
				break;
			}

			return result;
		}

		private bool SetIsUsedContentFlagCore(System.Data.DataTable table, long id, bool isUsedContent)
		{
			System.Data.DataRow row = table.Rows.Find(id);
			// The flag is written only when the row exists, the current value is not DBNull and
			// the value differs; a DBNull flag is never replaced by this method.
			if (row != null &&
				row["IsUsedContent"] != System.DBNull.Value &&
				(bool)row["IsUsedContent"] != isUsedContent)
			{
				row["IsUsedContent"] = isUsedContent;
			}

			// Returns true even when the row is missing or nothing was written, so the result only
			// tells supported types from unsupported ones.
			return true;
		}

		/// <summary>
		/// IsUsedContentフラグを返す。
		/// </summary>
		/// <param name="id">objectのID</param>
		/// <param name="type">objectの型</param>
		/// <returns>IsUsedContentフラグ</returns>
		public bool GetIsUsedContentFlag(long id, DbDataObjectType type)
		{
			// Unsupported types read as false.
			bool result = false;

			switch (type)
			{
				case DbDataObjectType.PLAYLIST:
				{
					result = GetIsUsedContentFlagCore(m_dataSet.PlayListsTable, id);
				}
				break;
				case DbDataObjectType.CLIP_INFO:
				{
					result = GetIsUsedContentFlagCore(m_dataSet.ClipInfosTable, id);
				}
				break;
				default:
				{
				}
				break;
			}

			return result;
		}

		private bool GetIsUsedContentFlagCore(System.Data.DataTable table, long id)
		{
			bool result = false;

			// A missing row and a DBNull flag both read as false.
			System.Data.DataRow row = table.Rows.Find(id);
			if (row != null &&
				row["IsUsedContent"] != System.DBNull.Value)
			{
				// Convert.ToBoolean accepts any convertible stored value, not only a boxed bool.
				result = Convert.ToBoolean(row["IsUsedContent"]);
			}

			return result;
		}


		#region BackColorInfoVideoRefs processing

		/// <summary>
		/// 指定したビデオのIDを参照している BackColorInfos テーブルの VideoRef を DBNull にする。
		/// BackColorInfos.VideoRef は AuthDBDataSet.DbDataSetVideoRef ではないため、
		/// DataRelation による自動解除がサポートされない。
		/// ビデオの削除時に、このメソッドを用いて明示的に解除する必要がある。
		/// </summary>
		/// <param name="videoId">ビデオのID。</param>
		public void ClearBackColorInfoVideoRefs(long videoId)
		{
			// Finds every BackColorInfos row whose VideoRef equals the video ID; several rows can
			// point at the same video.
			ArrayList bc_rows = SelectDataRows(m_dataSet.BackColorInfosTable, "VideoRef", videoId);
			foreach (System.Data.DataRow bc_row in bc_rows)
			{
				// Only the reference is cleared; the rows themselves stay.
				bc_row["VideoRef"] = System.DBNull.Value;
			}
		}

		/// <summary>
		/// 指定したＩＤの静止画を参照している BackColorInfos テーブルの ImageRef を DBNull にする。
		/// </summary>
		/// <param name="imageId">静止画のＩＤ</param>
		public void ClearBackColorInfoStillImageRefs(long imageId)
		{
			// Same clearing rule as the video method, applied to ImageRef.
			ArrayList bc_rows = SelectDataRows(m_dataSet.BackColorInfosTable, "ImageRef", imageId);
			foreach (System.Data.DataRow bc_row in bc_rows)
			{
				bc_row["ImageRef"] = System.DBNull.Value;
			}
		}

		#endregion


		#region DbBackColorInfo

		/// <summary>
		/// 指定した親IDに対応する背景色情報を返す。
		/// </summary>
		/// <param name="parentId">親ID。</param>
		/// <returns>背景色情報。</returns>
		protected DbBackColorInfo GetBackColorInfo(long parentId)
		{
			// Returns null when there is no BackColorInfos row keyed by parentId.
			DbBackColorInfo bcInfo = null;
			System.Data.DataRow dataRow = m_dataSet.BackColorInfosTable.Rows.Find(parentId);
			if (dataRow != null)
			{
				bcInfo = new DbBackColorInfo();

				// ImageRef
				if (dataRow["ImageRef"] != System.DBNull.Value)
				{
					// Each reference is set only when the column is not DBNull; unset columns
					// leave the object's own defaults.
					bcInfo.SetImageRef(ConvertToIDRef(dataRow["ImageRef"]));
				}

				// VideoRef
				if (dataRow["VideoRef"] != System.DBNull.Value)
				{
					bcInfo.SetVideoRef(ConvertToIDRef(dataRow["VideoRef"]));
				}

				// SetPTS
				if (dataRow["SetPTS"] != System.DBNull.Value)
				{
					// SetPTS is unboxed as ulong, so the column must store a ulong.
					bcInfo.SetSetPts((ulong)dataRow["SetPTS"]);
				}

				// Yuv Palette
				if (dataRow["YuvPaletteInfo"] != System.DBNull.Value &&
					((byte[])dataRow["YuvPaletteInfo"]).Length == 5)
				{
					// The palette is restored only from exactly five bytes, laid out as EntryId,
					// Y, Cr, Cb, T at offsets 0 to 4, the same layout UpdateRowOfBackColorInfos
					// writes. Example: {1, 2, 3, 4, 5} gives EntryId 1, Y 2, Cr 3, Cb 4, T 5.
					DbYUVPalette yuvPalette = new DbYUVPalette();
					byte[] yuvPaletteInfo = (byte[])dataRow["YuvPaletteInfo"];
					long ptr = 0;
					yuvPalette.SetEntryId(yuvPaletteInfo[ptr]);
					yuvPalette.SetY(yuvPaletteInfo[ptr+1]);
					yuvPalette.SetCr(yuvPaletteInfo[ptr+2]);
					yuvPalette.SetCb(yuvPaletteInfo[ptr+3]);
					yuvPalette.SetT(yuvPaletteInfo[ptr+4]);
					bcInfo.SetYuvPalette(yuvPalette);
				}
			}

			return bcInfo;
		}

		/// <summary>
		/// 背景色情報をデータセットに設定する。
		/// </summary>
		/// <param name="bcInfo">背景色情報。</param>
		/// <param name="parentId">親ID</param>
		protected void SetDbBackColorInfoToDataSetCore(DbBackColorInfo bcInfo, long parentId)
		{
			System.Data.DataTable backColorInfos = m_dataSet.BackColorInfosTable;

			// The background-colour row shares its key with its parent object, so there is at most
			// one row per parent.
			System.Data.DataRow row =  backColorInfos.Rows.Find(parentId);
			if (row == null)
			{
				row = backColorInfos.NewRow();
				// A new row takes parentId as its key before it is filled.
				row["ID"] = parentId;
			}
			// Fields are filled before the Add below, so a new row joins the table with all its
			// values set.
			UpdateRowOfBackColorInfos(row, bcInfo);

			// Only a new row is added; an existing row was already changed in place.
			if (row.RowState == System.Data.DataRowState.Detached)
			{
				backColorInfos.Rows.Add(row);
			}
		}

		protected void UpdateRowOfBackColorInfos(System.Data.DataRow row, DbBackColorInfo bcInfo)
		{
			// A null bcInfo leaves the row as it is.
			if (bcInfo != null)
			{
				// An unset flag clears the reference to DBNull; ConvertFromIDRef also turns any
				// negative ID into DBNull.
				row["ImageRef"] = bcInfo.IsImageRefFlg() ?
					ConvertFromIDRef(bcInfo.GetImageRef()) : System.DBNull.Value;
				row["VideoRef"] = bcInfo.IsVideoRefFlg() ?
					ConvertFromIDRef(bcInfo.GetVideoRef()) : System.DBNull.Value;
				// SetPTS is boxed only when its flag is set; otherwise the column is cleared.
				row["SetPTS"] = bcInfo.IsSetPtsFlg() ?
					(object)bcInfo.GetSetPts() : System.DBNull.Value;

				// A null palette leaves the stored palette bytes unchanged, unlike the references
				// above, which are cleared.
				DbYUVPalette yuvPalette = bcInfo.GetYuvPalette();
				if (yuvPalette != null)
				{
					// Packs the palette into five bytes in the order GetBackColorInfo reads back.
					byte[] temp = new byte[5];
					long ptr = 0;
					temp[ptr] = yuvPalette.GetEntryId();
					temp[ptr+1] = yuvPalette.GetY();
					temp[ptr+2] = yuvPalette.GetCr();
					temp[ptr+3] = yuvPalette.GetCb();
					temp[ptr+4] = yuvPalette.GetT();
					row["YuvPaletteInfo"] = temp;
				}
			}
		}

		/// <summary>
		/// 背景色情報を削除する。
		/// </summary>
		/// <param name="parentId">親ＩＤ</param>
		protected void RemoveDbBackColorInfos(long parentId)
		{
			System.Data.DataTable backColorInfos = m_dataSet.BackColorInfosTable;

			// Deleting a parent that has no background-colour row does nothing.
			System.Data.DataRow row = backColorInfos.Rows.Find(parentId);
			if (row != null)
			{
				// Delete marks a stored row Deleted; a row added since the last AcceptChanges is
				// removed outright.
				row.Delete();
			}
		}

		#endregion
			
		#region Util

		/// <summary>
		/// IDのリストを、オーナーIDと順序つきでテーブルに設定する。
		/// </summary>
		/// <param name="list">IDのリスト</param>
		/// <param name="ownerID">オーナーのID</param>
		/// <param name="table">設定先のテーブル</param>
		/// <returns>常にtrue</returns>
		protected bool SetObjectToOwnerTable(System.Collections.ICollection list, long ownerID, System.Data.DataTable table)
		{
			// Order counts from 0 in list order. Rows that are not in the list keep their old
			// owner and order, unlike UpdateOrders. Example: list {7, 9} with owner 5 gives row 7
			// Order 0 and row 9 Order 1.
			int order = 0;
			foreach (long id in list)
			{
				System.Data.DataRow row = table.Rows.Find(id);
				if (row == null)
				{
					row = table.NewRow();
				}
				// The ID is written for both new and existing rows; for an existing row it is the
				// same key value.
				row["ID"] = id;
				row["OwnerID"] = ownerID;
				row["Order"] = order;
				if (row.RowState == System.Data.DataRowState.Detached)
				{
					table.Rows.Add(row);
				}
				order++;
			}
			// Always returns true; failures show up as exceptions from the row writes.
			return true;
		}

		/// <summary>
		/// Orderカラムの値で２つの行を比較する。
		/// </summary>
		/// <param name="x">比較する行</param>
		/// <param name="y">比較する行</param>
		/// <returns>xのOrderからyのOrderを引いた値</returns>
		public static int CompareRowsByOrder(System.Data.DataRow x, System.Data.DataRow y)
		{
			// Both Order values are unboxed as int, so the column must store an int. Example:
			// Orders 2 and 5 give -3, so x sorts first.
			int a = (int)x["Order"];
			int b = (int)y["Order"];
			return a - b;
		}

		/// <summary>
		/// DataRowの配列を引数に、Orderカラムでソートした配列を返す
		/// </summary>
		/// <param name="rows">ソートする配列を</param>
		/// <returns>ソートした配列を</returns>
		protected System.Data.DataRow[] GetRowsWithSortedByOrder(System.Data.DataRow[] rows)
		{
			// Returns a new array and leaves the input array in its original order.
			System.Data.DataRow[] result = new System.Data.DataRow[rows.Length];

			// An empty input gives an empty array.
			if (rows.Length < 1)
			{
				return result;
			}
			else if (rows.Length == 1)
			{
				result[0] = rows[0];
				return result;
			}
			else if (rows.Length == 2)
			{
				// Two rows are swapped only when the first has the strictly larger Order, so equal
				// Orders keep their input order.
				if (CompareRowsByOrder(rows[0], rows[1]) > 0)
				{
					result[0] = rows[1];
					result[1] = rows[0];
				}
				else
				{
					result[0] = rows[0];
					result[1] = rows[1];
				}
				return result;
			}
			else
			{
				// Three or more rows are copied into an ArrayList and sorted there with
				// ByOrderComparer.
				ArrayList arrayList = new ArrayList(rows);
				arrayList.Sort(new ByOrderComparer());
				arrayList.CopyTo(result);

				return result;
			}
		}

		/// <summary>
		///  ソートしたIDを取得する。
		/// </summary>
		/// <param name="rows">ソートする行</param>
		/// <returns>IDの配列</returns>
		protected long[] GetIDsWithSortedByOrder(System.Data.DataRow[] rows)
		{
			// Uses "ID" as the column to read.
			return GetIDsWithSortedByOrder(rows, "ID");
		}
		
		
		/// <summary>
		/// ソートしたIDを取得する。
		/// </summary>
		/// <remarks>
		/// Orderカラムにしたがって、各行を並び替え、IDだけを配列にして返す。
		/// </remarks>
		/// <param name="rows">DataRowの配列</param>
		/// <param name="columnName">IDを格納しているカラム名</param>
		/// <returns>IDの配列</returns>
		protected long[] GetIDsWithSortedByOrder(System.Data.DataRow[] rows, string columnName)
		{
			// Sorts first, then reads the column, so the IDs come back in Order sequence.
			System.Data.DataRow[] sortedRows = GetRowsWithSortedByOrder(rows);

			return GetIDsFromRows(sortedRows, columnName);
		}

		/// <summary>
		/// 行から指定した列のIDの配列を取得する。
		/// </summary>
		/// <param name="rows">行の配列</param>
		/// <param name="columnName">列名</param>
		/// <returns>IDの配列</returns>
		protected long[] GetIDsFromRows(System.Data.DataRow[] rows, string columnName)
		{
			long[] result = new long[rows.Length];
		
			for (int i = 0; i < rows.Length; i++)
			{
				// Each value is unboxed as long; the column must store a long, and a DBNull value
				// throws.
				result[i] = (long)rows[i][columnName];
			}

			return result;
		}

		protected int[] GetBDIDsFromRows(System.Data.DataRow[] rows, string columnName)
		{
			int[] result = new int[rows.Length];
		
			for (int i = 0; i < rows.Length; i++)
			{
				// Same as GetIDsFromRows, for columns that store an int.
				result[i] = (int)rows[i][columnName];
			}

			return result;
		}

		/// <summary>
		/// 指定した行のStateをDeletedにする。
		/// </summary>
		/// <param name="rows">削除する行の配列</param>
		protected void DeleteRows(System.Data.DataRow[] rows)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				// Marks each row Deleted; rows that are already Deleted throw when Delete is
				// called again.
				rows[i].Delete();
			}
		}

		/// <summary>
		/// テーブル内のオーダを更新する。
		/// </summary>
		/// <remarks>
		/// 比較を通して、テーブル内に存在しないオーダの行は削除する。
		/// テーブル内にオーダが存在する場合はそのオーダを更新する。
		/// </remarks>
		/// <param name="dt">更新するテーブル</param>
		/// <param name="newIDs">新しいオーダ</param>
		/// <param name="columnToOwner">対象となるオーダが属しているオーナーを指す</param>
		/// <param name="ownerID"></param>
		protected void UpdateOrders(System.Data.DataTable dt,
			System.Collections.ICollection newIDs,
			string columnToOwner, long ownerID)
		{
			// The rows now owned by ownerID; any row not named in newIDs is deleted at the end.
			System.Collections.ArrayList oldRows =
				SelectDataRows(dt, columnToOwner, ownerID);
			// A copy, so rows can be struck off the deletion set without changing the original
			// selection.
			System.Collections.ArrayList oldRows2 =
				new System.Collections.ArrayList(oldRows);

			int order = 0;
			// Order follows the iteration order of newIDs. Example: owner 10 with rows {1, 2, 3}
			// and newIDs {3, 1, 4} gives 3→0 and 1→1, adds 4 with Order 2, and deletes row 2.
			foreach (object newId in newIDs)
			{
				System.Data.DataRow row = dt.Rows.Find(newId);
				if (row == null)
				{
					row = dt.NewRow();
					// A new row is keyed through the table's single primary-key column, whatever
					// it is named.
					row[dt.PrimaryKey[0]] = newId;
				}
				else
				{
					// A found row is kept, even if it belonged to another owner before this call.
					oldRows2.Remove(row);
				}
				// A row found under another owner is moved to this owner.
				row[columnToOwner] = ownerID;
				row["Order"] = order;
				if (row.RowState == System.Data.DataRowState.Detached)
				{
					dt.Rows.Add(row);
				}
				order++;
			}

			// Rows of this owner that are absent from newIDs are deleted.
			foreach (System.Data.DataRow remainedRow in oldRows2)
			{
				remainedRow.Delete();
			}
		}

		/// <summary>
		/// テーブル内のオーダを更新する。
		/// </summary>
		/// <remarks>
		/// 比較を通して、テーブル内に存在しないオーダの行は削除する。
		/// テーブル内にオーダが存在する場合はそのオーダを更新する。
		/// </remarks>
		/// <param name="dt">更新するテーブル</param>
		/// <param name="firstPartOfPrimaryKey">主キーの１番目の部分</param>
		/// <param name="newIDs">新しいオーダ</param>
		/// <param name="columnToOwner">対象となるオーダが属しているオーナーを指す</param>
		/// <param name="ownerID"></param>
		protected void UpdateOrders(
			System.Data.DataTable dt,
			object firstPartOfPrimaryKey,
			System.Collections.ICollection newIDs,
			string columnToOwner, long ownerID)
		{
			// Same sync as the overload above, for tables whose key is the pair
			// (firstPartOfPrimaryKey, newId).
			System.Collections.ArrayList oldRows =
				SelectDataRows(dt, columnToOwner, ownerID);
			System.Collections.ArrayList oldRows2 =
				new System.Collections.ArrayList(oldRows);

			int order = 0;
			foreach (object newId in newIDs)
			{
				// Both key parts are needed for the lookup; firstPartOfPrimaryKey stays fixed
				// across the whole list.
				System.Data.DataRow row =
					dt.Rows.Find(new object[]{firstPartOfPrimaryKey, newId});
				if (row == null)
				{
					row = dt.NewRow();
					// A new row gets both key columns before the owner and Order columns are set.
					row[dt.PrimaryKey[0]] = firstPartOfPrimaryKey;
					row[dt.PrimaryKey[1]] = newId;
				}
				else
				{
					oldRows2.Remove(row);
				}
				row[columnToOwner] = ownerID;
				row["Order"] = order;
				if (row.RowState == System.Data.DataRowState.Detached)
				{
					dt.Rows.Add(row);
				}
				order++;
			}

			foreach (System.Data.DataRow remainedRow in oldRows2)
			{
				remainedRow.Delete();
			}
		}

		/// <summary>
		/// テーブル内のオーダを更新する。
		/// </summary>
		/// <remarks>
		/// ２つの主キー(ID, OwnerID)を想定している。
		/// 比較を通して、テーブル内に存在しないオーダの行は削除する。
		/// テーブル内にオーダが存在する場合はそのオーダを更新する。
		/// </remarks>
		/// <param name="dt">更新するテーブル</param>
		/// <param name="newIDs">新しいオーダ</param>
		/// <param name="columnToOwner">対象となるオーダが属しているオーナーを指す</param>
		/// <param name="ownerID"></param>
		protected void UpdateOrdersByIDsAndOwner(
			System.Data.DataTable dt,
			System.Collections.ICollection newIDs,
			string columnToOwner, long ownerID)
		{
			// For tables keyed by (ID, owner): the owner is part of the key, so the owner column
			// is never rewritten below.
			System.Collections.ArrayList oldRows =
				SelectDataRows(dt, columnToOwner, ownerID);
			System.Collections.ArrayList oldRows2 =
				new System.Collections.ArrayList(oldRows);

			int order = 0;
			// Each element is unboxed as long, so newIDs must hold longs.
			foreach (long newId in newIDs)
			{
				// Finds the row by the pair (newId, ownerID); the same ID under another owner
				// counts as a different row.
				System.Data.DataRow row =
					dt.Rows.Find(new object[]{newId, ownerID});
				if (row == null)
				{
					row = dt.NewRow();
					row[dt.PrimaryKey[0]] = newId;
					row[dt.PrimaryKey[1]] = ownerID;
				}
				else
				{
					oldRows2.Remove(row);
				}
				// Only Order is written; rows are matched or created by the key pair.
				row["Order"] = order;
				if (row.RowState == System.Data.DataRowState.Detached)
				{
					dt.Rows.Add(row);
				}
				order++;
			}
			// Rows of this owner that are not in the new list are deleted.
			foreach (System.Data.DataRow remainedRow in oldRows2)
			{
				remainedRow.Delete();
			}
		}

		/// <summary>
		/// テーブルを更新する。
		/// </summary>
		/// <remarks>
		/// ２つの主キー(ID, OwnerID)を想定している。
		/// 比較を通して、テーブル内に存在しない行は削除する。
		/// テーブル内に行が存在する場合はその行を更新する。
		/// </remarks>
		/// <param name="dt">更新するテーブル</param>
		/// <param name="newIDs">主キーの新しい値</param>
		/// <param name="columnToOwner">外部キーのカラム名</param>
		/// <param name="ownerID">外部キーの値</param>
		protected void UpdateRowByIDsAndOwner(
			System.Data.DataTable dt,
			System.Collections.ICollection newIDs,
			string columnToOwner, long ownerID)
		{
			// Same membership sync as UpdateOrdersByIDsAndOwner, but without any Order column.
			System.Collections.ArrayList oldRows =
				SelectDataRows(dt, columnToOwner, ownerID);
			System.Collections.ArrayList oldRows2 =
				new System.Collections.ArrayList(oldRows);

			// Elements must be longs; each row is matched by the pair (newId, ownerID).
			foreach (long newId in newIDs)
			{
				System.Data.DataRow row =
					dt.Rows.Find(new object[]{newId, ownerID});
				if (row == null)
				{
					row = dt.NewRow();
					row[dt.PrimaryKey[0]] = newId;
					row[dt.PrimaryKey[1]] = ownerID;
				}
				else
				{
					oldRows2.Remove(row);
				}
				if (row.RowState == System.Data.DataRowState.Detached)
				{
					dt.Rows.Add(row);
				}
			}
			
			// Owner rows missing from newIDs are deleted, so the table ends up holding exactly the
			// listed pairs for this owner.
			foreach (System.Data.DataRow remainedRow in oldRows2)
			{
				remainedRow.Delete();
			}
		}
	
		/// <summary>
		/// Same as UpdateRowByIDsAndOwner, for tables whose first key part is an int.
		/// </summary>
		protected void UpdateRowByBDIDsAndOwner(
			System.Data.DataTable dt,
			System.Collections.ICollection newIDs,
			string columnToOwner, long ownerID)
		{
			System.Collections.ArrayList oldRows =
				SelectDataRows(dt, columnToOwner, ownerID);
			System.Collections.ArrayList oldRows2 =
				new System.Collections.ArrayList(oldRows);

			// Elements are unboxed as int, so newIDs must hold ints.
			foreach (int newId in newIDs)
			{
				System.Data.DataRow row =
					dt.Rows.Find(new object[]{newId, ownerID});
				if (row == null)
				{
					row = dt.NewRow();
					row[dt.PrimaryKey[0]] = newId;
					row[dt.PrimaryKey[1]] = ownerID;
				}
				else
				{
					oldRows2.Remove(row);
				}
				if (row.RowState == System.Data.DataRowState.Detached)
				{
					dt.Rows.Add(row);
				}
			}
			
			// Rows of this owner that are not in newIDs are deleted.
			foreach (System.Data.DataRow remainedRow in oldRows2)
			{
				remainedRow.Delete();
			}
		}

		/// <summary>
		/// 行からソートしたオブジェクトの配列を取得する。
		/// </summary>
		/// <param name="rows">オブジェクトを含んだ行の配列</param>
		/// <param name="columnName">オブジェクトのあるカラム名</param>
		/// <returns>オブジェクトの配列</returns>
		protected object[] GetObjectsWithSortedByOrder(System.Data.DataRow[] rows, string columnName)
		{
			// Sorts by Order, then returns the raw column values in that order.
			System.Data.DataRow[] sortedRows = GetRowsWithSortedByOrder(rows);

			return GetObjectsFromRows(sortedRows, columnName);
		}

		/// <summary>
		/// 行からオブジェクトの配列を取得する。
		/// </summary>
		/// <param name="rows">オブジェクトを含んだ行の配列</param>
		/// <param name="columnName">オブジェクトのあるカラム名</param>
		/// <returns>オブジェクトの配列</returns>
		protected object[] GetObjectsFromRows(System.Data.DataRow[] rows, string columnName)
		{
			object[] result = new object[rows.Length];
		
			for (int i = 0; i < rows.Length; i++)
			{
				// Values are returned as stored, so DBNull entries stay DBNull.
				result[i] = rows[i][columnName];
			}

			return result;
		}

		/// <summary>
		/// objをlongのIDに変換して返す。
		/// </summary>
		/// <param name="obj">変換したいオブジェクト</param>
		/// <returns>変換してlong化したオブジェクト</returns>
		protected long ConvertToID(object obj)
		{
			// DBNull maps to -99; anything else goes through Convert.ToInt64.
			if (obj is System.DBNull)
			{
				return -99;
			}
			else
			{
				return Convert.ToInt64(obj);
			}
		}


		/// <summary>
		/// Idの参照をオブジェクトにセットする。
		/// </summary>
		/// <param name="idRef">参照するID</param>
		/// <returns>参照値を格納したオブジェクト。</returns>
		protected object ConvertFromIDRef(long idRef)
		{
			// Any negative ID is stored as DBNull, so the -199 from ConvertToIDRef and the -99
			// from ConvertToID both come back as DBNull. Example: 42 is stored as 42, and -199
			// becomes DBNull.
			return (idRef < 0) ? System.DBNull.Value : (object)idRef;
		}

		/// <summary>
		/// オブジェクトのセットされている参照IDを返す。
		/// </summary>
		/// <remarks>
		/// データベースから読み出したオブジェクトをlong型に変換して返す。
		/// 読み出したオブジェクトがDBNullの場合は-199を返す。
		/// </remarks>
		/// <param name="obj">変換したいオブジェクト</param>
		/// <returns>値がセットされていなかったら-199</returns>
		protected long ConvertToIDRef(object obj)
		{
			// DBNull maps to -199; ConvertFromIDRef turns any negative value back into DBNull.
			if (obj is System.DBNull)
			{
				return -199;
			}
			else
			{
				return Convert.ToInt64(obj);
			}
		}


		/// <summary>
		/// 行内のユニークIDで行を検索し、見つかった行を返す。
		/// </summary>
		/// <param name="dt">検索するテーブル</param>
		/// <param name="id">ユニークID</param>
		/// <returns>見つかった行</returns>
		protected System.Data.DataRow SearchUniqueIDRowByID(System.Data.DataTable dt ,object id)
		{
			System.Data.DataRow row = null;

			// Searches the "ID" column through SelectDataRows instead of Rows.Find, so it works
			// whether or not "ID" is the table's primary key.
			ArrayList rowArray = SelectDataRows(dt, "ID", id);
			if (rowArray.Count > 0)
			{
				// When several rows match, the first one returned by the selection is used; no
				// match gives null.
				row = (System.Data.DataRow)rowArray[0];
			}

			return row;
		}

		/// <summary>
		/// 行の値を文字列に置き換えて返す。
		/// </summary>
		/// <remarks>
		/// 行の値がDbNull, null ならnullを返す。
		/// </remarks>
		/// <param name="rowValue">置き換えたい行の値</param>
		/// <returns>置き換えたstring</returns>
		protected string ConvertRowValueToString(object rowValue)
		{
			// DBNull and null both map to null; any other value must be a string, or the cast
			// throws InvalidCastException.
			if (rowValue == System.DBNull.Value || rowValue == null)
			{
				return null;
			}
			else
			{
				return (string)rowValue;
			}
		}

		/// <summary>
		/// 行の値を指定した文字列に置き換える。
		/// <remarks>
		/// 文字列がnullなら、DbNullに置き換える。
		/// </remarks>
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="columnName">カラム名</param>
		/// <param name="str">置き換えたい文字列</param>
		protected void ConvertStringToRowValue(System.Data.DataRow row, string columnName, string str)
		{
			// A null string is stored as DBNull, the reverse of ConvertRowValueToString.
			if (str == null)
			{
				row[columnName] = System.DBNull.Value;
				return;
			}
			row[columnName] = str;
		}


		/// <summary>
		/// 引数のオブジェクトに、データベースから読み出した行の要素を格納する。
		/// </summary>
		/// <param name="dbDataObjectBase">値をセットするオブジェクト</param>
		/// <param name="row">データベース中の行</param>
		protected void FillParamsOfDbObject(
			DbDataObjectBase dbDataObjectBase,
			System.Data.DataRow row)
		{
			// ID is unboxed as long and IsUpdate as bool, so a DBNull in either column throws
			// here.
			dbDataObjectBase.SetId((long)row["ID"]);
			dbDataObjectBase.SetIsUpdate((bool)row["IsUpdate"]);
			dbDataObjectBase.SetName(ConvertRowValueToString(row["Name"]));

			// The IsVirtual fields are filled for every object type.
			FillParamsOfIsVirtual(dbDataObjectBase, row);

			// These types also get a parent folder ID. DbBDJObject is in both lists, so it gets
			// both a parent folder ID and a parent object ID.
			if (dbDataObjectBase is DbAssetBase ||
				dbDataObjectBase is DbFolder ||
				dbDataObjectBase is DbTitle || 
				dbDataObjectBase is DbJar ||
				dbDataObjectBase is DbBDJObject ||
				dbDataObjectBase is DbClipInfo ||
				dbDataObjectBase is DbPlayList)
			{
				FillParamsOfParentFolderID(dbDataObjectBase, row);
			}
			if (dbDataObjectBase is DbAssetSubordinate ||
				dbDataObjectBase is DbPLSubordinate ||
				dbDataObjectBase is DbMovieObject ||
				dbDataObjectBase is DbBDJObject ||
				dbDataObjectBase is DbBDJApplication ||
				dbDataObjectBase is DbBDJProfile ||
				dbDataObjectBase is DbBDJApplicationName ||
				dbDataObjectBase is CmdList)
			{
				// Subordinate and object-linked types get a parent object ID from the row.
				FillParamsOfParentObjectID(dbDataObjectBase, row);
			}
		}
	
		#endregion
	}
}
