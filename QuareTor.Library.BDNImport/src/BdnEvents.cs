namespace QuareTor.Library.BDNImport
{
	using System;
	using QuareTor.Objects.Asset;
	using System.Collections;
	using QuareTor.Common.Error;
	
	/// <summary>
	/// Summary description for BdnEvents.
	/// </summary>
	public class BdnEvents
	{
	    /// <summary>
	    /// The event's Index is set to its position at the time it is added. Later deletes or
	    /// indexer inserts do not renumber it.
	    /// </summary>
	    public AuthAppResult Add(BdnEvent eve)
	    {
		    eve.Index = (ushort)m_bEvents.Count;
		
		    m_bEvents.Add(eve);

		    return new AuthAppResult(AuthAppResultCode.Success);
	    }
		
		public ArrayList BdnEventList
		{
			get { return m_bEvents; }
			set { m_bEvents = value; }
		}

		public BdnEvent this[int index]
		{
			get { return (BdnEvent)m_bEvents[index]; }
			// Setting an index past the end appends, so the value lands at Count, not necessarily
			// at the given index.
			set { 
				if( index > m_bEvents.Count - 1)
					m_bEvents.Add(value);
				else
					m_bEvents[index] = value;
			}
		}

	    public int NumOfEvents
	    {
		    get{ return m_bEvents.Count; }
	    }
	
	    public void Clear()
	    {
		    m_bEvents.Clear();
	    }

		public void DeleteEvent(int eventIdx)
		{
			m_bEvents.RemoveAt(eventIdx);
		}

		/// <summary>
		/// Save Event TimeCode and PosX, PosY To Disk. 
		/// </summary>
		public void SaveTC(int saveTC_startIdx, int saveTC_endIdx)
		{
			this.m_saveTC_startIdx = saveTC_startIdx;
			this.m_saveTC_endIdx = saveTC_endIdx;

			for( int i=m_saveTC_startIdx; i<=m_saveTC_endIdx; i++ )
			{
				BdnEvent bEvent = (BdnEvent)m_bEvents[i];
				bEvent.SaveTC();
			}
		}

		public void RestoreTC()
		{
			// -1 means nothing has been saved. After a restore, the range is reset, so a second
			// RestoreTC does nothing.
			if( m_saveTC_startIdx == -1 )
				return;			
			for( int i=m_saveTC_startIdx; i<=m_saveTC_endIdx; i++ )
			{
				BdnEvent bEvent = (BdnEvent)m_bEvents[i];
				bEvent.RestoreTC();
			}
			this.m_saveTC_startIdx = -1;
			this.m_saveTC_endIdx = -1;
		}


		/// <summary>
		/// 현재의 Event 앞쪽에 Blank가 있는지 확인함. 
		/// </summary>
		public bool IsDispBlank_beforeThisEvent(int eventIdx)
		{
			bool retVal = false;

			if( eventIdx != 0 )
			{
				BdnEvent bPrev = (BdnEvent)m_bEvents[eventIdx-1];
				BdnEvent bCurr = (BdnEvent)m_bEvents[eventIdx];
				
				// Any difference between the previous OutTC and this InTC counts as a blank,
				// including an overlap.
				if( bPrev.OutTC != bCurr.InTC )
				{
					retVal = true;
				}
			}

			return retVal;
		}

		/// <summary>
		/// 현재의 Event 다음쪽에 Blank가 있는지 확인함.
		/// </summary>
		public bool IsDispBlank_afterThisEvent(int eventIdx)
		{
			bool retVal = false;
			// The last event always counts as having a blank after it.
			if( eventIdx == m_bEvents.Count - 1 ) // Last Event
			{
				retVal = true;
			}
			else
			{
				BdnEvent bCurr = (BdnEvent)m_bEvents[eventIdx];
				BdnEvent bNext = (BdnEvent)m_bEvents[eventIdx+1];
				
				if( bCurr.OutTC != bNext.InTC )
				{
					retVal = true;
				}
			}

			return retVal;
		}

		public void DeleteBlank_beforeThisEvent(int eventIdx)
		{
			if( eventIdx != 0 )
			{
				BdnEvent b1 = (BdnEvent)m_bEvents[eventIdx-1];
						
				BdnEvent b2 = (BdnEvent)m_bEvents[eventIdx];
				
				// Removes the gap by stretching the earlier event's OutTC to the later event's
				// InTC. The later event is not moved.
				b1.OutTC = b2.InTC;
			}
		}

		public void DeleteBlank_afterThisEvent(int eventIdx)
		{
			if( eventIdx != m_bEvents.Count - 1 )
			{
				BdnEvent b1 = (BdnEvent)m_bEvents[eventIdx];
						
				BdnEvent b2 = (BdnEvent)m_bEvents[eventIdx+1];
				
				b1.OutTC = b2.InTC;
			}
		}

		/// <summary>
		/// 이번 Event의 PTS 바로 이전 Event의 PTS를 구한다.
		/// If User arraged way that Blank is over 3 sec. PCS is saved even Blank.
		/// So We Should Consider about this
		/// </summary>
		public ulong GetPTS_PrevPCS(int eventIdx, bool containBlank)
		{
			ulong retVal = 0;
			if( eventIdx != 0 )
			{
				BdnEvent bPrev = (BdnEvent)m_bEvents[eventIdx-1];

				// Without blanks, the previous composition always starts at the previous event's
				// InTC. With blanks, it starts at the previous OutTC when a blank comes before
				// this event.
				if( !containBlank )	// Blank를 Display 하지 않을 경우, PCS가 적용되게 하려면 무조건 PTS마지막에 이하므로.
				{
					retVal = bPrev.InTC;
				}
				else	// User가 설정해놓은 Blank가 그대로 유지되므로, 3초가 넘어, PCS가 적용되어도, 그대로 둔다.
				{
					if( !IsDispBlank_beforeThisEvent(eventIdx) )	// Blanking 아닌경우
					{
						retVal = bPrev.InTC;
					}
					else // Blanking 인 경우. 
					{
						retVal = bPrev.OutTC;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// 이전 Plane과 현재 Plane의 Bitmap Length 가 동일하면 
		/// 그 Bitmap 내의 모든 값이 동일한지도 체크해본다.
		/// </summary>
		public bool IsSameCompositionObject(int eventIdx)
		{
			if( eventIdx == 0 )
				return false;
				
			BdnEvent prev = (BdnEvent)m_bEvents[eventIdx-1];
			BdnEvent curr = (BdnEvent)m_bEvents[eventIdx];
			
			// Two events hold the same composition only if their object counts match and each
			// object's file, position and size match at the same index.
			if( prev.NumberOfObjects != curr.NumberOfObjects ) return false;

			bool retVal = true;
			
			for( int i=0; i<curr.NumberOfObjects; i++ )
			{
				BdnGraphic gp = curr.GetGraphic(i);
				BdnGraphic gn = prev.GetGraphic(i);

				if( gp.FilePath != gn.FilePath )
				{
					retVal = false;
					break;
				}
				if( gp.PosX != gn.PosX || gp.PosY != gn.PosY )
				{
					retVal = false;
					break;
				}

				if( gp.Width != gn.Width || gp.Height != gn.Height )
				{
					retVal = false;
					break;
				}
			}
			
			return retVal;
		}

		public void Free()
		{
			for( int i=0; i<m_bEvents.Count; i++ )
			{
				BdnEvent bEvent = (BdnEvent)m_bEvents[i];
				bEvent.Free();
				bEvent = null;
			}
			m_bEvents = null;
		}

	    private ArrayList		m_bEvents = new ArrayList();

		private int m_saveTC_startIdx = -1;
		private int m_saveTC_endIdx = -1;
	}
}
