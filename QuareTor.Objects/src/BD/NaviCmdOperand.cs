/*
 * Describes one navigation-command operand: an operand type and a 32-bit unsigned value. It can
 * also carry optional expansion records for stream, button-page, secondary-stream and playlist
 * settings. The constructors set only the type and value, so each expansion reference stays null
 * until its property is assigned. The class is marked Serializable, and each expansion class it
 * holds is marked Serializable too, which binary serialization of the whole object graph requires.
 */
using System;

namespace QuareTor.Objects.BD
{
	[Serializable]
	public class NaviCmdOperand
	{
		private NaviCmdOperandType		m_operandType;
		private uint					m_val;
		/// <summary>
		/// An array of stream settings that can be null or hold any number of entries; no length is
		/// enforced here.
		/// </summary>
		private SetStreamExpandInf[]	m_SetStreamInf;
		private SetBtnPageExpandInf		m_setBtnPageInf;
		private SetSecStreamExpandInf	m_setSecStreamInf;
		private SkPlayPLExpandInf		m_skPlayPLInf;

		/// <summary>
		/// ÃÓÓÑÃªÄÞÌÞÛ°Õ¸Þ¼ÞÝÄ¨°ÖÙ»óÏÓ°¼Þª¸Þ×ÝÄÝÎÝÄÝÆ²Ù
		/// </summary>
		/// <param name="operandType">áÉ­°ÍÞÝ¶ÞÄ²Ù</param>
		/// <param name="val">ÐÓÓª¸Þ×Ý¶ÞÄ²Ù</param>
		public NaviCmdOperand(NaviCmdOperandType operandType,uint val )
		{
			m_operandType	= operandType;
			m_val			= val;
		}

		/// <summary>
		/// The default operand is an immediate value of zero.
		/// </summary>
		public NaviCmdOperand()
		{
			m_operandType = NaviCmdOperandType.ImmediateValue;
			m_val = (uint)0;
		}

		/// <summary>
		/// ï¿½Rï¿½sï¿½[ï¿½Rï¿½[ï¿½ï¿½ï¿½Xï¿½gï¿½ï¿½ï¿½Nï¿½^
		/// </summary>
		/// <param name="operand"></param>
		public NaviCmdOperand(NaviCmdOperand operand)
		{
			// Copies the type and value through the source's properties; a null operand throws
			// NullReferenceException here.
			m_operandType = operand.OperandType;
			m_val			= operand.Val;
		}

		/// <summary>
		/// operandTypeï¿½vï¿½ï¿½ï¿½pï¿½eï¿½B
		/// </summary>
		public NaviCmdOperandType OperandType
		{
			get
			{
				return m_operandType;
			}
			set
			{
				m_operandType = value;
			}
		}

		/// <summary>
		/// valvï¿½vï¿½ï¿½ï¿½pï¿½eï¿½B
		/// </summary>
		public uint Val
		{
			get
			{
				return m_val;
			}
			set
			{
				// Any uint is accepted; nothing checks the value against the operand type.
				m_val = value;
			}
		}

		/// <summary>
		/// ³ÄÙÊ×Å¨µ³Í°½ÀÞ°ÄÞ         
		/// </summary>
		public SetStreamExpandInf[] SetStreamExpandInfo
		{
			get
			{
				return m_SetStreamInf;
			}
			set
			{
				m_SetStreamInf = value;
			}
		}

		/// <summary>
		/// ¾ÀÝÄ°ÌßÄÞ±³ÝÅ¨µ³Í°½ÀÞ°ÄÞ         
		/// </summary>
		public SetBtnPageExpandInf SetBtnPageExpandInfo
		{
			get
			{
				return m_setBtnPageInf;
			}
			set
			{
				m_setBtnPageInf = value;
			}
		}

		/// <summary>
		/// ¾ÀÝÄÂÝÄÞ¬Þ³°ÌßÀ³ÝÅ¨µ³Í°½ÀÞ°ÄÞ     
		/// </summary>
		public SetSecStreamExpandInf SetSecStreamExpandInfo
		{
			get
			{
				return m_setSecStreamInf;
			}
			set
			{
				m_setSecStreamInf = value;
			}
		}

		/// <summary>
		/// ½ÌÞÝÌßÚ²ÄÞµÎÞ°¼ÓÙÅ¨µ³Í°½ÀÞ°ÄÞ          
		/// </summary>
		public SkPlayPLExpandInf SkPlayPLExpandInfo
		{
			get
			{
				return m_skPlayPLInf;
			}
			set
			{
				m_skPlayPLInf = value;
			}
		}
	}
}
