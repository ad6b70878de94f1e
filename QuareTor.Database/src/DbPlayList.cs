/*
 * Holds one playlist record as an in-memory object. DbPlayList carries the playlist's own values
 * and three lists of ids for its play items, sub paths and marks, while AppInfoPlayList holds a
 * separate block of playback settings attached through SetAppInfoPlayList. Each scalar setter also
 * raises a companion boolean, so a reader can tell an assigned value, even 0 or false, from one
 * left at its default. The id lists start empty and either grow one long at a time or are swapped
 * wholesale for a caller's ArrayList.
 */
using System;
using System.Collections;

namespace QuareTor.Database
{
	/// <summary>
	/// Passes the fixed data object type 5 to DbStreamBase for every playlist.
	/// </summary>
	public class DbPlayList : DbStreamBase
	{
      /// <summary>
      /// Never initialized, so GetNumber returns 0 until SetNumber runs; numberFlg separates that
      /// default from a real 0.
      /// </summary>
      private int number;
      /// <summary>
      /// Stays null until SetAppInfoPlayList is called and has no companion flag, so null is the
      /// only sign it is absent.
      /// </summary>
      private AppInfoPlayList appInfoPlayList;

      /// <summary>
      /// Ids added through the long overloads are stored as boxed long values, so readers must
      /// unbox with (long); casting an element straight to int throws InvalidCastException.
      /// </summary>
      private ArrayList playItemIdList;
      private ArrayList subPathIdList;
      private ArrayList plMarkIdList;

      private bool numberFlg;
      
      private long    m_extensionDataIdRef;
      private int     m_playListType;
	  private bool    m_isUsedContent;

      private bool    m_extensionDataIdRefFlg;
      private bool    m_playListTypeFlg;
	  private bool    m_isUsedContentFlg;
		
		public DbPlayList()
			: base(5)
		{
         appInfoPlayList = null;
         playItemIdList = new ArrayList();
         subPathIdList  = new ArrayList();
         plMarkIdList   = new ArrayList();
         
         numberFlg = false;
         m_extensionDataIdRefFlg = false;
         m_playListTypeFlg = false;
	     // Starts true rather than false, so GetIsUsedContent reports true while
	     // IsIsUsedContentFlg is still false.
	     m_isUsedContent = true;
	     m_isUsedContentFlg = false;
		}

    public int GetNumber()
    {
       return number;
     }
     /// <summary>
     /// Always returns true; any int, negatives included, is stored without a check.
     /// </summary>
     public bool SetNumber(int number)
     {
          this.number = number;
          numberFlg = true;
          return true;
     }
     public bool IsNumberFlg()
     {
          return numberFlg;
     }
    public AppInfoPlayList GetAppInfoPlayList()
    {
       return appInfoPlayList;
     }
     public void SetAppInfoPlayList(AppInfoPlayList appInfoPlayList)
     {
          this.appInfoPlayList = appInfoPlayList;
     }
     /// <summary>
     /// Returns the live list, not a copy, so changes made to it show up in this object.
     /// </summary>
     public ArrayList GetPlayItemIdList()
     {
          return playItemIdList;
     }
     /// <summary>
     /// Appends one id: calling it with 4, 7, 4 leaves [4, 7, 4], keeping duplicates and order.
     /// </summary>
     public void SetPlayItemIdList(long playItemId)
     {
          playItemIdList.Add(playItemId);
     }
     /// <summary>
     /// Stores the caller's ArrayList itself, so later appends through the long overload and edits
     /// by the caller land in the same list.
     /// </summary>
     public void SetPlayItemIdList(ArrayList list)
     {      
        playItemIdList = list;
     }
	public ArrayList GetSubPathIdList()
	  {
		 return subPathIdList;
	  }
    public void SetSubPathIdList(long subPathId)
    {
       subPathIdList.Add(subPathId);
    }
    public void SetSubPathIdList(ArrayList list)
    {      
       subPathIdList = list;
    }
    public ArrayList GetPlMarkIdList()
    {
       return plMarkIdList;
    }
    public void SetPlMarkIdList(long plMarkId)
    {
       plMarkIdList.Add(plMarkId);
    }
    public void SetPlMarkIdList(ArrayList list)
    {      
       plMarkIdList = list;
    }
      /// <summary>
      /// Set Parent Folder Id
      /// </summary>
      /// <param name="parentFolderId">Parent Folder Id</param>
    public void SetParentFolderId(long parentFolderId)
    {
       // Forwards unchanged to the inherited setter and adds no checks of its own.
       base.SetParentFolderId(parentFolderId);
    }
      
    public long GetExtensionDataIdRef() { return m_extensionDataIdRef; }
    public void SetExtensionDataIdRef(long extensionDataIdRef)
    {
        m_extensionDataIdRef = extensionDataIdRef;
        m_extensionDataIdRefFlg = true;
    }
    public bool IsExtensionDataIdRefFlg() { return m_extensionDataIdRefFlg; }

    public int GetPlayListType() { return m_playListType; }
    public void SetPlayListType(int playListType)
    {
        m_playListType = playListType;
        m_playListTypeFlg = true;
    }
    public bool IsPlayListTypeFlg() { return m_playListTypeFlg; }

    public bool GetIsUsedContent() { return m_isUsedContent; }
    public void SetIsUsedContent(bool isUsedContent)
    {
        m_isUsedContent = isUsedContent;
        m_isUsedContentFlg = true;
    }
    public bool IsIsUsedContentFlg() { return m_isUsedContentFlg; }
	}


   /// <summary>
   /// Playback settings of a playlist, built separately and linked to a DbPlayList; it follows the
   /// same value-plus-flag pattern, with each flag false after construction.
   /// </summary>
   public class AppInfoPlayList
   {
      private byte playListPlaybackType;
      /// <summary>
      /// UInt16, so the stored count ranges from 0 to 65535.
      /// </summary>
      private UInt16 playbackCount;
      private long uoMaskTableId;
      private bool playListRandomAccessFlag;
            
      private bool m_playListAudioMixAppFlag;
      private bool m_playListLosslessMayBypassMixerFlag;

      private bool   m_playListAudioMixAppFlagFlg;
      private bool m_playListLosslessMayBypassMixerFlagFlg;

      private bool playListPlaybackTypeFlg;
      private bool playbackCountFlg;
      private bool uoMaskTableIdFlg;
      private bool playListRandomAccessFlagFlg;
      
         public AppInfoPlayList()
         {
            playListPlaybackTypeFlg = false;
            playbackCountFlg = false;
            uoMaskTableIdFlg = false;
            playListRandomAccessFlagFlg = false;

            m_playListAudioMixAppFlag = false;
            m_playListLosslessMayBypassMixerFlag = false;

            m_playListAudioMixAppFlagFlg = false;
            m_playListLosslessMayBypassMixerFlagFlg = false;
         }


         public byte GetPlayListPlaybackType(){
            return playListPlaybackType;
         }
       public void SetPlayListPlaybackType(byte playListPlaybackType)
         {
          
            this.playListPlaybackType = playListPlaybackType;
            playListPlaybackTypeFlg = true;
         }
       public bool IsPlayListPlaybackTypeFlg(){
           return playListPlaybackTypeFlg;
          }
      public UInt16 GetPlaybackCount(){
          return playbackCount;
       }
     public void SetPlaybackCount(UInt16 playbackCount)
        {
            this.playbackCount = playbackCount;
            playbackCountFlg = true;
        }
    public bool IsPlaybackCountFlg(){
            return playbackCountFlg;
        }
  public long GetUoMaskTableId(){
            return uoMaskTableId;
        }
  public void SetUoMaskTableId(long uoMaskTableId)
        {
            this.uoMaskTableId = uoMaskTableId;
            uoMaskTableIdFlg = true;
        }
    public bool IsUoMaskTableIdFlg(){
            return uoMaskTableIdFlg;
        }
   public bool GetPlayListRandomAccessFlag(){
            return playListRandomAccessFlag;
        }
   public void SetPlayListRandomAccessFlag(bool playListRandomAccessFlag)
        {
            this.playListRandomAccessFlag = playListRandomAccessFlag;
            playListRandomAccessFlagFlg = true;
        }
    public bool IsPlayListRandomAccessFlagFlg(){
          return playListRandomAccessFlagFlg;
        }
   public bool GetPlayListAudioMixAppFlag() { return m_playListAudioMixAppFlag; }
   public void SetPlayListAudioMixAppFlag(bool playListAudioMixAppFlag)
   {
       m_playListAudioMixAppFlag = playListAudioMixAppFlag;
       m_playListAudioMixAppFlagFlg = true;
   }
   public bool IsPlayListAudioMixAppFlagFlg() { return m_playListAudioMixAppFlagFlg; }


   public bool GetPlayListLosslessMayBypassMixerFlag() { return m_playListLosslessMayBypassMixerFlag; }
   public void SetPlayListLosslessMayBypassMixerFlag(bool playListLosslessMayBypassMixerFlag)
   {
       m_playListLosslessMayBypassMixerFlag = playListLosslessMayBypassMixerFlag;
       m_playListLosslessMayBypassMixerFlagFlg = true;
   }
   public bool IsPlayListLosslessMayBypassMixerFlagFlg() { return m_playListLosslessMayBypassMixerFlagFlg; }

   }
}
