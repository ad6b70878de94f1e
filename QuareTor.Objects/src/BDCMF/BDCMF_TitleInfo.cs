///////////////////////////////////////////////////////////
//  BDCMF_TitleInfo.cs
//  Implementation of BDCMF_TitleInfo, BDCMF_TitleInfo_ContentInfo and BDCMF_TitleInfo_Region
//  Created on:      11-Dec-2009 09:10:28
///////////////////////////////////////////////////////////

using System;

namespace QuareTor.Objects.BDCMF
{
    /// <summary>
    /// BDCMF Asset
    /// Section 2.1.2.3
    /// </summary>
    /// <seealso cref="QuareTor.Objects.BDCMF.BDCMF_TitleInfo_ContentInfo"/>
    /// <seealso cref="QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region"/>
    public class BDCMF_TitleInfo
    {
        /// <summary>
        /// Title Name
        /// </summary>
        private string m_TitleName = null;  //<=> 文字列

        /// <summary>
        /// Copyright Notice
        /// </summary>
        private string m_CopyrightNotice = null;  //<=> 文字列

        /// <summary>
        /// Content Info
        /// </summary>
        private BDCMF_TitleInfo_ContentInfo m_ContentInfo = null;

        /// <summary>
        /// Region
        /// </summary>
        private BDCMF_TitleInfo_Region m_Region = null;

        /// <summary>
        /// Content Owner's Note
        /// </summary>
        private string m_ContentOwnerNote = null;  //<=> 文字列

        /// <summary>
        /// Note
        /// </summary>
        private string m_Note = null;  //<=> 文字列

        /// <summary>
        /// Title Name
        /// </summary>
        public string TitleName { get { return this.m_TitleName; } set { this.m_TitleName = value; } }

        /// <summary>
        /// Copyright Notice
        /// </summary>
        public string CopyrightNotice { get { return this.m_CopyrightNotice; } set { this.m_CopyrightNotice = value; } }

        /// <summary>
        /// Content Info
        /// </summary>
        public BDCMF_TitleInfo_ContentInfo ContentInfo { get { return this.m_ContentInfo; } }

        /// <summary>
        /// Region
        /// </summary>
        public BDCMF_TitleInfo_Region Region { get { return this.m_Region; } }

        /// <summary>
        /// Content Owner's Note
        /// </summary>
        public string ContentOwnerNote { get { return this.m_ContentOwnerNote; } set { this.m_ContentOwnerNote = value; } }

        /// <summary>
        /// Note
        /// </summary>
        public string Note { get { return this.m_Note; } set { this.m_Note = value; } }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_TitleInfo()
        {
            this.Init();
        }
        
        /// <summary>
        /// Init()
        /// </summary>
        public void Init()
        {
            this.m_TitleName = null;
            this.m_CopyrightNotice = null;
            this.m_ContentOwnerNote = null;
            this.m_Note = null;

            // Init replaces the content info and region objects, so references taken earlier are
            // detached from this title.
            this.m_ContentInfo = new BDCMF_TitleInfo_ContentInfo();

            this.m_Region = new BDCMF_TitleInfo_Region();
        }

        /// <summary>
        /// Judgement of the equality with BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        /// <returns>Result of judgement</returns>
        public bool IsSame(BDCMF_TitleInfo asset)
        {
            // Strings are compared by value, and null equals only null, so null and an empty
            // string count as different.
            if (m_TitleName != asset.TitleName)
            {
                return false;
            }

            if (m_CopyrightNotice != asset.CopyrightNotice)
            {
                return false;
            }

            if (!m_ContentInfo.IsSame(asset.ContentInfo))
            {
                return false;
            }

            if (!m_Region.IsSame(asset.Region))
            {
                return false;
            }

            if (m_ContentOwnerNote != asset.ContentOwnerNote)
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
        public void Copy(BDCMF_TitleInfo asset)
        {
            // Strings are shared by reference, which is harmless because strings are immutable;
            // the child objects are copied field by field.
            m_TitleName = asset.TitleName;
            m_CopyrightNotice = asset.CopyrightNotice;
            m_ContentInfo.Copy(asset.ContentInfo);
            m_Region.Copy(asset.Region);
            m_ContentOwnerNote = asset.ContentOwnerNote;
            m_Note = asset.Note;
        }
    }

    /// <summary>
    /// Content Info
    /// </summary>
    public class BDCMF_TitleInfo_ContentInfo
    {
        /// <summary>
        /// BDLive
        /// </summary>
        private BDCMFAsset.UseNoneFlg m_BDLive = new BDCMFAsset.UseNoneFlg(BDCMFAsset.UseNoneFlg.UseNone.NONE);  //<=> プルダウン[ USE, NONE ]

        /// <summary>
        /// BDLive
        /// </summary>
        public BDCMFAsset.UseNoneFlg.UseNone BDLive { get { return this.m_BDLive.Value; } set { this.m_BDLive.Value = value; } }

        public string BDLive_Text { get { return this.m_BDLive.Text; } set { this.m_BDLive.Text = value; } }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_TitleInfo_ContentInfo()
        {
        }

        /// <summary>
        /// Judgement of the equality with BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        /// <returns>Result of judgement</returns>
        public bool IsSame(BDCMF_TitleInfo_ContentInfo asset)
        {
            // Content info equality depends only on the BD-Live flag.
            if (m_BDLive.Value != asset.BDLive)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copy of BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        public void Copy(BDCMF_TitleInfo_ContentInfo asset)
        {
            // The value is copied rather than the flag object, so the two instances never share a
            // UseNoneFlg.
            m_BDLive.Value = asset.BDLive;
        }
    }

    /// <summary>
    /// Region
    /// </summary>
    public class BDCMF_TitleInfo_Region
    {
        /// <summary>
        /// Region Type - Text of Allowed
        /// </summary>
        private static readonly string RegionTypeText_Allowed = "Allowed";

        /// <summary>
        /// Region Type - Text of Limited
        /// </summary>
        private static readonly string RegionTypeText_Limited = "Limited";

        /// <summary>
        /// Region Type - Text of Prohibited
        /// </summary>
        private static readonly string RegionTypeText_Prohibited = "Prohibited";

        /// <summary>
        /// Region Type - Text of Not Applicable
        /// </summary>
        private static readonly string RegionTypeText_NotApplicable = "Not applicable";

        /// <summary>
        /// Region
        /// </summary>
        public class Region
        {
            /// <summary>
            /// Type of Region
            /// </summary>
            private RegionType m_type = RegionType.NotApplicable;

            /// <summary>
            /// Type of Region
            /// </summary>
            public RegionType Value { get { return this.m_type; } set { this.m_type = value; } }

            /// <summary>
            /// Unknown text or null maps to Not applicable, so a mistyped choice silently becomes a
            /// valid all-or-nothing value.
            /// </summary>
            public string Text
            {
                get
                {
                    string result = null;
                    if (m_type == RegionType.Allowed)
                    {
                        result = BDCMF_TitleInfo_Region.RegionTypeText_Allowed;
                    }
                    else if (m_type == RegionType.Limited)
                    {
                        result = BDCMF_TitleInfo_Region.RegionTypeText_Limited;
                    }
                    else if (m_type == RegionType.Prohibited)
                    {
                        result = BDCMF_TitleInfo_Region.RegionTypeText_Prohibited;
                    }
                    else
                    {
                        result = BDCMF_TitleInfo_Region.RegionTypeText_NotApplicable;
                    }

                    return result;
                }
                set
                {
                    if (value == BDCMF_TitleInfo_Region.RegionTypeText_Allowed)
                    {
                        m_type = RegionType.Allowed;
                    }
                    else if (value == BDCMF_TitleInfo_Region.RegionTypeText_Limited)
                    {
                        m_type = RegionType.Limited;
                    }
                    else if (value == BDCMF_TitleInfo_Region.RegionTypeText_Prohibited)
                    {
                        m_type = RegionType.Prohibited;
                    }
                    else
                    {
                        m_type = RegionType.NotApplicable;
                    }
                }
            }

            /// <summary>
            /// Default Constructor
            /// </summary>
            public Region()
            {
            }

            /// <summary>
            /// Type of Region
            /// </summary>
            public enum RegionType : int
            {
                /// <summary>
                /// Allowed is 0, so a default-initialised RegionType means Allowed; Region sets Not
                /// applicable explicitly.
                /// </summary>
                Allowed = 0,
                Limited = 1,
                Prohibited = 2,
                NotApplicable = 3
            }
        }//end Region

        /// <summary>
        /// A region
        /// </summary>
        private Region m_A = new Region();  //<=> プルダウン[ Allowed, Limited, Prohibited, Not applicable ]

        /// <summary>
        /// B Region
        /// </summary>
        private Region m_B = new Region();  //<=> プルダウン[ Allowed, Limited, Prohibited, Not applicable ]

        /// <summary>
        /// C Region
        /// </summary>
        private Region m_C = new Region();  //<=> プルダウン[ Allowed, Limited, Prohibited, Not applicable ]

        /// <summary>
        /// A region
        /// </summary>
        public Region.RegionType A { get { return this.m_A.Value; } set { this.m_A.Value = value; } }

        public string A_Text { get { return this.m_A.Text; } set { this.m_A.Text = value; } }

        /// <summary>
        /// B Region
        /// </summary>
        public Region.RegionType B { get { return this.m_B.Value; } set { this.m_B.Value = value; } }

        public string B_Text { get { return this.m_B.Text; } set { this.m_B.Text = value; } }

        /// <summary>
        /// C Region
        /// </summary>
        public Region.RegionType C { get { return this.m_C.Value; } set { this.m_C.Value = value; } }

        public string C_Text { get { return this.m_C.Text; } set { this.m_C.Text = value; } }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BDCMF_TitleInfo_Region()
        {
            this.Init();
        }

        /// <summary>
        /// Region Items for ComboBox
        /// </summary>
        public string[] GetComboBoxItems_Region()
        {
            string[] result = 
            {
                BDCMF_TitleInfo_Region.RegionTypeText_Allowed,
                BDCMF_TitleInfo_Region.RegionTypeText_Limited,
                BDCMF_TitleInfo_Region.RegionTypeText_Prohibited,
                BDCMF_TitleInfo_Region.RegionTypeText_NotApplicable
            };
            return result;
        }

        /// <summary>
        /// Init()
        /// </summary>
        public void Init()
        {
            //each Region is set by prohibited when initialized.

            m_A.Value = Region.RegionType.Prohibited;
            // All three regions start Prohibited, overriding the Not applicable default of the
            // Region class, so a new object passes IsValid.
            m_B.Value = Region.RegionType.Prohibited;
            m_C.Value = Region.RegionType.Prohibited;
        }

        /// <summary>
        /// Not applicable must be all-or-nothing across the three regions. If A is Not applicable,
        /// then B and C must be too. Otherwise a Not applicable B or C makes the result false,
        /// because A is then known to be set. With all three Prohibited, the initial state, this
        /// returns true.
        /// </summary>
        public bool IsValid()
        {
            bool result = true;

            if (m_A.Value == Region.RegionType.NotApplicable)
            {
                if ((m_B.Value != Region.RegionType.NotApplicable) || (m_C.Value != Region.RegionType.NotApplicable)) 
                {
                    result = false;
                }
            }
            else if (m_B.Value == Region.RegionType.NotApplicable)
            {
                // This is reached only when A is not Not applicable, so this test is always true
                // and the branch always fails.
                if ((m_A.Value != Region.RegionType.NotApplicable) || (m_C.Value != Region.RegionType.NotApplicable)) 
                {
                    result = false;
                }
            }
            else if (m_C.Value == Region.RegionType.NotApplicable)
            {
                // Likewise, A is known to be set here, so a Not applicable C always fails.
                if ((m_A.Value != Region.RegionType.NotApplicable) || (m_B.Value != Region.RegionType.NotApplicable)) 
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Judgement of the equality with BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        /// <returns>Result of judgement</returns>
        public bool IsSame(BDCMF_TitleInfo_Region asset)
        {
            if (m_A.Value != asset.A)
            {
                return false;
            }

            if (m_B.Value != asset.B)
            {
                return false;
            }

            if (m_C.Value != asset.C)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copy of BDCMF Asset.
        /// </summary>
        /// <param name="asset">BDCMF Asset</param>
        public void Copy(BDCMF_TitleInfo_Region asset)
        {
            // Only the region values are copied into the existing Region objects, so the target
            // keeps its own instances.
            m_A.Value = asset.A;
            m_B.Value = asset.B;
            m_C.Value = asset.C;
        }
    }//end BDCMF_TitleInfo_Region
}
