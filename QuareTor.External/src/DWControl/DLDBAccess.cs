/*
 * Builds the three download definition documents (DL, DW and IG) from project data and the
 * caller's DownloaderInfo and MUXInfo, and passes DownloaderInfo back to the project manager. The
 * constructor caches the layout layer asset through InitLayoutLayer. GetLayerNum falls back to a
 * fresh fetch when that cache is null, but IsBD9DiscType, GetLayerSize, GetLayoutDiscType and
 * GetLayerType read only the cache, so InitLayoutLayer must be called again after the project's
 * layout changes. Each Get* builder fills one definition object, hands it to a new writer and
 * returns that writer, or null when required data is missing or the writer rejects it. Every path
 * is joined with backslash separators.
 */
using System;
using System.Text;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Xml.DWMaker;
using QuareTor.Objects.CPS;
using QuareTor.Common.Error;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;

namespace QuareTor.External.DWControl
{
    /// <summary>
    /// DL,DW定義ファイル書式定義
    /// </summary>
    public class DLDBAccess
    {
        #region 定数・変数
        private const string BD9_VERSION= "0001";
        private const string BD9_DISC_CATEGORY = "0000";
		private const string BD9_MAX_TRANSFER_RATE = "0011";
        private const string BD9_MAX_DISC_SIZE = "120";
        private const string BD9_FIRST_PHYSICAL_SECTOR_NO = "030000";
        private const string CPS_SECTOR_ROM_MARK_IV = "000";
        /// <summary>
        /// Version strings for the documents: GetDLDefinition writes the DL one, GetIGDefinition
        /// the IG one and GetDW the DW one.
        /// </summary>
        private const string DL_DEFINITION_VERSION_NO = "0097";
        private const string IG_DEFINITION_VERSION_NO = "0097";
        private const string DW_DEFINITION_VERSION_NO = "0097";
        /// <summary>
        /// Used by GetDW and GetIGDefinition only when the CP CMF asset's CptblVer is exactly the
        /// empty string; a null CptblVer is passed on unchanged.
        /// </summary>
        private const string DEFAULT_CP_VERSION = "0920";
        /// <summary>
        /// GetDWOutputPath appends this subfolder name to the caller's output path.
        /// </summary>
        private const string DW_FOLDER = "Download";
        /// <summary>
        /// Source of all project data; set once in the constructor and never replaced.
        /// </summary>
        private ProjectMng m_projectManager;
        /// <summary>
        /// Layout cache that may be null when the project has no layout; callers that read only
        /// this field then see defaults (no layers, size 0, not BD_9, disc type unknown).
        /// </summary>
        private LayoutLayerAsset m_layoutLayerAsset = null;
        #endregion

        #region メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="projectManager">プロジェクト管理</param>
        public DLDBAccess(ProjectMng projectManager)
        {
            // The project manager must be stored before InitLayoutLayer runs, because that method
            // reads it.
            this.m_projectManager = projectManager;
            InitLayoutLayer();
        }

         #region DownloaderInfo(DLProcess)----------------------------------
       /// <summary>
        /// DownloaderInfoの取得
        /// </summary>
        /// <returns>DownloaderInfo</returns>
        public DownloaderInfo GetDLInfo()
        {
            // The cast lets a null result pass through as null, so callers must check for null
            // themselves.
            return (DownloaderInfo)m_projectManager.GetDownloaderInfo();
        }

        /// <summary>
        /// DownloaderInfoの設定
        /// </summary>
        /// <param name="dlInfo">設定するDLInfo</param>
        /// <returns>0:正常 -1:失敗</returns>
        public int SetDLInfo(DownloaderInfo dlInfo)
        {
            // The project manager's result object is reduced to the 0 / -1 convention used by this
            // class.
            AuthAppResult result = m_projectManager.SetDownloaderInfo(dlInfo);
            if (!result.IsResultSuccess)
            {
                return -1;
            }
            return 0;
        }
         #endregion----------------------------------DownloaderInfo

        #region DLDefinition----------------------------------------------
        /// <summary>
        /// レーヤー情報の初期化
        /// </summary>
        /// 
        public void InitLayoutLayer()
        {
            // Replaces the cache unconditionally, so a project without a layout resets it to null.
            m_layoutLayerAsset = (LayoutLayerAsset)m_projectManager.GetLayoutLayer();
        }

        /// <summary>
        /// レイヤー数の取得
        /// </summary>
        /// <returns>レイヤー数</returns>
        public LayerType GetLayerNum()
        {
            LayoutLayerAsset layout;
            // The cached asset is preferred; the fallback fetch is used only for this call and is
            // not stored in the cache.
            if (m_layoutLayerAsset != null)
            {
                layout = m_layoutLayerAsset;
            }
            else
            {
                layout = (LayoutLayerAsset)m_projectManager.GetLayoutLayer();
            }

            if (layout == null)
            {
                // LayerNumErr is the only result that signals a missing layout, so callers
                // comparing with LayerNum2 treat it as single-layer.
                return LayerType.LayerNumErr;
            }
            // The numeric layer count is cast straight to the enum, so a count with no matching
            // member still yields an enum value and simply fails every LayerNum2 comparison.
            return (LayerType)layout.NumberOfLayer;
        }

        /// <summary>
        /// 対象レイアウトのディスクタイプチェックを行う
        /// </summary>
        /// <returns>true:BD-9 false:not BD-9</returns>
        public bool IsBD9DiscType()
        {
            if (m_layoutLayerAsset == null)
            {
                // A missing layout counts as not BD_9, so GetIGDefinition will then write the PIC
                // DI and PAC sections.
                return false;
            }

            return (m_layoutLayerAsset.DiscType == LayoutDiscType.BD_9);
        }

        /// <summary>
        /// レイヤーごとのレイアウトデータの容量(物理セクタ数)を取得する
        /// </summary>
        /// <returns>容量()</returns>
        public ulong GetLayerSize()
        {
            if (m_layoutLayerAsset == null)
            {
                // Zero doubles as the "no layout" answer, so a caller cannot tell it from an empty
                // layer.
                return 0;
            }

            return m_layoutLayerAsset.LayerMaxSize;
        }

        /// <summary>
        /// DW出力パス取得
        /// </summary>
        /// <param name="outputPath">出力対象パス</param>
        /// <returns></returns>
        public string GetDWOutputPath(string outputPath)
        {
            string path = outputPath;
            // outputPath must be non-empty, because its last character is indexed; for example
            // "D:\out" becomes "D:\out\" and the result is "D:\out\Download\".
            if (!path[path.Length - 1].Equals('\\'))
            {
                // \で終わっていない場合は\を付け足す
                path += @"\";
            }

            // The result always ends with a backslash, ready for a file name to be appended.
            return path + DW_FOLDER + @"\";
        }

        /// <summary>
        /// DL定義ファイルの取得
        /// </summary>
        /// <param name="dlInfo">書類するファイル情報</param>
        /// <param name="schemaName">xsdファイル名</param>
        /// <param name="muxInfo">MUXInfo</param>
        /// <returns>DL定義ファイル</returns>
        public DLDefinitionWriter GetDLDefinition(DownloaderInfo dlInfo, string schemaName, MUXInfo muxInfo)
        {
            // The definition is built in memory and only handed to the writer at the end, so an
            // early return leaves nothing half-written in the writer.
            DLDefinition dlDef = new DLDefinition();
            DLDefinitionWriter dlDefWriter = new DLDefinitionWriter();

            dlDef.SetVersion(DL_DEFINITION_VERSION_NO);
            dlDef.SetSchemaLocation(schemaName);

            Information dlInfoSection = new Information();
            // Project name, author and manufacturer all come from this asset, so the whole DL
            // definition is abandoned when it is missing.
            ProjectInfoAsset projectInfoAsset = (ProjectInfoAsset)m_projectManager.GetProjectInfo();
            if (projectInfoAsset == null)
            {
                return null;
            }
            dlInfoSection.SetProjectName(projectInfoAsset.ProjectName);     //プロジェクト情報から取ってくる
            dlInfoSection.SetAuthor(projectInfoAsset.AuthorName);           //プロジェクト情報から取ってくる
            dlInfoSection.SetManufacturer(projectInfoAsset.ManufacturerName);  //プロジェクト情報から取ってくる
            dlDef.SetInformation(dlInfoSection);

            DlXmlList dlXmlList = new DlXmlList();
            string outputPath;
            // dlInfo.OutputPath must be non-empty; "C:\dl" and "C:\dl\" both give descriptor paths
            // such as "C:\dl\IGDefinition.xml".
            if (!dlInfo.OutputPath[dlInfo.OutputPath.Length - 1].Equals('\\'))
            {
                // \で終わっていない場合は\を付け足す
                outputPath = dlInfo.OutputPath.Insert(dlInfo.OutputPath.Length, @"\");
            }
            else
            {
                outputPath = dlInfo.OutputPath;
            }
            // These file names point at the documents that GetIGDefinition and GetDW build, so the
            // three outputs are expected to be written into the same output folder.
            string igDefinition = outputPath.Insert(outputPath.Length, "IGDefinition.xml");
            dlXmlList.SetIgDescriptorFile(igDefinition);
            string dwDefinition = outputPath.Insert(outputPath.Length, "DWDefinition.xml");
            dlXmlList.SetDwDescriptorFile(dwDefinition);
            // muxInfo is dereferenced without a null check here. Only BDCMF output records a CMF
            // file path, and it is concatenated straight onto DiskImageFolder, so that folder
            // needs its own trailing separator. Every other output type gets an empty path.
            if (muxInfo.CmfOutputType == MUXInfo.CMFOutputType.BDCMF)
            {
                //BDRomCMFの格納するファイルのパスを追加
                dlXmlList.SetBDCmfFile(muxInfo.DiskImageFolder + "BDCMF.CMF");
            }
            else
            {
                dlXmlList.SetBDCmfFile("");
            }
            dlDef.SetDlXmlList(dlXmlList);

            Transaction transaction = new Transaction();
            // Only the download and verify flags of ProcessInfo go into the transaction; nothing
            // else from it is used.
            DownloaderInfo.ProcessInfoStruct processInfo = dlInfo.ProcessInfo;
            DwProcess dwProcess = new DwProcess();
            dwProcess.SetDownloadProcess(processInfo.downloadProcess);
            dwProcess.SetVerifyProcess(processInfo.verifyProcess);
            transaction.SetDwProcess(dwProcess);
            dlDef.SetTransaction(transaction);

            // A rejected definition returns null rather than a writer holding partial content.
            if (!dlDefWriter.AddDLDefinition(dlDef))
            {
                return null;
            }

            return dlDefWriter;
        }
        #endregion-------------------------------------------DLDefinition
        #region DW---------------------------------------------------------
        /// <summary>
        /// DW定義情報の取得
        /// </summary>
        /// <param name="dlInfo">書類するファイル情報</param>
        /// <param name="schemaName">xsdファイル名</param>
        /// <param name="muxInfo">MUXInfo</param>
        /// <returns>DW定義ファイル</returns>
        public DWWriter GetDW(DownloaderInfo dlInfo, string schemaName, MUXInfo muxInfo)
        {
            DW dw = new DW();
            DWWriter dwWriter = new DWWriter();
            // May be null; the CP information section is then left out of the DW document.
            CPCMFAsset cpCmfAsset = m_projectManager.GetCPCMF();
            // Evaluated once and reused for every SK table entry written into the source section
            // below.
            bool isSK = IsSKExist();

            dw.SetVersion(DW_DEFINITION_VERSION_NO);
            dw.SetSchemaLocation(schemaName);

            Source source = new Source();
            string outputDir = null;
            // Unlike the DL definition, the IG output directory is written without a trailing
            // backslash, so "C:\dl\" becomes "C:\dl" and "C:\dl" stays as it is.
            if (dlInfo.OutputPath[dlInfo.OutputPath.Length - 1].Equals('\\'))
            {
                outputDir = dlInfo.OutputPath.Substring(0, dlInfo.OutputPath.Length - 1);
            }
            else
            {
                outputDir = dlInfo.OutputPath;
            }
            source.SetIgOutputDirectory(outputDir);
            DownloaderInfo.DWInfoStruct dwInfo = dlInfo.DWInfo;
            source.SetDevice(dwInfo.sourceDevice);

            ImageFile imageFile = new ImageFile();
            // These checks happen after dlInfo has already been read, so a null dlInfo fails
            // earlier than a null muxInfo, which returns null.
            if (muxInfo == null)
            {
                return null;
            }
            if (muxInfo.DiskImageFolder == null)
            {
                return null;
            }
            string imageDir;
            // Normalised image folder used for every file below; "E:\img" becomes "E:\img\" so
            // "FSImage0.img" joins cleanly.
            if (!muxInfo.DiskImageFolder[muxInfo.DiskImageFolder.Length - 1].Equals('\\'))
            {
                imageDir = muxInfo.DiskImageFolder.Insert(muxInfo.DiskImageFolder.Length, @"\");
            }
            else
            {
                imageDir = muxInfo.DiskImageFolder;
            }
            imageFile.SetImageFile(imageDir.Insert(imageDir.Length, "FSImage0.img"));    //FSImage0.img固定
            // Layer numbers are written as the strings "0" and "1", not as integers.
            imageFile.SetLayer("0");
            source.SetImageFile(imageFile);
            // For two-layer discs a second image entry tagged layer "1" is added. With Both output
            // and per-layer files it points at FSImage1.img; with Together output it reuses
            // FSImage0.img, the same file as layer 0.
            if (GetLayerNum() == LayerType.LayerNum2)
            {
                string imageFileName = "";
                if (MUXInfo.CMFOutputType.Both == muxInfo.CmfOutputType && muxInfo.CreateFileOfEachLayer)
                {
                    imageFileName = "FSImage1.img";
                }
                else if (MUXInfo.CMFOutputType.Together == muxInfo.CmfOutputType)
                {
                    imageFileName = "FSImage0.img";
                }
                ImageFile imageFile1 = new ImageFile();
                // Recomputes the same normalised folder as above, so imageDir holds the same value
                // whether or not this branch runs.
                if (!muxInfo.DiskImageFolder[muxInfo.DiskImageFolder.Length - 1].Equals('\\'))
                {
                    imageDir = muxInfo.DiskImageFolder.Insert(muxInfo.DiskImageFolder.Length, @"\");
                }
                else
                {
                    imageDir = muxInfo.DiskImageFolder;
                }
                imageFile1.SetImageFile(imageDir.Insert(imageDir.Length, imageFileName));
                imageFile1.SetLayer("1");
                source.SetImageFile(imageFile1);
            }
            // The layer-0 cptbl and ucd entries are written for every disc, while the layer-1 ones
            // depend on layer count and output type below.
            Cptbl cptbl = new Cptbl();
            cptbl.SetCptbl(imageDir.Insert(imageDir.Length, "cptbl0.dat"));  //cptbl0.dat固定
            cptbl.SetLayer("0");
            source.SetCptbl(cptbl);

            Ucd ucd = new Ucd();
            ucd.SetUcd(imageDir.Insert(imageDir.Length, "ucd0.dat"));    //ucd0.dat固定
            ucd.SetLayer("0");
            source.SetUcd(ucd);

            // The SK table is listed only when at least one base playlist is set, as found by
            // IsSKExist.
            if (isSK)
            {
                Sktbl sktbl = new Sktbl();
                sktbl.SetSktbl(imageDir.Insert(imageDir.Length, "SKTBL.DAT"));    //SKTBL.DAT固定
                sktbl.SetLayer("0");
                source.SetSktbl(sktbl);
            }
            // Layer-1 tables are written under the same two output combinations that pick a
            // layer-1 image above; any other combination gets layer-0 tables only.
            if (GetLayerNum() == LayerType.LayerNum2)
            {
                if ((MUXInfo.CMFOutputType.Both == muxInfo.CmfOutputType && muxInfo.CreateFileOfEachLayer)
                    || MUXInfo.CMFOutputType.Together == muxInfo.CmfOutputType)
                {
                    Cptbl cptbl1 = new Cptbl();
                    cptbl1.SetCptbl(imageDir.Insert(imageDir.Length, "cptbl1.dat"));  //cptbl1.dat固定
                    cptbl1.SetLayer("1");
                    source.SetCptbl(cptbl1);

                    Ucd ucd1 = new Ucd();
                    ucd1.SetUcd(imageDir.Insert(imageDir.Length, "ucd1.dat"));    //ucd1.dat固定
                    ucd1.SetLayer("1");
                    source.SetUcd(ucd1);

                    if (isSK)
                    {
                        Sktbl sktbl1 = new Sktbl();
                        sktbl1.SetSktbl(imageDir.Insert(imageDir.Length, "SKTBL.DAT"));    //SKTBL.DAT固定
                        sktbl1.SetLayer("1");
                        source.SetSktbl(sktbl1);
                    }
                }
            }

            //BDBackupならば
            //BDBackup時の固有処理 #CP0000623
            if (muxInfo.CmfOutputType == MUXInfo.CMFOutputType.BDCMF)
            {
                    // FAI.DAT is appended directly to DiskImageFolder, with no separator
                    // normalisation.
                    source.SetFAI(muxInfo.DiskImageFolder + "FAI.DAT");

                BDDestination bdDestination = new BDDestination();
                bdDestination.SetDevice(dwInfo.destinationDevice);
                // For BDCMF output the layer-0 destination name is used as the destination
                // directory, and there is no separate layer-1 destination.
                bdDestination.SetDir(dlInfo.DWInfo.destinationName0);
                dw.SetBDDestination(bdDestination);
            }
            dw.SetSource(source);

            // Destination handling is split by output type: BDCMF uses the BD destination above,
            // and every other type uses this destination element with per-layer names.
            if (muxInfo.CmfOutputType != MUXInfo.CMFOutputType.BDCMF)
            {
                SonyDestination sonyDestination = new SonyDestination();
                sonyDestination.SetDevice(dwInfo.destinationDevice);

                Name name0 = new Name();
                name0.SetName(dlInfo.DWInfo.destinationName0);
                name0.SetLayer("0");

                sonyDestination.SetName(name0);
                // A layer-1 name is added only for two-layer discs with per-layer files; Together
                // output on a two-layer disc lists only destinationName0.
                if (GetLayerNum() == LayerType.LayerNum2 && muxInfo.CreateFileOfEachLayer)
                {
                    Name name1 = new Name();
                    name1.SetName(dlInfo.DWInfo.destinationName1);
                    name1.SetLayer("1");
                    sonyDestination.SetName(name1);
                }
                dw.SetSonyDestination(sonyDestination);
            }

            // CP information needs a CP CMF asset and is left out of BDCMF output.
            if ((cpCmfAsset != null) && (muxInfo.CmfOutputType != MUXInfo.CMFOutputType.BDCMF)) 
            {
                CpInfo cpInfo = new CpInfo();
                string cpVersion = cpCmfAsset.CptblVer;
                if (cpVersion == "")
                {
                    cpVersion = DEFAULT_CP_VERSION;
                }
                cpInfo.SetVersion(cpVersion);                         //cpCmfAssetのcptblVerから取得　ない場合はDEFAULT_CP_VERSION
                // GetLayerType dereferences the layout cache, so this branch requires a non-null
                // cache.
                cpInfo.SetLayerType(GetLayerType(m_layoutLayerAsset));     //Layoutの情報から取得
                cpInfo.SetCpMode("00");                               //固定
                // BCA_Flag is written as two decimal digits and RegionCode as two upper-case hex
                // digits; for example BCA_Flag 1 gives "01" and RegionCode 10 gives "0A".
                cpInfo.SetBcaFlag(string.Format("{0:D2}", (uint)cpCmfAsset.BCA_Flag));//cpCmfAssetのBCA_Flagから取得X2→D2変更
                cpInfo.SetRegion(string.Format("{0:X2}", (uint)cpCmfAsset.RegionCode));   //cpCmfAssetのRegionCodeから情報を取得
                dw.SetCpInfo(cpInfo);
            }

            CmfInfo cmfInfo = new CmfInfo();
            // Exactly one of the two CMF flags is set, chosen by whether the output type is BDCMF.
            if (muxInfo.CmfOutputType == MUXInfo.CMFOutputType.BDCMF)
            {
                cmfInfo.SetSonyCmf(false);
                cmfInfo.SetBDRomCmf(true);
            }
            else
            {
                cmfInfo.SetSonyCmf(true);
                cmfInfo.SetBDRomCmf(false);
            }
            //BDPは現在のSonyC9Make仕様では未対応のため、falseのみを許す
            if (muxInfo.CmfOutputType == MUXInfo.CMFOutputType.BDCMF)
            {
                cmfInfo.SetBdp(false);
            }
            else
            {
                cmfInfo.SetBdp(false);
            }
            
            // IsSKExist is called again here rather than reusing isSK; both read the same project
            // SK info.
            cmfInfo.SetSk(IsSKExist());
            dw.SetCmfInfo(cmfInfo);

            // As in the DL builder, a rejected document returns null instead of a writer.
            if (!dwWriter.AddDW(dw))
            {
                return null;
            }

            return dwWriter;
        }
        #endregion------------------------------------------------------DW
        
        #region IGDefinition(PicDi)----------------------------------------
        /// <summary>
        /// IG定義情報の取得
        /// </summary>
        /// <param name="dlInfo">書類するファイル情報</param>
        /// <param name="schemaName">xsdファイル名</param>
        /// <param name="muxInfo">MUXInfo</param>
        /// <returns>IG定義ファイル</returns>
        public IGDefinitionWriter GetIGDefinition(DownloaderInfo dlInfo, string schemaName, MUXInfo muxInfo)
        {
            IGDefinition igDef = new IGDefinition();
            IGDefinitionWriter igDefWriter = new IGDefinitionWriter();
            // May be null; CpInfo is then left out of the IG document.
            CPCMFAsset cpCmfAsset = m_projectManager.GetCPCMF();
            string outputDir = null;
            // The same trailing-backslash stripping as GetDW, so the IG and DW documents record
            // the same output directory.
            if (dlInfo.OutputPath[dlInfo.OutputPath.Length - 1].Equals('\\'))
            {
                outputDir = dlInfo.OutputPath.Substring(0, dlInfo.OutputPath.Length - 1);
            }
            else
            {
                outputDir = dlInfo.OutputPath;
            }
            igDef.SetOutputDirectoryname(outputDir);

            igDef.SetVersion(IG_DEFINITION_VERSION_NO);
            igDef.SetSchemaLocation(schemaName);

            // Non-BD_9 layouts, including a missing layout cache, get the PIC disc information and
            // PAC sections. BD_9 layouts get the Bd9Info section further down instead, so each IG
            // document carries exactly one of the two forms.
            if (!IsBD9DiscType())
            {
                PicDiInfo picDiInfo = new PicDiInfo();
                DiscInformationUnit diUnit0 = new DiscInformationUnit();
                ListHeader listHeader0 = new ListHeader();
                // Every list header field is copied one to one from DiscInformationUnit0;
                // configurationFlag feeds the continuation flag setter.
                DownloaderInfo.DiscInformationUnit dlInfoDiUnit0 = dlInfo.DiscInformationUnit0;
                DownloaderInfo.ListHeader dlInfoListHeader0 = dlInfoDiUnit0.listHeader;
                listHeader0.SetDiscInformationIdentifier(dlInfoListHeader0.discInformationIdentifier);
                listHeader0.SetDiFormat(dlInfoListHeader0.diFormat);
                listHeader0.SetNumOfDiUnitsInEachDiBlock(dlInfoListHeader0.numOfDiUnitsInEachDiBlock);
                listHeader0.SetNumOfLayerToWhichThisDiUnitApplies(dlInfoListHeader0.numOfLayerToWhichThisDiUnitApplies);
                listHeader0.SetDiUnitSeqNumInDiBlock(dlInfoListHeader0.diUnitSeqNumInDiBlock);
                listHeader0.SetContinuationFlag(dlInfoListHeader0.configurationFlag);
                listHeader0.SetNumOfDiBytesInUseInThisDiUnit(dlInfoListHeader0.numOfBiBytesInUseInThisDiUnit);
                diUnit0.SetListHeader(listHeader0);

                // The constructor argument distinguishes unit 0 (false) from unit 1 (true).
                DiscInformationData discInfoData0 = new DiscInformationData(false);
                DownloaderInfo.DiscInformationData dlInfoDiscinfoData0 = dlInfoDiUnit0.discInformationData;
                discInfoData0.SetDiscTypeIdentifier(dlInfoDiscinfoData0.discTypeIdentifier);
                discInfoData0.SetDiscSize(dlInfoDiscinfoData0.discSize);
                discInfoData0.SetDiscClass(dlInfoDiscinfoData0.discClass);
                discInfoData0.SetDiscVersion(dlInfoDiscinfoData0.discVersion);
                discInfoData0.SetDiscStructureNumOfRecLayer(dlInfoDiscinfoData0.discStructureNumOfRecLayer);
                discInfoData0.SetDiscStructureTypeOfRecLayer(dlInfoDiscinfoData0.discStructureTypeOfRecLayer);

                // A single channelBitLength byte is split into three fields. For 0x5B (0101 1011)
                // the top four bits give 5, bits 3–2 give (0x5B & 0x0C) >> 2 = 2, and bits 1–0
                // give 0x5B & 0x03 = 3.
                Byte top4bits = (Byte)(dlInfoDiscinfoData0.channelBitLength >> 4);
                discInfoData0.SetChannelBitLength(top4bits);
                Byte middle2bits = (Byte)((dlInfoDiscinfoData0.channelBitLength & 0x0C) >> 2);
                discInfoData0.SetCDHybrid(middle2bits);
                Byte last2bits = (Byte)(dlInfoDiscinfoData0.channelBitLength & 0x03);
                discInfoData0.SetDVDHybrid(last2bits);

                // For two-layer discs the layer-1 polarity bits are shifted left one place and
                // added to layer 0's. With layer 0 = 1 and layer 1 = 1, for example, pppp = 1 + (1
                // << 1) = 3. Single-layer discs keep layer 0's bits as they are, and
                // DiscInformationUnit1 is never read.
                Byte pppp = 0;
                if (GetLayerNum() == LayerType.LayerNum2)
                {
                    pppp = (Byte)(dlInfoDiscinfoData0.ppPolarityFlagsBits + (dlInfo.DiscInformationUnit1.discInformationData.ppPolarityFlagsBits << 1));
                }
                else 
                {
                    pppp = dlInfoDiscinfoData0.ppPolarityFlagsBits;
                }

                discInfoData0.SetPpPolarityFlagBits(pppp);
                discInfoData0.SetBcaDescriptor(dlInfoDiscinfoData0.bcaDescriptor);
                discInfoData0.SetMaxTransRateOfApp(dlInfoDiscinfoData0.maxTransRateOfApp);
                // BitConverter yields bytes in machine order, and CheckEndianForHexBinary turns
                // them most-significant-first. A 32-bit value 0x00012345 on a little-endian
                // machine gives 45 23 01 00, which becomes 00 01 23 45.
                Byte[] arrayAUN = System.BitConverter.GetBytes(dlInfoDiscinfoData0.dataZoneAllocAUN);
                discInfoData0.SetDataZoneAllocAun(CheckEndianForHexBinary(arrayAUN));
                diUnit0.SetDiscInformationData(discInfoData0);

                picDiInfo.SetDiscInformationUnit0(diUnit0);
                // The second disc information unit is built only for two-layer discs and mirrors
                // unit 0, using DiscInformationUnit1's values.
                if (GetLayerNum() == LayerType.LayerNum2)
                {
                    DiscInformationUnit diUnit1 = new DiscInformationUnit();
                    ListHeader listHeader1 = new ListHeader();
                    DownloaderInfo.DiscInformationUnit dlInfoDiUnit1 = dlInfo.DiscInformationUnit1;
                    DownloaderInfo.ListHeader dlInfoListHeader1 = dlInfoDiUnit1.listHeader;
                    listHeader1.SetDiscInformationIdentifier(dlInfoListHeader1.discInformationIdentifier);
                    listHeader1.SetDiFormat(dlInfoListHeader1.diFormat);
                    listHeader1.SetNumOfDiUnitsInEachDiBlock(dlInfoListHeader1.numOfDiUnitsInEachDiBlock);
                    listHeader1.SetNumOfLayerToWhichThisDiUnitApplies(dlInfoListHeader1.numOfLayerToWhichThisDiUnitApplies);
                    listHeader1.SetDiUnitSeqNumInDiBlock(dlInfoListHeader1.diUnitSeqNumInDiBlock);
                    listHeader1.SetContinuationFlag(dlInfoListHeader1.configurationFlag);
                    listHeader1.SetNumOfDiBytesInUseInThisDiUnit(dlInfoListHeader1.numOfBiBytesInUseInThisDiUnit);
                    diUnit1.SetListHeader(listHeader1);

                    DiscInformationData discInfoData1 = new DiscInformationData(true);
                    DownloaderInfo.DiscInformationData dlInfoDiscinfoData1 = dlInfoDiUnit1.discInformationData;
                    discInfoData1.SetDiscTypeIdentifier(dlInfoDiscinfoData1.discTypeIdentifier);
                    discInfoData1.SetDiscSize(dlInfoDiscinfoData1.discSize);
                    discInfoData1.SetDiscClass(dlInfoDiscinfoData1.discClass);
                    discInfoData1.SetDiscVersion(dlInfoDiscinfoData1.discVersion);
                    discInfoData1.SetDiscStructureNumOfRecLayer(dlInfoDiscinfoData1.discStructureNumOfRecLayer);
                    discInfoData1.SetDiscStructureTypeOfRecLayer(dlInfoDiscinfoData1.discStructureTypeOfRecLayer);

                    top4bits = (Byte)(dlInfoDiscinfoData1.channelBitLength >> 4);
                    discInfoData1.SetChannelBitLength(top4bits);
                    middle2bits = (Byte)((dlInfoDiscinfoData1.channelBitLength & 0x0C) >> 2);
                    discInfoData1.SetCDHybrid(middle2bits);
                    last2bits = (Byte)(dlInfoDiscinfoData1.channelBitLength & 0x03);
                    discInfoData1.SetDVDHybrid(last2bits);

                    // Unit 1 receives the same combined pppp value computed above, not a value of
                    // its own.
                    discInfoData1.SetPpPolarityFlagBits(pppp);
                    discInfoData1.SetBcaDescriptor(dlInfoDiscinfoData1.bcaDescriptor);
                    discInfoData1.SetMaxTransRateOfApp(dlInfoDiscinfoData1.maxTransRateOfApp);
                    Byte[] arrayAUN1 = System.BitConverter.GetBytes(dlInfoDiscinfoData1.dataZoneAllocAUN);
                    discInfoData1.SetDataZoneAllocAun(CheckEndianForHexBinary(arrayAUN1));
                    diUnit1.SetDiscInformationData(discInfoData1);

                    picDiInfo.SetDiscInformationUnit1(diUnit1);
                }

                if (!IsBD9DiscType())
                {
                    // The emergency-break block is filled with fixed values: identifier "EB",
                    // version 1, an empty list, zeroed reserved fields and an eight-byte 0xFF
                    // footer. Nothing from dlInfo goes into it.
                    EmergencyBreak emergencyBreak = new EmergencyBreak();
                    EbHeader ebHeader = new EbHeader();
                    Byte[] ebFooter = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                    Byte[] reserved2 = { 0, 0, 0 };
                    ebHeader.SetIdentifier("EB");
                    ebHeader.SetVersion(1);
                    ebHeader.SetListLength(0);
                    ebHeader.SetReserved1(0);
                    ebHeader.SetReserved2(reserved2);
                    emergencyBreak.SetEbHeader(ebHeader);
                    emergencyBreak.SetEbFooter(ebFooter);
                    picDiInfo.SetEmergencyBreak(emergencyBreak);
                }

                // The ROM mark flag becomes the string "1" or "0".
                CpsSector cpsSector = new CpsSector();      //ROMMarkのためCP無しでも作られる
                cpsSector.SetRMF(dlInfo.CPSSector.romMarkFlag ? "1" : "0");
                picDiInfo.SetCpsSector(cpsSector);

                igDef.SetPicDiInfo(picDiInfo);
            }
            // The PAC block is fixed apart from the disc-type condition: identifier "PRM", format
            // 0, a zero update count, and unknown-PAC rules whose read bits are "0" and write bits
            // are "1".
            if (!IsBD9DiscType())
            {
                Byte[] pacUpdateCount = { 0x00, 0x00, 0x00, 0x00 };
                PAC pac = new PAC();
                pac.SetPAC_ID("PRM");
                pac.SetPACformat(0x00);
                pac.SetPACUpdateCount(pacUpdateCount);

                PACUnknownRules pacRule = new PACUnknownRules();
                pacRule.SetPacCluster_R("0");
                pacRule.SetPacCluster_W("1");
                pacRule.SetDataZone_R("0");
                pacRule.SetDataZone_W("1");
                pacRule.SetControlDataZones_R("0");
                pacRule.SetControlDataZones_W("1");
                pacRule.SetUnused_W("1"); //bit6(Unused) 1 0 (Write) * only in SLP, "0" is for DLP
                pacRule.SetInfo1_2_3_4Reserved0_W("1"); //bit15(Info:1,2,3 and 4,reserved 0) 1 0 (Write)
                pacRule.SetInfo1Reserved1_R("0"); //bit16(Info1,reserved 1) 0 1(Read)
                pacRule.SetInfo1Reserved1_W("1"); //bit16(Info1,reserved 1) 1 0(Write)
                pacRule.SetInfo1Reserved2_R("0"); //bit17(Info1,reserved 2) 0 1(Read)
                pacRule.SetInfo1Reserved2_W("1"); //bit17(Info1,reserved 2) 1 0(Write)
                pacRule.SetInfo1Reserved3_R("0"); //bit18(Info1,reserved 3) 0 1(Read)
                pacRule.SetInfo1Reserved3_W("1"); //bit18(Info1,reserved 3) 1 0(Write)
                pacRule.SetInfo1Reserved4_R("0"); //bit19(Info1,reserved 4) 0 1(Read)
                pacRule.SetInfo1Reserved4_W("1"); //bit19(Info1,reserved 4) 1 0(Write)
                pacRule.SetInfo2Reserved5_R("0");  //bit23(Info2,reserved 5) 0 1(Read)
                pacRule.SetInfo2Reserved5_W("1");  //bit23(Info2,reserved 5) 1 0(Write)
                pacRule.SetInfo2Reserved6_R("0");  //bit24(Info2,reserved 6) 0 1(Read)
                pacRule.SetInfo2Reserved6_W("1");  //bit24(Info2,reserved 6) 1 0(Write)
                pacRule.SetInfo2Reserved7_R("0");  //bit25(Info2,reserved 7) 0 1(Read)
                pacRule.SetInfo2Reserved7_W("1");  //bit25(Info2,reserved 7) 1 0(Write)
                pacRule.SetInfo2Reserved8_R("0");  //bit26(Info2,reserved 8) 0 1(Read)
                pacRule.SetInfo2Reserved8_W("1");  //bit26(Info2,reserved 8) 1 0(Write)
                pac.SetPACUnknownRules(pacRule);
                pac.SetUnknownPacEntireDiscFlags(0x01);  //固定
                pac.SetKnownPacEntireDiscFlags(0x01);    //固定

                // The layer-0 status bytes are 80 00 00 00 and the layer-1 ones all zero. Each
                // array instance is passed to both the Info1 and the Info2 setter of its layer.
                Byte[] powerCalPAC0 = new Byte[4];
                powerCalPAC0[0] = 0x80;
                pac.SetStatusBitsInfo1Pac1L0(powerCalPAC0);
                pac.SetStatusBitsInfo2Pac2L0(powerCalPAC0);

                Byte[] powerCalOnPAC1 = new Byte[4];
                pac.SetStatusBitsInfo1Pac1L1(powerCalOnPAC1);
                pac.SetStatusBitsInfo2Pac2L1(powerCalOnPAC1);

                igDef.SetPAC(pac);
            }
            
            //Bd9情報格納
            if (GetLayoutDiscType() == LayoutDiscType.BD_9)
            {
                Bd9Info bd9Info = new Bd9Info();
                // Values other than PTP map to "OTP", and lengths other than Length_0_133 map to
                // "0.147", so unexpected enum values fall to the second option.
                string trackPath = (dlInfo.BD9Info.trackPath == DownloaderInfo.BD9TrackPath.PTP) ? "PTP" : "OTP";
                bd9Info.SetTrackPath(trackPath);
                // Disc types other than TypeA and TypeC are written as an empty string.
                string discType = GetBD9DiscTypeString(dlInfo.BD9Info.discType);
                bd9Info.SetDiscType(discType);
                string channelBitLength = (dlInfo.BD9Info.channelBitLength == DownloaderInfo.BD9ChannelBitLength.Length_0_133) ?
                    "0.133" : "0.147";
                bd9Info.SetChannelBitLength(channelBitLength);
                string bcaFlag = dlInfo.BD9Info.BCAFlag ? "1" : "0";
                bd9Info.SetBcaFlag(bcaFlag);
                //CPSSectorのRomMarkFlagはBD9でも出力する
                CpsSector cpsSector = new CpsSector();
                cpsSector.SetRMF(dlInfo.CPSSector.romMarkFlag ? "1" : "0");
                bd9Info.SetCpsSector(cpsSector);
                igDef.SetBd9Info(bd9Info);
            }

            // Same CP information as in GetDW, and likewise left out of BDCMF output; this is also
            // the first place muxInfo is dereferenced in this method.
            if (cpCmfAsset != null && muxInfo.CmfOutputType != MUXInfo.CMFOutputType.BDCMF)
            {
                //BDBackup時は省略 #CP0000623
                CpInfo cpInfo = new CpInfo();
                string cpVersion = cpCmfAsset.CptblVer;
                if (cpVersion == "")
                {
                    cpVersion = DEFAULT_CP_VERSION;
                }
                cpInfo.SetVersion(cpVersion);                         //cpCmfAssetのcptblVerから取得　ない場合はDEFAULT_CP_VERSION
                cpInfo.SetLayerType(GetLayerType(m_layoutLayerAsset));    //Layoutの情報から取得
                cpInfo.SetCpMode("00");                               //固定
                cpInfo.SetBcaFlag(string.Format("{0:D2}", (uint)cpCmfAsset.BCA_Flag));//cpCmfAssetのBCA_Flagから取得
                cpInfo.SetRegion(string.Format("{0:X2}", (uint)cpCmfAsset.RegionCode)); //cpCmfAssetのRegionCodeから情報を取得
                igDef.SetCpInfo(cpInfo);
            }
            // CMF flags follow the same rule as in GetDW: BDCMF output sets only the BD-ROM CMF
            // flag, and every other type sets only the other CMF flag.
            CmfInfo cmfInfo = new CmfInfo();
            if (muxInfo.CmfOutputType == MUXInfo.CMFOutputType.BDCMF)
            {
                cmfInfo.SetSonyCmf(false);
                cmfInfo.SetBDRomCmf(true);
            }
            else
            {
                cmfInfo.SetSonyCmf(true);
                cmfInfo.SetBDRomCmf(false);
            }
            //BDPは現在のSonyC9Make仕様では未対応のため、falseのみを許す
            if (muxInfo.CmfOutputType == MUXInfo.CMFOutputType.BDCMF)
            {
                cmfInfo.SetBdp(false);
            }
            else
            {
                cmfInfo.SetBdp(false);
            }

            cmfInfo.SetSk(IsSKExist());
            igDef.SetCmfInfo(cmfInfo);
            
            InputFilename inputFileName = new InputFilename();
            // Unlike GetDW there is no null check here, so DiskImageFolder must be non-null and
            // non-empty before this method is called.
            string imageDir = muxInfo.DiskImageFolder;
            if (!imageDir[imageDir.Length - 1].Equals('\\'))
            {
                imageDir += "\\";
            }
            inputFileName.SetPicInfoMux(imageDir + "Pic_info_mux.dat");
            inputFileName.SetMdcL0Image(imageDir + "MDC_Image0.dat");
            // A layer-1 MDC image is recorded only for two-layer discs. Per-layer Both output
            // names MDC_Image1.dat and Together output reuses MDC_Image0.dat; any other output
            // type records no layer-1 image.
            if (GetLayerNum() == LayerType.LayerNum2)
            {
                if (MUXInfo.CMFOutputType.Both == muxInfo.CmfOutputType && muxInfo.CreateFileOfEachLayer)
                {
                    inputFileName.SetMdcL1Image(imageDir + "MDC_Image1.dat");
                }
                else if (MUXInfo.CMFOutputType.Together == muxInfo.CmfOutputType)
                {
                    inputFileName.SetMdcL1Image(imageDir + "MDC_Image0.dat");
                }
            }

            igDef.SetInputFilename(inputFileName);

            // A rejected definition returns null instead of a writer.
            if (!igDefWriter.AddIGDefinition(igDef))
            {
                return null;
            }

            return igDefWriter;
        }
        #endregion------------------------------------------IGDefinition
        
        #region DLProcessControl-------------------------------------------
        /// <summary>
        /// DL Processの実行結果の書き込み
        /// </summary>
        /// <param name="dlInfo">DL Processの実行結果情報</param>
        /// <returns>0:正常　-1:エラー</returns>
        public int SetDLResult(DownloaderInfo dlInfo)
        {
            // Same mapping as SetDLInfo: the DL process result is written back through
            // SetDownloaderInfo and reported as 0 or -1.
            AuthAppResult result = m_projectManager.SetDownloaderInfo(dlInfo);
            if (!result.IsResultSuccess)
            {
                return -1;
            }
            return 0;
        }
        #endregion----------------------------------------DLProcessControl

        #region Private method---------------------------------------------
        /// <summary>
        /// ディスクタイプの取得
        /// </summary>
        /// <returns></returns>
        private LayoutDiscType GetLayoutDiscType()
        {
            // Reads only the cache; there is no fallback fetch as in GetLayerNum.
            LayoutLayerAsset layout = m_layoutLayerAsset;
            if (layout == null)
            {
                return LayoutDiscType.unknown;
            }
            else
            {
                return layout.DiscType;
            }
        }

        /// <summary>
        /// BD-9のディスクタイプを0<DiscType>とする関数
        /// </summary>
        /// <param name="discType">ディスクタイプ情報</param>
        /// <returns>0のDiscType</returns>
        private string GetBD9DiscTypeString(DownloaderInfo.BD9DiscType discType)
        {
            // Maps TypeA to "A" and TypeC to "C"; every other value falls through to the empty
            // string.
            string discTypeString = "";
            switch (discType)
            {
                case DownloaderInfo.BD9DiscType.TypeA:
                    discTypeString = "A";
                    return discTypeString;
                case DownloaderInfo.BD9DiscType.TypeC:
                    discTypeString = "C";
                    return discTypeString;
                default:
                    //discTypeStringは""
                    break;
            }

            return discTypeString;
        }

        /// <summary>
        /// LayerType取得
        /// </summary>
        /// <param name="layout"></param>
        /// <returns></returns>
        private string GetLayerType(LayoutLayerAsset layout)
        {
            // The first digit separates CD ("0") from every other disc type ("1"), and the second
            // separates two layers ("1") from any other count ("0"). A two-layer non-CD layout
            // gives "11" and a single-layer CD gives "00". layout must be non-null.
            string LayerType = "";
            if (layout.DiscType == LayoutDiscType.CD)
            {
                if (layout.NumberOfLayer == (uint)DWControl.LayerType.LayerNum2)
                {
                    LayerType = "01";
                }
                else
                {
                    LayerType = "00";
                }
            }
            else
            {
                if (layout.NumberOfLayer == (uint)DWControl.LayerType.LayerNum2)
                {
                    LayerType = "11";
                }
                else
                {
                    LayerType = "10";
                }
            }
            return LayerType;
        }
        
        /// <summary>
        /// ビッグエンディアンまたはリトルエンディアンのチェック
        /// リトルエンディアンならば逆順で格納された配列を順序どおりに並べる
        /// </summary>
        /// <param name="b">変換元配列</param>
        /// <returns>変換済配列</returns>
        private Byte[] CheckEndianForHexBinary(Byte[] b)
        {
            // The array is reversed in place and the same instance is returned, so the caller's
            // array changes too; on big-endian machines it is returned untouched.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(b);
            }

            return b;
        }

        /// <summary>
        /// SKレイヤーの存在チェック
        /// </summary>
        /// <returns>true:SKあり false:SKなし</returns>
        public bool IsSKExist()
        {
            // Missing SK info counts as no SK.
            bool ret = false;
            //SKレイヤーの有無をチェック SK_EditorでSKの入力がない場合はMuxErrが返るので基本はこちらはチェック
            SK_Info skInfo = (SK_Info)m_projectManager.GetSkInfo();
            if (skInfo != null)
            {
                // Checks playlist numbers 1 through 6 and keeps looping after a match; any base
                // playlist other than -1 makes the result true.
                for (int playListNo = 1; playListNo < 7; playListNo++)
                {
                    long basePlayList = skInfo.GetBasePlayList(playListNo);
                    if (basePlayList != -1)
                    {
                        //basePlayListにplayListNoが何もUIから設定がない場合は-1が返る
                        ret = true;
                    }
                }
            }
            return ret;
        }
        #endregion----------------------------------------Private method
    }
    #endregion------------------------------------------------------------
}
