/*
 * Keeps a linear undo/redo history of RestoreInfo entries, one per event sequence, with
 * m_currentIdx pointing at the last applied entry. Callers bracket a change with
 * BeginEventSequence and EndEventSequence, and AddEvent calls made between them copy their object
 * and parameter lists into addEvent. The first call of a sequence creates a new entry after the
 * index and moves later redo entries into m_saveInfoList; later calls extend that same entry. Undo
 * and Redo run the entry at or after the index and move the index. When the entry count is a
 * multiple of ten, EndEventSequence may drop the oldest entries and their ProjectMng deltas if
 * process memory exceeds a configured hint.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Log;


namespace QuareTor.Client.EventManager
{
	/// <summary>
	/// UndoRedo 情報
	/// </summary>
	public class OperateMng
	{
        /// <summary>
        /// Keys read from appSettings by ConfigureMemoryShrinkingParams; when a key is absent or
        /// its value fails to convert to int, the field default stays.
        /// </summary>
        private const string appSettingKeyOfMemoryShrinkingHintSize = "undoRedoMemoryShrinkingHintSize";
        private const string appSettingKeyOfMinimumUndoableCount = "undoRedoMinimumUndoableCount";

        private const int MaxRestoreInfoNum = int.MaxValue;
		/// <summary>
		/// undo 情報
		/// </summary>
		private	ArrayList				m_restoreInfoList;

		/// <summary>
		/// 将来分の情報一時保存領域
		/// </summary>
		private ArrayList				m_saveInfoList;

		/// <summary>
		/// Index of the last applied entry; -1 means nothing to undo, and entries after it are the
		/// redo entries.
		/// </summary>
		private int						m_currentIdx;

		/// <summary>
		/// Set by BeginEventSequence and cleared by End/CancelEventSequence; the public AddEvent
		/// overloads ignore calls while it is false.
		/// </summary>
		private bool					m_isBegined;

		/// <summary>
		/// True once the open sequence has its entry, so later addEvent calls extend that entry
		/// instead of creating another.
		/// </summary>
		private bool					m_isContinue;

		private	EventMng				m_evtMng;

		private ProjectMng				m_prjMng;
		/// <summary>
		/// Pause Queueing (to accept the binding all the updates)
		/// </summary>
		private bool					m_queueingSuspended;

        /// <summary>
        /// Private memory size of the process (in bytes) above which the oldest UndoRedo information starts to be removed.
        /// </summary>
        private int                     m_memoryShrinkingHintSize = 800 * 1024 * 1000;
        
        /// <summary>
        /// The method specifies the Minimum number of undoRedoInfo to be kept.
        /// </summary>
        private int                     m_minimumUndoableCount = 50;

		/// <summary>
		/// Starts with an empty history at index -1, then reads settings so configured values
		/// override the field defaults.
		/// </summary>
		public OperateMng(EventMng evtMng, ProjectMng prjMng)
		{
			m_restoreInfoList				= new ArrayList();
			m_saveInfoList				    = new ArrayList();
			m_currentIdx					= -1;
			m_isBegined						= false;
			m_isContinue					= false;
			m_prjMng						= prjMng;
			m_evtMng						= evtMng;
			m_queueingSuspended	= false;
            ConfigureMemoryShrinkingParams();
		}

		/// <summary>
		/// undo 情報の取得を始める
		/// </summary>
		public void BeginEventSequence()
		{
			m_isBegined  = true;
		}

		/// <summary>
		/// undo 情報の取得を終了する
		/// </summary>
		public void EndEventSequence()
		{
			// Clearing this closes the open entry, so the next sequence's first addEvent creates a
			// fresh RestoreInfo.
			m_isContinue	= false;
			m_isBegined	= false;

            if (m_restoreInfoList.Count > MaxRestoreInfoNum)
            {
                m_prjMng.ClearOldestDelta();
                m_restoreInfoList.RemoveAt(0);
                m_currentIdx--;
            }

            // Memory is checked only when the count is a multiple of ten, e.g. after the 60th
            // entry, limiting how often process memory is queried.
            if (m_restoreInfoList.Count % 10 == 0)
            {
                this.DoMemoryShrinkProc();
            }
        }

		public bool IsDuringEventSequence()
		{
			return	m_isBegined;
		}

		/// <summary>
		/// undo 情報を追加する
		/// </summary>
		public void AddEvent(EventType eventType, AuthAppUIType uiType, ObjectType objType, long id, object param, int oldRev, int newRev)
		{
			if (this.m_isBegined)
			{
				// Wraps the single target in a one-element list so all overloads hand addEvent the
				// same shape.
				ArrayList objInfoList	= new ArrayList();
				objInfoList.Add(new ObjectInfo(objType, id));
				ArrayList paramList		= null;
				if (null != param)
				{
					paramList		= new ArrayList();
					// An ObjectInfo param is copied with its type, ID and Param; an ArrayList gets
					// a new list holding the same elements; any other value is stored as is. When
					// param is non-null, paramList holds exactly one element.
					if (param is ObjectInfo)
					{
						ObjectInfo objInfo = new ObjectInfo(((ObjectInfo)param).ObjectType, ((ObjectInfo)param).ObjectID);
						objInfo.Param=((ObjectInfo)param).Param;
						paramList.Add(objInfo);
					}
					else if (param is ArrayList)
					{
						ArrayList list	= new ArrayList();
						for (int i = 0; i < ((ArrayList)param).Count; i++)
						{
							list.Add(((ArrayList)param)[i]);
						}
						paramList.Add(list);
					}
					else
					{
						paramList.Add(param);
					}
				}
				this.addEvent(eventType, uiType, objInfoList, paramList, oldRev, newRev);
			}
		}

		/// <summary>
		/// undo 情報を追加する
		/// </summary>
		public void AddEvent(EventType eventType, AuthAppUIType uiType, ArrayList list, ArrayList param, int oldRev, int newRev)
		{
			if (this.m_isBegined)
			{
				ArrayList objInfoList	= new ArrayList();
				// Declared outside the loop: an element that is neither IAssetObject nor
				// ObjectInfo adds the preceding element's ObjectInfo again, and such an element at
				// the start adds nothing.
				ObjectInfo objInfo		= null;
				for (int i = 0; i < list.Count; i++)
				{
					object target = list[i];
					if (target is IAssetObject)
					{
						objInfo = new ObjectInfo(((IAssetObject)target).ObjectType, ((IAssetObject)target).ID);
					}
					else if (target is ObjectInfo)
					{
						objInfo = new ObjectInfo(((ObjectInfo)target).ObjectType, ((ObjectInfo)target).ObjectID);
					}
					if (null != objInfo)
					{
						objInfoList.Add(objInfo);
					}
				}
				ArrayList paramList		= null;
				if (null != param)
				{
					paramList		= new ArrayList();
					// Each element is copied by the same rules as the single-object overload, so
					// paramList lines up with param by index.
					for (int i = 0; i < param.Count; i++)
					{
						object targetParam = param[i];
						if (targetParam is ObjectInfo)
						{
							ObjectInfo paramObjInfo = new ObjectInfo(((ObjectInfo)targetParam).ObjectType, ((ObjectInfo)targetParam).ObjectID);
							paramObjInfo.Param=((ObjectInfo)targetParam).Param;
							paramList.Add(paramObjInfo);
						}
						else if (targetParam is ArrayList)
						{
							ArrayList copyList	= new ArrayList();
							for (int j = 0; j < ((ArrayList)targetParam).Count; j++)
							{
								copyList.Add(((ArrayList)targetParam)[j]);
							}
							paramList.Add(copyList);
						}
						else
						{
							paramList.Add(targetParam);
						}
					}
				}
				this.addEvent(eventType, uiType, objInfoList, paramList, oldRev, newRev);
			}
		}

		/// <summary>
		/// undo 情報を追加する
		/// </summary>
		public void AddEvent(EventType eventType, AuthAppUIType uiType, int oldRev, int newRev)
		{
			if (this.m_isBegined)
			{
				// Records an event with an empty object list and no parameters.
				this.addEvent(eventType, uiType, new ArrayList(), null, oldRev, newRev);
			}
		}

		private void addEvent(EventType eventType, AuthAppUIType uiType, ArrayList objInfoList, ArrayList paramList, int oldRev, int newRev)
		{
			// pause queueing (for auto assignment)
			if (this.IsQueueingSuspended)
			{
				// While suspended no entry is created; the current entry's RedoRevision takes
				// newRev so redo reaches the revision after the suspended changes. At index -1
				// nothing is recorded.
				if (0 <= this.m_currentIdx)
				{
					((RestoreInfo)this.m_restoreInfoList[this.m_currentIdx]).RedoRevision	= newRev;
				}
				return;
			}

			RestoreInfo restoreInfo	= null;
			if (m_isContinue)
			{
				// Within a sequence the index still points at the entry its first call created.
				restoreInfo = (RestoreInfo)m_restoreInfoList[m_currentIdx];
			}
			else
			{
				// Example: five entries, index 2 after two undos; the new entry goes in at 3, the
				// former entries 3 and 4 move in order to m_saveInfoList, and the list holds four
				// entries.
				restoreInfo = new RestoreInfo(m_evtMng, m_prjMng);
				m_currentIdx++;
				m_restoreInfoList.Insert(m_currentIdx, restoreInfo);
				if (0 < m_saveInfoList.Count)
				{
					m_saveInfoList.Clear();
				}
				for (int i = m_restoreInfoList.Count-1; i > m_currentIdx; i--)
				{
					m_saveInfoList.Insert(0,m_restoreInfoList[i]);
					m_restoreInfoList.RemoveAt(i);
				}
				m_isContinue = true;
				// UndoRevision is set only on the first call, keeping the revision from before the
				// whole sequence, while RedoRevision follows every call.
				restoreInfo.UndoRevision = oldRev;
			}
			restoreInfo.RedoRevision = newRev;
			restoreInfo.AddEvent(eventType, uiType, objInfoList, paramList);
		}

		public void CancelEventSequence()
		{
			// Drops the open entry and appends the saved redo entries back after it. Continuing
			// the example, removing the new entry and appending the two saved ones restores the
			// five entries with index 2. The saved list is left as is until the next new entry
			// clears it.
			if (this.m_isContinue)
			{
				if (0 <= this.m_currentIdx && this.m_currentIdx < this.m_restoreInfoList.Count)
				{
					RestoreInfo restoreInfo = (RestoreInfo)this.m_restoreInfoList[this.m_currentIdx];
					restoreInfo.CancelEventSequence();
					m_restoreInfoList.RemoveAt(m_currentIdx);
					m_currentIdx--;
                    for (int i = 0; i < m_saveInfoList.Count; i++)
                    {
                        m_restoreInfoList.Add(m_saveInfoList[i]);
                    }
				}
				this.m_isContinue = false;
			}
			this.m_isBegined	= false;
		}

		/// <summary>
		/// Empties history and saved entries; the suspension flag and ProjectMng deltas are not
		/// touched here.
		/// </summary>
		public void ClearEvent()
		{
			this.m_restoreInfoList.Clear();
			this.m_saveInfoList.Clear();
			this.m_currentIdx	= -1;
			this.m_isBegined	= false;
			this.m_isContinue	= false;
		}

		/// <summary>
		/// Undo する
		/// </summary>
		public AuthAppResult Undo()
		{
			// Returns an Error result when there is nothing to undo.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			if ((0 <= m_currentIdx) && (m_restoreInfoList.Count > m_currentIdx))
			{
				RestoreInfo restoreInfo = (RestoreInfo)m_restoreInfoList[m_currentIdx];
				result = restoreInfo.Undo();
				// Moving the index down makes the entry just undone the next one Redo applies.
				m_currentIdx--;
			}
			return result;
		}

		/// <summary>
		/// Redo する
		/// </summary>
		public AuthAppResult Redo()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			// Redo advances the index first and then applies that entry, so it needs an entry past
			// the current index.
			if ((-1 <= m_currentIdx) && (this.m_restoreInfoList.Count - 1 > m_currentIdx))
			{
				m_currentIdx++;
				RestoreInfo restoreInfo = (RestoreInfo)m_restoreInfoList[m_currentIdx];
				result = restoreInfo.Redo();
			}
			return result;
		}

		/// <summary>
		/// Undo, Redo を行えるのか判定する
		/// </summary>
		public bool IsCommandValid(CommandType cmdType)
		{
			bool result = false;
			// Uses the same bounds as Undo and Redo; any other command type gives false.
			if (cmdType == CommandType.Undo)
			{
				if (0 <= this.m_currentIdx)
				{
					result = true;
				}
			}
			else if (CommandType.Redo == cmdType)
			{
				if ((0 < this.m_restoreInfoList.Count) && ((this.m_restoreInfoList.Count - 1) > this.m_currentIdx))
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// OBJECT_ACTIVATED and any code not listed map to Unknown.
		/// </summary>
		public EventType BcCodeToEventType(BC_CODE bcCode)
		{
			EventType result = EventType.Unknown;
			switch (bcCode)
			{
				case BC_CODE.BC_UNKNOWN:
				result = EventType.Unknown;
				break;
				case BC_CODE.OBJECT_ADDED:
				result = EventType.Add;
				break;
				case BC_CODE.OBJECT_UPDATED:
				result = EventType.Update;
				break;
				case BC_CODE.OBJECT_REMOVED:
				result = EventType.Remove;
				break;
				case BC_CODE.OBJECT_MOVED:
				result = EventType.Move;
				break;
				case BC_CODE.OBJECT_RENAMED:
				result = EventType.Rename;
				break;
				case BC_CODE.OBJECT_ACTIVATED:
				result = EventType.Unknown;
				break;
				case BC_CODE.EDITOR_INFO_UPDATED:
				result =EventType.EditorInfo;	
				break;
			}
			return result;
		}

		/// <summary>
		/// Pause queueing()
		/// </summary>
		public bool IsQueueingSuspended
		{
			get
			{
				return this.m_queueingSuspended;
			}
		}

		/// <summary>
		/// While set, addEvent folds new revisions into the current entry instead of recording
		/// events.
		/// </summary>
		public void SuspendQueueing()
		{
			this.m_queueingSuspended	= true;
		}

		public void ResumeQueueing()
		{
			this.m_queueingSuspended	= false;
		}

		/// <summary>
		/// Updates the entry at the index, the last applied one, which is not the last in the list
		/// when redo entries exist.
		/// </summary>
		public void UpdateLastRevision(int revision)
		{
			if (m_currentIdx >= 0)
			{
				((RestoreInfo)this.m_restoreInfoList[this.m_currentIdx]).RedoRevision = revision;			
			}
		}

        private void ConfigureMemoryShrinkingParams()
        {
            // Without any app settings both defaults are kept.
            if (!ConfigurationSettings.AppSettings.HasKeys())
            {
                return;
            }

            if (ConfigurationSettings.AppSettings[appSettingKeyOfMemoryShrinkingHintSize] != null)
            {
                // A value that fails Convert.ToInt32 is ignored, leaving the default.
                try
                {
                    this.m_memoryShrinkingHintSize = Convert.ToInt32(ConfigurationSettings.AppSettings[appSettingKeyOfMemoryShrinkingHintSize]);
                }
                catch (Exception)
                {
                }
            }

            if (ConfigurationSettings.AppSettings[appSettingKeyOfMinimumUndoableCount] != null)
            {
                try
                {
                    this.m_minimumUndoableCount = Convert.ToInt32(ConfigurationSettings.AppSettings[appSettingKeyOfMinimumUndoableCount]);
                }
                catch (Exception)
                {
                }
            }
        }

        private bool ExceededHintMemorySize()
        {
            // A zero or negative hint turns memory trimming off, as does a minimum count of zero
            // or less.
            if (this.m_memoryShrinkingHintSize <= 0)
            {
                return false;
            }

            Process currentProcess = Process.GetCurrentProcess();
            // Refresh discards cached process data so the private memory size read is current.
            currentProcess.Refresh();
            return this.m_memoryShrinkingHintSize < currentProcess.PrivateMemorySize;
        }

        private void DoMemoryShrinkProc()
        {
            // Trims only when entries exceed the minimum and memory is above the hint. Example: 80
            // entries, minimum 50, index 79; thirty oldest entries and thirty ProjectMng deltas
            // are removed, leaving index 49.
            if (this.m_minimumUndoableCount > 0
                && this.m_restoreInfoList.Count > this.m_minimumUndoableCount
                && ExceededHintMemorySize())
            {
                // The warning carries the hint size, the current entry count and the minimum that
                // will remain.
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "UndoableCountWillBeShrinked", new object[] { this.m_memoryShrinkingHintSize, this.m_restoreInfoList.Count, this.m_minimumUndoableCount });
                while (this.m_restoreInfoList.Count != this.m_minimumUndoableCount)
                {
                    this.m_prjMng.ClearOldestDelta();
                    this.m_restoreInfoList.RemoveAt(0);
                    // m_currentIdx stops at -1 when redo entries outnumber the retained
                    // ones; Undo and IsCommandValid then treat it as nothing to undo.
                    this.m_currentIdx = Math.Max(this.m_currentIdx - 1, -1);
                }
            }
        }
	}
}
