/*
 * Builds the CallTitle command with one operand and reports whether that operand points at a given
 * title. When built from a single operand, it sets the Jump sub-group, the CallTitle branch option
 * and the BothOK rule for operand 0.
 */
using System;

using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x26200000
	/// </summary>
	[Serializable]
	public class NaviCmd_CallTitle : NaviCmd
	{
		private const string NAVICMD_STRING = "CallTitle";

		public NaviCmd_CallTitle(OperationCode opeCode, string naviCmd_string)
			: base(NaviCmdType.CallTitle, opeCode)
		{
			this.SetOperand(naviCmd_string);

			m_opecode_string = NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_CallTitleï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand"></param>
		public NaviCmd_CallTitle(NaviCmdOperand operand)
			: base(NaviCmdType.CallTitle, null)
		{
			m_opeCode.operandCount = 1;
			m_opeCode.commandGroup = CommandGroup.Reserved;
			m_opeCode.commandSubGroup = CommandSubGroup.Jump;

			this.SetOperand(0, operand);

			m_opeCode.branchOption = BranchOption.CallTitle;

			// The rule is stored at index 0, the same index as the single operand set above.
			m_lflag_rule[0] = L_flag.BothOK;

			m_opecode_string = NAVICMD_STRING;
		}

		/// <summary>
		/// CallTitleÌ§¸Ä°ÌµêÌËßÌBDCLInf, LabelÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToObject(ObjectType dstType, long dstID, long dstParentID)
		{
			// This matches only a Title target whose operand 0 is an immediate value equal to
			// dstID. For example, Val 3 and dstID 3 return true, while a non-immediate operand
			// returns false whatever its value.
			if (dstType == ObjectType.Title)
			{
				if (m_operand_userInf[0].OperandType == NaviCmdOperandType.ImmediateValue && (long)m_operand_userInf[0].Val == dstID)
					return true;
			}
			return false;
		}
	}
}
