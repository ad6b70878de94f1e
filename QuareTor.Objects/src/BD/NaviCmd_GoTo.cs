/*
 * Builds the GoTo command in one of two ways. One takes an operation code and command string. The
 * other takes a single operand and sets the Reserved group and sub-group and the GoTo branch
 * option. Unlike the jump commands here, the operand form sets no L_flag rule.
 */
using System;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x00220002
	/// </summary>
	[Serializable]
	public class NaviCmd_GoTo : NaviCmd
	{
		private const string NAVICMD_STRING	= "GoTo";

		public NaviCmd_GoTo( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.GoTo, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_GoToï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand"></param>
		public NaviCmd_GoTo( NaviCmdOperand operand )
			: base( NaviCmdType.GoTo, null )
		{
			m_opeCode.operandCount		= 1;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Reserved;

			this.SetOperand( 0, operand );

			m_opeCode.branchOption		= BranchOption.GoTo;

			m_opecode_string			= NAVICMD_STRING;
		}
	}
}
