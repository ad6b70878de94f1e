/*
 * Holds simulator settings: an install folder, a parameter string, a hashtable and an auto-save
 * switch. The strings and the table are stored and returned as given, with no length or null
 * checks. The auto-save switch carries an extra flag that records whether it was supplied at all.
 */
using System.Collections;

namespace QuareTor.Xml.SysInfoMaker
{
    public class SimulatorBlockInfo
    {
        protected string m_simulatorInstallFolder;

        protected string m_simulatorParameter;

        protected Hashtable m_PSR;

        protected bool m_isSaveSmulatorData;

        /// <summary>
        /// Stays false until SetIsSaveSmulatorData runs. This lets a false from
        /// GetIsSaveSmulatorData be told apart from a value that was never supplied.
        /// </summary>
        protected bool m_isSaveSmulatorDataFlg;

        public SimulatorBlockInfo()
        {
            this.m_isSaveSmulatorDataFlg = false;
        }

        /// <summary>
        /// simulatorInstallFolder
        /// </summary>
        public void SetSimulatorInstallFolder(string simulatorInstallFolder)
        {
            this.m_simulatorInstallFolder = simulatorInstallFolder;
        }

        /// <summary>
        /// simulatorInstallFolder
        /// </summary>
        public string GetSimulatorInstallFolder()
        {
            return m_simulatorInstallFolder;
        }

        /// <summary>
        /// simulatorParameter
        /// </summary>
        public void SetSimulatorParameter(string simulatorParameter)
        {
            this.m_simulatorParameter = simulatorParameter;
        }

        /// <summary>
        /// simulatorParameter
        /// </summary>
        public string GetSimulatorParameter()
        {
            return m_simulatorParameter;
        }

        /// <summary>
        /// 個別シミュレータPSR
        /// </summary>
        public void SetPSR(Hashtable PSR)
        {
            // Keeps the caller's Hashtable reference, so later changes to that table show through
            // GetPSR. Null is stored as well.
            this.m_PSR = PSR;
        }

        /// <summary>
        /// 個別シミュレータPSR
        /// </summary>
        public Hashtable GetPSR()
        {
            return m_PSR;
        }

        /// <summary>
        /// simulatorのデータを自動セーブするかどうか
        /// </summary>
        public void SetIsSaveSmulatorData(bool isSaveSmulatorData)
        {
            this.m_isSaveSmulatorData = isSaveSmulatorData;
            m_isSaveSmulatorDataFlg = true;
        }

        /// <summary>
        /// simulatorのデータを自動セーブするかどうか
        /// </summary>
        public bool GetIsSaveSmulatorData()
        {
            return m_isSaveSmulatorData;
        }

        /// <summary>
        /// simulatorのデータを自動セーブするかどうか
        /// </summary>
        public bool IsIsSaveSmulatorData()
        {
            // Reports the "was set" flag, not the saved value. Read GetIsSaveSmulatorData for the
            // value itself.
            return m_isSaveSmulatorDataFlg;
        }
    }
}
