/*
 * Mutable value record that ties a clip stream's ID to its parent object and its clip indexes.
 */
using System;

namespace QuareTor.Common
{
    public struct StreamCombInfo
    {
        public ObjectType ParentObjType;
        public Int64 ParentObjID;
        public int ClipIdx;
        public int ClipStreamTypeIdx;
        public Int64 ClipStreamID;
    }
}
