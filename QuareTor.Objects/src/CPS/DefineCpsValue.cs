/*
 * Gathers the constants and enum types used by the CPS and layout classes: fixed values for dummy
 * file size, table version, header version and system parameters. Its enums have numeric values
 * that are the codes stored in CCI and title fields. CP_Mode, RegionCode, CCIAndOtherInfoType and
 * CCIAndOtherInfoDatalength use the default int base with explicit hex or computed values. The
 * rest are byte enums numbered from 0 upward.
 */
using System;

namespace QuareTor.Objects.CPS {
    public class DefineCpsValue {
        //定数
        //Dummy file's size
        public const ulong DummyFileDefaultSize = 0x100000; //1MB
        //CPTBL version
        public const string CPTBLVersion = "0920";
        //CCI header on BD-RE CPS unit and BD-R CPS unit
        public const UInt16 CCIAndOtherInfo_Version = 0x100;
        //Number of Hash Units for regular BD-R content authentication
        public const UInt32 Total_Number_of_HashUnits = 0;
        //BD-RE/BD-R System parameters
        public const UInt16 ApplicantID = 0;
        public const UInt32 ContentSequenceNumber = 0;
        public const UInt16 MinimumCRLVersion = 0;
        //ISAN
        public const string ISANInitValue = "000000000000000000000000";

        //CPGentのモードタイプ
        public enum CP_Mode {
            use_AACS = 0x00,
            for_evaluation = 0x80,
        }
        //Copy Permission indicatorタイプ
        public enum Copy_permission_indicator : byte {
            Unencrypted = 0,
            Reserved_1,
            Reserved_2,
            Encrypted,
        }
        //Region Codeタイプ
        public enum RegionCode {
            RegionA = 0x80,
            RegionB = 0x40,
            RegionC = 0x20,
            RegionAB = RegionA | RegionB,
            RegionAC = RegionA | RegionC,
            RegionBC = RegionB | RegionC,
            RegionABC = RegionA | RegionB | RegionC,
            Not_Specified = 0x00,
        }
        //Layer Numberタイプ
        public enum LayerNumber : byte {
            OneLayer = 0,
            TwoLayers,
        }
        //Retention Move Modeタイプ
        public enum RetentionMoveMode : byte {
            Retention_Move_Mode = 0,
            Not_Retention_Move_Mode,
        }
        //Retention Stateタイプ
        public enum RetentionState : byte {
            Forever = 0,
            One_Week,
            Two_Days,
            One_Day,
            Twelve_Hours,
            Six_Hours,
            Three_Hours,
            Ninety_Minutes,
        }
        //BCA Flagタイプ
        public enum BCAFlag : byte {
            No_PMSN = 0,
            Use_PMSN,
        }

        //CCIAndOtherInfoType
        public enum CCIAndOtherInfoType {
            Reserved = 0x0000,
            ReservedForBasicCCIForBDCPS = 0x0001,
            BasicCCIForAACS = 0x0101,
            ReservedForCCISequenceInf = 0x0102,
            BasicTitleUsageForAACS = 0x0111,
            KeyMngInfForOnlineFunction = 0x0112,
            ContentOwnerAuthOutPutsInf = 0x0113,
        }
        //CCIAndOtherInfoDataLength
        public enum CCIAndOtherInfoDatalength {
            Unknown = 0,
            BasicCCIAACS = 128 + 4,
            BasicTitleUsageAACS = 28 + 4,
            KeyManagementInfo = 12 + 4,
            ContentOwner = 12 + 4,
        }
        //DigitalOnlyToken
        public enum DigitalOnlyToken : byte {
            AnalogDigitalOutputs = 0,
            AllowedOnlyDigitalOutputs,
        }
        //EPN
        public enum EPN : byte {
            EPN_Asserted = 0,
            EPN_Unasserted,
        }
        //CCI
        public enum CCI : byte {
            CopyControlNotAsserted = 0,
            ReservedForNoMoreCopy,
            CopyOneGeneration,
            NeverCopy,
        }
        //ImageConstraintToken
        public enum ImageConstraintToken : byte {
            FormOfConstrainedImage = 0,
            HighDefinitionAnalogForm,
        }
        //APS
        public enum APS : byte {
            CopyControlNotAsserted = 0,
            Type1,
            Type2,
            Type3,
        }
        //TypeOfTitle
        public enum TypeOfTitle : byte{
            BasicTitle = 0,
            EnhancedTitle,
        }
    }
}
