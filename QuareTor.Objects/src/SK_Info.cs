/*
 * Keeps a fixed table of six SKB blocks, each with 15 segments of 16 variants, where every variant
 * holds a main clip ID and a list of multi-angle clip IDs. All public accessors take 1-based IDs
 * and subtract one to index the arrays, so an ID of 0 or above the table size throws
 * IndexOutOfRangeException. A value of -1 marks an unset play list, play item, folder, start BD ID
 * or clip. SetBasePlayList and DeleteSKB keep SKB_count equal to the number of blocks that have a
 * play list, and GetSkbNumberByClipID searches the whole table for a clip.
 */
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using System.Collections;

namespace QuareTor.Objects
{
	/// <summary>
	/// SK_Infoデータを保持するC#クラス
	/// </summary>
	public class SK_Info
	{
		// ================================================================================
		#region メンバー宣言
		// ================================
		public struct SKB
		{
			/// <summary>
			/// 1-based block number, set by InitSKB and read back by GetSkbNumberByClipID.
			/// </summary>
			public int Id;
			public long BasePlayListIdRef;	// BasePlayList
			public TSegmentInfo[] SegmentInfo;
			public long SKB_FolderIdRef;
			public int StartSKPlayListBDID;
		}

		public struct TSegmentInfo
		{
			public int Id;
			public long BasePlayItemIdRef;	// BasePlayItem
			public TVariantInfo[] VariantInfo;
		}

		public struct TVariantInfo
		{
			public int Id;
			public long ClipId;
			/// <summary>
			/// Holds boxed long values added by AddMultiAngleClip; readers unbox them with a (long)
			/// cast.
			/// </summary>
			public ArrayList MultiAngleClipId;
		}

		private string m_SK_MAP_Filename;
		/// <summary>
		/// Number of blocks whose BasePlayListIdRef is not -1; it starts at 0 because InitSKB sets
		/// every play list to -1.
		/// </summary>
		private int m_SKB_count;
		// SKBを６つ保持しておく
		private SKB[] m_SKB;
		#endregion // メンバー宣言：ここまで

		// ================================================================================
		#region コンストラクタ
		// ================================
		public SK_Info()
		{
			// ＳＫＢ　６つのために
			m_SK_MAP_Filename = "";
			m_SKB_count = 0;
			m_SKB = new SKB[6];
			// Runs from 1 to 6 because InitSKB expects a 1-based block ID.
			for( int iSKB = 1 ; iSKB <= 6 ; iSKB++ )
			{
				this.InitSKB( iSKB );
			}
		}
		#endregion　// コンストラクタ：ここまで

		// ================================================================================
		#region プロパティ
		// ================================
		public long SKB_count
		{
			get{ return this.m_SKB_count; }
		}

		public string SK_MAP_Filename
		{
			set{ this.m_SK_MAP_Filename = value; }
			get{ return this.m_SK_MAP_Filename; }
		}
		#endregion // プロパティ：ここまで

		// ================================================================================
		#region パブリック関数
		// ================================
		public void SetBasePlayList( int skbID, long basePlayListID )
		{
			// The count rises when an unset block gets a play list.
			// Assigning -1 to a set block lowers the count.
			long oldID = this.m_SKB[skbID-1].BasePlayListIdRef;
			this.m_SKB[skbID-1].BasePlayListIdRef = basePlayListID;
			// Example: setting 5 on a block holding -1 raises the count, replacing 5 with 7 leaves
			// it unchanged, and then setting -1 lowers it again.
			if( -1 != basePlayListID && -1 == oldID )
				this.m_SKB_count++;
			else if( -1 == basePlayListID && -1 != oldID )
				this.m_SKB_count--;
		}

		public long GetBasePlayList( int skbID )
		{
			return this.m_SKB[skbID-1].BasePlayListIdRef;
		}

		public void DeleteSKB( int skbID )
		{
			// Clearing the play list first lowers the count only when the block had one.
			this.SetBasePlayList( skbID, -1 );
			// InitSKB then allocates fresh segment and variant arrays, discarding all play items,
			// clips and angle lists of that block along with its folder and start BD ID.
			this.InitSKB( skbID );
		}

		
		public void SetSKBFolderId( int skbID, long skbFolderID )
		{
			this.m_SKB[skbID-1].SKB_FolderIdRef = skbFolderID;
		}

		public long GetSKBFolderId( int skbID )
		{
			return this.m_SKB[skbID-1].SKB_FolderIdRef;
		}

		public void SetStartSKPlayListBDID( int skbID, int startPlayListBDID)
		{
			this.m_SKB[skbID-1].StartSKPlayListBDID = startPlayListBDID;
		}

		public int GetStartSKPlayListBDID( int skbID )
		{
			return this.m_SKB[skbID-1].StartSKPlayListBDID;
		}

		
		public void SetBasePlayItem( int skbID, int segmentID, long basePlayItemID )
		{
			this.m_SKB[skbID-1].SegmentInfo[segmentID-1].BasePlayItemIdRef = basePlayItemID;
		}

		public long GetBasePlayItem( int skbID, int segmentID )
		{
			return this.m_SKB[skbID-1].SegmentInfo[segmentID-1].BasePlayItemIdRef;
		}

		
		public void SetMainClip( int skbID, int segmentID, int variantID, long clipID )
		{
			this.m_SKB[skbID-1].SegmentInfo[segmentID-1].VariantInfo[variantID-1].ClipId = clipID;
		}

		public long GetMainClip( int skbID, int segmentID, int variantID )
		{
			return this.m_SKB[skbID-1].SegmentInfo[segmentID-1].VariantInfo[variantID-1].ClipId;
		}


		public void AddMultiAngleClip( int skbID, int segmentID, int variantID, long angleClipID )
		{
			// Duplicates are not checked, so the same clip can be listed twice; the order of
			// addition sets each clip's angle position.
			this.m_SKB[skbID-1].SegmentInfo[segmentID-1].VariantInfo[variantID-1].MultiAngleClipId.Add( angleClipID );
		}

		public long GetMultiAngleClip( int skbID, int segmentID, int variantID, int angleID )
		{
			// angleID is 1-based; an index outside the list throws ArgumentOutOfRangeException
			// from the ArrayList.
			return ( long )(this.m_SKB[skbID-1].SegmentInfo[segmentID-1].VariantInfo[variantID-1].MultiAngleClipId[angleID-1]);
		}

		public int GetMultiAngleCount( int skbID, int segmentID, int variantID )
		{
			return this.m_SKB[skbID-1].SegmentInfo[segmentID-1].VariantInfo[variantID-1].MultiAngleClipId.Count;
		}

		/// <summary>
		/// Ｃｌｉｐｉｄから所属しているである番号を検索する
		/// </summary>
		public void GetSkbNumberByClipID( long clipID , out int skbID , out int segmentID , out int variantID )
		{
			// not found
			skbID		= 0;
			// 0 for the block and 0xFF for segment and variant tell the caller that no clip
			// matched, since real IDs run only from 1 to 6, 15 and 16.
			segmentID	= 0xFF;
			variantID	= 0xFF;

			// Scans blocks, then segments, then variants in order and returns on the first hit;
			// within a variant the main clip is compared before its angle clips.
			for( int skb = 0; skb < this.m_SKB.Length; skb++ )
			{
				for( int seg = 0; seg < this.m_SKB[skb].SegmentInfo.Length; seg++ )
				{
					// Variant
					for( int var = 0; var < this.m_SKB[skb].SegmentInfo[seg].VariantInfo.Length; var++ )
					{
						// Main Clip
						if( clipID == this.m_SKB[skb].SegmentInfo[seg].VariantInfo[var].ClipId )
						{
							// The stored 1-based Id fields are returned, not the loop indexes;
							// e.g. a hit at skb 0, seg 2, var 4 gives 1, 3, 5.
							skbID		= this.m_SKB[skb].Id;
							segmentID	= this.m_SKB[skb].SegmentInfo[seg].Id;
							variantID	= this.m_SKB[skb].SegmentInfo[seg].VariantInfo[var].Id;

							return;
						}
						else
						{
							// Multi Angle Clip
							for( int agl = 0; agl < this.m_SKB[skb].SegmentInfo[seg].VariantInfo[var].MultiAngleClipId.Count; agl++ )
							{
								if( clipID == ( long )(this.m_SKB[skb].SegmentInfo[seg].VariantInfo[var].MultiAngleClipId[agl]) )
								{
									skbID		= this.m_SKB[skb].Id;
									segmentID	= this.m_SKB[skb].SegmentInfo[seg].Id;
									variantID	= this.m_SKB[skb].SegmentInfo[seg].VariantInfo[var].Id;

									return;
								}
							}
						}
					}
				}
			}
		}
		#endregion // パブリック関数：ここまで

		// ================================================================================
		#region プライベート関数
		// ================================
		private void InitSKB( int skbID )
		{
			int idx = skbID - 1;

			this.m_SKB[idx].Id = skbID;
			this.m_SKB[idx].BasePlayListIdRef = -1;
			// Every block gets 15 segments of 16 variants, 240 variants in all, each with its own
			// empty ArrayList.
			this.m_SKB[idx].SegmentInfo = new TSegmentInfo[ 15 ];
			this.m_SKB[idx].SKB_FolderIdRef = -1;
			this.m_SKB[idx].StartSKPlayListBDID = -1;
			for( int segmentID = 0; segmentID < 15; segmentID++ )
			{
				this.m_SKB[idx].SegmentInfo[segmentID].Id = segmentID + 1;
				this.m_SKB[idx].SegmentInfo[segmentID].BasePlayItemIdRef = -1;
				this.m_SKB[idx].SegmentInfo[segmentID].VariantInfo = new TVariantInfo[ 16 ];
				for( int variantID = 0; variantID < 16; variantID++ )
				{
					this.m_SKB[idx].SegmentInfo[segmentID].VariantInfo[variantID].Id = variantID + 1;
					this.m_SKB[idx].SegmentInfo[segmentID].VariantInfo[variantID].ClipId = -1;
					this.m_SKB[idx].SegmentInfo[segmentID].VariantInfo[variantID].MultiAngleClipId = new ArrayList();
				}
			}
		}
		#endregion // プライベート関数：ここまで
	}
}
