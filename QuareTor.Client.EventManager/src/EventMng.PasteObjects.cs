/*
 * Pastes clipboard objects into the project and records each change in a caller-supplied
 * bcInfoList as PasteObjInfo entries wrapping an ObjectInfo (type and ID) marked added, cut or
 * updated. PasteDataObj handles asset data: it first has PasteSetButtonID number any new buttons,
 * then adds, moves or updates each item, and only then reproduces encoded files and sets virtual
 * flags. StreamObjectPaste drives the stream side in a fixed order: data, referenced assets,
 * clips, streams, PlayItem clip references, then SubPlayItem clip references. Every step returns
 * an AuthAppResult, callers stop at the first failure, and steps already done are not undone.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.CopyCutPaste;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Engine.Data;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Engine.Stream;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;
namespace QuareTor.Client.EventManager
{
	public partial class EventMng
	{
		/// <summary>
		/// check ID list must be allotted
		/// </summary>
		private AuthAppResult PasteSetButtonID(PasteInfo dataInfo, ref ArrayList PasteButtonList){
			
			// Stays true unless a top object is a RuntimeXml, IGPage or IGButtonOverlapGroup;
			// false means no button IDs are assigned and the collected button list is emptied
			// before returning.
			bool result = true;
			AuthAppResult addIdResult = new AuthAppResult(AuthAppResultCode.Success);
			// The ID passed to GetButtonIdList. A top ButtonGroup supplies its parent ID, and a
			// top IGButton supplies its parent overlap group's parent ID. When several top objects
			// set it, the last one wins; with none it stays 0.
			long ovgID = 0;
			foreach(PasteObjInfo tmpObjInfo in dataInfo.DataPastelist){
				IAssetObject ddPasteObj = (IAssetObject)tmpObjInfo.AssetObject;
				// get OverlapGroupID
				if(tmpObjInfo.TopObjectFlag){
					if(ddPasteObj.ObjectType == ObjectType.RuntimeXml				||
					   ddPasteObj.ObjectType == ObjectType.IGPage						||
					   ddPasteObj.ObjectType == ObjectType.IGButtonOverlapGroup				||
					   ddPasteObj.ObjectType == ObjectType.IGButtonOverlapGroup){
						result = false;
					}
					else if(ddPasteObj.ObjectType == ObjectType.ButtonGroup){
						ovgID = ddPasteObj.ParentObjectID;
					}
					else if(ddPasteObj.ObjectType == ObjectType.IGButton){
						// The button's parent is fetched as a ButtonGroup. Unless it is a
						// ButtonOverlapGroup, the method returns Error before any ID is assigned.
						object parentObjOvg = m_prgMng.GetAsset(((Button)ddPasteObj).ParentObjectID, ObjectType.ButtonGroup);
						if(!(parentObjOvg is ButtonOverlapGroup)){
							addIdResult.Code = AuthAppResultCode.Error;
							return addIdResult;
						}
						else{
							ovgID = ((ButtonOverlapGroup)parentObjOvg).ParentObjectID;
						}
					}
				}
				// get Button
				if(tmpObjInfo.BcCode == BC_CODE.OBJECT_ADDED				&&
				   ddPasteObj.ObjectType == ObjectType.IGButton){
					// Only newly added IGButtons are collected, so cut or updated buttons keep
					// their IDs. The caller's list is appended to, not replaced.
					PasteButtonList.Add(tmpObjInfo.AssetObject);
				}					
			}
			
			ArrayList tmpIDlist = new ArrayList();
			// Did PasteObject have a button?
			if(PasteButtonList.Count != 0){
				// Did it have to set a button No.?
				if(result){
					// Requests one ID per collected button. With 3 buttons, 3 IDs come back and
					// are assigned in list order, so the first button gets tmpIDlist[0].
					addIdResult = m_prgMng.GetButtonIdList(ovgID, PasteButtonList.Count, ref tmpIDlist);
					if(!addIdResult.IsResultSuccess){
						return addIdResult;
					}
					// A count mismatch is reported as Error, which also keeps the indexed loop
					// below within tmpIDlist.
					if(PasteButtonList.Count != tmpIDlist.Count){
						addIdResult.Code = AuthAppResultCode.Error;
						return addIdResult;
					}
					int i=0;
                    foreach(Button tmpButton in PasteButtonList){
						// Unboxing to ushort succeeds only if each list element is a boxed ushort;
						// any other boxed type throws InvalidCastException.
						tmpButton.ButtonID = (ushort)tmpIDlist[i];
						i++;
					}
				}
			}
			// Initialize if it doesn't need
			if(!result){
				// An empty list tells PasteDataObj that no button was renumbered, so it logs no
				// warnings. The returned result can still be Success.
				PasteButtonList.Clear();
			}
			return addIdResult;
		}

		/// <summary>
		/// scenario data paste
		/// </summary>
		private AuthAppResult ScenarioObjectPaste(PasteInfo dataInfo, IAssetObject parentInfo, ref ArrayList bcInfoList){
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);

			// With no scenario items, nothing is pasted and Success is returned.
			if(dataInfo.ScenarioPastelist.Count != 0){
				result = PasteScenarioObj(dataInfo, scenarioEditorEngine, parentInfo, ref bcInfoList);
			}
			return result;
		}
		
		/// <summary>
		/// odsAssetdata paste(RefData)
		/// </summary>
		private AuthAppResult PasteRefObj( PasteInfo dataInfo,
		                                   DataEditorEngine dataEditorEngine,
		                                   ref ArrayList bcInfoList ){
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			// Every referenced asset must be OBJECT_ADDED. Any other code becomes Error and stops
			// the loop, and items pasted earlier stay pasted.
			foreach(PasteObjInfo tmpPasteObj in dataInfo.RefAssetPastelist){
				IAssetObject refPasteObj = (IAssetObject)tmpPasteObj.AssetObject;
				if(tmpPasteObj.BcCode == BC_CODE.OBJECT_ADDED){
					long objectID = 0;
					result = dataEditorEngine.PasteAsset(   tmpPasteObj.AssetObject,
					                                        tmpPasteObj.ParentObjectType,
					                                        tmpPasteObj.TopObjectFlag,
					                                        ref objectID);
				}
				else{
					result.Code = AuthAppResultCode.Error;
				}
				if(!result.IsResultSuccess){
					return result;
				}
				// Only items with BcFlag set are reported. Their code is always OBJECT_ADDED here,
				// because any other code has already returned.
				if(tmpPasteObj.BcFlag){
					PasteObjInfo addPasteObj = new PasteObjInfo();
					addPasteObj.BcCode = tmpPasteObj.BcCode;
					ObjectInfo addObjin = new ObjectInfo(refPasteObj.ObjectType, refPasteObj.ID);
					addPasteObj.AssetObject = (object)addObjin;
					bcInfoList.Add(addPasteObj);
				}
			}
			return result;
		}
		
		/// <summary>
		/// destruction object
		/// </summary>
		private AuthAppResult RemovePasteDstObject( PasteInfo dataInfo,
		                                            DataEditorEngine dataEditorEngine ){
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// Each object's parent is fetched from its own ParentObjectID and the entry's
			// ParentObjectType, then the object is removed by ID and type. The first failure is
			// returned, and earlier removals remain.
			foreach(PasteObjInfo tmpPasteObj in dataInfo.RemoveObjlist){
				IAssetObject removePasteObj = (IAssetObject)tmpPasteObj.AssetObject;
				IAssetObject removeParentObj = (IAssetObject)(m_prgMng.GetAsset(removePasteObj.ParentObjectID, tmpPasteObj.ParentObjectType));
				result = dataEditorEngine.RemoveAsset(removeParentObj, removePasteObj.ID, removePasteObj.ObjectType, false);
				if(!result.IsResultSuccess){
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Asset paste
		/// </summary>
		private AuthAppResult PasteDataObj(     PasteInfo dataInfo,
		                                        DataEditorEngine dataEditorEngine,
		                                        long parentID,
		                                        ObjectType parentObjectType,
		                                        ref ArrayList bcInfoList )
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// Set once any OBJECT_UPDATED item is processed. It then makes every graphic element
			// in displayTypeCmList report its event object, even when SetVirtualFlag says it is
			// not an event child.
			bool tscButtonCheck = false;

			// resultAssetList gets the buttons renumbered by PasteSetButtonID. encodedFileList
			// gets the added RuntimeXml, StillImage or PG items that have a file path.
			// displayTypeCmList collects the objects whose virtual flag is set at the end;
			// PasteAsset may add to it, and updated items are appended.
			ArrayList resultAssetList   = new ArrayList();
			ArrayList encodedFileList   = new ArrayList();
			ArrayList displayTypeCmList = new ArrayList();
			// ArrayList.Clone is shallow, so reordering this list leaves dataInfo.DataPastelist
			// untouched while the items stay shared.
			ArrayList postPasteObjList  = (ArrayList)dataInfo.DataPastelist.Clone();

			// Button IDs are assigned before any asset is pasted, so added buttons carry their new
			// IDs into PasteAsset.
			result = PasteSetButtonID(dataInfo, ref resultAssetList);
			ArrayList buttonList = new ArrayList();
			if(!result.IsResultSuccess){
				return result;
			}
			
			// from DisplaySequenceScenario to Component
			Hashtable tmpIndexHash = new Hashtable();
			// Reorders by ascending CutObjectIndex only when the first item is a cut and the
			// target is not a Component; indexes 5, 2, 7 are pasted as 2, 5, 7. Hashtable.Add
			// throws on a duplicate index, and the foreach expects int indexes.
			if(0 < dataInfo.DataPastelist.Count										&&
			   BC_CODE.OBJECT_CUT == ((PasteObjInfo)dataInfo.DataPastelist[0]).BcCode		&&
			   ObjectType.Component != parentObjectType){
				tmpIndexHash            = new Hashtable();
				ArrayList tmpIndexList  = new ArrayList();
				foreach(PasteObjInfo tmpPasteObj in dataInfo.DataPastelist){
					tmpIndexHash.Add(tmpPasteObj.CutObjectIndex, tmpPasteObj);
					tmpIndexList.Add(tmpPasteObj.CutObjectIndex);
				}
				postPasteObjList.Clear();
				tmpIndexList.Sort();
				foreach(int tmpIndex in tmpIndexList){
					postPasteObjList.Add((PasteObjInfo)tmpIndexHash[tmpIndex]);
				}
			}

			foreach(PasteObjInfo tmpPasteObj in postPasteObjList){
				IAssetObject tmpAssetObj = (IAssetObject)tmpPasteObj.AssetObject;

				// Added file-backed items are queued for encoded-file reproduction. Added items
				// without a file path but with PresentionGraphics coding are queued for PG
				// reproduction and are cast to PGAsset later.
				if( tmpAssetObj.ObjectType == ObjectType.RuntimeXml    ||
					tmpAssetObj.ObjectType == ObjectType.StillImage         ||
					tmpAssetObj.ObjectType == ObjectType.PG){
					AbstractAsset poAbsPaste = (AbstractAsset)tmpPasteObj.AssetObject;
					if(poAbsPaste.FilePath != null &&
					   tmpPasteObj.BcCode == BC_CODE.OBJECT_ADDED){
						DataEditorEngine.EncodedObjectInfo addObjin = new DataEditorEngine.EncodedObjectInfo();
						addObjin.pasteBeforeEsPath = poAbsPaste.FilePath;
						addObjin.pasteObject       = tmpPasteObj.AssetObject;
						encodedFileList.Add(addObjin);
					}
					else if(tmpPasteObj.BcCode == BC_CODE.OBJECT_ADDED    &&
					        poAbsPaste.CodingType == CodingType.PresentionGraphics){
				        buttonList.Add(tmpPasteObj.AssetObject);
					}
				}

				// Dispatches on BcCode: added items go to PasteAsset, cut items to MoveAsset,
				// updated items to UpdateAsset; any other code is an error.
				if(tmpPasteObj.BcCode == BC_CODE.OBJECT_ADDED){
					long objectID = 0;
					result = dataEditorEngine.PasteAsset(   tmpPasteObj.AssetObject,
					                                        tmpPasteObj.ParentObjectType,
					                                        tmpPasteObj.TopObjectFlag,
					                                        ref objectID,
					                                        ref displayTypeCmList);
				}
				else if(tmpPasteObj.BcCode == BC_CODE.OBJECT_CUT){
					// A Component target is a plain move with no extra entries. Otherwise the IG
					// upstream of the object is read and recorded before the move, while the
					// object still sits under its old parent, and the destination's IG upstream is
					// recorded after it.
					if(parentObjectType == ObjectType.Component){
						result = dataEditorEngine.MoveAsset(tmpAssetObj.ID,
						                                    tmpAssetObj.ObjectType,
						                                    parentID,
						                                    parentObjectType);
					}
					else{
						object upstreamFromPasteObj = m_prgMng.GetUpstreamAssetObject(
						                               tmpAssetObj.ID,
						                               tmpAssetObj.ObjectType,
						                               ObjectType.IG);
						IAssetObject upstreamFromPasteIAssetObj = (IAssetObject)upstreamFromPasteObj;
						PasteObjInfo resultObjInfoFromPaste = new PasteObjInfo();
						resultObjInfoFromPaste.BcCode = BC_CODE.OBJECT_UPDATED;
						ObjectInfo refObjInfoFromPaste = new ObjectInfo(upstreamFromPasteIAssetObj.ObjectType,
						                                                upstreamFromPasteIAssetObj.ID);
						resultObjInfoFromPaste.AssetObject = (object)refObjInfoFromPaste;
						bcInfoList.Add(resultObjInfoFromPaste);
						
						result = dataEditorEngine.MoveAsset(tmpAssetObj.ID,
						                                    tmpAssetObj.ObjectType,
						                                    parentID,
						                                    parentObjectType,
						                                    -1);
                        
                        object upstreamFromPasteParentObj = m_prgMng.GetUpstreamAssetObject(
                                                                parentID,
                                                                parentObjectType,
                                                                ObjectType.IG);
                        IAssetObject upstreamFromPasteParentIAssetObj =
                                                                (IAssetObject)upstreamFromPasteParentObj;
                        PasteObjInfo resultObjInfoFromPasteParent = new PasteObjInfo();
                        resultObjInfoFromPasteParent.BcCode = BC_CODE.OBJECT_UPDATED;
                        ObjectInfo refObjInfoFromPasteParent =
                                        new ObjectInfo( upstreamFromPasteParentIAssetObj.ObjectType,
                                                        upstreamFromPasteParentIAssetObj.ID);
                        resultObjInfoFromPasteParent.AssetObject = (object)refObjInfoFromPasteParent;
                        bcInfoList.Add(resultObjInfoFromPasteParent);
					}
				}
				else if(tmpPasteObj.BcCode == BC_CODE.OBJECT_UPDATED){
					result = dataEditorEngine.UpdateAsset(tmpPasteObj.AssetObject);
					// Updated objects also go through the virtual-flag pass below.
					displayTypeCmList.Add(tmpPasteObj.AssetObject);
					tscButtonCheck = true;
				}
				else{
					result.Code = AuthAppResultCode.Error;
				}
				if(!result.IsResultSuccess){
					return result;
				}

				// Updates to a TitleSerialGroup or TitleSerialButton are reported as their parent
				// IGButtonOverlapGroup or IGButton. Cut entries carry Param [CutObjectIndex, -1].
				if(tmpPasteObj.BcFlag){
					ObjectType resultObjectType = tmpAssetObj.ObjectType;
					long resultObjectID = tmpAssetObj.ID;
					if(tmpPasteObj.BcCode == BC_CODE.OBJECT_UPDATED){
						if(tmpAssetObj.ObjectType == ObjectType.TitleSerialGroup){
							resultObjectType = ObjectType.IGButtonOverlapGroup;
							resultObjectID = tmpAssetObj.ParentObjectID;
						}
						else if(tmpAssetObj.ObjectType == ObjectType.TitleSerialButton){
							resultObjectType = ObjectType.IGButton;
							resultObjectID = tmpAssetObj.ParentObjectID;
						}
					}
					ObjectInfo refObjInfo = new ObjectInfo(resultObjectType, resultObjectID);
					
					PasteObjInfo resultPasteObjInfo = new PasteObjInfo();
					resultPasteObjInfo.BcCode = tmpPasteObj.BcCode;
					if(resultPasteObjInfo.BcCode == BC_CODE.OBJECT_CUT){
						ArrayList retIdList = new ArrayList();
						retIdList.Add(tmpPasteObj.CutObjectIndex);
						retIdList.Add(-1);
						refObjInfo.Param = retIdList;
					}
					
					resultPasteObjInfo.AssetObject = (object)refObjInfo;
					bcInfoList.Add(resultPasteObjInfo);
				}
			}
			// Logs a warning, naming the button, for each renumbered button whose navigation
			// commands include a set-button-page command.
			foreach(object pasteObjectData in resultAssetList){
				if(((Button)pasteObjectData).NaviCmdList.HasSetBtnPageCmd()){
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "ButtonIDThatDidPasteWasAllottedAgain", new object[] { ((Button)pasteObjectData).Name });
				}
			}
			// File reproduction runs only after every item is pasted, in queue order, stopping at
			// the first failure.
			if(result.IsResultSuccess){
				foreach(DataEditorEngine.EncodedObjectInfo tmpEncodedObjInfo in encodedFileList){
					result = dataEditorEngine.EsMuiOdsReproduction(tmpEncodedObjInfo);
					if(!result.IsResultSuccess){
						return result;
					}
				}
				foreach(PGAsset updateAssetObject in buttonList){
					result = dataEditorEngine.PGOdsAssetOdsFileReproduction(updateAssetObject);
					if(!result.IsResultSuccess){
						return result;
					}
				}
			}
			// Each graphic element gets its virtual flag set. When it is an event child, or any
			// update occurred, the returned event object must be an IAssetObject or the paste
			// fails.
			foreach(object assetObject in displayTypeCmList){
				IAssetObject tmpPasteObjIA = (IAssetObject)assetObject;
				if(dataEditorEngine.IsGraphicElement(tmpPasteObjIA.ObjectType)){
					object retEventInfo = null;
					bool isEventChild = false;
					result = dataEditorEngine.SetVirtualFlag( tmpPasteObjIA.ID,
					                                          tmpPasteObjIA.ObjectType,
					                                          ref retEventInfo,
					                                          ref isEventChild);
					if(!result.IsResultSuccess){
						return result;
					}
					if(isEventChild || tscButtonCheck){
						if(!(retEventInfo is IAssetObject)){
							result.Code = AuthAppResultCode.Error;
							return result;
						}
						IAssetObject retObjectInfo = (IAssetObject)retEventInfo;
						bool newBcInfoFlag1 = false;
						// Every bcInfoList entry, including ones added before this call, is cast
						// to ObjectInfo. A match on ObjectID alone, regardless of type, suppresses
						// a duplicate update entry.
						foreach(PasteObjInfo tmpPasteObj in bcInfoList){
							if(retObjectInfo.ID == ((ObjectInfo)tmpPasteObj.AssetObject).ObjectID){
								newBcInfoFlag1 = true;
							}
						}
						if(!newBcInfoFlag1){
							PasteObjInfo resultPasteObjInfo = new PasteObjInfo();
							resultPasteObjInfo.BcCode = BC_CODE.OBJECT_UPDATED;
							ObjectInfo refObjInfo = new ObjectInfo(retObjectInfo.ObjectType, retObjectInfo.ID);
							resultPasteObjInfo.AssetObject = (object)refObjInfo;
							bcInfoList.Add(resultPasteObjInfo);
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// stream data paste
		/// </summary>
		private AuthAppResult StreamObjectPaste(PasteInfo dataInfo, IAssetObject parentInfo, ref ArrayList bcInfoList, AuthAppUIType uiType){
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// Both engines are shared by all the steps below.
			DataEditorEngine dataEditorEngine = new DataEditorEngine(m_prgMng);
			StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng, true);
			
			if(dataInfo.DataPastelist.Count != 0){
				// Passing -1 and Component makes cut items plain moves, with no reordering and no
				// upstream update entries.
				result = PasteDataObj(dataInfo, dataEditorEngine, -1, ObjectType.Component, ref bcInfoList);
				if(!result.IsResultSuccess){
					return result;
				}
			}
			if(dataInfo.RefAssetPastelist.Count != 0){
				result = PasteRefObj(dataInfo, dataEditorEngine, ref bcInfoList);
			}
			if(!result.IsResultSuccess){
				return result;
			}
			if(dataInfo.ClipPastelist.Count != 0){
				// A failure from PasteClipObj stops the paste before any stream items are pasted.
				result = PasteClipObj(dataInfo, streamEditorEngine, parentInfo, ref bcInfoList, uiType);
				if(!result.IsResultSuccess){
					return result;
				}
			}
			if(dataInfo.StreamPastelist.Count != 0){
				result = PasteStreamObj(dataInfo, streamEditorEngine, parentInfo, ref bcInfoList, uiType);
			}
			if(!result.IsResultSuccess){
				return result;
			}
			// PlayItem clip references are pasted only after the clips and streams they may refer
			// to.
			if(dataInfo.PlayItemRefObject.Count != 0){
				result = PastePlayItemRefClip(dataInfo, streamEditorEngine, ref bcInfoList);
			}
			if (!result.IsResultSuccess) {
				return result;
			}
			if(dataInfo.SubPlayItemRefObject.Count != 0){
				result = PasteSubPlayItemRefClip(dataInfo, streamEditorEngine, ref bcInfoList);
			}
			return result;
		}

		/// <summary>
		/// PlayItem must Insert Clip.
		/// </summary>
		private AuthAppResult PastePlayItemRefClip  ( PasteInfo dataInfo,
		                                              StreamEditorEngine streamEditorEngine,
		                                              ref ArrayList bcInfoList){
			// Starts as Error so that every early return for a wrong type or a missing clip or
			// PlayItem reports Error. Success is set only after the loop, so an empty list
			// succeeds.
			AuthAppResult result = new AuthAppResult (AuthAppResultCode.Error);

			foreach (PasteObjInfo tmpPasteObj in dataInfo.PlayItemRefObject){
				if(!(tmpPasteObj.AssetObject is ClipInfo)){
					return result;
				}
				// The clip is fetched again by ID, so the project's own ClipInfo is inserted
				// rather than the one carried in the paste data.
				object getResultObj = m_prgMng.GetClipInfo(((ClipInfo)tmpPasteObj.AssetObject).ID);
				if(!(getResultObj is ClipInfo)){
					return result;
				}
				// Insert Action
                ClipInfo   refClipInfo       = (ClipInfo)getResultObj;
				ArrayList  selectStreamIDList= tmpPasteObj.StreamSelectIdxList;
				PasteObjInfo.AddClipToPlayItemInfo addInfo = tmpPasteObj.AddClipInfoToPlayItemData;

				object upstreamPasteObj     = m_prgMng.GetPlayItem(addInfo.playItemId);
				if(!(upstreamPasteObj is PlayItem)){
					return result;
				}
				PlayItem toBelongPlayItemObject = (PlayItem)upstreamPasteObj;
				// The report is added before the insert is attempted. The PlayItem entry's Param
				// is a RefUpdate BCEventParams, whose Param is the clip ObjectInfo, whose Param is
				// the angle ID.
				if(tmpPasteObj.TopObjectFlag && tmpPasteObj.BcFlag){
					PasteObjInfo resultPasteObjInfo = new PasteObjInfo();
					resultPasteObjInfo.BcCode = tmpPasteObj.BcCode;
					ObjectInfo refPlayItemObjInfo = new ObjectInfo(toBelongPlayItemObject.ObjectType,
						                               		   toBelongPlayItemObject.ID);
					ObjectInfo refClipObjInfo = 
                                            new ObjectInfo( ((AssetObject)refClipInfo).ObjectType, refClipInfo.ID);
					refClipObjInfo.Param = addInfo.angleId;
					
					BCEventParams tmpBCEventParamsData = new BCEventParams(BCEventReason.RefUpdate);
					tmpBCEventParamsData.Param = refClipObjInfo;
					refPlayItemObjInfo.Param = tmpBCEventParamsData;
					resultPasteObjInfo.AssetObject = (object)refPlayItemObjInfo;
					bcInfoList.Add(resultPasteObjInfo);
				}
				result = streamEditorEngine.AddClipToPlayItemForPaste(
                                                        							(IAssetObject)toBelongPlayItemObject,
                                                        							addInfo.angleId,
                                                        							(IAssetObject)refClipInfo,
                                                        							selectStreamIDList);
				if(!result.IsResultSuccess){
					return result;
				}
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// SubPlayItem must Insert Clip.
		/// </summary>
		private AuthAppResult PasteSubPlayItemRefClip( PasteInfo dataInfo,
		                                               StreamEditorEngine strEdtEngine,
		                                               ref ArrayList bcInfoList){
			// Same convention as PastePlayItemRefClip: early returns report Error, and Success is
			// set after all items.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			foreach (PasteObjInfo pasteObj in dataInfo.SubPlayItemRefObject){
				// check an Object's type
				if(!(pasteObj.AssetObject is ClipInfo)){
					return result;
				}
				object tmpClipObject = m_prgMng.GetClipInfo(((ClipInfo)pasteObj.AssetObject).ID);
				if(!(tmpClipObject is ClipInfo)){
					return result;
				}
				ClipInfo targetClipInfo = (ClipInfo)tmpClipObject;

				//input param
				ArrayList StreamSelectIdxList = pasteObj.StreamSelectIdxList;
				ushort newSyncPlayItemID	  = (ushort)pasteObj.AddClipToSubPlayItemInfoData.syncPlayItemIdx;
				uint offsetFromRefPlayItem	  =  pasteObj.AddClipToSubPlayItemInfoData.offsetFromRefPlayItem;
				
				// A SubPath parent gets a new SubPlayItem with the clip added to it. A SubPlayItem
				// parent gets the clip added to the existing item. Any other parent type returns
				// Error.
				if(ObjectType.SubPath == pasteObj.ParentObjectType){
					object retSubPathObj = m_prgMng.GetSubPath(pasteObj.ParentObjectID);
					if(!(retSubPathObj is SubPath)){
						return result;
					}
					SubPath srfSubPath = (SubPath)retSubPathObj;
					object retPlayListObj = m_prgMng.GetPlayList(srfSubPath.ParentObjectID);
					if(!(retPlayListObj is PlayList)){
						return result;
					}
					PlayList srfPlayList = (PlayList)retPlayListObj;
					// The new SubPlayItem is requested at index Number_of_SubPlayItems, which
					// appends it; its ID comes back in this variable.
					long ret_SubPlayItemID	= 0;
					
					// Add SubPlayItemtoDB
					result = strEdtEngine.AddSubPlayItem(    srfPlayList.ID,
						                                  srfSubPath.ID, 
						                                  (int)srfSubPath.Number_of_SubPlayItems,
						                                  ref ret_SubPlayItemID);
					if(!result.IsResultSuccess){
						return result;
					}
					object retMustObject = m_prgMng.GetSubPlayItem(ret_SubPlayItemID);
					if(!(retMustObject is SubPlayItem)){
						return result;
					}
					SubPlayItem parentSubPlayItem = (SubPlayItem)retMustObject;
					int srfSubPathIndex = srfPlayList.GetSubPathIndex(srfSubPath.ID);
					// Set before the PiP call below, which reads it back as the sync PlayItem.
					parentSubPlayItem.Sync_PlayItem_id = newSyncPlayItemID;
					// PIP
					if(SubPathType.OutOfMux_ASync_PiP	   == srfSubPath.SubPathType ||
					   SubPathType.OutOfMux_Sync_PiP_MoreES == srfSubPath.SubPathType ||
					   SubPathType.InMux_Sync_PiP== srfSubPath.SubPathType){
						// The three PiP subpath types pass a sync PlayItem and an offset from the
						// referenced PlayItem; other types pass only the stream selection.
						result = strEdtEngine.AddClipToSubPlayItem(srfPlayList.ID,
						                                           srfSubPathIndex,
						                                           parentSubPlayItem,
						                                           targetClipInfo.ID,
						                                           (int)parentSubPlayItem.Sync_PlayItem_id,
						                                           offsetFromRefPlayItem,
						                                           StreamSelectIdxList);
					}
					else{
							result = strEdtEngine.AddClipToSubPlayItem(srfPlayList.ID,
						                                           srfSubPathIndex,
						                                           parentSubPlayItem,
						                                           targetClipInfo.ID,
						                                           StreamSelectIdxList);
					}
					if(!result.IsResultSuccess){
						return result;
					}
					// The new SubPlayItem is reported as OBJECT_ADDED whatever the item's own
					// code.
					if(pasteObj.TopObjectFlag && pasteObj.BcFlag){
						PasteObjInfo resultPasteObjInfo = new PasteObjInfo();
						resultPasteObjInfo.BcCode = BC_CODE.OBJECT_ADDED;
						ObjectInfo refObjInfo = new ObjectInfo(parentSubPlayItem.ObjectType,
							                               ret_SubPlayItemID);
						resultPasteObjInfo.AssetObject = (object)refObjInfo;
						bcInfoList.Add(resultPasteObjInfo);
					}
				}
				else if(ObjectType.SubPlayItem == pasteObj.ParentObjectType){
					object SubPlayItemObj = m_prgMng.GetSubPlayItem(pasteObj.AddClipToSubPlayItemInfoData.subPlayItemId);
					if(!(SubPlayItemObj is SubPlayItem)){
						return result;
					}
					SubPlayItem srcSubPlayItemInfo = (SubPlayItem)SubPlayItemObj;
					object retMustObject = m_prgMng.GetSubPath(srcSubPlayItemInfo.ParentObjectID);
					if(!(retMustObject is SubPath)){
						return result;
					}
					SubPath srcSubPathInfo = (SubPath)retMustObject;
					object PlayListObj = m_prgMng.GetPlayList(srcSubPathInfo.ParentObjectID);
					if(!(PlayListObj is PlayList)){
						return result;
					}
					PlayList srfPlayListInfo = (PlayList)PlayListObj;
					int srfSubPathIndex = srfPlayListInfo.GetSubPathIndex(srcSubPathInfo.ID);
					
					if(SubPathType.OutOfMux_ASync_PiP	   == srcSubPathInfo.SubPathType ||
					   SubPathType.OutOfMux_Sync_PiP_MoreES == srcSubPathInfo.SubPathType ||
					   SubPathType.InMux_Sync_PiP== srcSubPathInfo.SubPathType){
						// Uses the existing item's sync PlayItem, not the one in the paste data;
						// the offset still comes from the paste data.
						result = strEdtEngine.AddClipToSubPlayItem(srfPlayListInfo.ID,
						                                           srfSubPathIndex,
						                                           srcSubPlayItemInfo,
						                                           targetClipInfo.ID,
						                                           (int)srcSubPlayItemInfo.Sync_PlayItem_id,
						                                           offsetFromRefPlayItem,
						                                           StreamSelectIdxList);
					}
					else{
							result = strEdtEngine.AddClipToSubPlayItem(srfPlayListInfo.ID,
						                                           srfSubPathIndex,
						                                           srcSubPlayItemInfo,
						                                           targetClipInfo.ID,
						                                           StreamSelectIdxList);
					}
					if(!result.IsResultSuccess){
						return result;
					}
					if(pasteObj.TopObjectFlag && pasteObj.BcFlag){
						PasteObjInfo resultPasteObjInfo = new PasteObjInfo();
						resultPasteObjInfo.BcCode = pasteObj.BcCode;
						ObjectInfo refObjInfo = new ObjectInfo(srcSubPlayItemInfo.ObjectType,
						                                   srcSubPlayItemInfo.ID);
						ObjectInfo refParamInfo = new ObjectInfo( ((AssetObject)targetClipInfo).ObjectType,
						                                          targetClipInfo.ID);
						// Read after the clip is added, so the count includes the new entry.
						refParamInfo.Param = (int)srcSubPlayItemInfo.Number_of_Clip_entries;
						BCEventParams tmpBCEventParamsData = new BCEventParams(BCEventReason.RefUpdate);
						tmpBCEventParamsData.Param = refParamInfo;
						refObjInfo.Param = tmpBCEventParamsData;
						
						resultPasteObjInfo.AssetObject = (object)refObjInfo;
						bcInfoList.Add(resultPasteObjInfo);
					}
				}
				else{
					return result;
				}
			}
			// Reached only when every item's clip was added.
			result.Code = AuthAppResultCode.Success;
			return result;
		}
	}
}
