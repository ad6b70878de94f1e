/*
 * Builds the PlayPL command, whose one operand selects a playlist, and answers two link queries
 * from that operand. The operand form uses the Play sub-group, a Reserved branch option and the
 * BothOK rule for operand 0. IsLinkedToObject checks a PlayList target by ID, and
 * IsLinkedToPlayList applies the same operand test to a bare playlist ID.
 */
using System;

using QuareTor.Common;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// NaviCmdÌ§¸Ä°
	/// Opcode:0x42200000
	/// </summary>
	[Serializable]
	public class NaviCmd_PlayPL : NaviCmd
	{
		private const string NAVICMD_STRING	= "PlayPL";

		public NaviCmd_PlayPL( OperationCode opeCode, string naviCmd_string )
			: base( NaviCmdType.PlayPL, opeCode )
		{
			this.SetOperand( naviCmd_string );

			m_opecode_string	= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmd_PlayPLï¿½Rï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand"></param>
		public NaviCmd_PlayPL( NaviCmdOperand operand )
			: base( NaviCmdType.PlayPL, null )
		{
			m_opeCode.operandCount		= 1;
			m_opeCode.commandGroup		= CommandGroup.Reserved;
			m_opeCode.commandSubGroup	= CommandSubGroup.Play;

			this.SetOperand( 0, operand );

			m_opeCode.branchOption		= BranchOption.Reserved;

			m_lflag_rule[0]				= L_flag.BothOK;

			m_opecode_string			= NAVICMD_STRING;
		}

		/// <summary>
		/// NaviCmdÌ§¸Ä°ÌµêÌËßÌPlayListÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToObject(ObjectType dstType, long dstID, long dstParentID)
		{
			// Any target other than PlayList fails at once, before the operand is read.
			if( dstType != ObjectType.PlayList )
				return false;

			if( m_operand_userInf[0].OperandType != NaviCmdOperandType.ImmediateValue )
				return false;

			if( (long)m_operand_userInf[0].Val != dstID )
				return false;

			return true;
		}

		/// <summary>
		/// PlayPLÌ§¸Ä°ÌµêÌËßÌPlayList, BCLIDÉÌâµÄß·é©
		/// </summary>
		public override bool IsLinkedToPlayList( long playListID )
		{
			// This is the same test as IsLinkedToObject but without the target-type check. An
			// immediate operand 0 with Val 7 matches playListID 7, and a non-immediate operand
			// never matches.
			if( m_operand_userInf[0].OperandType != NaviCmdOperandType.ImmediateValue)
				return false;

			if( (long)m_operand_userInf[0].Val != playListID )
				return false;

			return true;
		}
	}
}
