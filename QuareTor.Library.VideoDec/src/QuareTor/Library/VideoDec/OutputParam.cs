/*
 * Holds one result Bitmap and releases it on Dispose, then clears the field so a second Dispose
 * call does nothing.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace QuareTor.Library.VideoDec
{
    public class OutputParam : IDisposable
    {
        public Bitmap bitmap = null;

        #region IDisposable 成员

        public virtual void Dispose()
        {
            if (null != this.bitmap)
            {
                ((Image)this.bitmap).Dispose();
            }
            this.bitmap = null;


        }

        #endregion
    }
}
