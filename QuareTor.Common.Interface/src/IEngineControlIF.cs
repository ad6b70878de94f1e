using System.Collections;
using QuareTor.Common.Error;

namespace QuareTor.Common.Interface
{
    /// <summary>
    /// Interface of the editor engines (scenario, stream, data, subtitle, menu, effect).
    /// EventMng asks each engine in turn whether an object may be updated.
    /// </summary>
    public interface IEngineControlIF
    {
        /// <summary>
        /// Checks whether oldObj may be replaced by newObj. The engine adds the objects whose
        /// references it adjusted to updateObjectList, and the matching messages to updateMsgList.
        /// </summary>
        AuthAppResult IsObjectUpdatable(object oldObj, object newObj, ArrayList updateObjectList, ArrayList updateMsgList);
    }
}
