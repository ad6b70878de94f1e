/*
 * Records a sequence of project edits as EventInfo entries and replays change notifications for
 * them on undo or redo. AddEvent appends entries in recording order; UndoCore and Redo first ask
 * ProjectMng to roll back or forward to the stored revision, then walk the entries, set each
 * ObjectInfo's Param to the value for that direction, and send each run of consecutive entries
 * with equal EventType and UiType through one EventMng.SendBCEvent call. Undo walks newest to
 * oldest and Redo oldest to newest. Both flip the Changed/Undone reason of the BCEventParams they
 * touch, and that state persists in the stored entries between calls.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Client.EventManager
{
	/// <summary>
	/// undo,redo を行うために必要な情報
	/// </summary>
	public class RestoreInfo
	{
		/// <summary>
		/// Entries in the order AddEvent received them; the undo and redo walks rely on this order.
		/// </summary>
		private ArrayList		m_eventInfoList;

		/// <summary>
		/// Starts at -1 and is passed unchanged to ProjectMng.Undo, so it must be set before Undo
		/// or CancelEventSequence is called.
		/// </summary>
		private int				m_undoRev;
		public int UndoRevision
		{
			get
			{
				return m_undoRev;
			}
			set
			{
				this.m_undoRev	= value;
			}
		}

		/// <summary>
		/// Starts at -1 and is passed unchanged to ProjectMng.Redo; set it before calling Redo.
		/// </summary>
		private int				m_redoRev;
		public int RedoRevision
		{
			get
			{
				return this.m_redoRev;
			}
			set
			{
				this.m_redoRev	= value;
			}
		}

		/// <summary>
		/// Receives the grouped notifications built by the undo and redo walks.
		/// </summary>
		private	EventMng		m_evtMng;

		/// <summary>
		/// Performs the actual rollback and redo, and is asked for an object's current type during
		/// undo.
		/// </summary>
		private	ProjectMng		m_prjMng;

		public RestoreInfo(EventMng evtMng, ProjectMng prjMng)
		{
			m_eventInfoList		= new ArrayList();
			m_undoRev			= -1;
			this.m_redoRev		= -1;
			this.m_evtMng		= evtMng;
			this.m_prjMng		= prjMng;
		}

		/// <summary>
		/// SetEventInfo marks every ObjectInfo in objInfoList with IsUndoRedo, so the list must be
		/// non-null.
		/// </summary>
		public void AddEvent(EventType eventType, AuthAppUIType uiType, ArrayList objInfoList, ArrayList paramList)
		{
			EventInfo eventInfo	= new EventInfo();
			eventInfo.SetEventInfo(eventType, uiType, objInfoList, paramList);
			m_eventInfoList.Add(eventInfo);
		}

		public void CancelEventSequence()
		{
			// Cancel undoes with isRemakeDelta set to true, which is passed on to ProjectMng.Undo,
			// and ignores the result.
			this.UndoCore(true);
		}

		/// <summary>
		/// Same rollback and notifications as CancelEventSequence, but with isRemakeDelta false,
		/// and the result is returned to the caller.
		/// </summary>
		public AuthAppResult Undo()
		{
			return UndoCore(false);
		}

		/// <summary>
		/// Example: entries [Add, Add, Update] from one UI are walked newest first, so an
		/// OBJECT_UPDATED broadcast is sent, then one OBJECT_REMOVED broadcast carrying both Add
		/// entries' objects.
		/// </summary>
		private AuthAppResult UndoCore(bool isRemakeDelta)
		{
			// The project is rolled back before any notification is built, so listeners never hear
			// of an undo that failed.
			AuthAppResult result = m_prjMng.Undo(this.m_undoRev, isRemakeDelta);
			if (!result.IsResultSuccess)
			{
				return result;
			}

			// False at the start of each run; the next entry then fixes the run's EventType and
			// UiType.
			bool isInit					= false;
			EventType eventType			= EventType.Unknown;
			AuthAppUIType uiType		= AuthAppUIType.BC_UNKNOWN;
			// Collects the objects of the current run; it is cleared after each flush and reused.
			ArrayList objInfoList		= new ArrayList();
			// Events are walked newest first so notifications come in reverse order; each run of
			// equal EventType and UiType is sent as one broadcast.
			for (int i = this.m_eventInfoList.Count-1; 0 <= i; i--)
			{
				EventInfo eventInfo = (EventInfo)m_eventInfoList[i];
				if (false == isInit)
				{
					eventType	= eventInfo.EventType;
					uiType		= eventInfo.UiType;
					isInit		= true;
				}
				else
				{
					if ((uiType != eventInfo.UiType) || (eventType != eventInfo.EventType))
					{
						// Undo sends nothing for an empty run, such as one whose objects were all
						// filtered out below.
						if ((eventType != EventType.UnnecessaryBC) && (0 < objInfoList.Count))
						{
							m_evtMng.SendBCEvent(this.EventTypeToBcCode(CommandType.Undo, eventType),  objInfoList, uiType);
						}
						objInfoList.Clear();
						// On a change of type the run is flushed and i is stepped back so the same
						// event starts the next run.
						i++;
						isInit					= false;
						continue;
					}
				}
				// Objects within an entry are also visited last to first, mirroring the reversed
				// entry order.
				for (int j = eventInfo.ObjInfoList.Count-1; 0 <= j; j--)
				{
					ObjectType objectType = ((ObjectInfo)eventInfo.ObjInfoList[j]).ObjectType;

					#region condition branch
					// Only Update entries for real objects, not ProjectInfo, are checked against
					// the project's state after the rollback.
					if ((ObjectType.Unknown != objectType)
						&& (ObjectType.ProjectInfo != objectType)
						&& (EventType.Update == eventInfo.EventType))
					{
						ObjectType currentType = m_prjMng.GetObjectType(((ObjectInfo)eventInfo.ObjInfoList[j]).ObjectID);
						// An updated object whose type has changed or which no longer exists is
						// kept out of the broadcast; only its BCEventParams reason is flipped.
						if ((ObjectType.Unknown == currentType) || (objectType != currentType))
						{
							// Without a BCEventParams at index j, the object is skipped and its
							// Param is left as it was.
							if ((null == eventInfo.ParamList) || (eventInfo.ParamList.Count <= j) || (false == (eventInfo.ParamList[j] is BCEventParams)))
							{
								continue;
							}
							BCEventParams bcParams	= (BCEventParams)eventInfo.ParamList[j];
							if (BCEventReason.Changed == bcParams.Reason)
							{
								// Reasons flip between Updated and Undone on every undo and redo
								// because the same BCEventParams instance is reused.
								bcParams.Reason = BCEventReason.Undone;
							}
							else if (BCEventReason.Undone == bcParams.Reason)
							{
								bcParams.Reason = BCEventReason.Changed;
							}
							((ObjectInfo)eventInfo.ObjInfoList[j]).Param	= eventInfo.ParamList[j];
							continue;
						}
					}
					#endregion

					// Every object that reaches this point is broadcast, whatever Param branch it
					// takes below.
					objInfoList.Add(eventInfo.ObjInfoList[j]);
					// A missing parameter slot yields a null Param rather than an index error.
					if ((null == eventInfo.ParamList) || (eventInfo.ParamList.Count <= j))
					{
						((ObjectInfo)eventInfo.ObjInfoList[j]).Param = null;
					}
					else if ((EventType.Update == eventInfo.EventType) && ((ObjectType.AutoAssign == objectType) || (EventType.Update == eventInfo.EventType) && (ObjectType.Parameter == objectType) || ((EventType.Update == eventInfo.EventType) && (ObjectType.ReferencePackage == objectType))))
					{
						// Update entries for AutoAssign, Parameter or ReferencePackage objects
						// must carry BCEventParams. Otherwise the walk stops with Error, and runs
						// not yet flushed are not broadcast.
						if (!(eventInfo.ParamList[j] is BCEventParams))
						{
							result.Code = AuthAppResultCode.Error; ;
							return result;
						}
						else
						{		
							BCEventParams bcParams = (BCEventParams)eventInfo.ParamList[j];
							if (BCEventReason.Changed == bcParams.Reason)
							{
								bcParams.Reason = BCEventReason.Undone;
							}
							else if (BCEventReason.Undone == bcParams.Reason)
							{
								bcParams.Reason = BCEventReason.Changed;
							}
							((ObjectInfo)eventInfo.ObjInfoList[j]).Param = eventInfo.ParamList[j];
						}
					}
					else if ((EventType.Move == eventInfo.EventType) && (ObjectType.Folder == objectType))
					{
						ArrayList listMove = new ArrayList();
						// Folder moves keep a two-item list; undo hands back the items in swapped
						// order, while redo passes the list as stored.
						listMove.Add(((ArrayList)eventInfo.ParamList[j])[1]);
						listMove.Add(((ArrayList)eventInfo.ParamList[j])[0]);
						((ObjectInfo)eventInfo.ObjInfoList[j]).Param = listMove;
					}
					else if ((eventInfo.EventType == EventType.Move) && (ObjectType.Folder != objectType))					{
						((ObjectInfo)eventInfo.ObjInfoList[j]).Param = ((ArrayList)eventInfo.ParamList[j])[0];
					}
					else if ((EventType.EditorInfo == eventInfo.EventType) && (AuthAppUIType.UI_TYPE_PROPERTY == eventInfo.UiType))
					{
						((ObjectInfo)eventInfo.ObjInfoList[j]).Param = ((ArrayList)eventInfo.ParamList[j])[0];
					}
					else if (eventInfo.ParamList[j] is BCEventParams)
					{
						// Same flip as above, applied to any other entry whose parameter is a
						// BCEventParams.
						BCEventParams bcParams	= (BCEventParams)eventInfo.ParamList[j];
						if (BCEventReason.Changed == bcParams.Reason)
						{
							bcParams.Reason	= BCEventReason.Undone;
						}
						else if (BCEventReason.Undone == bcParams.Reason)
						{
							bcParams.Reason	= BCEventReason.Changed;
						}
						((ObjectInfo)eventInfo.ObjInfoList[j]).Param	= eventInfo.ParamList[j];
					}
					else
					{
						((ObjectInfo)eventInfo.ObjInfoList[j]).Param	= eventInfo.ParamList[j];
					}
				}
			}
			// Flushes the last run, which the loop only sends when the type changes; isInit is
			// false only when there were no entries.
			if (isInit && (eventType != EventType.UnnecessaryBC) && (0 < objInfoList.Count))
			{
				m_evtMng.SendBCEvent(this.EventTypeToBcCode(CommandType.Undo, eventType),  objInfoList, uiType);
			}
			return result;
		}

		/// <summary>
		/// Mirrors UndoCore in forward order. Move and property EditorInfo entries take item 1 of
		/// their stored list where undo takes item 0, and folder moves get the stored list
		/// unchanged.
		/// </summary>
		public AuthAppResult Redo()
		{
			AuthAppResult result = m_prjMng.Redo(this.m_redoRev);
			if (!result.IsResultSuccess)
			{
				return result;
			}

			bool isInit						= false;
			EventType eventType				= EventType.Unknown;
			AuthAppUIType uiType		= AuthAppUIType.BC_UNKNOWN;
			ArrayList objInfoList			= new ArrayList();
			// Oldest first, so notifications follow the original order of the edits.
			for (int i = 0; i < m_eventInfoList.Count; i++)
			{
				EventInfo eventInfo = (EventInfo)m_eventInfoList[i];
				if (false == isInit)
				{
					eventType = eventInfo.EventType;
					uiType = eventInfo.UiType;
					isInit = true;
				}
				else
				{
					if ((uiType != eventInfo.UiType) || (eventType != eventInfo.EventType))
					{
						// Unlike undo, there is no object-count check, so a run is sent even when
						// it holds no objects.
						if (eventType != EventType.UnnecessaryBC)
						{
							// Must run before SendBCEvent because it may replace objInfoList with
							// a reordered list through the ref argument.
							this.ConvertBCInfo(eventType, ref objInfoList);
							m_evtMng.SendBCEvent(this.EventTypeToBcCode(CommandType.Redo, eventType),  objInfoList, uiType);
						}
						objInfoList.Clear();
						// Same re-run as in UndoCore, stepping back so the current event opens the
						// next run; unlike undo, runs with no objects are still broadcast.
						i--;
						isInit = false;
						continue;
					}
				}
				// Redo adds every object; there is no check against the project's current object
				// type as in undo.
				for (int j = 0; j < eventInfo.ObjInfoList.Count; j++)
				{
					objInfoList.Add(eventInfo.ObjInfoList[j]);

					// A missing or short parameter list yields a null Param for the object.
					if ((null == eventInfo.ParamList) || (eventInfo.ParamList.Count <= j))
					{
						((ObjectInfo)eventInfo.ObjInfoList[j]).Param = null;
					}
					else
					{
						ObjectType objectType = ((ObjectInfo)eventInfo.ObjInfoList[j]).ObjectType;
						if ((EventType.Update == eventInfo.EventType) && ((ObjectType.AutoAssign == objectType) || (EventType.Update == eventInfo.EventType) && (ObjectType.Parameter == objectType) || ((EventType.Update == eventInfo.EventType) && (ObjectType.ReferencePackage == objectType))))
						{
							// Same BCEventParams requirement as in undo; an error stops the walk
							// before any remaining broadcasts.
							if (!(eventInfo.ParamList[j] is BCEventParams))
							{
								result.Code = AuthAppResultCode.Error; 
								return result;
							}
							else
							{
								BCEventParams bcParams = (BCEventParams)eventInfo.ParamList[j];
								if (BCEventReason.Changed == bcParams.Reason)
								{
									bcParams.Reason = BCEventReason.Undone;
								}
								else if (BCEventReason.Undone == bcParams.Reason)
								{
									bcParams.Reason = BCEventReason.Changed;
								}
								((ObjectInfo)eventInfo.ObjInfoList[j]).Param = eventInfo.ParamList[j];
							}
						}
						else if ((EventType.Move == eventInfo.EventType) && (ObjectType.Folder == objectType))
						{
							((ObjectInfo)eventInfo.ObjInfoList[j]).Param = eventInfo.ParamList[j];
						}
						else if ((eventInfo.EventType == EventType.Move) && (ObjectType.Folder != objectType))
						{
							((ObjectInfo)eventInfo.ObjInfoList[j]).Param = ((ArrayList)eventInfo.ParamList[j])[1];
						}
						else if ((EventType.EditorInfo == eventInfo.EventType) && (AuthAppUIType.UI_TYPE_PROPERTY == eventInfo.UiType))
						{
							((ObjectInfo)eventInfo.ObjInfoList[j]).Param = ((ArrayList)eventInfo.ParamList[j])[1];
						}
						else if (eventInfo.ParamList[j] is BCEventParams)
						{
							BCEventParams bcParams	= (BCEventParams)eventInfo.ParamList[j];
							if (BCEventReason.Changed == bcParams.Reason)
							{
								bcParams.Reason	= BCEventReason.Undone;
							}
							else if (BCEventReason.Undone == bcParams.Reason)
							{
								bcParams.Reason	= BCEventReason.Changed;
							}
							((ObjectInfo)eventInfo.ObjInfoList[j]).Param	= eventInfo.ParamList[j];
						}
						else
						{
							((ObjectInfo)eventInfo.ObjInfoList[j]).Param	= eventInfo.ParamList[j];
						}
					}
				}
			}
			// Final flush of the last run, again sent even if it holds no objects.
			if (isInit && (eventType != EventType.UnnecessaryBC))
			{
				this.ConvertBCInfo(eventType, ref objInfoList);
				m_evtMng.SendBCEvent(this.EventTypeToBcCode(CommandType.Redo, eventType), objInfoList, uiType);
			}
			return result;
		}
		
		/// <summary>
		/// For Move, structure and output objects are moved to the end in reverse order; the list
		/// is replaced with a new instance, so callers must read the ref result.
		/// </summary>
		private void ConvertBCInfo(EventType evtType, ref ArrayList objectInfoList)
		{
			ArrayList removeInfoList = new ArrayList();
			ArrayList lastInfoList = new ArrayList();
			if (evtType == EventType.Move)
			{
				foreach (ObjectInfo objInfo in objectInfoList)
				{
					if ((objInfo.ObjectType == ObjectType.EndStructure) || (objInfo.ObjectType == ObjectType.StartStructure) || (objInfo.ObjectType == ObjectType.Folder) || (objInfo.ObjectType == ObjectType.Output))
					{
						removeInfoList.Add(objInfo);
					}
					else
					{
						lastInfoList.Add(objInfo);
					}

				}
				// Example: [Folder F, Parameter P, Output O] splits into [P] and [F, O]; the
				// reversal gives [O, F], so the result is [P, O, F].
				if (removeInfoList.Count > 0)
				{
					removeInfoList.Reverse();
					lastInfoList.AddRange(removeInfoList);
					removeInfoList.Clear();
				}
				// The incoming list is emptied before the reference is swapped, so any other
				// holder of the old list sees it empty.
				objectInfoList.Clear();
				objectInfoList = lastInfoList;
			}
		}

		/// <summary>
		/// Add and Remove invert under Undo; every other type maps to the same code for both
		/// directions.
		/// </summary>
		private BC_CODE EventTypeToBcCode(CommandType cmdType, EventType evtType)
		{
			// Stays BC_UNKNOWN for Unknown and UnnecessaryBC, and for Add or Remove with any
			// command other than Undo or Redo.
			BC_CODE result = BC_CODE.BC_UNKNOWN;
			switch (evtType)
			{
				case EventType.Add:
				// 追加に相当するUndo操作は削除
				if(cmdType == CommandType.Undo)
				{
					result = BC_CODE.OBJECT_REMOVED;
				} 
				else if (cmdType == CommandType.Redo)
				{
					result = BC_CODE.OBJECT_ADDED;		
				}
				break;
				case EventType.Remove:
				// 削除に相当するUndo操作は追加
				if(cmdType == CommandType.Undo)
				{
					result = BC_CODE.OBJECT_ADDED;
				} 
				else if (cmdType == CommandType.Redo)
				{
					result = BC_CODE.OBJECT_REMOVED;;		
				}
				break;
				// Update keeps OBJECT_UPDATED on undo, and the Changed/Undone flip in the walks
				// tells listeners the direction instead.
				case EventType.Update:
				result = BC_CODE.OBJECT_UPDATED;
				break;
				case EventType.Rename:
				result = BC_CODE.OBJECT_RENAMED;
				break;
				case EventType.Move:
				result = BC_CODE.OBJECT_MOVED;
				break;
				case EventType.EditorInfo:
				result = BC_CODE.EDITOR_INFO_UPDATED;
				break;
				case EventType.Activated:
				result = BC_CODE.OBJECT_ACTIVATED;
				break;
				// Unknown and UnnecessaryBC stay Error; callers never send UnnecessaryBC, since
				// they skip it before calling.
				case EventType.Unknown:	
				case EventType.UnnecessaryBC:
				break;
			}
			return result;
		}
	}
}
