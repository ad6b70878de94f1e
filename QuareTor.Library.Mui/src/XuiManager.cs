/*
 * Parses XUI index files, which hold a 28-byte header followed by fixed-size item records of 69
 * bytes, or 95 bytes when the CC fields are present. XuiManager decodes the header and the 14-byte
 * common part of an item with CBitAccess, and XuiVideo decodes the video fields that follow it.
 * Load_All reads the whole file, keeps every item and builds per-GOP statistics. The other file
 * loaders open the file on each call and set m_LoadFlag, so Read_VideoItem skips those statistics.
 * LoadXUI_First instead keeps a reader open for GetEndItem, Load_SeekPoint, Load_SeekPointItem and
 * Load_NextItem, which decode only part of each record.
 */
using System;
using System.IO;
using System.Collections;

namespace QuareTor.Library.Mui
{
	/// <summary>
	/// XUI ファイルの読み込みクラス 
	/// </summary>
	public class XuiManager
	{
		private const int ES_FILE_DATA_TYPE_M2V 	= 0x0100;
		private const int ES_FILE_DATA_TYPE_AC3 	= 0x0200;
		private const int ES_FILE_DATA_TYPE_DTS 	= 0x0201;
		private const int ES_FILE_DATA_TYPE_LPCM 	= 0x0202;
		private const int ES_FILE_DATA_TYPE_PG 		= 0x0300;
		private const int ES_FILE_DATA_TYPE_IG 		= 0x0301;
		private const int ES_FILE_DATA_TYPE_TEXTST 	= 0x0400;
		private const int ES_FILE_DATA_TYPE_GENERIC = 0x0500;

		/// <summary>
        /// ヘッダ
		/// </summary>
		public class CommonHeader
		{
			public Int32 nXUIVersion;
			public Int32 nESDataType;
			public STC	 stcStartUp = new STC();

			public CommonHeader ()
			{
			}
		}

		/// <summary>
		/// Common part of an item record as SetCommonItem decodes it: 8-bit type, 32-bit size,
		/// 33-bit DTS base and 33-bit PTS base, then 6 reserved bits, which is 112 bits or 14 bytes
		/// in all.
		/// </summary>
		public class CommonItem
		{
			public byte cType;
			public Int32 nSize;
			public STC DTS = new STC();
			public STC PTS = new STC();
			
			public CommonItem ()
			{
			}
		}

		/// <summary>
		/// Time stamp value; in every object filled by the parsers shown, only Base gets a value
		/// and ext stays zero.
		/// </summary>
		public class STC
		{
			public ulong Base;
			public ushort ext;
			
			public STC ()
			{
			}
		}

		/// <summary>
		/// One header object reused by every SetHeader call; GetHeader returns this same reference,
		/// so a later call overwrites what an earlier caller holds.
		/// </summary>
		private CommonHeader	m_CHeader = new CommonHeader();

		public XuiManager()
		{
		}

		/// <summary>
		/// バイト配列からXUIヘッダ(Common Part) を取り出してメンバ変数に格納する
		/// </summary>
		/// <param name="pSrcData">調べるバイト配列</param>
		/// <returns>成功: TRUE 失敗:FALSE</returns>
		protected bool SetHeader(Byte[] pSrcData)
		{
			// Only the first 16 of the 28 header bytes are decoded: a 32-bit version, a 32-bit ES
			// data type and a 64-bit start-up time stamp. The method always returns true.
			CBitAccess bitAccess = new CBitAccess(pSrcData);
			bitAccess.SetFixedStartBit(0);
		
			m_CHeader.nXUIVersion = (Int32)bitAccess.GetValue(32);
			m_CHeader.nESDataType = (Int32)bitAccess.GetValue(32);
			m_CHeader.stcStartUp.Base = bitAccess.GetValue(64);
			m_CHeader.stcStartUp.ext = 0;

			return true;
		}


		/// <summary>
		/// バイト配列からXUIアイテム(Common Part) を取り出してメンバ変数に格納する
		/// </summary>
		/// <param name="pItem">アイテムの格納先</param>
		/// <param name="pSrcData">調べるバイト配列</param>
		/// <returns>成功: TRUE 失敗:FALSE</returns>
		protected bool SetCommonItem(CommonItem pItem,Byte[] pSrcData ,int iOffset)
		{
			CBitAccess bitAccess = new CBitAccess(pSrcData);
			// iOffset is in bytes and CBitAccess counts bits, so an offset of 97 starts at bit
			// 776.
			bitAccess.SetFixedStartBit(iOffset*8);

			pItem.cType = (Byte)bitAccess.GetValue(8);
			pItem.nSize = (Int32)bitAccess.GetValue(32);
			pItem.DTS.Base = (ulong)bitAccess.GetValue(33);
			pItem.DTS.ext = 0;
			pItem.PTS.Base = (ulong)bitAccess.GetValue(33);
			// 8+32+33+33+6 = 112 bits, so the video part of the record begins 14 bytes after
			// iOffset, which is the iOffcet that Read_VideoItem uses.
			bitAccess.AddStartBit(6);	 /* Reserved for Systme*/
		
			return true;
		}


		/// <summary>
		/// XUI ファイルからヘッダ(Commonパートのみ)だけを取り出す
		/// </summary>
		/// <param name="filePath">XUIファイルへのパス</param>
		/// <returns>XUI ファイルのヘッダ(Commonのみ28 Byte)</returns>
		public XuiManager.CommonHeader GetHeader(string filePath)
		{
			System.IO.FileStream	cFStream 		 = null;
			System.IO.BinaryReader	cBreader		 = null;

			try{
				cFStream = new FileStream(filePath ,FileMode.Open,FileAccess.Read);
				cBreader = new BinaryReader(cFStream);
			
				// Exactly the 28-byte header is read; any open or read exception makes the method
				// return null instead of a header.
				Byte[] headerData = cBreader.ReadBytes(28);
				SetHeader(headerData);
			}catch{
				return null;
			}
			finally{
				if (cFStream != null) cFStream.Close();
				if (cBreader != null) cBreader.Close();
			}
			return m_CHeader;

		}
	}
}

namespace QuareTor.Library.Mui
{
	/// <summary>
	/// XUI ファイルから各アイテム(Common & Videoパートのみ)を取り出す
	/// </summary>
	public class XuiVideo : XuiManager
	{
		/// <summary>
		/// Video part of a record in stored order; the fields through nDelAtEnd fill the 69-byte
		/// record, and nCCStart through bProgFrame exist only in the 95-byte form.
		/// </summary>
		public class VideoItem : CommonItem
		{
			public byte   bSequenceEndCodeFlag; /* Sequence End Code */
			
			public byte   bClosedGop;
			public Int32  nEncFrame;
			public byte   bTFF;
			public byte   bRFF;
			public Int32  nTemporalRef;
			public double dDispFr;
			public double dDispEndFr;
			public ulong  ulStartOffset;
			public Int32  nIndex;

			public Int32  nint01;
			public Int32  nint02;
			public Int32  nint03;
			public Int32  nint04;
			
			public Int32  nDelAtStart;
			public Int32  nDelAtEnd;
			
			public Int32 nCCStart;
			public Int32 nCCSize;
			public Int32 nCCStartExist;
			public Int32 nCCSizeExist;
			public ulong ulCCOffset;
			public byte  bPictStruct;
			public byte  bProgFrame; /* Use for MPEG */

			public VideoItem () : base()
			{
			}
		}


		/// <summary>
		/// Scratch buffer shared by every loader: Load_All puts the whole file here, while the
		/// others replace it with one record or a range, so its content depends on the last call.
		/// </summary>
		private byte[]			FileData;

		/// <summary>
		/// m_nItemSize and the open reader come from LoadXUI_First; m_lItemsCount is set by both
		/// LoadXUI_First and Load_All, and ItemsCount reports whichever ran last.
		/// </summary>
		private Int32			m_nItemSize;
		private Int64			m_lItemsCount;
		/// <summary>
		/// These counters and the lists below are built only by Read_VideoItem while m_LoadFlag is
		/// false, which means during Load_All.
		/// </summary>
		private Int32			m_iVideoFrameCountGOP;
		private Int32			m_iVideoFrameCountAll;
		private Int32			m_iGopCount;
		private Int32 			m_iSequenceEndCodeFrameNum;

		private ArrayList		m_SequenceEndCodeList;
		private ArrayList		m_GopCollection;
		private ArrayList		m_ItemTypeList;
		private ArrayList       m_ItemsList;

		/// <summary>
		/// Selects the 95-byte layout with CC fields; it must match the file before Load_All,
		/// Load_SpecifiedItem, Load_SpecifiedRange or GetItemCountAll is called.
		/// </summary>
		public bool				m_bcc					 = false;
								
		/// <summary>
		/// 69 and 95 equal the bytes Read_VideoItem consumes: 14 common bytes plus 55 video bytes,
		/// plus 26 CC bytes in the larger form.
		/// </summary>
		private Int32			ItemSize				 = 69;	//bytes
		private Int32			ItemSize_cc				 = 95;
		private Int32			HeaderSize				 = 28;	//bytes

		/// <summary>
		/// While true, Read_VideoItem skips the GOP statistics; Load_All clears it, and the other
		/// file loaders set it again.
		/// </summary>
		private bool			m_LoadFlag				 = true;

		/// <summary>
		/// Stays open after LoadXUI_First, so later sequential calls continue from the current
		/// position.
		/// </summary>
		private System.IO.BinaryReader m_br				 = null;
		private System.IO.FileStream   m_fs				 = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public XuiVideo()
		{
			// m_ItemTypeList is not created here; Read_VideoItem creates it when it meets the
			// first type-0 item.
			m_GopCollection = new ArrayList();
			m_SequenceEndCodeList = new ArrayList();
			m_ItemsList     = new ArrayList();
		}

		/// <summary>EncVideo用</summary>
		public Int64 VideoFrameCountAll
		{
			get { return m_iVideoFrameCountAll; }
		}

		/// <summary>BITレート変更用</summary>
		public Int32 GopCount
		{
			get { return m_iGopCount; }
		}

		/// <summary>BITレート変更用</summary>
		public Int32 SequenceEndCodeFrameNum
		{
			get { return m_iSequenceEndCodeFrameNum; }
		}
		

		/// <summary>BITレート変更用</summary>
        public ArrayList SequenceEndCodeList
		{
			get { return m_SequenceEndCodeList; }
		}

		/// <summary>BITレート変更用</summary>
        public ArrayList GopCollection
		{
			get { return m_GopCollection; }
		}
		
		/// <summary>BITレート変更用</summary>
        public ArrayList ItemTypeList
		{
			get { return m_ItemTypeList; }
		}

		/// <summary>Edit用</summary>
        public Int64 ItemsCount
		{
			get { return m_lItemsCount; }
		}
		
		/// <summary>
		/// XUI ファイルから全アイテム(Common & Videoパート)を読み込む
		/// </summary>
		/// <param name="filePath">XUIファイルへのパス</param>
		/// <returns>
		/// TRUE:成功、FALSE : 失敗
		/// </returns>
		public bool Load_All(string filePath)
		{
			System.IO.FileStream	cFStream 		 = null;
			System.IO.BinaryReader	cBreader		 = null;

			try{
				cFStream = new FileStream(filePath ,FileMode.Open,FileAccess.Read);
				cBreader = new BinaryReader(cFStream);

				Int64 lFileSize = cFStream.Length;
				// The whole file is held in memory and parsed from FileData.
				FileData = cBreader.ReadBytes((Int32)lFileSize);

				Int32 nItemSize;
				if (m_bcc == true){
					nItemSize = ItemSize_cc;
				}else{
					nItemSize = ItemSize;
				}
				lFileSize = lFileSize - HeaderSize;
				// Integer division drops a trailing partial record: a file of 28 + 10*69 + 5 = 723
				// bytes gives 695 / 69 = 10 items.
				m_lItemsCount = lFileSize / nItemSize;
				Read_VideoHeader(FileData);
				
				// Clearing the flag lets Read_VideoItem update the GOP counts and lists for each
				// item; it stays false until another loader sets it.
				m_LoadFlag = false;
				// Lists and counters are not reset here, so each call appends to what earlier
				// calls built.
				for (int i=0 ; i<m_lItemsCount ; i++){
					VideoItem VItem = new VideoItem();
					// Item i starts right after the header; item 2 with 69-byte records is at
					// 2*69+28 = 166.
					int offset = i*nItemSize + HeaderSize;
					Read_VideoItem(VItem,FileData,offset);
					m_ItemsList.Add(VItem);
				}
				
			}catch{
				// Any exception ends the load with false, including the one Read_VideoItem raises
				// for a frame item that comes before the first type-0 item on a fresh instance;
				// items added so far stay in m_ItemsList.
				return false;
			}
			finally{
				if (cFStream != null) cFStream.Close();
				if (cBreader != null) cBreader.Close();
			}
			return true;
		}


		/// <summary>
		/// XUI ファイルから1アイテム分取り出す（プレビュー用）
		/// </summary>
		/// <param name="idx">アイテム位置を示すインデックス</param>
		/// <param name="filePath">XUI ファイルパス</param>
		/// <returns>
		/// 成功：VideoItem 失敗：null
		/// </returns>
		public VideoItem Load_SpecifiedItem(int idx , string filePath)
		{
			System.IO.FileStream	cFStream 		 = null;
			System.IO.BinaryReader	cBreader		 = null;
			VideoItem				VItem			 = new VideoItem();

			try{
				// Keeps this single-record read out of the GOP statistics.
				m_LoadFlag = true;
				cFStream = new FileStream(filePath ,FileMode.Open,FileAccess.Read);
				cBreader = new BinaryReader(cFStream);
				Int32 nItemSize;
				if (m_bcc == true){
					nItemSize = ItemSize_cc;
				}else{
					nItemSize = ItemSize;
				}

				Int64 lFileSize = cFStream.Length;
				lFileSize = lFileSize - HeaderSize;
				Int64 lItemsCount = lFileSize / nItemSize;
				// Only the upper bound is checked; a negative idx gives a negative seek target,
				// which FileStream rejects with an exception that leads to null.
				if (idx > lItemsCount-1){
					return null;
				}

				Int64 IdxOffset = nItemSize*idx + HeaderSize;
				
				// The stream is new and at position 0, so seeking from Current equals an absolute
				// seek; idx 3 with 69-byte records lands on 3*69+28 = 235.
				cBreader.BaseStream.Seek(IdxOffset,System.IO.SeekOrigin.Current);
				FileData = cBreader.ReadBytes(nItemSize);
				
				// FileData now holds only this record, so it is parsed at offset 0.
				Read_VideoItem(VItem,FileData,0);	

			}catch{
				return null;
			}
			finally{
				if (cFStream != null) cFStream.Close();
				if (cBreader != null) cBreader.Close();

			}
			return VItem;

		}

		public bool LoadXUI_First(string filePath , bool bcc)
		{
			// There is no try block, so open errors reach the caller; on success the stream stays
			// open in m_fs and m_br.
			m_fs = new FileStream(filePath ,FileMode.Open,FileAccess.Read);
			m_br = new BinaryReader(m_fs);

			// The bcc argument sets m_nItemSize for the sequential methods without changing m_bcc.
			if (bcc == true){
				m_nItemSize = ItemSize_cc;
			}else{
				m_nItemSize = ItemSize;
			}

			Int64 lFileSize = m_fs.Length;
			lFileSize = lFileSize - HeaderSize;
			m_lItemsCount = lFileSize / m_nItemSize;

			// Positions the reader on item 0, so the first Load_NextItem returns it.
			m_br.BaseStream.Seek(HeaderSize,System.IO.SeekOrigin.Begin);
			
			return true;

		}


		public VideoItem GetEndItem()
		{
			if (m_br==null){
				return null;
			}
					
			VideoItem VItem = new VideoItem();
			// Absolute seek to the last whole record; afterwards the reader sits just past it.
			Int64 IdxOffset = m_nItemSize*(m_lItemsCount-1) + HeaderSize;
			m_br.BaseStream.Seek(IdxOffset,System.IO.SeekOrigin.Begin);
			FileData = m_br.ReadBytes(m_nItemSize);
			Set_VideoItem(VItem,FileData);
			return VItem;
		}



		public VideoItem Load_SeekPointItem(int idx)
		{
			// Each sequential method needs LoadXUI_First to have opened m_br; without it they
			// return null or false.
			if (m_br==null){
				return null;
			}
					
			VideoItem VItem = new VideoItem();
			Int64 IdxOffset = m_nItemSize*idx + HeaderSize;
			// Leaves the reader after item idx, so a following Load_NextItem returns item idx+1.
			m_br.BaseStream.Seek(IdxOffset,System.IO.SeekOrigin.Begin);
			FileData = m_br.ReadBytes(m_nItemSize);
			Set_VideoItem(VItem,FileData);
			return VItem;
		}

		public bool Load_SeekPoint(int idx)
		{
			if (m_br==null){
				return false;
			}
					
			VideoItem VItem = new VideoItem();
			// Only moves the reader; the next Load_NextItem returns item idx.
			Int64 IdxOffset = m_nItemSize*idx + HeaderSize;
			m_br.BaseStream.Seek(IdxOffset,System.IO.SeekOrigin.Begin);
			return true;
		}


		public VideoItem Load_NextItem()
		{
			if (m_br==null){
				return null;
			}
					
			VideoItem VItem = new VideoItem();
			// Reads at the current position and advances by one record; near the end of the file
			// ReadBytes returns fewer bytes.
			FileData = m_br.ReadBytes(m_nItemSize);
			Set_VideoItem(VItem,FileData);
			return VItem;
		}

		private bool Set_VideoItem(VideoItem VItem , byte[] pSrcData)
		{
			// Partial decode for the sequential reader: only cType, nSize, DTS, PTS, dDispEndFr,
			// ulStartOffset and nIndex are set, the other fields keep their defaults, the CC
			// fields are never read, and no GOP statistics change.
			CBitAccess bitAccess = new CBitAccess(pSrcData);
			bitAccess.SetFixedStartBit(0);

			VItem.cType			  = (byte)bitAccess.GetValue(8);
			VItem.nSize			  = (Int32)bitAccess.GetValue(32);
			VItem.DTS.Base		  = (ulong)bitAccess.GetValue(33);
			VItem.PTS.Base		  = (ulong)bitAccess.GetValue(33);
	
			// After 8+32+33+33 = 106 bits, 126 more reach bit 232, which is byte 29, where
			// Read_VideoItem also reads dDispEndFr (14+1+4+1+1+4+4).
			bitAccess.AddStartBit(126); //Skip to m_dDispEndFr

			// The stored value is halved, so a raw 7 becomes 3.5.
			VItem.dDispEndFr	  = (ulong)bitAccess.GetValue(32) / 2.0;
			VItem.ulStartOffset	  = (ulong)bitAccess.GetValue(64);
			VItem.nIndex		  = (Int32)bitAccess.GetValue(32);

			return true;
		}



		/// <summary>
		/// XUI ファイルから指定範囲のアイテムを読み込む
		/// </summary>
		/// <param name="idx1">開始IDX</param>
		/// <param name="idx2">終了IDX</param>
		/// <param name="filePath">XUI ファイルパス</param>
		/// <returns>
		/// VideoItem の動的アレイ
		/// </returns>
		public ArrayList Load_SpecifiedRange(int idx1 , int idx2 , string filePath)
		{
			System.IO.FileStream	cFStream 		 = null;
			System.IO.BinaryReader	cBreader		 = null;
			ArrayList				vector		 	 = new ArrayList();

			try{
				m_LoadFlag = true;
				cFStream = new FileStream(filePath ,FileMode.Open,FileAccess.Read);
				cBreader = new BinaryReader(cFStream);
				Int32 nItemSize;
				if (m_bcc == true){
					nItemSize = ItemSize_cc;
				}else{
					nItemSize = ItemSize;
				}

				Int64 lFileSize = cFStream.Length;
				lFileSize = lFileSize - HeaderSize;
				Int64 lItemsCount = lFileSize / nItemSize;

				//取り出す対象が無かった場合は抜け
				Int64 lGetCount = idx2 - idx1 + 1;
				// idx1=5 and idx2=7 give 3 items; an idx2 below idx1 gives 0 or less and returns
				// null.
				if (lGetCount < 1){
					return null;
				}

				// 5*69+28 = 373 with 69-byte records; Current equals Begin on the fresh stream.
				Int64 IdxOffset = nItemSize*idx1 + HeaderSize;
				
				cBreader.BaseStream.Seek(IdxOffset,System.IO.SeekOrigin.Current);
				// The whole range comes in one read, for example 3 records of 69 bytes are 207
				// bytes, and each record is then parsed at i*69 within FileData.
				FileData = cBreader.ReadBytes(nItemSize*(Int32)lGetCount);
				for (int i = 0 ;i < lGetCount; i++){
					VideoItem	VItem		 	 = new VideoItem();
					Int32 offset = i*nItemSize;
					Read_VideoItem(VItem,FileData,offset);
					vector.Add(VItem);
				}
				
			}catch{
				return null;
			}
			finally{
				if (cFStream != null) cFStream.Close();
				if (cBreader != null) cBreader.Close();

			}
			return vector;

		}

		/// <summary>
		/// バイト配列からXUIヘッダ(Video Part) を取り出してメンバ変数に格納する
		/// </summary>
		/// <param name="pSrcData">調べるバイト配列</param>
		/// <returns>成功: TRUE 失敗:FALSE</returns>
		private bool Read_VideoHeader(byte[] pSrcData)
		{
			// Parses the FileData field, which Load_All has just filled with the whole file.
			SetHeader(FileData);
			return true;
		}

		/// <summary>
		/// バイト配列からXUIアイテム(Video Part) を取り出してメンバ変数に格納する
		/// </summary>
		/// <param name="VItem">アイテムの格納先</param>
		/// <param name="pSrcData">調べるバイト配列</param>
		/// <param name="StartOffset">アイテムの開始位置</param>
		/// <returns>成功: TRUE 失敗:FALSE</returns>
		private bool Read_VideoItem(VideoItem VItem , byte[] pSrcData, int StartOffset)
		{
			// The common part is taken from FileData; every caller passes FileData as pSrcData, so
			// both parses read the same array.
			SetCommonItem(VItem,FileData, StartOffset);
			CBitAccess bitAccess = new CBitAccess(pSrcData);
			
			// 14 bytes are the 112 bits SetCommonItem consumed, so the video fields start right
			// after the common part.
			int iOffcet = 14;
			int Dmy = StartOffset + iOffcet;
			bitAccess.SetFixedStartBit(Dmy*8);
			// Two flag bits and 6 padding bits take up one byte.
			VItem.bSequenceEndCodeFlag = (byte)bitAccess.GetValue(1);
			VItem.bClosedGop		   = (byte)bitAccess.GetValue(1);
			bitAccess.AddStartBit(6);
			VItem.nEncFrame			   = (Int32) bitAccess.GetValue(32);
			VItem.bTFF				   = (byte) bitAccess.GetValue(8);
			VItem.bRFF				   = (byte) bitAccess.GetValue(8);
			VItem.nTemporalRef         = (Int32) bitAccess.GetValue(32);
			// Frame positions are stored doubled, so a raw 7 reads as 3.5.
			VItem.dDispFr			   = (ulong) bitAccess.GetValue(32) / 2.0;
			VItem.dDispEndFr		   = (ulong) bitAccess.GetValue(32) / 2.0;
			VItem.ulStartOffset        = bitAccess.GetValue(64);
			VItem.nIndex			   = (Int32) bitAccess.GetValue(32);
			
			VItem.nint01               = (Int32) bitAccess.GetValue(32);
			VItem.nint02               = (Int32) bitAccess.GetValue(32);
			VItem.nint03               = (Int32) bitAccess.GetValue(32);
			VItem.nint04               = (Int32) bitAccess.GetValue(32);
			
			VItem.nDelAtStart          = (Int32) bitAccess.GetValue(32);
			VItem.nDelAtEnd            = (Int32) bitAccess.GetValue(32);

			// The CC tail is read only for the 95-byte layout; the caller's record size must agree
			// with m_bcc.
			if (m_bcc==true){
				VItem.nCCStart         	   = (Int32) bitAccess.GetValue(32);
				VItem.nCCSize              = (Int32) bitAccess.GetValue(32);
				VItem.nCCStartExist        = (Int32) bitAccess.GetValue(32);
				VItem.nCCSizeExist         = (Int32) bitAccess.GetValue(32);
				VItem.ulCCOffset           = bitAccess.GetValue(64);
				VItem.bPictStruct      	   = (byte)bitAccess.GetValue(8);
				VItem.bProgFrame           = (byte)bitAccess.GetValue(8);

			}

			// The single-record and range loaders stop here, so only Load_All builds the
			// statistics below.
			if (m_LoadFlag){
				return true;
			}

			// Type 0 opens a new GOP: a fresh type list, a zero slot in SequenceEndCodeList
			// meaning no end code yet, and a reset per-GOP frame count.
			if (VItem.cType == 0){
				m_iGopCount ++;
				m_ItemTypeList = new ArrayList();
				m_GopCollection.Add(m_ItemTypeList);
				m_SequenceEndCodeList.Add(0);
				m_iVideoFrameCountGOP = 0;
			}else if(VItem.cType == 0xff){
				
			}else{
				// Any type other than 0 and 0xff counts as a frame. Types 0,1,2,3 (end
				// flag),0xff,0,1 give two GOPs, GOP 1 list [1,2,3], end-code slot 3,
				// SequenceEndCodeFrameNum 3 and VideoFrameCountAll 4.
				m_iVideoFrameCountGOP ++;
				m_iVideoFrameCountAll ++;
				if (VItem.bSequenceEndCodeFlag == 1){
					m_iSequenceEndCodeFrameNum = m_iVideoFrameCountAll;
					// Stores the 1-based frame position inside the current GOP; with no earlier
					// type-0 item the index is -1 and this throws.
					m_SequenceEndCodeList[m_iGopCount-1] = m_iVideoFrameCountGOP;
				}
				m_ItemTypeList.Add(VItem.cType);
			}
			

			return true;

		}

        public ArrayList GetItemList()
		{
			// Returns the live list that Load_All fills, not a copy.
			return m_ItemsList;
		}

        /// <summary>
        /// frameNum is a 0-based frame index that skips type-0 and type-0xff items. The method
        /// walks the loaded item list in order, so it requires Load_All to have run. A frameNum at
        /// or beyond the frame total returns the type of the last frame visited.
        /// </summary>
        public byte GetVideoEncItemType(int frameNum)
        {
            Int32 count = 0;
            // The walk runs on a copy of the list; count indexes raw items while i counts frames.
            // For items 0,1,2,0xff,0,3 and frameNum 2, the frames sit at items 1, 2 and 5, so the
            // loop skips 0xff and 0 and returns 3. With no frames loaded it returns 0 from the
            // fresh VideoItem.
            ArrayList aryItemList = new ArrayList(GetItemList());
            XuiVideo.VideoItem Vitem = new XuiVideo.VideoItem();
            for (int i = 0; i < m_iVideoFrameCountAll; i++)
            {
                Vitem = (XuiVideo.VideoItem)aryItemList[count];
                while (Vitem.cType == 0 || Vitem.cType == 0xff) // GOP header or non-frame item
                {
                    count++;
                    Vitem = (XuiVideo.VideoItem)aryItemList[count];
                }
                if (i == frameNum)
                {
                    break;
                }
                count++;
            } 
            return Vitem.cType;
        }


        public bool GetVideoEncItemType(int gopNum , int frameNum , ref byte bType)
		{
			// Both numbers are 1-based; values above the GOP or frame counts reach ArrayList's
			// indexer, which throws ArgumentOutOfRangeException.
			if (gopNum < 1 || frameNum < 1){
				return false;
			}
			ArrayList av = (ArrayList)GopCollection[gopNum -1];

			bType = (byte)av[frameNum-1];

			return true;

		}

		public Int32 GetFrameNumOfSequenceEndCode(int gopNum)
		{
			if (gopNum < 1){
				return -1;
			}
            // Returns the 1-based frame position of the sequence end code in that GOP, 0 if the
            // GOP has none, or -1 for a gopNum below 1.
            return (Int32)SequenceEndCodeList[gopNum - 1];

		}

		public Int32 GetNumOfSequenceEndCode()
		{
			if (SequenceEndCodeList == null){
				return -1;
			}
			Int32 count = 0;
			for (int i=0;i<GopCount;i++){
				// Counts GOPs whose slot is not zero, so several end codes in one GOP count once.
				if (GetFrameNumOfSequenceEndCode(i+1)!=0){
					count ++;
				}
			}
			return count;
		}

		public Int32 GetFrameCountGOP(int gopNum) 
		{
			if (gopNum < 1){
				return -1;
			}
			ArrayList Vitem = (ArrayList)GopCollection[gopNum - 1];
			// Counts frame items only; the GOP's type-0 item and any 0xff items are not in this
			// list.
			return Vitem.Count;
		}

        public ArrayList GetFrameCollectionGOP(int gopNum)
		{
			if (gopNum < 1){
				return null;
			}
            // Returns the live per-GOP list of frame types.
            return (ArrayList)GopCollection[gopNum - 1];

		}


		/// <summary>
		/// XUIファイルの最終アイテムを取得
		/// (正常なら常にSequenceEndCodeが取得できるようになっている)
		/// </summary>
		/// <param name="filePath">XUIファイルへのパス</param>
		/// <returns>
		/// XUI ファイルの最終アイテム
		/// </returns>
		public VideoItem GetLastEncItem(string filePath , bool bcc)
		{
			// m_bcc is switched to the argument only for this read, so that Read_VideoItem parses
			// the same layout as nItemSize; finally restores it even on failure.
			bool bccSave = m_bcc;
			System.IO.FileStream	cFStream 		 = null;
			System.IO.BinaryReader	cBreader		 = null;
			VideoItem				VItem		 	 = new VideoItem();

			try{
				m_LoadFlag = true;
				cFStream = new FileStream(filePath ,FileMode.Open,FileAccess.Read);
				cBreader = new BinaryReader(cFStream);
				Int32 nItemSize;
				if (bcc == true){
					nItemSize = ItemSize_cc;
				}else{
					nItemSize = ItemSize;
				}

				Int64 lFileSize = cFStream.Length;
				lFileSize = lFileSize - HeaderSize;
				Int64 lItemsCount = lFileSize / nItemSize;

				// Offset of the last whole record: for 28 + 10*69 + 5 bytes that is item 9, at
				// 9*69+28 = 649.
				Int64 IdxOffset = nItemSize*(lItemsCount-1) + HeaderSize;
				m_bcc = bcc;
				
				cBreader.BaseStream.Seek(IdxOffset,System.IO.SeekOrigin.Current);
				FileData = cBreader.ReadBytes(nItemSize);
				
				Read_VideoItem(VItem,FileData,0);	

			}catch{
				return null;
			}
			finally{
				if (cFStream != null) cFStream.Close();
				if (cBreader != null) cBreader.Close();
				m_bcc = bccSave;
			}

			return VItem;

		}

		/// <summary>
		/// 全フレーム数を取得
		/// </summary>
		/// <param name="filePath">XUIファイルへのパス</param>
		/// <returns>
		/// 全フレーム数 失敗：-1
		/// </returns>
		public int GetFrameCountAll(string filePath , bool bcc)
		{
			bool bccSave = m_bcc;
			System.IO.FileStream	cFStream 		 = null;
			System.IO.BinaryReader	cBreader		 = null;
			VideoItem				VItem		 	 = new VideoItem();

			try{
				m_LoadFlag = true;
				cFStream = new FileStream(filePath ,FileMode.Open,FileAccess.Read);
				cBreader = new BinaryReader(cFStream);
				Int32 nItemSize;
				if (bcc == true){
					nItemSize = ItemSize_cc;
				}else{
					nItemSize = ItemSize;
				}

				Int64 lFileSize = cFStream.Length;
				lFileSize = lFileSize - HeaderSize;
				Int64 lItemsCount = lFileSize / nItemSize;

				// Reads the second-to-last record; fewer than two records give a negative seek
				// target, and the method returns -1.
				Int64 IdxOffset = nItemSize*(lItemsCount-2) + HeaderSize;
				m_bcc = bcc;
				
				cBreader.BaseStream.Seek(IdxOffset,System.IO.SeekOrigin.Current);
				FileData = cBreader.ReadBytes(nItemSize);
				
				Read_VideoItem(VItem,FileData,0);	

			}catch{
				return -1;
			}
			finally{
				if (cFStream != null) cFStream.Close();
				if (cBreader != null) cBreader.Close();
				m_bcc = bccSave;
			}

			// Frame count from that record's 0-based nEncFrame, so 299 gives 300.
			return VItem.nEncFrame+1;

		}

		/// <summary>
		/// 全アイテム数を取得
		/// 最後から２つ目のインデックス返す
		/// </summary>
		/// <param name="filePath">XUIファイルへのパス</param>
		/// <returns>
		/// 全アイテム数 失敗：-1
		/// </returns>
		public int GetItemCountAll(string filePath)
		{
			System.IO.FileStream	cFStream 		 = null;
			System.IO.BinaryReader	cBreader		 = null;
			VideoItem				VItem		 	 = new VideoItem();

			try{
				m_LoadFlag = true;
				cFStream = new FileStream(filePath ,FileMode.Open,FileAccess.Read);
				cBreader = new BinaryReader(cFStream);
				Int32 nItemSize;
				// Uses the m_bcc field, not an argument as the two methods above do.
				if (m_bcc == true){
					nItemSize = ItemSize_cc;
				}else{
					nItemSize = ItemSize;
				}

				Int64 lFileSize = cFStream.Length;
				lFileSize = lFileSize - HeaderSize;
				Int64 lItemsCount = lFileSize / nItemSize;

				Int64 IdxOffset = nItemSize*(lItemsCount-2) + HeaderSize;
				
				cBreader.BaseStream.Seek(IdxOffset,System.IO.SeekOrigin.Current);
				FileData = cBreader.ReadBytes(nItemSize);
				
				Read_VideoItem(VItem,FileData,0);	

			}catch{
				return -1;
			}
			finally{
				if (cFStream != null) cFStream.Close();
				if (cBreader != null) cBreader.Close();
			}

			// nIndex of the second-to-last record plus one; fewer than two records return -1 as
			// above.
			return VItem.nIndex+1;

		}

	}
}
