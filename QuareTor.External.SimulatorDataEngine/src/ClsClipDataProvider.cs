/*
 * Describes the elementary streams of clips and the LPCM down-mix data that go with them. Each
 * CEsCodingInfo subclass sets its stream type and object type in its constructor and carries codec
 * parameters as plain get/set pairs. CEsInfo ties one stream's file paths, coding info, PTS values
 * and asset together. CEsInfo records collect in a CSeqGroup, CSeqGroups in a CEsGroupInfo per
 * clip, and CEsGroupInfos in a CEsGroup. CEsGroup also keeps LPCM down-mix coefficient entries in
 * a sorted list keyed by clip number and stream index. SetMaxClip must run before AddEsGroupInfo,
 * because the per-clip arrays stay null until it does.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using QuareTor.Library;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Library.BD;
using QuareTor.UI.Common;
using QuareTor.Resource;
using MUI;
using QuareTor.Objects.BD;


namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// Coding info for an MPEG-4 AVC video stream. The constructor fixes the stream type and marks
	/// the object as video. The four size and format fields are stored exactly as given, with no
	/// range checks, and read 0 until set.
	/// </summary>
	public class CMpeg4AVCCodingInfo : CEsCodingInfo 
	{
	    private int	    m_iVideoFormat;
	    private int	    m_iHorizontalSize;
	    private int	    m_iVerticalSize;
	    private int	    m_iAspectRatio;

	    public CMpeg4AVCCodingInfo()
	    {
		SetStreamType( (int)StreamCodingType.MPEG4AVCVideo );
		ObjectType = ObjectType.Video;
	    }

	    public void SetVideoFormat( int iVideoFormat )    { m_iVideoFormat = iVideoFormat; }
	    public int  GetVideoFormat()		    { return( m_iVideoFormat ); }
	    
	    public void SetHorizontalSize( int iHorizontalSize )  { m_iHorizontalSize = iHorizontalSize; }
	    public int  GetHorizontalSize()			{ return( m_iHorizontalSize ); }
	    
	    public void SetVerticalSize( int iVerticalSize )  { m_iVerticalSize = iVerticalSize; }
	    public int  GetVerticalSize()		      { return( m_iVerticalSize ); }
	    
	    public void SetAspectRatio( int iAspectRatio )  { m_iAspectRatio = iAspectRatio; }
	    public int  GetAspectRatio()		    { return( m_iAspectRatio ); }
	}

	/// <summary>
	/// Coding info for a VC-1 video stream, with the same fields and behaviour as the AVC class
	/// above but a different stream type.
	/// </summary>
	public class CSMPTEVC1CodingInfo : CEsCodingInfo 
	{
	    private int	    m_iVideoFormat;
	    private int	    m_iHorizontalSize;
	    private int	    m_iVerticalSize;
	    private int	    m_iAspectRatio;

	    public CSMPTEVC1CodingInfo()
	    {
		SetStreamType( (int)StreamCodingType.VC1Video );
		ObjectType = ObjectType.Video;
	    }

	    public void SetVideoFormat( int iVideoFormat )    { m_iVideoFormat = iVideoFormat; }
	    public int  GetVideoFormat()		    { return( m_iVideoFormat ); }
	    
	    public void SetHorizontalSize( int iHorizontalSize )  { m_iHorizontalSize = iHorizontalSize; }
	    public int  GetHorizontalSize()			{ return( m_iHorizontalSize ); }
	    
	    public void SetVerticalSize( int iVerticalSize )  { m_iVerticalSize = iVerticalSize; }
	    public int  GetVerticalSize()		      { return( m_iVerticalSize ); }
	    
	    public void SetAspectRatio( int iAspectRatio )  { m_iAspectRatio = iAspectRatio; }
	    public int  GetAspectRatio()		    { return( m_iAspectRatio ); }
	}

	/// <summary>
	/// Coding info for an AC-3 audio stream. The setters store the codec fields exactly as passed
	/// and read 0 until set.
	/// </summary>
	public class CAC3CodingInfo : CEsCodingInfo
	{
	    private int	    m_iFscod;
	    private int	    m_iAcmod;
	    private int	    m_iPresentationType;
	    private int	    m_iSamplingFrequency;

	    public CAC3CodingInfo()
	    {
		SetStreamType( (int)StreamCodingType.DolbyAC3Audio );
		ObjectType = ObjectType.Audio;
	    }

	    public void SetFscod( int iFscod )	    { m_iFscod = iFscod; }
	    public int	GetFscod()		    { return( m_iFscod ); }
	    
	    public void SetAcmod( int iAcmod )	    { m_iAcmod = iAcmod; }
	    public int	GetAcmod()		    { return( m_iAcmod ); }
	    
	    public void SetPresentationType( int iPresentationType )  { m_iPresentationType = iPresentationType; }
	    public int	GetPresentationType()			  { return( m_iPresentationType ); }
	    
	    public void SetSamplingFrequency( int iSamplingFrequency )  { m_iSamplingFrequency = iSamplingFrequency; }
	    public int	GetSamplingFrequency()				{ return( m_iSamplingFrequency ); }
	}

	public class CDTSCodingInfo : CEsCodingInfo
	{
	    private int	    m_iSfreq;
	    private int	    m_iAmod;
	    private int	    m_iPresentationType;
	    private int	    m_iSamplingFrequency;

	    /// <summary>
	    /// The stream type comes from the integer 130 directly, where the sibling classes cast a
	    /// StreamCodingType member.
	    /// </summary>
	    public CDTSCodingInfo()
	    {
		SetStreamType( 130 );
		ObjectType = ObjectType.Audio;
	    }

	    public void SetSfreq( int iSfreq )	    { m_iSfreq = iSfreq; }
	    public int	GetSfreq()		    { return( m_iSfreq ); }
	    
	    public void SetAmod( int iAmod )	    { m_iAmod = iAmod; }
	    public int	GetAmod()		    { return( m_iAmod ); }
	    
	    public void SetPresentationType( int iPresentationType )  { m_iPresentationType = iPresentationType; }
	    public int	GetPresentationType()			  { return( m_iPresentationType ); }
	    
	    public void SetSamplingFrequency( int iSamplingFrequency )  { m_iSamplingFrequency = iSamplingFrequency; }
	    public int	GetSamplingFrequency()				{ return( m_iSamplingFrequency ); }
	}

	/// <summary>
	/// Audio coding info that holds only a presentation type and a sampling frequency, with a fixed
	/// stream type.
	/// </summary>
	public class CDolbyLosslessPrimaryCodingInfo : CEsCodingInfo
	{
	    private int	    m_iPresentationType;
	    private int	    m_iSamplingFrequency;

	    public CDolbyLosslessPrimaryCodingInfo()
	    {
		SetStreamType( (int)StreamCodingType.DolbyLosslessAudio );
		ObjectType = ObjectType.Audio;
	    }

	    public void SetPresentationType( int iPresentationType )  { m_iPresentationType = iPresentationType; }
	    public int	GetPresentationType()			  { return( m_iPresentationType ); }
	    
	    public void SetSamplingFrequency( int iSamplingFrequency )  { m_iSamplingFrequency = iSamplingFrequency; }
	    public int	GetSamplingFrequency()				{ return( m_iSamplingFrequency ); }
	}

	public class CDolbyPlusCodingInfo : CEsCodingInfo
	{
	    private int	    m_iPresentationType;
	    private int	    m_iSamplingFrequency;

	    /// <summary>
	    /// The caller supplies the stream coding type, so this one class can describe more than one
	    /// stream type.
	    /// </summary>
	    public CDolbyPlusCodingInfo( int streamCodingType )
	    {
		SetStreamType( streamCodingType );
		ObjectType = ObjectType.Audio;
	    }

	    public void SetPresentationType( int iPresentationType )  { m_iPresentationType = iPresentationType; }
	    public int	GetPresentationType()			  { return( m_iPresentationType ); }
	    
	    public void SetSamplingFrequency( int iSamplingFrequency )  { m_iSamplingFrequency = iSamplingFrequency; }
	    public int	GetSamplingFrequency()				{ return( m_iSamplingFrequency ); }
	}

	public class CDTSHDCodingInfo : CEsCodingInfo
	{
	    private int	    m_iPresentationType;
	    private int	    m_iSamplingFrequency;

	    /// <summary>
	    /// As with the Dolby Plus class, the stream type comes from the caller rather than being
	    /// fixed here.
	    /// </summary>
	    public CDTSHDCodingInfo( int streamCodingType )
	    {
		SetStreamType( streamCodingType );
		ObjectType = ObjectType.Audio;
	    }

	    public void SetPresentationType( int iPresentationType )  { m_iPresentationType = iPresentationType; }
	    public int	GetPresentationType()			  { return( m_iPresentationType ); }
	    
	    public void SetSamplingFrequency( int iSamplingFrequency )  { m_iSamplingFrequency = iSamplingFrequency; }
	    public int	GetSamplingFrequency()				{ return( m_iSamplingFrequency ); }
	}

	/// <summary>
	/// Coding info for an LPCM audio stream. It adds channel assignment and bits per sample to the
	/// common audio fields.
	/// </summary>
	public class CLPCMCodingInfo : CEsCodingInfo
	{
	    private int	    m_iChannelAssign;
	    private int	    m_iSamplingFrequency;
	    private int	    m_iBitPerSample;
	    private int	    m_iPresentationType;

	    public CLPCMCodingInfo()
	    {
		SetStreamType( (int)StreamCodingType.LPCMAudio );
		ObjectType = ObjectType.Audio;
	    }

	    public void SetChannelAssign( int iChannelAssign )	    { m_iChannelAssign = iChannelAssign; }
	    public int	GetChannelAssign()			    { return( m_iChannelAssign ); }
	    
	    public void SetSamplingFrequency( int iSamplingFrequency )  { m_iSamplingFrequency = iSamplingFrequency; }
	    public int	GetSamplingFrequency()				{ return( m_iSamplingFrequency ); }
	    
	    public void SetBitPerSample( int iBitPerSample )	    { m_iBitPerSample = iBitPerSample; }
	    public int	GetBitPerSample()			    { return( m_iBitPerSample ); }
	    
	    public void SetPresentationType( int iPresentationType )	{ m_iPresentationType = iPresentationType; }
	    public int	GetPresentationType()				{ return( m_iPresentationType ); }
	}

	/// <summary>
	/// Carries no parameters of its own; only the stream type and the PG object type set in the
	/// constructor.
	/// </summary>
	public class CPGCodingInfo : CEsCodingInfo
	{
	    public CPGCodingInfo()
	    {
		SetStreamType( (int)StreamCodingType.PresentionGraphics );
		ObjectType = ObjectType.PG;
	    }
	}
	
	/// <summary>
	/// Like the PG class, it sets only the stream type and the IG object type.
	/// </summary>
	public class CIGCodingInfo : CEsCodingInfo
	{
	    public CIGCodingInfo()
	    {
		SetStreamType( (int)StreamCodingType.InteractiveGraphics );
		ObjectType = ObjectType.IG;
	    }
	}
	
	/// <summary>
	/// Coding info for a text subtitle stream, holding a character code and the video width and
	/// height as plain integers.
	/// </summary>
	public class CTextSTCodingInfo : CEsCodingInfo
	{
	    private int	    m_iCharacterCode;
	    private int	    m_iVideoWidth;
	    private int	    m_iVideoHeight;

	    public CTextSTCodingInfo()
	    {
		SetStreamType( (int)StreamCodingType.TextSubtitle );
		ObjectType = ObjectType.TextST;
	    }

	    public void SetCharacterCode( int iCharacterCode )  { m_iCharacterCode = iCharacterCode; }
	    public int	GetCharacterCode()		    { return( m_iCharacterCode ); }
	    
	    public void SetVideoWidth( int iVideoWidth )	{ m_iVideoWidth = iVideoWidth; }
	    public int	GetVideoWidth()				{ return( m_iVideoWidth ); }

	    public void SetVideoHeight( int iVideoHeight )  { m_iVideoHeight = iVideoHeight; }
	    public int	GetVideoHeight()		    { return( m_iVideoHeight ); }
	}

	/// <summary>
	/// Per-stream record tying together a stream number, file paths, coding info, timing values and
	/// an asset. Every field reads 0 or null until its setter runs.
	/// </summary>
	public class CEsInfo
	{
	    private int	    m_iEsNo;
	    private string  m_pEsFilePath;
	    private string  m_pMuiExFilePath;
	    private int	    m_iCareersEPMap;
	    private CEsCodingInfo   m_pEsCodingInfo;
	    
	    /// <summary>
	    /// These timing values start at zero and are stored unchanged; nothing here converts units
	    /// or checks how they relate to each other.
	    /// </summary>
	    private UInt64  m_esTopPTS = 0;
	    private UInt64  m_esEffectStart = 0;
	    private UInt64  m_esEffectEnd = 0;
	    private UInt64  m_offsetFromVideo = 0;

	    private ClipStreamInfo.StreamTimeInf m_clipTimeInf;
	    protected QuareTor.Objects.Asset.AbstractAsset m_asset = null;

	    private UInt64 m_mainVideoOffset = 0;
	    private UInt64 m_mainVideoStartTime = 0;

	    public CEsInfo()
	    {
	    }

	    public void SetEsNo( int iEsNo )  { m_iEsNo = iEsNo; }
	    public int	GetEsNo()	      { return( m_iEsNo ); }
	    
	    public void SetEsFilePath( string pEsFilePath )   { m_pEsFilePath = pEsFilePath; }
	    public string  GetEsFilePath()		      { return( m_pEsFilePath ); }
		
	    public void SetMuiExFilePath( string pMuiExFilePath )   { m_pMuiExFilePath = pMuiExFilePath; }
	    public string  GetMuiExFilePath()		      { return( m_pMuiExFilePath ); }

	    public void SetCareersEPMap( int iCareersEPMap )  { m_iCareersEPMap = iCareersEPMap; }
	    public int	GetCareersEPMap()		      { return( m_iCareersEPMap ); }
	    
	    public void SetEsCodingInfo( CEsCodingInfo pEsCodingInfo )  { m_pEsCodingInfo = pEsCodingInfo; }
	    public CEsCodingInfo GetEsCodingInfo()		    { return( m_pEsCodingInfo ); }

	    public void SetEsTopPTS( UInt64 esTopPTS) { m_esTopPTS = esTopPTS; }
	    public UInt64 GetEsTopPTS() { return m_esTopPTS; }

	    /// <summary>
	    /// Sets both ends of the range in one call so they are updated together; it does not check
	    /// that the start is at or before the end.
	    /// </summary>
	    public void SetEsEffectPTS( UInt64 esEffectStart, UInt64 esEffectEnd )
	    {
		m_esEffectStart = esEffectStart;
		m_esEffectEnd = esEffectEnd;
	    }

	    public UInt64 GetEsEffectStart(){ return m_esEffectStart; }
	    public UInt64 GetEsEffectEnd(){ return m_esEffectEnd; }

	    public void SetOffsetFromVideo( UInt64 offsetFromVideo ) { m_offsetFromVideo = offsetFromVideo; }
	    public UInt64 GetOffsetFromVideo() { return m_offsetFromVideo; }

	    public ClipStreamInfo.StreamTimeInf ClipTimeInf
	    {
		set
		{
		    m_clipTimeInf = value;
		}
		get
		{
		    return m_clipTimeInf;
		}
	    }

	    public QuareTor.Objects.Asset.AbstractAsset Asset
	    {
		set
		{
		    m_asset = value;
		}
		get
		{
		    return m_asset;
		}
	    }

	    public UInt64 MainVideoOffset
	    {
		get
		{
		    return m_mainVideoOffset;
		}
		set
		{
		    m_mainVideoOffset = value;
		}
	    }

	    public UInt64 MainVideoStartTime
	    {
		get
		{
		    return m_mainVideoStartTime;
		}
		set
		{
		    m_mainVideoStartTime = value;
		}
	    }
	}

	/// <summary>
	/// Collects the CEsInfo records of one sequence between its PST and PET values, and may hold
	/// the ClipInfo it belongs to.
	/// </summary>
	public class CSeqGroup
	{
	    /// <summary>
	    /// Fixed capacity. AddEsInfo writes the next slot without checking the count, so a 129th
	    /// add raises IndexOutOfRangeException from the array access.
	    /// </summary>
	    private const int		MAX_ESINFO = 128;
	    private uint		m_uiPST;
	    private uint		m_uiPET;
	    private int			m_iEsInfoNumber;
	    private CEsInfo[]	m_pEsInfo;
		private ClipInfo	m_pClipInfo = null;
	
	    /// <summary>
	    /// CSeqGroup
	    /// </summary>
	    public CSeqGroup()
	    {
		m_iEsInfoNumber = 0;
		// All 128 slots exist from the start and are null, so GetEsInfo with an index from
		// GetEsInfoNumber up to 127 returns null rather than throwing.
		m_pEsInfo = new CEsInfo[MAX_ESINFO];
	    }

	    public void SetPST( uint uiPST )    { m_uiPST = uiPST; }
	    public uint GetPST()		{ return( m_uiPST ); }
	    
	    public void SetPET( uint uiPET )    { m_uiPET = uiPET; }
	    public uint GetPET()		{ return( m_uiPET ); }

	    /// <summary>
	    /// Appends at the current count. Entries keep their insertion order, and the index used by
	    /// GetEsInfo is that order.
	    /// </summary>
	    public void AddEsInfo( CEsInfo pEsInfo )
	    {
		m_pEsInfo[m_iEsInfoNumber] = pEsInfo;
		m_iEsInfoNumber++;
	    }

	    public CEsInfo GetEsInfo( int iEsInfoNo )	{ return( m_pEsInfo[iEsInfoNo] ); }
		public int GetEsInfoNumber( )			{ return( m_iEsInfoNumber ); }
		public void SetClipInfo( ClipInfo clipInfo ) { m_pClipInfo = clipInfo; } 
		/// <summary>
		/// Returns null when no ClipInfo has been set or when its SimulatorExtension is null.
		/// Otherwise it casts the extension, which throws InvalidCastException if the extension is
		/// some other type.
		/// </summary>
		public SimulationAsset.ClipExtension GetClipExtension() 
		{ 
			SimulationAsset.ClipExtension ret = null;

			if( null != m_pClipInfo )
			{
				if( null != m_pClipInfo.SimulatorExtension )
				{
					ret = (SimulationAsset.ClipExtension)m_pClipInfo.SimulatorExtension;
				}
			}

			return ret; 
		}
		public ClipInfo GetClipInfo( )
		{ 
			return m_pClipInfo; 
		}
	};

	/// <summary>
	/// Per-clip container for an application type, a font list and up to 256 CSeqGroup entries,
	/// which it counts as STC sequences.
	/// </summary>
	public class CEsGroupInfo
	{
	    private const int		MAX_STC = 256;
	    private int			m_iApplicationType;
	    private int			m_iSTCSequenceNumber;
	    private CSeqGroup[]		m_pSeqGroup;
	    private string[]		m_pFontList = null;

	    /// <summary>
	    /// The sequence array stays null until the first AddSeqGroup, so GetSeqGroup called before
	    /// any add throws NullReferenceException.
	    /// </summary>
	    public CEsGroupInfo()
	    {
		m_iSTCSequenceNumber = 0;
	    }

	    public int SetApplicationType( int iType )  { m_iApplicationType = iType; return( 0 ); }
	    public int  GetApplicationType()		    { return( m_iApplicationType ); }

	    public int	GetSTCSequenceNumber()	    { return( m_iSTCSequenceNumber ); }

	    /// <summary>
	    /// Copies the list element by element, so later changes to the caller's array do not reach
	    /// the stored list. A null argument throws on its Length, and the return value is always 0.
	    /// </summary>
	    public int SetFontList( string[] pFontList )
	    {
		m_pFontList = new string[pFontList.Length] ;
		for( int i=0; i<pFontList.Length; i++)
		{
		    m_pFontList[i] = pFontList[i];
		}
		return( 0 );
	    }

	    public string[] GetFontList() { return( m_pFontList ); }
	    /// <summary>
	    /// GetFontFilename indexes the stored list directly, while GetFontCount reports 0 when no
	    /// list has been set.
	    /// </summary>
	    public string GetFontFilename( int fontIndex ) { return m_pFontList[ fontIndex ]; }
	    public int GetFontCount() { return ( null == m_pFontList ) ? 0 : m_pFontList.Length; }

	    /// <summary>
	    /// Allocates the 256 slots lazily on first use. It returns 6 when the array is already
	    /// full, in which case the group is not stored, and 0 after storing it.
	    /// </summary>
	    public int AddSeqGroup( CSeqGroup pSeqGroup )
	    {
		if( m_pSeqGroup == null )
		{
		    m_pSeqGroup = new CSeqGroup[MAX_STC];
		}

		if( m_iSTCSequenceNumber >= MAX_STC )
		{
		    return( 6 );
		}

		m_pSeqGroup[m_iSTCSequenceNumber] = pSeqGroup;
		m_iSTCSequenceNumber++;
		
		return( 0 );
	    }

	    public CSeqGroup  GetSeqGroup( int iSeqGroupNo )	{ return( m_pSeqGroup[iSeqGroupNo] ); }
	};

	/// <summary>
	/// Top-level container of per-clip CEsGroupInfo entries with their clip numbers, plus the LPCM
	/// down-mix entries of all clips.
	/// </summary>
	public class CEsGroup
	{
	    private string	    m_pXMLPath;			    // path to the XML file.
	    private string	    m_pBDMVPath;		    // path to BDMV directory.
	    private string	    m_pAuxPath;
	    private int		    m_iMaxClip;			    // the upper limit of a clip.
	    private int		    m_iClipCount;		    // the count of clips.
	    private int[]	    m_iClipNo;			    // the number of the clips.
	    private CEsGroupInfo[] m_pEsGroupInfo;		    // the array of clip information.
	    private System.Collections.SortedList m_LPCMDownMixCoefficientEntryList;

	    public CEsGroup()
	    {
		m_pXMLPath = "";
		m_pBDMVPath = "";
		m_iClipCount = 0;
		// Keys are the long values built by GetLPCMDownMixKey, so entries stay ordered by clip
		// number first and stream index second.
		m_LPCMDownMixCoefficientEntryList = new System.Collections.SortedList();
	    }

	    public void SetXMLPath( string pXMLPath )	    { m_pXMLPath = pXMLPath; }
	    public string GetXMLPath()			    { return( m_pXMLPath ); }
    
	    public void SetBDMVPath( string pBDMVPath )     { m_pBDMVPath = pBDMVPath; }
	    public string GetBDMVPath()			    { return( m_pBDMVPath ); }

	    public void SetAuxPath( string pAuxPath )	    { m_pAuxPath = pAuxPath; }

	    /// <summary>
	    /// Allocates the clip-number and group-info arrays at the given length. AddEsGroupInfo
	    /// needs both, and calling this again replaces them with new empty arrays.
	    /// </summary>
	    public int	SetMaxClip( int iMaxClip )
	    {
		m_iMaxClip = iMaxClip;

		m_iClipNo = new int[iMaxClip];
		m_pEsGroupInfo = new CEsGroupInfo[iMaxClip];
		return( 0 );
	    }
	    public int GetMaxClip()			{ return( m_iMaxClip ); }

	    public int GetMaxLPCMDownMixCoefficientEntry() { return m_LPCMDownMixCoefficientEntryList.Count; }
	    /// <summary>
	    /// Casts the clip's ExtensionData to DownMixCoefficient and wraps each coefficient entry
	    /// with the clip's BDID. Each entry is keyed by that BDID and by RefToStreamIndex minus the
	    /// clip's VideoStreamNum. For example, BDID 3, RefToStreamIndex 5 and VideoStreamNum 1 give
	    /// key (3&lt;&lt;32)+4. SortedList.Add throws ArgumentException on a duplicate key.
	    /// </summary>
	    public void AddLPCMDownMixCoefficient( ClipInfo clipInfo )
	    {
		DownMixCoefficient ext = (DownMixCoefficient)clipInfo.ExtensionData;

		int clipNo = clipInfo.BDID;
		for( int i = 0; i < ext.NumOfCoefficientEntries; i++ )
		{
		    DownMixCoefficient.CoefficientEntry entry = ext.GetCoefficientEntry( i );
		    CLPCMDownMixCoefficientEntry lpcmEntry = new CLPCMDownMixCoefficientEntry( clipNo, entry );
		    m_LPCMDownMixCoefficientEntryList.Add( GetLPCMDownMixKey( clipNo, entry.RefToStreamIndex - clipInfo.VideoStreamNum ), lpcmEntry );
		    lpcmEntry.StreamIdx = entry.RefToStreamIndex;
		}
	    }

	    /// <summary>
	    /// The index is a position in key order, not insertion order.
	    /// </summary>
	    public CLPCMDownMixCoefficientEntry GetLPCMDownMixCoefficientEntry( int idx ) { return (CLPCMDownMixCoefficientEntry)m_LPCMDownMixCoefficientEntryList.GetByIndex( idx ); }
	    /// <summary>
	    /// The streamIdx passed here must already be offset the same way as in
	    /// AddLPCMDownMixCoefficient, or the key will not match. IndexOfKey returns -1 when no
	    /// entry has that key.
	    /// </summary>
	    public int GetLPCMDownMixCoefficientEntryIdx( int clipNo, int streamIdx ){ return m_LPCMDownMixCoefficientEntryList.IndexOfKey( GetLPCMDownMixKey( clipNo, streamIdx ) ); }

	    /// <summary>
	    /// Returns 6 without storing once the count reaches the maximum, and 0 otherwise. The clip
	    /// number and the group info share one position, so GetClipNum(i) and GetEsGroupInfo(i)
	    /// describe the same clip.
	    /// </summary>
	    public int	AddEsGroupInfo( int iClipNo, CEsGroupInfo pEsGroupInfo )
	    {
		if( m_iClipCount >= m_iMaxClip )
		{
		    return( 6 );
		}

		m_iClipNo[m_iClipCount] = iClipNo; 
		m_pEsGroupInfo[m_iClipCount] = pEsGroupInfo;
		m_iClipCount++;
		
		return( 0 );
	    }

	    public CEsGroupInfo GetEsGroupInfo( int iClipNoIdx )
	    {
		return( m_pEsGroupInfo[iClipNoIdx] );
	    }

	    public int GetClipNum( int iClipNoIdx )
	    {
		return( m_iClipNo[iClipNoIdx] );
	    }

	    /// <summary>
	    /// Puts the clip number in the upper 32 bits and adds the stream index. For example, clip 2
	    /// and stream 1 give 8589934592 + 1 = 8589934593, which sorts after every key of clip 1.
	    /// </summary>
	    private object GetLPCMDownMixKey( int clipNo, int streamIdx )
	    {
		long key = ( (long)clipNo << 32 ) + streamIdx;
		return key;
	    }
	}

	/// <summary>
	/// Pairs one down-mix coefficient entry with the clip number it came from and exposes its
	/// phases and coefficients per channel.
	/// </summary>
	public class CLPCMDownMixCoefficientEntry
	{
	    public int ClipNo { get{ return m_clipNo; } }
	    /// <summary>
	    /// Reads and writes the wrapped entry directly. Setting it changes the CoefficientEntry
	    /// object itself, which the DownMixCoefficient it came from may also hold.
	    /// </summary>
	    public byte StreamIdx
	    {
		get
		{
		    return m_entry.RefToStreamIndex;
		}
		set
		{
		    m_entry.RefToStreamIndex = value;
		}
	    }

	    /// <summary>
	    /// Packs mixPhaseLeft of the first eight EntryInfo items into one byte, with item 0 in the
	    /// most significant bit. For example, phase 1 on items 0 and 7 only gives 128 + 1 = 129.
	    /// EntryInfo must hold at least eight items, and a phase value above 1 would also set
	    /// neighbouring bits.
	    /// </summary>
	    public byte MixingPhase_Left
	    {
		get
		{
		    byte phaseLeft = 0;
		    for( int i = 0; i < 8; i++ )
		    {
			DownMixCoefficient.CoefficientEntry.CoefficientInfo info = (DownMixCoefficient.CoefficientEntry.CoefficientInfo)m_entry.EntryInfo[i];
			phaseLeft |= (byte)( (byte)info.mixPhaseLeft << ( 7 - i ) );
		    }
		    return phaseLeft;
		}
	    }
	    
	    /// <summary>
	    /// Same packing as MixingPhase_Left, using mixPhaseRight: item i lands in bit 7 - i.
	    /// </summary>
	    public byte MixingPhase_Right
	    {
		get
		{
		    byte phaseRight = 0;
		    for( int i = 0; i < 8; i++ )
		    {
			DownMixCoefficient.CoefficientEntry.CoefficientInfo info = (DownMixCoefficient.CoefficientEntry.CoefficientInfo)m_entry.EntryInfo[i];
			phaseRight |= (byte)( (byte)info.mixPhaseRight << ( 7 - i ) );
		    }
		    return phaseRight;
		}
	    }

	    /// <summary>
	    /// Returns the raw left coefficient of channel ch, which indexes EntryInfo directly with no
	    /// conversion or bounds check here.
	    /// </summary>
	    public byte GetDownMixCoefficient_Left( int ch )
	    {
		return ( (DownMixCoefficient.CoefficientEntry.CoefficientInfo)m_entry.EntryInfo[ch] ).downMixCoefficientLeft;
	    }

	    /// <summary>
	    /// Right-channel counterpart of GetDownMixCoefficient_Left, also indexing EntryInfo
	    /// directly by ch.
	    /// </summary>
	    public byte GetDownMixCoefficient_Right( int ch )
	    {
		return ( (DownMixCoefficient.CoefficientEntry.CoefficientInfo)m_entry.EntryInfo[ch] ).downMixCoefficientRight;
	    }

	    private int m_clipNo = 0;
	    /// <summary>
	    /// Holds the caller's entry object rather than a copy, which is why StreamIdx writes go
	    /// through to it.
	    /// </summary>
	    private DownMixCoefficient.CoefficientEntry m_entry = null;
	    public CLPCMDownMixCoefficientEntry( int clipNo, DownMixCoefficient.CoefficientEntry entry )
	    {
		m_clipNo = clipNo;
		m_entry = entry;
	    }
	}
}
