/*
 * Builds the MovieObject.bdmv file from movie objects added by SetMovieObject, each holding three
 * flags and a list of raw navigation commands. Write first sums the per-object byte lengths,
 * because the header's extension address and the object section length both depend on that sum. It
 * then writes the 40-byte header, the object section via Write_MovieObjects, and a zero extension
 * length. Objects are written in the order they were added.
 */
using System;
using System.Collections;

using QuareTor.Common.Exceptions;

namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// Summary description for MovieObject_bdmvWriter.
	/// </summary>
	public class MovieObject_bdmvWriter : WriterBase
	{
		#region PRIVATE CLASSES
		private class MovieObject
		{
			/// <summary>
			/// Byte size of this object when written: a 4-byte fixed header plus 12 bytes per
			/// command.
			/// </summary>
			public uint	mo_length;
			public uint	resume_intention_flag;
			public uint	menu_call_mask;
			public uint	title_search_mask;
			public ArrayList	navigation_command;		//'byte[]' type object is added
		}


		private class MovieObjects
		{
			/// <summary>
			/// Bytes after the 4-byte length field: 4 reserved, 2 for the count, then every object.
			/// </summary>
			public uint	length;
			public ArrayList	MovieObject;
		}


		private class MovieObject_bdmv
		{
			public MovieObjects	movieObjects;
		}

		#endregion


		#region PRIVATE ATTRIBUTES
		/// <summary>
		/// 40 = 4-byte type + 4-byte version + 4-byte extension address + 28 reserved bytes.
		/// </summary>
		private const uint	MOVIEOBJECTS_START_ADDRESS			= 0x28;

		private byte[]	TYPE_INDICATOR = new byte[] { 0x4D, 0x4F, 0x42, 0x4A };//"MOBJ"
		#endregion


		#region PRIVATE VARIABLES
		private MovieObject_bdmv	m_MovieObject_bdmv;		
		#endregion 


		#region CONSTRUCTORS
		public MovieObject_bdmvWriter()
		{
			m_MovieObject_bdmv						= new MovieObject_bdmv();
			m_MovieObject_bdmv.movieObjects			= new MovieObjects();
			m_MovieObject_bdmv.movieObjects.MovieObject	= new ArrayList();
		}
		#endregion


		#region PUBLIC METHODS
		/// <summary>
		/// 'navigation_command' should be arrayList of 'byte[]' type object to be added
		/// </summary>
		/// <param name="resume_intention_flag"></param>
		/// <param name="menu_call_mask"></param>
		/// <param name="title_search_mask"></param>
		/// <param name="navigation_command"></param>
		public void SetMovieObject(	uint resume_intention_flag,
									uint menu_call_mask,
									uint title_search_mask,
									System.Collections.ArrayList navigation_command)
		{
			MovieObject		movieObject						= new MovieObject();						
			
			movieObject.resume_intention_flag				= resume_intention_flag;
			movieObject.menu_call_mask						= menu_call_mask;
			movieObject.title_search_mask					= title_search_mask;
			movieObject.navigation_command					= navigation_command;
			// Assumes every command is 12 bytes: e.g. 3 commands give (32 + 288) / 8 = 40 bytes.
			// navigation_command must not be null, since Count is read here.
			movieObject.mo_length							= (32 + 96 * (uint)movieObject.navigation_command.Count) / 8;

			m_MovieObject_bdmv.movieObjects.MovieObject.Add(movieObject);
		}
		   
		public void Write(string outputPath)
		{
			try
			{
				Open(outputPath + "\\MovieObject.bdmv");
				
				//calculate the length of whole object section.
				uint	sum_of_mo_lengths		= 0;//the number of bytes
				for (int i = 0; i < m_MovieObject_bdmv.movieObjects.MovieObject.Count; i++)
				{
					MovieObject		movieObject				= (MovieObject)m_MovieObject_bdmv.movieObjects.MovieObject[i];
					sum_of_mo_lengths						+= movieObject.mo_length;
				}
				//+4:reserved for future use, +2:number of movie objects
				m_MovieObject_bdmv.movieObjects.length		= 2 + 4 + sum_of_mo_lengths;
				
				//write header;
				WriteByteArray(TYPE_INDICATOR);
				WriteVersionNumber();
				// Extension data starts after the section and its length field. One object with 3
				// commands gives length 2 + 4 + 40 = 46 and address 40 + 46 + 4 = 90.
				WriteInteger(MOVIEOBJECTS_START_ADDRESS + m_MovieObject_bdmv.movieObjects.length + 4, 32);
				WriteReservedForFutureUse(28 * 8);

				Write_MovieObjects();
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
		private bool Write_MovieObjects()
		{
			//Write Object Section Header
			byte[]	movieObjects_bytes		= new byte[4 + 4 + 2];
			CBitAccess	bitAccess			= new CBitAccess(movieObjects_bytes);
			bitAccess.SetValue(m_MovieObject_bdmv.movieObjects.length, 32);
			bitAccess.SetValue(0, 32);
			// These 10 bytes are the length, 4 reserved bytes and the object count.
			bitAccess.SetValue((uint)m_MovieObject_bdmv.movieObjects.MovieObject.Count, 16);
			
			m_bw.Write(movieObjects_bytes);

			//Write all MOVIE_OBJECTs
			byte[]	MO_fixedHeader			= new byte[4];
			byte[]	MO_navigation_command	= new byte[12];
			for (int i = 0; i < m_MovieObject_bdmv.movieObjects.MovieObject.Count; i++)
			{
				MovieObject		movieObject				= (MovieObject)m_MovieObject_bdmv.movieObjects.MovieObject[i];
				// The 4-byte buffer is reused across objects. The 1 + 1 + 1 + 13 + 16 bits written
				// cover all 32 bits, so nothing from the previous object remains.
				bitAccess								= new CBitAccess(MO_fixedHeader);
				bitAccess.SetValue(movieObject.resume_intention_flag, 1);
				bitAccess.SetValue(movieObject.menu_call_mask, 1);
				bitAccess.SetValue(movieObject.title_search_mask, 1);
				bitAccess.SetValue(0, 13);
				bitAccess.SetValue((uint)movieObject.navigation_command.Count, 16);
				
				m_bw.Write(MO_fixedHeader);
				for (int j = 0; j < movieObject.navigation_command.Count; j++)
				{
					// Each element is cast to byte[] and written unchanged. Its size must be 12
					// bytes, or mo_length and the section length no longer match the file.
					MO_navigation_command = (byte[])movieObject.navigation_command[j];
					m_bw.Write(MO_navigation_command);			
				}
			}

			return true;
		}

		private bool Write_ExtensionData()
		{
			// A zero 32-bit length gives an empty extension block at the address written in the
			// header.
			m_bw.Write(System.Convert.ToUInt32(0));			
			return true;
		}
		#endregion
	}
}
