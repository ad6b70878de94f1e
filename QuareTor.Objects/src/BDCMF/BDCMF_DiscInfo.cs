///////////////////////////////////////////////////////////
//  BDCMF_DiscInfo.cs
//  Implementation of BDCMF_DiscInfo, BDCMF_DiscInfo_DiscType, BDCMF_DiscInfo_LayerInfo and BDCMF_DiscInfo_BDInfo
//  Created on:      11-Dec-2009 09:10:26
///////////////////////////////////////////////////////////

using System;

namespace QuareTor.Objects.BDCMF
{
    /// <summary>
    /// BDCMF Asset
    /// 2.1.2.2
    /// </summary>
    /// <see cref="QuareTor.Objects.BDCMF.BDCMF_DiscInfo_DiscType"/>
    /// <see cref="QuareTor.Objects.BDCMF.BDCMF_DiscInfo_LayerInfo"/>
    /// <see cref="QuareTor.Objects.BDCMF.BDCMF_DiscInfo_BDInfo"/>
    public class BDCMF_DiscInfo
    {
        /// <summary>
        /// Disc Type
        /// </summary>
        private BDCMF_DiscInfo_DiscType m_DiscType = null;

        /// <summary>
        /// Layer Info
        /// </summary>
        private BDCMF_DiscInfo_LayerInfo m_LayerInfo = null;

        /// <summary>
        /// BD Info
        /// </summary>
        private BDCMF_DiscInfo_BDInfo m_BDInfo = null;

        /// <summary>
        /// Note
        /// </summary>
        private string m_Note = null;  //<=> 文字列

        /// <summary>
        /// Disc Type
        /// </summary>
        public BDCMF_DiscInfo_DiscType DiscType { get { return this.m_DiscType; } }

        /// <summary>
        /// Layer Info
        /// </summary>
        public BDCMF_DiscInfo_LayerInfo LayerInfo { get { return this.m_LayerInfo; } }

        /// <summary>
        /// BD Info
        /// </summary>
        public BDCMF_DiscInfo_BDInfo BDInfo { get { return this.m_BDInfo; } }

        /// <summary>
        /// Note
        /// </summary>
        public string Note { get { return this.m_Note; } set { this.m_Note = value; } }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_DiscInfo()
        {
            this.Init();
        }

        /// <summary>
        /// Init()
        /// </summary>
        public void Init()
        {
            // Replacing the children here means that references obtained before Init no longer
            // reflect this object's state.
            m_DiscType = new BDCMF_DiscInfo_DiscType();
            m_LayerInfo = new BDCMF_DiscInfo_LayerInfo();
            m_BDInfo = new BDCMF_DiscInfo_BDInfo();
            m_Note = null;
        }

        /// <summary>
        /// Judgement of the equality with BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        /// <returns>Result of judgement</returns>
        public bool IsSame(BDCMF_DiscInfo asset)
        {
            // Equality covers disc type, BD info and note; layer info holds no data and is not
            // compared.
            if (!m_DiscType.IsSame(asset.DiscType))
            {
                return false;
            }

            if (!m_BDInfo.IsSame(asset.BDInfo))
            {
                return false;
            }

            if (m_Note != asset.Note)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copy of BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        public void Copy(BDCMF_DiscInfo asset)
        {
            // The child objects are filled in place rather than replaced, so references already
            // handed out through DiscType and BDInfo stay valid.
            m_DiscType.Copy(asset.DiscType);
            m_BDInfo.Copy(asset.BDInfo);
            m_Note = asset.Note;
        }
    }

    /// <summary>
    /// BDCMF Asset - Disc Type
    /// </summary>
    public class BDCMF_DiscInfo_DiscType
    {
        /// <summary>
        /// BD Type - Text of BD Type
        /// </summary>
        private static readonly string BDTypeText_BD = "BD";

        /// <summary>
        /// Hybrid Type - Text of NOHYBRID(Disc Size 12cm only)
        /// </summary>
        private static readonly string HybridTypeText_NOHYBRID = "NOHYBRID";

        /// <summary>
        /// Hybrid Type - Text of CD-ROM Hybrid
        /// </summary>
        private static readonly string HybridTypeText_CDRO = "CD RO";
        /// <summary>
        /// Hybrid Type - Text of DVD-ROM Hybrid
        /// </summary>
        private static readonly string HybridTypeText_DVDRO = "DVD RO";

        /// <summary>
        /// 一般的な種類
        /// </summary>
        private const string m_GeneralType = "BD-ROM";

        /// <summary>
        /// BD Type
        /// </summary>
        private BDTypeType m_BDType = BDTypeType.BD;

        /// <summary>
        /// Hybrid Type
        /// </summary>
        private HybridTypeType m_HybridType = HybridTypeType.NOHYBRID;

        /// <summary>
        /// Disk Size Value
        /// </summary>
        private int m_DiscSize = 12;


        /// <summary>
        /// General Type
        /// </summary>
        public string GeneralType { get { return BDCMF_DiscInfo_DiscType.m_GeneralType; } }  //<=> 活性不可

        /// <summary>
        /// BD Type
        /// </summary>
        public BDTypeType BDType { get { return this.m_BDType; } set { this.m_BDType = value; } }  //<=> プルダウン[ BD ]

        /// <summary>
        /// BD Type - text
        /// </summary>
        public string BDType_Text 
        {
            get
            {
                // This uses the enum name, so BD9 shows as "BD9", which is not in the choice list.
                return m_BDType.ToString();
            }
            set
            {
                // Only the exact text "BD" selects BD. Any other text, including null, maps to
                // BD9, even though the choice list offers only "BD".
                if (value == BDTypeType.BD.ToString())
                {
                    m_BDType = BDTypeType.BD;
                }
                else
                {
                    m_BDType = BDTypeType.BD9;
                }
            }
        }

        /// <summary>
        /// Hybrid Type
        /// </summary>
        public HybridTypeType HybridType { get { return this.m_HybridType; } set { this.m_HybridType = value; } }

        /// <summary>
        /// Hybrid Type
        /// </summary>
        public string HybridType_Text 
        { 
            get
            {
                string result = null;
                if (m_HybridType == HybridTypeType.CD_RO)
                {
                    result = BDCMF_DiscInfo_DiscType.HybridTypeText_CDRO;
                }
                else if (m_HybridType == HybridTypeType.DVD_RO)
                {
                    result = BDCMF_DiscInfo_DiscType.HybridTypeText_DVDRO;
                }
                else
                {
                    result = BDCMF_DiscInfo_DiscType.HybridTypeText_NOHYBRID;
                }
                return result;
            }
            // Matching is exact and case-sensitive; unknown text or null falls back to NOHYBRID.
            set
            {
                if (value == BDCMF_DiscInfo_DiscType.HybridTypeText_CDRO)
                {
                    m_HybridType = HybridTypeType.CD_RO;
                }
                else if (value == BDCMF_DiscInfo_DiscType.HybridTypeText_DVDRO)
                {
                    m_HybridType = HybridTypeType.DVD_RO;
                }
                else
                {
                    m_HybridType = HybridTypeType.NOHYBRID;
                }
            }
        }

        /// <summary>
        /// Disc Size
        /// </summary>
        public int DiscSize { get { return this.m_DiscSize; } set { this.m_DiscSize = value; } }  //<=> プルダウン[ 12cm ]

        public string DiscSize_Text
        {
            get
            {
                // For example, 12 gives "12cm", which the setter reads back as 12.
                return m_DiscSize.ToString() + "cm";
            }
            set
            {
                // The text must start with two digits, such as "12cm", because only its first two
                // characters are parsed; a shorter string makes Substring throw and non-digits
                // make int.Parse throw, and m_DiscSize stays unchanged in both cases.
                string sizeStr = value.Substring(0,2);
                m_DiscSize = int.Parse(sizeStr);
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_DiscInfo_DiscType()
        {
        }

        /// <summary>
        /// BD Type Items for ComboBox
        /// </summary>
        public string[] GetComboBoxItems_BDType()
        {
            string[] result =
            {
                BDCMF_DiscInfo_DiscType.BDTypeText_BD
            };
            return result;
        }

        /// <summary>
        /// Hybrid Type Items for ComboBox
        /// </summary>
        public string[] GetComboBoxItems_HybridType()
        {
            string[] result = 
            {
                BDCMF_DiscInfo_DiscType.HybridTypeText_NOHYBRID,
                BDCMF_DiscInfo_DiscType.HybridTypeText_CDRO,
                BDCMF_DiscInfo_DiscType.HybridTypeText_DVDRO
            };
            return result;
        }

        /// <summary>
        /// Judgement of the equality with BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        /// <returns>Result of judgement</returns>
        public bool IsSame(BDCMF_DiscInfo_DiscType asset)
        {
            // Only the hybrid type is compared; BD type and disc size do not affect equality.
            if (m_HybridType != asset.HybridType)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copy of BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        public void Copy(BDCMF_DiscInfo_DiscType asset)
        {
            // Only the hybrid type is copied; BD type and disc size keep the target's values.
            m_HybridType = asset.HybridType;
        }

        /// <summary>
        /// BD Type
        /// </summary>
        public enum BDTypeType : int
        { 
            BD = 0, 
            BD9 = 1 
        }
        /// <summary>
        /// Hybrid Type
        /// </summary>
        public enum HybridTypeType : int 
        { 
            NOHYBRID = 0, 
            CD_RO = 1, 
            DVD_RO = 2 
        }
    }

    /// <summary>
    /// Layer Info
    /// </summary>
    public class BDCMF_DiscInfo_LayerInfo
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_DiscInfo_LayerInfo()
        {
        }
    }

    /// <summary>
    /// BD Info
    /// </summary>
    public class BDCMF_DiscInfo_BDInfo
    {
        /// <summary>
        /// Density
        /// </summary>
        private int m_Density = 25;

        /// <summary>
        /// ROM Mark
        /// </summary>
        private BDCMFAsset.UseNoneFlg m_ROM_Mark = new BDCMFAsset.UseNoneFlg(BDCMFAsset.UseNoneFlg.UseNone.USE);

        /// <summary>
        /// BCA Idnfo
        /// </summary>
        private BDCMF_DiscInfo_BDInfo_BCAInfo m_bcaInfo = null;

        /// <summary>
        /// Density
        /// </summary>
        public int Density
        {
            get
            {
                return this.m_Density;
            }
            set
            {
                this.m_Density = value;
            }
        }

        public string Density_Text
        {
            get
            {
                // For example, 25 gives "25G".
                return m_Density.ToString() + "G";
            }
            set
            {
                // Only the first two characters are parsed, so "25G" gives 25 and "50G" gives 50;
                // a density of three or more digits such as "100G" would be read as 10, and text
                // shorter than two characters or starting with non-digits throws before m_Density
                // is touched.
                string densityStr = value.Substring(0, 2);
                m_Density = int.Parse(densityStr);
            }
        }

        /// <summary>
        /// ROM Mark
        /// </summary>
        public BDCMFAsset.UseNoneFlg.UseNone ROM_Mark { get { return this.m_ROM_Mark.Value; } set { this.m_ROM_Mark.Value = value; } }  //<=> プルダウン[ ROM Mark : USE, NONE ]

        public string ROM_Mark_Text { get { return this.m_ROM_Mark.Text; } set { this.m_ROM_Mark.Text = value; } }

        /// <summary>
        /// BCA Info
        /// </summary>
        public BDCMF_DiscInfo_BDInfo_BCAInfo BCAInfo { get { return this.m_bcaInfo; } }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_DiscInfo_BDInfo()
        {
            m_bcaInfo = new BDCMF_DiscInfo_BDInfo_BCAInfo();
        }

        /// <summary>
        /// Judgement of the equality with BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        /// <returns>Result of judgement</returns>
        public bool IsSame(BDCMF_DiscInfo_BDInfo asset)
        {
            // Only the BCA info is compared; density and ROM mark do not affect equality.
            if (!m_bcaInfo.IsSame(asset.BCAInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copy of BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        public void Copy(BDCMF_DiscInfo_BDInfo asset)
        {
            // Only the BCA info is copied; density and ROM mark keep the target's values.
            m_bcaInfo.Copy(asset.BCAInfo);
        }
    }//end BDCMF_DiscInfo_BDInfo

    /// <summary>
    /// BCA Info
    /// Section 2.1.2.2.3.2
    /// </summary>
    public class BDCMF_DiscInfo_BDInfo_BCAInfo
    {
        /// <summary>
        /// BCA Descriptor Type - Text of No BCA Code
        /// </summary>
        private static readonly string BCADescriptorText_NoBCACode = "0(no BCA-code)";

        /// <summary>
        /// BCA Descriptor Type - Text of BCA Code Present
        /// </summary>
        private static readonly string BCADescriptorText_BCACodePresent = "1(BCA-code present)";

        /// <summary>
        /// PMSN Type - Text of USE NORM（16BYTE)
        /// </summary>
        private static readonly string PMSNText_Use_Norm = "USE-NORM";

        /// <summary>
        /// PMSN Type - Text of USE UG（32bytes)
        /// </summary>
        private static readonly string PMSNText_Use_UG = "USE-UG";

        /// <summary>
        /// PMSN Type - Text of NONE
        /// </summary>
        private static readonly string PMSNText_None = "NONE";

        /// <summary>
        /// BCA-ID Type - Text of USE16
        /// </summary>
        private static readonly string BCAIDText_16 = "USE16";

        /// <summary>
        /// BCA-ID Type - Text of USE32
        /// </summary>
        private static readonly string BCAIDText_32 = "USE32";

        /// <summary>
        /// BCA-ID Type - Text of NONE
        /// </summary>
        private static readonly string BCAIDText_None = "NONE";

        /// <summary>
        /// BCA Descriptor Type - No BCA Code
        /// </summary>
        private BCADescriptorType m_BCADescriptor = BCADescriptorType.NoBCACode;

        /// <summary>
        /// BDI Flag
        /// </summary>
        private BDCMFAsset.UseNoneFlg m_BDI = new BDCMFAsset.UseNoneFlg(BDCMFAsset.UseNoneFlg.UseNone.NONE);

        /// <summary>
        /// PSMN
        /// </summary>
        private PMSNType m_PMSN = PMSNType.NONE;

        /// <summary>
        /// BCA-ID - Serial Number
        /// </summary>
        private BCAIDType m_BCAID_SN = BCAIDType.NONE;

        /// <summary>
        /// BCA-UD
        /// </summary>
        private BCAIDType m_BCAID_UD = BCAIDType.NONE;

        /// <summary>
        /// BCA Descriptor Type
        /// </summary>
        public BCADescriptorType BCADescriptor
        {
            get
            {
                return this.m_BCADescriptor;
            }
            // Setting the descriptor resets all four dependent fields to a fixed default, so any
            // earlier BDI, PMSN or BCA-ID choices are lost even if the same descriptor is set
            // again. Set the descriptor first and the other fields after it.
            set
            {
                m_BCADescriptor = value;

                // With no BCA code, everything is NONE, which gives a size of 0 in IsValid.
                if (this.m_BCADescriptor == BCADescriptorType.NoBCACode)
                {
                    this.m_BDI.Value = BDCMFAsset.UseNoneFlg.UseNone.NONE;
                    this.m_PMSN = PMSNType.NONE;
                    this.m_BCAID_SN = BCAIDType.NONE;
                    this.m_BCAID_UD = BCAIDType.NONE;
                }
                else
                {
                    // With a BCA code present, the default is BDI USE plus PMSN USE-NORM, which
                    // gives a size of 2 in IsValid and leaves room for the ID fields.
                    this.m_BDI.Value = BDCMFAsset.UseNoneFlg.UseNone.USE;
                    this.m_PMSN = PMSNType.USE_NORM;
                    this.m_BCAID_SN = BCAIDType.NONE;
                    this.m_BCAID_UD = BCAIDType.NONE;
                }
            }
        }

        public string BCADescriptor_Text
        {
            get
            {
                if (m_BCADescriptor == BCADescriptorType.NoBCACode)
                {
                    return BDCMF_DiscInfo_BDInfo_BCAInfo.BCADescriptorText_NoBCACode;
                }
                else
                {
                    return BDCMF_DiscInfo_BDInfo_BCAInfo.BCADescriptorText_BCACodePresent;
                }
            }
            set
            {
                if (value == BDCMF_DiscInfo_BDInfo_BCAInfo.BCADescriptorText_NoBCACode)
                {
                    // The text goes through the BCADescriptor property, not the field, so choosing
                    // from the list also applies the dependent-field reset.
                    BCADescriptor = BCADescriptorType.NoBCACode;
                }
                else 
                {
                    // Any text other than the exact "no BCA-code" string, including null, selects
                    // BCACodePresent.
                    BCADescriptor = BCADescriptorType.BCACodePresent;
                }
            }
        }

        /// <summary>
        /// BDI Flag
        /// </summary>
        public BDCMFAsset.UseNoneFlg.UseNone BDI { get { return this.m_BDI.Value; } set { this.m_BDI.Value = value; } }

        public string BDI_Text { get { return this.m_BDI.Text; } set { this.m_BDI.Text = value; } }  //<=> プルダウン[ BDI : USE, NONE ]

        /// <summary>
        /// PSMN
        /// </summary>
        public PMSNType PMSN { get { return this.m_PMSN; } set { this.m_PMSN = value; } }

        public string PMSN_Text
        {
            get
            {
                string result = null;
                if (m_PMSN == PMSNType.USE_NORM)
                {
                    result = BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNText_Use_Norm;
                }
                else if (m_PMSN == PMSNType.USE_UG)
                {
                    result = BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNText_Use_UG;
                }
                else
                {
                    result = BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNText_None;
                }
                return result;
            }
            set
            {
                if (value == BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNText_Use_Norm)
                {
                    m_PMSN = PMSNType.USE_NORM;
                }
                else if (value == BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNText_Use_UG)
                {
                    m_PMSN = PMSNType.USE_UG;
                }
                else
                {
                    m_PMSN = PMSNType.NONE;
                }
            }
        }

        public BCAIDType BCAID_SN { get { return this.m_BCAID_SN; } set { this.m_BCAID_SN = value; } }

        public string BCAID_SN_Text
        {
            get
            {
                string result = null;
                if (m_BCAID_SN == BCAIDType.USE16)
                {
                    result = BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_16;
                }
                else if (m_BCAID_SN == BCAIDType.USE32)
                {
                    result = BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_32;
                }
                else
                {
                    result = BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_None;
                }
                return result;
            }
            set
            {
                if (value == BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_16)
                {
                    m_BCAID_SN = BCAIDType.USE16;
                }
                else if (value == BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_32)
                {
                    m_BCAID_SN = BCAIDType.USE32;
                }
                else
                {
                    m_BCAID_SN = BCAIDType.NONE;
                }
            }
        }

        public BCAIDType BCAID_UD { get { return this.m_BCAID_UD; } set { this.m_BCAID_UD = value; } }

        public string BCAID_UD_Text
        {
            get
            {
                string result = null;
                if (m_BCAID_UD == BCAIDType.USE16)
                {
                    result = BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_16;
                }
                else if (m_BCAID_UD == BCAIDType.USE32)
                {
                    result = BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_32;
                }
                else
                {
                    result = BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_None;
                }
                return result;
            }
            set
            {
                if (value == BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_16)
                {
                    m_BCAID_UD = BCAIDType.USE16;
                }
                else if (value == BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_32)
                {
                    m_BCAID_UD = BCAIDType.USE32;
                }
                else
                {
                    m_BCAID_UD = BCAIDType.NONE;
                }
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_DiscInfo_BDInfo_BCAInfo()
        {
        }

        /// <summary>
        /// BCA Descriptor Type Items for ComboBox
        /// </summary>
        public string[] GetComboBoxItems_BCADescriptor()
        {
            string[] result =
            {
                BCADescriptorText_NoBCACode,
                BCADescriptorText_BCACodePresent
            };
            return result;
        }

        /// <summary>
        /// PMSN Items for ComboBox
        /// </summary>
        public string[] GetComboBoxItems_PMSN()
        {
            string[] result =
            {
                BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNText_Use_Norm,
                BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNText_Use_UG,
                BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNText_None
            };
            return result;
        }

        /// <summary>
        /// BCA-ID Items for ComboBox
        /// </summary>
        public string[] GetComboBoxItems_BCAID()
        {
            string[] result =
            {
                BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_16,
                BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_32,
                BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDText_None
            };
            return result;
        }

        /// <summary>
        /// Adds up a size count for the BCA code and rejects totals above 4. Each BDI, each PMSN
        /// other than NONE and each USE16 ID counts 1, and each USE32 ID counts 2. For example, BDI
        /// USE + PMSN USE-NORM + SN USE32 = 4 is valid, but adding UD USE16 makes 5 and fails.
        /// </summary>
        public bool IsValid()
        {
            bool result = true;

            int bcaCodeSize = 0;
            // BDI counts only when it is USE; NONE adds nothing.
            if (m_BDI.Value == BDCMFAsset.UseNoneFlg.UseNone.USE)
            {
                bcaCodeSize += 1;
            }

            // USE-NORM and USE-UG both count as 1 here, although their names speak of different
            // byte lengths.
            if (m_PMSN != PMSNType.NONE)
            {
                bcaCodeSize += 1;
            }

            // NONE falls through both branches and adds 0.
            if (m_BCAID_SN == BCAIDType.USE16)
            {
                bcaCodeSize += 1;
            }
            else if (m_BCAID_SN == BCAIDType.USE32)
            {
                bcaCodeSize += 2;
            }

            if (m_BCAID_UD == BCAIDType.USE16)
            {
                bcaCodeSize += 1;
            }
            else if (m_BCAID_UD == BCAIDType.USE32)
            {
                bcaCodeSize += 2;
            }

            // Exactly 4 still passes; only 5 or more fails.
            if (bcaCodeSize > 4)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Judgement of the equality with BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        /// <returns>Result of judgement</returns>
        public bool IsSame(BDCMF_DiscInfo_BDInfo_BCAInfo asset)
        {
            // All five BCA fields take part in the comparison.
            if (m_BCADescriptor != asset.BCADescriptor)
            {
                return false;
            }

            if (m_BDI.Value != asset.BDI)
            {
                return false;
            }

            if (m_PMSN != asset.PMSN)
            {
                return false;
            }

            if (m_BCAID_SN != asset.BCAID_SN)
            {
                return false;
            }

            if (m_BCAID_UD != asset.BCAID_UD)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copy of BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        public void Copy(BDCMF_DiscInfo_BDInfo_BCAInfo asset)
        {
            // The field is written directly, bypassing the BCADescriptor setter, so the copied
            // BDI, PMSN and ID values below are kept instead of being reset.
            m_BCADescriptor = asset.BCADescriptor;
            m_BDI.Value = asset.BDI;
            m_PMSN = asset.PMSN;
            m_BCAID_SN = asset.BCAID_SN;
            m_BCAID_UD = asset.BCAID_UD;
        }

        /// <summary>
        /// BCA Descriptor Type
        /// </summary>
        public enum BCADescriptorType : int
        {
            NoBCACode = 0,
            BCACodePresent = 1
        }

        /// <summary>
        /// BCA-ID Type
        /// </summary>
        public enum BCAIDType : int
        {
            /// <summary>
            /// USE16 is 0, so a default-initialised BCAIDType means USE16, not NONE. The fields
            /// here start as NONE only because they are set that way explicitly.
            /// </summary>
            USE16 = 0,
            USE32 = 1,
            NONE = 2
        }

        /// <summary>
        /// PMSN Type
        /// </summary>
        public enum PMSNType : int
        {
            /// <summary>
            /// USE_NORM is 0, so a default PMSNType is USE_NORM; m_PMSN is given NONE explicitly.
            /// </summary>
            USE_NORM = 0,
            USE_UG = 1,
            NONE = 2
        }
    }//end BDCMF_DiscInfo_BDInfo_BCAInfo
}
