using System.Collections;
using QuareTor.Common.Error;

namespace QuareTor.Library.BD
{
    /// <summary>
    /// Conformance check for the clip information and stream files of a clip. It narrows generic
    /// clip error codes to file-specific ones and writes the collected errors through the base
    /// class logger.
    /// </summary>
    public partial class VerifyClipStream : VerifyBase
    {
        /// <summary>
        /// Tells ConvESCheckReturnCode which file the check was run against. CLPI selects the clip
        /// information file codes; M2TS selects the stream file codes.
        /// </summary>
        private enum ESCheckType
        {
            CLPI,
            M2TS
        }
        /// <summary>
        /// Maps a generic clip error code to the variant for the file being checked: the CLPI code
        /// when checkType is CLPI, otherwise the M2TS code. Codes with no file-specific pair fall
        /// through to the default branch and come back unchanged, so the result is always assigned.
        /// dstResultCode is passed by ref, but its incoming value is never read, only overwritten.
        /// </summary>
        private void ConvESCheckReturnCode(ESCheckType checkType, AuthAppResultCode srcResultCode, ref AuthAppResultCode dstResultCode)
        {
            // Every case has the same shape: one generic code in, and a choice between two codes
            // that share its suffix. The suffix names must line up across all three families. When
            // adding a pair, keep the CLPI variant in the true branch of the conditional and the
            // M2TS variant in the false branch, as the existing cases do.
            switch(srcResultCode) {
                case AuthAppResultCode.ERROR_CLIP_ES_STREAM_TYPE_VALUE_ILLEGAL:	/*!< Clip-Elementary Stream:Stream_Type値不正 */
                    // Any checkType other than CLPI selects the M2TS variant. A new ESCheckType
                    // member would therefore fall into the M2TS branch of every case unless each
                    // conditional is widened.
                    dstResultCode = (checkType == ESCheckType.CLPI) ?
                    AuthAppResultCode.ERROR_CLIP_CLPI_ES_STREAM_TYPE_VALUE_ILLEGAL:	/*!< Clip-CLPI ＞ Elementary Stream:Stream_Type値不正 */
                    AuthAppResultCode.ERROR_CLIP_M2TS_ES_STREAM_TYPE_VALUE_ILLEGAL;	/*!< Clip-M2TS ＞ Elementary Stream:Stream_Type値不正 */
                    break;
                // Same pattern as the stream type case. The TS packet list type error is reported
                // against whichever file was being checked.
                case AuthAppResultCode.ERROR_CLIP_TS_PACKET_LIST_TYPE:
                    dstResultCode = (checkType == ESCheckType.CLPI) ?
                    AuthAppResultCode.ERROR_CLIP_CLPI_TS_PACKET_LIST_TYPE:
				    AuthAppResultCode.ERROR_CLIP_M2TS_TS_PACKET_LIST_TYPE;
                    break;
            
            // The DST packet list type error keeps its own pair, separate from the plain TS packet
            // list type above, so the two stay distinguishable in the log.
            case AuthAppResultCode.ERROR_CLIP_DST_TS_PACKET_LIST_TYPE:
                    dstResultCode = (checkType == ESCheckType.CLPI) ?
                    AuthAppResultCode.ERROR_CLIP_CLPI_DST_TS_PACKET_LIST_TYPE:
				    AuthAppResultCode.ERROR_CLIP_M2TS_DST_TS_PACKET_LIST_TYPE;
                    break;

                // EP map errors from here down each map one to one by name. The numbered
                // INCONSISTENT codes keep their number across all three families, so the Nth
                // generic code always becomes the Nth CLPI or M2TS code.
                case AuthAppResultCode.ERROR_CLIP_EP_MAP_EP_START_SPN_ILLEGAL:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_EP_START_SPN_ILLEGAL:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_EP_START_SPN_ILLEGAL;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_EP_END_SPN_ILLEGAL:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_EP_END_SPN_ILLEGAL:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_EP_END_SPN_ILLEGAL;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCLUDING_EP_END:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCLUDING_EP_END:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCLUDING_EP_END;
				    break;
			    
                case AuthAppResultCode.ERROR_CLIP_EP_MAP_UNAUTHORIZED_COPY:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_UNAUTHORIZED_COPY:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_UNAUTHORIZED_COPY;
				    break;

			    // INCONSISTENT1 through INCONSISTENT35 must stay paired by number. Mixing numbers
			    // would report a different rule than the one that failed.
			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT1:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT1:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT1;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT2:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT2:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT2;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT3:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT3:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT3;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT4:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT4:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT4;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT5:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT5:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT5;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT6:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT6:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT6;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT7:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT7:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT7;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT8:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT8:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT8;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT9:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT9:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT9;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT10:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT10:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT10;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT11:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT11:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT11;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT12:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT12:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT12;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT13:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT13:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT13;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT14:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT14:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT14;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT15:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT15:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT15;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT16:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT16:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT16;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT17:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT17:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT17;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT18:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT18:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT18;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT19:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT19:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT19;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT20:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT20:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT20;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT21:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT21:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT21;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT22:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT22:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT22;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT23:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT23:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT23;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT24:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT24:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT24;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT25:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT25:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT25;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT26:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT26:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT26;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT27:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT27:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT27;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT28:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT28:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT28;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT29:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT29:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT29;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT30:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT30:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT30;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT31:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT31:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT31;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT32:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT32:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT32;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT33:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT33:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT33;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT34:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT34:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT34;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_EP_MAP_INCONSISTENT35:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_EP_MAP_INCONSISTENT35:
				    AuthAppResultCode.ERROR_CLIP_M2TS_EP_MAP_INCONSISTENT35;
				    break;

			    // Stream coding info codes 1 through 19 follow the same numbered one-to-one
			    // mapping as the EP map codes.
			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT1:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT1:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT1;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT2:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT2:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT2;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT3:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT3:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT3;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT4:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT4:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT4;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT5:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT5:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT5;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT6:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT6:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT6;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT7:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT7:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT7;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT8:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT8:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT8;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT9:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT9:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT9;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT10:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT10:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT10;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT11:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT11:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT11;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT12:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT12:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT12;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT13:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT13:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT13;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT14:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT14:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT14;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT15:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT15:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT15;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT16:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT16:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT16;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT17:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT17:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT17;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT18:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT18:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT18;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_STREAM_CODING_INFO_INCONSISTENT19:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_STREAM_CODING_INFO_INCONSISTENT19:
				    AuthAppResultCode.ERROR_CLIP_M2TS_STREAM_CODING_INFO_INCONSISTENT19;
				    break;

			    // TS packet list codes 1 through 5 are the last mapped family. Anything after
			    // these in the enum relies on the default branch.
			    case AuthAppResultCode.ERROR_CLIP_TS_PACKET_LIST_INCONSISTENT1:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_TS_PACKET_LIST_INCONSISTENT1:
				    AuthAppResultCode.ERROR_CLIP_M2TS_TS_PACKET_LIST_INCONSISTENT1;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_TS_PACKET_LIST_INCONSISTENT2:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_TS_PACKET_LIST_INCONSISTENT2:
				    AuthAppResultCode.ERROR_CLIP_M2TS_TS_PACKET_LIST_INCONSISTENT2;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_TS_PACKET_LIST_INCONSISTENT3:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_TS_PACKET_LIST_INCONSISTENT3:
				    AuthAppResultCode.ERROR_CLIP_M2TS_TS_PACKET_LIST_INCONSISTENT3;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_TS_PACKET_LIST_INCONSISTENT4:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_TS_PACKET_LIST_INCONSISTENT4:
				    AuthAppResultCode.ERROR_CLIP_M2TS_TS_PACKET_LIST_INCONSISTENT4;
				    break;

			    case AuthAppResultCode.ERROR_CLIP_TS_PACKET_LIST_INCONSISTENT5:
				    dstResultCode = (checkType == ESCheckType.CLPI) ?
				    AuthAppResultCode.ERROR_CLIP_CLPI_TS_PACKET_LIST_INCONSISTENT5:
				    AuthAppResultCode.ERROR_CLIP_M2TS_TS_PACKET_LIST_INCONSISTENT5;
				    break;

			    // Any code without a CLPI/M2TS pair, including success codes and codes that are
			    // already file-specific, passes through untouched. So calling this twice on the
			    // same code gives the same result as calling it once. Any new generic clip code
			    // that needs a per-file variant must get its own case above, or it will be
			    // reported in its generic form.
			    default:
				    dstResultCode = srcResultCode;
				    break;
            }
        }

        /// <summary>
        /// Public entry point for writing this check's results. It hides the base single-entry
        /// overload by name only, and delegates each entry to it.
        /// </summary>
        public void OutPutLog()
        {
            // foreach casts each ArrayList element to BDSpecVerifier.ErrorStatus, so the list must
            // hold only that type; any other element throws InvalidCastException when it is
            // reached. m_errList must be assigned before this method runs. Entries are logged in
            // list order, one this.OutPutLog call each, so the log keeps the order in which the
            // errors were added. An empty list writes nothing.
            foreach (BDSpecVerifier.ErrorStatus errStatus in m_errList)
            {
                this.OutPutLog(errStatus);
            }
        }
    }
}
