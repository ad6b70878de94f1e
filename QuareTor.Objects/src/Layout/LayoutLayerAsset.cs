/*
 * Holds the layer settings of a BD-ROM layout: format version, layer size, layer count, layer
 * break file and PTS values, metadata mirror file ID and disc type. Several properties convert
 * between forms: version codes "0100"/"0200" and labels "1.0"/"2.0", and layer size in bytes and
 * in GB. The disc type is derived from the size. Setters also reset dependent fields: any layer
 * count but two clears the layer break, and turning off break by PTS clears the PTS values. The
 * Get...List methods return the choices these converters accept.
 */
#region Using
using System;
using System.Collections;
using System.Xml.Serialization;
#endregion


namespace QuareTor.Objects.Layout
{
    #region SECTION 1 : 레이아웃 볼륨 관련 클래스
    public class LayoutLayerAsset : QuareTor.Common.Interface.IAssetObject
    {
        #region SECTION 1 : const 맴버변수
        private const int BDA_LAYOUTLAYERSIZE27GBECC = 412294;
        private const int BDA_LAYOUTLAYERSIZE25GBECC = 381856;
        private const float BDA_LAYOUTLAYERSIZE27GB = 27;
        private const float BDA_LAYOUTLAYERSIZE25GB = 25;
        private const int BDA_LAYOUTLAYER_ECCSIZE = 65536; // 32 * 2048 --> 64KB
        private const int BDA_LAYOUTLAYER_GBSIZE = 1000000000;
        /// <summary>
        /// Byte sizes that LayerMaxSizeGB maps to 27, 25 and 4.7 GB. Only these exact values
        /// convert.
        /// </summary>
        private const UInt64 BDA_LAYOUTLAYERSIZE27 = 27020099584;
        private const UInt64 BDA_LAYOUTLAYERSIZE25 = 25025314816;
        private const UInt64 BDA_LAYOUTLAYERSIZE4 = 4700000000;
        private const float BDA_LAYOUTLAYERSIZE4GB = 4.7f;

        /// <summary>
        /// Display labels returned by GetDiscTypeList; the DiscType property uses the
        /// LayoutDiscType enum instead.
        /// </summary>
        private const string BDA_LAYOUTDISCTYPE_BD9 = "BD-9";
        private const string BDA_LAYOUTDISCTYPE_BD25 = "BD-25/50";

        /// <summary>
        /// Upper bound for NumberOfLayer; values above it or below 1 become 1.
        /// </summary>
        private const int BDA_LAYOUTLAYERMAX = 2;
        /// <summary>
        /// Stored version codes; the 1.0 and 2.0 labels below are what callers see and pass in.
        /// </summary>
        private const string BD_ROM_VERSION0100 = "0100";
        private const string BD_ROM_VERSION0200 = "0200";
        private const string BD_ROM_VERSION01	= "1.0";
        private const string BD_ROM_VERSION02	= "2.0";
        #endregion

        #region SECTION 2 : 맴버변수
        // BD-ROM 버젼
        private string m_bDROMVersion;
        // BD-ROM 레이어의 최대 크기(Byte단위)
        private UInt64 m_layerMaxSize;
        // BD-ROM 레이어 번호
        private uint m_numberOfLayer;
        // 레이어 교체(Layer Break) 파일 Id 
        private uint m_layerBreakFileId;
        // PTS를 사용하여 레이어 교체 위치를 결정하는지를 나타내는 16비트 플래그 필드
        //  00000000 00000001  : 의미있는 시간을 지시하는 PTS에서의 레이어 교체
        //  00000000 00000000  : 파일의 끝에서 레이어 교체
        //  다른 비트 필드값  : 예약
        private bool m_isLayerBreakByPTS;
        // 레이어 교체 PTS을 포함하는 파일에 대한 STC_sequence_id
        // layerBreakPTSSTCId 레이어의 교체 PTS를 포함하는 파일에 대한 STC id
        private uint m_layerBreakPTSSTCId;
        // 레이어의 교체(layerBreak) 지시를 위한
        // 레이어 교체가 발생하는 최좌측 비디오 프레임에 대한 Presentation timing
        // 값(clock은 27MHz).  LayerBreakPTS는 주된 비디오에 대한 최좌측의 AU가 유니크하게
        // 실행되는 시점을 지시
        private uint m_layerBreakPTS;
        // 레이어의 교체(layerbreak) 위치를 찾기 위해서 PTS 정보를 사용하는 공구에 대해 지시하는 PTS에서 허용되는 Tolerance를 포함한다
        private uint m_layerBreakPTSTolerance;
        // metadata_mirror_file_id 레이어의 미러를 플레이할 때 사용할 meatadata file에 대한 file id
        private uint m_metadataMirrorFileId;
        // 디스크 타입 버전
        private LayoutDiscType m_discType;

        #endregion

        #region SECTION 3 : 프로퍼티

        #region IAssetObject Members
        public long ID
        {
            get
            {
                return 0;
            }
            set
            {              
            }
        }
        public string Name
        {
            get
            {
                return "Layout_Layer";
            }
        }
        public QuareTor.Common.ObjectType ObjectType
        {
            get
            {
                return QuareTor.Common.ObjectType.LayoutLayer;
            }
        }
        public bool IsVirtual
        {
            get
            {
                return false;
            }
        }
        public long ParentFolderID
        {
            get
            {
                return -1;
            }
            set
            {
            }
        }
        public long ParentObjectID
        {
            get
            {
                return -1;
            }
            set
            {
            }
        }
        private bool m_updateFlag = true;
        public bool UpdateFlag
        {
            get
            {
                return this.m_updateFlag;
            }
            set
            {
                this.m_updateFlag = value;
            }
        }
        #endregion
        /// <summary>
        /// BD ROM Version
        /// </summary>
        public string BDROMVersion
        {
            get { return this.m_bDROMVersion; }
            set { this.m_bDROMVersion = value; }
        }
        /// <summary>
        /// BD-ROM 레이어 Size : Byte 단위
        /// </summary>
        public UInt64 LayerMaxSize
        {
            get { return this.m_layerMaxSize; }
            set { this.m_layerMaxSize = value; }
        }
        /// <summary>
        /// BD-ROM 레이어 Size : GByte 단위
        /// </summary>
        public float LayerMaxSizeGB
        {
            get 
            {
                float layerMaxSizeGB;
                // Only the three exact byte sizes convert; 0 or any other size gives 0. A read
                // also writes DiscType: 4.7 GB sets BD_9, and 25 or 27 GB sets BD25_50.
                if ( 0 == this.m_layerMaxSize)
                {
                    layerMaxSizeGB = 0;
                }
                else if ( BDA_LAYOUTLAYERSIZE4 == this.m_layerMaxSize)
                {
                    layerMaxSizeGB = BDA_LAYOUTLAYERSIZE4GB;
                    this.DiscType = LayoutDiscType.BD_9;
                }
                else if ( BDA_LAYOUTLAYERSIZE25 == this.m_layerMaxSize)
                {
                    layerMaxSizeGB = BDA_LAYOUTLAYERSIZE25GB;
                    this.DiscType = LayoutDiscType.BD25_50;
                }
                else if ( BDA_LAYOUTLAYERSIZE27 == this.m_layerMaxSize)
                {
                    layerMaxSizeGB = BDA_LAYOUTLAYERSIZE27GB;
                    this.DiscType = LayoutDiscType.BD25_50;
                }
                else
                {
                    layerMaxSizeGB = 0;
                }

                return layerMaxSizeGB;
            }
            set 
            {
                UInt64 layerMaxSize;
                // Uses exact float comparison: 4.7f, 25 or 27, as GetLayerSizeList returns them,
                // map to their byte sizes. Any other value, such as 26, stores 0.
                if(value == 0)
                {
                    layerMaxSize = 0;
                }
                else if ( value == BDA_LAYOUTLAYERSIZE4GB)
                {
                    layerMaxSize = BDA_LAYOUTLAYERSIZE4;
                }
                else if ( value == BDA_LAYOUTLAYERSIZE25GB)
                {
                    layerMaxSize = BDA_LAYOUTLAYERSIZE25;
                }
                else if ( value == BDA_LAYOUTLAYERSIZE27GB)
                {
                    layerMaxSize = BDA_LAYOUTLAYERSIZE27;
                }
                else
                {
                    layerMaxSize = 0;
                }
                this.LayerMaxSize = layerMaxSize;
            }
        }

        /// <summary>
        /// BD-ROM 레이어 번호
        /// </summary>
        public uint NumberOfLayer
        {
            get 
            { 
                // An out-of-range stored value reads as 1.
                if ( this.m_numberOfLayer < 1 || this.m_numberOfLayer > BDA_LAYOUTLAYERMAX)
                {
                    return 1;
                }
                return this.m_numberOfLayer;
            }
            set 
            {
                // Example: setting 3 stores 1; setting 2 stores 2.
                if ( value > BDA_LAYOUTLAYERMAX || value < 1)
                {
                    this.m_numberOfLayer = 1;
                }
                else
                {
                    this.m_numberOfLayer = value;			
                }
                // Tests the value given, not the value stored, so any value other than 2 clears
                // the layer break file ID and all PTS fields. That includes out-of-range values
                // stored as 1.
                if (value != 2)
                {
                    InitLayerBreak();  
                }
            }
        }
        /// <summary>
        /// PTS를 사용하여 레이어 교체 위치를 결정하는지를 나타내는 16비트 플래그 필드
        /// </summary>
        public bool IsLayerBreakByPTS
        {
            get { return this.m_isLayerBreakByPTS; }
            set 
            {
                this.m_isLayerBreakByPTS = value; 
                // Setting false clears the STC ID, PTS and tolerance but keeps the layer break
                // file ID. Setting true changes only the flag.
                if(value == false)
                {
                    InitLayerBreakPTS( );  
                }
            }
        }
        /// <summary>
        /// BD-ROM 레이어 중에서 L0 레이어 FileId
        /// </summary>
        public uint LayerBreakFileID
        {
            get { return this.m_layerBreakFileId; }
            set { this.m_layerBreakFileId = value; }
        }
        /// <summary>
        /// 레이어 교체를 구분할 파일 아이디
        /// </summary>
        public uint LayerBreakPTSFileID
        {
            // Uses the same field as LayerBreakFileID, so setting either one changes both.
            get { return this.m_layerBreakFileId; }
            set { this.m_layerBreakFileId = value; }
        }
        /// <summary>
        /// 레이어의 교체 PTS을 포함하는 파일에 대한 STC_sequence_id
        /// </summary>
        public uint LayerBreakPTSSTCID
        {
            get { return this.m_layerBreakPTSSTCId; }
            set { this.m_layerBreakPTSSTCId = value; }
        }
        /// <summary>
        /// 레이어의 교체(layerBreak) 지시를 위한 레이어 교체가 발생하는 최좌측 비디오 프레임에 대한 Presentation timing 값
        /// </summary>
        public uint LayerBreakPTS
        {
            get { return this.m_layerBreakPTS; }
            set { this.m_layerBreakPTS = value; }
        }
        /// <summary>
        /// PTS 정보를 cross-check하는 경우에 App.은 본 컨텍스트에 의해 지시된 PTS에서 최대 +/-2ms Tolerance를 허용하여야만 한다
        /// </summary>
        public uint LayerBreakPTSTolerance
        {
            get { return this.m_layerBreakPTSTolerance; }
            set { this.m_layerBreakPTSTolerance = value; }
        }
        /// <summary>
        /// metadata_mirror_file_id 레이어의 미러를 플레이할 때 사용할 meatadata file에 대한 file id
        /// </summary>
        public uint MetadataMirrorFileID
        {
            get { return m_metadataMirrorFileId; }
            set { m_metadataMirrorFileId = value; }
        }
        /// <summary>
        /// 디스크 타입
        /// </summary>
        public LayoutDiscType DiscType
        {
            get 
            {
                // Derived from the size: 4.7 GB gives BD_9, and every other size, 0 included,
                // gives BD25_50. Reading LayerMaxSizeGB here also writes m_discType.
                if (this.LayerMaxSizeGB == BDA_LAYOUTLAYERSIZE4GB)
                {
                    return LayoutDiscType.BD_9;
                }
                return LayoutDiscType.BD25_50;
            }
            set { m_discType = value; }
        }
        #endregion
        #region SECTION 3 : 메서드

        public LayoutLayerAsset()
        {
            Init();
        }

        public ArrayList GetBDROMVersionList()
        {
            ArrayList bdROMVersionList = new ArrayList();

            // Labels, newest first; SetBDROMVersion accepts exactly these strings.
            bdROMVersionList.Add(BD_ROM_VERSION02);
            bdROMVersionList.Add(BD_ROM_VERSION01);

            return bdROMVersionList;
        }

        public string GetBDROMVersion()
        {
            // Maps stored codes to labels. A version never set (null after construction) or any
            // other code gives null.
            if ( this.m_bDROMVersion == BD_ROM_VERSION0100)
            {
                return BD_ROM_VERSION01;
            }
            else if ( this.m_bDROMVersion == BD_ROM_VERSION0200)
            {
                return BD_ROM_VERSION02;
            }
            return null;
        }
        public void SetBDROMVersion(string version)
        {
            // An unknown label, such as "3.0", clears the version to null.
            if ( version == BD_ROM_VERSION01)
            {
                this.m_bDROMVersion = BD_ROM_VERSION0100;
            }
            else if ( version == BD_ROM_VERSION02)
            {
                this.m_bDROMVersion = BD_ROM_VERSION0200;
            }
            else
            {
                this.m_bDROMVersion = null;
            }
        }  
        
        public ArrayList GetLayerSizeList()
        {
            ArrayList layerSizeList = new ArrayList();

            // Boxed floats equal to the constants, so passing one back to the LayerMaxSizeGB
            // setter matches exactly.
            layerSizeList.Add(BDA_LAYOUTLAYERSIZE4GB);
            layerSizeList.Add(BDA_LAYOUTLAYERSIZE25GB);
            layerSizeList.Add(BDA_LAYOUTLAYERSIZE27GB);

            return layerSizeList;
        }

        public ArrayList GetLayerNumberList()
        {
            ArrayList layerNumberList = new ArrayList();
            
            // Cast to uint so each item unboxes straight to NumberOfLayer's type.
            layerNumberList.Add((uint)1);
            layerNumberList.Add((uint)2);

            return layerNumberList;
        }

        public ArrayList GetDiscTypeList()
        {
            ArrayList discTypeList = new ArrayList();

            discTypeList.Add(BDA_LAYOUTDISCTYPE_BD9);
            discTypeList.Add(BDA_LAYOUTDISCTYPE_BD25);

            return discTypeList;
        }

        private void Init()
        {
            // Defaults: one layer, the 25 GB size in bytes, no layer break, mirror ID 0 and
            // BD25_50. The BD-ROM version stays null.
            this.m_numberOfLayer = 1;
            this.m_layerMaxSize = BDA_LAYOUTLAYERSIZE25;
            InitLayerBreak();
            m_metadataMirrorFileId = 0;
            this.m_discType = LayoutDiscType.BD25_50;
        }

        private void InitLayerBreak()
        {
            // Clears the break file ID first, then every PTS field through InitLayerBreakPTS.
            this.m_layerBreakFileId = 0;
            InitLayerBreakPTS();
        }
        
        private void InitLayerBreakPTS()
        {
            this.m_isLayerBreakByPTS = false;
            this.m_layerBreakPTSSTCId = 0;
            this.m_layerBreakPTS = 0;
            this.m_layerBreakPTSTolerance = 0;	
        }
        #endregion
    }
    #endregion    
}
