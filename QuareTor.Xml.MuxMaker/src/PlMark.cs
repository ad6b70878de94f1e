/*
 * Holds one mark record: a mark type, a PlayItem reference, a time stamp, an entry ES PID and a
 * duration, each paired with a flag that only its setter turns true. Only the PlayItem reference
 * is range-checked; the other setters store any value they are given.
 */
namespace QuareTor.Xml.MuxMaker
{
  public class PlMark
  {
    /// <summary>
    /// One-element array created in the constructor; GetMarkType returns this array itself, so
    /// writes through it change the type without setting markTypeFlg.
    /// </summary>
    protected byte[] markType;                                  // mark_type                       
    protected ushort refToPlayItemId;                             // ref_to_PlayItem_id              
    protected ulong markTimeStamp;                              // mark_time_stamp                 
    protected ushort entryEsPid;                                  // entry_ES_PID
    protected ulong duration;                                   // duration
    
    // flag
    protected bool		markTypeFlg;
    protected bool		refToPlayItemIdFlg;
    protected bool		markTimeStampFlg;
    protected bool		entryEsPidFlg;
    protected bool		durationFlg;

    /// <summary>
    /// All five flags start false and the scalar values keep their default 0, so check a flag
    /// before trusting a 0.
    /// </summary>
    public PlMark()
    {
      markType = new byte[1];

      markTypeFlg = false;                                       // mark_type                       
      refToPlayItemIdFlg = false;                                // ref_to_PlayItem_id              
      markTimeStampFlg = false;                                  // mark_time_stamp                 
      entryEsPidFlg = false;                                     // entry_ES_PID
      durationFlg = false;                                        // duration      
    }
	#region "パラメーター[markType]操作メソッド"
    public void SetMarkType(byte markType)
    {
      this.markType[0]= markType;

      markTypeFlg = true;
    }

    public byte[] GetMarkType()
    {
      return markType;
    }

    public bool IsMarkTypeFlg()
    {
      return markTypeFlg;
    }
	#endregion

    #region "パラメーター[refToPlayItemId]操作メソッド"
    /// <summary>
    /// Accepts 0 through 0x3e6 (998); 0x3e7 (999) or above returns false and leaves the previous
    /// value and flag unchanged.
    /// </summary>
    public bool SetRfToPlayItemId(ushort refToPlayItemId)
    {
      if(refToPlayItemId > 0x3e6){	// 0x00(3e6)
        return false;
      }

      this.refToPlayItemId = refToPlayItemId;

      refToPlayItemIdFlg = true;

      return true;
    }

    public ushort GetRefToPlayItemId()
    {
      return refToPlayItemId;
    }

    public bool IsRefToPlayItemIdFlg()
    {
      return refToPlayItemIdFlg;
    }
    #endregion

    #region "パラメーター[markTimeStamp]操作メソッド"
    /// <summary>
    /// Any 64-bit value is stored; nothing checks it against the duration or the referenced
    /// PlayItem.
    /// </summary>
    public void SetMarkTimeStamp(ulong markTimeStamp)
    {
      this.markTimeStamp = markTimeStamp;

      markTimeStampFlg = true;
    }

    public ulong GetMarkTimeStamp()
    {
      return markTimeStamp;
    }

    public bool IsMarkTimeStampFlg()
    {
      return markTimeStampFlg;
    }
    #endregion

    #region "パラメーター[entryEsPid]操作メソッド"
    public void SetEntryEsPid(ushort entryEsPid)
    {
      this.entryEsPid = entryEsPid;

      entryEsPidFlg = true;
    }

    public ushort GetEntryEsPid()
    {
      return entryEsPid;
    }

    public bool IsEntryEsPidFlg()
    {
      return entryEsPidFlg;
    }
    #endregion

    #region "パラメーター[duration]操作メソッド"
    /// <summary>
    /// Stored as given, with no link to markTimeStamp.
    /// </summary>
    public void SetDuration(ulong duration)
    {
      this.duration = duration;

      durationFlg = true;
    }

    public ulong GetDuration()
    {
      return duration;
    }

    public bool IsDurationFlg()
    {
      return durationFlg;
    }
    #endregion
  }
}
