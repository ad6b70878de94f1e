/*
 * Builds the GT compare command in one of two ways. One uses a given operation code and command
 * string. The other uses two operands, with the Compare group and GT option filled in by this
 * constructor. Both ways set the label "GT".
 */
using System;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x80006003
	/// </summary>
	[Serializable]
	public class NaviCmd_GT : NaviCmd
	{
		private const string NAVICMD_STRING	= "GT";

		public NaviCmd_GT( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.GT, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_GTï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand1"></param>
		/// <param name="operand2"></param>
		public NaviCmd_GT( NaviCmdOperand operand1, NaviCmdOperand operand2 )
			: base( NaviCmdType.GT, null )
		{
			// The operand count of 2 is set first; then operand1 and operand2 fill indexes 0 and
			// 1, and the compare option becomes GT.
			m_opeCode.operandCount		= 2;
			m_opeCode.commandGroup		= CommandGroup.Compare;
			m_opeCode.commandSubGroup	= CommandSubGroup.Reserved;

			this.SetOperand( 0, operand1 );
			this.SetOperand( 1, operand2 );

			m_opeCode.compareOption		= CompareOption.GT;

			m_opecode_string			= NAVICMD_STRING;
		}
	}
}
