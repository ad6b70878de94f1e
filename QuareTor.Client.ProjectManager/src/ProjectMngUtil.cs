/*
 * Translates object kinds between the client enum ObjectType and the database enum
 * DbDataObjectType, in both directions. Each conversion is a single switch statement. The 48 named
 * kinds on each side pair off one to one, so converting a named kind to the database value and
 * back returns the kind you started with. Both methods are static and share no state, so they can
 * be called in any order. Values with no mapping fall back to the unknown member instead of
 * throwing.
 */
using System;
using System.Xml.Schema;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Database;
using QuareTor.Common.Interface;
using QuareTor.Environment;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// Static helper functions used by the client.
	/// </summary>
	public sealed class ProjectMngUtil
	{
		#region public static functions
		/// <summary>
		/// Converts an Object type to a database object type. The common object type is different than the
		/// database object type.
		/// </summary>
		/// <param name="objectType">The common object type.</param>
		/// <returns>The database equivalent.</returns>
		public static DbDataObjectType ConvertToDbDataObjectType(ObjectType objectType)
		{
			// Every branch assigns retVal, including the default branch, so the single return at
			// the end compiles. Any new case must also assign it before its break.
			DbDataObjectType retVal;

			// Each kind has its own name on each side (IGButton is stored as BO). Any change here must
			// be mirrored in ConvertToObjectType, or a kind will not survive a round trip.
			switch (objectType)
			{
				case ObjectType.Folder:
					retVal = DbDataObjectType.FOLDER;
					break;
				case ObjectType.IG:
					retVal = DbDataObjectType.IG;
					break;
				case ObjectType.PG:
					retVal = DbDataObjectType.PG;
					break;
				case ObjectType.Audio:
					retVal = DbDataObjectType.AUDIO;
					break;
				case ObjectType.Video:
					retVal = DbDataObjectType.VIDEO;
					break;
				case ObjectType.PlayList:
					retVal = DbDataObjectType.PLAYLIST;
					break;
				case ObjectType.PlayItem:
					retVal = DbDataObjectType.PLAYITEM;
					break;
				case ObjectType.StillImage:
					retVal = DbDataObjectType.STILL_IMAGE;
					break;
				case ObjectType.Sound:
					retVal = DbDataObjectType.SOUND;
					break;
				case ObjectType.Font:
					retVal = DbDataObjectType.FONT;
					break;
				case ObjectType.Title:
					retVal = DbDataObjectType.TITLE;
					break;
				case ObjectType.MovieObject:
					retVal = DbDataObjectType.MOVIE_OBJECT;
					break;
				// Some database names differ in more than letter case. NaviCmdList is stored as
				// CMD_LIST, PlayListMarkData as PLMARK and BDJObject as BDJO. A case written by
				// guessing the name from the ObjectType member will not compile, or will pick the
				// wrong value.
				case ObjectType.NaviCmdList:
					retVal = DbDataObjectType.CMD_LIST;
					break;
				case ObjectType.UOMaskTable:
					retVal = DbDataObjectType.UO_MASK_TABLE;
					break;
				case ObjectType.PlayListMarkData:
					retVal = DbDataObjectType.PLMARK;
					break;
				case ObjectType.SubPath:
					retVal = DbDataObjectType.SUB_PATH;
					break;
				case ObjectType.SubPlayItem:
					retVal = DbDataObjectType.SUB_PLAYITEM;
					break;
				case ObjectType.IGEpoch:
					retVal = DbDataObjectType.IG_EPOCH;
					break;
				case ObjectType.PGEpoch:
					retVal = DbDataObjectType.PG_EPOCH;
					break;
				case ObjectType.IGDisplaySet:
					retVal = DbDataObjectType.IG_DISPLAY_SET;
					break;
				case ObjectType.PGDisplaySet:
					retVal = DbDataObjectType.PG_DISPLAY_SET;
					break;
				case ObjectType.IGPage:
					retVal = DbDataObjectType.IG_PAGE;
					break;
				case ObjectType.PGPage:
					retVal = DbDataObjectType.PG_PAGE;
					break;
				// The button overlap group and the button are stored as the short names BOG and
				// BO. ConvertToObjectType maps them back to IGButtonOverlapGroup and IGButton.
				case ObjectType.IGButtonOverlapGroup:
					retVal = DbDataObjectType.BOG;
					break;
				case ObjectType.IGButton:
					retVal = DbDataObjectType.BO;
					break;
				// IGPGPalette, IGPGWindow and IGPGCompositionObject each map to one database
				// value. Nothing in this mapping separates IG use from PG use for these kinds.
				case ObjectType.IGPGPalette:
					retVal = DbDataObjectType.IGPG_PALETTE;
					break;
				case ObjectType.TextSTPalette:
					retVal = DbDataObjectType.TEXTST_PALETTE;
					break;
				// The IG prefix is dropped on the database side. IGEffectSequence becomes
				// EFFECT_SEQUENCE and IGEffect becomes EFFECT.
				case ObjectType.IGEffectSequence:
					retVal = DbDataObjectType.EFFECT_SEQUENCE;
					break;
				case ObjectType.IGEffect:
					retVal = DbDataObjectType.EFFECT;
					break;
				case ObjectType.IGPGWindow:
					retVal = DbDataObjectType.WINDOW;
					break;
				case ObjectType.IGPGCompositionObject:
					retVal = DbDataObjectType.COMPOSITION_OBJECT;
					break;
				// TextST becomes TEXT_SUBTITLE. Its style, dialog and region kinds are stored
				// without a TextST prefix. TextSTPalette, above, keeps the TEXTST_ prefix.
				case ObjectType.TextST:
					retVal = DbDataObjectType.TEXT_SUBTITLE;
					break;
				case ObjectType.TextSTDialogStyle:
					retVal = DbDataObjectType.DIALOG_STYLE;
					break;
				case ObjectType.TextSTRegionStyle:
					retVal = DbDataObjectType.REGION_STYLE;
					break;
				case ObjectType.TextSTUserControlStyle:
					retVal = DbDataObjectType.USER_CONTROL_STYLE;
					break;
				case ObjectType.TextSTDialogPresentation:
					retVal = DbDataObjectType.DIALOG_PRESENTATION;
					break;
				case ObjectType.TextSTDialogRegion:
					retVal = DbDataObjectType.DIALOG_REGION;
					break;
				case ObjectType.TextSTRegionSubtitle:
					retVal = DbDataObjectType.REGION_SUBTITLE;
					break;
				case ObjectType.ClipInfo:
					retVal = DbDataObjectType.CLIP_INFO;
					break;
				case ObjectType.FirstPlayback:
					retVal = DbDataObjectType.FIRST_PLAYBACK;
					break;
				case ObjectType.TopMenu:
					retVal = DbDataObjectType.TOP_MENU;
					break;
				case ObjectType.BDJObject:
					retVal = DbDataObjectType.BDJO;
					break;
				case ObjectType.Jar:
					retVal = DbDataObjectType.JAR;
					break;
				case ObjectType.PipMetadata:
					retVal = DbDataObjectType.PIP_METADATA;
					break;
				case ObjectType.DownMixCoefficient:
					retVal = DbDataObjectType.DOWN_MIX_COEFFICIENT;
					break;
				case ObjectType.BDJApplication:
					retVal = DbDataObjectType.BDJ_APPLICATION;
					break;
				case ObjectType.BDJApplicationName:
					retVal = DbDataObjectType.BDJ_APPLICATION_NAME;
					break;
				case ObjectType.BDJProfile:
					retVal = DbDataObjectType.BDJ_PROFILE;
					break;
				// Unknown, any kind not listed above, and any integer cast to ObjectType that
				// names no member all map to DbDataObjectType.UNKNOWN. No exception is thrown, so
				// a newly added ObjectType member silently becomes Unknown until a case is added
				// here.
				case ObjectType.Unknown:
				// Sharing a body with the Unknown label gives Unknown the value UNKNOWN, and the
				// reverse method turns UNKNOWN back into Unknown. The unknown kind therefore also
				// survives a round trip.
				default:
					retVal = DbDataObjectType.UNKNOWN;
					break;
			}
			// Worked trace: PlayListMarkData matches the PLMARK case and returns PLMARK. Passing
			// PLMARK to ConvertToObjectType returns PlayListMarkData again.
			return retVal;
		}

		/// <summary>
		/// Reverse function for ConvertToDbDataObjectType
		/// </summary>
		/// <param name="dbObjType">The database object type.</param>
		public static ObjectType ConvertToObjectType(DbDataObjectType dbObjType)
		{
			// The same definite-assignment pattern as the forward method applies: retVal gets a
			// value on every path, the default path included.
			ObjectType retVal;

			// Each case inverts a case in ConvertToDbDataObjectType, so the two switches must be
			// kept in step.
			switch (dbObjType)
			{
				// Each named database value handled here is produced by exactly one case in
				// ConvertToDbDataObjectType. The mapping is one to one for named kinds, and the
				// order of cases does not affect the result.
				case DbDataObjectType.FOLDER:
					retVal = ObjectType.Folder;
					break;
				case DbDataObjectType.IG:
					retVal = ObjectType.IG;
					break;
				case DbDataObjectType.PG:
					retVal = ObjectType.PG;
					break;
				case DbDataObjectType.AUDIO:
					retVal = ObjectType.Audio;
					break;
				case DbDataObjectType.VIDEO:
					retVal = ObjectType.Video;
					break;
				case DbDataObjectType.PLAYLIST:
					retVal = ObjectType.PlayList;
					break;
				case DbDataObjectType.PLAYITEM:
					retVal = ObjectType.PlayItem;
					break;
				case DbDataObjectType.STILL_IMAGE:
					retVal = ObjectType.StillImage;
					break;
				case DbDataObjectType.SOUND:
					retVal = ObjectType.Sound;
					break;
				case DbDataObjectType.FONT:
					retVal = ObjectType.Font;
					break;
				case DbDataObjectType.TITLE:
					retVal = ObjectType.Title;
					break;
				case DbDataObjectType.MOVIE_OBJECT:
					retVal = ObjectType.MovieObject;
					break;
				// CMD_LIST is the stored name for NaviCmdList. Matching on name text alone would
				// miss this pair.
				case DbDataObjectType.CMD_LIST:
					retVal = ObjectType.NaviCmdList;
					break;
				case DbDataObjectType.UO_MASK_TABLE:
					retVal = ObjectType.UOMaskTable;
					break;
				case DbDataObjectType.PLMARK:
					retVal = ObjectType.PlayListMarkData;
					break;
				case DbDataObjectType.SUB_PATH:
					retVal = ObjectType.SubPath;
					break;
				case DbDataObjectType.SUB_PLAYITEM:
					retVal = ObjectType.SubPlayItem;
					break;
				case DbDataObjectType.IG_EPOCH:
					retVal = ObjectType.IGEpoch;
					break;
				case DbDataObjectType.PG_EPOCH:
					retVal = ObjectType.PGEpoch;
					break;
				case DbDataObjectType.IG_DISPLAY_SET:
					retVal = ObjectType.IGDisplaySet;
					break;
				case DbDataObjectType.PG_DISPLAY_SET:
					retVal = ObjectType.PGDisplaySet;
					break;
				case DbDataObjectType.IG_PAGE:
					retVal = ObjectType.IGPage;
					break;
				case DbDataObjectType.PG_PAGE:
					retVal = ObjectType.PGPage;
					break;
				case DbDataObjectType.BOG:
					retVal = ObjectType.IGButtonOverlapGroup;
					break;
				// BO and BOG are two distinct values. Swapping them would turn buttons into
				// overlap groups on load without any error.
				case DbDataObjectType.BO:
					retVal = ObjectType.IGButton;
					break;
				case DbDataObjectType.IGPG_PALETTE:
					retVal = ObjectType.IGPGPalette;
					break;
				case DbDataObjectType.TEXTST_PALETTE:
					retVal = ObjectType.TextSTPalette;
					break;
				case DbDataObjectType.EFFECT_SEQUENCE:
					retVal = ObjectType.IGEffectSequence;
					break;
				case DbDataObjectType.EFFECT:
					retVal = ObjectType.IGEffect;
					break;
				case DbDataObjectType.WINDOW:
					retVal = ObjectType.IGPGWindow;
					break;
				case DbDataObjectType.COMPOSITION_OBJECT:
					retVal = ObjectType.IGPGCompositionObject;
					break;
				// TEXT_SUBTITLE is the only text subtitle value whose name is not just the
				// ObjectType name in upper case with underscores.
				case DbDataObjectType.TEXT_SUBTITLE:
					retVal = ObjectType.TextST;
					break;
				case DbDataObjectType.DIALOG_STYLE:
					retVal = ObjectType.TextSTDialogStyle;
					break;
				case DbDataObjectType.REGION_STYLE:
					retVal = ObjectType.TextSTRegionStyle;
					break;
				case DbDataObjectType.USER_CONTROL_STYLE:
					retVal = ObjectType.TextSTUserControlStyle;
					break;
				case DbDataObjectType.DIALOG_PRESENTATION:
					retVal = ObjectType.TextSTDialogPresentation;
					break;
				case DbDataObjectType.DIALOG_REGION:
					retVal = ObjectType.TextSTDialogRegion;
					break;
				case DbDataObjectType.REGION_SUBTITLE:
					retVal = ObjectType.TextSTRegionSubtitle;
					break;
				case DbDataObjectType.CLIP_INFO:
					retVal = ObjectType.ClipInfo;
					break;
				case DbDataObjectType.FIRST_PLAYBACK:
					retVal = ObjectType.FirstPlayback;
					break;
				case DbDataObjectType.TOP_MENU:
					retVal = ObjectType.TopMenu;
					break;
				// BDJO is the stored form of BDJObject. The other BD-J kinds keep the BDJ_ prefix
				// in full.
				case DbDataObjectType.BDJO:
					retVal = ObjectType.BDJObject;
					break;
				case DbDataObjectType.JAR:
					retVal = ObjectType.Jar;
					break;
				case DbDataObjectType.PIP_METADATA:
					retVal = ObjectType.PipMetadata;
					break;
				case DbDataObjectType.DOWN_MIX_COEFFICIENT:
					retVal = ObjectType.DownMixCoefficient;
					break;
				case DbDataObjectType.BDJ_APPLICATION:
					retVal = ObjectType.BDJApplication;
					break;
				case DbDataObjectType.BDJ_APPLICATION_NAME:
					retVal = ObjectType.BDJApplicationName;
					break;
				case DbDataObjectType.BDJ_PROFILE:
					retVal = ObjectType.BDJProfile;
					break;
				// This catches DbDataObjectType.UNKNOWN, any member not listed above, and any
				// undefined numeric value, and maps all of them to ObjectType.Unknown without
				// throwing.
				default:
					// UNKNOWN has no explicit label here, unlike the forward switch, but the
					// result matches. Any value that cannot be mapped comes back as Unknown, and a
					// caller that needs a real kind must check for it.
					retVal = ObjectType.Unknown;
					break;
			}
			// Both the parameter and the result are enum value types. Null can never be passed in
			// or returned, and the only fallback outcome is ObjectType.Unknown.
			return retVal;
		}
		#endregion public static functions
	}
}
