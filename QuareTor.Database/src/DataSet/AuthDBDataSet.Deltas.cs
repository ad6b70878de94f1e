/*
 * Builds, stores and applies "packed deltas" for the data set held in m_dataSet. A packed delta is
 * a list of four-slot records: table name, operation byte, current values and original values. The
 * AppendPackedDelta methods write row views to a file through BinaryFormatter in chunks of at most
 * MaxPackedDeltaCnt records, while the MakePackedDelta methods return a whole view as one array.
 * The three Apply methods read each record with ParsePackedDeltaRecord, locate rows with
 * FindRowFromItemArray, and apply the change forward, as a snapshot or in reverse. The file also
 * reverses DataSet-based deltas, records undo/redo exclusion tables and pre-assigned IDs, and
 * reports row counts.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using QuareTor.Resource;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;

namespace QuareTor.Database.DataSet
{
	/// <summary>
	/// AuthDBDataSet つまりオーサリング用DBのデータセットクラスNもしくはDBのラッパークラスです。
	/// </summary>
	public partial class AuthDBDataSet : IAuthDBDataSet
	{
		/// <summary>
		/// MODIFIED(Current,Original)状態をデータベースへ追加することによって、
		/// 元の状態へ遡るための情報を取得する
		/// Packed Deltaを作成します。
		/// Packed Deltaは、Deltaデータの足し合わせであり、
		/// Importの高速化を目的に用います。
		/// Importのようにいったん遡行するものではなく、データの変動が一定方向である場合に使います。
		/// ただ、遡行する処理に比べてそれほど圧迫されないことは確かです。
		/// テーブル名     --+--------------+--------------+--------------+--------------+...+--------------+----------------+
		///                 | MODIFIED Byte |MODIFIED Object|MODIFIED Object|MODIFIED Object|MODIFIED Object|   |MODIFIED Object|MODIFIED Object|
		///                 +--------------+--------------+--------------+--------------+...+--------------+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// MODIFIED Byte・・・parameter dbObjectType(2)
		/// MODIFIED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		/// </summary>
		/// <param name="file"></param>
		/// <param name="dvModified"></param>
		/// <param name="bf"></param>
		protected void AppendPackedDeltaOfModified(FileStream file, DataView dvModified, BinaryFormatter bf)
		{
			// Cap the buffer at one chunk's size, since it is cleared and reused after every
			// chunk.
			int capacity = dvModified.Count;
			if (AuthDBDataSet.MaxPackedDeltaCnt < capacity)
			{
				capacity = AuthDBDataSet.MaxPackedDeltaCnt;
			}
			ArrayList packedArray = new ArrayList(capacity);

			// Number of chunks to write. With MaxPackedDeltaCnt = 100 and 250 rows, this gives
			// 250/100+1 = 3 chunks of 100, 100 and 50. With 0 rows it gives 1, so one empty array
			// is still written.
			int serializeCount = dvModified.Count / AuthDBDataSet.MaxPackedDeltaCnt + 1;
			// With exactly MaxPackedDeltaCnt rows, the formula above yields 2 and the second chunk
			// would hold nothing, so one chunk is dropped.
			if (dvModified.Count == AuthDBDataSet.MaxPackedDeltaCnt)
			{
				serializeCount--;
			}

			// index is not reset per chunk, so each chunk resumes where the previous one stopped.
			int index = 0;
			for (int i = 0; i < serializeCount; i++)
			{
				// The chunk ends at (i+1)*MaxPackedDeltaCnt, clamped to the row count. With 100
				// per chunk and 250 rows, the ends are 100, 200 and 250.
				int end = dvModified.Count;
				if ((i + 1) * AuthDBDataSet.MaxPackedDeltaCnt < dvModified.Count)
				{
					end = (i + 1) * AuthDBDataSet.MaxPackedDeltaCnt;
				}

				while (index < end)
				{
					byte dbObjectType = DbDataObject.MODIFIED;
					// Both versions are stored so a record can be applied forward (find the row by
					// original values, write current ones) or in reverse.
					object[] itemArrayCurrent = GetItemArray(dvModified[index].Row, DataRowVersion.Current);
					object[] itemArrayOriginal = GetItemArray(dvModified[index].Row, DataRowVersion.Original);
					packedArray.Add(CreatePackedDeltaRecord(dvModified.Table.TableName, dbObjectType, itemArrayCurrent, itemArrayOriginal));
					index++;
				}

				// Each chunk is serialized as its own object[] at the stream's current position,
				// so a reader must deserialize chunk after chunk in the same order.
				bf.Serialize(file, packedArray.ToArray());
				// Clear keeps the list's capacity for the next chunk.
				packedArray.Clear();
			}
		}

		/// <summary>
		/// UNCHANGED状態をデータベースへ追加することによって、元の状態へ遡るための情報を取得する
		/// Packed Deltaを作成します。
		/// Packed Deltaは、Deltaデータの足し合わせであり、
		/// Importの高速化を目的に用います。
		/// Importのようにいったん遡行するものではなく、データの変動が一定方向である場合に使います。
		/// ただ、遡行する処理に比べてそれほど圧迫されないことは確かです。
		/// テーブル名     --+----------------+----------------+...+----------------+
		///                 | UNCHANGED Byte |UNCHANGED Object|   |UNCHANGED Object|
		///                 +----------------+----------------+...+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// UNCHANGED Byte・・・parameter dbObjectType(3)
		/// UNCHANGED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		/// </summary>
		/// <param name="file"></param>
		/// <param name="dvUnchanged"></param>
		/// <param name="bf"></param>
		protected void AppendPackedDeltaOfUnchanged(FileStream file, DataView dvUnchanged, BinaryFormatter bf)
		{
			// Same chunking as AppendPackedDeltaOfModified, but each record carries only current
			// values.
			int capacity = dvUnchanged.Count;
			if (AuthDBDataSet.MaxPackedDeltaCnt < capacity)
			{
				capacity = AuthDBDataSet.MaxPackedDeltaCnt;
			}
			ArrayList packedArray = new ArrayList(capacity);
			int serializeCount = dvUnchanged.Count / AuthDBDataSet.MaxPackedDeltaCnt + 1;
			if (dvUnchanged.Count == AuthDBDataSet.MaxPackedDeltaCnt)
			{
				serializeCount--;
			}

			int index = 0;
			for (int i = 0; i < serializeCount; i++)
			{
				int end = dvUnchanged.Count;
				if ((i + 1) * AuthDBDataSet.MaxPackedDeltaCnt < dvUnchanged.Count)
				{
					end = (i + 1) * AuthDBDataSet.MaxPackedDeltaCnt;
				}

				while (index < end)
				{
					byte dbObjectType = DbDataObject.UNCHANGED;
					object[] itemArrayCurrent = GetItemArray(dvUnchanged[index].Row, DataRowVersion.Current);
					// The original slot is left null; the apply methods read only current values
					// for UNCHANGED records.
					packedArray.Add(CreatePackedDeltaRecord(dvUnchanged.Table.TableName, dbObjectType, itemArrayCurrent, null));
					index++;
				}

				bf.Serialize(file, packedArray.ToArray());
				packedArray.Clear();
			}
		}

		/// <summary>
		/// Packed Deltaレコードを作成します
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="opType"></param>
		/// <param name="itemArrayCurrent"></param>
		/// <param name="itemArrayOriginal"></param>
		/// <returns></returns>
		protected object[] CreatePackedDeltaRecord(string tableName, byte opType, object[] itemArrayCurrent, object[] itemArrayOriginal)
		{
			// Slot order is fixed: 0 = table name, 1 = operation byte, 2 = current values, 3 =
			// original values. ParsePackedDeltaRecord reads the same positions.
			object[] packedDeltaRecord = new object[4];
			packedDeltaRecord[0] = tableName;
			packedDeltaRecord[1] = opType;
			packedDeltaRecord[2] = itemArrayCurrent;
			packedDeltaRecord[3] = itemArrayOriginal;

			return packedDeltaRecord;
		}

		/// <summary>
		/// Packed Deltaレコードをパースして、元のデータを復元します
		/// </summary>
		/// <param name="packedDeltaRecord"></param>
		/// <param name="tableName"></param>
		/// <param name="opType"></param>
		/// <param name="itemArrayCurrent"></param>
		/// <param name="itemArrayOriginal"></param>
		protected void ParsePackedDeltaRecord(object[] packedDeltaRecord, ref string tableName, ref byte opType, ref object[] itemArrayCurrent, ref object[] itemArrayOriginal)
		{
			// Direct casts throw InvalidCastException when a record does not follow the four-slot
			// layout. The operation slot must hold a boxed byte exactly, since unboxing to byte
			// accepts no other type.
			tableName			= (string)   packedDeltaRecord[0];
			opType				= (byte)     packedDeltaRecord[1];
			itemArrayCurrent	= (object[]) packedDeltaRecord[2];
			itemArrayOriginal	= (object[]) packedDeltaRecord[3];
		}

		/// <summary>
		/// ADDED状態のDATAVIEWから、データベースへ追加することによって、
		/// 元の状態へ遡るための情報を取得するPacked Deltaを作成します。
		/// Packed Deltaは、Deltaデータの足し合わせであり、
		/// Importの高速化を目的に用います。
		/// Importのようにいったん遡行するものではなく、データの変動が一定方向である場合に使います。
		/// ただ、遡行する処理に比べてそれほど圧迫されないことは確かです。
		/// テーブル名   --+------------+------------+...+----------+
		///               | ADDED Byte |ADDED Object|   |ADDED Object|
		///               +------------+------------+...+------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// ADDED Byte・・・parameter dbObjectType(0)
		/// ADDED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		/// </summary>
		/// <param name="dvAdded"></param>
		/// <returns></returns>
		protected object[] MakePackedDeltaOfAdded(DataView dvAdded)
		{
			// Builds the whole view in memory as one array, one record per row, without the
			// chunking of the Append methods.
			object[] addedArray = new Object[dvAdded.Count];
			for (int index = 0; index < dvAdded.Count; index++)
			{
				byte dbObjectType = DbDataObject.ADDED;
				object[] itemArrayCurrent = GetItemArray(dvAdded[index].Row, DataRowVersion.Current);
				// Added rows have no original version, so only current values are stored.
				addedArray[index] = CreatePackedDeltaRecord(dvAdded.Table.TableName, dbObjectType, itemArrayCurrent, null);
			}
			return addedArray;
		}

		/// <summary>
		/// DELETED状態のDATAVIEWから、データベースへ追加することによって、
		/// 元の状態へ遡るための情報を取得するPacked Deltaを作成します。
		/// Packed Deltaは、Deltaデータの足し合わせであり、
		/// Importの高速化を目的に用います。
		/// Importのようにいったん遡行するものではなく、データの変動が一定方向である場合に使います。
		/// ただ、遡行する処理に比べてそれほど圧迫されないことは確かです。
		/// テーブル名   --+-------------+--------------+...+------------+
		///               | DELETED Byte |DELETED Object|   |DELETED Object|
		///               +-------------+--------------+...+--------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// DELETED Byte・・・parameter dbObjectType(1)
		/// DELETED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		/// </summary>
		/// <param name="dvDeleted"></param>
		/// <returns></returns>
		protected object[] MakePackedDeltaOfDeleted(DataView dvDeleted)
		{
			// Deleted rows keep only their original values, so those are read and the current slot
			// is left null.
			object[] deletedArray = new Object[dvDeleted.Count];
			for (int index = 0; index < dvDeleted.Count; index++)
			{
				byte dbObjectType = DbDataObject.DELETED;
				object[] itemArrayOriginal = GetItemArray(dvDeleted[index].Row, DataRowVersion.Original);
				deletedArray[index] = CreatePackedDeltaRecord(dvDeleted.Table.TableName, dbObjectType, null, itemArrayOriginal);
			}
			return deletedArray;
		}

		/// <summary>
		/// MODIFIED(Current,Original)状態のDATAVIEWから、
		/// データベースへ追加することによって、
		/// 元の状態へ遡るための情報を取得するPacked Deltaを作成します。
		/// Packed Deltaは、Deltaデータの足し合わせであり、
		/// Importの高速化を目的に用います。
		/// Importのようにいったん遡行するものではなく、データの変動が一定方向である場合に使います。
		/// ただ、遡行する処理に比べてそれほど圧迫されないことは確かです。
		/// テーブル名     --+--------------+--------------+--------------+--------------+...+--------------+----------------+
		///                 | MODIFIED Byte |MODIFIED Object|MODIFIED Object|MODIFIED Object|MODIFIED Object|   |MODIFIED Object|MODIFIED Object|
		///                 +--------------+--------------+--------------+--------------+...+--------------+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// MODIFIED Byte・・・parameter dbObjectType(2)
		/// MODIFIED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		/// </summary>
		/// <param name="dvModified"></param>
		/// <returns></returns>
		protected object[] MakePackedDeltaOfModified(DataView dvModified)
		{
			// Same record contents as AppendPackedDeltaOfModified, returned as a single array
			// instead of written in chunks.
			object[] modifiedArray = new Object[dvModified.Count];
			for (int index = 0; index < dvModified.Count; index++)
			{
				byte dbObjectType = DbDataObject.MODIFIED;
				object[] itemArrayCurrent = GetItemArray(dvModified[index].Row, DataRowVersion.Current);
				object[] itemArrayOriginal = GetItemArray(dvModified[index].Row, DataRowVersion.Original);
				modifiedArray[index] = CreatePackedDeltaRecord(dvModified.Table.TableName, dbObjectType, itemArrayCurrent, itemArrayOriginal);
			}
			return modifiedArray;
		}
	
		/// <summary>
		/// UNCHANGED状態のDATAVIEWから、データベースへ追加することによって、
		/// 元の状態へ遡るための情報を取得するPacked Deltaを作成します。
		/// Packed Deltaは、Deltaデータの足し合わせであり、
		/// Importの高速化を目的に用います。
		/// Importのようにいったん遡行するものではなく、データの変動が一定方向である場合に使います。
		/// ただ、遡行する処理に比べてそれほど圧迫されないことは確かです。
		/// テーブル名     --+----------------+----------------+...+----------------+
		///                 | UNCHANGED Byte |UNCHANGED Object|   |UNCHANGED Object|
		///                 +----------------+----------------+...+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// UNCHANGED Byte・・・parameter dbObjectType(3)
		/// UNCHANGED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		/// </summary>
		/// <param name="dvUnchanged"></param>
		/// <returns></returns>
		protected object[] MakePackedDeltaOfUnchanged(DataView dvUnchanged)
		{
			// Only current values are kept, matching AppendPackedDeltaOfUnchanged.
			object[] modifiedArray = new Object[dvUnchanged.Count];
			for (int index = 0; index < dvUnchanged.Count; index++)
			{
				byte dbObjectType = DbDataObject.UNCHANGED;
				object[] itemArrayCurrent = GetItemArray(dvUnchanged[index].Row, DataRowVersion.Current);
				modifiedArray[index] = CreatePackedDeltaRecord(dvUnchanged.Table.TableName, dbObjectType, itemArrayCurrent, null);
			}
			return modifiedArray;
		}

		/// <summary>
		/// DataTableから指定したバージョンのItemArrayを取得します。
		/// </summary>
		/// <param name="row"></param>
		/// <param name="version"></param>
		/// <returns></returns>
		protected object[] GetItemArray(DataRow row, DataRowVersion version)
		{
			// Reads every column through row[i, version] rather than ItemArray, so a chosen
			// version can be taken. This is what allows original values to be read from deleted
			// rows.
			object[] itemArray = new Object[row.Table.Columns.Count];
			for (int i = 0; i < itemArray.Length; i++)
			{
				itemArray[i] = row[i, version];
			}
			return itemArray;
		}

		/// <summary>
		/// PackedDeltaレコードを使って、スナップショットを更新します。
		/// Packed Deltaは、Deltaデータの足し合わせであり、
		/// Importの高速化を目的に用います。
		/// Importのようにいったん遡行するものではなく、データの変動が一定方向である場合に使います。
		/// ただ、遡行する処理に比べてそれほど圧迫されないことは確かです。
		/// テーブル名   --+------------+------------+...+----------+
		///               | ADDED Byte |ADDED Object|   |ADDED Object|
		///               +------------+------------+...+------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// ADDED Byte・・・parameter dbObjectType(0)
		/// ADDED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		///  テーブル名  --+-------------+--------------+...+------------+
		///               | DELETED Byte |DELETED Object|   |DELETED Object|
		///               +-------------+--------------+...+--------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// DELETED Byte・・・parameter dbObjectType(1)
		/// DELETED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		///  テーブル名  --+--------------+--------------+--------------+--------------+...+--------------+----------------+
		///               | MODIFIED Byte |MODIFIED Object|MODIFIED Object|MODIFIED Object|MODIFIED Object|   |MODIFIED Object|MODIFIED Object|
		///               +--------------+--------------+--------------+--------------+...+--------------+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// MODIFIED Byte・・・parameter dbObjectType(2)
		/// MODIFIED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		///  テーブル名   --+----------------+----------------+...+----------------+
		///               | UNCHANGED Byte |UNCHANGED Object|   |UNCHANGED Object|
		///               +----------------+----------------+...+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// UNCHANGED Byte・・・parameter dbObjectType(3)
		/// UNCHANGED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		/// </summary>
		/// <param name="packedDelta"></param>
		protected void ApplyPackedDeltaSnapshot(object[] packedDelta)
		{
			// The table and its key indexes are cached between records and reloaded only when the
			// table name changes, so records grouped by table avoid repeated lookups.
			DataTable table = null;
			int[] primaryKeyColumnIndexes = null;

			for (int i = 0; i < packedDelta.Length; i++)
			{
				string tableName         = null;
				byte   opType            = 0;
				object[] itemArrayCurrent = null;
				object[] itemArrayOriginal = null;

				ParsePackedDeltaRecord((object[])packedDelta[i], ref tableName, ref opType, ref itemArrayCurrent, ref itemArrayOriginal);

				if (table == null || !table.TableName.Equals(tableName))
				{
					// A name missing from m_dataSet gives null here, and the key lookup on the
					// next line would then fail.
					table = m_dataSet.Tables[tableName];
					primaryKeyColumnIndexes = GetPrimaryKeyColumnIndexes(table);
				}

				// Operation bytes other than the four handled cases are skipped without error.
				switch (opType)
				{
					case DbDataObject.ADDED:
					case DbDataObject.UNCHANGED:
						// 追加・未変更の場合は無条件に追加する。
						table.Rows.Add(itemArrayCurrent);
						// Rows.Add raises an exception if the primary key of an added or unchanged
						// row already exists in the table.
						break;
					case DbDataObject.DELETED:
						// 削除の場合はオリジナルから確認する
						DataRow delRow = FindRowFromItemArray(table, primaryKeyColumnIndexes, itemArrayOriginal);
						if (delRow != null)
						{
							// Delete marks an existing row as Deleted. A row that was added and
							// never accepted is removed from the table.
							delRow.Delete();
						}
						break;
					case DbDataObject.MODIFIED:
						// 更新の場合はオリジナルから確認する
						DataRow updRow = FindRowFromItemArray(table, primaryKeyColumnIndexes, itemArrayOriginal);
						if (updRow != null)
						{
							updRow.ItemArray = itemArrayCurrent;
						}
						else
						{
							// This is the snapshot variant's difference from ApplyPackedDelta: a
							// modified record whose original row is missing is inserted with its
							// current values, so the snapshot still ends up holding the row.
							table.Rows.Add(itemArrayCurrent);
						}
						break;
				}
			}
		}

		/// <summary>
		/// PackedDeltaレコードを使って、テーブルを更新します。
		/// Packed Deltaは、Deltaデータの足し合わせであり、
		/// Importの高速化を目的に用います。
		/// Importのようにいったん遡行するものではなく、データの変動が一定方向である場合に使います。
		/// ただ、遡行する処理に比べてそれほど圧迫されないことは確かです。
		/// テーブル名   --+------------+------------+...+----------+
		///               | ADDED Byte |ADDED Object|   |ADDED Object|
		///               +------------+------------+...+------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// ADDED Byte・・・parameter dbObjectType(0)
		/// ADDED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		///  テーブル名  --+-------------+--------------+...+------------+
		///               | DELETED Byte |DELETED Object|   |DELETED Object|
		///               +-------------+--------------+...+--------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// DELETED Byte・・・parameter dbObjectType(1)
		/// DELETED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		///  テーブル名  --+--------------+--------------+--------------+--------------+...+--------------+----------------+
		///               | MODIFIED Byte |MODIFIED Object|MODIFIED Object|MODIFIED Object|MODIFIED Object|   |MODIFIED Object|MODIFIED Object|
		///               +--------------+--------------+--------------+--------------+...+--------------+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// MODIFIED Byte・・・parameter dbObjectType(2)
		/// MODIFIED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		///  テーブル名   --+----------------+----------------+...+----------------+
		///               | UNCHANGED Byte |UNCHANGED Object|   |UNCHANGED Object|
		///               +----------------+----------------+...+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// UNCHANGED Byte・・・parameter dbObjectType(3)
		/// UNCHANGED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		/// </summary>
		/// <param name="packedDelta"></param>
		protected void ApplyPackedDelta(object[] packedDelta)
		{
			// Forward application. It works like ApplyPackedDeltaSnapshot, except that a modified
			// record with no matching row is dropped.
			DataTable table = null;
			int[] primaryKeyColumnIndexes = null;

			for (int i = 0; i < packedDelta.Length; i++)
			{
				string tableName         = null;
				byte   opType            = 0;
				object[] itemArrayCurrent = null;
				object[] itemArrayOriginal = null;

				ParsePackedDeltaRecord((object[])packedDelta[i], ref tableName, ref opType, ref itemArrayCurrent, ref itemArrayOriginal);

				if (table == null || !table.TableName.Equals(tableName))
				{
					// Table and primary-key indexes are refreshed only when the record's table
					// differs from the previous record's.
					table = m_dataSet.Tables[tableName];
					primaryKeyColumnIndexes = GetPrimaryKeyColumnIndexes(table);
				}

				switch (opType)
				{
					case DbDataObject.ADDED:
					case DbDataObject.UNCHANGED:
						// 追加・未変更の場合は無条件に追加する。
						table.Rows.Add(itemArrayCurrent);
						break;
					case DbDataObject.DELETED:
						// 削除の場合はオリジナルから確認する
						DataRow delRow = FindRowFromItemArray(table, primaryKeyColumnIndexes, itemArrayOriginal);
						if (delRow != null)
						{
							delRow.Delete();
						}
						break;
					case DbDataObject.MODIFIED:
						// 更新の場合はオリジナルから確認する
						DataRow updRow = FindRowFromItemArray(table, primaryKeyColumnIndexes, itemArrayOriginal);
						if (updRow != null)
						{
							// Assigning ItemArray replaces all column values at once. When the key
							// also changed, the row moves to its new key.
							updRow.ItemArray = itemArrayCurrent;
						}
						break;
				}
			}
		}

		/// <summary>
		/// PackedDeltaレコードを使って、テーブルを巻き戻し更新します。
		/// Packed Deltaは、Deltaデータの足し合わせであり、
		/// Importの高速化を目的に用います。
		/// Importのようにいったん遡行するものではなく、データの変動が一定方向である場合に使います。
		/// ただ、遡行する処理に比べてそれほど圧迫されないことは確かです。
		/// テーブル名   --+------------+------------+...+----------+
		///               | ADDED Byte |ADDED Object|   |ADDED Object|
		///               +------------+------------+...+------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// ADDED Byte・・・parameter dbObjectType(0)
		/// ADDED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		///  テーブル名  --+-------------+--------------+...+------------+
		///               | DELETED Byte |DELETED Object|   |DELETED Object|
		///               +-------------+--------------+...+--------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// DELETED Byte・・・parameter dbObjectType(1)
		/// DELETED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		///  テーブル名  --+--------------+--------------+--------------+--------------+...+--------------+----------------+
		///               | MODIFIED Byte |MODIFIED Object|MODIFIED Object|MODIFIED Object|MODIFIED Object|   |MODIFIED Object|MODIFIED Object|
		///               +--------------+--------------+--------------+--------------+...+--------------+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// MODIFIED Byte・・・parameter dbObjectType(2)
		/// MODIFIED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		///  テーブル名   --+----------------+----------------+...+----------------+
		///               | UNCHANGED Byte |UNCHANGED Object|   |UNCHANGED Object|
		///               +----------------+----------------+...+----------------+
		/// のような形式です。
		/// 各要素は次の通りです：
		/// UNCHANGED Byte・・・parameter dbObjectType(3)
		/// UNCHANGED Object・・・各要素はrow.ItemArray[ColumnIndex]と等価
		/// </summary>
		/// <param name="packedDelta"></param>
		protected void ApplyPackedDeltaReversely(object[] packedDelta)
		{
			// Undoes a packed delta in the order its records are given. ADDED rows are removed,
			// DELETED rows are re-added and MODIFIED rows are restored. UNCHANGED records have no
			// case and are ignored.
			DataTable table = null;
			int[] primaryKeyColumnIndexes = null;

			for (int i = 0; i < packedDelta.Length; i++)
			{
				string tableName         = null;
				byte   opType            = 0;
				object[] itemArrayCurrent = null;
				object[] itemArrayOriginal = null;

				ParsePackedDeltaRecord((object[])packedDelta[i], ref tableName, ref opType, ref itemArrayCurrent, ref itemArrayOriginal);

				if (table == null || !table.TableName.Equals(tableName))
				{
					table = m_dataSet.Tables[tableName];
					primaryKeyColumnIndexes = GetPrimaryKeyColumnIndexes(table);
				}

				switch (opType)
				{
					case DbDataObject.ADDED:
						// 追加の場合はカレントから確認して削除する。
						DataRow addedRow = FindRowFromItemArray(table, primaryKeyColumnIndexes, itemArrayCurrent);
						if (addedRow != null)
						{
							addedRow.Delete();
						}
						break;
					case DbDataObject.DELETED:
						// 削除の場合は無条件に追加する。
						table.Rows.Add(itemArrayOriginal);
						break;
					case DbDataObject.MODIFIED:
						// 更新の場合はカレントから確認する
						DataRow updRow = FindRowFromItemArray(table, primaryKeyColumnIndexes, itemArrayCurrent);
						if (updRow != null)
						{
							updRow.ItemArray = itemArrayOriginal;
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// DataTableからプライマリーキーのカラムのインデックス群を配列に格納して返却します。
		/// </summary>
		/// <param name="table"></param>
		/// <returns></returns>
		protected int[] GetPrimaryKeyColumnIndexes(DataTable table)
		{
			// Converts the primary-key columns to column ordinals, in key order, so key values can
			// be taken straight from an item array. A table without a primary key yields an empty
			// array.
			int[] indexes = new int[table.PrimaryKey.Length];
			
			for(int i = 0; i < indexes.Length; i++)
				indexes[i] = table.Columns.IndexOf(table.PrimaryKey[i]);

			return indexes;
		}

		/// <summary>
		/// ItemArrayから検索したい行を取得します。
		/// </summary>
		/// <param name="table"></param>
		/// <param name="primaryKeyColumnIndexes"></param>
		/// <param name="itemArray"></param>
		/// <returns></returns>
		protected DataRow FindRowFromItemArray(DataTable table, int[] primaryKeyColumnIndexes, object[] itemArray)
		{
			// Returns the first matching row, or null when nothing matches.
			DataRow row = null;

			/*
			 * パフォーマンス改善のために、ScenarioObjectInfos だけ無理矢理プライマリキーで検索してやる
			 */
			if(table.TableName.Equals("ScenarioObjectInfos"))
			{
				try
				{
					// Item array positions used: 3 = ObjectID, 4 = ParentID, 5 = object type byte,
					// 6 = Index. The type is unboxed as byte and then converted to the enum.
					DbDataObjectType objectType = (DbDataObjectType)((byte)itemArray[5]);
					long  itemArrayObjectID   = (long)itemArray[3];
					long  itemArrayParentID   = (long)itemArray[4];
					// Stays -1 unless the object is a PLAYITEM or SUB_PLAYITEM, the only types
					// that also compare Index.
					int   itemArrayIndex      = -1;
					if((objectType == DbDataObjectType.PLAYITEM) ||
					   (objectType == DbDataObjectType.SUB_PLAYITEM))
					{
						itemArrayIndex      = (int)itemArray[6];
					}

					ArrayList list = new ArrayList();

					StringBuilder sb = new StringBuilder();
					// For ObjectID 42, the filter is ObjectID = '42'. Select narrows the
					// candidates before the remaining fields are compared in code.
					sb.AppendFormat("{0} = '{1}'", "ObjectID", itemArrayObjectID);
					DataRow[] rows = table.Select(sb.ToString());

					foreach(DataRow r in rows)
					{
						// Rows already marked Deleted are skipped so they cannot be matched again.
						if(r.RowState == DataRowState.Deleted)
							continue;
						// Boxed Equals is type-sensitive: a long matches only a long cell with the
						// same value, and a DBNull ParentID never matches.
						if(!itemArrayParentID.Equals(r["ParentID"]))
							continue;
						if((objectType == DbDataObjectType.PLAYITEM) ||
						   (objectType == DbDataObjectType.SUB_PLAYITEM))
						{
							if(itemArrayIndex.Equals(r["Index"]))
								list.Add(r);
						}
						else
						{
							list.Add(r);
						}
					}
					// Only the first candidate is used when several rows qualify.
					if(0 < list.Count)
						row = (DataRow)list[0];
				}
				catch
				{
					// Any failure, such as a cast on unexpected item types, is treated as no
					// match. Callers then skip the record, or in the snapshot variant insert it.
					row = null;
				}
			}
			else
			{
				// Key values are picked from the item array in primary-key order, the order
				// Rows.Find expects.
				object[] searchPrimaryKey = new object[primaryKeyColumnIndexes.Length];

				for (int i = 0; i < searchPrimaryKey.Length; i++)
				{
					searchPrimaryKey[i] = itemArray[primaryKeyColumnIndexes[i]];
				}

				row = table.Rows.Find(searchPrimaryKey);
			}
			
			return row;
		}

		/// <summary>
		/// 指定されたDeltaを現在のデータに適用します。
		/// </summary>
		/// <param name="delta"></param>
		protected void ApplyDelta(System.Data.DataSet delta)
		{
			// Merge folds the delta's rows and their states into m_dataSet.
			m_dataSet.Merge(delta);
		}

		/// <summary>
		/// 指定されたDeltaを現在のデータに遡る形で適用します。
		/// </summary>
		/// <param name="delta"></param>
		protected void ApplyDeltaReversely(System.Data.DataSet delta)
		{
			// Constraint checks are suspended while tables are reversed one by one, because
			// intermediate states may break keys or relations. Re-enabling them on the last line
			// checks everything at once and throws if the result is still invalid.
			m_dataSet.EnforceConstraints = false;
			foreach (DataTable table in delta.Tables)
			{
				ApplyDeltaToTableReversely(table);
			}
			m_dataSet.EnforceConstraints = true;
		}

		/// <summary>
		/// 1 つのテーブルの情報を元にデータへ遡る形で適用します。
		/// </summary>
		/// <param name="table"></param>
		protected void ApplyDeltaToTableReversely(DataTable table)
		{
			// Splits the delta table by row state. The three views are applied in a fixed order:
			// added rows are removed first, then deleted rows are restored, then modified rows are
			// reverted.
			DataView dvAdded = new DataView(table, null, null, DataViewRowState.Added);
			DataView dvDeleted = new DataView(table, null, null, DataViewRowState.Deleted);
			DataView dvModified = new DataView(table, null, null, DataViewRowState.ModifiedOriginal);

			// 追加されたものは削除する
			if (dvAdded.Count > 0)
			{
				ApplyAddedReversely(dvAdded);
			}

			// 削除されたものは追加する
			if (dvDeleted.Count > 0)
			{
				ApplyDeletedReversely(dvDeleted);
			}

			// 更新されたものはオリジナルにする
			if (dvModified.Count > 0)
			{
				ApplyModifiedReversely(dvModified);
			}
		}

		/// <summary>
		/// 追加されたものを削除する予約を行います。
		/// </summary>
		/// <param name="dvAdded"></param>
		protected void ApplyAddedReversely(DataView dvAdded)
		{
			// The matching table in m_dataSet is found by name. Keys are read from the delta row,
			// which for an added row holds its current values.
			DataTable table = m_dataSet.Tables[dvAdded.Table.TableName];

			for (int index = 0; index < dvAdded.Count; index++)
			{
				object[] searchPrimaryKey;
				// Only one- or two-column primary keys are handled. A table with none or more than
				// two throws with a resource message.
				if (dvAdded.Table.PrimaryKey.Length == 1)
				{
					searchPrimaryKey = new Object[]
						{
							dvAdded[index].Row[dvAdded.Table.PrimaryKey[0]]
						};
				}
				else if (dvAdded.Table.PrimaryKey.Length == 2)
				{
					searchPrimaryKey = new Object[]
						{
							dvAdded[index].Row[dvAdded.Table.PrimaryKey[0]],
							dvAdded[index].Row[dvAdded.Table.PrimaryKey[1]]
						};
				}
				else
				{
					throw new Exception(MessageResourceAccessor.GetMessage("PrimaryKeyCountIsUpTo2"));
				}

				DataRow row = table.Rows.Find(searchPrimaryKey);
				if (row != null)
				{
					// A row not present in m_dataSet is skipped without error.
					row.Delete();
				}
			}
		}

		/// <summary>
		/// 削除されたものを追加する予約を行います。
		/// </summary>
		/// <param name="dvDeleted"></param>
		protected void ApplyDeletedReversely(DataView dvDeleted)
		{
			DataTable table = m_dataSet.Tables[dvDeleted.Table.TableName];

			for (int index = 0; index < dvDeleted.Count; index++)
			{
				// The column count comes from the target table, so the delta table is expected to
				// have the same column layout.
				object[] originalItemArray = new Object[table.Columns.Count];
				for (int i = 0; i < originalItemArray.Length; i++)
				{
					// Deleted rows keep only their original version, which is the state being
					// restored.
					originalItemArray[i] = dvDeleted[index].Row[i, DataRowVersion.Original];
				}
				table.Rows.Add(originalItemArray);
			}
		}

		/// <summary>
		/// 編集されたものをオリジナルの値に置換する予約を行います。
		/// </summary>
		/// <param name="dvModified"></param>
		protected void ApplyModifiedReversely(DataView dvModified)
		{
			// Keys are read through the row's default version, which for a modified row is its
			// current values. The lookup therefore finds the row as it now stands in m_dataSet.
			DataTable table = m_dataSet.Tables[dvModified.Table.TableName];

			for (int index = 0; index < dvModified.Count; index++)
			{
				object[] searchPrimaryKey;
				if (dvModified.Table.PrimaryKey.Length == 1)
				{
					searchPrimaryKey = new Object[]
						{
							dvModified[index].Row[dvModified.Table.PrimaryKey[0]]
						};
				}
				else if (dvModified.Table.PrimaryKey.Length == 2)
				{
					searchPrimaryKey = new Object[]
						{
							dvModified[index].Row[dvModified.Table.PrimaryKey[0]],
							dvModified[index].Row[dvModified.Table.PrimaryKey[1]]
						};
				}
				else
				{
					throw new Exception(MessageResourceAccessor.GetMessage("PrimaryKeyCountIsUpTo2"));
				}

				DataRow row = table.Rows.Find(searchPrimaryKey);
				if (row != null)
				{
					// Despite its name, currentItemArray is filled with original values, which
					// then replace the found row's values.
					object[] currentItemArray = new Object[table.Columns.Count];
					for (int i = 0; i < currentItemArray.Length; i++)
					{
						currentItemArray[i] = dvModified[index].Row[i, DataRowVersion.Original];
					}
					row.ItemArray = currentItemArray;
				}
			}
		}

		/// <summary>
		/// アンドゥリドゥに関わるテーブルの情報を登録します。
		/// </summary>
		protected void InitRegisterUndoRedoExclusionTables()
		{
			// The listed tables are handed to RegisterUndoRedoExclusionTables.
			// GetSummaryOfAllTableRowsCounts(true) then leaves them out of its counts.
			DataTable[] tables = new DataTable[]{
													this.ProjectInfoTable,
													this.MuxInfoTable,
													this.MuxResultInfoTable,
													this.MuxRequestInfoTable,
													this.FsOutputFilesTable,
													this.CompletedFilesTable,
													this.RequestTsFilesTable,
													this.RequestCLPIFilesTable,
													this.RequestMPLSFilesTable,
													this.RequestFSFilesTable,
													this.RequestEsPathsTable,
													this.DownloaderInfoTable,
													this.DownloaderConfigInfoTable,
													this.MessageLevelStructTable,
													this.DWInfoStructTable,
													this.ProcessInfoStructTable,
													this.CPSSectorStructTable,
													this.BD9InfoStructTable,
													this.DiscInformationUnitsTable,
													this.ListHeadersTable,
													this.DiscInformationDatasTable,
													this.DownloaderResultDataTable,
													this.NaviRegistersTable};
			RegisterUndoRedoExclusionTables(tables);
		}

		/// <summary>
		/// アンドゥリドゥに関わるテーブルの情報を登録します。
		/// </summary>
		/// <param name="tables"></param>
		protected void RegisterUndoRedoExclusionTables(DataTable[] tables)
		{
			// AddRange appends, so registering the same table twice stores it twice.
			m_undoRedoExclusionTables.AddRange(tables);
		}
	
		/// <summary>
		/// IDを予約します。
		/// </summary>
		/// <returns></returns>
		protected long AssignNewIDCore()
		{
			// NewRow creates a detached row, so reading ID does not add the row to the table. The
			// cast requires ID to be filled as a long.
			DataRow row         = this.DbObjectsTable.NewRow();
			long preAssignedID = (long)row["ID"];
			// The row is kept under its ID until PopPreAssignedRowByID takes it out. Assigning
			// through the indexer replaces any earlier row stored with the same ID.
			m_preAssignedIDDict[preAssignedID] = row;

			return preAssignedID;
		}

		public System.Data.DataRow PopPreAssignedRowByID(long id)
		{
			// Each pre-assigned row can be taken only once. Later calls, or an ID that was never
			// assigned, return null.
			if(m_preAssignedIDDict.Contains(id))
			{
				DataRow preAssignedRow = (DataRow)m_preAssignedIDDict[id];
				m_preAssignedIDDict.Remove(id);

				return preAssignedRow;
			}
			return null;
		}

		/// <summary>
		/// 現在のDataSet中にあるテーブルの中で素テーブルとして
		/// 定義したテーブルの、各テーブル内の総行数リストを返します。
		/// </summary>
		/// <returns></returns>
		public System.Collections.IDictionary GetSummaryOfAllTableRowsCounts()
		{
			return GetSummaryOfAllTableRowsCounts(false);
		}

		/// <summary>
		/// 現在のDataSet中にあるテーブルの中で素テーブルとして
		/// 定義したテーブルの、各テーブル内の総行数リストを返します。
		/// </summary>
		/// <param name="avoidUndoRedoExclusionTables">undoでの影響を回避するかどうか</param>
		/// <returns></returns>
		public System.Collections.IDictionary GetSummaryOfAllTableRowsCounts(bool avoidUndoRedoExclusionTables)
		{
			// SortedList keeps entries ordered by table name, and table names are unique within a
			// DataSet, so Add cannot collide.
			System.Collections.SortedList dict = new SortedList();
			foreach(DataTable table in m_dataSet.Tables)
			{
				// A table is left out only when the flag is true and the table is registered as
				// excluded. Rows.Count also counts rows marked Deleted but not yet accepted.
				if((avoidUndoRedoExclusionTables && m_undoRedoExclusionTables.Contains(table)) == false)
					dict.Add(table.TableName, table.Rows.Count);
			}
			return dict;
		}

		#region Deltaを管理するクラスを納めたプライベートメンバー

		/// <summary>
		/// デルタ差分のタプルクラス群
		/// </summary>
		private class DeltaRecord
		{
			#region internal プロパティ
			/// <summary>
			/// Deltaデータ
			/// </summary>
			internal object DeltaData
			{
				get
				{
					return deltaData;
				}
				set
				{
					deltaData = value;
				}
			}
			/// <summary>
			/// Deltaデータが適用されるセーブポイント
			/// </summary>
			internal int BeforeSnapShotRevision
			{
				get
				{
					return beforeSnapshotRevision;
				}
				set
				{
					beforeSnapshotRevision = value;
				}
			}
			/// <summary>
			/// Deltaデータが適用された後のセーブポイント
			/// </summary>
			internal int AfterSnapShotRevision
			{
				get
				{
					return afterSnapshotRevision;
				}
				set
				{
					afterSnapshotRevision = value;
				}
			}

			/// <summary>
			/// Deltaデータを保持しているかどうか
			/// </summary>
			internal bool HasDeltaData
			{
				get
				{
					// Holds delta data and the revisions before and after it; -1 means no
					// revision, so 0 is a valid revision number.
					return (deltaData != null);
				}
			}

			/// <summary>
			/// Deltaデータが適用されるセーブポイントを保持しているかどうか
			/// </summary>
			internal bool HasBeforeSnapshot
			{
				get
				{
					return (beforeSnapshotRevision >= 0);
				}
			}
			/// <summary>
			/// Deltaデータが適用された後のセーブポイントを保持しているかどうか
			/// </summary>
			internal bool HasAfterSnapshot
			{
				get
				{
					return (afterSnapshotRevision >= 0);
				}
			}
			#endregion

			#region メンバー変数
			/// <summary>
			/// Deltaデータ
			/// </summary>
			private object deltaData = null;
			/// <summary>
			/// Deltaデータが適用されるセーブポイント
			/// </summary>
			private int beforeSnapshotRevision = -1;
			/// <summary>
			/// Deltaデータが適用された後のセーブポイント
			/// </summary>
			private int afterSnapshotRevision = -1;
			#endregion

			#region コンストラクタ
			/// <summary>
			/// The shorter constructors default both revisions to -1, which makes HasBeforeSnapshot
			/// and HasAfterSnapshot false.
			/// </summary>
			internal DeltaRecord() : this(null, -1, -1)
			{
			}
			internal DeltaRecord(object deltaData) : this(deltaData, -1, -1)
			{
			}
			internal DeltaRecord(object deltaData, int beforeSnapshotRevision, int afterSnapshotRevision)
			{
				this.deltaData = deltaData;
				this.beforeSnapshotRevision = beforeSnapshotRevision;
				this.afterSnapshotRevision = afterSnapshotRevision;
			}
			#endregion
		}
		#endregion
	}
}
