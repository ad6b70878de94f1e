/*
 * Defines the shared vocabulary for project data objects: an interface exposing each object's ID,
 * type code and name, a byte-backed enum of object type codes, and enums for encode types, DB file
 * formats and unique ID kinds. SortedScenarioInfos.Sort reads each scenario entry's user info type
 * and appends the entry to the list for that kind, so later writing can walk one kind at a time.
 */
using System.Collections;
using System.Xml.Schema;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
	public interface IDbDataObject
	{
		long GetId();
		bool IsIdFlg();
		/// <summary>
		/// The type code is returned as a byte, matching the byte backing of DbDataObjectType.
		/// </summary>
		byte GetDataObjectType();
		string GetName();
	}
	public enum DbDataObjectType : byte
	{
		FOLDER = 0x00,
		IG = 0x01,
		PG = 0x02,
		AUDIO = 0x03,
		VIDEO = 0x04,
		PLAYLIST = 0x05,
		PLAYITEM = 0x06,
		STILL_IMAGE = 0x07,
		SOUND = 0x08,
		FONT = 0x09,
		TITLE = 0x0a,
		MOVIE_OBJECT = 0x0b,
		CMD_LIST = 0x0c,
		UO_MASK_TABLE = 0x0d,
		PLMARK = 0x0e,
		SUB_PATH = 0x0f,
		SUB_PLAYITEM = 0x10,
		IG_EPOCH = 0x11,
		PG_EPOCH = 0x12,
		IG_DISPLAY_SET = 0x13,
		PG_DISPLAY_SET = 0x14,
		IG_PAGE = 0x15,
		PG_PAGE = 0x16,
		BOG = 0x17,
		BO = 0x18,
		IGPG_PALETTE = 0x19,
		TEXTST_PALETTE = 0x1a,
		EFFECT_SEQUENCE = 0x1b,
		EFFECT = 0x1c,
		WINDOW = 0x1d,
		COMPOSITION_OBJECT = 0x1e,
		TEXT_SUBTITLE = 0x1f,
		DIALOG_STYLE = 0x20,
		REGION_STYLE = 0x21,
		USER_CONTROL_STYLE = 0x22,
		DIALOG_PRESENTATION = 0x23,
		DIALOG_REGION = 0x24,
		REGION_SUBTITLE = 0x25,
		CLIP_INFO = 0x26,
		FIRST_PLAYBACK = 0x27,
		TOP_MENU = 0x28,
		UNKNOWN = 0x29,
		BDJO = 0x2a,
		JAR = 0x2b,
		PIP_METADATA = 0x2c,
		DOWN_MIX_COEFFICIENT = 0x2d,
		BDJ_APPLICATION = 0x2e,
		BDJ_APPLICATION_NAME = 0x2f,
		BDJ_PROFILE = 0x30,
	}
	public enum InterleaveGroupType : byte
	{
		Sequence = 0x00,
		Interleave = 0x01,
	}

	/// <summary>
	/// Members have no explicit values, so each takes its position counting from Unknown as 0;
	/// BDJProjectWriter writes these integers into the XML, so inserting or reordering members
	/// changes what is written.
	/// </summary>
	public enum DbEncodeType
	{
		Unknown,
		Video_MPEG2,
		Video_MPEG4AVC,
		Video_VC1,
		Audio_Wave,
		Audio_AC3,
		Audio_DTS,
		Audio_DTSHD,
		PresentionGraphics,
		InteractiveGraphics,
		TextSubtitle,
		Still_TIFF,
		Still_PNG,
		Still_ODSImage,
		Font_OpenType,
		Sound_Wave,
		Audio_DolbyLossless,
		Audio_DolbyDigitalPlus_Primary,
		Audio_DolbyDigitalPlus_Secondary,
		Audio_DTSHDLBR_Secondary,
		Jar,
	}
	internal enum DBFileFormat
	{
		Standard,
		ForBDJEditor,
	}

	public enum UniqueIDType
	{
		PlayListBDID,
		TitleBDID,
		MovieObjectBDID,
		ClipInfoBDID,
		SoundID,
		FontFileNameID,
		BDJObjectBDID,
		JarBDID,
	}

	public partial class ProjectWriter
	{
		private partial class SortedScenarioInfos
		{
			// シナリオを分類する
			private void Sort(ICollection scenarioInfos)
			{
				// The foreach casts each element to DbScenarioObjectInfo, so an element of another
				// type throws InvalidCastException; a repeated entry is appended again.
				foreach ( DbScenarioObjectInfo scenarioEle in scenarioInfos ) {
					// Types without a case, such as FOLDER, AUDIO, PG or PG_DISPLAY_SET, fall
					// through the switch and are dropped from every list.
					switch ( scenarioEle.GetUserInfoType() ) {
						case DbDataObjectType.SUB_PLAYITEM:
							spiList.Add( scenarioEle );
							break;
						case DbDataObjectType.PLAYLIST:
							plList.Add( scenarioEle );
							break;
						case DbDataObjectType.PLAYITEM:
							piList.Add( scenarioEle );
							break;
						case DbDataObjectType.PLMARK:
							plmkList.Add( scenarioEle );
							break;
						case DbDataObjectType.TITLE:
							titleList.Add( scenarioEle );
							break;
						case DbDataObjectType.MOVIE_OBJECT:
							moList.Add( scenarioEle );
							break;
						case DbDataObjectType.BDJO:
							bdjoList.Add( scenarioEle );
							break;
						case DbDataObjectType.JAR:
							jarList.Add( scenarioEle );
							break;
						// IG and PG epochs share one list, as do IG and PG pages below, so those
						// lists mix both graphics kinds in input order.
						case DbDataObjectType.IG_EPOCH:
						case DbDataObjectType.PG_EPOCH:
							epochList.Add( scenarioEle );
							break;
						case DbDataObjectType.BOG:
							bogList.Add( scenarioEle );
							break;
						case DbDataObjectType.BO:
							boList.Add( scenarioEle );
							break;
						// First playback and top menu entries both go to indexList.
						case DbDataObjectType.FIRST_PLAYBACK:
						case DbDataObjectType.TOP_MENU:
							indexList.Add( scenarioEle );
							break;
						case DbDataObjectType.IG:
							igList.Add( scenarioEle );
							break;
						case DbDataObjectType.IG_DISPLAY_SET:
							displaysetList.Add( scenarioEle );
							break;
						case DbDataObjectType.IG_PAGE:
						case DbDataObjectType.PG_PAGE:
							pageList.Add( scenarioEle );
							break;
					}
				}
			}
		}
	}
}
