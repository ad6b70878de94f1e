/*
 * Applies single edits to project objects held by m_prgMng and reports them to the rest of the
 * client. The update methods share one pattern: they stop early when EnableUpdateDB is off, call
 * InitRollbackInfo, write through SetAssetObject, SetAsset or an editor engine, and then either
 * commit and record events or roll back and discard. On commit, the revision numbers from before
 * and after CommitChanges are stored with each event given to m_operateMng, and an OBJECT_UPDATED
 * broadcast goes out through SendBCEvent. The group, navigation-list and BDID methods open an
 * event sequence only when none is running, and they end or cancel only that one, so a nested call
 * joins its caller's sequence. NewProject builds a new project and resets the session state.
 */
namespace QuareTor.Client.EventManager {
	public partial class EventMng {

		/// <summary>
		/// Writes the edited ButtonOverlapGroup and, when the parent page's selection agrees with
		/// the group's previous default button, moves the page's selection to the new default. Both
		/// writes share one commit and one broadcast. The result of the first failing step is
		/// returned, or success when all steps pass.
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult UpdateBOGDefaultValidBtn(QuareTor.Objects.Asset.ButtonOverlapGroup bog, QuareTor.Common.AuthAppUIType uiType) {

			// updateList feeds the single broadcast at the end, and eventParamList feeds the
			// recorded operations. UpdateObjectFlags can append extra entries to both lists.
			System.Collections.ArrayList		updateList		= new System.Collections.ArrayList();
			System.Collections.ArrayList		eventParamList	= new System.Collections.ArrayList();

			// This guard returns before an event sequence is opened, so there is nothing to cancel
			// on this path.
			if (!m_prgMng.EnableUpdateDB) {
				return ProjectDBStateErrorProc();
			}
			// The initial Error is always overwritten by the engine loop, because engineList is
			// never empty.
			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Error);

			// isSequence records whether a caller already opened a sequence. Only a sequence begun
			// here is ended or cancelled below.
			bool isSequence = this.IsDuringEventSequence();
			if (!isSequence) {
				this.BeginEventSequence();
			}

			// Rollback info is prepared before any write, so the failure path can undo changes
			// made by either the group step or the page step.
			m_prgMng.InitRollbackInfo(bog.ObjectType);

			//---------- 由判定スレッド更新中をチェック（begin）.
			System.Collections.ArrayList		engineList				= new System.Collections.ArrayList();

			QuareTor.Engine.Data.DataEditorEngine			dataEngine		= new QuareTor.Engine.Data.DataEditorEngine(m_prgMng);
			// Every editor engine gets a veto through IsObjectUpdatable. The same list is reused
			// later to check the parent page.
			engineList.Add(dataEngine);
			engineList.Add(new QuareTor.Engine.Stream.StreamEditorEngine(m_prgMng));
			engineList.Add(new QuareTor.Engine.Scenario.ScenarioEditorEngine(m_prgMng));
			engineList.Add(new QuareTor.Engine.SubTitle.SubTitleEditorEngine(m_prgMng));
			engineList.Add(new QuareTor.Engine.Menu.MenuEditorEngine(m_prgMng));
			engineList.Add(new QuareTor.Engine.Menu.EffectEditorEngine(m_prgMng));

			System.Int64								beforeDstId		= bog.ID;
			QuareTor.Common.ObjectType				beforeDstType	= bog.ObjectType;
			// The update flag is read before the write so that UpdateObjectFlags can detect a
			// change afterwards. The ref arguments can be replaced with another object's ID and
			// type, which UpdateObjectFlags then reports.
			bool										isUpdate		= m_prgMng.GetUpdateFlag(bog.ID, bog.ObjectType, ref beforeDstId, ref beforeDstType);

			//---------- まず変更するオブジェクトを取得する.
			object										assetObject		= this.GetAssetObject(bog);

			//---------- 判定スレッド中か判定する.
			System.Collections.ArrayList updateObjectList = new System.Collections.ArrayList();
			// These two lists are passed to every engine, so entries added by one engine stay
			// visible to the engines that follow.
			System.Collections.ArrayList updateIDList = new System.Collections.ArrayList();
			foreach (QuareTor.Common.Interface.IEngineControlIF engine in engineList) {
				// If an engine check fails, nothing is written and the failure path below rolls
				// back and cancels a sequence begun here.
				result = engine.IsObjectUpdatable(assetObject, bog, updateObjectList, updateIDList);
				if (!result.IsResultSuccess) {
					break;
				}
			}
			//---------- 由判定スレッド更新中をチェック（end）.

			if (result.IsResultSuccess) {
				// assetObject was fetched before this write and serves as the old state in every
				// later comparison.
				result = this.SetAssetObject(bog);
				if (result.IsResultSuccess) {
					// Events carry only a type and an ID. The object field is left null in every
					// event built here.
					EventMng.EventParam	eventParam = new EventMng.EventParam();
								eventParam.eventType		= QuareTor.Client.EventManager.EventType.Update;
								eventParam.objectType		= bog.ObjectType;
								eventParam.id				= bog.ID;
								eventParam.obj				= null;
					eventParamList.Add(eventParam);

					QuareTor.Common.Interface.ObjectInfo info = new QuareTor.Common.Interface.ObjectInfo(bog.ObjectType, bog.ID);
					updateList.Add(info);

					// A failure here blocks the page step and sends control to the rollback path.
					result = UpdateObjectFlags(bog, assetObject, beforeDstId, beforeDstType, isUpdate, updateList, eventParamList);
				}

				//---------- BOGの親のGPageにも処理する.
				QuareTor.Objects.Asset.IGPage			gPage			= null;
				object									gPageBefore		= null;

				if (result.IsResultSuccess) {
					// When no parent page is found, the page step is skipped and the result stays
					// successful.
					object gPageObj = m_prgMng.GetAsset(bog.ParentObjectID, QuareTor.Common.ObjectType.IGPage);
					if (gPageObj != null) {
						gPage = (QuareTor.Objects.Asset.IGPage)gPageObj;

						// The page is changed only when it has no selection, or when its selected
						// button is the group's old default. Example: the page selects 7 and the
						// old default is 7, so the page is updated. If the old default is 9, or
						// null while the page selects 7, the page is left alone.
						bool update = true;
						if (gPage.SelectedButtonRef != null) {
							if (((QuareTor.Objects.Asset.ButtonOverlapGroup)assetObject).DefaultValidButtonRef != null){
								if (gPage.SelectedButtonRef.ID != ((QuareTor.Objects.Asset.ButtonOverlapGroup)assetObject).DefaultValidButtonRef.ID) {
									update = false;
								}
							}else {
								update = false;
							}
						}
						if (update){
				
							// The new default may be null, which clears the page's selection.
							QuareTor.Objects.Asset.Button		btn		= bog.DefaultValidButtonRef;

							gPage.SelectedButtonRef	= btn;

							gPageBefore = this.GetAssetObject(gPage);

							//---------- 判定スレッド中か判定する.
							foreach (QuareTor.Common.Interface.IEngineControlIF engine in engineList) {
								// The page change is vetted by the same engines. A veto leaves
								// result failed, so the page is not written and the group write is
								// rolled back too.
								result = engine.IsObjectUpdatable(gPageBefore, gPage, updateObjectList, updateIDList);
								if (!result.IsResultSuccess) {
									break;
								}
							}
							//----------

							beforeDstId = gPage.ID;
							beforeDstType = gPage.ObjectType;
							// Both ref values were reset to the page just above, because the
							// earlier call may have rewritten them for the group. The page flag is
							// read before the page write.
							isUpdate = m_prgMng.GetUpdateFlag(gPage.ID, gPage.ObjectType, ref beforeDstId, ref beforeDstType);

							// The page is written only when all engines accepted the change.
							if (result.IsResultSuccess) {
								result = this.SetAssetObject(gPage);
							}
							if (result.IsResultSuccess) {
								
								EventMng.EventParam eventParam = new EventMng.EventParam();
								eventParam.eventType		= QuareTor.Client.EventManager.EventType.Update;
								eventParam.objectType		= gPage.ObjectType;
								eventParam.id				= gPage.ID;
								eventParam.obj				= null;
								eventParamList.Add(eventParam);

								QuareTor.Common.Interface.ObjectInfo info = new QuareTor.Common.Interface.ObjectInfo(gPage.ObjectType, gPage.ID);
								updateList.Add(info);

								result = UpdateObjectFlags(gPage, gPageBefore, beforeDstId, beforeDstType, isUpdate, updateList, eventParamList);
							}
						}
					}
				}
				//---------- BOGの親のGPageにも処理する （end）.
			}


			// Every queued operation for the group, the page and any flag-affected objects
			// receives the same pair of revisions, taken around a single commit.
			if (result.IsResultSuccess) {
				int revBefore	= m_prgMng.Revision;
				int revNow		= m_prgMng.CommitChanges();

				foreach (EventMng.EventParam op in eventParamList) {
					m_operateMng.AddEvent(op.eventType, uiType, op.objectType, op.id, op.obj, revBefore, revNow);
				}

				// One broadcast carries the whole updateList, not one message per object.
				SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, updateList, uiType);

				// The sequence is closed only after the commit and the broadcast.
				if (!isSequence) {
					this.EndEventSequence();
				}
			} else {
				// A too-long name error additionally writes a keyed message to the result log
				// window.
				if (result.Code == QuareTor.Common.Error.AuthAppResultCode.NameErrorTooLong) {
					QuareTor.UI.Log.LogCtrl.OutPutByKey(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error, "TheObjectNameIsTooLong");
				}

				// Release changed flags.
				m_prgMng.RollBackSequence();
				// Any failure leads here, including a page failure after the group was already
				// written. CommitChanges is never reached, so nothing is committed for either
				// object.
				m_prgMng.DiscardChanges();

				if (!isSequence) {
					this.CancelEventSequence();
				}
			}
			return result;
		}
		////////////////////////////////////////
		// DB members update flags
		////////////////////////////////////////
		// Member asset update flags.
		private QuareTor.Common.Error.AuthAppResult UpdateObjectFlags(object newObj, object oldObj, System.Int64 dstId, QuareTor.Common.ObjectType dstType, bool isUpdate, System.Collections.ArrayList updateList, System.Collections.ArrayList eventParamList) {
			// Result starts as success, so when no flag work applies the caller continues. If
			// IsObjectUpdate reports false and the object was not already flagged, SetUpdateFlag
			// is called with false and UpdateRelationalObject receives both versions. If
			// IsObjectUpdate reports true and IsVirtualFlagUpdate also reports true, the graphic
			// assets are marked instead.
			QuareTor.Common.Error.AuthAppResult	result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);

			//---------- Member asset update flags.
			bool	objectUpdate = m_prgMng.IsObjectUpdate(newObj, oldObj);
			// Set through ref by SetVirtualFlagGraphicAsset. When true, it forces the extra event
			// below even if the update flag did not change.
			bool	virtualFlagGraphic	= false;

			QuareTor.Engine.Data.DataEditorEngine	dataEngine		= new QuareTor.Engine.Data.DataEditorEngine(m_prgMng);
			if (!objectUpdate) {
				if (!isUpdate) {
					result = m_prgMng.SetUpdateFlag(((QuareTor.Common.Interface.IAssetObject)newObj).ID, ((QuareTor.Common.Interface.IAssetObject)newObj).ObjectType, false);
					m_prgMng.UpdateRelationalObject(newObj, oldObj);
				}
			} else {
				if (m_prgMng.IsVirtualFlagUpdate(newObj, oldObj)) {
					// A false return turns the result into an error, which skips the extra-event
					// step and makes the caller roll back.
					if (!dataEngine.SetVirtualFlagGraphicAsset(newObj, true, ref virtualFlagGraphic)) {
						result.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
					}
				}
			}
			if (result.IsResultSuccess) {
				System.Int64				beforeDstId		= dstId;
				QuareTor.Common.ObjectType	beforeDstType	= dstType;
				// Example: before the write isUpdate was false. Afterwards GetUpdateFlag returns
				// true and resolves the ID to 42, while newObj has ID 10, so an event and a
				// broadcast entry for 42 are queued. If the resolved ID is newObj's own, nothing
				// is added, because the caller already queued it.
				bool						isUpdateAfter	= m_prgMng.GetUpdateFlag(dstId, dstType, ref beforeDstId, ref beforeDstType);

				if (virtualFlagGraphic || isUpdate != isUpdateAfter) {
					if (((QuareTor.Common.Interface.IAssetObject)newObj).ID != beforeDstId) {
						EventMng.EventParam	eventParam = new EventMng.EventParam();
						eventParam.eventType		= QuareTor.Client.EventManager.EventType.Update;
						eventParam.objectType		= beforeDstType;
						eventParam.id				= beforeDstId;
						eventParam.obj				= null;
						eventParamList.Add(eventParam);

						QuareTor.Common.Interface.ObjectInfo info = new QuareTor.Common.Interface.ObjectInfo(beforeDstType, beforeDstId);
						updateList.Add(info);
					}
				}
			}
			return result;
		}

		////////////////////////////////////////
		// update pip metadata.
		////////////////////////////////////////
		public QuareTor.Common.Error.AuthAppResult UpdatePipMetadata(QuareTor.Objects.BD.PipMetadata pipMetadata, QuareTor.Common.AuthAppUIType uiType) {
			// Hands the write to StreamEditorEngine and records one PipMetadata event. No event
			// sequence is opened or closed here.
			if (!m_prgMng.EnableUpdateDB) {
				return ProjectDBStateErrorProc();
			}
			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Error);

			m_prgMng.InitRollbackInfo(QuareTor.Common.ObjectType.PipMetadata);

			QuareTor.Engine.Stream.StreamEditorEngine	engine	= new QuareTor.Engine.Stream.StreamEditorEngine(m_prgMng);

			result = engine.UpdatePipMetadata(pipMetadata);

			if (result.IsResultSuccess) {

				int		revision		= m_prgMng.Revision;
				int		newRevision		= m_prgMng.CommitChanges();

				// The ID is read through the ExtensionData cast, and the same ID is used for both
				// the event and the broadcast.
				m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, QuareTor.Common.ObjectType.PipMetadata, ((QuareTor.Objects.BD.ExtensionData)pipMetadata).ID, null, revision, newRevision);

				// Declaration
				SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, QuareTor.Common.ObjectType.PipMetadata, ((QuareTor.Objects.BD.ExtensionData)pipMetadata).ID, uiType);

			} else {

				// Release changed flags.
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}

			return result;
		}

		/// <summary>
		/// Writes the navigation command list itself, but reports the change against its parent
		/// object (ParentObjectID). The parent's type comes from MovieOrButton. The flag handling
		/// is the same as in UpdateObjectFlags, done inline.
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult UpdateNaviCmdList(QuareTor.Objects.BD.NaviCmdList naviCmdList, QuareTor.Common.AuthAppUIType uiType) {
			if (!m_prgMng.EnableUpdateDB) {
				return ProjectDBStateErrorProc();
			}
			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Error);

			bool isSequence = this.IsDuringEventSequence();
			if (!isSequence) {
				this.BeginEventSequence();
			}

			m_prgMng.InitRollbackInfo(naviCmdList.ObjectType);

			System.Int64				beforeDstId		= naviCmdList.ID;
			QuareTor.Common.ObjectType	beforeDstType	= naviCmdList.ObjectType;
			// The flag and its resolved target are captured before the write, for comparison after
			// the commit.
			bool						isUpdate		= m_prgMng.GetUpdateFlag(naviCmdList.ID, naviCmdList.ObjectType, ref beforeDstId, ref beforeDstType);

			// The stored state is read before SetAssetObject, so oldObj still holds the previous
			// version.
			object						oldObj			= this.GetAssetObject((object)naviCmdList);

			result = this.SetAssetObject(naviCmdList);
			if (result.IsResultSuccess) {
				bool objectUpdate = m_prgMng.IsObjectUpdate((object)naviCmdList, oldObj);
				bool virtualFlag = false;
				if (!objectUpdate) {
					if (!isUpdate) {
						result = m_prgMng.SetUpdateFlag(naviCmdList.ID, naviCmdList.ObjectType, false);
						m_prgMng.UpdateRelationalObject(naviCmdList, oldObj);
					}
				} else {
					if (m_prgMng.IsVirtualFlagUpdate(naviCmdList, oldObj)) {
						QuareTor.Engine.Data.DataEditorEngine	engine	= new QuareTor.Engine.Data.DataEditorEngine(m_prgMng);

						// A false return makes the result an error, so no commit happens and the
						// failure path below runs.
						if(!engine.SetVirtualFlagGraphicAsset(naviCmdList, true, ref virtualFlag)){
							result.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
						}
					}
				}
				// When the flag handling fails after a successful write, the failure path below
				// rolls back and cancels a sequence begun here.
				if (result.IsResultSuccess) {
					int revision	= m_prgMng.Revision;
					int newRevision = m_prgMng.CommitChanges();
					// Example: ButtonObject is reported as MenuOverlay and MovieObject as
					// MovieObject. Any other value leaves Unknown as the reported type.
					QuareTor.Common.ObjectType objType = QuareTor.Common.ObjectType.Unknown;
					if (naviCmdList.MovieOrButton == QuareTor.Objects.BD.MovieOrButton.ButtonObject) {
						objType = QuareTor.Common.ObjectType.MenuOverlay;
					} else if (naviCmdList.MovieOrButton == QuareTor.Objects.BD.MovieOrButton.MovieObject) {
						objType = QuareTor.Common.ObjectType.MovieObject;
					}
					m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, objType, naviCmdList.ParentObjectID, null, revision, newRevision);
					SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, objType, naviCmdList.ParentObjectID, uiType);

					QuareTor.Common.ObjectType	afterType = beforeDstType;
					System.Int64 tmpID = beforeDstId;
					// The flag is re-read after the commit, so the extra event shares the revision
					// pair of the main event. tmpID and afterType receive the resolved target.
					bool afterUpdate = m_prgMng.GetUpdateFlag(beforeDstId, beforeDstType, ref tmpID, ref afterType);
					if (virtualFlag || isUpdate != afterUpdate) {
						// No extra event is raised when the resolved target is the list itself.
						if (naviCmdList.ID != tmpID) {
							// Declaration
							m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, afterType, tmpID, null, revision, newRevision);
							SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, afterType, tmpID, uiType);
						}
					}
					if (!isSequence) {
						this.EndEventSequence();
					}
				}
			}
			// This path covers a failed write and a failed virtual-flag step. The event sequence
			// is ended only on the success path above.
			if (!result.IsResultSuccess) {
				if (result.Code == QuareTor.Common.Error.AuthAppResultCode.NameErrorTooLong) {
					QuareTor.UI.Log.LogCtrl.OutPutByKey(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error, "TheObjectNameIsTooLong");
				}
				// Release changed flags.
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();

				if (!isSequence) {
					this.CancelEventSequence();
				}
			}
			return result;
		}

		/// <summary>
		/// Assigns a new BDID to a Title, a BDJObject or a Jar. Other object types return the
		/// initial Error result. Nothing is written when ReservedBDID refuses the number, and the
		/// result then stays Error, which leads to rollback.
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult UpdateBDID(object obj, int bdid, QuareTor.Common.AuthAppUIType uiType) {
			if (!m_prgMng.EnableUpdateDB) {
				return ProjectDBStateErrorProc();
			}
			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Error);

			bool isSequence = this.IsDuringEventSequence();
			if (!isSequence) {
				this.BeginEventSequence();
			}

			QuareTor.Common.Interface.IAssetObject assetObj = (QuareTor.Common.Interface.IAssetObject)obj;

			m_prgMng.InitRollbackInfo(assetObj.ObjectType);

			QuareTor.Client.ProjectManager.NumberingType numType;
			switch(assetObj.ObjectType) {
			case QuareTor.Common.ObjectType.Title:
				numType = QuareTor.Client.ProjectManager.NumberingType.TitleBDID;
				break;
			case QuareTor.Common.ObjectType.BDJObject:
				numType = QuareTor.Client.ProjectManager.NumberingType.BDJObjectBDID;
				break;
			case QuareTor.Common.ObjectType.Jar:
				numType = QuareTor.Client.ProjectManager.NumberingType.JarBDID;
				break;
			default:
				return result;
			}
			// Example: a Title with BDID 5 is set to 8. ReservedBDID(TitleBDID, 8) returns true,
			// BDID becomes 8, the object is written, and then ReturnUsedBdId(TitleBDID, 5) runs.
			bool bUseReserved = m_prgMng.ReservedBDID( numType, bdid );
			if( bUseReserved ) {
				// The switch above has already limited the type to these three cases, so oldID is
				// always replaced before it is used.
				int		oldID = -1;
				switch(assetObj.ObjectType) {
				case QuareTor.Common.ObjectType.Title:
					oldID = ((QuareTor.Objects.BD.Title)obj).BDID;
					((QuareTor.Objects.BD.Title)obj).BDID = bdid;
					break;
				case QuareTor.Common.ObjectType.BDJObject:
					oldID = (int)((QuareTor.Objects.BD.BDJObject)obj).BDID;
					((QuareTor.Objects.BD.BDJObject)obj).BDID = bdid;
					break;
				case QuareTor.Common.ObjectType.Jar:
					oldID = (int)((QuareTor.Objects.BD.Jar)obj).BDID;
					((QuareTor.Objects.BD.Jar)obj).BDID = bdid;
					break;
				}
				// The object is changed in place before the write, so ReturnUsedBdId runs only
				// once the new number is stored.
				result = this.SetAssetObject(obj);
				if( result.IsResultSuccess ) {
					m_prgMng.ReturnUsedBdId( numType, oldID );
				}
			}

			// The event and the broadcast use the object's own type and ID.
			if (result.IsResultSuccess) {
				int revision	= m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();

				m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, assetObj.ObjectType, assetObj.ID, null, revision, newRevision);

				// Declaration
				SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, assetObj.ObjectType, assetObj.ID, uiType);
				if (!isSequence) {
					this.EndEventSequence();
				}
			} else {
				// Release changed flags.
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();

				if (!isSequence) {
					this.CancelEventSequence();
				}
			}
			return result;
		}
		
		public QuareTor.Common.Error.AuthAppResult AddChapInitCmd(long moId, QuareTor.Common.AuthAppUIType uiType) {
			// The command is added through ScenarioEditorEngine, and the change is reported as an
			// update of MovieObject moId. No event sequence is involved.
			if (!m_prgMng.EnableUpdateDB) {
				return ProjectDBStateErrorProc();
			}
			m_prgMng.InitRollbackInfo(QuareTor.Common.ObjectType.Unknown);
			QuareTor.Engine.Scenario.ScenarioEditorEngine		engine		= new QuareTor.Engine.Scenario.ScenarioEditorEngine(m_prgMng);

			QuareTor.Common.Error.AuthAppResult result = engine.AddChapInitCmd(moId);
			if (result.IsResultSuccess) {
				int revision	= m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, QuareTor.Common.ObjectType.MovieObject, moId, null, revision, newRevision);
				SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, QuareTor.Common.ObjectType.MovieObject, moId, uiType);
			} else {
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return result;
		}		

		////EPOCH.
		public QuareTor.Common.Error.AuthAppResult UpdateFirstEpochCompositionState(QuareTor.Objects.Asset.PGAsset pg, QuareTor.Common.AuthAppUIType uiType)
		{
			// Marks the PG as updated and virtual, then writes it. When its children are
			// displayed, the PG's FirstEpochCompositionState is copied into the EpochFlag of its
			// first display set whenever the two differ. Any exception turns the result into
			// Error.
			if (!m_prgMng.EnableUpdateDB) {
				return ProjectDBStateErrorProc();
			}

			m_prgMng.InitRollbackInfo(QuareTor.Common.ObjectType.PG);

			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Error);
			try {
				QuareTor.Objects.Asset.PGDisplaySet changedFirstDisplaySets = null;

				//update flag を立てる。
				pg.UpdateFlag = true;
				pg.IsVirtual = true;

				//PGをセットする。
				result = m_prgMng.SetAsset(pg);
				if( result.IsResultSuccess && false == pg.NonDisplayChildrenFlag ) {
					// pg itself is searched only when its first epoch already reports valid
					// display sets. Otherwise a fresh instance is fetched through
					// GetAssetWithInstance before the first display set is looked up.
					bool bChecked = true;
					QuareTor.Objects.Asset.PGAsset changedFirstEpochPG = pg;
					
					//上に伝えるのはPGだけでいい。 
					if(pg.HasValidEpochs) {
						// Epochs[0] is read only after HasValidEpochs reported true.
						QuareTor.Objects.Asset.PGEpoch childEpoch = pg.Epochs[0] as QuareTor.Objects.Asset.PGEpoch;
						if(childEpoch.HasValidDisplaySets) {
							bChecked = false;
						}
					}

					if(bChecked) {
						changedFirstEpochPG = m_prgMng.GetAssetWithInstance(pg.ID, pg.ObjectType, 3) as QuareTor.Objects.Asset.PGAsset;
					}
					QuareTor.Objects.Asset.PGDisplaySet firstSet = changedFirstEpochPG.GetFirstDisplaySet() as QuareTor.Objects.Asset.PGDisplaySet;

					//EpochFlagが変わっている場合はUPDATEする。
					if(firstSet.EpochFlag != pg.FirstEpochCompositionState) {
						firstSet.EpochFlag = pg.FirstEpochCompositionState;
						firstSet.ClearHasValidCompositions();
						result = m_prgMng.SetAsset(firstSet);
						changedFirstDisplaySets = firstSet;
					}
				}

				// This runs whether or not the writes succeeded, and after the display-set lookup
				// that relied on pg's epochs.
				pg.ClearHasValidEpochs();

				// The display set event, when there is one, shares the revision pair with the PG
				// event.
				if (result.IsResultSuccess) {
					int revision	= m_prgMng.Revision;
					int newRevision = m_prgMng.CommitChanges();

					//配下をUPDATEすると、配下の親を一時取得する時に自身が優先されるので、それを消すために. 配下を先にアップデートしておく。
					if(null != changedFirstDisplaySets) {
						m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, QuareTor.Common.ObjectType.PGDisplaySet, changedFirstDisplaySets.ID, null, revision, newRevision);
						SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, QuareTor.Common.ObjectType.PGDisplaySet, changedFirstDisplaySets.ID, uiType);
					}

					//EpochFlag変更はPGのUIに通知するので、PGイベント登録は必ず行う.
					m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, QuareTor.Common.ObjectType.PG, pg.ID, null, revision, newRevision);
					SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, QuareTor.Common.ObjectType.PG, pg.ID, uiType);
				} else {
					// Release changed flags.
					m_prgMng.RollBackSequence();
					m_prgMng.DiscardChanges();
				}
			} catch {
				result.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
				return result;
			}
			return result;
		}

		public QuareTor.Common.Error.AuthAppResult UpdateEpochCompositionState(QuareTor.Objects.Asset.PGDisplaySet displaySet, QuareTor.Common.AuthAppUIType uiType)
		{
			if (!m_prgMng.EnableUpdateDB) {
				return ProjectDBStateErrorProc();
			}

			m_prgMng.InitRollbackInfo(QuareTor.Common.ObjectType.PGDisplaySet);

			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Error);

			result = m_prgMng.SetAsset(displaySet);
			QuareTor.Objects.Asset.PGAsset changedPGState = null;
			if( result.IsResultSuccess ) {
				// The PG is found by walking upstream from the display set.
				QuareTor.Objects.Asset.PGAsset furthurPG = m_prgMng.GetUpstreamAssetObject(displaySet.ID, QuareTor.Common.ObjectType.PGDisplaySet, QuareTor.Common.ObjectType.PG) as QuareTor.Objects.Asset.PGAsset;

				bool update = false;
				if( furthurPG.NonDisplayChildrenFlag == false ) {
					furthurPG = m_prgMng.GetAssetWithInstance(furthurPG.ID, furthurPG.ObjectType, 3) as QuareTor.Objects.Asset.PGAsset;
					QuareTor.Objects.Asset.PGDisplaySet firstSet = furthurPG.GetFirstDisplaySet() as QuareTor.Objects.Asset.PGDisplaySet;
					// Only the first display set drives the PG's state. Any other set leaves
					// FirstEpochCompositionState unchanged.
					if( firstSet.ID == displaySet.ID ) {
						furthurPG.FirstEpochCompositionState = displaySet.EpochFlag;
						update = true;
					}
				}
				//もしPGに変更なければ、virtual flagを立てて保存しておく。
				if( false == furthurPG.IsVirtual || false == furthurPG.UpdateFlag ) {
					furthurPG.IsVirtual = true;
					furthurPG.UpdateFlag = true;
					update = true;
				}

				furthurPG.ClearHasValidEpochs();

				// When no write is needed, changedPGState stays null and only the display set
				// event is raised.
				if( update ) {
					result = m_prgMng.SetAsset(furthurPG);
					changedPGState = furthurPG;
				}
			}

			// The display set event is recorded before the PG event.
			if( result.IsResultSuccess ) {
				int		revision	= m_prgMng.Revision;
				int		newRevision	= m_prgMng.CommitChanges();

				m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, QuareTor.Common.ObjectType.PGDisplaySet, displaySet.ID, null, revision, newRevision);
				SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, QuareTor.Common.ObjectType.PGDisplaySet, displaySet.ID, uiType);

				if( null != changedPGState ) {
					m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, QuareTor.Common.ObjectType.PG, changedPGState.ID, null, revision, newRevision);
					SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, QuareTor.Common.ObjectType.PG, changedPGState.ID, uiType);
				}
			} else {
				// Release changed flags.
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}

			return result;
		}

		public QuareTor.Common.Error.AuthAppResult UpdatePGStartEndTime(QuareTor.Objects.Asset.PGAsset beforePG, QuareTor.Common.AuthAppUIType uiType)
		{
			if (!m_prgMng.EnableUpdateDB) {
				return ProjectDBStateErrorProc();
			}

			m_prgMng.InitRollbackInfo(QuareTor.Common.ObjectType.PG);
			
			// Success is the result of the path that writes nothing.
			QuareTor.Common.Error.AuthAppResult  result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);
			QuareTor.Objects.Asset.PGAsset updatePG = null;

			bool update = false;

			QuareTor.Objects.Asset.PGAsset targetPG = m_prgMng.GetAssetWithInstance(beforePG.ID, beforePG.ObjectType, 3) as QuareTor.Objects.Asset.PGAsset;

			// Example: beforePG has start 1000 and end 5000. If the recomputed end is 6000, update
			// becomes true and the PG is written.
			System.UInt64 backStartTime = beforePG.StartTime;
			System.UInt64 backEndTime = beforePG.EndTime;

			targetPG.UpdateStartEndTime();	//PGのStartTimeとEndTimeを更新する。

			if(backStartTime != targetPG.StartTime || backEndTime != targetPG.EndTime) {
				update = true;
			}

			//もしPGに変更なければ、virtual flagを立てて保存しておく。
			if( false == targetPG.IsVirtual || false == targetPG.UpdateFlag ) {
				targetPG.IsVirtual = true;
				targetPG.UpdateFlag = true;
				update = true;
			}

			// This runs even when nothing will be written.
			targetPG.ClearHasValidEpochs();

			if( update ) {
				result = m_prgMng.SetAsset(targetPG);
				updatePG = targetPG;

				if( result.IsResultSuccess ) {
					int		revision	= m_prgMng.Revision;
					int		newRevision	= m_prgMng.CommitChanges();

					// updatePG was assigned just above, so this check always passes.
					if( null != updatePG ) {
						m_operateMng.AddEvent(QuareTor.Client.EventManager.EventType.Update, uiType, QuareTor.Common.ObjectType.PG, updatePG.ID, null, revision, newRevision);
						SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_UPDATED, QuareTor.Common.ObjectType.PG, updatePG.ID, uiType);
					}
				} else {
					// Release changed flags.
					m_prgMng.RollBackSequence();
					m_prgMng.DiscardChanges();
				}
			}
			return result;
		}

		////////////////////
		// common
		////////////////////
		public QuareTor.Common.Error.AuthAppResult NotifyFileStateUpdate(System.Int64 id, QuareTor.Common.AuthAppUIType uiType) {
			// Only broadcasts FILE_STATE_UPDATED, with the object type looked up by ID. Nothing is
			// written or recorded, EnableUpdateDB is not checked, and the result is always
			// success.
			QuareTor.Common.Error.AuthAppResult	result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);

			SendBCEvent(QuareTor.Common.Interface.BC_CODE.FILE_STATE_UPDATED, m_prgMng.GetObjectType(id), id, uiType);

			return result;
		}

		//------------------------------
		// Other methdos.
		//------------------------------
		public QuareTor.Common.Error.AuthAppResult NewProject(string filePath, QuareTor.Objects.Project.ProjectInfoAsset projectInfoAsset, QuareTor.Common.AuthAppUIType uiType) {
			// Creates the project and initializes its scenario. Only when both succeed is the
			// session state reset, the creation accepted without a recorded event, and
			// OBJECT_ADDED broadcast.
			QuareTor.Common.Error.AuthAppResult	result = new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Error);
			
			try {
				// DB updates are switched off while the project is built. They are switched back
				// on after creation, whether it succeeds or fails, and in the catch block.
				m_prgMng.SetProjectStateUpdatableFlag(false);

				//---------- Create the project.
				result	= m_prgMng.NewProject(filePath, projectInfoAsset);

				//---------- Initialize the scenario.
				QuareTor.Engine.Scenario.ScenarioEditorEngine			scenarioEngine	= new QuareTor.Engine.Scenario.ScenarioEditorEngine(m_prgMng);

				// The scenario is set up only in a project created; a failed creation is returned.
				if (result.IsResultSuccess) {
					result	= scenarioEngine.InitScenario();
				}

				//---------- Allow DB updates again.
				m_prgMng.SetProjectStateUpdatableFlag(true);

				// Project created.
				if (result.IsResultSuccess) {
					m_bcThread.RegisterBCCompletionHandler(m_bcCompletionHandler);

					// The session state is reset only after a successful creation: the save path,
					// the deltas, the recorded events and the DB-accept flags.
					m_saveFilePath				= filePath;
					m_prgMng.ClearDeltas();						// Clears a difference.
					m_isClearEventAfterProjectUpdate = false;
					// Clears event.
					m_operateMng.ClearEvent();

					m_isDuringScenarioUnitEvent		= false;	// Scenarioは1時的な状態も必要なので、構造作成などの開始時はfalse、それ以外はtrue

					m_isSuspendDBAccept				= false;
					m_isNeedDBAccept				= false;

					// This runs after ClearEvent, so the undo and redo state reflects the emptied
					// event list.
					UpdateUndoRedoState();

					m_prgMng.AcceptChanges();	//Creation of the project is made off the record.
					ClearDeleteReferencedObjectDlg();

					// Declaration to create the project.
					SendBCEvent(QuareTor.Common.Interface.BC_CODE.OBJECT_ADDED, QuareTor.Common.ObjectType.ProjectInfo, -1, uiType);
				}
			} catch {
				// An exception switches updates back on and returns Error. No completion handler
				// is registered and no broadcast is sent.
				m_prgMng.SetProjectStateUpdatableFlag(true);
				result.Code = QuareTor.Common.Error.AuthAppResultCode.Error;
			}

			return result;
		}
	}
}
