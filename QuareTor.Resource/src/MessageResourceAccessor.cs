/*
 * Serves message text from one shared ErrorResource. CreateMessageResource must run before
 * lookups, and GetMessage looks keys up through that resource. It returns an empty string when the
 * resource is missing or the lookup gives null.
 */
namespace QuareTor.Resource
{
    public class MessageResourceAccessor
    {
        #region Member
        private static MessageResourceAccessor m_instance = new MessageResourceAccessor();
        private static ErrorResource m_resource;
        #endregion

        #region public method

        /// <summary>
        /// リソースクラスを生成する
        /// </summary>
        /// <param name="resPath"></param>
        public static void CreateMessageResource(string resPath)
        {
            // Only the first call's path takes effect, and later calls keep the existing resource.
            if (m_resource == null)
            {
                m_resource = new ErrorResource(resPath);
            }
        }

        /// <summary>
        /// メッセージリソースの取得を要求する
        /// </summary>
        /// <param name="msgkey"></param>
        /// <returns></returns>
        public static string GetMessage(string msgkey)
        {
            string returnValue = null;

            if (m_resource != null)
            {
                returnValue = m_resource.GetStringFromErrorKey(msgkey);
            }

            // Null from either cause becomes "".
            if (returnValue == null)
            {
                returnValue = "";
            }

            return returnValue;
        }
        #endregion
        #region private constructor

        private MessageResourceAccessor()
        {
        }
        #endregion
    }
}
