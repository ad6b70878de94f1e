/*
 * Inserts into a movie object's navigation command list a short run of commands that picks a
 * playlist at play time. Each public method uses the SKB ID to choose PSR 96 or 97, a one-byte
 * mask and a shift. It then emits move, and, an optional shift right, add, and a final play
 * command, all working on GPR 4091, through private helpers that build the operands and call
 * InsertNaviCmd. The three public methods differ only in the final command: PlayPL, PlayPLatPI
 * with a play-item operand, or PlayPLatMK with a mark operand. SK_PlayPL_Cmd_Num reports whether
 * the last call emitted five commands or four; it emits four when no shift is needed.
 */
using QuareTor.Objects.BD;
using QuareTor.Common.Error;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// SK PlayPL Command Class
	/// </summary>
	public class SKPlayPLMng
	{
        // SKBのIDの値
        private const int SKB_ID_1 = 1;
        /// <summary>
        /// The accepted SKB IDs run from 1 to 6. Any other value makes the public methods return
        /// Error before anything is inserted.
        /// </summary>
        private const int SKB_ID_2 = 2;
        private const int SKB_ID_3 = 3;
        private const int SKB_ID_4 = 4;
        private const int SKB_ID_5 = 5;
        private const int SKB_ID_6 = 6;

        /// <summary>
        /// SKB IDs 1 to 4 read PSR 96, and SKB IDs 5 and 6 read PSR 97.
        /// </summary>
        private const int PSR_ID_96 = 96;
        private const int PSR_ID_97 = 97;

        /// <summary>
        /// Each mask keeps one byte of PSR 96, from the highest byte for SKB 1 down to the lowest
        /// byte for SKB 4.
        /// </summary>
        private const uint MASKNUM_SKB_ID_1 = 0xFF000000;
        private const uint MASKNUM_SKB_ID_2 = 0x00FF0000;
        private const uint MASKNUM_SKB_ID_3 = 0x0000FF00;
        private const uint MASKNUM_SKB_ID_4 = 0x000000FF;

        /// <summary>
        /// Only the top two bytes of PSR 97 are used: the highest for SKB 5 and the next for SKB 6.
        /// </summary>
        private const uint MASKNUM_SKB_ID_5 = 0xFF000000;
        private const uint MASKNUM_SKB_ID_6 = 0x00FF0000;

        /// <summary>
        /// Each shift equals the bit position of the lowest bit in its mask, so after the shift the
        /// kept byte is a value from 0 to 255. For example, mask 0x0000FF00 with shift 8 turns
        /// 0x12345678 into 0x56, which is 86.
        /// </summary>
        private const uint SHIFTNUM_SKB_ID_1 = 24;
        private const uint SHIFTNUM_SKB_ID_2 = 16;
        private const uint SHIFTNUM_SKB_ID_3 = 8;
        /// <summary>
        /// A zero shift makes the public methods leave out the shift command and report four
        /// commands instead of five.
        /// </summary>
        private const uint SHIFTNUM_SKB_ID_4 = 0;

        /// <summary>
        /// The same shifts as SKB 1 and 2, applied to PSR 97.
        /// </summary>
        private const uint SHIFTNUM_SKB_ID_5 = 24;
        private const uint SHIFTNUM_SKB_ID_6 = 16;

        /// <summary>
        /// NaviCmdList
        /// </summary>
        private NaviCmdList m_naviCmdList = null;

        /// <summary>
        /// SK PlayPL¤Î¥³¥Þ¥ó¥É¿ô(2 : GPR4091¤Î½é´ü²½, 2 : GPR4091¤Ë¤änvb¤ò¤½¤Î¤Þ¤Þ¥¹¥È¥¢, 1:SK PlayPL) - "GPR4091¤Î½é´ü²½"¤Ï¼«Æ°Åªµ¤¤¬¤·¤¿¤Î¤Ç¡¢2¤«¤é1¤ËÊÑ¹¹
        /// </summary>
        private int m_cmdNum = 5;

        /// <summary>
        /// Every insert goes into this list. Whether it belongs to a movie object is checked only
        /// when a command run is requested, not here.
        /// </summary>
        public SKPlayPLMng( NaviCmdList naviCmdList )
        {
            m_naviCmdList = naviCmdList;
        }

        /// <summary>
        /// Either five or four. Each public call that passes the movie-object check sets it to 5,
        /// and lowers it to 4 when the chosen SKB ID needs no shift. A refused non-movie list
        /// leaves the previous value, and an invalid SKB ID leaves 5.
        /// </summary>
        public int SK_PlayPL_Cmd_Num
        {
            get{ return m_cmdNum; }
        }

        #region SK PlayPL
        /// <summary>
        /// SK PlayPL¤ò½ñ¤­¹þ¤à(PL¤Î»²¾ÈÍÑ)
        /// GPR4091¤ò»ÈÍÑ¤¹¤ë
        /// </summary>
        /// <param name="skbID">SKB ID</param>
        /// <param name="startPlayListID">PlayPL¤Î³«»ÏPLID</param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
        public AuthAppResult AddSK_PlayPL( uint skbID, uint startPlayListID, int insertPos )
        {
            // A button's command list is refused with Error before any field changes and before
            // any insert.
            if( m_naviCmdList.MovieOrButton != MovieOrButton.MovieObject )
            {
                return new AuthAppResult( AuthAppResultCode.Error ); 
            }

            /// SK PlayPLÆÃÍ­¤Î¥³¥Þ¥ó¥É¿ô(2 : GPR4091¤Î½é´ü²½, 2 : GPR4091¤Ë¤änvb¤ò¤½¤Î¤Þ¤Þ¥¹¥È¥¢, 1:SK PlayPL)
            m_cmdNum = 5;

            int psrID = 0;
            uint maskNum = 0;
            uint shiftNum = 0;

            // Maps the SKB ID to a register, a mask and a shift. For example, skbID 2 gives PSR
            // 96, mask 0x00FF0000 and shift 16.
            switch( skbID ){
                case SKB_ID_1:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_1;
                    shiftNum = SHIFTNUM_SKB_ID_1;
                    break;
                case SKB_ID_2:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_2;
                    shiftNum = SHIFTNUM_SKB_ID_2;                    
                    break;
                case SKB_ID_3:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_3;
                    shiftNum = SHIFTNUM_SKB_ID_3;                    
                    break;
                case SKB_ID_4:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_4;
                    shiftNum = SHIFTNUM_SKB_ID_4;                    
                    break;
                case SKB_ID_5:
                    psrID = PSR_ID_97;
                    maskNum = MASKNUM_SKB_ID_5;
                    shiftNum = SHIFTNUM_SKB_ID_5;                    
                    break;
                case SKB_ID_6:
                    psrID = PSR_ID_97;
                    maskNum = MASKNUM_SKB_ID_6;
                    shiftNum = SHIFTNUM_SKB_ID_6;                    
                    break;

                default:
                    return new AuthAppResult( AuthAppResultCode.Error ); 
            }

            // A placeholder result; every path below replaces it with a helper's result before
            // returning.
            AuthAppResult ar = new AuthAppResult(AuthAppResultCode.Error);

            // insertPos¤¬-1¤Î¾ì¹ç
            if( insertPos == -1 )
            {
                // move(GPR4091, PSR96)
                ar = AddMoveCmd( 4091, (uint)psrID, insertPos );
                // Each step returns a helper's failure at once. Nothing here removes commands that
                // earlier steps already inserted. On this -1 path the same position goes to every
                // insert, so placement is left to how InsertNaviCmd treats -1.
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }

                // and(GPR4091, maskNum)
                ar = AddAndCmd( 4091, maskNum, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }

                // shiftNum¤¬ 0 ¤«¤É¤¦¤«¤Ë¤è¤Ã¤Æ¥³¥Þ¥ó¥É¿ô¤¬ÊÑ¤ï¤ë
                if( shiftNum == 0 ){
                    // SKB_ID_n¤Û¤òÈ´¤¯
                    m_cmdNum = 4;
                }else{

                    // shiftRight(GPR4091, shiftNum)
                    ar = AddShiftRightCmd( 4091, shiftNum, insertPos );
                    if( ar.IsResultSuccess == false )
                    {
                        return ar;
                    }
                }

                // add(GPR4091, startPlayListID)
                ar = AddAddCmd( 4091, startPlayListID, insertPos );
                // At play time, GPR 4091 now holds the extracted byte plus startPlayListID. For
                // example, with PSR 96 = 0x12345678 and skbID 2, and gives 0x00340000, the shift
                // right by 16 gives 0x34 (52), and a startPlayListID of 100 gives playlist 152.
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }

                // PlayPL(GPR4091)
                ar = AddPlayPLCmd( 4091, insertPos );
            }

            // insertPos¤¬-1°Ê³°¤Î¾ì¹ç
            else
            {
                // move(GPR4091, PSR96)
                ar = AddMoveCmd( 4091, (uint)psrID, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
                // Explicit positions advance by one after each successful insert, so the run lands
                // contiguously and in order. For example, insertPos 3 with skbID 2 puts move at 3,
                // and at 4, shift right at 5, add at 6 and PlayPL at 7.
                insertPos++;

                // and(GPR4091, maskNum)
                ar = AddAndCmd( 4091, maskNum, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
                // For SKB 4 no shift is inserted and no increment happens here, so add directly
                // follows and.
                insertPos++;

                // shiftNum¤¬ 0 ¤«¤É¤¦¤«¤Ë¤è¤Ã¤Æ¥³¥Þ¥ó¥É¿ô¤¬ÊÑ¤ï¤ë
                if( shiftNum == 0 ){
                    // SKB_ID_n¤Û¤òÈ´¤¯
                    m_cmdNum = 4;
                }else{

                    // shiftRight(GPR4091, shiftNum)
                    ar = AddShiftRightCmd( 4091, shiftNum, insertPos );
                    if( ar.IsResultSuccess == false )
                    {
                        return ar;
                    }
                    // Only the shift branch advances the position here, matching the single
                    // command it inserted.
                    insertPos++;
                }

                // add(GPR4091, startPlayListID)
                ar = AddAddCmd( 4091, startPlayListID, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
                // add is now in place; the final PlayPL goes at the very next position.
                insertPos++;

                // PlayPL(GPR4091)
                ar = AddPlayPLCmd( 4091, insertPos );
            }

            
            // Returns the PlayPL insert result. On the -1 path it is returned without a separate
            // check, which has the same effect as checking it.
            return ar;
        }


        /// <summary>
        /// SK PlayPLatPI¤ò½ñ¤­¹þ¤à(PL¤Î»²¾ÈÍÑ)
        /// GPR4091¤ò»ÈÍÑ¤¹¤ë
        /// </summary>
        /// <param name="skbID">SKB ID</param>
        /// <param name="startPlayListID">PlayPL¤Î³«»ÏPLID</param>
		/// <param name="operand_playItem">PlayItemÆâ¤Î¤É¤³¤«¤ÎPlayItemID</param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
		public AuthAppResult AddSK_PlayPLatPI( uint skbID, uint startPlayListID, NaviCmdOperand operand_playItem, int insertPos )
        {
            // The same guard, register choice and command run as AddSK_PlayPL; only the last
            // command differs.
            if( m_naviCmdList.MovieOrButton != MovieOrButton.MovieObject )
            {
                return new AuthAppResult( AuthAppResultCode.Error ); 
            }

            /// SK PlayPLÆÃÍ­¤Î¥³¥Þ¥ó¥É¿ô(2 : GPR4091¤Î½é´ü²½, 2 : GPR4091¤Ë¤änvb¤ò¤½¤Î¤Þ¤Þ¥¹¥È¥¢, 1:SK PlayPL)
            m_cmdNum = 5;

            int psrID = 0;
            uint maskNum = 0;
            uint shiftNum = 0;

            switch( skbID ){
                case SKB_ID_1:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_1;
                    shiftNum = SHIFTNUM_SKB_ID_1;
                    break;
                case SKB_ID_2:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_2;
                    shiftNum = SHIFTNUM_SKB_ID_2;                    
                    break;
                case SKB_ID_3:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_3;
                    shiftNum = SHIFTNUM_SKB_ID_3;                    
                    break;
                case SKB_ID_4:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_4;
                    shiftNum = SHIFTNUM_SKB_ID_4;                    
                    break;
                case SKB_ID_5:
                    psrID = PSR_ID_97;
                    maskNum = MASKNUM_SKB_ID_5;
                    shiftNum = SHIFTNUM_SKB_ID_5;                    
                    break;
                case SKB_ID_6:
                    psrID = PSR_ID_97;
                    maskNum = MASKNUM_SKB_ID_6;
                    shiftNum = SHIFTNUM_SKB_ID_6;                    
                    break;

                default:
                    return new AuthAppResult( AuthAppResultCode.Error ); 
            }

            AuthAppResult ar = new AuthAppResult(AuthAppResultCode.Error);

            // insertPos¤¬-1¤Î¾ì¹ç
            if( insertPos == -1 )
            {
                // move(GPR4091, PSR96)
                ar = AddMoveCmd( 4091, (uint)psrID, insertPos );
                // Failures return at once, as in AddSK_PlayPL, and commands already inserted stay
                // where they are.
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }

                // and(GPR4091, maskNum)
                ar = AddAndCmd( 4091, maskNum, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }

                // shiftNum¤¬ 0 ¤«¤É¤¦¤«¤Ë¤è¤Ã¤Æ¥³¥Þ¥ó¥É¿ô¤¬ÊÑ¤ï¤ë
                if( shiftNum == 0 ){
                    // SKB_ID_n¤Û¤òÈ´¤¯
                    m_cmdNum = 4;
                }else{

                    // shiftRight(GPR4091, shiftNum)
                    ar = AddShiftRightCmd( 4091, shiftNum, insertPos );
                    if( ar.IsResultSuccess == false )
                    {
                        return ar;
                    }
                }

                // add(GPR4091, startPlayListID)
                ar = AddAddCmd( 4091, startPlayListID, insertPos );
                // The add step turns the extracted byte into a playlist number counted from
                // startPlayListID; PlayPLatPI then plays that playlist.
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }

                // PlayPLatPI(GPR4091, operand_playItem)
                ar = AddPlayPLatPICmd( 4091, operand_playItem, insertPos );
                // Unlike AddSK_PlayPL, the final insert is checked here, but a failure is returned
                // either way.
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
            }

            // insertPos¤¬-1°Ê³°¤Î¾ì¹ç
            else
            {
                // move(GPR4091, PSR96)
                ar = AddMoveCmd( 4091, (uint)psrID, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
                // Positions advance exactly as in AddSK_PlayPL. The PlayPLatPI command ends up at
                // insertPos + 4 with a shift, or at insertPos + 3 without one.
                insertPos++;

                // and(GPR4091, maskNum)
                ar = AddAndCmd( 4091, maskNum, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
                insertPos++;

                // shiftNum¤¬ 0 ¤«¤É¤¦¤«¤Ë¤è¤Ã¤Æ¥³¥Þ¥ó¥É¿ô¤¬ÊÑ¤ï¤ë
                if( shiftNum == 0 ){
                    // SKB_ID_n¤Û¤òÈ´¤¯
                    m_cmdNum = 4;
                }else{

                    // shiftRight(GPR4091, shiftNum)
                    ar = AddShiftRightCmd( 4091, shiftNum, insertPos );
                    if( ar.IsResultSuccess == false )
                    {
                        return ar;
                    }
                    insertPos++;
                }

                // add(GPR4091, startPlayListID)
                ar = AddAddCmd( 4091, startPlayListID, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
                // operand_playItem is handed to InsertNaviCmd unchanged, as the second operand
                // beside GPR 4091.
                insertPos++;

                // PlayPLatPI(GPR4091, operand_playItem)
                ar = AddPlayPLatPICmd( 4091, operand_playItem, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
            }

            
            return ar;
        }

        /// <summary>
        /// SK PlayPLatMK¤ò½ñ¤­¹þ¤à(PL¤Î»²¾ÈÍÑ)
        /// GPR4091¤ò»ÈÍÑ¤¹¤ë
        /// </summary>
        /// <param name="skbID">SKB ID</param>
        /// <param name="startPlayListID">PlayPL¤Î³«»ÏPLID</param>
		/// <param name="operand_plMark">PlayItemÆâ¤Î¤É¤³¤«¤ÎPlayItemID¤Î¥Þ¡¼¥¯ID</param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
		public AuthAppResult AddSK_PlayPLatMK( uint skbID, uint startPlayListID, NaviCmdOperand operand_plMark, int insertPos )
        {
            // Identical to AddSK_PlayPLatPI except that the final command is PlayPLatMK with
            // operand_plMark.
            if( m_naviCmdList.MovieOrButton != MovieOrButton.MovieObject )
            {
                return new AuthAppResult( AuthAppResultCode.Error ); 
            }

            /// SK PlayPLÆÃÍ­¤Î¥³¥Þ¥ó¥É¿ô(2 : GPR4091¤Î½é´ü²½, 2 : GPR4091¤Ë¤änvb¤ò¤½¤Î¤Þ¤Þ¥¹¥È¥¢, 1:SK PlayPL)
            m_cmdNum = 5;

            int psrID = 0;
            uint maskNum = 0;
            uint shiftNum = 0;

            switch( skbID ){
                case SKB_ID_1:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_1;
                    shiftNum = SHIFTNUM_SKB_ID_1;
                    break;
                case SKB_ID_2:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_2;
                    shiftNum = SHIFTNUM_SKB_ID_2;                    
                    break;
                case SKB_ID_3:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_3;
                    shiftNum = SHIFTNUM_SKB_ID_3;                    
                    break;
                case SKB_ID_4:
                    psrID = PSR_ID_96;
                    maskNum = MASKNUM_SKB_ID_4;
                    shiftNum = SHIFTNUM_SKB_ID_4;                    
                    break;
                case SKB_ID_5:
                    psrID = PSR_ID_97;
                    maskNum = MASKNUM_SKB_ID_5;
                    shiftNum = SHIFTNUM_SKB_ID_5;                    
                    break;
                case SKB_ID_6:
                    psrID = PSR_ID_97;
                    maskNum = MASKNUM_SKB_ID_6;
                    shiftNum = SHIFTNUM_SKB_ID_6;                    
                    break;

                default:
                    return new AuthAppResult( AuthAppResultCode.Error ); 
            }

            AuthAppResult ar = new AuthAppResult(AuthAppResultCode.Error);

            // insertPos¤¬-1¤Î¾ì¹ç
            if( insertPos == -1 )
            {
                // move(GPR4091, PSR96)
                ar = AddMoveCmd( 4091, (uint)psrID, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }

                // and(GPR4091, maskNum)
                ar = AddAndCmd( 4091, maskNum, insertPos );
                // The and step leaves only the selected byte of the copied PSR value in GPR 4091.
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }

                // shiftNum¤¬ 0 ¤«¤É¤¦¤«¤Ë¤è¤Ã¤Æ¥³¥Þ¥ó¥É¿ô¤¬ÊÑ¤ï¤ë
                if( shiftNum == 0 ){
                    // SKB_ID_n¤Û¤òÈ´¤¯
                    m_cmdNum = 4;
                }else{

                    // shiftRight(GPR4091, shiftNum)
                    ar = AddShiftRightCmd( 4091, shiftNum, insertPos );
                    if( ar.IsResultSuccess == false )
                    {
                        return ar;
                    }
                }

                // add(GPR4091, startPlayListID)
                ar = AddAddCmd( 4091, startPlayListID, insertPos );
                // After add, GPR 4091 holds startPlayListID plus the selected byte, the playlist
                // that PlayPLatMK will use.
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }

                // PlayPLatMK(GPR4091, operand_playItem)
                ar = AddPlayPLatMKCmd( 4091, operand_plMark, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
            }

            // insertPos¤¬-1°Ê³°¤Î¾ì¹ç
            else
            {
                // move(GPR4091, PSR96)
                ar = AddMoveCmd( 4091, (uint)psrID, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
                // Placement from insertPos is contiguous, as in the other two methods. With a
                // shift the mark command sits at insertPos + 4, and without one at insertPos + 3.
                insertPos++;

                // and(GPR4091, maskNum)
                ar = AddAndCmd( 4091, maskNum, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
                insertPos++;

                // shiftNum¤¬ 0 ¤«¤É¤¦¤«¤Ë¤è¤Ã¤Æ¥³¥Þ¥ó¥É¿ô¤¬ÊÑ¤ï¤ë
                if( shiftNum == 0 ){
                    // SKB_ID_n¤Û¤òÈ´¤¯
                    m_cmdNum = 4;
                }else{

                    // shiftRight(GPR4091, shiftNum)
                    ar = AddShiftRightCmd( 4091, shiftNum, insertPos );
                    if( ar.IsResultSuccess == false )
                    {
                        return ar;
                    }
                    // Advances past the shift command; there is no advance when the shift was
                    // skipped.
                    insertPos++;
                }

                // add(GPR4091, startPlayListID)
                ar = AddAddCmd( 4091, startPlayListID, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
                insertPos++;

                // PlayPLatMK(GPR4091, operand_playItem)
                ar = AddPlayPLatMKCmd( 4091, operand_plMark, insertPos );
                if( ar.IsResultSuccess == false )
                {
                    return ar;
                }
            }

            
            return ar;
        }

        /// <summary>
        /// move¤¬GPR1ÈÖ¤Þ¤Ç¤·¤«»ÈÍÑ¤Ç¤­¤Ê¤¤¤Î¤Ç¡¢
        /// move GPR4091, PSR96
        /// ¤Ç¤Ê¤«¤Î
        /// move GPR4098, PSR96 ¤ò¸Æ¤Ö¤¿¤á¤Î¥á¥½¥Ã¥É
        /// </summary>
        /// <param name="GprId"></param>
        /// <param name="PsrId"></param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
        private AuthAppResult AddMoveCmd( uint GprId, uint PsrId, int insertPos )
        {
            // The first operand is the general register GprId and the second the status register
            // PsrId. Callers pass 4091 first and 96 or 97 second.
            NaviCmdOperand value1 = new NaviCmdOperand( NaviCmdOperandType.GPR, GprId );
            NaviCmdOperand value2 = new NaviCmdOperand( NaviCmdOperandType.PSR, PsrId );

            // Inserts at insertPos as given. The public callers advance the position themselves,
            // so the helpers never change it.
            return m_naviCmdList.InsertNaviCmd( insertPos, NaviCmdType.Move, value1, value2 );
        }

        /// <summary>
        /// /// and¤¬GPR1ÈÖ¤Þ¤Ç¤·¤«»ÈÍÑ¤Ç¤­¤Ê¤¤¤Î¤Ç¡¢
        /// and GPR4091, 0x00010000
        /// ¤Ç¤Ê¤«¤Î
        /// and GPR4098, ¤Ç¤Ê¤«¤Î
        /// for input varidation
        /// </summary>
        /// <param name="GprId"></param>
        /// <param name="val"></param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
        private AuthAppResult AddAndCmd( uint GprId, uint val, int insertPos )
        {
            // The immediate operand is the mask, for example 0x000000FF for SKB 4, applied to GPR
            // 4091 in place.
            NaviCmdOperand value1 = new NaviCmdOperand( NaviCmdOperandType.GPR, GprId );
            NaviCmdOperand value2 = new NaviCmdOperand( NaviCmdOperandType.ImmediateValue, val );
            return m_naviCmdList.InsertNaviCmd( insertPos, NaviCmdType.And, value1, value2 );
        }

        /// <summary>
        /// 0x00000010ÈÖ»ú¤á¤Ë¤Ê¤Ã¤Æ¤ë -> 0x00000001(YDD¤ÏLSD¤«¤é¤Ç¤«¤·¤¿¤¬¡¢RAD¤ÏMSD¤«¤é¤Ç¤«¤¹)
        /// shr GPR4091, 4
        /// </summary>
        /// <param name="GprId"></param>
        /// <param name="val"></param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
        private AuthAppResult AddShiftRightCmd( uint GprId, uint val, int insertPos )
        {
            // A zero shift would leave the value unchanged, so nothing is inserted and Success is
            // returned. The command count a caller reports must then be one lower.
            if( val == 0 )
            {
                return new AuthAppResult( AuthAppResultCode.Success );
            }

            NaviCmdOperand value1 = new NaviCmdOperand( NaviCmdOperandType.GPR, GprId );
            // The shift amount is an immediate: 24, 16 or 8 when called from the public methods.
            NaviCmdOperand value2 = new NaviCmdOperand( NaviCmdOperandType.ImmediateValue, val ); 
            return m_naviCmdList.InsertNaviCmd( insertPos, NaviCmdType.ShiftRight, value1, value2 );
        }

        /// <summary>
        /// ·ë²Ì¥á¥â¥ê¤Ë¥ê¥¹¥ÈÍ×ÁÇ¤ÎID¤ÎÃÍ¤òÂü¤ë
        /// </summary>
        /// <param name="GprId"></param>
        /// <param name="val"></param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
        private AuthAppResult AddAddCmd( uint GprId, uint val, int insertPos )
        {
            // The immediate is startPlayListID, added to the byte that the earlier steps left in
            // GPR 4091.
            NaviCmdOperand value1 = new NaviCmdOperand( NaviCmdOperandType.GPR, GprId );
            NaviCmdOperand value2 = new NaviCmdOperand( NaviCmdOperandType.ImmediateValue, val );
            return m_naviCmdList.InsertNaviCmd( insertPos, NaviCmdType.Add, value1, value2 );
        }

        /// <summary>
        /// ³«»ÏPLID¤òPSR¤ËÂü¤·¹þ¤ó¤ÀABS¤«¤ëµ¤
        /// </summary>
        /// <param name="GprId"></param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
        private AuthAppResult AddPlayPLCmd( uint GprId, int insertPos )
        {
            NaviCmdOperand value1 = new NaviCmdOperand( NaviCmdOperandType.GPR, GprId ); 
            // PlayPL takes only the register, so the second operand is passed as null.
            NaviCmdOperand value2 = null; 
            return m_naviCmdList.InsertNaviCmd( insertPos, NaviCmdType.PlayPL, value1, value2 );
        }

        /// <summary>
        /// ³«»ÏPLID¤òPSR¤ËÂü¤·¹þ¤ó¤ÀABS¤«¤ëµ¤
        /// </summary>
        /// <param name="GprId"></param>
		/// <param name="operand_playItem">PlayItemÆâ¤Î¤É¤³¤«¤ÎPlayItemID¤Î¥Þ¡¼¥¯ID</param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
        private AuthAppResult AddPlayPLatPICmd( uint GprId, NaviCmdOperand operand_playItem, int insertPos )
        {
            // GPR 4091 supplies the playlist number; the caller's play-item operand is passed
            // through unchanged as the second operand.
            NaviCmdOperand value1 = new NaviCmdOperand( NaviCmdOperandType.GPR, GprId ); 
            return m_naviCmdList.InsertNaviCmd( insertPos, NaviCmdType.PlayPLatPI, value1, operand_playItem );
        }

        /// <summary>
        /// ³«»ÏPLID¤òPSR¤ËÂü¤·¹þ¤ó¤ÀABS¤«¤ëµ¤
        /// </summary>
        /// <param name="GprId"></param>
		/// <param name="operand_plMark">PlayItemÆâ¤Î¤É¤³¤«¤ÎPlayItemID¤Î¥Þ¡¼¥¯ID¤Î¥Þ¡¼¥¯ID</param>
        /// <param name="insertPos"></param>
        /// <returns></returns>
        private AuthAppResult AddPlayPLatMKCmd( uint GprId, NaviCmdOperand operand_plMark, int insertPos )
        {
            // Same as AddPlayPLatPICmd, but with the mark operand as the second operand and the
            // command type PlayPLatMK.
            NaviCmdOperand value1 = new NaviCmdOperand( NaviCmdOperandType.GPR, GprId );
            return m_naviCmdList.InsertNaviCmd( insertPos, NaviCmdType.PlayPLatMK, value1, operand_plMark );
        }

        #endregion 
    }
}
