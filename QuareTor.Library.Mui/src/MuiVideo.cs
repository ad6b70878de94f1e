/*
 * Extends the index list to video. It adds the video item type codes and queries on GOPs and
 * frames over the per-GOP lists that MuiManager.AddVideoItem builds. A file is loaded either whole
 * or GOP by GOP: LoadMUI_Video_First is called once, then LoadMUI_Video_Next until it sets
 * m_NoNextItem at end of stream.
 */
using System;
using System.IO;
using System.Collections;

namespace QuareTor.Library.Mui
{
	public class MuiVideo : MuiManager
	{
		#region MUI ITEM TYPE

		/// <summary>
		/// Header items start a GOP. The end-of-stream code 255 equals
		/// GRAPHIC_ENC_ITEM_TYPE.TYPE_END_OF_STREAM.
		/// </summary>
		public enum VIDEO_ENC_ITEM_TYPE
		{
			TYPE_HEADER		= 0,
			TYPE_I_FRAME	= 1,
			TYPE_P_FRAME	= 2,
			TYPE_B_FRAME	= 3,
			TYPE_END_OF_STREAM	= 255
		};

		#endregion

		#region HANDLING FUNCTION

		public long FrameCountAll
		{
			get { return base.VideoFrameCountAll; }
		}

		/// <summary>
		/// Set once LoadMUI_Video_Next reaches the end. After that, First returns MuiItemsCount and
		/// Next returns 0 without reading.
		/// </summary>
		private bool m_NoNextItem;

		#endregion

		#region CONSTRUCTOR

		public MuiVideo() : base()
		{
			this.m_NoNextItem = false;
		}
		#endregion

		#region GETFUNCTION

		/// <summary>
		/// Returns the type of the frameNum-th frame (1-based, across GOPs), stepping past a header
		/// item before counting. Example: header, I, P, B, header, I, end with frameNum 4 gives I.
		/// The walk stops only at the requested frame or at an end-of-stream item, and 255 is
		/// returned when frameNum is out of range.
		/// </summary>
		public byte GetVideoEncItemType(int frameNum)
		{
			int iCount = 1;
			
			MuiItems pMuiItems = this.MuiItemList.pNext;

			while(pMuiItems.bxxxxEncItemType != (int)VIDEO_ENC_ITEM_TYPE.TYPE_END_OF_STREAM)
			{
				if((int)VIDEO_ENC_ITEM_TYPE.TYPE_HEADER == pMuiItems.bxxxxEncItemType)
					pMuiItems = pMuiItems.pNext;

				if(iCount == frameNum)
					break;

				pMuiItems = pMuiItems.pNext;
				iCount++;
			}

			return pMuiItems.bxxxxEncItemType;
		}

		/* 
		   Copy Index Info, and Draw Graphic To bitmap
		   Call From MuiViewSimul.GetVideoEncItemType(int gopNum, int frameNum)
		*/
		public byte GetVideoEncItemType(int gopNum, int frameNum) 
		{
			ArrayList itemTypeList;

			// gopNum and frameNum are both 1-based, and the list entries are the bytes that
			// AddVideoItem stored.
			itemTypeList = (ArrayList)this.GopCollection[gopNum - 1];

			return (byte)itemTypeList[frameNum - 1];
		}

		/* 
		   Copy Index Info & Graphic Info, and Draw Graphic To bitmap
		   Call from FormMuiViewSimul 
		*/
		public MuiManager.MuiItems GetVideoEncItem(int gopNum)
		{
			// Returns the GOP's header node; its pNext chain continues through that GOP's frames.
			MuiItems itemTypeList = (MuiItems)this.GopItemCollection[gopNum - 1];

			return itemTypeList;
		}

		/* 
		   Get the frame number that have SEQ_END
		   Call from FormMuiViewSimul 
		*/
		public int GetFrameNumOfSequenceEndCode(int gopNum)
		{
            // Returns 0 when the GOP has no frame flagged with a sequence end code.
            return  (int)this.SequenceEndCodeList[gopNum - 1];
		}

		/* 
		   Get the number of SEQ_END
		   Call from FormMuiViewSimul 
		*/
		public int GetNumOfSequenceEndCode()
		{
			if(this.SequenceEndCodeList == null)
                return -1;

            int iNum = 0;
            // Counts the GOPs whose entry is non-zero, that is, those containing a flagged frame.
            for(int i = 0; i < this.GopCount; i++)
			{
				if(this.GetFrameNumOfSequenceEndCode(i + 1) != 0)
					iNum++;			
			}

            return iNum;
		}

		public int GetFrameCountGOP(int gopNum)
		{
			ArrayList itemTypeList;

			itemTypeList = (ArrayList)this.GopCollection[gopNum - 1];

			// Counts frames only; the header and end-of-stream items are not in the list.
			return itemTypeList.Count;
		}

		public ArrayList GetFrameCollectionGOP(int gopNum)
		{
			return (ArrayList)this.GopCollection[gopNum - 1];
		}

		#endregion

		#region LOAD
		/// <summary>
		/// Reads the whole file and parses it with Load from offset 0, appending to any items
		/// already loaded. Load's result is not passed on, so reaching the end returns true.
		/// </summary>
		public bool LoadMUI_Video_All(string filePath)
		{
			FileStream fileStream;

			fileStream = new FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

			BinaryReader br = new BinaryReader(fileStream);
			byte[] buf_MuiReader = br.ReadBytes((int)fileStream.Length);

			base.Load(buf_MuiReader, 0, (int)fileStream.Length);

			fileStream.Close();

			return true;
		}
		
		public int LoadMUI_Video_First(string filePath)
		{
			if(this.m_NoNextItem)
				return this.MuiItemsCount;

			FileStream fileStream;

			fileStream = new FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

			// The stream stays open because MuiManager keeps it for later LoadMUI_Item calls. The
			// return value is the record count estimated from the file size, and a negative result
			// is turned into an exception.
			int MuiItemNumber = base.LoadMUI_First(fileStream, 0);
			if(MuiItemNumber < 0)
				throw new Exception();

			return MuiItemNumber;
		}

		/// <summary>
		/// Reads records until a header starts a new GOP, then returns the number of the GOP that
		/// was current before that header. Example: after First has loaded GOP 1's header, reading
		/// I, P, B and the next header returns 1, with GOP 2's header already in the list. At end
		/// of stream it sets m_NoNextItem and returns the last GOP number.
		/// </summary>
		public int LoadMUI_Video_Next()
		{
			if(this.m_NoNextItem)
				return 0;

			int iGopCount = this.GopCount;
			while(base.LoadMUI_Item())
			{									
				if(iGopCount != this.GopCount)
					return iGopCount;
			}

			this.m_NoNextItem = true;
			return iGopCount;
		}
		#endregion
	}
}
