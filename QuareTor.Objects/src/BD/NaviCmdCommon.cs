/*
 * Defines one concrete navigation command class per command kind, each a thin subclass of NaviCmd
 * that fixes the NaviCmdType and the text label stored in m_opecode_string. Every class offers two
 * ways in: one takes an OperationCode that already exists plus the command's text and passes that
 * text to an operand setter. The other passes null for the opcode and then fills m_opeCode field
 * by field (operand count, command group, subgroup, operands, set option) from NaviCmdOperand
 * values. Every kind here uses CommandGroup.Set. The assignment and arithmetic kinds use subgroup
 * Reserved, while the stream, timer, button, menu, still and BD-reserved kinds use subgroup Jump,
 * where the same SetOption values select a different action.
 */
namespace QuareTor.Objects.BD {
    using System;

    // NaviCmd種別：設定(Move)
    [Serializable]
    public class NaviCmd_Move : NaviCmd {
        /// <summary>
        /// Text label for this kind; both constructors copy it into m_opecode_string as their last
        /// step, after the operands have been handled.
        /// </summary>
        private const string NAVICMD_STRING = "Move";

        /// <summary>
        /// Wraps an OperationCode the caller already holds, giving it to the base together with
        /// NaviCmdType.Move; no opcode field is written here, so group, subgroup and set option are
        /// whatever the caller's value carries.
        /// </summary>
        public NaviCmd_Move( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Move, opeCode) {
            // The command text goes through the generic SetOperand overload, the same one the
            // other Reserved-subgroup kinds in this file use.
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Builds a new Move command from two operands: the base receives null instead of an
        /// opcode, and every field that identifies Move is then written on m_opeCode here, so these
        /// writes need m_opeCode to be usable once the base constructor returns.
        /// </summary>
        public NaviCmd_Move( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Move, null) {
            // Example: new NaviCmd_Move(a, b) ends with operandCount 2, group Set, subgroup
            // Reserved, a at index 0, b at index 1, setOption Move and label "Move".
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            // Slot 0 takes operand1 and slot 1 takes operand2, so swapping the arguments swaps
            // their positions in the command.
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // SetOption is written after both operands, in the same order as every other
            // two-operand constructor in this file.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Move;  // 演算内容指定1-代入演算：0000b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：設定(Swap)
    [Serializable]
    public class NaviCmd_Swap : NaviCmd {
        /// <summary>
        /// Label copied into m_opecode_string by both constructors.
        /// </summary>
        private const string NAVICMD_STRING = "Swap";

        /// <summary>
        /// Same pattern as the Move constructor that wraps an existing opcode; only
        /// NaviCmdType.Swap differs.
        /// </summary>
        public NaviCmd_Swap( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Swap, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Same layout as the two-operand Move constructor; NaviCmdType and the SetOption value are
        /// the only differences, and the two must be kept in step when editing.
        /// </summary>
        public NaviCmd_Swap( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Swap, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // Under subgroup Jump this same Swap value is reused by SetNVTimer, so its meaning
            // depends on the subgroup written above.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Swap;  // 演算内容指定1-交換演算：0001b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(Add)
    [Serializable]
    public class NaviCmd_Add : NaviCmd {
        /// <summary>
        /// Label copied into m_opecode_string by both constructors.
        /// </summary>
        private const string NAVICMD_STRING = "Add";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_Add( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Add, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// From Add through ShiftRight every constructor keeps group Set and subgroup Reserved and
        /// varies only in NaviCmdType and SetOption.
        /// </summary>
        public NaviCmd_Add( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Add, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // Add is reused under subgroup Jump by SetButtonPage.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Add;  // 演算内容指定1-足し算演算：0010b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(Sub)
    [Serializable]
    public class NaviCmd_Sub : NaviCmd {
        private const string NAVICMD_STRING = "Sub";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_Sub( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Sub, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved; only SetOption separates it from Add.
        /// </summary>
        public NaviCmd_Sub( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Sub, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // Sub is reused under subgroup Jump by EnableButton.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Sub;   // 演算内容指定1-引き算演算：0011b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(Mul)
    [Serializable]
    public class NaviCmd_Mul : NaviCmd {
        private const string NAVICMD_STRING = "Mul";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_Mul( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Mul, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved and SetOption Mul.
        /// </summary>
        public NaviCmd_Mul( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Mul, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // Mul is reused under subgroup Jump by DisableButton.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Mul;   // 演算内容指定1-掛け算演算：0100b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(Div)
    [Serializable]
    public class NaviCmd_Div : NaviCmd {
        private const string NAVICMD_STRING = "Div";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_Div( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Div, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved and SetOption Div.
        /// </summary>
        public NaviCmd_Div( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Div, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // Div is reused under subgroup Jump by SetSecondaryStream.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Div;   // 演算内容指定1-割り算演算：0101b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(Mod)
    [Serializable]
    public class NaviCmd_Mod : NaviCmd {
        private const string NAVICMD_STRING = "Mod";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_Mod( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Mod, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved and SetOption Mod.
        /// </summary>
        public NaviCmd_Mod( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Mod, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // Mod is reused under subgroup Jump by PopupMenuOff.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Mod;   // 演算内容指定1-余り演算：0110b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(Rnd)
    [Serializable]
    public class NaviCmd_Rnd : NaviCmd {
        private const string NAVICMD_STRING = "Rnd";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_Rnd( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Rnd, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Takes two operands like the other Reserved kinds, with SetOption Rnd.
        /// </summary>
        public NaviCmd_Rnd( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Rnd, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // Rnd is reused under subgroup Jump by StillOn.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Rnd;   // 演算内容指定1-乱数演算：0111b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(And)
    [Serializable]
    public class NaviCmd_And : NaviCmd {
        private const string NAVICMD_STRING = "And";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_And( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.And, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved and SetOption And.
        /// </summary>
        public NaviCmd_And( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.And, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // And is reused under subgroup Jump by StillOff.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.And;   // 演算内容指定1-And演算：1000b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(Or)
    [Serializable]
    public class NaviCmd_Or : NaviCmd {
        private const string NAVICMD_STRING = "Or";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_Or( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Or, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved and SetOption Or.
        /// </summary>
        public NaviCmd_Or( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Or, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            // No Jump-subgroup class in this file borrows Or; the BD-reserved kinds use their own
            // SetMessageBD and SetStatusBD members instead.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Or;    // 演算内容指定1-Or演算：1001b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(Xor)
    [Serializable]
    public class NaviCmd_Xor : NaviCmd {
        private const string NAVICMD_STRING = "Xor";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_Xor( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.Xor, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved and SetOption Xor.
        /// </summary>
        public NaviCmd_Xor( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.Xor, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Xor;   // 演算内容指定1-Xor演算：1010b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(BitSet)
    [Serializable]
    public class NaviCmd_BitSet : NaviCmd {
        private const string NAVICMD_STRING = "BitSet";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_BitSet( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.BitSet, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved and SetOption BitSet.
        /// </summary>
        public NaviCmd_BitSet( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.BitSet, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.BitSet;// 演算内容指定1-BitSet演算：1011b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(BitClear)
    [Serializable]
    public class NaviCmd_BitClear : NaviCmd {
        private const string NAVICMD_STRING = "BitClear";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_BitClear( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.BitClear, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved and SetOption BitClear.
        /// </summary>
        public NaviCmd_BitClear( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.BitClear, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.BitClear;// 演算内容指定1-BitClear演算：1100b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(ShiftLeft)
    [Serializable]
    public class NaviCmd_ShiftLeft : NaviCmd {
        private const string NAVICMD_STRING = "ShiftLeft";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_ShiftLeft( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.ShiftLeft, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand form with subgroup Reserved and SetOption ShiftLeft.
        /// </summary>
        public NaviCmd_ShiftLeft( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.ShiftLeft, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.ShiftLeft; // 演算内容指定1-ShiftLeft演算：1101b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：演算(ShiftRight)
    [Serializable]
    public class NaviCmd_ShiftRight : NaviCmd {
        private const string NAVICMD_STRING = "ShiftRight";

        /// <summary>
        /// Wraps an existing opcode; the text goes through the generic SetOperand.
        /// </summary>
        public NaviCmd_ShiftRight( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.ShiftRight, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Last of the Reserved-subgroup kinds; the classes that follow switch the subgroup to
        /// Jump.
        /// </summary>
        public NaviCmd_ShiftRight( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.ShiftRight, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Reserved;  // 演算種別-リザーブ：0b
            SetOperand(0, operand1);
            SetOperand(1, operand2);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.ShiftRight;// 演算内容指定1-ShiftRight演算：1110b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(SetStream)
    [Serializable]
    public class NaviCmd_SetStream : NaviCmd {
        private const string NAVICMD_STRING = "SetStream";

        /// <summary>
        /// The text goes through SetOperand_SetStream rather than the generic SetOperand, so this
        /// kind has its own operand handling in both constructors.
        /// </summary>
        public NaviCmd_SetStream( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.SetStream, opeCode) {
            SetOperand_SetStream(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand Jump-subgroup form; both operands pass through SetOperand_SetStream instead
        /// of the generic setter.
        /// </summary>
        public NaviCmd_SetStream( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.SetStream, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            // Subgroup Jump marks this as a jump or system-event command, so the SetOption written
            // below no longer means an assignment.
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;  // 演算種別-リザーブ：1b
            SetOperand_SetStream(0, operand1);
            SetOperand_SetStream(1, operand2);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Move;  // 演算内容指定1-ジャンプ/システムイベント：0000b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(SetNVTimer)
    [Serializable]
    public class NaviCmd_SetNVTimer : NaviCmd {
        private const string NAVICMD_STRING = "SetNVTimer";

        /// <summary>
        /// The text goes through SetOperand_SetNVTimer, the setter also used by the two-operand
        /// constructor.
        /// </summary>
        public NaviCmd_SetNVTimer( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.SetNVTimer, opeCode) {
            SetOperand_SetNVTimer(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand Jump-subgroup form; SetOption Swap here selects SetNVTimer rather than an
        /// exchange.
        /// </summary>
        public NaviCmd_SetNVTimer( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.SetNVTimer, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;  // 演算種別-リザーブ：1b
            // Both operand slots use SetOperand_SetNVTimer, so any change to that setter affects
            // both construction paths.
            SetOperand_SetNVTimer(0, operand1);
            SetOperand_SetNVTimer(1, operand2);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Swap;  // 演算内容指定1-ジャンプ/システムイベント：0001b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(SetButtonPage)
    [Serializable]
    public class NaviCmd_SetButtonPage : NaviCmd {
        private const string NAVICMD_STRING = "SetButtonPage";

        /// <summary>
        /// The text goes through SetOperand_SetButtonPage, the setter also used by the two-operand
        /// constructor.
        /// </summary>
        public NaviCmd_SetButtonPage( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.SetButtonPage, opeCode) {
            SetOperand_SetButtonPage(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand Jump-subgroup form; SetOption Add here selects SetButtonPage.
        /// </summary>
        public NaviCmd_SetButtonPage( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.SetButtonPage, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;  // 演算種別-リザーブ：1b
            SetOperand_SetButtonPage(0, operand1);
            SetOperand_SetButtonPage(1, operand2);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Add;   // 演算内容指定1-ジャンプ/システムイベント：0010b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(EnableButton)
    [Serializable]
    public class NaviCmd_EnableButton : NaviCmd {
        private const string NAVICMD_STRING = "EnableButton";

        /// <summary>
        /// Shares SetOperand_EnableDisableButton with DisableButton, so a change to that setter
        /// affects both kinds.
        /// </summary>
        public NaviCmd_EnableButton( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.EnableButton, opeCode) {
            SetOperand_EnableDisableButton(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Takes a single operand: operandCount is 1 and only index 0 is written.
        /// </summary>
        public NaviCmd_EnableButton( NaviCmdOperand operand )
            : base(QuareTor.Objects.BD.NaviCmdType.EnableButton, null) {
            this.m_opeCode.operandCount = 1;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;  // 演算種別-リザーブ：1b
            SetOperand_EnableDisableButton(0, operand);
            // Under subgroup Jump, Sub selects EnableButton; DisableButton differs from this kind
            // only by using Mul.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Sub;   // 演算内容指定1-ジャンプ/システムイベント：0011b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(DisableButton)
    [Serializable]
    public class NaviCmd_DisableButton : NaviCmd {
        private const string NAVICMD_STRING = "DisableButton";

        /// <summary>
        /// Uses the same SetOperand_EnableDisableButton setter as EnableButton.
        /// </summary>
        public NaviCmd_DisableButton( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.DisableButton, opeCode) {
            SetOperand_EnableDisableButton(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Single-operand form mirroring EnableButton; NaviCmdType and SetOption (Mul instead of
        /// Sub) are the only differences.
        /// </summary>
        public NaviCmd_DisableButton( NaviCmdOperand operand )
            : base(QuareTor.Objects.BD.NaviCmdType.DisableButton, null) {
            this.m_opeCode.operandCount = 1;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;  // 演算種別-リザーブ：1b
            SetOperand_EnableDisableButton(0, operand);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Mul;   // 演算内容指定1-ジャンプ/システムイベント：0100b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(SetSecondaryStream)
    [Serializable]
    public class NaviCmd_SetSecondaryStream : NaviCmd {
        private const string NAVICMD_STRING = "SetSecondaryStream";

        /// <summary>
        /// The text goes through SetOperand_SetSecondaryStream, kept apart from the SetStream
        /// setter.
        /// </summary>
        public NaviCmd_SetSecondaryStream( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.SetSecondaryStream, opeCode) {
            SetOperand_SetSecondaryStream(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Two-operand Jump-subgroup form; both operands use SetOperand_SetSecondaryStream and
        /// SetOption Div selects this kind.
        /// </summary>
        public NaviCmd_SetSecondaryStream( NaviCmdOperand operand1, NaviCmdOperand operand2 )
            : base(QuareTor.Objects.BD.NaviCmdType.SetSecondaryStream, null) {
            this.m_opeCode.operandCount = 2;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;  // 演算種別-リザーブ：1b
            SetOperand_SetSecondaryStream(0, operand1);
            SetOperand_SetSecondaryStream(1, operand2);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Div;   // 演算内容指定1-ジャンプ/システムイベント：0101b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(PopupMenuOff)
    [Serializable]
    public class NaviCmd_PopupMenuOff : NaviCmd {
        private const string NAVICMD_STRING = "PopupMenuOff";

        /// <summary>
        /// The built form has no operands, yet the text constructor still sends the text through
        /// the generic SetOperand.
        /// </summary>
        public NaviCmd_PopupMenuOff( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.PopupMenuOff, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Form with no operands: operandCount is 0 and no SetOperand call is made, so the opcode
        /// is complete once group, subgroup and SetOption are set.
        /// </summary>
        public NaviCmd_PopupMenuOff()
            : base(QuareTor.Objects.BD.NaviCmdType.PopupMenuOff, null) {
            this.m_opeCode.operandCount = 0;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;      // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;   // 演算種別-リザーブ：1b
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Mod;   // 演算内容指定1-ジャンプ/システムイベント：0110b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(StillOn)
    [Serializable]
    public class NaviCmd_StillOn : NaviCmd {
        private const string NAVICMD_STRING = "StillOn";

        /// <summary>
        /// The text still goes through the generic SetOperand even though the built form takes no
        /// operands.
        /// </summary>
        public NaviCmd_StillOn( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.StillOn, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Form with no operands: operandCount is 0 and SetOption Rnd under subgroup Jump selects
        /// StillOn.
        /// </summary>
        public NaviCmd_StillOn()
            : base(QuareTor.Objects.BD.NaviCmdType.StillOn, null) {
            this.m_opeCode.operandCount = 0;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;      // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;   // 演算種別-リザーブ：1b
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.Rnd;   // 演算内容指定1-ジャンプ/システムイベント：0111b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(StillOff)
    [Serializable]
    public class NaviCmd_StillOff : NaviCmd {
        private const string NAVICMD_STRING = "StillOff";

        /// <summary>
        /// The text still goes through the generic SetOperand even though the built form takes no
        /// operands.
        /// </summary>
        public NaviCmd_StillOff( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.StillOff, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Form with no operands, differing from StillOn only in NaviCmdType and SetOption And.
        /// </summary>
        public NaviCmd_StillOff()
            : base(QuareTor.Objects.BD.NaviCmdType.StillOff, null) {
            this.m_opeCode.operandCount = 0;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;      // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;   // 演算種別-リザーブ：1b
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.And;   // 演算内容指定1-ジャンプ/システムイベント：1000b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(BD Reserved For System Use 1)
    [Serializable]
    public class NaviCmd_SetMessageBD : NaviCmd {
        /// <summary>
        /// The label is a descriptive phrase rather than the class name, so text built from
        /// m_opecode_string for this kind will not read SetMessageBD.
        /// </summary>
        private const string NAVICMD_STRING = "reserved for BD system use 1";

        /// <summary>
        /// Unlike the other Jump kinds with operands, this one uses the generic SetOperand for its
        /// text.
        /// </summary>
        public NaviCmd_SetMessageBD( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.SetMessageBD, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// One operand, stored through the generic SetOperand at index 0.
        /// </summary>
        public NaviCmd_SetMessageBD( NaviCmdOperand operand )
            : base(QuareTor.Objects.BD.NaviCmdType.SetMessageBD, null) {
            this.m_opeCode.operandCount = 1;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;  // 演算種別-リザーブ：1b
            SetOperand(0, operand);
            // Uses a dedicated SetOption member instead of borrowing one of the arithmetic values.
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.SetMessageBD;  // 演算内容指定3-ジャンプ/システムイベント：1001b
            m_opecode_string = NAVICMD_STRING;
        }
    }

    // NaviCmd種別：ジャンプ＆システムイベント(BD Reserved For System Use 2)
    [Serializable]
    public class NaviCmd_SetStatusBD : NaviCmd {
        /// <summary>
        /// Descriptive label like SetMessageBD's, differing only in its trailing number.
        /// </summary>
        private const string NAVICMD_STRING = "reserved for BD system use 2";

        public NaviCmd_SetStatusBD( OperationCode opeCode, string naviCmd_string )
            : base(QuareTor.Objects.BD.NaviCmdType.SetStatusBD, opeCode) {
            SetOperand(naviCmd_string);
            m_opecode_string = NAVICMD_STRING;
        }

        /// <summary>
        /// Single-operand form matching SetMessageBD except for NaviCmdType and SetOption.
        /// </summary>
        public NaviCmd_SetStatusBD( NaviCmdOperand operand )
            : base(QuareTor.Objects.BD.NaviCmdType.SetStatusBD, null) {
            this.m_opeCode.operandCount = 1;
            this.m_opeCode.commandGroup = QuareTor.Objects.BD.CommandGroup.Set;     // 演算種別-演算種別：0 設定系
            this.m_opeCode.commandSubGroup = QuareTor.Objects.BD.CommandSubGroup.Jump;  // 演算種別-リザーブ：1b
            SetOperand(0, operand);
            this.m_opeCode.setOption = QuareTor.Objects.BD.SetOption.SetStatusBD;  // 演算内容指定3-ジャンプ/システムイベント：1010b
            m_opecode_string = NAVICMD_STRING;
        }
    }
}
