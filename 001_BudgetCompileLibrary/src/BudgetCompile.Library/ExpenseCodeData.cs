/*
 * Keeps one copy of each budget expense collection, and each copy is replaced as a whole through
 * its own Set method. Every setter follows one pattern. Null or empty input returns at once and
 * leaves the stored collection untouched. Otherwise the stored collection is created through its
 * type's New factory on first use, or cleared on later calls, and then refilled with the Clone()
 * result of each incoming item. The read-only properties hand out the stored collection object
 * itself, which is null until its setter has run with at least one item.
 */
using System;
using Csla;
using Csla.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace BudgetCompile.Library
{
    /// <summary>
    /// Marked serializable so the holder and the collections it references can go through .NET
    /// serialization.
    /// </summary>
    [Serializable()]
    public class ExpenseCodeData
    {
        private ProjectBudget pb;
        /// <summary>
        /// Each collection field starts null and is only assigned inside its setter, so a caller
        /// reading a property before any non-empty Set call gets null, not an empty list.
        /// </summary>
        private Budget_RYFs _ryfs = null;
        private Budget_BGFs _bgfs = null;
        private Budget_YSFs _ysfs = null;
        private Budget_SDFs _sdfs = null;
        private Budget_YDFs _ydfs = null;
        private Budget_JTFs _jtfs = null;
        private Budget_CHLFs _chlfs = null;
        private Budget_HYFs _hyfs = null;
        private Budget_PXFs _pxfs = null;
        private Budget_CLFs _clfs = null;
        private Budget_LWFs _lwfs = null;
        private Budget_WTYWFs _wtywfs = null;
        private Budget_SBGZFs _sbgzfs = null;
        private Budget_QTFs _qtfs = null;
        private Budget_WXFs _wxfs = null;
        private Budget_ZFCGs _zfcgs = null;
        private Budget_CGFs _cgfs = null;

        /// <summary>
        /// Getters return the stored instance itself; because setters Clear and refill that same
        /// instance, a reference obtained earlier reflects every later non-empty Set call.
        /// </summary>
        public Budget_RYFs RYFs { get { return _ryfs; } }
        public Budget_BGFs BGFs { get { return _bgfs; } }
        public Budget_YSFs YSFs { get { return _ysfs; } }
        public Budget_SDFs SDFs { get { return _sdfs; } }
        public Budget_YDFs YDFs { get { return _ydfs; } }
        public Budget_JTFs JTFs { get { return _jtfs; } }
        public Budget_CHLFs CHLFs { get { return _chlfs; } }
        public Budget_HYFs HYFs { get { return _hyfs; } }
        public Budget_CLFs CLFs { get { return _clfs; } }
        public Budget_LWFs LWFs { get { return _lwfs; } }
        public Budget_WTYWFs WTYWFs { get { return _wtywfs; } }
        public Budget_SBGZFs SBGZFs { get { return _sbgzfs; } }
        public Budget_QTFs QTFs { get { return _qtfs; } }
        public Budget_CGFs CGFs { get { return _cgfs; } }
        public Budget_WXFs WXFs { get { return _wxfs; } }
        public Budget_ZFCGs ZFCGs { get { return _zfcgs; } }

        public void SetRYFs(Budget_RYFs ryfs)
        {
            // An empty or null argument is ignored rather than treated as a request to clear:
            // calling with 3 items and then with 0 items leaves the 3 earlier clones in place.
            if (ryfs == null || ryfs.Count == 0){ return;}
            // The first non-empty call builds the collection through its factory; afterwards the
            // same object is cleared and reused instead of replaced.
            if (_ryfs == null) _ryfs=Budget_RYFs.NewBudget_RYFs();
            else _ryfs.Clear();
            foreach (var v in ryfs)
            {
                // Each item goes in as the result of its Clone() call, not as the incoming
                // reference.
                _ryfs.Add(v.Clone());
            }
        }

        public void SetBGFs(Budget_BGFs bgfs)
        {
            // Same guard, lazy creation and clear-then-refill sequence as SetRYFs, applied to the
            // BGFs collection.
            if (bgfs == null || bgfs.Count == 0) { return; }
            if (_bgfs == null) _bgfs = Budget_BGFs.NewBudget_BGFs();
            else _bgfs.Clear();
            foreach (var v in bgfs)
            {
                _bgfs.Add(v.Clone());
            }
        }

        public void SetBGFs(Budget_YSFs ysfs)
        {
            if (ysfs == null || ysfs.Count == 0) { return; }
            if (_ysfs == null) _ysfs = Budget_YSFs.NewBudget_YSFs();
            else _ysfs.Clear();
            foreach (var v in ysfs)
            {
                _ysfs.Add(v.Clone());
            }
        }

        public void SetSDFs(Budget_SDFs sdfs)
        {
            if (sdfs == null || sdfs.Count == 0) { return; }
            if (_sdfs == null) _sdfs = Budget_SDFs.NewBudget_SDFs();
            else _sdfs.Clear();
            foreach (var v in sdfs)
            {
                _sdfs.Add(v.Clone());
            }
        }

        public void SetYDFs(Budget_YDFs ydfs)
        {
            if (ydfs == null || ydfs.Count == 0) { return; }
            if (_ydfs == null) _ydfs = Budget_YDFs.NewBudget_YDFs();
            else _ydfs.Clear();
            foreach (var v in ydfs)
            {
                _ydfs.Add(v.Clone());
            }
        }

        public void SetJTFs(Budget_JTFs jtfs)
        {
            // Clear runs only when the collection already exists; on first use the freshly created
            // collection needs none.
            if (jtfs == null || jtfs.Count == 0) { return; }
            if (_jtfs == null) _jtfs = Budget_JTFs.NewBudget_JTFs();
            else _jtfs.Clear();
            foreach (var v in jtfs)
            {
                _jtfs.Add(v.Clone());
            }
        }

        public void SetCHLFs(Budget_CHLFs chlfs)
        {
            if (chlfs == null || chlfs.Count == 0) { return; }
            if (_chlfs == null) _chlfs = Budget_CHLFs.NewBudget_CHLFs();
            else _chlfs.Clear();
            foreach (var v in chlfs)
            {
                _chlfs.Add(v.Clone());
            }
        }

        public void SetHYFs(Budget_HYFs hyfs)
        {
            if (hyfs == null || hyfs.Count == 0) { return; }
            if (_hyfs == null) _hyfs = Budget_HYFs.NewBudget_HYFs();
            else _hyfs.Clear();
            foreach (var v in hyfs)
            {
                _hyfs.Add(v.Clone());
            }
        }

        public void SetCLFs(Budget_CLFs clfs)
        {
            if (clfs == null || clfs.Count == 0) { return; }
            if (_clfs == null) _clfs = Budget_CLFs.NewBudget_CLFs();
            else _clfs.Clear();
            foreach (var v in clfs)
            {
                _clfs.Add(v.Clone());
            }
        }

        public void SetLWFs(Budget_LWFs lwfs)
        {
            if (lwfs == null || lwfs.Count == 0) { return; }
            if (_lwfs == null) _lwfs = Budget_LWFs.NewBudget_LWFs();
            else _lwfs.Clear();
            foreach (var v in lwfs)
            {
                _lwfs.Add(v.Clone());
            }
        }

        public void SetWTYWFs(Budget_WTYWFs wtywfs)
        {
            if (wtywfs == null || wtywfs.Count == 0) { return; }
            if (_wtywfs == null) _wtywfs = Budget_WTYWFs.NewBudget_WTYWFs();
            else _wtywfs.Clear();
            foreach (var v in wtywfs)
            {
                _wtywfs.Add(v.Clone());
            }
        }

        public void SetSBGZFs(Budget_SBGZFs sbgzfs)
        {
            // Items are added one at a time in the source's enumeration order, so the stored order
            // matches the argument's order.
            if (sbgzfs == null || sbgzfs.Count == 0) { return; }
            if (_sbgzfs == null) _sbgzfs = Budget_SBGZFs.NewBudget_SBGZFs();
            else _sbgzfs.Clear();
            foreach (var v in sbgzfs)
            {
                _sbgzfs.Add(v.Clone());
            }
        }

        public void SetWXFs(Budget_WXFs wxfs)
        {
            if (wxfs == null || wxfs.Count == 0) { return; }
            if (_wxfs == null) _wxfs = Budget_WXFs.NewBudget_WXFs();
            else _wxfs.Clear();
            foreach (var v in wxfs)
            {
                _wxfs.Add(v.Clone());
            }
        }

        public void SetQTFs(Budget_QTFs qtfs)
        {
            if (qtfs == null || qtfs.Count == 0) { return; }
            if (_qtfs == null) _qtfs = Budget_QTFs.NewBudget_QTFs();
            else _qtfs.Clear();
            foreach (var v in qtfs)
            {
                _qtfs.Add(v.Clone());
            }
        }

        public void SetCGFs(Budget_CGFs cgfs)
        {
            if (cgfs == null || cgfs.Count == 0) { return; }
            if (_cgfs == null) _cgfs = Budget_CGFs.NewBudget_CGFs();
            else _cgfs.Clear();
            foreach (var v in cgfs)
            {
                _cgfs.Add(v.Clone());
            }
        }

        public void SetZFCGs(Budget_ZFCGs zfcgs)
        {
            // Like the other setters, this one never sets its field back to null, so once created
            // the collection stays non-null for the life of the holder.
            if (zfcgs == null || zfcgs.Count == 0) { return; }
            if (_zfcgs == null) _zfcgs = Budget_ZFCGs.NewBudget_ZFCGs();
            else _zfcgs.Clear();
            foreach (var v in zfcgs)
            {
                _zfcgs.Add(v.Clone());
            }
        }
    }
}
