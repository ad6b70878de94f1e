/*
 * Video format codes 1 to 8, with 0 unknown.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // VedioFormatCode Data
    //-------------------------------------
    public enum VideoFormatCode
    {
        Format_Unknown = 0x00,
        Format_480i = 0x01,
        Format_576i = 0x02,
        Format_480p = 0x03,
        Format_1080i = 0x04,
        Foramt_720p = 0x05,
        Format_1080p = 0x06,
		/// <summary>
		/// 576p and double-rate 720p follow 1080p at 7 and 8, so values do not follow resolution
		/// order.
		/// </summary>
		Format_576p = 0x07,
		Format_720p_Double_frame_rate = 0x08
    };
}
