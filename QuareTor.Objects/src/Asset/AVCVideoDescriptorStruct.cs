/*
 * Serializable value type gathering the flags of an AVC video descriptor; every field is a bool
 * except the compatibility byte.
 */
using System;

namespace QuareTor.Objects.Asset
{
    [Serializable]
    public struct AVCVideoDescriptorStruct
    {
        /**************/
        // AVCDescriptor
        public bool bConstraintSet0Flag;
        public bool bConstraintSet1Flag;
        public bool bConstraintSet2Flag;
        public byte AVCCompatibleFlags;
        public bool bAVCStillPresent;
		public bool bAVC24HourPictureFiag;
		/**************/
    }
}
