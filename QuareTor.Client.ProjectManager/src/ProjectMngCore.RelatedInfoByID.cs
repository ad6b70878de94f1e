/*
 * Clears stored references to one object from every graphics or subtitle asset that points at it,
 * and adds helpers to find objects by name, delete or re-identify a whole interactive (IG) or
 * presentation (PG) graphics asset, find a graphics asset's parent, and convert encode types.
 * UpdateRelatedInfo fetches the referencing objects, hands each to a handler chosen by its type,
 * and each handler edits the stored object and saves it through one of the two UpdateDBProc
 * overloads. A handler that changed a reference saves through the overload that also sets an
 * update flag on a further object found by GetDstUpdateObject. Every object saved, and every
 * object whose flag was set, is added once to the caller's relatedObjectIDs list, which lets the
 * caller see everything this pass touched.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Database;
using QuareTor.Objects;


using QuareTor.Objects.Asset;
using Resrc = QuareTor.Resource;

namespace QuareTor.Client.ProjectManager {

	public partial class ProjectMngCore {

		/// <summary>
		/// Returns Success when nothing references referencedID or when every handler succeeds, and
		/// otherwise returns the first failing handler's result, leaving later referencing objects
		/// unprocessed. relatedObjectIDs is taken by ref so that a null list can be replaced by a
		/// new one the caller receives.
		/// </summary>
		public AuthAppResult UpdateRelatedInfo(long referencedID, ref ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// The handlers and both UpdateDBProc overloads call Contains and Add on this list, so
			// it must not be null by then.
			if (relatedObjectIDs == null) {
				relatedObjectIDs = new ArrayList();
			}

			// The referenced object's type is passed to each handler, which uses it to decide
			// which of its reference fields can point at referencedID.
			ObjectType referencedType = GetObjectType(referencedID);
			Hashtable relatedInfo = GetRefInfoByRefObjectId(referencedID,
					referencedType);
			// As the loop reads it, the table maps the ID of each referencing object to that
			// object's ObjectType.
			if (relatedInfo != null) {
				foreach (long id in relatedInfo.Keys) {
					// The switch picks a handler by the type of the object that holds the
					// reference, not by the type of referencedID.
					switch ((ObjectType)relatedInfo[id]) {
					case ObjectType.IG: {
						result = UpdateRelatedInfoIG(id, referencedID,
								referencedType, relatedObjectIDs);
						break;
					}
					case ObjectType.IGPage: {
						result = UpdateRelatedInfoIGPage(id, referencedID,
								referencedType, relatedObjectIDs);
						break;
					}
					case ObjectType.IGEffect: {
						result = UpdateRelatedInfoIGEffect(id, referencedID,
								referencedType, relatedObjectIDs);
						break;
					}
					case ObjectType.PG: {
						result = UpdateRelatedInfoPG(id, referencedID,
								referencedType, relatedObjectIDs);
						break;
					}
					case ObjectType.PGDisplaySet: {
						result = UpdateRelatedInfoPGDisplaySet(id, referencedID,
								referencedType, relatedObjectIDs);
						break;
					}
					case ObjectType.TextST: {
						result = UpdateRelatedInfoTextST(id, referencedID,
								referencedType, relatedObjectIDs);
						break;
					}
					case ObjectType.TextSTDialogPresentation: {
						result = UpdateRelatedInfoDialogPresentation(id,
								referencedID, referencedType, relatedObjectIDs);
						break;
					}
					case ObjectType.IGButton: {
						result = UpdateRelatedInfoIGButton(id, referencedID,
								referencedType, relatedObjectIDs);
						break;
					}
					case ObjectType.IGButtonOverlapGroup: {
						result = UpdateRelatedInfoIGBOG(id, referencedID,
								referencedType, relatedObjectIDs);
						break;
					}
					case ObjectType.IGPGCompositionObject: {
						result = UpdateRelatedInfoCompositionObject(id,
								referencedID, referencedType, relatedObjectIDs);
						break;
					}
					}
					// Stops at the first failure and skips the Clear below, so objects already
					// saved stay saved and stay listed in relatedObjectIDs.
					if (!result.IsResultSuccess) {
						return result;
					}
				}
				relatedInfo.Clear();
			}
			// Reached with a null table, an empty table, or after every entry succeeded.
			result.Code = AuthAppResultCode.Success;

			return result;
		}

		/// <summary>
		/// Each handler fetches the stored object with its own type, and returns the initial Error
		/// result when the fetched object is not the expected class. IG, PG, display-set,
		/// text-subtitle and dialog handlers only touch back-colour references and always save
		/// through the overload without an update flag.
		/// </summary>
		private AuthAppResult UpdateRelatedInfoIG(long id, long referencedID,
				ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.IG);
			// A null or differently typed result from GetAsset fails the is test, so nothing is
			// saved and Error is returned.
			if (dbObj is DbInteractiveGraphics) {
				DbInteractiveGraphics dbIgs = (DbInteractiveGraphics)dbObj;
				UpdateRelatedInfoBackColorInfo(dbIgs.GetBackColorInfo(),
						referencedID, objectType);
				result = UpdateDBProc(id, dbIgs, relatedObjectIDs);
			}
			return result;
		}

		private AuthAppResult UpdateRelatedInfoIGPage(long id, long referencedID,
				ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.IGPage);
			if (dbObj is DbIgPage) {
				bool chgFlg = false;
				DbIgPage dbIgPage = (DbIgPage)dbObj;
				// When a button is the referenced object, the page's default activated and default
				// selected button references are cleared, each only if it is set and equals
				// referencedID.
				if (objectType == ObjectType.IGButton) {
					if (dbIgPage.IsDefaultActivatedButtonIdRefFlg()
							&& (dbIgPage.GetDefaultActivatedButtonIdRef() == referencedID)) {
						// The activated-button state is set to 1 at the same time as its reference
						// is cleared.
						dbIgPage
								.SetDefaultActivatedButtonState(1);
						dbIgPage.ClearDefaultActivatedButtonIdRef();
						chgFlg = true;
					}
					if (dbIgPage.IsDefaultSelectedButtonIdRefFlg()
							&& (dbIgPage.GetDefaultSelectedButtonIdRef() == referencedID)) {
						dbIgPage.ClearDefaultSelectedButtonIdRef();
						chgFlg = true;
					}
				}

				// Unlike the button and palette checks, this clears both default button references
				// whenever the referenced object is a button overlap group, without comparing any
				// stored ID to referencedID.
				if (objectType == ObjectType.IGButtonOverlapGroup) {
					dbIgPage.ClearDefaultActivatedButtonIdRef();
					dbIgPage.ClearDefaultSelectedButtonIdRef();
					chgFlg = true;
				}

				// A palette reference is cleared only when it is set and equals referencedID.
				if (objectType == ObjectType.IGPGPalette) {
					if (dbIgPage.IsPalletIdRefFlg()
							&& (dbIgPage.GetPalletIdRef() == referencedID)) {
						dbIgPage.ClearPalletIdRef();
						chgFlg = true;
					}
				}

				UpdateRelatedInfoBackColorInfo(dbIgPage.GetBackColorInfo(),
						referencedID, objectType);
				// chgFlg picks the save: a changed page also gets the update flag set on its
				// destination object, while an unchanged page is only written back and listed.
				if (chgFlg) {
					result = UpdateDBProc(id, ObjectType.IGPage, dbIgPage,
							true, relatedObjectIDs);
				} else {
					result = UpdateDBProc(id, dbIgPage, relatedObjectIDs);
				}
			}
			return result;
		}

		private AuthAppResult UpdateRelatedInfoIGEffect(long id, long referencedID,
				ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.IGEffect);
			if (dbObj is DbEffect) {
				bool chgFlg = false;
				DbEffect dbEffect = (DbEffect)dbObj;
				// Effects only hold a palette reference besides their back-colour information, so
				// a palette is the only referenced type that marks the effect as changed.
				if (objectType == ObjectType.IGPGPalette) {
					if (dbEffect.IsPalletIdRefFlg()
							&& (dbEffect.GetPalletIdRef() == referencedID)) {
						dbEffect.ClearPalletIdRef();
						chgFlg = true;
					}
				}

				UpdateRelatedInfoBackColorInfo(dbEffect.GetBackColorInfo(),
						referencedID, objectType);
				if (chgFlg) {
					result = UpdateDBProc(id, ObjectType.IGPage, dbEffect, true,
							relatedObjectIDs);
				} else {
					result = UpdateDBProc(id, dbEffect, relatedObjectIDs);
				}
			}
			return result;
		}

		private AuthAppResult UpdateRelatedInfoPG(long id, long referencedID,
				ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.PG);
			if (dbObj is DbPresentationGraphics) {
				DbPresentationGraphics dbPgsd = (DbPresentationGraphics)dbObj;
				UpdateRelatedInfoBackColorInfo(dbPgsd.GetBackColorInfo(),
						referencedID, objectType);
				result = UpdateDBProc(id, dbPgsd, relatedObjectIDs);
			}
			return result;
		}

		private AuthAppResult UpdateRelatedInfoPGDisplaySet(long id,
				long referencedID, ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.PGDisplaySet);
			if (dbObj is DbPgDisplaySet) {
				DbPgDisplaySet dbPsds = (DbPgDisplaySet)dbObj;
				UpdateRelatedInfoBackColorInfo(dbPsds.GetBackColorInfo(),
						referencedID, objectType);
				result = UpdateDBProc(id, dbPsds, relatedObjectIDs);
			}
			return result;
		}

		private AuthAppResult UpdateRelatedInfoTextST(long id, long referencedID,
				ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.TextST);
			if (dbObj is DbTextSubtitle) {
				DbTextSubtitle dbTst = (DbTextSubtitle)dbObj;
				UpdateRelatedInfoBackColorInfo(dbTst.GetBackColorInfo(),
						referencedID, objectType);
				result = UpdateDBProc(id, dbTst, relatedObjectIDs);
			}
			return result;
		}

		private AuthAppResult UpdateRelatedInfoDialogPresentation(long id,
				long referencedID, ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.TextSTDialogPresentation);
			if (dbObj is DbDialogPresentation) {
				DbDialogPresentation dbDpcs = (DbDialogPresentation)dbObj;
				UpdateRelatedInfoBackColorInfo(dbDpcs.GetBackColorInfo(),
						referencedID, objectType);
				result = UpdateDBProc(id, dbDpcs, relatedObjectIDs);
			}
			return result;
		}

		private AuthAppResult UpdateRelatedInfoIGButton(long id, long referencedID,
				ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.IGButton);
			if (dbObj is DbButton) {
				bool chgFlg = false;
				DbButton dbBtn = (DbButton)dbObj;
				// For each of the four navigation neighbours (upper, lower, left, right) that is
				// set and equals the referenced button's ID, the link is replaced with this
				// button's own id. Example: button 5 with upper link 9 and referencedID 9 ends
				// with upper link 5.
				if (objectType == ObjectType.IGButton) {
					if (dbBtn.IsUpperButtonIdRefFlg()
							&& (dbBtn.GetUpperButtonIdRef() == referencedID)) {
						dbBtn.SetUpperButtonIdRef(id);
						chgFlg = true;
					}
					if (dbBtn.IsLowerButtonIdRefFlg()
							&& (dbBtn.GetLowerButtonIdRef() == referencedID)) {
						dbBtn.SetLowerButtonIdRef(id);
						chgFlg = true;
					}
					if (dbBtn.IsLeftButtonIdRefFlg()
							&& (dbBtn.GetLeftButtonIdRef() == referencedID)) {
						dbBtn.SetLeftButtonIdRef(id);
						chgFlg = true;
					}
					if (dbBtn.IsRightButtonIdRefFlg()
							&& (dbBtn.GetRightButtonIdRef() == referencedID)) {
						dbBtn.SetRightButtonIdRef(id);
						chgFlg = true;
					}
				}

				// Removes referencedID from the object-data ID lists of the normal, selected and
				// activated states, skipping any state that is null.
				if (objectType == ObjectType.IGPGObject) {
					DbButton.NormalStateInfo normalSInfo = dbBtn
							.GetNormalStateInfo();
					if (normalSInfo != null) {
						normalSInfo.RemoveObjectDataIdList(referencedID);
					}
					DbButton.SelectedStateInfo selectedSInfo = dbBtn
							.GetSelectedStateInfo();
					if (selectedSInfo != null) {
						selectedSInfo.RemoveObjectDataIdList(referencedID);
					}
					DbButton.ActivatedStateInfo activatedSInfo = dbBtn
							.GetActivatedStateInfo();
					if (activatedSInfo != null) {
						activatedSInfo.RemoveObjectDataIdList(referencedID);
					}
					// Set for any object reference, whether or not referencedID was in any of the
					// three lists, so this case always saves with the update flag.
					chgFlg = true;
				}

				// Only the selected and activated states are checked for a sound reference; each
				// is cleared only when set and equal to referencedID.
				if (objectType == ObjectType.Sound) {
					DbButton.SelectedStateInfo selectedSInfo = dbBtn
							.GetSelectedStateInfo();
					if ((selectedSInfo != null)
							&& (selectedSInfo.IsSoundIdRefFlg())
							&& (selectedSInfo.GetSoundIdRef() == referencedID)) {
						selectedSInfo.ClearSoundIdRef();
						chgFlg = true;
					}
					DbButton.ActivatedStateInfo activatedSInfo = dbBtn
							.GetActivatedStateInfo();
					if ((activatedSInfo != null)
							&& (activatedSInfo.IsSoundIdRefFlg())
							&& (activatedSInfo.GetSoundIdRef() == referencedID)) {
						activatedSInfo.ClearSoundIdRef();
						chgFlg = true;
					}
				}

				if (chgFlg) {
					result = UpdateDBProc(id, ObjectType.IGButton, dbBtn, true,
							relatedObjectIDs);
				} else {
					result = UpdateDBProc(id, dbBtn, relatedObjectIDs);
				}
			}
			return result;
		}

		private AuthAppResult UpdateRelatedInfoIGBOG(long id, long referencedID,
				ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.IGButtonOverlapGroup);
			if (dbObj is DbBog) {
				bool chgFlg = false;
				DbBog dbBog = (DbBog)dbObj;
				// The group's default valid button reference is cleared only when the referenced
				// object is a button and the stored reference is set and equals referencedID.
				if (objectType == ObjectType.IGButton
						&& dbBog.IsDefaultValidButtonIdRefFlg()
						&& (dbBog.GetDefaultValidButtonIdRef() == referencedID)) {
					dbBog.ClearDefaultValidButtonIdRef();
					chgFlg = true;					

				}
				if (chgFlg) {
					result = UpdateDBProc(id, ObjectType.IGButtonOverlapGroup, dbBog, true,
							relatedObjectIDs);
				} else {
					result = UpdateDBProc(id, dbBog, relatedObjectIDs);
				}
			}
			return result;
		}

		private AuthAppResult UpdateRelatedInfoCompositionObject(long id,
				long referencedID, ObjectType objectType, ArrayList relatedObjectIDs) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			object dbObj = access.GetAsset(id, ObjectType.IGPGCompositionObject);
			if (dbObj is DbComposition) {
				bool chgFlg = false;
				DbComposition dcst = (DbComposition)dbObj;
				// Clearing the object reference also turns the cropping flag off, so cropping is
				// not left on for a composition that no longer has an object.
				if (objectType == ObjectType.IGPGObject
						&& dcst.IsObjectIdRefFlg()
						&& (dcst.GetObjectIdRef() == referencedID)) {
					dcst.ClearObjectIdRef();
					dcst.SetCroppingFlag(false);
					chgFlg = true;

				}
				// The window reference is handled on its own, so a composition can lose its window
				// while keeping its object, or the reverse.
				if (objectType == ObjectType.IGPGWindow
						&& dcst.IsWindowIdRefFlg()
						&& (dcst.GetWindowIdRef() == referencedID)) {
					dcst.ClearWindowIdRef();
					chgFlg = true;

				}

				if (chgFlg) {
					result = UpdateDBProc(id, ObjectType.IGPGCompositionObject, dcst, true,
							relatedObjectIDs);
				} else {
					result = UpdateDBProc(id, dcst, relatedObjectIDs);
				}
			}
			return result;
		}

		/// <summary>
		/// Clears a video reference when a video is the referenced object, and an image reference
		/// when an object is the referenced object, each only if set and equal to referencedID.
		/// Returns whether anything was cleared; null back-colour information returns false.
		/// </summary>
		private bool UpdateRelatedInfoBackColorInfo(
				DbBackColorInfo dbBackColorInfo, long referencedID,
				ObjectType objectType) {
			bool chgFlg = false;
			if (dbBackColorInfo != null) {
				if ((objectType == ObjectType.Video)
						&& (dbBackColorInfo.IsVideoRefFlg())
						&& (dbBackColorInfo.GetVideoRef() == referencedID)) {
					dbBackColorInfo.ClearVideoRef();
					chgFlg = true;
				}
				if ((objectType == ObjectType.IGPGObject)
						&& (dbBackColorInfo.GetImageRef() == referencedID)
						&& (dbBackColorInfo.IsImageRefFlg())) {
					dbBackColorInfo.ClearImageRef();
					chgFlg = true;
				}
			}
			return chgFlg;
		}

		/// <summary>
		/// Writes the object and, only when that succeeds, lists its id; a failed write is returned
		/// without touching the list.
		/// </summary>
		private AuthAppResult UpdateDBProc(long id, object dbObj,
				ArrayList relatedObjectIDs) {
			AuthAppResult result = access.SetAsset(dbObj);
			if (result.IsResultSuccess && !relatedObjectIDs.Contains(id)) {
				relatedObjectIDs.Add(id);
			}
			return result;
		}

		/// <summary>
		/// Writes the object, lists its id on success, then asks GetDstUpdateObject for a further
		/// object and sets that object's update flag to updateFlag. Every call in this file passes
		/// true.
		/// </summary>
		private AuthAppResult UpdateDBProc(long id, ObjectType objctType,
				object dbObj, bool updateFlag, ArrayList relatedObjectIDs) {
			AuthAppResult result = access.SetAsset(dbObj);
			if (result.IsResultSuccess) {
				if (!relatedObjectIDs.Contains(id)) {
					relatedObjectIDs.Add(id);
				}

				// -1 and Unknown are only starting values; they are used only when
				// GetDstUpdateObject returns true.
				long updateId = -1L;
				ObjectType updateObjectType = ObjectType.Unknown;
				// When no destination object is found, the result of the write above is returned
				// unchanged.
				if (GetDstUpdateObject(id, objctType, ref updateId,
						ref updateObjectType)) {
					result = access.SetUpdateFlag(updateId, updateObjectType,
							updateFlag);
					// If setting the flag fails, id stays listed because its write already
					// succeeded, but the failing flag result is returned.
					if (result.IsResultSuccess && !relatedObjectIDs.Contains(updateId)) {
						relatedObjectIDs.Add(updateId);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Asks the data layer for objects matching name and type, converts each with the function
		/// registered in assetFunc for its ObjectType, and appends the non-null ones to the
		/// caller's list, which must be non-null. The data layer's result is returned whatever the
		/// conversions produced.
		/// </summary>
		public AuthAppResult GetObjectByName(string name, ObjectType objectType,
				ArrayList foundObjects) {
			ArrayList foundDbObjects = new ArrayList();
			AuthAppResult result = access.GetObjectByName(name, objectType,
					foundDbObjects);
			foreach (IDbDataObject dbObject in foundDbObjects) {
				// The data-layer type of each found object is converted back to an ObjectType to
				// choose its conversion function.
				ObjectType type = access.ConvertToObjectType((DbDataObjectType) dbObject
						.GetDataObjectType());
				object obj = ((AssetFunc)assetFunc[type]).GetFunc(dbObject);
				if (obj != null) {
					foundObjects.Add(obj);
				}
			}
			return result;
		}

		/// <summary>
		/// Same conversion as the overload above, but the data layer matches by name among the
		/// children of parenteID instead of by type.
		/// </summary>
		public AuthAppResult GetObjectByName(string name, long parenteID,
				ArrayList foundObjects) {
			ArrayList foundDbObjects = new ArrayList();
			AuthAppResult result = access.GetObjectByName(name, parenteID,
					foundDbObjects);
			foreach (IDbDataObject dbObject in foundDbObjects) {
				ObjectType type = access.ConvertToObjectType((DbDataObjectType) dbObject
						.GetDataObjectType());
				object obj = ((AssetFunc)assetFunc[type]).GetFunc(dbObject);
				if (obj != null) {
					foundObjects.Add(obj);
				}
			}
			return result;
		}

		/**
		 * <summary>
		 * IG/PGアセットの下位アセットリストを取得します。<br>
		 * グラフィックエポックアセットの削除を行います。<br>
		 * IG/PGアセットの下位アセットリストを取得し,一括削除を行います。<br>
		 *
		 * @param id IG/PGの内部ID
		 * @return 削除結果
		 * </summary>
		 */
		public AuthAppResult RemoveGraphicES(long id) {
			// Stays Error, and no child is removed, when the ID is neither an IG nor a PG, when
			// the asset is not the expected class, or when the child list cannot be collected.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			ArrayList childObjIDs = new ArrayList();
			ObjectType objectType = access.GetObjectTypeFromID(id);
			if (objectType == ObjectType.IG) {
				Object asset = GetAsset(id, ObjectType.IG);
				// The child list is collected from the asset while it still holds its epochs; only
				// then are the epochs cleared, the name set to empty and the asset saved, so the
				// asset itself is kept while its children are deleted below.
				if (asset is IGAsset
						&& GetChildObjectInfo(ObjectType.IG, asset, true,
								ref childObjIDs)) {
					((IGAsset) asset).ClearEpochs();
					((IGAsset) asset).Name = "";
					result = SetAsset(asset);
				}
			} else if (objectType == ObjectType.PG) {
				Object asset = GetAsset(id, ObjectType.PG);
				if (asset is PGAsset
						&& GetChildObjectInfo(ObjectType.PG, asset, true,
								ref childObjIDs)) {
					((PGAsset) asset).ClearEpochs();
					((PGAsset) asset).Name = "";
					result = SetAsset(asset);
				}
			}

			if (result.IsResultSuccess) {
				// Children are removed in list order and the loop stops at the first failure,
				// leaving the remaining children in place.
				foreach (ObjectInfo objInfo in childObjIDs) {
					// 子アセットリストの削除を行う
					result = RemoveAsset(objInfo.ObjectID, objInfo.ObjectType);
					if (!result.IsResultSuccess) {
						break;
					}
				}
			}
			// Unreferenced ODS cleanup runs only after the asset save and every child removal
			// succeeded.
			if (result.IsResultSuccess) {
				RemoveUnreferencedODS();
			}

			return result;
		}

		/**
		 * <summary>
		 * IG/PGアセットの外部IDの入れ替えを行います。<br>
		 * 上位階層アセットの外部IDの入れ替えを行います。<br>
		 *
		 * @param currentID カレントな外部ID
		 * @param orgID     差し替え元の外部ID
		 * @return 入れ替え結果
		 * </summary>
		 */
		public AuthAppResult ExchangeIDofGraphicES(long currentID, long orgID) {
			// Moves an IG or PG asset from currentID to orgID. Example: with currentID 200 and
			// orgID 100, each epoch's parent becomes 100, asset 200 is removed, and the asset is
			// saved again with ID 100, marked updated and virtual.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			ObjectType objectType = access.GetObjectTypeFromID(currentID);
			if ((objectType == ObjectType.IG) || (objectType == ObjectType.PG)) {
				Object asset = GetAsset(currentID, objectType);
				if (asset is GraphBaseAsset) {
					GraphBaseAsset graphicES = (GraphBaseAsset) asset;
					// Success is set before the loop so that an asset with no epochs still goes on
					// to the ID change.
					result.Code = AuthAppResultCode.Success;

					// Each epoch is saved with its new parent as it goes; a failure stops the
					// loop, and the epochs already saved keep the new parent.
					foreach (IGPGEpoch esAsset in graphicES.Epochs) {
						esAsset.ParentObjectID = orgID;
						result = SetAsset(esAsset);
						if (!result.IsResultSuccess) {
							break;
						}
					}

					// The in-memory asset is changed first, but the stored copy is removed by
					// currentID and then saved under orgID, so the removal must come before the
					// save.
					if (result.IsResultSuccess) {
						graphicES.ID = orgID;
						graphicES.UpdateFlag = true;
						graphicES.IsVirtual = true;

						if (result.IsResultSuccess) {
							result = RemoveAsset(currentID, objectType);
						}
						if (result.IsResultSuccess) {
							result = SetAsset(graphicES);
						}
					}
				}
			}
			return result;
		}

		/**
		 * <summary>
		 * iGアセットの親アセットのオブジェクトを取得する。
		 * </summary>
		 *
		 * @param asset   アセット
		 * @return 親アセット
		 */
		private Object GetParentAssetOfGraphicES(Object asset) {
			// Returns null for anything that is not an IAssetObject; otherwise looks the parent up
			// from the asset's own ID, type and parent ID.
			Object result = null;
			if (asset is IAssetObject) {
				IAssetObject targetAsset = (IAssetObject) asset;
				result = GetParentAssetOfGraphicES(targetAsset.ID,
						targetAsset.ObjectType, targetAsset.ParentObjectID);
			}
			return result;
		}

		private Object GetParentAssetOfGraphicES(long id, ObjectType type,
				long prentId) {
			Object result = null;
			// Maps each graphics type to its parent's type: IG epoch to IG, display set to epoch,
			// page to display set, effect sequence and button overlap group to page, effect to
			// effect sequence, button to overlap group, and the same epoch, display set and page
			// chain for PG. Types without a case return null.
			switch (type) {
			case ObjectType.IGEpoch:
				result = this.GetAsset(prentId, ObjectType.IG);
				break;
			case ObjectType.IGDisplaySet:
				result = this.GetAsset(prentId, ObjectType.IGEpoch);
				break;
			case ObjectType.IGPage:
				result = this.GetAsset(prentId, ObjectType.IGDisplaySet);
				break;
			case ObjectType.IGEffectSequence:
				result = this.GetAsset(prentId, ObjectType.IGPage);
				break;
			case ObjectType.IGEffect:
				result = this.GetAsset(prentId, ObjectType.IGEffectSequence);
				break;
			case ObjectType.IGButtonOverlapGroup:
				result = this.GetAsset(prentId, ObjectType.IGPage);
				break;
			case ObjectType.IGButton:
				result = this.GetAsset(prentId, ObjectType.IGButtonOverlapGroup);
				break;

			// Compositions, windows and palettes are looked up under prentId with type Unknown
			// rather than a specific parent type.
			case ObjectType.IGPGCompositionObject:
				result = this.GetAsset(prentId, ObjectType.Unknown);
				break;
			case ObjectType.IGPGWindow:
				result = this.GetAsset(prentId, ObjectType.Unknown);
				break;

			case ObjectType.IGPGPalette:
				result = this.GetAsset(prentId, ObjectType.Unknown);
				break;

			case ObjectType.PGEpoch:
				result = this.GetAsset(prentId, ObjectType.PG);
				break;
			case ObjectType.PGDisplaySet:
				result = this.GetAsset(prentId, ObjectType.PGEpoch);
				break;
			case ObjectType.PGPage:
				result = this.GetAsset(prentId, ObjectType.PGDisplaySet);
				break;
			}

			return result;
		}

		/**
		 * <summary>
		 * オブジェクトタイプと紐付くファイルパスリストを取得する。
		 * </summary>
		 * @param objectTypes   検索対象のオブジェクトタイプ
		 * @param includesVirtualAssets true:仮想アセット含む false 仮想アセットを除く
		 *
		 * @return 参照付いているリソースのパスを、オブジェクトタイプごとにマッピングしたハッシュマップ
		 */
		public IDictionary GetDependentFilePathsByObjectTypes(
				ObjectType[] objectTypes, bool includesVirtualAssets) {
			// Converts each ObjectType to its data-layer type, keeping input order; an empty array
			// yields an empty query, and a null array throws when iterated.
			ArrayList list = new ArrayList();
			foreach (ObjectType type in objectTypes) {
				DbDataObjectType dbType = access.ConvertToDbDataObjectType(type);
				list.Add(dbType);
			}
			// The typed array is built from the ArrayList so the data layer receives a
			// DbDataObjectType[] rather than an object array.
			DbDataObjectType[] dbTypes = (DbDataObjectType[]) list
					.ToArray(typeof(DbDataObjectType));
			return access.GetDependentFilePathsByDbDataObjectTypes(dbTypes,
					includesVirtualAssets);
		}

		/**
		 * <summary>
		 * IDと紐付くファイルパスリストを取得する。
		 * </summary>
		 * @param id   内部ID
		 * @param includesVirtualAssets true:仮想アセット含む false 仮想アセットを除く
		 *
		 * @return 当該IDに参照付いているリソースのパスのリスト
		 */
		public String[] GetDependentFilePathsByID(long id,
				bool includesVirtualAssets) {
			// Passes straight through to the data layer with the same virtual-asset choice.
			return access.GetDependentFilePathsByID(id, includesVirtualAssets);
		}

		/**
		 * <summary>
		 * オーディオアセットの符号化タイプを取得します。<br>
		 *
		 * @param id  内部ID
		 * @return 符号化タイプ
		 * </summary>
		 */
		public CodingType GetCodingTypeByID(long id) {
			// Reads the data-layer encode type stored for the ID and converts it with
			// ConvertToCondingType below.
			return ConvertToCondingType(access.GetDbEncodeTypeByID(id));
		}

		/**
		 * <summary>
		 * 符号化タイプを変換します。
		 *
		 * @param dbEncodeType DB層の符号化タイプ
		 * @return 変換後の符号化タイプ
		 * </summary>
		 */
		public static CodingType ConvertToCondingType(DbEncodeType dbEncodeType) {
			// Each encode type maps to the coding type of the same kind; Unknown, and any value not
			// listed here, maps to Unknown.
			CodingType result = CodingType.Unknown;
			switch (dbEncodeType) {
			case DbEncodeType.Video_MPEG2:
				result = CodingType.Video_MPEG2;
				break;
			case DbEncodeType.Video_MPEG4AVC:
				result = CodingType.Video_MPEG4AVC;
				break;
			case DbEncodeType.Video_VC1:
				result = CodingType.Video_VC1;
				break;
			case DbEncodeType.Audio_Wave:
				result = CodingType.Audio_Wave;
				break;
			case DbEncodeType.Audio_AC3:
				result = CodingType.Audio_AC3;
				break;
			case DbEncodeType.Audio_DTS:
				result = CodingType.Audio_DTS;
				break;
			case DbEncodeType.Audio_DTSHD:
				result = CodingType.Audio_DTSHD;
				break;
			case DbEncodeType.Audio_DolbyLossless:
				result = CodingType.Audio_DolbyLossless;
				break;
			case DbEncodeType.Audio_DolbyDigitalPlus_Primary:
				result = CodingType.Audio_DolbyDigitalPlus_Primary;
				break;
			case DbEncodeType.Audio_DolbyDigitalPlus_Secondary:
				result = CodingType.Audio_DolbyDigitalPlus_Secondary;
				break;
			case DbEncodeType.Audio_DTSHDLBR_Secondary:
				result = CodingType.Audio_DTSHDLBR_Secondary;
				break;
			case DbEncodeType.PresentionGraphics:
				result = CodingType.PresentionGraphics;
				break;
			case DbEncodeType.InteractiveGraphics:
				result = CodingType.InteractiveGraphics;
				break;
			case DbEncodeType.TextSubtitle:
				result = CodingType.TextSubtitle;
				break;
			case DbEncodeType.Still_TIFF:
				result = CodingType.Still_TIFF;
				break;
			case DbEncodeType.Still_PNG:
				result = CodingType.Still_PNG;
				break;
			// The data-layer member Still_ODSImage pairs with the member spelled Still_OSDImage
			// here, so a rename on either side must keep this pairing.
			case DbEncodeType.Still_ODSImage:
				result = CodingType.Still_OSDImage;
				break;
			case DbEncodeType.Font_OpenType:
				result = CodingType.Font_OpenType;
				break;
			case DbEncodeType.Sound_Wave:
				result = CodingType.Sound_Wave;
				break;
			case DbEncodeType.Jar:
				result = CodingType.Jar;
				break;
			case DbEncodeType.Unknown:
				break;
			}
			return result;
		}

	} // end of class ProjectMngCore
} // end of namespace Client.ProjectManager
