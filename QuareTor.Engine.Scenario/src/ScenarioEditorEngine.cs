/*
 * Edits the scenario of a disc project: titles, movie objects, BDJ objects with their
 * applications, names and profiles, and the navigation commands that link movie objects and
 * buttons to play lists, marks, titles and pages. Most public methods fetch objects from the
 * project manager, change them, store them back with the matching Set call and return an
 * AuthAppResult. A failure ends the sequence early and leaves earlier stores in place. Command
 * edits go through a scenario library bound to one command list, and that list is then stored
 * again. Deleting titles or movie objects under fill-empty numbering renumbers the objects that
 * remain and adjusts commands that use the old numbers.
 */
using System;
using System.Collections;
using System.IO;
using QuareTor.Common;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Interface;
using QuareTor.Library.BDJO;
using QuareTor.Library.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;
using QuareTor.Common.Error;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Scenario
{
	/// <summary>
	/// All project data is read from and written back to the project manager given to the
	/// constructor. The only state the engine keeps for itself is the play list cached in
	/// m_playList.
	/// </summary>
	public class ScenarioEditorEngine : IEngineControlIF
	{
		private const string ERRMSG_RENAME_SAMENAMEEXIST = "The object of the same name exists.";
		private const string ERRMSG_RENAME_TOOLONG = "The object name is too long. Please make it within 256 characters.";
		private const string ERRMSG_APPLICATIONERROR = "Application Error.";

		/// <summary>
		/// Project manager that all lookups, stores, ID numbering and file registration go through.
		/// It is set only in the constructor and the methods use it directly, so it must be
		/// non-null before any of them runs.
		/// </summary>
		private QuareTor.Client.ProjectManager.ProjectMng m_pmng = null;
		/// <summary>
		/// Play list cached by GetNaviCmdPlayListID to turn a play list database ID into its BDID.
		/// RemoveScenarioPlayList overwrites it with the play list being removed, so a later lookup
		/// of that same ID is answered from the cache.
		/// </summary>
		private QuareTor.Objects.BD.PlayList m_playList = null;

		//초기화
		/*++
		初期化を行う
		--*/
		public ScenarioEditorEngine(QuareTor.Client.ProjectManager.ProjectMng pmng)
		{
			// Common Data Instance Set
			m_pmng = pmng;
			// No play list is cached yet, so the first GetNaviCmdPlayListID call asks the project
			// manager.
			m_playList = null;
		}

		/*++
		InitScenario
		引数：なし
		戻り値：
		機能：ファーストプレイバックとトップメニューを初期化する。
		--*/
		public QuareTor.Common.Error.AuthAppResult InitScenario()
		{
			// First playback is created and stored before the top menu is created, so if the top
			// menu fails, the first playback stays in the project. A null from either New call
			// gives Error without a log entry. A failed Set passes its own result through.
			QuareTor.Common.Error.AuthAppResult apprt = null;
			QuareTor.Objects.BD.FirstPlayback fp = (QuareTor.Objects.BD.FirstPlayback)m_pmng.NewFirstPlayback();
			if (fp == null) {
				return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			apprt = m_pmng.SetFirstPlayback(fp);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			QuareTor.Objects.BD.TopMenu tm = (QuareTor.Objects.BD.TopMenu)m_pmng.NewTopMenu();
			if (tm == null) {
				return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			apprt = m_pmng.SetTopMenu(tm);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			// Both Set results were checked, so the value returned here is the successful result
			// of storing the top menu.
			return apprt;
		}

		#region タイトル
		/*++
		タイトルの追加
		引数：タイトルID
		戻り値：
		機能：
		備考：
		--*/
		public QuareTor.Common.Error.AuthAppResult AddTitle(bool isHDMV, ref long titleID)
		{
			QuareTor.Common.Error.AuthAppResult apprt = null;
			// titleID is set to -1 before any check and receives the new title's ID only after the
			// title is stored, so every early return leaves the caller holding -1.
			titleID = -1;
			//--------------------------------
			//新規タイトル追加可能チェック(1000超える場合)
			//--------------------------------
			if (m_pmng.GetNumberOfTitles() == 999) {
				// The limit is checked before any object is created, so a refused add creates
				// nothing. The key selects the message shown in the result window.
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfTitlesReachedTheMaximum");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//--------------------------------
			//新規ムービーオブジェクト追加可能チェック(1000超える場合)
			//--------------------------------
			if (isHDMV == true && m_pmng.GetNumberOfMovieObjects() == 1001) {
				// The movie object limit applies only to HDMV titles, because only they create a
				// movie object. A BD-J title can still be added when movie objects are at their
				// limit.
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfMovieObjectsReachedTheMaximum");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			// The new title is filled in below and passed to SetTitle only at the end, after its
			// movie object has been stored.
			QuareTor.Objects.BD.Title title = (QuareTor.Objects.BD.Title)m_pmng.NewTitle();
			if (title == null) {
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			if (isHDMV == true) {
				// For an HDMV title the movie object is stored before the title. If SetTitle then
				// fails, that movie object stays stored with this title's ID as its parent.
				QuareTor.Objects.BD.MovieObject mo = (QuareTor.Objects.BD.MovieObject)m_pmng.NewMovieObject();
				if (mo == null) {
					return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
				}
				// The movie object takes the title's ID as its parent before it is stored.
				// RemoveMovieObject then treats it as title-owned and refuses to delete it on its
				// own.
				mo.ParentObjectID = title.ID;
				// Every movie object made for a title gets the fixed name "MO", whatever names
				// other movie objects already have.
				mo.Name = "MO";
				// The title keeps a reference to its movie object. RemoveChildObjectInTitle later
				// reaches the movie object through this reference when the title is deleted.
				title.MO = mo;
				// -3 is the parent folder ID that the paste methods require as the title folder.
				// Both HDMV and BD-J titles are placed under it.
				title.ParentFolderID = -3L;
				apprt = m_pmng.SetMovieObject(mo);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			else {
				//---BD-J
				title.SetIndexObjectType(IndexObjectType.BDJObject);
				// A BD-J title gets no BDJ object here. One is attached later, for example by
				// AddBDJObject or ImportBDJOFile with this title as the parent.
				title.ParentFolderID = -3L;
				// The prefix has no separator: for a generated name N, the stored name is "BD-J"
				// followed directly by N.
				title.Name = "BD-J" + title.Name;
			}
			apprt = m_pmng.SetTitle(title);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			// The ID is read only after SetTitle succeeded, so the caller receives the title's
			// database ID, not the BDID used on disc.
			titleID = title.ID;
			return apprt;
		}
		
		/*++
		機能：タイトルの削除
		--*/
		public QuareTor.Common.Error.AuthAppResult RemoveTitle(long titleID)
		{
			// Children are removed before the title. If removing them fails, the title is kept and
			// that failure is returned. chainRemoveds is filled but not handed back to the caller
			// here.
			QuareTor.Common.Error.AuthAppResult apprt = null;
			//
			QuareTor.Objects.BD.Title title = (QuareTor.Objects.BD.Title)m_pmng.GetTitle(titleID);
			if (title == null) {
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			ArrayList chainRemoveds = new ArrayList();
			// 下位オブジェクトを削除する
			apprt = this.RemoveChildObjectInTitle(title, ref chainRemoveds);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			// タイトルを削除する
			apprt = this.RemoveTitleProc(title);
			//
			return apprt;
		}
		/// <summary>
		/// Removes the movie object or BDJ object a title owns, chosen by the title's index object
		/// type, and appends each removed object to chainRemoveds. A title of any other index
		/// object type returns the initial Error.
		/// </summary>
		private QuareTor.Common.Error.AuthAppResult RemoveChildObjectInTitle(QuareTor.Objects.BD.Title title, ref ArrayList chainRemoveds)
		{
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			//
			if (title == null) {
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//
			if (title.IndexObjectType == IndexObjectType.MovieObject) {
				if (title.MO != null) {
					// This calls the project manager's RemoveMovieObject directly, not this
					// class's overload, because that overload refuses movie objects whose parent
					// is a title.
					apprt = m_pmng.RemoveMovieObject(title.MO);
					if (apprt.IsResultSuccess == false) {
						return apprt;
					}
					chainRemoveds.Add(title.MO);
				}
				else {
					// なくても正常とする
					apprt.Code = AuthAppResultCode.Success;
				}
			}
			else if (title.IndexObjectType == IndexObjectType.BDJObject) {
				if (title.BDJO != null) {
					// If the BDJO cannot be removed, or its removal fails, the result stays Error
					// and the BDJO is not added to chainRemoveds.
					if (IsRemovableBDJO(title.BDJO.ID) == true) {
						// RemoveBDJObject first clears the title's reference to the BDJO and
						// stores the title, then removes the applications and the object itself.
						apprt = this.RemoveBDJObject(title.BDJO.ID);
						if (apprt.IsResultSuccess == true) {
							chainRemoveds.Add(title.BDJO);
						}
					}
				}
				else {
					// なくても正常とする
					apprt.Code = AuthAppResultCode.Success;
				}
			}
			return apprt;
		}
		
		//タイトル削除処理
		private QuareTor.Common.Error.AuthAppResult RemoveTitleProc(QuareTor.Objects.BD.Title title)
		{
			// Adds a null check in front of the project manager's RemoveTitle. It does not touch
			// the title's movie object or BDJO; RemoveChildObjectInTitle handles those beforehand.
			QuareTor.Common.Error.AuthAppResult apprt = null;
			//
			if (title == null) {
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//タイトル
			apprt = m_pmng.RemoveTitle(title);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			return apprt;
		}
		#endregion
		
		#region MovieObject
		//---------------------------------------
		//MovieObject
		//---------------------------------------
		/*++
		機能：ムービーオブジェクトの追加
		--*/
		public QuareTor.Common.Error.AuthAppResult AddMovieObject(ref long moID)
		{
			QuareTor.Common.Error.AuthAppResult apprt = null;
			// Unlike the overload below, this one attaches the new movie object to no parent and
			// stores it as NewMovieObject returned it.
			moID = -1;
			//--------------------------------
			//新規ムービーオブジェクト追加可能チェック(1000超える場合)
			//--------------------------------
			if (m_pmng.GetNumberOfMovieObjects() == 1001) {
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfMovieObjectsReachedTheMaximum");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			QuareTor.Objects.BD.MovieObject mo = (QuareTor.Objects.BD.MovieObject)m_pmng.NewMovieObject();
			if (mo == null) {
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			apprt = m_pmng.SetMovieObject(mo);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			// moID stays -1 unless SetMovieObject succeeded.
			moID = mo.ID;
			return apprt;
		}
		/*++
		ムービーオブジェクトの追加
			引数：parentID（親オブジェクトのID)
			引数：moID（ムービーオブジェクトのID)
		--*/
		public QuareTor.Common.Error.AuthAppResult AddMovieObject(long parentID, ref long moID)
		{
			// apprt starts as Error. A parent ID whose type is not first playback, top menu or
			// title, or whose object cannot be found, returns that Error without creating anything
			// and without a log entry.
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			moID = -1;
			//--------------------------------
			//新規ムービーオブジェクト追加可能チェック(1000超える場合)
			//--------------------------------
			if (m_pmng.GetNumberOfMovieObjects() == 1001) {
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfMovieObjectsReachedTheMaximum");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//親オブジェクトが存在するかチェック
			object parent = null;
			// GetObjectType resolves the parent's type from its ID. For first playback and top
			// menu the single existing object is fetched, so parentID only chooses the branch; for
			// a title it is also the lookup key.
			switch (m_pmng.GetObjectType(parentID)) {
			case ObjectType.FirstPlayback:
				parent = m_pmng.GetFirstPlayback();
				break;
			case ObjectType.TopMenu:
				parent = m_pmng.GetTopMenu();
				break;
			case ObjectType.Title:
				parent = m_pmng.GetTitle(parentID);
				break;
			}
			if (parent != null) {
				QuareTor.Objects.BD.MovieObject mo = (QuareTor.Objects.BD.MovieObject)m_pmng.NewMovieObject();
				if (mo == null) {
					return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
				}
				// The link is set on both sides. The movie object records the parent's ID and is
				// stored first; then the parent's MO reference is replaced and the parent is
				// stored again.
				mo.ParentObjectID = ((IAssetObject)parent).ID;
				apprt = m_pmng.SetMovieObject(mo);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
				// The switch uses the parent's own object type, and the result of storing the
				// parent becomes the return value.
				switch (((IAssetObject)parent).ObjectType) {
				case ObjectType.FirstPlayback:
					((QuareTor.Objects.BD.FirstPlayback)parent).MO = mo;
					apprt = m_pmng.SetFirstPlayback(parent);
					break;
				case ObjectType.TopMenu:
					((QuareTor.Objects.BD.TopMenu)parent).MO = mo;
					apprt = m_pmng.SetTopMenu(parent);
					break;
				case ObjectType.Title:
					((QuareTor.Objects.BD.Title)parent).MO = mo;
					apprt = m_pmng.SetTitle(parent);
					break;
				}
				// moID is set even when storing the parent fails, so the caller can get an ID
				// together with an error result.
				moID = mo.ID;
			}
			return apprt;
		}
		//ムービーオブジェクトの登録（前バージョンからの移行）
		public QuareTor.Common.Error.AuthAppResult RegisterChildMovieObject(ObjectType objType, long ID, long moID)
		{
			// Attaches an existing movie object to first playback or top menu. Any other objType,
			// a missing parent or an unknown moID leaves the initial Error.
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			object parent = null;
			if (objType == ObjectType.FirstPlayback) {
				parent = m_pmng.GetFirstPlayback();
			}
			else if (objType == ObjectType.TopMenu) {
				parent = m_pmng.GetTopMenu();
			}
			if (parent != null) {
				// The movie object is fetched, not created, so its BDID and commands stay as they
				// were; only its parent ID changes before it is stored again.
				QuareTor.Objects.BD.MovieObject mo = (QuareTor.Objects.BD.MovieObject)m_pmng.GetMovieObject(moID);
				if (mo != null) {
					mo.ParentObjectID = ((IAssetObject)parent).ID;
					apprt = m_pmng.SetMovieObject(mo);
					if (apprt.IsResultSuccess == false) {
						return apprt;
					}
					switch (objType) {
					case ObjectType.TopMenu:
						((QuareTor.Objects.BD.TopMenu)parent).MO = mo;
						apprt = m_pmng.SetTopMenu(parent);
						break;
					case ObjectType.FirstPlayback:
						((QuareTor.Objects.BD.FirstPlayback)parent).MO = mo;
						apprt = m_pmng.SetFirstPlayback(parent);
						break;
					}
				}
			}
			return apprt;
		}

		/*++
		機能：ムービーオブジェクトの削除
		--*/
		public QuareTor.Common.Error.AuthAppResult RemoveMovieObject(long moID)
		{
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			//
			QuareTor.Objects.BD.MovieObject mo = (QuareTor.Objects.BD.MovieObject)m_pmng.GetMovieObject(moID);
			// The lookup result goes straight to the overload below, which turns an unknown ID (a
			// null object) into Error.
			apprt = this.RemoveMovieObject(mo);
			//
			return apprt;
		}
		public QuareTor.Common.Error.AuthAppResult RemoveMovieObject(QuareTor.Objects.BD.MovieObject mo)
		{
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			//
			if (mo == null) {
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//---
			bool isRemovable = false;
			// A parent ID of -1 marks a standalone movie object, which can always be removed. A
			// movie object owned by first playback or the top menu is first detached from its
			// parent. A movie object owned by a title is refused.
			if (mo.ParentObjectID != -1) {
				object parent = null;
				// The type of the recorded parent decides whether detaching is allowed. The parent
				// object found must also carry exactly that ID, or the removal is refused.
				ObjectType parentType = m_pmng.GetObjectType(mo.ParentObjectID);
				if (parentType == ObjectType.FirstPlayback) {
					parent = m_pmng.GetFirstPlayback();
					if (parent != null && mo.ParentObjectID == ((FirstPlayback)parent).ID) {
						((FirstPlayback)parent).MO = null;
						// The parent is stored without its movie object before the movie object
						// itself is removed. The result of this store is not checked.
						m_pmng.SetFirstPlayback(parent);
						isRemovable = true;
					}
				}
				else if (parentType == ObjectType.TopMenu) {
					parent = m_pmng.GetTopMenu();
					if (parent != null && mo.ParentObjectID == ((TopMenu)parent).ID) {
						((TopMenu)parent).MO = null;
						m_pmng.SetTopMenu(parent);
						isRemovable = true;
					}
				}
				// This branch also covers a parent type that is neither first playback nor top
				// menu, such as a title. Those movie objects are refused here and must be removed
				// with their title.
				if (isRemovable == false) {
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "MovieObjectOfTitleCannotBeDeleted");
					return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
				}
			}
			else {
				isRemovable = true;
			}
			if (isRemovable == true) {
				// The project manager removes the movie object only after its parent was detached,
				// or when it was standalone. Its result is returned as is.
				apprt = m_pmng.RemoveMovieObject(mo);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			return apprt;
		}
		#endregion
			
		#region ナビゲーションコマンド
		//---------------------------------------
		//ナビゲーションコマンド
		//---------------------------------------
		/*++
		機能：ナビゲーションコマンドの初期化
		--*/
		public QuareTor.Common.Error.AuthAppResult AddChapInitCmd(long moID)
		{
			QuareTor.Common.Error.AuthAppResult apprt = null;
			// The command list is found by owner ID and owner type, so moID must be a movie
			// object's database ID. A list that cannot be found gives Error.
			QuareTor.Objects.BD.NaviCmdList naviCmdList = (QuareTor.Objects.BD.NaviCmdList)m_pmng.GetNaviCmdListByParentInfo(moID, ObjectType.MovieObject);
			if (naviCmdList == null) {
				return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			// A new library and scenario helper are made for each call and bound to this list with
			// SetNaviCmdList. Edits made through the helper are saved only by the project
			// manager's SetNaviCmdList call below.
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			// If adding the initial commands fails, the list is not stored again and that failure
			// is returned.
			apprt = libNcs.AddChapterGprInitCmds();
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			apprt = m_pmng.SetNaviCmdList(naviCmdList);
			return apprt;
		}
		#endregion

		#region リンク

		#region リンク切れ
		/*++
		機能：リンク先が無いアセットをドラッグアンドドロップした時の処理
		--*/
		public QuareTor.Common.Error.AuthAppResult AddLinkToMovieObject(long moID, QuareTor.Common.Interface.IAssetObject dstObject, int dstIndex, BranchType branchType)
		{
			// Turns a drop of dstObject onto a movie object into one navigation command in that
			// movie object's list. Play lists, play items and marks give play commands; top menu,
			// titles and movie objects give jump or call commands chosen by branchType; a folder
			// gives an SK play command. The list is stored only when the command was added.
			QuareTor.Common.Error.AuthAppResult apprt = null;
			// NaviCmdListを取り出す
			QuareTor.Objects.BD.NaviCmdList naviCmdList = (QuareTor.Objects.BD.NaviCmdList)m_pmng.GetNaviCmdListByParentInfo(moID, ObjectType.MovieObject);
			if (naviCmdList == null) {
				return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			// リンク作成
			switch (dstObject.ObjectType) {
			case ObjectType.PlayList:
			{
				// NaviCmd作成
				apprt = this.AddLink_PlayPL(naviCmdList, dstObject.ID);
				break;
			}
			// For play items and marks, dstIndex is the item's or mark's index inside its play
			// list and becomes the command's second operand.
			case ObjectType.PlayItem:
			{
				// NaviCmd作成
				apprt = this.AddLink_PlayPLatPI(naviCmdList, dstObject.ID, dstIndex);
				break;
			}
			case ObjectType.PlayListMarkData:
			{
				// NaviCmd作成
				apprt = this.AddLink_PlayPLatMK(naviCmdList, dstObject.ID, dstIndex);
				break;
			}
			case ObjectType.TopMenu:
			{
				// The top menu is passed by its BDID, which AddLink_JumpTitle and
				// AddLink_CallTitle recognise and use as the title number unchanged.
				QuareTor.Objects.BD.TopMenu topMenu = (QuareTor.Objects.BD.TopMenu)m_pmng.GetTopMenu();
				// Any branch type other than Jump, including Play, makes a call command.
				if (branchType == BranchType.Jump) {
						// NaviCmd作成
						apprt = this.AddLink_JumpTitle(naviCmdList, topMenu.BDID);
				}
				else {
					// NaviCmd作成
					apprt = this.AddLink_CallTitle(naviCmdList, topMenu.BDID);
				}
				break;
			}
			// A title is passed by its database ID and converted to its BDID inside
			// AddLink_JumpTitle or AddLink_CallTitle.
			case ObjectType.Title:
				{
					if (branchType == BranchType.Jump) {
						// NaviCmd作成
						apprt = this.AddLink_JumpTitle(naviCmdList, dstObject.ID);
					}
					else {
						// NaviCmd作成
						apprt = this.AddLink_CallTitle(naviCmdList, dstObject.ID);
					}
					break;
				}
			// The target movie object's BDID becomes the operand. The check that a movie object
			// does not link to itself is made in IsLinkableUnit_MO, not here.
			case ObjectType.MovieObject:
				{
					if (branchType == BranchType.Jump) {
						// NaviCmd作成
						apprt = this.AddLink_JumpObject(naviCmdList, dstObject.ID);
					}
					else {
						// NaviCmd作成
						apprt = this.AddLink_CallObject(naviCmdList, dstObject.ID);
					}
					break;
				}
			case ObjectType.Folder:
				{
					// Any branch type other than SK_Play leaves apprt null.
					if (BranchType.SK_Play == branchType) {
						apprt = this.AddLink_SKPlayPL(naviCmdList, dstObject.ID);
					}
					break;
				}
			// Any other destination type, first playback included, gives Error and the list is not
			// stored.
			default:
				{
					apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
					break;
				}
			}
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			return m_pmng.SetNaviCmdList(naviCmdList);
		}
		/// <summary>
		/// Removes the command that links a movie object to dstObject, mirroring
		/// AddLinkToMovieObject but also handling first playback. Each branch binds a new library
		/// helper to the list and asks it to drop the matching command. The list is stored only
		/// when removal succeeded.
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult RemoveLinkFromMovieObject(long moID, QuareTor.Common.Interface.IAssetObject dstObject, int dstIndex)
		{
			QuareTor.Common.Error.AuthAppResult apprt = null;
			// NaviCmdListを取り出す
			QuareTor.Objects.BD.NaviCmdList naviCmdList = (QuareTor.Objects.BD.NaviCmdList)m_pmng.GetNaviCmdListByParentInfo(moID, ObjectType.MovieObject);
			if (naviCmdList == null) {
				return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			// リンク切断
			if (dstObject.ObjectType == ObjectType.PlayList) {
				// NaviCmd削除
				apprt = this.RemoveLink_PlayPL(naviCmdList, dstObject.ID);
			}
			else if (dstObject.ObjectType == ObjectType.PlayItem) {
				// NaviCmd削除
				apprt = this.RemoveLink_PlayPLatPI(naviCmdList, dstObject.ID, dstIndex);
			}
			else if (dstObject.ObjectType == ObjectType.PlayListMarkData) {
				// NaviCmd削除
				apprt = this.RemoveLink_PlayPLatMK(naviCmdList, dstObject.ID, dstIndex);
			}
			else if (dstObject.ObjectType == ObjectType.FirstPlayback) {
				// First playback and top menu are passed by their BDIDs, which RemoveLink_Title
				// takes as title numbers directly.
				QuareTor.Objects.BD.FirstPlayback first = (QuareTor.Objects.BD.FirstPlayback)m_pmng.GetFirstPlayback();
				// NaviCmd削除
				apprt = this.RemoveLink_Title(naviCmdList, first.BDID);
			}
			else if (dstObject.ObjectType == ObjectType.TopMenu) {
				QuareTor.Objects.BD.TopMenu topMenu = (QuareTor.Objects.BD.TopMenu)m_pmng.GetTopMenu();
				// NaviCmd削除
				apprt = this.RemoveLink_Title(naviCmdList, topMenu.BDID);
			}
			else if (dstObject.ObjectType == ObjectType.Title) {
				// NaviCmd削除
				apprt = this.RemoveLink_Title(naviCmdList, dstObject.ID);
			}
			else if (dstObject.ObjectType == ObjectType.MovieObject) {
				// NaviCmd削除
				apprt = this.RemoveLink_MovieObject(naviCmdList, dstObject.ID);
			}
			else {
				apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			return m_pmng.SetNaviCmdList(naviCmdList);
		}
		/// <summary>
		/// Adds one navigation command to a button's command list. Unlike movie objects, play items
		/// and marks give link commands inside the current play list that use only dstIndex, and
		/// pages give a set-button-page command.
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult AddLinkToButtonObject(long buttonID, QuareTor.Common.Interface.IAssetObject dstObject, int dstIndex, BranchType branchType)
		{
			QuareTor.Common.Error.AuthAppResult apprt = null;
			// NaviCmdListを取り出す
			QuareTor.Objects.BD.NaviCmdList naviCmdList = (QuareTor.Objects.BD.NaviCmdList)m_pmng.GetNaviCmdListByParentInfo(buttonID, ObjectType.IGButton);
			if (naviCmdList == null) {
				return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			// リンク作成
			if (dstObject.ObjectType == ObjectType.FirstPlayback) {
				// NaviCmd作成
				QuareTor.Objects.BD.FirstPlayback first = (QuareTor.Objects.BD.FirstPlayback)m_pmng.GetFirstPlayback();
				if (branchType == BranchType.Jump) {
					// NaviCmd作成
					apprt = this.AddLink_JumpTitle(naviCmdList, first.BDID);
				}
				else {
					// NaviCmd作成
					apprt = this.AddLink_CallTitle(naviCmdList, first.BDID);
				}
			}
			// This is a new if rather than an else-if, so the first playback branch's result is
			// kept unless a later branch also runs. A destination type that is not handled leaves
			// apprt null.
			if (dstObject.ObjectType == ObjectType.TopMenu) {
				// NaviCmd作成
				QuareTor.Objects.BD.TopMenu topMenu = (QuareTor.Objects.BD.TopMenu)m_pmng.GetTopMenu();
				if (branchType == BranchType.Jump) {
					// NaviCmd作成
					apprt = this.AddLink_JumpTitle(naviCmdList, topMenu.BDID);
				}
				else {
					// NaviCmd作成
					apprt = this.AddLink_CallTitle(naviCmdList, topMenu.BDID);
				}
			}
			else if (dstObject.ObjectType == ObjectType.Title) {
				if (branchType == BranchType.Jump) {
					// NaviCmd作成
					apprt = this.AddLink_JumpTitle(naviCmdList, dstObject.ID);
				}
				else {
					// NaviCmd作成
					apprt = this.AddLink_CallTitle(naviCmdList, dstObject.ID);
				}
			}
			else if (dstObject.ObjectType == ObjectType.MovieObject) {
				if (branchType == BranchType.Jump) {
					// NaviCmd作成
					apprt = this.AddLink_JumpObject(naviCmdList, dstObject.ID);
				}
				else {
					// NaviCmd作成
					apprt = this.AddLink_CallObject(naviCmdList, dstObject.ID);
				}
			}
			else if (dstObject.ObjectType == ObjectType.PlayItem) {
				// NaviCmd作成
				apprt = this.AddLink_LinkPI(naviCmdList, dstIndex);
			}
			else if (dstObject.ObjectType == ObjectType.PlayListMarkData) {
				// NaviCmd作成
				apprt = this.AddLink_LinkMK(naviCmdList, dstIndex);
			}
			else if (dstObject.ObjectType == ObjectType.IGPage) {
				// NaviCmd作成
				apprt = this.AddLink_SetButtonPage(naviCmdList, dstObject.ID);
			}
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			return m_pmng.SetNaviCmdList(naviCmdList);
		}
		public QuareTor.Common.Error.AuthAppResult RemoveLinkFromButtonObject(long buttonId, QuareTor.Common.Interface.IAssetObject dstObject, int dstIndex)
		{
			return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
		}
		#endregion

		/*++
		機能：プレイリストを削除した事によって発生するナビコマンドの削除
		--*/
		public QuareTor.Common.Error.AuthAppResult RemoveScenarioPlayList(long playListID, ArrayList removeLinkList, ArrayList isStillChapPlayList)
		{
			// Removes links to a deleted play list from the movie objects in removeLinkList. The
			// result starts as Success, so a list that holds no movie objects returns Success.
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Success);
			//---
			m_playList = (QuareTor.Objects.BD.PlayList)m_pmng.GetPlayList((long)playListID);
			// The play list is looked up by database ID and kept in m_playList, so later
			// GetNaviCmdPlayListID calls with the same ID use it too. Its BDID is the number the
			// commands refer to.
			if (m_playList == null) {
				return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			//---
			for (int i=0; i<removeLinkList.Count; i++) {
				QuareTor.Common.Interface.IAssetObject dstObject = (QuareTor.Common.Interface.IAssetObject)removeLinkList[i];
				// isStillChapPlayList must match removeLinkList index by index. Entries that are
				// not movie objects are skipped and leave the result unchanged.
				bool isSCP = (bool)isStillChapPlayList[i];
				//---
				if (dstObject.ObjectType == ObjectType.MovieObject) {
					QuareTor.Objects.BD.MovieObject mo = (QuareTor.Objects.BD.MovieObject)m_pmng.GetMovieObject(dstObject.ID);
					if (mo == null) {
						return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
					}
					//---
					QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
					QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
					libNcs.SetNaviCmdList(mo.NaviCmdList);
					//--------------------------------
					// Jump/Call Title使用の場合
					//--------------------------------
					if (libNcs.IsChapPlayMode() == false) {
						// In basic mode the helper removes the links to this play list's BDID
						// directly.
						apprt = libNcs.RemoveLinkToPlayList((long)m_playList.BDID);
					}
					//--------------------------------
					// Chap Play使用の場合
					//--------------------------------
					else {
						// In chapter-play mode the helper's jump information is examined. When it
						// is empty nothing is changed, the previous result is kept and the list is
						// stored again.
						ArrayList jumpInf = libNcs.GetScenarioJumpInf();
						if (0 < jumpInf.Count) {
							bool isOtherJumpCmd = false;
							// Chap Play 以外のジャンプコマンドが存在するかを調査する
							foreach (NaviCmdUIInf inf in jumpInf) {
								// Only play-list commands count. One whose play list operand is an
								// immediate value equal to the deleted play list's BDID is
								// skipped. An immediate value naming another play list, or a PSR
								// or GPR register operand, marks another jump and stops the scan.
								if (inf.type == NaviCmdType.PlayPL || inf.type == NaviCmdType.PlayPLatPI || inf.type == NaviCmdType.PlayPLatMK) {
									if (inf.operand1.OperandType == NaviCmdOperandType.ImmediateValue) {
										if (inf.operand1.Val == m_playList.BDID) {
											//ChapPlayListの設定の場合
											continue;
										}
										else {
											isOtherJumpCmd = true;
											break;
										}
									}
									else if (inf.operand1.OperandType == NaviCmdOperandType.PSR || inf.operand1.OperandType == NaviCmdOperandType.GPR) {
										isOtherJumpCmd = true;
										break;
									}
								}
							}
							// 他Playlistへのジャンプを制御しているかを調べる
							if (isOtherJumpCmd == true) {
								// SCP のコマンドリストが存在しているか
								if (isSCP == false) {
									// With another jump present and isSCP false,
									// GoBackBasicCmdList runs first, and the link is removed only
									// if that succeeds.
									apprt = libNcs.GoBackBasicCmdList();
									if (apprt.IsResultSuccess == true) {
										apprt = libNcs.RemoveLinkToPlayList((long)m_playList.BDID);
									}
								}
								else {
									// With isSCP true, the removal goes through
									// RemoveLinkToPlayListFromChapPlayList and GoBackBasicCmdList
									// is not called.
									apprt = libNcs.RemoveLinkToPlayListFromChapPlayList((long)m_playList.BDID);
								}
							}
							else {
								// When the deleted play list is the only one played, the list goes
								// back to its basic form whatever isSCP says, and the link is then
								// removed.
								apprt = libNcs.GoBackBasicCmdList();
								if (apprt.IsResultSuccess == true) {
									apprt = libNcs.RemoveLinkToPlayList((long)m_playList.BDID);
								}
							}
						}
					}
					// apprt Check
					if (apprt.IsResultSuccess == false) {
						// A failure ends the loop and is returned. That movie object's list is not
						// stored, while the lists of earlier entries were already stored.
						break;
					}
					// The store result becomes the current result, so a successful run returns the
					// result of storing the last movie object's list.
					apprt = m_pmng.SetNaviCmdList(mo.NaviCmdList);
				}
			}
			return apprt;
		}
		public QuareTor.Common.Error.AuthAppResult RemoveAllNaviCmdFromMovieObject(long moID)
		{
			// Empties a movie object's command list. An already empty list is not stored again and
			// the result is Success; a list that cannot be found gives Error.
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Success);
			//
			QuareTor.Objects.BD.NaviCmdList naviCmdList = (QuareTor.Objects.BD.NaviCmdList)m_pmng.GetNaviCmdListByParentInfo(moID, ObjectType.MovieObject);
			if (naviCmdList == null) {
				return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			//---
			if (naviCmdList.Number_of_NaviCmd != 0) {
				naviCmdList.Clear();
				apprt = m_pmng.SetNaviCmdList(naviCmdList);
			}
			return apprt;
		}
		public QuareTor.Common.Error.AuthAppResult RemoveAllNaviCmdFromButtonObject(long buttonID)
		{
			// Works like RemoveAllNaviCmdFromMovieObject, but the list is looked up as a button's
			// (IGButton) list.
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Success);
			//
			QuareTor.Objects.BD.NaviCmdList naviCmdList = (QuareTor.Objects.BD.NaviCmdList)m_pmng.GetNaviCmdListByParentInfo(buttonID, ObjectType.IGButton);
			if (naviCmdList == null) {
				return new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			}
			//---
			if (naviCmdList.Number_of_NaviCmd != 0) {
				naviCmdList.Clear();
				apprt = m_pmng.SetNaviCmdList(naviCmdList);
			}
			return apprt;
		}
		#endregion
			
		#region チャプタジャンプ
		//チャプタへのジャンプを追加する
		public QuareTor.Common.Error.AuthAppResult AddChapterJump(ArrayList chapterJumpInfoList, int plMarkIdx, int playListBDID, int titleBDID)
		{
			// Makes a button jump to a chapter through a movie object. The button gets a
			// chapter-jump command built from titleBDID, the movie object's BDID, playListBDID and
			// plMarkIdx. The movie object's list is switched to chapter-play mode if it is not in
			// that mode already. The button list is stored first, so a later failure leaves the
			// button's new command in place.
			QuareTor.Common.Error.AuthAppResult apprt = null;

			QuareTor.Common.Interface.IAssetObject button	 = null;
			QuareTor.Common.Interface.IAssetObject moParam = null;

			// The list is scanned for one IGButton and one MovieObject entry; entries of other
			// types are ignored.
			for(int i = 0; i < chapterJumpInfoList.Count; i++){
				QuareTor.Common.Interface.IAssetObject assetObject
					 = (QuareTor.Common.Interface.IAssetObject)chapterJumpInfoList[i];

				if(ObjectType.IGButton == assetObject.ObjectType){
					button = (QuareTor.Common.Interface.IAssetObject)chapterJumpInfoList[i];
				}else if(ObjectType.MovieObject == assetObject.ObjectType){
					moParam  = (QuareTor.Common.Interface.IAssetObject)chapterJumpInfoList[i];
				}
			}
		
			// Both a button and a movie object must be in the list. If several of one type are
			// given, the last one wins.
			if(null == button || null == moParam){
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}

			// NaviCmdListを取り出す
			QuareTor.Objects.BD.NaviCmdList naviCmdList_button = (QuareTor.Objects.BD.NaviCmdList)m_pmng.GetNaviCmdListByParentInfo(button.ID, ObjectType.IGButton);

			if (naviCmdList_button == null) {
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}

			QuareTor.Objects.BD.MovieObject mo = (QuareTor.Objects.BD.MovieObject)m_pmng.GetMovieObject(moParam.ID);

			if (mo == null) {
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}

			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList_button);

			apprt = libNcs.AddChapterJump(titleBDID, mo.BDID, playListBDID, plMarkIdx);
			// apprt Check
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			// Update NaviCmdList
			apprt = m_pmng.SetNaviCmdList(naviCmdList_button);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}

			/* MOの処理作成 */
			libNcs.SetNaviCmdList(mo.NaviCmdList);
			// A movie object already in chapter-play mode is left as it is. Otherwise it is
			// converted, and the result of MakeChapPlayCmdList is overwritten by the save result.
			if (libNcs.IsChapPlayMode() == false) {
				apprt = libNcs.MakeChapPlayCmdList();
				// Update NaviCmdList
				apprt = m_pmng.SetNaviCmdList(mo.NaviCmdList);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			//---
			return apprt;
		}
		#endregion
			
		#region オブジェクトの名称変更
		//---------------------------------------
		//オブジェクトの名称変更
		//---------------------------------------
		/*++
		--*/
		public QuareTor.Common.Error.AuthAppResult RenameObject(QuareTor.Common.Interface.IAssetObject objectInfo, string name)
		{
			// The result starts as Error, so a type not in the switch is logged as an application
			// error. The name is not checked here: any same-name or length error comes back from
			// the Set call inside the chosen Rename method and selects the log key below.
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			//
			switch (objectInfo.ObjectType) {
			case ObjectType.Title:
				{
					apprt = this.RenameTitle(objectInfo, name);
					break;
				}
			case ObjectType.MovieObject:
				{
					apprt = this.RenameMovieObject(objectInfo, name);
					break;
				}
			case ObjectType.BDJObject:
				{
					apprt = this.RenameBDJObject(objectInfo, name);
					break;
				}
			case ObjectType.BDJApplication:
				{
					apprt = RenameBDJApplication(objectInfo, name);
					break;
				}
			case ObjectType.BDJProfile:
				{
					apprt = RenameBDJProfile(objectInfo, name);
					break;
				}
			case ObjectType.BDJApplicationName:
				{
					apprt = RenameBDJApplicationName(objectInfo, name);
					break;
				}
			}
			//
			if (apprt.IsResultSuccess == false) {
				// Both same-name codes lead to one message. All other failures are logged as a
				// generic application error.
				switch (apprt.Code) {
				case AuthAppResultCode.NameErrorSameName:
				case AuthAppResultCode.RenameErrorSameNameObject:
					LogCtrl.OutPutByKey(LogWindowType.Result,  LogType.Error, "TheObjectOfTheSameNameExists");
					break;
				case AuthAppResultCode.NameErrorTooLong:
					LogCtrl.OutPutByKey(LogWindowType.Result,  LogType.Error, "TheObjectNameIsTooLong");
					break;
				default:
					LogCtrl.OutPutByKey(LogWindowType.Result,  LogType.Error, "ApplicationError");
					break;
				}
			}
			return apprt;
		}
		#endregion

		#region オブジェクトの追加・削除・変更に付帯する処理
		/*++
		作成可能アセット数取得
		親オブジェクトが知る
		備考：
		--*/
		public QuareTor.Common.Error.AuthAppResult GetNumOfAddableObject(ObjectType objType, ref int num)
		{
			// Reports how many more objects of a type fit under its limit; the result is always
			// Success. For example, 990 titles give num = 9, and 1001 movie objects give 0.
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Success);
			//
			switch (objType) {
			case ObjectType.Title:
				num = m_pmng.GetNumberOfTitles();
				// A negative result means the limit is already exceeded; the caller handles that
				// case.
				num = 999 - num;	//999：Title数上限、（オブジェクトが最大999以降存在する場合は、num<0となり、AssetFlowLayoutPanelUIなどでチェックする）
				break;
			case ObjectType.MovieObject:
				num = m_pmng.GetNumberOfMovieObjects();
				num = 1001 - num;	//1001：MovieObject数上限
				break;
			// BDJ objects use the same limit value as movie objects: with 1000 present, num is 1.
			case ObjectType.BDJObject:
				num = m_pmng.GetNumberOfBDJObjects();
				num = 1001 - num;	//1001：BDJObject数上限
				break;
			case ObjectType.Jar:
				num = m_pmng.GetNumberOfJars();
				// Types not listed have no limit here and report 0 addable objects.
				num = 99999 - num;	//99999：Jarファイル数上限
				break;
			default:
				num = 0;
				break;
			}
			return apprt;
		}
		#endregion

		#region サブルーチン
		//-------------------------------------------------------------
		// Object同士のリンク接続可否判定
		//-------------------------------------------------------------
		/*++
		機能：接続をキャンセルする場合はisLinkableをfalseにし、戻り値はtrue
		引数：srcObject	ドラッグされたオブジェクト
			： srcParentID	ドラッグされたオブジェクトが存在するプレイリストのオブジェクトID
			： dstObject	ドラッグ先のオブジェクト
			： dstParentID	ドラッグ先のオブジェクトが存在するプレイリストのオブジェクトID
			： branchType	分岐の種類
		--*/
		public QuareTor.Common.Error.AuthAppResult IsLinkableUnit(QuareTor.Common.Interface.IAssetObject srcObject, long srcParentID, QuareTor.Common.Interface.IAssetObject dstObject, long dstParentID, int dstIndex, BranchType branchType, ref bool isLinkable)
		{
			// Dispatches on the dragged object's type. The play list IDs of source and destination
			// are passed on only for buttons, where a play item link needs both to be the same
			// play list. Source types other than movie object and button give Error here.
			QuareTor.Common.Error.AuthAppResult apprt = null;
			switch (srcObject.ObjectType) {
			case ObjectType.MovieObject:
				apprt = this.IsLinkableUnit_MO(srcObject.ID, dstObject, dstIndex, branchType, ref isLinkable);
				break;
			case ObjectType.IGButton:
				apprt = this.IsLinkableUnit_Button(srcObject.ID, srcParentID, dstObject, dstParentID, dstIndex, branchType, ref isLinkable);
				break;
			default:
				apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
				break;
			}
			return apprt;
		}
		//-------------------------------------------------------------
		// オブジェクト更新チェック
		//-------------------------------------------------------------
		/*++
		--*/
		public QuareTor.Common.Error.AuthAppResult IsObjectUpdatable(object oldObj, object newObj, ArrayList updateObjectList, ArrayList updateMsgList)
		{
			// Both overloads always report success; the lists passed in are not used.
			return this.IsObjectUpdatable(oldObj, newObj);
		}
		/*++
		--*/
		public QuareTor.Common.Error.AuthAppResult IsObjectUpdatable(object oldObj, object newObj)
		{
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Success);
			return apprt;
		}
		#endregion

		#region BDJ関連処理
		//---------------------------------------
		//BDJObject about the process	/* BDJO関連の処理 */
		//---------------------------------------
		//
		//
		//---------------------------------------
		//BDJObject 
		// add, remove, import, export,  update,
		//---------------------------------------
		public struct CreateReqInfo
		{
			/// <summary>
			/// Play list numbers (BDIDs) to create as new play list files. AddPlayListBDID fills
			/// the list without duplicates.
			/// </summary>
			ArrayList m_playListBDIDs;		//PlayListファイル
			/// <summary>
			/// Jar numbers to create as new jar files. AddJarBDID fills the list without
			/// duplicates.
			/// </summary>
			ArrayList m_jarBDIDs;			//jarファイル
			/// <summary>
			/// Font number to create; it matters only while m_isNecessaryCreateFont is true.
			/// </summary>
			uint m_createFontFileNameID;	//作成が必要なフォントファイル番号
			/// <summary>
			/// Raised only by the CreateFontFileNameID setter, so assigning any value, 0 included,
			/// requests a font.
			/// </summary>
			bool m_isNecessaryCreateFont;	//作成が必要なフォントファイル番号かどうか
			//---
			public void Initialize()
			{
				// A default CreateReqInfo has null lists, so Initialize must run before
				// AddPlayListBDID or AddJarBDID. Because this is a struct, copies made after
				// Initialize share the same two lists but keep separate font fields. The font
				// number is not reset, but it is ignored once the flag is false.
				m_playListBDIDs = new ArrayList();		//PlayListファイル
				m_jarBDIDs = new ArrayList();			//jarファイル
				m_isNecessaryCreateFont = false;		//作成が必要なフォントファイル番号かどうか
			}
			public void AddPlayListBDID(int bdid)
			{
				// ArrayList.Contains compares the boxed values, so the same number added twice is
				// kept once.
				if (m_playListBDIDs.Contains(bdid) == false) {
					m_playListBDIDs.Add(bdid);
				}
			}
			public void AddJarBDID(long bdid)
			{
				// Jar numbers are kept as boxed long values. A repeated number is found by value
				// and not added again.
				if (m_jarBDIDs.Contains(bdid) == false) {
					m_jarBDIDs.Add(bdid);
				}
			}
			//---property---
			public ArrayList PlayListBDIDs {
				get {
					return m_playListBDIDs;
				}
			}
			public ArrayList JarBDIDs {
				get {
					return m_jarBDIDs;
				}
			}
			public bool IsNecessaryCreateFont {	//作成が必要なフォントファイル番号かどうか
				get {
					return m_isNecessaryCreateFont;
				}
			}
			public uint CreateFontFileNameID {
				// Setting a font number also raises the flag. Only Initialize clears it again.
				set {
					m_createFontFileNameID = value;
					m_isNecessaryCreateFont = true;	//作成が必要なフォントファイル番号かどうか
				}
				get {
					return m_createFontFileNameID;
				}
			}
		}
		/*-- BDJインポートの処理 --*/

		private AuthAppResult RemoveBDJObjectProc(BDJObject bdjo)
		{
			// Removes the BDJ object from the project and then calls RemoveBDFile for its .bdjo
			// file name. The file step's result does not change the returned result.
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Error);
			//
			if (bdjo == null) {
				return (new AuthAppResult(AuthAppResultCode.Error));
			}
			apprt = m_pmng.RemoveBDJObject(bdjo);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			//---
			m_pmng.RemoveBDFile(BDROM_FILETYPE.BDJO, bdjo.GetBDJOFileName() + ".bdjo");
			return apprt;
		}

		/// <summary>
		/// True only when obj is first playback, top menu or title and both its ID and BDID equal
		/// the given values. Any other object, null included, gives false.
		/// </summary>
		private bool IsValidTitle(object obj, long id, int bdid)
		{
			bool ret = false;
			//---
			if (obj is FirstPlayback) {
				FirstPlayback fp = (FirstPlayback)obj;
				if (fp.ID == id && fp.BDID == bdid) {
					ret = true;
				}
			}
			else if (obj is TopMenu) {
				TopMenu tm = (TopMenu)obj;
				if (tm.ID == id && tm.BDID == bdid) {
					ret = true;
				}
			}
			else if (obj is Title) {
				Title title = (Title)obj;
				if (title.ID == id && title.BDID == bdid) {
					ret = true;
				}
			}
			//---
			return ret;
		}
		/*++
		機能：外部BDJOファイルの内容をプロジェクトデータに取り込む
		--*/
		public AuthAppResult ImportBDJOFile(long parentId, string filePath, long bdid, ref ArrayList addedList, out CreateReqInfo info)
		{
			// Import runs in three steps, each only after the previous one succeeded. First the
			// file is read and parsed. Then the object is built and attached under parentId with a
			// fresh ID, and also a fresh BDID when bdid is -1. Finally its .bdjo file is
			// registered. info is valid on every path because ReadBDJOFile always initializes it.
			BDJObject bdjo = null;
			AuthAppResult apprt = this.ReadBDJOFile(filePath, out bdjo, out info);
			if (apprt.IsResultSuccess == true) {
				string postName = null;
				try {
					// Only the file name part of the path becomes the object's name; for a path
					// ending in \menu\main.bdjo the name is main.bdjo.
					postName = Path.GetFileName(filePath);
				}
				catch {}
				// A path with no usable file name gives a null name, and AddBDJOSequence then uses
				// the default name "BDJO".
				apprt = this.AddBDJOSequence(-1L, bdid, postName, parentId, filePath, false, bdjo, true, ref addedList);
			}
			if (apprt.IsResultSuccess == true) {
				// The BDJO file is registered only after the object and its tree entry were
				// stored. Its file name comes from the object's newly assigned BDID.
				apprt = m_pmng.AddBDFile(BDROM_FILETYPE.BDJO, bdjo.GetBDJOFileName() + ".bdjo");
			}
			//---
			if (apprt.IsResultSuccess == false) {
				// One log entry naming the file is written for whichever step failed; the limit
				// check in AddBDJOSequence writes its own entry as well.
				LogCtrl.OutPutByKey(LogWindowType.Result,LogType.Error, "FailedToImportFile", filePath);
			}
			return apprt;
		}

		/*++
		機能：外部BDJOファイルの内容によって、指定BDJオブジェクトの内容を更新する
		--*/
		public AuthAppResult ReplaceBDJOFile(long id, string filePath, bool isRename, ref ArrayList addedList, out CreateReqInfo info)
		{
			// Replaces the contents of an existing BDJ object with a file while keeping its ID,
			// BDID and parent. isNewCreate is false, so no limit check is made, the parent's
			// reference is not reattached, addedList gets nothing, and no .bdjo file is
			// registered.
			BDJObject bdjo = null;
			AuthAppResult apprt = this.ReadBDJOFile(filePath, out bdjo, out info);
			if (apprt.IsResultSuccess == true) {
				object obj = m_pmng.GetBDJObject(id);
				// An ID that is not a BDJ object turns the successful read result into Error.
				if (obj is BDJObject) {
					BDJObject bdjoOrg = (BDJObject)obj;
					// The old applications, names and profiles are removed from the project before
					// the file contents are added. The result of that removal is not checked.
					this.RemoveBDJOSubordinate(bdjoOrg);
					//---
					string postName = bdjoOrg.Name;
					// With isRename the object takes the file's name; otherwise it keeps its
					// current name.
					if (isRename == true) {
						postName = Path.GetFileName(filePath);
					}
					apprt = this.AddBDJOSequence(bdjoOrg.ID, bdjoOrg.BDID, postName, bdjoOrg.ParentObjectID, filePath, false, bdjo, false, ref addedList);
				}
				else {
					apprt.Code = AuthAppResultCode.Error;
				}
			}
			if (apprt.IsResultSuccess == false) {
				LogCtrl.OutPutByKey(LogWindowType.Result,LogType.Error, "FailedToReplaceFile", filePath);
			}
			return apprt;
		}

		//仮想アセット化
		public AuthAppResult ReplaceToVirtual(long id)
		{
			// Marks the asset virtual, then sets the update flag for it as a BDJ object. The
			// second step runs only if the first succeeded, and its result is returned.
			AuthAppResult apprt = m_pmng.SetVirtualFlagByAssetID(id, true);
			if (apprt.IsResultSuccess == true) {
				apprt = m_pmng.SetUpdateFlag(id, ObjectType.BDJObject, true);
			}
			return apprt;
		}

		public AuthAppResult UpdateRefObjectByBDJObject(BDJObject bdjo, out CreateReqInfo info)
		{
			// Recomputes which jar, play list and font numbers referenced by bdjo are not yet used
			// in the project, then flags and stores bdjo. MakeCreateReqInfo always succeeds, so
			// the result is that of SetBDJObject.
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Error);
			//
			apprt = this.MakeCreateReqInfo(bdjo, out info);
			if (apprt.IsResultSuccess == true) {
				bdjo.UpdateFlag = true;
				// Changing the referenced objects marks the BDJO as virtual, meaning it must be
				// regenerated instead of taken from its file.
				bdjo.IsVirtual = true;
				apprt = m_pmng.SetBDJObject(bdjo);
			}
			return apprt;
		}

		private AuthAppResult ReadBDJOFile(string filePath, out BDJObject bdjo, out CreateReqInfo info)
		{
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Error);
			// info is initialized before the read, so it is an empty, usable value even when
			// reading fails. On success MakeCreateReqInfo replaces it.
			info = new CreateReqInfo();
			info.Initialize();
			//---
			bdjo = new BDJObject();
			// A new empty BDJObject is filled from the file by BDJOFileIO. Its ID, BDID, name and
			// parent are set later by AddBDJOSequence.
			BDJOFileIO fileIO = new BDJOFileIO();
			apprt = fileIO.ReadBDJOFile(bdjo, filePath);
			if (apprt.IsResultSuccess == true) {
				// 作成対象情報を取得する
				apprt = this.MakeCreateReqInfo(bdjo, out info);
			}
			//---
			return apprt;
		}

		private AuthAppResult MakeCreateReqInfo(BDJObject bdjo, out CreateReqInfo info)
		{
			// The result is always Success; the method only records numbers. For example, entries
			// that reference jars 5 and 7, where 5 is already used, give JarBDIDs [7].
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Success);
			info = new CreateReqInfo();
			info.Initialize();
			//---
			if (bdjo.AppCacheInfo != null && bdjo.AppCacheInfo.Entries != null) {
				foreach (BDJEntry entry in bdjo.AppCacheInfo.Entries) {
					if (entry.EntryType == BDJEntryType.JARFile) {
						// Only IDs not yet used in the project are recorded, so the caller creates
						// just the missing jar, play list and font files. AddJarBDID and
						// AddPlayListBDID ignore duplicates.
						if (m_pmng.IsUsedId(entry.RefToNameValue, NumberingType.JarBDID) == false) {
							info.AddJarBDID(entry.RefToNameValue);	//Jarファイルを新規作成する
						}
					}
				}
			}
			if (bdjo.TableOfAccessiblePlayLists != null && bdjo.TableOfAccessiblePlayLists.AccessiblePlayLists != null) {
				foreach (BDJAccessiblePlayList playList in bdjo.TableOfAccessiblePlayLists.AccessiblePlayLists) {
					// Accessible play lists whose numbers no play list uses yet are recorded for
					// creation. The number is cast to int when it is recorded.
					if (m_pmng.IsUsedId(playList.PlayListFileNameValue, NumberingType.PlayListBDID) == false) {
						info.AddPlayListBDID((int)playList.PlayListFileNameValue);//プレイリストを新規作成する
					}
				}
			}
			if (bdjo.TerminalInfo != null) {
				// A negative default font value means no font is set.
				if (0 <= bdjo.TerminalInfo.DefaultFontFileNameValue) {
					//----
					if (m_pmng.IsUsedId(bdjo.TerminalInfo.DefaultFontFileNameValue, NumberingType.FontFileNameID) == false) {
						//作成が必要なフォントファイル番号かどうか
						info.CreateFontFileNameID = (uint)bdjo.TerminalInfo.DefaultFontFileNameValue;
					}
				}
			}
			//---
			return apprt;
		}

		private AuthAppResult AddBDJOSequence(long id, long bdid, string name, long parentId, string filePath, bool isVirtual, BDJObject bdjo, bool isNewCreate, ref ArrayList addedList)
		{
			// Fills in a parsed BDJ object and stores it together with its applications, names and
			// profiles. An id or bdid of -1 asks for a fresh number, and the object ID comes from
			// the same ApplicationId numbering as its children. With isNewCreate, the object count
			// is checked first, and afterwards the object is attached to its parent and listed in
			// addedList.
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Success);
			//---
			// 新規作成の場合
			if (isNewCreate == true) {
				//----
				if (m_pmng.GetNumberOfBDJObjects() > 1001) {
					//1000超える場合
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfBDJObjectsReachedTheMaximum");
					apprt.Code = AuthAppResultCode.Error;
					return apprt;
				}
			}
			//---
			if (id == -1) {
				id = m_pmng.GetNewId(NumberingType.ApplicationId);
			}
			bdjo.ID = id;
			if (bdid == -1) {
				bdid = m_pmng.GetNewId(NumberingType.BDJObjectBDID);
			}
			bdjo.BDID = bdid;
			// A null or empty name falls back to "BDJO".
			if (name == null || name.Equals(string.Empty) == true) {
				bdjo.Name = "BDJO";
			}
			else {
				bdjo.Name = name;
			}
			bdjo.ParentObjectID = parentId;
			// UpdateFlag is always raised, while IsVirtual follows the caller. Both callers here
			// pass false, because the object matches its source file.
			bdjo.UpdateFlag = true;
			bdjo.IsVirtual = isVirtual;
			// If reading the file information fails, the object keeps whatever path, time and size
			// it had. This is not counted as a failure.
			try {
				// The source file's information is read so that the object records its path, last
				// write time and size.
				FileInfo fileInfo = new FileInfo(filePath);
				bdjo.FilePath = filePath;
				bdjo.LastWriteTime = fileInfo.LastWriteTime;
				bdjo.FileSize = fileInfo.Length;
			}
			catch {
			}
			// Every application, name and profile gets a new database ID and a sequential display
			// name starting at #1. A failed store of a name or profile jumps to the catch, which
			// marks the whole sequence as failed.
			try {
				if (bdjo.ApplicationManagementTable.Applications != null) {
					// Numbering restarts at 1 for each list: applications are counted across the
					// object, and names and profiles within each application. An object with two
					// applications, each holding one name, gives BDJApplication#1 and
					// BDJApplication#2, each with a BDJApplicationName#1 below it.
					int appIdx = 1;
					foreach (BDJApplication app in bdjo.ApplicationManagementTable.Applications) {
						// Each child gets a new ID and points at its parent's new ID, so the
						// parent must be numbered first. Names and profiles are stored before the
						// application that holds them.
						app.ID = m_pmng.GetNewId(NumberingType.ApplicationId);
						app.ParentObjectID = bdjo.ID;
						app.Name = string.Format("BDJApplication#{0}", appIdx);
						appIdx++;
						if (app.ApplicationDescriptor != null) {
							int appNameIdx = 1;
							foreach (BDJApplicationNameInfo appName in app.ApplicationDescriptor.ApplicationNameInfos) {
								appName.ID = m_pmng.GetNewId(NumberingType.ApplicationId);
								appName.ParentObjectID = app.ID;
								appName.Name = string.Format("BDJApplicationName#{0}", appNameIdx);
								appNameIdx++;
								apprt = m_pmng.SetBDJApplicationNameInfo(appName);
								if (apprt.IsResultSuccess == false) {
									throw new Exception();
								}
							}
							int profileIdx = 1;
							foreach (BDJApplicationProfileInfo profile in app.ApplicationDescriptor.ApplicationProfileInfos) {
								profile.ID = m_pmng.GetNewId(NumberingType.ApplicationId);
								profile.ParentObjectID = app.ID;
								profile.Name = string.Format("BDJApplicationProfile#{0}", profileIdx);
								profileIdx++;
								apprt = m_pmng.SetBDJApplicationProfileInfo(profile);
								if (apprt.IsResultSuccess == false) {
									throw new Exception();
								}
							}
						}
						apprt = m_pmng.SetBDJApplication(app);
						if (apprt.IsResultSuccess == false) {
							break;
						}
					}
				}
			}
			catch {
				apprt.Code = AuthAppResultCode.Error;
			}
			if (apprt.IsResultSuccess == true) {
				// The object itself is stored only if all its children were stored. Otherwise the
				// children stored so far stay in the project.
				apprt = m_pmng.SetBDJObject(bdjo);
			}
			//---
			// 新規作成の場合（ツリー追加処理）
			if (isNewCreate == true) {
				if (apprt.IsResultSuccess == true) {
					// The result is reset to Error so that a parent which is not a title, first
					// playback or top menu, or which cannot be found, makes the import fail. This
					// happens even though the object itself was already stored.
					apprt.Code = AuthAppResultCode.Error;
					ObjectType parentObjectType = m_pmng.GetObjectType(parentId);
					if (parentObjectType == ObjectType.Title) {
						Title title = (Title)m_pmng.GetTitle(parentId);
						if (title != null) {
							title.BDJO = bdjo;
							apprt = m_pmng.SetTitle(title);
						}
					}
					else if (parentObjectType == ObjectType.FirstPlayback) {
						FirstPlayback firstPlayback = (FirstPlayback)m_pmng.GetFirstPlayback();
						if (firstPlayback != null) {
							firstPlayback.BDJO = bdjo;
							apprt = m_pmng.SetFirstPlayback(firstPlayback);
						}
					}
					else if (parentObjectType == ObjectType.TopMenu) {
						TopMenu topMenu = (TopMenu)m_pmng.GetTopMenu();
						if (topMenu != null) {
							topMenu.BDJO = bdjo;
							apprt = m_pmng.SetTopMenu(topMenu);
						}
					}
				}
			}
			//---
			if (apprt.IsResultSuccess == true) {
				if (isNewCreate == true) {
					// Only newly created objects are listed, by type and ID.
					ObjectInfo objInfo = new ObjectInfo(ObjectType.BDJObject, bdjo.ID);
					addedList.Add(objInfo);
				}
			}
			//---
			return apprt;
		}

		private AuthAppResult RemoveBDJOSubordinate(BDJObject bdjo)
		{
			// Removes from the project each application of bdjo with its names and profiles, in
			// the order names, profiles, application. The object's own application table is left
			// as it is.
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Success);
			//---
			try {
				// ApplicationManagementTable 以下を削除する
				if (bdjo.ApplicationManagementTable.Applications != null) {
					foreach (BDJApplication app in bdjo.ApplicationManagementTable.Applications) {
						if (app.ApplicationDescriptor != null) {
							// ApplicationDescriptor 以下を削除する
							if (app.ApplicationDescriptor.ApplicationNameInfos != null) {
								foreach (BDJApplicationNameInfo appName in app.ApplicationDescriptor.ApplicationNameInfos) {
									apprt = m_pmng.RemoveBDJApplicationNameInfo(appName);
									if (apprt.IsResultSuccess == false) {
										throw new Exception();
									}
								}
							}
							if (app.ApplicationDescriptor.ApplicationProfileInfos != null) {
								foreach (BDJApplicationProfileInfo profile in app.ApplicationDescriptor.ApplicationProfileInfos) {
									apprt = m_pmng.RemoveBDJApplicationProfileInfo(profile);
									if (apprt.IsResultSuccess == false) {
										throw new Exception();
									}
								}
							}
						}
						apprt = m_pmng.RemoveBDJApplication(app);
						if (apprt.IsResultSuccess == false) {
							// A failed application removal stops the loop with that result, while
							// a failed name or profile removal goes through the catch. Both end as
							// Error.
							break;
						}
					}
				}
			}
			catch {
				apprt.Code = AuthAppResultCode.Error;
			}
			return apprt;
		}

		//BDJオブジェクトを指定したBDJOファイルにエンコードする
		public AuthAppResult EncodeBDJO(IAssetObject iAsset, string filePath)
		{
			// Writes the stored BDJ object for iAsset to filePath. Any failure, including an ID
			// that is not a BDJ object, is logged once with the path.
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Error);
			object obj = m_pmng.GetBDJObject(iAsset.ID);
			if (obj is BDJObject) {
				BDJObject bdjo = (BDJObject)obj;
				BDJOFileIO fileIO = new BDJOFileIO();
				apprt = fileIO.WriteBDJOFile(bdjo, filePath);
				if (apprt.IsResultSuccess == true) {
					bdjo.UpdateFlag = true;
					// After a successful export the file on disk matches the object, so it is no
					// longer virtual.
					bdjo.IsVirtual = false;
					// The recorded path, time and size now describe the written file. If reading
					// them fails, the earlier values are kept and the export still counts as
					// successful.
					try {
						FileInfo fileInfo = new FileInfo(filePath);
						bdjo.FilePath = filePath;
						bdjo.LastWriteTime = fileInfo.LastWriteTime;
						bdjo.FileSize = fileInfo.Length;
					}
					catch {
					}
					apprt = m_pmng.SetBDJObject(bdjo);
				}
			}
			//---
			if (apprt.IsResultSuccess == false) {
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FailedToExportFile", filePath);
			}
			return apprt;
		}
		//
		#endregion

		#region リンク・名称変更のサブルーチン
		//-------------------------------------------------------------
		// ムービーオブジェクトからのリンク接続可否判定
		//-------------------------------------------------------------
		private AuthAppResult IsLinkableUnit_MO(long moID, IAssetObject dstObject, int dstIndex, BranchType branchType, ref bool isLinkable)
		{
			// isLinkable is cleared first, so any case that does not set it reports not linkable
			// with Success. Error comes only when the source movie object, or a play item or mark
			// checked for a Play link, cannot be found. Top menu, titles and movie objects take
			// Call or Jump; play lists, play items and entry marks take Play; folders take
			// SK_Play.
			isLinkable = false;
			MovieObject mo = (MovieObject)m_pmng.GetMovieObject(moID);
			if (mo == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			object dst = null;
			switch (dstObject.ObjectType) {
			// The single top menu is fetched; linking needs it to exist.
			case ObjectType.TopMenu:
				dst = m_pmng.GetTopMenu();
				if (dst != null) {
					if (branchType == BranchType.Call || branchType == BranchType.Jump) {
						isLinkable = true;
					}
				}
				break;
			case ObjectType.Title:
				dst = m_pmng.GetTitle(dstObject.ID);
				if (dst != null) {
					if (branchType == BranchType.Call || branchType == BranchType.Jump) {
						isLinkable = true;
					}
				}
				break;
			case ObjectType.MovieObject:
				// A movie object cannot link to itself. Any other movie object ID is accepted
				// without checking that it exists.
				if (moID != dstObject.ID) {
					if (branchType == BranchType.Call || branchType == BranchType.Jump) {
						isLinkable = true;
					}
				}
				break;
			case ObjectType.PlayList:
				// A play list is accepted for Play without checking that it exists.
				if (branchType == BranchType.Play) {
					isLinkable = true;
				}
				break;
			case ObjectType.PlayItem:
				if (branchType == BranchType.Play) {
					PlayItem playItem = (PlayItem)m_pmng.GetPlayItem(dstObject.ID);
					if (playItem == null) {
						return new AuthAppResult(AuthAppResultCode.Error);
					}
					isLinkable = true;
				}
				break;
			case ObjectType.PlayListMarkData:
				if (branchType == BranchType.Play) {
					QuareTor.Objects.BD.PlayList.PlayListMarkData mark = (QuareTor.Objects.BD.PlayList.PlayListMarkData)m_pmng.GetPLMark(dstObject.ID);
					if (mark == null) {
						return new AuthAppResult(AuthAppResultCode.Error);
					}
					//エントリーマークのみ接続可能
					if (mark.Mark_Type == MarkType.EntryMark) {
						isLinkable = true;
					}
				}
				break;
			case ObjectType.Folder:
				if (branchType == BranchType.SK_Play) {
					int skID = m_pmng.GetSKBIDbyFolderID(dstObject.ID);
					// Only SK IDs 1 through 6 are accepted here; AddLink_SKPlayPL applies the same
					// range, so a folder outside it can be neither offered as linkable nor linked.
					if (1 <= skID && skID <= 6) {
						isLinkable = true;
					}
				}
				break;
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		//-------------------------------------------------------------
		// ボタンからのリンク接続可否判定
		//-------------------------------------------------------------
		private AuthAppResult IsLinkableUnit_Button(long buttonID, long buttonPlayListID, IAssetObject dstObject, long dstPlayListID, int dstIndex, BranchType branchType, ref bool isLinkable)
		{
			// Marks and pages are judged by helpers that set isLinkable themselves. Their results
			// are not returned, so a failed lookup inside them shows as Success with isLinkable
			// false.
			isLinkable = false;
			Button button = (Button)m_pmng.GetAsset(buttonID, ObjectType.IGButton);
			if (button == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			if (dstObject.ObjectType == ObjectType.PlayListMarkData) {
				this.IsLinkableUnit_Button_PLMark(button, buttonPlayListID, dstObject.ID, dstPlayListID, dstIndex, branchType, ref isLinkable);
			}
			else if (dstObject.ObjectType == ObjectType.IGPage) {
				this.IsLinkableUnit_Button_Page(button, buttonPlayListID, dstObject.ID, dstPlayListID, dstIndex, branchType, ref isLinkable);
			}
			else {
				object dst = null;
				switch (dstObject.ObjectType) {
				case ObjectType.TopMenu:
					dst = m_pmng.GetTopMenu();
					if (dst != null && (branchType == BranchType.Call || branchType == BranchType.Jump)) {
						isLinkable = true;
					}
					break;
				case ObjectType.Title:
					dst = m_pmng.GetTitle(dstObject.ID);
					if (dst != null && (branchType == BranchType.Call || branchType == BranchType.Jump)) {
						isLinkable = true;
					}
					break;
				case ObjectType.MovieObject:
					if (branchType == BranchType.Call || branchType == BranchType.Jump) {
						isLinkable = true;
					}
					break;
				case ObjectType.PlayItem:
					//同一プレイリスト内のみリンク可能
					if (buttonPlayListID == dstPlayListID && branchType == BranchType.Link) {
						isLinkable = true;
					}
					break;
				}
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		private AuthAppResult IsLinkableUnit_Button_PLMark(Button button, long buttonPlayListID, long plMarkID, long plMarkPlayListID, int plMarkIdx, BranchType branchType, ref bool isLinkable)
		{
			// Worked cases: same play list with Link and any mark gives linkable. Same play list
			// with JumpChapter and a mark that is not an entry mark gives not linkable. Another
			// play list with Link gives not linkable. Another play list with JumpChapter and an
			// entry mark gives linkable.
			isLinkable = false;
			if (branchType != BranchType.Link && branchType != BranchType.JumpChapter) {
				return new AuthAppResult(AuthAppResultCode.Success);
			}
			QuareTor.Objects.BD.PlayList.PlayListMarkData mark = (QuareTor.Objects.BD.PlayList.PlayListMarkData)m_pmng.GetPLMark(plMarkID);
			if (mark == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			// Within the same play list, a button may link to any mark but may chapter-jump only
			// to an entry mark. Across play lists, only chapter jumps to entry marks are allowed.
			if (buttonPlayListID == plMarkPlayListID) {
				//同一プレイリスト
				if (branchType == BranchType.JumpChapter && mark.Mark_Type != MarkType.EntryMark) {
					return new AuthAppResult(AuthAppResultCode.Success);
				}
				isLinkable = true;
			}
			else {
				//別プレイリストはチャプタジャンプ（エントリーマーク）のみ
				if (branchType == BranchType.JumpChapter) {
					if (mark.Mark_Type != MarkType.EntryMark) {
						return new AuthAppResult(AuthAppResultCode.Success);
					}
				}
				else {
					return new AuthAppResult(AuthAppResultCode.Success);
				}
				isLinkable = true;
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		private AuthAppResult IsLinkableUnit_Button_Page(Button button, long buttonPlayListID, long pageID, long pagePlayItemID, int pageIdx, BranchType branchType, ref bool isLinkable)
		{
			// A page is reachable with SetButtonPage only within the button's display set. The
			// source page is found by walking up from the button to its overlap group, then to its
			// page, then to that page's display set; the destination page is walked up to its
			// display set the same way. Any missing step in either chain gives Error.
			AuthAppResult apprt = null;
			isLinkable = false;
			if (branchType != BranchType.SetButtonPage) {
				return new AuthAppResult(AuthAppResultCode.Success);
			}
			IGPage dstPage = (IGPage)m_pmng.GetAsset(pageID, ObjectType.IGPage);
			if (dstPage == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			ButtonOverlapGroup bog = (ButtonOverlapGroup)m_pmng.GetAsset(button.ParentObjectID, ObjectType.IGButtonOverlapGroup);
			if (bog == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			IGPage srcPage = (IGPage)m_pmng.GetAsset(bog.ParentObjectID, ObjectType.IGPage);
			if (srcPage == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			long srcDisplaySetID = -1;
			long dstDisplaySetID = -1;
			apprt = this.GetDisplaySetIDByPage(srcPage, ref srcDisplaySetID);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			apprt = this.GetDisplaySetIDByPage(dstPage, ref dstDisplaySetID);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			//同一ディスプレイセット内のページのみ
			if (srcDisplaySetID != dstDisplaySetID) {
				return new AuthAppResult(AuthAppResultCode.Success);
			}
			isLinkable = true;
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		private AuthAppResult GetDisplaySetIDByPage(IGPage page, ref long displaySetID)
		{
			// The page's parent must be a display set. displaySetID is written only on success, so
			// it keeps its -1 start value otherwise.
			IGDisplaySet displaySet = (IGDisplaySet)m_pmng.GetAsset(page.ParentObjectID, ObjectType.IGDisplaySet);
			if (displaySet == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			displaySetID = displaySet.ID;
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		//-------------------------------------------------------------
		// ナビコマンドによるリンクの作成・削除
		//-------------------------------------------------------------
		private AuthAppResult AddLink_PlayPL(NaviCmdList naviCmdList, long playListID)
		{
			// An unknown play list gives -1, which the uint cast turns into 4294967295.
			NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)this.GetNaviCmdPlayListID(playListID));
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.AddNaviCmd(NaviCmdType.PlayPL, operand1, null);
		}
		private AuthAppResult RemoveLink_PlayPL(NaviCmdList naviCmdList, long playListID)
		{
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.RemoveLinkToPlayList(this.GetNaviCmdPlayListID(playListID));
		}
		private AuthAppResult AddLink_PlayPLatPI(NaviCmdList naviCmdList, long playItemID, int playItemIdx)
		{
			// The play list number is found through the play item's parent, and playItemIdx
			// becomes the second operand. An unknown play item gives -1 for the play list, cast to
			// uint as in AddLink_PlayPL.
			int playListBDID = this.GetNaviCmdPlayListIDFromPlayItem(playItemID);
			NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)playListBDID);
			NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)playItemIdx);
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.AddNaviCmd(NaviCmdType.PlayPLatPI, operand1, operand2);
		}
		private AuthAppResult RemoveLink_PlayPLatPI(NaviCmdList naviCmdList, long playItemID, int playItemIdx)
		{
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			// Removal is identified by the play item index and the play list number, not by the
			// play item's ID.
			return libNcs.RemoveLink(ObjectType.PlayItem, playItemIdx, this.GetNaviCmdPlayListIDFromPlayItem(playItemID));
		}
		private AuthAppResult AddLink_PlayPLatMK(NaviCmdList naviCmdList, long playListMarkID, int playListMarkIdx)
		{
			// Follows the same pattern as AddLink_PlayPLatPI, using the mark's parent play list
			// and the mark index.
			int playListBDID = this.GetNaviCmdPlayListIDFromPlayListMark(playListMarkID);
			NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)playListBDID);
			NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)playListMarkIdx);
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.AddNaviCmd(NaviCmdType.PlayPLatMK, operand1, operand2);
		}
		private AuthAppResult RemoveLink_PlayPLatMK(NaviCmdList naviCmdList, long playListMarkID, int playListMarkIdx)
		{
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.RemoveLink(ObjectType.PlayListMarkData, playListMarkIdx, this.GetNaviCmdPlayListIDFromPlayListMark(playListMarkID));
		}
		private AuthAppResult AddLink_LinkPI(NaviCmdList naviCmdList, int playItemIdx)
		{
			// Link commands take only the index within the current play list, so no play list
			// number is resolved. A negative index wraps to a large uint value in the cast.
			NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)playItemIdx);
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.AddNaviCmd(NaviCmdType.LinkPI, operand1, null);
		}
		private AuthAppResult AddLink_LinkMK(NaviCmdList naviCmdList, int playListMarkIdx)
		{
			NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)playListMarkIdx);
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.AddNaviCmd(NaviCmdType.LinkMK, operand1, null);
		}
		private AuthAppResult AddLink_SetButtonPage(NaviCmdList naviCmdList, long pageID)
		{
			AuthAppResult apprt = null;
			// The page's own PageID number, not its database ID, goes into the command.
			IGPage page = (IGPage)m_pmng.GetAsset(pageID, ObjectType.IGPage);
			if (page == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			apprt = this.AddSetButtonPage(naviCmdList, false, 0, true, page.PageID);
			return apprt;
		}
		private AuthAppResult AddSetButtonPage(NaviCmdList naviCmdList, bool BtnUpdate, uint ButtonID, bool PageUpdate, uint PageID)
		{
			// Button IDs above 31 and page IDs above 254 fail without adding a command.
			// AddLink_SetButtonPage always passes button ID 0 with its update flag off, so only
			// the page number takes effect.
			if (ButtonID <= 31 && PageID <= 254) {
				NaviCmdOperand operand1 = this.GetSetButtonPageOperand(BtnUpdate, ButtonID);
				// Each operand carries a value and, in its expand info, whether that value is set.
				// With the button flag off, the button value 0 is carried but marked as not set.
				NaviCmdOperand operand2 = this.GetSetButtonPageOperand(PageUpdate, PageID);
				QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
				QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
				libNcs.SetNaviCmdList(naviCmdList);
				return libNcs.AddNaviCmd(NaviCmdType.SetButtonPage, operand1, operand2);
			}
			return new AuthAppResult(AuthAppResultCode.Error);
		}
		/// <summary>
		/// Builds an immediate-value operand whose expand info marks the value as set or not set,
		/// following UpdateFlag.
		/// </summary>
		private NaviCmdOperand GetSetButtonPageOperand(bool UpdateFlag, uint ID)
		{
			SetBtnPageExpandInf expandInf = new SetBtnPageExpandInf();
			if (UpdateFlag == true) {
				expandInf.SetFlg = SetBtnPageExpandInf.SetFlag.Set;
			}
			else {
				expandInf.SetFlg = SetBtnPageExpandInf.SetFlag.NotSet;
			}
			NaviCmdOperand operand = new NaviCmdOperand();
			operand.OperandType = NaviCmdOperandType.ImmediateValue;
			operand.Val = ID;
			operand.SetBtnPageExpandInfo = expandInf;
			return operand;
		}
		private AuthAppResult AddLink_JumpTitle(NaviCmdList naviCmdList, long titleID)
		{
			// For example, if titleID equals the top menu's BDID, it is used as the number
			// unchanged. A title with database ID 42 and BDID 3 yields 3. An unknown ID yields -1,
			// which the check below rejects.
			int titleBDID = 0;
			FirstPlayback firstPlayback = (FirstPlayback)m_pmng.GetFirstPlayback();
			TopMenu topMenu = (TopMenu)m_pmng.GetTopMenu();
			// First playback and top menu are passed in by BDID rather than by database ID, so a
			// value equal to either BDID is used as the title number directly. Any other value is
			// looked up as a title database ID.
			if (titleID == firstPlayback.BDID || titleID == topMenu.BDID) {
				titleBDID = (int)titleID;
			}
			else {
				titleBDID = this.GetNaviCmdTitleID(titleID);
			}
			// A title number is accepted only if it is 0, 65535 or 1 to 100; any other value,
			// including the -1 returned for an unknown title, fails without adding a command.
			// AddLink_CallTitle checks the same set of values.
			if ((1 <= titleBDID && titleBDID <= 100) || titleBDID == 0 || titleBDID == 65535) {
				NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)titleBDID);
				QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
				QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
				libNcs.SetNaviCmdList(naviCmdList);
				return libNcs.AddNaviCmd(NaviCmdType.JumpTitle, operand1, null);
			}
			return new AuthAppResult(AuthAppResultCode.Error);
		}
		private AuthAppResult AddLink_JumpObject(NaviCmdList naviCmdList, long moID)
		{
			// The target's BDID is the operand. An unknown movie object gives -1, which the cast
			// turns into 4294967295, with no range check here.
			NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)this.GetNaviCmdMovieObjectID(moID));
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.AddNaviCmd(NaviCmdType.JumpObject, operand1, null);
		}
		private AuthAppResult RemoveLink_Title(NaviCmdList naviCmdList, long titleID)
		{
			// Resolves the number as AddLink_JumpTitle does but applies no range check. The
			// resolved number, including -1 for an unknown title, goes to RemoveLink with 0 as the
			// second argument.
			int titleBDID = 0;
			FirstPlayback firstPlayback = (FirstPlayback)m_pmng.GetFirstPlayback();
			TopMenu topMenu = (TopMenu)m_pmng.GetTopMenu();
			if (titleID == firstPlayback.BDID || titleID == topMenu.BDID) {
				titleBDID = (int)titleID;
			}
			else {
				titleBDID = this.GetNaviCmdTitleID(titleID);
			}
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.RemoveLink(ObjectType.Title, titleBDID, 0);
		}
		private AuthAppResult AddLink_CallTitle(NaviCmdList naviCmdList, long titleID)
		{
			AuthAppResult apprt = null;
			int titleBDID = 0;
			FirstPlayback firstPlayback = (FirstPlayback)m_pmng.GetFirstPlayback();
			TopMenu topMenu = (TopMenu)m_pmng.GetTopMenu();
			if (titleID == firstPlayback.BDID || titleID == topMenu.BDID) {
				titleBDID = (int)titleID;
			}
			else {
				titleBDID = this.GetNaviCmdTitleID(titleID);
			}
			if ((1 <= titleBDID && titleBDID <= 100) || titleBDID == 0 || titleBDID == 65535) {
				NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)titleBDID);
				QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
				QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
				libNcs.SetNaviCmdList(naviCmdList);
				apprt = libNcs.AddNaviCmd(NaviCmdType.CallTitle, operand1, null);
			}
			else {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			return apprt;
		}
		private AuthAppResult AddLink_CallObject(NaviCmdList naviCmdList, long moID)
		{
			AuthAppResult apprt = null;
			NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)this.GetNaviCmdMovieObjectID(moID));
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			apprt = libNcs.AddNaviCmd(NaviCmdType.CallObject, operand1, null);
			return apprt;
		}
		private AuthAppResult AddLink_SKPlayPL(NaviCmdList naviCmdList, long folderID)
		{
			// Error stays unless the folder maps to an SK number from 1 to 6 and that number has a
			// starting play list. The command then takes the SK number and that play list's BDID.
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Error);
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			int skID = m_pmng.GetSKBIDbyFolderID(folderID);
			if (1 <= skID && skID <= 6) {
				int playListBDID = m_pmng.GetStartSKPlayListBDID(skID);
				if (-1 != playListBDID) {
					apprt = libNcs.AddSK_PlayPL((uint)skID, (uint)playListBDID);
				}
			}
			return apprt;
		}
		private AuthAppResult RemoveLink_MovieObject(NaviCmdList naviCmdList, long moID)
		{
			QuareTor.Library.BD.NaviCmdLib libNc = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			QuareTor.Library.BD.NcLibScenario libNcs = libNc.CreateLib_Scenario();
			libNcs.SetNaviCmdList(naviCmdList);
			return libNcs.RemoveLink(ObjectType.MovieObject, this.GetNaviCmdMovieObjectID(moID), 0);
		}

		//-------------------------------------------------------------
		// 名称変更
		//-------------------------------------------------------------
		private AuthAppResult RenameTitle(IAssetObject objectInfo, string titleName)
		{
			// Each rename method loads the object, sets the new name and stores it. The Set
			// result, including any name error, goes back to RenameObject unchanged, and an
			// unknown ID gives Error.
			Title title = (Title)m_pmng.GetTitle(objectInfo.ID);
			if (title == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			title.Name = titleName;
			return m_pmng.SetTitle(title);
		}
		private AuthAppResult RenameMovieObject(IAssetObject objectInfo, string moName)
		{
			MovieObject mo = (MovieObject)m_pmng.GetMovieObject(objectInfo.ID);
			if (mo == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			mo.Name = moName;
			return m_pmng.SetMovieObject(mo);
		}
		private AuthAppResult RenameBDJObject(IAssetObject objectInfo, string bdjoName)
		{
			BDJObject bdjo = (BDJObject)m_pmng.GetBDJObject(objectInfo.ID);
			if (bdjo == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjo.Name = bdjoName;
			return m_pmng.SetBDJObject(bdjo);
		}
		/// <summary>
		/// BDJ applications, profiles and names are renamed the same way, each through its own Get
		/// and Set calls.
		/// </summary>
		private AuthAppResult RenameBDJApplication(IAssetObject objectInfo, string newName)
		{
			BDJApplication bdjApplication = m_pmng.GetBDJApplication(objectInfo.ID);
			if (bdjApplication == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjApplication.Name = newName;
			return m_pmng.SetBDJApplication(bdjApplication);
		}
		private AuthAppResult RenameBDJProfile(IAssetObject objectInfo, string newName)
		{
			BDJApplicationProfileInfo profile = m_pmng.GetBDJApplicationProfileInfo(objectInfo.ID);
			if (profile == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			profile.Name = newName;
			return m_pmng.SetBDJApplicationProfileInfo(profile);
		}
		private AuthAppResult RenameBDJApplicationName(IAssetObject objectInfo, string newName)
		{
			BDJApplicationNameInfo appName = m_pmng.GetBDJApplicationNameInfo(objectInfo.ID);
			if (appName == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			appName.Name = newName;
			return m_pmng.SetBDJApplicationNameInfo(appName);
		}

		//-------------------------------------------------------------
		// ナビコマンドで使用する番号の取得
		//-------------------------------------------------------------
		private int GetNaviCmdPlayListID(long ID)
		{
			// m_playList caches the last play list looked up, so repeated calls with the same ID
			// do not query the project again. RemoveScenarioPlayList also sets this cache.
			if (m_playList == null || m_playList.ID != ID) {
				m_playList = (PlayList)m_pmng.GetPlayList(ID);
				// A failed lookup leaves m_playList null, so the next call looks up again; this
				// call returns -1.
				if (m_playList == null) {
					return -1;
				}
			}
			return m_playList.BDID;
		}
		private int GetNaviCmdTitleID(long ID)
		{
			// Maps a title's database ID to its BDID, or to -1 when no title has that ID.
			Title title = (Title)m_pmng.GetTitle(ID);
			if (title == null) {
				return -1;
			}
			return title.BDID;
		}
		/// <summary>
		/// Maps a movie object's database ID to its BDID, or to -1 when no movie object has that
		/// ID.
		/// </summary>
		private int GetNaviCmdMovieObjectID(long ID)
		{
			MovieObject mo = (MovieObject)m_pmng.GetMovieObject(ID);
			if (mo == null) {
				return -1;
			}
			return mo.BDID;
		}
		private int GetNaviCmdPlayListIDFromPlayItem(long playItemID)
		{
			// The play item's parent is its play list, whose BDID comes from GetNaviCmdPlayListID
			// and may be served from the cache.
			PlayItem playItem = (PlayItem)m_pmng.GetPlayItem(playItemID);
			if (playItem == null) {
				return -1;
			}
			return this.GetNaviCmdPlayListID(playItem.ParentObjectID);
		}
		private long GetPlayListIDFromPlayItem(long playItemID)
		{
			// Returns the play list's database ID rather than its BDID, or -1 for an unknown play
			// item.
			PlayItem playItem = (PlayItem)m_pmng.GetPlayItem(playItemID);
			if (playItem == null) {
				return -1;
			}
			return playItem.ParentObjectID;
		}
		private int GetNaviCmdPlayListIDFromPlayListMark(long playListMarkID)
		{
			// Resolves the mark's parent play list to its BDID through the same cache, or returns
			// -1 for an unknown mark.
			QuareTor.Objects.BD.PlayList.PlayListMarkData mark = (QuareTor.Objects.BD.PlayList.PlayListMarkData)m_pmng.GetPLMark(playListMarkID);
			if (mark == null) {
				return -1;
			}
			return this.GetNaviCmdPlayListID(mark.ParentObjectID);
		}
		private long GetPlayListIDFromPlayListMark(long playListMarkID)
		{
			QuareTor.Objects.BD.PlayList.PlayListMarkData mark = (QuareTor.Objects.BD.PlayList.PlayListMarkData)m_pmng.GetPLMark(playListMarkID);
			if (mark == null) {
				return -1;
			}
			return mark.ParentObjectID;
		}
		private bool IsRemovableTitle(long titleID)
		{
			bool isRemovable = true;
			return isRemovable;
		}
		/// <summary>
		/// This always reports true, so RemoveChildObjectInTitle always attempts to remove a
		/// title's BDJO.
		/// </summary>
		private bool IsRemovableBDJO(long bdjoID)
		{
			return true;
		}
		#endregion

		#region オブジェクト削除・貼りつけ
		//---------------------------------------
		//オペレイトの削除
		//---------------------------------------
		/*++
		--*/
		public QuareTor.Common.Error.AuthAppResult RemoveScenarioObjects (ArrayList objectInfoList, ref ArrayList removedObjectInfoLists, ref ArrayList updateBDJOIDList, ref ArrayList updateObjectInfoList)
		{
			// Deletes a selection in four passes. First, movie objects and BDJ applications,
			// profiles and names are removed at once, while titles and BDJ objects are only
			// collected. Second, each title is removed with its movie object or BDJO. Third, the
			// remaining BDJ objects are removed. Fourth, UpdateBDID closes up the numbers. The
			// result starts as Error and becomes Success only at the end.
			QuareTor.Common.Error.AuthAppResult apprt = new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error);
			//
			Hashtable removeTitles = new Hashtable();
			// Keyed by database ID, so a BDJO selected together with its title is removed once,
			// through the title.
			Hashtable removeBDJOs = new Hashtable();
			// Movie objects removed so far, keyed by ID, kept so that renumbering knows which
			// BDIDs were freed.
			Hashtable removeMOs = new Hashtable();
			foreach (IAssetObject objectInfo in objectInfoList) {
				// Reset for each entry. The BDJ sub-asset removals set it to the owning BDJO's ID
				// when they newly flagged that BDJO, and each such ID is reported once in
				// updateBDJOIDList.
				long relationalBDJOID = -1;
				switch (objectInfo.ObjectType) {
				// First playback and top menu are never deleted. They are logged as information
				// and otherwise ignored.
				case ObjectType.FirstPlayback:
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "TheFirstPlaybackCannotBeDeleted");
					break;
				case ObjectType.TopMenu:
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "TheTopMenuCannotBeDeleted");
					break;
				case ObjectType.Title:
					// A title listed twice in the selection is collected once, and unknown title
					// IDs are skipped without a log entry.
					if (removeTitles.ContainsKey(objectInfo.ID) == false) {
						object title = m_pmng.GetTitle(objectInfo.ID);
						if (title != null) {
							removeTitles.Add(objectInfo.ID, title);
						}
					}
					break;
				case ObjectType.MovieObject:
					QuareTor.Objects.BD.MovieObject mo = m_pmng.GetMovieObject(objectInfo.ID) as QuareTor.Objects.BD.MovieObject;
					if (this.RemoveMovieObject(objectInfo.ID).IsResultSuccess == true) {
						removedObjectInfoLists.Add(new ObjectInfo(objectInfo.ObjectType, objectInfo.ID));
						// mo is read before the remove call, because after removal the lookup by
						// ID would no longer find it. Its BDID is needed later for renumbering.
						removeMOs.Add(mo.ID, mo);
					}
					break;
				case ObjectType.BDJObject:
					if (removeBDJOs.ContainsKey(objectInfo.ID) == false) {
						object bdjo = m_pmng.GetBDJObject(objectInfo.ID);
						if (bdjo != null) {
							removeBDJOs.Add(objectInfo.ID, bdjo);
						}
					}
					break;
				case ObjectType.BDJApplication:
					//--------------------------------
					if (this.RemoveBDJApplication(objectInfo.ID, ref relationalBDJOID).IsResultSuccess == true) {
						removedObjectInfoLists.Add(new ObjectInfo(objectInfo.ObjectType, objectInfo.ID));
					}
					break;
				case ObjectType.BDJProfile:
					//--------------------------------
					if (this.RemoveBDJApplicationProfileInfo(objectInfo.ID, ref relationalBDJOID).IsResultSuccess == true) {
						removedObjectInfoLists.Add(new ObjectInfo(objectInfo.ObjectType, objectInfo.ID));
					}
					break;
				case ObjectType.BDJApplicationName:
					//--------------------------------
					if (this.RemoveBDJApplicationNameInfo(objectInfo.ID, ref relationalBDJOID).IsResultSuccess == true) {
						removedObjectInfoLists.Add(new ObjectInfo(objectInfo.ObjectType, objectInfo.ID));
					}
					break;
				}
				//BDJ情報整合性保持リストを生成
				if (!relationalBDJOID.Equals(-1) && !updateBDJOIDList.Contains(relationalBDJOID)) {
					updateBDJOIDList.Add(relationalBDJOID);
				}
			}
			//--------------------------------
			if (removedObjectInfoLists.Count == 0 && removeTitles.Count == 0 && removeBDJOs.Count == 0) {
				// The whole call fails only if nothing at all was selected for removal. Skipped
				// first playback and top menu entries add nothing to any list.
				return (new AuthAppResult(AuthAppResultCode.Error));
			}
			//--------------------------------
			foreach (Title title in removeTitles.Values) {
				ArrayList chainRemoveds = new ArrayList();
				// The result of removing the children is ignored. The title is removed even if its
				// movie object or BDJO could not be.
				this.RemoveChildObjectInTitle(title, ref chainRemoveds);
				foreach (IAssetObject objInfo in chainRemoveds) {
					// A BDJO removed through its title is taken off removeBDJOs so the third pass
					// does not try it again, and it is not added to removedObjectInfoLists here.
					if (objInfo.ObjectType == ObjectType.BDJObject) {
						removeBDJOs.Remove(objInfo.ID);
						continue;
					}
					removedObjectInfoLists.Add(new ObjectInfo(objInfo.ObjectType, objInfo.ID));
					if (title.MO != null) {
						removeMOs.Add(title.MO.ID, title.MO);
					}
				}
				if (this.RemoveTitleProc(title).IsResultSuccess == true) {
					ObjectInfo objInfoTitle = new ObjectInfo(title.ObjectType, title.ID);
					// When the title still references a BDJO, the title's entry carries that
					// BDJO's ID in an UpdateRelatedBDJO parameter.
					if (title.BDJO != null) {
						BCEventParams objInfoTitleParam = new BCEventParams(BCEventReason.Changed, "UpdateRelatedBDJO");		//該当のみ更新
						objInfoTitleParam.Param = title.BDJO.ID;
						objInfoTitle.Param = objInfoTitleParam;
					}
					removedObjectInfoLists.Add(objInfoTitle);
				}
				else {
					//--------------------------------
					//タイトル削除失敗
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ApplicationError");
					// A failure here returns the Error result created at the start. Titles already
					// removed in earlier iterations stay removed, and UpdateBDID is not run for
					// them.
					return apprt;
				}
			}
			//--------------------------------
			foreach (BDJObject bdjo in removeBDJOs.Values) {
				// BDJ objects selected without their title are removed here. The first failure
				// stops the whole call.
				if (this.RemoveBDJObject(bdjo.ID).IsResultSuccess == true) {
					removedObjectInfoLists.Add(new ObjectInfo(bdjo.ObjectType, bdjo.ID));
				}
				else {
					//--------------------------------
					//BDJOオブジェクト削除失敗
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ApplicationError");
					return apprt;
				}
			}
			//--------------------------------
			//タイトル・ムービーオブジェクトをそれぞれ削除することにより発生したタイトル番号・ムービーオブジェクト番号の
			//変更をするケース
			this.UpdateBDID(removeTitles, removeMOs, ref updateObjectInfoList);
			//---
			apprt.Code = AuthAppResultCode.Success;
			//---
			return apprt;
		}
		//タイトル・ムービーオブジェクトをそれぞれ削除することにより発生したタイトル番号・ムービーオブジェクト番号の
		//変更をするケース
		private bool UpdateBDID(Hashtable removeTitles, Hashtable removeMOs, ref ArrayList updateObjectInfoList)
		{
			// 通番の場合のみ更新する可能性がある
			QuareTor.Objects.SystemInfo systemInfo = m_pmng.GetSystemInfo();
			// Renumbering and adjusting navigation commands happen only under continual numbering.
			// Under any other numbering type, gaps left by a delete are kept as they are.
			if (systemInfo.NumberingType != QuareTor.Objects.SystemInfo.NumberingIDType.FillEmptyID) {
				return true;
			}
			//---
			SortedList titleBDIDConvertTable = new SortedList();
			// Titles are renumbered before movie objects. Each call fills its own table from old
			// BDID to new BDID and adds the renumbered objects to updateObjectInfoList.
			this.UpdateTitleBDID(removeTitles, ref titleBDIDConvertTable, ref updateObjectInfoList);
			//---
			SortedList moBDIDConvertTable = new SortedList();
			this.UpdateMovieObjectBDID(removeMOs, ref moBDIDConvertTable, ref updateObjectInfoList);

			// The removed BDIDs are gathered after UpdateTitleBDID and UpdateMovieObjectBDID have
			// run. Those calls renumber only objects still in the project, so the removed objects
			// keep the BDIDs they had before deletion.
			ArrayList removeTitleBDIDs = new ArrayList();
			//---
			foreach (Title title in removeTitles.Values) {
				removeTitleBDIDs.Add(title.BDID);
			}
			ArrayList removeMOfBDIDs = new ArrayList();
			//---
			foreach (MovieObject mo in removeMOs.Values) {
				removeMOfBDIDs.Add(mo.BDID);
			}

			QuareTor.Library.BD.NaviCmdLib libNaviCmdLib = new QuareTor.Library.BD.NaviCmdLib(m_pmng);
			// Both adjustments receive the lists returned by GetNaviCmdListAll together with the
			// removed numbers and a convert table. Each reports the lists it changed and whether
			// it adjusted anything.
			ArrayList allNaviCmd = m_pmng.GetNaviCmdListAll();
			ArrayList modifiedNaviCmdLists1 = new ArrayList();
			// タイトルBDIDの番号を調整する
			bool isAdjusted1 = false;
			// Both adjustments work on the same allNaviCmd list, passed by ref. The title pass
			// runs first, then the movie object pass. Lists changed by both passes are written
			// only once, through naviCmdListDic.
			libNaviCmdLib.AdjustNaviCmdByChangeTitleBDID(removeTitleBDIDs, titleBDIDConvertTable, ref allNaviCmd, ref modifiedNaviCmdLists1, ref isAdjusted1);

			ArrayList modifiedNaviCmdLists2 = new ArrayList();
			// ムービーオブジェクトBDIDの番号を調整する
			bool isAdjusted2 = false;
			libNaviCmdLib.AdjustNaviCmdByChangeMovieObjectBDID(removeMOfBDIDs, moBDIDConvertTable, ref allNaviCmd, ref modifiedNaviCmdLists2, ref isAdjusted2);
			// NaviCmdの書き込み
			Hashtable naviCmdListDic = new Hashtable();
			foreach (NaviCmdList naviCmdList in modifiedNaviCmdLists1) {
				if (naviCmdListDic.ContainsKey(naviCmdList.ID) == false) {
					naviCmdListDic.Add(naviCmdList.ID, naviCmdList);
				}
			}
			foreach (NaviCmdList naviCmdList in modifiedNaviCmdLists2) {
				if (naviCmdListDic.ContainsKey(naviCmdList.ID) == false) {
					naviCmdListDic.Add(naviCmdList.ID, naviCmdList);
				}
			}
			foreach (NaviCmdList naviCmdList in naviCmdListDic.Values) {
				// The store result is not checked. Each stored list is still reported to the
				// caller as an updated object.
				m_pmng.SetNaviCmdList(naviCmdList);
				ObjectType objType = ObjectType.MovieObject;
				// Each changed command list is reported by the ID of its owner. The owner is a
				// button when the list is a button segment; otherwise it is a movie object.
				if (naviCmdList.MovieOrButton == MovieOrButton.ButtonObject) {
					objType = ObjectType.IGButton;
				}
				ObjectInfo objInfo = new ObjectInfo(objType, naviCmdList.ParentObjectID);
				updateObjectInfoList.Add(objInfo);
			}
			// 調整メッセージの出力
			if (isAdjusted1 == true || isAdjusted2 == true) {
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "NaviCmdIsAdjusted");
			}
			//---
			titleBDIDConvertTable.Clear();
			moBDIDConvertTable.Clear();
			removeTitleBDIDs.Clear();
			removeMOfBDIDs.Clear();
			modifiedNaviCmdLists1.Clear();
			modifiedNaviCmdLists2.Clear();
			naviCmdListDic.Clear();
			return true;
		}
		//タイトルの削除により発生したタイトル番号の変更を更新する
		private bool UpdateTitleBDID(Hashtable removeTitles, ref SortedList titleBDIDConvertTable, ref ArrayList updateObjectInfoList)
		{
			//---
			if (removeTitles.Count == 0) {
				// With no title removed nothing is renumbered, even if the existing numbers have
				// gaps.
				return true;
			}
			ArrayList allTitles = m_pmng.GetTitleAll();
			// The list starts with every current BDID and drops each new number as it is assigned.
			// What is left is the set of old numbers no longer in use. With old BDIDs 1, 3, 4, the
			// new numbers 1, 2, 3 are removed and 4 is returned to the numbering pool.
			ArrayList emptyBDIDs = new ArrayList();		//削除によって発生した空きBDIDリスト
			// The sorted list orders titles by their old BDID, which fixes the renumbering order.
			// BDIDs must be distinct, since SortedList.Add throws on a duplicate key.
			SortedList bdidSortedList = new SortedList();
			foreach (Title title in allTitles) {
				bdidSortedList.Add(title.BDID, title);
				emptyBDIDs.Add(title.BDID);
			}
			//TitleのBDIDの付け直し
			int newBDID = 1;
			// The titles are renumbered densely from 1 in their old BDID order. For example, BDIDs
			// 1, 3, 4 after a delete become 1, 2, 3, and the convert table gets 3→2 and 4→3.
			foreach (Title title in bdidSortedList.Values) {
				if (title.BDID.Equals(newBDID) == false) {
					titleBDIDConvertTable.Add(title.BDID, newBDID);
					title.BDID = newBDID;
				}
				emptyBDIDs.Remove(newBDID);	//削除によって発生した空きBDID
				newBDID++;
			}
			// 元スクリプトデータベースを更新する
			foreach (int key in titleBDIDConvertTable.Keys) {
				// The sorted list is still keyed by old BDID, so key finds the renumbered title.
				// The project manager then records the new BDID under the title's ID, and the
				// change is logged with the old and new numbers padded to five digits.
				Title title = bdidSortedList[key] as Title;
				if (title != null) {
					m_pmng.UpdateTitleBDID(title.BDID, title.ID);
					//--------------------------------
					//Titleの付け直し情報をシートに出力
					LogCtrl.OutPutByKey(LogWindowType.Result,  LogType.Info, "ChangeTitleBDIDInfo", title.Name, key.ToString("00000"), title.BDID.ToString("00000"));
				}
			}
			//---
			// 開放できるBDIDを開放する
			foreach (int bdid in emptyBDIDs) {
				m_pmng.ReturnUsedBdId(NumberingType.TitleBDID, bdid);
			}
			//---
			foreach (int bdid in titleBDIDConvertTable.Keys) {
				Title title = bdidSortedList[bdid] as Title;
				if (title != null) {
					ObjectInfo xInfo = new ObjectInfo(ObjectType.Title, title.ID);
					// Each renumbered title is reported with an UpdateBDID parameter, so the
					// caller knows that its number changed.
					BCEventParams evpr = new BCEventParams(BCEventReason.Changed, "UpdateBDID");
					xInfo.Param = evpr;
					updateObjectInfoList.Add(xInfo);
				}
			}
			//---------------------------------------
			// AACS情報
			// ファイルデータベースを更新する
			//---------------------------------------
			bool isNeedChange = false;
			// Each AACS title entry's number is looked up among the old BDIDs and replaced with
			// that title's current BDID. Any match sets isNeedChange, even one whose number did
			// not change. Entries with no matching title are left as they are.
			AACSInfoAsset aacsInfoAsset = m_pmng.GetAACSInfo();
			foreach (CPSUnitInfoAsset cpsUnit in aacsInfoAsset.CPSUnitInfoAssetList) {
				foreach (TitleInfo titleInfo in cpsUnit.TitleInfoList) {
					// 更新を行う
					Title title = bdidSortedList[titleInfo.TitleBDID] as Title;
					if (title != null) {
						titleInfo.TitleBDID = title.BDID;
						isNeedChange = true;
					}
				}
			}
			if (isNeedChange == true) {
				m_pmng.SetAACSInfo(aacsInfoAsset);
			}
			allTitles.Clear();
			emptyBDIDs.Clear();
			bdidSortedList.Clear();
			return true;
		}
		//ムービーオブジェクトの削除により発生したムービーオブジェクト番号の変更を更新する
		private bool UpdateMovieObjectBDID(Hashtable removeMOs, ref SortedList moBDIDConvertTable, ref ArrayList updateObjectInfoList)
		{
			//---
			if (removeMOs.Count == 0) {
				return true;
			}
			// Uses the same procedure as UpdateTitleBDID, except that movie object numbers start
			// at 0 and there is no AACS step. For example, BDIDs 0, 2 and 5 become 0, 1 and 2, the
			// table gets 2→1 and 5→2, and 5 is returned to the pool.
			ArrayList allMOs = m_pmng.GetMovieObjectAll();
			ArrayList emptyBDIDs = new ArrayList();		//削除によって発生した空きBDIDリスト
			SortedList bdidSortedList = new SortedList();
			foreach (MovieObject mo in allMOs) {
				bdidSortedList.Add(mo.BDID, mo);
				emptyBDIDs.Add(mo.BDID);
			}
			//MOのBDIDの付け直し
			int newBDID = 0;
			foreach (MovieObject mo in bdidSortedList.Values) {
				if (mo.BDID.Equals(newBDID) == false) {
					moBDIDConvertTable.Add(mo.BDID, newBDID);
					mo.BDID = newBDID;
				}
				emptyBDIDs.Remove(newBDID);	//削除によって発生した空きBDID
				newBDID++;
			}
			// 元スクリプトデータベースを更新する
			foreach (int key in moBDIDConvertTable.Keys) {
				MovieObject mo = bdidSortedList[key] as MovieObject;
				if (mo != null) {
					m_pmng.UpdateMovieObjectBDID(mo.BDID, mo.ID);
					//--------------------------------
					//moの付け直し情報をシートに出力
					LogCtrl.OutPutByKey(LogWindowType.Result,  LogType.Info, "ChangeMovieObjectBDIDInfo", mo.Name, key.ToString("00000"), mo.BDID.ToString("00000"));
				}
			}
			//---
			// 開放できるBDIDを開放する
			foreach (int bdid in emptyBDIDs) {
				m_pmng.ReturnUsedBdId(NumberingType.MovieObjectBDID, bdid);
			}
			//---
			foreach (int bdid in moBDIDConvertTable.Keys) {
				MovieObject mo = bdidSortedList[bdid] as MovieObject;
				if (mo != null) {
					ObjectInfo xInfo = new ObjectInfo(ObjectType.MovieObject, mo.ID);
					BCEventParams evpr = new BCEventParams(BCEventReason.Changed, "UpdateBDID");
					xInfo.Param = evpr;
					updateObjectInfoList.Add(xInfo);
				}
			}
			allMOs.Clear();
			emptyBDIDs.Clear();
			bdidSortedList.Clear();
			return true;
		}

		/// <summary>
		/// BDJOオブジェクトのIsVirtualフラグ設定
		/// </summary>
		/// <param name="assetObject"></param>
		/// <param name="virtualFlag"></param>
		/// <param name="changeFlag"></param>
		/// <returns></returns>
		public bool SetVirtualFlagBDJAsset(object assetObject, bool virtualFlag, ref bool changeFlag)
		{
			// Applies to BDJ objects directly and, through the BDJO above them, to their
			// applications, profiles and names. Any other type returns true with changeFlag false.
			// false is returned only when setting the flag failed.
			changeFlag = false;
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Success);
			IAssetObject iAsset = (IAssetObject)assetObject;
			long bdjoID = 0;
			//---
			if (iAsset.ObjectType == ObjectType.BDJObject
			 || iAsset.ObjectType == ObjectType.BDJApplication
			 || iAsset.ObjectType == ObjectType.BDJProfile
			 || iAsset.ObjectType == ObjectType.BDJApplicationName) {
				if (iAsset.ObjectType != ObjectType.BDJObject) {
					// GetParentObjectIDReflexive finds the BDJO above the asset and writes its ID
					// into bdjoID.
					if (m_pmng.GetParentObjectIDReflexive(iAsset.ID, ObjectType.BDJObject, out bdjoID) == false) {
						return true;
					}
				}
				else {
					bdjoID = iAsset.ID;
				}
				// If the flag already matches, no change is made. An asset with no BDJO above it
				// is also left unchanged, and both cases return true.
				if (m_pmng.IsVirtualAsset(bdjoID) == virtualFlag) {
					return true;
				}
				apprt = m_pmng.SetVirtualFlagByAssetID(bdjoID, virtualFlag);
				if (apprt.IsResultSuccess == false) {
					return false;
				}
				// changeFlag becomes true only here, after the flag was actually changed.
				changeFlag = true;
			}
			return true;
		}
		//---------------------------------------
		//オペレイトの貼り付け
		//---------------------------------------
		//
		//taitle
		public QuareTor.Common.Error.AuthAppResult PasteTitle(QuareTor.Common.Interface.IAssetObject parentInfo, QuareTor.Objects.BD.Title title) 
		{
			// Pastes a copied title under the title folder. The checks run in order: folder, a
			// title with neither movie object nor BDJO, title limit, movie object limit. The movie
			// object limit applies even to a title without a movie object. Only BDIDs are
			// renumbered; IDs are stored as given.
			QuareTor.Common.Error.AuthAppResult apprt = null;
			//--------------------------------
			//①親がタイトルフォルダ以外で貼りつけ
			//--------------------------------
			if (parentInfo.ID != -3L) {
				LogCtrl.OutPutByKey(LogWindowType.Result,  LogType.Error, "TheObjectCannotDoAPasteAtThisPosition");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//--------------------------------
			//②貼り付けて使えないオブジェクトを貼り付けた場合
			//--------------------------------
			if (parentInfo.ID == -3L && title.MO == null && title.BDJO == null) {
				LogCtrl.OutPutByKey(LogWindowType.Result,  LogType.Error, "TheObjectCannotDoAPasteAtThisPosition");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//--------------------------------
			//③貼り付け可能オブジェクト数が足りない場合
			//--------------------------------
			if (m_pmng.GetNumberOfTitles() == 999) {
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfTitlesReachedTheMaximum");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			if (m_pmng.GetNumberOfMovieObjects() == 1001) {
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfMovieObjectsReachedTheMaximum");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//--------------------------------
			//BD-ROMディスクに保存される番号を新規に採番し直す
			//--------------------------------
			title.BDID = (int)m_pmng.GetNewId(NumberingType.TitleBDID);	//Title番号
			if (title.MO != null) {
				// The movie object also gets a fresh BDID, and it is stored before the title that
				// references it.
				title.MO.BDID = (int)m_pmng.GetNewId(NumberingType.MovieObjectBDID);		//MO番号
			}
			//--------------------------------
			if (title.MO != null) {
				apprt = m_pmng.SetMovieObject(title.MO);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			// A BDJO held by the title is not stored by this method.
			apprt = m_pmng.SetTitle(title);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			return apprt;
		}
		//movieObject
		public QuareTor.Common.Error.AuthAppResult PasteMovieObject(QuareTor.Common.Interface.IAssetObject parentInfo, QuareTor.Objects.BD.MovieObject mo)
		{
			// Pastes a movie object into the title folder with a fresh BDID. Its other fields are
			// stored as given.
			QuareTor.Common.Error.AuthAppResult apprt = null;
			//--------------------------------
			//①親がタイトルフォルダ以外で貼りつけ
			//--------------------------------
			if (parentInfo.ID != -3L) {
				LogCtrl.OutPutByKey(LogWindowType.Result,  LogType.Error, "TheObjectCannotDoAPasteAtThisPosition");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//--------------------------------
			//②貼り付け可能オブジェクト数が足りない場合
			//--------------------------------
			if (m_pmng.GetNumberOfMovieObjects() == 1001) {
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfMovieObjectsReachedTheMaximum");
				return (new QuareTor.Common.Error.AuthAppResult(AuthAppResultCode.Error));
			}
			//--------------------------------
			//BD-ROMディスクに保存される番号を新規に採番し直す
			//--------------------------------
			mo.BDID = (int)m_pmng.GetNewId(NumberingType.MovieObjectBDID);
			//--------------------------------
			apprt = m_pmng.SetMovieObject(mo);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			return apprt;
		}
		//naviCmd
		//naviCmdList
		public QuareTor.Common.Error.AuthAppResult PasteNaviCmd(QuareTor.Common.Interface.IAssetObject parentObjectInfo, QuareTor.Objects.BD.NaviCmdList naviCmd)
		{
			// Stores the pasted command list as it is, with no checks and no renumbering.
			QuareTor.Common.Error.AuthAppResult apprt = m_pmng.SetNaviCmdList(naviCmd);
			return apprt;
		}
		//bdjo
		public QuareTor.Common.Error.AuthAppResult AddBDJObject(long parentObjectID, ref long assignedID)
		{
			//---
			if (m_pmng.GetNumberOfBDJObjects() > 1001) {
				//1000超える場合
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfBDJObjectsReachedTheMaximum");
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			AuthAppResult apprt;
			// The new object is flagged and virtual, and it is stored before the parent is
			// resolved. A parent that is not a title, first playback or top menu then gives Error
			// with the object already stored.
			BDJObject bdjo = (BDJObject)m_pmng.NewBDJObject();
			if (bdjo == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjo.ParentObjectID = parentObjectID;
			bdjo.UpdateFlag = true;	//変更フラグ
			bdjo.IsVirtual = true;
			apprt = m_pmng.SetBDJObject(bdjo);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			ObjectType parentType = m_pmng.GetObjectType(parentObjectID);
			if (parentType == ObjectType.Title) {
				Title title = (Title)m_pmng.GetTitle(parentObjectID);
				if (title == null) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				title.BDJO = bdjo;
				apprt = m_pmng.SetTitle(title);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			else if (parentType == ObjectType.FirstPlayback) {
				FirstPlayback firstPlayback = (FirstPlayback)m_pmng.GetFirstPlayback();
				if (firstPlayback == null) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				firstPlayback.BDJO = bdjo;
				apprt = m_pmng.SetFirstPlayback(firstPlayback);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			else if (parentType == ObjectType.TopMenu) {
				TopMenu topMenu = (TopMenu)m_pmng.GetTopMenu();
				if (topMenu == null) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				topMenu.BDJO = bdjo;
				apprt = m_pmng.SetTopMenu(topMenu);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			else {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			//---
			apprt = m_pmng.AddBDFile(BDROM_FILETYPE.BDJO, bdjo.GetBDJOFileName() + ".bdjo");
			// The .bdjo file is registered only once the parent holds the object, and assignedID
			// is written only on full success.
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			assignedID = bdjo.ID;
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		public AuthAppResult AddBDJApplication(long parentBDJOID, ref long assignedID, ref long updateBDJOID)
		{
			AuthAppResult apprt;
			// The application is stored before its BDJO is fetched, so an unknown BDJO gives Error
			// with the application already stored.
			BDJApplication bdjApplication = (BDJApplication)m_pmng.NewBDJApplication();
			if (bdjApplication == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjApplication.ParentObjectID = parentBDJOID;
			apprt = m_pmng.SetBDJApplication(bdjApplication);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJObject bdjObject = (BDJObject)m_pmng.GetBDJObject(parentBDJOID);
			if (bdjObject == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjObject.ApplicationManagementTable.AddBDJApplication(bdjApplication);
			//---
			if (bdjObject.IsVirtual == false || bdjObject.UpdateFlag == false) {
				// updateBDJOID is written only when the BDJO was not already both virtual and
				// flagged, so it names a BDJO that became dirty through this call. Otherwise it
				// keeps the caller's value.
				updateBDJOID = bdjObject.ID;
			}
			bdjObject.IsVirtual = true;
			bdjObject.UpdateFlag = true;
			apprt = m_pmng.SetBDJObject(bdjObject);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			assignedID = bdjApplication.ID;
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		public AuthAppResult AddBDJApplicationProfileInfo(long parentBDJApplicationID, ref long assignedID, ref long updateBDJOID)
		{
			AuthAppResult apprt;
			// The profile is stored, added to its application's descriptor, and the application is
			// stored again; then the BDJO above the application is flagged. Unlike
			// AddBDJApplication, the BDJO is stored only when its flags actually change.
			BDJApplicationProfileInfo applicationProfileInfo = (BDJApplicationProfileInfo)m_pmng.NewBDJApplicationProfileInfo();
			if (applicationProfileInfo == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			applicationProfileInfo.ParentObjectID = parentBDJApplicationID;
			apprt = m_pmng.SetBDJApplicationProfileInfo(applicationProfileInfo);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJApplication bdjApplication = (BDJApplication)m_pmng.GetBDJApplication(parentBDJApplicationID);
			if (bdjApplication == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjApplication.ApplicationDescriptor.AddApplicationProfileInfo(applicationProfileInfo);
			apprt = m_pmng.SetBDJApplication(bdjApplication);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJObject bdjo = (BDJObject)m_pmng.GetBDJObject(bdjApplication.ParentObjectID);
			//---
			if (bdjo.IsVirtual == false || bdjo.UpdateFlag == false) {
				updateBDJOID = bdjo.ID;
				bdjo.IsVirtual = true;
				bdjo.UpdateFlag = true;
				apprt = m_pmng.SetBDJObject(bdjo);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			assignedID = applicationProfileInfo.ID;
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		public AuthAppResult AddBDJApplicationNameInfo(long parentBDJApplicationID, ref long assignedID, ref long updateBDJOID)
		{
			AuthAppResult apprt;
			// Follows the same sequence as AddBDJApplicationProfileInfo, for a name entry.
			BDJApplicationNameInfo applicationNameInfo = (BDJApplicationNameInfo)m_pmng.NewBDJApplicationNameInfo();
			if (applicationNameInfo == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			applicationNameInfo.ParentObjectID = parentBDJApplicationID;
			apprt = m_pmng.SetBDJApplicationNameInfo(applicationNameInfo);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJApplication bdjApplication = (BDJApplication)m_pmng.GetBDJApplication(parentBDJApplicationID);
			if (bdjApplication == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjApplication.ApplicationDescriptor.AddApplicationNameInfo(applicationNameInfo);
			apprt = m_pmng.SetBDJApplication(bdjApplication);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJObject bdjo = (BDJObject)m_pmng.GetBDJObject(bdjApplication.ParentObjectID);
			//---
			if (bdjo.IsVirtual == false || bdjo.UpdateFlag == false) {
				updateBDJOID = bdjo.ID;
				bdjo.IsVirtual = true;
				bdjo.UpdateFlag = true;
				apprt = m_pmng.SetBDJObject(bdjo);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			assignedID = applicationNameInfo.ID;
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		public AuthAppResult RemoveBDJObject(long bdjoID)
		{
			AuthAppResult apprt;
			// The parent's reference is cleared and the parent stored before anything is removed.
			// A BDJO whose parent is not a title, first playback or top menu, or whose parent
			// cannot be stored, is not removed and gives Error.
			BDJObject bdjo = (BDJObject)m_pmng.GetBDJObject(bdjoID);
			if (bdjo == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			ObjectType parentType = m_pmng.GetObjectType(bdjo.ParentObjectID);
			if (parentType == ObjectType.Title) {
				Title title = (Title)m_pmng.GetTitle(bdjo.ParentObjectID);
				if (title == null) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				title.BDJO = null;
				apprt = m_pmng.SetTitle(title);
				if (apprt.IsResultSuccess == false) {
				return new AuthAppResult(AuthAppResultCode.Error);
				}
			}
			else if (parentType == ObjectType.FirstPlayback) {
				FirstPlayback firstPlayback = (FirstPlayback)m_pmng.GetFirstPlayback();
				if (firstPlayback == null) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				firstPlayback.BDJO = null;
				apprt = m_pmng.SetFirstPlayback(firstPlayback);
				if (apprt.IsResultSuccess == false) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}
			else if (parentType == ObjectType.TopMenu) {
				TopMenu topMenu = (TopMenu)m_pmng.GetTopMenu();
				if (topMenu == null) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				topMenu.BDJO = null;
				apprt = m_pmng.SetTopMenu(topMenu);
				if (apprt.IsResultSuccess == false) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}
			else {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			//---
			return this.RemoveBDJObject(bdjo);
		}
		/// <summary>
		/// Removes each application with its names and profiles, stopping at the first failure, and
		/// then removes the object and its file through RemoveBDJObjectProc.
		/// </summary>
		AuthAppResult RemoveBDJObject(BDJObject bdjObject)
		{
			//---
			AuthAppResult apprt;
			// The applications are removed from the project, but they are not taken out of the
			// object's table before the object itself is removed.
			foreach (BDJApplication bdjApplication in bdjObject.ApplicationManagementTable.Applications) {
				apprt = this.RemoveBDJApplication(bdjApplication);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			return RemoveBDJObjectProc(bdjObject);
		}
		public AuthAppResult RemoveBDJApplication(long bdjApplicationID, ref long updateBDJOID)
		{
			AuthAppResult apprt;
			// The application is taken out of its BDJO's table, and the BDJO is flagged and stored
			// before the application and its children are removed from the project.
			BDJApplication bdjApplication = m_pmng.GetBDJApplication(bdjApplicationID);
			if (bdjApplication == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			BDJObject bdjObject = (BDJObject)m_pmng.GetBDJObject(bdjApplication.ParentObjectID);
			if (bdjObject == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjObject.ApplicationManagementTable.RemoveBDJApplication(bdjApplicationID);
			//---
			if (bdjObject.IsVirtual == false || bdjObject.UpdateFlag == false) {
				// As in AddBDJApplication, updateBDJOID is set only when the BDJO newly became
				// dirty.
				updateBDJOID = bdjObject.ID;
			}
			bdjObject.IsVirtual = true;
			bdjObject.UpdateFlag = true;
			apprt = m_pmng.SetBDJObject(bdjObject);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			return RemoveBDJApplication(bdjApplication);
		}
		/// <summary>
		/// Removes names first, then profiles, then the application. The first failed removal stops
		/// the method and is returned, leaving later entries in place.
		/// </summary>
		AuthAppResult RemoveBDJApplication(BDJApplication bdjApplication)
		{
			AuthAppResult apprt;
			foreach (BDJApplicationNameInfo appName in bdjApplication.ApplicationDescriptor.ApplicationNameInfos) {
				apprt = m_pmng.RemoveBDJApplicationNameInfo(appName);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			foreach (BDJApplicationProfileInfo profile in bdjApplication.ApplicationDescriptor.ApplicationProfileInfos) {
				apprt = m_pmng.RemoveBDJApplicationProfileInfo(profile);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			return m_pmng.RemoveBDJApplication(bdjApplication);
		}
		public AuthAppResult RemoveBDJApplicationProfileInfo(long bdjApplicationProfileInfoID, ref long updateBDJOID)
		{
			AuthAppResult apprt;
			// The profile is detached from its application and the application is stored. The
			// upstream BDJO is looked up by the profile's ID, and it is flagged and stored only
			// when its flags change. The profile itself is removed from the project last.
			BDJApplicationProfileInfo bdjApplicationProfileInfo = m_pmng.GetBDJApplicationProfileInfo(bdjApplicationProfileInfoID);
			if (bdjApplicationProfileInfo == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			BDJApplication bdjApplication = m_pmng.GetBDJApplication(bdjApplicationProfileInfo.ParentObjectID);
			if (bdjApplication == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjApplication.ApplicationDescriptor.RemoveApplicationProfileInfo(bdjApplicationProfileInfoID);
			apprt = m_pmng.SetBDJApplication(bdjApplication);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJObject bdjObject = (BDJObject)m_pmng.GetUpstreamBDJObject(bdjApplicationProfileInfo.ID, ObjectType.BDJProfile);
			//---
			if (bdjObject.IsVirtual == false || bdjObject.UpdateFlag == false) {
				updateBDJOID = bdjObject.ID;
				bdjObject.IsVirtual = true;
				bdjObject.UpdateFlag = true;
				apprt = m_pmng.SetBDJObject(bdjObject);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			return m_pmng.RemoveBDJApplicationProfileInfo(bdjApplicationProfileInfo);
		}
		/// <summary>
		/// Follows the same sequence as RemoveBDJApplicationProfileInfo, for a name entry.
		/// </summary>
		public AuthAppResult RemoveBDJApplicationNameInfo(long bdjApplicationNameInfoID, ref long updateBDJOID)
		{
			AuthAppResult apprt;
			BDJApplicationNameInfo bdjApplicationNameInfo = m_pmng.GetBDJApplicationNameInfo(bdjApplicationNameInfoID);
			if (bdjApplicationNameInfo == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			BDJApplication bdjApplication = m_pmng.GetBDJApplication(bdjApplicationNameInfo.ParentObjectID);
			if (bdjApplication == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjApplication.ApplicationDescriptor.RemoveApplicationNameInfo(bdjApplicationNameInfoID);
			apprt = m_pmng.SetBDJApplication(bdjApplication);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJObject bdjObject = (BDJObject)m_pmng.GetUpstreamBDJObject(bdjApplicationNameInfo.ID, ObjectType.BDJApplicationName);
			//---
			if (bdjObject.IsVirtual == false || bdjObject.UpdateFlag == false) {
				updateBDJOID = bdjObject.ID;
				bdjObject.IsVirtual = true;
				bdjObject.UpdateFlag = true;
				apprt = m_pmng.SetBDJObject(bdjObject);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			return m_pmng.RemoveBDJApplicationNameInfo(bdjApplicationNameInfo);
		}
		/// <summary>
		/// A jar is referenced by a new JAR-file entry that holds the jar's BDID and language code.
		/// The BDJO is then flagged as virtual and changed, and its store result is returned.
		/// </summary>
		public AuthAppResult AddRefJarToBDJObject(long bdjoID, long jarID)
		{
			BDJObject parent = (BDJObject)m_pmng.GetBDJObject(bdjoID);
			if (parent == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			Jar jar = (Jar)m_pmng.GetAsset(jarID, ObjectType.Jar);	
			if (jar == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			BDJEntry entry = new BDJEntry();
			entry.EntryType = BDJEntryType.JARFile;
			entry.RefToNameValue = jar.BDID;
			entry.LanguageCode = jar.LanguageCode;
			//---
			parent.AppCacheInfo.AddEntry(entry);
			parent.IsVirtual = true;
			parent.UpdateFlag = true;
			//---
			return m_pmng.SetBDJObject(parent);
		}
		public AuthAppResult AddRefPlayListToBDJObject(long parentBDJOID, long playListID)
		{
			BDJObject parent = (BDJObject)m_pmng.GetBDJObject(parentBDJOID);
			if (parent == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			PlayList playList = (PlayList)m_pmng.GetPlayList(playListID);
			if (playList == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			// A play list already referenced by BDID is refused with a log entry, so this method
			// never adds the same number twice.
			long[] playListBDIDs = parent.TableOfAccessiblePlayLists.GetRefPlayListBDIDs();
			foreach (long id in playListBDIDs) {
				if (playList.BDID == (int)id) {
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SamePlayListCannotBeRegisteredInBDJO");
					return new AuthAppResult(AuthAppResultCode.Error);
				}
			}
			BDJAccessiblePlayList playListAccess = new BDJAccessiblePlayList();
			playListAccess.PlayListFileNameValue = playList.BDID;
			parent.TableOfAccessiblePlayLists.AddAccessiblePlayList(playListAccess);
			//---
			parent.IsVirtual = true;
			parent.UpdateFlag = true;
			//---
			return m_pmng.SetBDJObject(parent);
		}
		public AuthAppResult RemoveRefJarFromBDJObject(long parentBDJOID, long jarID)
		{
			BDJObject parent = (BDJObject)m_pmng.GetBDJObject(parentBDJOID);
			if (parent == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			Jar jar = (Jar)m_pmng.GetAsset(jarID, ObjectType.Jar);	
			if (jar == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			// The entry is matched by the jar's BDID together with the JAR-file entry type.
			parent.AppCacheInfo.RemoveEntry(jar.BDID, BDJEntryType.JARFile);
			//---
			parent.IsVirtual = true;
			parent.UpdateFlag = true;
			AuthAppResult apprt = m_pmng.SetBDJObject(parent);
			return apprt;
		}
		public AuthAppResult RemoveRefPlayListFromBDJObject(long parentBDJOID, long playListID)
		{
			BDJObject parent = (BDJObject)m_pmng.GetBDJObject(parentBDJOID);
			if (parent == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			PlayList playList = (PlayList)m_pmng.GetPlayList(playListID);
			if (playList == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			// The reference is matched by the play list's BDID.
			parent.TableOfAccessiblePlayLists.RemoveAccessiblePlayList(playList.BDID);
			//---
			parent.IsVirtual = true;
			parent.UpdateFlag = true;
			return m_pmng.SetBDJObject(parent);
		}

		/*++
		機能：ペーストにより追加したBDJOを参照するJarやPlayListファイルを指定して返す
		--*/
		public AuthAppResult PasteBDJTitle(IAssetObject parentFolderInfo, Title bdjTitle, out long fontBDID, out long[] jarBDIDs, out long[] playListBDIDs)
		{
			// The out values start empty or at -1, so every early return gives the caller nothing
			// to create.
			fontBDID = -1;
			jarBDIDs = new long[0];
			playListBDIDs = new long[0];
			//---
			if (parentFolderInfo.ID != -3L) {
				LogCtrl.OutPutByKey(LogWindowType.Result,  LogType.Error, "TheObjectCannotDoAPasteAtThisPosition");
				return (new AuthAppResult(AuthAppResultCode.Error));
			}
			//--------------------------------
			//貼り付け可能オブジェクト数が足りない場合
			//--------------------------------
			if (m_pmng.GetNumberOfTitles() == 999) {				//タイトル数（1000超える場合）
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfTitlesReachedTheMaximum");
				return (new AuthAppResult(AuthAppResultCode.Error));
			}
			//--------------------------------
			AuthAppResult apprt;
			if (bdjTitle.BDJO != null) {
				// The BDJO limit is checked only when the title has a BDJO.
				if (m_pmng.GetNumberOfBDJObjects() == 1001) {		//BDJオブジェクト数（1000超える場合）
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfBDJObjectsReachedTheMaximum");
					return (new AuthAppResult(AuthAppResultCode.Error));
				}
				// Children are stored before the BDJO, and the BDJO before the title, so the title
				// is stored only after everything it refers to. Only BDIDs are renewed; IDs are
				// kept.
				foreach (BDJApplication bdjApplication in bdjTitle.BDJO.ApplicationManagementTable.Applications) {
					foreach (BDJApplicationProfileInfo bdjApplicationProfile in bdjApplication.ApplicationDescriptor.ApplicationProfileInfos) {
						//アプリケーションプロファイル情報
						apprt = m_pmng.SetBDJApplicationProfileInfo(bdjApplicationProfile);
						if (apprt.IsResultSuccess == false) {
							return apprt;
						}
					}
					foreach (BDJApplicationNameInfo bdjApplicationName in bdjApplication.ApplicationDescriptor.ApplicationNameInfos) {
						//アプリケーション識別ファイル名
						apprt = m_pmng.SetBDJApplicationNameInfo(bdjApplicationName);
						if (apprt.IsResultSuccess == false) {
							return apprt;
						}
					}
					//アプリケーション
					apprt = m_pmng.SetBDJApplication(bdjApplication);
					if (apprt.IsResultSuccess == false) {
						return apprt;
					}
				}
				//BDJ Object
				//BD-ROMディスクに保存される番号を新規に採番し直す
				bdjTitle.BDJO.BDID = m_pmng.GetNewId(NumberingType.BDJObjectBDID);
				bdjTitle.BDJO.UpdateFlag = true;	//変更フラグ
				apprt = m_pmng.SetBDJObject(bdjTitle.BDJO);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}

			//タイトル
			//BD-ROMディスクに保存される番号を新規に採番し直す
			bdjTitle.BDID = (int)m_pmng.GetNewId(NumberingType.TitleBDID);	//Title番号
			apprt = m_pmng.SetTitle(bdjTitle);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			//---
			if (bdjTitle.BDJO != null) {
				// -1 means no font is set. Only a font number not yet used is returned for the
				// caller to create.
				if (bdjTitle.BDJO.TerminalInfo.DefaultFontFileNameValue != -1) {
					if (m_pmng.IsUsedId(bdjTitle.BDJO.TerminalInfo.DefaultFontFileNameValue, NumberingType.FontFileNameID) == false) {
						//フォントファイル
						fontBDID = (uint)bdjTitle.BDJO.TerminalInfo.DefaultFontFileNameValue;
					}
				}
				// Only numbers that no object in the project uses yet are returned. For example,
				// referenced jars 3, 3 and 8, where 8 is already used, give jarBDIDs {3}.
				ArrayList jarBDIDList = new ArrayList();
				foreach (long jarBDID in bdjTitle.BDJO.AppCacheInfo.GetRefJarBDIDs()) {
					if (m_pmng.IsUsedId(jarBDID, NumberingType.JarBDID) == false) {
						if (jarBDIDList.Contains(jarBDID) == false) {
							jarBDIDList.Add(jarBDID);		//Jarファイル
						}
					}
				}
				jarBDIDs = (long[])jarBDIDList.ToArray(typeof(long));
				ArrayList playListBDIDList = new ArrayList();
				foreach (long plBDID in bdjTitle.BDJO.TableOfAccessiblePlayLists.GetRefPlayListBDIDs()) {
					if (m_pmng.IsUsedId(plBDID, NumberingType.PlayListBDID) == false) {
						playListBDIDList.Add(plBDID);	//PlayListファイル
					}
				}
				playListBDIDs = (long[])playListBDIDList.ToArray(typeof(long));
			}
			if (bdjTitle.BDJO != null) {
				// The BDJO file is registered last, after the title is stored and the out values
				// are set, so on a failed registration the caller still sees the numbers found.
				apprt = m_pmng.AddBDFile(BDROM_FILETYPE.BDJO, bdjTitle.BDJO.GetBDJOFileName() + ".bdjo");
			    if (apprt.IsResultSuccess == false) {
			        return apprt;
			    }
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		public AuthAppResult PasteBDJObject(IAssetObject parentTitleInfo, BDJObject bdjObject, out long fontBDID, out long[] jarBDIDs, out long[] playListBDIDs)
		{
			// Takes the same steps as PasteBDJTitle for a lone BDJO, except that there is no
			// folder or title check. The object is attached to a title, first playback or top menu
			// after the out values are computed, and another parent type gives Error with the
			// object already stored.
			fontBDID = -1;
			jarBDIDs = new long[0];
			playListBDIDs = new long[0];
			//---
			AuthAppResult apprt;
			if (m_pmng.GetNumberOfBDJObjects() == 1001) {		//BDJオブジェクト数（1000超える場合）
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfBDJObjectsReachedTheMaximum");
				return (new AuthAppResult(AuthAppResultCode.Error));
			}
			foreach (BDJApplication bdjApplication in bdjObject.ApplicationManagementTable.Applications) {
				foreach (BDJApplicationProfileInfo bdjApplicationProfile in bdjApplication.ApplicationDescriptor.ApplicationProfileInfos) {
					//アプリケーションプロファイル情報
					apprt = m_pmng.SetBDJApplicationProfileInfo(bdjApplicationProfile);
					if (apprt.IsResultSuccess == false) {
						return apprt;
					}
				}
				foreach (BDJApplicationNameInfo bdjApplicationName in bdjApplication.ApplicationDescriptor.ApplicationNameInfos) {
					//アプリケーション識別ファイル名
					apprt = m_pmng.SetBDJApplicationNameInfo(bdjApplicationName);
					if (apprt.IsResultSuccess == false) {
						return apprt;
					}
				}
				//アプリケーション
				apprt = m_pmng.SetBDJApplication(bdjApplication);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			//BDJ Object
			//BD-ROMディスクに保存される番号を新規に採番し直す
			bdjObject.BDID = m_pmng.GetNewId(NumberingType.BDJObjectBDID);
			bdjObject.UpdateFlag = true;	//変更フラグ
			apprt = m_pmng.SetBDJObject(bdjObject);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			//---
			if (bdjObject.TerminalInfo.DefaultFontFileNameValue != -1) {
				if (m_pmng.IsUsedId(bdjObject.TerminalInfo.DefaultFontFileNameValue, NumberingType.FontFileNameID) == false) {
					//フォントファイル
					fontBDID = (uint)bdjObject.TerminalInfo.DefaultFontFileNameValue;
				}
			}
			ArrayList jarBDIDList = new ArrayList();
			foreach (long jarBDID in bdjObject.AppCacheInfo.GetRefJarBDIDs()) {
				if (m_pmng.IsUsedId(jarBDID, NumberingType.JarBDID) == false) {
					if (jarBDIDList.Contains(jarBDID) == false) {
						jarBDIDList.Add(jarBDID);		//Jarファイル
					}
				}
			}
			jarBDIDs = (long[])jarBDIDList.ToArray(typeof(long));
			ArrayList playListBDIDList = new ArrayList();
			foreach (long plBDID in bdjObject.TableOfAccessiblePlayLists.GetRefPlayListBDIDs()) {
				if (m_pmng.IsUsedId(plBDID, NumberingType.PlayListBDID) == false) {
					playListBDIDList.Add(plBDID);	//PlayListファイル
				}
			}
			playListBDIDs = (long[])playListBDIDList.ToArray(typeof(long));
			//---
			ObjectType parentType = m_pmng.GetObjectType(parentTitleInfo.ID);
			if (parentType == ObjectType.Title) {
				Title title = (Title)m_pmng.GetTitle(parentTitleInfo.ID);
				if (title == null) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				title.BDJO = bdjObject;
				apprt = m_pmng.SetTitle(title);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			else if (parentType == ObjectType.FirstPlayback) {
				FirstPlayback firstPlayback = (FirstPlayback)m_pmng.GetFirstPlayback();
				if (firstPlayback == null) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				firstPlayback.BDJO = bdjObject;
				apprt = m_pmng.SetFirstPlayback(firstPlayback);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			else if (parentType == ObjectType.TopMenu) {
				TopMenu topMenu = (TopMenu)m_pmng.GetTopMenu();
				if (topMenu == null) {
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				topMenu.BDJO = bdjObject;
				apprt = m_pmng.SetTopMenu(topMenu);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			else {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			//---
			apprt = m_pmng.AddBDFile(BDROM_FILETYPE.BDJO, bdjObject.GetBDJOFileName() + ".bdjo");
		    if (apprt.IsResultSuccess == false) {
		        return apprt;
		    }
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		public AuthAppResult PasteBDJApplication(IAssetObject parentBDJObjectInfo, BDJApplication bdjApplication)
		{
			AuthAppResult apprt;
			// Profiles and names are stored before the application. The application is then added
			// to the target BDJO's table, and the BDJO is flagged and stored. An unknown BDJO
			// gives Error with the application already stored.
			foreach (BDJApplicationProfileInfo bdjApplicationProfile in bdjApplication.ApplicationDescriptor.ApplicationProfileInfos) {
				//アプリケーションプロファイル情報
				apprt = m_pmng.SetBDJApplicationProfileInfo(bdjApplicationProfile);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			foreach (BDJApplicationNameInfo bdjApplicationName in bdjApplication.ApplicationDescriptor.ApplicationNameInfos) {
				//アプリケーション識別ファイル名
				apprt = m_pmng.SetBDJApplicationNameInfo(bdjApplicationName);
				if (apprt.IsResultSuccess == false) {
					return apprt;
				}
			}
			//アプリケーション
			apprt = m_pmng.SetBDJApplication(bdjApplication);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			//---
			BDJObject atBDJO = (BDJObject)m_pmng.GetBDJObject(parentBDJObjectInfo.ID);
			if (atBDJO == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			atBDJO.ApplicationManagementTable.AddBDJApplication(bdjApplication);
			atBDJO.IsVirtual = true;
			atBDJO.UpdateFlag = true;
			apprt = m_pmng.SetBDJObject(atBDJO);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		public AuthAppResult PasteBDJApplicationName(IAssetObject parentBDJApplicationInfo, BDJApplicationNameInfo bdjApplicationName)
		{
			// The name is stored first, so an unknown application gives Error with the name
			// already stored.
			AuthAppResult apprt = m_pmng.SetBDJApplicationNameInfo(bdjApplicationName);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJApplication bdjApplication = m_pmng.GetBDJApplication(parentBDJApplicationInfo.ID);
			if (bdjApplication == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjApplication.ApplicationDescriptor.AddApplicationNameInfo(bdjApplicationName);
			apprt = m_pmng.SetBDJApplication(bdjApplication);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			// The upstream BDJO is marked for regeneration after the name is attached, so the
			// lookup can find it through the new child.
			BDJObject bdjo = (BDJObject)m_pmng.GetUpstreamBDJObject(bdjApplicationName.ID, ObjectType.BDJApplicationName);
			bdjo.IsVirtual = true;
			bdjo.UpdateFlag = true;
			apprt = m_pmng.SetBDJObject(bdjo);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		public AuthAppResult PasteBDJApplicationProfile(IAssetObject parentBDJApplicationInfo, BDJApplicationProfileInfo bdjApplicationProfile)
		{
			AuthAppResult apprt = m_pmng.SetBDJApplicationProfileInfo(bdjApplicationProfile);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJApplication bdjApplication = m_pmng.GetBDJApplication(parentBDJApplicationInfo.ID);
			if (bdjApplication == null) {
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			bdjApplication.ApplicationDescriptor.AddApplicationProfileInfo(bdjApplicationProfile);
			apprt = m_pmng.SetBDJApplication(bdjApplication);
			if (apprt.IsResultSuccess == false) {
				return apprt;
			}
			BDJObject atBDJO = (BDJObject)m_pmng.GetUpstreamBDJObject(bdjApplicationProfile.ID, ObjectType.BDJProfile);
			atBDJO.IsVirtual = true;
			atBDJO.UpdateFlag = true;
			// The result of storing the BDJO is not checked; Success is returned once the
			// application has been stored.
			m_pmng.SetBDJObject(atBDJO);
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		#endregion
	}
}
