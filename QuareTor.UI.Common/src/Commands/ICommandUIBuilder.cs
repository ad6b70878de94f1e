/*
 * Contract for a builder that exposes root keys and a hook; SetCommandUIBuilderHook takes a new
 * hook and returns an ICommandUIBuilderHook.
 */
namespace QuareTor.UI.Common.Commands
{
    /// <summary>
    /// MenueBuilder~ToolbarBuilder‚ÌAI“I‚Ü‚Æ‚ß
    /// </summary>
    public interface ICommandUIBuilder
    {
        string[] RootKeys
        {
            get;
        }

        ICommandUIBuilderHook CommandUIBuilderHook
        {
            get;
        }

        ICommandUIBuilderHook SetCommandUIBuilderHook(ICommandUIBuilderHook newHook);
    }
}
