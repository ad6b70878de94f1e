using System.Xml.Serialization;
namespace QuareTor.Xml.BDCMFMaker
{
    /// <remarks/>
    [System.Serializable()]
    public enum extProcessCMFProcess
    {

        /// <remarks/>
        V,

        /// <remarks/>
        A,

        /// <remarks/>
        B,

        /// <remarks/>
        C,

        /// <remarks/>
        D,

        /// <remarks/>
        DK,

        /// <remarks/>
        Partial,

        /// <remarks/>
        P,
    }

    /// <remarks/>
    [System.Serializable()]
    public enum fUSEorNONE
    {

        /// <remarks/>
        USE,

        /// <remarks/>
        NONE,
    }

    /// <remarks/>
    [System.Serializable()]
    public enum fRegionValue
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Not applicable")]
        Notapplicable,

        /// <remarks/>
        Allowed,

        /// <remarks/>
        Limited,

        /// <remarks/>
        Prohibited,
    }
}
