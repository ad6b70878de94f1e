/*
 * Builds the JumpTitle command and reports whether its one operand names a given title. The
 * operand form sets the Jump sub-group, the GoTo branch option and the BothOK rule for operand 0.
 * The other form passes the command string to the base SetOperand.
 */
using System;

using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x22400000
	/// </summary>
	[Serializable]
	public class NaviCmd_JumpTitle : NaviCmd
	{
		private const string NAVICMD_STRING	= "JumpTitle";

		public NaviCmd_JumpTitle( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.JumpTitle, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_JumpTitleï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand"></param>
		public NaviCmd_JumpTitle( NaviCmdOperand operand )
			: base( NaviCmdType.JumpTitle, null )
		{
			m_opeCode.operandCount		= 1;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Jump;

			this.SetOperand( 0, operand );

			m_opeCode.branchOption		= BranchOption.GoTo;

			m_lflag_rule[0]				= L_flag.BothOK;

			m_opecode_string			= NAVICMD_STRING;
		}

		/// <summary>
		/// JumpTitleÌ§¸Ä°ÌµêÌËßÌBDCLInf, LabelÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToObject( ObjectType dstType, long dstID, long dstParentID )
		{
			// Only a Title target with an immediate operand 0 equal to dstID links. For example,
			// Val 2 with dstID 2 returns true, while dstID 2 against Val 3 returns false.
			if( dstType == ObjectType.Title )
			{
				if( m_operand_userInf[0].OperandType == NaviCmdOperandType.ImmediateValue && (long)m_operand_userInf[0].Val == dstID )
					return true;
			}

			return false;
		}
	}
}
