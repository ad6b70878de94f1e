/*
 * One navigation command: its type, two operands and a conditional flag.
 */
namespace QuareTor.Objects.BD
{
    public struct NaviCmdUIInf
    {
        public NaviCmdType type;

        public NaviCmdOperand operand1;

        public NaviCmdOperand operand2;

        public bool IsConditionalCmd;
    }
}
