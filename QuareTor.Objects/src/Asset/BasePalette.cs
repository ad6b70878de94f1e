using System;
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Drawing.Imaging;
using QuareTor.Common.Exceptions;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// PGASSet에서 사용하는 Palette와 IGPGAsset에서 사용하는 Palette의 부모 Class.
	/// IGPGPalette Class의 경우 InObjectDefinition에도 포함되기 때문에 Serializable Class .
	/// </summary>
	
	[Serializable]
	public class BasePalette : GraphAsset.DataAsset
	{
		#region LATE BINDING IMPLEMENTATION
		
		/// <summary>
		/// PalettePage안의 모든 palette data를 처음 요청할 때 발생시키는 EventArgs 클래스
		/// </summary>
		public class PaletteContentsRequiredEventArgs : EventArgs
		{
			private BasePalette m_basePalette;
			private bool m_handled;

			/// <summary>
			/// PalettePage를 얻어낸다.
			/// </summary>
			public BasePalette BasePalette{
				get {
					return m_basePalette;
				}
			}
			
			/// <summary>
			/// Late-Binding이 필요없으므로 m_lateBinding flag를 취소하려 할 때,
			/// 이 flag를 true로 세팅한다.
			/// </summary>
			public bool Handled{
				get{
					return m_handled;
				}
				set{
					m_handled = value;
				}
			}

			/// <summary>
			/// 이 객체를 사용하려 할 때, 매개변수로 넘어온 PalettePage의 전체 palette정보가 필요할 때 사용한다.
			/// </summary>
			public PaletteContentsRequiredEventArgs(BasePalette basePalette)
			{
				m_basePalette = basePalette;
			}
		}
		
		/// <summary>
		/// Late-Binding할 때 내부 m_bPalette멤버에 있는 데이터를 가져오고, PaletteContentsRequiredEventArgs에
		/// m_handled flag를 true로 세팅한다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public delegate void PaletteContentsRequiredEventHandler(object sender, PaletteContentsRequiredEventArgs e);
		/// <summary>
		/// Static, so every handler sees requests from every palette instance.
		/// </summary>
		private static PaletteContentsRequiredEventHandler paletteContentsRequired;

		/// <summary>
		/// Late-Binding Event
		/// </summary>
		public static event PaletteContentsRequiredEventHandler PaletteContentsRequired{
			add {
				// More than one thread could be competing to add/remove the handlers.
				lock(typeof(BasePalette)){
					paletteContentsRequired += value;
				}
			}
			remove {
				// More than one thread could be competing to add/remove the handlers.
				lock(typeof(BasePalette)){
					paletteContentsRequired -= value;
				}
			}
		}
		
		/// <summary>
		/// Palette Ref이나 Window Ref처럼 다른 객체에서 Reference하지 않기 때문에
		/// ChildAsset으로 로딩하지 못하여 각각 Palette Ref, Window Ref에서 Late-Binding 처리를 위한 Event Method
		/// </summary>
		/// <param name="e"></param>
		private static void OnPaletteContentsRequired(PaletteContentsRequiredEventArgs e)
		{
			if(paletteContentsRequired != null){
				// Raised with a null sender; the palette travels in the event args.
				paletteContentsRequired(null, e);
			}
		}

		#endregion

		/// <summary>
		/// palette info
		/// </summary>
		[NonSerialized]
		private ArrayList m_bPalette = new ArrayList();

		/// <summary>
		/// Late-Binding 플레그
		/// </summary>
		[NonSerialized]
		private bool m_lateBinding = false;

		/// <summary>
		/// 초기화 중인지 여부
		/// </summary>
		[NonSerialized]
		private bool m_initializing;

		/// <summary>
		/// DB에서 쿼리를 통해서 읽어들인 Palette갯수를 저장
		/// DB에서 읽어드릴 때 실제 Data를 읽지 않고, 여기에 갯수만 읽어들인다.
		/// 그 후 실제 데이터가 내부배열(m_bPalette)에 로딩될 때 이 멤버가 사용되지 않고 ArrayList의 Count가 사용된다.
		/// </summary>
		[NonSerialized]
		private int m_numberOfPalette = 0;

		/// <summary>
		/// PGASSet의 Palette나 IGPGAsset의 Palette가 이 클래스를 상속받는다.
		/// Constructor
		/// </summary>
		public BasePalette(long lID, String strName, CodingType type) : base(lID, strName)
		{
			// The hooker has to exist before anything can serialize the entries, because
			// m_bPalette is NonSerialized.
			m_serializationHooker = new _SerializationHooker(this);

			// CodingType has to be set before initPalette, which reads it to decide whether to add
			// the default entry.
			CodingType = type;

			// entryID가 (255, 16, 128, 128, 0)인 palette엔트리를 기본적으로 갖게 한다.
			initPalette();
		}

		/// <summary>
		///			entry_id : 255
		///			Y : 16
		///			Cr : 128
		///			Cb : 128
		///			T : 0
		///	을 기본적으로 등록함.	
		/// </summary>
		private void initPalette()
		{
			// Stops FetchContents from raising the late-binding event while the default entry is
			// added.
			this.m_initializing = true;
			try 
			{
				// Text subtitle palettes start empty; the others start with one entry whose
				// entry_id is 255.
				if (this.CodingType != CodingType.TextSubtitle)
				{
					YUVPaletteEntry startEntry;
					startEntry.entry_id = 255;
					startEntry.Y		= 16;
					startEntry.Cr		= 128;
					startEntry.Cb		= 128;
					startEntry.T		= 0;

					this.Add(startEntry);
				}
			}
			finally 
			{
				this.m_initializing = false;
			}
		}

		/// <summary>
		/// entry ID로 position을 찾는다.
		/// Z단계 IGPGD_forced_on/NormalCase 확정되면 사용하지 말것.
		/// </summary>
		/// <param name="entryId">찾으려는 entry ID</param>
		/// <returns>찾았을 경우 position, 찾지 못했으면 -1</returns>
		public short FindPaletteByEntryId(byte entryId)
		{
			// Loads late-bound contents first, so the search works on the full list.
			FetchContents();

			for(int loop = 0; loop < m_bPalette.Count; loop ++)
			{
				if( ((YUVPaletteEntry)m_bPalette[loop]).entry_id == entryId)
				{
					// Returns the list position, not the entry_id.
					return (short)loop;
				}
			}

			return -1;
		}
	
		/// <summary>
		/// 이 팔레트의 개수를 돌려준다.
		/// </summary>
		public int NumberOfPalette
		{
			get 
			{
				// While late-bound, the count stored by SetNumberOfPalettes is returned instead of
				// the list's Count.
				if (m_lateBinding)
				{
					return m_numberOfPalette;
				}

				return m_bPalette.Count;	
			}
		}

		/// <summary>
		/// 팔레트 구조체(YUVPalette)
		/// </summary>
		public YUVPalette YUVPalette
		{
			get
			{
				FetchContents();

				// If no handler marked the request as handled, an empty palette is returned.
				if (m_lateBinding)
				{
					return YUVPalette.Empty;
				}

				YUVPalette newPalette;
				
				newPalette.EntryCount = (ushort)m_bPalette.Count;					

				newPalette.entries = new YUVPaletteEntry[m_bPalette.Count];
				m_bPalette.CopyTo(newPalette.entries);

				return newPalette;
			}
			set 
			{
				// 256 is the most that a byte entry_id can address.
				if (value.EntryCount > 256)
				{
					throw new OutOfRangeException(String.Format(MessageResourceAccessor.GetMessage("OutOfRange_NumberOfPalettesMustBe_0_256"), value.EntryCount)); 
				}
			
				// The setter appends to the entries already present, and any entry with entry_id
				// 255 in value is skipped.
				if (this.CodingType == CodingType.TextSubtitle)
				{
					// PGASSet은 palette[00], palette[FE]가 settings에서 읽는 entry_id값과 달라도 무조건 <font> tag로 만드는
					// default palette0, palettFE는 무시한다.
					ArrayList palette0 = new ArrayList();
					for (int i=0; i < value.EntryCount; i++)
					{
						if (value.entries[i].entry_id != 255)
						{
							// For entry_id 0 and 254, the existing entry with the same id is noted
							// before the new one is added.
							if ((value.entries[i].entry_id == (byte)0) || (value.entries[i].entry_id == (byte)254))
							{
								foreach (YUVPaletteEntry entry in m_bPalette)
								{
									if (entry.entry_id == value.entries[i].entry_id)
									{
										palette0.Add(entry);
										
										break;
									}
								}
							}

							m_bPalette.Add(value.entries[i]);
						}
					}

					if (palette0.Count != 0)
					{
						foreach (YUVPaletteEntry paletteId  in palette0)
						{
							// ArrayList.Remove removes the first equal item, so the older entry
							// goes and the new entry for that id remains.
							m_bPalette.Remove(paletteId);
						}
					}
				}
				else
				{
					for (int i=0; i < value.EntryCount; i++)
					{
						if (value.entries[i].entry_id != 255)
						{
							m_bPalette.Add(value.entries[i]);
						}
					}
				}

				// Keeps the list in entry_id order after the merge.
				Sort();
				
				// Setting the palette directly counts as a full load, so no event is raised later.
				m_lateBinding = false;
			}
		}

		/// <summary>
		/// 인덱스를 통한 팔레트 접근
		/// </summary>
		public YUVPaletteEntry this[byte index]
		{
			get
			{
				FetchContents();

				// The byte index is a list position, not an entry_id.
				if (index > (m_bPalette.Count - 1))
				{
					throw new OutOfRangeException(
						String.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"),
										m_bPalette.Count - 1, index));
				}

				return (YUVPaletteEntry)m_bPalette[index];
			}
		}

		/// <summary>
		/// Late-Binding할 때 내부 m_bPalette멤버에 있는 데이터를 가져온다.
		/// </summary>
		protected void FetchContents()
		{
			// During construction there is nothing to fetch, and raising the event there could
			// recurse through Add.
			if (m_initializing)
			{
				return;
			}
			
			if (m_lateBinding == true)
			{
				PaletteContentsRequiredEventArgs e = new PaletteContentsRequiredEventArgs(this);

				// Event Invocation.
				// InvocationChain등록된 Player Delegate에서 CZ, 지금 선택된 Item의 팔레트외의 데이터를 읽어들인다.
				OnPaletteContentsRequired(e);

				// The flag is cleared only when a handler sets Handled; otherwise every later
				// access raises the event again.
				if (e.Handled)
				{
					m_lateBinding = false;
				}
			}
		}
		/// <summary>
		/// entryId를 통해 팔레트를 얻는다.
		/// </summary>
		/// <param name="entryId">entryId</param>
		/// <returns>팔레트</returns>
		public YUVPaletteEntry GetYUVPaletteEntry(byte entryId)
		{
			short position = this.FindPaletteByEntryId(entryId);

			if (position >= 0)
			{
				// FindPaletteByEntryId has already fetched the contents, so the position is valid
				// in the loaded list.
				return (YUVPaletteEntry)m_bPalette[position];
			}
			else
			{
				throw new InvalidDataException(string.Format(MessageResourceAccessor.GetMessage("InvalidData_EntryIdNotFound"), entryId));
			}
		}

		/// <summary>
		/// 팔레트를 추가한다.
		/// </summary>
		/// <param name="obj">추가하지 할 팔레트</param>
		public void Add(YUVPaletteEntry obj)
		{
			FetchContents();

			m_bPalette.Add(obj);
		}

		/// <summary>
		/// 팔레트를 정렬.
		/// </summary>
		public void Sort()
		{
			// There is nothing to sort with zero or one entry.
			if (m_bPalette.Count > 1)
			{
				sortByEntry	sBE = new sortByEntry();
				m_bPalette.Sort(sBE);
			}
		}

		/// <summary>
		/// entryId를 통해 팔레트를 삭제한다.
		/// </summary>
		/// <param name="entryId">삭제하려는 팔레트의 entryId</param>
		/// <returns>삭제를 했으면 true, 못했으면 false</returns>
		public bool Remove(byte entryId)
		{
			short position = this.FindPaletteByEntryId(entryId);

			if (position >= 0)
			{
				m_bPalette.RemoveAt(position);
				return true;
			}
			else
			{
				return false;
			}
		}
	
		/// <summary>
		/// 팔레트를 모두 삭제한다.
		/// </summary>
		public void Clear()
		{
			// Does not fetch first, so a late-bound palette can be loaded again after clearing.
			m_bPalette.Clear();
		}

		/// <summary>
		/// DB에서 읽은 갯수만 멤버에 설정함.
		/// </summary>
		/// <param name="num">갯수</param>
		public void SetNumberOfPalettes(int num)
		{
			// Only read while m_lateBinding is true.
			m_numberOfPalette = num;
		}
		/// <summary>
		/// Late Binding flag
		/// </summary>
		/// <param name="flag">true이면 Late Binding으로 로딩하고, false이면 팔레트정보를 모두 로딩함.</param>
		public void SetLateBindingFlag(bool flag)
		{
			m_lateBinding = flag;
		}

		#region Serialization for all member.
		//System.InvalidOperationException: PalettePage에서 SerializationHooker가 Private이기 때문에 XMLSerializer가 만들 수 없다는 에러 발생
		private _SerializationHooker m_serializationHooker;

		/// <summary>
		/// Serialization될 때 PalettePage안의 모든 Palette Entry까지 serialize되도록 한다.
		/// </summary>
		[Serializable]
		private class _SerializationHooker : ISerializable
		{
			[NonSerialized]
			private BasePalette m_outer;

			internal _SerializationHooker(BasePalette outer)
			{
				m_outer = outer;
			}

			protected _SerializationHooker(SerializationInfo info, StreamingContext context)
			{
				m_outer = info.GetValue("m_outer", typeof(BasePalette)) as BasePalette;
				if (m_outer != null)
				{
					// Restores the entry list into the outer object, because the field itself is
					// not serialized.
					m_outer.m_bPalette = info.GetValue("m_outer.m_bPalette", typeof(ArrayList)) as ArrayList;
				}
			
			}

			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				//1. Late-binding처리가 완료될 수 있도록 해준다.
				m_outer.FetchContents();

				//2. 완료 후 아래 코드들을 실행시킨다.
				info.AddValue("m_outer", m_outer, typeof(BasePalette));
				// Stored under its own key because m_bPalette is NonSerialized on BasePalette.
				info.AddValue("m_outer.m_bPalette", m_outer.m_bPalette, typeof(ArrayList));

			}
		}
		#endregion

		private class sortByEntry : IComparer
		{
			// Implementation of the IComparer interface
			int IComparer.Compare(object x, object y)
			{
				YUVPaletteEntry xEntry	= (YUVPaletteEntry)x;
				YUVPaletteEntry yEntry	= (YUVPaletteEntry)y;
				
				// Subtraction cannot overflow here, since both ids are bytes; for example 3 - 200
				// gives -197, so 3 sorts first.
				return (xEntry.entry_id - yEntry.entry_id);
			}
		}
	}//BasePalette
}
