/*
 * Holds the descriptive header of an imported subtitle set: name, other data, language code, video
 * format and an events summary. Each part is a nested object built with defaults when the
 * description is created. BdnFormat stores only a line count and a time code mode, and derives
 * width, height, video frame rate and frame duration from them; FrameDuration goes through
 * VideoFrameRate. CheckLanguageCode matches a code against values loaded from the resource folder
 * and reports any failure through BdnError. BdnClass.IsStartEffectOK reads the Type stored in the
 * nested BdnEvents here.
 */
namespace QuareTor.Library.BDNImport
{
	using System;
	using QuareTor.Common.Error;
	using QuareTor.Common.Exceptions;
	using QuareTor.Objects.Asset;
	using QuareTor.Resource;
	using QuareTor.Environment;

	/// <summary>
	/// Bdn bdescription
	/// </summary>
	public class BdnDescription
	{
	    public BdnName Name
	    {
		    get { return m_bBdnName; }
		    set { m_bBdnName = value; }
	    }

	    public BdnOtherData OtherData
	    {
		    get { return m_bOtherData; }
		    set { m_bOtherData = value; }
	    }

	    /// <summary>
	    /// Title and Content both start as empty strings, never null.
	    /// </summary>
	    public class BdnName
	    {
		    public string Title
		    {
			    get { return m_sTitle; }
			    set { m_sTitle = value; }
		    }
		
		    public string Content
		    {
			    get { return m_sContent; }
			    set { m_sContent = value; }
		    }
		
		    private string		m_sTitle = "";
		    private string		m_sContent = "";
	    }
	   
    	/// <summary>
    	/// Plain holder for production details; the string fields start empty.
    	/// </summary>
    	public class BdnOtherData
	    {
		    public string FileID
		    {
			    get{ return m_sFileID; }
			    set{ m_sFileID = value; }
		    }

		    public string PurchaseOrder
		    {
			    get{ return m_sPurchaseOrder; }
			    set{ m_sPurchaseOrder = value; }
		    }

		    public string CreatedBy
		    {
			    get{ return m_sCreatedBy; }
			    set{ m_sCreatedBy = value; }
		    }

		    public DateTime	CreatedOn
		    {
			    get{ return m_bCreatedOn; }
			    set{ m_bCreatedOn = value; }
		    }

		    public string CheckedBy
		    {
			    get{ return m_sCheckedBy; }
			    set{ m_sCheckedBy = value; }
		    }

		    public DateTime CheckedOn
		    {
			    get{ return m_bCheckedOn; }
			    set{ m_bCheckedOn = value; }
		    }

		    public string WorkOrder
		    {
			    get{ return m_sWorkOrder; }
			    set{ m_sWorkOrder = value; }
		    }

		    public string Client
		    {
			    get{ return m_sClient; }
			    set{ m_sClient = value; }
		    }

		    private string	m_sFileID = "";
		    private string	m_sPurchaseOrder = "";
		    private string  m_sCreatedBy = "";
		    /// <summary>
		    /// CreatedOn and CheckedOn default to the moment this object is built, so there is no
		    /// separate not-set value to test for.
		    /// </summary>
		    private DateTime m_bCreatedOn = DateTime.Now;
		    private string  m_sCheckedBy = "";
		    private DateTime m_bCheckedOn = DateTime.Now;
		    private string  m_sWorkOrder = "";
		    private string  m_sClient = "";
	    }
	
	    public string LanguageCode
	    {
		    get { return m_sLanguageCode; }
		    // Codes are stored lowercase. Assigning null throws.
		    set { m_sLanguageCode = value.ToLower(); }
	    }
	
	    /// <summary>
	    /// Check the given language code to see if it is one of the defines languages
	    /// In the Mcs language Code files
	    /// </summary>
	    public bool CheckLanguageCode(string langCode)
	    {
			// retVal stays false until a match is found; each failure path reports the error once
			// before returning.
			bool retVal = false;
			if( langCode == null )
			{
				AuthAppResultCode code = AuthAppResultCode.BdnInvalidLangCode;
				BdnError.ErrorOutput(code, "null");
				return false;
			}

		    // Only codes of exactly three characters are looked up. Any other length skips the
		    // search and falls through to the invalid-code report below.
		    if( langCode.Length == 3 )
		    {
                // A new resource object is built on every call, and the loop keeps running after a
                // match.
                LangCodeResource langCodeResource = new LangCodeResource(AppEnv.ResourceFolderPath);
				for( int i=0; i<langCodeResource.LangCodeCollection.Length; i++ )
				{
					string key = langCodeResource.LangCodeCollection[i];
					// The value compared is the string the resource returns for each key, not the
					// key itself. The == test is case-sensitive, so the caller's casing must equal
					// the resource value's casing.
					string value = langCodeResource.GetLangkeyString(key);
					if( langCode == value )
						retVal = true;
				}
		    }
			if( !retVal )
			{
				AuthAppResultCode code = AuthAppResultCode.BdnInvalidLangCode;
				BdnError.ErrorOutput(code, langCode);
			}
		    return retVal;
	    }

	    public BdnFormat Format
	    {
		    get { return m_bFormat; }
		    set { m_bFormat = value; }
	    }

	    public class BdnFormat
	    {
		    /// <summary>
		    /// VideoFormat is the line count: 480, 576, 720 or 1080. Any other value gives a width
		    /// of 0.
		    /// </summary>
		    public int VideoFormat
		    {
			    get { return m_nVideoFormat; }
			    set { m_nVideoFormat = value; }
		    }
		
		    public int VideoWidth
		    {
			    get
			    {
				    int width = 0;
				    // 480 and 576 both give 720; 720 gives 1280; 1080 gives 1920.
				    if( m_nVideoFormat == 480 )
					    width = 720;
				    else if( m_nVideoFormat == 576 )
					    width = 720;
				    else if( m_nVideoFormat == 720 )
					    width = 1280;
				    else if( m_nVideoFormat == 1080 )
					    width = 1920;				
				
				    return width;
			    }
		    }
		
		    public int VideoHeight
		    {
			    // The height is the format value itself; for example, 1080 gives 1080.
			    get{ return m_nVideoFormat; }
		    }
		
		    public bool Interlace
		    {
			    get { return m_bInterlace; }
			    set { m_bInterlace = value; }
		    }
		
		    public TCFrameMode FrameRate
		    {
			    get { return m_eFrameRate; }
			    set { m_eFrameRate = value; }
		    }
		
		    /// <summary>
		    /// Time code modes map to video frame rates. A mode not listed here gives
		    /// VFRATE_UNDEFINED, which makes FrameDuration 0.
		    /// </summary>
		    public VideoFrameRate VideoFrameRate
		    {
			    get
			    {
				    VideoFrameRate frame = VideoFrameRate.Rate_Unknown;
				    // Nominal and actual variants of a rate map to the same video frame rate. For
				    // 29.97 and 59.94, the drop-frame mode maps there too.
				    if( m_eFrameRate == TCFrameMode.TC_Rate_23_976 || m_eFrameRate == TCFrameMode.TC_Rate_23_976_Actual )
				    {
					    frame = VideoFrameRate.Rate_23_97;
				    }
				    else if( m_eFrameRate == TCFrameMode.TC_Rate_24 )
				    {
					    frame = VideoFrameRate.Rate_24_00;
				    }
				    else if( m_eFrameRate == TCFrameMode.TC_Rate_25 )
				    {
					    frame = VideoFrameRate.Rate_25_00;
				    }
				    else if( m_eFrameRate == TCFrameMode.TC_Rate_29_97 || m_eFrameRate == TCFrameMode.TC_Rate_29_97DF || m_eFrameRate == TCFrameMode.TC_Rate_29_97_Actual)
				    {
					    frame = VideoFrameRate.Rate_29_97;
				    }
				    else if( m_eFrameRate == TCFrameMode.TC_Rate_30 )
				    {
					    frame = VideoFrameRate.Rate_30_00;
				    }
				    else if( m_eFrameRate == TCFrameMode.TC_Rate_50 )
				    {
					    frame = VideoFrameRate.Rate_50_00;
				    }
				    else if( m_eFrameRate == TCFrameMode.TC_Rate_59_94 || m_eFrameRate == TCFrameMode.TC_Rate_59_94DF || m_eFrameRate == TCFrameMode.TC_Rate_59_94_Actual )
				    {
					    frame = VideoFrameRate.Rate_59_94;
				    }
                    else if (m_eFrameRate == TCFrameMode.TC_Rate_60)
				    {
					    frame = VideoFrameRate.Rate_60_00;
				    }

				    return frame;
			    }
		    }
		    /// <summary>
		    /// Frame duration in 90 kHz ticks, given by the values in the table. For example, 90000
		    /// / 3000 = 30 frames a second, and 90000 / 1500 = 60.
		    /// </summary>
		    public ulong FrameDuration
		    {
			    get
			    {
				    ulong ret = 0;
				    // VideoFrameRate is worked out again on each read. Pairs of rates share a
				    // duration, for example 23.976 and 24 both give 3750. For 25 frames a second
				    // the result is 3600, and 90000 / 3600 = 25.
				    switch( VideoFrameRate )
				    {
					    case VideoFrameRate.Rate_23_97:	ret = 3750;	break;
					    case VideoFrameRate.Rate_24_00:	ret = 3750;	break;
					    case VideoFrameRate.Rate_25_00:		ret = 3600;	break;
					    case VideoFrameRate.Rate_29_97:	ret = 3000;	break;
					    case VideoFrameRate.Rate_30_00:	ret = 3000;	break;
					    case VideoFrameRate.Rate_50_00:	ret = 1800;	break;
					    case VideoFrameRate.Rate_59_94:	ret = 1500;	break;
					    case VideoFrameRate.Rate_60_00:	ret = 1500;	break;
                    }
				    
				    return ret;
			    }
		    }
		
		    public bool DropFrame
		    {
			    get { return m_bDropFrame; }
			    set { m_bDropFrame = value; }
		    }

		    /// <summary>
		    /// A new format holds 0 here, so VideoWidth and VideoHeight are both 0 until a format
		    /// is set.
		    /// </summary>
		    private int				m_nVideoFormat = 0;
		    private bool			m_bInterlace;
		    private TCFrameMode		m_eFrameRate;
		    /// <summary>
		    /// DropFrame is stored on its own and not derived from FrameRate, so it can differ from
		    /// what a drop-frame mode implies.
		    /// </summary>
		    private bool			m_bDropFrame;
	    }

	    public BdnEvents Events
	    {
		    get { return m_bEvents; }
		    set { m_bEvents = value; }
	    }
	    public class BdnEvents
	    {
		    public string Type
		    {
			    get { return m_sType; }
			    // Only "graphic" or "text" are accepted, in any case, and they are stored
			    // lowercase. Any other value is reported and throws InvalidDataException; null
			    // throws before the check.
			    set 
			    {
				    // Because of ToLower, "TEXT" or "Graphic" pass and are stored lowercase.
				    // BdnClass.IsStartEffectOK compares against lowercase "text".
				    if( value.ToLower() != "graphic" &&  
					    value.ToLower() != "text"  )
				    {
					    BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidType, value);
					    throw new InvalidDataException(value.ToString());
				    }

				    m_sType = value.ToLower(); 
			    }
		    }

		    public TextSTCharactorCode CharactorCode
		    {
			    get { return m_charactorCode; }
			    set { m_charactorCode = value; }
		    }
		
		    /// <summary>
		    /// Time codes are stored as given, with no check that an in point comes before an out
		    /// point.
		    /// </summary>
		    public ulong FirstEventInTC
		    {
			    get { return m_nFirstEventInTC; }
			    set { m_nFirstEventInTC = value; }
		    }
		
		    public ulong LastEventOutTC
		    {
			    get { return m_nLastEventOutTC; }
			    set { m_nLastEventOutTC = value; }
		    }
		
		    /// <summary>
		    /// NumberofEvents is a stored count set by the caller, not worked out from any event
		    /// list.
		    /// </summary>
		    public int NumberofEvents
		    {
			    get { return m_nNumberofEvents; }
			    set { m_nNumberofEvents = value; }
		    }
		
		    public ulong ContentInTC
		    {
			    get { return m_nContentInTC; }
			    set { m_nContentInTC = value; }
		    }
		
		    public ulong ContentOutTC
		    {
			    get { return m_nContentOutTC; }
			    set { m_nContentOutTC = value;  }
		    }
		
		    /// <summary>
		    /// A new object holds "" here, which matches neither accepted type, because the check
		    /// runs only in the setter.
		    /// </summary>
		    private string					m_sType	= "";
		    /// <summary>
		    /// New events default to UTF-8 character coding.
		    /// </summary>
		    private TextSTCharactorCode		m_charactorCode = TextSTCharactorCode.Unicode_2_0_UTF_8;
		    private ulong					m_nFirstEventInTC = 0;
		    private ulong					m_nLastEventOutTC = 0;
		    private int						m_nNumberofEvents = 0;
		    private ulong					m_nContentInTC = 0;
		    private ulong					m_nContentOutTC	= 0;
	    }

    	
	    /// <summary>
	    /// Because every part is created here, the getters return non-null objects until a setter
	    /// assigns null.
	    /// </summary>
	    private BdnName				m_bBdnName		= new BdnName();
	    private BdnOtherData		m_bOtherData	= new BdnOtherData();
	    private string				m_sLanguageCode	= "";
	    private BdnFormat			m_bFormat		= new BdnFormat();
	    private BdnEvents			m_bEvents		= new BdnEvents();
	}
}
