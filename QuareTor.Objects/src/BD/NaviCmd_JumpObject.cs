/*
 * Builds the JumpObject command and reports whether its single operand names a given movie object.
 * The operand form uses the Jump sub-group, a Reserved branch option and the BothOK rule for
 * operand 0.
 */
using System;

using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x20400000
	/// </summary>
	[Serializable]
	public class NaviCmd_JumpObject : NaviCmd
	{
		private const string NAVICMD_STRING	= "JumpObject";

		public NaviCmd_JumpObject( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.JumpObject, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_JumpObjectï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand"></param>
		public NaviCmd_JumpObject( NaviCmdOperand operand )
			: base( NaviCmdType.JumpObject, null )
		{
			m_opeCode.operandCount		= 1;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Jump;

			this.SetOperand( 0, operand );

			m_opeCode.branchOption		= BranchOption.Reserved;

			m_lflag_rule[0]				= L_flag.BothOK;

			m_opecode_string			= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmdÌ§¸Ä°ÌµêÌËßÌMovieObjectÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToObject( ObjectType dstType, long dstID, long dstParentID )
		{
			// Three checks run in turn, and each returns false on failure: the target must be a
			// MovieObject, operand 0 must be an immediate value, and its value must equal dstID.
			if( dstType != ObjectType.MovieObject )
				return false;

			if( m_operand_userInf[0].OperandType != NaviCmdOperandType.ImmediateValue )
				return false;

			// Val is a uint widened to long, so it is never negative. A dstID of -1 never matches,
			// while 4294967295 matches a Val of uint.MaxValue.
			if( (long)m_operand_userInf[0].Val != dstID )
				return false;

			return true;
		}
	}
}
