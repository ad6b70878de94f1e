/*
 * Holds one object's navigation program: an ordered list of command objects and a list of named
 * labels, each label pointing at a command index. Commands are added through CanAddCmd, which
 * applies count and type limits that depend on m_movieOrButton. They are built by the nested
 * factory, either from a command type with operands or from a 24-character string. Inserting or
 * removing through the label-aware overloads shifts label indexes and the GoTo operands that
 * target labelled commands, so both stay attached to the same commands. The CmdLine methods
 * translate between numbered editor lines (label lines, plain commands, and compare-plus-command
 * pairs sharing one line) and array indexes.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// Marked serializable, so both lists and all other fields are written when an instance is
    /// serialized.
    /// </summary>
    [Serializable]
    public class NaviCmdList : IAssetObject
    {
        /// <summary>
        /// Has the same value as the -1 that InsertNaviCmd treats as "append" and UpdateGoToJumpID
        /// treats as "last command", although those methods test against the literal -1.
        /// </summary>
        public const int BOTTOM_LINE = -1;

        private long m_ID;
        private string m_name;
        private ObjectType m_objectType;
        private long m_parentObjectID;
        /// <summary>
        /// Starts as UnDefined. CanAddCmd reads it to choose the count limits and the forbidden
        /// command types. UnDefined gets the same type checks as a button and no count limit.
        /// </summary>
        private MovieOrButton m_movieOrButton;

        /// <summary>
        /// Elements are NaviCmd objects. An element's position is the command id that labels and
        /// immediate GoTo operands refer to, so every insert or remove in the middle shifts those
        /// ids.
        /// </summary>
        private ArrayList m_naviCmdArray;

        /// <summary>
        /// Elements are LabelInf objects. AddLabelInf keeps them in ascending CommandId order, and
        /// GetCommandLine depends on that order when it walks labels and commands side by side.
        /// </summary>
        private ArrayList m_labelInfArray;

        /// <summary>
        /// Both lists start empty and the object starts unattached, with parent -1 and
        /// MovieOrButton UnDefined. The object type is fixed here and has no setter.
        /// </summary>
        public NaviCmdList( long ID, string name )
        {
            m_naviCmdArray = new ArrayList();
            m_labelInfArray = new ArrayList();
            m_ID = ID;
            m_objectType = ObjectType.NaviCmdList;
            m_movieOrButton = MovieOrButton.UnDefined;

            // A null name is replaced by a default, so Name is non-null right after construction.
            m_name = ( name == null ) ? "NavigationCommand" : name;
            m_parentObjectID = -1;
        }

        #region Property
        public long ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public ObjectType ObjectType
        {
            get
            {
                return m_objectType;
            }
        }
        
        /// <summary>
        /// Always false for this type.
        /// </summary>
        public bool IsVirtual
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// The getter always returns -1 and the setter discards its value, so folder placement
        /// never applies to this object.
        /// </summary>
        public long ParentFolderID
        {
            get
            {
                return -1;
            }
            set
            {
            }
        }
        
        public long ParentObjectID
        {
            get
            {
                return m_parentObjectID;
            }
            set
            {
                m_parentObjectID = value;
            }
        }

        /// <summary>
        /// Counts every command, including compare commands that share an editor line with the
        /// following command.
        /// </summary>
        public int Number_of_NaviCmd
        {
            get
            {
                return m_naviCmdArray.Count;
            }
        }

        /// <summary>
        /// An index at or past the count yields null rather than an exception.
        /// </summary>
        public NaviCmd this[int idx]
        {
            get
            {
                if( m_naviCmdArray.Count > idx )
                {
                    return (NaviCmd)m_naviCmdArray[idx];
                }

                return null;
            }
        }

        /// <summary>
        /// The setter accepts only MovieObject or ButtonObject and throws for anything else,
        /// including UnDefined. Once set, the value can only switch between those two.
        /// </summary>
        public MovieOrButton MovieOrButton
        {
            get
            {
                return m_movieOrButton;
            }
            set
            {
                if( value == MovieOrButton.MovieObject ||
                value == MovieOrButton.ButtonObject )
                {
                    m_movieOrButton = value;
                }
                else
                {
                    throw new InvalidDataException( "movieOrButton" );
                }
            }
        }

        /// <summary>
        /// Returns the live label list, so changes the caller makes to it act on this object
        /// directly. Assigning to the property has no effect.
        /// </summary>
        public ArrayList LabelInfArray
        {
            get
            {
                return m_labelInfArray;
            }

            set
            {
            }
        }

        #endregion Property

        #region Method
        /// <summary>
        /// Same as the five-argument overload with label updating on: labels and label-targeting
        /// GoTos shift to make room.
        /// </summary>
        public AuthAppResult InsertNaviCmd( int cmdId ,NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2)
        {
            return InsertNaviCmd( cmdId , naviCmdType , operand1 , operand2 , true );
        }

        /// <summary>
        /// Checks limits, resolves the position, builds the command, inserts it, and, if
        /// isUpdateLabel is set, shifts labels and GoTo targets by +1 from the insert point.
        /// Returns the CanAddCmd code on a limit failure, and Error for a bad index or a failed
        /// build. No list is changed on any failure path.
        /// </summary>
        public AuthAppResult InsertNaviCmd( int cmdId , NaviCmdType naviCmdType , NaviCmdOperand operand1, NaviCmdOperand operand2 , bool isUpdateLabel )
        {
            AuthAppResult errCode = new AuthAppResult( AuthAppResultCode.Success );
            // Uses the stored m_movieOrButton, so the type restrictions depend on MovieOrButton
            // having been set before commands are inserted.
            if( false == CanAddCmd( naviCmdType, m_movieOrButton, ref errCode ) )
            {
                return errCode;
            }

            // リストの最後へ追加
            if( cmdId == -1 )
            {
                // -1 becomes Count, so the insert below appends.
                cmdId = m_naviCmdArray.Count;
            }
            // リストのサイズぴったりのインデックスを指定して追加
            else if( m_naviCmdArray.Count < cmdId )
            {
                // Any index past Count is rejected here, before anything is built, so the list is
                // unchanged.
                return new AuthAppResult( AuthAppResultCode.Error );
            }

            // The factory returns null both for a type it does not handle and when the command
            // constructor throws.
            NaviCmd naviCmd = NaviCmdFactory.CreateNaviCmd( naviCmdType, operand1, operand2 );
            if( naviCmd == null )
            {
                return new AuthAppResult( AuthAppResultCode.Error );
            }
            // ArrayList.Insert pushes the command at cmdId and all later ones up one place.
            m_naviCmdArray.Insert( cmdId, naviCmd );

            // Runs after the insert, so every label at cmdId or later moves up by one. For
            // example, a label on index 3 with an insert at 2 ends on index 4, so it stays with
            // the command it marked, and a GoTo with operand 3 is rebuilt with operand 4. The new
            // command gets no label.
            if( isUpdateLabel ) UpdateCmdIdOfLabel( cmdId, 1 );

            return new AuthAppResult( AuthAppResultCode.Success );
        }

        /// <summary>
        /// Returns the string form of the command at the index. An index at or past the count gives
        /// null.
        /// </summary>
        public String GetNaviCmd_MuxPara( int naviCmdIdx )
        {
            if( m_naviCmdArray.Count > naviCmdIdx )
            {
                NaviCmd naviCmd = (NaviCmd)m_naviCmdArray[naviCmdIdx];
                return naviCmd.NaviCmd_MuxPara;
            }

            return null;
        }

        /// <summary>
        /// Appends a command parsed from its string form. No CanAddCmd limits are applied, and
        /// labels are not shifted, which is correct since nothing after the end moves. The string
        /// must be non-null because its Length is read first.
        /// </summary>
        public AuthAppResult AddNaviCmd_MuxPara( String naviCmd_string )
        {
            // Only strings of exactly 24 characters are passed to the parser. Any other length is
            // an Error, with nothing added.
            if( naviCmd_string.Length != 24 )
            {
                return new AuthAppResult( AuthAppResultCode.Error );
            }

            // NaviCmd リストに追加

            NaviCmd naviCmd = NaviCmdFactory.CreateNaviCmd( naviCmd_string );
            if( naviCmd == null )
            {
                return new AuthAppResult( AuthAppResultCode.Error );
            }
            m_naviCmdArray.Add( naviCmd );

            return new AuthAppResult( AuthAppResultCode.Success );
        }

        /// <summary>
        /// Empties both lists together. Keeping commands while clearing labels, or the reverse,
        /// would leave labels pointing at the wrong commands.
        /// </summary>
        public void Clear()
        {
            m_naviCmdArray.Clear();
            m_labelInfArray.Clear();
        }

        /// <summary>
        /// Same as the two-argument overload with label updating on.
        /// </summary>
        public AuthAppResult RemoveNaviCmd( int cmdIdx )
        {
            return RemoveNaviCmd( cmdIdx, true );
        }

        /// <summary>
        /// Removes the command at cmdIdx. If isUpdateLabel is set, it also drops the label on that
        /// index and shifts later labels and the GoTos that target them down by one. An index
        /// outside 0 to Count-1 returns Error before anything changes.
        /// </summary>
        public AuthAppResult RemoveNaviCmd( int cmdIdx , bool isUpdateLabel )
        {
            if( cmdIdx >= m_naviCmdArray.Count || cmdIdx < 0 )
            {
                return new AuthAppResult( AuthAppResultCode.Error );
            }
            m_naviCmdArray.RemoveAt( cmdIdx );

            if( isUpdateLabel )
            {
                // Runs after RemoveAt but before the shift, so a label still holding cmdIdx is the
                // one that marked the removed command, and it is dropped.
                if( IsCommandIdWithLabel( cmdIdx ) )
                {
                    AuthAppResult errCode = RemoveLabelInf( cmdIdx );
                    if( !errCode.IsResultSuccess )
                    {
                        return errCode;
                    }
                }
                // The removed command's label is already gone, so only labels after it move. For
                // example, removing index 2 with labels on 2 and 5 drops the first, moves the
                // second to 4, and rebuilds a GoTo with operand 5 to operand 4. A GoTo with
                // operand 2 no longer finds a label and is left as it was.
                UpdateCmdIdOfLabel( cmdIdx , -1 );
            }
            return new AuthAppResult( AuthAppResultCode.Success );
        }

        /// <summary>
        /// Copies the type and first two operands of one command into the caller's inf. An index at
        /// or past the count returns Error and leaves inf as it was.
        /// </summary>
        public AuthAppResult GetNaviCmdUIInf( int idx, ref NaviCmdUIInf inf )
        {
            if( m_naviCmdArray.Count <= idx )
            {
                return new AuthAppResult( AuthAppResultCode.Error );
            }

            NaviCmd naviCmd = (NaviCmd)m_naviCmdArray[idx];
            inf.type = naviCmd.NaviCmdType;
            inf.operand1 = naviCmd.GetOperand( 0 );
            inf.operand2 = naviCmd.GetOperand( 1 );

            return new AuthAppResult( AuthAppResultCode.Success );
        }

        /// <summary>
        /// 条件分岐があるコマンドの情報を取得する関数
        /// </summary>
        /// <returns></returns>
        public ArrayList GetBranchInf()
        {
            // The result holds NaviCmdUIInf copies in list order, not indexes, so callers cannot
            // tell which commands they came from. The list is empty, not null, when there is no
            // branch command.
            ArrayList naviCmdInf = new ArrayList();
            for( int i = 0 ; i < m_naviCmdArray.Count ; i++ )
            {
                NaviCmd naviCmd = (NaviCmd)m_naviCmdArray[i];
                if( naviCmd.IsBranchCmd() )
                {
                    NaviCmdUIInf uiInf = new NaviCmdUIInf();
                    uiInf.type = naviCmd.NaviCmdType;
                    uiInf.operand1 = naviCmd.GetOperand( 0 );
                    uiInf.operand2 = naviCmd.GetOperand( 1 );

                    naviCmdInf.Add( uiInf );
                }
            }

            return naviCmdInf;
        }

        /// <summary>
        /// True as soon as any branch command reports a link to the given destination. Non-branch
        /// commands are never asked.
        /// </summary>
        public bool IsAlreadyLinked( ObjectType dstType, long dstID, long dstParentID )
        {
            bool result = false;
            foreach ( NaviCmd naviCmd in m_naviCmdArray )
            {
                if ( naviCmd.IsBranchCmd() && naviCmd.IsLinkedToObject( dstType, dstID, dstParentID ) )
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
        /// <summary>
        /// Same scan as IsAlreadyLinked, but tests each branch command against a playlist id.
        /// </summary>
        public bool IsAlreadyLinkedToPlayList(int playListID)
        {
            bool result = false;
            foreach (NaviCmd naviCmd in m_naviCmdArray)
            {
                if (naviCmd.IsBranchCmd() && naviCmd.IsLinkedToPlayList(playListID))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a label whose name is unique in this list and keeps the list sorted by CommandId. A
        /// duplicate name returns Error and adds nothing. commandId is not checked against the
        /// command count.
        /// </summary>
        public AuthAppResult AddLabelInf(string name ,int commandId )
        {
            if( IsExistSameNameLabel( name ) )
            {
                return new AuthAppResult( AuthAppResultCode.Error );
            }

            LabelInf labelInf = new LabelInf( name , commandId );

            // Finds the first label with a strictly larger CommandId and inserts before it. For
            // example, with labels on 2 and 5, a new label on 4 goes to position 1. A new label on
            // 5 goes after the existing one, so equal ids keep their order of addition.
            int count = 0;
            for( ; m_labelInfArray.Count > count ; count++ )
            {
                if( commandId < ( (LabelInf)m_labelInfArray[count] ).CommandId )
                {
                    break;
                }
            }

            m_labelInfArray.Insert( count , labelInf );

            return new AuthAppResult( AuthAppResultCode.Success );
        }
        /// <summary>
        /// Uses string.Equals, so the match is ordinal and case-sensitive.
        /// </summary>
        public bool IsExistSameNameLabel( string LableName )
        {
            for( int i = 0; i < LabelInfArray.Count; i++ )
            {
                if( LableName.Equals( ( (LabelInf)LabelInfArray[i] ).Name ) )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// NavigationCmdListに命令を追加できるかを調べる。			
        /// </summary>
        /// <param name="naviCmdType"></param>
        /// <param name="movieOrButton"></param>
        /// <param name="errCode"></param>
        /// <returns></returns>
        public bool CanAddCmd( NaviCmdType naviCmdType, MovieOrButton movieOrButton, ref AuthAppResult errCode )
        {
            // For a button object, a compare type is refused once 254 commands exist, and any type
            // is refused at 255. With exactly 254 commands, a compare fails while a non-compare is
            // still allowed. Movie and undefined objects have no count limit here.
            if( MovieOrButton.ButtonObject == movieOrButton )
            {
                // Tests the enum range BC to LT, so this depends on the compare types sitting next
                // to each other in NaviCmdType.
                if(   NaviCmdType.BC		 <= naviCmdType
                   && naviCmdType                    <= NaviCmdType.LT )
                {
                    if( Number_of_NaviCmd >= 254 )
                    {
                        // Only Code is written, so errCode must already refer to an object.
                        // InsertNaviCmd passes a fresh Success result.
                        errCode.Code = AuthAppResultCode.VRFY_TooManyNaviCommands;
                        return false;
                    }
                }
                if( Number_of_NaviCmd >= 255 )
                {
                    errCode.Code = AuthAppResultCode.VRFY_TooManyNaviCommands;
                    return false;
                }
            }

            // Movie objects refuse TerminatePL, LinkPI, LinkMK, StillOn and StillOff.
            if( movieOrButton == MovieOrButton.MovieObject )
            {
                if(     NaviCmdType.TerminatePL == naviCmdType
                   || NaviCmdType.LinkPI	 == naviCmdType
                   || NaviCmdType.LinkMK	 == naviCmdType
                   || NaviCmdType.StillOn	 == naviCmdType
                   || NaviCmdType.StillOff	 == naviCmdType )
                {
                    errCode.Code = AuthAppResultCode.VRFY_MO_InMovieTitle_InvalidNaviCmd;
                    return false;
                }
            }
            else
            {
                // Any object that is not a movie, including one still UnDefined, refuses the three
                // PlayPL forms.
                if(     NaviCmdType.PlayPL		== naviCmdType
                   || NaviCmdType.PlayPLatPI	== naviCmdType
                   || NaviCmdType.PlayPLatMK	== naviCmdType )
                {
                    errCode.Code = AuthAppResultCode.VRFY_BO_InvalidNaviCmd;
                    return false;
                }
            }
            return ( true );
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no labels. Otherwise it returns the live
        /// list itself.
        /// </summary>
        public ArrayList GetLabelInfArray()
        {
            if( m_labelInfArray == null || m_labelInfArray.Count == 0 )
            {
                return null;
            }

            return m_labelInfArray;
        }

        /// <summary>
        /// Returns the labels whose CommandId lies in the inclusive range, in sorted order. Both
        /// bounds must be valid command indexes. The result is null for a bad bound, for no labels,
        /// or when nothing falls in range, including when startCmdId is greater than endCmdId.
        /// </summary>
        public ArrayList GetLabelInfArray( int startCmdId  ,int endCmdId )
        {
            if( startCmdId >= m_naviCmdArray.Count || startCmdId < 0 
                || endCmdId >= m_naviCmdArray.Count || endCmdId < 0 )
            {
                return null;
            }
            if( m_labelInfArray == null || m_labelInfArray.Count == 0 )
            {
                return null;
            }
            ArrayList arr = new ArrayList();
            foreach( LabelInf label in m_labelInfArray )
            {
                if( label.CommandId >= startCmdId  &&  label.CommandId <= endCmdId )
                {
                    arr.Add( label );
                }
            }
            if( 0 == arr.Count )
            {
                return null;
            }
            return arr;
        }

        /// <summary>
        /// Removes only the first label on cmdId and returns Success, or returns Error when no
        /// label is there. Neither commands nor GoTos are touched.
        /// </summary>
        public AuthAppResult RemoveLabelInf( int cmdId )
        {
            for( int i = 0 ; m_labelInfArray.Count > i ; i++ )
            {
                if( cmdId == ( (LabelInf)m_labelInfArray[i] ).CommandId )
                {
                    m_labelInfArray.RemoveAt( i );
                    return new AuthAppResult( AuthAppResultCode.Success );
                }
            }
            return new AuthAppResult( AuthAppResultCode.Error );
        }

        /// <summary>
        /// Finds the first label on the command index and hands it back through inf. On Error, inf
        /// keeps the value the caller passed in.
        /// </summary>
        public AuthAppResult GetLabelInf( int cmdId  ,ref LabelInf inf )
        {
            for( int i = 0 ; m_labelInfArray.Count > i ; i++ )
            {
                if( cmdId == ( (LabelInf)m_labelInfArray[i] ).CommandId )
                {
                    inf = (LabelInf)m_labelInfArray[i];
                    return new AuthAppResult( AuthAppResultCode.Success );
                }
            }
            return new AuthAppResult( AuthAppResultCode.Error );
        }
        /// <summary>
        /// Same lookup by exact name, using the == string comparison.
        /// </summary>
        public AuthAppResult GetLabelInf( string labelName, ref LabelInf inf )
        {
            for( int i = 0; m_labelInfArray.Count > i; i++ )
            {
                if( labelName == ( (LabelInf)m_labelInfArray[i] ).Name )
                {
                    inf = (LabelInf)m_labelInfArray[i];
                    return new AuthAppResult( AuthAppResultCode.Success );
                }
            }
            return new AuthAppResult( AuthAppResultCode.Error );
        }

        /// <summary>
        /// GoToコマンドのジャンプ先コマンド番号値を変更する。
        /// </summary>
        /// <param name="cmdId">コマンドID（配列なので０始まり。ただし、-1を指定すると
        /// 末尾コマンドを指定したことになる）</param>
        /// <param name="JumpId">ジャンプ先コマンドID（配列なので０始まり）</param>
        /// <returns></returns>		
        public AuthAppResult UpdateGoToJumpID( int cmdId, int JumpId )
        {
            // Indexes at or past the count are rejected before the -1 mapping, so -1 always passes
            // this test.
            if( m_naviCmdArray.Count <= cmdId )
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            // -1 means the last command. For example, with 5 commands it becomes index 4.
            if( -1 == cmdId )
            {
                cmdId = m_naviCmdArray.Count - 1;
            }
			
            //cmdId番目のコマンドの処理
            NaviCmd naviCmd = (NaviCmd)m_naviCmdArray[cmdId];
            NaviCmdOperand operand1 = naviCmd.GetOperand( 0 );
            // Only a GoTo whose first operand is an immediate value can be retargeted. A GoTo with
            // any other operand type returns Error.
            if( NaviCmdType.GoTo != naviCmd.NaviCmdType
                || NaviCmdOperandType.ImmediateValue != operand1.OperandType )
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            // JumpId is cast to uint for the operand. No label list or other GoTo is adjusted.
            NaviCmdOperand o1 = new NaviCmdOperand( NaviCmdOperandType.ImmediateValue, (uint)JumpId );
            NaviCmd newGoTo = NaviCmdFactory.CreateNaviCmd( NaviCmdType.GoTo, o1, null);
            if( null == newGoTo )
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            // The command is rebuilt and swapped in at the same index rather than changed in
            // place, so the list's count and order are unchanged.
            m_naviCmdArray.RemoveAt( cmdId );
            m_naviCmdArray.Insert( cmdId, newGoTo );

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// GoToコマンドのジャンプ先コマンド番号値を変更する。
        /// </summary>
        /// <param name="naviCmd">変更するGoToコマンド</param>
        /// <param name="JumpId">ジャンプ先コマンドID（配列なので０始まり）</param>
        /// <returns></returns>		
        public AuthAppResult UpdateGoToJumpID( NaviCmd naviCmd , int JumpId )
        {
            // The same rules as the index-based overload, but the target is located by
            // ArrayList.IndexOf, which uses the command's Equals. A command not found in this list
            // leaves the list unchanged and still returns Success.
            NaviCmdOperand operand1 = naviCmd.GetOperand( 0 );
            if( NaviCmdType.GoTo != naviCmd.NaviCmdType
                || NaviCmdOperandType.ImmediateValue != operand1.OperandType )
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            NaviCmdOperand o1 = new NaviCmdOperand( NaviCmdOperandType.ImmediateValue, (uint)JumpId );
            NaviCmd newGoTo = NaviCmdFactory.CreateNaviCmd( NaviCmdType.GoTo, o1, null);
            if( null == newGoTo )
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            int index = m_naviCmdArray.IndexOf( naviCmd );
            if( -1 != index )
            {
                m_naviCmdArray.RemoveAt( index );
                m_naviCmdArray.Insert( index, newGoTo );
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 指定したコマンド番号のGoTo命令のジャンプ先を変更する。
        /// </summary>
        /// <param name="srcId">変更前コマンド番号（UIで表示される番号であり、配列の添字番号ではない）</param>
        /// <param name="destId">変更後コマンド番号（UIで表示される番号であり、配列の添字番号ではない）</param>
        /// <returns></returns>
        public AuthAppResult ChangeGoToJumpID( int srcId ,int destId )
        {
            // Retargets every immediate GoTo whose operand equals srcId, not just the first.
            // Swapping element i in place keeps the count, so the loop indexes stay valid. A build
            // failure returns Error, but GoTos already replaced before it stay replaced.
            for( int i = 0 ; i < m_naviCmdArray.Count ; i++ )
            {
                NaviCmd naviCmd = (NaviCmd)m_naviCmdArray[i];
                if( NaviCmdType.GoTo == naviCmd.NaviCmdType )
                {
                    NaviCmdOperand operand = naviCmd.GetOperand( 0 );
                    if( NaviCmdOperandType.ImmediateValue == operand.OperandType 
                        && srcId == operand.Val )
                    {
                        NaviCmdOperand o1 = new NaviCmdOperand( NaviCmdOperandType.ImmediateValue, (uint)destId );
                        NaviCmd newGoTo = NaviCmdFactory.CreateNaviCmd( NaviCmdType.GoTo, o1, null);
                        if( null == newGoTo )
                        {
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }
                        m_naviCmdArray.RemoveAt( i );
                        m_naviCmdArray.Insert( i, newGoTo );
                    }
                }
            }
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 指定したコマンドindexにジャンプするGoTo系コマンド番号の一覧を返す。
        /// </summary>
        /// <param name="cmdId"></param>
        /// <returns></returns>
        public ArrayList GetGoToCmdsByJumpCmdId( int cmdId )
        {
            // The result holds boxed int array indexes of the matching GoTos, in ascending order,
            // and is empty when none match.
            ArrayList cmdArray = new ArrayList();

            for( int i = 0; i < m_naviCmdArray.Count; i++ )
            {
                NaviCmd naviCmd = (NaviCmd)m_naviCmdArray[i];
                if( NaviCmdType.GoTo == naviCmd.NaviCmdType)
                {
                    NaviCmdOperand operand = naviCmd.GetOperand( 0);
                    if( NaviCmdOperandType.ImmediateValue == operand.OperandType
                        && cmdId == operand.Val )
                    {
                        cmdArray.Add( i );
                    }
                }
            }

            return cmdArray;
        }

        /// <summary>
        /// Maps a 1-based editor line to a 1-based command line. Each label takes one editor line
        /// of its own, before its command. Each non-compare command takes one line, and a compare
        /// command takes no line because it shares the following command's line. Returns -1 for a
        /// label line or for a line below 1.
        /// </summary>
        public int GetCommandLine( int line )
        {
            if( 1 > line )
            {
                return -1;
            }
            int i;
            // count tracks the editor line being looked at. cmdLine counts command lines only, and
            // labelCount is the next label to expect.
            int count = 1;
            int cmdLine = 1;
            int labelCount = 0;
            for( i = 0; i < m_naviCmdArray.Count; i++ )
            {
                LabelInf labelInf;
                // Only the next label in sorted order is checked, which is why the label list must
                // stay sorted by CommandId.
                if( labelCount < m_labelInfArray.Count )
                {
                    labelInf = (LabelInf)m_labelInfArray[labelCount];
                    if( i == labelInf.CommandId )
                    {
                        if( line == count )
                        {
                            return -1;
                        }
                        else
                        {
                            count++;
                            labelCount++;
                        }
                    }
                }
                NaviCmdType cmdType = ( (NaviCmd)m_naviCmdArray[i] ).NaviCmdType;
                // Compare commands skip both counters, so they merge into the line of the next
                // command.
                if( cmdType < NaviCmdType.BC || cmdType > NaviCmdType.LT )
                {
                    if( line == count )
                    {
                        break;
                    }
                    else
                    {
                        count++;
                        cmdLine++;
                    }
                }
            }

            return cmdLine;
        }
        /// <summary>
        /// True for any value GetCommandLine does not map to -1, which includes lines past the end.
        /// </summary>
        public bool IsCommandLine( int line )
        {
            int cmdLine = GetCommandLine( line );
            if( -1 == cmdLine )
            {
                return false;
            }
            return true;
        }

        public ArrayList GetCommandId( int cmdLine )
        {
            // A quick bound that holds because a command line never exceeds the number of
            // commands. Lines that pass can still fail to match and give null.
            if( m_naviCmdArray.Count < cmdLine )
            {
                return null;
            }
            ArrayList cmdIdArray = new ArrayList();
            int count = 1;
            int i;
            for( i = 0; m_naviCmdArray.Count > i; i++ )
            {
                NaviCmdType cmdType = ( (NaviCmd)m_naviCmdArray[i] ).NaviCmdType;
                if( cmdType >= NaviCmdType.BC && cmdType <= NaviCmdType.LT )
                {
                    if( cmdLine == count )
                    {
                        cmdIdArray.Add( i );
                        // The second index can equal Count when a compare is the last command. The
                        // GetCmdLineInf methods catch this through their cmdId range check.
                        cmdIdArray.Add( i + 1 );
                        break;
                    }
                    else
                    {
                        // Skips the count++ so the compare stays on the same line as the command
                        // after it.
                        continue;
                    }
                }
                else if( cmdLine == count )
                {
                    cmdIdArray.Add( i );
                    break;
                }
                count++;
            }
            if( 0 == cmdIdArray.Count )
            {
                return null;
            }
            return cmdIdArray;
        }
        /// <summary>
        /// Tests for a label on the first index of the command line, which is the compare command
        /// when the line is a compare pair.
        /// </summary>
        public bool IsCommandWithLabel( int cmdLine )
        {
            ArrayList cmdIdArray = GetCommandId( cmdLine );
            if( null == cmdIdArray )
            {
                return false;
            }
            int cmdId = (int)cmdIdArray[0];
            for( int i = 0; m_labelInfArray.Count > i; i++ )
            {
                LabelInf label = (LabelInf)m_labelInfArray[i];
                if( cmdId == label.CommandId )
                {
                    return true;
                }
            }
			
            return false;
        }
        /// <summary>
        /// Takes a direct array index, not a line number. Negative values are always false.
        /// </summary>
        public bool IsCommandIdWithLabel( int cmdId )
        {
            if( cmdId < 0 )
            {
                return false;
            }
            for( int i = 0; m_labelInfArray.Count > i; i++ )
            {
                LabelInf label = (LabelInf)m_labelInfArray[i];
                if( cmdId == label.CommandId )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Shifts everything label-related at or after cmdId by count, which is +1 after an insert
        /// and -1 after a removal. GoTos are retargeted first because the lookup matches a GoTo's
        /// operand against the labels' old CommandIds. Shifting the labels first would make those
        /// lookups miss or hit the wrong label.
        /// </summary>
        private void UpdateCmdIdOfLabel( int cmdId, int count )
        {
            // GoToのジャンプ先ラベルがcmdId以降なら、countだけ移動
            for( int i = 0; i < m_naviCmdArray.Count; i++ )
            {
                NaviCmd naviCmd = (NaviCmd)m_naviCmdArray[i];
                if( naviCmd.NaviCmdType == NaviCmdType.GoTo )
                {
                    NaviCmdOperand operand = naviCmd.GetOperand( 0 );
                    if(NaviCmdOperandType.ImmediateValue == operand.OperandType )
                    {
                        LabelInf label = null;
                        // The immediate operand is treated as a command index and matched against
                        // a label's CommandId. A GoTo aimed at an unlabelled command never
                        // matches, so it is not adjusted.
                        AuthAppResult errCode = GetLabelInf( (int)operand.Val, ref label );
                        // Only targets at or after the change point move. In RemoveNaviCmd, the
                        // label that sat on the removed index has already been deleted, so GoTos
                        // to it do not match.
                        if( errCode.IsResultSuccess && label.CommandId >= cmdId )
                        {
                            // The new target is computed from the label's old id. For example, a
                            // label on 3 with count +1 gives a GoTo operand of 4.
                            NaviCmdOperand o1 = new NaviCmdOperand( NaviCmdOperandType.ImmediateValue , (uint)( label.CommandId + count ) );
                            NaviCmd newGoTo = NaviCmdFactory.CreateNaviCmd( NaviCmdType.GoTo , o1 , null );
                            if( null == newGoTo )
                                return;
                            m_naviCmdArray.RemoveAt( i );
                            m_naviCmdArray.Insert( i , newGoTo );
                        }
                    }
                }
            }

            // ラベルの持つコマンドIDがcmdId以降なら、countだけ移動
            for( int i = 0; m_labelInfArray.Count > i; i++ )
            {
                // Moves label ids by the same rule as the GoTos. Because every id at or after
                // cmdId moves by the same amount, the list stays sorted.
                LabelInf label = (LabelInf)m_labelInfArray[i];
                if( label.CommandId >= cmdId )
                {
                    label.CommandId += count;
                    m_labelInfArray[i] = label;
                }
            }
        }
        /// <summary>
        /// Compares this list with checkLsit field by field: MovieOrButton, parent id, id, name,
        /// and both counts first. It then compares labels pairwise by position, and commands
        /// pairwise by position, type and operands. Two lists holding the same labels in a
        /// different order count as different. checkLsit must be non-null.
        /// </summary>
        public bool IsSameList( NaviCmdList checkLsit )
        {
            if( checkLsit.MovieOrButton != MovieOrButton
            || checkLsit.ParentObjectID != ParentObjectID
            || checkLsit.ID != ID
            || checkLsit.Name != Name 				
            || checkLsit.Number_of_NaviCmd != Number_of_NaviCmd
            || checkLsit.m_labelInfArray.Count != m_labelInfArray.Count )
            {
                return false;
            }
            // Reading checkLsit's private lists is allowed because both objects are NaviCmdList.
            for( int i = 0; i < m_labelInfArray.Count; i++ )
            {
                if( !IsSameLabel( (LabelInf)m_labelInfArray[i],(LabelInf)checkLsit.m_labelInfArray[i] ) )
                {
                    return false;
                }
            }
            for( int i = 0; i < Number_of_NaviCmd; i++ )
            {
                if( !IsSameCmd( (NaviCmd)m_naviCmdArray[i], (NaviCmd)checkLsit.m_naviCmdArray[i] ) )
                {
                    return false;
                }
            }
			
            return true;
        }
        /// <summary>
        /// Labels are equal only if both CommandId and Name match.
        /// </summary>
        private bool IsSameLabel( LabelInf label1, LabelInf label2 )
        {
            if( label1.CommandId != label2.CommandId
            || label1.Name != label2.Name )
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Commands are equal when they have the same type, the same operand count, and equal
        /// operands at each position.
        /// </summary>
        private bool IsSameCmd( NaviCmd cmd1, NaviCmd cmd2 )
        {
            if( cmd1.NaviCmdType != cmd2.NaviCmdType
            || cmd1.Number_of_operands != cmd2.Number_of_operands )
            {
                return false;
            }
            for( int i = 0; i < cmd1.Number_of_operands; i++ )
            {
                if( !IsSameOperand( cmd1.GetOperand(i), cmd2.GetOperand(i) ) )
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Two null operands count as equal. One null operand never equals a non-null one.
        /// Otherwise the operands must match in type and value.
        /// </summary>
        private bool IsSameOperand( NaviCmdOperand operand1, NaviCmdOperand operand2 )
        {
            if( null == operand1 && null == operand2 )
            {
                return true;
            }
            if( null != operand1 && null != operand2
                && operand1.OperandType == operand2.OperandType
                && operand1.Val == operand2.Val )
            {
                return true;
            }
            return false;
        }
        #endregion Method

        /// <summary>
        /// SetBtnPage命令を発行するかどうかを検索する処理
        /// </summary>
        /// <returns></returns>
        public bool HasSetBtnPageCmd()
        {
            // Stops at the first SetButtonPage command and is false for an empty list.
            foreach( NaviCmd cmd in m_naviCmdArray )
            {
                if( NaviCmdType.SetButtonPage == cmd.NaviCmdType )
                {
                    return true;
                }
            }
            return false;
        }

        #region CmdLine
        /// <summary>
        /// Builds a CmdLineInf for a 1-based command line. Every field is first given its "not
        /// found" value, so an early return still gives a complete, readable result. For a compare
        /// line, compId and startCmdId hold the compare index and cmdId holds the command after it.
        /// For a plain line, compId stays -1 and startCmdId equals cmdId.
        /// </summary>
        public CmdLineInf GetCmdLineInf( int cmdline )
        {
            CmdLineInf inf = new CmdLineInf();
            inf.compId = -1;
            inf.cmdId = -1;
            inf.IsWithLabel = false;
            inf.labelInf = null;
            inf.startCmdId = -1;
            inf.cmdlineNo = cmdline;
            inf.lineType = LineType.command;

            // list can be null. Both helpers then return -1 and the range check below returns
            // before list is indexed.
            ArrayList list = GetCommandId( cmdline );
            inf.compId = GetCommandID_CompPart( list );
            inf.cmdId = GetCommandID_CmdPart( list );
            // Also catches the case where a trailing compare produced a second index equal to
            // Count.
            if( inf.cmdId < 0 || inf.cmdId >= Number_of_NaviCmd )
            {
                return inf;
            }
            // The label is looked up on the first index of the line, so a label on a compare
            // command marks the whole pair.
            inf.startCmdId = (int)list[0];
            AuthAppResult result = GetLabelInf( inf.startCmdId, ref inf.labelInf );
            if( result.IsResultSuccess )
            {
                inf.IsWithLabel = true;
            }

            return inf;
        }
        /// <summary>
        /// Same as GetCmdLineInf, but starts from an editor line. Label lines, and lines below 1,
        /// come back with lineType label and every id still -1.
        /// </summary>
        public CmdLineInf GetCmdLineInfByUILine( int UIline )
        {
            CmdLineInf inf = new CmdLineInf();
            inf.lineType = LineType.command;
            inf.compId = -1;
            inf.cmdId = -1;
            inf.IsWithLabel = false;
            inf.labelInf = null;
            inf.startCmdId = -1;
            inf.cmdlineNo = -1;

            // Lines past the end map to a command line beyond the last one. GetCommandId then
            // yields null and the range check below returns early.
            inf.cmdlineNo = GetCommandLine( UIline );
            if( inf.cmdlineNo == -1 )
            {
                inf.lineType = LineType.label;
            }
            else
            {
                inf.lineType = LineType.command;

                ArrayList list = GetCommandId( inf.cmdlineNo );
                inf.compId = GetCommandID_CompPart( list );
                inf.cmdId = GetCommandID_CmdPart( list );
                if( inf.cmdId < 0 || inf.cmdId >= Number_of_NaviCmd )
                {
                    return inf;
                }
                inf.startCmdId = (int)list[0];
                AuthAppResult result = GetLabelInf( inf.startCmdId, ref inf.labelInf );
                if( result.IsResultSuccess )
                {
                    inf.IsWithLabel = true;
                }
            }

            return inf;
        }

        /// <summary>
        /// Returns the executing command of a line: the only entry of a plain line, or the second
        /// entry of a compare pair. Any other shape, or null, gives -1.
        /// </summary>
        private int GetCommandID_CmdPart( ArrayList cmdIdArray )
        {
            if( null == cmdIdArray
                || (1 != cmdIdArray.Count && 2 != cmdIdArray.Count) )
            {
                return -1;
            }

            int cmdId;
            if( 1 == cmdIdArray.Count )
            {
                cmdId = (int)cmdIdArray[0];
            }
            else
            {
                cmdId = (int)cmdIdArray[1];
            }
            return cmdId;
        }
        /// <summary>
        /// Returns the compare index of a two-entry pair, or -1 for a plain line or null.
        /// </summary>
        private int GetCommandID_CompPart( ArrayList cmdIdArray )
        {
            if( null == cmdIdArray || 2 != cmdIdArray.Count )
            {
                return -1;
            }
            int compId = (int)cmdIdArray[0];
            return compId;
        }
        /// <summary>
        /// 指定したcmdIdのコマンドが比較演算コマンドか調べる
        /// cmdIdはUIのコマンドラインのカウント（0始まり、ラベル除く）
        /// </summary>
        /// <param name="cmdId"></param>
        /// <returns></returns>
        public bool IsCommandIdWithCompare( int cmdId )
        {
            // cmdId is used directly as an array index, and the command before it is tested. Index
            // 0 has no predecessor, so it is always false. cmdId - 1 must be a valid index.
            if( cmdId < 1 )
            {
                return false;
            }
            NaviCmd preCmd = (NaviCmd)m_naviCmdArray[cmdId-1]; // 前のコマンド
            return preCmd.IsCompareCmd();
        }
        #endregion

        #region Creator
        /// <summary>
        /// Builds concrete NaviCmd subclasses from a command type. Its static methods return null
        /// instead of throwing, and every caller in NaviCmdList turns null into Error.
        /// </summary>
        private class NaviCmdFactory
        {
            #region コンストラクタ
            public NaviCmdFactory()
            {
            }
            #endregion

            #region 静的メソッド
            /// <summary>
            /// Reads the operation code from the string and builds the matching subclass, passing
            /// it both the code and the string. Returns null when no code can be read, when the
            /// type has no case, or when the constructor throws.
            /// </summary>
            public static NaviCmd CreateNaviCmd( string naviCmd_string )
            {
                NaviCmd naviCmd = null;

                OperationCode opeCode = NaviCmd.GetOpeCode( naviCmd_string );
                if( opeCode == null )
                {
                    return null;
                }

                // Any exception from a constructor is swallowed here, and the method then returns
                // the null it started with.
                try
                {
                    switch( opeCode.NaviCmdType )
                    {
                        case NaviCmdType.Break:
                            naviCmd = new NaviCmd_Break( opeCode,naviCmd_string );
                            break;
                        case NaviCmdType.Nop:
                            naviCmd = new NaviCmd_Nop( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.GoTo:
                            naviCmd = new NaviCmd_GoTo( opeCode,naviCmd_string );
                            break;					

                        case NaviCmdType.PlayPL:
                            naviCmd = new NaviCmd_PlayPL( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.PlayPLatPI:
                            naviCmd = new NaviCmd_PlayPLatPI( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.PlayPLatMK:
                            naviCmd = new NaviCmd_PlayPLatMK( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.LinkPI:
                            naviCmd = new NaviCmd_LinkPI( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.LinkMK:
                            naviCmd = new NaviCmd_LinkMK( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.TerminatePL:
                            naviCmd = new NaviCmd_TerminatePL( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.JumpTitle:
                            naviCmd = new NaviCmd_JumpTitle( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.JumpObject:
                            naviCmd = new NaviCmd_JumpObject( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.CallTitle:
                            naviCmd = new NaviCmd_CallTitle( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.CallObject:
                            naviCmd = new NaviCmd_CallObject( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Resume:
                            naviCmd = new NaviCmd_Resume( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.BC:
                            naviCmd = new NaviCmd_BC( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.EQ:
                            naviCmd = new NaviCmd_EQ( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.NE:
                            naviCmd = new NaviCmd_NE( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.GE:
                            naviCmd = new NaviCmd_GE( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.GT:
                            naviCmd = new NaviCmd_GT( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.LE:
                            naviCmd = new NaviCmd_LE( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.LT:
                            naviCmd = new NaviCmd_LT( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Move:
                            naviCmd = new NaviCmd_Move( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Swap:
                            naviCmd = new NaviCmd_Swap( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Add:
                            naviCmd = new NaviCmd_Add( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Sub:
                            naviCmd = new NaviCmd_Sub( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Mul:
                            naviCmd = new NaviCmd_Mul( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Div:
                            naviCmd = new NaviCmd_Div( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Mod:
                            naviCmd = new NaviCmd_Mod( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Rnd:
                            naviCmd = new NaviCmd_Rnd( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.And:
                            naviCmd = new NaviCmd_And( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Or:
                            naviCmd = new NaviCmd_Or( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.Xor:
                            naviCmd = new NaviCmd_Xor( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.BitSet:
                            naviCmd = new NaviCmd_BitSet( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.BitClear:
                            naviCmd = new NaviCmd_BitClear( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.ShiftLeft:
                            naviCmd = new NaviCmd_ShiftLeft( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.ShiftRight:
                            naviCmd = new NaviCmd_ShiftRight( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.SetStream:
                            naviCmd = new NaviCmd_SetStream( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.SetNVTimer:
                            naviCmd = new NaviCmd_SetNVTimer( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.SetButtonPage:
                            naviCmd = new NaviCmd_SetButtonPage( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.EnableButton:
                            naviCmd = new NaviCmd_EnableButton( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.DisableButton:
                            naviCmd = new NaviCmd_DisableButton( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.SetSecondaryStream:
                            naviCmd = new NaviCmd_SetSecondaryStream( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.PopupMenuOff:
                            naviCmd = new NaviCmd_PopupMenuOff( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.StillOn:
                            naviCmd = new NaviCmd_StillOn( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.StillOff:
                            naviCmd = new NaviCmd_StillOff( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.SetMessageBD:
                            naviCmd = new NaviCmd_SetMessageBD( opeCode,naviCmd_string );
                            break;

                        case NaviCmdType.SetStatusBD:
                            naviCmd = new NaviCmd_SetStatusBD( opeCode,naviCmd_string );
                            break;
                    }
                }
                catch( Exception )
                {
                }

                return naviCmd;
            }


            /// <summary>
            /// Builds a command from its type and operands. Nop, Break, TerminatePL, Resume,
            /// PopupMenuOff, StillOn and StillOff ignore both operands. The GoTo, playlist-link,
            /// jump, call, button-enable and message or status forms use only operand1. The rest
            /// use both. Returns null for an unhandled type or when the constructor throws.
            /// </summary>
            public static NaviCmd CreateNaviCmd( NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2 )
            {
                NaviCmd naviCmd = null;

                try
                {
                    switch( naviCmdType )
                    {
                        case NaviCmdType.Nop:
                            naviCmd = new NaviCmd_Nop();
                            break;
                        case NaviCmdType.Break:
                            naviCmd = new NaviCmd_Break();
                            break;

                        case NaviCmdType.GoTo:
                            // GoTo takes only its target operand. Every retargeting method in
                            // NaviCmdList calls this with operand2 null.
                            naviCmd = new NaviCmd_GoTo( operand1 );
                            break;			

                        case NaviCmdType.PlayPL:
                            naviCmd = new NaviCmd_PlayPL( operand1 );
                            break;		

                        case NaviCmdType.PlayPLatPI:
                            naviCmd = new NaviCmd_PlayPLatPI( operand1, operand2 );
                            break;		

                        case NaviCmdType.PlayPLatMK:
                            naviCmd = new NaviCmd_PlayPLatMK( operand1, operand2 );
                            break;		

                        case NaviCmdType.LinkPI:
                            naviCmd = new NaviCmd_LinkPI( operand1 );
                            break;		

                        case NaviCmdType.LinkMK:
                            naviCmd = new NaviCmd_LinkMK( operand1 );
                            break;		

                        case NaviCmdType.TerminatePL:
                            naviCmd = new NaviCmd_TerminatePL();
                            break;		

                        case NaviCmdType.JumpTitle:
                            naviCmd = new NaviCmd_JumpTitle( operand1 );
                            break;	

                        case NaviCmdType.JumpObject:
                            naviCmd = new NaviCmd_JumpObject( operand1 );
                            break;		

                        case NaviCmdType.CallTitle:
                            naviCmd = new NaviCmd_CallTitle( operand1 );
                            break;		

                        case NaviCmdType.CallObject:
                            naviCmd = new NaviCmd_CallObject( operand1 );
                            break;		

                        case NaviCmdType.Resume:
                            naviCmd = new NaviCmd_Resume();
                            break;		

                        case NaviCmdType.BC:
                            naviCmd = new NaviCmd_BC( operand1, operand2 );
                            break;		

                        case NaviCmdType.EQ:
                            naviCmd = new NaviCmd_EQ( operand1, operand2 );
                            break;		

                        case NaviCmdType.NE:
                            naviCmd = new NaviCmd_NE( operand1, operand2 );
                            break;		

                        case NaviCmdType.GE:
                            naviCmd = new NaviCmd_GE( operand1, operand2 );
                            break;		

                        case NaviCmdType.GT:
                            naviCmd = new NaviCmd_GT( operand1, operand2 );
                            break;		

                        case NaviCmdType.LE:
                            naviCmd = new NaviCmd_LE( operand1, operand2 );
                            break;		

                        case NaviCmdType.LT:
                            naviCmd = new NaviCmd_LT( operand1, operand2 );
                            break;		

                        case NaviCmdType.Move:
                            naviCmd = new NaviCmd_Move( operand1, operand2 );
                            break;		

                        case NaviCmdType.Swap:
                            naviCmd = new NaviCmd_Swap( operand1, operand2 );
                            break;		

                        case NaviCmdType.Add:
                            naviCmd = new NaviCmd_Add( operand1, operand2 );
                            break;		

                        case NaviCmdType.Sub:
                            naviCmd = new NaviCmd_Sub( operand1, operand2 );
                            break;		

                        case NaviCmdType.Mul:
                            naviCmd = new NaviCmd_Mul( operand1, operand2 );
                            break;		

                        case NaviCmdType.Div:
                            naviCmd = new NaviCmd_Div( operand1, operand2 );
                            break;		

                        case NaviCmdType.Mod:
                            naviCmd = new NaviCmd_Mod( operand1, operand2 );
                            break;		

                        case NaviCmdType.Rnd:
                            naviCmd = new NaviCmd_Rnd( operand1, operand2 );
                            break;		

                        case NaviCmdType.And:
                            naviCmd = new NaviCmd_And( operand1, operand2 );
                            break;		

                        case NaviCmdType.Or:
                            naviCmd = new NaviCmd_Or( operand1, operand2 );
                            break;		

                        case NaviCmdType.Xor:
                            naviCmd = new NaviCmd_Xor( operand1, operand2 );
                            break;		

                        case NaviCmdType.BitSet:
                            naviCmd = new NaviCmd_BitSet( operand1, operand2 );
                            break;		

                        case NaviCmdType.BitClear:
                            naviCmd = new NaviCmd_BitClear( operand1, operand2 );
                            break;		

                        case NaviCmdType.ShiftLeft:
                            naviCmd = new NaviCmd_ShiftLeft( operand1, operand2 );
                            break;		

                        case NaviCmdType.ShiftRight:
                            naviCmd = new NaviCmd_ShiftRight( operand1, operand2 );
                            break;		

                        case NaviCmdType.SetStream:
                            naviCmd = new NaviCmd_SetStream( operand1, operand2 );
                            break;		

                        case NaviCmdType.SetNVTimer:
                            naviCmd = new NaviCmd_SetNVTimer( operand1, operand2 );
                            break;		

                        case NaviCmdType.SetButtonPage:
                            naviCmd = new NaviCmd_SetButtonPage( operand1, operand2 );
                            break;		

                        case NaviCmdType.EnableButton:
                            naviCmd = new NaviCmd_EnableButton( operand1 );
                            break;		

                        case NaviCmdType.DisableButton:
                            naviCmd = new NaviCmd_DisableButton( operand1 );
                            break;		

                        case NaviCmdType.SetSecondaryStream:
                            naviCmd = new NaviCmd_SetSecondaryStream( operand1, operand2 );
                            break;		

                        case NaviCmdType.PopupMenuOff:
                            naviCmd = new NaviCmd_PopupMenuOff();
                            break;		

                        case NaviCmdType.StillOn:
                            naviCmd = new NaviCmd_StillOn();
                            break;		

                        case NaviCmdType.StillOff:
                            naviCmd = new NaviCmd_StillOff();
                            break;		

                        case NaviCmdType.SetMessageBD:
                            naviCmd = new NaviCmd_SetMessageBD( operand1 );
                            break;		

                        case NaviCmdType.SetStatusBD:
                            naviCmd = new NaviCmd_SetStatusBD( operand1 );
                            break;		
                    }
                }
                catch( Exception )
                {
                }


                return naviCmd;
            }
            #endregion
        }
        #endregion Creator
    }
}
