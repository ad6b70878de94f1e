/*
 * Reads each item of the graphic-stream MUI file beside an asset and keeps the PTS of the last
 * composition (PCS or ICS), END and WDS items. The three properties stay zero until Analyze runs,
 * and later items overwrite earlier values.
 */
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;
using QuareTor.UI.Log;
using QuareTor.Objects.Asset;

namespace QuareTor.Library.EncDec
{
    public class MUIAnalyzer
    {
        public ulong LastCSPTS
        {
            get { return m_lastCSPTS; }
        }
        public ulong LastENDPTS
        {
            get { return m_lastENDPTS; }
        }
        public ulong LastWDSPTS
        {
            get { return m_lastWDSPTS; }
        }

        #region Variable
        private GraphBaseAsset m_asset = null;
        private ulong m_lastCSPTS = 0;
        private ulong m_lastENDPTS = 0;
        private ulong m_lastWDSPTS = 0;
        #endregion Variable 

        public MUIAnalyzer(GraphBaseAsset asset)
        {
            m_asset = asset;
        }

        public AuthAppResult Analyze()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            MUIManager mui = new MUIManager(StreamType.Graphic, EncDecMode.Dec);
            // The MUI path is the asset's FilePath plus ".mui", and a failed open is returned
            // unchanged.
            if((result = mui.Open(m_asset.FilePath + ".mui")).IsResultSuccess == false)
            {
                return result;
            }

            while (true)
            {
                MUIManager.MuiItem muiItem = null;

                // A null item with success marks the end. A read failure also stops the loop, and
                // Analyze returns that failed result.
                if ((result = mui.GetNextMUIItem(ref muiItem)).IsResultSuccess == false || muiItem == null)
                {
                    break;
                }

                if (muiItem.segment_type == ESSegmentType.PCS || muiItem.segment_type == ESSegmentType.ICS)
                    m_lastCSPTS = muiItem.PTS;
                else if (muiItem.segment_type == ESSegmentType.END)
                    m_lastENDPTS = muiItem.PTS;
                else if (muiItem.segment_type == ESSegmentType.WDS)
                    m_lastWDSPTS = muiItem.PTS;
            }
            // In Dec mode, Close only closes the streams, so it is passed success and its return
            // value is not used.
            mui.Close(new AuthAppResult(AuthAppResultCode.Success));
            mui = null;

            return result;
        }
    }
}
