/*
 * Turns the navigation commands held in a NaviCmdList into one-line display text, and splits such
 * text back into its parts. The public entry points find a command by UI line, by list position or
 * by UI info. GetNaviCmdLineString then sends both the optional compare command and the main
 * command through ConvertNaviCmdStr. ConvertNaviCmdStr picks a per-type converter that fills a
 * ParamInf array, using name lookups such as GetGprName, GetTitleName or GetPage. NaviCmdStrFormat
 * renders a command and NaviCmdCompStrFormat renders a condition as "if ( a  op  b ) ", which is
 * put in front of the command. The static opcode list filled by the constructor is what the static
 * SplitCmdStr matches against.
 */
using System;
using System.Collections;
using System.Text;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Client.ProjectManager;
using QuareTor.Library;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// NavigationCommand(Action-Definition)の文字列化を行うクラスです。
	/// </summary>
	public class NcLibCmdString : NcLibAssetInf
	{
		//==========================================================================
		//
		//		Private Constant
		//
		//==========================================================================
		private const string m_NoNameStr              = "NoEntried";
		/// <summary>
		/// Register operands are shown as this prefix plus the register's name, for example "(GPR)"
		/// followed by the GetGprName result, or by m_NoNameStr when the lookup gives null.
		/// </summary>
		private const string m_GprStr                 = "(GPR)";
		private const string m_PsrStr                 = "(PSR)";
		/// <summary>
		/// A PSR whose looked-up name equals this dash is treated like an unnamed one, so every PSR
		/// branch shows m_NoNameStr instead of the dash.
		/// </summary>
		private const string m_ReservedPsrStr         = "-";
		/// <summary>
		/// These labels go into ParamInf.streamtype and start the rendered stream parameter, so
		/// Audio number 2 reads "Audio:No=2" after m_NumberStr and the id are appended.
		/// </summary>
		private const string m_AudioStr               = "Audio:";
		private const string m_PG_textSTStr           = "PG_textST:";
		private const string m_IGStr                  = "IG:";
		private const string m_AngleStr               = "Angle:";
		private const string m_SecVideoStr            = "SecondaryVideo:";
		/// <summary>
		/// Stored in ParamInf.name ahead of the id, so the "{streamtype}{name}{id}" layouts read
		/// "IG:No=3". GPR forms append "(GPR)" and a register name after it instead.
		/// </summary>
		private const string m_NumberStr              = "No=";
		/// <summary>
		/// Only written into videoSize when the video size flag of SetSecondaryStream is set.
		/// Otherwise videoSize stays null and the rendered text ends with a bare space.
		/// </summary>
		private const string m_FullScreenStr          = "[FullScreen]";
		private const string m_DefaultSizeStr         = "[DefaultSize]";
		private const string m_SecAudioStr            = "SecondaryAudio:";
		private const string m_PiP_PG_textSTStr       = "PiP_PG_textST:";
		/// <summary>
		/// Always written for the PiP PG/textST slot of SetSecondaryStream, one of the two
		/// depending on PG_TextST_valid_Flag.
		/// </summary>
		private const string m_PG_textST_Valid_OnStr  = "[PiP PG TextST Valid ON]";
		private const string m_PG_textST_Valid_OffStr = "[PiP PG TextST Valid OFF]";
		/// <summary>
		/// Display flag text shared by the SetStream PG_TextST slot and every SetSecondaryStream
		/// slot.
		/// </summary>
		private const string m_DisplayOnStr           = "[DispON]";
		private const string m_DisplayOffStr          = "[DispOFF]";
		/// <summary>
		/// Appended straight after the closing bracket of a SetButtonPage parameter, as in
		/// "Page:(GPR)p[ID:2][Effect OFF]", when Effect_off_flag is set.
		/// </summary>
		private const string m_EffectOffFlgOnStr      = "[Effect OFF]";
		/// <summary>
		/// SetButtonPage starts each parameter's name with one of these, so the button slot reads
		/// "Button:..." and the page slot reads "Page:...".
		/// </summary>
		private const string m_BtnStr                 = "Button:";
		private const string m_PageStr                = "Page:";
		/// <summary>
		/// These null strings fill ParamInf.type. The formats print type inside "[{type}ID:{id}]",
		/// and a null argument prints as nothing, so a title with id 3 shows as "Name[ID:3]".
		/// </summary>
		private const string m_Type_Gpr               = null;
		private const string m_Type_Psr               = null;
		private const string m_Type_Title             = null;
		private const string m_Type_Mo                = null;
		private const string m_Type_PlayList          = null;
		private const string m_Type_PlMark            = null;
		private const string m_Type_PlayItem          = null;
		private const string m_Type_Timer             = null;
		private const string m_Type_Btn               = null;
		private const string m_Type_Page              = null;
		/// <summary>
		/// The only non-null type. GoTo with an immediate operand renders through the NameAndType
		/// format as "{name}[Label]", for example "GoTo LoopTop[Label]".
		/// </summary>
		private const string m_Type_Label             = "Label";
		/// <summary>
		/// These two pieces must match the text that NaviCmdCompStrFormat writes, because
		/// SplitCmdStr uses them to find and cut off the condition at the start of a rendered line.
		/// </summary>
		private const string m_CompStartStr           = "if ( ";
		private const string m_CompEndStr             = " ) ";

		//==========================================================================
		//
		//		Constructor
		//
		//==========================================================================
		public NcLibCmdString( ProjectMng pmg ) : base ( pmg )
		{
			// Both lists are static, so every new instance rebuilds and replaces them. SplitCmdStr
			// reads the opcode list without needing an instance.
			m_opecodeArray = CreateOpecodeStrArray();
			m_compStrArray = CreateCompStrArray();
		}

		//==========================================================================
		//
		//		Public Method
		//
		//==========================================================================
		#region GetStringizedNaviCmd
		// NaviCmd ( 特定行 )
		public string GetStringizedNaviCmd( NaviCmdList naviCmdList, int line  )
		{
			// UI lines are 1-based and count command lines plus label lines, so with 5 commands
			// and 2 labels the valid range is 1..7. Anything outside it, or a null list, gives
			// null.
			if( line < 1 || naviCmdList == null || naviCmdList.Number_of_NaviCmd + naviCmdList.LabelInfArray.Count < line )
				return null;

			string strNaviCmd = null;

			// 行に対応する命令IDと比較IDの取得
			CmdLineInf cmdLineInf = naviCmdList.GetCmdLineInfByUILine( line );
			// A label line has no command of its own, so this overload gives null for it.
			// GetStringizedNaviCmds instead moves on to the following line.
			if( cmdLineInf.lineType == LineType.label )
				return null;
							
			// The line map can give an index outside the command list, so the index is checked
			// here before GetNaviCmdLineString reads from the list.
			if( cmdLineInf.cmdId < 0 || cmdLineInf.cmdId >= naviCmdList.Number_of_NaviCmd )
				return null;

			// 命令の文字列化
			strNaviCmd = GetNaviCmdLineString( cmdLineInf.cmdId, cmdLineInf.compId, naviCmdList );
			// A null result means a lookup in the list failed or ConvertNaviCmdStr did not know a
			// command type, and that null is passed on unchanged.
			if( strNaviCmd == null )
				return null;

			return strNaviCmd;
		}

		// NaviCmdUIInf
		public string GetStringizedNaviCmd( NaviCmdList naviCmdList, NaviCmdUIInf naviCmdUIInf, NaviCmdUIInf naviCompCmdUIInf )
		{
			// Renders from UI info that the caller already has, instead of from list indices. A
			// Label-typed main command, an empty list or a null list gives null.
			if( naviCmdList == null || naviCmdList.Number_of_NaviCmd == 0 || naviCmdUIInf.type == NaviCmdType.Label )
				return null;

			string beCmpNaviCmdCode = null;
			string naviCmdCode = null;

			int ret;

			// 比較用
			if( naviCompCmdUIInf.type != NaviCmdType.Label )
			{
				ret = ConvertNaviCmdStr( naviCompCmdUIInf, naviCmdList, out beCmpNaviCmdCode );
				if( ret != 0 )
					return null;
			}

			// 条件付命令を変換
			ret = ConvertNaviCmdStr( naviCmdUIInf, naviCmdList, out naviCmdCode );
			if( ret != 0 )
				return null;

			// 全体の文字列を作成
			string strNaviCmd = null;
			StringBuilder sb = new StringBuilder();
			// For example "if ( (GPR)n[ID:3]  ==  5 ) " followed by "GoTo Top[Label]" becomes one
			// line. A null part prints as empty text.
			sb.AppendFormat( "{0}{1}", beCmpNaviCmdCode, naviCmdCode );
			strNaviCmd = sb.ToString();

			return strNaviCmd;
		}

		// 全指令の行データ
		public ArrayList GetStringizedNaviCmdsArray( NaviCmdList naviCmdList )
		{
			// Builds the whole listing in UI order: a label name line where a label exists, then
			// the command line. Returns null for a null or empty list.
			if( naviCmdList == null || naviCmdList.Number_of_NaviCmd == 0 )
				return null;

			ArrayList commandCodeLinesArray = new ArrayList();

			NaviCmd naviCmd;
			LabelInf labelInf = null;
			int compCmdIndx;
			int naviCmdIndx;
			int labelIndx;
			for( int i = 0; i < naviCmdList.Number_of_NaviCmd; ++i )
			{
				naviCmd = naviCmdList[i];
				
				// if文の取得
				if( true == naviCmd.IsCompareCmd() )
				{
					compCmdIndx = i;
					naviCmdIndx = ++i;
					// For a conditioned pair the label is looked up at the compare command's
					// index, because that index is where the visible line starts.
					labelIndx   = compCmdIndx;
				}
				else
				{	
					compCmdIndx = -1;
					naviCmdIndx = i;
					labelIndx   = naviCmdIndx;
				}

				// ラベル前の空行取得
				if( naviCmdList.GetLabelInf( labelIndx, ref labelInf ).IsResultSuccess )
					commandCodeLinesArray.Add( labelInf.Name );

				// 命令コードの文字列取得
				string cmdCodeStr = GetNaviCmdLineString( naviCmdIndx, compCmdIndx, naviCmdList );
				// On the first command that cannot be rendered the loop stops and returns the
				// lines gathered so far, so the list can be shorter than the command count without
				// being null.
				if( cmdCodeStr == null )
					break;

				commandCodeLinesArray.Add( cmdCodeStr );
			}
			return commandCodeLinesArray;
		}
		#endregion

		#region GetStringizedNaviCmds
		public ArrayList GetStringizedNaviCmds( NaviCmdList naviCmdList, int line )
		{
			// Uses the same 1-based bound as GetStringizedNaviCmd: command count plus label count.
			if( line < 1 || naviCmdList == null || naviCmdList.Number_of_NaviCmd + naviCmdList.LabelInfArray.Count < line )
				return null;

			string cmdStr = null;

			CmdLineInf cmdLineInf = naviCmdList.GetCmdLineInfByUILine( line );
			// When the line is a label, the next UI line is taken as the command that carries it,
			// so selecting a label still gives that label and its command.
			if( cmdLineInf.lineType == LineType.label )
				cmdLineInf = naviCmdList.GetCmdLineInfByUILine( ++line );
							
			// Label Data からコマンド列を得る処理のため例外・エラー出力なし
			if( cmdLineInf.cmdId < 0 || cmdLineInf.cmdId >= naviCmdList.Number_of_NaviCmd )
				return null;

			// コマンド列の文字列化
			ArrayList cmdListStr = new ArrayList();

			// ラベルが付加されている場合は、リストに加える
			if( cmdLineInf.IsWithLabel )
				cmdListStr.Add( cmdLineInf.labelInf.Name );

			// 命令の文字列化
			cmdStr = GetNaviCmdLineString( cmdLineInf.cmdId, cmdLineInf.compId, naviCmdList );
			if( cmdStr == null )
				return null;

			// 命令リスト完成
			cmdListStr.Add( cmdStr );
					
			return cmdListStr;
		}
		#endregion

		//==========================================================================
		//
		//		Public Static Method
		//
		//==========================================================================
		#region SplitCmdStr
		public static void SplitCmdStr( string cmdStr, ref string compStr, ref string opecodeStr, ref string operandStr ) //(命令文字列、比較句、命令コード、オペランド)
		{
			// 文字列
			string work = cmdStr;
			// SplitCmdStr is static and reads the opcode list that the constructor fills; if no
			// instance has been constructed yet, the list is built here.
			if( m_opecodeArray == null )
				m_opecodeArray = CreateOpecodeStrArray();
			// After the condition is cut off, work holds the rest of the line. loc is reused first
			// as the cut position and then as the operand start.
			int loc = -1;
			
			// 条件句取得
			if( work.StartsWith( m_CompStartStr ) )
			{
				// 条件文を取得
				loc = work.IndexOf( m_CompEndStr, 0 );
				// IndexOf gives the start of " ) ", so its length is added to keep the closing
				// text in compStr. "if ( a  ==  b ) GoTo x" gives compStr "if ( a  ==  b ) " and
				// work "GoTo x".
				loc += m_CompEndStr.Length;
			
				compStr = work.Substring( 0, loc );
				work    = work.Substring( loc );
			}

			// 命令コードを取得
			loc = -1;
			// The first entry in list order whose text starts the line wins. This is why
			// CreateOpecodeStrArray puts longer opcodes ahead of shorter ones that are their
			// prefixes.
			foreach( string strCode in m_opecodeArray )
			{
				if( work.StartsWith( strCode ) )
				{
					opecodeStr = strCode;
					// For "GoTo x" the opcode has 4 characters, so loc is 5 and the operand is
					// "x".
					loc = opecodeStr.Length + " ".Length;	// 命令コードの後ろに"空白"がないと命令以外の文字でスタートしてしまうため
					break;
				}
			}

			// Nothing after the opcode and its space leaves operandStr as it was. The same holds
			// for compStr and opecodeStr when there is no condition or no opcode match, so callers
			// should set all three before calling.
			if( -1 != loc && loc < work.Length && work != null )
			{
				operandStr = work.Substring( loc );
			}
		}
		#endregion

		//==========================================================================
		//
		//		Private Method
		//
		//==========================================================================
		private static ArrayList CreateOpecodeStrArray()
		{
			// Opcode texts that SplitCmdStr tries in this order. They equal the NaviCmdOpeCordStr
			// values that the converters print, including the two reserved texts with spaces.
			// Comparison operators are not listed because they only appear inside the condition
			// part.
			ArrayList opecodeArray = new ArrayList();
			opecodeArray.Add( "Nop"                          );	// 0x01
			opecodeArray.Add( "GoTo"                         );	// 0x02
			opecodeArray.Add( "Break"                        );	// 0x03
			opecodeArray.Add( "JumpObject"                   );	// 0x04
			opecodeArray.Add( "JumpTitle"                    );	// 0x05
			opecodeArray.Add( "CallObject"                   );	// 0x06
			opecodeArray.Add( "CallTitle"                    );	// 0x07
			opecodeArray.Add( "Resume"                       );	// 0x08
            // PlayPLatPI and PlayPLatMK come before PlayPL because "PlayPL" is a prefix of both.
            // With PlayPL first, SplitCmdStr would match "PlayPLatPI 1" as PlayPL and cut its
            // operand wrongly.
            opecodeArray.Add( "PlayPLatPI"                   );	// 0x0A
            opecodeArray.Add( "PlayPLatMK"                   );	// 0x0B
            opecodeArray.Add( "PlayPL"                       );	// 0x09
			opecodeArray.Add( "TerminatePL"                  );	// 0x0C
			opecodeArray.Add( "LinkPI"                       );	// 0x0D
            opecodeArray.Add( "LinkMK"                       );	// 0x0E
			opecodeArray.Add( "Move"                         );	// 0x16
			opecodeArray.Add( "Swap"                         );	// 0x17
			opecodeArray.Add( "Add"                          );	// 0x18
			opecodeArray.Add( "Sub"                          );	// 0x19
			opecodeArray.Add( "Mul"                          );	// 0x1A
			opecodeArray.Add( "Div"                          );	// 0x1B
			opecodeArray.Add( "Mod"                          );	// 0x1C
			opecodeArray.Add( "Rnd"                          );	// 0x1D
			opecodeArray.Add( "And"                          );	// 0x1E
			opecodeArray.Add( "Or"                           );	// 0x1F
			opecodeArray.Add( "Xor"                          );	// 0x20
			opecodeArray.Add( "BitSet"                       );	// 0x21
			opecodeArray.Add( "BitClear"                     );	// 0x22
			opecodeArray.Add( "ShiftLeft"                    );	// 0x23
			opecodeArray.Add( "ShiftRight"                   );	// 0x24
			opecodeArray.Add( "SetStream"                    );	// 0x25
			opecodeArray.Add( "SetNVTimer"                   );	// 0x26
			opecodeArray.Add( "SetButtonPage"                );	// 0x27
			opecodeArray.Add( "EnableButton"                 );	// 0x28
			opecodeArray.Add( "DisableButton"                );	// 0x29
			opecodeArray.Add( "SetSecondaryStream"           );	// 0x2A
			opecodeArray.Add( "PopupMenuOff"                 );	// 0x2B
			opecodeArray.Add( "StillOn"                      );	// 0x2C
			opecodeArray.Add( "StillOff"                     );	// 0x2D
            // These match SetMessageBD and SetStatusBD, whose opcode text is a whole phrase, so
            // the operand starts after the full phrase and one space.
            opecodeArray.Add( "reserved for BD system use 1" );	// 0x2E
            opecodeArray.Add( "reserved for BD system use 2" );	// 0x2F 
			return opecodeArray;
		}

		private ArrayList CreateCompStrArray()
		{
			// Comparison operator texts in the same two-character form as the NaviCmdOpeCordStr
			// comparison constants. "& ", "> " and "< " are padded with a space to two characters.
			ArrayList compStrArray = new ArrayList();
			compStrArray.Add( "& " );
			compStrArray.Add( "==" );
			compStrArray.Add( "!=" );
			compStrArray.Add( ">=" );
			compStrArray.Add( "> " );
			compStrArray.Add( "<=" );
			compStrArray.Add( "< " );
			return compStrArray;
		}
			
		// 各コマンドの命令文字列に変換
		private string GetNaviCmdLineString( int cmdId, int compCmdId, NaviCmdList naviCmdList )
		{			
			// One UI info object is filled first by the compare command and then by the main
			// command. Reusing it works because the compare text is fully built before the second
			// GetNaviCmdUIInf call.
			NaviCmdUIInf	naviCmdUIInf;
			naviCmdUIInf	= new NaviCmdUIInf();
			AuthAppResult	authAppResult;
			string			naviCompCmdCode = null;
			string			strNaviCmd      = null;

			// Compコマンド -1　のとき compなし命令 0未満でもエラー
			if( compCmdId != -1 )
			{
				// Compコマンド
				authAppResult	= naviCmdList.GetNaviCmdUIInf( compCmdId, ref naviCmdUIInf );
				// Any failed lookup or unknown command type makes the whole line null, even if the
				// other half could have been rendered.
				if( !authAppResult.IsResultSuccess )
					return null;

				// The compare command goes through the same dispatcher. Comparison types reach
				// ConvertNaviCmdStr_CompareGroup, which returns the "if ( ... ) " prefix.
				int ret = ConvertNaviCmdStr( naviCmdUIInf, naviCmdList, out naviCompCmdCode );
				if( ret != 0 )
					return null;
			}

			// NaviCmd
			authAppResult	= naviCmdList.GetNaviCmdUIInf( cmdId, ref naviCmdUIInf );
			// The main command's index is looked up only after the compare part has succeeded.
			if( !authAppResult.IsResultSuccess )
				return null;

			// 命令の文字列化
			string naviNaviCmdCode = null;
			int ret2 = ConvertNaviCmdStr( naviCmdUIInf, naviCmdList, out naviNaviCmdCode );
			if( ret2 != 0 )
				return null;

			// 全体の文字列を作成
			StringBuilder sb = new StringBuilder();
			// With compCmdId of -1, naviCompCmdCode is still null and the line is just the command
			// text.
			sb.AppendFormat( "{0}{1}", naviCompCmdCode, naviNaviCmdCode );
			strNaviCmd = sb.ToString();
			
			return strNaviCmd;
		}

		// 指定コマンドを文字列に変換
		private int ConvertNaviCmdStr( NaviCmdUIInf naviCmdUIInf, NaviCmdList naviCmdList, out string naviCmdStr )
		{
			// Returns 0 when the type is recognised and -1 otherwise. The 0 only means the type
			// was known: a converter can still hand back null, for example for an operand type it
			// does not handle, and naviCmdStr then stays null.
			naviCmdStr = null;

			// Types are grouped by which converter builds their parameters. Each converter returns
			// the finished string for its group, already in display form.
			switch( naviCmdUIInf.type )
			{
				// Navigation:Nop
				// NaviCmdType.PopupMenuOFF = 0x2B    
				// NaviCmdType.StillOn = 0x2C
				// NaviCmdType.StillOff = 0x2D
				case NaviCmdType.Nop:
				case NaviCmdType.Break:
				case NaviCmdType.Resume:
				case NaviCmdType.TerminatePL:
				case NaviCmdType.PopupMenuOff:
				case NaviCmdType.StillOn:
				case NaviCmdType.StillOff:
					// These commands take no operands, so their text is the bare opcode, for
					// example "Resume".
					naviCmdStr = ConvertNaviCmdStr_OpecordOnly( naviCmdUIInf.type );
					break;
					
				// Navigation:Goto
				case NaviCmdType.GoTo:
					// GoTo gets the list itself because an immediate operand names a label of this
					// same list.
					naviCmdStr = ConvertNaviCmdStr_Goto( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdList );
					break;

				// Navigation:Title
				case NaviCmdType.JumpTitle:
				case NaviCmdType.CallTitle:
					naviCmdStr = ConvertNaviCmdStr_Title( naviCmdUIInf.type, naviCmdUIInf.operand1 );
					break;
					
				// Navigation:MO
				case NaviCmdType.JumpObject:
				case NaviCmdType.CallObject:
					naviCmdStr = ConvertNaviCmdStr_MovieObject( naviCmdUIInf.type, naviCmdUIInf.operand1 );
					break;

				// Navigation:PlayPL
				case NaviCmdType.PlayPL:
					naviCmdStr = ConvertNaviCmdStr_PlayList( naviCmdUIInf.type, naviCmdUIInf.operand1 );
					break;
										
				// Navigation:PlayPLatPI
				case NaviCmdType.PlayPLatPI:
					naviCmdStr = ConvertNaviCmdStr_PLatPI( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdUIInf.operand2 );
					break;

				// Navigation:PlayPLatMK
				case NaviCmdType.PlayPLatMK:
					naviCmdStr = ConvertNaviCmdStr_PLatMark( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdUIInf.operand2 );
					break;

				// Navigation:LinkPI
				case NaviCmdType.LinkPI:
					naviCmdStr = ConvertNaviCmdStr_LinkPI( naviCmdUIInf.type, naviCmdUIInf.operand1 );
					break;
				
				// Navigation:LinkMK
				case NaviCmdType.LinkMK:
					naviCmdStr = ConvertNaviCmdStr_LinkMK( naviCmdUIInf.type, naviCmdUIInf.operand1 );
					break;

				// Navigation:Set(?)
				// NaviCmdType.Move = 0x16                  
				// NaviCmdType.Swap = 0x17                  
				// NaviCmdType.Add = 0x18                   
				// NaviCmdType.Sub = 0x19                   
				// NaviCmdType.Mul = 0x1A                   
				// NaviCmdType.Div = 0x1B                   
				// NaviCmdType.Mod = 0x1C                   
				// NaviCmdType.Rnd = 0x1D
				case NaviCmdType.Move:                           
				case NaviCmdType.Add:                            
				case NaviCmdType.Sub:                            
				case NaviCmdType.Mul:                            
				case NaviCmdType.Div:                            
				case NaviCmdType.Mod:                            
				case NaviCmdType.Rnd:
				// Swap and the bitwise and shift commands share the two-operand converter with the
				// arithmetic commands. Only And, Or and Xor show immediates in hex there.
				case NaviCmdType.Swap:                           
				case NaviCmdType.And:                            
				case NaviCmdType.Or:                             
				case NaviCmdType.Xor:                            
				case NaviCmdType.BitSet:                         
				case NaviCmdType.BitClear:                       
				case NaviCmdType.ShiftLeft:                      
				case NaviCmdType.ShiftRight:
					naviCmdStr = ConvertNaviCmdStr_SetGroup( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdUIInf.operand2 );
					break;

				// BC / >< / < / > / < = / >=
				// NaviCmdType.& = 0x0F                     
				// NaviCmdType.== = 0x10                    
				// NaviCmdType.!= = 0x11                    
				// NaviCmdType.>= = 0x12                    
				// NaviCmdType.> = 0x13                     
				// NaviCmdType.<= = 0x14                    
				// NaviCmdType.< = 0x15  
				case NaviCmdType.BC:
				case NaviCmdType.NE:
				case NaviCmdType.LT:
				case NaviCmdType.GT:
				case NaviCmdType.LE:
				case NaviCmdType.GE:
				case NaviCmdType.EQ:
					// Comparisons render as a condition prefix, not as a command line. Callers put
					// this prefix in front of the conditioned command.
					naviCmdStr = ConvertNaviCmdStr_CompareGroup( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdUIInf.operand2 );
					break;

				// Navigation:SetStream
				case NaviCmdType.SetStream:
					naviCmdStr = ConvertNaviCmdStr_SetStream( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdUIInf.operand2 );
					break;

				// Navigation:SetNVTimet
				case NaviCmdType.SetNVTimer:
					naviCmdStr = ConvertNaviCmdStr_SetNVTimer( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdUIInf.operand2 );
					break;

				// Navigation:setButtonPage
				case NaviCmdType.SetButtonPage:
					// SetButtonPage and the button commands get the list so that pages and buttons
					// can be found through GetPage for the list.
					naviCmdStr = ConvertNaviCmdStr_SetButtonPage( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdUIInf.operand2, naviCmdList );
					break;

				// Navigation:EnableButton
                // Navigation:DisableButton
				case NaviCmdType.EnableButton:
				case NaviCmdType.DisableButton:
					naviCmdStr = ConvertNaviCmdStr_EnableDisableBtn( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdList );
					break;

				case NaviCmdType.SetSecondaryStream:
					naviCmdStr = ConvertNaviCmdStr_SetSecondaryStream( naviCmdUIInf.type, naviCmdUIInf.operand1, naviCmdUIInf.operand2 );
					break;

				// NaviCmdType.SetBDPlusMessage = 0x2E
				// NaviCmdType.SetBDPlusStatus  = 0x2F
				case NaviCmdType.SetMessageBD:
				case NaviCmdType.SetStatusBD:
					// Both take one operand and print the long reserved opcode text.
					naviCmdStr = ConvertNaviCmdStr_SetBDPlus( naviCmdUIInf.type, naviCmdUIInf.operand1 );
					break;
				// 命令不明
				default:
					// Unknown command types are the only path that returns -1.
					return -1;
			}

			return 0;
		}

		// 命令のみ
		private string ConvertNaviCmdStr_OpecordOnly( NaviCmdType naviCmdType )
		{
			// The text is just the opcode from GetNaviCmdOpecordStr, with no space after it
			// because no parameters follow.
			string naviCmdStr = null;

			naviCmdStr = GetNaviCmdOpecordStr( naviCmdType );

			return naviCmdStr;
		}

		#region 命令別変換SubRoutine
		// Goto
		private string ConvertNaviCmdStr_Goto( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdList naviCmdList )
		{
			// getNum counts the operands read and setNum the display parameters. Here both are 1,
			// so rslt and indx move together.
			int getNum = 1;
			int setNum = 1;

			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int rslt = 0;
			int indx = 0;
			while( rslt < paramInf.Length )
			{
				// A GPR operand leaves disptype at its zero value, NameAndID. NaviCmdStrFormat
				// then uses its fallback layout, so register 12 named Counter shows as "GoTo
				// (GPR)Counter[ID:12]".
				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.GPR )
				{
					// Goto[GPR???(GPRName)]
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[rslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.PSR )
				{
					// Goto[PSR???(PSRName)]
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[rslt].id );
					// The dash that GetPsrName can return is replaced by m_NoNameStr, as for a
					// null name.
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					// Goto[Label???(LabelName)]
					paramInf[rslt].disptype = Disptype.NameAndType;
					paramInf[rslt].type = m_Type_Label;

					paramInf[rslt].name = this.GetLabelInfName( naviCmdList, (int)naviCmdOperand[indx].Val );
					if( paramInf[rslt].name == null ) 
						paramInf[rslt].name = m_NoNameStr;
				}
				else
				{
					// An operand type outside GPR, PSR and immediate stops the conversion. The
					// caller then gets null text.
					return null;	// エラー
				}

				++rslt;
				++indx;
			}

			// 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// JumpTitle / CallTitle
		private string ConvertNaviCmdStr_Title( NaviCmdType naviCmdType, NaviCmdOperand operand1 )
		{
			// Same single-operand pattern as GoTo. Only the immediate case differs: there the
			// value is treated as a title number.
			int getNum = 1;
			int setNum = 1;

			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int rslt = 0;
			int indx = 0;
			while( rslt < paramInf.Length )
			{
				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.GPR )
				{
					// GOを作る
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[rslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.PSR )
				{
					// GOを作る
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[rslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;

					// Two title numbers use their own lookups: 65535 uses GetFirstPlaybackName and
					// 0 uses GetTopMenuName. Every other number goes to GetTitleName, so title 3
					// named Main shows as "JumpTitle Main[ID:3]".
					if( (int)paramInf[rslt].id == 65535 )
					{
						paramInf[rslt].name = GetFirstPlaybackName();	// オーサリングツールでなくシステムの仕様
					}
					else if( (int)paramInf[rslt].id == 0 )
					{
						paramInf[rslt].name = GetTopMenuName();		// オーサリングツールでなくシステムの仕様
					}
					else
					{
						paramInf[rslt].name = GetTitleName( (int)paramInf[rslt].id );
					}

					// A null name from any of the three lookups falls back to m_NoNameStr, so the
					// id is still shown next to it.
					if( paramInf[rslt].name == null ) 
						paramInf[rslt].name = m_NoNameStr;
				}
				else
				{
					return null;	// エラー
				}

				++rslt;
				++indx;
			}

            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// JumpMenu / CallMenu
		private string ConvertNaviCmdStr_MovieObject( NaviCmdType naviCmdType, NaviCmdOperand operand1 )
		{
			// JumpObject and CallObject render their one operand with the same GPR and PSR
			// handling as the title commands.
			int getNum = 1;
			int setNum = 1;

			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int rslt = 0;
			int indx = 0;
			while( rslt < paramInf.Length )
			{
				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.GPR )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[rslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.PSR )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[rslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					// An immediate operand is a movie object number. Its name comes from
					// GetMovieObjectName, and the id stays in brackets after it.
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;

					paramInf[0].name = GetMovieObjectName( (int)paramInf[0].id );
					if( paramInf[rslt].name == null ) 
						paramInf[rslt].name = m_NoNameStr;
				}
				else
				{
					return null;	// エラー
				}

				++rslt;
				++indx;
			}

            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// LinkPI
		private string ConvertNaviCmdStr_LinkPI( NaviCmdType naviCmdType, NaviCmdOperand operand1 )
		{
			// LinkPI has one operand and needs no name lookup for an immediate.
			int getNum = 1;
			int setNum = 1;

			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int rslt = 0;
			int indx = 0;
			while( rslt < paramInf.Length )
			{
				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.GPR )
				{
					// GOを作る
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[rslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.PSR )
				{
					// GOを作る
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[rslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					// With name null and IsDispHex false, NaviCmdStrFormat prints only the decimal
					// value, for example "LinkPI 2".
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = null;
				}
				else
				{
					return null;	// エラー
				}

				++rslt;
				++indx;
			}

            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// LinkMark
		private string ConvertNaviCmdStr_LinkMK( NaviCmdType naviCmdType, NaviCmdOperand operand1 )
		{
			// Same layout as LinkPI: an immediate prints as a bare decimal number.
			int getNum = 1;
			int setNum = 1;

			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int rslt = 0;
			int indx = 0;
			while( rslt < paramInf.Length )
			{
				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.GPR )
				{
					// GOを作る
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[rslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.PSR )
				{
					// GOを作る
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[rslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;
									
					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = null;
				}
				else
				{
					return null;	// エラー
				}

				++rslt;
				++indx;
			}

            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );
			return naviCmdStr;
		}

		// PlayPL
		private string ConvertNaviCmdStr_PlayList( NaviCmdType naviCmdType, NaviCmdOperand operand1 )
		{
			// PlayPL takes one operand. An immediate is treated as a playlist number.
			int getNum = 1;
			int setNum = 1;
			
			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int rslt = 0;
			int indx = 0;
			while( rslt < paramInf.Length )
			{
				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.GPR )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[rslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.PSR )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[rslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					// The playlist name comes from GetPlayListName, so playlist 1 named Intro
					// shows as "PlayPL Intro[ID:1]".
					paramInf[rslt].name = GetPlayListName( (int)paramInf[rslt].id );

					if( paramInf[rslt].name == null ) 
						paramInf[rslt].name = m_NoNameStr;
				}
				else
				{
					return null;	// エラー
				}

				++rslt;
				++indx;
			}

            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );
			
			return naviCmdStr;
		}

		// PLatPI
		private string ConvertNaviCmdStr_PLatPI( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2 )
		{
			// Two operands become two parameters, printed as "PlayPLatPI list    item" with four
			// spaces between them.
			int setNum = 2;
			
			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[setNum];			
			naviCmdOperand[0] = operand1;
			naviCmdOperand[1] = operand2;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int getRslt = 0;
			int getIndx = 0;
			while( getRslt < paramInf.Length )
			{
				if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.GPR )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].type = null;
					paramInf[getRslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[getRslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[getRslt].name += buf;
				}
				else if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.PSR )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].type = null;
					paramInf[getRslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[getRslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;
				
					paramInf[getRslt].name += buf;
				}
				else if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].name = null;

					// The first operand names the playlist. The second is resolved as a play item
					// within that playlist.
					if( getRslt == 0 )
					{	
						// オペランド0の場合 PlayList名取得
						// PlayPLatPI	?	PlayList-Id
						paramInf[getRslt].type = null;
						paramInf[0].name       = GetPlayListName( (int)paramInf[0].id );
						if( paramInf[0].name == null ) 
							paramInf[getRslt].name = m_NoNameStr;
					}
					else
					{
						// オペランド0以外はPlayItem名取得
						// PlayPLatPI	PlayList-Id	?	PlayItemName
						paramInf[getRslt].type = null;
						// GetPlayItemName takes paramInf[0].id, whatever kind of operand filled
						// slot 0, with the item number, and writes the name into slot 1 through
						// ref. A non-zero return puts m_NoNameStr in its place.
						int rslt = GetPlayItemName( (int)paramInf[0].id, (int)paramInf[1].id, ref paramInf[1].name );
						if( rslt != 0 )
							paramInf[getRslt].name = m_NoNameStr;
					}
				}
				else
				{
					return null;	// エラー
				}
				++getRslt;
				++getIndx;
			}

            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// PLatMark
		private string ConvertNaviCmdStr_PLatMark( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2 )
		{
			// Works like PlayPLatPI, except that the second operand is resolved as a playlist
			// mark.
			int setNum = 2;
			
			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[setNum];			
			naviCmdOperand[0] = operand1;
			naviCmdOperand[1] = operand2;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int getRslt = 0;
			int getIndx = 0;
			while( getRslt < paramInf.Length )
			{
				if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.GPR )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].type = null;
					paramInf[getRslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[getRslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[getRslt].name += buf;
				}
				else if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.PSR )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].type = null;
					paramInf[getRslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[getRslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;
				
					paramInf[getRslt].name += buf;
				}
				else if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].name = null;

					if( getRslt == 0 )
					{	
						// オペランド0の場合 PlayList名取得
						// PlayPLatMark	?	PlayList-Id
						paramInf[getRslt].type = null;
						paramInf[0].name       = GetPlayListName( (int)paramInf[0].id );
						if( paramInf[0].name == null ) 
							paramInf[getRslt].name = m_NoNameStr;
					}
					else
					{
						// オペランド0以外は
						// PlayPLatMark		PlayList-Id	?	PlayListマーク名
						paramInf[getRslt].type = null;
						// The mark name is looked up within the playlist held in paramInf[0].id. A
						// non-zero return shows m_NoNameStr.
						int rslt = GetPlayListMarkName( (int)paramInf[0].id, (int)paramInf[1].id, ref paramInf[1].name );
						if( rslt != 0 )
							paramInf[getRslt].name = m_NoNameStr;
					}
				}
				else
				{
					return null;	// エラー
				}
				++getRslt;
				++getIndx;
			}

            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// and / or / xor / bitset / bitclear / shiftleft / shiftright
		private string ConvertNaviCmdStr_SetGroup( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2 )
		{
			// Shared by all two-operand set commands: Move, Swap, arithmetic, bitwise and shift.
			// Both operands use the generic GPR, PSR or numeric forms.
			int getNum = 2;
			int setNum = 2;

			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;
			naviCmdOperand[1] = operand2;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int getRslt = 0;
			int getIndx = 0;
			while( getRslt < getNum )
			{
				if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.GPR )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].type = null;
					paramInf[getRslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[getRslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[getRslt].name += buf;
				}
				else if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.PSR )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].type = null;
					paramInf[getRslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[getRslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;

					paramInf[getRslt].name += buf;
				}
				else if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					// And, Or and Xor show immediates as hex masks, so 255 prints "0x000000FF".
					// All other set commands print decimal, for example "Add (GPR)n[ID:1]    255".
					if( naviCmdType == NaviCmdType.And ||
						naviCmdType == NaviCmdType.Or ||
						naviCmdType == NaviCmdType.Xor )
					{
						paramInf[getRslt].IsDispHex = true;
					}
					else
					{
						paramInf[getRslt].IsDispHex = false;
					}
					paramInf[getRslt].name = null;
				}
				else
				{
					return null;	// エラー
				}
				++getRslt;
				++getIndx;
			}


			// その他命令のときは予約領域を設定する
			ConvertReservedDefStr ( naviCmdType, naviCmdOperand, ref paramInf );

			// 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// SetStream
		private string ConvertNaviCmdStr_SetStream( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2 )
		{
			// Each of the two operands carries two SetStreamExpandInfo entries, which gives up to
			// four parameter slots. workCnt counts the slots actually used.
			int getNum = 2;
			int setNum = 4;
			
			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;
			naviCmdOperand[1] = operand2;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			// Every slot starts hidden. A slot that no entry fills, or one filled by an entry that
			// sets no disptype, prints as empty text.
			for( int i = 0; i < setNum; ++i )
			{
				// set stream では個数だけ分かっていればいいので
				// ここでは全体の表示を行わないので未定義で初期化しておくことにする
				paramInf[i].disptype = Disptype.NotDisp;
			}

			int workCnt = 0;
			for( int i = 0; i < getNum; ++i )
			{
				// A `continue` inside the switch goes on with this inner loop and skips the
				// ++workCnt below. So an unset Audio, IG or Angle entry uses no slot, and later
				// entries move left. For example, unset Audio then set PG_TextST puts PG_TextST in
				// slot 0.
				for( int j = 0; j < 2; ++j )
				{	
					// SetStreamType の分ループを回し
					// SetFlgが1であれば処理を行う
					bool setFlg = ( naviCmdOperand[i].SetStreamExpandInfo[j].SetFlg == SetStreamExpandInf.SetFlag.Set ) ? true : false;

					// 処理タイプを判別 &　Ture/FalseBoolを定義
					switch( naviCmdOperand[i].SetStreamExpandInfo[j].Type )
					{
						case SetStreamExpandInf.StreamType.Audio:
							if( !setFlg ) continue;						
							paramInf[workCnt].streamtype = m_AudioStr;
							paramInf[workCnt].name       = m_NumberStr;
							break;

						case SetStreamExpandInf.StreamType.PG_TextST:
						{
							// PG_TextST always takes a slot, even when setFlg is clear, because
							// its display flag is still shown.
							bool textSTDispFlag = ( naviCmdOperand[i].SetStreamExpandInfo[j].TextST_DispFlag == SetStreamExpandInf.SetFlag.Set ) ? true : false;

							// SetStream "PG_TextST:0  Video:0 Audio:0 IG"
							if( !setFlg && !textSTDispFlag )
							{
								// With no stream number to set, the slot shows only the label and
								// flag, for example "PG_textST:[DispOFF]".
								paramInf[workCnt].disptype   = Disptype.SetStream_TextSTGpr_DispFlag;								
								paramInf[workCnt].streamtype = m_PG_textSTStr;
								paramInf[workCnt].displayFlg = m_DisplayOffStr;
								// displayFlgは setFlgがFalseの場合はTextST_DispFlagで動作する
							}
							// SetStream "PG_TextST:1  Video:0 Audio:0 IG[DispOFF]"
							else if( !setFlg && textSTDispFlag == true )
							{
								paramInf[workCnt].disptype   = Disptype.SetStream_TextSTGpr_DispFlag;
								paramInf[workCnt].streamtype = m_PG_textSTStr;
								paramInf[workCnt].displayFlg = m_DisplayOnStr;
								// displayFlgは setFlgがFalseの場合はTextST_DispFlagで動作する
							}
							// SetStream "PG_TextST:1  Video:0 Audio:0 IG"
							else if( setFlg && textSTDispFlag == true )
							{
								paramInf[workCnt].streamtype = m_PG_textSTStr;
								paramInf[workCnt].name       = m_NumberStr;
								paramInf[workCnt].displayFlg = m_DisplayOnStr;
								// displayFlgは setFlgがTrueの場合はTextST_DispFlagで動作する
							}
							// SetStream "PG_TextST:1  Video:0 Audio:0 IG[DispOFF]"
							else if( setFlg && textSTDispFlag == false )
							{
								paramInf[workCnt].streamtype = m_PG_textSTStr;
								paramInf[workCnt].name       = m_NumberStr;
								paramInf[workCnt].displayFlg = m_DisplayOffStr;
								// displayFlgは setFlgがTrueの場合はTextST_DispFlagで動作する
							}
						}
						break;

						case SetStreamExpandInf.StreamType.IG:
							if( !setFlg ) continue;						
							paramInf[workCnt].streamtype = m_IGStr;
							paramInf[workCnt].name       = m_NumberStr;
							break;

						case SetStreamExpandInf.StreamType.Angle:
							if( !setFlg ) continue;						
							paramInf[workCnt].streamtype = m_AngleStr;
							paramInf[workCnt].name       = m_NumberStr;
							break;
					}

					// Whether the number comes from a register depends on the operand's type as a
					// whole, so both entries of one operand share the same GPR or immediate form.
					if(	setFlg )
					{
						if( naviCmdOperand[i].OperandType == NaviCmdOperandType.GPR )
						{
							if( naviCmdOperand[i].SetStreamExpandInfo[j].Type == SetStreamExpandInf.StreamType.PG_TextST )
							{
								// A register-supplied PG_TextST prints as
								// "PG_textST:No=(GPR)r[ID:5] [DispON]". The other streams use the
								// fallback layout, such as "Audio:No=(GPR)r[ID:5]".
								paramInf[workCnt].disptype   = Disptype.StreamNumberTextSTGpr;
							}
							else
							{
								paramInf[workCnt].disptype  = Disptype.NameAndID;
							}

							paramInf[workCnt].type       = null;
							paramInf[workCnt].id         = naviCmdOperand[i].SetStreamExpandInfo[j].Val;
							// name already holds "No=", so += keeps it in front of the register
							// text.
							paramInf[workCnt].name      += m_GprStr;
															
							string buf = GetGprName( (int)paramInf[workCnt].id );
							if( buf == null ) buf = m_NoNameStr;

							paramInf[workCnt].name += buf;
						}
						else if( naviCmdOperand[i].OperandType == NaviCmdOperandType.ImmediateValue )
						{
							if( naviCmdOperand[i].SetStreamExpandInfo[j].Type == SetStreamExpandInf.StreamType.PG_TextST )
							{
								// An immediate PG_TextST number prints with its flag,
								// "PG_textST:No=1 [DispON]". The others print as "Angle:No=2".
								paramInf[workCnt].disptype = Disptype.StreamNumberTextST;
							}
							else
							{
								paramInf[workCnt].disptype = Disptype.StreamNumber;
							}
							paramInf[workCnt].id       = naviCmdOperand[i].SetStreamExpandInfo[j].Val;
						}
					}
					++workCnt;
				}
			}

			// 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// SetNVTimer
		private string ConvertNaviCmdStr_SetNVTimer( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2 )
		{
			// Two operands: the first is shown as a movie object, the second as a plain number.
			// There is no PSR branch, so a PSR operand makes the result null.
			int getNum = 2;
			int setNum = 2;

			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;
			naviCmdOperand[1] = operand2;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );
			
			int getRslt = 0;
			int getIndx = 0;
			while( getRslt < paramInf.Length )
			{
				if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.GPR )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].type = null;
					paramInf[getRslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[getRslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[getRslt].name += buf;
				}
				else if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[getRslt].id     = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].name   = null;

					if( getRslt == 0 )
					{
						paramInf[getRslt].type = null;
						// Movie object 2 named Menu with a second value of 300 renders as
						// "SetNVTimer Menu[ID:2]    300".
						paramInf[0].name       = GetMovieObjectName( (int)paramInf[0].id );
						if( paramInf[0].name == null ) 
							paramInf[getRslt].name = m_NoNameStr;
					}
					else
					{
						paramInf[getRslt].type = null;
						paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
						paramInf[getRslt].name = null;
					}
				}
				else
				{
					return null;	// エラー
				}
				++getRslt;
				++getIndx;
			}

            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// SetButtonPage
		private string ConvertNaviCmdStr_SetButtonPage( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2, NaviCmdList naviCmdList )
		{
			int getNum = 2;
			int setNum = 2;

			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;
			naviCmdOperand[1] = operand2;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			// ページとフラグの取得
			IGPage	iGPage			= null;
			// The page flag comes from the second operand and the button flag from the first. Both
			// are read before the loop because the button slot's lookup depends on the page
			// operand too.
			QuareTor.Objects.BD.SetBtnPageExpandInf.SetFlag	setPageFlag             = naviCmdOperand[ 1 ].SetBtnPageExpandInfo.SetFlg;
			QuareTor.Objects.BD.SetBtnPageExpandInf.SetFlag	setButtonFlag			= naviCmdOperand[ 0 ].SetBtnPageExpandInfo.SetFlg; 

			int rslt = 0;
			int indx = 0;
			while( rslt < paramInf.Length )
			{
				if( rslt == 0 )
				{
					// The slot prefix is set first, so every later branch appends to "Button:" or
					// "Page:".
					paramInf[rslt].name = m_BtnStr;
				}
				else
				{
					paramInf[rslt].name = m_PageStr;
				}

				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.GPR )
				{
					// GOを作る
					paramInf[rslt].id       = naviCmdOperand[indx].Val;
					paramInf[rslt].type     = null;
					paramInf[rslt].name    += m_GprStr;

					string buf = GetGprName( (int)paramInf[rslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;

					// ページエフェクト解除
					if( naviCmdOperand[rslt].SetBtnPageExpandInfo.Effect_off_flag == SetBtnPageExpandInf.SetFlag.Set )
					{
						// With the effect flag set, the SetBtnPage_PageEffectOffFlg layout adds
						// "[Effect OFF]" after the id bracket. Without it the slot uses the
						// fallback layout.
						paramInf[rslt].effect_off_flg = m_EffectOffFlgOnStr;
						paramInf[rslt].disptype = Disptype.SetBtnPage_PageEffectOffFlg;
					}
					else
					{
						paramInf[rslt].effect_off_flg = null;
					}
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[rslt].id = naviCmdOperand[indx].Val;
					if( rslt == 0 )
					{	// SetButtonPageのRslt0	: Set Button( 0 が初期値 )

						QuareTor.Objects.Asset.Button						igPageBut				= null;

						paramInf[ rslt ].type									= null;
						paramInf[ rslt ].id										= naviCmdOperand[ 0 ].Val;


						// Set Buttonフラグがoffの場合
						if( setButtonFlag == QuareTor.Objects.BD.SetBtnPageExpandInf.SetFlag.NotSet )
						{
							// The name is still appended below, but NaviCmdStrFormat checks
							// NotDisp first, so the slot prints as empty text.
							paramInf[ rslt ].disptype							= Disptype.NotDisp;
						}
						// Set Buttonのみ on の場合
						// 現在のページからButton検索
						else if( setPageFlag == QuareTor.Objects.BD.SetBtnPageExpandInf.SetFlag.NotSet && naviCmdList.MovieOrButton == QuareTor.Objects.BD.MovieOrButton.ButtonObject )
						{
							// With only the button set, the button is searched by ButtonID on the
							// page GetPage gives for this list. The first match across overlap
							// groups wins.
							iGPage = GetPage( naviCmdList );
							if( iGPage != null ) {
								foreach( ButtonOverlapGroup btng in iGPage.ButtonOverlapGroup ) {
									foreach( Button but in btng.Buttons ) {
										if( but.ButtonID == naviCmdOperand[ 0 ].Val ) {
											igPageBut = but;
											break;
										}
									}
									if( igPageBut != null ) break;
								}
							}
						}
						// Set Page も即値で指定されている場合
						// 指定ページからButton検索
						else if( naviCmdList.MovieOrButton == QuareTor.Objects.BD.MovieOrButton.ButtonObject && naviCmdOperand[ 1 ].OperandType != NaviCmdOperandType.GPR )
						{
							// When the page is also given as a number, that page is looked up and
							// the button is taken from it by GetButtonObject.
							iGPage		= GetPage( naviCmdList, ( int )naviCmdOperand[ 1 ].Val );
							igPageBut	= this.GetButtonObject( iGPage, ( int )naviCmdOperand[ 0 ].Val );
						}


						// Movie-object lists, and pages given by a register, skip both searches,
						// so the button name shows as m_NoNameStr.
						if( igPageBut != null )
						{
							paramInf[ rslt ].name							   += ( ( AbstractAsset )igPageBut ).Name;
						}
						else
						{
							paramInf[ rslt ].name							   += m_NoNameStr;
						}
					}
					// SetButtonのRslt1		: Set Page
					else if( setPageFlag == QuareTor.Objects.BD.SetBtnPageExpandInf.SetFlag.NotSet )
					{
						paramInf[ rslt ].disptype						= Disptype.NotDisp;
					}
					else
					{
						paramInf[ rslt ].type							= null;
						paramInf[ rslt ].id								= naviCmdOperand[ indx ].Val;


						// Page検索
						// Menu用 : Page ID
						if( naviCmdList.MovieOrButton == QuareTor.Objects.BD.MovieOrButton.ButtonObject )
						{
							// Page names can only be found for button-object lists. Other lists
							// leave iGPage null and show m_NoNameStr.
							iGPage										= GetPage( naviCmdList, (int)naviCmdOperand[ 1 ].Val );
						}
						else
						{
							iGPage										= null;
						}


						// ページエフェクト解除
						if( naviCmdOperand[ rslt ].SetBtnPageExpandInfo.Effect_off_flag == SetBtnPageExpandInf.SetFlag.Set )
						{
							paramInf[ rslt ].effect_off_flg				= m_EffectOffFlgOnStr;
							paramInf[ rslt ].disptype					= Disptype.SetBtnPage_PageEffectOffFlg;
						}
						else
						{
							paramInf[ rslt ].effect_off_flg				= null;
						}


						if( iGPage != null )
						{
							// Page 1 named Top shows as "Page:Top[ID:1]", and also shows "[Effect
							// OFF]" when the effect flag is set.
							paramInf[ rslt ].name						  += ( ( AbstractAsset )iGPage ).Name;
						}
						else
						{
							paramInf[ rslt ].name						  += m_NoNameStr;
						}
					}
				}
				else
				{
					return null;	// エラー
				}
				++rslt;
				++indx;
			}

            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// EnableButton / DisableButton
		private string ConvertNaviCmdStr_EnableDisableBtn( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdList naviCmdList )
		{
			// One operand naming a button. There is no PSR branch, so a PSR operand gives null.
			int getNum = 1;
			int setNum = 1;
			
			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int rslt = 0;
			int indx = 0;
			while( rslt < paramInf.Length )
			{
				// EnableButton
				// GPRが操作対象の場合、SetButtonPageと同じ動作となる
				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.GPR )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[rslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				// EnableButton [???( Button01Name )]
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;

					Button        but  = null;
					// The button is looked up by ButtonID on the page that GetPage gives for this
					// list. Button 4 named Play renders "EnableButton Play[ID:4]".
					IGPage        igPage = GetPage( naviCmdList );
					if( igPage != null ) {
						foreach( ButtonOverlapGroup btng in igPage.ButtonOverlapGroup ) {
							foreach( Button b in btng.Buttons ) {
								if( b.ButtonID == naviCmdOperand[0].Val ) {
									but = b;
									break;
								}
							}
							if( but != null ) break;
						}
					}
					paramInf[rslt].name = ( but == null ) ? m_NoNameStr : ( ( AbstractAsset )but ).Name;
				}
				else
				{
					return null;	// エラー
				}

				++rslt;
				++indx;
			}

			// 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// SetSecondaryStream
		private string ConvertNaviCmdStr_SetSecondaryStream( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2 )
		{
			// The first operand fills the secondary video slot. The second fills both the
			// secondary audio slot and the PiP PG/textST slot, so two operands give three
			// parameters.
			int getNum = 2;
			int setNum = 3;
			
			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;
			naviCmdOperand[1] = operand2;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			// Starting all slots hidden with null names lets the branches below change only the
			// slots their operand covers.
			for( int i = 0; i < paramInf.Length; ++i )
			{
				paramInf[i].disptype = Disptype.NotDisp;
				paramInf[i].name     = null;
			}

			for( int rslt = 0; rslt < getNum; ++rslt )
			{
				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{	
					if( rslt == 0 )
					{
						// ビデオ
						paramInf[0].disptype   = Disptype.SecondaryVideoNoAndFlg;
						paramInf[0].streamtype = m_SecVideoStr;
						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Video_Flag )
						{
							paramInf[0].name = m_NumberStr;
							paramInf[0].id   = naviCmdOperand[rslt].SetSecStreamExpandInfo.Val1;
						}
						else
						{
							paramInf[0].disptype = Disptype.SecondaryVideoFlg;
						}

						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Disp_v_Flag )
						{
							paramInf[0].displayFlg = m_DisplayOnStr;
						}
						else
						{
							paramInf[0].displayFlg = m_DisplayOffStr;
						}

						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Video_size_Flag )
						{
							if( SetSecStreamExpandInf.VideoSize.FullScreen == naviCmdOperand[rslt].SetSecStreamExpandInfo.Video_Size )
							{
								paramInf[0].videoSize  = m_FullScreenStr;
							}
							else
							{
								paramInf[0].videoSize  = m_DefaultSizeStr;
							}
						}
					}
					else
					{
						// オーディオ・旧字幕
						paramInf[1].disptype   = Disptype.SecondaryStreamNoAndFlg;
						// The audio number is Val1 of the second operand, while the PiP PG/textST
						// number below is its Val2.
						paramInf[1].streamtype = m_SecAudioStr;
						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Audio_Flag )
						{
							paramInf[1].name = m_NumberStr;
							paramInf[1].id   = naviCmdOperand[rslt].SetSecStreamExpandInfo.Val1;
						}
						else
						{
							paramInf[1].disptype = Disptype.SecondaryStreamFlg;
						}

						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Disp_a_Flag )
						{
							paramInf[1].displayFlg = m_DisplayOnStr;
						}
						else
						{
							paramInf[1].displayFlg = m_DisplayOffStr;
						}

						paramInf[2].disptype   = Disptype.SecondaryStreamNoAndFlg;
						paramInf[2].streamtype = m_PiP_PG_textSTStr;
						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.PG_textST_Flag )
						{
							paramInf[2].name = m_NumberStr;
							paramInf[2].id   = naviCmdOperand[rslt].SetSecStreamExpandInfo.Val2;
						}
						else
						{
							paramInf[2].disptype = Disptype.SecondaryStreamFlg;
						}

						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Disp_s_Flag )
						{
							paramInf[2].displayFlg = m_DisplayOnStr;
						}
						else
						{
							paramInf[2].displayFlg = m_DisplayOffStr;
						}

						// The valid flag is always printed as ON or OFF text, unlike videoSize,
						// which stays null when its flag is clear.
						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.PG_TextST_valid_Flag )
						{
							paramInf[2].pipvalidFlg = m_PG_textST_Valid_OnStr;
						}
						else
						{
							paramInf[2].pipvalidFlg = m_PG_textST_Valid_OffStr;
						}
					}
				}
				else
				{
					// Any operand that is not an immediate is rendered as a register here, with
					// "(GPR)" and the GetGprName name added after "No=".
					if( rslt == 0 )
					{
						// ビデオ
						paramInf[0].disptype   = Disptype.SecondaryVideoGprNoAndFlg;
						paramInf[0].type       = null;
						paramInf[0].streamtype = m_SecVideoStr;
						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Video_Flag )
						{
							paramInf[0].name = m_NumberStr;
							paramInf[0].id   = naviCmdOperand[rslt].SetSecStreamExpandInfo.Val1;

							// A register-supplied video number reads
							// "SecondaryVideo:No=(GPR)r[ID:1] [DispON] [FullScreen]".
							paramInf[0].name += m_GprStr;
							string buf = GetGprName( (int)paramInf[0].id );
							if( buf == null ) buf = m_NoNameStr;
							paramInf[0].name += buf;
						}
						else
						{
							paramInf[0].disptype = Disptype.SecondaryVideoFlg;
						}

						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Disp_v_Flag )
						{
							paramInf[0].displayFlg = m_DisplayOnStr;
						}
						else
						{
							paramInf[0].displayFlg = m_DisplayOffStr;
						}

						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Video_size_Flag )
						{
							if( SetSecStreamExpandInf.VideoSize.FullScreen == naviCmdOperand[rslt].SetSecStreamExpandInfo.Video_Size )
							{
								paramInf[0].videoSize  = m_FullScreenStr;
							}
							else
							{
								paramInf[0].videoSize  = m_DefaultSizeStr;
							}
						}
					}
					else
					{
						// オーディオ・旧字幕
						paramInf[1].disptype = Disptype.SecondaryStreamGprNoAndFlg;
						paramInf[1].type     = null;
						paramInf[1].streamtype = m_SecAudioStr;
						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Audio_Flag )
						{
							paramInf[1].name = m_NumberStr;
							paramInf[1].id   = naviCmdOperand[rslt].SetSecStreamExpandInfo.Val1;

							paramInf[1].name += m_GprStr;
							string buf = GetGprName( (int)paramInf[1].id );
							if( buf == null ) buf = m_NoNameStr;
							paramInf[1].name += buf;
						}
						else
						{
							paramInf[1].disptype = Disptype.SecondaryStreamFlg;
						}

						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Disp_a_Flag )
						{
							paramInf[1].displayFlg = m_DisplayOnStr;
						}
						else
						{
							paramInf[1].displayFlg = m_DisplayOffStr;
						}

						// The PiP slot uses Val2 as its register number and repeats the flag rules
						// of the immediate branch.
						paramInf[2].disptype   = Disptype.SecondaryStreamGprNoAndFlg;
						paramInf[2].type       = null;
						paramInf[2].streamtype = m_PiP_PG_textSTStr;
						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.PG_textST_Flag )
						{
							paramInf[2].name = m_NumberStr;
							paramInf[2].id   = naviCmdOperand[rslt].SetSecStreamExpandInfo.Val2;

							paramInf[2].name += m_GprStr;
							string buf = GetGprName( (int)paramInf[2].id );
							if( buf == null ) buf = m_NoNameStr;
							paramInf[2].name += buf;
						}
						else
						{
							paramInf[2].disptype = Disptype.SecondaryStreamFlg;
						}

						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.Disp_s_Flag )
						{
							paramInf[2].displayFlg = m_DisplayOnStr;
						}
						else
						{
							paramInf[2].displayFlg = m_DisplayOffStr;
						}

						if( SetSecStreamExpandInf.SetFlag.Set == naviCmdOperand[rslt].SetSecStreamExpandInfo.PG_TextST_valid_Flag )
						{
							paramInf[2].pipvalidFlg = m_PG_textST_Valid_OnStr;
						}
						else
						{
							paramInf[2].pipvalidFlg = m_PG_textST_Valid_OffStr;
						}
					}
				}
			}

			// 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}


		// 外部出力命令変換
		private string ConvertNaviCmdStr_SetBDPlus( NaviCmdType naviCmdType, NaviCmdOperand operand )
		{
			// One operand. The opcode text is the long reserved phrase, so value 7 renders
			// "reserved for BD system use 1 7".
			int getNum = 1;
			int setNum = 1;
			
			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			// ループ回数が（getNum=1,setNum=1) なのでfor文無し
			int rslt = 0;
			int indx = 0;
			while( rslt < setNum )
			{
				if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.GPR )
				{	
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_GprStr;

					string buf = GetGprName( (int)paramInf[rslt].id );
					if( buf == null ) buf = m_NoNameStr;
					
					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.PSR )
				{
					paramInf[rslt].id   = naviCmdOperand[indx].Val;
					paramInf[rslt].type = null;
					paramInf[rslt].name = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[rslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;

					paramInf[rslt].name += buf;
				}
				else if( naviCmdOperand[rslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					// Immediates always print in decimal here.
					paramInf[rslt].id      = naviCmdOperand[indx].Val;
					paramInf[rslt].IsDispHex = false;
					paramInf[rslt].name    = null;
				}
				else
				{
					return null;	// エラー
				}

				++rslt;
				++indx;
			}
            
            // 命令文字列を作成
			string naviCmdStr = NaviCmdStrFormat( naviCmdOpecordStr, paramInf );

			return naviCmdStr;
		}

		// BC/!=/GE/GT/LE/LT/EQ
		private string ConvertNaviCmdStr_CompareGroup( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2 )
		{
			// Builds the "if ( ... ) " condition. GPR and PSR get NameAndID, so
			// NaviCmdCompStrFormat prints them with name and id.
			int getNum = 2;
			int setNum = 2;
			
			// 命令コードとオペランドの取得
			NaviCmdOperand[] naviCmdOperand = new NaviCmdOperand[getNum];			
			naviCmdOperand[0] = operand1;
			naviCmdOperand[1] = operand2;

			// 文字列として必要な変数の用意
			string naviCmdOpecordStr;
			ParamInf[] paramInf = new ParamInf[setNum];
			
			// 命令コードの取得
			naviCmdOpecordStr = GetNaviCmdOpecordStr( naviCmdType );

			int getRslt = 0;
			int getIndx = 0;
			while( getRslt < setNum )
			{
				if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.GPR )
				{
					paramInf[getRslt].disptype = Disptype.NameAndID;
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].type = null;
					paramInf[getRslt].name    = m_GprStr;

					string buf = GetGprName( (int)paramInf[getRslt].id );
					if( buf == null ) buf = m_NoNameStr;

					paramInf[getRslt].name += buf;
				}
				else if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.PSR )
				{
					paramInf[getRslt].disptype = Disptype.NameAndID;
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					paramInf[getRslt].type = null;
					paramInf[getRslt].name    = m_PsrStr;

					string buf = GetPsrName( (int)paramInf[getRslt].id );
					if( buf == null || m_ReservedPsrStr == buf ) buf = m_NoNameStr;

					paramInf[getRslt].name += buf;
				}
				else if( naviCmdOperand[getRslt].OperandType == NaviCmdOperandType.ImmediateValue )
				{
					paramInf[getRslt].id   = naviCmdOperand[getIndx].Val;
					// Immediates print as bare numbers. Bit tests ("& ") use hex, so the mask 4
					// shows as "0x00000004".
					paramInf[getRslt].disptype = Disptype.OnlyNumeric;
					if( naviCmdType == NaviCmdType.BC ){
						paramInf[getRslt].IsDispHex = true;
					}else{
						paramInf[getRslt].IsDispHex = false;
					}
					paramInf[getRslt].name = null;
				}
				else
				{
					return null;	// エラー
				}
			
				++getRslt;
				++getIndx;
			}
			
			// 命令文字列を作成
			ConvertReservedDefStr ( naviCmdType, naviCmdOperand, ref paramInf );

			// The result is a prefix such as "if ( (GPR)f[ID:1]  &   0x00000004 ) ". The padded "&
			// " plus the surrounding spaces gives three spaces before the value.
			string beCmpCmdStr = NaviCmdCompStrFormat( naviCmdOpecordStr, paramInf );
					
			return beCmpCmdStr;
		}

		/// <summary>
		/// Changes only slot 1, and only for EQ or Move where operand 0 is GPR 4092 and operand 1
		/// is the immediate 0 or 1. Every other command and value is left as it is.
		/// </summary>
		private void ConvertReservedDefStr ( NaviCmdType naviCmdType, NaviCmdOperand[] Operand, ref ParamInf[] pramInf ) {

			if( naviCmdType == NaviCmdType.EQ )
			{
				if( Operand[0].OperandType == NaviCmdOperandType.GPR && Operand[0].Val == 4092 && Operand[1].OperandType == NaviCmdOperandType.ImmediateValue)
				{
					if( Operand[1].Val == 0 || Operand[1].Val == 1)
					{
						pramInf[1].disptype = Disptype.OnlyName;
						pramInf[1].name = (Operand[1].Val == 1) ? "TRUE" : "FALSE";
						return;
					}
				}
			}	

			if( naviCmdType == NaviCmdType.Move &&
				Operand[0].OperandType == NaviCmdOperandType.GPR && Operand[0].Val == 4092 && Operand[1].OperandType == NaviCmdOperandType.ImmediateValue)
			{
				if( Operand[1].Val == 0 || Operand[1].Val == 1)
				{
					pramInf[1].disptype = Disptype.OnlyName;
					pramInf[1].name = (Operand[1].Val == 1) ? "TRUE" : "FALSE";
				}
				// Move returns here whether or not the value was 0 or 1. Other types simply drop
				// through and leave the array unchanged.
				return;
			}
		}

		#endregion

		#region StringizedNaviCmd
		// navigation command ( fomat used to display UI )
		private string NaviCmdStrFormat( string opecord, ParamInf[] pramInf )
		{
			// Each parameter is rendered by its disptype, checked in this order. NotDisp wins over
			// everything else. NameAndID, the zero default, has no branch of its own and uses the
			// name fallback near the end.
			string[] workPramInf = new string[pramInf.Length];

			int i;
			for( i = 0; i < pramInf.Length; ++i )
			{
				if( pramInf[i].disptype == Disptype.NotDisp )
				{
					workPramInf[i] = null;
				}
				else if( pramInf[i].disptype == Disptype.OnlyName && pramInf[i].name != null )
				{
					workPramInf[i] = pramInf[i].name;
				}
				else if( pramInf[i].disptype == Disptype.StreamNumber && pramInf[i].name != null )
				{
					StringBuilder sb = new StringBuilder();
					// Immediate stream numbers: "Audio:" + "No=" + "2" gives "Audio:No=2".
					sb.AppendFormat( "{0}{1}{2}", pramInf[i].streamtype, pramInf[i].name, pramInf[i].id.ToString() );
					workPramInf[i] = sb.ToString();
				}
				else if( pramInf[i].disptype == Disptype.StreamNumberTextST )
				{
					// "PG_TextST:1  [DispON]"
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat( "{0}{1}{2} {3}", pramInf[i].streamtype, pramInf[i].name, pramInf[i].id.ToString(), pramInf[i].displayFlg );
					workPramInf[i] = sb.ToString();
				}
				else if( pramInf[i].disptype == Disptype.StreamNumberTextSTGpr )
				{
					if( pramInf[i].name != null )
					{
						// "PG_TextST:0  Video:0 Audio:GPR???[GPRID] Angle"
						StringBuilder sb = new StringBuilder();
						// A register-supplied PG_TextST: its name already holds "No=(GPR)name",
						// followed by the bracketed id and the display flag.
						sb.AppendFormat( "{0}{1}[{2}ID:{3}] {4}", pramInf[i].streamtype, pramInf[i].name, pramInf[i].type, pramInf[i].id.ToString(), pramInf[i].displayFlg );
						workPramInf[i] = sb.ToString();
					}
					else
					{
						// "PG_TextST:GPR???[GPRID] [DispON]"
						StringBuilder sb = new StringBuilder();
						sb.AppendFormat( "{0} {1}", pramInf[i].streamtype, pramInf[i].displayFlg );
						workPramInf[i] = sb.ToString();
					}
				}

				else if( pramInf[i].disptype == Disptype.SetStream_TextSTGpr_DispFlag )
				{
					// "PG_TextST:0  Video:0 Audio:0 IG[DispOFF]"
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat( "{0}{1}", pramInf[i].streamtype, pramInf[i].displayFlg );
					workPramInf[i] = sb.ToString();
				}
				else if( pramInf[i].disptype == Disptype.SetBtnPage_PageEffectOffFlg && pramInf[i].name != null )
				{
					// "[???[GPRID] [Effect OFF]"
					StringBuilder sb = new StringBuilder();
					// Used by SetButtonPage when the effect flag is set: "Page:(GPR)p[ID:2][Effect
					// OFF]".
					sb.AppendFormat( "{0}[{1}ID:{2}]{3}", pramInf[i].name, pramInf[i].type, pramInf[i].id.ToString(), pramInf[i].effect_off_flg );
					workPramInf[i] = sb.ToString();
				}

				else if( pramInf[i].disptype == Disptype.NameAndType && pramInf[i].name != null )
				{
					// "???Audio[ID:0x000F]"
					StringBuilder sb = new StringBuilder();
					// Only GoTo to a label uses this. The id is not printed, only "name[Label]".
					sb.AppendFormat( "{0}[{1}]", pramInf[i].name, pramInf[i].type );
					workPramInf[i] = sb.ToString();
				}

				else if( pramInf[i].disptype == Disptype.SecondaryVideoNoAndFlg )
				{
					// "SecondaryVideo:1 [Disp ON] [FullScreen]"
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat( "{0}{1}{2} {3} {4}", pramInf[i].streamtype, pramInf[i].name, pramInf[i].id.ToString(), pramInf[i].displayFlg, pramInf[i].videoSize );
					workPramInf[i] = sb.ToString();
				}
				else if( pramInf[i].disptype == Disptype.SecondaryVideoFlg )
				{
					// "SecondaryVideo: [Disp ON] [FullScreen]"
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat( "{0}{1} {2}", pramInf[i].streamtype, pramInf[i].displayFlg, pramInf[i].videoSize ); 
					workPramInf[i] = sb.ToString();
				}
				else if( pramInf[i].disptype == Disptype.SecondaryVideoGprNoAndFlg )
				{
					// "SecondaryVideo:GPR???[GPRID] [Disp ON] [FullScreen]"
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat( "{0}{1}[{2}ID:{3}] {4} {5}", pramInf[i].streamtype, pramInf[i].name, pramInf[i].type, pramInf[i].id.ToString(), pramInf[i].displayFlg, pramInf[i].videoSize );
					workPramInf[i] = sb.ToString();
				}

				else if( pramInf[i].disptype == Disptype.SecondaryStreamNoAndFlg )
				{
					// "SecondaryStream:1 [DispFlag] [PIP_PG_textST_Flag]"
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat( "{0}{1}{2} {3} {4}", pramInf[i].streamtype, pramInf[i].name, pramInf[i].id.ToString(), pramInf[i].displayFlg, pramInf[i].pipvalidFlg );
					workPramInf[i] = sb.ToString();
				}
				else if( pramInf[i].disptype == Disptype.SecondaryStreamFlg )
				{
					// "SecondaryStream:[DispFlag] [PIP_PG_textST_Flag]"
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat( "{0}{1} {2}", pramInf[i].streamtype, pramInf[i].displayFlg, pramInf[i].pipvalidFlg );
					workPramInf[i] = sb.ToString();
				}
				else if( pramInf[i].disptype == Disptype.SecondaryStreamGprNoAndFlg )
				{
					// "Audio:GPR???[GPRID] [FullScreen] [PG_textST_Valid_ON]"
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat( "{0}{1}[{2}ID:{3}] {4} {5}", pramInf[i].streamtype, pramInf[i].name, pramInf[i].type, pramInf[i].id.ToString(), pramInf[i].displayFlg, pramInf[i].pipvalidFlg );
					workPramInf[i] = sb.ToString();
				}

				else if( pramInf[i].name != null )
				{
					StringBuilder sb = new StringBuilder();
					// The fallback for any named parameter, including the default NameAndID. Null
					// streamtype and type print as nothing, giving "(GPR)n[ID:3]".
					sb.AppendFormat( "{0}{1}[{2}ID:{3}]", pramInf[i].streamtype, pramInf[i].name, pramInf[i].type, pramInf[i].id.ToString() );
					workPramInf[i] = sb.ToString();
				}
				else
				{
					if( pramInf[i].IsDispHex )
					{
						// X8 pads to eight uppercase hex digits, so 255 becomes "0x000000FF".
						workPramInf[i] = "0x" + pramInf[i].id.ToString( "X8" );
					}
					else
					{
						workPramInf[i] = pramInf[i].id.ToString();
					}
				}
			}

			// 全体の文字列
			string commandStr;
			// The parameter count picks the layout: one parameter follows the opcode after a
			// single space, and more are separated by four spaces. Any count above four gives
			// null.
			if( pramInf.Length == 1 )
			{	// GoTo / JumpObject / JumpTitle / CallObject / CallTitle / PlayPL / LinkPI / LinkMK
				// EnableButton / DisableButton / SetMessageBD / SetStatusBD
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat( "{0} {1}", opecord, workPramInf[0] );
				commandStr = sb.ToString();
			}
			else if( pramInf.Length == 2 )
			{	// PlayPLatPI / PlayPLatMK / Move 等の演算命令 / SetNVTimer / SetButtonPage
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat( "{0} {1}    {2}", opecord, workPramInf[0], workPramInf[1] );
				commandStr = sb.ToString();
			}
			else if( pramInf.Length == 3 )
			{	// SetSecondaryStream
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat( "{0} {1}    {2}    {3}", opecord, workPramInf[0], workPramInf[1], workPramInf[2] );
				commandStr = sb.ToString();
			}
			else if( pramInf.Length == 4 )
			{	// SetStream
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat( "{0} {1}    {2}    {3}    {4}", opecord, workPramInf[0], workPramInf[1], workPramInf[2], workPramInf[3] );
				commandStr = sb.ToString();
			}
			else
			{
				return null;
			}
			return commandStr;
		}

		// NaviCmdCompStrFormat(ラベル関係なし)
		private string NaviCmdCompStrFormat( string opecord, ParamInf[] pramInf )
		{
			// Condition rendering uses only three forms: name with id, name only (TRUE or FALSE),
			// or a number. OnlyNumeric parameters take the number form.
			string[] workPramInf = new string[pramInf.Length];

			int i;
			for( i = 0; i < pramInf.Length; ++i )
			{
				if( pramInf[i].name != null && pramInf[i].disptype == Disptype.NameAndID )
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat( "{0}[{1}ID:{2}]",pramInf[i].name, pramInf[i].type, pramInf[i].id.ToString() );
					workPramInf[i] = sb.ToString();
				}
				else if( pramInf[i].disptype == Disptype.OnlyName ) 
				{
					workPramInf[i] = pramInf[i].name;
				}
				else
				{
					if( pramInf[i].IsDispHex )
					{
						workPramInf[i] = "0x" + pramInf[i].id.ToString( "X8" );
					}
					else
					{
						workPramInf[i] = pramInf[i].id.ToString();
					}
				}
			}
					
			string commandStr;
			// 比較系の命令は命令コードが二つの値の間に入る
			if( pramInf.Length == 2 )
			{	
				StringBuilder sb = new StringBuilder();
				// The operator sits between the two operands with two spaces on each side. The
				// opening "if ( " and the closing " ) " are what SplitCmdStr looks for.
				sb.AppendFormat( "if ( {0}  {1}  {2} ) ", workPramInf[0], opecord, workPramInf[1] );
				commandStr = sb.ToString();
			}
			else
			{
				return null;
			}
					
			return commandStr;
		}

		//
		private string GetNaviCmdOpecordStr( NaviCmdType naviCmdType )
		{
			// A type that has no case here gives null, which AppendFormat prints as empty text.
			string naviCmdOpecordStr = null;

			switch( naviCmdType )
			{
				case NaviCmdType.Nop                    : naviCmdOpecordStr = NaviCmdOpeCordStr.Nop                   ; break;
				case NaviCmdType.GoTo                   : naviCmdOpecordStr = NaviCmdOpeCordStr.GoTo                  ; break;
				case NaviCmdType.Break                  : naviCmdOpecordStr = NaviCmdOpeCordStr.Break                 ; break;
				case NaviCmdType.JumpObject             : naviCmdOpecordStr = NaviCmdOpeCordStr.JumpObject            ; break;
				case NaviCmdType.JumpTitle              : naviCmdOpecordStr = NaviCmdOpeCordStr.JumpTitle             ; break;
				case NaviCmdType.CallObject             : naviCmdOpecordStr = NaviCmdOpeCordStr.CallObject            ; break;
				case NaviCmdType.CallTitle              : naviCmdOpecordStr = NaviCmdOpeCordStr.CallTitle             ; break;
				case NaviCmdType.Resume                 : naviCmdOpecordStr = NaviCmdOpeCordStr.Resume                ; break;
				case NaviCmdType.PlayPL                 : naviCmdOpecordStr = NaviCmdOpeCordStr.PlayPL                ; break;
				case NaviCmdType.PlayPLatPI             : naviCmdOpecordStr = NaviCmdOpeCordStr.PlayPLatPI            ; break;
				case NaviCmdType.PlayPLatMK             : naviCmdOpecordStr = NaviCmdOpeCordStr.PlayPLatMK            ; break;
				case NaviCmdType.TerminatePL            : naviCmdOpecordStr = NaviCmdOpeCordStr.TerminatePL           ; break;
				case NaviCmdType.LinkPI                 : naviCmdOpecordStr = NaviCmdOpeCordStr.LinkPI                ; break;
				case NaviCmdType.LinkMK                 : naviCmdOpecordStr = NaviCmdOpeCordStr.LinkMK                ; break;
				case NaviCmdType.BC                     : naviCmdOpecordStr = NaviCmdOpeCordStr.BC                    ; break;	// &
				case NaviCmdType.EQ                     : naviCmdOpecordStr = NaviCmdOpeCordStr.EQ                    ; break;	// ==
				case NaviCmdType.NE                   : naviCmdOpecordStr = NaviCmdOpeCordStr.NE                    ; break; 	// !=
				case NaviCmdType.GE                     : naviCmdOpecordStr = NaviCmdOpeCordStr.GE                    ; break;	// >=
				case NaviCmdType.GT                     : naviCmdOpecordStr = NaviCmdOpeCordStr.GT                    ; break;	// >
				case NaviCmdType.LE                     : naviCmdOpecordStr = NaviCmdOpeCordStr.LE                    ; break;	// <=
				case NaviCmdType.LT                     : naviCmdOpecordStr = NaviCmdOpeCordStr.LT                    ; break;	// <
				case NaviCmdType.Move                   : naviCmdOpecordStr = NaviCmdOpeCordStr.Move                  ; break;
				case NaviCmdType.Swap                   : naviCmdOpecordStr = NaviCmdOpeCordStr.Swap                  ; break;
				case NaviCmdType.Add                    : naviCmdOpecordStr = NaviCmdOpeCordStr.Add                   ; break;
				case NaviCmdType.Sub                    : naviCmdOpecordStr = NaviCmdOpeCordStr.Sub                   ; break;
				case NaviCmdType.Mul                    : naviCmdOpecordStr = NaviCmdOpeCordStr.Mul                   ; break;
				case NaviCmdType.Div                    : naviCmdOpecordStr = NaviCmdOpeCordStr.Div                   ; break;
				case NaviCmdType.Mod                    : naviCmdOpecordStr = NaviCmdOpeCordStr.Mod                   ; break;
				case NaviCmdType.Rnd                    : naviCmdOpecordStr = NaviCmdOpeCordStr.Rnd                   ; break;
				case NaviCmdType.And                    : naviCmdOpecordStr = NaviCmdOpeCordStr.And                   ; break;
				case NaviCmdType.Or                     : naviCmdOpecordStr = NaviCmdOpeCordStr.Or                    ; break;
				case NaviCmdType.Xor                    : naviCmdOpecordStr = NaviCmdOpeCordStr.Xor                   ; break;
				case NaviCmdType.BitSet                 : naviCmdOpecordStr = NaviCmdOpeCordStr.BitSet                ; break;
				case NaviCmdType.BitClear               : naviCmdOpecordStr = NaviCmdOpeCordStr.BitClear              ; break;
				case NaviCmdType.ShiftLeft              : naviCmdOpecordStr = NaviCmdOpeCordStr.ShiftLeft             ; break;
				case NaviCmdType.ShiftRight             : naviCmdOpecordStr = NaviCmdOpeCordStr.ShiftRight            ; break;
				case NaviCmdType.SetStream              : naviCmdOpecordStr = NaviCmdOpeCordStr.SetStream             ; break;
				case NaviCmdType.SetNVTimer             : naviCmdOpecordStr = NaviCmdOpeCordStr.SetNVTimer            ; break;
				case NaviCmdType.SetButtonPage          : naviCmdOpecordStr = NaviCmdOpeCordStr.SetButtonPage         ; break;
				case NaviCmdType.EnableButton           : naviCmdOpecordStr = NaviCmdOpeCordStr.EnableButton          ; break;
				case NaviCmdType.DisableButton          : naviCmdOpecordStr = NaviCmdOpeCordStr.DisableButton         ; break;
				case NaviCmdType.SetSecondaryStream     : naviCmdOpecordStr = NaviCmdOpeCordStr.SetSecondaryStream    ; break;
				case NaviCmdType.PopupMenuOff            : naviCmdOpecordStr = NaviCmdOpeCordStr.PopupMenuOff           ; break;
				case NaviCmdType.StillOn                : naviCmdOpecordStr = NaviCmdOpeCordStr.StillOn               ; break;
				case NaviCmdType.StillOff               : naviCmdOpecordStr = NaviCmdOpeCordStr.StillOff              ; break;
				case NaviCmdType.SetMessageBD           : naviCmdOpecordStr = NaviCmdOpeCordStr.SetMessageBD          ; break;
				case NaviCmdType.SetStatusBD            : naviCmdOpecordStr = NaviCmdOpeCordStr.SetStatusBD           ; break;
			}
			return naviCmdOpecordStr;
		}

		#endregion

		#region 命令識別情報
		private enum OperandIndx
		{
			Operand1 = 0,
			Operand2 = 1,
		}
		private enum ParamIndx
		{
			Param1 = 0,
			Param2 = 1,
			Param3 = 2,
			Param4 = 3,
		}

		private enum ParamType
		{
			Title		=  0,
			PlayList	=  1,
			MO			=  2,
			PlayItem	=  3,
			PLMark		=  4,
			Audio		=  5,
			PG_TxtST	=  6,
			Angle		=  7,
			IG			=  8,
			NaviTime	=  9,
			Button		= 10,
			Page		= 11,
			Label		= 12,
			Immediate	= 13
		}
		/// <summary>
		/// A value type, so every element of a new ParamInf array starts zeroed: disptype is
		/// NameAndID, IsDispHex is false and every string is null. The converters rely on these
		/// defaults and set only what differs.
		/// </summary>
		private struct ParamInf
		{
			/// <summary>
			/// The number printed after "ID:" or as a bare value. It is a long, so hex output of a
			/// negative value would show more than eight digits.
			/// </summary>
			public long    id;
			public string  type;
			public string  name;
			public bool    IsDispHex;
			public Disptype disptype;
			public string  displayFlg;
			public string  streamtype;
			public string  videoSize;
			public string  pipvalidFlg;
            public string  effect_off_flg;
		}
		/// <summary>
		/// NameAndID is 0 on purpose, so parameters whose disptype is never set fall through to the
		/// named fallback layout.
		/// </summary>
		private enum Disptype
		{
			NameAndID = 0,
			StreamNumber            ,
			StreamNumberTextST      ,
			StreamNumberTextSTGpr   ,
			SetStream_TextSTGpr_DispFlag,
			SetBtnPage_PageEffectOffFlg,
			SecondaryVideoNoAndFlg  ,
			SecondaryVideoFlg       ,
			SecondaryVideoGprNoAndFlg   ,
			SecondaryStreamNoAndFlg ,
			SecondaryStreamFlg      ,
			SecondaryStreamGprNoAndFlg,
			NameAndType             ,
			OnlyName                ,
			OnlyNumeric             ,
			NotDisp,
		}

		/// <summary>
		/// Opcode texts printed by the converters. The non-comparison ones are the same strings
		/// SplitCmdStr matches. The comparison ones are padded to two characters so conditions line
		/// up.
		/// </summary>
		public struct NaviCmdOpeCordStr
		{
			public const string Nop                  = "Nop";                   // 0x01
			public const string GoTo                 = "GoTo";                  // 0x02
			public const string Break                = "Break";                 // 0x03
			public const string JumpObject           = "JumpObject";            // 0x04
			public const string JumpTitle            = "JumpTitle";             // 0x05
			public const string CallObject           = "CallObject";            // 0x06
			public const string CallTitle            = "CallTitle";             // 0x07
			public const string Resume               = "Resume";                // 0x08
            public const string PlayPL               = "PlayPL";                // 0x09
            public const string PlayPLatPI           = "PlayPLatPI";            // 0x0A
            public const string PlayPLatMK           = "PlayPLatMK";            // 0x0B
			public const string TerminatePL          = "TerminatePL";           // 0x0C
			public const string LinkPI               = "LinkPI";                // 0x0D
            public const string LinkMK               = "LinkMK";                // 0x0E
			public const string Move                 = "Move";                  // 0x16
			public const string Swap                 = "Swap";                  // 0x17
			public const string Add                  = "Add";                   // 0x18
			public const string Sub                  = "Sub";                   // 0x19
			public const string Mul                  = "Mul";                   // 0x1A
			public const string Div                  = "Div";                   // 0x1B
			public const string Mod                  = "Mod";                   // 0x1C
			public const string Rnd                  = "Rnd";                   // 0x1D
			public const string And                  = "And";                   // 0x1E
			public const string Or                   = "Or";                    // 0x1F
			public const string Xor                  = "Xor";                   // 0x20
			public const string BitSet               = "BitSet";                // 0x21
			public const string BitClear             = "BitClear";              // 0x22
			public const string ShiftLeft            = "ShiftLeft";             // 0x23
			public const string ShiftRight           = "ShiftRight";            // 0x24
			public const string SetStream            = "SetStream";             // 0x25
			public const string SetNVTimer           = "SetNVTimer";            // 0x26
			public const string SetButtonPage        = "SetButtonPage";         // 0x27
			public const string EnableButton         = "EnableButton";          // 0x28
			public const string DisableButton        = "DisableButton";         // 0x29
			public const string SetSecondaryStream   = "SetSecondaryStream";    // 0x2A
			public const string PopupMenuOff         = "PopupMenuOff";           // 0x2B
			public const string StillOn              = "StillOn";               // 0x2C
			public const string StillOff             = "StillOff";              // 0x2D
			public const string SetMessageBD         = "reserved for BD system use 1";    // 0x2E
			public const string SetStatusBD          = "reserved for BD system use 2";    // 0x2F
			public const string BC                   = "& ";                    // 比較
			public const string EQ                   = "==";                    // 比較
			public const string NE                   = "!=";                    // 比較
			public const string GE                   = ">=";                    // 比較
			public const string GT                   = "> ";                    // 比較
			public const string LE                   = "<=";                    // 比較
			public const string LT                   = "< ";                    // 比較
		}

		/// <summary>
		/// Static so SplitCmdStr can use them. The instance constructor fills them, and SplitCmdStr
		/// builds the opcode list itself if it is still empty.
		/// </summary>
		private static ArrayList m_opecodeArray;
		/// <summary>
		/// Comparison operator list, rebuilt by each constructor call.
		/// </summary>
		private static ArrayList m_compStrArray;
		#endregion
	}
}
