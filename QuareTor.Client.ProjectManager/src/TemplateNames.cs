namespace QuareTor.Client.ProjectManager
{
    /// <summary>
    /// This class is definition of template part prefix.
    /// </summary>
    public sealed class TemplateNames
    {
        /// <summary>
        /// Audio.
        /// </summary>
        public const string Audio = "Audio#?";
        /// <summary>
        /// Video.
        /// </summary>
        public const string Video = "Video#?";
        /// <summary>
        /// Interactive graphics.
        /// </summary>
        public const string IG = "IG#?";
        /// <summary>
        /// Presentation graphics.
        /// </summary>
        public const string PG = "PG#?";
        /// <summary>
        /// Sound.
        /// </summary>
        public const string Sound = "Sound#?";
        /// <summary>
        /// Still image.
        /// </summary>
        public const string StillImage = "StillImage#?";
        /// <summary>
        /// Font.
        /// </summary>
        public const string Font = "Font#?";
        /// <summary>
        /// Text subtitle.
        /// </summary>
        public const string TextST = "TextST#?";

        /// <summary>
        /// IG epoch.
        /// </summary>
        public const string IGEpoch = "Epoch#?";
        /// <summary>
        /// IG display set.
        /// </summary>
        public const string IGDisplaySet = "DisplaySet#?";
        /// <summary>
        /// IG page.
        /// </summary>
        public const string IGPage = "Page#?";
        /// <summary>
         /// IG PG palette.
         /// </summary>
        public const string IGPGPalette = "Palette#?";
        /// <summary>
        /// Effect sequence.
        /// </summary>
        public const string EffectSequence = "EffectSequence#?";
        /// <summary>
        /// Effect.
        /// </summary>
        public const string Effect = "Effect#?";
        /// <summary>
        /// Composition object.
        /// </summary>
        public const string CompositionObject = "CompositionObject#?";
        /// <summary>
        /// IG window.
        /// </summary>
        public const string Window = "Window#?";
        /// <summary>
        /// Button out group.
        /// </summary>
        public const string BOG = "BOG#?";
        /// <summary>
        /// IG button.
        /// </summary>
        public const string Button = "Button#?";

        /// <summary>
         /// PG epoch.
         /// </summary>
        public const string PGEpoch = "Epoch#?";
        /// <summary>
        /// PG display set.
        /// </summary>
        public const string PGDisplaySet = "DisplaySet#?";
        /// <summary>
        /// PG page.
        /// </summary>
        public const string PGPage = "Page#?";

        /// <summary>
        /// Dialog region.
        /// </summary>
        public const string TextSTDialogRegion = "DialogRegion#?";
        /// <summary>
        /// Dialog presentation.
        /// </summary>
        public const string TextSTDialogPresentation = "DialogPresentation#?";
        /// <summary>
        /// User control region style.
        /// </summary>
        public const string TextSTUserControlStyle = "UserControlStyle#?";
        /// <summary>
        /// Region style.
        /// </summary>
        public const string TextSTRegionStyle = "RegionStyle#?";

        /// <summary>
        /// Playlist.
        /// </summary>
        public const string PlayList = "PlayList#?";
        /// <summary>
        /// Playitem.
        /// </summary>
        public const string PlayItem = "PlayItem#?";
        /// <summary>
        /// Subpath.
        /// </summary>
        public const string SubPath = "SubPath#?";
        /// <summary>
         /// Subplayitem.
         /// </summary>
        public const string SubPlayItem = "SubPlayItem#?";
        /// <summary>
        /// PlayList mark.
        /// </summary>
        public const string PlayListMark = "PLMark#?";

        /// <summary>
        /// UO mask table extension data.
        /// </summary>
        public const string UOMaskTable = "UOMaskTable#?";

        /// <summary>
        /// Title.
        /// </summary>
        public const string Title = "Title#?";

        /// <summary>
         /// Movie object file.
         /// </summary>
        public const string MovieObject = "MO#?";

        /// <summary>
        /// BD-J object.
        /// </summary>
        public const string BDJObject = "BDJO#?";
        /// <summary>
        /// BD-J applicastion managemnet table.
        /// </summary>
        public const string BDJApplication = "BDJApplication#?";
        /// <summary>
        /// BD-J application profile.
        /// </summary>
        public const string BDJApplicationProfile = "BDJApplicationProfile#?";
        /// <summary>
        /// BD-J application name.
        /// </summary>
        public const string BDJApplicationName = "BDJApplicationName#?";
        /// <summary>
        /// Jar.
        /// </summary>
        public const string Jar = "Jar#?";

        /// <summary>
        /// Clip information.
        /// </summary>
        public const string ClipInfo = "Clip#?";
    }
}
