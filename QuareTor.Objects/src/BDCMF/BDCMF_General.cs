///////////////////////////////////////////////////////////
//  BDCMF_General.cs
//  Implementation of BDCMF_General, BDCMF_General_CPS and BDCMF_General_BookRef
//  Created on:      09-Dec-2009 13:57:11
///////////////////////////////////////////////////////////

using System;

namespace QuareTor.Objects.BDCMF
{
    /// <summary>
    /// BDCMF Asset
    /// Section 2.1.2.1
    /// </summary>
    /// <seealso cref="QuareTor.Objects.BDCMF.BDCMF_General_CPS"/>
    /// <seealso cref="QuareTor.Objects.BDCMF.BDCMF_General_BookRef"/>
    public class BDCMF_General
    {
        /// <summary>
        /// Content Category Type - Text of BD-ROM Movie Media
        /// </summary>
        private static readonly string ContentCategoryTypeText_MovieMedia = "BD-ROM Movie Media";

        /// <summary>
        /// Content Category Type - Text of BD-ROM Movie Media with BD Data
        /// </summary>
        private static readonly string ContentCategoryTypeText_MovieMediaWithBDData = "BD-ROM Movie Media with BD Data";

        /// <summary>
        /// Content Category Type - Text of BD-ROM Data Media
        /// </summary>
        private static readonly string ContentCategoryTypeText_DataMedia = "BD-ROM Data Media";

        /// <summary>
        /// BDCMF Asset Version
        /// </summary>
        private const string m_CMFVersion = "BDCMF 1.02";

        /// <summary>
        /// CMF Type - AACS Compliant
        /// </summary>
        public const string CMFType_A = "A";

        /// <summary>
        /// CMF Type - BDPlus Compliant/ BD-RE Compliant
        /// </summary>
        public const string CMFType_V = "V";

        /// <summary>
        /// CMF Type - UnKnown
        /// </summary>
        public const string CMFType_UnKnown = "-";

        /// <summary>
        /// CMF Type
        /// </summary>
        private string m_CMFType = "-";

        /// <summary>
        /// Master ID
        /// </summary>
        private string m_MasterID = null;  //<=> 文字列

        /// <summary>
        /// Note
        /// </summary>
        private string m_Note = null;  //<=> 文字列

        /// <summary>
        /// Content Category Type
        /// </summary>
        private ContentCategoryType m_ContentCategory = ContentCategoryType.BDROM_Movie_Media;

        /// <summary>
        /// BDCMF Asset - CPS
        /// </summary>
        private BDCMF_General_CPS m_CPS = null;

        /// <summary>
        /// BDCMF Asset - BookRef
        /// </summary>
        private BDCMF_General_BookRef m_BookRef = null;

        private bool m_isBDPlusDisc = false;

        public string CMFVersion { get { return m_CMFVersion; } }

        /// <summary>
        /// CMF　Type
        /// </summary>
        public string CMFType { get { return this.m_CMFType; } set { this.m_CMFType = value; } }  //<=> プルダウン[ A, V ]

        /// <summary>
        /// Master ID
        /// </summary>
        public string MasterID { get { return this.m_MasterID; } set { this.m_MasterID = value; } }

        /// <summary>
        /// Note
        /// </summary>
        public string Note { get { return this.m_Note; } set { this.m_Note = value; } }

        /// <summary>
        /// Content Categoty Type
        /// </summary>
        public ContentCategoryType ContentCategory { get { return this.m_ContentCategory; } set { this.m_ContentCategory = value; } }

        public string ContentCategory_Text 
        {
            get
            {
                // Every category other than plain Movie Media is shown as "with BD Data";
                // DataMedia has a text constant but no enum value, so it can never be shown or
                // selected.
                if (m_ContentCategory == ContentCategoryType.BDROM_Movie_Media)
                {
                    return BDCMF_General.ContentCategoryTypeText_MovieMedia;
                }
                else
                {
                    return BDCMF_General.ContentCategoryTypeText_MovieMediaWithBDData;
                }
            }
            set
            {
                // Only the exact Movie Media text selects it; any other text, including null,
                // selects Movie Media with BD Data.
                if (value == BDCMF_General.ContentCategoryTypeText_MovieMedia)
                {
                    m_ContentCategory = ContentCategoryType.BDROM_Movie_Media;
                }
                else
                {
                    m_ContentCategory = ContentCategoryType.BDROM_Movie_Media_with_BD_Data;
                }
            }
        }

        /// <summary>
        /// CPS
        /// </summary>
        public BDCMF_General_CPS CPS { get { return this.m_CPS; } }

        /// <summary>
        /// BookRef
        /// </summary>
        public BDCMF_General_BookRef BookRef { get { return this.m_BookRef; } }

        /// <summary>
        /// An object counts as edited once its CMF type is anything other than "-". Init resets the
        /// type to "-", and IsBDPlusDisc or Copy sets it.
        /// </summary>
        public bool IsAlreadyEdited
        {
            get
            {
                if (m_CMFType == CMFType_UnKnown)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// This setter overwrites the CMF type: V for BD+, A otherwise. It is write-only, and the
        /// stored flag is not read anywhere in this class.
        /// </summary>
        public bool IsBDPlusDisc
        {
            set 
            {
                m_isBDPlusDisc = value;
                if (m_isBDPlusDisc)
                {
                    m_CMFType = BDCMF_General.CMFType_V;
                }
                else
                {
                    m_CMFType = BDCMF_General.CMFType_A;
                }
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_General()
        {
            // Init runs before BookRef is created. BookRef holds only fixed values, so creating it
            // once in the constructor is enough and Init does not recreate it.
            Init();
            m_BookRef = new BDCMF_General_BookRef();
        }

        /// <summary>
        /// Init()
        /// </summary>
        public void Init()
        {
            // "-" marks the type as not yet chosen, so IsAlreadyEdited returns false after Init.
            this.m_CMFType = BDCMF_General.CMFType_UnKnown;
            this.m_ContentCategory = ContentCategoryType.BDROM_Movie_Media;
            this.m_MasterID = null;
            this.m_Note = null;

            // CPS is recreated, so its AACS flag returns to USE, and references taken earlier no
            // longer belong to this object.
            this.m_CPS = new BDCMF_General_CPS();
        }

        /// <summary>
        /// Content Category Type
        /// </summary>
        public enum ContentCategoryType : int
        {
            BDROM_Movie_Media = 0,
            BDROM_Movie_Media_with_BD_Data = 1
        }

        /// <summary>
        /// Content Category Type Items for ComboBox
        /// </summary>
        public string[] GetComboBoxItems_ContentCategory()
        {
            string[] result =
            {
                BDCMF_General.ContentCategoryTypeText_MovieMedia,
                BDCMF_General.ContentCategoryTypeText_MovieMediaWithBDData
            };
            return result;
        }

        /// <summary>
        /// CMF Type Items for ComboBox
        /// </summary>
        public string[] GetComboBoxItems_CMFType()
        {
            // Only A and V are offered; the unknown marker "-" is never a list choice.
            string[] result =
            {
                BDCMF_General.CMFType_A,
                BDCMF_General.CMFType_V
            };
            return result;
        }

        /// <summary>
        /// Judgement of the equality with BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        /// <returns>Result of judgement</returns>
        public bool IsSame(BDCMF_General asset)
        {
            // The CMF type and CPS are not part of this comparison; two objects differing only in
            // those count as the same.
            if (m_MasterID != asset.MasterID)
            {
                return false;
            }

            if (m_ContentCategory != asset.ContentCategory)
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
        public void Copy(BDCMF_General asset)
        {
            // The CMF type is copied, which makes the target count as edited whenever the source
            // does. CPS is not copied.
            m_CMFType = asset.CMFType;
            m_MasterID = asset.MasterID;
            m_ContentCategory = asset.ContentCategory;
            m_Note = asset.Note;
        }
    }//end BDCMF_General

    /// <summary>
    /// BDCMF Asset - CPS
    /// </summary>
    public class BDCMF_General_CPS
    {
        /// <summary>
        /// AACS
        /// </summary>
        private BDCMFAsset.UseNoneFlg m_AACS = new BDCMFAsset.UseNoneFlg(BDCMFAsset.UseNoneFlg.UseNone.USE);

        /// <summary>
        /// AACS
        /// </summary>
        public BDCMFAsset.UseNoneFlg.UseNone AACS { get { return this.m_AACS.Value; } set { this.m_AACS.Value = value; } } //<=> プルダウン[ USE, NONE ]

        /// <summary>
        /// The text is passed through to the flag object, so its rules for unknown text apply here.
        /// </summary>
        public string AACS_Text { get { return this.m_AACS.Text; } set { this.m_AACS.Text = value; } }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_General_CPS()
        {
        }
    }

    /// <summary>
    /// BDCMF Asset - BookRef
    /// </summary>
    public class BDCMF_General_BookRef
    {
        /// <summary>
        /// BDBookRef_Part1(fixed)
        /// </summary>
        private const string m_BDBookRef_Part1 = "1.32";

        /// <summary>
        /// BDBookRef_Part2(fixed)
        /// </summary>
        private const string m_BDBookRef_Part2 = "1.3";

        /// <summary>
        /// BDBookRef_Part3(fixed)
        /// </summary>
        private const string m_BDBookRef_Part3 = "2.2";

        /// <summary>
        /// BDBookRef_Hybrid(fixed)
        /// </summary>
        private const string m_BDBookRef_Hybrid = "1.01";

        /// <summary>
        /// BDPlusBookRef(fixed)
        /// </summary>
        private const string m_BDPlusBookRef = "1.1";

        /// <summary>
        /// AACSBookRef_Common(fixed)
        /// </summary>
        private const string m_AACSBookRef_Common = "0.91";

        /// <summary>
        /// AACSBookRef_PreRecorded(fixed)
        /// </summary>
        private const string m_AACSBookRef_PreRecorded = "0.92";

        /// <summary>
        /// AACSBookRef_BDPreRecorded(fixed)
        /// </summary>
        private const string m_AACSBookRef_BDPreRecorded = "0.921";

        /// <summary>
        /// BDBookRef Part1
        /// </summary>
        public string BDBookRef_Part1 { get { return BDCMF_General_BookRef.m_BDBookRef_Part1; } }  //<=> 活性不可 「1.32」

        /// <summary>
        /// BDBookRef Part2
        /// </summary>
        public string BDBookRef_Part2 { get { return BDCMF_General_BookRef.m_BDBookRef_Part2; } }  //<=> 活性不可 「1.3」

        /// <summary>
        /// BDBookRef Part3
        /// </summary>
        public string BDBookRef_Part3 { get { return BDCMF_General_BookRef.m_BDBookRef_Part3; } }  //<=> 活性不可 「2.2」

        /// <summary>
        /// BDBookRef Hybrid
        /// </summary>
        public string BDBookRef_Hybrid { get { return BDCMF_General_BookRef.m_BDBookRef_Hybrid; } }  //<=> 活性不可 「1.01」

        /// <summary>
        /// BD+BookRef
        /// </summary>
        public string BDPlusBookRef { get { return BDCMF_General_BookRef.m_BDPlusBookRef; } }  //<=> 活性不可 「1.1」

        /// <summary>
        /// AACS BookRef - Common
        /// </summary>
        public string AACSBookRef_Common { get { return BDCMF_General_BookRef.m_AACSBookRef_Common; } }  //<=> 活性不可 「0.91」

        /// <summary>
        /// AACS BookRef - Pre-Recorded
        /// </summary>
        public string AACSBookRef_PreRecorded { get { return BDCMF_General_BookRef.m_AACSBookRef_PreRecorded; } }  //<=> 活性不可 「0.92」

        /// <summary>
        /// AACS BookRef - BD Pre-Recorded
        /// </summary>
        public string AACSBookRef_BDPreRecorded { get { return BDCMF_General_BookRef.m_AACSBookRef_BDPreRecorded; } }  //<=> 活性不可 「0.921」

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_General_BookRef()
        {
        }
    }
}
