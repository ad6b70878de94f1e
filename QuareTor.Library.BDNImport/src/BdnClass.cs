/*
 * Holds one imported subtitle description and its checks: version, description, palettes keyed by
 * string ID, fonts keyed by byte ID, text region styles keyed by int ID, events and effects. The
 * palette, font and region add methods check their input, report a failure through
 * BdnError.ErrorOutput, and return a BdnParameterError result without changing the lists. Palettes
 * must be added before SetTextDialogStylePalette, because it looks the palette up by ID;
 * IsValidTextPaletteEntryID and IsStartEffectOK then read that chosen palette. The static
 * DeleteAllUnUsedODSFile clears ODS files on disk, and Free drops every held collection.
 */
namespace QuareTor.Library.BDNImport
{
	using System;
	using System.Collections;
	using System.IO;

	using QuareTor.Common.Interface;
	using QuareTor.Common.Error;
	using QuareTor.Common.Exceptions;
	using QuareTor.Objects.Asset;
	using QuareTor.Objects.Project;
	using QuareTor.Client.ProjectManager;
    using QuareTor.Environment;
    using QuareTor.Resource;

	/// <summary>
	/// Summary description for BdnClass.
	/// </summary>
	public class BdnClass
	{
	    public string Version
	    {
		    get { return m_sVersion; }
		    set { m_sVersion = value; }
	    }

	    public BdnDescription Description
	    {
		    get { return m_bDescription; }
		    set { m_bDescription = value; }
	    }
	
	    /// <summary>
	    /// The palette, font and region lists are created by their first successful add, so each
	    /// count reads 0 until then.
	    /// </summary>
	    public int NumberOfPalettes
	    {
		    get
		    {
			    int num = 0;
			    if( m_palettes != null )
				    num = m_palettes.Count;
			
			    return num;
		    }
	    }
	
	    public AuthAppResult AddPalette(BdnPalette palette, string paletteID)
	    {
		    if( m_palettes == null )
			    m_palettes = new SortedList();
		
		    // A repeated ID keeps the palette already stored. SortedList rejects a null key by
		    // throwing ArgumentNullException, which is not caught here.
		    if( m_palettes.Contains(paletteID) )
		    {
			    BdnError.ErrorOutput(AuthAppResultCode.BdnSomePaletteIDRepeated);
			    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
		    }
		
		    m_palettes.Add(paletteID, palette);
		    return new AuthAppResult(AuthAppResultCode.Success);
	    }

        public BdnPalette GetTextDialogStylePalette()
        {
            return m_textDialogStylePalette;
        }

        /// <summary>
        /// The choice is made once. After a palette is set, later calls return Success and change
        /// nothing. An unknown ID leaves the field null and returns BdnParameterError, so a later
        /// call can try again.
        /// </summary>
        public AuthAppResult SetTextDialogStylePalette(string paletteID)
        {
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Success);
            
            if (m_textDialogStylePalette == null)
            {
                m_textDialogStylePalette = GetPaletteByPaletteID(paletteID);
                if (m_textDialogStylePalette == null)
                {
                    authResult.Code = AuthAppResultCode.BdnParameterError; 
                }
            }

            return authResult;
        }

		public bool IsValidTextPaletteEntryID(byte paletteEntryID)
		{
			bool isValid = false;
			if( m_textDialogStylePalette != null )
			{
				BdnPaletteEntry pEntry = m_textDialogStylePalette.GetPaletteEntryByEntryID(paletteEntryID);
				if( pEntry != null )
					isValid = true;
			}
			return isValid;
		}
	    public BdnPalette GetPaletteByPaletteID(string paletteID)
	    {
		    BdnPalette retVal = null;
		    if( m_palettes != null && m_palettes.Contains(paletteID) )
			    retVal = (BdnPalette)m_palettes[paletteID];
		    return retVal;
	    }
	
	    /// <summary>
	    /// The index follows the sorted order of the string keys, so "10" comes before "2". A
	    /// negative idx passes the Count check, and GetByIndex then throws
	    /// ArgumentOutOfRangeException.
	    /// </summary>
	    public BdnPalette GetPaletteByIdx(int idx)
	    {
		    BdnPalette retVal = null;
		    if( m_palettes != null && m_palettes.Count > idx )
			    retVal = (BdnPalette)m_palettes.GetByIndex(idx);
		
		    return retVal;
	    }

	    public int NumberOfFonts
	    {
		    get
		    {
			    int num = 0;
			    if( m_fonts != null )
				    num = m_fonts.Count;
			
			    return num;
		    }
	    }

	    public AuthAppResult AddFont(string fontFile, string fontID)
	    {
		    int fid = 0;
		    try
		    {
			    // Convert.ToInt32 returns 0 for a null string, so a missing ID is treated as font
			    // 0. Text that is not a number throws and is reported as BdnFontIDInvalid.
			    fid = Convert.ToInt32(fontID);
		    }
		    catch
		    {
			    BdnError.ErrorOutput(AuthAppResultCode.BdnFontIDInvalid);			
			    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
		    }
		
		    // The range 0..254 makes the byte casts below lossless.
		    if( fid < 0 || fid > 254 )
		    {
			    BdnError.ErrorOutput(AuthAppResultCode.BdnFontIDOutOfRange);
			    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
		    }
			
		    if( m_fonts == null )
		    {
			    // Only the first font must use ID 0. Later IDs need not follow in order, so "0"
			    // and then "5" are both accepted.
			    if( fid != 0 )
			    {
				    BdnError.ErrorOutput(AuthAppResultCode.BdnFontIDInvalidStartValue);
				    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
			    }
			
			    m_fonts = new SortedList();
		    }
		
		    // Keys are stored as boxed bytes, so lookups must pass a byte, as GetFontFileByFontID
		    // does. An int key would not match.
		    if( m_fonts.Contains((byte)fid) )
		    {
			    BdnError.ErrorOutput(AuthAppResultCode.BdnSomeFontIDRepeated);
			    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
		    }
		
		    // The extension is lowered before the check, so "Main.OTF" passes and "Main.ttf" is
		    // rejected.
		    string fExt = Path.GetExtension(fontFile).ToLower();
		
		    if( fExt != ".otf" )
		    {
			    BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidFontFileExtension, fExt);
			    return new AuthAppResult(AuthAppResultCode.BdnParameterError);				
		    }

		    // Check If ths fontFile is already Added
		    for( int i=0; i<m_fonts.Count; i++ )
		    {
			    string tFont = (string)m_fonts.GetByIndex(i);
			    // string.Compare is case-sensitive here, so the same path spelled in another case
			    // is not treated as a duplicate.
			    if( string.Compare(fontFile, tFont) == 0 )
			    {
				    BdnError.ErrorOutput(AuthAppResultCode.BdnFontFileDuplication);
				    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
			    }
		    }
		
		    m_fonts.Add((byte)fid, fontFile);
		    return new AuthAppResult(AuthAppResultCode.Success);
	    }
	

	    public string GetFontFileByFontID(byte fontID)
	    {
		    string retVal = null;
		    if( m_fonts != null && m_fonts.Contains(fontID) )
			    retVal = (string)m_fonts[fontID];
		
		    return retVal;
	    }
	
	    /// <summary>
	    /// fontID is written only when idx is found. Otherwise null is returned and the caller's
	    /// fontID is left as it was.
	    /// </summary>
	    public string GetFontFileByIdx(int idx, ref byte fontID)
	    {
		    string retVal = null;
		    if( m_fonts != null && m_fonts.Count > idx )
		    {
			    retVal = (string)m_fonts.GetByIndex(idx);
			    fontID = (byte)m_fonts.GetKey(idx);
		    }
			
		    return retVal;
	    }

	    public int NumberOfTextRegions
	    {
		    get
		    {
			    int num = 0;
			    if( m_textRegions != null )
				    num = m_textRegions.Count;
			
			    return num;
		    }
	    }
	
	    public AuthAppResult AddTextRegion(TextSTRegionStyle region, string regionStyleID)
	    {
		    // The cap of 60 is checked before parsing and matches the allowed ID range 0..59.
		    if( m_textRegions != null && m_textRegions.Count == 60 )
		    {
			    BdnError.ErrorOutput(AuthAppResultCode.BdnRegionMaxOver);
			    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
		    }

		    int rID = 0;
		    try
		    {
			    rID = Convert.ToInt32(regionStyleID);
		    }
		    catch
		    {
			    BdnError.ErrorOutput(AuthAppResultCode.BdnRegionStyleIDRequiredError, regionStyleID);
			    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
		    }
		
		    if( rID < 0 || rID > 59 )
		    {
			    BdnError.ErrorOutput(AuthAppResultCode.BdnRegionStyleIDOutOfRange);
			    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
		    }		
		
		    if( m_textRegions == null )
		    {
			    // As with fonts, the first region must use ID 0.
			    if( rID != 0 )
			    {
				    BdnError.ErrorOutput(AuthAppResultCode.BdnRegionStyleIDInvalidStartValue);
                    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
			    }
			
			    m_textRegions = new SortedList();
		    }
		    else
		    {
				// Keys are boxed ints, matching the int parameter of GetTextRegionByRegionID.
				if (m_textRegions.Contains(rID))
			    {
				    BdnError.ErrorOutput(AuthAppResultCode.BdnSomeRegionStyleIDRepeated);
				    return new AuthAppResult(AuthAppResultCode.BdnParameterError);
			    }
				
				{
					// Index 0 is the lowest ID, which is always region 0. Every region must have
					// the same number of UserControls as that first one. For example, if region 0
					// has 2 controls, a new region with 3 is rejected.
					TextSTRegionStyle tReg = (TextSTRegionStyle)m_textRegions.GetByIndex(0);
					
					if( tReg.UserControls.Count != region.UserControls.Count )
					{
						BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidUserChangeableStyleNum);
						return new AuthAppResult(AuthAppResultCode.BdnParameterError);
					}
				}
		    }
		    // The parsed ID is copied into the region itself, so the region carries the same ID as
		    // its key.
		    region.RegionStyleID = (byte)rID;
		    m_textRegions.Add(rID, region);
		    return new AuthAppResult(AuthAppResultCode.Success);
	    }
	
	    public TextSTRegionStyle GetTextRegionByRegionID(int regionID)
	    {
		    TextSTRegionStyle retVal = null;
		    if( m_textRegions != null && m_textRegions.Contains(regionID) )
			    retVal = (TextSTRegionStyle)m_textRegions[regionID];
		    return retVal;
	    }
	
	    public TextSTRegionStyle GetTextRegionByIdx(int idx)
	    {
		    TextSTRegionStyle retVal = null;
		    if( m_textRegions != null && m_textRegions.Count > idx )
			    retVal = (TextSTRegionStyle)m_textRegions.GetByIndex(idx);
		    return retVal;
	    }
	
        public BdnEvents Events
	    {
		    get { return m_bEvents; }
		    set { m_bEvents = value; }
	    }

		public bool IsStartEffectOK
		{
			get
			{
				bool ok = true;
				// This limit applies only when the description's event type is "text". The dialog
				// palette may then hold at most 127 entries, so 128 gives false.
				if( m_bDescription.Events.Type == "text" )
				{
					if( m_textDialogStylePalette.NumberOfEntry > 127 )
						ok = false;
				}
				return ok;
			}
		}

		public int NumberOfEffects
		{
			get 
			{
				if( m_effects == null )
					return 0;
				return m_effects.Count; 
			}
		}

		public SortedList EffectList
		{
			get { return m_effects; }
		}

		public BdnEffect GetInlineEffect(int idx)
		{
			if( idx < m_effects.Count)
				return (BdnEffect)m_effects[idx];
			else
				return null;
		}

		/// <summary>
		/// Unlike the other add methods, a duplicate EffectID returns a plain Error and reports
		/// nothing.
		/// </summary>
		public AuthAppResult AddEffect(BdnEffect effect)
		{
			if( m_effects.ContainsKey(effect.EffectID) )
				return new AuthAppResult(AuthAppResultCode.Error);
			m_effects.Add(effect.EffectID, effect);
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		public void EffectClear()
		{
			m_effects.Clear();
		}

	    /// <summary>
	    /// 사용하지 않는 ODS 파일들을 모두 삭제한다.
	    /// </summary>
	    public static AuthAppResult DeleteAllUnUsedODSFile(ProjectMng pmng)
	    {
		    AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);
		
		    try
		    {
			    ArrayList odsList = pmng.GetAllODSAsset(true);
			    ProjectInfoAsset projInfo = (ProjectInfoAsset)pmng.GetProjectInfo();
                // The folder is "<EncodePath>\<ProjectName>_PrePg_ODS". Only its subfolders are
                // scanned, so files lying directly in it are never deleted.
                string odsFolder = projInfo.EncodePath + "\\" + projInfo.ProjectName + "_" + ODS_Folder_Name;
				
			    ArrayList delODSs = new ArrayList();
			    ArrayList delODSDir = new ArrayList();
					
			    if( Directory.Exists(odsFolder) )
			    {
				    DirectoryInfo dirInfo = new DirectoryInfo(odsFolder);
				
				    foreach( DirectoryInfo tDirInfo in dirInfo.GetDirectories() )
				    {
					    foreach( FileInfo fInfo in tDirInfo.GetFiles() )
					    {
						    // found stays true when no ODS asset's FilePath equals this file's
						    // full path exactly. Such an unreferenced file is queued for deletion.
						    bool found = true;
						    foreach( OdsAsset ods in odsList )
						    {
							    if( ods.FilePath == fInfo.FullName )
							    {
								    found = false;
								    break;
							    }
						    }
						
						    if( found )
							    delODSs.Add(fInfo.FullName);
					    }
				    }
				
				    foreach( string tStr in delODSs )
				    {
					    File.Delete(tStr);
				    }
				    // Subfolders are listed again after deletion, so folders emptied by the step
				    // above are also removed.
				    foreach( DirectoryInfo tDirInfo in dirInfo.GetDirectories() )
				    {
					    if( tDirInfo.GetFiles().Length == 0 )
						    delODSDir.Add(tDirInfo.FullName);
				    }
				    foreach( string tStr in delODSDir )
				    {
					    // Directory.Delete without the recursive flag throws if the folder still
					    // has subfolders. That exception lands in the catch below.
					    Directory.Delete(tStr);
				    }
			    }
		    }
		    catch
		    {
			    // Files deleted before the exception stay deleted, and the result is reported as
			    // Error.
			    retVal.Code = AuthAppResultCode.Error;
			    BdnError.ErrorOutput(retVal.Code);
			    return retVal;
		    }

		    return retVal;
	    }
	
	    /// <summary>
	    /// m_bEvents and m_effects are dereferenced before being nulled, so a second call throws
	    /// NullReferenceException. The events are freed one by one before their holder is dropped.
	    /// </summary>
	    public void Free()
	    {
		    m_bDescription	= null;

		    m_palettes = null;

		    m_fonts	= null;
		
		    m_textRegions	= null;
		
		    m_bEvents.Free();
		    m_bEvents = null;

		    m_textDialogStylePalette = null;


		    m_effects.Clear();
		    m_effects = null;

		    m_PrevGraphicInfoList.Clear();
		    m_PrevGraphicInfoList = null;
	    }
	
	
	    private string			m_sVersion = "";
	
	    private BdnDescription	m_bDescription = new BdnDescription();

	    /// <summary>
	    /// Maps palette ID string to BdnPalette, ordered by string comparison of the keys.
	    /// </summary>
	    private SortedList		m_palettes = null;
	
	    /// <summary>
	    /// Maps byte font ID to the font file path string.
	    /// </summary>
	    private SortedList		m_fonts = null;
	
	    /// <summary>
	    /// Maps int region style ID to TextSTRegionStyle.
	    /// </summary>
	    private SortedList		m_textRegions = null;
	
	    private BdnEvents		m_bEvents = new BdnEvents();

	    /// <summary>
	    /// Refers to one palette that is also stored in m_palettes. It is null until
	    /// SetTextDialogStylePalette succeeds.
	    /// </summary>
	    private BdnPalette		m_textDialogStylePalette = null;

		/// <summary>
		/// Unlike the other lists, this one is created at construction, so AddEffect works without
		/// an earlier setup call.
		/// </summary>
		private SortedList		m_effects = new SortedList();


		private SelectPalette	m_SelectPalette = SelectPalette.None;
		public SelectPalette	SelectPalette
		{
			get{ return m_SelectPalette;	}
			set{ m_SelectPalette = value;	}
		}


		private ArrayList		m_PrevGraphicInfoList = new ArrayList();
		public ArrayList		PrevGraphicInfoList
		{
			get
			{
				return m_PrevGraphicInfoList;
			}
			set
			{
				m_PrevGraphicInfoList = value;
			}
		}


		private YUVPalette		m_OrgYUVPalette;
		public YUVPalette		OrgYUVPalette
		{
			get
			{
				return m_OrgYUVPalette;
			}
			set
			{
				m_OrgYUVPalette = value;
			}
		}

		/// <summary>
		/// Appended after "&lt;ProjectName&gt;_" to form the ODS folder scanned by
		/// DeleteAllUnUsedODSFile.
		/// </summary>
		public const string ODS_Folder_Name = "PrePg_ODS";

        public const string ODS_SubFolder_Name = "PgStream_";
	}
}
