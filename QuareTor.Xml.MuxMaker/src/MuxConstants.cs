/*
 * Defines in-memory records for stream entries: a secondary video stream, audio and secondary
 * audio streams, PgTextStStream and IgStream. Each record stores scalar values through Set methods
 * and reads them back through Get methods; most scalars carry a companion flag that only its
 * setter turns true, so a reader can tell an unset value from a zero. Some setters check input and
 * return false on rejection, leaving the stored value and flag unchanged: 4-bit values above 15,
 * language codes whose length is not 3, and ID lists that already hold 32 entries. The stream
 * coding type is held in a one-element byte array that its getter hands out directly.
 */
using System;
using System.Linq;

namespace QuareTor.Xml.MuxMaker
{
  /// <summary>
  /// セカンダリ・ビデオストリーム
  /// </summary>
  public class SecondaryVideoStream : VideoStream
  {
    ///*** [s]セカンダリ・ビデオストリームパラメーター ***///
    // 0x00-0x07  :SecondaryAudioStream
    protected System.Collections.ArrayList m_secondaryAudioIdRefEntries;

    // 0x08-0x0F  :pip_pg_textST_invalid
    protected string m_isPipPGTextSTInvalid;

    // 0x10-0x17  :pip_pg_textST_id_ref
    protected System.Collections.ArrayList	m_pipPGTextSTIdRefList;

    ///*** [e]セカンダリ・ビデオストリームパラメーター ***///

    public SecondaryVideoStream()
    {
      // Both lists start empty; the add methods below cap each list at 32 entries.
      m_secondaryAudioIdRefEntries = new System.Collections.ArrayList();          // SecondaryAudioStreamId配列
      m_pipPGTextSTIdRefList = new System.Collections.ArrayList();                // pip_pg_textST_id_ref配列

      // Null means the value was never set; this value has no separate flag, so callers test the
      // string for null instead.
      m_isPipPGTextSTInvalid = null;							// pip_pg_textST_invalid
    }

    #region "パラメーター[m_secondaryAudioIdRefEntries]操作メソッド"

    /// <summary>
    /// Returns false without adding once 32 entries exist; the 33rd call is rejected and the list
    /// keeps its first 32 values in order. Duplicate IDs are not checked.
    /// </summary>
    public bool AddSecondaryAudioIdRefEntry(byte secondaryAudioIdRef)
    {
      if(32 <= m_secondaryAudioIdRefEntries.Count){
        return false;
      }

      // The byte is boxed into the untyped ArrayList, so readers of GetSecondaryAudioIdRefEntries
      // must cast each item back to byte.
      m_secondaryAudioIdRefEntries.Add(secondaryAudioIdRef);
      return true;
    }

    public System.Collections.ArrayList	GetSecondaryAudioIdRefEntries()
    {
      return m_secondaryAudioIdRefEntries;
    }

    #endregion

    #region "パラメーター[pip_pg_textST_invalid]操作メソッド"

    /// <summary>
    /// Stores the bytes as a Base64 string, so the getter returns text rather than the array; new
    /// byte[]{0x01} is stored as "AQ==". A null array makes Convert.ToBase64String throw
    /// ArgumentNullException before anything is stored.
    /// </summary>
    public void SetIsPipPGTextSTInvalid(byte[] isPipPGTextSTInvalid)
    {
      m_isPipPGTextSTInvalid = Convert.ToBase64String(isPipPGTextSTInvalid);
    }

    /// <summary>
    /// Returns the Base64 text, or null if the setter was never called; the caller must decode it
    /// to get bytes back.
    /// </summary>
    public string GetIsPipPGTextSTInvalid()
    {
      return m_isPipPGTextSTInvalid;
    }
    #endregion

    #region "パラメーター[m_pipPGTextSTIdRefList]操作メソッド"
    /// <summary>
    /// Same rule as AddSecondaryAudioIdRefEntry: false and no change once 32 entries exist, with
    /// duplicates allowed.
    /// </summary>
    public bool AddPipPGTextSTIdRefList(byte pipPGTextSTIdRefList)
    {
      if(32 <= m_pipPGTextSTIdRefList.Count){
        return false;
      }

      m_pipPGTextSTIdRefList.Add(pipPGTextSTIdRefList);
      return true;
    }

    /// <summary>
    /// Returns the live list, so items added through it skip the 32-entry cap.
    /// </summary>
    public System.Collections.ArrayList	GetPipPGTextSTIdRefList()
    {
      return m_pipPGTextSTIdRefList;
    }
    #endregion
  }

  /// <summary>
  /// オーディオストリーム
  /// </summary>
  public class AudioStream
  {
    /// <summary>
    /// The fields below hold one audio stream entry; references to the main clip and to a sub clip
    /// are stored independently, so setting one never clears the other.
    /// </summary>
    protected byte		 streamEntryType;                        // type
    protected ushort refToStreamPidOfMainClip;       // ref_to_stream_PID_of_main_Clip
    protected byte		 refToSubPathId;                      
    protected byte		 refToSubClipEntryId;
    protected ushort refToStreamPidOfSubClip;
    /// <summary>
    /// One-element array created in the constructor; SetStreamCodingType writes element 0 and
    /// GetStreamCodingType returns this array itself.
    /// </summary>
    protected byte[] streamCodingType;                       
    protected byte		 audioPresentationType;                     
    /// <summary>
    /// Three-character code or null; null means unset, since this value has no flag.
    /// </summary>
    protected string audioLanguageCode;                      // audio_language_code
    protected byte		 samplingFrequency;
    /// <summary>
    /// Private unlike the other flags, so a subclass such as SecondaryAudioStream can only read it
    /// through IsSamplingFrequencyFlg.
    /// </summary>
    private bool		samplingFrequencyFlg;

    // flag
    protected bool		typeFlg;
    /// <summary>
    /// Each flag below is turned true only by the setter of its matching value above, and stays
    /// true once set.
    /// </summary>
    protected bool		refToStreamPidOfMainClipFlg;
    protected bool		refToSubPathIdFlg;
    protected bool		refToSubClipEntryIdFlg;
    protected bool		refToStreamPidOfSubClipFlg;
    protected bool		streamCodingTypeFlg;
    protected bool		audioPresentationTypeFlg;
    
    /// <summary>
    /// Allocating the one-byte array here is what lets SetStreamCodingType write index 0 without a
    /// null check; the element is 0 until set.
    /// </summary>
    public AudioStream()
    {
      streamCodingType = new byte[1];
      
      audioLanguageCode = null;
      
      // flag
      typeFlg = false;
      refToStreamPidOfMainClipFlg = false;
      refToSubPathIdFlg = false;
      refToSubClipEntryIdFlg = false;
      refToStreamPidOfSubClipFlg = false;
      streamCodingTypeFlg = false;
      audioPresentationTypeFlg = false;
      samplingFrequencyFlg = false;
    }
    #region "パラメーター[type]操作メソッド"
    /// <summary>
    /// Any byte is stored as the entry type; there is no check against known type values.
    /// </summary>
    public void SetStreamEntryType(byte streamEntryType)
    {
      this.streamEntryType = streamEntryType;

      typeFlg = true;
    }

    public byte GetStreamEntryType()
    {
      return streamEntryType;
    }

    public bool IsTypeFlg()
    {
      return typeFlg;
    }

    #endregion

    #region "パラメーター[ref_to_stream_PID_of_main_Clip]操作メソッド"
    /// <summary>
    /// Stores the PID with no range check and marks it as set.
    /// </summary>
    public void SetRfToStreamPidOfMainClip(ushort refToStreamPidOfMainClip)
    {
      this.refToStreamPidOfMainClip = refToStreamPidOfMainClip;

      refToStreamPidOfMainClipFlg = true;
    }

    public ushort GetRefToStreamPidOfMainClip()
    {
      return refToStreamPidOfMainClip;
    }

    public bool IsRefToStreamPidOfMainClipFlg()
    {
      return refToStreamPidOfMainClipFlg;
    }
	#endregion

	#region "パラメーター[ref_to_subpath_id]操作メソッド"
	/// <summary>
	/// Any byte is accepted and marked as set.
	/// </summary>
	public void SetRefToSubPathId(byte refToSubPathId)
	{
	  this.refToSubPathId = refToSubPathId;

	  refToSubPathIdFlg = true;
	}

	public byte GetRefToSubPathId()
	{
	  return refToSubPathId;
	}

	public bool IsRefToSubPathIdFlg()
	{
	  return refToSubPathIdFlg;
	}
	#endregion

	#region "パラメーター[ref_to_subclip_entry_id]操作メソッド"
	/// <summary>
	/// Any byte is accepted; nothing here checks that it refers to an existing sub clip entry.
	/// </summary>
	public void SetRefToSubClipEntryId(byte refToSubClipEntryId)
	{
	  this.refToSubClipEntryId = refToSubClipEntryId;

	  refToSubClipEntryIdFlg = true;
	}

	public byte GetRefToSubClipEntryId()
	{
	  return refToSubClipEntryId;
	}

	public bool IsRefToSubClipEntryIdFlg()
	{
	  return refToSubClipEntryIdFlg;
	}
	#endregion

	#region "パラメーター[ref_to_subclip_stream_pid]操作メソッド"
	/// <summary>
	/// Stores any ushort and marks it as set, independent of the main-clip PID.
	/// </summary>
	public void SetRefToStreamPidOfSubClip(ushort refToStreamPidOfSubClip)
	{
	  this.refToStreamPidOfSubClip = refToStreamPidOfSubClip;

	  refToStreamPidOfSubClipFlg = true;
	}

	public ushort GetRefToStreamPidOfSubClip()
	{
	  return refToStreamPidOfSubClip;
	}

	public bool IsRefToStreamPidOfSubClipFlg()
	{
	  return refToStreamPidOfSubClipFlg;
	}
	#endregion

    #region "パラメーター[streamCodingType]操作メソッド"
    /// <summary>
    /// Overwrites element 0 of the shared array, so any byte[] earlier obtained from
    /// GetStreamCodingType shows the new value too.
    /// </summary>
    public void SetStreamCodingType(byte streamCodingType)
    {
      this.streamCodingType[0] = streamCodingType; 

      streamCodingTypeFlg = true;
    }

    /// <summary>
    /// Returns the stored array itself; writing to it changes this stream's coding type without
    /// setting the flag.
    /// </summary>
    public byte[] GetStreamCodingType()
    {
      return streamCodingType ;
    }

    public bool IsStreamCodingTypeFlg()
    {
      return streamCodingTypeFlg;
    }
    #endregion

    #region "パラメーター[audioPresentationType]操作メソッド"
    /// <summary>
    /// Accepts 0 through 15 only; 15 is stored and returns true, while 16 returns false and leaves
    /// the previous value and flag unchanged.
    /// </summary>
    public bool SetAudioPresentationType(byte audioPresentationType)
    {
	  if(audioPresentationType > 15) { // 4bit長(0x0<=用途<=0xF)
        return false;
      }

      this.audioPresentationType = audioPresentationType;

      audioPresentationTypeFlg = true;

      return true;
    }

    public byte GetAudioPresentationType()
    {
      return audioPresentationType;
    }

    public bool IsAudioPresentationTypeFlg()
    {
      return audioPresentationTypeFlg;
    }
    #endregion

    #region "パラメーター[audio_language_code]操作メソッド"
    /// <summary>
    /// Accepts null, which clears the code, or a string of exactly three characters; only the
    /// length is checked, so "en" returns false and keeps the old code.
    /// </summary>
    public bool SetAudioLanguageCode(string audioLanguageCode)
    {
      if(audioLanguageCode != null){
        if(audioLanguageCode.Length != 3){
          return false;
        }
      }

      this.audioLanguageCode = audioLanguageCode;

      return true;
    }

    public string GetAudioLanguageCode()
    {
      return audioLanguageCode;
    }
    #endregion

    #region "パラメーター[samplingFrequency]操作メソッド"
    /// <summary>
    /// Returns 0 when SetSamplingFrequency was never called or rejected every value;
    /// IsSamplingFrequencyFlg tells the two apart.
    /// </summary>
    public byte GetSamplingFrequency()
    {
      return samplingFrequency;
    }

    /// <summary>
    /// Same 4-bit rule as SetAudioPresentationType: 16 or above returns false with nothing stored
    /// and the flag untouched.
    /// </summary>
    public bool SetSamplingFrequency(byte samplingFrequency)
    {
      if(samplingFrequency > 15) { // 4bit長(0x0<=値<=0xF)
        return false;
      }

      this.samplingFrequency = samplingFrequency;

      samplingFrequencyFlg = true;

      return true;
    }

    public bool IsSamplingFrequencyFlg()
    {
      return samplingFrequencyFlg;
    }
    #endregion
  }

  /// <summary>
  /// セカンダリ・オーディオストリーム
  /// </summary>
  public class SecondaryAudioStream : AudioStream
  {
    /// <summary>
    /// Ordered list of boxed byte references, capped at 32 by AddPrimaryAudioRefEntry.
    /// </summary>
    protected System.Collections.ArrayList m_primaryAudioRefEntries;

    /// <summary>
    /// The base constructor runs first, so all AudioStream flags start false and the coding-type
    /// array exists before this list is created.
    /// </summary>
    public SecondaryAudioStream()
    {
      m_primaryAudioRefEntries = new System.Collections.ArrayList();          
    }

    #region "パラメーター[primary_audio_ref]操作メソッド"
    /// <summary>
    /// Returns false once the list holds 32 entries and leaves it unchanged; duplicate references
    /// are accepted.
    /// </summary>
    public bool AddPrimaryAudioRefEntry(byte primaryAudioNumberRef)
    {
      if(32 <= m_primaryAudioRefEntries.Count){
        return false;
      }

      m_primaryAudioRefEntries.Add(primaryAudioNumberRef);
      return true;
    }

    public System.Collections.ArrayList	GetPrimaryAudioRefEntries()
    {
      return m_primaryAudioRefEntries;
    }
    #endregion
  }

  /// <summary>
  /// Stream record with the same reference and coding-type members as AudioStream but no shared
  /// base class, so changes to one are not picked up by the other; it adds a PG language code, a
  /// textST language code and a character code.
  /// </summary>
  public class PgTextStStream
  {
    protected byte streamEntryType;
    protected ushort refToStreamPidOfMainClip;
    protected byte refToSubPathId;
    protected byte refToSubClipEntryId;
    protected ushort refToStreamPidOfSubClip;
    protected byte[] streamCodingType;
    /// <summary>
    /// pgLnguageCode and textStLanguageCode have no flags; null means the code was never set or was
    /// cleared.
    /// </summary>
    protected string pgLnguageCode;
    protected byte characterCode;
    protected string textStLanguageCode;

    // flag
    protected bool typeFlg;
    protected bool refToStreamPidOfMainClipFlg;
    protected bool refToSubPathIdFlg;
    protected bool refToSubClipEntryIdFlg;
    protected bool refToStreamPidOfSubClipFlg;
    protected bool streamCodingTypeFlg;
    protected bool characterCodeFlg;
    
    /// <summary>
    /// Both language codes start null and the coding-type array is allocated so SetStreamCodingType
    /// can write its first element.
    /// </summary>
    public PgTextStStream()
    {
      streamCodingType = new byte[1];      
      pgLnguageCode = null;
      textStLanguageCode = null;
      
      // flag
      typeFlg = false;
      refToStreamPidOfMainClipFlg = false;
      refToSubPathIdFlg = false;
      refToSubClipEntryIdFlg = false;
      refToStreamPidOfSubClipFlg = false;
      streamCodingTypeFlg = false;
      characterCodeFlg = false;
    }
    #region "パラメーター[streamEntryType]操作メソッド"
    public void SetStreamEntryType(byte streamEntryType)
    {
      this.streamEntryType = streamEntryType;

      typeFlg = true;
    }

    public byte GetStreamEntryType()
    {
      return streamEntryType;
    }

    public bool IsTypeFlg()
    {
      return typeFlg;
    }

    #endregion

    #region "パラメーター[ref_to_stream_PID_of_main_Clip]操作メソッド"
    public void SetRfToStreamPidOfMainClip(ushort refToStreamPidOfMainClip)
    {
      this.refToStreamPidOfMainClip = refToStreamPidOfMainClip;

      refToStreamPidOfMainClipFlg = true;
    }

    public ushort GetRefToStreamPidOfMainClip()
    {
      return refToStreamPidOfMainClip;
    }

    public bool IsRefToStreamPidOfMainClipFlg()
    {
      return refToStreamPidOfMainClipFlg;
    }
	#endregion

	#region "パラメーター[ref_to_subpath_id]操作メソッド"
	public void SetRefToSubPathId(byte refToSubPathId)
	{
	  this.refToSubPathId = refToSubPathId;

	  refToSubPathIdFlg = true;
	}

	public byte GetRefToSubPathId()
	{
	  return refToSubPathId;
	}

	public bool IsRefToSubPathIdFlg()
	{
	  return refToSubPathIdFlg;
	}
	#endregion

	#region "パラメーター[ref_to_subclip_entry_id]操作メソッド"
	public void SetRefToSubClipEntryId(byte refToSubClipEntryId)
	{
	  this.refToSubClipEntryId = refToSubClipEntryId;

	  refToSubClipEntryIdFlg = true;
	}

	public byte GetRefToSubClipEntryId()
	{
	  return refToSubClipEntryId;
	}

	public bool IsRefToSubClipEntryIdFlg()
	{
	  return refToSubClipEntryIdFlg;
	}
	#endregion

	#region "パラメーター[ref_to_subclip_stream_pid]操作メソッド"
	public void SetRefToStreamPidOfSubClip(ushort refToStreamPidOfSubClip)
	{
	  this.refToStreamPidOfSubClip = refToStreamPidOfSubClip;

	  refToStreamPidOfSubClipFlg = true;
	}

	public ushort GetRefToStreamPidOfSubClip()
	{
	  return refToStreamPidOfSubClip;
	}

	public bool IsRefToStreamPidOfSubClipFlg()
	{
	  return refToStreamPidOfSubClipFlg;
	}
	#endregion

    #region "パラメーター[streamCodingType]操作メソッド"
    public void SetStreamCodingType(byte streamCodingType)
    {
      // Writes element 0 of the shared one-byte array, as in AudioStream.
      this.streamCodingType[0] = streamCodingType; 

      streamCodingTypeFlg = true;
    }

    public byte[] GetStreamCodingType()
    {
      return streamCodingType ;
    }

    public bool IsStreamCodingTypeFlg()
    {
      return streamCodingTypeFlg;
    }
    #endregion
    #region "パラメーター[pgLnguageCode]操作メソッド"
    /// <summary>
    /// Null or exactly three characters; any other length returns false and leaves the stored code
    /// unchanged.
    /// </summary>
    public bool SetPgLnguageCode(string pgLnguageCode)
    {
      if(pgLnguageCode != null){
        if(pgLnguageCode.Length != 3){
          return false;
        }
      }

      this.pgLnguageCode = pgLnguageCode;

      return true;
    }

    public string GetPgLnguageCode()
    {
      return pgLnguageCode;
    }
    #endregion
    #region "パラメーター[characterCode]操作メソッド"
    /// <summary>
    /// Any byte is accepted and the flag turns true; there is no check against known character code
    /// values.
    /// </summary>
    public void SetCharacterCode(byte characterCode)
    {
      this.characterCode = characterCode;

      characterCodeFlg = true;
    }

    public byte GetCharacterCode()
    {
      return characterCode;
    }

    public bool IsCharacterCodeFlg()
    {
      return characterCodeFlg;
    }
    #endregion
    #region "パラメーター[textStLanguageCode]操作メソッド"
    /// <summary>
    /// Same length rule as SetPgLnguageCode; null is accepted and clears the stored code.
    /// </summary>
    public bool SetTextStLanguageCode(string textStLanguageCode)
    {
      if(textStLanguageCode != null){
        if(textStLanguageCode.Length != 3){
          return false;
        }
      }

      this.textStLanguageCode = textStLanguageCode;

      return true;
    }

    public string GetTextStLanguageCode()
    {
      return textStLanguageCode;
    }
    #endregion
  }
  /// <summary>
  /// Stream record repeating the reference and coding-type members of AudioStream, plus one
  /// language code that has no flag.
  /// </summary>
  public class IgStream
  {
	protected byte		 streamEntryType;
	protected ushort refToStreamPidOfMainClip;
	protected byte		 refToSubPathId;
	protected byte		 refToSubClipEntryId;
	protected ushort refToStreamPidOfSubClip;
	protected byte[] streamCodingType;
    protected string igLanguageCode;
    
    // flag
    protected bool		typeFlg;
    protected bool		refToStreamPidOfMainClipFlg;
    protected bool		refToSubPathIdFlg;
    protected bool		refToSubClipEntryIdFlg;
    protected bool		refToStreamPidOfSubClipFlg;
    protected bool		streamCodingTypeFlg;
    
    /// <summary>
    /// The coding-type array is allocated and the language code starts null; all six flags start
    /// false.
    /// </summary>
    public IgStream()
    {
      streamCodingType = new byte[1];      
      igLanguageCode = null;

      // flag
      typeFlg = false;
      refToStreamPidOfMainClipFlg = false;
      refToSubPathIdFlg = false;
      refToSubClipEntryIdFlg = false;
      refToStreamPidOfSubClipFlg = false;
      streamCodingTypeFlg = false;
    }
    #region "パラメーター[type]操作メソッド"
    public void SetStreamEntryType(byte streamEntryType)
    {
      this.streamEntryType = streamEntryType;

      typeFlg = true;
    }

    public byte GetStreamEntryType()
    {
      return streamEntryType;
    }

    public bool IsTypeFlg()
    {
      return typeFlg;
    }

    #endregion

    #region "パラメーター[ref_to_stream_PID_of_main_Clip]操作メソッド"
    public void SetRfToStreamPidOfMainClip(ushort refToStreamPidOfMainClip)
    {
      this.refToStreamPidOfMainClip = refToStreamPidOfMainClip;

      refToStreamPidOfMainClipFlg = true;
    }

    public ushort GetRefToStreamPidOfMainClip()
    {
      return refToStreamPidOfMainClip;
    }

    public bool IsRefToStreamPidOfMainClipFlg()
    {
      return refToStreamPidOfMainClipFlg;
    }
	#endregion

	#region "パラメーター[ref_to_subpath_id]操作メソッド"
	public void SetRefToSubPathId(byte refToSubPathId)
	{
	  this.refToSubPathId = refToSubPathId;

	  refToSubPathIdFlg = true;
	}

	public byte GetRefToSubPathId()
	{
	  return refToSubPathId;
	}

	public bool IsRefToSubPathIdFlg()
	{
	  return refToSubPathIdFlg;
	}
	#endregion

	#region "パラメーター[ref_to_subclip_entry_id]操作メソッド"
	public void SetRefToSubClipEntryId(byte refToSubClipEntryId)
	{
	  this.refToSubClipEntryId = refToSubClipEntryId;

	  refToSubClipEntryIdFlg = true;
	}

	public byte GetRefToSubClipEntryId()
	{
	  return refToSubClipEntryId;
	}

	public bool IsRefToSubClipEntryIdFlg()
	{
	  return refToSubClipEntryIdFlg;
	}
	#endregion

	#region "パラメーター[ref_to_subclip_stream_pid]操作メソッド"
	public void SetRefToStreamPidOfSubClip(ushort refToStreamPidOfSubClip)
	{
	  this.refToStreamPidOfSubClip = refToStreamPidOfSubClip;

	  refToStreamPidOfSubClipFlg = true;
	}

	public ushort GetRefToStreamPidOfSubClip()
	{
	  return refToStreamPidOfSubClip;
	}

	public bool IsRefToStreamPidOfSubClipFlg()
	{
	  return refToStreamPidOfSubClipFlg;
	}
	#endregion

    #region "パラメーター[streamCodingType]操作メソッド"
    public void SetStreamCodingType(byte streamCodingType)
    {
      // Writes element 0 of the one-byte array that GetStreamCodingType returns directly.
      this.streamCodingType[0] = streamCodingType; 

      streamCodingTypeFlg = true;
    }

    public byte[] GetStreamCodingType()
    {
      return streamCodingType ;
    }

    public bool IsStreamCodingTypeFlg()
    {
      return streamCodingTypeFlg;
    }
    #endregion

    #region "パラメーター[igLanguageCode]操作メソッド"
    /// <summary>
    /// Null or exactly three characters; any other length returns false and keeps the previous
    /// code.
    /// </summary>
    public bool SetIgLanguageCode(string igLanguageCode)
    {
      if(igLanguageCode != null){
        if(igLanguageCode.Length != 3){
          return false;
        }
      }

      this.igLanguageCode = igLanguageCode;

      return true;
    }

    public string GetIgLanguageCode()
    {
      return igLanguageCode;
    }
    #endregion
  }
}
