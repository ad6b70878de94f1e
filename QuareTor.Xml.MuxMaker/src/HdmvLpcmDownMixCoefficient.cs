/*
 * Holds one record of thirty-three independently settable values: a byte index, sixteen boolean
 * phase values and sixteen byte coefficients, each keyed by a channel from 1 to 8 and a side, left
 * or right. Every value has a companion boolean that only its own setter raises, so a caller can
 * tell an explicitly assigned value from an untouched default, even when the assigned value is
 * itself 0 or false. The constructor starts every companion flag lowered, and the getters return
 * the stored value whether or not it was ever set. No method validates, combines or clears values,
 * and the setters may be called in any order and any number of times.
 */
namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// Public type with protected fields, so a derived type can read or overwrite any value or flag
    /// directly; a direct assignment to a value field bypasses the setter and so does not raise the
    /// matching flag. Instances are plain mutable state with no locking, so concurrent setter calls
    /// on one instance are not coordinated.
    /// </summary>
    public class HdmvLpcmDownMixCoefficient
    {
        /// <summary>
        /// Accepts the whole byte range 0 to 255 without checks. It stays at the C# default of 0
        /// until SetRefToStreamIndex runs, which is why m_refToStreamIndexFlg exists:
        /// GetRefToStreamIndex alone cannot tell a stored 0 from no value at all.
        /// </summary>
        protected byte m_refToStreamIndex;
        /// <summary>
        /// Sixteen phase values, one per channel 1 to 8 for the left side here and for the right
        /// side from m_mixingPhaseForCh1ToRight on. Each is a plain bool that the class only stores
        /// and returns; no arithmetic is attached to true or false here.
        /// </summary>
        protected bool m_mixingPhaseForCh1ToLeft;
        protected bool m_mixingPhaseForCh2ToLeft;
        protected bool m_mixingPhaseForCh3ToLeft;
        protected bool m_mixingPhaseForCh4ToLeft;
        protected bool m_mixingPhaseForCh5ToLeft;
        protected bool m_mixingPhaseForCh6ToLeft;
        protected bool m_mixingPhaseForCh7ToLeft;
        protected bool m_mixingPhaseForCh8ToLeft;
        protected bool m_mixingPhaseForCh1ToRight;
        protected bool m_mixingPhaseForCh2ToRight;
        protected bool m_mixingPhaseForCh3ToRight;
        protected bool m_mixingPhaseForCh4ToRight;
        protected bool m_mixingPhaseForCh5ToRight;
        protected bool m_mixingPhaseForCh6ToRight;
        protected bool m_mixingPhaseForCh7ToRight;
        protected bool m_mixingPhaseForCh8ToRight;
        /// <summary>
        /// Sixteen byte coefficients in the same channel-by-side layout as the phase fields, left
        /// side first. Unlike the phase fields, the constructor does not assign these, so they
        /// start at the default 0, and any value from 0 to 255 is stored exactly as given.
        /// </summary>
        protected byte m_downMixCoefficientForCh1ToLeft;
        protected byte m_downMixCoefficientForCh2ToLeft;
        protected byte m_downMixCoefficientForCh3ToLeft;
        protected byte m_downMixCoefficientForCh4ToLeft;
        protected byte m_downMixCoefficientForCh5ToLeft;
        protected byte m_downMixCoefficientForCh6ToLeft;
        protected byte m_downMixCoefficientForCh7ToLeft;
        protected byte m_downMixCoefficientForCh8ToLeft;
        /// <summary>
        /// Right-side counterparts of the coefficients above. Channel N to the right is independent
        /// of channel N to the left, so setting one never marks the other as set.
        /// </summary>
        protected byte m_downMixCoefficientForCh1ToRight;
        protected byte m_downMixCoefficientForCh2ToRight;
        protected byte m_downMixCoefficientForCh3ToRight;
        protected byte m_downMixCoefficientForCh4ToRight;
        protected byte m_downMixCoefficientForCh5ToRight;
        protected byte m_downMixCoefficientForCh6ToRight;
        protected byte m_downMixCoefficientForCh7ToRight;
        protected byte m_downMixCoefficientForCh8ToRight;
        /// <summary>
        /// Presence flags, one per value field and thirty-three in all, in the same order as the
        /// values above. A flag turns true only inside its own setter, and no method of this class
        /// turns it back to false, so once set it stays set for the object's lifetime, even if the
        /// setter is later called with 0 or false.
        /// </summary>
        protected bool m_refToStreamIndexFlg;
        /// <summary>
        /// Example: a new object reports false from both IsMixingPhaseForCh1ToLeftFlg and
        /// GetMixingPhaseForCh1ToLeft. After SetMixingPhaseForCh1ToLeft(false) the getter still
        /// returns false but the flag is now true, and that flag is the only way to see that false
        /// was chosen explicitly.
        /// </summary>
        protected bool m_mixingPhaseForCh1ToLeftFlg;
        protected bool m_mixingPhaseForCh2ToLeftFlg;
        protected bool m_mixingPhaseForCh3ToLeftFlg;
        protected bool m_mixingPhaseForCh4ToLeftFlg;
        protected bool m_mixingPhaseForCh5ToLeftFlg;
        protected bool m_mixingPhaseForCh6ToLeftFlg;
        protected bool m_mixingPhaseForCh7ToLeftFlg;
        protected bool m_mixingPhaseForCh8ToLeftFlg;
        protected bool m_mixingPhaseForCh1ToRightFlg;
        protected bool m_mixingPhaseForCh2ToRightFlg;
        protected bool m_mixingPhaseForCh3ToRightFlg;
        protected bool m_mixingPhaseForCh4ToRightFlg;
        protected bool m_mixingPhaseForCh5ToRightFlg;
        protected bool m_mixingPhaseForCh6ToRightFlg;
        protected bool m_mixingPhaseForCh7ToRightFlg;
        protected bool m_mixingPhaseForCh8ToRightFlg;
        /// <summary>
        /// Coefficient presence flags, left side for channels 1 to 8 and then right side. Comparing
        /// a coefficient to 0 cannot replace checking these, because 0 is both the default and a
        /// legal stored value.
        /// </summary>
        protected bool m_downMixCoefficientForCh1ToLeftFlg;
        protected bool m_downMixCoefficientForCh2ToLeftFlg;
        protected bool m_downMixCoefficientForCh3ToLeftFlg;
        protected bool m_downMixCoefficientForCh4ToLeftFlg;
        protected bool m_downMixCoefficientForCh5ToLeftFlg;
        protected bool m_downMixCoefficientForCh6ToLeftFlg;
        protected bool m_downMixCoefficientForCh7ToLeftFlg;
        protected bool m_downMixCoefficientForCh8ToLeftFlg;
        protected bool m_downMixCoefficientForCh1ToRightFlg;
        protected bool m_downMixCoefficientForCh2ToRightFlg;
        protected bool m_downMixCoefficientForCh3ToRightFlg;
        protected bool m_downMixCoefficientForCh4ToRightFlg;
        protected bool m_downMixCoefficientForCh5ToRightFlg;
        protected bool m_downMixCoefficientForCh6ToRightFlg;
        protected bool m_downMixCoefficientForCh7ToRightFlg;
        protected bool m_downMixCoefficientForCh8ToRightFlg;

        /// <summary>
        /// Puts the object in the all-unset state: all thirty-three flags false and every phase
        /// value false. The byte fields, m_refToStreamIndex included, are not assigned here and
        /// keep their default 0, so right after construction every getter returns 0 or false.
        /// </summary>
        public HdmvLpcmDownMixCoefficient()
        {
            // These explicit false assignments give the same result as the bool field default, so
            // the starting phase values are false whether or not these lines run.
            m_mixingPhaseForCh1ToLeft = false;
            m_mixingPhaseForCh2ToLeft = false;
            m_mixingPhaseForCh3ToLeft = false;
            m_mixingPhaseForCh4ToLeft = false;
            m_mixingPhaseForCh5ToLeft = false;
            m_mixingPhaseForCh6ToLeft = false;
            m_mixingPhaseForCh7ToLeft = false;
            m_mixingPhaseForCh8ToLeft = false;
            m_mixingPhaseForCh1ToRight = false;
            m_mixingPhaseForCh2ToRight = false;
            m_mixingPhaseForCh3ToRight = false;
            m_mixingPhaseForCh4ToRight = false;
            m_mixingPhaseForCh5ToRight = false;
            m_mixingPhaseForCh6ToRight = false;
            m_mixingPhaseForCh7ToRight = false;
            m_mixingPhaseForCh8ToRight = false;
            // Lowering every flag here is what makes each Is...Flg method report false until its
            // matching setter runs.
            m_refToStreamIndexFlg = false;
            m_mixingPhaseForCh1ToLeftFlg = false;
            m_mixingPhaseForCh2ToLeftFlg = false;
            m_mixingPhaseForCh3ToLeftFlg = false;
            m_mixingPhaseForCh4ToLeftFlg = false;
            m_mixingPhaseForCh5ToLeftFlg = false;
            m_mixingPhaseForCh6ToLeftFlg = false;
            m_mixingPhaseForCh7ToLeftFlg = false;
            m_mixingPhaseForCh8ToLeftFlg = false;
            m_mixingPhaseForCh1ToRightFlg = false;
            m_mixingPhaseForCh2ToRightFlg = false;
            m_mixingPhaseForCh3ToRightFlg = false;
            m_mixingPhaseForCh4ToRightFlg = false;
            m_mixingPhaseForCh5ToRightFlg = false;
            m_mixingPhaseForCh6ToRightFlg = false;
            m_mixingPhaseForCh7ToRightFlg = false;
            m_mixingPhaseForCh8ToRightFlg = false;
            m_downMixCoefficientForCh1ToLeftFlg = false;
            m_downMixCoefficientForCh2ToLeftFlg = false;
            m_downMixCoefficientForCh3ToLeftFlg = false;
            m_downMixCoefficientForCh4ToLeftFlg = false;
            m_downMixCoefficientForCh5ToLeftFlg = false;
            m_downMixCoefficientForCh6ToLeftFlg = false;
            m_downMixCoefficientForCh7ToLeftFlg = false;
            m_downMixCoefficientForCh8ToLeftFlg = false;
            m_downMixCoefficientForCh1ToRightFlg = false;
            m_downMixCoefficientForCh2ToRightFlg = false;
            m_downMixCoefficientForCh3ToRightFlg = false;
            m_downMixCoefficientForCh4ToRightFlg = false;
            m_downMixCoefficientForCh5ToRightFlg = false;
            m_downMixCoefficientForCh6ToRightFlg = false;
            m_downMixCoefficientForCh7ToRightFlg = false;
            m_downMixCoefficientForCh8ToRightFlg = false;
        }
        /// <summary>
        /// Stores the index and raises its flag in one call, so through the public methods the
        /// value cannot be set without the flag also being raised. A second call overwrites the
        /// previous index and leaves the flag true.
        /// </summary>
        public void SetRefToStreamIndex(byte refToStreamIndex)
        {
            m_refToStreamIndex = refToStreamIndex;
            // Must accompany the assignment above. Without it, IsRefToStreamIndexFlg would keep
            // returning false, and the stored index could not be told apart from the default 0.
            m_refToStreamIndexFlg = true;
        }
        /// <summary>
        /// Returns 0 both when the index was never set and when it was set to 0, so pair it with
        /// IsRefToStreamIndexFlg to know which case applies.
        /// </summary>
        public byte GetRefToStreamIndex()
        {
            return m_refToStreamIndex;
        }
        /// <summary>
        /// True from the first SetRefToStreamIndex call onward and false before it; the result does
        /// not depend on what index was stored.
        /// </summary>
        public bool IsRefToStreamIndexFlg()
        {
            return m_refToStreamIndexFlg;
        }
        /// <summary>
        /// Each of the sixteen phase setters follows the same two steps: assign the value, then
        /// raise the flag for that channel and side. Flags are per setter, so setting channel 1
        /// left leaves channel 1 right and every other channel unset.
        /// </summary>
        public void SetMixingPhaseForCh1ToLeft(bool mixingPhaseForCh1ToLeft)
        {
            m_mixingPhaseForCh1ToLeft = mixingPhaseForCh1ToLeft;
            m_mixingPhaseForCh1ToLeftFlg = true;
        }
        /// <summary>
        /// Returns false for an unset channel, the same as for an explicit false;
        /// IsMixingPhaseForCh1ToLeftFlg separates the two cases.
        /// </summary>
        public bool GetMixingPhaseForCh1ToLeft()
        {
            return m_mixingPhaseForCh1ToLeft;
        }
        public bool IsMixingPhaseForCh1ToLeftFlg()
        {
            return m_mixingPhaseForCh1ToLeftFlg;
        }
        public void SetMixingPhaseForCh2ToLeft(bool mixingPhaseForCh2ToLeft)
        {
            m_mixingPhaseForCh2ToLeft = mixingPhaseForCh2ToLeft;
            m_mixingPhaseForCh2ToLeftFlg = true;
        }
        public bool GetMixingPhaseForCh2ToLeft()
        {
            return m_mixingPhaseForCh2ToLeft;
        }
        public bool IsMixingPhaseForCh2ToLeftFlg()
        {
            return m_mixingPhaseForCh2ToLeftFlg;
        }
        public void SetMixingPhaseForCh3ToLeft(bool mixingPhaseForCh3ToLeft)
        {
            m_mixingPhaseForCh3ToLeft = mixingPhaseForCh3ToLeft;
            m_mixingPhaseForCh3ToLeftFlg = true;
        }
        public bool GetMixingPhaseForCh3ToLeft()
        {
            return m_mixingPhaseForCh3ToLeft;
        }
        public bool IsMixingPhaseForCh3ToLeftFlg()
        {
            return m_mixingPhaseForCh3ToLeftFlg;
        }
        public void SetMixingPhaseForCh4ToLeft(bool mixingPhaseForCh4ToLeft)
        {
            m_mixingPhaseForCh4ToLeft = mixingPhaseForCh4ToLeft;
            m_mixingPhaseForCh4ToLeftFlg = true;
        }
        public bool GetMixingPhaseForCh4ToLeft()
        {
            return m_mixingPhaseForCh4ToLeft;
        }
        public bool IsMixingPhaseForCh4ToLeftFlg()
        {
            return m_mixingPhaseForCh4ToLeftFlg;
        }
        public void SetMixingPhaseForCh5ToLeft(bool mixingPhaseForCh5ToLeft)
        {
            m_mixingPhaseForCh5ToLeft = mixingPhaseForCh5ToLeft;
            m_mixingPhaseForCh5ToLeftFlg = true;
        }
        public bool GetMixingPhaseForCh5ToLeft()
        {
            return m_mixingPhaseForCh5ToLeft;
        }
        public bool IsMixingPhaseForCh5ToLeftFlg()
        {
            return m_mixingPhaseForCh5ToLeftFlg;
        }
        public void SetMixingPhaseForCh6ToLeft(bool mixingPhaseForCh6ToLeft)
        {
            m_mixingPhaseForCh6ToLeft = mixingPhaseForCh6ToLeft;
            m_mixingPhaseForCh6ToLeftFlg = true;
        }
        public bool GetMixingPhaseForCh6ToLeft()
        {
            return m_mixingPhaseForCh6ToLeft;
        }
        public bool IsMixingPhaseForCh6ToLeftFlg()
        {
            return m_mixingPhaseForCh6ToLeftFlg;
        }
        public void SetMixingPhaseForCh7ToLeft(bool mixingPhaseForCh7ToLeft)
        {
            m_mixingPhaseForCh7ToLeft = mixingPhaseForCh7ToLeft;
            m_mixingPhaseForCh7ToLeftFlg = true;
        }
        public bool GetMixingPhaseForCh7ToLeft()
        {
            return m_mixingPhaseForCh7ToLeft;
        }
        public bool IsMixingPhaseForCh7ToLeftFlg()
        {
            return m_mixingPhaseForCh7ToLeftFlg;
        }
        /// <summary>
        /// Channel 8 is the highest channel with its own field. There is no array or loop behind
        /// these accessors, so a channel outside 1 to 8 simply has no setter or getter.
        /// </summary>
        public void SetMixingPhaseForCh8ToLeft(bool mixingPhaseForCh8ToLeft)
        {
            m_mixingPhaseForCh8ToLeft = mixingPhaseForCh8ToLeft;
            m_mixingPhaseForCh8ToLeftFlg = true;
        }
        public bool GetMixingPhaseForCh8ToLeft()
        {
            return m_mixingPhaseForCh8ToLeft;
        }
        public bool IsMixingPhaseForCh8ToLeftFlg()
        {
            return m_mixingPhaseForCh8ToLeftFlg;
        }
        /// <summary>
        /// The right-side phase setters start here. They mirror the left-side ones and share no
        /// state with them.
        /// </summary>
        public void SetMixingPhaseForCh1ToRight(bool mixingPhaseForCh1ToRight)
        {
            m_mixingPhaseForCh1ToRight = mixingPhaseForCh1ToRight;
            m_mixingPhaseForCh1ToRightFlg = true;
        }
        public bool GetMixingPhaseForCh1ToRight()
        {
            return m_mixingPhaseForCh1ToRight;
        }
        public bool IsMixingPhaseForCh1ToRightFlg()
        {
            return m_mixingPhaseForCh1ToRightFlg;
        }
        public void SetMixingPhaseForCh2ToRight(bool mixingPhaseForCh2ToRight)
        {
            m_mixingPhaseForCh2ToRight = mixingPhaseForCh2ToRight;
            m_mixingPhaseForCh2ToRightFlg = true;
        }
        public bool GetMixingPhaseForCh2ToRight()
        {
            return m_mixingPhaseForCh2ToRight;
        }
        public bool IsMixingPhaseForCh2ToRightFlg()
        {
            return m_mixingPhaseForCh2ToRightFlg;
        }
        public void SetMixingPhaseForCh3ToRight(bool mixingPhaseForCh3ToRight)
        {
            m_mixingPhaseForCh3ToRight = mixingPhaseForCh3ToRight;
            m_mixingPhaseForCh3ToRightFlg = true;
        }
        public bool GetMixingPhaseForCh3ToRight()
        {
            return m_mixingPhaseForCh3ToRight;
        }
        public bool IsMixingPhaseForCh3ToRightFlg()
        {
            return m_mixingPhaseForCh3ToRightFlg;
        }
        public void SetMixingPhaseForCh4ToRight(bool mixingPhaseForCh4ToRight)
        {
            m_mixingPhaseForCh4ToRight = mixingPhaseForCh4ToRight;
            m_mixingPhaseForCh4ToRightFlg = true;
        }
        public bool GetMixingPhaseForCh4ToRight()
        {
            return m_mixingPhaseForCh4ToRight;
        }
        public bool IsMixingPhaseForCh4ToRightFlg()
        {
            return m_mixingPhaseForCh4ToRightFlg;
        }
        public void SetMixingPhaseForCh5ToRight(bool mixingPhaseForCh5ToRight)
        {
            m_mixingPhaseForCh5ToRight = mixingPhaseForCh5ToRight;
            m_mixingPhaseForCh5ToRightFlg = true;
        }
        public bool GetMixingPhaseForCh5ToRight()
        {
            return m_mixingPhaseForCh5ToRight;
        }
        public bool IsMixingPhaseForCh5ToRightFlg()
        {
            return m_mixingPhaseForCh5ToRightFlg;
        }
        public void SetMixingPhaseForCh6ToRight(bool mixingPhaseForCh6ToRight)
        {
            m_mixingPhaseForCh6ToRight = mixingPhaseForCh6ToRight;
            m_mixingPhaseForCh6ToRightFlg = true;
        }
        public bool GetMixingPhaseForCh6ToRight()
        {
            return m_mixingPhaseForCh6ToRight;
        }
        public bool IsMixingPhaseForCh6ToRightFlg()
        {
            return m_mixingPhaseForCh6ToRightFlg;
        }
        public void SetMixingPhaseForCh7ToRight(bool mixingPhaseForCh7ToRight)
        {
            m_mixingPhaseForCh7ToRight = mixingPhaseForCh7ToRight;
            m_mixingPhaseForCh7ToRightFlg = true;
        }
        public bool GetMixingPhaseForCh7ToRight()
        {
            return m_mixingPhaseForCh7ToRight;
        }
        public bool IsMixingPhaseForCh7ToRightFlg()
        {
            return m_mixingPhaseForCh7ToRightFlg;
        }
        /// <summary>
        /// Completes the right-side phase group. Like the others, it raises only its own flag, so a
        /// record can carry any mix of set and unset phases across the sixteen slots.
        /// </summary>
        public void SetMixingPhaseForCh8ToRight(bool mixingPhaseForCh8ToRight)
        {
            m_mixingPhaseForCh8ToRight = mixingPhaseForCh8ToRight;
            m_mixingPhaseForCh8ToRightFlg = true;
        }
        public bool GetMixingPhaseForCh8ToRight()
        {
            return m_mixingPhaseForCh8ToRight;
        }
        public bool IsMixingPhaseForCh8ToRightFlg()
        {
            return m_mixingPhaseForCh8ToRightFlg;
        }
        /// <summary>
        /// Coefficient setters take the full byte with no range check or scaling, so a value such
        /// as 255 is stored and returned unchanged. Example: SetDownMixCoefficientForCh1ToLeft(12)
        /// makes GetDownMixCoefficientForCh1ToLeft return 12 and
        /// IsDownMixCoefficientForCh1ToLeftFlg return true, while every other coefficient stays 0
        /// with its flag false.
        /// </summary>
        public void SetDownMixCoefficientForCh1ToLeft(byte downMixCoefficientForCh1ToLeft)
        {
            m_downMixCoefficientForCh1ToLeft = downMixCoefficientForCh1ToLeft;
            m_downMixCoefficientForCh1ToLeftFlg = true;
        }
        /// <summary>
        /// Before any call to the matching setter, this returns the field default 0.
        /// </summary>
        public byte GetDownMixCoefficientForCh1ToLeft()
        {
            return m_downMixCoefficientForCh1ToLeft;
        }
        public bool IsDownMixCoefficientForCh1ToLeftFlg()
        {
            return m_downMixCoefficientForCh1ToLeftFlg;
        }
        public void SetDownMixCoefficientForCh2ToLeft(byte downMixCoefficientForCh2ToLeft)
        {
            m_downMixCoefficientForCh2ToLeft = downMixCoefficientForCh2ToLeft;
            m_downMixCoefficientForCh2ToLeftFlg = true;
        }
        public byte GetDownMixCoefficientForCh2ToLeft()
        {
            return m_downMixCoefficientForCh2ToLeft;
        }
        public bool IsDownMixCoefficientForCh2ToLeftFlg()
        {
            return m_downMixCoefficientForCh2ToLeftFlg;
        }
        public void SetDownMixCoefficientForCh3ToLeft(byte downMixCoefficientForCh3ToLeft)
        {
            m_downMixCoefficientForCh3ToLeft = downMixCoefficientForCh3ToLeft;
            m_downMixCoefficientForCh3ToLeftFlg = true;
        }
        public byte GetDownMixCoefficientForCh3ToLeft()
        {
            return m_downMixCoefficientForCh3ToLeft;
        }
        public bool IsDownMixCoefficientForCh3ToLeftFlg()
        {
            return m_downMixCoefficientForCh3ToLeftFlg;
        }
        public void SetDownMixCoefficientForCh4ToLeft(byte downMixCoefficientForCh4ToLeft)
        {
            m_downMixCoefficientForCh4ToLeft = downMixCoefficientForCh4ToLeft;
            m_downMixCoefficientForCh4ToLeftFlg = true;
        }
        public byte GetDownMixCoefficientForCh4ToLeft()
        {
            return m_downMixCoefficientForCh4ToLeft;
        }
        public bool IsDownMixCoefficientForCh4ToLeftFlg()
        {
            return m_downMixCoefficientForCh4ToLeftFlg;
        }
        public void SetDownMixCoefficientForCh5ToLeft(byte downMixCoefficientForCh5ToLeft)
        {
            m_downMixCoefficientForCh5ToLeft = downMixCoefficientForCh5ToLeft;
            m_downMixCoefficientForCh5ToLeftFlg = true;
        }
        public byte GetDownMixCoefficientForCh5ToLeft()
        {
            return m_downMixCoefficientForCh5ToLeft;
        }
        public bool IsDownMixCoefficientForCh5ToLeftFlg()
        {
            return m_downMixCoefficientForCh5ToLeftFlg;
        }
        public void SetDownMixCoefficientForCh6ToLeft(byte downMixCoefficientForCh6ToLeft)
        {
            m_downMixCoefficientForCh6ToLeft = downMixCoefficientForCh6ToLeft;
            m_downMixCoefficientForCh6ToLeftFlg = true;
        }
        public byte GetDownMixCoefficientForCh6ToLeft()
        {
            return m_downMixCoefficientForCh6ToLeft;
        }
        public bool IsDownMixCoefficientForCh6ToLeftFlg()
        {
            return m_downMixCoefficientForCh6ToLeftFlg;
        }
        public void SetDownMixCoefficientForCh7ToLeft(byte downMixCoefficientForCh7ToLeft)
        {
            m_downMixCoefficientForCh7ToLeft = downMixCoefficientForCh7ToLeft;
            m_downMixCoefficientForCh7ToLeftFlg = true;
        }
        public byte GetDownMixCoefficientForCh7ToLeft()
        {
            return m_downMixCoefficientForCh7ToLeft;
        }
        public bool IsDownMixCoefficientForCh7ToLeftFlg()
        {
            return m_downMixCoefficientForCh7ToLeftFlg;
        }
        /// <summary>
        /// Calling this with 0 still counts as setting the value. The flag becomes true even though
        /// the getter's result looks the same as before the call.
        /// </summary>
        public void SetDownMixCoefficientForCh8ToLeft(byte downMixCoefficientForCh8ToLeft)
        {
            m_downMixCoefficientForCh8ToLeft = downMixCoefficientForCh8ToLeft;
            m_downMixCoefficientForCh8ToLeftFlg = true;
        }
        public byte GetDownMixCoefficientForCh8ToLeft()
        {
            return m_downMixCoefficientForCh8ToLeft;
        }
        public bool IsDownMixCoefficientForCh8ToLeftFlg()
        {
            return m_downMixCoefficientForCh8ToLeftFlg;
        }
        /// <summary>
        /// The right-side coefficient setters start here. Each raises only its own flag, never the
        /// left-side flag for the same channel.
        /// </summary>
        public void SetDownMixCoefficientForCh1ToRight(byte downMixCoefficientForCh1ToRight)
        {
            m_downMixCoefficientForCh1ToRight = downMixCoefficientForCh1ToRight;
            m_downMixCoefficientForCh1ToRightFlg = true;
        }
        public byte GetDownMixCoefficientForCh1ToRight()
        {
            return m_downMixCoefficientForCh1ToRight;
        }
        public bool IsDownMixCoefficientForCh1ToRightFlg()
        {
            return m_downMixCoefficientForCh1ToRightFlg;
        }
        public void SetDownMixCoefficientForCh2ToRight(byte downMixCoefficientForCh2ToRight)
        {
            m_downMixCoefficientForCh2ToRight = downMixCoefficientForCh2ToRight;
            m_downMixCoefficientForCh2ToRightFlg = true;
        }
        public byte GetDownMixCoefficientForCh2ToRight()
        {
            return m_downMixCoefficientForCh2ToRight;
        }
        public bool IsDownMixCoefficientForCh2ToRightFlg()
        {
            return m_downMixCoefficientForCh2ToRightFlg;
        }
        public void SetDownMixCoefficientForCh3ToRight(byte downMixCoefficientForCh3ToRight)
        {
            m_downMixCoefficientForCh3ToRight = downMixCoefficientForCh3ToRight;
            m_downMixCoefficientForCh3ToRightFlg = true;
        }
        public byte GetDownMixCoefficientForCh3ToRight()
        {
            return m_downMixCoefficientForCh3ToRight;
        }
        public bool IsDownMixCoefficientForCh3ToRightFlg()
        {
            return m_downMixCoefficientForCh3ToRightFlg;
        }
        public void SetDownMixCoefficientForCh4ToRight(byte downMixCoefficientForCh4ToRight)
        {
            m_downMixCoefficientForCh4ToRight = downMixCoefficientForCh4ToRight;
            m_downMixCoefficientForCh4ToRightFlg = true;
        }
        public byte GetDownMixCoefficientForCh4ToRight()
        {
            return m_downMixCoefficientForCh4ToRight;
        }
        public bool IsDownMixCoefficientForCh4ToRightFlg()
        {
            return m_downMixCoefficientForCh4ToRightFlg;
        }
        public void SetDownMixCoefficientForCh5ToRight(byte downMixCoefficientForCh5ToRight)
        {
            m_downMixCoefficientForCh5ToRight = downMixCoefficientForCh5ToRight;
            m_downMixCoefficientForCh5ToRightFlg = true;
        }
        public byte GetDownMixCoefficientForCh5ToRight()
        {
            return m_downMixCoefficientForCh5ToRight;
        }
        public bool IsDownMixCoefficientForCh5ToRightFlg()
        {
            return m_downMixCoefficientForCh5ToRightFlg;
        }
        public void SetDownMixCoefficientForCh6ToRight(byte downMixCoefficientForCh6ToRight)
        {
            m_downMixCoefficientForCh6ToRight = downMixCoefficientForCh6ToRight;
            m_downMixCoefficientForCh6ToRightFlg = true;
        }
        public byte GetDownMixCoefficientForCh6ToRight()
        {
            return m_downMixCoefficientForCh6ToRight;
        }
        public bool IsDownMixCoefficientForCh6ToRightFlg()
        {
            return m_downMixCoefficientForCh6ToRightFlg;
        }
        public void SetDownMixCoefficientForCh7ToRight(byte downMixCoefficientForCh7ToRight)
        {
            m_downMixCoefficientForCh7ToRight = downMixCoefficientForCh7ToRight;
            m_downMixCoefficientForCh7ToRightFlg = true;
        }
        public byte GetDownMixCoefficientForCh7ToRight()
        {
            return m_downMixCoefficientForCh7ToRight;
        }
        public bool IsDownMixCoefficientForCh7ToRightFlg()
        {
            return m_downMixCoefficientForCh7ToRightFlg;
        }
        /// <summary>
        /// Last accessor group. With channel 8 right, it completes the eight channels on each side
        /// for both phases and coefficients.
        /// </summary>
        public void SetDownMixCoefficientForCh8ToRight(byte downMixCoefficientForCh8ToRight)
        {
            m_downMixCoefficientForCh8ToRight = downMixCoefficientForCh8ToRight;
            m_downMixCoefficientForCh8ToRightFlg = true;
        }
        public byte GetDownMixCoefficientForCh8ToRight()
        {
            return m_downMixCoefficientForCh8ToRight;
        }
        /// <summary>
        /// Like every Is...Flg method here, a pure read with no side effect, so it may be called
        /// any number of times and in any order relative to the getter.
        /// </summary>
        public bool IsDownMixCoefficientForCh8ToRightFlg()
        {
            return m_downMixCoefficientForCh8ToRightFlg;
        }
    }
}
