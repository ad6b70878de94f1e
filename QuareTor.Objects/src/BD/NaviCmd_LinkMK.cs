/*
 * LinkMK navigation command in the Play sub-group: it holds one operand, built either from a
 * parsed opcode with operand text or from a NaviCmdOperand, and IsLinkedToObject reports whether
 * that operand is an immediate value equal to a given PlayListMarkData ID.
 */
using System;

using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x46220040
	/// </summary>
	[Serializable]
	public class NaviCmd_LinkMK : NaviCmd
	{
		/// <summary>
		/// Name used as this command's opcode string.
		/// </summary>
		private const string NAVICMD_STRING	= "LinkMK";

		public NaviCmd_LinkMK( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.LinkMK, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_LinkMKï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand"></param>
		public NaviCmd_LinkMK( NaviCmdOperand operand )
			: base( NaviCmdType.LinkMK, null )
		{
			m_opeCode.operandCount		= 1;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Play;

			this.SetOperand( 0, operand );

			m_opeCode.branchOption		= BranchOption.LinkMK;

			m_lflag_rule[0]				= L_flag.BothOK;

			m_opecode_string			= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmdÌ§¸Ä°ÌµêÌËßÌPlayMarkÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToObject( ObjectType dstType, long dstID, long dstParentID )
		{
			// Only a PlayListMarkData target can match; dstParentID is not checked, so a mark ID
			// matches regardless of which parent ID the caller passes.
			if( dstType == ObjectType.PlayListMarkData )
			{
				if( m_operand_userInf[0].OperandType != NaviCmdOperandType.ImmediateValue )
					return false;

				if( m_operand_userInf[0].Val != dstID )
					return false;

				return true;
			}
			return false;
		}
	}
}
