/*
 * Defines the expansion records a navigation-command operand can carry. These are stream selection
 * with set and display flags, a button-page set flag with an effect-off flag, and secondary-stream
 * flags for video, audio and PG/TextST with a video size and two values. The last record holds a
 * start playlist ID for skip-play. Each class is a plain serializable container with no
 * validation: values go in through constructors or property setters and come back unchanged. Every
 * flag field uses a nested one-byte SetFlag enum whose zero value is NotSet, so a flag that is
 * never assigned reads as NotSet.
 */
using System;

namespace QuareTor.Objects.BD
{
	#region SetStreamExpandInf class

	[Serializable]
	public class SetStreamExpandInf
	{
		/// <summary>
		/// The values run from 0 to 3; casting any other integer gives an unnamed value that this
		/// class still stores as given.
		/// </summary>
		public enum StreamType
		{
			Audio		= 0,
			PG_TextST	= 1,
			IG			= 2,
			Angle		= 3
		}

		/// <summary>
		/// This enum is nested in each class, so this SetFlag is a different type from the SetFlag
		/// in the other expansion classes and needs a cast to convert between them.
		/// </summary>
		public enum SetFlag : byte
		{
			Set		= 1,
			NotSet	= 0
		}

		private StreamType	m_streamType;
		private uint		m_value;
		private SetFlag		m_setFlag;
		/// <summary>
		/// Only the four-argument constructor or the TextST_DispFlag setter assigns this; otherwise
		/// it keeps its default of NotSet.
		/// </summary>
		private SetFlag		m_displayFlg;

		/// <summary>
		/// SetStreamExpandInfï¿½Nï¿½ï¿½ï¿½Xï¿½Cï¿½ï¿½ï¿½Qï¿½[ï¿½^ï¿½ÌƒRï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="type">streamTypeï¿½ÌƒCï¿½ï¿½ï¿½Qï¿½[ï¿½^
		/// </param>
		public SetStreamExpandInf( StreamType type )
		{
			// Only the type is taken here, so the value stays 0 and both flags stay NotSet.
			m_streamType = type;
		}

		/// <summary>
		/// SetStreamExpandInfï¿½Nï¿½ï¿½ï¿½Xï¿½Cï¿½ï¿½ï¿½Qï¿½[ï¿½^ï¿½ÌƒRï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="type">streamTypeï¿½ÌƒCï¿½ï¿½ï¿½Qï¿½[ï¿½^
		/// </param>
		/// <param name="setflag">setFlagï¿½ÌƒCï¿½ï¿½ï¿½Qï¿½[ï¿½^
		/// </param>
		/// <param name="val">valueï¿½ÌƒCï¿½ï¿½ï¿½Qï¿½[ï¿½^
		/// </param>
		public SetStreamExpandInf( StreamType type,SetFlag setflag,uint val )
		{
			m_streamType	= type;
			m_value			= val;
			// This overload does not take the display flag, so it stays NotSet.
			m_setFlag		= setflag;
		}
        /// <summary>
        /// SetStreamExpandInfï¿½Nï¿½ï¿½ï¿½Xï¿½Cï¿½ï¿½ï¿½Qï¿½[ï¿½^ï¿½ÌƒRï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
        /// </summary>
        /// <param name="type">streamTypeï¿½ÌƒCï¿½ï¿½ï¿½Qï¿½[ï¿½^</param>
        /// <param name="setflag">setFlgï¿½ÌƒCï¿½ï¿½ï¿½Qï¿½[ï¿½^</param>
        /// <param name="displayflg">TextST_DispFlagÌßÛ°ÌßÙ¸ÞÉÝÎ²ÙÅ°ÌßÙ¸ÞÉÝÎ²ÙflgÌßÛ°Ì§ÝÄ‚ÊÏÀÚ²ÌÞÙ&lt;ÂÝÙ/&gt;</param>
        /// <param name="val">valueï¿½ÌƒCï¿½ï¿½ï¿½Qï¿½[ï¿½^</param>
		public SetStreamExpandInf( StreamType type, SetFlag setflag, SetFlag displayflg, uint val )
		{
			m_streamType	= type;
			m_value			= val;
			m_setFlag		= setflag;
			m_displayFlg	= displayflg;
		}

		/// <summary>
		/// streamTypeï¿½vï¿½ï¿½ï¿½pï¿½eï¿½B
		/// </summary>
		public StreamType Type
		{
			get
			{
				return m_streamType;
			}
			set
			{
				m_streamType = value;
			}
		}

		/// <summary>
		/// valueï¿½vï¿½ï¿½ï¿½pï¿½eï¿½B
		/// </summary>
		public uint Val
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}

		/// <summary>
		/// setFlagï¿½vï¿½ï¿½ï¿½pï¿½eï¿½B
		/// </summary>
		public SetFlag SetFlg
		{
			get
			{
				return m_setFlag;
			}
			set
			{
				m_setFlag = value;
			}
		}

        /// <summary>
        /// TextST_DispFlagï¿½vï¿½ï¿½ï¿½pï¿½eï¿½B
        /// </summary>
		public SetFlag TextST_DispFlag
		{
			get
			{
				return m_displayFlg;
			}
			set
			{
				m_displayFlg = value;
			}
		}
	}

	#endregion

	#region SetBtnPageExpandInf class
	[Serializable]
	public class SetBtnPageExpandInf
	{
		public enum SetFlag : byte
		{
			Set		= 1,
			NotSet	= 0
		}

		/// <summary>
		/// Both flags start as NotSet, and the parameterless constructor leaves them that way.
		/// </summary>
		private	SetFlag	m_setFlag;
		private SetFlag m_effect_off_flag;

		/// <summary>
		/// SetBtnPageExpandInfï¿½Nï¿½ï¿½ï¿½Xï¿½Cï¿½ï¿½ï¿½Qï¿½[ï¿½^ï¿½ÌƒRï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		public SetBtnPageExpandInf()
		{
		}

		public SetBtnPageExpandInf( SetFlag setFlg )
		{
			// Only the set flag is assigned; Effect_off_flag stays NotSet until its setter is
			// called.
			m_setFlag = setFlg;
		}

		/// <summary>
		/// setFlagï¿½vï¿½ï¿½ï¿½pï¿½eï¿½B
		/// </summary>
		public SetFlag SetFlg
		{
			get
			{
				return m_setFlag;
			}
			set
			{
				m_setFlag = value;
			}
		}

		public SetFlag Effect_off_flag {
			get{ return m_effect_off_flag; }
			set{ m_effect_off_flag = value; }
		}
	}

	#endregion

	#region SetSecStreamExpandInf class
	[Serializable]
	public class SetSecStreamExpandInf
	{
        /// <summary>
        /// Ó°¼ÞªÀÝÄÂÝÄÞ¬Þ³°Ì§¸Ä°Ý¸ÞÊ×Å¨µ³Í°½ÀÞ°ÄÞ
        /// </summary>
		public enum SetFlag : byte
		{
			Set		= 1,
			NotSet	= 0
		}

		/// <summary>
		/// Ó°¼ÞªÃÞÌÞÉÌ§¸Ä°Ü²Ø¼ÞªÝÓ°¼Þª½½½Ã¯Ä¢ÅØªÌÔÛÝ¶ÞÌ§ÝÄêÊÏñéÀÚ²ÌÞÙÅ¨µ³Í°½ÀÞ°ÄÞ
		/// </summary>
		public enum VideoSize : uint
		{
			/// <summary>
			/// There are two named sizes; a new instance starts at DefaultSize because its backing
			/// value is 0.
			/// </summary>
			DefaultSize		= 0,
			FullScreen		= 15
		}

		/// <summary>
		/// The flags are grouped by stream kind: video first, then audio, then PG/TextST.
		/// </summary>
		private	SetFlag		m_video_Flg;
		private	SetFlag		m_disp_v_Flg;
		private	SetFlag		m_vido_size_Flg;

		private	SetFlag		m_audio_Flg;
		private	SetFlag		m_disp_a_Flg;

		private	SetFlag		m_PG_TextST_Flg;
		private	SetFlag		m_disp_s_Flg;
		private	SetFlag		m_PG_TextST_valid_Flg;

		private VideoSize	m_video_size;

		/// <summary>
		/// Two independent 32-bit values; nothing ties them together, and both start at 0.
		/// </summary>
		private uint		m_value1;
		private uint		m_value2;

		/// <summary>
		/// SetSecStreamExpandInfï¿½Nï¿½ï¿½ï¿½Xï¿½Cï¿½ï¿½ï¿½Qï¿½[ï¿½^ï¿½ÌƒRï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		public SetSecStreamExpandInf()
		{
		}

		/// <summary>
		/// video_FlagÌßÛ°Åä°À
		/// </summary>
		public SetFlag Video_Flag {
			get{ return m_video_Flg; }
			set{ m_video_Flg = value; }
		}

		/// <summary>
		/// disp_v_FlagÌßÛ°Åä°À
		/// </summary>
		public SetFlag Disp_v_Flag {
			get{ return m_disp_v_Flg; }
			set{ m_disp_v_Flg = value; }
		}

		/// <summary>
		/// video_size_FlagÌßÛ°Åä°À
		/// </summary>
		public SetFlag Video_size_Flag {
			get{ return m_vido_size_Flg; }
			set{ m_vido_size_Flg = value; }
		}

		/// <summary>
		/// audio_FlagÌßÛ°Åä°À
		/// </summary>
		public SetFlag Audio_Flag {
			get{ return m_audio_Flg; }
			set{ m_audio_Flg = value; }
		}

		/// <summary>
		/// disp_a_FlagÌßÛ°Åä°À
		/// </summary>
		public SetFlag Disp_a_Flag {
			get{ return m_disp_a_Flg; }
			set{ m_disp_a_Flg = value; }
		}

		/// <summary>
		/// PG_textST_FlagÌßÛ°Åä°À
		/// </summary>
		public SetFlag PG_textST_Flag {
			get{ return m_PG_TextST_Flg; }
			set{ m_PG_TextST_Flg = value; }
		}

		/// <summary>
		/// disp_s_FlagÌßÛ°Åä°À
		/// </summary>
		public SetFlag Disp_s_Flag {
			get{ return m_disp_s_Flg; }
			set{ m_disp_s_Flg = value; }
		}

		/// <summary>
		/// PG_TextST_valid_FlagÌßÛ°Åä°À
		/// </summary>
		public SetFlag PG_TextST_valid_Flag {
			get{ return m_PG_TextST_valid_Flg; }
			set{ m_PG_TextST_valid_Flg = value; }
		}

		/// <summary>
		/// Ó°¼Þªºß²¹Þ¨ÓÝ¸ÞÅä°À
		/// </summary>
		public VideoSize Video_Size {
			get{ return m_video_size; }
			set{ m_video_size = value; }
		}

		/// <summary>
		/// valueloÄß²ï¿½Þ¨ï¿½ÒCï¿½ï¿½ï¿½Qï¿½[ï¿½^
		/// </summary>
		public uint Val1 {
			get{ return m_value1; }
			set{ m_value1 = value; }
		}

		/// <summary>
		/// valuehiÄß²ï¿½Þ¨ï¿½ÒCï¿½ï¿½ï¿½Qï¿½[ï¿½^
		/// </summary>
		public uint Val2 {
			get{ return m_value2; }
			set{ m_value2 = value; }
		}
	}
	#endregion

	#region SkipPLExpandInf class
	[Serializable]
	public class SkPlayPLExpandInf
	{
		/// <summary>
		/// The field is signed and stored as given, so negative IDs pass through without a range
		/// check.
		/// </summary>
		private int		m_startPLBDID;

		/// <summary>
		/// StartPLBDID stays 0 until it is set.
		/// </summary>
		public SkPlayPLExpandInf()
		{
		}

		/// <summary>
		/// startPLBDIDÌßÛ°Åä°À
		/// </summary>
		public int StartPLBDID {
			get{ return m_startPLBDID; }
			set{ m_startPLBDID = value; }
		}
	}
	#endregion
}
