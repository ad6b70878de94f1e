using System;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// Summary description for BDJParameterInfo.
    /// </summary>
    [Serializable]
    public class BDJParameterInfo
    {
        /// <summary>
        /// Stored as one string; the count below is taken from its character length.
        /// </summary>
        string m_parameter;
        public BDJParameterInfo()
        {

        }
        #region "Properties"
        /// <summary>
        /// Gets the number of parameters.
        /// </summary>
        /// <value>The number of parameters.</value>
        public byte		NumberOfParameters
        {
            // A null parameter gives 0; otherwise the string length is truncated to a byte, so 256
            // characters report 0.
            get
            {
                if(Parameter == null)
                    return 0;
                return (byte)Parameter.Length;
            }
        }
        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public string		Parameter
        {
            get { return this.m_parameter; }
            set { this.m_parameter = value; }
        }
        #endregion
    }
}
