/*
 * Holds index-table settings as plain values. IndexTableFile keeps header strings and an optional
 * extension data start address; Indexes keeps the first-playback and top-menu references, object
 * types and playback types. Each optional numeric value is paired with a flag that its setter
 * raises and that nothing here clears, so readers test the matching Is...Flg method before
 * trusting the getter. Some string setters check length and, on failure, return false and keep the
 * old value. Nothing in these classes reads or writes a file.
 */
namespace QuareTor.Xml.MuxMaker {
    using QuareTor.Resource;
    using QuareTor.Xml;

    public class IndexTableFile {
        //--------------------------------------------------------------------------------
        //    Constructor/Destructor
        //--------------------------------------------------------------------------------
        public IndexTableFile() {
            // The type indicator starts as INDX, which is its value when SetTypeIndicator is never
            // called. Every other string starts null, and the extension address starts unflagged.
            typeIndicator = "INDX";
            versionNumber = null;
            providerIdentifier = null;
            version = null;
            schemaFilePath = null;
            m_extensionDataStartAddressFlg = false;
        }

        //--------------------------------------------------------------------------------
        //    Getter/Setter
        //--------------------------------------------------------------------------------
        public bool SetTypeIndicator(string typeIndicator) {
            // Null is accepted and clears the indicator. Any other value must be exactly four
            // characters: INDX passes, while INDEX is rejected and the old value is kept.
            if (typeIndicator != null &&
                typeIndicator.Length != 4
            ) {
                return false;
            }
            this.typeIndicator = typeIndicator;
            return true;
        }

        public string GetTypeIndicator() {
            return this.typeIndicator;
        }

        /// <summary>
        /// No check is made, so this always returns true.
        /// </summary>
        public bool SetVersionNumber(string versionNumber) {
            this.versionNumber = versionNumber;
            return true;
        }

        public string GetVersionNumber() {
            return this.versionNumber;
        }

        public bool SetProviderIdentifier(string providerIdentifier) {
            if (providerIdentifier != null) {
                // Null or any string of at most 32 characters is accepted. A 33-character string
                // returns false and leaves the previous identifier in place. Length is never
                // negative, so only the upper bound can reject.
                if (providerIdentifier.Length < 0 || providerIdentifier.Length > 32) {
                    return false;
                }
            }
            this.providerIdentifier = providerIdentifier;
            return true;
        }

        public string GetProviderIdentifier() {
            return this.providerIdentifier;
        }

        public void SetVersion(string version) {
            this.version = version;
        }

        public string GetVersion() {
            return this.version;
        }

        public string GetSchemaLocation() {
            return this.schemaFilePath;
        }

        public void SetSchemaLocation(string schemaFilePath) {
            this.schemaFilePath = schemaFilePath;
        }

        /// <summary>
        /// Setting the address also raises its flag, and the flag is what tells an unset address
        /// from a set zero.
        /// </summary>
        public void SetExtensionDataStartAddress(ulong extensionDataStartAddress) {
            m_extensionDataStartAddress = extensionDataStartAddress;
            m_extensionDataStartAddressFlg = true;
        }

        /// <summary>
        /// Returns zero until set, so check IsExtensionDataStartAddressFlg first.
        /// </summary>
        public ulong GetExtensionDataStartAddress() {
            return m_extensionDataStartAddress;
        }

        public bool IsExtensionDataStartAddressFlg() {
            return m_extensionDataStartAddressFlg;
        }

        //--------------------------------------------------------------------------------
        //    Variables
        //--------------------------------------------------------------------------------
        protected string typeIndicator;
        protected string versionNumber;
        protected string providerIdentifier;
        protected string version;
        protected string schemaFilePath;
        /// <summary>
        /// Meaningful only while m_extensionDataStartAddressFlg is true.
        /// </summary>
        protected ulong m_extensionDataStartAddress;
        protected bool m_extensionDataStartAddressFlg;
    };

    public class Indexes {
        //--------------------------------------------------------------------------------
        //    Constructor/Destructor
        //--------------------------------------------------------------------------------
        public Indexes() {
            // The MobjIdRef flags start false. The object types and playback types are one-byte
            // arrays filled by their setters, with a separate flag recording whether each was set.
            firstPlaybackMobjIdRefFlg = false;
            topMenuMobjIdRefFlg = false;
            // BDMV
            m_firstPlaybackObjectType = new byte[1];
            m_topMenuObjectType = new byte[1];
            m_firstPlaybackObjectTypeFlg = false;
            m_topMenuObjectTypeFlg = false;
            m_firstPlaybackHdmvTitlePlaybackType = new byte[1];
            m_firstPlaybackBdjTitlePlaybackType = new byte[1];
            m_topMenuHdmvTitlePlaybackType = new byte[1];
            m_topMenuBdjTitlePlaybackType = new byte[1];
            m_firstPlaybackHdmvTitlePlaybackTypeFlg = false;
            m_firstPlaybackBdjTitlePlaybackTypeFlg = false;
            m_topMenuHdmvTitlePlaybackTypeFlg = false;
            m_topMenuBdjTitlePlaybackTypeFlg = false;
        }

        //--------------------------------------------------------------------------------
        //    Getter/Setter
        //--------------------------------------------------------------------------------
        public void SetFirstPlaybackMobjIdRef(ushort firstPlaybackMobjIdRef) {
            this.firstPlaybackMobjIdRef = firstPlaybackMobjIdRef;
            firstPlaybackMobjIdRefFlg = true;
        }

        public ushort GetFirstPlaybackMobjIdRef() {
            return this.firstPlaybackMobjIdRef;
        }

        /// <summary>
        /// Tells a set zero reference from an unset one; the ushort getter returns 0 in both cases.
        /// </summary>
        public bool IsFirstPlaybackMobjIdRefFlg() {
            return this.firstPlaybackMobjIdRefFlg;
        }

        public void SetTopMenuMobjIdRef(ushort topMenuMobjIdRef) {
            this.topMenuMobjIdRef = topMenuMobjIdRef;
            topMenuMobjIdRefFlg = true;
        }

        public ushort GetTopMenuMobjIdRef() {
            return this.topMenuMobjIdRef;
        }

        public bool IsTopMenuMobjIdRefFlg() {
            return this.topMenuMobjIdRefFlg;
        }


        // BDMV
        public void SetFirstPlaybackObjectType(byte firstPlaybackObjectType) {
            // Writes into the existing one-byte array instead of replacing it, so an array
            // obtained earlier from the getter sees the new value.
            m_firstPlaybackObjectType[0] = firstPlaybackObjectType;
            m_firstPlaybackObjectTypeFlg = true;
        }

        /// <summary>
        /// Returns the stored array itself. A caller that writes into it changes this object's
        /// value without raising the flag.
        /// </summary>
        public byte[] GetFirstPlaybackObjectType() {
            return m_firstPlaybackObjectType;
        }

        public bool IsFirstPlaybackObjectTypeFlg() {
            return m_firstPlaybackObjectTypeFlg;
        }

        /// <summary>
        /// The name must be exactly five characters; null or any other length returns false and
        /// keeps the old name. No flag is kept for it, so a null getter result means no name was
        /// accepted.
        /// </summary>
        public bool SetFirstPlaybackBdjoFileName(string firstPlaybackBdjoFileName) {
            if (firstPlaybackBdjoFileName == null ||
                firstPlaybackBdjoFileName.Length != 5
            ) {
                return false;
            }

            m_firstPlaybackBdjoFileName = firstPlaybackBdjoFileName;

            return true;
        }

        public string GetFirstPlaybackBdjoFileName() {
            return m_firstPlaybackBdjoFileName;
        }

        public void SetTopMenuObjectType(byte topMenuObjectType) {
            m_topMenuObjectType[0] = topMenuObjectType;
            m_topMenuObjectTypeFlg = true;
        }

        public byte[] GetTopMenuObjectType() {
            return m_topMenuObjectType;
        }

        public bool IsTopMenuObjectTypeFlg() {
            return m_topMenuObjectTypeFlg;
        }

        /// <summary>
        /// Same rule as SetFirstPlaybackBdjoFileName: exactly five characters, otherwise false with
        /// the old value kept.
        /// </summary>
        public bool SetTopMenuBdjoFileName(string topMenuBdjoFileName) {
            if (topMenuBdjoFileName == null ||
                topMenuBdjoFileName.Length != 5
            ) {
                return false;
            }

            m_topMenuBdjoFileName = topMenuBdjoFileName;

            return true;
        }

        public string GetTopMenuBdjoFileName() {
            return m_topMenuBdjoFileName;
        }

        /// <summary>
        /// Each of the four playback-type setters follows the same pattern: store into element 0 of
        /// its own array and raise its own flag. The Hdmv and Bdj values for one entry point are
        /// held apart, so both can be set at once.
        /// </summary>
        public void SetFirstPlaybackHdmvTitlePlaybackType(byte firstPlaybackHdmvTitlePlaybackType) {
            m_firstPlaybackHdmvTitlePlaybackType[0] = firstPlaybackHdmvTitlePlaybackType;
            m_firstPlaybackHdmvTitlePlaybackTypeFlg = true;
        }

        public byte[] GetFirstPlaybackHdmvTitlePlaybackType() {
            return m_firstPlaybackHdmvTitlePlaybackType;
        }

        public bool IsFirstPlaybackHdmvTitlePlaybackTypeFlg() {
            return m_firstPlaybackHdmvTitlePlaybackTypeFlg;
        }

        public void SetFirstPlaybackBdjTitlePlaybackType(byte firstPlaybackBdjTitlePlaybackType) {
            m_firstPlaybackBdjTitlePlaybackType[0] = firstPlaybackBdjTitlePlaybackType;
            m_firstPlaybackBdjTitlePlaybackTypeFlg = true;
        }

        public byte[] GetFirstPlaybackBdjTitlePlaybackType() {
            return m_firstPlaybackBdjTitlePlaybackType;
        }

        public bool IsFirstPlaybackBdjTitlePlaybackTypeFlg() {
            return m_firstPlaybackBdjTitlePlaybackTypeFlg;
        }

        public void SetTopMenuHdmvTitlePlaybackType(byte topMenuHdmvTitlePlaybackType) {
            m_topMenuHdmvTitlePlaybackType[0] = topMenuHdmvTitlePlaybackType;
            m_topMenuHdmvTitlePlaybackTypeFlg = true;
        }

        public byte[] GetTopMenuHdmvTitlePlaybackType()  {
            return m_topMenuHdmvTitlePlaybackType;
        }

        public bool IsTopMenuHdmvTitlePlaybackTypeFlg() {
            return m_topMenuHdmvTitlePlaybackTypeFlg;
        }

        public void SetTopMenuBdjTitlePlaybackType(byte topMenuBdjTitlePlaybackType) {
            m_topMenuBdjTitlePlaybackType[0] = topMenuBdjTitlePlaybackType;
            m_topMenuBdjTitlePlaybackTypeFlg = true;
        }

        public byte[] GetTopMenuBdjTitlePlaybackType() {
            return m_topMenuBdjTitlePlaybackType;
        }

        public bool IsTopMenuBdjTitlePlaybackTypeFlg() {
            return m_topMenuBdjTitlePlaybackTypeFlg;
        }

        //--------------------------------------------------------------------------------
        //    Variables
        //--------------------------------------------------------------------------------
        protected ushort firstPlaybackMobjIdRef;
        protected ushort topMenuMobjIdRef;

        protected bool firstPlaybackMobjIdRefFlg;
        protected bool topMenuMobjIdRefFlg;

        // BDMV
        protected byte[] m_firstPlaybackObjectType;
        /// <summary>
        /// Null until a five-character name is accepted.
        /// </summary>
        protected string m_firstPlaybackBdjoFileName;
        protected byte[] m_topMenuObjectType;
        protected string m_topMenuBdjoFileName;
        protected byte[] m_firstPlaybackHdmvTitlePlaybackType;
        protected byte[] m_firstPlaybackBdjTitlePlaybackType;
        protected byte[] m_topMenuHdmvTitlePlaybackType;
        protected byte[] m_topMenuBdjTitlePlaybackType;
        protected bool m_firstPlaybackObjectTypeFlg;
        protected bool m_topMenuObjectTypeFlg;
        protected bool m_firstPlaybackHdmvTitlePlaybackTypeFlg;
        protected bool m_firstPlaybackBdjTitlePlaybackTypeFlg;
        protected bool m_topMenuHdmvTitlePlaybackTypeFlg;
        protected bool m_topMenuBdjTitlePlaybackTypeFlg;
    };
}
