namespace QuareTor.Common 
{
	/// <summary>
	/// Definition of range of valiable type for data structure in Library DLL
	/// </summary>
	public class ObjectMinMaxDef
	{
        #region ---PlayList Extension Data Max Min
        /// <summary>
        /// Max value of num of playlist
        /// </summary>
        public const uint MAX_NUM_OF_PLAYLIST = 2000;

        /// <summary>
        /// Min value of num of playlist
        /// </summary>
        public const uint MIN_NUM_OF_PLAYLIST = 0;

        /// <summary>
        /// Min value of Num of playlist id
        /// </summary>
        public const int MIN_ID_OF_PLAYLIST = 0;

        /// <summary>
        /// Max value of Num of playlist id
        /// </summary>
        public const int MAX_ID_OF_PLAYLIST = (int)MAX_NUM_OF_PLAYLIST - 1;

        /// <summary>
        /// Max value of num of SoundBD playlist
        /// </summary>
        public const uint MAX_NUM_OF_SKB_PLAYLIST =     6;
        /// <summary>
        /// Min value of Num of SoundBD playlist id
        /// </summary>        
        public const uint MIN_ID_OF_SKB_PLAYLIST = 1;
        /// <summary>
        /// Max value of Num of SoundBD playlist id
        /// </summary>
        public const uint MAX_ID_OF_SKB_PLAYLIST = 6;

        /// <summary>
        /// Max value of num of Sound playlist
        /// </summary>        
        public const uint MAX_NUM_OF_SK_PLAYLIST = 256;
        /// <summary>
        /// Min value of Num of Sound playlist id
        /// </summary>
        public const int MIN_ID_OF_SK_PLAYLIST = 0;
        /// <summary>
        /// Max value of Num of Sound playlist id
        /// </summary>
        public const int MAX_ID_OF_SK_PLAYLIST = (int)MAX_NUM_OF_SK_PLAYLIST - 1;

        /// <summary>
        /// Max value of num of variants
        /// </summary>
        public const uint MAX_NUM_OF_VARIANT = 1024;

        /// <summary>
        /// Max number of playitmes in playlist
        /// </summary>
        public const int MAX_NUM_OF_PLAYITEMS_IN_PLAYLIST = 999;
        
        /// <summary>
        /// Max Num Of Main Angle
        /// </summary>
        public const ushort MAX_NUM_OF_MAIN_ANGLE = 1;
        
        /// <summary>
        /// Max Num Of Angles
        /// </summary>
        public const ushort MAX_NUM_OF_ANGLES = 8;

        /// <summary>
        /// Max Num Of Angles With MainAngle
        /// </summary>
        public const ushort MAX_NUM_OF_ANGLES_WITH_MAIN_ANGLE = MAX_NUM_OF_MAIN_ANGLE + MAX_NUM_OF_ANGLES;

        ///<summary>
        ///Max Number of video in STN_Talbe
        ///</summary>
        public const ushort MAX_NUM_OF_VIDEO_IN_STN_TABLE = 1;

        ///<summary>
        ///Max Number of primary audio in STN_Talbe
        ///</summary>
        public const ushort MAX_NUM_OF_PRIMARY_AUDIO_IN_STN_TABLE = 32;

        ///<summary>
        ///Max Number of pgtextst in STN_Talbe
        ///</summary>
        public const ushort MAX_NUM_OF_PGTEXTST_IN_STN_TABLE = 255;

        ///<summary>
        ///Max Number of ig in STN_Talbe
        ///</summary>
        public const ushort MAX_NUM_OF_IG_IN_STN_TABLE = 32;

        ///<summary>
        ///Max Number of secondary audio in STN_Talbe
        ///</summary>
        public const ushort MAX_NUM_OF_SECONDARY_AUDIO_IN_STN_TABLE = 32;

        ///<summary>
        ///Max Number of secondary video in STN_Talbe
        ///</summary>
        public const ushort MAX_NUM_OF_SECONDARY_VIDEO_IN_STN_TABLE = 32;

        ///<summary>
        ///Max Number of pip pgtextst in STN_Talbe
        ///</summary>
        public const ushort MAX_NUM_OF_PIP_PGTEXTST_IN_STN_TABLE = 32;

        ///<summary>
        ///Max Number of pip sec audio in STN_Talbe
        ///</summary>
        public const ushort MAX_NUM_OF_PIP_SEC_AUDIO_IN_STN_TABLE = 32;
        
        ///<summary>
        ///Max Number of Mixing Primary Audio In STN_Table
        ///</summary>
        public const ushort MAX_NUM_OF_MIXING_PRI_AUDIO_IN_STN_TABLE = 32;
        #endregion

        #region ---PlayItem Extension Data Max Min
        ///<summary>
        /// Num of playitems within playlist
        ///</summary>
        public const int MIN_NUM_OF_PLAYITEMS_IN_PLAYLIST = 1;
        /// <summary>
        /// Min value of Num of playitem id
        /// </summary>
        public const int MIN_ID_OF_PLAYITEM = 0;
        /// <summary>
        /// Max value of Num of playitem id
        /// </summary>
        public const int MAX_ID_OF_PLAYITEM = MAX_NUM_OF_PLAYITEMS_IN_PLAYLIST - 1;

        /// <summary>
        /// Num of primary audio
        /// </summary>
        public const int MIN_NO_OF_PRIMARY_AUDIO = 1;
        /// <summary>
        /// Upper bound of the 1-based count range. It matches
        /// MAX_NUM_OF_PRIMARY_AUDIO_IN_STN_TABLE, so the two should move together.
        /// </summary>
        public const int MAX_NO_OF_PRIMARY_AUDIO = 32;

        /// <summary>
        /// Num of PGTextST
        /// </summary>
        public const int MIN_NO_OF_PGTEXTST = 1;
        /// <summary>
        /// Same limit as MAX_NUM_OF_PGTEXTST_IN_STN_TABLE (255).
        /// </summary>
        public const int MAX_NO_OF_PGTEXTST = 255;

        /// <summary>
        /// Num of angles
        /// </summary>
        public const int MIN_NO_OF_ANGLE = 1;
        /// <summary>
        /// Nine angles is the main angle plus MAX_NUM_OF_ANGLES (1 + 8). It equals
        /// MAX_NUM_OF_ANGLES_WITH_MAIN_ANGLE.
        /// </summary>
        public const int MAX_NO_OF_ANGLE = 9;

        /// <summary>
        /// Num of IG
        /// </summary>
        public const int MIN_NO_OF_IG = 1;
        /// <summary>
        /// Same limit as MAX_NUM_OF_IG_IN_STN_TABLE.
        /// </summary>
        public const int MAX_NO_OF_IG = 32;

        /// <summary>
        /// Num of Secondary Audio
        /// </summary>
        public const int MIN_NO_OF_SECONDARY_AUDIO = 1;
        /// <summary>
        /// Same limit as MAX_NUM_OF_SECONDARY_AUDIO_IN_STN_TABLE.
        /// </summary>
        public const int MAX_NO_OF_SECONDARY_AUDIO = 32;

        /// <summary>
        /// Num of Secondary Video
        /// </summary>
        public const int MIN_NO_OF_SECONDARY_VIDEO = 1;
        /// <summary>
        /// Same limit as MAX_NUM_OF_SECONDARY_VIDEO_IN_STN_TABLE.
        /// </summary>
        public const int MAX_NO_OF_SECONDARY_VIDEO = 32;
        /// <summary>
        /// The picture-in-picture text subtitle count also runs 1 to 255 here, while
        /// MAX_NUM_OF_PIP_PGTEXTST_IN_STN_TABLE is 32.
        /// </summary>
        public const int MIN_NO_OF_PIP_PGTEXTST = 1;
        public const int MAX_NO_OF_PIP_PGTEXTST = 255;
        /// <summary>
        /// The Minimum Value of Num of SubPlayItem In SoundBD SubPath
        /// </summary>
        public const uint MIN_NUM_OF_SKBPLAYITEM = 256;
        /// <summary>
        /// The Minimum Value of Num of SubPlayItem In Sound SubPath
        /// </summary>
        public const uint MIN_NUM_OF_SKPLAYITEM = 31;
        /// <summary>
        /// The Maximum Value of Num of N:1 Segment Aligment
        /// </summary>
        public const uint NUM_OF_SEGMENT = 15;
        /// <summary>
        /// The Maximum Value of Num of A:1 Segment Aligment
        /// </summary>
        public const uint NUM_OF_PLAYITEM_IN_SEGMENT = 16;
        #endregion
        #region ---SubPath Extension Data Max Min
        /// <summary>
        /// Max value of num of subpaths in one playlist
        /// </summary>
        public const int MAX_NUM_OF_SUBPATHS_IN_PLAYLIST = 255;

        /// <summary>
        /// Max value of number of subplayitems
        /// </summary>
        public const int MAX_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_RESERVED = 0;
        /// <summary>
        /// Per subpath kind, the upper limit of subplay items. The synchronous mux kinds allow up
        /// to 255, and the other kinds allow exactly one.
        /// </summary>
        public const int MAX_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_AUDIO_BS = 1;
        public const int MAX_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_IG_MENU = 1;
        public const int MAX_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_TEXTST = 1;
        public const int MAX_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_OUT_MUX_SYNC = 255;
        public const int MAX_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_OUT_MUX_ASYNC = 1;
        public const int MAX_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_IN_MUX_SYNC = 255;

        /// <summary>
        /// Min value of num of subpaths in one playlist
        /// </summary>
        public const int MIN_NUM_OF_SUBPATHS_IN_PLAYLIST = 0;

        /// <summary>
        /// Min number of SubPlayItems
        /// </summary>
        public const int MIN_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_RESERVED = 0;
        /// <summary>
        /// Lower limits per subpath kind. Every kind except the reserved one needs at least one
        /// subplay item, so an empty subpath of those kinds is out of range.
        /// </summary>
        public const int MIN_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_AUDIO_BS = 1;
        public const int MIN_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_IG_MENU = 1;
        public const int MIN_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_TEXTST = 1;
        public const int MIN_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_OUT_MUX_SYNC = 1;
        public const int MIN_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_OUT_MUX_ASYNC = 1;
        public const int MIN_NUM_OF_SUBPLAYITEMS_IN_SUBPATH_IN_MUX_SYNC = 1;

        /// <summary>
        /// Stored as a byte, so 255 is also the largest value that type can hold.
        /// </summary>
        public const byte MAX_NUM_OF_CLIP_ENTRIES_OF_SUBPLAYITEM = 255;
        #endregion
        #region --- PlayListMark Extension Data Max Min
        /// <summary>
        /// Num of playlist marks within playlist
        /// </summary>
        public const int MAX_NUM_OF_PLAYLISTMARKS_IN_PLAYLIST = 999;
        /// <summary>
        /// A playlist needs at least one mark. Ids run 0 to 998 for at most 999 marks.
        /// </summary>
        public const int MIN_NUM_OF_PLAYLISTMARKS_IN_PLAYLIST = 1;
        /// <summary>
        /// Min value of playlist mark id
        /// </summary>
        public const int MIN_ID_OF_PLAYLISTMARK = 0;
        /// <summary>
        /// Max value of playlist mark id
        /// </summary>
        public const int MAX_ID_OF_PLAYLISTMARK = MAX_NUM_OF_PLAYLISTMARKS_IN_PLAYLIST - 1;
        #endregion

        #region --- Clip Extension Data Max Min
        /// <summary>
        /// Num of clips
        /// </summary>
        public const uint MAX_NUM_OF_CLIP = 4000;

        // Clip Extension Data
        public const int MAX_NUM_OF_ES_IN_CLIP_RESERVED = 0;

        /// <summary>
        /// Elementary stream limits for a clip used in the main path. Exactly one video is
        /// required, since the matching minimum is also 1, and no text subtitle is allowed.
        /// </summary>
        public const int MAX_NUM_OF_VIDEO_IN_CLIP_MOVIE = 1;
        public const int MAX_NUM_OF_PRI_AUDIO_IN_CLIP_MOVIE = 32;
        public const int MAX_NUM_OF_PG_IN_CLIP_MOVIE = 32;
        public const int MAX_NUM_OF_IG_IN_CLIP_MOVIE = 32;
        public const int MAX_NUM_OF_TEXTST_IN_CLIP_MOVIE = 0;
        public const int MAX_NUM_OF_SEC_AUDIO_IN_CLIP_MOVIE = 32;
        public const int MAX_NUM_OF_SEC_VIDEO_IN_CLIP_MOVIE = 32;

        /// <summary>
        /// Limits for a plain transport stream clip. They are the same as those for a movie clip.
        /// </summary>
        public const int MAX_NUM_OF_VIDEO_IN_CLIP_TS = 1;
        public const int MAX_NUM_OF_PRI_AUDIO_IN_CLIP_TS = 32;
        public const int MAX_NUM_OF_PG_IN_CLIP_TS = 32;
        public const int MAX_NUM_OF_IG_IN_CLIP_TS = 32;
        public const int MAX_NUM_OF_TEXTST_IN_CLIP_TS = 0;
        public const int MAX_NUM_OF_SEC_AUDIO_IN_CLIP_TS = 32;
        public const int MAX_NUM_OF_SEC_VIDEO_IN_CLIP_TS = 32;

        /// <summary>
        /// Limits for a BS main clip. Only video, PG and IG streams are allowed, with primary audio
        /// capped at 0.
        /// </summary>
        public const int MAX_NUM_OF_VIDEO_IN_CLIP_BS = 1;
        public const int MAX_NUM_OF_PRI_AUDIO_IN_CLIP_BS = 0;
        public const int MAX_NUM_OF_PG_IN_CLIP_BS = 32;
        public const int MAX_NUM_OF_IG_IN_CLIP_BS = 32;
        public const int MAX_NUM_OF_TEXTST_IN_CLIP_BS = 0;
        public const int MAX_NUM_OF_SEC_AUDIO_IN_CLIP_BS = 0;
        public const int MAX_NUM_OF_SEC_VIDEO_IN_CLIP_BS = 0;

        /// <summary>
        /// Limits for a clip on a BS subpath. It carries exactly one primary audio and nothing
        /// else, because the minimum and maximum are both 1.
        /// </summary>
        public const int MAX_NUM_OF_VIDEO_IN_CLIP_SUBPATH_BS = 0;
        public const int MAX_NUM_OF_PRI_AUDIO_IN_CLIP_SUBPATH_BS = 1;
        public const int MAX_NUM_OF_PG_IN_CLIP_SUBPATH_BS = 0;
        public const int MAX_NUM_OF_IG_IN_CLIP_SUBPATH_BS = 0;
        public const int MAX_NUM_OF_TEXTST_IN_CLIP_SUBPATH_BS = 0;
        public const int MAX_NUM_OF_SEC_AUDIO_IN_CLIP_SUBPATH_BS = 0;
        public const int MAX_NUM_OF_SEC_VIDEO_IN_CLIP_SUBPATH_BS = 0;

        /// <summary>
        /// Limits for an IG subpath clip. It carries exactly one IG stream.
        /// </summary>
        public const int MAX_NUM_OF_VIDEO_IN_CLIP_SUBPATH_IG = 0;
        public const int MAX_NUM_OF_PRI_AUDIO_IN_CLIP_SUBPATH_IG = 0;
        public const int MAX_NUM_OF_PG_IN_CLIP_SUBPATH_IG = 0;
        public const int MAX_NUM_OF_IG_IN_CLIP_SUBPATH_IG = 1;
        public const int MAX_NUM_OF_TEXTST_IN_CLIP_SUBPATH_IG = 0;
        public const int MAX_NUM_OF_SEC_AUDIO_IN_CLIP_SUBPATH_IG = 0;
        public const int MAX_NUM_OF_SEC_VIDEO_IN_CLIP_SUBPATH_IG = 0;

        /// <summary>
        /// Limits for a text subtitle subpath clip. It carries exactly one text subtitle stream.
        /// </summary>
        public const int MAX_NUM_OF_VIDEO_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MAX_NUM_OF_PRI_AUDIO_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MAX_NUM_OF_PG_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MAX_NUM_OF_IG_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MAX_NUM_OF_TEXTST_IN_CLIP_SUBPATH_TEXTST = 1;
        public const int MAX_NUM_OF_SEC_AUDIO_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MAX_NUM_OF_SEC_VIDEO_IN_CLIP_SUBPATH_TEXTST = 0;

        /// <summary>
        /// Limits for an additional subpath clip. There is no video and no text subtitle, and the
        /// other kinds range from 0 to 32.
        /// </summary>
        public const int MAX_NUM_OF_VIDEO_IN_CLIP_SUBPATH_ADDITIONAL = 0;
        public const int MAX_NUM_OF_PRI_AUDIO_IN_CLIP_SUBPATH_ADDITIONAL = 32;
        public const int MAX_NUM_OF_PG_IN_CLIP_SUBPATH_ADDITIONAL = 32;
        public const int MAX_NUM_OF_IG_IN_CLIP_SUBPATH_ADDITIONAL = 32;
        public const int MAX_NUM_OF_TEXTST_IN_CLIP_SUBPATH_ADDITIONAL = 0;
        public const int MAX_NUM_OF_SEC_AUDIO_IN_CLIP_SUBPATH_ADDITIONAL = 32;
        public const int MAX_NUM_OF_SEC_VIDEO_IN_CLIP_SUBPATH_ADDITIONAL = 32;

        /// <summary>
        /// Lower limits, in the same layout as the maxima above. Each clip kind's minimum must stay
        /// at or below its maximum.
        /// </summary>
        public const int MIN_NUM_OF_ES_IN_CLIP_RESERVED = 0;

        /// <summary>
        /// A main-path clip must have its single video. All other stream kinds may be absent.
        /// </summary>
        public const int MIN_NUM_OF_VIDEO_IN_CLIP_MOVIE = 1;
        public const int MIN_NUM_OF_PRI_AUDIO_IN_CLIP_MOVIE = 0;
        public const int MIN_NUM_OF_PG_IN_CLIP_MOVIE = 0;
        public const int MIN_NUM_OF_IG_IN_CLIP_MOVIE = 0;
        public const int MIN_NUM_OF_TEXTST_IN_CLIP_MOVIE = 0;
        public const int MIN_NUM_OF_SEC_AUDIO_IN_CLIP_MOVIE = 0;
        public const int MIN_NUM_OF_SEC_VIDEO_IN_CLIP_MOVIE = 0;

        /// <summary>
        /// A transport stream clip must have one video.
        /// </summary>
        public const int MIN_NUM_OF_VIDEO_IN_CLIP_TS = 1;
        public const int MIN_NUM_OF_PRI_AUDIO_IN_CLIP_TS = 0;
        public const int MIN_NUM_OF_PG_IN_CLIP_TS = 0;
        public const int MIN_NUM_OF_IG_IN_CLIP_TS = 0;
        public const int MIN_NUM_OF_TEXTST_IN_CLIP_TS = 0;
        public const int MIN_NUM_OF_SEC_AUDIO_IN_CLIP_TS = 0;
        public const int MIN_NUM_OF_SEC_VIDEO_IN_CLIP_TS = 0;

        /// <summary>
        /// A BS clip must have one video.
        /// </summary>
        public const int MIN_NUM_OF_VIDEO_IN_CLIP_BS = 1;
        public const int MIN_NUM_OF_PRI_AUDIO_IN_CLIP_BS = 0;
        public const int MIN_NUM_OF_PG_IN_CLIP_BS = 0;
        public const int MIN_NUM_OF_IG_IN_CLIP_BS = 0;
        public const int MIN_NUM_OF_TEXTST_IN_CLIP_BS = 0;
        public const int MIN_NUM_OF_SEC_AUDIO_IN_CLIP_BS = 0;
        public const int MIN_NUM_OF_SEC_VIDEO_IN_CLIP_BS = 0;

        /// <summary>
        /// A BS subpath clip must have its one primary audio.
        /// </summary>
        public const int MIN_NUM_OF_VIDEO_IN_CLIP_SUBPATH_BS = 0;
        public const int MIN_NUM_OF_PRI_AUDIO_IN_CLIP_SUBPATH_BS = 1;
        public const int MIN_NUM_OF_PG_IN_CLIP_SUBPATH_BS = 0;
        public const int MIN_NUM_OF_IG_IN_CLIP_SUBPATH_BS = 0;
        public const int MIN_NUM_OF_TEXTST_IN_CLIP_SUBPATH_BS = 0;
        public const int MIN_NUM_OF_SEC_AUDIO_IN_CLIP_SUBPATH_BS = 0;
        public const int MIN_NUM_OF_SEC_VIDEO_IN_CLIP_SUBPATH_BS = 0;

        /// <summary>
        /// An IG subpath clip must have its one IG stream.
        /// </summary>
        public const int MIN_NUM_OF_VIDEO_IN_CLIP_SUBPATH_IG = 0;
        public const int MIN_NUM_OF_PRI_AUDIO_IN_CLIP_SUBPATH_IG = 0;
        public const int MIN_NUM_OF_PG_IN_CLIP_SUBPATH_IG = 0;
        public const int MIN_NUM_OF_IG_IN_CLIP_SUBPATH_IG = 1;
        public const int MIN_NUM_OF_TEXTST_IN_CLIP_SUBPATH_IG = 0;
        public const int MIN_NUM_OF_SEC_AUDIO_IN_CLIP_SUBPATH_IG = 0;
        public const int MIN_NUM_OF_SEC_VIDEO_IN_CLIP_SUBPATH_IG = 0;

        /// <summary>
        /// A text subtitle subpath clip must have its one text subtitle stream.
        /// </summary>
        public const int MIN_NUM_OF_VIDEO_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MIN_NUM_OF_PRI_AUDIO_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MIN_NUM_OF_PG_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MIN_NUM_OF_IG_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MIN_NUM_OF_TEXTST_IN_CLIP_SUBPATH_TEXTST = 1;
        public const int MIN_NUM_OF_SEC_AUDIO_IN_CLIP_SUBPATH_TEXTST = 0;
        public const int MIN_NUM_OF_SEC_VIDEO_IN_CLIP_SUBPATH_TEXTST = 0;

        /// <summary>
        /// An additional subpath clip may be completely empty.
        /// </summary>
        public const int MIN_NUM_OF_VIDEO_IN_CLIP_SUBPATH_ADDITIONAL = 0;
        public const int MIN_NUM_OF_PRI_AUDIO_IN_CLIP_SUBPATH_ADDITIONAL = 0;
        public const int MIN_NUM_OF_PG_IN_CLIP_SUBPATH_ADDITIONAL = 0;
        public const int MIN_NUM_OF_IG_IN_CLIP_SUBPATH_ADDITIONAL = 0;
        public const int MIN_NUM_OF_TEXTST_IN_CLIP_SUBPATH_ADDITIONAL = 0;
        public const int MIN_NUM_OF_SEC_AUDIO_IN_CLIP_SUBPATH_ADDITIONAL = 0;
        public const int MIN_NUM_OF_SEC_VIDEO_IN_CLIP_SUBPATH_ADDITIONAL = 0;
        #endregion

        #region --- Define Case TS Recording Rate
        /// <summary>
        /// Recording rate ceilings in bits per second, for example 48000000 = 48 Mbit/s. The suffix
        /// number selects one of seven cases.
        /// </summary>
        public const long MAX_VAL_OF_CASE_1_TS_RECORDING_RATE_1 = 48000000;
        public const long MAX_VAL_OF_CASE_1_TS_RECORDING_RATE_2 = 48000000;
        public const long MAX_VAL_OF_CASE_1_TS_RECORDING_RATE_3 = 15000000;
        public const long MAX_VAL_OF_CASE_1_TS_RECORDING_RATE_4 = 30000000;
        public const long MAX_VAL_OF_CASE_1_TS_RECORDING_RATE_5 = 48000000;
        public const long MAX_VAL_OF_CASE_1_TS_RECORDING_RATE_6 = 48000000;
        public const long MAX_VAL_OF_CASE_1_TS_RECORDING_RATE_7 = 48000000;

        /// <summary>
        /// Second set of recording rate ceilings. It is lower than the first, topping out at
        /// 28000000 bits per second.
        /// </summary>
        public const long MAX_VAL_OF_CASE_2_TS_RECORDING_RATE_1 = 28000000;
        public const long MAX_VAL_OF_CASE_2_TS_RECORDING_RATE_2 = 28000000;
        public const long MAX_VAL_OF_CASE_2_TS_RECORDING_RATE_3 = 15000000;
        public const long MAX_VAL_OF_CASE_2_TS_RECORDING_RATE_4 = 15000000;
        public const long MAX_VAL_OF_CASE_2_TS_RECORDING_RATE_5 = 28000000;
        public const long MAX_VAL_OF_CASE_2_TS_RECORDING_RATE_6 = 28000000;
        public const long MAX_VAL_OF_CASE_2_TS_RECORDING_RATE_7 = 28000000;

        /// <summary>
        /// Main and sub rate ceilings appear in pairs. The two pairs split the budget in opposite
        /// directions: 15M/2M and 2M/20M.
        /// </summary>
        public const long MAX_VAL_OF_CASE_1_BS_MAIN_NON_HIGH_LCPM_TS_RECORDING_RATE_1 = 15000000;
        public const long MAX_VAL_OF_CASE_1_BS_SUB_NON_HIGH_LCPM_TS_RECORDING_RATE_1 = 2000000;
        public const long MAX_VAL_OF_CASE_1_BS_MAIN_NON_HIGH_LCPM_TS_RECORDING_RATE_2 = 2000000;
        public const long MAX_VAL_OF_CASE_1_BS_SUB_NON_HIGH_LCPM_TS_RECORDING_RATE_2 = 20000000;

        /// <summary>
        /// Main/sub ceiling pair used when high LPCM is in use.
        /// </summary>
        public const long MAX_VAL_OF_CASE_1_BS_MAIN_USE_HIGH_LCPM_TS_RECORDING_RATE = 2000000;
        public const long MAX_VAL_OF_CASE_1_BS_SUB_USE_HIGH_LCPM_TS_RECORDING_RATE = 30000000;

        /// <summary>
        /// Main/sub ceiling pairs for the second case. Both pairs add up to 17000000 bits per
        /// second.
        /// </summary>
        public const long MAX_VAL_OF_CASE_2_BS_MAIN_TS_RECORDING_RATE_1 = 15000000;
        public const long MAX_VAL_OF_CASE_2_BS_SUB_TS_RECORDING_RATE_1 = 2000000;
        public const long MAX_VAL_OF_CASE_2_BS_MAIN_TS_RECORDING_RATE_2 = 2000000;
        public const long MAX_VAL_OF_CASE_2_BS_SUB_TS_RECORDING_RATE_2 = 15000000;
        #endregion 

        #region  --- Const in Application
        /// <summary>
        /// Sizes in bytes. 4194304 = 4 * 1024 * 1024 (4 MB) and 524288 = 512 * 1024.
        /// </summary>
        public const long MAX_SIZE_OF_FONTFILE = 4194304;        
        public const long MAX_SIZE_OF_TEXTST_FILE = 524288;
        /// <summary>
        /// A lower bound rather than an upper one: 2097152 = 2 MB.
        /// </summary>
        public const long MIN_SIZE_OF_FPB_BUFFER = 2097152;
		/// <summary>
		/// The backup folder total and a single JAR file share the same 4 MB cap.
		/// </summary>
		public const long MAX_TOTAL_SIZE_OF_JAR_FILES_IN_BACKUP_FOLDER = 4194304;
		public const long MAX_FILE_SIZE_OF_JAR_FILE = 4194304;
        #endregion

        #region --- Const in MO
        /// <summary>
        /// Max size of mo file(600 KB)
        /// </summary>
        public const int MAX_SIZE_OF_MO_FILE = 600 * 1024;

        /// <summary>
        /// Byte widths of the fixed header fields of a movie object file. SIZE_OF_FIX_IN_MO_FILE
        /// adds them up, so changing one changes every offset computed from that total.
        /// </summary>
        public const int SIZE_OF_TYPE_INDICATOR_IN_MO_FILE = 4;
        public const int SIZE_OF_VERSION_NUM_IN_MO_FILE = 4;
        public const int SIZE_OF_EX_DATA_START_ADDRESS_IN_MO_FILE = 4;
        public const int SIZE_OF_RESERVED_IN_MO_FILE = 28;
        
        /// <summary>
        /// This and the next field are part of the file header sum further down: 4 + 4 + 4 + 28 + 2
        /// + 4 = 46 bytes.
        /// </summary>
        public const int SIZE_OF_PADDING_WORD_IN_MO_FILE = 2;
        public const int SIZE_OF_EXTENSIONDATA_IN_MO_FILE = 4;

        /// <summary>
        /// Per-entry fields that SIZE_OF_MO_FIX_IN_MO_FILE adds up.
        /// </summary>
        public const int SIZE_OF_MO_LENGTH_IN_MO_FILE = 4;
        public const int SIZE_OF_MO_RESERVED_IN_MO_FILE = 4;

        public const int SIZE_OF_MO_NUM_OF_MOBJS_IN_MO_FILE = 2;
        public const int SIZE_OF_MO_TERMINALINFO_IN_MO_FILE = 2;
        public const int SIZE_OF_MO_NUM_OF_NAVICMDS_IN_MO_FILE = 2;
        
        /// <summary>
        /// Each navigation command takes a fixed 12 bytes. A command list therefore needs count *
        /// 12 bytes, so 255 commands need 3060 bytes.
        /// </summary>
        public const int SIZE_OF_MO_NAVICMD_IN_MO_FILE = 12;

        /// <summary>
        /// Fixed part of each movie object entry: 4 + 4 + 2 + 2 + 2 = 14 bytes. Changing any of the
        /// five field sizes above changes this sum.
        /// </summary>
        public const int SIZE_OF_MO_FIX_IN_MO_FILE = 
                                SIZE_OF_MO_LENGTH_IN_MO_FILE + SIZE_OF_MO_RESERVED_IN_MO_FILE +
                                SIZE_OF_MO_NUM_OF_MOBJS_IN_MO_FILE + SIZE_OF_MO_TERMINALINFO_IN_MO_FILE +
                                SIZE_OF_MO_NUM_OF_NAVICMDS_IN_MO_FILE;

        /// <summary>
        /// Fixed Size in MoObject
        /// </summary>
        public const int SIZE_OF_FIX_IN_MO_FILE = 
                                SIZE_OF_TYPE_INDICATOR_IN_MO_FILE + SIZE_OF_VERSION_NUM_IN_MO_FILE +
                                SIZE_OF_EX_DATA_START_ADDRESS_IN_MO_FILE + SIZE_OF_RESERVED_IN_MO_FILE +
                                SIZE_OF_PADDING_WORD_IN_MO_FILE + SIZE_OF_EXTENSIONDATA_IN_MO_FILE;

        #endregion

        #region --- Const in BDJO
        /// <summary>
        /// Max size of bdjo file(600 KB)
        /// </summary>
        public const int MAX_SIZE_OF_BDJO_FILE = 600 * 1024;
        #endregion

        #region --- Const in IG
        /// <summary>
        /// Full byte range for the luma key, from 0 to 255.
        /// </summary>
        public const byte UPPER_LUMA_KEY = 0xff;
        public const byte LOWER_LUMA_KEY = 0;
        #endregion

        #region --- Const in Sequence Info without Segment, used by BC101 only
        /// <summary>
        /// Bit rate ceilings in bits per second, for example 8000000 = 8 Mbit/s. The total limits
        /// are higher than the single-stream ones.
        /// </summary>
        public const ulong LIMIT_SECONDARY_VIDEO_SDMV_BITRATE = 8000000;
        public const ulong LIMIT_SECONDARY_VIDEO_HDMV_BITRATE = 40000000;
        public const ulong LIMIT_SECONDARY_VIDEO_SDMV_TOTAL_BITRATE = 40000000;
        public const ulong LIMIT_SECONDARY_VIDEO_HDMV_TOTAL_BITRATE = 80000000;
        /// <summary>
        /// Buffer size limits for secondary video.
        /// </summary>
        public const ulong LIMIT_SECONDARY_VIDEO_CPB_SIZE = 12000000;
        public const ulong LIMIT_SECONDARY_VIDEO_DPB_SIZE = 3110400;
        public const ulong LIMIT_SECONDARY_VIDEO_MVSPER2MB_Size = 16;
        #endregion

        #region --- MTS Condition
        public const int MIN_ID_OF_TITLE = 0;
        public const int MAX_ID_OF_TITLE = 999;
        public const int MIN_ID_OF_MO = 0;
        /// <summary>
        /// Movie object ids run from 0 to 1000. That gives 1001 ids, matching
        /// MAX_NUMBER_OF_MOVIEOBJECTS.
        /// </summary>
        public const int MAX_ID_OF_MO = 1000;
        /// <summary>
        /// The first playback entry uses 0xFFFF (65535), which lies outside the title id range of 0
        /// to 999. The top menu shares id 0 with the first title.
        /// </summary>
        public const int ID_OF_FIRSTPLAYBACK = 0xFFFF;
        public const int ID_OF_TOPMENU = 0;
        public const int MAX_NUMBER_OF_MOVIEOBJECTS = 1001;
        public const int MAX_NUMBER_OF_TITLES = 999;
        public const int MAX_NUMBER_OF_BDJOBJECTS = 1001;
        public const int MAX_NUMBER_OF_JARS = 99999;
        #endregion

        #region --- Navi Command Max Min
        /// <summary>
        /// Min value of GPR id
        /// </summary>
        public const int MIN_ID_OF_GPR = 0;
        
        /// <summary>
        /// Max value of GPR id
        /// </summary>
        public const int MAX_ID_OF_GPR = 4095;

        /// <summary>
        /// Min value of PSR id
        /// </summary>
        public const int MIN_ID_OF_PSR = 0;

        /// <summary>
        /// Max value of PSR id
        /// </summary>
        public const int MAX_ID_OF_PSR = 127;
        /// <summary>
        /// Count of player status registers. It is one more than MAX_ID_OF_PSR because ids start at
        /// 0.
        /// </summary>
        public const int MAX_NUM_OF_PSR = 128;

        /// <summary>
        /// Min value of GPR
        /// </summary>
        public const uint MIN_VAL_OF_GPR = 0;
        
        /// <summary>
        /// Max value of GPR
        /// </summary>
        public const uint MAX_VAL_OF_GPR = 0xFFFFFFFF;

        /// <summary>
        /// Min NumOfBit of GPRBitSet or GPRBitClear
        /// </summary>
        public const uint MIN_NUM_OF_GPR_BIT = 0;

        /// <summary>
        /// Max NumOfBit of GPRBitSet or GPRBitClear
        /// </summary>
        public const uint MAX_NUM_OF_GPR_BIT = 31;

        /// <summary>
        /// Min NumOfBit of GPRShiftLeft or GPRShiftRight
        /// </summary>
        public const uint MIN_NUM_OF_GPR_SHIFT = 1;

        /// <summary>
        /// Max NumOfBit of GPRShiftLeft or GPRShiftRight
        /// </summary>
        public const uint MAX_NUM_OF_GPR_SHIFT = 32;

        /// <summary>
        /// Min value of random inclusive in GPRRandom
        /// </summary>
        public const uint MIN_NUM_OF_GPR_RND = 1;

        /// <summary>
        /// Min value of NVTimer in CallNVTimer_WaitNVTimerZero
        /// </summary>
        public const int MIN_VAL_OF_NVTIMER = 0;

        /// <summary>
        /// Max value of NVTimer in CallNVTimer_WaitNVTimerZero
        /// </summary>
        public const int MAX_VAL_OF_NVTIMER = 300;

        /// <summary>
        /// At most 255 commands may be attached to one button.
        /// </summary>
        public const int MAX_NUM_OF_NAVICMD_IN_BO = 255;
        #endregion

        #region --- IG Max Min
        // IG Max Num
        public const int MAX_NUM_OF_IGPG_WINDOW = 2;
        /// <summary>
        /// Window and composition object limits are 2, matching MAX_NUM_OF_IGPG_WINDOW.
        /// </summary>
        public const int MAX_NUM_OF_IGPG_COMPOSITION_OBJECT = 2;
        /// <summary>
        /// A palette holds 256 entries, so valid entry ids run 0 to MAX_ID_OF_PALETTE (255).
        /// </summary>
        public const int MAX_NUM_OF_IG_PALETTE = 256;
        public const int MAX_NUM_OF_IG_PAGE = 255;
        public const int MAX_NUM_OF_IG_WINDOW = 2;
        public const int MAX_NUM_OF_IG_EFFECT = 128;
        /// <summary>
        /// Largest value that fits in 24 bits (16777215).
        /// </summary>
        public const int MAX_DURATION_OF_ONE_EFFECT = 0xffffff;
        public const int MAX_NUM_OF_IG_BUTTON = 32;
        public const int MAX_NUM_OF_IG_BOG = 255;

        /// <summary>
        /// Limits for text subtitle styles and dialog regions.
        /// </summary>
        public const int MAX_NUM_OF_REGION_STYLE = 60;
        public const int MAX_NUM_OF_DIALOG_REGION = 2;
        public const int MAX_NUM_OF_USERCONTROL_STYLE = 25;


        public const int MIN_ID_OF_IG_PAGE = 0;
        /// <summary>
        /// Page ids run from 0 to 254. That is exactly MAX_NUM_OF_IG_PAGE (255) distinct ids.
        /// </summary>
        public const int MAX_ID_OF_IG_PAGE = 254;

        public const int MIN_ID_OF_IG_BUTTON = 0;
        /// <summary>
        /// Highest button id is 8191 - 32 = 8159. That leaves exactly MAX_NUM_OF_IG_BUTTON ids (32)
        /// above it up to 8191.
        /// </summary>
        public const int MAX_ID_OF_IG_BUTTON = 8191 - 32;

        /// <summary>
        /// Object ids run 0 to 4095, which gives 4096 ids.
        /// </summary>
        public const int MAX_ID_OF_IG_OBJECT = 4095;

        public const int MAX_ID_OF_IG_PALETTE = 255;

        
       
        #endregion

        /// <summary>
        /// Max value of Valid TCP/IP Port Number
        /// </summary>
        public const int MAX_PORT_NUMBER = 65535;

        /// <summary>
        /// Min value of Valid Port Number Value
        /// </summary>
        public const int MIN_PORT_NUMBER = 1024;

        /// <summary>
        /// Thae mininum size of Content Revocation List File is 0(Byte).
        /// </summary>
        public const ulong MIN_SIZE_OF_CONTENTREVOCATIONLIST_FILE = 0;

        /// <summary>
        /// The maximum size of Content Revocation List File is 16(MB)
        /// </summary>
        public const ulong MAX_SIZE_OF_CONTENTREVOCATIONLIST_FILE = 16 * 1024 * 1024;

        /// <summary>
        /// The maximum number of font file is 255(Please note getting the file whose suffix is "*.font")
        /// </summary>
        public const int MAX_NUM_FONT_FILE = 255;
    }
}
