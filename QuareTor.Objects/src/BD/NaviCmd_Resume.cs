/*
 * Builds the Resume command in one of two ways. One takes a supplied operation code and command
 * string. The other uses no operands, the Jump sub-group and the Resume branch option. Both ways
 * use the label "Resume".
 */
using System;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x22600000
	/// </summary>
	[Serializable]
	public class NaviCmd_Resume : NaviCmd
	{
		private const string NAVICMD_STRING	= "Resume";

		public NaviCmd_Resume( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.Resume, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_Resumeï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		public NaviCmd_Resume()
			: base( NaviCmdType.Resume, null )
		{
			m_opeCode.operandCount		= 0;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Jump;
			m_opeCode.branchOption		= BranchOption.Resume;

			m_opecode_string			= NAVICMD_STRING;
		}
	}
}
