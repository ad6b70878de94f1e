/*
 * Deletes, renames and moves assets in a project through the shared projectManager, keeping parent
 * child lists, graphic virtual flags, ODS pools, numbering and referencing objects consistent. The
 * first RemoveAsset deletes one asset, its children and its parent link. The second deletes a
 * batch in stages: it reorders the batch, unlinks graphic objects from their parents and updates
 * the objects that still refer to the removed ones. It then deletes held-back objects that are no
 * longer referenced, removes the folders that hold nothing still in use, and renumbers pages or
 * buttons. Every failure returns an AuthAppResult rather than throwing.
 */
using System;
using QuareTor.Common;
using QuareTor.Resource;
using QuareTor.Objects;
using QuareTor.Common.Interface;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using System.Collections;

namespace QuareTor.Engine.Data
{
	/// <summary>
	/// DataEditorEngine 的摘要描述。
	/// </summary>
	public partial class DataEditorEngine : IEngineControlIF
	{
		#region 刪除相關
		/// <summary>
		/// 移除Asset
		/// </summary>
		/// <param name="parentObject">Asset所屬的父物件</param>
		/// <param name="assetID">AssetID</param>
		/// <param name="objectType">Asset物件型態</param>
		/// <param name="refCheckFlag">資料引用關係檢查有無檢查之Flag(true 檢查)</param>
		/// <param name="removeIndex">刪除graphic Index</param>
		/// <returns>AuthAppResult：回傳結果與回傳碼</returns>
		public AuthAppResult RemoveAsset(object parentObject, long assetID,
											ObjectType objectType, bool refCheckFlag, ref int removeIndex)
		{
			// Stays 0 unless the parent is an IGPGObject, in which case GetPageIndex fills it. The
			// IGPage case further down passes it to RenewPageID.
			byte pageIndex = 0;

			// Parent
			ObjectType parentType = ObjectType.ProjectInfo;
			// A null parent means the asset sits directly in a folder, so the parent type is
			// Folder; otherwise the parent must implement IAssetObject or the cast throws.
			if (parentObject == null)
			{
				parentType = Common.ObjectType.Folder;
			}
			else
			{
				parentType = ((IAssetObject)parentObject).ObjectType;
			}

			//Virtual flag 檢查
			FetchGraphicAsset((IAssetObject)parentObject, true);	//Parent 物件的Virtual Flag 同步
															//刪除時，更新Parent Virtual Flag
			AuthAppResult rslt = new AuthAppResult(AuthAppResultCode.Success);

			//Child Type BC 需求
			ArrayList childObjectInfoList = new ArrayList();

			//remove ButtonOverlapGroup 逆向修正用
			long removeBogID = 0;
			// removeBogID always holds assetID here, so IsAssetReferenced checks the asset being
			// removed, whatever its type.
			removeBogID = assetID;
			bool bButtonRef = false;                    //不能被Asset刪除的Bog
			// A ButtonOverlapGroup also counts as referenced when a button in it is the page's
			// activated or selected button, or the neighbor of a button in another BOG on the same
			// page.
			if (ObjectType.IGButtonOverlapGroup == objectType)
			{
				// Remove
				object bogRemoveAssset = projectManager.GetAsset(assetID, objectType);
                // A missing asset or one of another type returns a bare Error before any state has
                // changed.
                if (!(bogRemoveAssset is ButtonOverlapGroup))
                {
                    rslt.Code = AuthAppResultCode.Error;
                    return rslt;
                }
				ButtonOverlapGroup removeBog = (ButtonOverlapGroup)bogRemoveAssset;

                //圖形引用檢查
				//同一Parent下Button與BOG的引用關係中，有跟其他Bog有關係者
				if (IsButtonReference(removeBog) == true)
				{
					bButtonRef = true;
				}
			}
			
			//資料引用關係檢查
			object removeAssset = projectManager.GetAsset(assetID, objectType);
			// When refCheckFlag is false, a referenced asset is still removed; only the error
			// return is skipped.
			if (projectManager.IsAssetReferenced(removeBogID) || projectManager.IsGraphicAssetReferenced(objectType, assetID)
				|| (bButtonRef == true))
			{
				if (refCheckFlag == true)
				{
					return WrapErrMsgOutPut(AuthAppResultCode.RemoveErrorReferencedObject, ((IAssetObject)removeAssset).Name);
				}
			}

			// The index is read before the parent's child list changes, so removeIndex reports the
			// position the object held. The caller receives it by ref.
			rslt = GetGraphicObjectIndex(parentObject, removeAssset, ref removeIndex);
			if (rslt.IsResultSuccess == false)
			{
				return rslt;
			}

			//圖形Element 
			if (IsGraphicElement(objectType))
			{
				#region 圖形Element
				// 取得Child
				if (projectManager.GetChildObjectInfo(objectType, removeAssset, true, ref childObjectInfoList) == false)
				{
					rslt.Code = AuthAppResultCode.Error;
					return rslt;
				}
				// 取得Parent的Virtual旗標
				bool oldVirtual = false;
				if (SetVirtualFlagGraphicAsset(removeAssset, true, ref oldVirtual) == false)
				{
					return WrapErrMsgOutPut(AuthAppResultCode.Error,  DataEngineErrMsg.ApplicationError);
				}
				#endregion
			}
			// IGPage的情形
			if (ObjectType.IGPGObject == parentType)
			{
				// The page index is needed before RemoveChildInfoFromParentObject, which changes
				// the positions inside the parent.
				rslt = GetPageIndex(parentObject, assetID, ref pageIndex);
				if (rslt.IsResultSuccess == false)
				{
					return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
				}
			}
			//刪除父物件記錄	2005/02/25
            if (IsParentObjectTypeFolder(objectType) == false &&
				RemoveChildInfoFromParentObject(parentObject, objectType, assetID) == false)
			{
				return WrapErrMsgOutPut(AuthAppResultCode.Error,  DataEngineErrMsg.ApplicationError);
			}

			//for PG Time Stamp
			bool bODS = false;
			// Removing a PG object or an ODS pool, either directly or as a child, triggers the ODS
			// cleanup after the deletions.
			if (objectType == ObjectType.IGPGObject || objectType == ObjectType.ODSPool)
			{
				bODS = true;
			}

			//刪除Asset
			foreach (ObjectInfo objInfo in childObjectInfoList)
			{
				rslt = WrapRemoveAsset(objInfo.ObjectID, objInfo.ObjectType);
				if (rslt.IsResultSuccess == false)
				{
					return WrapErrMsgOutPut(AuthAppResultCode.Error,  DataEngineErrMsg.ApplicationError);
				}
				if (objInfo.ObjectType == ObjectType.IGPGObject || objInfo.ObjectType == ObjectType.ODSPool)
				{
                    bODS = true;
				}
			}

			FontAsset fontAsset;
			if (objectType == ObjectType.Font)
			{
				// Fonts are deleted through RemoveFontAsset together with their font file name ID
				// instead of WrapRemoveAsset. A non-virtual font also goes through RemoveBdmvFont,
				// and that result becomes rslt.
				if (removeAssset is FontAsset == false)
				{
					return WrapErrMsgOutPut(AuthAppResultCode.Error,  DataEngineErrMsg.ApplicationError);
				}
				fontAsset = (FontAsset)removeAssset;
				rslt = projectManager.RemoveFontAsset(assetID, (long)fontAsset.FontFileNameID);
				if (rslt.IsResultSuccess == false)
				{
					return WrapErrMsgOutPut(AuthAppResultCode.Error,  DataEngineErrMsg.ApplicationError);
				}
				//BDMV的情形，對DS要修正字體指到的檔案名
				if(fontAsset.IsVirtual == false)
				{
					rslt = RemoveBdmvFont(fontAsset.FontFileNameID);
				}
			}
			else
			{
				if (objectType == ObjectType.Jar)
				{
	                //刪除jar file
	                Jar jarAsset = (Jar)removeAssset;
	                // The JAR file name is the BDID padded to five digits, so BDID 12 gives
	                // "00012.jar". The file is removed before the asset record.
	                projectManager.RemoveBDFile(BDROM_FILETYPE.JAR, jarAsset.BDID.ToString("00000") + ".jar");
				}
				rslt = WrapRemoveAsset(assetID, objectType);
			}
							

			if (rslt.IsResultSuccess == false)
			{
				return WrapErrMsgOutPut(AuthAppResultCode.Error,  DataEngineErrMsg.ApplicationError);
			}

			//PG Time Stamp
			if (bODS)
			{
				//ods 有移除時需整理ods offset table
				projectManager.RemoveUnreferencedODS();
			}
            
            
			// Page的ID排序 2005/05/31 Check Project Convert
			#region 依Page編號更新GID的欄位
	        switch (objectType)
	        {
				// The type-specific follow-up below runs only after the asset is gone; each case
				// puts its own result in rslt.
				case ObjectType.IGPage :
					if (parentObject == null)
					{
						return WrapErrMsgOutPut(AuthAppResultCode.Error,  DataEngineErrMsg.ApplicationError);
					}
					SystemInfo info = projectManager.GetSystemInfo();
					// Pages are renumbered from the removed page's index only under FillEmptyID
					// numbering; other numbering types leave IDs as they are.
					if (info.NumberingType == SystemInfo.NumberingIDType.FillEmptyID)
					{
						rslt = RenewPageID(((IAssetObject)parentObject).ID, pageIndex, parentObject);
					}
					break;
				case ObjectType.Sound :
					//檢查Wave檔是否大於256k
					rslt = CheckSoundWaveTotalSize();
					break;
				case ObjectType.IGPGPalette :
					// Palette removal clears page references only when the palette belonged to a
					// PG object.
					if (ObjectType.IGPGObject == parentType)
					{
						if (ClearAllPageRefPalette(parentObject, assetID) == false)
						{
							return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
						}
					}
					break;
				case ObjectType.IGEffect :
					if (ObjectType.IGPGCompositionObject == parentType)
					{
						// After an effect leaves a composition object, the minimum effect duration
						// is recomputed from what remains.
						rslt = SetMinEffectDurationValue(parentObject);
					}
					break;
				default :
					break;
			}
			#endregion
           
			return rslt;		

		}
        /// <summary>
        /// Batch removal. Graphic objects and their children are unlinked first. The referencing
        /// objects are then updated through UpdateAssetRelatedInfo, and the collected assets are
        /// deleted. The out lists report removed assets with their index, removed folders, and
        /// changed objects for broadcast.
        /// </summary>
        public AuthAppResult RemoveAsset(ArrayList removeObjectList, Hashtable refObjectList, 
                                         ref ArrayList removeAssetBcInfo, ref ArrayList removeFolderBcInfo, ref ArrayList updateBcInfo)
        {
            AuthAppResult rslt = new AuthAppResult(AuthAppResultCode.Success);
            ArrayList removeList = new ArrayList();
            Hashtable removeFolderList = new Hashtable();
            Hashtable deleteObjectList = new Hashtable();
            ArrayList updateRemoveList = new ArrayList();//整理過刪除順序的removeObjectList
            object firstGraphicVirtualObject = null;
            // A shallow copy, so entries can be dropped without changing the caller's table.
            // refObjectList is still read below to look up each ID's type.
            Hashtable refInfofromSelectedObject = (Hashtable)refObjectList.Clone();

            // Effects that are still referenced go into deleteObjectList keyed by ID and are
            // retried after the references have been updated. All the rest go into
            // updateRemoveList with graphic elements first.
            ArrangeDeleteObject(removeObjectList, ref updateRemoveList, ref deleteObjectList);

            #region 移除圖形相關資料
            bool bODS = false;
            bool bPage = false;
            bool bButton = false;
            bool bEffect = false;
            // Keeps the parent of the last graphic object unlinked in the loop. The deferred pass
            // and the final renumbering use it.
            object parentObject = null;
            // pageIndex and buttonRemoveIndex keep the smallest index removed across the batch,
            // and -1 means none. Renumbering starts from that lowest position.
            int pageIndex=-1;//PageIndex
            int buttonRemoveIndex = -1;	//btn_Remove

            // Playlists, Titles, MovieObjects and clips are dropped from the reference set, so
            // UpdateAssetRelatedInfo is never asked to update them here (the stream engine has
            // already taken a removed stream out of its clips).
            foreach (DictionaryEntry refEntry in refObjectList)
            {
                ObjectType refType = (ObjectType)refEntry.Value;
                if (ObjectType.PlayList == refType || ObjectType.Title == refType || ObjectType.MovieObject == refType || ObjectType.ClipInfo == refType)
                {
                    if (refInfofromSelectedObject.Contains(refEntry.Key) == true)
                    {
                        refInfofromSelectedObject.Remove(refEntry.Key);
                    }
                }
            }

            foreach (IAssetObject removeObject in updateRemoveList)
            {
                int removeIndex = -1;

                // Folders are only recorded; whether each one is really deleted is decided after
                // the still-referenced objects are known.
                if (ObjectType.Folder == removeObject.ObjectType)
                {
                    //folder 只要收集ID,不用處理Graphic 物件
                    removeFolderList.Add(removeObject.ID, removeObject.ObjectType);
                    continue;
                }
                if (IsGraphicElement(removeObject.ObjectType))
                {
                    #region Graphic物件
                    // 取得Child
                    ArrayList childObjInfoList = new ArrayList();
                    object asset = projectManager.GetAsset(removeObject.ID, removeObject.ObjectType);
                    // The asset and all its child assets join removeList so that each of them is
                    // deleted and dropped from the reference set.
                    if (projectManager.GetChildIAssetInfo(removeObject.ObjectType, asset, true, ref childObjInfoList) == false)
                    {
                        rslt.Code = AuthAppResultCode.Error;
                        return rslt;
                    }
                    removeList.Add(removeObject);
                    foreach (IAssetObject childObj in childObjInfoList)
                    {
                        removeList.Add(childObj);
                    }
                    #endregion

                    if (ObjectType.IGPage == removeObject.ObjectType)
                    {
                        bPage = true;
                    }
                    else if (ObjectType.IGButton == removeObject.ObjectType)
                    {
                        bButton = true;
                    }
                    else if (ObjectType.IGEffect == removeObject.ObjectType &&
                        ObjectType.IGPGCompositionObject == projectManager.GetObjectType(removeObject.ParentObjectID))
                    {
                        bEffect = true;
                    }

                    if (IsParentObjectTypeFolder(removeObject.ObjectType) == false)
                    {
                        #region 刪除Asset
                        // 取得Parent
                        GetParentObject(ref parentObject, removeObject);
                        if (parentObject == null)
                        {
                            rslt.Code = AuthAppResultCode.Error;
                            return rslt;
                        }

                        //圖形部份刪除前，若有刪除Page或Button需要取出要刪除Page或Button的Index
                        rslt = GetGraphicObjectIndex(parentObject, removeObject, ref removeIndex);
                        if (rslt.IsResultSuccess == false)
                        {
                            return rslt;
                        }
                        if (ObjectType.IGPage == removeObject.ObjectType)
                        {
                            // Example: removing pages at indexes 4 and then 2 leaves pageIndex at
                            // 2, so renumbering starts from the earlier page.
                            if (-1 == pageIndex || pageIndex > removeIndex)
                            {
                                pageIndex = removeIndex;
                            }
                        }
                        else if (ObjectType.IGButton == removeObject.ObjectType)
                        {
                            if (-1 == buttonRemoveIndex || buttonRemoveIndex > removeIndex)
                            {
                                buttonRemoveIndex = removeIndex;
                            }
                        }

                        IAssetObject parentAsset = (IAssetObject)parentObject;
                        // The first parent seen that is a non-virtual IG, PG or TextST stream is
                        // used. Otherwise the first upstream asset found on the way to ProjectInfo
                        // is used. Only this one object gets its virtual flag set to true at the
                        // end.
                        if ((ObjectType.IG == parentAsset.ObjectType ||
                             ObjectType.PG == parentAsset.ObjectType ||
                             ObjectType.TextST == parentAsset.ObjectType) &&
                            parentAsset.IsVirtual == false)
                        {
                            if (firstGraphicVirtualObject == null)
                            {
                                firstGraphicVirtualObject = parentObject;
                            }
                        }
                        else if (firstGraphicVirtualObject == null)
                        {
                            firstGraphicVirtualObject = projectManager.GetUpstreamAssetObject(removeObject.ID, removeObject.ObjectType, ObjectType.ProjectInfo);
                        }

                        // Remove the child info from its parent 
                        if (RemoveChildInfoFromParentObject(parentObject, removeObject.ObjectType, removeObject.ID) == false)
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }
                        #endregion
                    }
                }
                else
                {
                    removeList.Add(removeObject);
                }
                // Each non-folder entry is reported with its index. The index is -1 for
                // non-graphic objects and for graphic objects whose parent type is a folder.
                if (ObjectType.Folder != removeObject.ObjectType)
                {
                    ObjectInfo objInfo = new ObjectInfo(removeObject.ObjectType, removeObject.ID);
                    objInfo.Param = removeIndex;
                    removeAssetBcInfo.Add(objInfo);
                }
            }


            // Objects being deleted are dropped from the reference set so UpdateAssetRelatedInfo
            // does not try to update them.
            foreach (IAssetObject removerObj in removeList)
            {
                if (refInfofromSelectedObject.Contains(removerObj.ID) == true)
                {
                    refInfofromSelectedObject.Remove(removerObj.ID);
                }
            }

            ArrayList refList = new ArrayList();
            // Each remaining referencing ID is resolved to its asset; one that does not resolve to
            // an IAssetObject aborts with Error.
            foreach (long id in refInfofromSelectedObject.Keys)
            {
                ObjectType objType = (ObjectType)refObjectList[id];

                object asset = projectManager.GetAsset(id, objType);
                if (asset is IAssetObject == false)
                {
                    rslt.Code = AuthAppResultCode.Error;
                    return rslt;
                }

                refList.Add(asset);
            }

            ArrayList refFromChangeObjList = new ArrayList();
            // Fills refFromChangeObjList with the objects whose references were changed; they are
            // saved only after the deferred pass.
            rslt = projectManager.UpdateAssetRelatedInfo(removeList, refList, ref refFromChangeObjList);

            if (rslt.IsResultSuccess == false)
            {
                return rslt;
            }

            // Real deletion happens here, after every unlink and reference update. Fonts go
            // through RemoveFontAsset, JARs also lose their file, and all other assets go through
            // WrapRemoveAsset.
            foreach (IAssetObject removeObject in removeList)
            {
                if (ObjectType.Font == removeObject.ObjectType)
                {
                    object removeAssset = projectManager.GetAsset(removeObject.ID, removeObject.ObjectType);
                    if (removeAssset is FontAsset == false)
                    {
                        rslt = WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        return rslt;
                    }
                    FontAsset fontAsset = (FontAsset)removeAssset;

                    if (projectManager.RemoveFontAsset(fontAsset.ID, (long)fontAsset.FontFileNameID).IsResultSuccess == false)
                    {
                        rslt = WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        return rslt;
                    }
                    //BDMV的情形，對DS要修正字體指到的檔案名
                    if (fontAsset.IsVirtual == false)
                    {
                        rslt = RemoveBdmvFont(fontAsset.FontFileNameID);
                    }
                }
                else
                {
                    if (removeObject.ObjectType == ObjectType.IGPGObject ||
                        removeObject.ObjectType == ObjectType.ODSPool)
                    {
                        bODS = true;
                    }
                    if (removeObject.ObjectType == ObjectType.Jar)
                    {
                        Jar jarAsset = (Jar)(projectManager.GetAsset(removeObject.ID, removeObject.ObjectType));
                        //刪除jar file
                        projectManager.RemoveBDFile(BDROM_FILETYPE.JAR, jarAsset.BDID.ToString("00000") + ".jar");
                    }

                    if (WrapRemoveAsset(removeObject.ID, removeObject.ObjectType).IsResultSuccess == false)
                    {
                        rslt = WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        return rslt;
                    }
                }
            }
            #endregion

            ArrayList hasRemoveList = new ArrayList();

            // The loop walks a copy because entries are removed from deleteObjectList inside it;
            // changing a Hashtable while enumerating it throws.
            Hashtable tmpDeleteObject = (Hashtable)deleteObjectList.Clone();
            foreach (DictionaryEntry detectDeleteObject in tmpDeleteObject)
            {
                object o = detectDeleteObject.Value;
                if (o is IAssetObject == false)
                {
                    rslt = WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                    return rslt;
                }
                IAssetObject detectDeleteAsset = (IAssetObject)o;

               Hashtable refObjectListbyDelete = projectManager.GetRefInfoByRefObjectId(detectDeleteAsset.ID, detectDeleteAsset.ObjectType);
     
               // A held-back object is deleted now only if the updates above left nothing
               // referring to it; otherwise it stays in deleteObjectList.
               if (refObjectListbyDelete.Count == 0)
               {
                   if (WrapRemoveAsset(detectDeleteAsset.ID, detectDeleteAsset.ObjectType).IsResultSuccess == false)
                   {
                       rslt = WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                       return rslt;
                   }
                   deleteObjectList.Remove(detectDeleteAsset.ID);
                   removeList.Add(detectDeleteAsset);
                   removeAssetBcInfo.Add(new ObjectInfo (detectDeleteAsset.ObjectType, detectDeleteAsset.ID));
                   hasRemoveList.Add(detectDeleteAsset);
                   if (true == IsGraphicElement(detectDeleteAsset.ObjectType))
                   {
                       // The parent used for unlinking is the one from the last graphic object
                       // unlinked in the first loop. If none was unlinked, it is an Error.
                       if (parentObject == null)
                       {
                           rslt = WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                           return rslt;
                       }
                       if (RemoveChildInfoFromParentObject(parentObject, detectDeleteAsset.ObjectType, detectDeleteAsset.ID) == false)
                       {
                           return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                       }
                   }
               }
            }

            // Changed objects that were deleted in the deferred pass are skipped. The rest are
            // saved and reported with BCEventReason.Changed.
            foreach (object changeObject in refFromChangeObjList)
            {
                bool isExist = true;
                IAssetObject asset = (IAssetObject)changeObject;

                foreach (IAssetObject hasRemoveObject in hasRemoveList)
                {
                    if (hasRemoveObject.ID == asset.ID)
                    {
                        isExist = false;
                        break;
                    }
                }
                if (isExist == true)
                {
                    if (WrapSetAsset(changeObject).IsResultSuccess == false)
                    {
                        rslt = WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        return rslt;
                    }
                    ObjectInfo updateInfo = new ObjectInfo(asset.ObjectType, asset.ID);
                    updateInfo.Param = BCEventReason.Changed;
                    updateBcInfo.Add(updateInfo);
                }
            }

            // What remains in deleteObjectList is still referenced. Its ancestor folders are taken
            // out of removeFolderList so that they survive, and a referenced-object message naming
            // the object is produced.
            foreach (DictionaryEntry detectDeleteObject in deleteObjectList)
            {
                if (detectDeleteObject.Value is IAssetObject == false)
                {
                    rslt = WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                    return rslt;
                }
                IAssetObject detectDeleteAsset = (IAssetObject)detectDeleteObject.Value;
                ArrayList parentFolderList = new ArrayList();

                // A ParentFolderID of -1 means the object is not in a folder, so there are no
                // ancestors to keep.
                if (-1 != detectDeleteAsset.ParentFolderID)
                {
                    GetParentFolderList(detectDeleteAsset.ParentFolderID, ref parentFolderList);
                }

                foreach (long folderID in parentFolderList)
                {
                    if (removeFolderList.ContainsKey(folderID) == true)
                    {
                        removeFolderList.Remove(folderID);
                    }
                }

                string msg = "ObjectType : " + detectDeleteAsset.ObjectType.ToString() +
                             "   ObjectID : " + detectDeleteAsset.ID.ToString() +
                             "   ObjectName : " + detectDeleteAsset.Name + "\n";
                WrapErrMsgOutPut(AuthAppResultCode.RemoveErrorReferencedObject, msg);
            }     

            // Folders left in the list contain nothing that is still in use; each is removed and
            // reported for broadcast.
            foreach (long folderID in removeFolderList.Keys)
            {
                if (projectManager.RemoveFolder(folderID).IsResultSuccess == false)
                {
                    rslt = WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                    return rslt;
                }

                removeFolderBcInfo.Add(new ObjectInfo (ObjectType.Folder , folderID));
            }

            if (firstGraphicVirtualObject != null)
            {
                updateBcInfo.Add(new ObjectInfo(((IAssetObject)firstGraphicVirtualObject).ObjectType, 
                                                ((IAssetObject)firstGraphicVirtualObject).ID));
                projectManager.SetVirtualFlagByAssetID(((IAssetObject)firstGraphicVirtualObject).ID, true);
            }

            // Page renumbering takes precedence over button renumbering because of the else-if.
            // The effect duration update runs independently of both.
            if (parentObject is IAssetObject)
            {
                if (bPage == true)
                {
                    SystemInfo info = projectManager.GetSystemInfo();
                    if (info.NumberingType == SystemInfo.NumberingIDType.FillEmptyID)
                    {
                        rslt = RenewPageID(((IAssetObject)parentObject).ID, (byte)pageIndex, parentObject);
                    }
                }
                else if (bButton == true)
                {
                    SystemInfo info = projectManager.GetSystemInfo();
                    if (info.NumberingType == SystemInfo.NumberingIDType.FillEmptyID)
                    {
                        // bButton is set by removing a button, so the parent is its
                        // ButtonOverlapGroup. Buttons are renumbered within the BOG's own parent.
                        ButtonOverlapGroup parentButtonOverlapGroup = (ButtonOverlapGroup)parentObject;
                        // Casting to byte assumes the index is between 0 and 255. It is -1 only if
                        // no button was unlinked.
                        rslt = RenewButtonID(parentButtonOverlapGroup.ParentObjectID, (byte)buttonRemoveIndex);
                    }
                }
                if (bEffect == true)
                {
                    rslt = SetMinEffectDurationValue(parentObject);
                }
            }

			// As in the single-asset case, the ODS cleanup runs once if a PG object or ODS pool
			// was among the deleted assets.
			if (bODS)
			{
				projectManager.RemoveUnreferencedODS();
			}

            // When the affected stream is a PG, its time and first composition state are
            // recalculated after all removals.
            if (firstGraphicVirtualObject != null &&
                ((IAssetObject)firstGraphicVirtualObject).ObjectType == ObjectType.PG)
            {
                this.UpdatePGTimeAndFirstCompositionState(
                    ((IAssetObject)firstGraphicVirtualObject).ID,
                    ((IAssetObject)firstGraphicVirtualObject).ObjectType, true);
            }
            return rslt;
        }

        //整理removeObject
        private void ArrangeDeleteObject(ArrayList removeObjectList, ref ArrayList updateRemoveList, ref Hashtable removeCannotList)//整理過刪除順序的removeObjectList
        {
            // Graphic elements are inserted at the front, so they come first in reverse input
            // order. Example: [Font, PageA, PageB] becomes [PageB, PageA, Font].
            foreach (object removeObject in removeObjectList)
            {
                if (removeObject is IAssetObject == false)
                {
                    // The first element that is not an IAssetObject ends the sorting, and later
                    // elements are left out of both lists.
                    return;
                }

                IAssetObject removeObjectIAsset = (IAssetObject)removeObject;

                if (IsDeleteObject(removeObjectIAsset) == true)
                {
                    if (IsGraphicElement(removeObjectIAsset.ObjectType) == true)
                    {
                        updateRemoveList.Insert(0, removeObject);
                    }
                    else
                    {
                        updateRemoveList.Add(removeObject);
                    }
                }
                else
                {
                    // Hashtable.Add throws ArgumentException if the same ID appears twice among
                    // the non-deletable objects.
                    removeCannotList.Add(removeObjectIAsset.ID, removeObjectIAsset);
                }
            }
        }

        //是不可被刪除物件
        private bool IsDeleteObject(IAssetObject iCheckObj)
        {
            // Only effects are checked. Any other type is reported as deletable here, and its
            // references are handled by the later stages.
            if (ObjectType.IGEffect == iCheckObj.ObjectType)
            {
                if (projectManager.IsAssetReferenced(iCheckObj.ID) || projectManager.IsGraphicAssetReferenced(iCheckObj.ObjectType, iCheckObj.ID))
                {
                    return false;
                }
            }

            return true;
        }
        private void GetParentFolderList(long folderID, ref ArrayList folderIDList)
        {
            // Walks upward from the given folder and collects it and each ancestor until GetFolder
            // returns something that is not a Folder. Example: folder 7 inside folder 3 inside the
            // root gives [7, 3].
            object obj = projectManager.GetFolder(folderID);
            if (obj is Folder)
            {
                folderIDList.Add(((Folder)obj).ID);
                GetParentFolderList(((Folder)obj).ParentFolderID, ref folderIDList);
            }
        }

        /// <summary>
        /// 檢查BOG是否為有同一Page內的Button有引用其他BOG內Button者
        /// </summary>
        /// <param name="bogAsset">BOG</param>
        /// <returns>有引用者(true)</returns>
        private bool IsButtonReference(ButtonOverlapGroup bogAsset)
        {
            //還有確認Bog有幾個是從移除的Bog透過Neigbor Info Reference
            object objPage = projectManager.GetAsset(bogAsset.ParentObjectID, ObjectType.IGPage);
            // A BOG whose parent is not an IGPage is treated as unreferenced.
            if (objPage is IGPage == false)
            {
                return false;
            }
            IGPage page = (IGPage)objPage;

            //因為BOG移除時，對於Button DS中之相關參考更新，
            // 要由此刪除的BOG Reference相關Button做處理.
            //1.先判斷BOG是否有在此page內
            foreach (Button btn in bogAsset.Buttons)
            {
                // Any button of the BOG that is the page's activated or selected button counts as
                // referenced.
                if (page.ActivatedButtonRef != null && page.ActivatedButtonRef.ID == btn.ID)
                {
                    return true;
                }
                if (page.SelectedButtonRef != null && page.SelectedButtonRef.ID == btn.ID)
                {
                    return true;
                }
                foreach (ButtonOverlapGroup bog in page.ButtonOverlapGroup)
                {
                    // Only buttons in other BOGs on the page are checked, and all four neighbor
                    // directions are compared by ID. The first match returns true.
                    if (bogAsset.ID != bog.ID)
                    {
                        foreach (Button otherBtn in bog.Buttons)
                        {
                            NeigborInfoStruct neighborInfo = otherBtn.GetNeigborInfo();
                            //檢查Left
                            if (neighborInfo.LeftButtonRef != null)
                            {
                                if (btn.ID == neighborInfo.LeftButtonRef.ID)
                                {
                                    return true;
                                }
                            }
                            //檢查Right
                            if (neighborInfo.RightButtonRef != null)
                            {
                                if (btn.ID == neighborInfo.RightButtonRef.ID)
                                {
                                    return true;
                                }
                            }
                            //檢查Down
                            if (neighborInfo.LowerButtonRef != null)
                            {
                                if (btn.ID == neighborInfo.LowerButtonRef.ID)
                                {
                                    return true;
                                }
                            }
                            //檢查Up
                            if (neighborInfo.UpperButtonRef != null)
                            {
                                if (btn.ID == neighborInfo.UpperButtonRef.ID)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Builds removal entries for a folder and its whole subtree. Each entry goes in at the
        /// front, so the finished list ends with the top folder.
        /// </summary>
        private AuthAppResult CreateRemoveFolderInfo(long assetID, ArrayList removeList)
		{
            AuthAppResult rslt = new AuthAppResult(AuthAppResultCode.Success);

			// 傳來的是Folder,放入移除Folder的資訊
            ObjectInfo objInfo = new ObjectInfo(ObjectType.Folder, assetID);
            // The folder's own entry is inserted before its children, so each child ends up ahead
            // of its folder. Example: folder F with asset A and subfolder G holding B gives [B, G,
            // A, F].
            removeList.Insert(0, objInfo);
			ArrayList childs = projectManager.GetChildObjects(EditorType.DataEditor, assetID);
			foreach (IAssetObject child in childs)
			{
				if (child.ObjectType == ObjectType.Folder)
				{
					// 遞增傳入此Folder下child
					rslt = CreateRemoveFolderInfo(child.ID, removeList);
					if (rslt.IsResultSuccess == false)
					{
                        return rslt;
					}
				}
				else
				{
					// 處理Asset放入移除Asset的資訊
                    ObjectInfo childObjInfo = new ObjectInfo(child.ObjectType, child.ID);
                    ObjectInfo parentObjInfo = new ObjectInfo(ObjectType.Folder, assetID);
                    // Each asset entry carries its containing folder as an ObjectInfo in Param.
                    childObjInfo.Param = parentObjInfo;
                    removeList.Insert(0, childObjInfo);
				}
			}
            return rslt;
		}
		#endregion

		#region Rename
		/// <summary>
		/// 修改資源名稱
		/// </summary>
        public AuthAppResult RenameAsset(long assetID, string assetName, ObjectType objectType, ref ArrayList updateInfoList)
		{
			AuthAppResult rslt = new AuthAppResult(AuthAppResultCode.Success);

			// 重新取得要修改名稱的Asset
			object asset = projectManager.GetAsset(assetID, objectType);
			// Only AbstractAsset instances can be renamed; anything else, including a missing
			// asset, returns ApplicationError.
			if (asset is AbstractAsset == false)
			{
				return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
			}
			// 設定資源的名稱
			AbstractAsset assetInfo = (AbstractAsset)asset;
			assetInfo.Name = assetName;

			#region 資料庫的處理
			// 執行資料庫修改
			rslt = WrapSetAsset(asset);
			if (rslt.IsResultSuccess == false)
			{
				return WrapErrMsgOutPut(rslt.Code);
			}
			#endregion

			#region 更新Asset的Timestamp
			// Objects that refer to a renamed effect sequence are added to updateInfoList, one
			// ObjectInfo for each ID and type pair returned by the reference lookup.
			if (assetInfo.ObjectType == ObjectType.IGEffectSequence)
			{
                Hashtable refInfoList = this.projectManager.GetRefInfoByRefObjectId(assetInfo.ID, assetInfo.ObjectType);
                foreach (DictionaryEntry de in refInfoList)
                {
                    ObjectInfo objectToBeUpdate = new ObjectInfo((ObjectType)de.Value, (long)de.Key);
                    updateInfoList.Add(objectToBeUpdate);
                }
			}
			#endregion
			return rslt;
		}
		#endregion

        #region Move
        public AuthAppResult MoveAsset(long moveAssetID, ObjectType moveObjType, long dstID, ObjectType dstObjType)
		{
			AuthAppResult rslt = new AuthAppResult(AuthAppResultCode.Success);

			//移動Folder
			if (ObjectType.Folder == moveObjType)
			{
				// 不可移動至本身
				if (moveAssetID == dstID)
				{
					rslt.Code = AuthAppResultCode.MoveErrorSelfDirectory;
					return WrapErrMsgOutPut(rslt.Code);
				}
				// 庫位相依性的檢查，要能移向它，庫位相依性的檢查
				// 檢查前是否需要取得相關資源的情報。
				rslt = projectManager.MoveFolder(moveAssetID, dstID);
			}
			else //移動其他Object
			{
				// Assets other than folders are moved with both their own type and the destination
				// type passed to projectManager.
				rslt = projectManager.MoveAsset(moveAssetID, dstID, moveObjType, dstObjType);
			}
			if (rslt.IsResultSuccess == false)
			{
				return WrapErrMsgOutPut(rslt.Code);
			}
			return rslt;
		}
		#endregion

	}
}
