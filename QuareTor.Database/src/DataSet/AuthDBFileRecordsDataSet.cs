/*
 * Holds one FileRecordsTable of file metadata, keyed by FilePath, inside its own DataSet. It
 * implements IAuthDBDataSet, but only AcceptChanges and HasChanges act on the data. The revision,
 * undo/redo, snapshot and ID members do nothing and return -1, false or null.
 */
using System;
using System.Data;

namespace QuareTor.Database.DataSet
{
	/// <summary>
	/// ダウソフトのためのファイルへのパス・サイズ・作成および修正した日時などであることを保持するテーブルを備えた、
	/// ファイルリスト用AuthDBFileRecordsDataSetクラスです。
	/// </summary>
	public class AuthDBFileRecordsDataSet : IAuthDBDataSet
	{
		/// <summary>
		/// ファイルリスト用AuthDBFileRecordsDataSetクラス
		/// </summary>
		public AuthDBFileRecordsDataSet()
		{
			m_dataSet = new System.Data.DataSet("AuthDBFileRecordsDataSet");
			InitializeDataSet(m_dataSet);
		}

		/// <summary>
		/// エレメント・アトリビュートの定義を行います。
		/// </summary>
		/// <param name="dataSet"></param>
		protected void InitializeDataSet(System.Data.DataSet dataSet)
		{
			// ＤａｔａＳｅｔスキーマーを作成します。
			CreateTables(dataSet);
			// Accepting straight after the schema is built makes HasChanges start out false.
			m_dataSet.AcceptChanges();
		}

		/// <summary>
		/// テーブル定義を作成します。
		/// </summary>
		/// <param name="dataSet"></param>
		protected void CreateTables(System.Data.DataSet dataSet)
		{
			m_fileRecordsTable = CreateFileRecordsTable(dataSet);
		}

		/// <summary>
		/// ファイルリスト情報を保持するテーブルを作成します。
		/// </summary>
		/// <param name="dataSet"></param>
		protected System.Data.DataTable CreateFileRecordsTable(System.Data.DataSet dataSet)
		{
			System.Data.DataTable table = dataSet.Tables.Add("FileRecordsTable");
											
			// カラム作成
			System.Data.DataColumn column = null;

			// ID auto-increments and must be unique, but it is not the key. FilePath, set as the
			// primary key below, is what Rows.Find uses, and adding a duplicate path raises a
			// constraint error.
			column = table.Columns.Add("ID");
			column.DataType = typeof(System.Int64);
			column.Unique = true;
			column.AutoIncrement = true;

			column = table.Columns.Add("FilePath");
			column.DataType = typeof(System.String);
			column.Unique = true;
			table.PrimaryKey = new DataColumn[] { column };

			column = table.Columns.Add("Size");
			column.DataType = typeof(System.Int64);

			column = table.Columns.Add("CreationTimeUtc");
			column.DataType = typeof(System.DateTime);
			
			column = table.Columns.Add("LastWriteTimeUtc");
			column.DataType = typeof(System.DateTime);

			column = table.Columns.Add("Checksum");
			column.DataType = typeof(System.String);

			column = table.Columns.Add("Unlinked");
			column.DataType = typeof(System.Boolean);

			return table;
		}

		/// <summary>
		/// 状態を受け入れます。
		/// </summary>
		private void acceptChanges()
		{
			// 受け入れ対象のレコード群
			System.Collections.ArrayList processedTables = new System.Collections.ArrayList();
			// Rows to accept are collected first, because accepting a Deleted row removes it from
			// Rows and would break the running enumeration. Despite its name, processedTables
			// holds rows.
			foreach (System.Data.DataTable wkTable in m_dataSet.Tables)
			{
				// テーブル内のレコード群を受け入れる
				foreach (System.Data.DataRow wkRow in wkTable.Rows)
				{
					if (wkRow.RowState != System.Data.DataRowState.Unchanged)
					{
						processedTables.Add(wkRow);
					}
				}

				// 状態を受け入れる
				foreach (System.Data.DataRow wkRow in processedTables)
				{
					// レコードを受け入れる
					wkRow.AcceptChanges();
				}
				// The list is emptied per table so rows from the previous table are not accepted
				// twice.
				processedTables.Clear();
			}
		}

		/// <summary>
		/// ファイルリスト用データセットが保持するコアとなるデータセットを取得します。
		/// </summary>
		public System.Data.DataSet DataSet
		{
			get
			{
				return m_dataSet;
			}
		}

		/// <summary>
		/// プレビュー用ファイルリスト情報を保持するテーブルを取得します。
		/// </summary>
		public System.Data.DataTable FileRecordsTable
		{
			get
			{
				return m_fileRecordsTable;
			}
		}

		#region IAuthDBDataSet メンバ
		public void AcceptChanges()
		{
			acceptChanges();
		}

		public bool HasChanges()
		{
			return m_dataSet.HasChanges();
		}

		/// <summary>
		/// No revisions are tracked, so -1 is returned.
		/// </summary>
		public int Revision
		{
			get{ return -1;}
		}

		/// <summary>
		/// Commits store nothing and always report -1.
		/// </summary>
		public int CommitChanges(bool takesPostSnapshot)
		{
			return -1;
		}

		public void DiscardChanges()
		{
		}

		public void ClearDeltas()
		{
		}

		public void ClearOldestDelta()
		{
		}

		/// <summary>
		/// CanUndo and CanRedo are always false, matching the empty Undo and Redo bodies.
		/// </summary>
		public bool CanUndo
		{
			get{ return false;}
		}

		public bool CanRedo
		{
			get{ return false;}
		}

		public void Undo()
		{
		}

		public void Redo()
		{
		}

		public void Undo(int revision)
		{
		}

		public void Redo(int revision)
		{
		}

		public void CreateSnapshot()
		{
		}

		/// <summary>
		/// No IDs are assigned: AssignNewID returns -1.
		/// </summary>
		public long AssignNewID()
		{
			return -1;
		}

		public long[] AssignNewIDs(int count)
		{
			// Returns null rather than an empty array, for any count.
			return null;
		}

		#endregion

		/// <summary>
		/// ファイルリスト用データセット
		/// </summary>
		protected System.Data.DataSet m_dataSet;

		/// <summary>
		/// ファイルリスト情報を保持するテーブル
		/// </summary>
		protected System.Data.DataTable m_fileRecordsTable;
	}
}
