/*
 * Groups the display sets and up to two windows of one presentation-graphics epoch. Display sets
 * live in an inherited list and windows in m_bWindows; both lists are created lazily and can be
 * dropped back to null. CreateDisplaySet enforces which EpochFlag values may open the epoch and
 * which may follow. AddWindow and InsertWindow check a second window's area against the first
 * before storing it. GetSortedByTimeArray returns a copy ordered by page start time and leaves the
 * stored order untouched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	[Serializable]
	public class PGEpoch : IGPGEpoch
	{
		private ArrayList m_bWindows = null;         //　Window配列
		private object m_extension = null;
	//	===============================================================
	//	Create/Destroy
	//	---------------------------------------------------------------
		public PGEpoch(Int64 lID, string strName)
			: base(lID, strName)
		{
			if (strName == null)
			{
				// A null name becomes "Epoch#" followed by the ID.
				this.Name = "Epoch#" + lID.ToString();
			}
			this.ObjectType = ObjectType.PGEpoch;
		}

	//	===============================================================
	//	Properties
	//	---------------------------------------------------------------
		public int NumberOfPages
		{
			get
			{
				// Counts display sets; the inherited list must exist, because a null list throws
				// here.
				return m_bDispSets.Count;
			}
		}

		public ArrayList Windows
		{
			get
			{
				return m_bWindows;
			}
			set
			{
				m_bWindows = value;
			}
		}

		public bool HasValidWindows
		{
			get
			{
				if (m_bWindows == null)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		public bool HasValidDisplaySets
		{
			get
			{
				if (m_bDispSets == null)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

	//	===============================================================
	//	Public Operations
	//	---------------------------------------------------------------
		public void ClearHasValidWindows()
		{
			m_bWindows = null;
		}

		public void ClearHasValidDispSets()
		{
			m_bDispSets = null;
		}

		public Window GetNamedWindow(string strWindowName)
		{
			return FindNamedChild(m_bWindows, strWindowName) as Window;
		}

		public object Extension
		{
		    get{
				return m_extension;
		    }
		    set{
		        m_extension = value;
		    }
		}

		// 時間順に並べ替える処理
		public ArrayList GetSortedByTimeArray()
		{
			// Clone makes a shallow copy, so sorting leaves the stored order alone while the copy
			// shares the same PGDisplaySet objects.
			ArrayList temp = (ArrayList)m_bDispSets.Clone();
			temp.Sort(new sortByPts());

			return temp;
		}

		public bool CreateDisplaySet(Int64 lID, string strName, EpochFlag fEpochFlag, PGPage bPage)
		{
			if (m_bDispSets == null)
			{
				m_bDispSets = new ArrayList();
			}

			// A later display set may not carry EpochStart or EpochContinue, and the first one may
			// not carry AcquisitionPoint or Reserved. Any other flag passes either check, and a
			// rejected call adds nothing.
			if (m_bDispSets.Count > 0)
			{
				switch (fEpochFlag)
				{
					case EpochFlag.EpochStart:
					case EpochFlag.EpochContinue:
						throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CannotCreateDisplaySet"));
				}
			}
			else
			{
				switch (fEpochFlag)
				{
					case EpochFlag.AcquisitionPoint:
					case EpochFlag.Reserved:
						throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CannotCreateDisplaySet"));
				}
			}

			PGDisplaySet bDispSet = new PGDisplaySet(lID, strName, fEpochFlag, bPage);
			
			m_bDispSets.Add(bDispSet);

			return true;
		}

		public bool CheckFullWindow()
		{
			if (!HasValidWindows)
			{
				return false;
			}
			// True only while the window list exists and holds fewer than two windows; a null list
			// counts as not addable.
			if (m_bWindows.Count >= 2)
			{
				return false;
			}
			return true;
		}
		
		public void ThrowMaxOverExceptionWindow()
		{
			throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_WindowIsMaximumNumber"), 2));
		}

		public bool CreateWindow(Int64 lID, string strName)
		{
			if (m_bWindows == null)
			{
				// Creating the list before the check lets the first window through.
				m_bWindows = new ArrayList();
			}
			if (!CheckFullWindow())
			{
				ThrowMaxOverExceptionWindow();
			}

			// CreateWindow adds the new window without the area check that AddWindow and
			// InsertWindow apply.
			Window bWindow = new Window(lID, strName);
			
			m_bWindows.Add(bWindow);

			return true;
		}

		public bool RemoveWindowByAssetID(Int64 lID)
		{
			if (!HasValidWindows)
			{
				return false;
			}

			return GraphAsset.SortByAsset.RemoveItemByAssetID(lID, m_bWindows);
		}

		public bool AddWindow(Window win)
		{
			//例外を先にスローさせるために順序変更
			if (win == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
			}

			if (m_bWindows == null)
			{
				m_bWindows = new ArrayList();
			}
			
			bool bResult = CheckFullWindow();
			
			if (!bResult)
			{
				ThrowMaxOverExceptionWindow();
			}

			// When one window is already stored, the new one must pass IGPGCheck.CheckWindowArea
			// against it. Otherwise the WindowAreasOverlapped error is thrown and nothing is
			// added.
			if (m_bWindows.Count == 1)
			{
				if (!IGPGCheck.CheckWindowArea( (Window)m_bWindows[0], win ))
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("WindowAreasOverlapped"));//"ウィンドウの領域が重複しています"
				}
			}
			
			m_bWindows.Add(win);

			return bResult;
		}
		
		public bool InsertWindow(int nPos, Window win)
		{
			//例外を先にスローさせるために順序変更
			if (win == null) 
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}

			if (m_bWindows == null) 
			{
				m_bWindows = new ArrayList();
			}

			// The position may range from 0 to Count and is checked before the limit and area
			// checks.
			if (nPos < 0 || nPos > m_bWindows.Count) 
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bWindows.Count,nPos));
			}

			bool bResult = CheckFullWindow();
			if (!bResult)
			{
				ThrowMaxOverExceptionWindow();
			}

			if (m_bWindows.Count == 1)
			{
				if ( !IGPGCheck.CheckWindowArea( (Window)m_bWindows[0], win ) )
				{
					throw new InvalidDataException( MessageResourceAccessor.GetMessage("WindowAreasOverlapped") ) ;
				}
			}
			
			m_bWindows.Insert(nPos, win);
			
			return true;
		}

		// SLN対応のため返り値をboolに変更 start
		public bool RemoveWindow(int nPos)
		{
			if (!HasValidWindows)
			{
				return false;
			}
			else
			{
				// Valid positions are 0 to Count − 1; when there is no list, the method returns
				// false rather than throwing.
				if (nPos < 0 || nPos > m_bWindows.Count - 1)
				{
					throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bWindows.Count - 1, nPos));
				}
				m_bWindows.RemoveAt(nPos);

				return true;
			}
		}
		// SLN対応のため返り値をboolに変更 end
		
		public bool ClearWindows()
		{
			if (m_bWindows == null)
			{
				// Leaves an empty list in place, so HasValidWindows becomes true, unlike after
				// ClearHasValidWindows.
				m_bWindows = new ArrayList();
			}
			else
			{
				m_bWindows.Clear();
			}
			
			return true;
		}

		class sortByPts : IComparer
		{
			/// <summary>
			/// Orders display sets ascending by Page.StartTime, and each item needs a non-null
			/// Page. Equal start times compare as 0, and ArrayList.Sort is not stable, so the
			/// relative order of such sets is not preserved.
			/// </summary>
			int IComparer.Compare(object x, object y)
			{
				PGDisplaySet X = (PGDisplaySet)x;
				PGDisplaySet Y = (PGDisplaySet)y;

				if (X.Page.StartTime < Y.Page.StartTime)
				{
					return -1;
				}
				else if (X.Page.StartTime > Y.Page.StartTime)
				{
					return 1;
				}

				return 0;
			}



		}

    }
}
