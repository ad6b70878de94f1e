/*
 * Enumerates reasons carried with command manager events, with explicit values from None at 0
 * through 7.
 */
namespace QuareTor.UI.Common.Commands
{
    /// <summary>
    /// CommandManager‚Ì̧‚Ì‚½‚è—p‚¢‚é‚à‚Ì
    /// </summary>
    public enum CommandManagerEventReason
    {
        None = 0,
        BeforeExec = 1,
        ExecFailed = 2,
        AfterExec = 3,
        CommandAdded = 4,
        CommandArgumentSetRequested = 5,
        CommandIconSetRequested = 6,
        CommandCaptionSetRequested = 7
    }
}
