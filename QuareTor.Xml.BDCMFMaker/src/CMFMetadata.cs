/*
 * Builds the CMF information record as an object tree that XmlSerializer turns into XML, with
 * CMFInfo as the root element. The usual order of calls is: construct CMFInfo, call
 * SetAssetDataToInf, then call Validate. The constructors create the child objects that
 * SetAssetDataToInf later fills, so the fill step relies on the constructors having run and on
 * those children not being replaced with null. SetAssetDataToInf copies values from a BDCMFAsset
 * and a BDCMFLib down through each section. Validate walks the same sections and checks required
 * fields and length limits, stopping at the first failure in most places.
 */
using QuareTor.Library.BD;
using QuareTor.Objects.BDCMF;
using System;
using System.Xml.Serialization;


namespace QuareTor.Xml.BDCMFMaker
{
    /// <summary>
    /// Root element of the XML document. It has no XML namespace, and the XmlRoot attribute's
    /// IsNullable=false means a null root is not written as an empty nil element.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class CMFInfo
    {
        /// <summary>
        /// Each field backs one XML section. All of them are created in the constructor so that
        /// SetAssetDataToInf can call into them without null checks.
        /// </summary>
        private extGeneral generalField;
        private extDiscInfo discInfoField;
        private extTitleInfo titleInfoField;
        private extContentPro[] contentProtectionField;
        private extImageData imageDataField;
        private extProcess[] processHistoryField;

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extGeneral General
        {
            get
            {
                return this.generalField;
            }
            set
            {
                this.generalField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extDiscInfo DiscInfo
        {
            get
            {
                return this.discInfoField;
            }
            set
            {
                this.discInfoField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extTitleInfo TitleInfo
        {
            get
            {
                return this.titleInfoField;
            }
            set
            {
                this.titleInfoField = value;
            }
        }

        /// <summary>
        /// Because this is an array with XmlElement rather than XmlArray, each entry is written as
        /// a repeated ContentProtection element directly under the root, with no wrapper element.
        /// </summary>
        [XmlElementAttribute("ContentProtection", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extContentPro[] ContentProtection
        {
            get
            {
                return this.contentProtectionField;
            }
            set
            {
                this.contentProtectionField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extImageData ImageData
        {
            get
            {
                return this.imageDataField;
            }
            set
            {
                this.imageDataField = value;
            }
        }

        /// <summary>
        /// Unlike ContentProtection, entries are written inside a ProcessHistory wrapper element as
        /// Process children. With IsNullable=false, null entries are not written as nil elements.
        /// </summary>
        [XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("Process", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public extProcess[] ProcessHistory
        {
            get
            {
                return this.processHistoryField;
            }
            set
            {
                this.processHistoryField = value;
            }
        }


        /// <summary>
        /// Pre-builds every section, including one-element ContentProtection and ProcessHistory
        /// arrays. SetAssetDataToInf only ever fills index 0 of those arrays, so it needs this
        /// shape.
        /// </summary>
        public CMFInfo() 
        {
            this.generalField = new QuareTor.Xml.BDCMFMaker.extGeneral();
            this.discInfoField = new extDiscInfo();
            this.titleInfoField = new extTitleInfo();
            // Only slot 0 exists. Adding more entries here would leave them unfilled by
            // SetAssetDataToInf, but Validate would still check them.
            this.contentProtectionField = new extContentPro[1];
            this.contentProtectionField[0] = new extContentPro();
            this.imageDataField = new extImageData();
            // The element type is written in full here even though extProcess resolves to the same
            // class in this namespace.
            this.processHistoryField = new QuareTor.Xml.BDCMFMaker.extProcess[1];
            this.processHistoryField[0] = new extProcess();
        }


        /// <summary>
        /// Passes each matching asset section to the child object of the same name. DiscInfo,
        /// TitleInfo and ContentProtection get their data from classes whose code is not shown
        /// here. ImageData gets no input and fills a fixed file list. ProcessHistory gets the whole
        /// asset because it also needs CMFType from the General section. If any child property was
        /// set to null after construction, this method throws a NullReferenceException.
        /// </summary>
        public void SetAssetDataToInf(BDCMFAsset asset, BDCMFLib lib)
        {
            //General
            this.generalField.SetAssetDataToInf(asset.BDCMF_General, lib);
            //DiscInfo
            this.discInfoField.SetAssetDataToInf(asset.BDCMF_DiscInfo, lib);
            //TitleInfo
            this.titleInfoField.SetAssetDataToInf(asset.BDCMF_TitleInfo, lib);
            //ImageData
            this.imageDataField.SetAssetDataToInf();
            //ContentProtection
            this.contentProtectionField[0].SetAssetDataToInf(asset.BDCMF_ContentProtection, lib);
            //ProcessHistory
            this.processHistoryField[0].SetAssetDataToInf(asset, lib);
        }

        /// <summary>
        /// Checks the sections in a fixed order and returns false on the first failure. Each later
        /// block runs only while result is still true. General, DiscInfo and TitleInfo must be
        /// present. ContentProtection, ImageData and ProcessHistory are optional: if they are null,
        /// or the arrays are empty, they pass.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            //General
            if (this.generalField == null)
            {
                // A missing General section is a failure and skips every later check.
                result = false;
            }
            else
            {
                result = this.generalField.Validate();
            }

            //DiscInfo
            if (result)
            {
                // DiscInfo must be present, in the same way as General.
                if (this.discInfoField == null)
                {
                    result = false;
                }
                else
                {
                    result = this.discInfoField.Validate();
                }
            }

            //TitleInfo
            if (result)
            {
                // TitleInfo must be present, in the same way as General and DiscInfo.
                if (this.titleInfoField == null)
                {
                    result = false;
                }
                else
                {
                    result = this.titleInfoField.Validate();
                }
            }

            //ContentProtection
            if (result)
            {
                // A null or empty ContentProtection array passes. Otherwise each element's
                // Validate is called and its result is assigned to result.
                if ((this.contentProtectionField != null) && (this.contentProtectionField.Length > 0))
                {
                    foreach (extContentPro temp in this.contentProtectionField)
                    {
                        result = temp.Validate();
                    }
                }
            }

            //ImageData
            if (result)
            {
                // ImageData may be null. When it is present, its own rules apply, including its 4
                // to 33 file count.
                if (this.imageDataField != null)
                {
                    result = this.imageDataField.Validate();
                }
            }

            //ProcessHistory
            if (result)
            {
                // A null or empty history passes without any checks.
                if ((this.processHistoryField != null) && (this.processHistoryField.Length > 0))
                {
                    foreach (extProcess temp in this.processHistoryField)
                    {
                        // Null entries are skipped rather than failing. After the first entry that
                        // fails, the rest are not checked, so result stays false.
                        if (result && temp != null)
                        {
                            result = temp.Validate();
                        }
                    }
                }
            }
 
            return result;
        }

    }



    /// <summary>
    /// The General section: version, CMF type, master ID, content category, protection flags, three
    /// book references and a note.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extGeneral
    {
        private string cMFVersionField;
        private extGeneralCMFType cMFTypeField;
        private string masterIDField;
        private extGeneralContentCategory contentCategoryField;
        /// <summary>
        /// Backing flag for ContentCategorySpecified. By XmlSerializer's "Specified" convention,
        /// ContentCategory is written only when this is true, because it is a value type that
        /// cannot be null.
        /// </summary>
        private bool contentCategoryFieldSpecified;
        private extCPS cPSField;
        private extBDBookRef bDBookRefField;
        private extBDPlusBookRef bDPlusBookRefField;
        private extAACSBookRef aACSBookRefField;
        private string noteField;

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CMFVersion
        {
            get
            {
                return this.cMFVersionField;
            }
            set
            {
                this.cMFVersionField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extGeneralCMFType CMFType
        {
            get
            {
                return this.cMFTypeField;
            }
            set
            {
                this.cMFTypeField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MasterID
        {
            get
            {
                return this.masterIDField;
            }
            set
            {
                this.masterIDField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extGeneralContentCategory ContentCategory
        {
            get
            {
                return this.contentCategoryField;
            }
            set
            {
                this.contentCategoryField = value;
            }
        }

        /// <summary>
        /// Hidden from XML itself. XmlSerializer reads it to decide whether to write the
        /// ContentCategory element.
        /// </summary>
        [XmlIgnore()]
        public bool ContentCategorySpecified
        {
            get
            {
                return this.contentCategoryFieldSpecified;
            }
            set
            {
                this.contentCategoryFieldSpecified = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extCPS CPS
        {
            get
            {
                return this.cPSField;
            }
            set
            {
                this.cPSField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extBDBookRef BDBookRef
        {
            get
            {
                return this.bDBookRefField;
            }
            set
            {
                this.bDBookRefField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extBDPlusBookRef BDPlusBookRef
        {
            get
            {
                return this.bDPlusBookRefField;
            }
            set
            {
                this.bDPlusBookRefField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extAACSBookRef AACSBookRef
        {
            get
            {
                return this.aACSBookRefField;
            }
            set
            {
                this.aACSBookRefField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Note
        {
            get
            {
                return this.noteField;
            }
            set
            {
                this.noteField = value;
            }
        }


        /// <summary>
        /// Creates only the nested objects. CMFVersion, MasterID and Note stay null until
        /// SetAssetDataToInf runs, so calling Validate before the fill fails on MasterID.
        /// </summary>
        public extGeneral()
        {
            this.cPSField = new extCPS();
            this.bDBookRefField = new extBDBookRef();
            this.bDPlusBookRefField = new extBDPlusBookRef();
            this.aACSBookRefField = new extAACSBookRef();

        }

        
        /// <summary>
        /// Copies scalar values straight from the asset, maps string and enum values onto the XML
        /// enums, and passes the CPS and BookRef parts to their own objects.
        /// </summary>
        public void SetAssetDataToInf(BDCMF_General asset, BDCMFLib lib)
        {
            this.cMFVersionField = asset.CMFVersion;

            // Only the exact strings "A" and "V" are mapped. Any other value, such as "a" or null,
            // leaves cMFTypeField as it was, which is the enum's first member on a new object.
            if (asset.CMFType == "A")
            { this.cMFTypeField = extGeneralCMFType.A; }
            else if (asset.CMFType == "V")
            { this.cMFTypeField = extGeneralCMFType.V; }

            this.masterIDField = asset.MasterID;

            // Set before the category is mapped, so the ContentCategory element is always written
            // after a fill, even when neither branch below matches.
            this.contentCategoryFieldSpecified = true;
            // Only the two movie categories are mapped. Any other asset category leaves the field
            // unchanged, and BDROMDataMedia is never chosen here.
            if (asset.ContentCategory == BDCMF_General.ContentCategoryType.BDROM_Movie_Media)
            {
                this.contentCategoryField = extGeneralContentCategory.BDROMMovieMedia;
            }
            else if (asset.ContentCategory == BDCMF_General.ContentCategoryType.BDROM_Movie_Media_with_BD_Data)
            {
                this.contentCategoryField = extGeneralContentCategory.BDROMMovieMediawithBDData;
            }

            // The lib argument reaches extCPS, where the BD+ flag is decided from lib rather than
            // from the asset.
            this.cPSField.SetAssetDataToInf(asset.CPS, lib);

            // The same BookRef object is passed to all three book-reference sections, and each one
            // reads what it needs from it.
            this.bDBookRefField.SetAssetDataToInf(asset.BookRef);

            this.bDPlusBookRefField.SetAssetDataToInf(asset.BookRef);

            this.aACSBookRefField.SetAssetDataToInf(asset.BookRef);

            this.noteField = asset.Note;
        }

        /// <summary>
        /// MasterID is required. The nested objects are checked only if they are present. The Note
        /// length check runs last and can fail even when the earlier checks passed.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            // MasterID must have 1 to 256 characters. For example, null, "" and a 257-character ID
            // all fail.
            if ( (this.masterIDField == null) || (this.masterIDField == "") || (this.masterIDField.Length > 256) )
            {
                result = false;
            }

            // CPS, BDBookRef, BDPlusBookRef and AACSBookRef are each optional. A null reference is
            // skipped rather than treated as a failure.
            if (result)
            {
                if (this.cPSField != null)
                {
                    result = this.cPSField.Validate();
                }
            }

            if (result)
            {
                if (this.bDBookRefField != null)
                {
                    result = this.bDBookRefField.Validate();
                }
            }

            if (result)
            {
                if (this.bDPlusBookRefField != null)
                {
                    result = this.bDPlusBookRefField.Validate();
                }
            }

            if (result)
            {
                if (this.aACSBookRefField != null)
                {
                    result = this.aACSBookRefField.Validate();
                }
            }

            // This check does not depend on result. A null or empty Note passes, and a
            // 4097-character Note fails.
            if ((this.noteField != null) && (this.noteField != "") && (this.noteField.Length > 4096))
            {
                result = false;
            }
            
            return result;
        }


        /// <summary>
        /// Maps the enum to its display text. It does not use instance state, and it returns "" for
        /// any value without a case.
        /// </summary>
        public string GetStringOfGeneralContentCategory(extGeneralContentCategory dataGeneralContentCategory)
        {
            string result = "";

            switch (dataGeneralContentCategory)
            {
                case extGeneralContentCategory.BDROMDataMedia:
                    result = "BD-ROM Data Media";
                    break;
                case extGeneralContentCategory.BDROMMovieMedia:
                    result = "BD-ROM Movie Media";
                    break;
                case extGeneralContentCategory.BDROMMovieMediawithBDData:
                    result = "BD-ROM Movie Media with BD Data";
                    break;
            }

            return result;
        }
    }



    /// <summary>
    /// Content protection system flags, written as the AACS and BDPlus attributes on the CPS
    /// element.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extCPS
    {
        private fUSEorNONE aACSField;
        private fUSEorNONE bDPlusField;
        private string[] textField;

        /// <summary>
        /// Written as an XML attribute, not as a child element, using the USE or NONE member name
        /// as its text.
        /// </summary>
        [XmlAttributeAttribute()]
        public fUSEorNONE AACS
        {
            get
            {
                return this.aACSField;
            }
            set
            {
                this.aACSField = value;
            }
        }

        [XmlAttributeAttribute()]
        public fUSEorNONE BDPlus
        {
            get
            {
                return this.bDPlusField;
            }
            set
            {
                this.bDPlusField = value;
            }
        }

        /// <summary>
        /// With XmlText on a string array, any text nodes inside the element are collected here
        /// when reading, and written back as element content.
        /// </summary>
        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }


        public extCPS()
        {
        }

        
        /// <summary>
        /// AACS is always marked as in use. BD+ depends only on lib.IsBDPlusDisc.
        /// </summary>
        public void SetAssetDataToInf(BDCMF_General_CPS asset, BDCMFLib lib)
        {
            this.aACSField = fUSEorNONE.USE;

            if (lib.IsBDPlusDisc)
            {
                this.bDPlusField = fUSEorNONE.USE;
            }
            else
            {
                this.bDPlusField = fUSEorNONE.NONE;
            }
        }

        /// <summary>
        /// Always returns true, so CPS never causes General validation to fail.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            return result;
        }

    }



    /// <summary>
    /// Optional tool-specific information with two free-form attributes, each limited to 256
    /// characters.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extVenderUnique
    {
        private string info1Field;
        private string info2Field;
        private string[] textField;

        [XmlAttributeAttribute()]
        public string Info1
        {
            get
            {
                return this.info1Field;
            }
            set
            {
                this.info1Field = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Info2
        {
            get
            {
                return this.info2Field;
            }
            set
            {
                this.info2Field = value;
            }
        }

        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }


        public extVenderUnique()
        {
        }


        /// <summary>
        /// Both attributes are optional. Null or "" passes, and only lengths over 256 fail. Info2
        /// is not checked once Info1 has failed.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            if ((this.info1Field != null) && (this.info1Field != "") && (this.info1Field.Length > 256))
            {
                result = false;
            }

            if (result)
            {
                if ((this.info2Field != null) && (this.info2Field != "") && (this.info2Field.Length > 256))
                {
                    result = false;
                }
            }
            
            return result;
        }

    }



    /// <summary>
    /// One Tool entry in a process record: the application name and version, plus optional
    /// VenderUnique data.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extTool
    {
        private extVenderUnique venderUniqueField;
        private string[] textField;
        private string nameField;
        private string versionField;

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extVenderUnique VenderUnique
        {
            get
            {
                return this.venderUniqueField;
            }
            set
            {
                this.venderUniqueField = value;
            }
        }

        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }


        public extTool()
        {
        }
        

        /// <summary>
        /// Name and Version come from lib, not from the asset. The asset only supplies the
        /// VenderUnique values.
        /// </summary>
        public void SetAssetDataToInf(BDCMF_ProcessHistory_Tool asset, BDCMFLib lib)
        {
            this.nameField = lib.ApplicationName;
            this.versionField = lib.ApplicationVersion;

            // VenderUnique is created only when at least one of Info1 or Info2 is non-empty.
            // Otherwise the field stays null and XmlSerializer leaves out the element. For
            // example, Info1 = "" and Info2 = "x" still creates it, with Info1 stored as "".
            if ( ( (asset.Info1 != null) && (asset.Info1 != "") ) || ( (asset.Info2 != null) && (asset.Info2 != "")  ) )
            {
                this.venderUniqueField = new extVenderUnique();
                this.venderUniqueField.Info1 = asset.Info1;
                this.venderUniqueField.Info2 = asset.Info2;
            }
        }

        /// <summary>
        /// VenderUnique is checked first, only if it exists. After that, Name and Version are both
        /// required, with 1 to 256 characters each.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            if (this.venderUniqueField != null)
            {
                result = this.venderUniqueField.Validate();
            }

            if (result)
            {
                // A null or empty application name from lib fails here, so a fill with no name set
                // in lib cannot pass.
                if ((this.nameField == null) || (this.nameField == "") || (this.nameField.Length > 256))
                {
                    result = false;
                }
            }

            if (result)
            {
                if ((this.versionField == null) || (this.versionField == "") || (this.versionField.Length > 256))
                {
                    result = false;
                }
            }

            return result;
        }

    }



    /// <summary>
    /// The operation part of a process record: work ID and operator as attributes.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extOperation
    {
        private string workIDField;
        private string operatorField;
        private string[] textField;

        [XmlAttributeAttribute()]
        public string WorkID
        {
            get
            {
                return this.workIDField;
            }
            set
            {
                this.workIDField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Operator
        {
            get
            {
                return this.operatorField;
            }
            set
            {
                this.operatorField = value;
            }
        }

        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }


        public extOperation()
        {
        }


        /// <summary>
        /// Copies both values as they are. Limits are enforced later by Validate, not here.
        /// </summary>
        public void SetAssetDataToInf(BDCMF_ProcessHistory_Operation asset)
        {
            this.workIDField = asset.WorkID;
            this.operatorField = asset.Operator;
        }

        /// <summary>
        /// Both attributes are optional, with at most 256 characters each. Operator is checked only
        /// after WorkID has passed.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            if ((this.workIDField != null) && (this.workIDField != "") && (this.workIDField.Length > 256))
            {
                result = false;
            }

            if (result)
            {
                if ((this.operatorField != null) && (this.operatorField != "") && (this.operatorField.Length > 256))
                {
                    result = false;
                }
            }

            return result;
        }

    }



    /// <summary>
    /// The facility part of a process record: name and location as attributes.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extFacility
    {
        private string nameField;
        private string locationField;
        private string[] textField;

        [XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Location
        {
            get
            {
                return this.locationField;
            }
            set
            {
                this.locationField = value;
            }
        }

        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }


        public extFacility()
        {
        }

        
        /// <summary>
        /// Copies name and location directly from the process-history asset.
        /// </summary>
        public void SetAssetDataToInf(BDCMF_ProcessHistory_Facility asset)
        {
            this.nameField = asset.Name;
            this.locationField = asset.Location;
        }

        /// <summary>
        /// Name is required and Location is optional, each with at most 256 characters.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            if ((this.nameField == null) || (this.nameField == "") || (this.nameField.Length > 256))
            {
                result = false;
            }

            if (result)
            {
                // Unlike most optional checks here, "" is not treated separately. That makes no
                // difference, because an empty string cannot exceed 256 characters.
                if ((this.locationField != null) && (this.locationField.Length > 256))
                {
                    result = false;
                }
            }

            return result;
        }

    }



    /// <summary>
    /// One entry in ProcessHistory: who did the work, where, with which tool, and when. CMFProcess
    /// and Created are written as attributes.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extProcess
    {
        private extFacility facilityField;
        private extOperation operationField;
        private extTool[] toolField;
        private string noteField;
        private string[] textField;
        private extProcessCMFProcess cMFProcessField;
        /// <summary>
        /// A DateTime, so it is always written. No Specified flag exists to leave it out.
        /// </summary>
        private DateTime createdField;

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extFacility Facility
        {
            get
            {
                return this.facilityField;
            }
            set
            {
                this.facilityField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extOperation Operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }

        [XmlElementAttribute("Tool", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extTool[] Tool
        {
            get
            {
                return this.toolField;
            }
            set
            {
                this.toolField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Note
        {
            get
            {
                return this.noteField;
            }
            set
            {
                this.noteField = value;
            }
        }

        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [XmlAttributeAttribute()]
        public extProcessCMFProcess CMFProcess
        {
            get
            {
                return this.cMFProcessField;
            }
            set
            {
                this.cMFProcessField = value;
            }
        }

        /// <summary>
        /// XmlSerializer writes this attribute in xs:dateTime form.
        /// </summary>
        [XmlAttributeAttribute()]
        public DateTime Created
        {
            get
            {
                return this.createdField;
            }
            set
            {
                this.createdField = value;
            }
        }


        /// <summary>
        /// Creates one facility, one operation and a one-element tool array, because
        /// SetAssetDataToInf only fills toolField[0].
        /// </summary>
        public extProcess()
        {
            // The timestamp is taken when this object is constructed, not when it is filled or
            // serialized. For CMFInfo, that means when the root is built.
            this.createdField = DateTime.Now;
            this.facilityField = new extFacility();
            this.operationField = new extOperation();
            this.toolField = new extTool[1];
            this.toolField[0] = new extTool();
        }


        /// <summary>
        /// Reads ProcessHistory from the asset, and reads CMFType from the asset's General section
        /// to set the CMFProcess attribute. Facility, operation, the first tool and the note are
        /// then filled in that order. If Tool has been replaced with an empty array, indexing slot
        /// 0 throws.
        /// </summary>
        public void SetAssetDataToInf(BDCMFAsset BDCMFAsset, BDCMFLib lib)
        {
            BDCMF_ProcessHistory processHistory = BDCMFAsset.BDCMF_ProcessHistory;

            // Only "A" gives A. Every other value, including null, gives V. This differs from
            // extGeneral, which leaves unmatched types unchanged.
            if (BDCMFAsset.BDCMF_General.CMFType == "A")
            {
                this.CMFProcess = extProcessCMFProcess.A;
            }
            else
            {
                this.CMFProcess = extProcessCMFProcess.V;
            }

            this.facilityField.SetAssetDataToInf(processHistory.Facility);
            this.operationField.SetAssetDataToInf(processHistory.Operation);
            // The tool needs lib to get the application name and version.
            this.toolField[0].SetAssetDataToInf(processHistory.Tool, lib);
            this.Note = processHistory.Note;
        }

        /// <summary>
        /// Facility is required and Operation is optional. The tool array must exist and contain no
        /// nulls. An empty array passes because the loop does not run. The Note limit is checked
        /// regardless of the earlier result.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            if (this.facilityField == null)
            {
                result = false;
            }
            else
            {
                result = this.facilityField.Validate();
            }

            if (result)
            {
                if (this.operationField != null)
                {
                    result = this.operationField.Validate();
                }
            }

            if (result)
            {
                if (this.toolField == null)
                {
                    result = false;
                }
                else
                {
                    foreach (extTool temp in this.toolField)
                    {
                        // A null tool fails at once and stops the loop. A non-null tool is
                        // validated only while the previous tools have all passed.
                        if (temp == null)
                        {
                            result = false;
                            break;
                        }

                        if (result)
                        {
                            result = temp.Validate();
                        }
                    }
                }
            }

            // This is the same 4096-character limit on Note that extGeneral applies.
            if ((this.noteField != null) && (this.noteField != "") && (this.noteField.Length > 4096))
            {
                result = false;
            }

            return result;
        }

    }



    /// <summary>
    /// A typed hex string. XmlInclude tells XmlSerializer about the derived extHashValue type, so
    /// an instance of it can stand where this base type is declared.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(extHashValue))]
    public class extHashHexBinary
    {
        private extHashHexBinaryHashType hashTypeField;
        private string[] textField;

        [XmlAttributeAttribute()]
        public extHashHexBinaryHashType HashType
        {
            get
            {
                return this.hashTypeField;
            }
            set
            {
                this.hashTypeField = value;
            }
        }

        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }


        /// <summary>
        /// Starts with the SHA1 type and a one-element Text array, which meets Validate's rule of
        /// exactly one entry.
        /// </summary>
        public extHashHexBinary()
        {
            this.hashTypeField = extHashHexBinaryHashType.SHA1;
            this.textField = new string[1];
            this.textField[0] = "0000000000000000000000000000000000000000";
        }


        /// <summary>
        /// Text must hold exactly one string, with exactly 40 characters, all hexadecimal digits in
        /// either case.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            // Zero entries, two or more entries, or a null array all fail without reaching the
            // per-string checks.
            if ((this.textField != null) && (this.textField.Length == 1))
            {
                foreach (string temp in this.textField)
                {
                    if (!result)
                    {
                        break;
                    }

                    // The length is checked before the regex, so a 39-character string fails
                    // without matching. A 40-character string containing 'g' fails at the regex.
                    if (temp.Length == 40)
                    {
                        // The regex accepts upper- and lower-case hex digits. The 40-character
                        // rule lines up with the 160-bit size of a SHA-1 digest written as hex.
                        result = System.Text.RegularExpressions.Regex.IsMatch(temp, @"^([a-f]|[A-F]|[0-9])+$");
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            else
            {
                result = false;
            }

            return result;
        }


        /// <summary>
        /// Maps the hash type to display text. SHA1 gives "SHA-1", and any other value gives "".
        /// </summary>
        public string GetStringOfHashHexBinaryHashType(extHashHexBinaryHashType dataHashHexBinaryHashType)
        {
            string result = "";

            switch (dataHashHexBinaryHashType)
            {
                case extHashHexBinaryHashType.SHA1:
                    result = "SHA-1";
                    break;
            }

            return result;
        }
    }



    /// <summary>
    /// Adds nothing to the base class. It exists as a separate type so that the file's HashValue
    /// element is typed as its own class.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extHashValue : extHashHexBinary
    {
        public extHashValue()
        {
        }
    }



    /// <summary>
    /// One file entry in ImageData: start position, hash, type, name, size and access.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extImageDataFile
    {
        private byte[] startPSNField;
        private extHashValue hashValueField;
        private string[] textField;
        private extImageDataFileType typeField;
        private extImageDataFileName nameField;
        /// <summary>
        /// Size is unsigned and starts at 0. Validate does not check it.
        /// </summary>
        private ulong sizeField;
        private string accessField;

        /// <summary>
        /// The byte array is written as hex text. It starts as null, so the element is left out
        /// until it is set.
        /// </summary>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "hexBinary")]
        public byte[] StartPSN
        {
            get
            {
                return this.startPSNField;
            }
            set
            {
                this.startPSNField = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extHashValue HashValue
        {
            get
            {
                return this.hashValueField;
            }
            set
            {
                this.hashValueField = value;
            }
        }

        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [XmlAttributeAttribute()]
        public extImageDataFileType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttributeAttribute()]
        public extImageDataFileName Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ulong Size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Access
        {
            get
            {
                return this.accessField;
            }
            set
            {
                this.accessField = value;
            }
        }


        /// <summary>
        /// Every file starts with a default hash object, so Validate's hash check runs on that
        /// default until it is replaced.
        /// </summary>
        public extImageDataFile()
        {
            this.sizeField = 0;
            this.hashValueField = new extHashValue();
        }

        
        /// <summary>
        /// The hash is required and must pass extHashHexBinary's format rule. Access is optional,
        /// with at most 256 characters. The first if always runs, since result starts as true.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            if (result)
            {
                if (this.hashValueField == null)
                {
                    result = false;
                }
                else
                {
                    result = this.hashValueField.Validate();
                }
            }

            if (result)
            {
                if ((this.accessField != null) && (this.accessField != "") && (this.accessField.Length > 256))
                {
                    result = false;
                }
            }

            return result;
        }


        /// <summary>
        /// Maps each file name enum member to its upper-case file name with a dot before DAT. It
        /// returns "" for a value without a case.
        /// </summary>
        public string GetStringOfImageDataFileName(extImageDataFileName dataImageDataFileName)
        {
            string result = "";

            switch (dataImageDataFileName)
            {
                case extImageDataFileName.BCADAT:
                    result = "BCA.DAT";
                    break;

                case extImageDataFileName.CONTROLDAT:
                    result = "CONTROL.DAT";
                    break;

                case extImageDataFileName.DAL0DAT:
                    result = "DAL0.DAT";
                    break;

                case extImageDataFileName.DAL1DAT:
                    result = "DAL1.DAT";
                    break;

                case extImageDataFileName.FAIDAT:
                    result = "FAI.DAT";
                    break;

                case extImageDataFileName.ODFL0DAT:
                    result = "ODFL0.DAT";
                    break;

                case extImageDataFileName.ODFL1DAT:
                    result = "ODFL1.DAT";
                    break;

                case extImageDataFileName.PACL0DAT:
                    result = "PACL0.DAT";
                    break;

                case extImageDataFileName.PACL1DAT:
                    result = "PACL1.DAT";
                    break;

                case extImageDataFileName.PICDAT:
                    result = "PIC.DAT";
                    break;

                case extImageDataFileName.SKF0DAT:
                    result = "SKF0.DAT";
                    break;

                case extImageDataFileName.SKF1DAT:
                    result = "SKF1.DAT";
                    break;

                case extImageDataFileName.SKF2DAT:
                    result = "SKF2.DAT";
                    break;

                case extImageDataFileName.SKF3DAT:
                    result = "SKF3.DAT";
                    break;

                case extImageDataFileName.SKF4DAT:
                    result = "SKF4.DAT";
                    break;

                case extImageDataFileName.SKF5DAT:
                    result = "SKF5.DAT";
                    break;

                case extImageDataFileName.SKF6DAT:
                    result = "SKF6.DAT";
                    break;

                case extImageDataFileName.SKF7DAT:
                    result = "SKF7.DAT";
                    break;

                case extImageDataFileName.SKF8DAT:
                    result = "SKF8.DAT";
                    break;

                case extImageDataFileName.SKF9DAT:
                    result = "SKF9.DAT";
                    break;

                case extImageDataFileName.SKFDAT:
                    result = "SKF.DAT";
                    break;

                case extImageDataFileName.UCDDAT:
                    result = "UCD.DAT";
                    break;

                case extImageDataFileName.UDDAT:
                    result = "UD.DAT";
                    break;

                case extImageDataFileName.UKF0DAT:
                    result = "UKF0.DAT";
                    break;

                case extImageDataFileName.UKF1DAT:
                    result = "UKF1.DAT";
                    break;

                case extImageDataFileName.UKF2DAT:
                    result = "UKF2.DAT";
                    break;

                case extImageDataFileName.UKF3DAT:
                    result = "UKF3.DAT";
                    break;

                case extImageDataFileName.UKF4DAT:
                    result = "UKF4.DAT";
                    break;

                case extImageDataFileName.UKF5DAT:
                    result = "UKF5.DAT";
                    break;

                case extImageDataFileName.UKF6DAT:
                    result = "UKF6.DAT";
                    break;

                case extImageDataFileName.UKF7DAT:
                    result = "UKF7.DAT";
                    break;

                case extImageDataFileName.UKF8DAT:
                    result = "UKF8.DAT";
                    break;

                case extImageDataFileName.UKF9DAT:
                    result = "UKF9.DAT";
                    break;

                case extImageDataFileName.UKFDAT:
                    result = "UKF.DAT";
                    break;
            }

            return result;
        }

    }



    /// <summary>
    /// The list of image data files, written as repeated File elements with no wrapper element.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extImageData
    {
        private extImageDataFile[] fileField;
        private string[] textField;

        [XmlElementAttribute("File", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extImageDataFile[] File
        {
            get
            {
                return this.fileField;
            }
            set
            {
                this.fileField = value;
            }
        }

        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }


        public extImageData()
        {
        }


        /// <summary>
        /// Replaces any existing File array with a fixed set of five entries. Each entry keeps its
        /// constructor defaults: size 0, no StartPSN, and the default hash.
        /// </summary>
        public void SetAssetDataToInf()
        {
            // Five entries are within the 4 to 33 range that Validate accepts.
            this.fileField = new extImageDataFile[5];

            this.fileField[0] = new extImageDataFile();
            this.fileField[0].Type = extImageDataFileType.PICData;
            this.fileField[0].Name = extImageDataFileName.PICDAT;

            this.fileField[1] = new extImageDataFile();
            this.fileField[1].Type = extImageDataFileType.PACDataLayer0;
            this.fileField[1].Name = extImageDataFileName.PACL0DAT;

            this.fileField[2] = new extImageDataFile();
            this.fileField[2].Type = extImageDataFileType.UserControlData;
            this.fileField[2].Name = extImageDataFileName.UCDDAT;

            this.fileField[3] = new extImageDataFile();
            this.fileField[3].Type = extImageDataFileType.UserData;
            this.fileField[3].Name = extImageDataFileName.UDDAT;

            this.fileField[4] = new extImageDataFile();
            this.fileField[4].Type = extImageDataFileType.FileAddressInformation;
            this.fileField[4].Name = extImageDataFileName.FAIDAT;
        }
        
        
        /// <summary>
        /// The count must be between 4 and 33 inclusive. For example, 3 or 34 files fail without
        /// checking any file. Inside that range, a null entry fails at once, and otherwise each
        /// file is validated until the first failure.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            if ( (this.fileField == null) || (this.fileField.Length < 4) || (this.fileField.Length > 33) )
            {
                result = false;
            }
            else
            {
                foreach (extImageDataFile temp in this.fileField)
                {
                    if (temp == null)
                    {
                        result = false;
                        break;
                    }

                    if (result)
                    {
                        result = temp.Validate();
                    }
                }
            }
           
            return result;
        }
    }



    /// <summary>
    /// A start-and-size pair written as attributes, with optional text content.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extExtent
    {
        private int startField;
        private int sizeField;
        private string[] textField;

        [XmlAttributeAttribute()]
        public int Start
        {
            get
            {
                return this.startField;
            }
            set
            {
                this.startField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int Size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }

        [XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }
                

        /// <summary>
        /// Defaults to Start 0 and Size 1.
        /// </summary>
        public extExtent()
        {
            this.startField = 0;
            this.sizeField = 1;
        }


        /// <summary>
        /// Always returns true. Neither Start nor Size has a range check.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            return result;
        }
    }

}
