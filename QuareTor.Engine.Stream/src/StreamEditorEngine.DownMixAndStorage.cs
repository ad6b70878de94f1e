/*
 * Maintains down-mix coefficient entries attached to a clip's ExtensionData, tracks pending
 * play-list changes, and wraps the project manager's store and disc-file calls. Adding, updating
 * or removing an entry first changes the in-memory DownMixCoefficient, then saves it, and then
 * sets the clip's update flag in the store. The stream-PID refresh methods rewrite play items
 * after a clip's streams change and record each touched play-item index in the play list's entry
 * in m_updateList. DBUpdate_PlayList with isUpdateAll false later reads those recorded indices and
 * writes only the matching items. Play-list reads and writes go through a one-entry cache,
 * m_cachePlayList, which is used only when m_isUseCache is set.
 */
using System;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.UI.Log;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine : IEngineControlIF
	{
		/// <summary>
		/// 指定したクリップにダウンミキシング設定を追加する
		/// </summary>
		/// <param name="clipInfo">
		/// ダウンミキシング設定を追加するクリップ情報
		/// 指定したクリップがDownMixingSettingを持っていない場合は新規で追加される
		/// </param>
		/// <param name="entry">追加するダウンミキシング設定</param>
		/// <returns>処理結果</returns>
		/// <remarks>
		/// クリップを編集した結果を反映する際は、ClipInfoの更新処理が必要になる。
		/// ex.)AddDownMixingSettingToClip
		/// </remarks>
		private AuthAppResult AddDownMixingSettingToClip(ref ClipInfo clipInfo, DownMixCoefficient.CoefficientEntry entry, ref bool isCreate)
		{
			// The result starts as Error, so every early return below reports failure unless a
			// later call replaces it with its own result.
			var result = new AuthAppResult(AuthAppResultCode.Error);
			if (clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}
			// A clip holds at most one DownMixCoefficient in ExtensionData, and every entry is
			// added to it; a new one is created only when ExtensionData is null.
			var downMixInfo = (DownMixCoefficient)clipInfo.ExtensionData;
			if (downMixInfo != null)
			{
				// isCreate tells the caller whether this call attached a new coefficient object to
				// the clip (true) or reused an existing one (false).
				isCreate = false;
			}
			else
			{
				// The new coefficient is linked to its clip through ParentObjectID and attached
				// before any entry is inserted, so the insertion below works the same way for a
				// new or an existing object.
				downMixInfo = (DownMixCoefficient)m_pmng.NewDownMixCoefficient();
				downMixInfo.ParentObjectID = clipInfo.ID;
				clipInfo.ExtensionData = downMixInfo;
				isCreate = true;
			}
			if (ObjectType.DownMixCoefficient == clipInfo.ExtensionData.ObjectType)
			{
				//CoefficientEntryのリストがStreamの順序を正しく反映するための追加処理。
				//挿入位置を、RefToStreamIndexから探索し、RefToStreamIndexのなるべく大きい位置に挿入。
				int address;
				// The loop stops at the first entry whose RefToStreamIndex is greater than the new
				// one, and null slots are skipped. Example: with existing indexes 1, 3, 3, 5 and a
				// new entry with index 3, the loop stops at address 3, giving 1, 3, 3, 3, 5. If no
				// entry is greater, address ends at NumOfCoefficientEntries and the entry is
				// appended.
				for (address = 0; address < downMixInfo.NumOfCoefficientEntries; address++)
				{
					DownMixCoefficient.CoefficientEntry coefficientEntry = downMixInfo.GetCoefficientEntry(address);
					if (coefficientEntry != null)
					{
						if (entry.RefToStreamIndex < coefficientEntry.RefToStreamIndex)
						{
							break;
						}
					}
				}
				// Any result returned from here on comes from this call or from one of the store
				// calls below.
				result = downMixInfo.AddCoefficientEntry(address, entry);
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}
				// The coefficient is saved only after the in-memory insert succeeds. If saving
				// fails, the inserted entry stays in memory and the clip's update flag is not set.
				result = this.DBUpdate_DownMixCoefficient(downMixInfo);
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}
				// Sets the owning clip's update flag to true in the store. This runs only after
				// the coefficient itself has been saved.
				result = this.DBUpdate_UpdateFlag(clipInfo.ID, ObjectType.ClipInfo, true);
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}
			}
			// If ExtensionData does not report ObjectType.DownMixCoefficient, nothing is changed
			// and the initial Error result is returned without logging.
			return result;
		}

		/// <summary>
		/// 指定したクリップのダウンミキシング設定を更新する
		/// </summary>
		/// <param name="clipInfoId">ダウンミキシング設定を更新するクリップ情報のID</param>
		/// <param name="entry">
		/// 更新するダウンミキシング設定
		/// 指定したダウンミキシング設定がクリップに無い場合は更新しない
		/// </param>
		/// <returns>処理結果</returns>
		/// <remarks>
		/// クリップを編集した結果を反映する際は、ClipInfoの更新処理が必要になる。
		/// ex.)UpdateDownMixingSettingInClip
		/// </remarks>
		public AuthAppResult UpdateDownMixingSettingInClip(long clipInfoId, DownMixCoefficient.CoefficientEntry entry)
		{
			var result = new AuthAppResult(AuthAppResultCode.Error);
			// Loads the clip by ID from the project manager. Unlike the public remove method, this
			// one never writes the ClipInfo back, because an update does not change which object
			// ExtensionData refers to.
			var clipInfo = (ClipInfo)m_pmng.GetClipInfo(clipInfoId);
			if (clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// The private overload does the in-memory change, the coefficient save and the
			// update-flag write, and it logs its own failures.
			result = this.UpdateDownMixingSettingInClip(ref clipInfo, entry);
			if (!result.IsResultSuccess)
			{
				return result;
			}
			return result;
		}

		/// <summary>
		/// 指定したクリップのダウンミキシング設定を更新する
		/// </summary>
		/// <param name="clipInfo">
		/// ダウンミキシング設定を更新するクリップ情報
		/// 指定したダウンミキシング設定がクリップに無い場合は更新しない
		/// </param>
		/// <param name="entry">更新するダウンミキシング設定</param>
		/// <returns>処理結果</returns>
		/// <remarks>
		/// クリップを編集した結果を反映する際は、ClipInfoの更新処理が必要になる。
		/// ex.)UpdateDownMixingSettingInClip
		/// </remarks>
		private AuthAppResult UpdateDownMixingSettingInClip(ref ClipInfo clipInfo, DownMixCoefficient.CoefficientEntry entry)
		{
			var result = new AuthAppResult(AuthAppResultCode.Error);
			if (clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}
			var downMixInfo = (DownMixCoefficient)clipInfo.ExtensionData;
			// Unlike the add path, no coefficient object is created here. A clip without one makes
			// the update fail with Error.
			if (downMixInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}
			if (ObjectType.DownMixCoefficient == clipInfo.ExtensionData.ObjectType)
			{
				// Which stored entry the new values replace is decided inside
				// DownMixCoefficient.UpdateCoefficientEntry. A failure there stops the method
				// before anything is saved.
				result = downMixInfo.UpdateCoefficientEntry(entry);
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}
				// Saves the changed coefficient and then sets the clip's update flag, in the same
				// order as the add path.
				result = this.DBUpdate_DownMixCoefficient(downMixInfo);
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}
				result = this.DBUpdate_UpdateFlag(clipInfo.ID, ObjectType.ClipInfo, true);
				// A failed flag write is logged, and its failure result is still returned by the
				// final return.
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}
			}
			return result;
		}

		/// <summary>
		/// 指定したクリップからダウンミキシング設定を削除する
		/// </summary>
		/// <param name="clipInfoId">ダウンミキシング設定を削除するクリップ情報のID</param>
		/// <param name="entry">
		/// 削除するダウンミキシング設定
		/// ストリーム番号が一致する設定を削除対象とする
		/// </param>
		/// <remarks>
		/// クリップを編集した結果を反映する際は、ClipInfoの更新処理が必要になる。
		/// ex.)RemoveDownMixingSettingFromClip
		/// </remarks>
		public AuthAppResult RemoveDownMixingSettingFromClip(long clipInfoId, DownMixCoefficient.CoefficientEntry entry)
		{
			var result = new AuthAppResult(AuthAppResultCode.Error);
			// This overload resolves the clip from its ID and is responsible for the null check.
			// The private overload assumes it receives a non-null clip.
			var clipInfo = (ClipInfo)m_pmng.GetClipInfo(clipInfoId);
			if (clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}
			// isRemoved is set to true only when the last entry was removed, which deletes the
			// whole coefficient object and clears the clip's ExtensionData.
			bool isRemoved = false;
			result = this.RemoveDownMixingSettingFromClip(ref clipInfo, entry, ref isRemoved);
			if (!result.IsResultSuccess)
			{
				return result;
			}
			// Only when ExtensionData has been cleared is the clip itself written back, with
			// isRefUpdate false, so the stored clip no longer refers to the deleted coefficient.
			if (true == isRemoved)
			{
				result = this.DBUpdate_ClipInfo(clipInfo, false);
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}
			}
			return result;
		}

		/// <summary>
		/// 指定したクリップからダウンミキシング設定を削除する
		/// </summary>
		/// <param name="clipInfo">
		/// ダウンミキシング設定を削除するクリップ情報
		/// ストリーム番号が一致する設定を削除対象とする
		/// </param>
		/// <param name="entry">削除するダウンミキシング設定</param>
		/// <remarks>
		/// クリップを編集した結果を反映する際は、ClipInfoの更新処理が必要になる。
		/// ex.)RemoveDownMixingSettingFromClip
		/// </remarks>
		private AuthAppResult RemoveDownMixingSettingFromClip(ref ClipInfo clipInfo, DownMixCoefficient.CoefficientEntry entry, ref bool isRemoved)
		{
			// The result stays Error unless a matching entry is found and removed. A request for a
			// stream index with no entry therefore fails and is logged below.
			var result = new AuthAppResult(AuthAppResultCode.Error);
			var downMixInfo = (DownMixCoefficient)clipInfo.ExtensionData;
			if (downMixInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}
			if (ObjectType.DownMixCoefficient == clipInfo.ExtensionData.ObjectType)
			{
				// Matching uses RefToStreamIndex alone, and only the first match is removed.
				// Example: with entries for indexes 2, 4, 4, removing index 4 deletes the one at
				// position 1 and leaves one entry for index 4.
				for (int i = 0; i < downMixInfo.NumOfCoefficientEntries; i ++)
				{
					var existEntry = downMixInfo.GetCoefficientEntry(i);
					if (existEntry != null)
					{
						if (entry.RefToStreamIndex == existEntry.RefToStreamIndex)
						{
							result = downMixInfo.RemoveCoefficientEntry(i);
							break;
						}
					}
				}
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}

				// Example: a clip with a single entry reaches zero here after the removal. The
				// coefficient object is then deleted from the store instead of being saved empty.
				if (0 == downMixInfo.NumOfCoefficientEntries)
				{
					result = m_pmng.RemoveDownMixCoefficient(downMixInfo);
					// Clearing ExtensionData means later add calls create a fresh coefficient
					// through m_pmng.NewDownMixCoefficient.
					clipInfo.ExtensionData = null;
					isRemoved = true;
				}
				else
				{
					// When entries remain, the shortened coefficient is saved, and the caller does
					// not need to write the clip back.
					result = this.DBUpdate_DownMixCoefficient(downMixInfo);
					isRemoved = false;
				}
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}
				// The clip's update flag is set in both branches, after the coefficient has been
				// deleted or saved.
				result = this.DBUpdate_UpdateFlag(clipInfo.ID, ObjectType.ClipInfo, true);
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}
			}
			return result;
		}

		/// <summary>
		/// 更新情報リストをクリアする
		/// </summary>
		private void ClearPlayListUpdateInfo()
		{
			// Drops the recorded change indices for every play list. After this, a
			// DBUpdate_PlayList call with isUpdateAll false writes only the play list itself.
			m_updateList.Clear();
		}

		/// <summary>
		/// 指定したプレイリストの更新情報を取得する
		/// </summary>
		/// <param name="playListId">プレイリストID</param>
		/// <returns>更新情報</returns>
		private PlayListUpdateInfo GetPlayListUpdateInfo(long playListId)
		{
			// 更新情報リストに指定したプレイリストの更新情報がすでに登録されているかを取得する
			PlayListUpdateInfo playListInfo = null;
			// A linear search by PlayListID, so each play list has at most one update-info object
			// in m_updateList.
			foreach (PlayListUpdateInfo playListUpdateInfo in m_updateList)
			{
				if (playListUpdateInfo.PlayListID == playListId)
				{
					playListInfo = playListUpdateInfo;
					break;
				}
			}

			// 指定したプレイリストの更新情報がすでに登録されている場合はその登録済みの情報を返し、
			// 指定したプレイリストの更新情報がまだ登録されていない場合は新規で生成し更新情報に登録して返す
			if (playListInfo == null)
			{
				// Creating and registering a missing entry means this method never returns null.
				// Merely looking up a play list's entry also adds that play list to m_updateList.
				playListInfo = new PlayListUpdateInfo(playListId);
				m_updateList.Add(playListInfo);
			}
			return playListInfo;
		}

		/// <summary>
		/// PlayListを取得する
		/// </summary>
		/// <param name="playListId">PlayListのID</param>
		/// <returns>取得したPlayList</returns>
		private PlayList GetPlayListProc(long playListId)
		{
			PlayList playList = null;
			// The cache holds one play list. A request for a different ID replaces it with the
			// newly fetched one, even when that fetch returned null.
			if (m_isUseCache)
			{
				if (null != m_cachePlayList && m_cachePlayList.ID == playListId)
				{
					//キャッシュに同一IDが存在する場合は、キャッシュを利用する
					playList = m_cachePlayList;
				}
				else
				{
					playList = (PlayList)m_pmng.GetPlayList(playListId);
					m_cachePlayList = playList;
				}
			}
			else
			{
				// With caching off, every call fetches from the project manager, and
				// m_cachePlayList is neither read nor changed.
				playList = (PlayList)m_pmng.GetPlayList(playListId);
			}
			return playList;
		}

		/// <summary>
		/// PlayListを設定する
		/// </summary>
		/// <param name="playList">設定するPlayList</param>
		/// <param name="isUpdateAll">
		/// 全情報を更新するフラグ
		/// （PlayListのみ更新だとCollection内の要素数が変わった場合の対応が難しい為これを指定する）
		/// </param>
		/// <returns>処理結果</returns>
		private AuthAppResult SetPlayListProc(PlayList playList, bool isUpdateAll)
		{
			// The cache is refreshed only after a successful save, and only if it already holds a
			// play list with the same ID. Saving a different play list leaves the cache as it is.
			AuthAppResult resultInfo = m_pmng.SetPlayList(playList, isUpdateAll);
			if (resultInfo.IsResultSuccess)
			{
				if (m_isUseCache && m_cachePlayList != null && m_cachePlayList.ID == playList.ID)
				{
					m_cachePlayList = playList;
				}
			}
			return resultInfo;
		}

		/// <summary>
		/// PlayListを削除する
		/// </summary>
		/// <param name="playList">削除するPlayList</param>
		/// <returns>処理結果</returns>
		private AuthAppResult RemovePlayListProc(PlayList playList)
		{
			// After a successful removal, a cached copy with the same ID is dropped, so
			// GetPlayListProc will fetch that ID again.
			AuthAppResult resultInfo = m_pmng.RemovePlayList(playList);
			if (resultInfo.IsResultSuccess)
			{
				if (m_isUseCache && m_cachePlayList != null && m_cachePlayList.ID == playList.ID)
				{
					m_cachePlayList = null;
				}
			}
			return resultInfo;
		}

		#region DB更新系処理

		/// <summary>
		/// DBクリップ情報の更新処理を行う
		/// </summary>
		/// <param name="clipInfo">対象クリップ</param>
		/// <param name="isRefUpdate">参照情報更新フラグ</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBUpdate_ClipInfo(ClipInfo clipInfo, bool isRefUpdate)
		{
			// Null input returns Error without logging. The BDFile_ methods below log their null
			// case.
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (clipInfo == null)
				return resultInfo;

			// isRefUpdate is passed through unchanged. The remove path passes false when it writes
			// back a clip whose ExtensionData was cleared.
			resultInfo = m_pmng.SetClipInfo(clipInfo, isRefUpdate);
			return resultInfo;
		}

		/// <summary>
		/// DBディレクトリ情報の更新処理を行う
		/// </summary>
		/// <param name="folder">対象ディレクトリ</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBUpdate_Folder(Folder folder)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (folder == null)
				return resultInfo;

			resultInfo = m_pmng.SetFolder(folder);
			return resultInfo;
		}

		/// <summary>
		/// DBプレイリスト情報の更新処理を行う
		/// </summary>
		/// <param name="playList">対象プレイリスト</param>
		/// <param name="isUpdateAll">全情報更新フラグ</param>
		/// <returns>処理結果</returns>
		/// <remarks>
		/// isUpdateAllがfalseの場合は、更新情報リストに設定されている情報のみDBに更新する。
		/// isUpdateAllがtrueの場合は、渡されたプレイリスト情報の全てをDBに更新する。
		/// </remarks>
		private AuthAppResult DBUpdate_PlayList(PlayList playList, bool isUpdateAll)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (playList == null)
				return resultInfo;

			// 全情報更新フラグがfalseの場合は、更新情報リストに設定されている情報のみ更新する
			if (!isUpdateAll)
			{
				//更新情報リストからプレイリストの情報を取得
				PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);
				// GetPlayListUpdateInfo always returns an object, registering a new empty one if
				// needed. A play list with no recorded indices therefore goes straight to the
				// play-list save.
				if (playListUpdateInfo == null)
				{
					return resultInfo;
				}

				// プレイアイテムの更新
				foreach (int playItemIdx in playListUpdateInfo.m_upPiIdxList)
				{
					PlayItem playItem = playList.GetPlayItemByIdx(playItemIdx);
					if (playItem != null)
					{
						// Any writes made before a failing one stay in the store. Nothing here
						// rolls them back.
						if (m_pmng.SetPlayItem(playItem).Code != AuthAppResultCode.Success)
							return resultInfo;
					}
				}

				// サブパスの更新
				foreach (int subPathIdx in playListUpdateInfo.m_upSpIdxList)
				{
					// Sub-paths are written by their recorded indices in the same way, after all
					// play items.
					SubPath subPath = playList.GetSubPathByIdx(subPathIdx);
					if (subPath != null)
					{
						if (m_pmng.SetSubPath(subPath).Code != AuthAppResultCode.Success)
							return resultInfo;
					}
				}

				// サブプレイアイテムの更新
				foreach (PlayListUpdateInfo.SpiIdxInfo spiInfo in playListUpdateInfo.m_upSpiIdxList)
				{
					// A sub play item is found through its parent sub-path index and then its own
					// index. An entry whose sub-path or item does not resolve is skipped.
					SubPath subPath = playList.GetSubPathByIdx(spiInfo.parentSpIdx);
					if (subPath != null)
					{
						SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(spiInfo.spiIdx);
						if (subPlayItem != null)
						{
							if (m_pmng.SetSubPlayItem(subPlayItem).Code != AuthAppResultCode.Success)
								return resultInfo;
						}
					}
				}

				// プレイリストマーク情報の更新
				foreach (int playListMarkIdx in playListUpdateInfo.m_upPlmkIdxList)
				{
					// Play-list marks are written last among the child objects.
					PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(playListMarkIdx);
					if (playListMark != null)
					{
						if (m_pmng.SetPLMark(playListMark).Code != AuthAppResultCode.Success)
							return resultInfo;
					}
				}
			}

			// プレイリストの更新
			resultInfo = this.SetPlayListProc(playList, isUpdateAll);
			// The play list itself is saved last, through SetPlayListProc, so the cache sees the
			// saved object. The recorded indices are not cleared here; ClearPlayListUpdateInfo
			// does that.
			return resultInfo;
		}

		/// <summary>
		/// DBプレイアイテム情報の更新処理を行う
		/// </summary>
		/// <param name="playItem">対象プレイアイテム</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBUpdate_PlayItem(PlayItem playItem)
		{
			// These single-object wrappers all share the same pattern: null input gives Error, and
			// otherwise the store's result is returned unchanged.
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (playItem == null)
				return resultInfo;

			resultInfo = m_pmng.SetPlayItem(playItem);
			return resultInfo;
		}

		/// <summary>
		/// DBサブパス情報の更新処理を行う
		/// </summary>
		/// <param name="subPath">対象サブパス</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBUpdate_SubPath(SubPath subPath)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (subPath == null)
				return resultInfo;

			resultInfo = m_pmng.SetSubPath(subPath);
			return resultInfo;
		}

		/// <summary>
		/// DBサブプレイアイテム情報の更新処理を行う
		/// </summary>
		/// <param name="subPlayItem">対象サブプレイアイテム</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBUpdate_SubPlayItem(SubPlayItem subPlayItem)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (subPlayItem == null)
				return resultInfo;

			resultInfo = m_pmng.SetSubPlayItem(subPlayItem);
			return resultInfo;
		}

		/// <summary>
		/// DBプレイリストマーク情報の更新処理を行う
		/// </summary>
		/// <param name="playListMark">対象プレイリストマーク</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBUpdate_PlayListMark(PlayList.PlayListMarkData playListMark)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (playListMark == null)
				return resultInfo;

			resultInfo = m_pmng.SetPLMark(playListMark);
			return resultInfo;
		}

		/// <summary>
		/// DB拡張メタ情報(拡張データとしてPIPメタデータを想定)の更新処理を行う
		/// </summary>
		/// <param name="pipMeta">対象拡張メタ情報</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBUpdate_PipMetadata(PipMetadata pipMeta)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (pipMeta == null)
				return resultInfo;

			resultInfo = m_pmng.SetPipMetadata(pipMeta);
			return resultInfo;
		}

		/// <summary>
		/// DBダウンミキシング設定情報の更新処理を行う
		/// </summary>
		/// <param name="downMixInfo">対象ダウンミキシング設定</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBUpdate_DownMixCoefficient(DownMixCoefficient downMixInfo)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (downMixInfo == null)
				return resultInfo;

			resultInfo = m_pmng.SetDownMixCoefficient(downMixInfo);
			return resultInfo;
		}

		/// <summary>
		/// DB更新フラグの更新処理を行う
		/// </summary>
		/// <param name="objId">対象オブジェクトID</param>
		/// <param name="objType">対象オブジェクトのタイプ</param>
		/// <param name="isUpdate">更新フラグ</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBUpdate_UpdateFlag(long objId, ObjectType objType, bool isUpdate)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Both arguments are value types, so there is no null guard, and the initial Error
			// value is always replaced by the store's result.
			resultInfo = m_pmng.SetUpdateFlag(objId, objType, isUpdate);
			return resultInfo;
		}

		/// <summary>
		/// DBクリップ情報の削除処理を行う
		/// </summary>
		/// <param name="clipInfo">対象クリップ</param>
		/// <returns>処理結果</returns>
		private AuthAppResult DBRemove_ClipInfo(ClipInfo clipInfo)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (clipInfo == null)
				return resultInfo;

			// Any down-mix coefficient is removed before the clip. If that removal fails, the clip
			// is left in the store and the failure is returned.
			if (clipInfo.ExtensionData != null)
			{
				DownMixCoefficient downmix = (DownMixCoefficient)clipInfo.ExtensionData;
				if (downmix.ObjectType == ObjectType.DownMixCoefficient)
				{
					resultInfo = m_pmng.RemoveDownMixCoefficient(downmix);
					if (!resultInfo.IsResultSuccess)
					{
						return resultInfo;
					}
				}
			}

			// Reached when there is no extension data, when it is not a down-mix coefficient, or
			// after the coefficient was removed.
			resultInfo = m_pmng.RemoveClipInfo(clipInfo);
			return resultInfo;
		}
		#endregion

		#region ファイル情報系処理

		/// <summary>
		/// ファイル情報（ClipInfo）の登録処理を行う
		/// </summary>
		/// <param name="clipInfo">対象クリップ</param>
		/// <returns>処理結果</returns>
		private AuthAppResult BDFile_AddClipInfomationFile(ClipInfo clipInfo)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return resultInfo;
			}

			// Registers the clip-information file under the clip's ClipFileName.
			// BDFile_RemoveClipInfomationFile uses the same name, so a registration can be undone.
			resultInfo = m_pmng.AddBDFile(BDROM_FILETYPE.CLIPINF, clipInfo.ClipFileName);

			return resultInfo;
		}

		/// <summary>
		/// ファイル情報（M2TSファイル）の登録処理を行う
		/// </summary>
		/// <param name="clipInfo">対象クリップ</param>
		/// <returns>処理結果</returns>
		private AuthAppResult BDFile_AddM2TSFile(ClipInfo clipInfo)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return resultInfo;
			}

			// Registers the transport-stream file under M2TSFileName, the name
			// BDFile_RemoveM2TSFile later passes to RemoveBDFile.
			resultInfo = m_pmng.AddBDFile(BDROM_FILETYPE.M2TS, clipInfo.M2TSFileName);

			return resultInfo;
		}

		/// <summary>
		/// ファイル情報（PlayList）の登録処理を行う
		/// </summary>
		/// <param name="playList">対象PlayList</param>
		/// <returns>処理結果</returns>
		private AuthAppResult BDFile_AddMPLSFile(PlayList playList)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (playList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return resultInfo;
			}

			// The play-list file name is MakeFileName applied to the play list's BDID, with the
			// ".mpls" extension appended.
			resultInfo = m_pmng.AddBDFile(BDROM_FILETYPE.PLAYLIST, MakeFileName(playList.BDID) + ".mpls");

			return resultInfo;
		}

		/// <summary>
		/// ファイル情報（ClipInfo）の削除処理を行います。
		/// </summary>
		/// <param name="clipInfo">対象クリップ</param>
		/// <returns>処理結果</returns>
		private AuthAppResult BDFile_RemoveClipInfomationFile(ClipInfo clipInfo)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return resultInfo;
			}

			resultInfo = m_pmng.RemoveBDFile(BDROM_FILETYPE.CLIPINF, clipInfo.ClipFileName);

			return resultInfo;
		}

		/// <summary>
		/// ファイル情報（M2TSファイル）の削除処理を行います。
		/// </summary>
		/// <param name="clipInfo">対象クリップ</param>
		/// <returns>処理結果</returns>
		private AuthAppResult BDFile_RemoveM2TSFile(ClipInfo clipInfo)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return resultInfo;
			}

			resultInfo = m_pmng.RemoveBDFile(BDROM_FILETYPE.M2TS, clipInfo.M2TSFileName);

			return resultInfo;
		}

		/// <summary>
		/// ファイル情報（PlayList）の削除処理を行います。
		/// </summary>
		/// <param name="playList">対象PlayList</param>
		/// <returns>処理結果</returns>
		private AuthAppResult BDFile_RemoveMPLSFile(PlayList playList)
		{
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Error);

			// Parameterは上位層にて設定されているものとする
			if (playList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return resultInfo;
			}

			// Builds the name the same way as BDFile_AddMPLSFile, so removal targets the name that
			// was registered.
			resultInfo = m_pmng.RemoveBDFile(BDROM_FILETYPE.PLAYLIST, MakeFileName(playList.BDID) + ".mpls");

			return resultInfo;
		}
		#endregion

		/// <summary>
		/// 指定した参照プレイアイテムに紐づく更新されたClipStreamInfoの情報をPlayList更新情報に反映する
		/// </summary>
		/// <param name="playList">対象プレイリスト</param>
		/// <param name="clipInfo">レイアウトクリップ情報のインスタンス</param>
		/// <param name="clipStreamInfo">更新されるレイヤークリップ情報のインスタンス</param>
		/// <param name="clipStreamIdx">更新されるレイヤークリップ情報のインデックス</param>
		/// <param name="refPlayItemId">参照プレイアイテムのID</param>
		/// <param name="isAdded">ストリーム追加を表すフラグ（オフの場合は削除を表す）</param>
		/// <returns>処理結果</returns>
		private AuthAppResult RefreshStreamPidByEsEditedRefPlayItem(
			ref PlayList playList,
			ClipInfo clipInfo,
			ClipStreamInfo clipStreamInfo,
			int clipStreamIdx,
			long refPlayItemId,
			bool isAdded)
		{
			// Starts as Success. Error is set only when the referenced play item cannot be found.
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Success);

			//更新情報リストからプレイリストの情報を取得
			PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			// Getting the update info before this lookup registers the play list in m_updateList
			// even when the play item is missing. The PID refresh then runs only if the edited
			// clip is at clip index 0 of the play item. In every case where the play item exists,
			// its index in the play list is recorded, so DBUpdate_PlayList will write it.
			PlayItem refPlayItem = playList.GetPlayItemByID(refPlayItemId);
			if (refPlayItem == null)
			{
				resultInfo.Code = AuthAppResultCode.Error;
				// A missing play item returns before any index is recorded.
				return resultInfo;
			}

			//更新したStreamを参照するPlayItemのみ更新する
			//参照Streamの更新が必要ない場合は、refPlayItem.GetClipIndex(clipInfoId)>0になる
			if (refPlayItem.GetClipIndex(clipInfo.ID) == 0)
			{
				//変更を受けたStreamタイプを取得する
				StreamType streamType = ClipStreamLib.GetStreamType(clipStreamInfo.ClipStreamType);

				//更新対象となるStreamのStream Coding Type(相対ストリームPID)を取得する
				//第１引数はレイヤータイプ
				//第２引数は、指定のタイプのストリームのリストのインデックス
				ushort clipStreamPid = clipInfo.GetStreamPID(clipStreamInfo.ClipStreamType, clipStreamIdx);

				//レイヤータイプ、レイヤーID、ストリームPID、Streamのリストのインデックスを渡して、
				//指定したPlayItemのStreamEntry/Streamのリストを更新する
				resultInfo = refPlayItem.RefreshStreamPidByEsEdited(
					streamType,							//更新するStreamのタイプ
					refPlayItem.ObjectType,			//対象エンティティのタイプ
					refPlayItem.ID,						//対象エンティティのID
					clipStreamInfo,						//更新されるClipStreamInfoのインスタンス
					clipStreamPid,							//更新対象となるStreamのPIDを相対ストリームPIDに変換したもの
					isAdded);							//指定したタイプ(clipStreamInfo.ClipStreamType)のストリームが追加されているか
			}

			//更新対象のPlayItemのインデックスを取得する
			//単にrefPlayItemのインデックスを取ろうとしても取れないので、いったん用意する
			int playItemIdx = playList.GetPlayItemIndex(refPlayItem.ID);

			//playListUpdateInfoに、対象となるPlayItemのインデックスを更新情報として登録
			playListUpdateInfo.AddPlayItemIdx(playItemIdx);

			//SubPlayItemによって参照されるPlayItemはここでは処理しない
			//リファレンスされているクリップで１つでもストリーム追加削除が行われた場合、
			//必ずsyncPlayItemかつ１つになるので、
			//PlayItemとSubPlayItemの操作順は関係ない

			return resultInfo;
		}

		/// <summary>
		/// 指定した参照サブプレイアイテムに紐づく更新されたClipStreamInfoの情報をPlayList更新情報に反映する
		/// </summary>
		/// <param name="playList">対象プレイリスト</param>
		/// <param name="clipInfo">レイアウトクリップ情報のインスタンス</param>
		/// <param name="clipStreamInfo">更新されるレイヤークリップ情報のインスタンス</param>
		/// <param name="clipStreamIdx">更新されるレイヤークリップ情報のインデックス</param>
		/// <param name="refSubPathId">参照サブパスのID</param>
		/// <param name="refSubPlayItemId">参照サブプレイアイテムのID</param>
		/// <param name="isAdded">ストリーム追加を表すフラグ（オフの場合は削除を表す）</param>
		/// <returns>処理結果</returns>
		private AuthAppResult RefreshStreamPidByEsEditedRefSubPlayItem(
			ref PlayList playList,
			ClipInfo clipInfo,
			ClipStreamInfo clipStreamInfo,
			int clipStreamIdx,
			long refSubPathId,
			long refSubPlayItemId,
			bool isAdded)
		{
			// Starts as Success, so sub play items that are skipped below report success without
			// changing anything.
			AuthAppResult resultInfo = new AuthAppResult(AuthAppResultCode.Success);

			//更新情報リストからプレイリストの情報を取得
			PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			// The sub-path is needed first, because the sub play item is looked up only within it.
			SubPath refSubPath = playList.GetSubPathByID(refSubPathId);
			if (refSubPath == null)
			{
				resultInfo.Code = AuthAppResultCode.Error;
				return resultInfo;
			}

			// A missing sub play item returns Error before any play item is changed or recorded.
			SubPlayItem refSubPlayItem = refSubPath.GetSubPlayItemByID(refSubPlayItemId);
			if (refSubPlayItem == null)
			{
				resultInfo.Code = AuthAppResultCode.Error;
				return resultInfo;
			}

			//syncPlayItemIdx=0のSubPlayItemは、
			//１）syncがstart of main playItem
			//２）sync＝end of main playItem かつ同期するPlayItemが１つ(PIP以外)
			//の場合のみ使用できるため
			//該当しない場合は、処理を行わない
			if (refSubPath.SubPathType == SubPathType.InMux_Sync_PiP ||
				 refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES)
			{
				// For in-mux and out-of-mux synchronized picture-in-picture sub-paths, only the
				// first sub play item synced to its play item is handled. Example: the second of
				// two sub play items synced to the same play item gets index 1 and returns here
				// with Success.
				if (refSubPath.GetSubPlayItemIdxSameSyncPI(refSubPlayItemId) != 0)
				{
					//終了
					return resultInfo;
				}
			}

			//参照Streamの更新が必要なPlayItemを取得する
			if (refSubPath.SubPathType == SubPathType.IGMenu ||
				 refSubPath.SubPathType == SubPathType.OutOfMux_ASync_PiP ||
				 refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES)
			{
				//syncPlayItemIdxは参照していないので、すべてのPlayItemを取得して、
				//参照Streamの更新が必要かを調べる
				for (int i = 0; i < playList.Number_of_PlayItems; i++)
				{
					// For menu and out-of-mux picture-in-picture sub-paths, the sync index is
					// ignored and every play item in the list is refreshed.
					// OutOfMux_Sync_PiP_MoreES reaches this loop only after passing the check
					// above.
					PlayItem playItemObject = playList.GetPlayItemByIdx(i);
					if (playItemObject == null)
					{
						// A play item that does not resolve stops the loop with Error. Play items
						// processed before it keep their changes and their recorded indices.
						resultInfo.Code = AuthAppResultCode.Error;
						return resultInfo;
					}

					//変更を受けたStreamタイプを取得する
					StreamType streamType = ClipStreamLib.GetStreamType(clipStreamInfo.ClipStreamType);

					//更新対象となるStreamのStream Coding Type(相対ストリームPID)を取得する
					//第１引数はレイヤータイプ
					//第２引数は、指定のタイプのストリームのリストのインデックス
					ushort clipStreamPid = clipInfo.GetStreamPID(clipStreamInfo.ClipStreamType, clipStreamIdx);

					//レイヤータイプ、レイヤーID、ストリームPID、Streamのリストのインデックスを渡して、
					//指定したPlayItemのStreamEntry/Streamのリストを更新する
					resultInfo = playItemObject.RefreshStreamPidByEsEdited(
						streamType,							//更新するStreamのタイプ
						refSubPlayItem.ObjectType,		//対象エンティティのタイプ
						refSubPlayItem.ID,				//対象エンティティのID
						clipStreamInfo,						//更新されるClipStreamInfoのインスタンス
						clipStreamPid,							//更新対象となるStreamのPIDを相対ストリームPIDに変換したもの
						isAdded);							//指定したタイプ(clipStreamInfo.ClipStreamType)のストリームが追加されているか
					// The first failed refresh ends the method with that result, and the failing
					// play item's index is not recorded.
					if (!resultInfo.IsResultSuccess)
					{
						return resultInfo;
					}

					// Each play item that was refreshed successfully is recorded by its position,
					// which DBUpdate_PlayList later writes.
					playListUpdateInfo.AddPlayItemIdx(i);
				}
			}
			else
			{
				//SubPlayItemが参照するのはPlayItem以外にないので、
				//Sync_PlayItem_idから取得したインデックスの結果は検証しない
				PlayItem playItem = playList.GetPlayItemByIdx((int)refSubPlayItem.Sync_PlayItem_id);
				// For other sub-path types, only the play item at Sync_PlayItem_id is refreshed,
				// and that ID is used directly as its index in the play list.
				if (playItem == null)
				{
					resultInfo.Code = AuthAppResultCode.Error;
					return resultInfo;
				}

				//変更を受けたStreamタイプを取得する
				StreamType streamType = ClipStreamLib.GetStreamType(clipStreamInfo.ClipStreamType);

				//更新対象となるStreamのStream Coding Type(相対ストリームPID)を取得する
				//第１引数はレイヤータイプ
				//第２引数は、指定のタイプのストリームのリストのインデックス
				ushort clipStreamPid = clipInfo.GetStreamPID(clipStreamInfo.ClipStreamType, clipStreamIdx);

				//レイヤータイプ、レイヤーID、ストリームPID、Streamのリストのインデックスを渡して、
				//指定したPlayItemのStreamEntry/Streamのリストを更新する
				resultInfo = playItem.RefreshStreamPidByEsEdited(
					streamType,							//更新するStreamのタイプ
					refSubPlayItem.ObjectType,		//対象エンティティのタイプ
					refSubPlayItem.ID,				//対象エンティティのID
					clipStreamInfo,						//更新されるClipStreamInfoのインスタンス
					clipStreamPid,							//更新対象となるStreamのPIDを相対ストリームPIDに変換したもの
					isAdded);							//指定したタイプ(clipStreamInfo.ClipStreamType)のストリームが追加されているか
				// The index is recorded whatever the refresh returned, and the result of that
				// refresh is what the method returns.
				playListUpdateInfo.AddPlayItemIdx(refSubPlayItem.Sync_PlayItem_id);

				//SubPlayItemによって参照されるPlayItemはここでは処理しない
				//リファレンスされているクリップで１つでもストリーム追加削除が行われた場合、
				//必ずsyncPlayItemかつ１つになるので、
				//PlayItemとSubPlayItemの操作順は関係ない
			}

			// The result is Success when the loop finished or nothing needed changing; otherwise
			// it is the result of the single refresh in the sync branch.
			return resultInfo;
		}
	}
}
