/*
 * LinkPI navigation command in the Play sub-group: it carries one operand, set from parsed operand
 * text or from a NaviCmdOperand, and IsLinkedToObject reports whether that operand is an immediate
 * value equal to a given PlayItem ID.
 */
using System;

using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x46210000
	/// </summary>
	[Serializable]
	public class NaviCmd_LinkPI : NaviCmd
	{
		/// <summary>
		/// Name used as this command's opcode string.
		/// </summary>
		private const string NAVICMD_STRING	= "LinkPI";

		public NaviCmd_LinkPI( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.LinkPI, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_LinkPIï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand"></param>
		public NaviCmd_LinkPI( NaviCmdOperand operand )
			: base( NaviCmdType.LinkPI, null )
		{
			m_opeCode.operandCount		= 1;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Play;

			this.SetOperand( 0, operand );

			m_opeCode.branchOption		= BranchOption.Resume;
			
			m_lflag_rule[0]				= L_flag.BothOK;

			m_opecode_string			= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmdÌ§¸Ä°ÌµêÌËßÌPlayItemÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToObject( ObjectType dstType, long dstID, long dstParentID )
		{
			// Only a PlayItem target matches, compared by dstID alone: an immediate 3 matches
			// dstID 3 whatever dstParentID is, while a non-immediate operand never matches.
			if( dstType == ObjectType.PlayItem )
			{
				if( m_operand_userInf[0].OperandType != NaviCmdOperandType.ImmediateValue )
					return false;

				if( (long)m_operand_userInf[0].Val != dstID )
					return false;

				return true;
			}

			return false;
		}
	}
}
