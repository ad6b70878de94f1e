/*
 * Wraps two in-memory datasets, the auth database and its file-record dataset, behind one
 * DataSetAccessor and exposes folder management, asset listing and reference checks to a project
 * manager. Every accessor call runs inside lock(m_accessor), so the accessor doubles as the shared
 * lock object. Locks cover single accessor calls, not whole operations, so multi-step methods such
 * as RenameFolder read and write in separate critical sections. Mutating methods return an
 * AuthAppResult that starts as Error and becomes Success only on a good outcome. Reference checks
 * climb from an asset to its owning page, subtitle, window parent or palette parent, then walk
 * down through that owner's child lists.
 */
using System;
using System.Security.Cryptography;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Database;
using QuareTor.Database.DataSet;
using QuareTor.Library.FileTracking;
using QuareTor.Resource;
using QuareTor.Xml.SysInfoMaker;

namespace QuareTor.Client.ProjectManager 
{
	public partial class ProjectMngDataSetIF : IProjectMngDBIF
	{
		/// <summary>
		/// Main auth dataset; HandleToDB hands this same object out to callers.
		/// </summary>
		protected AuthDBDataSet	m_authDBDataSet;
		protected AuthDBFileRecordsDataSet	m_authDBFileTrackDataSet;
		protected DataSetAccessor			m_accessor;

		public ProjectMngDataSetIF()
		{
			m_authDBDataSet = new AuthDBDataSet();
			m_authDBFileTrackDataSet = new AuthDBFileRecordsDataSet();

			// The accessor works over both datasets and is the lock target for every call in this
			// class.
			m_accessor = new DataSetAccessor(m_authDBDataSet, m_authDBFileTrackDataSet);
		}

		/// <summary>
		/// Returns the auth dataset typed as Object; code that uses it directly is not serialized
		/// by the lock taken on m_accessor here.
		/// </summary>
		public Object HandleToDB
		{
			get {return(m_authDBDataSet);}
		}
		/// <summary>
		/// Stays Error unless the accessor reports that the write succeeded; an exception is
		/// swallowed and also leaves Error.
		/// </summary>
		public AuthAppResult SetFolder(DbFolder dbFolder)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			try {
				lock(m_accessor) {
					if(m_accessor.SetDbFolder(dbFolder)) {
						ret.Code = AuthAppResultCode.Success;
					}
				}
			} catch(Exception ) {
			}

			return(ret);
		}
		/// <summary>
		/// parentFolderId is written only by the accessor; with no try block here, an exception
		/// from the accessor reaches the caller, unlike SetFolder.
		/// </summary>
		public AuthAppResult GetParentFolderId(long assetId, ref long parentFolderId)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			lock(m_accessor) {
				if(m_accessor.GetParentDbFolderId(assetId, ref parentFolderId)) {
					ret.Code = AuthAppResultCode.Success;
				}
			}

			return(ret);
		}
		public Object GetFolder(long folderId)
		{
			Object dbData;

			lock(m_accessor) {
				dbData = m_accessor.GetDbFolderByID(folderId);
			}

			return(dbData);
		}

		/// <summary>
		/// Case-insensitive sibling name check through ToLower; a null str throws. With
		/// isExcluseOrgName set, a sibling whose name equals this folder's own current name is not
		/// counted. Example: renaming folder "Clip" to "clip" gives pstr "clip", sibling "Clip"
		/// lowers to "clip", and currName is also "clip", so it returns false.
		/// </summary>
		public bool ContainsSameNameFolder(long folderId, long parentFolderId, string str,
			bool isExcluseOrgName)
		{
			bool retFlg = false;
			
			if(str == null) {
				throw new Exception(MessageResourceAccessor.GetMessage("InternalError_CompareString"));
			}

			string pstr = str.ToLower();

			string[] childNames = null;

			lock(m_accessor) {
				childNames = m_accessor.GetChildNames(parentFolderId, true);
			}

			string currName = null;

			if(isExcluseOrgName) {
				lock(m_accessor) {
					currName = m_accessor.GetDbObjectName(folderId);
				}
				if(currName != null) {
					currName = currName.ToLower();
				}
			}

			foreach(string tstr in childNames) {
				if(tstr != null) {
					string tts = tstr.ToLower();
					if(pstr == tts) {
						if(isExcluseOrgName) {
							if(currName != tts) {
								retFlg = true;
								break;
							}
						} else {
							retFlg = true;
							break;
						}
					}
				}
			}

			return(retFlg);
		}

		/// <summary>
		/// Finds the number to append to str so that it does not clash with siblings. Siblings
		/// whose lowered name starts with the lowered str are examined: an exact match marks the
		/// plain name as taken, and longer names have their suffix parsed by GetNumFromStr and that
		/// number marked used in NumberingMng. Exceptions are swallowed and leave Error, with
		/// retNum at 0.
		/// </summary>
		public AuthAppResult GetSameNameFolderNum(long folderId, long parentFolderId,
			string str, ref int retNum)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			retNum = 0;

			if(str == null) {
				return ret;
			}

			try {
				string[] childNames = null;

				lock(m_accessor) {
					childNames = m_accessor.GetChildNames(parentFolderId, true);
				}

				bool noCloneName = true;

				string pstr = str.ToLower();
				NumberingMng mng = new NumberingMng();
				mng.InitIdStatus((ulong)long.MaxValue);

				foreach(string cstr in childNames) {
					if(cstr != null) {
						string ccs = cstr.ToLower();

						// Prefix test over the first pstr.Length characters, so "video(2)" matches
						// "video"; a child shorter than str does not compare equal.
						if(String.Compare(pstr, 0, ccs, 0, pstr.Length) == 0) {
							if(pstr.Length == ccs.Length) {
								noCloneName = false;
							} else {
								// The suffix is cut from the original child name, e.g. "(2)" from
								// "Video(2)".
								string sstr = cstr.Substring(str.Length);
								bool isNum = false;

								// Suffixes that are not a bracketed number, such as "_old", mark
								// nothing as used.
								int num = GetNumFromStr(sstr, ref isNum);

								if(isNum) {
									mng.UpdateUsedId(num);
								}
							}
						}
					}
				}

				// With no exact match the plain name is free, so 0 means no number is needed;
				// otherwise 0 and 1 are marked used before GetNewId is asked for the next id.
				if(noCloneName) {
					retNum = 0;
				} else {
					mng.UpdateUsedId(0);
					mng.UpdateUsedId(1);

					retNum = (int)mng.GetNewId();
				}

				ret.Code = AuthAppResultCode.Success;
			} catch(Exception ) {
			}

			return ret;
		}

		public string[] GetChildNames(long id)
		{
			string[] names;

			lock(m_accessor) {
				names = m_accessor.GetChildNames(id);
			}

			return names;
		}
		/// <summary>
		/// ContainsSameNameFolder and GetSameNameFolderNum both call the accessor's two-argument
		/// form with true.
		/// </summary>
		public string[] GetChildNames(long id, bool searchInFolder)
		{
			string[] names;

			lock(m_accessor) {
				names = m_accessor.GetChildNames(id, searchInFolder);
			}

			return names;
		}

		// Video
		public ArrayList GetAllVideo()
		{
			// The list is fetched under the lock but returned as is, so callers iterate it after
			// the lock has been released.
			ArrayList retLst;

			lock(m_accessor) {
				retLst = m_accessor.GetAllVideo();
			}

			return retLst;
		}

		public ArrayList GetAllStillImage()
		{
			ArrayList retLst;
			
			lock(m_accessor) {
				retLst = m_accessor.GetAllStillImage();
			}

			return retLst;
		}

		// Other
		public ArrayList GetAllActualVideo()
		{
			ArrayList retLst;

			lock(m_accessor) {
				retLst = m_accessor.GetAllActualVideo();
			}

			return retLst;
		}

		public ArrayList GetAllActualStillImage()
		{
			ArrayList retLst;

			lock(m_accessor) {
				retLst = m_accessor.GetAllActualStillImage();
			}

			return retLst;
		}

		public ArrayList GetAllTextST()
		{
			ArrayList retLst;

			lock(m_accessor) {
				retLst = m_accessor.GetAllTextST();
			}

			return retLst;
		}

		/// <summary>
		/// Same pattern as the list getters: the table is taken under the lock and used by the
		/// caller outside it.
		/// </summary>
		public Hashtable GetAllMovieObjectInfoTable()
		{
			Hashtable retTbl;

			lock(m_accessor) {
				retTbl = m_accessor.GetAllMovieObjectInfoTable();
			}

			return retTbl;
		}

		public Hashtable GetAllTitleInfoTable()
		{
			Hashtable retTbl;

			lock(m_accessor) {
				retTbl = m_accessor.GetAllTitleInfoTable();
			}

			return retTbl;
		}

		public Hashtable GetAllPlayListInfoTable()
		{
			Hashtable retTbl;

			lock(m_accessor) {
				retTbl = m_accessor.GetAllPlayListInfoTable();
			}

			return retTbl;
		}

		public ArrayList GetChildPlayItemNameList(long playListId)
		{
			ArrayList retTbl;

			lock(m_accessor) {
				retTbl = m_accessor.GetChildPlayItemNameList(playListId);
			}

			return retTbl;
		}

		public ArrayList GetChildPlMarkNameList(long playListId)
		{
			ArrayList retTbl;

			lock(m_accessor) {
				retTbl = m_accessor.GetChildPlMarkNameList(playListId);
			}

			return retTbl;
		}

		/// <summary>
		/// Reads the integer between the first "(" and the last ")". Example: "(12)" gives 12 with
		/// isNum true, and text before "(" is ignored. isNum is false for null, no "(", no ")"
		/// after it, or contents Convert.ToInt32 rejects, such as "()" or "(3) copy)", which yields
		/// "3) copy".
		/// </summary>
		protected int GetNumFromStr(string str, ref bool isNum)
		{
			int retNum = 0;
			isNum = true;

			int beginChar = -1; 
			int endChar = -1;

			if(str == null) {
				isNum = false;
			} else {
				beginChar = str.IndexOf("(");

				if(beginChar == -1) {
					isNum = false;
				} else {
					endChar = str.LastIndexOf(")");
				
					// Covers a ")" that appears only before the "(", as in ")x(".
					if((endChar == -1) || (endChar < beginChar)) {
						isNum = false;
					}
				}
	
				if(isNum) {
					string substr = str.Substring(beginChar+1, endChar - beginChar - 1);
					try {
						retNum = Convert.ToInt32(substr);
					} catch(Exception ) {
						isNum = false;
					}
				}
			}

			return retNum;
		}

		/// <summary>
		/// Trims the name and stops with Error if DbFolder.SetName refuses it. On success the
		/// parent id is also set and the folder is written back. The read and the write take the
		/// lock separately. No duplicate check happens here; ContainsSameNameFolder is the separate
		/// check for that.
		/// </summary>
		public AuthAppResult RenameFolder(long folderId, string str, long parentFolderId)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			if(str == null) {
				return ret;
			}

			try {
				DbFolder dbFolder = null;

				lock(m_accessor) {
					dbFolder = m_accessor.GetDbFolderByID(folderId);
				}

				if(dbFolder != null) {
					str = str.Trim();

					bool nameFlg = dbFolder.SetName(str);

					if(nameFlg) {
						dbFolder.SetParentFolderId(parentFolderId);

						lock(m_accessor) {
							if(m_accessor.SetDbFolder(dbFolder)) {
								ret.Code = AuthAppResultCode.Success;
							}
						}
					}
				}
			} catch(Exception ) {
			}

			return(ret);
		}

		/// <summary>
		/// A null or empty child ID list both give false.
		/// </summary>
		public bool ContainsChildObject(long folderId)
		{
			bool retFlg = false;

			ArrayList retLst = null;
			lock(m_accessor) {
				retLst = m_accessor.GetChildObjectIDListInDbFolder(folderId);
			}

			if(retLst != null) {
				if(0 < retLst.Count) {
					retFlg = true;
				}
			}

			return(retFlg);
		}

		/// <summary>
		/// Success means only that the accessor call did not throw; nothing here checks for
		/// children first, which is what ContainsChildObject is for.
		/// </summary>
		public AuthAppResult RemoveFolder(long folderId)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			try {
				lock(m_accessor) {
					m_accessor.RemoveDbFolderByID(folderId);
				}
				ret.Code = AuthAppResultCode.Success;
			} catch(Exception ) {
			}

			return(ret);
		}


		/// <summary>
		/// The accessor's own result is returned; only an exception leaves the initial Error in
		/// place.
		/// </summary>
		public AuthAppResult MoveFolder(long folderId, long parentFolderId)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			try {
				lock(m_accessor) {
					ret = m_accessor.MoveDbFolder(folderId, parentFolderId);
				}
			} catch(Exception ) {
			}
			
			return(ret);
		}

		/// <summary>
		/// The project-side ObjectType is mapped to DbDataObjectType before the existence lookup.
		/// </summary>
		public bool IsExistAsset(long id, ObjectType type)
		{
			DbDataObjectType objType = ConvertToDbDataObjectType(type);
			
			bool retFlg;
			lock(m_accessor) {
				retFlg = m_accessor.IsExistAsset(id, objType);
			}

			return(retFlg);
		}

		/// <summary>
		/// Only play-item references are looked at here, unlike the wider IsAssetRef.
		/// </summary>
		public bool IsAssetRefByPlayItem(long assetId)
		{
			bool isRef = false;
			if(!isRef) {	// Video
				lock(m_accessor) {
					isRef = m_accessor.IsAssetRefByPlayItem(assetId);
				}
			}

			return(isRef);
		}

		/// <summary>
		/// Runs the checks in a fixed order and stops at the first reference found: clip stream
		/// info, button, composition object, region style, BDJO, region subtitle, then ODS original
		/// image. Each check takes the lock on its own. Back-color references are not part of this
		/// chain; IsVideoRefByBackColorInfo checks them separately.
		/// </summary>
		public bool IsAssetRef(long assetId)
		{
			bool isRef = false;

			// Video
			lock(m_accessor) {
				isRef = m_accessor.IsAssetRefByClipStreamInfo(assetId);
			}

			// StillImage(Pg, Ig)
			if(!isRef) {
				lock(m_accessor) {
					isRef = m_accessor.IsAssetRefByButton(assetId);
				}
			}
			if(!isRef) {
				lock(m_accessor) {
					isRef = m_accessor.IsAssetRefByCompositionObject(assetId);
				}
			}

			// Palette
			if(!isRef) {
				lock(m_accessor) {
					isRef = m_accessor.IsAssetRefByRegionStyle(assetId);
				}
			}
				
			// Movie Object
			if(!isRef) {
				lock(m_accessor) {
					isRef = m_accessor.IsAssetRefByBDJO(assetId);
				}
			}
			
			// Rendering
			if(!isRef) {
				lock(m_accessor) {
					isRef = m_accessor.IsAssetRefByRegionSubTitle(assetId);
				}
			}
			if(!isRef) {
				lock(m_accessor) {
					isRef = m_accessor.IsAssetRefByOdsOrigImage(assetId);
				}
			}

			return(isRef);
		}

		public bool IsAssetRefByCompositionObject(long assetId)
		{
			bool isRef = false;

			// StillImage(Pg, Ig)
			lock(m_accessor) {
				isRef = m_accessor.IsAssetRefByCompositionObject(assetId);
			}

			return(isRef);
		}

		public bool IsAssetRefByBDJO(long assetId)
		{
			bool isRef = false;

			// Movie Object
			lock(m_accessor) {
				isRef = m_accessor.IsAssetRefByBDJO(assetId);
			}

			return(isRef);
		}

		public bool IsJarRefByBDJO(long jarBDID)
		{
			bool isRef;

			lock(m_accessor) {
				isRef = m_accessor.IsJarRefByBDJO(jarBDID);
			}

			return(isRef);
		}

		public bool IsVideoRefByBackColorInfo(long assetId)
		{
			bool isRef = false;

			// BackColor
			lock(m_accessor) {
				isRef = m_accessor.IsVideoRefByBackColorInfo(assetId);
			}

			return(isRef);
		}

		#region ### IsAssetRef ###
		/// <summary>
		/// Dispatches by object type; any type other than the four handled returns false.
		/// </summary>
		public bool IsGraphicAssetReferenced(ObjectType objectType, long objectID)
		{
			bool ret = false;

			if(ObjectType.IGPGWindow == objectType) {
				ret = IsWindowRefByCmpObject(objectID);
			} else if(ObjectType.IGButton == objectType) {
				ret = IsButtonRef(objectID);
			} else if(ObjectType.TextSTDialogRegion == objectType) {
				ret = IsDialogRegionRefByRegionStyle(objectID);
			} else if(ObjectType.IGPGPalette == objectType) {
				ret = IsPaletteRef(objectID);
			}

			return ret;
		}
		
		/// <summary>
		/// Finds the IG page that owns the button. The button counts as referenced if the page's
		/// default activated or default selected button, a BOG's default valid button, or any
		/// button's left, lower, right or upper neighbour points to it. With no owning page it
		/// returns false. Exceptions are not caught here.
		/// </summary>
		protected bool IsButtonRef(long assetId)
		{
			bool ret = false;

			DbIgPage igPage = (DbIgPage)SearchUpstreamAssetObject(assetId, ObjectType.IGButton, ObjectType.IGPage);
			if(igPage == null) {
				return false;
			}

			if(igPage.IsDefaultActivatedButtonIdRefFlg() &&
				assetId == igPage.GetDefaultActivatedButtonIdRef()) {
				ret = true;
			}
			if(!ret &&
				igPage.IsDefaultSelectedButtonIdRefFlg() &&
				assetId == igPage.GetDefaultSelectedButtonIdRef()) {
				ret = true;
			}
			if(!ret) {
				foreach(long bogId in igPage.GetBOGIdList()) {
					DbBog dbBog = null;
					lock(m_accessor) {
						dbBog = m_accessor.GetDbBogByID(bogId);
					}
					if(dbBog.IsDefaultValidButtonIdRefFlg() &&
						assetId == dbBog.GetDefaultValidButtonIdRef()) {
						ret = true;
						break;
					}

					// A button referring to itself does not count
					foreach(long buttonId in dbBog.GetButtonIdList()) {
						DbButton dbBtn = null;
						lock(m_accessor) {
							dbBtn = m_accessor.GetDbButtonByID(buttonId);
						}
						if(dbBtn.IsLeftButtonIdRefFlg() &&
							assetId == dbBtn.GetLeftButtonIdRef() && assetId != buttonId) {
							ret = true;
							break;
						}
						if(dbBtn.IsLowerButtonIdRefFlg() &&
							assetId == dbBtn.GetLowerButtonIdRef() && assetId != buttonId) {
							ret = true;
							break;
						}
						if(dbBtn.IsRightButtonIdRefFlg() &&
							assetId == dbBtn.GetRightButtonIdRef() && assetId != buttonId) {
							ret = true;
							break;
						}
						if(dbBtn.IsUpperButtonIdRefFlg() &&
							assetId == dbBtn.GetUpperButtonIdRef() && assetId != buttonId) {
							ret = true;
							break;
						}
					}
					// Leaves the BOG loop once the inner button loop has found a reference.
					if(ret) {
						break;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Tries the window's parent id first as an effect sequence and, if none exists under that
		/// id, as a PG epoch. It then looks for a composition object whose window reference equals
		/// windowId. A window without a parent, or any exception, gives true, so the window is
		/// reported as in use when it cannot be checked.
		/// </summary>
		private bool IsWindowRefByCmpObject(long windowId)
		{
			bool retFlg = false;
			try {
				DbWindow dbData = null;

				lock(m_accessor) {
					dbData = m_accessor.GetDbWindowByID(windowId);
				}

				if(dbData.IsParentObjectIdFlg()) {
					DbEffectSequence dbEffSeq = null;
					lock(m_accessor) {
						dbEffSeq = m_accessor.GetDbEffectSequenceByID(dbData.GetParentObjectId());
					}

					if(dbEffSeq != null) {
						foreach(long effectId in dbEffSeq.GetEffectIdList()) {
							DbEffect dbEff = null;
							lock(m_accessor) {
								dbEff = m_accessor.GetDbEffectByID(effectId);
							}
							if(dbEff != null) {
								foreach(long compositionId in dbEff.GetCompositionObjectIdList()) {
									DbComposition dbCmp = null;
									lock(m_accessor) {
										dbCmp = m_accessor.GetDbCompositionByID(compositionId);
									}
									if(dbCmp != null) {
										if(dbCmp.IsWindowIdRefFlg() && dbCmp.GetWindowIdRef() == windowId) {
											return(true);
										}
									}
								}
							}
						}
					} else {
						DbPgEpoch dbEpoch = null;

						lock(m_accessor) {
							dbEpoch = m_accessor.GetDbPgEpochByID(dbData.GetParentObjectId());
						}
						if(dbEpoch != null) {
							foreach(long displaySetId in dbEpoch.GetDisplaySetIdList()) {
								DbPgDisplaySet dbPgDS = null;

								lock(m_accessor) {
									dbPgDS = m_accessor.GetDbPgDisplaySetByID(displaySetId);
								}

								if(dbPgDS != null) {
									foreach(long compositionId in dbPgDS.GetCompositionObjectIdList()) {
										DbComposition dbCmp = null;
										lock(m_accessor) {
											dbCmp = m_accessor.GetDbCompositionByID(compositionId);
										}
										if(dbCmp != null) {
											if(dbCmp.IsWindowIdRefFlg() && dbCmp.GetWindowIdRef() == windowId) {
												return(true);
											}
										}
									}
								}
							}
						}
					}
				} else {
					// No parent object: treated as referenced.
					retFlg = true;
				}
			} catch(Exception ) {
				retFlg = true;
			}
			
			return(retFlg);
		}

		/// <summary>
		/// IsGraphicAssetReferenced passes TextSTDialogRegion ids here. It climbs to the owning
		/// TextST, then scans each dialog presentation's regions for a region-style reference equal
		/// to the id. No owning TextST gives false, while an exception gives true.
		/// </summary>
		private bool IsDialogRegionRefByRegionStyle(long regionStyleId)
		{
			bool retFlg = false;
			try {
				DbTextSubtitle textSubtitle = 
					(DbTextSubtitle)SearchUpstreamAssetObject(regionStyleId, 
						ObjectType.TextSTDialogRegion, ObjectType.TextST);

				if (textSubtitle == null) {
					return(false);
				}

				foreach(long dpId in textSubtitle.GetDialogPresentationIdList()) {
					DbDialogPresentation dbDp = null;
					lock(m_accessor) {
						dbDp = m_accessor.GetDbDialogPresentationByID(dpId);
					}
					if(dbDp != null) {
						foreach(long regionId in dbDp.GetDialogRegionIdList()) {
							DbDialogRegion dbRegion = null;
							lock(m_accessor) {
								dbRegion = m_accessor.GetDbDialogRegionByID(regionId);
							}
							if(dbRegion != null) {
								if(dbRegion.IsRegionStyleIdRefFlg() &&
									regionStyleId == dbRegion.GetRegionStyleIdRef()) {
									retFlg = true;
									break;
								}
							}
						}
						// Propagates the inner break so that the scan of presentations also stops.
						if(retFlg) {
							break;
						}
					}
				}
			} catch(Exception ) {
				retFlg = true;
			}
			return(retFlg);
		}

		/// <summary>
		/// The palette's parent id is read as an IG display set. For each page, the palette counts
		/// as referenced through the page's own palette reference or through any effect in the
		/// page's in or out effect sequence. No parent, or any exception, gives true.
		/// </summary>
		private bool IsPaletteRef(long paletteId)
		{
			bool retFlg = false;
			try {
				// 親オブジェクトの取得
				DbIgPgPalette dbPal = null;
				lock(m_accessor) {
					dbPal = m_accessor.GetDbIgPgPaletteByID(paletteId);
				}

				if(dbPal.IsParentObjectIdFlg()) {
					DbIgDisplaySet dbIgDs = null;
					lock(m_accessor) {
						dbIgDs = m_accessor.GetDbIgDisplaySetByID(dbPal.GetParentObjectId());
					}
					if(dbIgDs != null) {
						// Page一覧取得
						foreach(long pageId in dbIgDs.GetPageIdList()) {
							DbIgPage dbIgPage = null;
							lock(m_accessor) {
								dbIgPage = m_accessor.GetDbIgPageByID(pageId);
							}
							if(dbIgPage != null) {
								// Paletteの参照確認
								if(dbIgPage.IsPalletIdRefFlg()) {
									if(paletteId == dbIgPage.GetPalletIdRef()) {
										retFlg = true;
										// This break leaves only the page loop; the effect search
										// below returns directly instead.
										break;
									}
								}
								
								// EffectSequenceの取得
								ArrayList refLst = new ArrayList();

								if(dbIgPage.IsInEffectIdRefFlg()) {
									refLst.Add(dbIgPage.GetInEffectIdRef());
								}
								if(dbIgPage.IsOutEffectIdRefFlg()) {
									refLst.Add(dbIgPage.GetOutEffectIdRef());
								}

								// EffectSequence一覧取得
								foreach(long eseqId in refLst) {
									DbEffectSequence dbEseq = null;
									lock(m_accessor) {
										dbEseq = m_accessor.GetDbEffectSequenceByID(eseqId);
									}
									if(dbEseq != null) {
										foreach(long effId in dbEseq.GetEffectIdList()) {
											DbEffect dbEff = null;
											lock(m_accessor) {
												dbEff = m_accessor.GetDbEffectByID(effId);
											}
											if(dbEff != null) {
												if(dbEff.IsPalletIdRefFlg() &&
													dbEff.GetPalletIdRef() == paletteId) {
													return(true);
												}
											}
										}
									}
								}
							}
						}
					}
				} else {
					retFlg = true;
				}
			} catch(Exception ) {
				retFlg = true;
			}
			
			return(retFlg);
		}
		#endregion

		#region ### CheckRef ###
		/// <summary>
		/// The caller supplies and owns idList; the accessor fills it while the lock is held, and
		/// the methods below follow the same pattern.
		/// </summary>
		public void GetClipInfoIDsByRefAssetId(long objectID, Hashtable idList)
		{
			lock(m_accessor)
			{
				m_accessor.GetClipInfoIDsByRefAssetId(objectID, idList);
			}
		}
		public void GetBackColorRefIDsByRefVideoId(long objectID, Hashtable idList)
		{
			lock(m_accessor)
			{
				m_accessor.GetBackColorRefIDsByRefVideoId(objectID, idList);
			}
		}
		public void GetButtonIDsByRefSoundId(long objectID, Hashtable idList)
		{
			lock(m_accessor)
			{
				m_accessor.GetButtonIDsByRefSoundId(objectID, idList);
			}
		}
		public void GetRegionStyleIDsByRefFontId(long objectID, Hashtable idList)
		{
			lock(m_accessor)
			{
				m_accessor.GetRegionStyleIDsByRefFontId(objectID, idList);
			}
		}
		public void GetRegionSubTitleIDsByRefFontId(long objectID, Hashtable idList)
		{
			lock(m_accessor)
			{
				m_accessor.GetRegionSubTitleIDsByRefFontId(objectID, idList);
			}
		}
		public void GetButtonIDsByRefStillImageId(long objectID, Hashtable idList)
		{
			lock(m_accessor)
			{
				m_accessor.GetButtonIDsByRefStillImageId(objectID, idList);
			}
		}
		public void GetCompositionObjectIDsByRefStillImageId(long objectID, Hashtable idList)
		{
			lock(m_accessor)
			{
				m_accessor.GetCompositionObjectIDsByRefStillImageId(objectID, idList);
			}
		}
		#endregion
	}
}
