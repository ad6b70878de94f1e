/*
 * Models one display set of a presentation-graphics epoch. It holds a PGPage for its timing, a
 * palette reference, background colour data, an opaque extension object and a list of at most two
 * CompositionObject entries. The composition list is created lazily and can be absent, empty or
 * filled; HasValidCompositions reports only whether the list exists. The create, add and insert
 * methods create the list before applying the two-entry limit, while removal acts only on an
 * existing list.
 */
using System;
using System.Collections;
using System.Linq;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	[Serializable]
	public class PGDisplaySet : IGPGDisplaySet
	{
		private PaletteUpdateFlagType m_bPaletteUpdateFlagType = PaletteUpdateFlagType.NonPaletteUpdate;
		private IGPGPalette m_bPaletteRef = null;
		/// <summary>
		/// Null until the first create, add, insert or clear call; it holds at most two
		/// CompositionObject items.
		/// </summary>
		private ArrayList m_bCompositions = null;	//CompositionObject配列
		private PGPage m_bPage = null;
		/// <summary>
		/// Palette ID stored separately from m_bPaletteRef; setting one does not change the other.
		/// </summary>
		private byte m_palette_id_ref = 0;
		private BackColorInfo m_BackColorInfo = new BackColorInfo();
		private object m_extension = null;

	//	===============================================================
	//	Create/Destroy
	//	---------------------------------------------------------------
		public PGDisplaySet(Int64 lID, string strName, EpochFlag fEpochFlag, PGPage bPage)
			: base(lID, strName, fEpochFlag)
		{
			if (strName == null)
			{
				// A null name is replaced by "DisplaySet#" followed by the ID, so ID 3 gives
				// "DisplaySet#3".
				this.Name = "DisplaySet#" + lID.ToString();
			}

			m_bPage = bPage;
			this.ObjectType = ObjectType.PGDisplaySet;
		}

		public PGDisplaySet(Int64 lID, string strName, EpochFlag fEpochFlag)
			: this(lID, strName, fEpochFlag, null)
		{
		}

	//	===============================================================
	//	Properties
	//	---------------------------------------------------------------
		public ArrayList CompositionObject
		{
			get
			{
				return m_bCompositions;
			}
		}

		// <summary>
		// 指定Nameを持つcompositionObjectを返す。
		// </summary>
		// <param name="strCompositionObjectName">Name</param>
		// <returns>見つかったCompositionObject。見つからない場合は<c>null</c>。</returns>
		public CompositionObject GetNamedCompositionObject(string strCompositionObjectName)
		{
			// Looks the name up in the composition list only; the result is null when nothing
			// matches or the match is not a CompositionObject.
			return FindNamedChild(m_bCompositions, strCompositionObjectName) as CompositionObject;
		}

		public PGPage Page
		{
			get
			{
				return m_bPage;
			}
			set
			{
				m_bPage = value;
			}
		}

		public PaletteUpdateFlagType PaletteUpdateFlag
		{
			get
			{
				return m_bPaletteUpdateFlagType;
			}
			set
			{
				m_bPaletteUpdateFlagType = value;
			}
		}

		public IGPGPalette PaletteRef
		{
			get
			{
				return m_bPaletteRef;
			}
			set
			{
				// Null is rejected, and so is a palette whose PaletteID is above 7, which keeps
				// references within IDs 0 to 7. On either failure the previous reference is kept.
				if (value == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull")); //nullは設定できません
				}
				if (value.PaletteID > 7)
				{
					throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_7"), value.PaletteID));//"PaletteIDの値が不正です"
				}
				m_bPaletteRef = value;
			}
		}

        /// <summary>
        /// Unlike PaletteRef, this value is not checked; any byte value is stored.
        /// </summary>
        public byte PaletteIDRef
        {
            get
            {
                return m_palette_id_ref;
            }
            set
            {
                m_palette_id_ref = value;
            }
        }

		public BackColorInfo BackColorInfo
		{
			get
			{
				return m_BackColorInfo;
			}
			set
			{
				m_BackColorInfo = value;
			}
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

		// SLN対応のため返り値をboolに変更 start
		public bool HasValidCompositions
		{
			get
			{
				if (m_bCompositions == null)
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
		public void ClearHasValidCompositions()
		{
			m_bCompositions = null;
		}

		public bool CheckFullCompositionObject()
		{
			if (!HasValidCompositions)
			{
				return false;
			}
			// Returns true only while the list exists and holds fewer than two entries, that is,
			// when one more entry may be added. A null list counts as not addable, so callers
			// create the list first.
			if (m_bCompositions.Count >= 2)
			{
				return false;
			}
			return true;
		}
		
		public void ThrowMaxOverExceptionCompositionObject()
		{
			throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_CompositionObjectIsMaximumNumber"), 2));
		}

		public bool CreateCompositionObject(Int64 lID, string strName)
		{
			if (m_bCompositions == null)
			{
				// The list is created before the limit check; otherwise CheckFullCompositionObject
				// would return false and the very first add would throw.
				m_bCompositions = new ArrayList();
			}
			if (!CheckFullCompositionObject())
			{
				ThrowMaxOverExceptionCompositionObject();
			}

			CompositionObject bComposition = new CompositionObject(lID, strName);

			m_bCompositions.Add(bComposition);

			return true;
		}


		public ArrayList GetWindows(PGEpoch bEpoch)
		{
			return bEpoch.Windows;
		}

		public bool RemoveCompositionObjectByAssetID(Int64 lID)
		{
			if (!HasValidCompositions)
			{
				return false;
			}

			// Delegates removal by asset ID to GraphAsset.SortByAsset and returns its result.
			return GraphAsset.SortByAsset.RemoveItemByAssetID(lID, m_bCompositions);
		}

		public bool AddCompositionObject(CompositionObject cmp)
		{
			//例外を先にスローさせるために順序変更
			if (cmp == null) 
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			
			if (m_bCompositions == null) 
			{
				m_bCompositions = new ArrayList();
			}
			
			// Once the method gets past the throw, bResult is true, so this method always returns
			// true.
			bool bResult = CheckFullCompositionObject();
			if (!bResult)
			{
				ThrowMaxOverExceptionCompositionObject();
			}
			
			m_bCompositions.Add(cmp);

			return bResult;
		}
		
		public bool InsertCompositionObject(int nPos, CompositionObject cmp)
		{
			//例外を先にスローさせるために順序変更
			if (cmp == null) 
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			
			if (m_bCompositions == null) 
			{
				m_bCompositions = new ArrayList();
			}

			// The position may equal Count, which appends; with one entry, both 0 and 1 are valid.
			// The range check comes before the two-entry limit, so an out-of-range position on a
			// full list reports the range error.
			if (nPos < 0 || nPos > m_bCompositions.Count) 
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bCompositions.Count,nPos));
			}

			if (!CheckFullCompositionObject())
			{
				ThrowMaxOverExceptionCompositionObject();
			}
			m_bCompositions.Insert(nPos, cmp);
			return true;
		}
		public bool RemoveCompositionObject(int nPos)
		{
			if (!HasValidCompositions)
			{
				return false;
			}

			// Valid positions are 0 to Count − 1; a missing list returns false instead of
			// throwing.
			if (nPos < 0 || nPos > m_bCompositions.Count - 1)
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bCompositions.Count - 1, nPos));
			}
			m_bCompositions.RemoveAt(nPos);

			return true;
		}
		public bool ClearCompositionObjects()
		{
			// Unlike ClearHasValidCompositions, this leaves an empty list in place, so
			// HasValidCompositions becomes true.
			if (m_bCompositions == null)
			{
				m_bCompositions = new ArrayList();
			}
			else
			{
				m_bCompositions.Clear();
			}
			
			return true;
		}
		// SLN対応のため返り値をboolに変更 end

	}
}
