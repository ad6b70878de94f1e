/*
 * Extends the object segment for interactive graphics with a group tag and with forward and
 * backward references to other segments of the same type; reset and copy extend the base versions
 * to cover these.
 */
namespace QuareTor.Library.EncDec
{
    public class Segment_ODS_IG : Segment_ODS
    {
        private Segment_ODS_IG m_backwardIDODS = null;
        private Segment_ODS_IG m_forwardIDODS = null;
        private ODSGroup m_group = ODSGroup.NotDefined;

        #region Constructor
        public Segment_ODS_IG(
            SegmentManager segmentManager,
            byte[] segmentDataBuff) :
            base(QuareTor.Objects.Asset.CodingType.InteractiveGraphics, segmentManager, segmentDataBuff)
        {
        }
        #endregion

        #region Properties
        public Segment_ODS_IG ForwardIDODS
        {
            get { return m_forwardIDODS; }
            set { m_forwardIDODS = value; }
        }

        public Segment_ODS_IG BackwardIDODS
        {
            get { return m_backwardIDODS; }
            set { m_backwardIDODS = value; }
        }

        public ODSGroup Group
        {
          get { return m_group; }
          set { m_group = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clears the links and group, then runs the base reset.
        /// </summary>
        public override void Initialyze()
        {
            m_backwardIDODS = null;
            m_forwardIDODS = null;
            m_group = ODSGroup.NotDefined;
            base.Initialyze();
        }

        /// <summary>
        /// Copies the link references and group, then the base fields. The linked segments are
        /// shared, not cloned, and a src that is not a Segment_ODS_IG makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override void Copy(Segment_ODS src)
        {
            this.m_forwardIDODS = ((Segment_ODS_IG)src).ForwardIDODS;
            this.m_backwardIDODS = ((Segment_ODS_IG)src).BackwardIDODS;
            this.m_group = ((Segment_ODS_IG)src).Group;
            base.Copy(src);
        }
        #endregion
    }
}
