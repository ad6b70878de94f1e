namespace QuareTor.Library.VideoDec
{
    /// <summary>
    /// Native sample grabber callback (an ISampleGrabberCB) that fills a BufferCBParam. Module
    /// reaches it by offset only: the pointer to its BufferCBParam is at 16.
    /// </summary>
    internal struct IGetBufferCB
    {
    }
}
