/*
 * Keeps an undo/redo history for the in-memory DataSet held in m_dataSet, and exposes that
 * DataSet's relation fields. CommitChanges packs each batch of row edits into a DeltaRecord, or
 * marks snapshot revisions instead, then appends it to m_deltas and raises m_currentRevision. Undo
 * and Redo replay a record backwards or forwards, or load a snapshot, and then accept the touched
 * rows so the next commit sees only new edits. m_currentRevision counts from the start of history,
 * while ClearOldestDelta drops records from the front and raises m_deletedDeltasCnt, so
 * CurrentDeltasRevision is the actual index into m_deltas. Records cut off by a commit made after
 * an undo are kept in m_reservedDeltas, which Undo(int, bool) can put back.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Diagnostics;

namespace QuareTor.Database.DataSet
{
	/// <summary>
	/// AuthDBDataSet の概要の説明です。
	/// </summary>
	public partial class AuthDBDataSet : IAuthDBDataSet
	{
		#region IAuthDBDataSet メンバ
		/// <summary>
		/// Each relation property returns its stored field directly; nothing here creates or checks
		/// the relation, so a field that was never assigned comes back as null.
		/// </summary>
		public DataRelation PGStreamInfosToOwnerClipInfoRelation
		{
			get{
				return m_pGStreamInfosToOwnerClipInfoRelation;
			}
		}
		public DataRelation IGStreamInfosToOwnerClipInfoRelation
		{
			get{
				return m_iGStreamInfosToOwnerClipInfoRelation;
			}
		}
		public DataRelation TextSTStreamInfosToOwnerClipInfoRelation
		{
			get{
				return m_textSTStreamInfosToOwnerClipInfoRelation;
			}
		}
		public DataRelation SecondaryAudioStreamInfosToOwnerClipInfoRelation
		{
			get{
				return m_secondaryAudioStreamInfosToOwnerClipInfoRelation;
			}
		}
		public DataRelation SecondaryVideoStreamInfosToOwnerClipInfoRelation
		{
			get{
				return m_secondaryVideoStreamInfosToOwnerClipInfoRelation;
			}
		}
		public DataRelation CoeffsToDbObjectsRelation
		{
			get{
				return m_coeffsToDbObjectsRelation;
			}
		}
		public DataRelation CoeffEntriesToOwnerCoeffRelation
		{
			get{
				return m_coeffEntriesToOwnerCoeffRelation;
			}
		}
		public DataRelation CoeffInfosToOwnerCoeffEntryRelation
		{
			get{
				return m_coeffInfosToOwnerCoeffEntryRelation;
			}
		}
		public DataRelation IndexBasesToDbObjectsRelation
		{
			get{
				return m_indexBasesToDbObjectsRelation;
			}
		}
		public DataRelation FirstPlaybacksToIndexBasesRelation
		{
			get{
				return m_firstPlaybacksToIndexBasesRelation;
			}
		}
		public DataRelation TopMenusToIndexBasesRelation
		{
			get{
				return m_topMenusToIndexBasesRelation;
			}
		}
		public DataRelation TitlesToDbObjectsRelation
		{
			get{
				return m_titlesToDbObjectsRelation;
			}
		}
		public DataRelation MovieObjectsToDbObjectsRelation
		{
			get{
				return m_movieObjectsToDbObjectsRelation;
			}
		}
		public DataRelation NaviCmdListsToDbObjectsRelation
		{
			get{
				return m_naviCmdListsToDbObjectsRelation;
			}
		}
		public DataRelation LabelInfoToNaviCmdListRelation
		{
			get{
				return m_labelInfoToNaviCmdListRelation;
			}
		}
		public DataRelation NaviCmdsToNaviCmdListRelation
		{
			get{
				return m_naviCmdsToNaviCmdListRelation;
			}
		}
		public DataRelation SelectedIGToOwnerScenarioObjectInfoRelation
		{
			get{
				return m_selectedIGToOwnerScenarioObjectInfoRelation;
			}
		}
		public DataRelation RequestTsFileToMuxRequestInfoRelation
		{
			get{
				return m_requestTsFileToMuxRequestInfoRelation;
			}
		}
		public DataRelation RequestEsPathToMuxRequestInfoRelation
		{
			get{
				return m_requestEsPathToMuxRequestInfoRelation;
			}
		}
		public DataRelation RequestMPLSFileToMuxRequestInfoRelation
		{
			get{
				return m_requestMPLSFileToMuxRequestInfoRelation;
			}
		}
		public DataRelation RequestCLPIFileToMuxRequestInfoRelation
		{
			get{
				return m_requestCLPIFileToMuxRequestInfoRelation;
			}
		}
		public DataRelation RequestFSFileToMuxRequestInfoRelation
		{
			get{
				return m_requestFSFileToMuxRequestInfoRelation;
			}
		}
		public DataRelation BDJObjectsToDbObjectsRelation
		{
			get{
				return m_bdjObjectsToDbObjectsRelation;
			}
		}
		public DataRelation JarsToDbObjectsRelation
		{
			get{
				return m_jarsToDbObjectsRelation;
			}
		}
		public DataRelation BDJApplicationsToDbObjectsRelation
		{
			get{
				return m_bdjApplicationsToDbObjectsRelation;
			}
		}
		public DataRelation BDJProfilesToDbObjectsRelation
		{
			get{
				return m_bdjProfilesToDbObjectsRelation;
			}
		}
		public DataRelation BDJAppNamesToDbObjectsRelation
		{
			get{
				return m_bdjAppNamesToDbObjectsRelation;
			}
		}

		#endregion

		#region 内部処理用プロパティ

		/// <summary>
		/// 最後に CreateSnapshot を実行した時のリビジョン番号
		/// </summary>
		private int m_lastRollbackPoint = -1;

		#endregion

		#region Undo/Redo用プロパティ

		/// <summary>
		/// アンドゥ／リドゥ処理で考慮しなければならないテーブルをインデックスでアクセスするためのテーブル配列
		/// </summary>
		private DataTable[] m_undoRedoTargetTables = null;

		/// <summary>
		/// 特定のリビジョンのスナップショットファイルへのパスのヘッダー部
		/// </summary>
		private string m_snapShotFilePathHeader = null;
					
		#endregion

		#region 初期化、破棄
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AuthDBDataSet()
		{
			// データセットを初期化。
			m_dataSet = new System.Data.DataSet( "AuthDBDataSet" );
			// 変化分保存用
			m_deltas = new ArrayList();
			// 事前IDアサイン用ハッシュテーブル初期化
			m_preAssignedIDDict = new Hashtable();
			// リビジョン初期化
			m_currentRevision = 0;
			// Undo/Redoの対象外のテーブルの動的格納先
			m_undoRedoExclusionTables = new ArrayList();
			// 削除されたデルタの総数の初期化
			m_deletedDeltasCnt = 0;
			// Undo後の再Redo保存用
			m_reservedDeltas = new ArrayList();
			// テーブル定義
			InitializeDataSet( m_dataSet );
		}
		#endregion

		#region リビジョン情報、差分データの操作
		/// <summary>
		/// このデータセットの現在のリビジョンを取得します。
		/// </summary>
		public int Revision
		{
			// Counts revisions from the start of history, including records dropped by
			// ClearOldestDelta, so it is not an index into m_deltas; CurrentDeltasRevision
			// subtracts m_deletedDeltasCnt to get one.
			get{ return m_currentRevision; }
		}

		/// <summary>
		/// このデータセットに対するポストスナップショット（変更後のデータセット）の保存を行わない変更があるかどうかを示すブール値を返します
		/// </summary>
		public bool HasChanges()
		{
			// DataSet.HasChanges を用いているので、AcceptChanges されていない
			// 変更でも検出される。
			return m_dataSet.HasChanges();
		}

		/// <summary>
		/// このデータセットの内容を確定（変更が正しかったことにして、あとの変化分は前の状態と比較する）します。
		/// <para>この操作はスナップショットを保存しません。</para> 
		/// </summary>
		/// <returns>
		/// 更新された最終的なリビジョン番号を返します。
		/// ただしポストスナップショットの保存を行わない変更が無い場合は -1
		/// </returns>
		/// <overloads>
		/// この関数のオーバーロードを参照してください。
		/// </overloads>
		public int CommitChanges()
		{
			// ポストスナップショットを保存しない、デフォルトのモードで処理を行う
			return CommitChanges( false );
		}

		/// <summary>
		/// このデータセットの内容を確定（変更が正しかったことにして、あとの変化分は前の状態と比較する）します。
		/// <para>
		/// パラメータにより、この操作がポストスナップショットを保存するかどうかを選択できます。
		/// </para> 
		/// </summary>
		/// <param name="takesPostSnapshot">
		/// CommitChanges 後のスナップショットを保存するかどうか
		/// </param>
		/// <returns>
		/// 更新された最終的なリビジョン番号を返します。
		/// ただしポストスナップショットの保存を行わない変更が無い場合は -1
		/// </returns>
		public int CommitChanges( bool takesPostSnapshot )
		{
			// 変更が検出されない場合は処理終了
			if ( ! m_dataSet.HasChanges() )
			{
				// -1 tells the caller no revision was made; m_deltas, m_reservedDeltas and
				// m_currentRevision are left untouched.
				return -1;
			}

			// アンドゥ／リドゥの対象外とされているテーブルの変更を、正しかったものとして反映する
			foreach ( DataTable table in m_undoRedoExclusionTables )
			{
				// Tables in m_undoRedoExclusionTables are accepted first so their edits never end
				// up in a delta and cannot be undone; without this they would be packed along with
				// the rest.
				table.AcceptChanges();
			}

			// アンドゥ／リドゥの対象外とされているテーブルのみの変更なら
			// 上の処理でそのテーブルの変更は反映済みで、もう変更が検出されることはない
			if ( ! m_dataSet.HasChanges() )
			{
				// A second check is needed because the first one also counted the excluded tables;
				// if they held the only edits, nothing remains to record and no revision is made.
				return -1;
			}

			DateTime watch = DateTime.Now;

			// 変化分を「デルタ」として退避
			DeltaRecord dirs = new DeltaRecord();

			// ポストスナップショットを取得しない場合のみ
			if ( ! takesPostSnapshot )
			{
				// Without a post snapshot the record carries the changed rows themselves; Undo and
				// Redo try this packed data first and fall back to the snapshot revisions set
				// further down only when it is absent.
				System.Data.DataSet deltaData = InternalGetChanges();
				dirs.DeltaData = MakePackedDelta( deltaData );
				// Only the packed form is stored on the record, so the temporary DataSet's rows
				// are cleared once packing is done.
				deltaData.Clear();
			}

			// 現在のリビジョンより後ろにデルタがある場合
			if ( m_deltas.Count > CurrentDeltasRevision )
			{
				// 破棄される後方のデルタを退避しておく
				m_reservedDeltas.Clear();
				// Committing after an undo branches the history: the records past the current
				// position (indexes 3 and 4 when m_deltas holds 5 and CurrentDeltasRevision is 3)
				// are copied into m_reservedDeltas, replacing any earlier reserve, and then
				// removed, so Undo(int, bool) can restore them later.
				for ( int i = 0 ; i < m_deltas.Count - CurrentDeltasRevision ; i++ )
				{
					// Copied in list order, so the reserve keeps the old forward sequence and can
					// be appended back as is.
					m_reservedDeltas.Add( m_deltas[ CurrentDeltasRevision + i ] );
				}

				// 現在のリビジョン以降のデルタを削除
				m_deltas.RemoveRange(
					CurrentDeltasRevision,
					m_deltas.Count - CurrentDeltasRevision
					);
			}

			// 新しい変化分を退避
			int newDeltaIndex = m_deltas.Add( dirs );

			//新しい最新リビジョン番号設定
			m_currentRevision = newDeltaIndex + 1 + m_deletedDeltasCnt;

			// 変更を確定
			acceptChanges();

			// By here m_currentRevision is newDeltaIndex + 1 + m_deletedDeltasCnt (with 2 dropped
			// records and the new record at index 3 it is 6), and the rows are already accepted,
			// so a snapshot taken now captures the committed state.
			if ( takesPostSnapshot )
			{
				// The last snapshot can serve as the undo target only when it was taken at the
				// revision just before this commit; m_currentRevision is at least 1 here, so the
				// initial value of -1 never matches.
				if ( m_lastRollbackPoint == m_currentRevision - 1 )
				{
					// 直前のスナップショットから復元可能
					dirs.BeforeSnapShotRevision = m_lastRollbackPoint;
				}
				// 新しいリビジョン番号を元にスナップショット取得
				InternalCreateSnapshot( m_currentRevision );
				// 変更を確定したデータセットのスナップショットを退避
				dirs.AfterSnapShotRevision = m_currentRevision;
			}

			// Returns the absolute revision, which stays comparable across ClearOldestDelta calls
			// because the dropped count is added in.
			return m_currentRevision;
		}
		/// <summary>
		/// 変更のあった行だけを含む DataSet を取得します
		/// </summary>
		/// <returns>変更分の DataSet</returns>
		private System.Data.DataSet InternalGetChanges()
		{
			// Only tables with pending edits are added to this DataSet; an unchanged table
			// contributes nothing, so an empty result means no table had changes.
			System.Data.DataSet deltaData = new System.Data.DataSet();

			foreach ( DataTable table in m_dataSet.Tables )
			{
				bool hasChanges = false;

				// This scan is a cheap test that avoids calling GetChanges, which builds a copy,
				// on tables with no pending edits; it stops at the first changed row it finds.
				foreach ( DataRow row in table.Rows )
				{
					if ( row.RowState != DataRowState.Unchanged )
					{
						hasChanges = true;
						break;
					}
				}
				if ( hasChanges )
				{
					DataTable deltaTable = table.GetChanges( DataRowState.Detached | DataRowState.Modified | DataRowState.Added | DataRowState.Deleted );
					// GetChanges returns null when no row is in the requested states, so this
					// check keeps null entries out of the result.
					if ( deltaTable != null )
					{
						deltaData.Tables.Add( deltaTable );
					}
				}
			}

			return deltaData;
		}

		/// <summary>
		/// memberDataSet 全体の変更を確定したものとして、その時点の情報でこのデータセットを更新します。
		/// </summary>
		private void acceptChanges()
		{
			// One list is reused for every table and cleared after each one.
			ArrayList rowsToAccept = new ArrayList();
			// DataSet.AcceptChanges を使わず、
			// 変化のある行についてだけ DataRow.AcceptChanges を呼び出す
			foreach ( DataTable table in m_dataSet.Tables )
			{
				// 変更のある行をrowsToAcceptに集める
				foreach ( DataRow row in table.Rows )
				{
					// Rows are gathered before any is accepted because accepting a Deleted row
					// removes it from table.Rows, which would break the enumeration still in
					// progress.
					if ( row.RowState != DataRowState.Unchanged )
					{
						rowsToAccept.Add( row );
					}
				}

				// 変化のある行についてだけ AcceptChanges を呼び出す
				foreach ( DataRow row in rowsToAccept )
				{
					// Accepting makes added and modified rows the Unchanged baseline, so the next
					// InternalGetChanges compares against this state and HasChanges becomes false
					// for these rows.
					row.AcceptChanges();
				}

				rowsToAccept.Clear();
			}
		}

		/// <summary>
		/// メモリ使用量をダンプします
		/// </summary>
		[Conditional( "DEBUG" )]
		private void DumpMemoryUsage()
		{
			// Because of the Conditional attribute, calls to this method are left out of builds
			// without DEBUG; it only refreshes the process's cached figures and reports nothing.
			Process p = Process.GetCurrentProcess();

			p.Refresh();
		}

		/// <summary>
		/// 現在のスナップショットを保存します。
		/// </summary>
		public void CreateSnapshot()
		{
			// Snapshots are keyed by the absolute revision, the same numbering CommitChanges uses
			// when it takes a post snapshot.
			InternalCreateSnapshot( m_currentRevision );
		}

		/// <summary>
		/// 現在の変更を破棄して、前の版の状態に戻します
		/// </summary>
		public void DiscardChanges()
		{
			DateTime watch = DateTime.Now;
			// Only pending edits are rejected; m_deltas and m_currentRevision stay as they are.
			InternalRejectChanges();
		}

		/// <summary>
		/// 保存されている変更履歴情報を全て破棄します。
		/// </summary>
		public void ClearDeltas()
		{
			// Resets history to an empty list at revision 0; the DataSet contents and
			// m_reservedDeltas are not touched, so the current data becomes the new starting
			// point.
			m_deltas.Clear();
			m_deletedDeltasCnt = 0;
			m_currentRevision = 0; 
		}

		/// <summary>
		/// Undo可能かどうかを示す値を取得します。
		/// </summary>
		public bool CanUndo
		{
			get
			{
				// Position 0 means every retained record is already undone; records dropped by
				// ClearOldestDelta cannot be undone, so with 2 dropped and m_currentRevision at 2
				// this is false.
				return m_deltas.Count > 0 && CurrentDeltasRevision > 0;
			}
		}
		/// <summary>
		/// Redo可能かどうかを示す値を取得します。
		/// </summary>
		public bool CanRedo
		{
			get
			{
				// True while records past the current position remain, that is after an undo and
				// before any commit that cuts them off.
				return m_deltas.Count > 0 && CurrentDeltasRevision < m_deltas.Count;
			}
		}
		/// <summary>
		/// Undo操作を行います。
		/// </summary>
		public void Undo()
		{
			DateTime watch = DateTime.Now;
			if ( CanUndo )
			{
				// The record that produced the current state sits one below the position: at
				// CurrentDeltasRevision 3 it is m_deltas[2].
				DeltaRecord dirs = (DeltaRecord) m_deltas[ CurrentDeltasRevision - 1 ];

				// 復元中は制約チェックを無効にする
				m_dataSet.EnforceConstraints = false;
				// Constraints are off while rows are restored because intermediate states, such as
				// a child row restored before its parent, may break them; the finally block turns
				// them back on even if applying throws.
				try
				{
					// Packed row data takes precedence and the before snapshot is used only when
					// there is none; if the record has neither, the data is left as is but the
					// revision still goes down. The touched rows are accepted afterwards so they
					// are not seen as pending edits by the next commit.
					if ( dirs.HasDeltaData )
					{
						// ディルタによるUndo
						ApplyPackedDeltaReversely( (object[]) dirs.DeltaData );
					}
					// スナップショットによるUndoになるケース
					else if ( dirs.HasBeforeSnapshot )
					{
						// スナップショット読み込んで、そこへ移動
						InternalLoadSnapshot( dirs.BeforeSnapShotRevision );
					}
				}
				finally
				{
					// Setting EnforceConstraints back to true checks every row and raises
					// ConstraintException if the restored state violates a constraint, in which
					// case the accept and revision update below do not run.
					m_dataSet.EnforceConstraints = true;
				}

				// 操作後に変更のACCEPT
				acceptChanges();

				// リビジョン位置を更新
				m_currentRevision--;
			}
		}

		/// <summary>
		/// Redo操作を行います。
		/// </summary>
		public void Redo()
		{
			DateTime watch = DateTime.Now;
			if ( CanRedo )
			{
				// Redo reads the record at the position itself, the one just after the current
				// state: at position 3 it is m_deltas[3].
				DeltaRecord dirs = (DeltaRecord) m_deltas[ CurrentDeltasRevision ];

				// 復元中は制約チェックを無効にする
				m_dataSet.EnforceConstraints = false;
				try
				{
					// As in Undo, packed data wins and the after snapshot is the fallback; with
					// neither, only the revision moves forward.
					if ( dirs.HasDeltaData )
					{
						// ディルタによるRedo
						ApplyPackedDelta( (object[]) dirs.DeltaData );
					}
					// スナップショットによるRedoになるケース
					else if ( dirs.HasAfterSnapshot )
					{
						// スナップショット読み込んで、そこへ移動
						InternalLoadSnapshot( dirs.AfterSnapShotRevision );
					}
				}
				finally
				{
					m_dataSet.EnforceConstraints = true;
				}

				// 操作後に変更のACCEPT
				acceptChanges();

				// リビジョン位置を更新
				m_currentRevision++;
			}
		}

		/// <summary>
		/// Undo操作を行います（制約を強制しない状態で高速に動作）
		/// </summary>
		public void UndoWithoutConstraint()
		{
			DateTime watch = DateTime.Now;
			// Same steps as Undo, but EnforceConstraints is left as the caller set it; Undo(int)
			// turns constraints off once around a whole run of steps instead of once per step.
			if ( CanUndo )
			{
				DeltaRecord dirs = (DeltaRecord) m_deltas[ CurrentDeltasRevision - 1 ];

				if ( dirs.HasDeltaData )
				{
					// ディルタによるUndo
					ApplyPackedDeltaReversely( (object[]) dirs.DeltaData );
				}
				// スナップショットによるUndoになるケース
				else if ( dirs.HasBeforeSnapshot )
				{
					// スナップショット読み込んで、そこへ移動
					InternalLoadSnapshot( dirs.BeforeSnapShotRevision );
				}

				// 操作後に変更のACCEPT
				acceptChanges();

				// リビジョン位置を更新
				m_currentRevision--;
			}
		}

		/// <summary>
		/// Redo操作を行います（制約を強制しない状態で高速に動作）
		/// </summary>
		public void RedoWithoutConstraint()
		{
			DateTime watch = DateTime.Now;
			// Mirror of Redo that does not touch EnforceConstraints; Redo(int) relies on this to
			// keep constraints off for the whole run.
			if ( CanRedo )
			{
				DeltaRecord dirs = (DeltaRecord) m_deltas[ CurrentDeltasRevision ];

				if ( dirs.HasDeltaData )
				{
					// ディルタによるRedo
					ApplyPackedDelta( (object[]) dirs.DeltaData );
				}
				// スナップショットによるRedoになるケース
				else if ( dirs.HasAfterSnapshot )
				{
					// スナップショット読み込んで、そこへ移動
					InternalLoadSnapshot( dirs.AfterSnapShotRevision );
				}

				// 操作後に変更のACCEPT
				acceptChanges();

				// リビジョン位置を更新
				m_currentRevision++;
			}
		}

		/// <summary>
		/// 指定したリビジョンまでUndoします
		/// </summary>
		/// <param name="revision">目的のリビジョン番号</param>
		public void Undo( int revision )
		{
			// Only targets from 0 up to one below the current revision are handled; a target at or
			// above it does nothing.
			if ( 0 <= revision && revision < m_currentRevision )
			{
				m_dataSet.EnforceConstraints = false;
				// Stops at the target or when nothing is left to undo; with 2 records dropped, a
				// target of 1 ends at revision 2 because the records below it are gone.
				while ( CanUndo )
				{
					if ( revision == m_currentRevision )
					{
						break;
					}
					UndoWithoutConstraint();
				}
				// Constraints are switched on once after all steps, so only the final state is
				// validated.
				m_dataSet.EnforceConstraints = true;
			}
		}

		/// <summary>
		/// 指定したリビジョンまでUndoします
		/// </summary>
		/// <param name="revision">目的のリビジョン番号</param>
		/// <param name="isRemakeDelta">Undoした後に退避しておいたデルタを復旧するか</param>
		public void Undo( int revision, bool isRemakeDelta )
		{
			// Same range check and stepping as Undo(int); the difference is the optional restore
			// of the reserved records below.
			if ( 0 <= revision && revision < m_currentRevision )
			{
				m_dataSet.EnforceConstraints = false;
				while ( CanUndo )
				{
					if ( revision == m_currentRevision )
					{
						break;
					}
					UndoWithoutConstraint();
				}
				m_dataSet.EnforceConstraints = true;

				// Restores the forward history saved by the last branching commit: after
				// committing A, B, C, undoing to 1 and committing D, m_deltas is A, D and the
				// reserve is B, C; Undo(1, true) undoes D, trims to A and appends B, C so Redo can
				// replay them. With an empty reserve this only discards the records past the new
				// position.
				if ( isRemakeDelta )
				{
					m_deltas.RemoveRange(
						CurrentDeltasRevision,
						m_deltas.Count - CurrentDeltasRevision
						);
					m_deltas.AddRange( m_reservedDeltas );
					// Clearing the reserve keeps a later call from appending the same records a
					// second time.
					m_reservedDeltas.Clear();
				}
			}
		}

		/// <summary>
		/// 指定したリビジョンまでReDoします
		/// </summary>
		/// <param name="revision">目的のリビジョン番号</param>
		public void Redo( int revision )
		{
			// Requires a target above the current revision; the loop stops at the target or when
			// no record is left to redo, and constraints stay off until the last step is done.
			if ( revision > 0 && revision > m_currentRevision )
			{
				m_dataSet.EnforceConstraints = false;
				while ( CanRedo )
				{
					if ( revision == m_currentRevision )
					{
						break;
					}
					RedoWithoutConstraint();
				}
				m_dataSet.EnforceConstraints = true;
			}
		}

		/// <summary>
		/// 明示的にデーターセットのAcceptChangesを呼び出す
		/// </summary>
		public void AcceptChanges()
		{
			// Accepts pending edits without recording a delta or moving the revision, so those
			// edits never enter the undo history.
			acceptChanges();
		}

		/// <summary>
		/// 新しいレコードＩＤをアサインします
		/// </summary>
		/// <returns>主キーエントリとして確保された新しいID</returns>
		public long AssignNewID()
		{
			return AssignNewIDCore();
		}

		/// <summary>
		/// 新しいレコードＩＤを複数アサインします
		/// </summary>
		/// <returns>主キーエントリとして確保された新しいＩＤの配列</returns>
		public long[] AssignNewIDs( int count )
		{
			// A count of 0 gives an empty array and a negative count makes this allocation throw
			// OverflowException; IDs are drawn one at a time in array order.
			long[] newIDs = new long[ count ];
			for ( int i = 0 ; i < count ; i++ )
			{
				newIDs[ i ] = AssignNewIDCore();
			}

			return newIDs;
		}

		/// <summary>
		/// Deltasの最初の要素を削除する
		/// </summary>
		public void ClearOldestDelta()
		{
			// Dropping the oldest record shifts every index down by one, and raising
			// m_deletedDeltasCnt keeps CurrentDeltasRevision aligned: with 5 records at revision
			// 5, afterwards 4 remain, the revision stays 5 and the position becomes 4. An empty
			// list makes RemoveAt throw ArgumentOutOfRangeException.
			m_deltas.RemoveAt( 0 );
			m_deletedDeltasCnt++; 
		} 
		#endregion

		#region プロパティ（内部処理用）
		/// <summary>
		/// 削除済みデルタ数を除いた、デルタ一覧上の現在のリビジョン位置を取得します。
		/// </summary>
		protected int CurrentDeltasRevision
		{
			// Example: revision 6 with 2 dropped records gives position 4, which is the number of
			// retained records currently applied.
			get{ return m_currentRevision - m_deletedDeltasCnt; }
		}
		#endregion

		#region Undo/Redo操作に関して
		/// <summary>
		/// データセットを初期化します。
		/// </summary>
		/// <param name="dataSet">初期化する DataSet オブジェクト</param>
		protected void InitializeDataSet( System.Data.DataSet dataSet )
		{
			// テーブル作成
			CreateTables( dataSet );
			// リレーション作成
			CreateRelations( dataSet );
			// 各テーブルへの小細工
			CreateAnchorObjects( dataSet );
			// Undo/Redoの対象外テーブルの登録（初期設定）
			InitRegisterUndoRedoExclusionTables();
			// テーブルの変更をクリアしておく
			m_dataSet.AcceptChanges();
		}
		#endregion

		#region テーブル、リレーションの作成
		/// <summary>
		/// データセットにテーブルをセットします。
		/// </summary>
		/// <param name="dataSet">テーブルの作成されたデータセット</param>
		protected void CreateTables( System.Data.DataSet dataSet )
		{
			// Runs from InitializeDataSet before CreateRelations, so every table field below is
			// assigned before the relations are built; each Create method receives the same
			// DataSet that is being initialized.
			m_dbObjectsTable = CreateDbObjectsTable( dataSet );
			m_fileResourcesTable = CreateFileResourcesTable( dataSet );
			m_timeCodesTable = CreateTimeCodesTable( dataSet );
			m_isrcsTable = CreateIsrcsTable( dataSet );
			m_graphicsTable = CreateGraphicsTable( dataSet );
			m_playListBDIDsTable = CreatePlayListBDIDsTable( dataSet );
			m_titleBDIDsTable = CreateTitleBDIDsTable( dataSet );
			m_movieObjectBDIDsTable = CreateMovieObjectBDIDsTable( dataSet );
			m_clipInfoBDIDsTable = CreateClipInfoBDIDsTable( dataSet );
			m_soundIDsTable = CreateSoundIDsTable( dataSet );
			m_fontFileNameIDsTable = CreateFontFileNameIDsTable( dataSet );
			m_bdjObjectBDIDsTable = CreateBDJObjectBDIDsTable( dataSet );
			m_jarBDIDsTable = CreateJarBDIDsTable( dataSet );
			m_videosTable = CreateVideosTable( dataSet );
			m_closedCaptionsTable = CreateClosedCaptionsTable( dataSet );
			m_videoMpeg2Table = CreateVideoMpeg2Table( dataSet );
			m_videoMpeg4AvcTable = CreateVideoMpeg4AvcTable( dataSet );
			m_avcVideoDescriptorTable = CreateAvcVideoDescriptorTable( dataSet );
			m_avcTimingAndHrdDescriptorTable = CreateAvcTimingAndHrdDescriptorTable( dataSet );
			m_videoVC1Table = CreateVideoVC1Table( dataSet );
			m_audiosTable = CreateAudiosTable( dataSet );
			m_audioWavesTable = CreateAudioWavesTable( dataSet );
			m_audioAc3Table = CreateAudioAc3Table( dataSet );
			m_audioDtsHDTable = CreateAudioDtsHDTable( dataSet );
			m_audioDtsTable = CreateAudioDtsTable( dataSet );
			m_igsTable = CreateIGsTable( dataSet );
			m_igEpochToIGTable = CreateIGEpochToIGTable( dataSet );
			m_igEpochsTable = CreateIGEpochsTable( dataSet );
			m_igDisplaySetToIGEpochTable = CreateIGDisplaySetToIGEpochTable( dataSet );
			m_igDisplaySetsTable = CreateIGDisplaySetsTable( dataSet );
			m_igPageToIGDisplaySetTable = CreateIGPageToIGDisplaySetTable( dataSet );
			m_igpgWindowToParentTable = CreateIGPGWindowToParentTable( dataSet );
			m_igpgPaletteToParentTable = CreateIGPGPaletteToParentTable( dataSet );
			m_igPagesTable = CreateIGPagesTable( dataSet );
			m_igBogToIGPageTable = CreateIGBogToIGPageTable( dataSet );
			m_igEffectSequencesTable = CreateIGEffectSequencesTable( dataSet );
			m_igEffectToIGEffectSequenceTable = CreateIGEffectToIGEffectSequenceTable( dataSet );
			m_igpgWindowsTable = CreateIGPGWindowsTable( dataSet );
			m_igEffectsTable = CreateIGEffectsTable ( dataSet );
			m_compositionToParentTable = CreateCompositionToParentTable( dataSet );
			m_compositionsTable = CreateCompositionsTable( dataSet );
			m_igpgPalettesTable = CreateIGPGPalettesTable( dataSet );
			m_igBogsTable = CreateIGBogsTable( dataSet );
			m_igButtonToIGBogTable = CreateIGButtonToIGBogTable( dataSet);
			m_igButtonsTable = CreateIGButtonsTable( dataSet );
			m_buttonStateInfosTable = CreateButtonStateInfosTable( dataSet );
			m_objectDataToButtonStateInfoTable = CreateObjectDataToButtonStateInfoTable( dataSet );
			m_objectDatasTable = CreateObjectDatasTable( dataSet );
			m_backColorInfosTable = CreateBackColorInfosTable( dataSet );
			m_pgsTable = CreatePGsTable ( dataSet);
			m_pgEpochToPGTable = CreatePGEpochToPGTable( dataSet );
			m_pgEpochsTable = CreatePGEpochsTable( dataSet);
			m_pgDisplaySetToPGEpochTable = CreatePGDisplaySetToPGEpochTable( dataSet );
			m_pgDisplaySetsTable = CreatePGDisplaySetsTable( dataSet);
			m_pgPagesTable = CreatePGPagesTable( dataSet );
			m_textSTsTable = CreateTextSTsTable( dataSet );
			m_dialogPresentationToTextSTTable = CreateDialogPresentationToTextSTTable( dataSet );
			m_dialogPresentationsTable = CreateDialogPresentationsTable( dataSet );
			m_dialogRegionToDialogPresentationTable = CreateDialogRegionToDialogPresentationTable( dataSet );
			m_dialogRegionsTable = CreateDialogRegionsTable( dataSet );
			m_dialogStylesTable = CreateDialogStylesTable( dataSet );
			m_regionStyleToDialogStyleTable = CreateRegionStyleToDialogStyleTable( dataSet );
			m_regionStylesTable = CreateRegionStylesTable( dataSet );
			m_userControlStyleToRegionStyleTable = CreateUserControlStyleToRegionStyleTable( dataSet );
			m_userControlStylesTable = CreateUserControlStylesTable( dataSet );
			m_textSTPalettesTable = CreateTextSTPalettesTable( dataSet );
			m_regionSubtitlesTable = CreateRegionSubtitlesTable( dataSet );
			m_rectBasesTable = CreateRectBasesTable( dataSet );
			m_regionInfosTable = CreateRegionInfosTable( dataSet );
			m_textBoxesTable = CreateTextBoxesTable( dataSet );
			m_fontInfosTable = CreateFontInfosTable( dataSet );
			m_regionRectsTable = CreateRegionRectsTable( dataSet );
			m_fontSizesTable = CreateFontSizesTable( dataSet );
			m_textBoxRectsTable = CreateTextBoxRectsTable( dataSet );
			m_lineSpacesTable = CreateLineSpacesTable( dataSet );
			m_stillImagesTable = CreateStillImagesTable( dataSet );
			m_tiffsTable = CreateTiffsTable( dataSet );
			m_pngsTable = CreatePngsTable( dataSet );
			m_odsesTable = CreateOdsesTable( dataSet );
			m_soundsTable = CreateSoundsTable( dataSet );
			m_fontsTable = CreateFontsTable( dataSet );
			m_foldersTable = CreateFoldersTable( dataSet );
			m_volumeInfoTable = CreateVolumeInfoTable( dataSet );
			m_fileEntriesTable = CreateFileEntriesTable( dataSet );
			m_dirEntryToVirtualPackageDirStructTable = CreateDirEntryToVirtualPackageDirStructTable( dataSet );
			m_dirEntryToBindingUnitDirStructTable = CreateDirEntryToBindingUnitDirStructTable( dataSet );
			m_sequenceUnitToInterleaveStructTable = CreateSequenceUnitToInterleaveStructTable( dataSet );
			m_interleaveUnitToInterleaveStructTable = CreateInterleaveUnitToInterleaveStructTable( dataSet );
			m_titleContentsToIndexTitleContentsTable = CreateTitleContentsToIndexTitleContentsTable( dataSet );
			m_progressivePlayListTable = CreateProgressivePlayListTable( dataSet );
			m_layerInfoTable = CreateLayerInfoTable( dataSet );
			m_layoutUpdatedInfoTable = CreateLayoutUpdatedInfoTable( dataSet );
			m_cpInfoTable = CreateCPInfoTable( dataSet );
			m_cpsFileEntriesTable = CreateCPSFileEntriesTable( dataSet ); 
			m_playListsTable = CreatePlayListsTable( dataSet );
			m_playItemToPlayListTable = CreatePlayItemToPlayListTable( dataSet );
			m_subPathToPlayListTable = CreateSubPathToPlayListTable( dataSet );
			m_plmarkToPlayListTable = CreatePlmarkToPlayListTable( dataSet );
			m_uoMaskTablesTable = CreateUoMaskTablesTable( dataSet );
			m_pipMetadataHeaderTable = CreatePiPMetadataHeaderTable( dataSet );
			m_pipMetadataDataTable = CreatePiPMetadataDataTable( dataSet );
			m_skInfoTable = CreateSkInfoTable( dataSet );
			m_skbTable = CreateSKBTable( dataSet );
			m_segmentTable = CreateSegmentTable( dataSet );
			m_variantTable = CreateVariantTable( dataSet );
			m_multiAngleTable = CreateMultiAngleTable( dataSet );
			m_plMarksTable = CreatePlMarksTable( dataSet );
			m_playItemsTable = CreatePlayItemsTable( dataSet );
			m_multiAngleBlocksTable = CreateMultiAngleBlocksTable( dataSet );
			m_angleToMultiAngleBlockTable = CreateAngleToMultiAngleBlockTable( dataSet );
			m_anglesTable = CreateAnglesTable( dataSet );
			m_loopVideoStreamTable = CreateLoopVideoStreamTable( dataSet );
			m_loopPrimaryAudioStreamTable = CreateLoopPrimaryAudioStreamTable( dataSet );
			m_loopPgTextStStreamTable = CreateLoopPgTextStStreamTable( dataSet );
			m_loopIgStreamTable = CreateLoopIgStreamTable( dataSet );
			m_loopSecondaryAudioStreamTable = CreateLoopSecondaryAudioStreamTable( dataSet );
			m_loopSecondaryVideoStreamTable = CreateLoopSecondaryVideoStreamTable( dataSet );
			m_combInfoSecAudioPriAudioTable = CreateCombInfoSecAudioPriAudioTable( dataSet );
			m_combInfoSecVideoSecAudioForPiPTable = CreateCombInfoSecVideoSecAudioForPiPTable( dataSet );
			m_combInfoSecVideoPGTextSTForPiPTable = CreateCombInfoSecVideoPGTextSTForPiPTable( dataSet );
			m_subPathsTable = CreateSubPathsTable( dataSet );
			m_subPlayItemToSubPathTable = CreateSubPlayItemToSubPathTable( dataSet );
			m_subPlayItemTable = CreateSubPlayItemTable( dataSet );
			m_subClipEntryToSubPlayItemTable = CreateSubClipEntryToSubPlayItemTable( dataSet );
			m_subClipEntriesTable = CreateSubClipEntriesTable( dataSet );
			m_clipInfosTable = CreateClipInfosTable( dataSet );
			m_refPlayItemInfoTable = CreateRefPlayItemInfoTable( dataSet );
			m_refSubPlayItemInfoTable = CreateRefSubPlayItemInfoTable( dataSet );
			m_clipStreamInfoTable = CreateClipStreamInfoTable( dataSet );
			m_videoStreamInfoTable = CreateVideoStreamInfoTable( dataSet );
			m_primaryAudioStreamInfoTable = CreatePrimaryAudioStreamInfoTable( dataSet );
			m_pGStreamInfoTable = CreatePGStreamInfoTable( dataSet );
			m_iGStreamInfoTable = CreateIGStreamInfoTable( dataSet );
			m_textSTStreamInfoTable = CreateTextSTStreamInfoTable( dataSet );
			m_secondaryAudioStreamInfoTable = CreateSecondaryAudioStreamInfoTable( dataSet );
			m_secondaryVideoStreamInfoTable = CreateSecondaryVideoStreamInfoTable( dataSet );
			m_coeffsTable = CreateCoeffsTable( dataSet );
			m_coeffEntriesTable = CreateCoeffEntriesTable( dataSet );
			m_coeffInfosTable = CreateCoeffInfosTable( dataSet );
			m_indexBasesTable = CreateIndexBasesTable( dataSet );
			m_firstPlaybacksTable = CreateFirstPlaybacksTable( dataSet );
			m_topMenusTable = CreateTopMenusTable( dataSet );
			m_titlesTable = CreateTitlesTable( dataSet );
			m_movieObjectsTable = CreateMovieObjectsTable( dataSet );
			m_naviCmdListsTable = CreateNaviCmdListsTable( dataSet );
			m_labelInfoToNaviCmdListTable = CreateLabelInfoToNaviCmdListTable( dataSet );
			m_labelInfosTable = CreateLabelInfosTable( dataSet );
			m_naviCmdsToNaviCmdListTable = CreateNaviCmdsToNaviCmdListTable( dataSet );
			m_naviCmdsTable = CreateNaviCmdsTable( dataSet );
			m_naviRegistersTable = CreateNaviRegistersTable( dataSet );
			m_muxInfoTable = CreateMuxInfoTable( dataSet );
			m_muxResultInfoTable = CreateMuxResultInfoTable( dataSet );
			m_muxRequestInfoTable = CreateMuxRequestInfoTable( dataSet );
			m_fsOutputFilesTable = CreateFsOutputFilesTable( dataSet );
			m_completedFilesTable = CreateCompletedFilesTable( dataSet );
			m_requestTsFilesTable = CreateRequestTsFilesTable( dataSet );
			m_requestCLPIFilesTable = CreateRequestCLPIFilesTable( dataSet );
			m_requestMPLSFilesTable = CreateRequestMPLSFilesTable( dataSet );
			m_requestFSFilesTable = CreateRequestFSFilesTable( dataSet );
			m_requestEsPathsTable = CreateRequestEsPathsTable( dataSet );
			m_downloaderInfoTable = CreateDownloaderInfoTable( dataSet );
			m_downloaderConfigInfoTable = CreateDownloaderConfigInfoTable( dataSet );
			m_messageLevelStructTable = CreateMessageLevelStructTable( dataSet );
			m_dWInfoStructTable = CreateDWInfoStructTable( dataSet );
			m_processInfoStructTable = CreateProcessInfoStructTable( dataSet );
			m_bD9InfoStructTable = CreateBD9InfoStructTable( dataSet );
			m_cpsSectorStructTable = CreateCPSSectorStructTable( dataSet );
			m_discInformationUnitsTable = CreateDiscInformationUnitsTable( dataSet );
			m_listHeadersTable = CreateListHeadersTable( dataSet );
			m_discInformationDatasTable = CreateDiscInformationDatasTable( dataSet );
			m_downloaderResultDataTable = CreateDownloaderResultDataTable( dataSet );
			m_projectInfoTable = CreateProjectInfoTable( dataSet );
			m_projectInfoBDROMVersionTable = CreateProjectInfoBDROMVersionTable( dataSet );
			m_projectInfoOrganizationIDTable  = CreateProjectInfoOrganizationIDTable( dataSet );
			m_scenarioObjectInfosTable = CreateScenarioObjectInfosTable( dataSet );
			m_selectedIGToScenarioObjectInfoTable = CreateSelectedIGToScenarioObjectInfoTable( dataSet );
			m_bdjObjectsTable = CreateBDJObjectsTable( dataSet );
			m_jarsTable = CreateJarsTable( dataSet );
			m_bdjApplicationsToBDJOTable = CreateBDJApplicationsToBDJOTable( dataSet );
			m_bdjApplicationsTable = CreateBDJApplicationsTable( dataSet );
			m_bdjProfilesToBDJAppTable = CreateBDJProfilesToBDJAppTable( dataSet );
			m_bdjProfilesTable = CreateBDJProfilesTable( dataSet );
			m_bdjAppNamesToBDJAppTable = CreateBDJAppNamesToBDJAppTable( dataSet );
			m_bdjApplicationNamesTable = CreateBDJApplicationNamesTable( dataSet );
			m_simulatorInfoTable = CreateSimulatorInfoTable( dataSet );
			m_psrsTable = CreatePsrsTable( dataSet );
			m_gprsTable = CreateGprsTable( dataSet );
			m_aacsInfosTable = CreateAACSInfosTable( dataSet );
			m_contentCertificatesTable = CreateContentCertificatesTable( dataSet );
			m_cpsUnitInfosTable = CreateCPSUnitInfosTable( dataSet );
			m_cpsUnitUsageFilesTable = CreateCPSUnitUsageFilesTable( dataSet );
			m_basicCCIForAACSsTable = CreateBasicCCIForAACSsTable( dataSet );
			m_cpCmfsTable = CreateCPCMFsTable( dataSet );
		}
		#endregion
	}

}
