/*
 * Builds the index.bdmv file: the public setters fill an in-memory tree of first playback, top
 * menu, title list and provider identifier. Write then serializes that tree in one pass through
 * the WriterBase helpers. Write computes the indexes length from the title count before anything
 * is written, because both the header's extension address and the first field of the indexes block
 * depend on it. Write_Indexes packs the indexes block into a byte buffer with CBitAccess and
 * SetBDJOFileName and writes it whole, and a zero length field closes the file. Setters take
 * effect only if called before Write, and titles are emitted in the order they were added.
 */
using System;

using QuareTor.Objects.BD;
using QuareTor.Common.Exceptions;

namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// Summary description for Index_bdmv.
	/// </summary>
	public class Index_bdmvWriter : WriterBase
	{
		#region PRIVATE CLASSES
		/// <summary>
		/// One title entry. Object type 1 makes Write_Indexes use the HDMV fields and any other
		/// value the BDJ fields, so only one pair is meaningful per entry.
		/// </summary>
		private class Title
		{
			public byte				Title_object_type;
			public byte				Title_access_type;
			
			public byte				HDMV_Title_playback_type;	//for HDMV
			public ushort			Title_mobj_id_ref;
			
			public byte				BDJ_Title_playback_type;
			public string			Title_bdjo_file_name;
		}

		private class FirstPlayback
		{
			public byte				FirstPlayback_object_type;
			
			public byte				HDMV_Title_playback_type;	//for HDMV - object type
			public ushort			FirstPlayback_mobj_id_ref;
			
			public byte				BDJ_Title_playback_type;
			public string			FirstPlayback_bdjo_file_name;
		}

		/// <summary>
		/// The initializers supply the playback types written for the top menu, since
		/// SetTopMenu_HDMV and SetTopMenu_BDJ set only the object type and the reference.
		/// </summary>
		private class TopMenu
		{
			public byte				TopMenu_object_type;
			
			public byte				HDMV_Title_playback_type	= 0x1;	//for HDMV - object type
			public ushort			TopMenu_mobj_id_ref;
			
			public byte				BDJ_Title_playback_type		= 0x3;	//for BDJT - object type
			public string			TopMenu_bdjo_file_name;
		}

		private class Indexes
		{
			/// <summary>
			/// Byte count of the indexes block after its own 4-byte length field; Write fills it
			/// in.
			/// </summary>
			public uint				length;
			public FirstPlayback	fp;
			public TopMenu			tm;
			public System.Collections.ArrayList	Titles;
		}

		private class AppInfoBDMV
		{
			/// <summary>
			/// Counts the bytes after this field: 2 reserved bytes plus the 32-byte provider
			/// identifier.
			/// </summary>
			public uint		length;
			public byte[]	provider_identifier;
		}

		private class Index_bdmv
		{
			public AppInfoBDMV	appInfoBdmv;
			public Indexes		indexes;
		}
		#endregion


		#region PRIVATE ATTRIBUTES
		/// <summary>
		/// 78 bytes: the 40-byte header (type, version, two addresses, 24 reserved bytes) plus the
		/// AppInfo block of 4 + 2 + 32 bytes. This holds only while the provider identifier is 32
		/// bytes long.
		/// </summary>
		private const uint INDEXES_START_ADDRESS			= 0x4E;

		/// <summary>
		/// Each entry comes to 96 bits in Write_Indexes whichever branch is taken, e.g. HDMV: 2 +
		/// 30 + 2 + 14 + 16 + 32.
		/// </summary>
		private const uint SIZEOF_FIRSTPLAYBACK				= 12;
		private const uint SIZEOF_TOPMENU					= 12;
		private const uint SIZEOF_TITLE						= 12;
		private byte[]	TYPE_INDICATOR = new byte[] { 0x49, 0x4E, 0x44, 0x58 };//"INDX"
		#endregion


		#region PRIVATE VARIABLES
		private Index_bdmv	m_index_bdmv;
		#endregion 


		#region CONSTRUCTORS
		public Index_bdmvWriter()
		{
			m_index_bdmv					= new Index_bdmv();
			m_index_bdmv.appInfoBdmv		= new AppInfoBDMV();
			// 34 = 2 reserved bytes + 32-byte provider identifier, matching what Write emits after
			// this field.
			m_index_bdmv.appInfoBdmv.length	= 34;	//for now
			m_index_bdmv.indexes			= new Indexes();
			m_index_bdmv.indexes.fp			= new FirstPlayback();
			m_index_bdmv.indexes.tm			= new TopMenu();
			m_index_bdmv.indexes.Titles		= new System.Collections.ArrayList();
		}
		#endregion


		#region PUBLIC METHODS
		public void SetFirstPlayback_HDMV( 
								TitlePlaybackType	titlePlaybackType, 
								ushort	firstPlaybackMobjId)
		{
			// Object type 1 selects the HDMV layout in Write_Indexes. Without any SetFirstPlayback
			// call the type stays 0, and the BDJ branch writes zeros.
			m_index_bdmv.indexes.fp.FirstPlayback_object_type		= 1;
			m_index_bdmv.indexes.fp.HDMV_Title_playback_type		= (byte)titlePlaybackType;
			m_index_bdmv.indexes.fp.FirstPlayback_mobj_id_ref		= firstPlaybackMobjId;
		}

		public void SetFirstPlayback_BDJ( 
								TitlePlaybackType	titlePlaybackType, 
								string	bdjoFileName)
		{
			// Type 2 selects the BDJ layout; only the first five characters of bdjoFileName are
			// written.
			m_index_bdmv.indexes.fp.FirstPlayback_object_type		= 2;
			m_index_bdmv.indexes.fp.BDJ_Title_playback_type			= (byte)titlePlaybackType;
			m_index_bdmv.indexes.fp.FirstPlayback_bdjo_file_name	= bdjoFileName;

		}

		/// <summary>
		/// If user wants to use default top menu, than do not call this method.
		/// </summary>
		/// <param name="topMenuMobjId"></param>
		public void SetTopMenu_HDMV( ushort	topMenuMobjId)
		{
			// HDMV_Title_playback_type keeps its initializer of 0x1 here, because this method does
			// not set it.
			m_index_bdmv.indexes.tm.TopMenu_object_type		= 1;
			m_index_bdmv.indexes.tm.TopMenu_mobj_id_ref		= topMenuMobjId;
		}

		/// <summary>
		/// If user wants to use default top menu, than do not call this method.
		/// </summary>
		/// <param name="bdjoFileName"></param>
		public void SetTopMenu_BDJ( string	bdjoFileName)
		{
			// An unset top menu keeps type 0 and still goes through the BDJ branch, written with
			// playback type 0x3 and a zero-filled name.
			m_index_bdmv.indexes.tm.TopMenu_object_type				= 2;
			m_index_bdmv.indexes.tm.TopMenu_bdjo_file_name			= bdjoFileName;
		}

		public void SetTitle_HDMV( 
				TitleAccessType		titleAccessType,
				TitlePlaybackType	titlePlaybackType, 
				ushort				titleMobjId)
		{
			Title		title				= new Title();
		
			title.Title_object_type			= 1;
			title.Title_access_type			= (byte)titleAccessType;

			title.HDMV_Title_playback_type	= (byte)titlePlaybackType;
			title.Title_mobj_id_ref			= titleMobjId;
			
			// Each call appends, so duplicates are kept, and titles are written in the order of
			// these calls.
			m_index_bdmv.indexes.Titles.Add(title);
		}

		public void SetTitle_BDJ( 
				TitleAccessType		titleAccessType,
				TitlePlaybackType	titlePlaybackType, 
				string				bdjoFileName)
		{
			Title		title				= new Title();
			
			title.Title_object_type			= 2;
			title.Title_access_type			= (byte)titleAccessType;

			title.BDJ_Title_playback_type	= (byte)titlePlaybackType;
			title.Title_bdjo_file_name		= bdjoFileName;

			m_index_bdmv.indexes.Titles.Add(title);
		}
		   
			
		public void SetProviderIdentifier(byte[] providerIdentifier)
		{
			// Stored as given and written raw by Write. It must be non-null and 32 bytes long for
			// INDEXES_START_ADDRESS and the AppInfo length to hold.
			m_index_bdmv.appInfoBdmv.provider_identifier = providerIdentifier;
		}
		   
		public void Write(string outputPath)
		{
			try
			{
				// Appends a backslash and the fixed file name. An existing file is replaced
				// because Open uses FileMode.Create.
				Open(outputPath + "\\index.bdmv");

				// 2 counts the 2-byte title count; the 4-byte length field is not included. With 3
				// titles the length is 2 + 12 + 12 + 36 = 62.
				m_index_bdmv.indexes.length			= 2 + SIZEOF_FIRSTPLAYBACK + SIZEOF_TOPMENU + SIZEOF_TITLE * (uint)m_index_bdmv.indexes.Titles.Count;

				WriteByteArray(TYPE_INDICATOR);
				WriteVersionNumber();
				WriteInteger(INDEXES_START_ADDRESS, 32);//start of indexes block 4Bytes
				// The extension block follows the indexes and its 4-byte length field, e.g. 78 +
				// 62 + 4 = 144.
				WriteInteger(INDEXES_START_ADDRESS + m_index_bdmv.indexes.length + 4, 32);//Extention Data block 4Bytes
				// 24 reserved bytes bring the header to 40 bytes before the AppInfo block.
				WriteReservedForFutureUse(24 * 8);
				WriteInteger(m_index_bdmv.appInfoBdmv.length, 32);			//4Bytes
				WriteReservedForFutureUse16();
				WriteByteArray(m_index_bdmv.appInfoBdmv.provider_identifier); //32Bytes

				Write_Indexes();
				Write_ExtensionData();

				Close();
			}
			catch(System.Exception e)
			{
				// Close checks the writer and stream for null, so it can run even when Open
				// failed.
				Close();
				throw e;
			}
		}
		#endregion


		#region PRIVATE METHODS
		private void Write_Indexes()
		{
			// The extra 4 bytes hold the length field itself; with 3 titles the buffer is 62 + 4 =
			// 66 bytes.
			byte[]		indexes_bytes		= new byte[m_index_bdmv.indexes.length + 4] ;
			CBitAccess	indexesBitAccess	= new CBitAccess(indexes_bytes);


			//0+ : Length
			indexesBitAccess.SetValue(m_index_bdmv.indexes.length, 32);
			
			//32-: FirstPlayback
			indexesBitAccess.SetValue(m_index_bdmv.indexes.fp.FirstPlayback_object_type, 2);
			indexesBitAccess.SetValue(0, 30);
			// Every value other than 1, including the unset 0, takes the BDJ branch. Both branches
			// fill the remaining 64 bits, so the entry stays 12 bytes.
			if (m_index_bdmv.indexes.fp.FirstPlayback_object_type == 1)
			{
				indexesBitAccess.SetValue(m_index_bdmv.indexes.fp.HDMV_Title_playback_type, 2);
				indexesBitAccess.SetValue(0, 14);
				indexesBitAccess.SetValue(m_index_bdmv.indexes.fp.FirstPlayback_mobj_id_ref, 16);
				indexesBitAccess.SetValue(0, 32);
			}
			else
			{
				indexesBitAccess.SetValue(m_index_bdmv.indexes.fp.BDJ_Title_playback_type, 2);
				indexesBitAccess.SetValue(0, 14);
				SetBDJOFileName(indexesBitAccess, m_index_bdmv.indexes.fp.FirstPlayback_bdjo_file_name);
				indexesBitAccess.SetValue(0, 8);
			}
			
			//96-: TopMenu
			indexesBitAccess.SetValue(m_index_bdmv.indexes.tm.TopMenu_object_type, 2);
			indexesBitAccess.SetValue(0, 30);
			// Same layout as the first playback; the playback type comes from the TopMenu
			// initializers.
			if (m_index_bdmv.indexes.tm.TopMenu_object_type == 1)
			{
				indexesBitAccess.SetValue(m_index_bdmv.indexes.tm.HDMV_Title_playback_type, 2);
				indexesBitAccess.SetValue(0, 14);
				indexesBitAccess.SetValue(m_index_bdmv.indexes.tm.TopMenu_mobj_id_ref, 16);
				indexesBitAccess.SetValue(0, 32);
			}
			else
			{
				indexesBitAccess.SetValue(m_index_bdmv.indexes.tm.BDJ_Title_playback_type, 2);
				indexesBitAccess.SetValue(0, 14);
				SetBDJOFileName(indexesBitAccess, m_index_bdmv.indexes.tm.TopMenu_bdjo_file_name);
				indexesBitAccess.SetValue(0, 8);
			}

			//160-:Number of Titles
			indexesBitAccess.SetValue((uint)m_index_bdmv.indexes.Titles.Count, 16);
			
			//Title[0]....n
			Title	title;
			// Each title adds 2 + 2 + 28 bits of type fields and the same 64-bit payload as above,
			// which gives the 12 bytes counted in SIZEOF_TITLE.
			for (uint i = 0; i < m_index_bdmv.indexes.Titles.Count; i++)
			{
				title = (Title)m_index_bdmv.indexes.Titles[(int)i];
				indexesBitAccess.SetValue(title.Title_object_type, 2);
				indexesBitAccess.SetValue(title.Title_access_type, 2);
				indexesBitAccess.SetValue(0, 28);
				if (title.Title_object_type == 1)
				{
					indexesBitAccess.SetValue(title.HDMV_Title_playback_type, 2);
					indexesBitAccess.SetValue(0, 14);
					indexesBitAccess.SetValue(title.Title_mobj_id_ref, 16);
					indexesBitAccess.SetValue(0, 32);
				}
				else
				{
					indexesBitAccess.SetValue(title.BDJ_Title_playback_type, 2);
					indexesBitAccess.SetValue(0, 14);
					SetBDJOFileName(indexesBitAccess, title.Title_bdjo_file_name);
					indexesBitAccess.SetValue(0, 8);
				}
			}
			
			// Written in one call right after the AppInfo block, so it starts at
			// INDEXES_START_ADDRESS.
			m_bw.Write(indexes_bytes);
		}
		
		private void Write_ExtensionData()
		{
			// A zero 32-bit length marks the extension block as empty; it begins at the address
			// written in the header.
			m_bw.Write(System.Convert.ToUInt32(0));			
		}

		private void SetBDJOFileName(CBitAccess bitAccess, string fileName)
		{
			if (fileName != null)
			{
				// Writes exactly 40 bits: the first five characters, each in 8 bits. A name
				// shorter than five characters makes the indexer throw, while longer names are
				// cut.
				for (int i = 0; i < 5; i++)
					bitAccess.SetValue(fileName[i], 8);
			}
			else
			{
				// A null name is written as five zero bytes, which is what an unset first playback
				// or top menu gets.
				for (int i = 0; i < 5; i++)
					bitAccess.SetValue(0, 8);
			}
		}
		#endregion
	}
}
