/*
 * Models a structured binary record whose type indicator is "BDJO" and whose version is "0100" or
 * "0200". A BDJObject owns one instance each of six sections (terminal info, application cache
 * info, accessible playlist table, application management table, key interest table and file
 * access info) and also carries asset identity fields for IAssetObject. No code here reads or
 * writes bytes; instead the classes compute the byte size and starting offset of each section from
 * bit widths declared as constants. The offsets form a chain in which each start-address property
 * of BDJObject calls the previous one, adds the widths of the preceding section, including
 * per-item sizes taken from its live collection, and divides by 8. Collections are ArrayLists
 * exposed through copying array properties and Add/Remove methods, and every size is recomputed on
 * each read, so it follows the current contents.
 */
using System;
using QuareTor.Resource;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// Summary description for BDJObject.
	/// </summary>
	[Serializable]
	public class BDJObject : QuareTor.Common.Interface.IAssetObject
	{
		#region Syntax

		/// <summary>
		/// These are the only two values the VersionNumber setter accepts; both constructors start
		/// every object at "0200".
		/// </summary>
		private const string m_versionNumber0100 = "0100";
		private const string m_versionNumber0200 = "0200";
		/// <summary>
		/// Field widths are in bits, not bytes; the start-address properties add them up and divide
		/// by 8. The section classes below repeat many of these widths, some only as literals
		/// inside their Length properties, so a width changed here but not there makes Length
		/// disagree with the offsets computed in this class.
		/// </summary>
		private const uint SizeOfTypeIndicator = 32;
		private const uint SizeOfVersionNumber = 32;
		private const uint SizeOfTerminalInfoStartAddress = 32;
		private const uint SizeOfAppCacheInfoStartAddress = 32;
		private const uint SizeOfTableOfAccessiblePlayListsStartAddress = 32;
		private const uint SizeOfApplicationManagementTableStartAddress = 32;
		private const uint SizeOfKeyInterestTableStartAddress = 32;
		private const uint SizeOfFileAccessInfoStartAddress = 32;
		private const uint SizeOfBDJOReservedForFutureUse = 128;
		private const uint SizeOfTerminalInfoLength = 32;
		private const uint SizeOfDefaultFontFileName = 40;
		private const uint SizeOfInitialHAViConfigurationID = 4;
		private const uint SizeOfMenuCallMask = 1;
		private const uint SizeOfTitleSearchMask = 1;
		private const uint SizeOfTerminalInfoReservedForFutureUse = 34;
		private const uint SizeOfAppCacheInfoLength = 32;
		private const uint SizeOfNumberOfEntries = 8;
		private const uint SizeOfAppCacheInfoReservedForWordAlign = 8;
		private const uint SizeOfEntryType = 8;
		private const uint SizeOfRefToName = 40;
		private const uint SizeOfLanguageCode = 24;
		private const uint SizeOfAppCacheInfoReservedForFutureUse = 24;
		private const uint SizeOfTableOfAccessiblePlayListsLength = 32;
		private const uint SizeOfNumberOfAccPlayLists = 11;
		private const uint SizeOfAccessToAllFlag = 1;
		private const uint SizeOfAutostartFirstPlayListFlag = 1;
		private const uint SizeOfTableOfAccessiblePlayListsReservedForFutureUse = 19;
		private const uint SizeOfPlayListFileName = 40;
		private const uint SizeOfTableOfAccessiblePlayListsReservedForWordAlign = 8;
		private const uint SizeOfApplicationManagementTableLength = 32;
		private const uint SizeOfNumberOfApplications = 8;
		private const uint SizeOfApplicationManagementTableReservedForWordAlign1 = 8;
		private const uint SizeOfApplicationControlCode = 8;
		private const uint SizeOfApplicationType = 4;
		private const uint SizeOfApplicationManagementTableReservedForWordAlign2 = 4;
		private const uint SizeOfOrganizationID = 32;
		private const uint SizeOfApplicationID = 16;
		private const uint SizeOfDescriptorTag = 8;
		private const uint SizeOfDescriptorReservedForWordAlign1 = 8;
		private const uint SizeOfDescriptorLength = 32;
		private const uint SizeOfBDJKeyInterestTable = 32;
		private const uint SizeOfDirectoryPathsLength = 16;
		private const uint SizeOfDirectoryPathsByte = 8;
		private const uint SizeOfFileAccessInfoReservedForWordAlign = 8;

		#endregion Syntax

		#region Variables

		/// <summary>
		/// Both constructors set this to "BDJO"; the setter accepts any string without checking it.
		/// </summary>
		string m_typeIndicator;
		string m_versionNumber;
		/// <summary>
		/// Each section is created together with the BDJObject and, apart from the key interest
		/// table, has no setter, so callers edit a section through the returned reference and the
		/// offsets pick up the change on their next read.
		/// </summary>
		BDJTerminalInfo m_terminalInfo = new BDJTerminalInfo();
		BDJAppCacheInfo m_appCacheInfo = new BDJAppCacheInfo();
		BDJTableOfAccessiblePlayLists m_tableOfAccessiblePlayLists = new BDJTableOfAccessiblePlayLists();
		BDJApplicationManagementTable m_applicationManagementTable = new BDJApplicationManagementTable();
		BDJKeyInterestTable m_keyInterestTable = new BDJKeyInterestTable();
		BDJFileAccessInfo m_fileAccessInfo = new BDJFileAccessInfo();
		private long m_id;
		private Common.ObjectType m_objectType;
		private string m_name;
		private bool m_isVirtual;
		private long m_parentFolderID;
		private long m_parentObjectID;
		private long m_bdid;
		private string m_filePath;
		/// <summary>
		/// Starts true, also in the parameterless constructor; nothing in this class clears it.
		/// </summary>
		private bool m_updateFlag = true;
		/// <summary>
		/// Holds whatever value is assigned; GetFileSize computes a size from the sections, and
		/// nothing here copies one into the other.
		/// </summary>
		private long m_fileSize;
		private System.DateTime m_lastwritetime;

		#endregion Variables

		/// <summary>
		/// Leaves ID, BDID and Name at their defaults and ParentFolderID at 0 while ParentObjectID
		/// is -1; the other constructor sets both parent IDs to -1.
		/// </summary>
		public BDJObject()
		{
			this.m_parentObjectID = -1;
			this.m_objectType = ObjectType.BDJObject;
			m_typeIndicator = "BDJO";
			m_versionNumber = m_versionNumber0200;
		}
		public BDJObject( long ID, long BDID, string name ) 
		{
			m_bdid = BDID;
			this.m_id = ID;

			// Only null is replaced by a generated name, e.g. ID 7 gives "BDJO#7"; an empty string
			// is kept as given.
			if ( name == null )
			{
				this.m_name = "BDJO#" + ID.ToString();
			}
			else
			{
				this.m_name = name;
			}
			m_parentObjectID = -1;
			m_parentFolderID = -1;
			m_updateFlag = true;

			this.m_objectType = ObjectType.BDJObject;
			m_typeIndicator = "BDJO";
			m_versionNumber = m_versionNumber0200;
		}
		#region Property

		public string TypeIndicator
		{
			set
			{
				m_typeIndicator = value;
			}
			get
			{
				return m_typeIndicator;
			}
		}
		public string VersionNumber
		{
			set
			{
				// Uses exact ordinal comparison, so "100" or "0200 " is rejected with a bare
				// Exception that carries no message, and the old value stays.
				if ( (value != m_versionNumber0100 ) && ( value != m_versionNumber0200 ) )
				{
					throw new Exception ();
				}
				m_versionNumber = value;
			}
			get
			{
				return m_versionNumber;
			}
		}
		/// <summary>
		/// Returns a constant because nothing before the terminal info varies in size.
		/// </summary>
		public uint TerminalInfoStartAddress
		{
			get
			{
				// type and version(8byte) + 6 start addresses(24byte) + reserved(16byte)
				return 48;
			}
		}
		public uint AppCacheInfoStartAddress
		{
			get
			{
				// Adds the 112 bits of terminal info to 48 * 8 = 384, giving 496 bits, i.e. byte
				// 62. The terminal info has no variable part, so this result is always 62.
				return (uint)(((TerminalInfoStartAddress*8 + SizeOfTerminalInfoLength + SizeOfDefaultFontFileName + SizeOfInitialHAViConfigurationID + SizeOfMenuCallMask + SizeOfTitleSearchMask + SizeOfTerminalInfoReservedForFutureUse)/8));
			}
		}
		public uint TableOfAccessiblePlayListsStartAddress
		{
			get
			{
				uint position = 0;
				// Starts after the app cache header (32-bit length, 8-bit count, 8 bits of
				// padding): 62 * 8 + 48 = 544 bits. Each entry then adds 96 bits (12 bytes), so no
				// entries give 68 and two entries give (544 + 192) / 8 = 92.
				position = (uint)(AppCacheInfoStartAddress*8 + SizeOfAppCacheInfoLength + SizeOfNumberOfEntries + SizeOfAppCacheInfoReservedForWordAlign);
				for ( int i = 0; i < m_appCacheInfo.NumberOfEntries; i++ )
				{
					position += SizeOfEntryType + SizeOfRefToName + SizeOfLanguageCode + SizeOfAppCacheInfoReservedForFutureUse;
				}
				return (uint)(position/8);
			}
		}
		public uint ApplicationManagementTableStartAddress
		{
			get
			{
				uint position = 0;
				// Adds the 64-bit playlist header (32-bit length plus 11 + 1 + 1 + 19 bits) and
				// then 48 bits (6 bytes) per accessible playlist. Starting from 68 with no
				// playlists, this gives (544 + 64) / 8 = 76, and each playlist adds 6.
				position = (uint)(TableOfAccessiblePlayListsStartAddress*8 + SizeOfTableOfAccessiblePlayListsLength + SizeOfNumberOfAccPlayLists + SizeOfAccessToAllFlag + 
					SizeOfAutostartFirstPlayListFlag + SizeOfTableOfAccessiblePlayListsReservedForFutureUse);        
				for ( int i = 0; i < m_tableOfAccessiblePlayLists.NumberOfAccPlayLists; i++ )
				{
					position += SizeOfPlayListFileName + SizeOfTableOfAccessiblePlayListsReservedForWordAlign;
				}
				return (uint)(position/8);
			}
		}
		public uint KeyInterestTableStartAddress
		{
			get
			{
				uint position = 0;
				// Sums only the per-application bits first: 64 bits of control code, type,
				// padding, organization ID and application ID, then 48 bits of padding and
				// descriptor length, then the descriptor body, whose byte count comes from
				// DescriptorLength. An application with DescriptorLength 20 adds 64 + 48 + 160 =
				// 272 bits, i.e. 34 bytes. Every loop step builds a fresh Applications array.
				for ( int i = 0; i < m_applicationManagementTable.NumberOfApplications; i++ )
				{
					position += SizeOfApplicationControlCode + SizeOfApplicationType + SizeOfApplicationManagementTableReservedForWordAlign2 + SizeOfOrganizationID + SizeOfApplicationID;
					position += SizeOfApplicationManagementTableReservedForWordAlign1 + SizeOfDescriptorReservedForWordAlign1 + SizeOfDescriptorLength + ((uint)m_applicationManagementTable.Applications[i].ApplicationDescriptor.DescriptorLength)*8;
				}
				// Adds the 48-bit table header (32-bit length, 8-bit count, 8-bit padding) to the
				// per-application total. With the table at 76 and the application above: (608 + 48
				// + 272) / 8 = 116.
				uint ret = (uint)( ( ApplicationManagementTableStartAddress*8 + SizeOfApplicationManagementTableLength + SizeOfNumberOfApplications + SizeOfApplicationManagementTableReservedForWordAlign1 + position)/8 );            
				return ret;
			}
		}
		public uint FileAccessInfoStartAddress
		{
			get
			{
				// The key interest table is one 32-bit field, so this is always
				// KeyInterestTableStartAddress + 4.
				return (uint)((KeyInterestTableStartAddress*8 + SizeOfBDJKeyInterestTable)/8);
			}
		}

		public BDJTerminalInfo TerminalInfo
		{
			get
			{
				return m_terminalInfo;
			}
		}
		public BDJAppCacheInfo AppCacheInfo
		{
			get
			{
				return m_appCacheInfo;
			}
		}
		public BDJTableOfAccessiblePlayLists TableOfAccessiblePlayLists
		{
			get
			{
				return m_tableOfAccessiblePlayLists;
			}
		}
		public BDJApplicationManagementTable ApplicationManagementTable
		{
			get
			{
				return m_applicationManagementTable;
			}
		}
		/// <summary>
		/// Unlike the other sections, this one can be replaced outright; a null assignment is
		/// stored as is.
		/// </summary>
		public BDJKeyInterestTable KeyInterestTable
		{
			get
			{
				return m_keyInterestTable;
			}
			set
			{
				m_keyInterestTable = value;
			}
		}
		public BDJFileAccessInfo FileAccessInfo
		{
			get
			{
				return m_fileAccessInfo;
			}
		}

		public long ID
		{
			get
			{
				return this.m_id;
			}
			set
			{
				this.m_id = value;
			}
		}

		public Common.ObjectType ObjectType
		{
			get
			{
				return this.m_objectType;
			}
			set
			{
				this.m_objectType = value;
			}
		}

		public string Name
		{
			get
			{
				return this.m_name;
			}
			set 
			{
				this.m_name = value;
			}
		}

		public bool IsVirtual
		{
			get
			{
				return this.m_isVirtual;
			}
			set
			{
				this.m_isVirtual = value;
			}
		}

		public long ParentFolderID
		{
			get
			{
				return this.m_parentFolderID;
			}
			set
			{
				this.m_parentFolderID = value;
			}
		}

		public long ParentObjectID
		{
			get
			{
				return this.m_parentObjectID;
			}
			set
			{
				this.m_parentObjectID = value;
			}
		}
        public long BDID
        {
            get 
            { 
                return this.m_bdid; 
            }
            set 
            { 
                this.m_bdid = value; 
            }
        }
		public string FilePath
		{
			get
			{
				return this.m_filePath;
			}
			set
			{
				this.m_filePath = value;
			}
		}
		public bool UpdateFlag
		{
			get
			{
				return this.m_updateFlag;
			}
			set
			{
				this.m_updateFlag = value;
			}
		}

		public long FileSize
		{
			get
			{
				return this.m_fileSize;
			}
			set
			{
				m_fileSize = value;
			}
		}

		#endregion Property
		#region Method
		/// <summary>
		/// Formats BDID with at least five digits and leading zeros, e.g. 12 gives "00012"; values
		/// above 99999 keep all of their digits.
		/// </summary>
		public string GetBDJOFileName()
		{
			return this.m_bdid.ToString("00000");
		}
		public System.DateTime LastWriteTime
		{
			get
			{
				return this.m_lastwritetime ;
			}
			set
			{
				m_lastwritetime = value;
			}
		}

		public ulong GetFileSize()
		{
			ulong position = 0;
			// Ends the offset chain. The file access info is a 16-bit length followed by
			// DirectoryPathsLength bytes, plus one 8-bit pad when the total is not a multiple of
			// 16 bits. A length of 5 gives 16 + 40 = 56 bits, padded to 64, so the result is
			// FileAccessInfoStartAddress + 8; a length of 4 gives 48 bits and adds 6. A single pad
			// is enough because every part is a whole number of bytes.
			position = SizeOfDirectoryPathsLength + (uint)(m_fileAccessInfo.DirectoryPathsLength*8);
			if ( ( position % 16 ) != 0 )
			{
				position += SizeOfFileAccessInfoReservedForWordAlign;
			}
			return ( FileAccessInfoStartAddress*8 + position )/8;
		}
		#endregion Method
	}

	/// <summary>
	/// Fixed-size terminal settings: a font file number, a configuration ID limited to 1..6 and two
	/// mask flags.
	/// </summary>
	[Serializable]
	public class BDJTerminalInfo
	{
		#region Syntax

		private const uint SizeOfDefaultFontFileName = 40;
		private const uint SizeOfInitialHAViConfigurationID = 4;
		private const uint SizeOfMenuCallMask = 1;
		private const uint SizeOfTitleSearchMask = 1;
		private const uint SizeOfTerminalInfoReservedForFutureUse = 34;		

		/// <summary>
		/// Text form of the -1 font number; DefaultFontFileNameString converts between the two in
		/// both directions.
		/// </summary>
		public const string StringDefaultFontFileName = "*****";

		#endregion Syntax

		#region Variables

		/// <summary>
		/// Holds the font file number, or -1 while the "*****" text is in use; the constructor
		/// starts it at -1.
		/// </summary>
		long m_defaultFontFileName;
		byte m_initialHAViConfigurationID;
		bool m_menuCallMask;
		bool m_titleSearchMask;

		#endregion Variables

		public BDJTerminalInfo()
		{
			m_defaultFontFileName = -1;
			m_initialHAViConfigurationID = 1;
		}

		#region Property

		public uint Length
		{
			get 
			{
				uint len;

				// SizeOfLength(32) + SizeOfDefaultFontFileName(40) + SizeOfInitialHAViConfigurationID(4) + SizeOfMenuCallMask(1) + 
				// SizeOfTitleSearchMask(1) + SizeOfTerminalInfoReservedForFutureUse(34)
				len =  32+40+4+1+1+34;
				// Does not depend on any state: 112 / 8 always gives 14 bytes.
				return len/8;
			}
		}

		public long DefaultFontFileNameValue
		{
			get
			{
				return m_defaultFontFileName;
			}
			set
			{
				m_defaultFontFileName = value;
			}
		}
		public string DefaultFontFileNameString
		{
			get
			{
				// -1 maps back to the sentinel text; any other value is zero-padded to five
				// digits, so 3 reads as "00003".
				if ( m_defaultFontFileName == -1 )
				{
					return StringDefaultFontFileName;
				}
				return m_defaultFontFileName.ToString("00000");
			}
			set
			{
				// Text that is neither the sentinel nor a parsable 64-bit integer, including null,
				// ends in the empty catch, so the assignment silently keeps the previous value.
				try
				{
					if ( value == StringDefaultFontFileName )
					{
						m_defaultFontFileName = -1;
					}
					else
					{
						m_defaultFontFileName = System.Int64.Parse(value);
					}
				}
				catch
				{
				}
			}
		}
		public byte InitialHAViConfigurationID
		{
			set
			{
				// Both bounds are inclusive. A value of 0 or 7 throws with a localized message
				// looked up by key, and the stored value stays unchanged.
				if ( ( value < 1 ) ||  ( 6 < value ) )                
				{
					throw new Exception(MessageResourceAccessor.GetMessage("MustBe_1_6"));
				}
				m_initialHAViConfigurationID = value;
			}
			get
			{
				return m_initialHAViConfigurationID;
			}
		}	
		public bool MenuCallMask
		{
			set
			{
				m_menuCallMask = value;
			}
			get
			{
				return m_menuCallMask;
			}
		}
		public bool TitleSearchMask
		{
			set
			{
				m_titleSearchMask = value;
			}
			get
			{
				return m_titleSearchMask;
			}
		}	
		
		#endregion Property
	}

	/// <summary>
	/// An ordered list of cache entries, kept in insertion order, each counted as 12 bytes in the
	/// computed sizes.
	/// </summary>
	[Serializable]
	public class BDJAppCacheInfo
	{
		#region Syntax

		private const uint SizeOfNumberOfEntries = 8;
		private const uint SizeOfAppCacheInfoReservedForWordAlign = 8;
		private const uint SizeOfEntryType = 8;
		private const uint SizeOfRefToName = 40;
		private const uint SizeOfLanguageCode = 24;
		private const uint SizeOfAppCacheInfoReservedForFutureUse = 24;

		#endregion Syntax

		#region Variables

		System.Collections.ArrayList m_entries = new System.Collections.ArrayList();

		#endregion Variables

		public BDJAppCacheInfo()
		{

		}

		#region Property

		public uint Length
		{
			get 
			{
				uint len;

				// SizeOfNumberOfEntries(8) + SizeOfAppCacheInfoReservedForWordAlign(8) + SizeOfEntryType(8) +
				// SizeOfRefToName(40) + SizeOfLanguageCode(24) + SizeOfAppCacheInfoReservedForFutureUse(24)
				len =  (uint)(8+8 + NumberOfEntries*(8+40+24+24));
				// Counts the bytes after the 32-bit length field: 2 bytes of count and padding
				// plus 12 per entry, e.g. 3 entries give (16 + 288) / 8 = 38. BDJObject adds the
				// length field separately in its offsets.
				return len/8;
			}
		}
		public byte NumberOfEntries
		{
			get
			{
				byte ret;
				// In an unchecked context the cast keeps only the low 8 bits, so 256 entries would
				// read as 0 here and in every size built from this count.
				ret = (byte)( m_entries.Count );
				return ret;
			}
		}	
		public BDJEntry[] Entries
		{
			get
			{
				// Returns a new array on every read; changing that array leaves the list
				// untouched, so use AddEntry and RemoveEntry instead.
				return (BDJEntry[])m_entries.ToArray(typeof(BDJEntry));
			}			
		}
		#endregion Property
		#region Method

		public void AddEntry( BDJEntry entry )
		{
			m_entries.Add( entry );
		}
		public void RemoveEntry( long bdid, BDJEntryType type )
		{
			// Removes every entry whose BDID and type both match, not just the first. After a
			// removal the index steps back, so the element that moved into slot i is tested too.
			// Remove drops the first element equal to the match, and BDJEntry compares by
			// reference because it does not override Equals. Each pass builds a fresh Entries
			// array.
			for ( int i = 0; i < m_entries.Count; i ++ )
			{
				BDJEntry entry = Entries[i];
				if ( ( bdid == entry.RefToNameValue ) && ( type == entry.EntryType ) )
				{
					m_entries.Remove( entry );
					i--;
				}
			}
		}
		public void EraseEntry()
		{
			m_entries.Clear();
		}
		/// <summary>
		/// Returns the BDIDs of JAR-file entries in list order. Duplicates are kept, and an empty
		/// array comes back when there are no such entries.
		/// </summary>
		public long[] GetRefJarBDIDs()
		{			
			System.Collections.ArrayList refJarList = new System.Collections.ArrayList();
			
			foreach( BDJEntry entry in m_entries )
			{
				long bdid = entry.RefToNameValue;

				if ( entry.EntryType == BDJEntryType.JARFile )
				{
					refJarList.Add(bdid);
				}
			}

			long[] result = new long[refJarList.Count];

			int i = 0;

			foreach ( long refJar in refJarList )
			{
				result[i]= refJar ;
				i++;
			}

			return result;
		}

		#endregion Method
	}

	[Serializable]
	public class BDJEntry
	{
		#region Variables

		BDJEntryType m_entryType;
		long m_refToName;
		string m_languageCode;

		#endregion Variables

		public BDJEntry()
		{
			// New entries default to the JAR-file type, the only type that GetRefJarBDIDs reports.
			m_entryType = BDJEntryType.JARFile;
		}

		#region Property
		public BDJEntryType EntryType
		{
			get
			{
				return m_entryType;
			}
			set
			{
				m_entryType = value;
			}
		}
		public long RefToNameValue
		{
			get
			{
				return m_refToName;
			}
			set
			{
				m_refToName = value;
			}
		}
		public string RefToNameString
		{
			get
			{
				// Zero-padded to five digits, e.g. 42 gives "00042".
				return m_refToName.ToString("00000");
			}
			set
			{
				// A string that fails to parse as a 64-bit integer, or null, is ignored and the
				// old number stays.
				try
				{
					m_refToName = System.Int64.Parse(value);
				}
				catch
				{
				}
			}
		}
		public string LanguageCode
		{
			set
			{
				m_languageCode = value;
			}
			get
			{
				return m_languageCode;
			}
		}
		#endregion Property
	}

	[Serializable]
	public class BDJTableOfAccessiblePlayLists
	{
		#region Syntax

		private const uint SizeOfNumberOfAccPlayLists = 11;
		private const uint SizeOfAccessToAllFlag = 1;
		private const uint SizeOfAutostartFirstPlayListFlag = 1;
		private const uint SizeOfTableOfAccessiblePlayListsReservedForFutureUse = 19;
		private const uint SizeOfPlayListFileName = 40;
		private const uint SizeOfTableOfAccessiblePlayListsReservedForWordAlign = 8;

		#endregion Syntax

		#region Variables

		bool m_accessToAllFlag;
		bool m_autostartFirstPlayListFlag;
		System.Collections.ArrayList m_accessiblePlayLists = new System.Collections.ArrayList();

		#endregion Variables
		public BDJTableOfAccessiblePlayLists()
		{

		}

		#region Property

		/// <summary>
		/// Counts the bytes after the table's 32-bit length field: 4 bytes of count, flags and
		/// reserved bits, plus 6 per playlist. Two playlists give (32 + 96) / 8 = 16.
		/// </summary>
		public uint Length
		{
			get 
			{
				uint len;

				// SizeOfNumberOfAccPlayLists(11) + SizeOfAccessToAllFlag(1) + SizeOfAutostartFirstPlayListFlag(1) +
				// SizeOfTableOfAccessiblePlayListsReservedForFutureUse(19) +  SizeOfPlayListFileName(40) + SizeOfTableOfAccessiblePlayListsReservedForWordAlign(8)
				len = (uint)(32+NumberOfAccPlayLists*(40+8));
				return len/8;
			}
		}


		public ushort NumberOfAccPlayLists
		{
			get
			{
				ushort ret;
				// The count is cast to ushort, while the serialized count field declared above is
				// 11 bits wide.
				ret = (ushort)m_accessiblePlayLists.Count;
				return ret;
			}
		}
		public bool AccessToAllFlag
		{
			get
			{
				return m_accessToAllFlag;
			}
			set
			{
				m_accessToAllFlag = value;
			}
		}
		public bool AutostartFirstPlayListFlag
		{
			get
			{
				return m_autostartFirstPlayListFlag;
			}
			set
			{
				m_autostartFirstPlayListFlag = value;
			}
		}
		public BDJAccessiblePlayList[] AccessiblePlayLists
		{
			get
			{
				return (BDJAccessiblePlayList[])m_accessiblePlayLists.ToArray(typeof(BDJAccessiblePlayList));
			}
		}
		#endregion Property

		#region Method

		public void AddAccessiblePlayList( BDJAccessiblePlayList playList )
		{
			m_accessiblePlayLists.Add( playList );
		}
		/// <summary>
		/// Removes every playlist whose number equals bdid; stepping i back after a removal
		/// rechecks the element that moved into slot i.
		/// </summary>
		public void RemoveAccessiblePlayList( long bdid )
		{
			for( int i = 0; i < m_accessiblePlayLists.Count; i++ )
			{
				BDJAccessiblePlayList playList = AccessiblePlayLists[i];
				if ( bdid == playList.PlayListFileNameValue )
				{
					m_accessiblePlayLists.Remove( playList );
					i --;
				}
			}
		}
		public void ClearAccessiblePlayList()
		{	
			m_accessiblePlayLists.Clear();		
		}
		

		/// <summary>
		/// Copies the playlist numbers in list order, one per playlist, duplicates included; an
		/// empty table gives an empty array.
		/// </summary>
		public long[] GetRefPlayListBDIDs()
		{           
			long[] ref_ply_bdid = new long[m_accessiblePlayLists.Count];

			int i = 0;         
			foreach( BDJAccessiblePlayList accessibleList in m_accessiblePlayLists )
			{
				long tmp = accessibleList.PlayListFileNameValue;
				ref_ply_bdid[i] = tmp;
				i++;
			}

			return ref_ply_bdid;
		}		
		#endregion Method
	}

	[Serializable]
	public class BDJAccessiblePlayList
	{
		#region Variables

		long m_playListFileName;
		#endregion Variables

		public BDJAccessiblePlayList()
		{
				
		}

		#region Property
		public long PlayListFileNameValue
		{
			get
			{
				return m_playListFileName;
			}
			set
			{
				m_playListFileName = value;
			}
		}
		public string PlayListFileNameString
		{
			get
			{
				return m_playListFileName.ToString("00000");
			}
			set
			{
				try
				{
					// Parses as a 32-bit integer even though the field is a long, so text outside
					// the int range, non-numeric text or null leaves the old number unchanged.
					m_playListFileName = System.Int32.Parse(value);
				}
				catch
				{
				}
			}
		}
		#endregion Property
	}

	[Serializable]
	public class BDJApplicationManagementTable
	{
		#region Syntax

		private const uint SizeOfNumberOfApplications = 8;
		private const uint SizeOfApplicationManagementTableReservedForWordAlign1 = 8;
		private const uint SizeOfApplicationControlCode = 8;
		private const uint SizeOfApplicationType = 4;
		private const uint SizeOfApplicationManagementTableReservedForWordAlign2 = 4;
		private const uint SizeOfOrganizationID = 32;
		private const uint SizeOfApplicationID = 16;
		private const uint SizeOfDescriptorTag = 8;
		private const uint SizeOfDescriptorReservedForWordAlign1 = 8;
		private const uint SizeOfDescriptorLength = 32;

		#endregion Syntax

		#region Variables

		System.Collections.ArrayList m_applications = new System.Collections.ArrayList();

		#endregion Variables

		public BDJApplicationManagementTable()
		{

		}
        /// <summary>
        /// Counts the bytes after the table's 32-bit length field: for each application, 112 bits
        /// of fixed fields plus the descriptor body, then 16 more bits, which equal the 8-bit count
        /// and 8-bit padding that BDJObject adds after the length. One application with
        /// DescriptorLength 20 gives (272 + 16) / 8 = 36.
        /// </summary>
        public uint Length
        {
            get
            {
                uint len = 0;
                for ( int i = 0; i < NumberOfApplications; i ++ )
                {
                    // SizeOfApplicationControlCode(8) + SizeOfApplicationType(4) + SizeOfApplicationManagementTableReservedForWordAlign2(4) + 
                    // SizeOfOrganizationID(32) + SizeOfApplicationID(16)
                    len += 8 + 4 + 4 + 32 + 16;
                    // SizeOfApplicationManagementTableReservedForWordAlign1(8) + SizeOfDescriptorReservedForWordAlign1(8)+SizeOfDescriptorLength(32) +
                    // ApplicationDescriptor.DescriptorLength(x)
                    len += 8 + 8 + 32 + ((uint)(Applications[i].ApplicationDescriptor.DescriptorLength))*8;
                }
                uint total = len + SizeOfApplicationID;
                return total / 8;
            }
        }

	#region Property
		public byte NumberOfApplications
		{
			get
			{
				byte ret;
				// Like the other counts, this is cast to a byte without a check, so only 0..255
				// applications are reported as they are.
				ret = (byte)m_applications.Count;
				return ret;
			}
		}
        
		public BDJApplication[] Applications
		{
			get
			{
				return (BDJApplication[])m_applications.ToArray(typeof(BDJApplication));
			}
		}
		#endregion Property

		#region Method
		public void AddBDJApplication( BDJApplication application )
		{
			m_applications.Add( application );
		}
		/// <summary>
		/// Removes only the first application with a matching ID. The break is required because
		/// removing from an ArrayList and then continuing a foreach over it makes the next step
		/// throw InvalidOperationException.
		/// </summary>
		public void RemoveBDJApplication( long id )
		{
			foreach( BDJApplication bdj in m_applications )
			{
				if ( id == bdj.ID ) 
				{
					m_applications.Remove( bdj );
					break;
				}
			}
		}
		/// <summary>
		/// Returns the first application with a matching ID, or null when none matches.
		/// </summary>
		public BDJApplication GetBDJApplication( long id )
		{
			foreach( BDJApplication bdj in m_applications )
			{
				if ( id == bdj.ID ) 
				{
					return bdj;
				}
			}
			return null;
		}
		#endregion Method		
	}

	/// <summary>
	/// One application entry: control code, type, an identifier pair and a descriptor, plus asset
	/// identity fields for IAssetObject.
	/// </summary>
	[Serializable]
	public class BDJApplication : QuareTor.Common.Interface.IAssetObject
	{
		#region Variables
		
		BDJApplicationControlCode m_applicationControlCode;
		BDJApplicationType m_applicationType;
		BDJApplicationIdentifier m_applicationIdentifier =new BDJApplicationIdentifier();
		BDJApplicationDescriptor m_applicationDescriptor =new BDJApplicationDescriptor();
		long m_id;
		Common.ObjectType m_objectType;
		string m_name;
		bool m_isVirtual;		
		long m_parentObjectID;
		#endregion Variables

		/// <summary>
		/// Both constructors default to Autostart and the BDJApplication type and set
		/// ParentObjectID to -1; this one leaves ID at 0 and Name null.
		/// </summary>
		public BDJApplication()
		{
			m_parentObjectID = -1;
			m_objectType = Common.ObjectType.BDJApplication;
			m_applicationType = BDJApplicationType.BDJApplication;
			m_applicationControlCode = BDJApplicationControlCode.Autostart;
		}
		public BDJApplication( long ID, string name ) 
		{
			m_id = ID;
			// Only null is replaced, e.g. ID 3 gives "BDJApplication#3".
			if ( name == null )
			{
				m_name = "BDJApplication#" + ID.ToString();
			}
			else
			{
				m_name = name;
			}
			m_parentObjectID = -1;
			m_objectType = Common.ObjectType.BDJApplication;
			m_applicationType = BDJApplicationType.BDJApplication;
			m_applicationControlCode = BDJApplicationControlCode.Autostart;
		}
		#region Property

		public BDJApplicationControlCode ApplicationControlCode
		{
			set
			{
				m_applicationControlCode = value;
			}
			get
			{
				return m_applicationControlCode;
			}
		}

		public BDJApplicationType ApplicationType
		{
			set
			{
				m_applicationType = value;
			}
			get
			{
				return m_applicationType;
			}
		}

		/// <summary>
		/// The identifier and the descriptor are read-only references that are edited in place.
		/// Descriptor edits change DescriptorLength and so shift the owning BDJObject's later
		/// offsets.
		/// </summary>
		public BDJApplicationIdentifier ApplicationIdentifier
		{
			get
			{
				return m_applicationIdentifier;
			}
		}

		public BDJApplicationDescriptor ApplicationDescriptor
		{
			get
			{
				return m_applicationDescriptor;
			}
		}

		public long ID
		{
			get
			{
				return this.m_id;
			}
			set
			{
				this.m_id = value;
			}
		}

		public Common.ObjectType ObjectType
		{
			get
			{
				return this.m_objectType;
			}
			set
			{
				this.m_objectType = value;
			}
		}

		public string Name
		{
			get
			{
				return this.m_name;
			}
			set 
			{
				this.m_name = value;
			}
		}

		public bool IsVirtual
		{
			get
			{
				return this.m_isVirtual;
			}
			set
			{
				this.m_isVirtual = value;
			}
		}

		/// <summary>
		/// Always reads -1 because the setter discards its value.
		/// </summary>
		public long ParentFolderID
		{
			get
			{
				return -1;
			}
			set
			{

			}
		}

		public long ParentObjectID
		{
			get
			{
				return this.m_parentObjectID;
			}
			set
			{
				this.m_parentObjectID = value;
			}
		}
		#endregion Property
	}

	[Serializable]
	public class BDJApplicationIdentifier
	{
		#region Variables

		/// <summary>
		/// Typed to match the 32-bit organization ID and 16-bit application ID widths used in the
		/// table's size sums.
		/// </summary>
		uint m_organizationID;
		ushort m_applicationID;

		#endregion Variables

		public BDJApplicationIdentifier()
		{

		}

		#region Property

		public uint OrganizationID
		{
			set
			{
				m_organizationID = value;
			}
			get
			{
				return m_organizationID;
			}
		}
		public ushort ApplicationID
		{
			set
			{
				m_applicationID = value;
			}
			get
			{
				return m_applicationID;
			}
		}
		#endregion Property
	}

	/// <summary>
	/// Application descriptor body. Its variable parts are profiles, names, four strings and
	/// parameter groups, and DescriptorLength turns them into a byte count that the management
	/// table and BDJObject depend on.
	/// </summary>
	[Serializable]
	public class BDJApplicationDescriptor
	{
		#region Syntax

		const uint PositionOfDescriptor = 64;
		const uint SizeOfDescriptorReservedForFutureUse1 = 32;
		const uint SizeOfApplicationProfilesCount = 4;
		const uint SizeOfDescriptorReservedForWordAlign2 = 12;
		const uint SizeOfApplicationProfile = 16;
		const uint SizeOfVersionMajor = 8;
		const uint SizeOfVersionMinor = 8;
		const uint SizeOfVersionMicro = 8;		
		const uint SizeOfDescriptorReservedForWordAlign3 = 8;		
		const uint SizeOfApplicationPriority = 8;
		const uint SizeOfApplicationBinding = 2;
		const uint SizeOfVisibility = 2;
		const uint SizeOfDescriptorReservedForWordAlign4 = 4;
		const uint SizeOfNumberOfApplicationNameBytes = 16;
		const uint SizeOfApplicationLanguageCode = 24;
		const uint SizeOfApplicationNameLength = 8;
		const uint SizeOfApplicationNameByte = 8;
		const uint SizeOfDescriptorReservedForWordAlign5 = 8;
		const uint SizeOfApplicationIconLocatorLength = 8;
		const uint SizeOfApplicationIconLocatorByte = 8;
		const uint SizeOfDescriptorReservedForWordAlign6 = 8;
		const uint SizeOfApplicationIconFlags = 16;
		const uint SizeOfBaseDirectoryLength = 8;
		const uint SizeOfBaseDirectoryByte = 8;
		const uint SizeOfDescriptorReservedForWordAlign7 = 8;
		const uint SizeOfClasspathExtensionLength = 8;
		const uint SizeOfClasspathExtensionByte = 8;
		const uint SizeOfDescriptorReservedForWordAlign8 = 8;
		const uint SizeOfInitialClassNameLength = 8;
		const uint SizeOfInitialClassNameByte = 8;
		const uint SizeOfDescriptorReservedForWordAlign9 = 8;
		const uint SizeOfNumberOfOverallParameters = 8;
		const uint SizeOfNumberOfParameterBytes = 8;
		const uint SizeOfParameterByte = 8;
		const uint SizeOfDescriptorReservedForWordAlign10 = 8;

		#endregion Syntax

		#region Variables

		byte m_descriptorTag;
		byte m_applicationPriority;
		BDJApplicationBinding m_applicationBinding;
		byte m_visibility;
		string m_applicationIconLocator;
		ushort m_applicationIconFlags;
		string m_baseDirectory;
		string m_classpathExtension;
		string m_initialClassName;
		System.Collections.ArrayList m_applicationProfileInfos = new System.Collections.ArrayList();
		System.Collections.ArrayList m_applicationNameInfos = new System.Collections.ArrayList();
		System.Collections.ArrayList m_parameterInfos = new System.Collections.ArrayList();

		#endregion Variables

		public BDJApplicationDescriptor()
		{
			this.m_applicationBinding = BDJApplicationBinding.ServiceUnbound_0;
		}

		#region Property

		public byte DescriptorTag
		{
			get
			{
				return m_descriptorTag;
			}
			set
			{
				m_descriptorTag = value;
			}
		}
		public uint DescriptorLength
		{
			get
			{
				// Walks the body in bits, padding each variable part to a 16-bit boundary. With no
				// profiles, names, strings or parameters: 48, +32 = 80, +8 = 88 padded to 96, +24
				// = 120 padded to 128, +8 = 136 padded to 144, +8 = 152 padded to 160, +8 = 168
				// padded to 176, i.e. 22 bytes.
				uint position = 0;

				position += SizeOfDescriptorReservedForFutureUse1 + SizeOfApplicationProfilesCount + SizeOfDescriptorReservedForWordAlign2;

				for ( int i = 0; i < ApplicationProfilesCount; i++ )
				{
					// Each profile adds 48 bits: a 16-bit profile, three 8-bit version parts and 8
					// bits of padding.
					position += SizeOfApplicationProfile + SizeOfVersionMajor + SizeOfVersionMinor + SizeOfVersionMicro + SizeOfDescriptorReservedForWordAlign3;
				}

				// 32 Descriptor_reserved_for_future_use
				position += SizeOfDescriptorReservedForFutureUse1;

				for ( int i = 0; i < NumberOfApplicationNames; i++ )
				{
					// 32 Descriptor_reserved_for_future_use
					position += SizeOfDescriptorReservedForFutureUse1+ ((uint)ApplicationNameInfos[i].ApplicationNameLength)*8;
				}

				// 16byte align
				if ( ( position % 16 ) != 0 )
				{
					// One 8-bit pad reaches a 16-bit boundary only because position is always a
					// whole number of bytes at this point.
					position += 8;
				}

				position +=	SizeOfApplicationIconLocatorLength + ( ( (uint)ApplicationIconLocatorLength )*8 );

				// 16byte align
				if ( ( position % 16 ) != 0 )
				{
					position += 8;
				}

				// This step adds the 24-bit SizeOfApplicationLanguageCode constant plus 8 bits per
				// base-directory character.
				position +=	SizeOfApplicationLanguageCode + ( ( (uint)BaseDirectoryLength )*8 );

				// 16byte align
				if ( ( position % 16 ) != 0 )
				{
					position += 8;
				}

				position +=	SizeOfClasspathExtensionLength + ( ( (uint)ClasspathExtensionLength )*8 );

				// 16byte align
				if ( ( position % 16 ) != 0 )
				{
					position += 8;
				}

				position +=	SizeOfInitialClassNameLength + ( ( (uint)InitialClassNameLength )*8 );

				// 16byte align
				if ( ( position % 16 ) != 0 )
				{
					position += 8;
				}

				position +=	SizeOfNumberOfOverallParameters;

				for ( uint i = 0; i < NumberOfOverallParameters; i ++ )
				{
					// Each parameter group adds 8 bits plus 8 per unit of its NumberOfParameters.
					position += SizeOfNumberOfParameterBytes + ( ( (uint)ParameterInfos[i].NumberOfParameters )*8 );
				}

				if ( ( position % 16 ) != 0 )
				{
					position += 8;
				}
				// Returns bytes; the callers multiply this by 8 again before adding it to their
				// bit totals.
				uint ret = position/8;
				return ret;
			}
		}
		public byte ApplicationProfilesCount
		{
			get
			{
				byte ret;
				ret = (byte)m_applicationProfileInfos.Count;
				return ret;
			}
		}
		public BDJApplicationProfileInfo[] ApplicationProfileInfos
		{
			get
			{
				return (BDJApplicationProfileInfo[])m_applicationProfileInfos.ToArray(typeof(BDJApplicationProfileInfo));
			}
		}
		public byte ApplicationPriority
		{
			get
			{
				return m_applicationPriority;
			}
			set
			{
				m_applicationPriority = value;
			}
		}
		public BDJApplicationBinding ApplicationBinding
		{
			get
			{
				return m_applicationBinding;
			}
			set
			{
				m_applicationBinding = value;
			}
		}
		public byte Visibility
		{
			get
			{
				return m_visibility;
			}
			set
			{
				// The byte type rules out negatives, so only values above 3 throw, using a
				// localized message; the old value stays.
				if ( value > 3 ) 
				{
					throw new Exception(MessageResourceAccessor.GetMessage("MustBe_0_3"));
				}
				m_visibility = value;
			}
		}
		public ushort NumberOfApplicationNames
		{
			get
			{
				ushort ret;
				ret = (ushort)m_applicationNameInfos.Count;
				return ret;
			}
		}
		public BDJApplicationNameInfo[] ApplicationNameInfos
		{
			get
			{
				return (BDJApplicationNameInfo[])m_applicationNameInfos.ToArray(typeof(BDJApplicationNameInfo));
			}
		}

		public byte ApplicationIconLocatorLength
		{
			get
			{
				// A null locator counts as 0. The length counts UTF-16 characters, not encoded
				// bytes, and the byte cast keeps only the low 8 bits.
				if ( this.ApplicationIconLocator == null )
				{
					return 0;
				}
				byte ret;
				ret = (byte)ApplicationIconLocator.Length;
				return ret;
			}
		}
		public string ApplicationIconLocator
		{
			get
			{
				return m_applicationIconLocator;
			}
			set
			{
				m_applicationIconLocator = value;
			}
		}
		public ushort ApplicationIconFlags
		{
			get
			{
				return m_applicationIconFlags;
			}
			set
			{
				m_applicationIconFlags = value;
			}
		}
		public byte BaseDirectoryLength
		{
			get
			{				
				// Same rules as ApplicationIconLocatorLength: null gives 0, characters are
				// counted, and only the low 8 bits are kept.
				if ( this.BaseDirectory == null )
				{
					return 0;
				}
				byte ret;
				ret = (byte)BaseDirectory.Length;
				return ret;
			}
		}
		public string BaseDirectory
		{
			get
			{				
				return m_baseDirectory;
			}
			set
			{
				m_baseDirectory = value;
			}
		}
		public byte ClasspathExtensionLength
		{
			get
			{
				// Same rules: null gives 0, characters are counted, and only the low 8 bits are
				// kept.
				if (this.ClasspathExtension==null)
				{
					return 0;
				}

				byte ret;
				ret = (byte)ClasspathExtension.Length;
				return ret;
			}
		}
		public string ClasspathExtension
		{
			get
			{				
				return m_classpathExtension;
			}
			set
			{
				m_classpathExtension = value;
			}
		}
		public byte InitialClassNameLength
		{
			get
			{
				// Same rules: null gives 0, characters are counted, and only the low 8 bits are
				// kept.
				if ( this.InitialClassName == null )
				{
					return 0;
				}
				byte ret;
				ret = (byte)InitialClassName.Length;
				return ret;
			}
		}
		public string InitialClassName
		{
			get
			{				
				return m_initialClassName;
			}
			set
			{
				m_initialClassName = value;
			}
		}
		public byte NumberOfOverallParameters
		{
			get
			{
				byte ret;
				// Cast to a byte without a check, like the other counts; DescriptorLength loops
				// this many times over ParameterInfos.
				ret = (byte)m_parameterInfos.Count;
				return ret;
			}
		}
		public BDJParameterInfo[] ParameterInfos
		{
			get
			{
				return (BDJParameterInfo[])m_parameterInfos.ToArray(typeof(BDJParameterInfo));
			}
		}

		#endregion Property
        #region Method

		public void AddApplicationProfileInfo( BDJApplicationProfileInfo profileInfo )
		{
			m_applicationProfileInfos.Add( profileInfo );
		}
		/// <summary>
		/// Removes only the first match; the break avoids continuing a foreach over a list that has
		/// just changed.
		/// </summary>
		public void RemoveApplicationProfileInfo( long id )
		{
			foreach( BDJApplicationProfileInfo profile in m_applicationProfileInfos )
			{
				if ( id == profile.ID ) 
				{
					m_applicationProfileInfos.Remove( profile );
					break;
				}
			}
		}
		/// <summary>
		/// Returns the first profile with a matching ID, or null.
		/// </summary>
		public BDJApplicationProfileInfo GetBDJApplicationProfileInfo( long id )
		{
			foreach( BDJApplicationProfileInfo profile in m_applicationProfileInfos )
			{
				if ( id == profile.ID ) 
				{
					return profile;
				}
			}
			return null;
		}
		public void AddApplicationNameInfo( BDJApplicationNameInfo nameInfo )
		{
			m_applicationNameInfos.Add( nameInfo );
		}
		/// <summary>
		/// Removes only the first name with a matching ID and breaks for the same reason as
		/// RemoveApplicationProfileInfo.
		/// </summary>
		public void RemoveApplicationNameInfo( long id )
		{
			foreach( BDJApplicationNameInfo name in m_applicationNameInfos )
			{
				if ( id == name.ID ) 
				{
					m_applicationNameInfos.Remove( name );
					break;
				}
			}
		}
		public void ClearBDJParameterInfo()
		{
			// Removes all parameter groups, so DescriptorLength then adds only the 8-bit count for
			// them.
			m_parameterInfos.Clear();
		}
		public void AddBDJParameterInfo( BDJParameterInfo bdjParameter )
		{
			m_parameterInfos.Add( bdjParameter );
		}

		/// <summary>
		/// Returns the first name with a matching ID, or null when none matches.
		/// </summary>
		public BDJApplicationNameInfo GetApplicationNameInfo ( long id )
		{
			foreach( BDJApplicationNameInfo name in m_applicationNameInfos )
			{
				if ( id == name.ID ) 
				{
					return name;
				}
			}
			return null;
		}
        #endregion Method
	}
}
