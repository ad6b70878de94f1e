/*
 * Builds the TerminatePL command in one of two ways. One takes a supplied operation code and
 * command string. The other uses no operands, the Reserved group and the Play sub-group, plus the
 * branch option assigned below. Both ways use the label "TerminatePL".
 */
using System;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0X46600000
	/// </summary>
	[Serializable]
	public class NaviCmd_TerminatePL : NaviCmd
	{
		private const string NAVICMD_STRING = "TerminatePL";

		public NaviCmd_TerminatePL(OperationCode opeCode, string naviCmd_string)
			: base(NaviCmdType.TerminatePL, opeCode)
		{
			this.SetOperand(naviCmd_string);

			m_opecode_string = NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_TerminatePLï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		public NaviCmd_TerminatePL()
			: base(NaviCmdType.TerminatePL, null)
		{
			m_opeCode.operandCount = 0;
			m_opeCode.commandGroup = CommandGroup.Reserved;
			m_opeCode.commandSubGroup = CommandSubGroup.Play;

			m_opeCode.branchOption = BranchOption.CallTitle;

			m_opecode_string = NAVICMD_STRING;
		}
	}
}
