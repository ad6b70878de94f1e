/*
 * Runs one background worker that hands queued broadcast notifications to registered IBCEvent
 * listeners. SendBCEvent puts the code, UI type and object list on a queue and wakes the worker.
 * The worker takes one item at a time, calls DBUpdateBC on each advised listener, then raises the
 * completion event. When the worker finds the queue empty, it raises the queue-completion event
 * before it waits. The queue is the lock that links sender and worker, and StartThread must run
 * before EndThread or IsEmptyQueue, which read the thread field.
 */
using System.Threading;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;

namespace QuareTor.Client.EventManager
{
	public class BCThread
	{
		//
		// BroadCast 이벤트 대리자
		//
		
		// Completion Event
		public delegate void BCCompletionHandler(BC_CODE bcCode, AuthAppUIType uiType, ArrayList objInfoList);
		public event BCCompletionHandler m_bcCompletionEvent;

		// Completion Even 이벤트 큐가 비었을 때, Thread를 알리는 용도로 생긴 이벤트
		public delegate void BCQueueCompletionHandler();
		public event BCQueueCompletionHandler m_bcQueueCompletionEvent;

		//
		// Parameter 
		//
		protected struct BCEvent
		{
			public BC_CODE bcCode;
			public AuthAppUIType uiType;
			public ArrayList objInfoList;
		}

		protected Thread			m_bcThread;
		protected Queue				m_bcParam;
		protected ArrayList			m_itfBCHandles;
		/// <summary>
		/// When true, SendBCEvent drops new events instead of queuing them. Items already in the
		/// queue are still delivered.
		/// </summary>
		protected bool				m_queueingSuspended;
		protected bool				m_processing;
		
		public BCThread()
		{
			m_queueingSuspended = false;
			Init();
		}
		//
		// BroadCast Event 및 시작 및 중지
		//
		public void AdviseBC(IBCEvent itfUIHandle)
		{
			lock(m_itfBCHandles)
			{
				m_itfBCHandles.Add(itfUIHandle);
			}
		}

		public void UnadviseBC(IBCEvent itfUIHandle)
		{
			lock(m_itfBCHandles)
			{	
				m_itfBCHandles.Remove(itfUIHandle);
			}
		}

		public void StartThread()
		{
			m_bcThread = new Thread(new ThreadStart(BCThreadProc));
			m_bcThread.Name = "BCThread";
			m_bcThread.IsBackground = true;	
			m_bcThread.Start();		
		}

		public bool EndThread()
		{
			if(m_bcThread.ThreadState != System.Threading.ThreadState.Stopped)
			{
				m_bcThread.Abort(); 
			}

			return true;
		}

		public void SendBCEvent(BC_CODE bcCode, AuthAppUIType uiType, ArrayList objInfoList)
		{
			if(IsQueueingSuspended == true)
			{
				return;
			}
			
			BCEvent bcEvent;

			bcEvent.bcCode		= bcCode;
			bcEvent.uiType		= uiType;
			bcEvent.objInfoList = objInfoList;

			lock(m_bcParam)
			{
				m_bcParam.Enqueue(bcEvent);
				// Pulse only when the queue goes from empty to one item, because the worker waits
				// only after finding it empty. For example, three sends in a row give one pulse,
				// and the worker drains all three without waiting again.
				if(m_bcParam.Count == 1)
				{
					Monitor.Pulse(m_bcParam);
				}
			}
		}

		public void SuspendQueueing()
		{
			m_queueingSuspended = true;
		}

		public void ResumeQueueing()
		{
			m_queueingSuspended = false;
		}

		private void Init()
		{
			// Create Queue
			m_bcParam		= new Queue();
			m_itfBCHandles = new ArrayList();
		}

		private void BCThreadProc()
		{
			while(true)
			{
				object obj;
				lock(m_bcParam)
				{
					// Cleared under the lock so that IsEmptyQueue counts the worker as idle only
					// between items, never during a delivery.
					m_processing = false;
					if(m_bcParam.Count == 0)
					{
						// Queue-completion handlers run on the worker thread while the queue lock
						// is held, so SendBCEvent callers block until they return.
						SendBCQueueCompletionEvent();
						Monitor.Wait(m_bcParam);
					}

					obj = m_bcParam.Dequeue();
					m_processing = true;
				}
				
				if(obj is BCEvent)
				{
					BCEvent bcEvt = (BCEvent)obj;
					DBUpdateNotify(bcEvt.bcCode, bcEvt.uiType, bcEvt.objInfoList);
				}
			}
		}

		// DB변경 알림 Main method
		private void DBUpdateNotify(BC_CODE bcCode, AuthAppUIType uiType, ArrayList objInfoList)
		{
			lock(m_itfBCHandles)
			{
				foreach(IBCEvent itfBCEvent in m_itfBCHandles)
				{
					// A listener's exception is swallowed so the remaining listeners, the
					// completion event and the worker loop still run.
					try { itfBCEvent.DBUpdateBC(bcCode, uiType, objInfoList); }
					catch{ }
				}
				// Raised on the worker thread after every listener has been called, while the
				// listener list is still locked.
				SendBCCompletionEvent(bcCode, uiType, objInfoList);
			}
		}

		//
		// Send BC CompletionEvent and Register BC Completion handler
		//

		public void SendBCCompletionEvent(BC_CODE bcCode, AuthAppUIType uiType, ArrayList objInfoList)
		{
			if(m_bcCompletionEvent != null)
			{
				m_bcCompletionEvent(bcCode, uiType, objInfoList);
			}
		}

		public void RegisterBCCompletionHandler(BCCompletionHandler handler)
		{
			m_bcCompletionEvent += handler;
		}

		public void UnRegisterBCCompletionHandler(BCCompletionHandler handler)
		{
			m_bcCompletionEvent -= handler;
		}

		//
		// Send BC Queue CompletionEvent and Register Queue  Completion handler
		//

		public void SendBCQueueCompletionEvent()
		{
			if(m_bcQueueCompletionEvent != null)
			{
				m_bcQueueCompletionEvent();
			}
		}

		public void RegisterBCQueueCompletionHandler(BCQueueCompletionHandler handler)
		{
			m_bcQueueCompletionEvent += handler;
		}

		public void UnRegisterBCQueueCompletionHandler(BCQueueCompletionHandler handler)
		{
			m_bcQueueCompletionEvent -= handler;
		}

		public bool IsEmptyQueue()
		{
			bool ret = false;
			lock(m_bcParam)
			{
				// True only when nothing is queued, no item is being delivered, and the worker is
				// blocked in Wait, sleep or join.
				if(m_bcParam.Count == 0 && !m_processing &&
					(m_bcThread.ThreadState & ThreadState.WaitSleepJoin) == ThreadState.WaitSleepJoin)
				{
					ret = true;
				}
			}
			return ret;
		}

		public bool IsQueueingSuspended
		{
			get
			{
				return m_queueingSuspended;
			}
		}
	}
}
