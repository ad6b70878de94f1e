using System;

namespace QuareTor.Common
{
    public enum ObjectType
    {
        /// <summary>
        /// Members after Unknown take consecutive values from 1 in declaration order, so inserting
        /// or reordering members shifts every later value. Append new kinds at the end if values
        /// are ever stored or compared as numbers. Unknown is zero, so a default ObjectType field
        /// reads as Unknown.
        /// </summary>
        Unknown = 0
      , SystemInfo
      , ProjectInfo
      , Video
      , Audio
      , PG
      , IG
      , TextST
      , Folder
      , StillImage
      , Font
      , Sound
      , FirstPlayback
      , TopMenu
      , PlayItem
      , SubPlayItem
      , SubPath
      , PlayList
      , PlayItemStreamInf
      , PlayListMarkData
      , MovieObject
      , Index
      , Title
      , NaviCmdList
      , UOMaskTable
      , ClipInfo
      , ClipStreamInfo
      , PipMetadata
      , DownMixCoefficient
      , MuxInfo
      , DownloaderInfo
      , LayoutVolue
      , LayoutLayer
      , VirtualPackage
      , TitleInfo
      , ProgressiveEntryList
      , InterleaveGrouping
      , LayoutFileEntryList
      , BindingUnitData
      , CPInfo
      , IGEpoch
      , IGDisplaySet
      , IGPage
      , IGEffect
      , IGButtonOverlapGroup
      , IGButton
      , IGEffectSequence
      , IGClickSound
      , PGEpoch
      , PGDisplaySet
      , PGPage
      , TextSTPalette
      , TextSTDialogStyle
      , TextSTRegionStyle
      , TextSTUserControlStyle
      , TextSTDialogPresentation
      , TextSTDialogRegion
      , TextSTRegionSubtitle
      , IGPGPalette
      , IGPGObject
      , IGPGCompositionObject
      , IGPGWindow
      , BDJObject
      , Jar
      , BDJApplication
      , BDJApplicationName
      , BDJProfile
      , MovieObjectBDMV
      , SoundBDMV
      , Certificate
      , UserData
      , AACS
      , AACSInfo
      , Metadata
      , MetadataInfo
      , DVBFontindex
      , Content
      , BDPlus
      , BUMF
      , BUSF
      , BDPlusInfo
      , MetadataSettingInfo
      , NaviRegisterInfo
      , JarRelational
      , Solution
      , BDCMF
      , BUMFAssetInfo
      , SKInfo
      , WavPcmMono
      , WavPcmStereo
      , MpegAudio
    }
}
