/*
 * Models an effect sequence as two capped lists: up to 2 Window objects and up to 128 Effect
 * objects. Each Effect in turn holds up to 2 CompositionObject objects plus a duration, a palette
 * reference, a palette ID byte and back-color info. The add and insert methods reject null and
 * check the count cap, the insert and remove methods also check the position, and any breach
 * throws one of the project's exception types with a message from MessageResourceAccessor. A
 * second window is accepted by AddWindow or InsertWindow only if IGPGCheck.CheckWindowArea passes
 * against the first. An Effect's duration depends on its owning sequence: SetEffectDuration takes
 * the sequence and requires at least the minimum computed from that sequence's window sizes.
 */
using System;
using System.Collections;

using QuareTor.Common.Exceptions;

using QuareTor.Resource;

using QuareTor.Objects.Asset.GraphAsset;



namespace QuareTor.Objects.Asset
{
    [Serializable]
    public class EffectSequence : DataAsset
    {
        /// <summary>
        /// Window list, capped at 2 by CreateWindow, AddWindow and InsertWindow; it starts empty
        /// and the Windows setter rejects null.
        /// </summary>
        ArrayList m_bWindows = new ArrayList();
        /// <summary>
        /// Effect list, capped at 128 by CreateEffect, AddEffect and InsertEffect; it starts empty
        /// and the Effects setter rejects null.
        /// </summary>
        ArrayList m_bEffects = new ArrayList();


        public EffectSequence(long lID, string strName)
            : base(lID, strName)
        {
            // Tags the object type after DataAsset has stored the ID and name.
            ObjectType = Common.ObjectType.IGEffectSequence;
        }

        /// <summary>
        /// The getter hands out the list itself, so items added through it are not checked against
        /// the two-window cap or the overlap rule; the setter replaces the whole list without
        /// checking its count or contents.
        /// </summary>
        public ArrayList Windows
        {
            get { return m_bWindows; }
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(
                        MessageResourceAccessor.GetMessage("ThisValueMustNotBeNull"));
                }
                m_bWindows = value;
            }
        }

        /// <summary>
        /// As with Windows, the list itself is exposed and a replacement list is only checked for
        /// null, not against the 128 cap.
        /// </summary>
        public ArrayList Effects
        {
            get { return m_bEffects; }
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(
                        MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
                }
                m_bEffects = value;
            }
        }

        // Windows related member functions.
        public bool RemoveWindowByAssetID(long lID)
        {
            // Removal by asset ID is delegated to SortByAsset on the window list, and its result
            // is returned as is.
            return SortByAsset.RemoveItemByAssetID(lID, m_bWindows);
        }

        /// <summary>
        /// Builds a Window from just the ID and name and appends it; only the count cap is checked
        /// here, not the CheckWindowArea rule that AddWindow and InsertWindow apply.
        /// </summary>
        public bool CreateWindow(long lID, string strName)
        {
            if (!CheckFullWindow())
            {
                ThrowMaxOverExceptionWindow();
            }

            Window win = new Window(lID, strName);
            m_bWindows.Add(win);
            return true;
        }

        /// <summary>
        /// Returns true while there is room (fewer than 2 windows) and false when full, so callers
        /// negate it to detect the full case.
        /// </summary>
        public bool CheckFullWindow()
        {
            if (m_bWindows.Count >= 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Always throws MaxOverException with the cap of 2 filled into the message; callers rely
        /// on it never returning.
        /// </summary>
        public void ThrowMaxOverExceptionWindow()
        {
            throw new MaxOverException(
                String.Format(
                MessageResourceAccessor.GetMessage("OverMax_WindowIsMaximumNumber"), 2));
        }

        public bool AddWindow(Window win)
        {
            if (win == null)
            {
                throw new InvalidDataException(
                    MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
            }

            bool bIsInsertionPossible = CheckFullWindow();
            if (!bIsInsertionPossible)
            {
                ThrowMaxOverExceptionWindow();
            }

            // With exactly one window present, the new one must pass CheckWindowArea against it or
            // the add is refused with WindowAreasOverlapped; with no windows there is nothing to
            // compare against.
            if ((m_bWindows.Count == 1) && !IGPGCheck.CheckWindowArea((Window)m_bWindows[0], win))
            {
                throw new InvalidDataException(
                    MessageResourceAccessor.GetMessage("WindowAreasOverlapped"));
            }

            m_bWindows.Add(win);

            // A full list has already thrown above, so this value is true whenever the method
            // returns.
            return bIsInsertionPossible;
        }

        public bool InsertWindow(int nPos, Window win)
        {
            if (win == null)
            {
                throw new InvalidDataException(
                    MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
            }

            // nPos may equal Count, which appends; with 1 window, the valid positions are 0 and 1.
            if ((nPos < 0) || (nPos > m_bWindows.Count))
            {
                throw new OutOfRangeException(
                    String.Format(
                        MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), 
                        m_bWindows.Count, nPos));
            }

            // The checks run in the order null, position, cap, overlap, so a full list given a bad
            // nPos reports the position error.
            if (!CheckFullWindow())
            {
                ThrowMaxOverExceptionWindow();
            }

            if ((m_bWindows.Count == 1) && !IGPGCheck.CheckWindowArea((Window)m_bWindows[0], win))
            {
                throw new InvalidDataException(
                    MessageResourceAccessor.GetMessage("WindowAreasOverlapped"));
            }

            m_bWindows.Insert(nPos, win);
            return true;
        }

        public bool RemoveWindow(int nPos)
        {
            // The valid range is 0 to Count - 1; on an empty list the upper bound is -1, so every
            // nPos throws and the message shows -1 as the maximum.
            if ((nPos < 0) || (nPos > (m_bWindows.Count - 1)))
            {
                throw new OutOfRangeException(
                    String.Format(
                        MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"),
                        (m_bWindows.Count -1), nPos));
            }

            m_bWindows.RemoveAt(nPos);

            return true;
        }

        public bool ClearWindows()
        {
            // Empties the list in place, so any reference obtained earlier from Windows sees it
            // empty as well.
            m_bWindows.Clear();

            return true;
        }

        // Effects related member functions.
        public bool RemoveEffectByAssetID(long lID)
        {
            // Same delegation as RemoveWindowByAssetID, applied to the effect list.
            return SortByAsset.RemoveItemByAssetID(lID, m_bEffects);
        }

        /// <summary>
        /// The new Effect gets bPaletteRef as given, without the null and PaletteID checks of the
        /// PaletteRef setter; a null strName is replaced in Effect's constructor.
        /// </summary>
        public bool CreateEffect(long lID, string strName, IGPGPalette bPaletteRef)
        {
            // A count of 128 or more throws, so a 129th effect is refused.
            if (m_bEffects.Count >= 128)
            {
                throw new MaxOverException(string.Format(
                    MessageResourceAccessor.GetMessage("OverMax_EffectIsMaximumNumber"), 128));
            }
            Effect eff = new Effect(lID, strName, bPaletteRef);
            m_bEffects.Add(eff);
            return true;
        }
        
        public bool AddEffect(Effect effect)
        {
            if (effect == null)
            {
                throw new InvalidDataException(
                    MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
            }
            if (m_bEffects.Count >= 128)
            {
                throw new MaxOverException(string.Format(
                    MessageResourceAccessor.GetMessage("OverMax_EffectIsMaximumNumber"), 128));
            }
            m_bEffects.Add(effect);
            return true;
        }

        public bool InsertEffect(int nPos, Effect effect)
        {
            if (effect == null)
            {
                throw new InvalidDataException(
                    MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
            }
            if ((nPos < 0) || (nPos > m_bEffects.Count))
            {
                throw new OutOfRangeException(
                    String.Format(
                        MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), 
                        m_bEffects.Count, nPos));
            }
            if (m_bEffects.Count >= 128)
            {
                throw new MaxOverException(string.Format(
                    MessageResourceAccessor.GetMessage("OverMax_EffectIsMaximumNumber"), 128));
            }
            m_bEffects.Insert(nPos, effect);
            return true;
        }

        public bool RemoveEffect(int nPos)
        {
            if ((nPos < 0) || (nPos > (m_bEffects.Count - 1)))
            {
                throw new OutOfRangeException(
                    String.Format(
                        MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), 
                        (m_bEffects.Count - 1), nPos));
            }
            m_bEffects.RemoveAt(nPos);

            return true;
        }

        public bool RemoveEffects(int nPos, int nCount)
        {
            // nPos must name an existing effect and the range must end within the list; with 5
            // effects, nPos 3 and nCount 2 removes indices 3 and 4, while nCount 3 throws. nCount
            // 0 passes and removes nothing; a negative nCount also passes and is left to
            // ArrayList.RemoveRange, which throws ArgumentOutOfRangeException.
            if ((nPos < 0) || (nPos > (m_bEffects.Count - 1))||
                ((nPos + nCount) > m_bEffects.Count))
            {
                throw new OutOfRangeException(
                    String.Format(
                        MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), 
                        (m_bEffects.Count - 1), nPos));
            }
            m_bEffects.RemoveRange(nPos, nCount);

            return true;
        }

        public bool ClearEffects()
        {
            // Empties the list in place, as ClearWindows does for windows.
            m_bEffects.Clear();

            return true;
        }
    }

    /// <summary>
    /// An Effect's duration is scaled by 90000 in GetMinEffectDurationValue and is limited to 24
    /// bits by SetEffectDuration.
    /// </summary>
    [Serializable]
    public class Effect : DataAsset
    {
        /// <summary>
        /// Duration value; SetEffectDuration keeps it within 0xFFFFFF and at or above the sequence
        /// minimum, while EffectDurationDB writes it unchecked.
        /// </summary>
        uint m_nEffectDuration = 0x00;

        /// <summary>
        /// May stay null: only the PaletteRef setter rejects null, while the constructors and
        /// PaletteRefDB accept any value.
        /// </summary>
        IGPGPalette m_bPaletteRef = null;

        /// <summary>
        /// Composition list, capped at 2 by the create, add and insert methods and by the
        /// CompositionObjects setter.
        /// </summary>
        ArrayList m_bCompositions = new ArrayList();

        /// <summary>
        /// Palette ID byte kept separately from m_bPaletteRef; nothing here ties it to that
        /// palette's PaletteID.
        /// </summary>
        byte m_palette_id_ref = 0;

        BackColorInfo m_BackColorInfo = new BackColorInfo();


        public Effect(long lID, string strName, IGPGPalette bPaletteRef)
            : base(lID, strName)
        {
            if (strName == null)
            {
                // A null strName is replaced after the base constructor runs, so ID 42 gives the
                // name "Effect#42".
                Name = "Effect#" + lID.ToString();
            }
            m_bPaletteRef = bPaletteRef;
            ObjectType = Common.ObjectType.IGEffect;
        }

        /// <summary>
        /// Same as the other constructor but leaves the palette reference null.
        /// </summary>
        public Effect(long lID, string strName)
            : base(lID, strName)
        {
            if (strName == null)
            {
                Name = "Effect#" + lID.ToString();
            }
            ObjectType = Common.ObjectType.IGEffect;
        }

        public ArrayList CompositionObjects
        {
            get { return m_bCompositions; }
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(
                        MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
                }
                // More than 2 entries is refused; the element types in the list are not checked.
                if (value.Count > 2)
                {
                    throw new InvalidDataException(
                        MessageResourceAccessor.GetMessage("InvalidData_GreaterThanMaximumNumber"));
                }
                m_bCompositions = value;
            }
        }

        public byte NumberOfCompositionObjects
        {
            // The count is cast to byte, which gives 0, 1 or 2 while the cap of 2 holds.
            get { return (byte)m_bCompositions.Count; }
        }

        public IGPGPalette PaletteRef
        {
            get { return m_bPaletteRef; }
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(
                        MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
                }
                // A PaletteID above 255 is refused, keeping it within the 0 to 255 range of a
                // byte.
                if (value.PaletteID > 255)
                {
                    throw new OutOfRangeException(
                        String.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_255"), 
                        value));
                }
                m_bPaletteRef = value;
            }
        }

        public BackColorInfo BackColorInfo
        {
            get { return m_BackColorInfo; }
            set { m_BackColorInfo = value; }
        }

        public byte PaletteIDRef
        {
            get { return m_palette_id_ref; }
            set { m_palette_id_ref = value; }
        }

        /// <summary>
        /// Sums width × height × 8 × 90000 over every window of bEffectSeq, not over this effect's
        /// own data, then divides by 128,000,000 and rounds up. One 100 × 100 window gives
        /// 7,200,000,000 / 128,000,000 = 56.25, returned as 57; a sequence with no windows gives 0.
        /// </summary>
        public uint GetMinEffectDurationValue(EffectSequence bEffectSeq)
        {
            AWindow bWindowRect;
            double dTot = 0.0;
            const double nVideoFreq = 90000.0;

            for (int x = 0; x < bEffectSeq.Windows.Count; x++)
            {
                Window win = (Window)bEffectSeq.Windows[x];
                bWindowRect = win.GetWindowRect();

                dTot += bWindowRect.Width * bWindowRect.Height * 8 * nVideoFreq;
            }


            // (TotalWindowByte / TotalWindowByteToBeTransfered) * 90000Hz;

            return (uint)Math.Ceiling(dTot / (128.0 * 1000.0 * 1000.0));
        }

        /// <summary>
        /// Same formula for a single width × height area; 1920 × 1080 gives 1,492,992,000,000 /
        /// 128,000,000 = 11664 exactly, so no rounding up occurs.
        /// </summary>
        public static uint GetMinEffectDurationValue(uint width, uint height)
        {
            const double nVideoFreq = 90000.0;
            double dTot = width * height * 8 * nVideoFreq;


            // (TotalWindowByte / TotalWindowByteToBeTransfered) * 90000Hz;

            return (uint)Math.Ceiling(dTot / (128.0 * 1000.0 * 1000.0));
        }

        public uint GetEffectDuration()
        {
            return m_nEffectDuration;
        }

        /// <summary>
        /// The upper bound is checked first: a value above 0xFFFFFF (16,777,215) throws
        /// MaxOverException. A value below the minimum from bEffectSeq's windows then throws
        /// OutOfRangeException; with one 100 × 100 window, 56 is refused and 57 accepted.
        /// </summary>
        public void SetEffectDuration(uint nVal, EffectSequence bEffectSeq)
        {
            if (nVal > 0xFFFFFF)
            {
                throw new MaxOverException(MessageResourceAccessor.GetMessage(
                    "OutOfRange_EffectDurationMustBeLess_24bits"));
            }
            uint nMyMin = this.GetMinEffectDurationValue(bEffectSeq);
            if (nVal < nMyMin)
            {
                throw new OutOfRangeException(string.Format(
                    MessageResourceAccessor.GetMessage("OutOfRange_EffectDurationMustBeGreater_MAX"),
                    nMyMin, nVal));
            }

            m_nEffectDuration = nVal;
        }

        /// <summary>
        /// True means there is room (fewer than 2 composition objects), false means the list is
        /// full.
        /// </summary>
        public bool CheckFullCompositionObject()
        {
            if (m_bCompositions.Count >= 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Throws MaxOverException when full rather than returning false; otherwise returns true.
        /// </summary>
        protected bool CanAddCompositionObject()
        {
            if (!CheckFullCompositionObject())
            {
                throw new MaxOverException(MessageResourceAccessor.
                                               GetMessage("AlreadyMaxCompositionObject"));
            }
            return true;
        }


        public bool RemoveCompositionObjectByAssetID(long lID)
        {
            return SortByAsset.RemoveItemByAssetID(lID, m_bCompositions);
        }

        /// <summary>
        /// Appends a CompositionObject built from the ID and name once the cap allows.
        /// </summary>
        public bool CreateCompositionObject(long lID, string strName)
        {
            if (!CanAddCompositionObject())
            {
                return false;
            }

            CompositionObject cmp = new CompositionObject(lID, strName);

            m_bCompositions.Add(cmp);

            return true;
        }

        public bool AddCompositionObject(CompositionObject cmp)
        {
            if (cmp == null)
            {
                throw new InvalidDataException(
                    MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
            }

            if (!CanAddCompositionObject())
            {
                return false;
            }

            m_bCompositions.Add(cmp);
            
            return true;
        }

        public bool InsertCompositionObject(int nPos, CompositionObject cmp)
        {
            if (cmp == null)
            {
                throw new InvalidDataException(
                    MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
            }

            // The cap is checked before the position, so on a full list a bad nPos reports the cap
            // error.
            if (!CanAddCompositionObject())
            {
                return false;
            }
            if ((nPos < 0) || (nPos > m_bCompositions.Count))
            {
                throw new OutOfRangeException(
                    string.Format(
                        MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"),
                        m_bCompositions.Count, nPos));
            }

            m_bCompositions.Insert(nPos, cmp);
            
            return true;
        }

        public bool RemoveCompositionObject(int nPos)
        {

            // Same range rule as RemoveWindow: an empty list rejects every nPos and reports -1 as
            // the maximum.
            if ((nPos < 0) || (nPos > (m_bCompositions.Count - 1)))
            {
                throw new OutOfRangeException(
                    string.Format(
                        MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"),
                        (m_bCompositions.Count-1), nPos));
            }

            m_bCompositions.RemoveAt(nPos);

            return true;
        }

        public bool ClearCompositionObjects()
        {
            m_bCompositions.Clear();

            return true;
        }

        // DB Methods.
        public uint EffectDurationDB
        {
            // Reads and writes the duration field directly, without the 24-bit and minimum checks
            // of SetEffectDuration.
            get { return m_nEffectDuration; }
            set { m_nEffectDuration = value; }
        }

        public IGPGPalette PaletteRefDB
        {
            get { return m_bPaletteRef; }
            // Assigns any palette, null included, without the checks of the PaletteRef setter.
            set { m_bPaletteRef = value; }
        }
    }
}
