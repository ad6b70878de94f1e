/*
 * Builds the Nop command in one of two ways. One takes a supplied operation code and command
 * string. The other uses zero operands, with the group, sub-group and branch fields all set to
 * Reserved. Both ways carry the label "Nop".
 */
using System;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x00000000
	/// </summary>
	[Serializable]
	public class NaviCmd_Nop : NaviCmd
	{
		private const string NAVICMD_STRING	= "Nop";

		public NaviCmd_Nop( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.Nop, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_Nopï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		public NaviCmd_Nop()
			: base( NaviCmdType.Nop, null )
		{
			m_opeCode.operandCount		= 0;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Reserved;
			m_opeCode.branchOption		= BranchOption.Reserved;

			m_opecode_string			= NAVICMD_STRING;
		}
	}
}
