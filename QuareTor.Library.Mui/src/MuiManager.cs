/*
 * Keeps a singly linked list of index records (item type, encoded size, DTS, PTS) for one of four
 * stream kinds chosen by MuiFileType: 1 video, 2 audio, 3 graphics, 4 text. Records enter the list
 * in three ways: through Load from a byte buffer, one at a time from an open file through
 * LoadMUI_First and repeated LoadMUI_Item calls, or through the Add and Insert methods. Save
 * writes them back as a 4-byte type field followed by fixed-size records. For video, AddVideoItem
 * also groups frames into GOPs that begin at header items. The query methods scan the list up to
 * an end-of-stream item.
 */
using System;
using System.IO;
using System.Collections;

namespace QuareTor.Library.Mui
{
	public class MuiManager
	{
		#region MUI ITEM SIZE

		/// <summary>
		/// Record sizes in bytes, not counting the 4-byte file-type field that starts a saved
		/// buffer. The shared fields take 8+32+33+33+6 = 112 bits, which is 14 bytes. Video adds
		/// one byte that holds the two GOP flag bits and six padding bits.
		/// </summary>
		const int m_iVideoSize = 15;
		const int m_iAudioSize = 14;
		const int m_iGraphicsSize = 14;
		const int m_iTextSTSize = 14;

		#endregion
		#region MUI ITEM TYPE

		/// <summary>
		/// Graphics segment type codes. TYPE_END_OF_STREAM has the same value, 255, as MuiVideo's
		/// end code, so the end checks here and in LoadMUI_Item match the end item of either kind.
		/// </summary>
		public enum GRAPHIC_ENC_ITEM_TYPE
		{
			TYPE_PDS		= 0x14,	// Palette Definition Segment
			TYPE_ODS		= 0x15,	// Object Definition Segment
			TYPE_PCS		= 0x16,	// Presentation Composition Segment
			TYPE_WDS		= 0x17,	// Window Definition Segment
			TYPE_ICS		= 0x18,	// Interactive Composition Segment
			TYPE_END		= 0x80,	// END Segment
			TYPE_END_OF_STREAM = 0xff
		};

		#endregion

		#region MUI ITEM MNGT

		/// <summary>
		/// Selects the record size and layout: 1 video, 2 audio, 3 graphics, 4 text. For any other
		/// value Save returns null and Load returns false.
		/// </summary>
		private int m_iMuiFileType;

		/// <summary>
		/// One list node. bSequenceEndCodeFlag and bClosedGop are filled and saved only for video;
		/// other kinds leave them 0.
		/// </summary>
		public class MuiItems
		{
			public byte  bxxxxEncItemType;
			public uint  uiEncItemSize;
			public ulong ulDTS;
			public ulong ulPTS;

			public byte bSequenceEndCodeFlag;
			public byte bClosedGop;

			public MuiItems pNext;

			public MuiItems()
			{
			}
		}
		
		/// <summary>
		/// Sentinel head: real items start at m_pMuiItems.pNext. After the constructor and after
		/// each Add call, the filled nodes are followed by one blank node that the next Add call
		/// fills.
		/// </summary>
		private MuiItems m_pMuiItems;
		private int		 m_iMuiItemsCount;

		/// <summary>
		/// The blank node that the next Add call fills. When it is null, the Add methods find it by
		/// walking MuiItemsCount nodes from the first item.
		/// </summary>
		private MuiItems m_lastMuiItems;

		/// <summary>
		/// Reader over the current record during incremental loading; LoadMUI_First and
		/// LoadMUI_Item replace it for each record.
		/// </summary>
		private CBitAccess m_pAccess;

		public int MuiFileType
		{
			get { return this.m_iMuiFileType; }
			set { this.m_iMuiFileType = value; }
		}

		/// <summary>
		/// Returns the sentinel, not the first item, so callers start from MuiItemList.pNext.
		/// </summary>
		public MuiItems MuiItemList
		{
			get { return this.m_pMuiItems; }
		}

		public int MuiItemsCount
		{
			get { return this.m_iMuiItemsCount; }
		}

		#region SPECIAL OPERATIONS FOR VIDEO ENCODE

		/// <summary>
		/// Counts video items that are neither header nor end-of-stream, across all GOPs.
		/// m_iVideoFrameCountGOP holds the same count since the latest header.
		/// </summary>
		private int m_iVideoFrameCountAll;
		private int m_iVideoFrameCountGOP;
		private int m_iGopCount;

		/// <summary>
		/// Overall frame number of the latest frame flagged with a sequence end code; it stays 0
		/// until one is seen.
		/// </summary>
		private int m_iSequenceEndCodeFrameNum;
		/// <summary>
		/// One entry per GOP. Its header adds the entry as 0, and a flagged frame sets it to that
		/// frame's 1-based number within the GOP, so a later flagged frame in the same GOP replaces
		/// an earlier one.
		/// </summary>
		private ArrayList m_SequenceEndCodeList;

		/// <summary>
		/// One ArrayList of frame item types per GOP, in GOP order.
		/// </summary>
		private ArrayList m_GopCollection;			// COLLECTION OF GOP
		/// <summary>
		/// The current GOP's list, the same object as the last entry in m_GopCollection. It stays
		/// null until the first header item.
		/// </summary>
		private ArrayList m_ItemTypeList;			// COLLECTION OF ITEMTYPE IN GOP
		/// <summary>
		/// The header node of each GOP, in order; following its pNext chain reaches that GOP's
		/// frames.
		/// </summary>
		private ArrayList m_GopItemCollection;

		public int VideoFrameCountAll
		{
			get { return this.m_iVideoFrameCountAll; }
		}

		public int GopCount
		{
			get { return this.m_iGopCount; }
		}

		public int SequenceEndCodeFrameNum
		{
			get { return this.m_iSequenceEndCodeFrameNum; }
		}

		public ArrayList SequenceEndCodeList
		{
			get { return this.m_SequenceEndCodeList; }
		}

		public ArrayList GopCollection
		{
			get { return this.m_GopCollection; }
		}

		public ArrayList GopItemCollection
		{
			get { return this.m_GopItemCollection; }
		}

		public ArrayList ItemTypeList
		{
			get { return this.m_ItemTypeList; }
		}

		#endregion	
	
		#endregion

		#region SAVE FUNCTION

		/// <summary>
		/// Writes the 4-byte file type, then one 15-byte record per item. Example: 3 items give
		/// 3*15+4 = 49 bytes.
		/// </summary>
		private byte[] SaveVideo()
		{
			byte[] pDstData = new byte[(this.m_iMuiItemsCount * m_iVideoSize) + 4];
			CBitAccess pBitAccess = new CBitAccess(pDstData);

			// Skips the sentinel head.
			MuiItems pMuiItems = this.m_pMuiItems.pNext;

			pBitAccess.SetValue((ulong)this.m_iMuiFileType, 32);

			for(int i = 0;i < this.m_iMuiItemsCount; i++)
			{
				pBitAccess.SetValue(pMuiItems.bxxxxEncItemType, 8);
				pBitAccess.SetValue((ulong)pMuiItems.uiEncItemSize, 32);
				pBitAccess.SetValue(pMuiItems.ulDTS, 33);
				pBitAccess.SetValue(pMuiItems.ulPTS, 33);
				// Six zero bits pad the 106 bits written so far to 14 bytes.
				pBitAccess.SetValue(0, 6);

				// GOP Info
				pBitAccess.SetValue(pMuiItems.bSequenceEndCodeFlag, 1);
				pBitAccess.SetValue(pMuiItems.bClosedGop, 1);
				// Pads the two flag bits to a full byte, which is the 15th byte of the record.
				pBitAccess.SetValue(0, 6);

				pMuiItems = pMuiItems.pNext;
			}

			return pDstData;
		}

		/// <summary>
		/// Same layout as SaveVideo without the flag byte: 14 bytes per item after the 4-byte type.
		/// </summary>
		private byte[] SaveAudio()
		{
			byte[] pDstData = new byte[(this.m_iMuiItemsCount * m_iAudioSize) + 4];
			CBitAccess pBitAccess = new CBitAccess(pDstData);

			MuiItems pMuiItems = this.m_pMuiItems.pNext;

			pBitAccess.SetValue((ulong)this.m_iMuiFileType, 32);

			for(int i = 0;i < this.m_iMuiItemsCount; i++)
			{
				pBitAccess.SetValue(pMuiItems.bxxxxEncItemType, 8);
				pBitAccess.SetValue((ulong)pMuiItems.uiEncItemSize, 32);
				pBitAccess.SetValue(pMuiItems.ulDTS, 33);
				pBitAccess.SetValue(pMuiItems.ulPTS, 33);
				pBitAccess.SetValue(0, 6);

				pMuiItems = pMuiItems.pNext;
			}

			return pDstData;
		}

		/// <summary>
		/// Same layout as SaveAudio, sized with m_iGraphicsSize.
		/// </summary>
		private byte[] SaveGraphics()
		{
			byte[] pDstData = new byte[(this.m_iMuiItemsCount * m_iGraphicsSize) + 4];
			CBitAccess pBitAccess = new CBitAccess(pDstData);

			MuiItems pMuiItems = this.m_pMuiItems.pNext;

			pBitAccess.SetValue((ulong)this.m_iMuiFileType, 32);

			for(int i = 0;i < this.m_iMuiItemsCount; i++)
			{
				pBitAccess.SetValue(pMuiItems.bxxxxEncItemType, 8);
				pBitAccess.SetValue((ulong)pMuiItems.uiEncItemSize, 32);
				pBitAccess.SetValue(pMuiItems.ulDTS, 33);
				pBitAccess.SetValue(pMuiItems.ulPTS, 33);
				pBitAccess.SetValue(0, 6);

				pMuiItems = pMuiItems.pNext;
			}

			return pDstData;
		}

		/// <summary>
		/// Same layout as SaveAudio, sized with m_iTextSTSize.
		/// </summary>
		private byte[] SaveTextST()
		{
			byte[] pDstData = new byte[(this.m_iMuiItemsCount * m_iTextSTSize) + 4];
			CBitAccess pBitAccess = new CBitAccess(pDstData);

			MuiItems pMuiItems = this.m_pMuiItems.pNext;

			pBitAccess.SetValue((ulong)this.m_iMuiFileType, 32);

			for(int i = 0;i < this.m_iMuiItemsCount; i++)
			{
				pBitAccess.SetValue(pMuiItems.bxxxxEncItemType, 8);
				pBitAccess.SetValue((ulong)pMuiItems.uiEncItemSize, 32);
				pBitAccess.SetValue(pMuiItems.ulDTS, 33);
				pBitAccess.SetValue(pMuiItems.ulPTS, 33);
				pBitAccess.SetValue(0, 6);

				pMuiItems = pMuiItems.pNext;
			}

			return pDstData;
		}

		#endregion

		#region CONSTRUCTOR & DESTRUCTOR
		/// <summary>
		/// Creates the sentinel and the first blank node, so the Add methods always find a node to
		/// fill and the save and scan methods can start at m_pMuiItems.pNext.
		/// </summary>
		public MuiManager()
		{
			this.m_pMuiItems = new MuiItems();
			this.m_pMuiItems.pNext = new MuiItems();
			
			this.m_lastMuiItems = this.m_pMuiItems.pNext;
			this.m_iMuiItemsCount = 0;

			this.m_iVideoFrameCountAll = 0;
			this.m_iGopCount = 0;

			this.m_iSequenceEndCodeFrameNum = 0;

			this.m_GopCollection = new ArrayList();
			this.m_SequenceEndCodeList = new ArrayList();
			this.m_GopItemCollection = new ArrayList();
		}

		/// <summary>
		/// Closes the stream and reader that LoadMUI_First kept, if incremental loading was used.
		/// </summary>
		~MuiManager()
		{
			if(this.m_fs != null)
				this.m_fs.Close();

			if(this.m_br != null)
				this.m_br.Close();
		}

		#endregion
		
		#region ADD FUNCTION

		/// <summary>
		/// Fills the blank tail node, appends a new blank node, then updates the GOP data according
		/// to the item type. A header starts a GOP: it creates a new type list, stores the header
		/// node, adds a sequence-end entry of 0 and resets the per-GOP count. An end-of-stream item
		/// is counted as an item but changes no GOP data. Any other type is a frame: it is counted
		/// and its type is added to the current GOP list, so a header must come before the first
		/// frame.
		/// </summary>
		public void AddVideoItem(byte bVideoEncItemType, uint uiEncItemSize,
			                     ulong ulDTS, ulong ulPTS, 
			                     byte bSequenceEndCodeFlag, byte bClosedGop)
		{
			MuiItems pMuiItems = this.m_lastMuiItems;
			// Fallback when no blank node is recorded: walking MuiItemsCount nodes from the first
			// item lands on the node after the last item.
			if(pMuiItems == null)
			{
				pMuiItems = this.m_pMuiItems.pNext;
				for(int i = 0; i < this.m_iMuiItemsCount; i++)
					pMuiItems = pMuiItems.pNext;
			}
			
			pMuiItems.bxxxxEncItemType = bVideoEncItemType;
			pMuiItems.uiEncItemSize = uiEncItemSize;
			pMuiItems.ulDTS = ulDTS;
			pMuiItems.ulPTS = ulPTS;

			pMuiItems.bSequenceEndCodeFlag = bSequenceEndCodeFlag;
			pMuiItems.bClosedGop = bClosedGop;

			pMuiItems.pNext = this.m_lastMuiItems = new MuiItems();

			this.m_iMuiItemsCount = this.m_iMuiItemsCount + 1;

			if( bVideoEncItemType == (byte)MuiVideo.VIDEO_ENC_ITEM_TYPE.TYPE_HEADER )
			{
				this.m_iGopCount = this.m_iGopCount + 1;
				this.m_ItemTypeList = new ArrayList();
				this.m_GopCollection.Add(this.m_ItemTypeList);
				this.m_GopItemCollection.Add(pMuiItems);

				this.m_SequenceEndCodeList.Add(0);
				
				this.m_iVideoFrameCountGOP = 0;
			}
			else if( bVideoEncItemType == (byte)MuiVideo.VIDEO_ENC_ITEM_TYPE.TYPE_END_OF_STREAM )
			{
				return;
			}
			else
			{
				this.m_iVideoFrameCountAll = this.m_iVideoFrameCountAll + 1;
				this.m_iVideoFrameCountGOP = this.m_iVideoFrameCountGOP + 1;

				// Example: items header, I, P, B with flag 1 give an overall frame number of 3 and
				// SequenceEndCodeList[0] = 3. A second header then adds a 0 entry for GOP 2.
				if(bSequenceEndCodeFlag == 1)
				{
					this.m_iSequenceEndCodeFrameNum = this.m_iVideoFrameCountAll;
					this.m_SequenceEndCodeList[this.m_iGopCount - 1] = this.m_iVideoFrameCountGOP;
				}

				this.m_ItemTypeList.Add(bVideoEncItemType);
			}
		}

		public void AddAudioItem(byte bAudioEncItemType, uint uiEncItemSize,
			                     ulong ulDTS, ulong ulPTS)
		{
			MuiItems pMuiItems = this.m_lastMuiItems;
			if(pMuiItems == null)
			{
				pMuiItems = this.m_pMuiItems.pNext;
				for(int i = 0; i < this.m_iMuiItemsCount; i++)
					pMuiItems = pMuiItems.pNext;
			}
			
			pMuiItems.bxxxxEncItemType = bAudioEncItemType;
			pMuiItems.uiEncItemSize = uiEncItemSize;
			pMuiItems.ulDTS = ulDTS;
			pMuiItems.ulPTS = ulPTS;

			pMuiItems.pNext = this.m_lastMuiItems = new MuiItems();

			this.m_iMuiItemsCount = this.m_iMuiItemsCount + 1;
		}

		public void AddGraphicsItem(byte bGraphicsEncItemType, uint uiEncItemSize, ulong ulDTS, ulong ulPTS)
		{
			MuiItems pMuiItems = this.m_lastMuiItems;
			if(pMuiItems == null)
			{
				pMuiItems = this.m_pMuiItems.pNext;
				for(int i = 0; i < this.m_iMuiItemsCount; i++)
					pMuiItems = pMuiItems.pNext;
			}

			pMuiItems.bxxxxEncItemType = bGraphicsEncItemType;
			pMuiItems.uiEncItemSize = uiEncItemSize;
			pMuiItems.ulDTS = ulDTS;
			pMuiItems.ulPTS = ulPTS;

			pMuiItems.pNext = this.m_lastMuiItems = new MuiItems();

			this.m_iMuiItemsCount = this.m_iMuiItemsCount + 1;
		}

		/// <summary>
		/// Splits a buffer of concatenated segments into items. Each segment has an 8-bit type and
		/// a 16-bit payload length, followed by the payload, and every item gets the same DTS and
		/// PTS. The stored size includes the 3 header bytes: a length of 19 gives 22, and the next
		/// segment starts 22 bytes later. Parsing stops once the read position reaches iSrcDataSize
		/// bytes.
		/// </summary>
		public void AddGraphicsItem(ulong ulDTS, ulong ulPTS, byte[] pSrcData, int iSrcDataSize)
		{
			MuiItems pMuiItems = this.m_lastMuiItems;
			if(pMuiItems == null)
			{
				pMuiItems = this.m_pMuiItems.pNext;
				for(int i = 0; i < this.m_iMuiItemsCount; i++)
					pMuiItems = pMuiItems.pNext;
			}

			CBitAccess pBitAccess = new CBitAccess(pSrcData);
			while(true)
			{
				if(pBitAccess.GetStartBit() / 8 >= iSrcDataSize)
					break;

				pMuiItems.bxxxxEncItemType = (byte)pBitAccess.GetValue(8);
				pMuiItems.uiEncItemSize = (uint)pBitAccess.GetValue(16) + 3;
				pMuiItems.ulDTS = ulDTS;
				pMuiItems.ulPTS = ulPTS;

				pMuiItems.pNext = this.m_lastMuiItems = new MuiItems();

				this.m_iMuiItemsCount = this.m_iMuiItemsCount + 1;

				// The two reads above have already consumed the 24 header bits, so only the
				// payload is skipped here.
				pBitAccess.AddStartBit(((int)pMuiItems.uiEncItemSize - 3) * 8);
	
				pMuiItems = pMuiItems.pNext;
			}
		}

		/// <summary>
		/// Inserts a filled node before the item at iLocation (0 means first), walking pOldMuiItems
		/// one node behind pMuiItems. An iLocation of -1 means MuiItemsCount - 1: with 3 items, the
		/// new node goes before the third. For iLocation up to MuiItemsCount, the blank tail node
		/// and m_lastMuiItems stay unchanged.
		/// </summary>
		public void InsertGraphicsItem(int iLocation, byte bGraphicsEncItemType, uint uiEncItemSize, ulong ulDTS, ulong ulPTS)
		{
			MuiItems pMuiItems = this.m_pMuiItems.pNext;
			MuiItems pOldMuiItems = this.m_pMuiItems;

			int iTemp = (iLocation == - 1) ? this.m_iMuiItemsCount - 1 : iLocation;

			for(int i = 0; i < iTemp; i++)
			{
				pMuiItems = pMuiItems.pNext;
				pOldMuiItems = pOldMuiItems.pNext;
			}

			pOldMuiItems.pNext = new MuiItems();
			pOldMuiItems.pNext.bxxxxEncItemType = bGraphicsEncItemType;
			pOldMuiItems.pNext.uiEncItemSize = uiEncItemSize;
			pOldMuiItems.pNext.ulDTS = ulDTS;
			pOldMuiItems.pNext.ulPTS = ulPTS;
			pOldMuiItems.pNext.pNext = pMuiItems;

			// pMuiItems is null only when iLocation lies past the blank tail node, in which case
			// the new node ends the list.
			if(pMuiItems == null)
				this.m_lastMuiItems = pOldMuiItems.pNext;

			this.m_iMuiItemsCount = this.m_iMuiItemsCount + 1;
		}

		public void AddTextSTItem(byte bTextSTEncItemType, uint uiEncItemSize, ulong ulDTS, ulong ulPTS)
		{
			MuiItems pMuiItems = this.m_lastMuiItems;
			if(pMuiItems == null)
			{
				pMuiItems = this.m_pMuiItems.pNext;
				for(int i = 0; i < this.m_iMuiItemsCount; i++)
					pMuiItems = pMuiItems.pNext;
			}
			
			pMuiItems.bxxxxEncItemType = bTextSTEncItemType;
			pMuiItems.uiEncItemSize = uiEncItemSize;
			pMuiItems.ulDTS = ulDTS;
			pMuiItems.ulPTS = ulPTS;

			pMuiItems.pNext = this.m_lastMuiItems = new MuiItems();

			this.m_iMuiItemsCount = this.m_iMuiItemsCount + 1;
		}

		#endregion

		/// <summary>
		/// Dispatches on MuiFileType; the result uses the layout that Load reads back.
		/// </summary>
		public byte[] Save()
		{
			if(this.m_iMuiFileType == 1)
			{
				return SaveVideo();
			}
			else if(this.m_iMuiFileType == 2)
			{
				return SaveAudio();
			}
			else if(this.m_iMuiFileType == 3)
			{
				return SaveGraphics();
			}
			else if(this.m_iMuiFileType == 4)
			{
				return SaveTextST();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Parses a buffer laid out as Save writes it, starting iOffset bytes in. i counts bytes
		/// from that point, so records are read while i &lt; iSize; for example, video with iSize
		/// 34 reads records at bytes 4 and 19. Items are appended to whatever the list already
		/// holds.
		/// </summary>
		public bool Load(byte[] pSrcData, int iOffset, int iSize)
		{
			CBitAccess pBitAccess = new CBitAccess(pSrcData);
			pBitAccess.SetFixedStartBit(iOffset * 8);

			this.m_iMuiFileType = (int)pBitAccess.GetValue(32);
			// An unknown file type never advances i, so it ends the load with false. Size must be 4
			// plus a whole number of records.
			for(int i = 4;i < iSize; )
			{
				byte bxxxxEncItemType = (byte)pBitAccess.GetValue(8);
				uint uiEncItemSize = (uint)pBitAccess.GetValue(32);
				ulong ulDTS = (ulong)pBitAccess.GetValue(33);
				ulong ulPTS = (ulong)pBitAccess.GetValue(33);
				// Skips the 6 padding bits so that the next field starts on a byte boundary.
				pBitAccess.AddStartBit(6);

				if(this.m_iMuiFileType == 1)
				{
					byte bSequenceEndCodeFlag = (byte)pBitAccess.GetValue(1);
					byte bClosedGop = (byte)pBitAccess.GetValue(1);
					pBitAccess.AddStartBit(6);

					AddVideoItem(bxxxxEncItemType, uiEncItemSize,
						         ulDTS, ulPTS,
						         bSequenceEndCodeFlag, bClosedGop);

					i = i + m_iVideoSize;
				}
				else if(this.m_iMuiFileType == 2)
				{
					AddAudioItem(bxxxxEncItemType, uiEncItemSize,
						         ulDTS, ulPTS);

					i = i + m_iAudioSize;
				}
				else if(this.m_iMuiFileType == 3)
				{
					AddGraphicsItem(bxxxxEncItemType, uiEncItemSize, ulDTS, ulPTS);

					i = i + m_iGraphicsSize;
				}
				else if(this.m_iMuiFileType == 4)
				{
					AddTextSTItem(bxxxxEncItemType, uiEncItemSize, ulDTS, ulPTS);

					i = i + m_iTextSTSize;
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Starts incremental loading. It keeps the stream and a reader in fields for LoadMUI_Item,
		/// reads the 4-byte type, loads the first record and estimates the record count. It returns
		/// -1 for an unknown type or when the first record is end-of-stream.
		/// </summary>
		public int LoadMUI_First(FileStream fs, int iOffset)
		{
			// 1. INIT .. MUI FILE LOAD
			this.m_fs = fs;
			int iFileSize = (int)m_fs.Length;
			m_br = new BinaryReader(m_fs);
			// Only the 4 type bytes are read here, and iOffset is applied inside that 4-byte
			// buffer.
			byte[] pTemp = m_br.ReadBytes(4);
			this.m_pAccess = new CBitAccess(pTemp);

			this.m_pAccess.SetFixedStartBit(iOffset * 8);
			m_iMuiFileType = (int)this.m_pAccess.GetValue(32);
			
            // 2. READ ONE MUI ITEM
			int iItemSize = GetItemSize();
			if(iItemSize < 0)
			{		// TYPE ERROR
				return -1;
			}
			bool bRetVal = LoadMUI_Item();
			if(!bRetVal)
			{
				return -1;
			}
			iItemSize = iItemSize + 4;

            // 3. COUNT MUI ITEM NUMBER
			int iMuiItemNumber = 0;
			if(this.m_iMuiFileType == 1)
			{
				// The file size includes the 4-byte header, but 4 is smaller than every record
				// size, so integer division still gives the record count: (4 + 10*15)/15 = 10.
				iMuiItemNumber = iFileSize / m_iVideoSize;
			}
			else if(this.m_iMuiFileType == 2)
			{
				iMuiItemNumber = iFileSize / m_iAudioSize;
			}
			else if(this.m_iMuiFileType == 3)
			{
				iMuiItemNumber = iFileSize / m_iGraphicsSize;
			}
			else if(this.m_iMuiFileType == 4)
			{
				iMuiItemNumber = iFileSize / m_iTextSTSize;
			}

			return iMuiItemNumber;
		}

		/// <summary>
		/// Reads the next record from the reader that LoadMUI_First opened and adds it through the
		/// matching Add method. Returns false when there is no reader or after adding an
		/// end-of-stream record, so callers loop until it returns false.
		/// </summary>
		public bool LoadMUI_Item()
		{
			// 1. GET ONE MUI ITEM
			if(m_br == null)
				return false;

			int iItemSize = GetItemSize();
			byte[] pTemp = m_br.ReadBytes(iItemSize);
			m_pAccess = null;
			m_pAccess = new CBitAccess(pTemp);

			// 2. ***important***  -> GOP정보 4bit 이전에 byte align 되어있음
			byte bxxxxEncItemType = (byte)m_pAccess.GetValue(8);
			uint uiEncItemSize = (uint)m_pAccess.GetValue(32);
			ulong ulDTS = (ulong)m_pAccess.GetValue(33);
			ulong ulPTS = (ulong)m_pAccess.GetValue(33);
			m_pAccess.AddStartBit(6);

			// 3. VIDEO, AUDIO, GRAPHICS, TEXT ST チェック
			if(this.m_iMuiFileType == 1)
			{
				byte bSequenceEndCodeFlag = (byte)m_pAccess.GetValue(1);
				byte bClosedGop = (byte)m_pAccess.GetValue(1);
				m_pAccess.AddStartBit(6);

				AddVideoItem(bxxxxEncItemType, uiEncItemSize,
					         ulDTS, ulPTS,
					         bSequenceEndCodeFlag, bClosedGop);
			}
			else if(this.m_iMuiFileType == 2)
			{
				AddAudioItem(bxxxxEncItemType, uiEncItemSize,
					         ulDTS, ulPTS);
			}
			else if(this.m_iMuiFileType == 3)
			{
				AddGraphicsItem(bxxxxEncItemType, uiEncItemSize, ulDTS, ulPTS);
			}
			else if(this.m_iMuiFileType == 4)
			{
				AddTextSTItem(bxxxxEncItemType, uiEncItemSize, ulDTS, ulPTS);
			}

			// The end-of-stream record has already been added to the list at this point.
			if(bxxxxEncItemType == (byte)MuiVideo.VIDEO_ENC_ITEM_TYPE.TYPE_END_OF_STREAM)
				return false;

			return true;
		}
		
		/// <summary>
		/// Record size in bytes for the current MuiFileType, or -1 if the type is not 1 to 4.
		/// </summary>
		private int GetItemSize()
		{
			if(this.m_iMuiFileType == 1)
			{
				return m_iVideoSize;
			}
			else if(this.m_iMuiFileType == 2)
			{
				return m_iAudioSize;
			}
			else if(this.m_iMuiFileType == 3)
			{
				return m_iGraphicsSize;
			}
			else if(this.m_iMuiFileType == 4)
			{
				return m_iTextSTSize;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// With an empty list this reads the blank tail node and returns 0.
		/// </summary>
		public uint Get1stEncItemSize()
		{			
			MuiItems pMuiItems = this.m_pMuiItems.pNext;
			return pMuiItems.uiEncItemSize;
		}
		
        // MUI ITEM A에서 가장 마지막으로 나오는 END 다음 아이템의 이전 아이템
		public MuiItems GetLastEncItem()
		{
						
			if(this.m_iMuiItemsCount < 2)
				return null;

			MuiItems pMuiItemsIn = this.m_pMuiItems;
			MuiItems pMuiItemsOut = this.m_pMuiItems.pNext;
			
			int i;
			for(i = 0; i < m_iMuiItemsCount; i++)
			{
				pMuiItemsIn = pMuiItemsOut;
				pMuiItemsOut = pMuiItemsOut.pNext;
				if(pMuiItemsOut == null || pMuiItemsOut.bxxxxEncItemType == (byte)GRAPHIC_ENC_ITEM_TYPE.TYPE_END_OF_STREAM)
					break;
			}

			if(i > m_iMuiItemsCount - 1)
				return null;

			return pMuiItemsIn;
		}

		/// <summary>
		/// Returns the largest PTS among items from the second one up to, but not including, the
		/// first end-of-stream item. pMuiItemsOut is advanced before each comparison, so the first
		/// item's PTS is never compared; for example, header 100, A 300, B 200, end gives 300.
		/// Returns false, leaving refPts unchanged, for fewer than 2 items, no end item in the
		/// list, or a maximum of 0.
		/// </summary>
		public bool GetMaximumValuePts(ref ulong refPts)
		{
			int i;
			ulong ulTempPts = 0;

			if(this.m_iMuiItemsCount < 2)
				return false;

			MuiItems pMuiItemsOut = this.m_pMuiItems.pNext;
			
			for(i = 0; i < m_iMuiItemsCount; i++)
			{
				pMuiItemsOut = pMuiItemsOut.pNext;
				if(pMuiItemsOut == null || pMuiItemsOut.bxxxxEncItemType == (byte)GRAPHIC_ENC_ITEM_TYPE.TYPE_END_OF_STREAM)
					break;
				
				if(ulTempPts < pMuiItemsOut.ulPTS)
					ulTempPts = pMuiItemsOut.ulPTS;
			}

			if(i > m_iMuiItemsCount - 1)
				return false;

			if(0 == ulTempPts)
				return false;

			refPts = ulTempPts;
			return true;
		}

		/// <summary>
		/// Graphics only. Scans from the first item up to the first end-of-stream item and keeps
		/// the PTS of the last ICS seen. Returns false, leaving refPts unchanged, unless an end
		/// item is reached within MuiItemsCount nodes and the kept PTS is non-zero.
		/// </summary>
		public bool GetLastICSValuePts(ref ulong refPts)
		{
			int i;
			ulong ulTempPts = 0;

			if(this.m_iMuiFileType != 3)
				return false;

			if(this.m_iMuiItemsCount < 2)
				return false;

			MuiItems pMuiItemsOut = this.m_pMuiItems.pNext;
			
			for(i = 0; i < m_iMuiItemsCount; i++)
			{
				if(pMuiItemsOut == null || pMuiItemsOut.bxxxxEncItemType == (byte)GRAPHIC_ENC_ITEM_TYPE.TYPE_END_OF_STREAM)
					break;

				if(pMuiItemsOut.bxxxxEncItemType == (byte)GRAPHIC_ENC_ITEM_TYPE.TYPE_ICS)
					ulTempPts = pMuiItemsOut.ulPTS;

				pMuiItemsOut = pMuiItemsOut.pNext;
			}

			if(i > m_iMuiItemsCount - 1)
				return false;

			if(0 == ulTempPts)
				return false;

			refPts = ulTempPts;
			return true;
		}
		
		/// <summary>
		/// Works like GetLastICSValuePts but stops at the first ICS. That early exit also passes
		/// the range check. A first ICS whose PTS is 0 gives false.
		/// </summary>
		public bool GetFirstICSValuePts(ref ulong refPts)
		{
			int i;
			ulong ulTempPts = 0;

			if(this.m_iMuiFileType != 3)
				return false;

			if(this.m_iMuiItemsCount < 2)
				return false;

			MuiItems pMuiItemsOut = this.m_pMuiItems.pNext;
			
			for(i = 0; i < m_iMuiItemsCount; i++)
			{
				if(pMuiItemsOut == null || pMuiItemsOut.bxxxxEncItemType == (byte)GRAPHIC_ENC_ITEM_TYPE.TYPE_END_OF_STREAM)
					break;

				if(pMuiItemsOut.bxxxxEncItemType == (byte)GRAPHIC_ENC_ITEM_TYPE.TYPE_ICS)
				{
					ulTempPts = pMuiItemsOut.ulPTS;
					break;
				}

				pMuiItemsOut = pMuiItemsOut.pNext;
			}

			if(i > m_iMuiItemsCount - 1)
				return false;

			if(0 == ulTempPts)
				return false;

			refPts = ulTempPts;
			return true;
		}

		#region LOAD

		/// <summary>
		/// The open reader and stream used by LoadMUI_First and LoadMUI_Item. Both stay null until
		/// LoadMUI_First runs and are closed by the finalizer.
		/// </summary>
		private BinaryReader m_br = null;
		private FileStream   m_fs = null;

		#endregion
	}
}
