/*
 * Stores project records, reports their saved and updated state, runs revision and undo
 * operations, and hands out and takes back numbered IDs for a project manager client. Almost every
 * method forwards to the shared accessor m_accessor while holding a lock on that same instance, so
 * calls made from different threads through this object reach the accessor one at a time. The Set
 * methods cast their untyped argument to one record type and turn the accessor's boolean answer
 * into an AuthAppResult. The state queries switch on ObjectType or NumberingType to pick the
 * matching accessor method. The revision, delta, undo and redo members call m_authDBDataSet or
 * m_authDBFileTrackDataSet directly, without that lock.
 */
using System;

using QuareTor.Database;
using QuareTor.Database.DataSet;

using QuareTor.Common;
using QuareTor.Common.Error;

using QuareTor.Xml.SysInfoMaker;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// ProjectMngDataSetIF
	/// </summary>
	public partial class ProjectMngDataSetIF : IProjectMngDBIF
	{
		#region ISerializer

		#region Set Method

		#region Display Set
		/// <summary>
		/// ここで、SetDbIgDisplaySet(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetIgDisplaySet(object obj)
		{
			// The result starts as Error and only becomes Success when the accessor returns true.
			// A false return, an argument of the wrong runtime type, or any exception thrown
			// inside the try all leave it at Error, because the empty catch swallows the
			// exception. Every Set method in this region follows this pattern.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				// Taking the lock on m_accessor makes this write wait for any other accessor call
				// in the class, since they all lock the same object.
				lock (m_accessor)
				{
					// obj must be a DbIgDisplaySet at run time. Any other type makes the cast
					// throw InvalidCastException, which the catch below turns into an Error
					// result.
					if (m_accessor.SetDbIgDisplaySet((DbIgDisplaySet) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}

		/// <summary>
		/// ここで、SetDbPgDisplaySet(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetPgDisplaySet(object obj)
		{
			// This follows the same pattern as SetIgDisplaySet, but obj must be a DbPgDisplaySet
			// for the cast to succeed.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbPgDisplaySet((DbPgDisplaySet) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		#endregion

		#region Page
		/// <summary>
		/// ここで、SetDbIgPage(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetIgPage(object obj)
		{
			// The page setters differ only in the record type that the cast requires: DbIgPage
			// here and DbPgPage below.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbIgPage((DbIgPage) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}

		/// <summary>
		/// ここで、SetDbPgPage(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetPgPage(object obj)
		{
			// A failed cast or a false return from SetDbPgPage both give Error, so the caller
			// cannot tell a type mismatch from a refused write.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbPgPage((DbPgPage) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		#endregion

		#region Button
		/// <summary>
		/// ここで、SetDbBog(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetBog(object obj)
		{
			// obj must be a DbBog. Any mismatch is caught and reported as Error, not thrown to the
			// caller.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbBog((DbBog) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// ここで、SetDbButton(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetButton(object obj)
		{
			// This is the same pattern as SetBog, with DbButton as the required runtime type.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbButton((DbButton) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		#endregion

		#region Effect
		/// <summary>
		/// ここで、SetDbEffectSequence(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetEffectSequence(object obj)
		{
			// obj must be a DbEffectSequence. The accessor call runs under the shared lock.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbEffectSequence((DbEffectSequence) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// ここで、SetDbEffect(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetEffect(object obj)
		{
			// This is the same pattern, with DbEffect as the required runtime type.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbEffect((DbEffect) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// ここで、SetDbWindow(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetWindow(object obj)
		{
			// This is the same pattern, with DbWindow as the required runtime type.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbWindow((DbWindow) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// ここで、SetDbComposition(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetComposition(object obj)
		{
			// This is the same pattern, with DbComposition as the required runtime type.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbComposition((DbComposition) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		#endregion

		#region Style
		/// <summary>
		/// ここで、SetDbDialogStyle(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetDialogStyle(object obj)
		{
			// The style setters each require their own style record type. This one requires
			// DbDialogStyle.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbDialogStyle((DbDialogStyle) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}

		/// <summary>
		/// ここで、SetDbRegionStyle(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetRegionStyle(object obj)
		{
			// This is the same pattern, with DbRegionStyle as the required runtime type.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbRegionStyle((DbRegionStyle) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// ここで、SetDbUserControlStyle(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public  AuthAppResult SetUserControlStyle(object obj)
		{
			// This is the same pattern, with DbUserControlStyle as the required runtime type.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbUserControlStyle((DbUserControlStyle) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		#endregion

		#region Dialog
		/// <summary>
		/// ここで、SetDbDialogPresentation(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetDialogPresentation(object obj)
		{
			// The dialog setters cast to DbDialogPresentation, DbDialogRegion and DbRegionSubtitle
			// respectively.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbDialogPresentation((DbDialogPresentation) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// ここで、SetDbDialogRegion(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetDialogRegion(object obj)
		{
			// This is the same pattern, with DbDialogRegion as the required runtime type.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbDialogRegion((DbDialogRegion) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// ここで、SetDbRegionSubtitle(obj)実行
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetRegionSubtitle(object obj)
		{
			// This is the last setter in the region and follows the same pattern, with
			// DbRegionSubtitle as the required runtime type.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				lock (m_accessor)
				{
					if (m_accessor.SetDbRegionSubtitle((DbRegionSubtitle) obj))
					{
						result.Code  = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		#endregion

		#endregion

		#region check save state
		/// <summary>
		/// 指定したアセットが未保存であればtrueを返す
		/// </summary>
		/// <param name="id">アセットのUniqueID</param>
		/// <param name="type">アセットの種別</param>
		/// <returns></returns>
		public bool IsNewAsset(long id, ObjectType type)
		{
			// The result defaults to false, so any ObjectType outside the thirteen cases below is
			// reported as not new without asking the accessor.
			bool result = false;
			// This method has no try/catch, unlike the Set methods, so an exception from the
			// accessor reaches the caller instead of becoming false.
			lock (m_accessor)
			{
				switch (type)
				{
					// Each case calls the accessor's matching IsNew method with the same id. The
					// id is read as a UniqueID within that type.
					case ObjectType.PlayList:
						result = m_accessor.IsNewPlayList(id);
						break;
					case ObjectType.PlayItem:
						result = m_accessor.IsNewPlayItem(id);
						break;
					case ObjectType.SubPath:
						result = m_accessor.IsNewSubPath(id);
						break;
					case ObjectType.SubPlayItem:
						result = m_accessor.IsNewSubPlayItem(id);
						break;
					case ObjectType.PlayListMarkData:
						result = m_accessor.IsNewPLMark(id);
						break;
					case ObjectType.Title:
						result = m_accessor.IsNewTitle(id);
						break;
					case ObjectType.MovieObject:
						result = m_accessor.IsNewMovieObject(id);
						break;
					case ObjectType.BDJObject:
						result = m_accessor.IsNewBDJObject(id);
						break;
					case ObjectType.BDJApplication:
						result = m_accessor.IsNewBDJApplication(id);
						break;
					case ObjectType.BDJProfile:
						result = m_accessor.IsNewBDJProfile(id);
						break;
					case ObjectType.BDJApplicationName:
						result = m_accessor.IsNewBDJApplicationName(id);
						break;
					case ObjectType.Jar:
						result = m_accessor.IsNewJar(id);
						break;
					case ObjectType.ClipInfo:
						result = m_accessor.IsNewClipInfo(id);
						break;
				}
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Layoutプロジェクトファイルの更新情報を得る
		/// </summary>
		/// <param name="id">アセットのUniqueID</param>
		/// <param name="objectType">オブジェクトの種別</param>
		/// <returns></returns>		
		public bool GetUpdateFlag(long id, ObjectType objectType)
		{			
			// The six layout-level types below read one flag each and ignore id. Every other type
			// reads a per-object flag keyed by id.
			bool result = false;
			lock (m_accessor)
			{
				switch (objectType)
				{
					// The enum member is spelled LayoutVolue, and it maps to the accessor's volume
					// flag.
					case ObjectType.LayoutVolue:
						result = m_accessor.GetLayoutVolumeUpdateFlag();
						break;
					case ObjectType.LayoutLayer:
						result = m_accessor.GetLayoutLayerUpdateFlag();
						break;
					case ObjectType.LayoutFileEntryList:
						result = m_accessor.GetLayoutFileEntryListUpdateFlag();
						break;
					case ObjectType.VirtualPackage:
						result = m_accessor.GetLayoutVirtualPackageUpdateFlag();
						break;
					case ObjectType.InterleaveGrouping:
						result = m_accessor.GetLayoutInterleaveGroupingUpdateFlag();
						break;
					case ObjectType.CPInfo:
						result = m_accessor.GetLayoutCPInfoUpdateFlag();
						break;
					default:
						// Types not listed above are mapped through ConvertToDbDataObjectType,
						// which is the same ProjectMngUtil mapping used below. The flag is then
						// looked up for that id.
						DbDataObjectType dbObjType = (DbDataObjectType) ConvertToDbDataObjectType(objectType);
						result = m_accessor.GetUpdateFlag(id, dbObjType);
						break ;
				}
			}

			return result;
		}

		/// <summary>
		/// Layoutプロジェクトファイルの更新情報をセットする
		/// </summary>
		/// <param name="id">アセットのUniqueID</param>
		/// <param name="objectType">オブジェクトの種別</param>
		/// <param name="flag">更新情報</param>
		/// <returns>成功/失敗</returns>		
		public AuthAppResult SetUpdateFlag(long id, ObjectType objectType, bool flag)
		{
			// The dispatch mirrors GetUpdateFlag exactly, so a flag set here for a given type is
			// the one GetUpdateFlag reads back.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);
			// ret holds the accessor's answer until after the lock is released, and only then is
			// it turned into a result. Exceptions are not caught here, so they propagate rather
			// than becoming Error.
			bool ret = false;

			lock (m_accessor)
			{
				switch (objectType)
				{
					// For the six layout types, id is ignored and flag replaces the single
					// project-wide value for that type.
					case ObjectType.LayoutVolue:
						ret = m_accessor.SetLayoutVolumeUpdateFlag(flag);
						break;
					case ObjectType.LayoutLayer:
						ret = m_accessor.SetLayoutLayerUpdateFlag(flag);
						break;
					case ObjectType.LayoutFileEntryList:
						ret = m_accessor.SetLayoutFileEntryListUpdateFlag(flag);
						break;
					case ObjectType.VirtualPackage:
						ret = m_accessor.SetLayoutVirtualPackageUpdateFlag(flag);
						break;
					case ObjectType.InterleaveGrouping:
						ret = m_accessor.SetLayoutInterleaveGroupingUpdateFlag(flag);
						break;
					case ObjectType.CPInfo:
						ret = m_accessor.SetLayoutCPInfoUpdateFlag(flag);
						break;
					default:
						// The default path converts the type and passes id, type and flag to the
						// accessor's three-argument SetUpdateFlag.
						DbDataObjectType dbObjType = (DbDataObjectType) ConvertToDbDataObjectType(objectType);
						ret = m_accessor.SetUpdateFlag(id, dbObjType, flag);
						break;
				}
			}
			if (ret)
			{
				result.Code = AuthAppResultCode.Success;
			}
			return result;
		}

		/// <summary>
		/// 更新情報をセットする
		/// </summary>
		/// <param name="id">タイム・シークエンスのUniqueID</param>
		/// <param name="flag">更新情報</param>
		/// <returns>成功/失敗</returns>		
		public AuthAppResult SetUpdateFlag(long id, bool flag)
		{
			// This overload takes no type and calls the accessor's two-argument SetUpdateFlag with
			// id alone. It is a separate accessor method from the typed default path above.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);

			lock (m_accessor)
			{
				if (m_accessor.SetUpdateFlag(id, flag))
				{
					result.Code = AuthAppResultCode.Success;
				}
			}

			return result;
		}

		/// <summary>
		/// TSの更新情報をセットする
		/// </summary>
		/// <param name="id">アセットのUniqueID</param>
		/// <param name="flag">更新情報</param>
		/// <returns>成功/失敗</returns>		
		public AuthAppResult SetTSUpdateFlag(long id, bool flag)
		{
			// The TS flag goes through its own accessor method, SetTSUpdateFlag, not the generic
			// update-flag methods.
			AuthAppResult result  = new AuthAppResult(AuthAppResultCode.Error);

			lock (m_accessor)
			{
				if (m_accessor.SetTSUpdateFlag(id, flag))
				{
					result.Code = AuthAppResultCode.Success;
				}
			}

			return result;
		}

		#region Common method

		/// <summary>
		/// convert object type
		/// </summary>
		/// <param name="objectType"></param>
		/// <returns></returns>
		public DbDataObjectType ConvertToDbDataObjectType(ObjectType objectType)
		{
			// Both conversions delegate to ProjectMngUtil, so this class and any other user of
			// that utility share one mapping between the two enums.
			return ProjectMngUtil.ConvertToDbDataObjectType(objectType);
		}

		
		/// <summary>
		/// convert object type
		/// </summary>
		/// <param name="dbObjType"></param>
		/// <returns></returns>
		public ObjectType ConvertToObjectType(DbDataObjectType dbObjType)
		{
			// This is the reverse of ConvertToDbDataObjectType, also taken from ProjectMngUtil.
			return ProjectMngUtil.ConvertToObjectType(dbObjType);
		}

		#endregion

		#endregion

		#region ISerializable

		#region delta and version

		/// <summary>
		/// Revisionを取得する
		/// </summary>
		public int Revision
		{
			// Revision is read straight from m_authDBDataSet. The delta and version members in
			// this region take no lock on m_accessor.
			get { return m_authDBDataSet.Revision; }
		}

		/// <summary>
		/// 保存されていない変更があればtrueを返す
		/// </summary>
		/// <returns></returns>
		public bool HasChanges()
		{
			// The answer comes entirely from m_authDBDataSet. Changes held in
			// m_authDBFileTrackDataSet are not counted here.
			return m_authDBDataSet.HasChanges();
		}

		/// <summary>
		/// 変更をXMLファイルへ保存する
		/// </summary>
		public int CommitChanges(bool snapshot)
		{
			// snapshot is passed through unchanged, and the int that the data set reports is
			// returned as is.
			return m_authDBDataSet.CommitChanges(snapshot);
		}

		/// <summary>
		/// 変更をコミットする
		/// </summary>
		public void AcceptChanges()
		{
 			// This accepts changes on m_authDBDataSet only. File records live in
 			// m_authDBFileTrackDataSet and need AcceptChangesForFileRecords.
 			m_authDBDataSet.AcceptChanges();
		}

		/// <summary>
		/// 変更をコミットする
		/// </summary>
		public void AcceptChangesForFileRecords()
		{
			// This acts on the file-track data set, independently of AcceptChanges above. A caller
			// that wants both accepted must call both.
			m_authDBFileTrackDataSet.AcceptChanges();
		}


		/// <summary>
		/// 変更をキャンセルし、コミットした状態へ戻す
		/// </summary>
		public void DiscardChanges()
		{
 			// This reverts m_authDBDataSet to its committed state. The file-track data set is not
 			// touched.
 			m_authDBDataSet.DiscardChanges();
		}

		/// <summary>
		/// 差分情報を削除する
		/// </summary>
		public void ClearDeltas()
		{
			// ClearDeltas and ClearOldestDelta both work on m_authDBDataSet's delta history, which
			// Undo and Redo draw on.
			m_authDBDataSet.ClearDeltas();
		}

		/// <summary>
		/// 一番古い差分情報を削除する
		/// </summary>
		public void ClearOldestDelta()
		{
			m_authDBDataSet.ClearOldestDelta();
		}

		/// <summary>
		/// undo可能であればtrueを返す
		/// </summary>
		public bool CanUndo
		{
			// CanUndo and CanRedo are read from m_authDBDataSet, so they reflect only that data
			// set's history.
			get { return m_authDBDataSet.CanUndo; }
		}

		/// <summary>
		/// redo可能であればtrueを返す
		/// </summary>
		public bool CanRedo
		{
			get { return m_authDBDataSet.CanRedo; }
		}

		/// <summary>
		/// 変更を元に戻す
		/// </summary>
		public void Undo()
		{
			m_authDBDataSet.Undo();
		}

		/// <summary>
		/// 変更をやり直す
		/// </summary>
		public void Redo()
		{
			m_authDBDataSet.Redo();
		}

		/// <summary>
		/// revision番号を指定して変更を元に戻す
		/// </summary>
		/// <param name="revision"></param>
		public void Undo(int revision)
		{
			// The target revision is passed through unchanged. Which revisions are valid is
			// decided by m_authDBDataSet.
			m_authDBDataSet.Undo(revision);
		}

		/// <summary>
		/// revision番号を指定して変更を元に戻す
		/// </summary>
		/// <param name="revision"></param>
		/// <param name="isRemakeDelta">delta情報を作成しなおすか</param>
		public void Undo(int revision, bool isRemakeDelta)
		{
			// isRemakeDelta is forwarded as given, and it decides whether the data set builds its
			// delta information again.
			m_authDBDataSet.Undo(revision, isRemakeDelta);
		}


		/// <summary>
		/// revision番号を指定して変更をやりなおす
		/// </summary>
		/// <param name="revision"></param>
		public void Redo(int revision)
		{
			// This is the counterpart of Undo(int) and also passes the revision through unchanged.
			m_authDBDataSet.Redo(revision);
		}


		/// <summary>
		/// スナップショットを作成する
		/// </summary>
		public void CreateSnapshot()
		{
			// The snapshot is taken on m_authDBDataSet alone.
			this.m_authDBDataSet.CreateSnapshot();
		}

		#endregion

		#region ObjectID/BDID operation
		/// <summary>
		/// ID払い出し
		/// </summary>
		/// <returns></returns>
		public long GetNewID()
		{
			// The allocation happens inside the lock, so two callers going through this object
			// cannot interleave inside the accessor's GetNewID.
			long pos;
			lock (m_accessor)
			{
				pos = m_accessor.GetNewID();
			}
			return pos;
		}

		/// <summary>
		/// 指定した種別のBDIDが予約されているかどうかを判定
		/// </summary>
		/// <param name="type"></param>
		/// <param name="bdid"></param>
		/// <returns></returns>
		public bool ReservedBDID(NumberingType type, int bdid)
		{
			// Each of the seven cases maps a NumberingType to the DataSetAccessor.DBNumberingType
			// member of the same name. Any other value returns false without querying the
			// accessor.
			bool result = false;
			lock (m_accessor)
			{
				switch (type)
				{
					case NumberingType.ClipInfoBDID:
						// bdid is an int here, even for numberings whose allocators below return
						// long or uint.
						result = m_accessor.ReservedBDID(DataSetAccessor.DBNumberingType.ClipInfoBDID, bdid);
						break;

					case NumberingType.MovieObjectBDID:
						result = m_accessor.ReservedBDID(DataSetAccessor.DBNumberingType.MovieObjectBDID, bdid);
						break;

					case NumberingType.PlayListBDID:
						result = m_accessor.ReservedBDID(DataSetAccessor.DBNumberingType.PlayListBDID, bdid);
						break;

					case NumberingType.TitleBDID:
						result = m_accessor.ReservedBDID(DataSetAccessor.DBNumberingType.TitleBDID, bdid);
						break;

					case NumberingType.BDJObjectBDID:
						result = m_accessor.ReservedBDID(DataSetAccessor.DBNumberingType.BDJObjectBDID, bdid);
						break;

					case NumberingType.JarBDID:
						result = m_accessor.ReservedBDID(DataSetAccessor.DBNumberingType.JarBDID, bdid);
						break;

					case NumberingType.FontFileNameID:
						result = m_accessor.ReservedBDID(DataSetAccessor.DBNumberingType.FontFileNameID, bdid);
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// 指定した値が使われているかどうか
		/// </summary>
		/// <param name="uniqueId"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public bool IsUsedId(long uniqueId, NumberingType type)
		{
			// This uses the same seven-way mapping as ReservedBDID. uniqueId is a long and is
			// checked within the chosen numbering only.
			bool result = false;
			lock (m_accessor)
			{
				switch (type)
				{
					case NumberingType.ClipInfoBDID:
						result = m_accessor.IsUsedId(uniqueId, DataSetAccessor.DBNumberingType.ClipInfoBDID);
						break;

					case NumberingType.MovieObjectBDID:
						result = m_accessor.IsUsedId(uniqueId, DataSetAccessor.DBNumberingType.MovieObjectBDID);
						break;

					case NumberingType.PlayListBDID:
						result = m_accessor.IsUsedId(uniqueId, DataSetAccessor.DBNumberingType.PlayListBDID);
						break;

					case NumberingType.TitleBDID:
						result = m_accessor.IsUsedId(uniqueId, DataSetAccessor.DBNumberingType.TitleBDID);
						break;

					case NumberingType.BDJObjectBDID:
						result = m_accessor.IsUsedId(uniqueId, DataSetAccessor.DBNumberingType.BDJObjectBDID);
						break;

					case NumberingType.JarBDID:
						result = m_accessor.IsUsedId(uniqueId, DataSetAccessor.DBNumberingType.JarBDID);
						break;

					case NumberingType.FontFileNameID:
						result = m_accessor.IsUsedId(uniqueId, DataSetAccessor.DBNumberingType.FontFileNameID);
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// PlayListBDID払い出し
		/// </summary>
		/// <returns></returns>
		public int GetNewPlayListBDID()
		{
			// Each numbering kind has its own allocator. PlayList, Title, MovieObject and ClipInfo
			// return int, Sound and FontFileName return uint, and BDJObject and Jar return long.
			// The matching Return methods take the same types.
			int pos;
			lock (m_accessor)
			{
				pos = m_accessor.GetNewPlayListBDID();
			}
			return pos;
		}

		/// <summary>
		/// TitleBDID払い出し
		/// </summary>
		/// <returns></returns>
		public int GetNewTitleBDID()
		{
			int pos;
			lock (m_accessor)
			{
				pos = m_accessor.GetNewTitleBDID();
			}
			return pos;
		}

		/// <summary>
		/// MovieObjectBDID払い出し
		/// </summary>
		/// <returns></returns>
		public int GetNewMovieObjectBDID()
		{
			int pos;
			lock (m_accessor)
			{
				pos = m_accessor.GetNewMovieObjectBDID();
			}
			return pos;
		}

		/// <summary>
		/// ClipInfoBDID払い出し
		/// </summary>
		/// <returns></returns>
		public int GetNewClipInfoBDID()
		{
			int pos;
			lock (m_accessor)
			{
				pos = m_accessor.GetNewClipInfoBDID();
			}
			return pos;
		}
		/// <summary>
		/// Sound floder名ID払い出し
		/// </summary>
		/// <returns></returns>
		public uint GetNewSoundID()
		{
			// ReservedBDID and IsUsedId have no sound case, so sound IDs can be allocated and
			// returned here but not checked through those methods.
			uint posID;
			lock (m_accessor)
			{
				posID = m_accessor.GetNewSoundID();
			}
			return posID;
		}
		/// <summary>
		/// FontFileName ID払い出し
		/// </summary>
		/// <returns></returns>
		public uint GetNewFontFileNameID()
		{
			// Font file name IDs come back as uint here, and FontFileNameID is also one of the
			// kinds that ReservedBDID and IsUsedId can query.
			uint posID;
			lock (m_accessor)
			{
				posID = m_accessor.GetNewFontFileNameID();
			}
			return posID;
		}

		/// <summary>
		/// BDJObjectBDID払い出し
		/// </summary>
		/// <returns></returns>
		public long GetNewBDJObjectBDID()
		{
			// Both BDJ allocators return long, unlike the int allocators above.
			long pos;
			lock (m_accessor)
			{
				pos = m_accessor.GetNewBDJObjectBDID();
			}
			return pos;
		}
		
		/// <summary>
		/// BDJ JarFileBDID払い出し
		/// </summary>
		/// <returns></returns>
		public long GetNewJarBDID()
		{
			long pos;
			lock (m_accessor)
			{
				pos = m_accessor.GetNewJarBDID();
			}
			return pos;
		}

		/// <summary>
		/// 指定したIDを未使用としてマークする
		/// </summary>
		/// <param name="id"></param>
		public void ReturnID(long id)
		{
			// This is the counterpart of GetNewID and marks id as unused in the accessor under the
			// same lock.
			lock (m_accessor)
			{
				m_accessor.ReturnID(id);
			}
		}

		/// <summary>
		/// 指定したPlayListBDIDを未使用としてマークする
		/// </summary>
		/// <param name="bdid"></param>
		public void ReturnPlayListBDID(int bdid)
		{
			// Each Return method frees a value in its own numbering only, so a value must be
			// returned through the method that matches the one used to allocate it.
			lock (m_accessor)
			{
				m_accessor.ReturnPlayListBDID(bdid);
			}
		}

		/// <summary>
		/// 指定したTitleBDIDを未使用としてマークする
		/// </summary>
		/// <param name="bdid"></param>
		public void ReturnTitleBDID(int bdid)
		{
			lock (m_accessor)
			{
				m_accessor.ReturnTitleBDID(bdid);
			}
		}

		/// <summary>
		/// 指定したMovieObjectBDIDを未使用としてマークする
		/// </summary>
		/// <param name="bdid"></param>
		public void ReturnMovieObjectBDID(int bdid)
		{
			lock (m_accessor)
			{
				m_accessor.ReturnMovieObjectBDID(bdid);
			}
		}

		/// <summary>
		/// 指定したClipInfoBDIDを未使用としてマークする
		/// </summary>
		/// <param name="bdid"></param>
		public void ReturnClipInfoBDID(int bdid)
		{
			lock (m_accessor)
			{
				m_accessor.ReturnClipInfoBDID(bdid);
			}
		}

		/// <summary>
		/// 指定したSoundIDを未使用としてマークする
		/// </summary>
		/// <param name="soundID"></param>
		public void ReturnSoundID(uint soundID)
		{
			lock (m_accessor)
			{
				// The sound numbering uses uint in both directions, matching GetNewSoundID.
				m_accessor.ReturnSoundID(soundID);
			}
		}
		/// <summary>
		/// 指定したFontFile NameIDを未使用としてマークする
		/// </summary>
		/// <param name="fontFileNameID"></param>
		public void ReturnFontFileNameID(uint fontFileNameID)
		{
			lock (m_accessor)
			{
				m_accessor.ReturnFontFileNameID(fontFileNameID);
			}
		}

		/// <summary>
		/// 指定したBDJObjectBDIDを未使用としてマークする
		/// </summary>
		/// <param name="bdid"></param>
		public void ReturnBDJObjectBDID(long bdid)
		{
			lock (m_accessor)
			{
				// The BDJ object and Jar numberings take long, matching their allocators.
				m_accessor.ReturnBDJObjectBDID(bdid);
			}
		}

		/// <summary>
		/// 指定したJarBDIDを未使用としてマークする
		/// </summary>
		/// <param name="bdid"></param>
		public void ReturnJarBDID(long bdid)
		{
			lock (m_accessor)
			{
				m_accessor.ReturnJarBDID(bdid);
			}
		}

		/// <summary>
		/// 指定したTitleBDIDにオブジェクトのIDを登録する
		/// </summary>
		/// <param name="bdid"></param>
		/// <param name="id"></param>
		public void UpdateTitleBDID(int bdid, long id)
		{
			lock (m_accessor)
			{
				// This records which object id owns the given Title bdid. Only the Title and
				// MovieObject numberings have such a method here.
				m_accessor.UpdateTitleBDID(bdid, id);
			}
		}

		/// <summary>
		/// 指定したMvoieObjectのBDIDにオブジェクトのIDを登録する
		/// </summary>
		/// <param name="bdid"></param>
		/// <param name="id"></param>
		public void UpdateMovieObjectBDID(int bdid, long id)
		{
			lock (m_accessor)
			{
				// This works the same way as UpdateTitleBDID, but within the MovieObject
				// numbering.
				m_accessor.UpdateMovieObjectBDID(bdid, id);
			}
		}
		#endregion

		#endregion

	}
}
