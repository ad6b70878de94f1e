/*
 * Holds one navigation command as an opcode record plus two 32-bit operand words, and converts it
 * between a 24-character hex string and decoded operand objects. Decoding runs in order:
 * GetOpeCode splits the first eight hex digits into an OperationCode, the constructor stores it,
 * and then one of the string SetOperand variants parses the next sixteen digits. Those variants
 * read l_flag_1 and l_flag_2 from that opcode to choose between immediate and register layouts.
 * Encoding goes the other way: the index-based setters write both the operand word and its
 * matching l_flag, and NaviCmd_MuxPara rebuilds the hex from m_opeCode and m_operand. The
 * command-specific setters pack and unpack their fields with the paired Pos and Mask tables.
 */
using System;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// Marked serializable, so every field below, including the raw and decoded operand arrays, is
	/// part of its serialized state.
	/// </summary>
	[System.SerializableAttribute()]
	public class NaviCmd
	{
		/// <summary>
		/// Shift counts for the two set-stream operand words. Operand 0 has the audio flag at bit
		/// 31, the audio number from bit 16, and the PG_TXTST flag, DISP flag and number at bits
		/// 15, 14 and 0. Operand 1 has the IG flag and number at 31 and 16, and the angle flag and
		/// number at 15 and 0. Each _GPR_NO entry shares the shift of its immediate twin.
		/// </summary>
		private struct SetStreamPos
		{
			public const byte AUDIO_FLAG = 31;
			public const byte PG_TXTST_FLAG = 15;
			public const byte PG_TXTST_DISP_FLAG = 14;
			public const byte IG_FLAG = 31;
			public const byte ANGLE_FLAG = 15;
			public const byte AUDIO_STREAM_NO = 16;
			public const byte AUDIO_STREAM_GPR_NO = 16;
			public const byte PG_TEXTST_NO = 0;
			public const byte PG_TEXTST_GPR_NO = 0;
			public const byte IG_STREAM_NO = 16;
			public const byte IG_STREAM_GPR_NO = 16;
			public const byte ANGLE_NO = 0;
			public const byte ANGLE_GPR_NO = 0;
		}

		/// <summary>
		/// Masks paired with SetStreamPos; a field is read as (word &amp; mask) &gt;&gt; pos.
		/// Immediate audio, IG and angle numbers are 8 bits wide, while the _GPR_NO masks allow 12,
		/// e.g. 0x0FFF0000 keeps bits 27..16. Audio and IG reuse the same bits, as do the PG_TXTST
		/// and angle flags, because they sit in different operand words.
		/// </summary>
		private struct SetStreamMask
		{
			public const uint AUDIO_FLAG = (uint)0x80000000;
			public const uint AUDIO_STREAM_NO = (uint)0x00FF0000;
			public const uint AUDIO_STREAM_GPR_NO = (uint)0x0FFF0000;
			public const uint PG_TXTST_FLAG = (uint)0x00008000;
			public const uint PG_TXTST_DISP_FLAG = (uint)0x00004000;
			public const uint PG_TEXTST_NO = (uint)0x00000FFF;
			public const uint PG_TEXTST_GPR_NO = (uint)0x00000FFF;
			public const uint IG_FLAG = (uint)0x80000000;
			public const uint IG_STREAM_NO = (uint)0x00FF0000;
			public const uint IG_STREAM_GPR_NO = (uint)0x0FFF0000;
			public const uint ANGLE_FLAG = (uint)0x00008000;
			public const uint ANGLE_NO = (uint)0x000000FF;
			public const uint ANGLE_GPR_NO = (uint)0x00000FFF;
		}

		/// <summary>
		/// Shift counts for the secondary-stream words. Operand 0 has the video flag at 31, the
		/// DISP_V flag at 30, the size flag at 23, a 4-bit size at 16 and the video number at 0.
		/// Operand 1 has the audio flag at 31, DISP_A at 30, the audio number at 16, the PG_TEXTST
		/// flag at 15, DISP_S at 14, the valid flag at 13 and the number at 0.
		/// </summary>
		private struct SetSecStreamPos
		{
			public const byte VIDEO_FLAG = 31;
			public const byte DISP_V_FLAG = 30;
			public const byte VIDEO_SIZE_FLAG = 23;
			public const byte VIDEO_SIZE = 16;
			public const byte VIDEO_NO = 0;
			public const byte VIDEO_GPR_NO = 0;
			public const byte AUDIO_FLAG = 31;
			public const byte DISP_A_FLAG = 30;
			public const byte AUDIO_NO = 16;
			public const byte AUDIO_GPR_NO = 16;
			public const byte PG_TEXTST_FLAG = 15;
			public const byte DISP_S_FLAG = 14;
			public const byte PG_TEXTST_VALID_FLAG = 13;
			public const byte PG_TEXTST_NO = 0;
			public const byte PG_TEXTST_GPR_NO = 0;
		}	


		/// <summary>
		/// Masks paired with SetSecStreamPos. Immediate video and audio numbers are 8 bits and
		/// register numbers 12 bits, while the PG_TEXTST number is 12 bits in both forms.
		/// </summary>
		private struct SetSecStreamMask
		{


			public const uint VIDEO_FLAG = (uint)0x80000000;
			public const uint DISP_V_FLAG = (uint)0x40000000;
			public const uint VIDEO_SIZE_FLAG = (uint)0X00800000;
			public const uint VIDEO_SIZE = (uint)0x000F0000;
			public const uint VIDEO_NO = (uint)0x000000FF;
			public const uint VIDEO_GPR_NO = (uint)0x00000FFF;
			public const uint AUDIO_FLAG = (uint)0x80000000;
			public const uint DISP_A_FLAG = (uint)0x40000000;
			public const uint AUDIO_NO = (uint)0x00FF0000;
			public const uint AUDIO_GPR_NO = (uint)0x0FFF0000;
			public const uint PG_TEXTST_FLAG = (uint)0x00008000;
			public const uint DISP_S_FLAG = (uint)0x00004000;
			public const uint PG_TEXTST_VALID_FLAG = (uint)0x00002000;
			public const uint PG_TEXTST_NO = (uint)0x00000FFF;
			public const uint PG_TEXTST_GPR_NO = (uint)0x00000FFF;
		}
	
		/// <summary>
		/// Widths for the SetNVTimer operands: 16 bits for an immediate MO_ID or TIME_VALUE, 12
		/// bits for a register number. Every shift in SetNVTimerPos is zero, so masking alone
		/// extracts each field.
		/// </summary>
		private struct SetNVTimerMask
		{
			public const uint MO_ID = (uint)0x0000FFFF;
			public const uint MO_GPR_NO = (uint)0x00000FFF;
			public const uint TIME_VALUE = (uint)0x0000FFFF;
			public const uint TIME_GPR_NO = (uint)0x00000FFF;
		}

		private struct SetNVTimerPos
		{
			public const byte MO_ID = 0;
			public const byte MO_GPR_NO = 0;
			public const byte TIME_VALUE = 0;
			public const byte TIME_GPR_NO = 0;
	   }		

		/// <summary>
		/// Bit 31 is the set flag in both button/page words, and bit 30 is the EFFECT_OFF flag in
		/// operand 1. The number field is 16 bits for an immediate button, 8 bits for an immediate
		/// page and 12 bits for a register.
		/// </summary>
		private struct SetBtnPageMask
		{
			public const uint BTN_FLAG = (uint)0x80000000;
			public const uint BTN_ID = (uint)0x0000FFFF;
			public const uint BTN_GPR_NO = (uint)0x00000FFF;
			public const uint PAGE_FLAG = (uint)0x80000000;
			public const uint PAGE_ID = (uint)0x000000FF;
			public const uint PAGE_GPR_NO = (uint)0x00000FFF;
			public const uint EFFECT_OFF_FLAG = (uint)0x40000000;
		}

		private struct SetBtnPagePos
		{
			public const byte BTN_FLAG = 31;
			public const byte BTN_ID = 0;
			public const byte BTN_GPR_NO = 0;
			public const byte PAGE_FLAG = 31;
			public const byte PAGE_ID = 0;
			public const byte PAGE_GPR_NO = 0;
			public const byte EFFECT_OFF_FLAG = 30;
		}

		/// <summary>
		/// The button id is 16 bits when immediate and the register number 12 bits; both start at
		/// bit 0.
		/// </summary>
		private struct EnableDisableBtnMask
		{
			public const uint BTN_ID = (uint)0x0000FFFF;
			public const uint GPR_NO = (uint)0x00000FFF;
		}

		private struct EnableDisableBtnPos
		{
			public const byte BTN_ID = 0;
			public const byte GPR_NO = 0;
		}

		/// <summary>
		/// Opcode word layout. GetOpeCode extracts each field as (word &amp; mask) &gt;&gt; pos,
		/// and GetMUXPara_OpeCode shifts the fields back into place.
		/// </summary>
		private const uint OPECODE_OPERAND_COUNT_MASK = (uint)0xE0000000; // 31...29
		private const uint OPECODE_COMMAND_GROUP_MASK = (uint)0x18000000; // 28,27
		private const uint OPECODE_COMMAND_SUBGROUP_MASK = (uint)0x07000000; // 26,25,24
		private const uint OPECODE_LFLAG1_MASK = (uint)0x00800000; // 23
		private const uint OPECODE_LFLAG2_MASK = (uint)0x00400000; // 22
		private const uint OPECODE_BRANCH_OPTION_MASK = (uint)0x000F0000; // 19,18,17,16
		private const uint OPECODE_COMPARE_OPTION_MASK = (uint)0x00000F00; // 11,10,9,8
		private const uint OPECODE_SET_OPTION_MASK = (uint)0x0000001F; // 4,3,2,1,0

		/// <summary>
		/// Each shift equals the lowest set bit of the matching mask above.
		/// </summary>
		private const byte OPECODE_OPERAND_COUNT_POS = 29;
		private const byte OPECODE_COMMAND_GROUP_POS = 27;
		private const byte OPECODE_COMMAND_SUB_GROUP_POS = 24;
		private const byte OPECODE_LFLAG1_POS = 23;
		private const byte OPECODE_LFLAG2_POS = 22;
		private const byte OPECODE_BRANCH_OPTION_POS = 16;
		private const byte OPECODE_COMPARE_OPTION_POS = 8;
		private const byte OPECODE_SET_OPTION_POS = 0;

		/// <summary>
		/// In non-immediate operand words, bit 31 selects GPR (clear) or PSR (set) and the low 12
		/// bits hold the register number, so PSR 5 encodes as 0x80000005.
		/// </summary>
		private const uint OPERAND_REG_FLAG_MASK = (uint)0x80000000;
		private const uint OPERAND_REG_GPR = (uint)0x00000000;
		private const uint OPERAND_REG_PSR = (uint)0x80000000;
		private const uint OPERAND_VALUE_MASK = (uint)0x00000FFF; // 11...0

		private const uint OPERAND_REG_FLAG_POS = 31;
		private const uint OPERAND_VALUE_POS = 0;

		/// <summary>
		/// Length of NaviCmd_MuxPara's output: eight hex digits each for the opcode and the two
		/// operand words (3 x 8 = 24).
		/// </summary>
		public const int NAVICMD_MUXPARA_LEN = (byte)(24);

		// member variables
		protected OperationCode m_opeCode;
		/// <summary>
		/// Raw operand words exactly as parsed or packed; NaviCmd_MuxPara encodes these, not the
		/// decoded objects.
		/// </summary>
		protected uint[] m_operand;
		/// <summary>
		/// Decoded view of each operand word, built by the SetOperand variants and returned by
		/// GetOperand. Editing a returned object does not change m_operand; only the index-based
		/// setters repack the word.
		/// </summary>
		protected NaviCmdOperand[] m_operand_userInf;	// for UI
		protected L_flag[] m_lflag_rule;
		protected NaviCmdType m_naviCmdType;
		protected string m_opecode_string;
		
		// constructor
		public NaviCmd(NaviCmdType naviCmdType, OperationCode opeCode)
		{
			// A null opcode is replaced by a default OperationCode, so later reads of m_opeCode
			// never meet null. Both operand words start at zero and both decoded operands at null
			// until a SetOperand variant runs.
			this.m_naviCmdType = naviCmdType;

			if (opeCode != null)
			{
				this.m_opeCode = opeCode;
			}
			else
			{
				this.m_opeCode = new OperationCode();
			}

			this.m_opecode_string = null;

			this.m_operand = new uint[2];
			this.m_operand[0] = 0;
			this.m_operand[1] = 0;

			this.m_operand_userInf = new NaviCmdOperand[2];
			this.m_operand_userInf[0] = null;
			this.m_operand_userInf[1] = null;

			this.m_lflag_rule = new L_flag[2];
			this.m_lflag_rule[0] = L_flag.Reserved;
			this.m_lflag_rule[1] = L_flag.Reserved;
		}


		// properties
		public NaviCmdType NaviCmdType
		{
			get
			{
				return m_naviCmdType;
			}
		}

		/// <summary>
		/// Read straight from the opcode's operand-count field. As decoded by GetOpeCode it ranges
		/// from 0 to 7, independent of the two fixed operand slots.
		/// </summary>
		public ushort Number_of_operands
		{
			get
			{
				return m_opeCode.operandCount;
			}
		}

		/// <summary>
		/// Concatenates the opcode and both operand words as eight uppercase hex digits each. Null
		/// plus a string yields that string, so the result is always NAVICMD_MUXPARA_LEN characters
		/// long. Example: opcode 0x50000001 with operands 0x80000005 and 3 gives
		/// "500000018000000500000003".
		/// </summary>
		public string NaviCmd_MuxPara
		{
			get
			{
				string naviCmd_MuxPara = null;
				
				naviCmd_MuxPara += GetMUXPara_OpeCode();
				for (int i = 0; i < 2; i++)
				{
					naviCmd_MuxPara += GetMUXPara_Operand(i);
				}

				return naviCmd_MuxPara;
			}
		}

		// member functions
		public static OperationCode GetOpeCode(string naviCmd_OperandHexStr)
		{
			OperationCode ret = null;

			// Returns null when fewer than eight characters are given. Only the first eight are
			// read, and a non-hex prefix makes Convert.ToUInt32 throw. Example: "50000001" gives
			// 0x50000001, so operandCount = 0x40000000 >> 29 = 2, commandGroup = 0x10000000 >> 27
			// = 2, commandSubGroup 0, both l_flags 0 and setOption 1.
			if (naviCmd_OperandHexStr.Length >= 8)
			{
				ret = new OperationCode();
				
				uint opCode_u32 = System.Convert.ToUInt32(naviCmd_OperandHexStr.Substring(0, 8), 16);
				ret.operandCount = (byte)((opCode_u32 & OPECODE_OPERAND_COUNT_MASK) >> OPECODE_OPERAND_COUNT_POS);
				ret.commandGroup = (CommandGroup)(byte)((opCode_u32 & OPECODE_COMMAND_GROUP_MASK) >> OPECODE_COMMAND_GROUP_POS);
				ret.commandSubGroup = (CommandSubGroup)(byte)((opCode_u32 & OPECODE_COMMAND_SUBGROUP_MASK) >> OPECODE_COMMAND_SUB_GROUP_POS);
				ret.l_flag_1 = (L_flag)(byte)((opCode_u32 & OPECODE_LFLAG1_MASK) >> OPECODE_LFLAG1_POS);
				ret.l_flag_2 = (L_flag)(byte)((opCode_u32 & OPECODE_LFLAG2_MASK) >> OPECODE_LFLAG2_POS);
				ret.branchOption = (BranchOption)(byte)((opCode_u32 & OPECODE_BRANCH_OPTION_MASK) >> OPECODE_BRANCH_OPTION_POS);
				ret.compareOption = (CompareOption)(byte)((opCode_u32 & OPECODE_COMPARE_OPTION_MASK) >> OPECODE_COMPARE_OPTION_POS);
				// No shift is needed because the set option starts at bit 0.
				ret.setOption = (SetOption)(byte)(opCode_u32 & OPECODE_SET_OPTION_MASK);
			}

			return ret;
		}

		/// <summary>
		/// Returns the stored decoded operand itself, not a copy, so it is null until a SetOperand
		/// variant has filled that slot. Indices other than 0 and 1 return null instead of
		/// throwing.
		/// </summary>
		public NaviCmdOperand GetOperand(int idx)
		{
			if (idx == 0 || idx == 1)
			{
				return m_operand_userInf[idx];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Generic decoder that reads the operand words from hex digits 8..15 and 16..23, so the
		/// string needs at least 24 characters or Substring throws. An immediate operand keeps all
		/// 32 bits as its value. Otherwise bit 31 picks GPR or PSR and only the low 12 bits remain,
		/// e.g. 0x80000005 becomes PSR 5. m_opeCode must already hold the l_flags of the same
		/// command.
		/// </summary>
		protected void SetOperand(string naviCmd_OperandHexStr)
		{
			for (int i = 0; i < 2; i++)
			{
				m_operand[i] = System.Convert.ToUInt32(naviCmd_OperandHexStr.Substring(8 * (i + 1), 8), 16);
				m_operand_userInf[i] = new NaviCmdOperand();
				L_flag l_flag = L_flag.Reserved;

				// Operand 0 follows l_flag_1 and operand 1 follows l_flag_2.
				if (i == 0)
				{
					l_flag = this.m_opeCode.l_flag_1;
				}
				else if (i == 1)
				{
					l_flag = this.m_opeCode.l_flag_2;
				}

				if (l_flag == L_flag.ImmediateValue)
				{
					this.m_operand_userInf[i].OperandType = NaviCmdOperandType.ImmediateValue;
					this.m_operand_userInf[i].Val = m_operand[i];
				}
				else
				{
					if ((m_operand[i] & OPERAND_REG_FLAG_MASK) == OPERAND_REG_GPR)
					{
						this.m_operand_userInf[i].OperandType = NaviCmdOperandType.GPR;
					}
					else
					{
						this.m_operand_userInf[i].OperandType = NaviCmdOperandType.PSR;
					}
					this.m_operand_userInf[i].Val =  m_operand[i] & OPERAND_VALUE_MASK;
				}
			}
		}

		/// <summary>
		/// Inverse of the generic decoder for one slot. It stores a copy of the operand, sets that
		/// slot's l_flag to ImmediateValue or Reserved to match, and packs the word. An index
		/// outside 0..1 throws on the first array write, and within range any index other than 0
		/// updates l_flag_2.
		/// </summary>
		protected void SetOperand(int idx, NaviCmdOperand operand)
		{
			this.m_operand_userInf[idx] = new NaviCmdOperand(operand);

			if (operand.OperandType == NaviCmdOperandType.ImmediateValue)
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.ImmediateValue;
				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.ImmediateValue;
				}

				this.m_operand[idx] = operand.Val;
			}
			else
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.Reserved;
				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.Reserved;
				}

				if (operand.OperandType == NaviCmdOperandType.GPR)
				{
					// Register numbers are cut to 12 bits, so GPR 0x1005 is stored as 5.
					this.m_operand[idx] = (uint)operand.Val & OPERAND_VALUE_MASK;
				}
				else
				{
					// Bit 31 marks a PSR: PSR 5 packs to 0x80000005.
					this.m_operand[idx] = OPERAND_REG_PSR | ((uint)operand.Val & OPERAND_VALUE_MASK);
				}
			}
		}

		/// <summary>
		/// Packs two SetStreamExpandInfo entries into one word, so both entries must be present.
		/// Slot 0 takes the audio and PG_TEXTST pair, slot 1 the IG and angle pair. The immediate
		/// and register branches build the same bits and differ only in the l_flag they set.
		/// Numbers are ORed in unmasked, so a value wider than its field also sets bits of the next
		/// field. Example for slot 0 with flags of value 1, audio 2, DISP flag 0 and PG_TEXTST 3:
		/// 0x80000000 | 0x00020000 | 0x00008000 | 3 = 0x80028003.
		/// </summary>
		protected void SetOperand_SetStream(int idx, NaviCmdOperand operand)
		{
			this.m_operand_userInf[idx] = new NaviCmdOperand(operand);
			this.m_operand_userInf[idx].SetStreamExpandInfo = operand.SetStreamExpandInfo;
			if (operand.OperandType == NaviCmdOperandType.ImmediateValue)
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.ImmediateValue;																															
					this.m_operand[idx] = (((uint)(byte)operand.SetStreamExpandInfo[0].SetFlg) << SetStreamPos.AUDIO_FLAG) |                                                                       
									  (((uint)(byte)operand.SetStreamExpandInfo[1].SetFlg) << SetStreamPos.PG_TXTST_FLAG) |
									  (((uint)(byte)operand.SetStreamExpandInfo[1].TextST_DispFlag) << SetStreamPos.PG_TXTST_DISP_FLAG) |
									  ((operand.SetStreamExpandInfo[0].Val) << SetStreamPos.AUDIO_STREAM_NO) |
									  (operand.SetStreamExpandInfo[1].Val << SetStreamPos.PG_TEXTST_NO);

				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.ImmediateValue;																															
					this.m_operand[idx] =(((uint)(byte)operand.SetStreamExpandInfo[0].SetFlg) << SetStreamPos.IG_FLAG) |
									  (((uint)(byte)operand.SetStreamExpandInfo[1].SetFlg) << SetStreamPos.ANGLE_FLAG) |
									  ((operand.SetStreamExpandInfo[0].Val) << SetStreamPos.IG_STREAM_NO) |
									  (operand.SetStreamExpandInfo[1].Val << SetStreamPos.ANGLE_NO);

				}
			}
			else
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.Reserved;																												
					this.m_operand[idx] = (((uint)(byte)operand.SetStreamExpandInfo[0].SetFlg) << SetStreamPos.AUDIO_FLAG) |
									  (((uint)(byte)operand.SetStreamExpandInfo[1].SetFlg) << SetStreamPos.PG_TXTST_FLAG) |
									  (((uint)(byte)operand.SetStreamExpandInfo[1].TextST_DispFlag) << SetStreamPos.PG_TXTST_DISP_FLAG) |
									  ((operand.SetStreamExpandInfo[0].Val) << SetStreamPos.AUDIO_STREAM_NO) |
									  (operand.SetStreamExpandInfo[1].Val << SetStreamPos.PG_TEXTST_NO);
				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.Reserved;																															
					this.m_operand[idx] = (((uint)(byte)operand.SetStreamExpandInfo[0].SetFlg) << SetStreamPos.IG_FLAG) |
									  (((uint)(byte)operand.SetStreamExpandInfo[1].SetFlg) << SetStreamPos.ANGLE_FLAG) |
									  ((operand.SetStreamExpandInfo[0].Val) << SetStreamPos.IG_STREAM_NO) |
									  (operand.SetStreamExpandInfo[1].Val << SetStreamPos.ANGLE_NO);
				}
			}
		}

		/// <summary>
		/// Decodes both set-stream words into a two-entry SetStreamExpandInf array per operand, in
		/// the entry order the packer reads. Non-immediate operands are always typed GPR here,
		/// never PSR, and their numbers use the 12-bit _GPR_NO masks instead of the 8-bit immediate
		/// ones. Example: immediate 0x80028003 in slot 0 yields audio flag 1, audio 2, PG_TXTST
		/// flag 1, DISP flag 0 and number 3.
		/// </summary>
		protected void SetOperand_SetStream(string naviCmd_OperandHexStr)
		{
			for (int i = 0; i < 2; i++)
			{
				m_operand[i] = System.Convert.ToUInt32(naviCmd_OperandHexStr.Substring(8 * (i + 1), 8), 16);
				m_operand_userInf[i] = new NaviCmdOperand();
				L_flag l_flag = L_flag.Reserved;

				if (i == 0)
				{
					l_flag = this.m_opeCode.l_flag_1;
				}
				else if (i == 1)
				{
					l_flag = this.m_opeCode.l_flag_2;
				}
				// A new array is built for each operand, so the two slots never share one.
				SetStreamExpandInf[] ExpandInf = new SetStreamExpandInf[2];
				if (l_flag == L_flag.ImmediateValue)
				{
					this.m_operand_userInf[i].OperandType = NaviCmdOperandType.ImmediateValue;
					if (i == 0)
					{
						ExpandInf[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Audio);
						ExpandInf[0].SetFlg = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.AUDIO_FLAG) >> SetStreamPos.AUDIO_FLAG);
						ExpandInf[0].Val = ((m_operand[i] & SetStreamMask.AUDIO_STREAM_NO) >> SetStreamPos.AUDIO_STREAM_NO);
						ExpandInf[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.PG_TextST);
						ExpandInf[1].SetFlg = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.PG_TXTST_FLAG)>>SetStreamPos.PG_TXTST_FLAG);
						ExpandInf[1].TextST_DispFlag = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.PG_TXTST_DISP_FLAG)>>SetStreamPos.PG_TXTST_DISP_FLAG);
						ExpandInf[1].Val = m_operand[i] & SetStreamMask.PG_TEXTST_NO ;
					}
					else
					{
						ExpandInf[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.IG);
						ExpandInf[0].SetFlg = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.IG_FLAG) >> SetStreamPos.IG_FLAG);
						ExpandInf[0].Val = ((m_operand[i] & SetStreamMask.IG_STREAM_NO) >> SetStreamPos.IG_STREAM_NO);
						ExpandInf[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Angle);
						ExpandInf[1].SetFlg = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.ANGLE_FLAG)>>SetStreamPos.ANGLE_FLAG);
						ExpandInf[1].Val = m_operand[i] & SetStreamMask.ANGLE_NO;
					}
				}
				else
				{
					this.m_operand_userInf[i].OperandType = NaviCmdOperandType.GPR;
					if (i == 0)
					{
						ExpandInf[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Audio);
						ExpandInf[0].SetFlg = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.AUDIO_FLAG) >> SetStreamPos.AUDIO_FLAG);
						// In register form the audio number spans bits 27..16, four bits wider
						// than the immediate field.
						ExpandInf[0].Val = ((m_operand[i] & SetStreamMask.AUDIO_STREAM_GPR_NO) >> SetStreamPos.AUDIO_STREAM_GPR_NO);
						ExpandInf[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.PG_TextST);
						ExpandInf[1].SetFlg = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.PG_TXTST_FLAG)>>SetStreamPos.PG_TXTST_FLAG);
						ExpandInf[1].TextST_DispFlag = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.PG_TXTST_DISP_FLAG) >> SetStreamPos.PG_TXTST_DISP_FLAG);
						ExpandInf[1].Val = m_operand[i] & SetStreamMask.PG_TEXTST_GPR_NO; ;
					}
					else
					{
						ExpandInf[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.IG);
						ExpandInf[0].SetFlg = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.IG_FLAG) >> SetStreamPos.IG_FLAG);
						ExpandInf[0].Val = ((m_operand[i] & SetStreamMask.IG_STREAM_GPR_NO) >> SetStreamPos.IG_STREAM_GPR_NO);
						ExpandInf[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Angle);
						ExpandInf[1].SetFlg = (SetStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetStreamMask.ANGLE_FLAG)>>SetStreamPos.ANGLE_FLAG);
						ExpandInf[1].Val = m_operand[i] & SetStreamMask.ANGLE_GPR_NO;
					}
				}
				this.m_operand_userInf[i].SetStreamExpandInfo = ExpandInf;
			}
		}

		/// <summary>
		/// Slot 0 carries MO_ID and slot 1 TIME_VALUE. Immediates are cut to 16 bits and register
		/// numbers to 12, so an immediate MO_ID of 0x12345 is stored as 0x2345. Any index other
		/// than 0 is treated as slot 1.
		/// </summary>
		protected void SetOperand_SetNVTimer(int idx, NaviCmdOperand operand)
		{
			this.m_operand_userInf[idx] = new NaviCmdOperand(operand);
			if (operand.OperandType == NaviCmdOperandType.ImmediateValue)
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.ImmediateValue;
					m_operand[idx] = operand.Val & SetNVTimerMask.MO_ID ;
				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.ImmediateValue;
					m_operand[idx] = operand.Val & SetNVTimerMask.TIME_VALUE;
				}
			}
			else
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.Reserved;
					this.m_operand[idx] = ((uint)operand.Val & SetNVTimerMask.MO_GPR_NO);
				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.Reserved;
					this.m_operand[idx] = ((uint)operand.Val & SetNVTimerMask.TIME_GPR_NO);
				}
			}
		}

		/// <summary>
		/// Decodes the SetNVTimer words with the same widths the packer applies. The decoded value
		/// keeps only the masked bits while m_operand keeps the full word, so a word with stray
		/// high bits still re-encodes unchanged. The non-immediate case is typed GPR.
		/// </summary>
		protected void SetOperand_SetNVTimer(string naviCmd_OperandHexStr)
		{
			for (int i = 0; i < 2; i++)
			{
				m_operand[i] = System.Convert.ToUInt32(naviCmd_OperandHexStr.Substring(8 * (i + 1), 8), 16);
				m_operand_userInf[i] = new NaviCmdOperand();
				L_flag l_flag = L_flag.Reserved;

				if (i == 0)
				{
					l_flag = this.m_opeCode.l_flag_1;
				}
				else if (i == 1)
				{
					l_flag = this.m_opeCode.l_flag_2;
				}

				if (l_flag == L_flag.ImmediateValue)
				{
					this.m_operand_userInf[i].OperandType = NaviCmdOperandType.ImmediateValue;
					if (i == 0)
					{
						this.m_operand_userInf[i].Val = m_operand[i] & SetNVTimerMask.MO_ID;
					}
					else if (i == 1)
					{
						this.m_operand_userInf[i].Val = m_operand[i] & SetNVTimerMask.TIME_VALUE;
					}

				}
				else
				{
					this.m_operand_userInf[i].OperandType = NaviCmdOperandType.GPR;
					if (i == 0)
					{
						this.m_operand_userInf[i].Val = m_operand[i] & SetNVTimerMask.MO_GPR_NO;
					}
					else if (i == 1)
					{
						this.m_operand_userInf[i].Val = m_operand[i] & SetNVTimerMask.TIME_GPR_NO;
					}

				}
			}
		}

		/// <summary>
		/// Slot 0 gets the set flag at bit 31 plus the button number. Slot 1 also gets the
		/// EFFECT_OFF flag at bit 30 plus the page number. The number is ORed in unmasked, and the
		/// register form packs exactly as the immediate form does. Example for slot 1 with both
		/// flags 1 and page 3: 0x80000000 | 0x40000000 | 3 = 0xC0000003.
		/// </summary>
		protected void SetOperand_SetButtonPage(int idx, NaviCmdOperand operand)
		{
			this.m_operand_userInf[idx] = new NaviCmdOperand(operand);
			this.m_operand_userInf[idx].SetBtnPageExpandInfo = operand.SetBtnPageExpandInfo;
			if (operand.OperandType == NaviCmdOperandType.ImmediateValue)
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.ImmediateValue;
					m_operand[idx] = ((uint)(byte)operand.SetBtnPageExpandInfo.SetFlg << SetBtnPagePos.BTN_FLAG) | operand.Val;

				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.ImmediateValue;
					m_operand[idx] = ((uint)(byte) operand.SetBtnPageExpandInfo.SetFlg << SetBtnPagePos.BTN_FLAG) |
									 ((uint)(byte)operand.SetBtnPageExpandInfo.Effect_off_flag << SetBtnPagePos.EFFECT_OFF_FLAG) | operand.Val;
				}
			}
			else
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.Reserved;
					this.m_operand[idx] = ((uint)(byte)operand.SetBtnPageExpandInfo.SetFlg << SetBtnPagePos.BTN_FLAG) | operand.Val;
				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.Reserved;
					this.m_operand[idx] = ((uint)(byte)operand.SetBtnPageExpandInfo.SetFlg << SetBtnPagePos.BTN_FLAG) |
										  ((uint)(byte)operand.SetBtnPageExpandInfo.Effect_off_flag << SetBtnPagePos.EFFECT_OFF_FLAG) | operand.Val;
				}
			}
		}

		/// <summary>
		/// Decodes the button/page words: an immediate button keeps 16 bits, an immediate page 8
		/// bits, and register forms 12. Slot 1 reads its set flag with the BTN_FLAG mask, which is
		/// the same bit 31 as PAGE_FLAG. Example: immediate 0xC0000003 in slot 1 gives set flag 1,
		/// EFFECT_OFF flag 1 and page 3.
		/// </summary>
		protected void SetOperand_SetButtonPage(string naviCmd_OperandHexStr)
		{
			for (int i = 0; i < 2; i++)
			{
				m_operand[i] = System.Convert.ToUInt32(naviCmd_OperandHexStr.Substring(8 * (i + 1), 8), 16);
				m_operand_userInf[i] = new NaviCmdOperand();
				L_flag l_flag = L_flag.Reserved;

				if (i == 0)
				{
					l_flag = this.m_opeCode.l_flag_1;
				}
				else if (i == 1)
				{
					l_flag = this.m_opeCode.l_flag_2;
				}

				SetBtnPageExpandInf tempData = new SetBtnPageExpandInf();
				if (l_flag == L_flag.ImmediateValue)
				{
					this.m_operand_userInf[i].OperandType = NaviCmdOperandType.ImmediateValue;
					if (i == 0)
					{
						// The literal equals SetBtnPageMask.BTN_ID.
						this.m_operand_userInf[i].Val = m_operand[i] & 0x0000FFFF;
						tempData.SetFlg = (SetBtnPageExpandInf.SetFlag)(byte)((m_operand[i] & SetBtnPageMask.BTN_FLAG) >> SetBtnPagePos.BTN_FLAG);
						this.m_operand_userInf[i].SetBtnPageExpandInfo = tempData;

					}
					else
					{
						// The literal equals SetBtnPageMask.PAGE_ID, keeping 8 bits.
						this.m_operand_userInf[i].Val = m_operand[i] & 0x000000FF;
						tempData.SetFlg = (SetBtnPageExpandInf.SetFlag)(byte)((m_operand[i] & SetBtnPageMask.BTN_FLAG) >> SetBtnPagePos.BTN_FLAG);
						tempData.Effect_off_flag = (SetBtnPageExpandInf.SetFlag)(byte)((m_operand[i] & SetBtnPageMask.EFFECT_OFF_FLAG) >> SetBtnPagePos.EFFECT_OFF_FLAG);
						this.m_operand_userInf[i].SetBtnPageExpandInfo = tempData;
					}
				}
				else
				{
					this.m_operand_userInf[i].OperandType = NaviCmdOperandType.GPR;
					if (i == 0)
					{
						this.m_operand_userInf[i].Val = m_operand[i] & SetBtnPageMask.BTN_GPR_NO;
						tempData.SetFlg = (SetBtnPageExpandInf.SetFlag)(byte)((m_operand[i] & SetBtnPageMask.BTN_FLAG) >> SetBtnPagePos.BTN_FLAG);
						this.m_operand_userInf[i].SetBtnPageExpandInfo = tempData;

					}
					else
					{
						this.m_operand_userInf[i].Val = m_operand[i] & SetBtnPageMask.PAGE_GPR_NO;
						tempData.SetFlg = (SetBtnPageExpandInf.SetFlag)(byte)((m_operand[i] & SetBtnPageMask.BTN_FLAG) >>SetBtnPagePos.BTN_FLAG);
						tempData.Effect_off_flag = (SetBtnPageExpandInf.SetFlag)(byte)((m_operand[i] & SetBtnPageMask.EFFECT_OFF_FLAG) >> SetBtnPagePos.EFFECT_OFF_FLAG);
						this.m_operand_userInf[i].SetBtnPageExpandInfo = tempData;
					}
				}
			}
		}

		/// <summary>
		/// Only slot 0 is used; any other index leaves both the slot and its l_flag untouched.
		/// Immediate ids keep 16 bits and register numbers 12 bits.
		/// </summary>
		protected void SetOperand_EnableDisableButton(int idx, NaviCmdOperand operand)
		{
			if (idx == 0)
			{
				this.m_operand_userInf[idx] = new NaviCmdOperand(operand);

				if (operand.OperandType == NaviCmdOperandType.ImmediateValue)
				{
					this.m_opeCode.l_flag_1 = L_flag.ImmediateValue;
					this.m_operand[idx] = operand.Val & EnableDisableBtnMask.BTN_ID;
				}
				else
				{
					this.m_opeCode.l_flag_1 = L_flag.Reserved;
					this.m_operand[idx] = operand.Val & EnableDisableBtnMask.GPR_NO;
				}
			}
		}

		/// <summary>
		/// Parses only the first operand word, so the string needs at least 16 characters. Slot 1
		/// keeps whatever m_operand[1] and m_operand_userInf[1] already held, which is zero and
		/// null on a fresh instance. The non-immediate case is typed GPR.
		/// </summary>
		protected void SetOperand_EnableDisableButton(string naviCmd_OperandHexStr)
		{
			int i = 0;

			m_operand[i] = System.Convert.ToUInt32(naviCmd_OperandHexStr.Substring(8 * (i + 1), 8), 16);
			m_operand_userInf[i] = new NaviCmdOperand();
			L_flag l_flag = L_flag.Reserved;

			if (i == 0)
			{
				l_flag = this.m_opeCode.l_flag_1;
			}
			else if (i == 1)
			{
				l_flag = this.m_opeCode.l_flag_2;

			}

			if (l_flag == L_flag.ImmediateValue)
			{
				this.m_operand_userInf[i].OperandType = NaviCmdOperandType.ImmediateValue;
				this.m_operand_userInf[i].Val = m_operand[i] & EnableDisableBtnMask.BTN_ID;
			}
			else
			{
				this.m_operand_userInf[i].OperandType = NaviCmdOperandType.GPR;
				this.m_operand_userInf[i].Val = m_operand[i] & EnableDisableBtnMask.GPR_NO;
			}
		}

		/// <summary>
		/// Slot 0 packs the video flags, the 4-bit size at bit 16 and Val1 as the video number.
		/// Slot 1 packs the audio flags with Val1 as the audio number at bit 16, plus the PG_TEXTST
		/// flags with Val2 at bit 0, so Val2 is ignored in slot 0. Both branches build the same
		/// bits and set only different l_flags. Example for slot 1 with audio flag 1, audio 4,
		/// PG_TEXTST and DISP_S flags 1, valid flag 0 and Val2 2: 0x80000000 | 0x00040000 | 0x8000
		/// | 0x4000 | 2 = 0x8004C002.
		/// </summary>
		protected void SetOperand_SetSecondaryStream(int idx, NaviCmdOperand operand)
		{
			this.m_operand_userInf[idx] = new NaviCmdOperand(operand);
			this.m_operand_userInf[idx].SetSecStreamExpandInfo = operand.SetSecStreamExpandInfo;
			if (operand.OperandType == NaviCmdOperandType.ImmediateValue)
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.ImmediateValue;
					this.m_operand[idx] = (((uint)(byte)operand.SetSecStreamExpandInfo.Video_Flag << SetSecStreamPos.VIDEO_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.Disp_v_Flag << SetSecStreamPos.DISP_V_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.Video_size_Flag << SetSecStreamPos.VIDEO_SIZE_FLAG) |
									  ((uint)operand.SetSecStreamExpandInfo.Video_Size << SetSecStreamPos.VIDEO_SIZE) |
									  (operand.SetSecStreamExpandInfo.Val1 << SetSecStreamPos.VIDEO_NO));

				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.ImmediateValue;
					this.m_operand[idx] = (((uint)(byte)operand.SetSecStreamExpandInfo.Audio_Flag << SetSecStreamPos.AUDIO_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.Disp_a_Flag << SetSecStreamPos.DISP_A_FLAG) |
									  (operand.SetSecStreamExpandInfo.Val1 << SetSecStreamPos.AUDIO_NO) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.PG_textST_Flag << SetSecStreamPos.PG_TEXTST_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.Disp_s_Flag << SetSecStreamPos.DISP_S_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.PG_TextST_valid_Flag << SetSecStreamPos.PG_TEXTST_VALID_FLAG) |
									  (operand.SetSecStreamExpandInfo.Val2 ));

				}
			}
			else
			{
				if (idx == 0)
				{
					this.m_opeCode.l_flag_1 = L_flag.Reserved;
					this.m_operand[idx] = (((uint)(byte)operand.SetSecStreamExpandInfo.Video_Flag << SetSecStreamPos.VIDEO_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.Disp_v_Flag << SetSecStreamPos.DISP_V_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.Video_size_Flag << SetSecStreamPos.VIDEO_SIZE_FLAG) |
									  ((uint)operand.SetSecStreamExpandInfo.Video_Size << SetSecStreamPos.VIDEO_SIZE) |
									  (operand.SetSecStreamExpandInfo.Val1 << SetSecStreamPos.VIDEO_GPR_NO));
				}
				else
				{
					this.m_opeCode.l_flag_2 = L_flag.Reserved;
					this.m_operand[idx] = (((uint)(byte)operand.SetSecStreamExpandInfo.Audio_Flag << SetSecStreamPos.AUDIO_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.Disp_a_Flag << SetSecStreamPos.DISP_A_FLAG) |
									  (operand.SetSecStreamExpandInfo.Val1 << SetSecStreamPos.AUDIO_GPR_NO) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.PG_textST_Flag << SetSecStreamPos.PG_TEXTST_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.Disp_s_Flag << SetSecStreamPos.DISP_S_FLAG) |
									  ((uint)(byte)operand.SetSecStreamExpandInfo.PG_TextST_valid_Flag << SetSecStreamPos.PG_TEXTST_VALID_FLAG) |
									  (operand.SetSecStreamExpandInfo.Val2));
				}
			}
		}

		/// <summary>
		/// Decodes the secondary-stream words field by field into a fresh SetSecStreamExpandInf per
		/// slot. Video and audio numbers keep 8 bits when immediate and 12 bits in register form;
		/// the PG_TEXTST number keeps 12 bits either way. Reading 0x8004C002 as immediate slot 1
		/// gives audio flag 1, audio 4, PG_TEXTST flag 1, DISP_S flag 1, valid flag 0 and number 2.
		/// </summary>
		protected void SetOperand_SetSecondaryStream(string naviCmd_OperandHexStr)
		{
			for (int i = 0; i < 2; i++)
			{
				m_operand[i] = System.Convert.ToUInt32(naviCmd_OperandHexStr.Substring(8 * (i + 1), 8), 16);
				m_operand_userInf[i] = new NaviCmdOperand();
				L_flag l_flag = L_flag.Reserved;

				if (i == 0)
				{
					l_flag = this.m_opeCode.l_flag_1;
				}
				else if (i == 1)
				{
					l_flag = this.m_opeCode.l_flag_2;
				}
				SetSecStreamExpandInf tempBuf = new SetSecStreamExpandInf();
				if (l_flag == L_flag.ImmediateValue)
				{
					this.m_operand_userInf[i].OperandType = NaviCmdOperandType.ImmediateValue;
					if (i == 0)
					{
						tempBuf.Video_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.VIDEO_FLAG) >> SetSecStreamPos.VIDEO_FLAG);
						tempBuf.Disp_v_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.DISP_V_FLAG) >> SetSecStreamPos.DISP_V_FLAG);
						tempBuf.Video_size_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.VIDEO_SIZE_FLAG) >> SetSecStreamPos.VIDEO_SIZE_FLAG);
						tempBuf.Video_Size = (SetSecStreamExpandInf.VideoSize)((m_operand[i] & SetSecStreamMask.VIDEO_SIZE) >> SetSecStreamPos.VIDEO_SIZE);
						tempBuf.Val1 = m_operand[i] & SetSecStreamMask.VIDEO_NO;
						this.m_operand_userInf[i].SetSecStreamExpandInfo = tempBuf;

					}
					else
					{
						tempBuf.Audio_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.AUDIO_FLAG) >> SetSecStreamPos.AUDIO_FLAG);
						tempBuf.Disp_a_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.DISP_A_FLAG) >> SetSecStreamPos.DISP_A_FLAG);
						tempBuf.Val1 = (m_operand[i] & SetSecStreamMask.AUDIO_NO) >> SetSecStreamPos.AUDIO_NO;
						tempBuf.PG_textST_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.PG_TEXTST_FLAG) >> SetSecStreamPos.PG_TEXTST_FLAG);
						tempBuf.Disp_s_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.DISP_S_FLAG) >> SetSecStreamPos.DISP_S_FLAG);
						tempBuf.PG_TextST_valid_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.PG_TEXTST_VALID_FLAG) >> SetSecStreamPos.PG_TEXTST_VALID_FLAG);
						tempBuf.Val2 = m_operand[i] & SetSecStreamMask.PG_TEXTST_NO ;
						this.m_operand_userInf[i].SetSecStreamExpandInfo = tempBuf;
					}
				}
				else
				{
					this.m_operand_userInf[i].OperandType = NaviCmdOperandType.GPR;
					if (i == 0)
					{
						tempBuf.Video_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.VIDEO_FLAG) >> SetSecStreamPos.VIDEO_FLAG);
						tempBuf.Disp_v_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.DISP_V_FLAG) >> SetSecStreamPos.DISP_V_FLAG);
						tempBuf.Video_size_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.VIDEO_SIZE_FLAG) >> SetSecStreamPos.VIDEO_SIZE_FLAG);
						tempBuf.Video_Size = (SetSecStreamExpandInf.VideoSize)((m_operand[i] & SetSecStreamMask.VIDEO_SIZE) >> SetSecStreamPos.VIDEO_SIZE);
						tempBuf.Val1 = m_operand[i] & SetSecStreamMask.VIDEO_GPR_NO;
						this.m_operand_userInf[i].SetSecStreamExpandInfo = tempBuf;

					}
					else
					{
						tempBuf.Audio_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.AUDIO_FLAG) >> SetSecStreamPos.AUDIO_FLAG);
						tempBuf.Disp_a_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.DISP_A_FLAG) >> SetSecStreamPos.DISP_A_FLAG);
						tempBuf.Val1 = (m_operand[i] & SetSecStreamMask.AUDIO_GPR_NO) >> SetSecStreamPos.AUDIO_GPR_NO;
						tempBuf.PG_textST_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.PG_TEXTST_FLAG) >> SetSecStreamPos.PG_TEXTST_FLAG);
						tempBuf.Disp_s_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.DISP_S_FLAG) >> SetSecStreamPos.DISP_S_FLAG);
						tempBuf.PG_TextST_valid_Flag = (SetSecStreamExpandInf.SetFlag)(byte)((m_operand[i] & SetSecStreamMask.PG_TEXTST_VALID_FLAG) >> SetSecStreamPos.PG_TEXTST_VALID_FLAG);
						tempBuf.Val2 = m_operand[i] & SetSecStreamMask.PG_TEXTST_GPR_NO;
						this.m_operand_userInf[i].SetSecStreamExpandInfo = tempBuf;
					}
				}
			}
		}

		/// <summary>
		/// True only for Jump and Play subgroups within the Branch group. Other subgroups
		/// of that group return false.
		/// </summary>
		public bool IsBranchCmd()
		{
			bool ret = false;

			if (this.m_opeCode.commandGroup == CommandGroup.Branch)
			{
				if (m_opeCode.commandSubGroup == CommandSubGroup.Jump)
				{
					ret = true;
				}
				else if (m_opeCode.commandSubGroup == CommandSubGroup.Play)
				{
					ret = true;
				}
			}

			return ret;
		}

		/// <summary>
		/// Any subgroup counts here, unlike in IsBranchCmd.
		/// </summary>
		public bool IsCompareCmd()
		{
			if (m_opeCode.commandGroup == CommandGroup.Compare)
			{
				return true;
			}
			else
			{
				return false;
			}

		}

		public bool IsSetCmd()
		{
			if (m_opeCode.commandGroup == CommandGroup.Set)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns false for every argument here; only an override can report a link.
		/// </summary>
		public virtual bool IsLinkedToObject(ObjectType dstType, Int64 dstID, Int64 dstParentID)
		{
			bool IsLinked = false;
			return IsLinked;

		}

		/// <summary>
		/// Likewise returns false for every playlist id unless overridden.
		/// </summary>
		public virtual bool IsLinkedToPlayList(Int64 playListID)
		{
			bool IsLinked = false;
			return IsLinked;
		}

		/// <summary>
		/// Inverse of GetOpeCode: it shifts each field back to its position and ORs them together.
		/// Fields are not masked, so a value wider than its field spills into the next one.
		/// Example: operandCount 2, group 2, subgroup 0 and setOption 1 give 0x50000001, written as
		/// "50000001".
		/// </summary>
		private string GetMUXPara_OpeCode()
		{
			string muxPara_OpeCode = null;
			uint opeCode_Val = 0;
			
			opeCode_Val =
				(((uint)this.m_opeCode.operandCount) << OPECODE_OPERAND_COUNT_POS) |
				(((uint)this.m_opeCode.commandGroup) << OPECODE_COMMAND_GROUP_POS) |
				(((uint)this.m_opeCode.commandSubGroup) << OPECODE_COMMAND_SUB_GROUP_POS) |
				(((uint)this.m_opeCode.l_flag_1) << OPECODE_LFLAG1_POS) |
				(((uint)this.m_opeCode.l_flag_2) << OPECODE_LFLAG2_POS) |
				(((uint)this.m_opeCode.branchOption) << OPECODE_BRANCH_OPTION_POS) |
				(((uint)this.m_opeCode.compareOption) << OPECODE_COMPARE_OPTION_POS) |
				(((uint)this.m_opeCode.setOption) << OPECODE_SET_OPTION_POS);

			muxPara_OpeCode = opeCode_Val.ToString("X8");
			return muxPara_OpeCode;
		}

		/// <summary>
		/// Writes the raw word with X8, zero-padded to eight uppercase digits; an index outside
		/// 0..1 throws.
		/// </summary>
		private string GetMUXPara_Operand(int operandIdx)
		{
			string muxPara_Operand = null;

			uint operand_Val = this.m_operand[operandIdx];
			muxPara_Operand = operand_Val.ToString("X8");

			return muxPara_Operand;
		}

	}
}
