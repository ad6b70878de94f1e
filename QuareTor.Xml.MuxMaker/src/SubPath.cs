/*
 * Models a sub path and its items in memory. A SubPath holds a type, a repeat flag and an ordered
 * list of SubPlayItem objects; each SubPlayItem holds clip names, STC and PlayItem references, in,
 * out and sync times, a connection condition and an ordered list of up to 254 SubClipEntry
 * objects. The clip count a SubPlayItem reports is the length of that list plus one. Setters that
 * range-check return false and keep the old value; file name and codec setters check only string
 * length, 5 and 4, and accept null.
 */
using System;
using System.Linq;

namespace QuareTor.Xml.MuxMaker
{
  /// <summary>
  /// SubPath
  /// </summary>
  public class SubPath
  {
    protected byte subPathType;                                   //SubPath_type  
    protected bool isRepeatSubPath;                               // IsRepeatSubPath  
    
    /// <summary>
    /// Ordered list of SubPlayItem objects in the order added; unlike the sub clip list in
    /// SubPlayItem it has no size cap.
    /// </summary>
    protected System.Collections.ArrayList	  m_subPlayItemList;               

    // flag
    protected bool		  subPathTypeFlg;
    protected bool		  isRepeatSubPathFlg;

    /// <summary>
    /// The list is created so it is never null; both flags start false, so a new sub path has no
    /// type or repeat setting recorded.
    /// </summary>
    public SubPath()
    {
      m_subPlayItemList = new System.Collections.ArrayList();               

      subPathTypeFlg = false;                                    
      isRepeatSubPathFlg = false;                                
    }

    #region "パラメーター[subPathType]操作メソッド"
    /// <summary>
    /// Any byte is stored as the type and marked as set.
    /// </summary>
    public void SetsubPathType(byte subPathType)
    {
      this.subPathType = subPathType;

      subPathTypeFlg = true;
    }

    public byte GetSubPathType()
    {
      return subPathType;
    }

    public bool IsSubPathTypeFlg()
    {
      return subPathTypeFlg;
    }
    #endregion

    #region "パラメーター[isRepeatSubPath]操作メソッド"
    /// <summary>
    /// Setting false still marks the value as set, separating it from the default false.
    /// </summary>
    public void SetIsRepeatSubPath(bool isRepeatSubPath)
    {
      this.isRepeatSubPath = isRepeatSubPath;

      isRepeatSubPathFlg = true;
    }

    public bool GetIsRepeatSubPath()
    {
      return isRepeatSubPath;
    }

    public bool IsisRepeatSubPathFlg()
    {
      return isRepeatSubPathFlg;
    }
    #endregion

    #region "パラメーター[subPlayItemLis]操作メソッド"
    /// <summary>
    /// Always returns true; there is no cap, null check or duplicate check, unlike
    /// SubPlayItem.SetSubClipEntry.
    /// </summary>
    public bool AddSubPlayItemList(SubPlayItem subPlayItem)
    {
      m_subPlayItemList.Add(subPlayItem);
      return true;
    }

    /// <summary>
    /// Returns the live list; readers must cast each item back to SubPlayItem.
    /// </summary>
    public System.Collections.ArrayList GetSubPlayItemList()
    {
      return m_subPlayItemList;
    }
    #endregion
  }

  /// <summary>
  /// サブプレイアイテム
  /// </summary>
  public class SubPlayItem
  {
    protected byte numberOfSubPlayItems;			                      // number_of_SubPlayItems 
    /// <summary>
    /// Five characters or null; null means unset, as there is no flag for it.
    /// </summary>
    protected string  clipInformationFileName;                         // ClipInformationFileName 
    /// <summary>
    /// Four characters or null; starts as "M2TS".
    /// </summary>
    protected string  clipCodecIdentifier;                             // ClipCodecIdentifier
    protected bool    isMultiClipEntries;                               // Is_multi_clip_entries   
    protected byte    refToStcId;                                      // ref_to_STC_id 	        
    protected ulong   subPlayItemInTime;                               // SubPlayItemIn_time      
    protected ulong   subPlayItemOutTime;                              // SubPlayItemOut_time     
    protected ushort  syncPlayItemId;                                   // sync_PlayItem_id
    protected ulong   syncStartPtsOfPlayItem;                          // sync_start_PTS_of_PlayItem
    protected byte    numberOfClipEntries;                               // Number_of_Clip_entries   

    /// <summary>
    /// Ordered list of SubClipEntry objects, capped at 254 by SetSubClipEntry; its count drives
    /// GetNumberOfClipEntries.
    /// </summary>
    protected System.Collections.ArrayList  subClipEntry;	                      

    // フラグ
    protected bool		isMultiClipEntriesFlg;
    protected bool		refToStcIdFlg;
    protected bool		subPlayItemInTimeFlg;
    protected bool		subPlayItemOutTimeFlg;
    protected bool		syncPlayItemIdFlg;
    protected bool		syncStartPtsOfPlayItemFlg;
    protected bool		numberOfClipEntriesFlg;

    /// <summary>
    /// Connection condition, stored and flagged only by SetSpConnectionCondtion.
    /// </summary>
    protected byte    m_spConnectionCondtion;
    protected bool    m_spConnectionCondtionFlg;

    /// <summary>
    /// The default "M2TS" already passes the four-character check of SetClipCodecIdentifier; every
    /// flag starts false and the sub clip list starts empty.
    /// </summary>
    public SubPlayItem()
    {
      numberOfSubPlayItems = 1;                                         // number_of_SubPlayItems 
      clipInformationFileName = null;                                   // ClipInformationFileName 
      clipCodecIdentifier = "M2TS";  
      subClipEntry = new System.Collections.ArrayList();                // Subclip_entry
    
      isMultiClipEntriesFlg = false;                                    // Is_multi_clip_entries   
      refToStcIdFlg = false;                                            // ref_to_STC_id 	        
      subPlayItemInTimeFlg = false;                                     // SubPlayItemIn_time      
      subPlayItemOutTimeFlg = false;                                    // SubPlayItemOut_time     
      syncPlayItemIdFlg = false;                                         // sync_PlayItem_id
      syncStartPtsOfPlayItemFlg = false;                                // sync_start_PTS_of_PlayItem
      numberOfClipEntriesFlg = false;                                   // Number_of_Clip_entries     
      m_spConnectionCondtionFlg = false;                                   // sp_connection_condition
    }
    #region "パラメーター[clipInformationFileName]操作メソッド"
    /// <summary>
    /// Only the length is checked: a five-character name is stored, a four-character one returns
    /// false and keeps the old name, and null clears it.
    /// </summary>
    public bool SetClipInformationFileName(string clipInformationFileName)
    {
      if(clipInformationFileName != null){
        if(clipInformationFileName.Length != 5){
          return false;
        }
      }

      this.clipInformationFileName = clipInformationFileName;

      return true;
    }

    public string GetClipInformationFileName()
    {
      return clipInformationFileName;
    }
    #endregion

    #region "パラメーター[clipCodecIdentifier]操作メソッド"
    /// <summary>
    /// Length must be exactly 4; null is accepted and replaces the "M2TS" default.
    /// </summary>
    public bool SetClipCodecIdentifier(string clipCodecIdentifier)
    {
      if(clipCodecIdentifier != null){
        if(clipCodecIdentifier.Length != 4){
          return false;
        }
      }
      this.clipCodecIdentifier = clipCodecIdentifier;

      return true;
    }

    public string GetClipCodecIdentifier()
    {
      return clipCodecIdentifier;
    }
    #endregion

    #region "パラメーター[isMultiClipEntries]操作メソッド"
    /// <summary>
    /// Setting false still turns the flag true.
    /// </summary>
    public void SetIsMultiClipEntries(bool isMultiClipEntries)
    {
      this.isMultiClipEntries = isMultiClipEntries;

      isMultiClipEntriesFlg = true;
    }

    public bool GetIsMultiClipEntries()
    {
      return isMultiClipEntries;
    }

    public bool IsisMultiClipEntriesFlg()
    {
      return isMultiClipEntriesFlg;
    }
	#endregion
   
    #region "パラメーター[refToStcId]操作メソッド"
    /// <summary>
    /// Accepts 0 through 0xfe (254); 0xff (255) is the only byte value rejected, and it leaves the
    /// old value and flag in place.
    /// </summary>
    public bool SetRefToStcId(byte refToStcId)
    {
      if(refToStcId > 0xfe){	// 0x00(fe)
        return false;
      }

      this.refToStcId = refToStcId;

      refToStcIdFlg = true;

      return true;
    }

    public byte GetRefToStcId()
    {
      return refToStcId;
    }

    public bool IsRefToStcIdFlg()
    {
      return refToStcIdFlg;
    }
	#endregion
   
    #region "パラメーター[subPlayItemInTime]操作メソッド"
    /// <summary>
    /// In and out times are stored independently; nothing checks that the out time follows the in
    /// time.
    /// </summary>
    public void SetSubPlayItemInTime(ulong subPlayItemInTime)
    {
      this.subPlayItemInTime = subPlayItemInTime;

      subPlayItemInTimeFlg = true;
    }

    public ulong GetSubPlayItemInTime()
    {
      return subPlayItemInTime;
    }

    public bool IsSubPlayItemInTimeFlg()
    {
      return subPlayItemInTimeFlg;
    }
    #endregion

    #region "パラメーター[subPlayItemOutTime]操作メソッド"
    public void SetSubPlayItemOutTime(ulong subPlayItemOutTime)
    {
      this.subPlayItemOutTime = subPlayItemOutTime;

      subPlayItemOutTimeFlg = true;
    }

    public ulong GetSubPlayItemOutTime()
    {
      return subPlayItemOutTime;
    }

    public bool IsSubPlayItemOutTimeFlg()
    {
      return subPlayItemOutTimeFlg;
    }
    #endregion

    #region "パラメーター[syncPlayItemId]操作メソッド"
    /// <summary>
    /// Same range as PlMark.SetRfToPlayItemId: 0 through 0x3e6 (998), anything higher returns false
    /// and changes nothing.
    /// </summary>
    public bool SetSyncPlayItemId(ushort syncPlayItemId)
    {
      if(syncPlayItemId > 0x3e6){	// 0x00(3e6)
        return false;
      }

      this.syncPlayItemId = syncPlayItemId;

      syncPlayItemIdFlg = true;

      return true;
    }


    public ushort GetSyncPlayItemId()
    {
      return syncPlayItemId;
    }

    public bool IsSyncPlayItemIdFlg()
    {
      return syncPlayItemIdFlg;
    }
    #endregion

    #region "パラメーター[syncStartPtsOfPlayItem]操作メソッド"
    /// <summary>
    /// Any 64-bit value is stored; it is not compared with the in or out times.
    /// </summary>
    public void SetSyncStartPtsOfPlayItem(ulong syncStartPtsOfPlayItem)
    {
      this.syncStartPtsOfPlayItem = syncStartPtsOfPlayItem;

      syncStartPtsOfPlayItemFlg = true;
    }

    public ulong GetSyncStartPtsOfPlayItem()
    {
      return syncStartPtsOfPlayItem;
    }

    public bool IsSyncStartPtsOfPlayItemFlg()
    {
      return syncStartPtsOfPlayItemFlg;
    }
    #endregion

    #region "パラメーター[subClipEntry]操作メソッド"
    /// <summary>
    /// Appends despite its name; returns false once 254 entries exist, leaving the list unchanged.
    /// Null and duplicate entries are accepted.
    /// </summary>
    public bool SetSubClipEntry(SubClipEntry subClipEntry)
    {
      if(254 <= this.subClipEntry.Count){
        return false;
      }

      this.subClipEntry.Add(subClipEntry);

      return true;
    }

    /// <summary>
    /// Returns the live list, so additions made through it skip the 254-entry cap.
    /// </summary>
    public System.Collections.ArrayList GetSubClipEntry()
    {
      return subClipEntry;
    }
    #endregion
    /// <summary>
    /// Computed from the list each call: no sub clip entries gives 1, three give 4, and at the 254
    /// cap it gives 255, which still fits in a byte.
    /// </summary>
    public byte GetNumberOfClipEntries()
    {
      return (byte)(subClipEntry.Count + 1); // ⇒ 「+ 1」はMainClipのエントリー数を考慮した値
    }

    #region "パラメーター[spConnectionCondtion]操作メソッド"
    public byte GetSpConnectionCondtion()
    {
      return this.m_spConnectionCondtion;
    }
    /// <summary>
    /// Any byte is accepted and the flag turns true; there is no range check.
    /// </summary>
    public void SetSpConnectionCondtion(byte spConnectionCondtion)
    {
      this.m_spConnectionCondtion = spConnectionCondtion;
      this.m_spConnectionCondtionFlg = true;
    }
    public bool IsSpConnectionCondtionFlg()
    {
      return this.m_spConnectionCondtionFlg;
    }
    #endregion
  }

  /// <summary>
  /// Sub clip record with the same clip name, codec and STC reference rules as SubPlayItem; only
  /// the STC reference has a flag.
  /// </summary>
  public class SubClipEntry
  {
    protected string      clipInformationFileName;                         // ClipInformationFileName 
    protected string      clipCodecIdentifier;                             // ClipCodecIdentifier
    protected byte        refToStcId;                                      // ref_to_STC_id 	        
    protected bool	      refToStcIdFlg;

    /// <summary>
    /// The codec starts as "M2TS" and the name starts null; the STC reference stays 0 and unflagged
    /// until set.
    /// </summary>
    public SubClipEntry()
    {
      clipInformationFileName = null;                                   // ClipInformationFileName 
      clipCodecIdentifier = "M2TS";
      refToStcIdFlg = false;                                            // ref_to_STC_id 	        
    }

    #region "パラメーター[clipInformationFileName]操作メソッド"
    /// <summary>
    /// Five characters or null, exactly as in SubPlayItem; any other length returns false and keeps
    /// the old name.
    /// </summary>
    public bool SetClipInformationFileName(string clipInformationFileName)
    {
      if(clipInformationFileName != null){
        if(clipInformationFileName.Length != 5){
          return false;
        }
      }

      this.clipInformationFileName = clipInformationFileName;

      return true;
    }

    public string GetClipInformationFileName()
    {
      return clipInformationFileName;
    }
    #endregion

    #region "パラメーター[clipCodecIdentifier]操作メソッド"
    /// <summary>
    /// Four characters or null; null replaces the "M2TS" default.
    /// </summary>
    public bool SetClipCodecIdentifier(string clipCodecIdentifier)
    {
      if(clipCodecIdentifier != null){
        if(clipCodecIdentifier.Length != 4){
          return false;
        }
      }
      this.clipCodecIdentifier = clipCodecIdentifier;

      return true;
    }

    public string GetClipCodecIdentifier()
    {
      return clipCodecIdentifier;
    }
    #endregion
    #region "パラメーター[refToStcId]操作メソッド"
    /// <summary>
    /// Accepts 0 through 0xfe; 0xff returns false and leaves the value and flag as they were.
    /// </summary>
    public bool SetRefToStcId(byte refToStcId)
    {
      if(refToStcId > 0xfe){	// 0x00(fe)
        return false;
      }

      this.refToStcId = refToStcId;

      refToStcIdFlg = true;

      return true;
    }

    public byte GetRefToStcId()
    {
      return refToStcId;
    }

    public bool IsRefToStcIdFlg()
    {
      return refToStcIdFlg;
    }
    #endregion
  }
}
