/*
 * Contract for looking up a file's state by its numeric ID.
 */
using QuareTor.Objects;

namespace QuareTor.Library.FileTracking
{
    public interface IFileTracker
    {
        FileState GetFileStateByID(long id);
    }
}
