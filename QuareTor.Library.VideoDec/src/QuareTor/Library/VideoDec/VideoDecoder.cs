/*
 * Keeps raw pointers to a DirectShow filter graph, its control, seeking and event interfaces, and
 * its filters, all set to null on construction. It also converts a frame, given as a bitmap info
 * header plus pixel bytes, into a vertically flipped 24-bit Bitmap stored in an OutputParam.
 */
using System;
using QuareTor.Library.VideoDec;
using System.Drawing;

namespace QuareTor.Library.VideoDec
{
    public unsafe partial class VideoDecoder : IDisposable
    {
        private IGraphBuilder* m_IGraphBuilder;

        private CAsyncFilter* m_sourceFilter;

        private IMediaControl* m_IMediaControl;

        private IMediaSeeking* m_IMediaSeeking;

        private IMediaEvent* m_IMediaEvent;

        private IBaseFilter* m_SonicHDDemuxer;

        private IBaseFilter* m_SonicHdVideoDecoder;

        private IBaseFilter* m_grabFilter;

        private ISampleGrabber* m_ISampleGrabber;

        private IBaseFilter* m_nullRendererFilter;

        private bool m_isInitCom;

        private bool m_bLocalLoad;

        //将位图信息头与位图数据转成位图
        private int CrateBitmap(tagBITMAPINFOHEADER* headerBuf, byte* rowDataBuf, int bufSize, OutputParam outputParam)
        {
            int result;
            try
            {
                // Width and height come straight from the header; a zero or negative height makes
                // the Bitmap constructor throw, which lands in the catch and yields -1.
                outputParam.bitmap = new Bitmap(headerBuf->biWidth, headerBuf->biHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Rectangle rect = new Rectangle(0, 0, headerBuf->biWidth, headerBuf->biHeight);
                System.Drawing.Imaging.BitmapData bmpData = outputParam.bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                IntPtr intPtr = bmpData.Scan0;
                byte* numPtr = (byte*)intPtr.ToPointer();
                // Stride is each row padded to a multiple of four bytes, so width 3 and height 2
                // give 12 times 2 = 24 bytes of capacity.
                long capacity = (long)Math.Abs(bmpData.Stride) * bmpData.Height;
                // The copy is byte for byte with no row repacking, so the source must already use
                // the same padding; taking the smaller size keeps writes inside both buffers.
                int copyLimit = bufSize < capacity ? bufSize : (int)capacity;
                for (int num = 0; num < copyLimit; num++)
                {
                    numPtr[num] = rowDataBuf[num];
                }
                ((Bitmap)outputParam.bitmap).UnlockBits(bmpData);
                ((Image)outputParam.bitmap).RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipY);
            }
            catch (Exception)
            {
                // Discarding the partial bitmap means a caller that gets -1 finds bitmap null.
                if (null != outputParam.bitmap)
                {
                    ((Image)outputParam.bitmap).Dispose();
                    outputParam.bitmap = null;
                }
                result = -1;
                return result;
            }
            result = 0;
            return result;
        }

        public VideoDecoder()
        {
            m_IGraphBuilder = null;
            m_sourceFilter = null;
            m_IMediaControl = null;
            m_IMediaSeeking = null;
            m_IMediaEvent = null;
            m_SonicHDDemuxer = null;
            m_SonicHdVideoDecoder = null;
            m_grabFilter = null;
            m_ISampleGrabber = null;
            m_nullRendererFilter = null;
            m_bLocalLoad = true;
        }

        #region IDisposable 成员

        public virtual void Dispose()
        {
        }

        #endregion
    }
}
