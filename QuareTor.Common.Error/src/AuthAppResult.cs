/*
 * Records the outcome of an operation as a result code, a message and an optional target made of
 * an asset ID and an object type. A result counts as success only when its code equals Success,
 * and as a warning when the code's integer value is -10000 or lower. Clear and the two-argument
 * SetErrorInfo reset the target to -1 and Unknown, while SetTargetInfo changes the target alone.
 */
using System;

namespace QuareTor.Common.Error
{
    public class AuthAppResult
    {
        protected AuthAppResultCode m_resultCode;
        protected string m_message;      
        protected long m_targetAssetID;
        protected ObjectType m_targetObjectType;

        public AuthAppResultCode Code
        {
            get { return m_resultCode; }
            set { m_resultCode = value; }
        }
        public string Message
        {
            get { return m_message; }
            set { m_message = value; }
        }
        public long TargetAssetID
        {
            get { return m_targetAssetID; }
            set { m_targetAssetID = value; }
        }
        public ObjectType TargetObjectType
        {
            get { return m_targetObjectType; }
            set { m_targetObjectType = value; }
        }
        public bool IsResultSuccess
        {
            get
            {
                if( m_resultCode == AuthAppResultCode.Success )
                    return true;
                return false;
            }
        }
        public bool IsResultWarning
        {
            get
            {
                // The value -10e3 is the double -10000, so the int compares as a double: code
                // -10000 is a warning, -9999 is not.
                if( Convert.ToInt32( m_resultCode ) <= -10e3 )
                    return true;
                return false;
            }
        }

        public AuthAppResult( AuthAppResultCode resultCode )
        {
            m_resultCode = resultCode;
            m_message = "";
            // An asset ID of -1 together with ObjectType.Unknown marks "no target", the same pair
            // that Clear and the two-argument SetErrorInfo write.
            m_targetAssetID = -1;
            m_targetObjectType = ObjectType.Unknown;
        }

        public void Clear()
        {
            m_resultCode = AuthAppResultCode.Success;
            m_message = "";
            m_targetAssetID = -1;
            m_targetObjectType = ObjectType.Unknown;
        }

        public void SetErrorInfo( AuthAppResultCode code, long assetID, ObjectType objectType, string message )
        {
            m_resultCode = code;
            m_message = message;
            m_targetAssetID = assetID;
            m_targetObjectType = objectType;
        }

        public void SetErrorInfo( AuthAppResultCode code, string message )
        {
            m_resultCode = code;
            m_message = message;
            // The target is reset here so a target set by an earlier call does not stay attached
            // to the new code.
            m_targetAssetID = -1;
            m_targetObjectType = ObjectType.Unknown;
        }

        public void SetTargetInfo( long assetID, ObjectType objectType )
        {
            m_targetAssetID = assetID;
            m_targetObjectType = objectType;
        }

        /// <summary>
        /// This uses the same -10000 threshold as IsResultWarning, so a change to one has to be
        /// made in both to keep them agreeing.
        /// </summary>
        static public bool IsWarningResultCode( AuthAppResultCode code )
        {
            if( Convert.ToInt32( code ) <= -10e3 )
                return true;
            return false;
        }
    }
}
