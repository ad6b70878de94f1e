/*
 * Contract to query a command's state and to run it; ref parameters let the handler update the
 * state, the result and a consumed flag.
 */
namespace QuareTor.UI.Common.Commands
{
    /// <summary>
    /// CommandHandler‚ÌAI“I‚Ü‚Æ‚ß
    /// </summary>
    public interface ICommandHandler
    {
        void QueryCommandState(string command, string category, object argument, ref CommandState state);

        void ExecCommand(string command, string category, object argument, ref object result, ref bool consumed);
    }

}
