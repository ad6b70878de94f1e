/*
 * PlayPLatPI navigation command with two operands, read as a PlayList ID followed by a PlayItem
 * ID. IsLinkedToObject requires both to be immediate values matching a PlayItem and its parent,
 * while IsLinkedToPlayList looks at the first operand alone.
 */
using System;

using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x44220002
	/// </summary>
	[Serializable]
	public class NaviCmd_PlayPLatPI : NaviCmd
	{
		/// <summary>
		/// Name used as this command's opcode string.
		/// </summary>
		private const string NAVICMD_STRING	= "PlayPLatPI";

		public NaviCmd_PlayPLatPI( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.PlayPLatPI, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_PlayPLatPIï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand1"></param>
		/// <param name="operand2"></param>
		public NaviCmd_PlayPLatPI( NaviCmdOperand operand1, NaviCmdOperand operand2 )
			: base( NaviCmdType.PlayPLatPI, null )
		{
			// Two operands, so slots 0 and 1 are filled for both the operands and m_lflag_rule.
			m_opeCode.operandCount		= 2;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Play;

			this.SetOperand( 0, operand1 );
			this.SetOperand( 1, operand2 );

			m_opeCode.branchOption		= BranchOption.GoTo;

			m_lflag_rule[0]				= L_flag.BothOK;
			m_lflag_rule[1]				= L_flag.BothOK;

			m_opecode_string			= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmdÌ§¸Ä°ÌµêÌËßÌPlayList, PlayItemÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToObject( ObjectType dstType, long dstID, long dstParentID )
		{
			if( dstType != ObjectType.PlayItem )
				return false;

			if( m_operand_userInf[0].OperandType != NaviCmdOperandType.ImmediateValue )
				return false;
			// Operand 0 is compared to the parent ID: operands 1 and 4 match PlayItem 4 only when
			// its parent ID is 1, and a PlayItem 4 under parent 2 does not.
			if( (long)m_operand_userInf[0].Val != dstParentID )
				return false;

			if( m_operand_userInf[1].OperandType != NaviCmdOperandType.ImmediateValue )
				return false;
			if( (long)m_operand_userInf[1].Val != dstID )
				return false;

			return true;
		}

		/// <summary>
		/// NaviCmdÌ§¸Ä°ÌµêÌËßÌPlayListÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToPlayList( long playListID )
		{
			// Only operand 0 matters here, so a command with operands 1 and 4 is linked to
			// PlayList 1 whatever its second operand holds.
			if( m_operand_userInf[0].OperandType != NaviCmdOperandType.ImmediateValue || (long)m_operand_userInf[0].Val != playListID )
				return false;

			return true;
		}
	}
}
