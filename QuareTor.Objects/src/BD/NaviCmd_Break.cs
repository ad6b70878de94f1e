/*
 * Builds the Break command in one of two ways. One takes a supplied operation code and command
 * string. The other uses no operands, the Reserved group and sub-group, and the Break branch
 * option set here. Both ways use the label "Break".
 */
using System;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x00020000
	/// </summary>
	[Serializable]
	public class NaviCmd_Break : NaviCmd
	{
		private const string NAVICMD_STRING	= "Break";

		public NaviCmd_Break( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.Break, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_Breakï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		public NaviCmd_Break()
			: base( NaviCmdType.Break, null )
		{
			m_opeCode.operandCount		= 0;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Reserved;
			m_opeCode.branchOption		= BranchOption.Break;

			m_opecode_string			= NAVICMD_STRING;
		}
	}
}
