/*
 * Pairs a title's integer BDID, which starts at 0, with its title type, which defaults to
 * BasicTitle (0).
 */
namespace QuareTor.Objects.CPS {
    public class TitleInfo {
        private int m_titleBDID;
        private DefineCpsValue.TypeOfTitle m_TitleType = DefineCpsValue.TypeOfTitle.BasicTitle;

        public TitleInfo() { }

        //Properties
        public int TitleBDID { get { return m_titleBDID; } set { m_titleBDID = value; } }
        public DefineCpsValue.TypeOfTitle TitleType { get { return m_TitleType; } set { m_TitleType = value; } }
    }
}
