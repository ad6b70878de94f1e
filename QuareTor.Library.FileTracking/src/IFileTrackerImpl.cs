/*
 * Backing contract that FileTracker forwards each ID lookup to once registered.
 */
using QuareTor.Objects;

namespace QuareTor.Library.FileTracking
{
    public interface IFileTrackerImpl
    {
        FileState GetFileStateByID(long id);
    }
}
