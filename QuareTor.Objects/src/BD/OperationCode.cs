/*
 * Holds the decoded fields of one navigation command's operation code, and NaviCmdType maps their
 * combination to a command kind. The fields are public and set directly by callers; the enum
 * fields all start at Reserved. The mapping works as a nested switch: the command group is checked
 * first, then the subgroup where one applies, and then whichever option field that group uses. Any
 * combination without a matching case yields Else. The result is recomputed on every read, so
 * changing a field changes the next result.
 */
using System;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// 命令を格納するクラス
    /// </summary>
    [Serializable]
    public class OperationCode
    {
        #region メンバ変数
        /// <summary>
        /// Starts at 0 and is not read by NaviCmdType.
        /// </summary>
        public Byte operandCount = 0;

        /// <summary>
        /// With every enum at Reserved, a fresh instance's group matches no case, so NaviCmdType
        /// returns Else.
        /// </summary>
        public CommandGroup commandGroup = CommandGroup.Reserved;
        public CommandSubGroup commandSubGroup = CommandSubGroup.Reserved;
        /// <summary>
        /// Neither L flag is read by NaviCmdType.
        /// </summary>
        public L_flag l_flag_1 = L_flag.Reserved;
        public L_flag l_flag_2 = L_flag.Reserved;

        public BranchOption branchOption = BranchOption.Reserved;
        public CompareOption compareOption = CompareOption.Reserved;
        public SetOption setOption = SetOption.Reserved;
        #endregion

        public NaviCmdType NaviCmdType
        {
            get
            {
                // Fallback result for every combination no case matches, including unlisted
                // subgroups or options.
                NaviCmdType naviCmdType = NaviCmdType.Else;
                switch (commandGroup)
                {
                    // In the Branch group the subgroup picks a family and branchOption picks the
                    // command, and the same option value means different commands in each family.
                    case CommandGroup.Branch:
                        switch (commandSubGroup)
                        {
                            case CommandSubGroup.GoTo:
                                switch (branchOption)
                                {
                                    // A Branch/GoTo code with its option left at Reserved maps to
                                    // Nop; options without a case here, such as CallTitle, Resume
                                    // or LinkMK, give Else.
                                    case BranchOption.Reserved:
                                        naviCmdType = NaviCmdType.Nop;
                                        break;
                                    case BranchOption.GoTo:
                                        naviCmdType = NaviCmdType.GoTo;
                                        break;
                                    case BranchOption.Break:
                                        naviCmdType = NaviCmdType.Break;
                                        break;
                                }
                                break;

                            // In Jump the options are reused: GoTo gives JumpTitle, Reserved gives
                            // JumpObject and Break gives CallObject; LinkMK has no case and gives
                            // Else.
                            case CommandSubGroup.Jump:
                                switch (branchOption)
                                {
                                    case BranchOption.GoTo:
                                        naviCmdType = NaviCmdType.JumpTitle;
                                        break;
                                    case BranchOption.Reserved:
                                        naviCmdType = NaviCmdType.JumpObject;
                                        break;
                                    case BranchOption.CallTitle:
                                        naviCmdType = NaviCmdType.CallTitle;
                                        break;
                                    case BranchOption.Break:
                                        naviCmdType = NaviCmdType.CallObject;
                                        break;
                                    case BranchOption.Resume:
                                        naviCmdType = NaviCmdType.Resume;
                                        break;
                                }
                                break;

                            // Only the position in this switch decides the command, so option
                            // names need not match: Resume gives LinkPI and CallTitle gives
                            // TerminatePL. For example, Branch, Play, CallTitle yields
                            // TerminatePL.
                            case CommandSubGroup.Play:
                                switch (branchOption)
                                {
                                    case BranchOption.Reserved:
                                        naviCmdType = NaviCmdType.PlayPL;
                                        break;
                                    case BranchOption.GoTo:
                                        naviCmdType = NaviCmdType.PlayPLatPI;
                                        break;
                                    case BranchOption.Break:
                                        naviCmdType = NaviCmdType.PlayPLatMK;
                                        break;
                                    case BranchOption.Resume:
                                        naviCmdType = NaviCmdType.LinkPI;
                                        break;
                                    case BranchOption.LinkMK:
                                        naviCmdType = NaviCmdType.LinkMK;
                                        break;
                                    case BranchOption.CallTitle:
                                        naviCmdType = NaviCmdType.TerminatePL;
                                        break;
                                }
                                break;
                        }
                        break;

                    // The Compare group ignores commandSubGroup and reads only compareOption; an
                    // option without a case, such as Reserved, gives Else.
                    case CommandGroup.Compare:
                        switch (compareOption)
                        {
                            case CompareOption.BC:
                                naviCmdType = NaviCmdType.BC;
                                break;
                            case CompareOption.EQ:
                                naviCmdType = NaviCmdType.EQ;
                                break;
                            case CompareOption.NE:
                                naviCmdType = NaviCmdType.NE;
                                break;
                            case CompareOption.GE:
                                naviCmdType = NaviCmdType.GE;
                                break;
                            case CompareOption.GT:
                                naviCmdType = NaviCmdType.GT;
                                break;
                            case CompareOption.LE:
                                naviCmdType = NaviCmdType.LE;
                                break;
                            case CompareOption.LT:
                                naviCmdType = NaviCmdType.LT;
                                break;
                        }
                        break;

                    // The Set group reads only setOption, interpreted per subgroup; a subgroup
                    // other than Set or Jump gives Else.
                    case CommandGroup.Set:
                        switch (commandSubGroup)
                        {
                            // Each arithmetic or bitwise option maps to the command of the same
                            // name; SetMessageBD and SetStatusBD have no case here and give Else.
                            case CommandSubGroup.Set:
                                switch (setOption)
                                {
                                    case SetOption.Move:
                                        naviCmdType = NaviCmdType.Move;
                                        break;
                                    case SetOption.Swap:
                                        naviCmdType = NaviCmdType.Swap;
                                        break;
                                    case SetOption.Add:
                                        naviCmdType = NaviCmdType.Add;
                                        break;
                                    case SetOption.Sub:
                                        naviCmdType = NaviCmdType.Sub;
                                        break;
                                    case SetOption.Mul:
                                        naviCmdType = NaviCmdType.Mul;
                                        break;
                                    case SetOption.Div:
                                        naviCmdType = NaviCmdType.Div;
                                        break;
                                    case SetOption.Mod:
                                        naviCmdType = NaviCmdType.Mod;
                                        break;
                                    case SetOption.Rnd:
                                        naviCmdType = NaviCmdType.Rnd;
                                        break;
                                    case SetOption.And:
                                        naviCmdType = NaviCmdType.And;
                                        break;
                                    case SetOption.Or:
                                        naviCmdType = NaviCmdType.Or;
                                        break;
                                    case SetOption.Xor:
                                        naviCmdType = NaviCmdType.Xor;
                                        break;
                                    case SetOption.BitSet:
                                        naviCmdType = NaviCmdType.BitSet;
                                        break;
                                    case SetOption.BitClear:
                                        naviCmdType = NaviCmdType.BitClear;
                                        break;
                                    case SetOption.ShiftLeft:
                                        naviCmdType = NaviCmdType.ShiftLeft;
                                        break;
                                    case SetOption.ShiftRight:
                                        naviCmdType = NaviCmdType.ShiftRight;
                                        break;
                                }
                                break;

                            // Under the Jump subgroup the same set options are reused for system
                            // commands. For example, Set, Jump, Div yields SetSecondaryStream,
                            // while Or, Xor, BitSet, BitClear, ShiftLeft and ShiftRight have no
                            // case and give Else.
                            case CommandSubGroup.Jump:
                                switch (setOption)
                                {
                                    case SetOption.Move:
                                        naviCmdType = NaviCmdType.SetStream;
                                        break;
                                    case SetOption.Swap:
                                        naviCmdType = NaviCmdType.SetNVTimer;
                                        break;
                                    case SetOption.Add:
                                        naviCmdType = NaviCmdType.SetButtonPage;
                                        break;
                                    case SetOption.Sub:
                                        naviCmdType = NaviCmdType.EnableButton;
                                        break;
                                    case SetOption.Mul:
                                        naviCmdType = NaviCmdType.DisableButton;
                                        break;
                                    case SetOption.Div:
                                        naviCmdType = NaviCmdType.SetSecondaryStream;
                                        break;
                                    case SetOption.Mod:
                                        naviCmdType = NaviCmdType.PopupMenuOff;
                                        break;
                                    case SetOption.Rnd:
                                        naviCmdType = NaviCmdType.StillOn;
                                        break;
                                    case SetOption.And:
                                        naviCmdType = NaviCmdType.StillOff;
                                        break;
                                    case SetOption.SetMessageBD:
                                        naviCmdType = NaviCmdType.SetMessageBD;
                                        break;
                                    case SetOption.SetStatusBD:
                                        naviCmdType = NaviCmdType.SetStatusBD;
                                        break;
                                }
                                break;
                        }
                        break;
                }

                // Nothing is cached; each read walks the switches again from the current field
                // values.
                return (naviCmdType);
            }
        }
    }
}
