/*
 * Holds a tree of metadata values in memory. A DataBlock keeps a length and two ordered lists, one
 * of MetaDataBlockHeader objects and one of MetaDataBlock objects, and each MetaDataBlock keeps
 * its own ordered list of PipMetadataEntries. Callers fill values with the Set and Add methods and
 * read them back with the Get methods; nothing here encodes the values, checks their ranges or
 * links the two lists of a DataBlock to each other. Each scalar value has a companion flag that
 * starts false and that only its setter turns true, so a reader can tell a value that was never
 * set from one set to zero or false.
 */
namespace QuareTor.Xml.MuxMaker
{
  /// <summary>
  /// データブロック
  /// </summary>
  public class DataBlock
  {
    /// <summary>
    /// Stored exactly as passed to SetLength and never computed from the contents of the two lists
    /// below.
    /// </summary>
    protected uint m_length;                            // length
    /// <summary>
    /// Ordered list of MetaDataBlockHeader objects in the order they were added; it starts empty
    /// and has no size limit in this class.
    /// </summary>
    protected System.Collections.ArrayList	m_metadataBlockHeaderEntriesList;             // metadata_block_header
    /// <summary>
    /// Ordered list of MetaDataBlock objects, filled separately from the header list; this class
    /// does not check that the two lists have matching counts.
    /// </summary>
    protected System.Collections.ArrayList	m_metadataBlockEntriesList;                   // metadata_block

    /// <summary>
    /// Only SetLength turns this true. While it is false, GetLength returns the default 0, so check
    /// this flag to tell an unset length from a real length of 0.
    /// </summary>
    protected bool        m_lengthFlg;

    /// <summary>
    /// Both lists are created here so that the Add and Get methods never see null; a new block has
    /// two empty lists and an unset length.
    /// </summary>
    public DataBlock()
    {
      m_metadataBlockHeaderEntriesList = new System.Collections.ArrayList();          
      m_metadataBlockEntriesList = new System.Collections.ArrayList();          

      m_lengthFlg = false;                                           // length
    }
    #region "パラメーター[length]操作メソッド"
    /// <summary>
    /// A second call replaces the stored length; the flag stays true, and this class has no method
    /// that turns it back to false.
    /// </summary>
    public void SetLength(uint length)
    {
      m_length = length;

      m_lengthFlg = true;
    }

    /// <summary>
    /// Returns 0 when SetLength was never called, which looks the same as a length set to 0;
    /// IsLengthFlg tells the two apart.
    /// </summary>
    public uint GetLength()
    {
      return m_length;
    }

    public bool IsLengthFlg()
    {
      return m_lengthFlg;
    }
    #endregion
    #region "パラメーター[metadata_block_header]操作メソッド"
    /// <summary>
    /// Appends to the end of the header list with no null or duplicate check, so adding the same
    /// object twice makes it appear twice.
    /// </summary>
    public void AddMetadataBlockHeaderEntriesList(MetaDataBlockHeader metaDataBlockHeader)
    {
      m_metadataBlockHeaderEntriesList.Add(metaDataBlockHeader);
    }

    /// <summary>
    /// Returns the live list rather than a copy, so items added or removed through it change this
    /// block directly, bypassing the typed Add method.
    /// </summary>
    public System.Collections.ArrayList GetMetadataBlockHeaderEntriesList()
    {
      return m_metadataBlockHeaderEntriesList;
    }
    #endregion
    #region "パラメーター[metadata_block]操作メソッド"
    /// <summary>
    /// Appends in call order; like the header list it accepts null and duplicate objects.
    /// </summary>
    public void AddMetadataBlockEntriesList(MetaDataBlock metaDataBlock)
    {
      m_metadataBlockEntriesList.Add(metaDataBlock);
    }

    /// <summary>
    /// Also returns the live list; since ArrayList is untyped, readers must cast each item back to
    /// MetaDataBlock.
    /// </summary>
    public System.Collections.ArrayList GetMetadataBlockEntriesList()
    {
      return m_metadataBlockEntriesList;
    }
    #endregion
  }

  /// <summary>
  /// メタデータブロックヘッダ
  /// </summary>
  public class MetaDataBlockHeader
  {
    protected ushort    m_refToPlayItemId;              // ref_to_PlayItem_id                              
    protected byte      m_refToSecondartVideoStreamId;  // ref_to_secondary_video_stream_id 
    protected byte      m_pipTimelineType;              // pip_timeline_type                               
    protected bool      m_isLumaKey;                    // is_luma_key                                     
    protected bool      m_displayFlag;                  // display_flag
    protected byte      m_upperLimitLumaKey;            // upper_limit_luma_key                                       
    /// <summary>
    /// Each flag below pairs with the value of the same name above and is turned true only by that
    /// value's setter.
    /// </summary>
    protected bool      m_refToPlayItemIdFlg;
    protected bool      m_refToSecondartVideoStreamIdFlg;
    protected bool      m_pipTimelineTypeFlg;
    protected bool      m_isLumaKeyFlg;
    protected bool      m_displayFlagFlg;
    protected bool      m_upperLimitLumaKeyFlg;

    /// <summary>
    /// is_luma_key and display_flag are set to false explicitly; the other values keep the language
    /// default of 0 until their setters run, and all six flags start false.
    /// </summary>
    public MetaDataBlockHeader()
    {
      m_isLumaKey = false;                              // is_luma_key                                     
      m_displayFlag = false;                            // display_flag
		 
      m_refToPlayItemIdFlg = false;                         
      m_refToSecondartVideoStreamIdFlg = false;          
      m_pipTimelineTypeFlg = false;                      
      m_isLumaKeyFlg = false;                            
      m_displayFlagFlg = false;                          
      m_upperLimitLumaKeyFlg = false;                    
    }

    #region "パラメーター[ref_to_PlayItem_id]操作メソッド"
    /// <summary>
    /// Stores any ushort value with no range check and marks it as set.
    /// </summary>
    public void SetRefToPlayItemId(ushort refToPlayItemId)
    {
      m_refToPlayItemId = refToPlayItemId;
      m_refToPlayItemIdFlg = true;
    }

    public ushort GetRefToPlayItemId()
    {
      return m_refToPlayItemId;
    }

    public bool IsRefToPlayItemIdFlg()
    {
      return m_refToPlayItemIdFlg;
    }
    #endregion

    #region "パラメーター[ref_to_secondary_video_stream_id]操作メソッド"
    /// <summary>
    /// Any byte value is accepted; the flag records that the value was set.
    /// </summary>
    public void SetRefToSecondartVideoStreamId(byte refToSecondartVideoStreamId)
    {
      m_refToSecondartVideoStreamId = refToSecondartVideoStreamId;
      m_refToSecondartVideoStreamIdFlg = true;
    }

    public byte GetRefToSecondartVideoStreamId()
    {
      return m_refToSecondartVideoStreamId;
    }

    public bool IsRefToSecondartVideoStreamIdFlg()
    {
      return m_refToSecondartVideoStreamIdFlg;
    }
    #endregion

    #region "パラメーター[pip_timeline_type]操作メソッド"
    /// <summary>
    /// Any byte value is accepted; there is no check against a list of known timeline types.
    /// </summary>
    public void SetPipTimelineType(byte pipTimelineType)
    {
      m_pipTimelineType = pipTimelineType;
      m_pipTimelineTypeFlg = true;
    }

    public byte GetPipTimelineType()
    {
      return m_pipTimelineType;
    }

    public bool IsPipTimelineTypeFlg()
    {
      return m_pipTimelineTypeFlg;
    }
    #endregion

    #region "パラメーター[is_luma_key]操作メソッド"
    /// <summary>
    /// Calling this with false still sets the flag, so IsIsLumaKeyFlg separates an explicit false
    /// from the constructor default of false.
    /// </summary>
    public void SetIsLumaKey(bool isLumaKey)
    {
      m_isLumaKey = isLumaKey;
      m_isLumaKeyFlg = true;
    }

    public bool GetIsLumaKey()
    {
      return m_isLumaKey;
    }

    public bool IsIsLumaKeyFlg()
    {
      return m_isLumaKeyFlg;
    }
    #endregion

    #region "パラメーター[display_flag]操作メソッド"
    /// <summary>
    /// As with is_luma_key, setting false still marks the value as set.
    /// </summary>
    public void SetDisplayFlag(bool displayFlag)
    {
      m_displayFlag = displayFlag;
      m_displayFlagFlg = true;
    }

    public bool GetDisplayFlag()
    {
      return m_displayFlag;
    }

    public bool IsDisplayFlagFlg()
    {
      return m_displayFlagFlg;
    }
    #endregion

    #region "パラメーター[upper_limit_luma_key]操作メソッド"
    /// <summary>
    /// Any byte from 0 to 255 is stored as given and marked as set.
    /// </summary>
    public void SetUpperLimitLumaKey(byte upperLimitLumaKey)
    {
      m_upperLimitLumaKey = upperLimitLumaKey;
      m_upperLimitLumaKeyFlg = true;
    }

    public byte GetUpperLimitLumaKey()
    {
      return m_upperLimitLumaKey;
    }

    public bool IsUpperLimitLumaKeyFlg()
    {
      return m_upperLimitLumaKeyFlg;
    }
    #endregion
  }

  /// <summary>
  /// メタデータブロック
  /// </summary>
  public class MetaDataBlock
  {
    /// <summary>
    /// Ordered list of PipMetadataEntries for this block, created empty in the constructor so that
    /// the Add and Get methods never see null.
    /// </summary>
    protected System.Collections.ArrayList	m_pipMetadataEntriesList;                   // pip_metadata

    public MetaDataBlock()
    {
      m_pipMetadataEntriesList = new System.Collections.ArrayList();          
    }

    #region "パラメーター[pip_metadata]操作メソッド"
    /// <summary>
    /// Appends in call order with no cap, null check or duplicate check.
    /// </summary>
    public void AddPipMetadataEntriesList(PipMetadataEntries pipMetadataEntries)
    {
      m_pipMetadataEntriesList.Add(pipMetadataEntries);
    }

    /// <summary>
    /// Returns the live list, not a copy; readers must cast each item back to PipMetadataEntries.
    /// </summary>
    public System.Collections.ArrayList GetPipMetadataEntriesList()
    {
      return m_pipMetadataEntriesList;
    }
    #endregion
  }

  /// <summary>
  /// PIPメタデータ
  /// </summary>
  public class PipMetadataEntries
  {
    /// <summary>
    /// Time stamp, two positions and scale, each paired with a flag below; none of the setters
    /// range-checks its argument.
    /// </summary>
    protected uint m_pipMetadataTimeStamp;          // pip_metadata_time_stamp
    protected ushort m_pipHorizontalPosition;       // pip_horizontal_position
    protected ushort m_pipVerticalPosition;         // pip_vertical_position
    protected byte m_pipScale;                      // pip_scale
    protected bool m_pipMetadataTimeStampFlg;
    protected bool m_pipHorizontalPositionFlg;
    protected bool m_pipVerticalPositionFlg;
    protected bool m_pipScaleFlg;

    /// <summary>
    /// All four flags start false; the values stay 0 until their setters run, so 0 alone does not
    /// mean a position or scale was given.
    /// </summary>
    public PipMetadataEntries()
    {
      m_pipMetadataTimeStampFlg = false;
      m_pipHorizontalPositionFlg = false;
      m_pipVerticalPositionFlg = false;
      m_pipScaleFlg = false;
    }

    #region "パラメーター[pip_metadata_time_stamp]操作メソッド"
    public void SetPipMetadataTimeStamp(uint pipMetadataTimeStamp)
    {
      m_pipMetadataTimeStamp = pipMetadataTimeStamp;
      m_pipMetadataTimeStampFlg = true;
    }

    public uint GetPipMetadataTimeStamp()
    {
      return m_pipMetadataTimeStamp;
    }

    /// <summary>
    /// Unlike its sibling checkers this one has no "Flg" suffix, but it returns the time stamp's
    /// flag in the same way.
    /// </summary>
    public bool IsPipMetadataTimeStamp()
    {
      return m_pipMetadataTimeStampFlg;
    }
    #endregion

    #region "パラメーター[pip_horizontal_position]操作メソッド"
    /// <summary>
    /// Any ushort is accepted, so the horizontal and vertical positions are not checked against
    /// each other or against any frame size.
    /// </summary>
    public void SetPipHorizontalPosition(ushort pipHorizontalPosition)
    {
      m_pipHorizontalPosition = pipHorizontalPosition;
      m_pipHorizontalPositionFlg = true;
    }

    public ushort GetPipHorizontalPosition()
    {
      return m_pipHorizontalPosition;
    }

    public bool IsPipHorizontalPositionFlg()
    {
      return m_pipHorizontalPositionFlg;
    }
    #endregion

    #region "パラメーター[pip_vertical_position]操作メソッド"
    public void SetPipVerticalPosition(ushort pipVerticalPosition)
    {
      m_pipVerticalPosition = pipVerticalPosition;
      m_pipVerticalPositionFlg = true;
    }

    public ushort GetPipVerticalPosition()
    {
      return m_pipVerticalPosition;
    }

    public bool IsPipVerticalPositionFlg()
    {
      return m_pipVerticalPositionFlg;
    }
    #endregion

    #region "パラメーター[pip_scale]操作メソッド"
    /// <summary>
    /// Any byte is stored as the scale and marked as set.
    /// </summary>
    public void SetPipScale(byte pipScale)
    {
      m_pipScale = pipScale;
      m_pipScaleFlg = true;
    }

    public byte GetPipScale()
    {
      return m_pipScale;
    }

    public bool IsPipScaleFlg()
    {
      return m_pipScaleFlg;
    }
    #endregion
  }
}
