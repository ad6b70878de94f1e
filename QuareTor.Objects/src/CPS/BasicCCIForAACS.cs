/*
 * Holds one AACS basic CCI record. The constructor sets the inherited type and data-length fields,
 * and five properties read and write the copy-control values, each of which starts at a fixed
 * default.
 */
namespace QuareTor.Objects.CPS {
    public class BasicCCIForAACS : CCIandOtherInfo {
        //Reserved 7
        private DefineCpsValue.DigitalOnlyToken m_DigitalOnlyToken = DefineCpsValue.DigitalOnlyToken.AnalogDigitalOutputs;
        private DefineCpsValue.EPN m_EPN = DefineCpsValue.EPN.EPN_Unasserted;
        private DefineCpsValue.CCI m_CCI = DefineCpsValue.CCI.NeverCopy;
        //Reserved 37
        private DefineCpsValue.ImageConstraintToken m_ImageConstraintToken = DefineCpsValue.ImageConstraintToken.HighDefinitionAnalogForm;
        private DefineCpsValue.APS m_APS = DefineCpsValue.APS.CopyControlNotAsserted;

        /// <summary>
        /// Stamps type code 0x0101 and length 132 (128 + 4) into the base fields, so code reading
        /// only the base class can tell which record kind this is.
        /// </summary>
        public BasicCCIForAACS() {
            CCIAndOtherInfoType = DefineCpsValue.CCIAndOtherInfoType.BasicCCIForAACS;
            CCIAndOtherInfoDataLength = DefineCpsValue.CCIAndOtherInfoDatalength.BasicCCIAACS;
        }
        //Properties
        public DefineCpsValue.DigitalOnlyToken DigitalOnlyToken { get { return m_DigitalOnlyToken; } set { m_DigitalOnlyToken = value; } }
        public DefineCpsValue.EPN EPN { get { return m_EPN; } set { m_EPN = value; } }
        public DefineCpsValue.CCI CCI { get { return m_CCI; } set { m_CCI = value; } }
        public DefineCpsValue.ImageConstraintToken ImageConstraintToken { get { return m_ImageConstraintToken; } set { m_ImageConstraintToken = value; } }
        public DefineCpsValue.APS APS { get { return m_APS; } set { m_APS = value; } }        
    }
}
