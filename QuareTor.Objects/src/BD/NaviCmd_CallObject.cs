/*
 * CallObject navigation command: one constructor wraps an already parsed opcode with its operand
 * text, the other fills a fresh opcode for a single operand, and IsLinkedToObject reports whether
 * the command targets a given MovieObject.
 */
using System;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x22400002
	/// </summary>
	[Serializable]
	public class NaviCmd_CallObject : NaviCmd
	{
		/// <summary>
		/// Name used as this command's opcode string.
		/// </summary>
		private const string NAVICMD_STRING	= "CallObject";

		public NaviCmd_CallObject( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.CallObject, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_CallObjectï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand"></param>
		public NaviCmd_CallObject( NaviCmdOperand operand )
			: base( NaviCmdType.CallObject, null )
		{
			// The base received a null opcode on this path, so the operand count, groups and
			// branch option are all written into m_opeCode by this constructor.
			m_opeCode.operandCount		= 1;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Jump;

			this.SetOperand( 0, operand );

			m_opeCode.branchOption		= BranchOption.Break;

			m_lflag_rule[0]				= L_flag.BothOK;

			m_opecode_string			= NAVICMD_STRING;
		}

		/// <summary>
		/// CallObjectÌ§¸Ä°ÌµêÌËßÌMovieObjectÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToObject( ObjectType dstType, long dstID, long dstParentID )
		{
			if( dstType != ObjectType.MovieObject )
				return false;

			// Only an immediate operand names a fixed object; any other operand type never counts
			// as a link, and dstParentID plays no part in the match.
			if( m_operand_userInf[0].OperandType != NaviCmdOperandType.ImmediateValue )
				return false;

			// Widened to long before comparing with dstID.
			if( (long)m_operand_userInf[0].Val != dstID )
				return false;

			return true;
		}
	}
}
