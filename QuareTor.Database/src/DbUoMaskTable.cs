using System;

namespace QuareTor.Database
{
    /// <summary>
    /// Class for the UO mask table.
    /// </summary>
    public class DbUoMaskTable : DbPLSubordinate
    {
        private bool chapterSearchMask;
        private bool timeSearchMask;
        private bool skipToNextPointMask;
        private bool skipBackToPreviousPointMask;
        private bool playMask;
        private bool stopMask;
        private bool pauseOnMask;
        private bool pauseOffMask;
        private bool stillOffMask;
        private bool forwardPlayMask;
        private bool backwardPlayMask;
        private bool resumeMask;
        private bool moveUpSelectedButtonMask;
        private bool moveDownSelectedButtonMask;
        private bool moveLeftSelectedButtonMask;
        private bool moveRightSelectedButtonMask;
        private bool selectButtonMask;
        private bool activateButtonMask;
        private bool selectAndActivateMask;
        private bool audioChangeMask;
        private bool pgTextStChangeMask;
        private bool angleChangeMask;
        private bool popupOnMask;
        private bool popupOffMask;
        private bool selectMenuLanguageMask;
        private bool m_pgTextStEnableDisableMask;
        private bool m_pgTextStStreamNumberChangeMask;
        private bool m_secondaryVideoEnableDisableMask;
        private bool m_secondaryVideoStreamNumberChangeMask;
        private bool m_secondaryAudioEnableDisableMask;
        private bool m_secondaryAudioStreamNumberChangeMask;
        private bool m_pipPgTextStStreamNumberChangeMask;

        /// <summary>
        /// Each Flg field records whether its matching setter has ever been called, whatever value
        /// was passed. Once a setter sets it to true, nothing shown in this class resets it to
        /// false.
        /// </summary>
        private bool m_pgTextStEnableDisableMaskFlg;
        private bool m_pgTextStStreamNumberChangeMaskFlg;
        private bool m_secondaryVideoEnableDisableMaskFlg;
        private bool m_secondaryVideoStreamNumberChangeMaskFlg;
        private bool m_secondaryAudioEnableDisableMaskFlg;
        private bool m_secondaryAudioStreamNumberChangeMaskFlg;
        private bool m_pipPgTextStStreamNumberChangeMaskFlg;

        private bool chapterSearchMaskFlg;
        private bool timeSearchMaskFlg;
        private bool skipToNextPointMaskFlg;
        private bool skipBackToPreviousPointMaskFlg;
        private bool playMaskFlg;
        private bool stopMaskFlg;
        private bool pauseOnMaskFlg;
        private bool pauseOffMaskFlg;
        private bool stillOffMaskFlg;
        private bool forwardPlayMaskFlg;
        private bool backwardPlayMaskFlg;
        private bool resumeMaskFlg;
        private bool moveUpSelectedButtonMaskFlg;
        private bool moveDownSelectedButtonMaskFlg;
        private bool moveLeftSelectedButtonMaskFlg;
        private bool moveRightSelectedButtonMaskFlg;
        private bool selectButtonMaskFlg;
        private bool activateButtonMaskFlg;
        private bool selectAndActivateMaskFlg;
        private bool audioChangeMaskFlg;
        private bool pgTextStChangeMaskFlg;
        private bool angleChangeMaskFlg;
        private bool popupOnMaskFlg;
        private bool popupOffMaskFlg;
        private bool selectMenuLanguageMaskFlg;

        /// <summary>
        /// This is the packed form of the table. It is kept in step with the boolean fields only by
        /// explicit calls: MakeUoMaskTableValue copies the booleans into the value, and
        /// AnalyseUoMaskTableValue copies the value back into the booleans.
        /// </summary>
        private UInt64 m_uoMaskTableValue ;
        /// <summary>
        /// This becomes true only through SetUoMaskTableValue, or the hex-string setter that calls
        /// it. MakeUoMaskTableValue overwrites the value without setting this flag.
        /// </summary>
        private bool m_uoMaskTableValueFlg ;

        /// <summary>
        /// enumeration for the UO mask table bits.
        /// </summary>
        private enum DB_UO_Type : UInt64
        {
            ALL_PERMITTED = 
                (0x0000000000000000),
            /// <summary>
            /// This is the OR of every operation bit except the ones named RESERVED. That means it
            /// leaves out bits 0x0200000000000000 and 0x0040000000000000, even though
            /// MakeUoMaskTableValue writes those bits for play and pause off.
            /// </summary>
            ALL_PROHIBITTED =
                (0x3DBFFDFF40000000),
            /// <summary>
            /// The bits are numbered from the top: the first entry is the most significant bit, and
            /// each later entry is the next lower bit. GetUoMaskTableValueHexString prints the same
            /// order, left to right.
            /// </summary>
            RESERVED_FOR_MENU_CALL_MASK =
                (0x8000000000000000),
            RESERVED_FOR_TITLE_SEARCH_MASK =
                (0x4000000000000000),
            CHAPTER_SEARCH_MASK =
                (0x2000000000000000),
            TIME_SEARCH_MASK =
                (0x1000000000000000),
            SKIP_TO_NEXT_POINT_MASK =
                (0x0800000000000000),
            SKIP_BACK_TO_PREVIOUS_POINT_MASK =
                (0x0400000000000000),
            RESERVED_FOR_PLAY_FIRSTPLAY_MASK =
                (0x0200000000000000),
            STOP_MASK =
                (0x0100000000000000),
            PAUSE_ON_MASK =
                (0x0080000000000000),
            RESERVED_FOR_PAUSE_OFF_MASK =
                (0x0040000000000000),
            STILL_OFF_MASK =
                (0x0020000000000000),
            FORWARD_PLAY_MASK =
                (0x0010000000000000),
            BACKWARD_PLAY_MASK =
                (0x0008000000000000),
            RESUME_MASK =
                (0x0004000000000000),
            MOVE_UP_SELECTTED_BUTTON_MASK =
                (0x0002000000000000),
            MOVE_DOWN_SELECTTED_BUTTON_MASK =
                (0x0001000000000000),
            MOVE_LEFT_SELECTTED_BUTTON_MASK =
                (0x0000800000000000),
            MOVE_RIGHT_SELECTTED_BUTTON_MASK =
                (0x0000400000000000),
            SELECT_BUTTON_MASK =
                (0x0000200000000000),
            ACTIVATE_BUTTON_MASK =
                (0x0000100000000000),
            SELECT_BUTTON_AND_ACTIVATE_MASK =
                (0x0000080000000000),
            PRIMARY_AUDIO_STREAM_NUMBER_CHANGE_MASK =
                (0x0000040000000000),
            /// <summary>
            /// No setter or getter maps to this bit. MakeUoMaskTableValue never sets it, and
            /// AnalyseUoMaskTableValue ignores it.
            /// </summary>
            RESERVED_FOR_FUTURE_USE =
                (0x0000020000000000),
            ANGLE_NUMBER_CHANGE_MASK =
                (0x0000010000000000),
            POPUP_ON_MASK =
                (0x0000008000000000),
            POPUP_OFF_MASK =
                (0x0000004000000000),
            PG_TEXTST_ENABLE_DISABLE_MASK =
                (0x0000002000000000),
            PG_TEXTST_STREAM_NUMBER_CHANGE_MASK =
                (0x0000001000000000),
            SECONDARY_VIDEO_ENABLE_DISABLE_MAMSK =
                (0x0000000800000000),
            SECONDARY_VIDEO_STREAM_NUMBER_CHANGE_MASK =
                (0x0000000400000000),
            SECONDARY_AUDIO_ENABLE_DISABLE_MAMSK =
                (0x0000000200000000),
            SECONDARY_AUDIO_STREAM_NUMBER_CHANGE_MASK =
                (0x0000000100000000),
            /// <summary>
            /// No per-operation flag maps to this bit, so it is dropped on a round trip through
            /// AnalyseUoMaskTableValue and MakeUoMaskTableValue.
            /// </summary>
            RESERVED_FOR_PIP_PG_TEXTST_ENABLE_DISABLE_MAMSK =
                (0x0000000080000000),
            /// <summary>
            /// This is the lowest bit in use. Bits below 0x0000000040000000 have no meaning here
            /// and are never set by MakeUoMaskTableValue.
            /// </summary>
            PIP_PG_TEXTST_STREAM_NUMBER_CHANGE_MASK =
                (0x0000000040000000)
        }

        /// <summary>
        /// Creates the table with every operation permitted: the packed value starts at zero and
        /// every per-operation flag starts false, so both views agree until a setter or the hex
        /// parser changes one of them.
        /// </summary>
        public DbUoMaskTable()
            : base((byte)DbDataObjectType.UO_MASK_TABLE)
        {
            // ALL_PERMITTED is zero, so this matches the default value of the field. The value
            // flag stays false, so IsUoMaskTableValueFlag reports that no value has been supplied
            // from outside yet.
            m_uoMaskTableValue = (ulong)DB_UO_Type.ALL_PERMITTED;
        }

        /// <summary>
        /// Get the chapter search mask flag.
        /// </summary>
        /// <returns>
        /// The chapter search mask flag.
        /// </returns>
        public bool GetChapterSearchMask()
        {
            return (this.chapterSearchMask);
        }
        /// <summary>
        /// Set the chapter search mask flag.
        /// </summary>
        /// <param name="chapterSearchMask">
        /// The chapter search mask flag.
        /// </param>
        public void SetChapterSearchMask(bool chapterSearchMask)
        {
            this.chapterSearchMask = chapterSearchMask;
            // This marks the field as explicitly given, even when the value is false. Callers use
            // the Is...Flg method to tell "set to false" apart from "never set".
            this.chapterSearchMaskFlg = true;
        }

        /// <summary>
        /// This returns true once SetChapterSearchMask has run, including the calls made by
        /// AnalyseUoMaskTableValue.
        /// </summary>
        public bool IsChapterSearchMaskFlg()
        {
            return (this.chapterSearchMaskFlg);
        }

        /// <summary>
        /// Get the time search mask flag.
        /// </summary>
        /// <returns>
        /// The time search mask flag.
        /// </returns>
        public bool GetTimeSearchMask()
        {
            return (this.timeSearchMask);
        }
        /// <summary>
        /// Set the time search mask flag.
        /// </summary>
        /// <param name="timeSearchMask">
        /// The time search mask flag.
        /// </param>
        public void SetTimeSearchMask(bool timeSearchMask)
        {
            this.timeSearchMask = timeSearchMask;
            this.timeSearchMaskFlg = true;
        }

        public bool IsTimeSearchMaskFlg()
        {
            return (this.timeSearchMaskFlg);
        }

        /// <summary>
        /// Get the skip to next point mask flag.
        /// </summary>
        /// <returns>
        /// The skip to next point mask flag.
        /// </returns>
        public bool GetSkipToNextPointMask()
        {
            return (this.skipToNextPointMask);
        }
        /// <summary>
        /// Set the skip to next point mask flag.
        /// </summary>
        /// <param name="skipToNextPointMask">
        /// The skip to next point mask flag.
        /// </param>
        public void SetSkipToNextPointMask(bool skipToNextPointMask)
        {
            this.skipToNextPointMask = skipToNextPointMask;
            this.skipToNextPointMaskFlg = true;
        }

        public bool IsSkipToNextPointMaskFlg()
        {
            return (this.skipToNextPointMaskFlg);
        }

        /// <summary>
        /// Get the skip back to previous point mask flag.
        /// </summary>
        /// <returns>
        /// The skip back to previous point mask flag.
        /// </returns>
        public bool GetSkipBackToPreviousPointMask()
        {
            return (this.skipBackToPreviousPointMask);
        }
        /// <summary>
        /// Set the skip back to previous point mask flag.
        /// </summary>
        /// <param name="skipBackToPreviousPointMask">
        /// The skip back to previous point mask flag.
        /// </param>
        public void SetSkipBackToPreviousPointMask(bool skipBackToPreviousPointMask)
        {
            this.skipBackToPreviousPointMask = skipBackToPreviousPointMask;
            this.skipBackToPreviousPointMaskFlg = true;
        }

        public bool IsSkipBackToPreviousPointMaskFlg()
        {
            return (this.skipBackToPreviousPointMaskFlg);
        }

        /// <summary>
        /// Get the play mask flag.
        /// </summary>
        /// <returns>
        /// The play mask flag.
        /// </returns>
        public bool GetPlayMask()
        {
            return (this.playMask);
        }
        /// <summary>
        /// Set the play mask flag.
        /// </summary>
        /// <param name="playMask">
        /// The play mask flag.
        /// </param>
        public void SetPlayMask(bool playMask)
        {
            this.playMask = playMask;
            this.playMaskFlg = true;
        }

        public bool IsPlayMaskFlg()
        {
            return (this.playMaskFlg);
        }

        /// <summary>
        /// Get the stop mask flag.
        /// </summary>
        /// <returns>
        /// The stop mask flag.
        /// </returns>
        public bool GetStopMask()
        {
            return (this.stopMask);
        }
        /// <summary>
        /// Set the stop mask flag.
        /// </summary>
        /// <param name="stopMask">
        /// The stop mask flag.
        /// </param>
        public void SetStopMask(bool stopMask)
        {
            this.stopMask = stopMask;
            this.stopMaskFlg = true;
        }

        public bool IsStopMaskFlg()
        {
            return (this.stopMaskFlg);
        }

        /// <summary>
        /// Get the pause on mask flag.
        /// </summary>
        /// <returns>
        /// The pause on mask flag.
        /// </returns>
        public bool GetPauseOnMask()
        {
            return (this.pauseOnMask);
        }
        /// <summary>
        /// Set the pause on mask flag.
        /// </summary>
        /// <param name="pauseOnMask">
        /// The pause on mask flag.
        /// </param>
        public void SetPauseOnMask(bool pauseOnMask)
        {
            this.pauseOnMask = pauseOnMask;
            this.pauseOnMaskFlg = true;
        }

        public bool IsPauseOnMaskFlg()
        {
            return (this.pauseOnMaskFlg);
        }

        /// <summary>
        /// Get the pause off mask flag.
        /// </summary>
        /// <returns>
        /// The pause off mask flag.
        /// </returns>
        public bool GetPauseOffMask()
        {
            return (this.pauseOffMask);
        }
        /// <summary>
        /// Set the pause off mask flag.
        /// </summary>
        /// <param name="pauseOffMask">
        /// The pause off mask flag.
        /// </param>
        public void SetPauseOffMask(bool pauseOffMask)
        {
            this.pauseOffMask = pauseOffMask;
            this.pauseOffMaskFlg = true;
        }

        public bool IsPauseOffMaskFlg()
        {
            return (this.pauseOffMaskFlg);
        }

        /// <summary>
        /// Get the still off mask flag.
        /// </summary>
        /// <returns>
        /// The still off mask flag.
        /// </returns>
        public bool GetStillOffMask()
        {
            return (this.stillOffMask);
        }
        /// <summary>
        /// Set the still off mask flag.
        /// </summary>
        /// <param name="stillOffMask">
        /// The still off mask flag.
        /// </param>
        public void SetStillOffMask(bool stillOffMask)
        {
            this.stillOffMask = stillOffMask;
            this.stillOffMaskFlg = true;
        }

        public bool IsStillOffMaskFlg()
        {
            return (this.stillOffMaskFlg);
        }

        /// <summary>
        /// Get the forward play mask flag.
        /// </summary>
        /// <returns>
        /// The forward play mask flag.
        /// </returns>
        public bool GetForwardPlayMask()
        {
            return (this.forwardPlayMask);
        }
        /// <summary>
        /// Set the forward play mask flag.
        /// </summary>
        /// <param name="forwardPlayMask">
        /// The forward play mask flag.
        /// </param>
        public void SetForwardPlayMask(bool forwardPlayMask)
        {
            this.forwardPlayMask = forwardPlayMask;
            this.forwardPlayMaskFlg = true;
        }

        public bool IsForwardPlayMaskFlg()
        {
            return (this.forwardPlayMaskFlg);
        }

        /// <summary>
        /// Get the backward play mask flag.
        /// </summary>
        /// <returns>
        /// The backward play mask flag.
        /// </returns>
        public bool GetBackwardPlayMask()
        {
            return (this.backwardPlayMask);
        }
        /// <summary>
        /// Set the backward play mask flag.
        /// </summary>
        /// <param name="backwardPlayMask">
        /// The backward play mask flag.
        /// </param>
        public void SetBackwardPlayMask(bool backwardPlayMask)
        {
            this.backwardPlayMask = backwardPlayMask;
            this.backwardPlayMaskFlg = true;
        }

        public bool IsBackwardPlayMaskFlg()
        {
            return (this.backwardPlayMaskFlg);
        }

        /// <summary>
        /// Get the resume mask flag.
        /// </summary>
        /// <returns>
        /// The resume mask flag.
        /// </returns>
        public bool GetResumeMask()
        {
            return (this.resumeMask);
        }
        /// <summary>
        /// Set the resume mask flag.
        /// </summary>
        /// <param name="resumeMask">
        /// The resume mask flag.
        /// </param>
        public void SetResumeMask(bool resumeMask)
        {
            this.resumeMask = resumeMask;
            this.resumeMaskFlg = true;
        }

        public bool IsResumeMaskFlg()
        {
            return (this.resumeMaskFlg);
        }

        /// <summary>
        /// Get the move up selected button mask flag.
        /// </summary>
        /// <returns>
        /// The move up selected button mask flag.
        /// </returns>
        public bool GetMoveUpSelectedButtonMask()
        {
            return (this.moveUpSelectedButtonMask);
        }
        /// <summary>
        /// Set the move up selected button mask flag.
        /// </summary>
        /// <param name="moveUpSelectedButtonMask">
        /// The move up selected button mask flag.
        /// </param>
        public void SetMoveUpSelectedButtonMask(bool moveUpSelectedButtonMask)
        {
            this.moveUpSelectedButtonMask = moveUpSelectedButtonMask;
            this.moveUpSelectedButtonMaskFlg = true;
        }

        public bool IsMoveUpSelectedButtonMaskFlg()
        {
            return (this.moveUpSelectedButtonMaskFlg);
        }

        /// <summary>
        /// Get the move down selected button mask flag.
        /// </summary>
        /// <returns>
        /// The move down selected button mask flag.
        /// </returns>
        public bool GetMoveDownSelectedButtonMask()
        {
            return (this.moveDownSelectedButtonMask);
        }
        /// <summary>
        /// Set the move down selected button mask flag.
        /// </summary>
        /// <param name="moveDownSelectedButtonMask">
        /// The move down selected button mask flag.
        /// </param>
        public void SetMoveDownSelectedButtonMask(bool moveDownSelectedButtonMask)
        {
            this.moveDownSelectedButtonMask = moveDownSelectedButtonMask;
            this.moveDownSelectedButtonMaskFlg = true;
        }

        public bool IsMoveDownSelectedButtonMaskFlg()
        {
            return (this.moveDownSelectedButtonMaskFlg);
        }

        /// <summary>
        /// Get the move left selected button mask flag.
        /// </summary>
        /// <returns>
        /// The move left selected button mask flag.
        /// </returns>
        public bool GetMoveLeftSelectedButtonMask()
        {
            return (this.moveLeftSelectedButtonMask);
        }
        /// <summary>
        /// Set the move left selected button mask flag.
        /// </summary>
        /// <param name="moveLeftSelectedButtonMask">
        /// The move left selected button mask flag.
        /// </param>
        public void SetMoveLeftSelectedButtonMask(bool moveLeftSelectedButtonMask)
        {
            this.moveLeftSelectedButtonMask = moveLeftSelectedButtonMask;
            this.moveLeftSelectedButtonMaskFlg = true;
        }

        public bool IsMoveLeftSelectedButtonMaskFlg()
        {
            return (this.moveLeftSelectedButtonMaskFlg);
        }

        /// <summary>
        /// Get the move right selected button mask flag.
        /// </summary>
        /// <returns>
        /// The move right selected button mask flag.
        /// </returns>
        public bool GetMoveRightSelectedButtonMask()
        {
            return (this.moveRightSelectedButtonMask);
        }
        /// <summary>
        /// Set the move right selected button mask flag.
        /// </summary>
        /// <param name="moveRightSelectedButtonMask">
        /// The move right selected button mask flag.
        /// </param>
        public void SetMoveRightSelectedButtonMask(bool moveRightSelectedButtonMask)
        {
            this.moveRightSelectedButtonMask = moveRightSelectedButtonMask;
            this.moveRightSelectedButtonMaskFlg = true;
        }

        public bool IsMoveRightSelectedButtonMaskFlg()
        {
            return (this.moveRightSelectedButtonMaskFlg);
        }
        

        /// <summary>
        /// Get the select button mask flag.
        /// </summary>
        /// <returns>
        /// The select button mask flag.
        /// </returns>
        public bool GetSelectButtonMask()
        {
            return (this.selectButtonMask);
        }
        /// <summary>
        /// Set the select button mask flag.
        /// </summary>
        /// <param name="selectButtonMask">
        /// The select button mask flag.
        /// </param>
        public void SetSelectButtonMask(bool selectButtonMask)
        {
            this.selectButtonMask = selectButtonMask;
            this.selectButtonMaskFlg = true;
        }

        public bool IsSelectButtonMaskFlg()
        {
            return (this.selectButtonMaskFlg);
        }

        /// <summary>
        /// Get the activate buttonmask flag.
        /// </summary>
        /// <returns>
        /// The activate button mask flag.
        /// </returns>
        public bool GetActivateButtonMask()
        {
            return (this.activateButtonMask);
        }
        /// <summary>
        /// Set the activate button mask flag.
        /// </summary>
        /// <param name="activateButtonMask">
        /// The activate button mask flag.
        /// </param>
        public void SetActivateButtonMask(bool activateButtonMask)
        {
            this.activateButtonMask = activateButtonMask;
            this.activateButtonMaskFlg = true;
        }

        public bool IsActivateButtonMaskFlg()
        {
            return (this.activateButtonMaskFlg);
        }

        /// <summary>
        /// Get the select and activate button mask flag.
        /// </summary>
        /// <returns>
        /// The select and activate button mask flag.
        /// </returns>
        public bool GetSelectAndActivateMask()
        {
            return (this.selectAndActivateMask);
        }
        /// <summary>
        /// Set the select and activate button mask flag.
        /// </summary>
        /// <param name="selectAndActivateMask">
        /// The select and activate button mask flag.
        /// </param>
        public void SetSelectAndActivateMask(bool selectAndActivateMask)
        {
            this.selectAndActivateMask = selectAndActivateMask;
            this.selectAndActivateMaskFlg = true;
        }

        public bool IsSelectAndActivateMaskFlg()
        {
            return (this.selectAndActivateMaskFlg);
        }

        /// <summary>
        /// Get the audio change mask flag.
        /// </summary>
        /// <returns>
        /// The audio change mask flag.
        /// </returns>
        public bool GetAudioChangeMask()
        {
            return (this.audioChangeMask);
        }
        /// <summary>
        /// Set the audio change mask flag.
        /// </summary>
        /// <param name="audioChangeMask">
        /// The audio change mask flag.
        /// </param>
        public void SetAudioChangeMask(bool audioChangeMask)
        {
            this.audioChangeMask = audioChangeMask;
            this.audioChangeMaskFlg = true;
        }

        public bool IsAudioChangeMaskFlg()
        {
            return (this.audioChangeMaskFlg);
        }
        
        /// <summary>
        /// Get the subtitle change mask flag.
        /// </summary>
        /// <returns>
        /// The subtitle change mask flag.
        /// </returns>
        public bool GetPgTextStChangeMask()
        {
            return (this.pgTextStChangeMask);
        }
        /// <summary>
        /// Set the subtitle change mask flag.
        /// </summary>
        /// <param name="pgTextStChangeMask">
        /// The subtitle change mask flag.
        /// </param>
        public void SetPgTextStChangeMask(bool pgTextStChangeMask)
        {
            this.pgTextStChangeMask = pgTextStChangeMask;
            this.pgTextStChangeMaskFlg = true;
        }

        public bool IsPgTextStChangeMaskFlg()
        {
            return (this.pgTextStChangeMaskFlg);
        }

        /// <summary>
        /// Get the angle change mask flag.
        /// </summary>
        /// <returns>
        /// The angle change mask flag.
        /// </returns>
        public bool GetAngleChangeMask()
        {
            return (this.angleChangeMask);
        }
        /// <summary>
        /// Set the angle change mask flag.
        /// </summary>
        /// <param name="angleChangeMask">
        /// The angle change mask flag.
        /// </param>
        public void SetAngleChangeMask(bool angleChangeMask)
        {
            this.angleChangeMask = angleChangeMask;
            this.angleChangeMaskFlg = true;
        }

        public bool IsAngleChangeMaskFlg()
        {
            return (this.angleChangeMaskFlg);
        }

        /// <summary>
        /// Get the popup on mask flag.
        /// </summary>
        /// <returns>
        /// The popup on mask flag.
        /// </returns>
        public bool GetPopupOnMask()
        {
            return (this.popupOnMask);
        }
        /// <summary>
        /// Set the popup on mask flag.
        /// </summary>
        /// <param name="popupOnMask">
        /// The popup on mask flag.
        /// </param>
        public void SetPopupOnMask(bool popupOnMask)
        {
            this.popupOnMask = popupOnMask;
            this.popupOnMaskFlg = true;
        }

        public bool IsPopupOnMaskFlg()
        {
            return (this.popupOnMaskFlg);
        }
        
        /// <summary>
        /// Get the popup off mask flag.
        /// </summary>
        /// <returns>
        /// The popup off mask flag.
        /// </returns>
        public bool GetPopupOffMask()
        {
            return (this.popupOffMask);
        }
        /// <summary>
        /// Set the popup off mask flag.
        /// </summary>
        /// <param name="popupOffMask">
        /// The popup off mask flag.
        /// </param>
        public void SetPopupOffMask(bool popupOffMask)
        {
            this.popupOffMask = popupOffMask;
            this.popupOffMaskFlg = true;
        }

        public bool IsPopupOffMaskFlg()
        {
            return (this.popupOffMaskFlg);
        }
        
        /// <summary>
        /// Get the select menu language mask flag.
        /// </summary>
        /// <returns>
        /// The select menu language mask flag.
        /// </returns>
        public bool GetSelectMenuLanguageMask()
        {
            return (this.selectMenuLanguageMask);
        }
        /// <summary>
        /// Set the select menu language mask flag.
        /// </summary>
        /// <param name="selectMenuLanguageMask">
        /// The select menu launguage mask flag.
        /// </param>
        public void SetSelectMenuLanguageMask(bool selectMenuLanguageMask)
        {
            this.selectMenuLanguageMask = selectMenuLanguageMask;
            this.selectMenuLanguageMaskFlg = true;
        }

        public bool IsSelectMenuLanguageMaskFlg()
        {
            return (this.selectMenuLanguageMaskFlg);
        }

        /// <summary>
        /// Set the enable/disable mask flag for primary display of subtitle.
        /// </summary>
        /// <param name="pgTextStEnableDisableMask">
        /// The enable/disable mask flag for primary display of subtitle.
        /// </param>
        public void SetPgTextStEnableDisableMask(bool pgTextStEnableDisableMask)
        {
            this.m_pgTextStEnableDisableMask = pgTextStEnableDisableMask;
            this.m_pgTextStEnableDisableMaskFlg = true;
        }
        /// <summary>
        /// Get the enable/disable mask flag for primary display of subtitle.
        /// </summary>
        /// <returns>
        /// The enable/disable mask flag for primary display of subtitle.
        /// </returns>
        public bool GetPgTextStEnableDisableMask()
        {
            return this.m_pgTextStEnableDisableMask;
        }
        public bool IsPgTextStEnableDisableMaskFlg()
        {
            return (this.m_pgTextStEnableDisableMaskFlg);
        }

        /// <summary>
        /// Set the stream number change mask flag for primary display of subtitle.
        /// </summary>
        /// <param name="pgTextStStreamNumberChangeMask">
        /// The stream number change mask flag for primary display of subtitle.
        /// </param>
        public void SetPgTextStStreamNumberChangeMask(bool pgTextStStreamNumberChangeMask)
        {
            this.m_pgTextStStreamNumberChangeMask = pgTextStStreamNumberChangeMask;
            this.m_pgTextStStreamNumberChangeMaskFlg = true;
        }
        /// <summary>
        /// Get the stream number change mask flag for primary display of subtitle.
        /// </summary>
        /// <returns>
        /// The stream number change mask flag for primary display of subtitle.
        /// </returns>
        public bool GetPgTextStStreamNumberChangeMask()
        {
            return this.m_pgTextStStreamNumberChangeMask;
        }
        public bool IsPgTextStStreamNumberChangeMaskFlg()
        {
            return (this.m_pgTextStStreamNumberChangeMaskFlg);
        }

        /// <summary>
        /// Set the enable/disable mask flag for secondary video stream.
        /// </summary>
        /// <param name="secondaryVideoEnableDisableMask">
        /// The enable/disable mask flag for secondary video stream.
        /// </param>
        public void SetSecondaryVideoEnableDisableMask(bool secondaryVideoEnableDisableMask)
        {
            this.m_secondaryVideoEnableDisableMask = secondaryVideoEnableDisableMask;
            this.m_secondaryVideoEnableDisableMaskFlg = true;
        }
        /// <summary>
        /// Get the enable/disable mask flag for secondary video stream.
        /// </summary>
        /// <returns>
        /// The enable/disable mask flag for secondary video stream.
        /// </returns>
        public bool GetSecondaryVideoEnableDisableMask()
        {
            return this.m_secondaryVideoEnableDisableMask;
        }
        public bool IsSecondaryVideoEnableDisableMaskFlg()
        {
            return (this.m_secondaryVideoEnableDisableMaskFlg);
        }

        /// <summary>
        /// Set the stream number change mask flag for secondary video stream.
        /// </summary>
        /// <param name="secondaryVideoStreamNumberChangeMask">
        /// The stream number change mask flag for secondary video stream.
        /// </param>
        public void SetSecondaryVideoStreamNumberChangeMask(bool secondaryVideoStreamNumberChangeMask)
        {
            this.m_secondaryVideoStreamNumberChangeMask = secondaryVideoStreamNumberChangeMask;
            this.m_secondaryVideoStreamNumberChangeMaskFlg = true;
        }
        /// <summary>
        /// Get the stream number change mask flag for secondary video stream.
        /// </summary>
        /// <returns>
        /// The stream number change mask flag for secondary video stream.
        /// </returns>
        public bool GetSecondaryVideoStreamNumberChangeMask()
        {
            return this.m_secondaryVideoStreamNumberChangeMask;
        }
        public bool IsSecondaryVideoStreamNumberChangeMaskFlg()
        {
            return (this.m_secondaryVideoStreamNumberChangeMaskFlg);
        }
        /// <summary>
        /// Set the enable/disable mask flag for secondary audio stream.
        /// </summary>
        /// <param name="secondaryAudioEnableDisableMask">
        /// The enable/disable mask flag for secondary audio stream.
        /// </param>
        public void SetSecondaryAudioEnableDisableMask(bool secondaryAudioEnableDisableMask)
        {
            this.m_secondaryAudioEnableDisableMask = secondaryAudioEnableDisableMask;
            this.m_secondaryAudioEnableDisableMaskFlg = true;
        }
        /// <summary>
        /// Get the enable/disable mask flag for secondary audio stream.
        /// </summary>
        /// <returns>
        /// The enable/disable mask flag for secondary audio stream.
        /// </returns>
        public bool GetSecondaryAudioEnableDisableMask()
        {
            return this.m_secondaryAudioEnableDisableMask;
        }
        public bool IsSecondaryAudioEnableDisableMaskFlg()
        {
            return (this.m_secondaryAudioEnableDisableMaskFlg);
        }

        /// <summary>
        /// Set the stream number change mask flag for secondary audio stream.
        /// </summary>
        /// <param name="secondaryAudioStreamNumberChangeMask">
        /// The stream number change mask flag for secondary audio stream.
        /// </param>
        public void SetSecondaryAudioStreamNumberChangeMask(bool secondaryAudioStreamNumberChangeMask)
        {
            this.m_secondaryAudioStreamNumberChangeMask = secondaryAudioStreamNumberChangeMask;
            this.m_secondaryAudioStreamNumberChangeMaskFlg = true;
        }
        /// <summary>
        /// Get the stream number change mask flag for secondary audio stream.
        /// </summary>
        /// <returns>
        /// The stream number change mask flag for secondary audio stream.
        /// </returns>
        public bool GetSecondaryAudioStreamNumberChangeMask()
        {
            return this.m_secondaryAudioStreamNumberChangeMask;
        }
        public bool IsSecondaryAudioStreamNumberChangeMaskFlg()
        {
            return (this.m_secondaryAudioStreamNumberChangeMaskFlg);
        }

        /// <summary>
        /// Set the stream number change mask flag for secondary display of subtitle.
        /// </summary>
        /// <param name="pipPgTextStStreamNumberChangeMask">
        /// The stream number change mask flag for secondary display of subtitle.
        /// </param>
        public void SetPipPgTextStStreamNumberChangeMask(bool pipPgTextStStreamNumberChangeMask)
        {
            this.m_pipPgTextStStreamNumberChangeMask = pipPgTextStStreamNumberChangeMask;
            this.m_pipPgTextStStreamNumberChangeMaskFlg = true;
        }
        /// <summary>
        /// Get the stream number change mask flag for secondary display of subtitle.
        /// </summary>
        /// <returns>
        /// The stream number change mask flag for secondary display of subtitle.
        /// </returns>
        public bool GetPipPgTextStStreamNumberChangeMask()
        {
            return this.m_pipPgTextStStreamNumberChangeMask;
        }
        public bool IsPipPgTextStStreamNumberChangeMaskFlg()
        {
            return (this.m_pipPgTextStStreamNumberChangeMaskFlg);
        }

        /// <summary>
        /// Makes the UO mask table value.
        /// </summary>
        /// <returns>
        /// The UO mask table value.
        /// </returns>
        public UInt64 MakeUoMaskTableValue()
        {
            // The value is rebuilt from zero so that only the current boolean fields decide the
            // result. Any bits loaded earlier through SetUoMaskTableValue are discarded, including
            // reserved bits and bits that have no setter. Example: with only chapter search and
            // stop set, the result is 0x2000000000000000 | 0x0100000000000000 =
            // 0x2100000000000000.
            m_uoMaskTableValue = 0;

            /*
             * 0x8000000000000000 has been reserved.
             */
            /*
             * 0x4000000000000000 has been reserved.
             */
            if (GetChapterSearchMask() == true)
            {
                // OR-ing is safe in any order, because every enum entry is a single distinct bit.
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.CHAPTER_SEARCH_MASK;
            }
            if (GetTimeSearchMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.TIME_SEARCH_MASK;
            }
            if (GetSkipToNextPointMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.SKIP_TO_NEXT_POINT_MASK;
            }
            if (GetSkipBackToPreviousPointMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.SKIP_BACK_TO_PREVIOUS_POINT_MASK;
            }
            if (GetPlayMask() == true)
            {
                // Play is stored in the bit named RESERVED_FOR_PLAY_FIRSTPLAY_MASK.
                // AnalyseUoMaskTableValue reads the same bit back, so the two directions stay
                // paired.
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.RESERVED_FOR_PLAY_FIRSTPLAY_MASK;
            }                
            if (GetStopMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.STOP_MASK;
            }
            if (GetPauseOnMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.PAUSE_ON_MASK;
            }
            if (GetPauseOffMask() == true)
            {
                // Pause off is stored in the bit named RESERVED_FOR_PAUSE_OFF_MASK, and
                // AnalyseUoMaskTableValue reads it from that same bit.
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.RESERVED_FOR_PAUSE_OFF_MASK;
            }
            if (GetStillOffMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.STILL_OFF_MASK;
            }
            if (GetForwardPlayMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.FORWARD_PLAY_MASK;
            }
            if (GetBackwardPlayMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.BACKWARD_PLAY_MASK;
            }
            if (GetResumeMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.RESUME_MASK;
            }
            if (GetMoveUpSelectedButtonMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.MOVE_UP_SELECTTED_BUTTON_MASK;
            }
            if (GetMoveDownSelectedButtonMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.MOVE_DOWN_SELECTTED_BUTTON_MASK;
            }
            if (GetMoveLeftSelectedButtonMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.MOVE_LEFT_SELECTTED_BUTTON_MASK;
            }
            if (GetMoveRightSelectedButtonMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.MOVE_RIGHT_SELECTTED_BUTTON_MASK;
            }
            if (GetSelectButtonMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.SELECT_BUTTON_MASK;
            }
            if (GetActivateButtonMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.ACTIVATE_BUTTON_MASK;
            }
            if (GetSelectAndActivateMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.SELECT_BUTTON_AND_ACTIVATE_MASK;
            }
            if (GetAudioChangeMask() == true)
            {
                // The audio change flag maps to the primary audio stream number bit.
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.PRIMARY_AUDIO_STREAM_NUMBER_CHANGE_MASK;
            }
            /*
             * 0x0000020000000000 has been reserved.
             */
            if (GetAngleChangeMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.ANGLE_NUMBER_CHANGE_MASK;
            }
            if (GetPopupOnMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.POPUP_ON_MASK;
            }
            if (GetPopupOffMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.POPUP_OFF_MASK;
            }
            if (GetPgTextStEnableDisableMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.PG_TEXTST_ENABLE_DISABLE_MASK;
            }
            if (GetPgTextStStreamNumberChangeMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.PG_TEXTST_STREAM_NUMBER_CHANGE_MASK;
            }
            if( GetSecondaryVideoEnableDisableMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.SECONDARY_VIDEO_ENABLE_DISABLE_MAMSK;
            }
            if( GetSecondaryVideoStreamNumberChangeMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.SECONDARY_VIDEO_STREAM_NUMBER_CHANGE_MASK;
            }
            if( GetSecondaryAudioEnableDisableMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.SECONDARY_AUDIO_ENABLE_DISABLE_MAMSK;
            }
            if( GetSecondaryAudioStreamNumberChangeMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.SECONDARY_AUDIO_STREAM_NUMBER_CHANGE_MASK;
            }
            /*
             * 0x0000000080000000 has been reserved.
             */
            if( GetPipPgTextStStreamNumberChangeMask() == true)
            {
                m_uoMaskTableValue |=
                    (ulong)DB_UO_Type.PIP_PG_TEXTST_STREAM_NUMBER_CHANGE_MASK;
            }

            // The rebuilt value is also left in the field, so GetUoMaskTableValue and
            // GetUoMaskTableValueHexString return it afterwards.
            return m_uoMaskTableValue;
        }

        /// <summary>
        /// Analyses the UO mask table value.
        /// </summary>
        public void AnalyseUoMaskTableValue()
        {
            /*
             * 0x8000000000000000 has been reserved.
             */
            /*
             * 0x4000000000000000 has been reserved.
             */
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.CHAPTER_SEARCH_MASK) != 0)
            {
                // Every branch calls a setter with either true or false. Running this method
                // therefore marks every listed flag as explicitly set, including the ones whose
                // bits are zero.
                SetChapterSearchMask(true);
            }
            else
            {
                SetChapterSearchMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.TIME_SEARCH_MASK) != 0)
            {
                SetTimeSearchMask(true);
            }
            else
            {
                SetTimeSearchMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.SKIP_TO_NEXT_POINT_MASK) != 0)
            {
                SetSkipToNextPointMask(true);
            }
            else
            {
                SetSkipToNextPointMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.SKIP_BACK_TO_PREVIOUS_POINT_MASK) != 0)
            {
                SetSkipBackToPreviousPointMask(true);
            }
            else
            {
                SetSkipBackToPreviousPointMask(false);
            }
            // This reads the bit that MakeUoMaskTableValue writes for play. If either side is
            // changed, the other must change with it, or play will not survive a round trip.
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.RESERVED_FOR_PLAY_FIRSTPLAY_MASK) != 0)
            {
                SetPlayMask(true);
            }
            else
            {
                SetPlayMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.STOP_MASK) != 0)
            {
                SetStopMask(true);
            }
            else
            {
                SetStopMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.PAUSE_ON_MASK) != 0)
            {
                SetPauseOnMask(true);
            }
            else
            {
                SetPauseOnMask(false);
            }
            // This reads the same bit that MakeUoMaskTableValue writes for pause off.
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.RESERVED_FOR_PAUSE_OFF_MASK) != 0)
            {
                SetPauseOffMask(true);
            }
            else
            {
                SetPauseOffMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.STILL_OFF_MASK) != 0)
            {
                SetStillOffMask(true);
            }
            else
            {
                SetStillOffMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.FORWARD_PLAY_MASK) != 0)
            {
                SetForwardPlayMask(true);
            }
            else
            {
                SetForwardPlayMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.BACKWARD_PLAY_MASK) != 0)
            {
                SetBackwardPlayMask(true);
            }
            else
            {
                SetBackwardPlayMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.RESUME_MASK) != 0)
            {
                SetResumeMask(true);
            }
            else
            {
                SetResumeMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.MOVE_UP_SELECTTED_BUTTON_MASK) != 0)
            {
                SetMoveUpSelectedButtonMask(true);
            }
            else
            {
                SetMoveUpSelectedButtonMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.MOVE_DOWN_SELECTTED_BUTTON_MASK) != 0)
            {
                SetMoveDownSelectedButtonMask(true);
            }
            else
            {
                SetMoveDownSelectedButtonMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.MOVE_LEFT_SELECTTED_BUTTON_MASK) != 0)
            {
                SetMoveLeftSelectedButtonMask(true);
            }
            else
            {
                SetMoveLeftSelectedButtonMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.MOVE_RIGHT_SELECTTED_BUTTON_MASK) != 0)
            {
                SetMoveRightSelectedButtonMask(true);
            }
            else
            {
                SetMoveRightSelectedButtonMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.SELECT_BUTTON_MASK) != 0)
            {
                SetSelectButtonMask(true);
            }
            else
            {
                SetSelectButtonMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.ACTIVATE_BUTTON_MASK) != 0)
            {
                SetActivateButtonMask(true);
            }
            else
            {
                SetActivateButtonMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.SELECT_BUTTON_AND_ACTIVATE_MASK) != 0)
            {
                SetSelectAndActivateMask(true);
            }
            else
            {
                SetSelectAndActivateMask(false);
            }
            // A set bit here turns on the audio change flag. This is the inverse of the packing
            // step in MakeUoMaskTableValue.
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.PRIMARY_AUDIO_STREAM_NUMBER_CHANGE_MASK) != 0)
            {
                SetAudioChangeMask(true);
            }
            else
            {
                SetAudioChangeMask(false);
            }
            /*
             * 0x0000020000000000 has been reserved.
             */
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.ANGLE_NUMBER_CHANGE_MASK) != 0)
            {
                SetAngleChangeMask(true);
            }
            else
            {
                SetAngleChangeMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.POPUP_ON_MASK) != 0)
            {
                SetPopupOnMask(true);
            }
            else
            {
                SetPopupOnMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.POPUP_OFF_MASK) != 0)
            {
                SetPopupOffMask(true);
            }
            else
            {
                SetPopupOffMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.PG_TEXTST_ENABLE_DISABLE_MASK) != 0)
            {
                SetPgTextStEnableDisableMask(true);
            }
            else
            {
                SetPgTextStEnableDisableMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.PG_TEXTST_STREAM_NUMBER_CHANGE_MASK) != 0)
            {
                SetPgTextStStreamNumberChangeMask(true);
            }
            else
            {
                SetPgTextStStreamNumberChangeMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.SECONDARY_VIDEO_ENABLE_DISABLE_MAMSK) != 0)
            {
                SetSecondaryVideoEnableDisableMask(true);
            }
            else
            {
                SetSecondaryVideoEnableDisableMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.SECONDARY_VIDEO_STREAM_NUMBER_CHANGE_MASK) != 0)
            {
                SetSecondaryVideoStreamNumberChangeMask(true);
            }
            else
            {
                SetSecondaryVideoStreamNumberChangeMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.SECONDARY_AUDIO_ENABLE_DISABLE_MAMSK) != 0)
            {
                SetSecondaryAudioEnableDisableMask(true);
            }
            else
            {
                SetSecondaryAudioEnableDisableMask(false);
            }
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.SECONDARY_AUDIO_STREAM_NUMBER_CHANGE_MASK) != 0)
            {
                SetSecondaryAudioStreamNumberChangeMask(true);
            }
            else
            {
                SetSecondaryAudioStreamNumberChangeMask(false);
            }
            /*
             * 0x0000000080000000 has been reserved.
             */
            if ((m_uoMaskTableValue & (ulong)DB_UO_Type.PIP_PG_TEXTST_STREAM_NUMBER_CHANGE_MASK) != 0)
            {
                // This is the last bit read. Anything set below 0x0000000040000000 is left in the
                // stored value but has no boolean.
                SetPipPgTextStStreamNumberChangeMask(true);
            }
            else
            {
                SetPipPgTextStStreamNumberChangeMask(false);
            }
        }

        /// <summary>
        /// Get the UO mask table value.
        /// </summary>
        /// <returns>
        /// The UO mask table value.
        /// </returns>
        public UInt64 GetUoMaskTableValue()
        {
            return (m_uoMaskTableValue);
        }
        /// <summary>
        /// Set the UO mask table value.
        /// </summary>
        /// <param name="uoMaskTableValue">
        /// The UO mask table value.
        /// </param>
        public void SetUoMaskTableValue(UInt64 uoMaskTableValue)
        {
            // Only the packed value is stored here. The boolean fields keep their old values until
            // AnalyseUoMaskTableValue is called.
            m_uoMaskTableValue = uoMaskTableValue ;
            m_uoMaskTableValueFlg = true ;
        }

        /// <summary>
        /// Set the UO mask table value hex string.
        /// </summary>
        /// <param name="uoMaskTableValueString">
        /// The UO mask table value hex string.
        /// </param>
        public void SetUoMaskTableValueHexString(string uoMaskTableValueString)
        {
            // The digits are accumulated most significant first. Example: "0x1F" becomes "1F"
            // after upper-casing and removing the prefix, giving 1*16 + 15 = 31.
            UInt64 tempValue = 0 ;
            string stringConvert = "0123456789ABCDEF" ;

            // Upper-casing lets lowercase digits and a lowercase "0x" prefix match the digit table
            // and the "0X" check.
            uoMaskTableValueString = uoMaskTableValueString.ToUpper() ;

            // The prefix is removed only when it is at the very start. An empty string, or a
            // string with no prefix, is parsed as it is, and an empty string yields 0.
            if (0 == uoMaskTableValueString.IndexOf("0X"))
            {
                uoMaskTableValueString = uoMaskTableValueString.Substring(2);
            }

            for (int i = 0; i < uoMaskTableValueString.Length; i++)
            {
                // IndexOf on the digit string gives each hex digit's value, from 0 to 15.
                tempValue = (tempValue * 16) + (UInt64)stringConvert.IndexOf(uoMaskTableValueString[i]) ;
            }

            // This goes through SetUoMaskTableValue, so the parsed value also sets the value flag.
            // The boolean fields are not updated until AnalyseUoMaskTableValue is called.
            SetUoMaskTableValue(tempValue) ;
        }

        /// <summary>
        /// Get the UO mask table value hex string.
        /// </summary>
        /// <returns>
        /// The UO mask table value hex string.
        /// </returns>
        public string GetUoMaskTableValueHexString()
        {
            // X16 always gives 16 uppercase digits with leading zeros and no prefix. For example,
            // 0x2100000000000000 prints as "2100000000000000", and zero prints as
            // "0000000000000000". SetUoMaskTableValueHexString accepts this text back.
            return (this.m_uoMaskTableValue.ToString("X16")) ;
        }

        /// <summary>
        /// Is the UO mask table value flag. 
        /// </summary>
        /// <returns>
        /// The is UO mask able value flag. 
        /// </returns>
        public bool IsUoMaskTableValueFlag() 
        {
            // This reports whether a packed value has been supplied through SetUoMaskTableValue or
            // the hex-string setter. It says nothing about the per-operation flags.
            return (this.m_uoMaskTableValueFlg) ;
        }
    }
}
