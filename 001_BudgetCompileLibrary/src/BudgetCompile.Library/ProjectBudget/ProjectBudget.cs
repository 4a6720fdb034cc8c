/*
 * Holds one project budget as a CSLA editable root object: scalar fields for names, year, type,
 * stage, funding and category totals, plus a set of child lists for the detailed rows. Every
 * public property sends reads and writes through CSLA's CanReadProperty and CanWriteProperty. On a
 * real change, PropertyHasChanged marks the object dirty and reruns that property's rules. The
 * custom validation rules depend on TheType, so changing the type reruns all of them, and IsValid
 * and IsDirty fold in every child list. Static factories check roles and go through DataPortal,
 * which calls the DataPortal_ methods. Those methods read the main row and then one result set per
 * child list, or write the main row and then have each child list update itself inside one
 * transaction. List-valued data such as coordinates, degree lists and level conditions is
 * flattened to '|'-separated text for storage and split back on load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Security;
using Csla;
using Csla.Data;
using Csla.Validation;
using BudgetCompile.Library.Help;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 项目预算
    /// </summary>
    [Serializable]
    public class ProjectBudget : BusinessBase<ProjectBudget>
    {
        #region 字段

        /// <summary>
        /// Backing values for Land_Gzl_All and Land_Gzl_ThisYear. They are stored and loaded as
        /// plain decimals. The getters only reshape how whole numbers come back, never the stored
        /// value.
        /// </summary>
        private decimal _land_gzl_all;
        private decimal _land_gzl_thisyear;
        private Budget_Land_NewWorkWays _land_newworkways;
        private Guid _id;
        /// <summary>
        /// Starts at the enum's zero value, JIALEI_JICHU. A freshly created budget is therefore
        /// already subject to the coordinate, degree and GDJZ rules of that type until TheType is
        /// set to something else.
        /// </summary>
        private BudgetType _thetype;
        /// <summary>
        /// The LY_SQ_ fields are persisted under the LY_SB_ column and parameter names in
        /// DataPortal_Fetch and DoInsertUpdate. The field prefix and the storage prefix differ, so
        /// both sides must be kept in step when either is renamed.
        /// </summary>
        private decimal _ly_sq_czbk;
        private decimal _ly_sq_yswzj;
        private decimal _ly_sq_qtzj;
        private decimal _ly_sq_czbk_dnys;
        private decimal _ly_sq_qtzj_zxjy;
        private decimal _ly_sq_qtzj_jjy;
        private decimal _ly_pf_czbk;
        private decimal _ly_pf_yswzj;
        private decimal _ly_pf_qtzj;
        private decimal _ly_pf_czbk_dnys;
        private decimal _ly_pf_qtzj_zxjy;
        private decimal _ly_pf_qtzj_jjy;
        private decimal _ryf_all;
        private decimal _bgf_all;
        private decimal _ysf_all;
        private decimal _sdf_all;
        private decimal _ydf_all;
        private decimal _jtf_all;
        private decimal _chlf_all;
        private decimal _hyf_all;
        private decimal _pxf_all;
        private decimal _clf_all;
        private decimal _lwf_all;
        private decimal _wtywf_all;
        private decimal _sbgzf_all;
        private decimal _wxf_all;
        private decimal _qtf_all;
        /// <summary>
        /// Child lists, each created empty in the constructor and replaced in DataPortal_Fetch from
        /// its own result set. UpdateChildren writes them. They must stay non-null because IsValid,
        /// IsDirty and UpdateChildren dereference them without checks.
        /// </summary>
        private Budget_GZSDs _gzsds;
        private Budget_RYFs _ryfs;
        private Budget_BGFs _bgfs;
        private Budget_YSFs _ysfs;
        private Budget_SDFs _sdfs;
        private Budget_YDFs _ydfs;
        private Budget_JTFs _jtfs;
        private Budget_CHLFs _chlfs;
        private Budget_HYFs _hyfs;
        private Budget_PXFs _pxfs;
        private Budget_CLFs _clfs;
        private Budget_LWFs _lwfs;
        private Budget_WTYWFs _wtywfs;
        private Budget_SBGZFs _sbgzfs;
        private Budget_QTFs _qtfs;
        private Budget_WXFs _wxfs;
        private Budget_ZFCGs _zfcgs;
        private decimal _thisyearbudget;
        private decimal _allyearbudget;
        /// <summary>
        /// Five byte-array payloads exposed as ProCompileDesciption to ProCompileDesciption5. Their
        /// setters compare array references, not contents, so a different array holding identical
        /// bytes still counts as a change.
        /// </summary>
        private byte[] _ProCompileDesciption;
        private byte[] _ProCompileDesciption2;
        private byte[] _ProCompileDesciption3;
        private byte[] _ProCompileDesciption4;
        private byte[] _ProCompileDesciption5;
        /// <summary>
        /// Defaults to the enum's zero value, Approve, until set through TheStage.
        /// </summary>
        private BudgetStage _thestage;
        private decimal _BKYJF_Budget;
        private decimal _BKYJF_All_Budget;
        private decimal _currectArearDgree;
        private Budget_CGFs _cgfs;
        private decimal _cgf_all;
        /// <summary>
        /// Created by NewOriginBudget_FYGJHZs in the constructor. It takes part in IsValid, IsDirty
        /// and the handler wiring like the other child lists.
        /// </summary>
        private Budget_FYGJHZs _fygjhzs;
        private decimal _sr_czbk_allyearbudget;
        private decimal _sr_czbk_thisyearbudget;
        private decimal _sr_dfzfbk_allyearbudget;
        private decimal _sr_dfzfbk_thisyearbudget;
        private decimal _sr_dwzc_allyearbudget;
        private decimal _sr_dwzc_thisyearbudget;
        private decimal _sr_qtzj_allyearbudget;
        private decimal _sr_qtzj_thisyearbudget;
        private int _StartYear;
        private int _EndYear;
        private decimal _GDJZ_dgree_Budget;
        private decimal _GDJZ_dgree_all_Budget;

        private string _land_projecttypecode = string.Empty;
        private string _land_budgetlevel = string.Empty;
        /// <summary>
        /// In storage each entry is written as key@value and the entries are joined by '|', so {1:
        /// 2, 3: 4} becomes "1@2|3@4". ClearUnusedData empties it whenever the type is not LAND.
        /// </summary>
        private Dictionary<int, int> _land_levelconditions = new Dictionary<int, int>();
        private string _version = string.Empty;
        /// <summary>
        /// Defaults to the year after the current one. An object created at any time during year N
        /// starts with TheYear = N + 1 until a fetched row or the setter replaces it.
        /// </summary>
        private int _theyear = DateTime.Now.Year + 1;
        private string _projectname = string.Empty;
        private string _projectcode = string.Empty;
        private string _unitlongname = string.Empty;
        private string _compileperson = string.Empty;
        private string _checkperson = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Coordinate points kept as plain strings. The JIALEI rules need at least four.
        /// DoInsertUpdate joins them with '|' for the GeoInfo column and DataPortal_Fetch splits on
        /// the same character, so a point's text must not itself contain '|'.
        /// </summary>
        private List<string> _geoinfo = new List<string>();
        /// <summary>
        /// Decimal lists saved as '|'-joined text built from each value's ToString and read back
        /// with decimal.Parse. Both conversions use the current culture.
        /// </summary>
        private List<decimal> _areardgrees = new List<decimal>();
        private List<decimal> _landformdgrees = new List<decimal>();
        private string _remark = string.Empty;
        private byte[] _timestamp = new byte[8];
        /// <summary>
        /// Both start at 5, exactly the cap GDJZ_Dgree_Valid allows for JIALEI_JICHU, the default
        /// type. A new budget therefore passes that rule.
        /// </summary>
        private decimal _GDJZ_dgree = 5;
        private decimal _GDJZ_dgree_all = 5;
        private string _DOC_XMGK = string.Empty;
        private string _DOC_YSBZYJ = string.Empty;
        private string _DOC_FYBJ_CSYJ = string.Empty;
        private string _DOC_HLX_KKXFX = string.Empty;
        private string _DOC_XYSMWT = string.Empty;
        /// <summary>
        /// Starts at 10, equal to the limit in BKYJF_Valid. The rule rejects only values above 10,
        /// so the default passes.
        /// </summary>
        private decimal _BKYJF = 10;
        private string _sr_czbk_remark = string.Empty;
        private string _sr_dfzfbk_remark = string.Empty;
        private string _sr_dwzc_remark = string.Empty;
        private string _sr_qtzj_remark = string.Empty;
        private string _PlanProName = string.Empty;
        private string _PlanProUnitName = string.Empty;
        /// <summary>
        /// These two start as "" and their accessors map null and empty both to "" on read.
        /// </summary>
        private string _ProjectEngineeringName = "";
        private string _ProjectPlanName = "";
        private decimal _thisyearzdfbl = 1;
        private decimal _thisyearzdfbl_Budget = 1;
        private string _gkglbs = string.Empty;
        private string _rwsbh = string.Empty;

        #endregion

        #region 属性

        public byte[] ProCompileDesciption
        {
            // NoInlining keeps the accessor as its own stack frame. CSLA's CanReadProperty(true),
            // CanWriteProperty(true) and parameterless PropertyHasChanged() infer the property
            // name from the calling method, and inlining would hide that frame. The same attribute
            // sits on the other accessors for the same reason.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Throws a SecurityException when CSLA's authorization denies reading this
                // property. The returned array is the stored instance, so edits to it change this
                // object without marking it dirty.
                CanReadProperty(true);
                return _ProCompileDesciption;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Reference comparison on arrays. The same array mutated in place and assigned
                // again is not seen as a change, while a new array with equal bytes is.
                if (_ProCompileDesciption != value)
                {
                    _ProCompileDesciption = value;
                    // Marks the object dirty, reruns the validation rules registered for this
                    // property and raises PropertyChanged. It only runs when the value differed,
                    // so reassigning the current value leaves IsDirty untouched.
                    PropertyHasChanged();
                }
            }
        }

        public byte[] ProCompileDesciption2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ProCompileDesciption2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ProCompileDesciption2 != value)
                {
                    _ProCompileDesciption2 = value;
                    PropertyHasChanged();
                }
            }
        }

        public byte[] ProCompileDesciption3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ProCompileDesciption3;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ProCompileDesciption3 != value)
                {
                    _ProCompileDesciption3 = value;
                    PropertyHasChanged();
                }
            }
        }

        public byte[] ProCompileDesciption4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ProCompileDesciption4;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ProCompileDesciption4 != value)
                {
                    _ProCompileDesciption4 = value;
                    PropertyHasChanged();
                }
            }
        }

        public byte[] ProCompileDesciption5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ProCompileDesciption5;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ProCompileDesciption5 != value)
                {
                    _ProCompileDesciption5 = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// The DOC text properties use ordinary string comparison. Unlike ProjectName and the other
        /// name fields, they store null as null instead of turning it into an empty string.
        /// </summary>
        public string DOC1_XMGK
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _DOC_XMGK;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_DOC_XMGK != value)
                {
                    _DOC_XMGK = value;
                    PropertyHasChanged();
                }
            }
        }

        public string DOC2_YSBZYJ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _DOC_YSBZYJ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_DOC_YSBZYJ != value)
                {
                    _DOC_YSBZYJ = value;
                    PropertyHasChanged();
                }
            }
        }

        public string DOC3_FYBJ_CSYJ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _DOC_FYBJ_CSYJ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_DOC_FYBJ_CSYJ != value)
                {
                    _DOC_FYBJ_CSYJ = value;
                    PropertyHasChanged();
                }
            }
        }

        public string DOC4_HLX_KKXFX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _DOC_HLX_KKXFX;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_DOC_HLX_KKXFX != value)
                {
                    _DOC_HLX_KKXFX = value;
                    PropertyHasChanged();
                }
            }
        }

        public string DOC5_XYSMWT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _DOC_XYSMWT;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_DOC_XYSMWT != value)
                {
                    _DOC_XYSMWT = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Getter and setter of this property carry no NoInlining attribute, unlike the rest of the
        /// class.
        /// </summary>
        public byte[] Timestamp
        {
            get
            {
                CanReadProperty(true);
                return _timestamp;
            }
            set
            {
                CanWriteProperty(true);
                // Null is refused before the comparison, so the buffer later sent as @lastChanged
                // is never null through this setter. The one string argument of
                // ArgumentNullException is its parameter name.
                if (value == null)
                {
                    throw new ArgumentNullException("参数时间戳为空");
                }
                if (_timestamp != value)
                {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        public BudgetStage TheStage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _thestage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_thestage != value)
                {
                    _thestage = value;
                    // A stage change reruns the whole rule set, as TheType does.
                    // PropertyHasChanged then reruns this property's own rules and marks the
                    // object dirty.
                    ValidationRules.CheckRules();
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Setting BKYJF reruns BKYJF_Valid through PropertyHasChanged. A value such as 12 under a
        /// JIALEI type is stored but leaves a broken rule, so IsValid turns false.
        /// </summary>
        public decimal BKYJF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _BKYJF;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_BKYJF != value)
                {
                    _BKYJF = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// BKYJF_Budget and BKYJF_All_Budget are plain stored amounts. No rule or calculation in
        /// this class reads them.
        /// </summary>
        public decimal BKYJF_Budget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _BKYJF_Budget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_BKYJF_Budget != value)
                {
                    _BKYJF_Budget = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal BKYJF_All_Budget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _BKYJF_All_Budget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_BKYJF_All_Budget != value)
                {
                    _BKYJF_All_Budget = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Plain stored decimal. The region degree list in ArearDgrees is kept separately and is
        /// not derived from it.
        /// </summary>
        public decimal CurrectArearDgree
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _currectArearDgree;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_currectArearDgree != value)
                {
                    _currectArearDgree = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// A stored total that only its setter changes. It is not summed from the CGFs rows.
        /// </summary>
        public decimal CGF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _cgf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_cgf_all != value)
                {
                    _cgf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// The child lists are exposed get-only. Callers edit rows inside them, and those edits
        /// reach this object through the ListChanged handler and through the IsDirty and IsValid
        /// overrides.
        /// </summary>
        public Budget_CGFs CGFs
        {
            get { return _cgfs; }
        }

        public Budget_FYGJHZs FYGJHZs
        {
            get { return _fygjhzs; }
        }

        /// <summary>
        /// The SR_ amounts come in all-year and this-year pairs with a remark per source. The two
        /// SR_SRHJ properties sum them.
        /// </summary>
        public decimal SR_CZBK_AllyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_czbk_allyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_czbk_allyearbudget != value)
                {
                    _sr_czbk_allyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SR_CZBK_ThisyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_czbk_thisyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_czbk_thisyearbudget != value)
                {
                    _sr_czbk_thisyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        public string SR_CZBK_Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_czbk_remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_czbk_remark != value)
                {
                    _sr_czbk_remark = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SR_DFZFBK_AllyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_dfzfbk_allyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_dfzfbk_allyearbudget != value)
                {
                    _sr_dfzfbk_allyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SR_DFZFBK_ThisyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_dfzfbk_thisyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_dfzfbk_thisyearbudget != value)
                {
                    _sr_dfzfbk_thisyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        public string SR_DFZFBK_Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_dfzfbk_remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_dfzfbk_remark != value)
                {
                    _sr_dfzfbk_remark = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SR_DWZC_AllyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_dwzc_allyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_dwzc_allyearbudget != value)
                {
                    _sr_dwzc_allyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SR_DWZC_ThisyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_dwzc_thisyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_dwzc_thisyearbudget != value)
                {
                    _sr_dwzc_thisyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        public string SR_DWZC_Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_dwzc_remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_dwzc_remark != value)
                {
                    _sr_dwzc_remark = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SR_QTZJ_AllyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_qtzj_allyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_qtzj_allyearbudget != value)
                {
                    _sr_qtzj_allyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SR_QTZJ_ThisyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_qtzj_thisyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_qtzj_thisyearbudget != value)
                {
                    _sr_qtzj_thisyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        public string SR_QTZJ_Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sr_qtzj_remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sr_qtzj_remark != value)
                {
                    _sr_qtzj_remark = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Read-only total of the four all-year SR_ amounts. It has no backing field and is
        /// recomputed on each read.
        /// </summary>
        public decimal SR_SRHJ_AllyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                // Checks read permission on each of the four parts with the bool-returning
                // overload. If any part is denied, the total is refused with a SecurityException
                // instead of being computed from values the caller cannot see.
                if (CanReadProperty("SR_CZBK_AllyearBudget") && CanReadProperty("SR_DFZFBK_AllyearBudget") && CanReadProperty("SR_DWZC_AllyearBudget") && CanReadProperty("SR_QTZJ_AllyearBudget"))
                {
                    // Sums the four parts and rounds to two places by formatting with "F2" and
                    // parsing back. For example, 1.2345 + 2.0001 + 0 + 0 = 3.2346, which formats
                    // as "3.23" and returns 3.23. Both steps use the current culture, so the round
                    // trip stays consistent.
                    return decimal.Parse((_sr_czbk_allyearbudget + _sr_dfzfbk_allyearbudget + _sr_dwzc_allyearbudget + _sr_qtzj_allyearbudget).ToString("F2"));
                }
                throw new SecurityException("读取收入合计总预算属性被禁止!");
            }
        }

        /// <summary>
        /// This-year counterpart of SR_SRHJ_AllyearBudget. It uses the same permission checks and
        /// the same two-place rounding, for example 10.004 + 0.001 + 0 + 0 = 10.005, which formats
        /// to two places and is parsed back.
        /// </summary>
        public decimal SR_SRHJ_ThisyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                if (CanReadProperty("SR_CZBK_ThisyearBudget") && CanReadProperty("SR_DFZFBK_ThisyearBudget") && CanReadProperty("SR_DWZC_ThisyearBudget") && CanReadProperty("SR_QTZJ_ThisyearBudget"))
                {
                    return decimal.Parse((_sr_czbk_thisyearbudget + _sr_dfzfbk_thisyearbudget + _sr_dwzc_thisyearbudget + _sr_qtzj_thisyearbudget).ToString("F2"));
                }
                throw new SecurityException("读取收入合计总预算属性被禁止!");
            }
        }

        public string PlanProName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _PlanProName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_PlanProName != value)
                {
                    _PlanProName = value;
                    PropertyHasChanged();
                }
            }
        }

        public string PlanProUnitName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _PlanProUnitName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_PlanProUnitName != value)
                {
                    _PlanProUnitName = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// StartYear and EndYear are plain integers that start at 0. They are not among the values
        /// DoInsertUpdate sends.
        /// </summary>
        public int StartYear
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _StartYear;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_StartYear != value)
                {
                    _StartYear = value;
                    PropertyHasChanged();
                }
            }
        }

        public int EndYear
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _EndYear;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_EndYear != value)
                {
                    _EndYear = value;
                    PropertyHasChanged();
                }
            }
        }

        public string ProjectEngineeringName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                // Callers always get a string back: null or empty both read as "".
                if (!string.IsNullOrEmpty(_ProjectEngineeringName))
                {
                    return _ProjectEngineeringName;
                }
                return "";
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // A null field is normalized to "" before the comparison. Assigning "" while the
                // field is null therefore raises no change. Assigning null stores null and counts
                // as a change, and the getter still reports it as "".
                if (string.IsNullOrEmpty(_ProjectEngineeringName))
                {
                    _ProjectEngineeringName = "";
                }
                if (_ProjectEngineeringName != value)
                {
                    _ProjectEngineeringName = value;
                    PropertyHasChanged();
                }
            }
        }

        public string ProjectPlanName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                if (!string.IsNullOrEmpty(_ProjectPlanName))
                {
                    return _ProjectPlanName;
                }
                return "";
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Same null handling as ProjectEngineeringName. For example, with the field null,
                // assigning "" leaves the object clean.
                if (string.IsNullOrEmpty(_ProjectPlanName))
                {
                    _ProjectPlanName = "";
                }
                if (_ProjectPlanName != value)
                {
                    _ProjectPlanName = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Both ratios start at 1 and have no rule attached. They are not part of the parameters
        /// DoInsertUpdate sends.
        /// </summary>
        public decimal ThisYearZDFBL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _thisyearzdfbl;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_thisyearzdfbl != value)
                {
                    _thisyearzdfbl = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal ThisYearZDFBL_Budget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _thisyearzdfbl_Budget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_thisyearzdfbl_Budget != value)
                {
                    _thisyearzdfbl_Budget = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// GKGLBS and RWSBH are free-text values starting as empty strings. Null assignments are
        /// stored as given.
        /// </summary>
        public string GKGLBS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _gkglbs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_gkglbs != value)
                {
                    _gkglbs = value;
                    PropertyHasChanged();
                }
            }
        }

        public string RWSBH
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _rwsbh;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_rwsbh != value)
                {
                    _rwsbh = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Land_ProjecttypeCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _land_projecttypecode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Null becomes an empty string. The "" default and a null assignment are then
                // treated alike, and the value sent as @Land_ProjecttypeCode is never null.
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_land_projecttypecode != value)
                {
                    _land_projecttypecode = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Land_BudgetLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _land_budgetlevel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Same null-to-empty rule as Land_ProjecttypeCode, so @Land_BudgetLevel always
                // receives a string.
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_land_budgetlevel != value)
                {
                    _land_budgetlevel = value;
                    PropertyHasChanged();
                }
            }
        }

        public Dictionary<int, int> Land_LevelConditions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the live dictionary. Adding or removing entries through it changes what
                // DoInsertUpdate writes, but does not mark the object dirty.
                CanReadProperty(true);
                return _land_levelconditions;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Reference comparison. A new dictionary with identical entries still counts as a
                // change, while the same instance assigned back does not.
                if (_land_levelconditions != value)
                {
                    _land_levelconditions = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal Land_Gzl_All
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                // Both branches return the same numeric value. A fractional value such as 12.5
                // comes back as stored. A whole one such as 12.00 goes through Math.Floor and
                // comes back as 12, without the trailing scale.
                if (_land_gzl_all != Math.Floor(_land_gzl_all))
                {
                    return _land_gzl_all;
                }
                return Math.Floor(_land_gzl_all);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_land_gzl_all != value)
                {
                    _land_gzl_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal Land_Gzl_ThisYear
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                // Same rule as Land_Gzl_All. For example, 3.75 is returned unchanged and 4.0 comes
                // back as 4.
                if (_land_gzl_thisyear != Math.Floor(_land_gzl_thisyear))
                {
                    return _land_gzl_thisyear;
                }
                return Math.Floor(_land_gzl_thisyear);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_land_gzl_thisyear != value)
                {
                    _land_gzl_thisyear = value;
                    PropertyHasChanged();
                }
            }
        }

        public Budget_Land_NewWorkWays Land_NewWorkWays
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _land_newworkways;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Null is replaced with a fresh empty list. The field stays non-null for IsValid,
                // IsDirty, UpdateChildren and ClearUnusedData, which dereference it.
                if (value == null)
                {
                    value = Budget_Land_NewWorkWays.NewBudget_Land_NewWorkWays();
                }
                if (_land_newworkways != value)
                {
                    _land_newworkways = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _version;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_version != value)
                {
                    _version = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// ThisyearBudget and AllyearBudget are stored totals. They are not computed from the child
        /// lists or the SR_ amounts, and only their setters or a fetch change them.
        /// </summary>
        public decimal ThisyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _thisyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_thisyearbudget != value)
                {
                    _thisyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal AllyearBudget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _allyearbudget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_allyearbudget != value)
                {
                    _allyearbudget = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Setting this reruns GDJZ_Dgree_Valid through PropertyHasChanged. For example, 6 under
        /// JIALEI_JICHU is stored but leaves the object invalid until lowered to 5 or less.
        /// </summary>
        public decimal GDJZ_Dgree
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _GDJZ_dgree;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_GDJZ_dgree != value)
                {
                    _GDJZ_dgree = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// GDJZ_Dgree_Budget, GDJZ_Dgree_All_Budget and GDJZ_Dgree_All have no rule and no
        /// type-based clamping. Only GDJZ_Dgree is capped by TheType.
        /// </summary>
        public decimal GDJZ_Dgree_Budget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _GDJZ_dgree_Budget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_GDJZ_dgree_Budget != value)
                {
                    _GDJZ_dgree_Budget = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal GDJZ_Dgree_All_Budget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _GDJZ_dgree_all_Budget;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_GDJZ_dgree_all_Budget != value)
                {
                    _GDJZ_dgree_all_Budget = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal GDJZ_Dgree_All
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _GDJZ_dgree_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_GDJZ_dgree_all != value)
                {
                    _GDJZ_dgree_all = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Marks Id as primary key and identity for data-binding tools. The property is read-only,
        /// and its value changes only through DataPortal_Create, NewProjectBudget(Guid) and
        /// DataPortal_Fetch.
        /// </summary>
        [DataObjectField(true, true)]
        public Guid Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _id;
            }
        }

        public BudgetType TheType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _thetype;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_thetype != value)
                {
                    _thetype = value;
                    // Clamps GDJZ_Dgree to the JIALEI_JICHU cap, so 0 or anything above 5 becomes
                    // 5. For example, 7 becomes 5 and 3 stays 3. The aliases JIALEI, JDDZ and
                    // JIALEI_JISHIZHUBAN share value 0, so they take this branch too.
                    if (_thetype == BudgetType.JIALEI_JICHU)
                    {
                        if (_GDJZ_dgree > 5 || _GDJZ_dgree == 0)
                        {
                            _GDJZ_dgree = 5;
                        }
                    }
                    // For JIALEI_QITA, 0 or anything above 8 becomes 8. For example, 9 becomes 8
                    // and 6 stays 6.
                    if (_thetype == BudgetType.JIALEI_QITA)
                    {
                        if (_GDJZ_dgree > 8 || _GDJZ_dgree == 0)
                        {
                            _GDJZ_dgree = 8;
                        }
                    }
                    // Runs after the clamp above and lifts an exact 5, the starting value, to 8.
                    // Switching a default budget to JIALEI_QITA therefore moves 5 to 8, while 3 or
                    // 6 stay as they are. The field is written directly, so GDJZ_Dgree raises no
                    // change of its own.
                    if (_thetype == BudgetType.JIALEI_QITA && _GDJZ_dgree == 5)
                    {
                        _GDJZ_dgree = 8;
                    }
                    // All rules rerun because the GeoInfo, ArearDgrees, LandformDgrees, GDJZ_Dgree
                    // and BKYJF rules each branch on the type. Without this, broken-rule results
                    // from the previous type would remain.
                    ValidationRules.CheckRules();
                    PropertyHasChanged();
                }
            }
        }

        public List<string> GeoInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _geoinfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Null becomes a new empty list. The comparison is by reference, so the same list
                // edited in place and assigned back is not a change and does not rerun
                // HaveGeoInfoDate.
                if (value == null)
                {
                    value = new List<string>();
                }
                if (_geoinfo != value)
                {
                    _geoinfo = value;
                    PropertyHasChanged();
                }
            }
        }

        public List<decimal> ArearDgrees
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _areardgrees;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = new List<decimal>();
                }
                // Compares contents position by position through IsSameExact. A new [1.1, 1.2]
                // replacing an equal [1.1, 1.2] is ignored, while [1.2, 1.1] counts as a change.
                // The same instance assigned back after editing is compared with itself and is
                // never a change.
                if (!IsSameExact(_areardgrees, value))
                {
                    _areardgrees = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Order-insensitive comparison: equal counts, and every element of one found somewhere in
        /// two. Duplicates are not matched one to one, so [1, 1, 2] and [1, 2, 2] compare as the
        /// same. Two nulls are the same; one null against a list is not.
        /// </summary>
        public static bool IsSame(List<decimal> one, List<decimal> two)
        {
            if (one == null && two == null)
            {
                return true;
            }
            if (one == null && two != null)
            {
                return false;
            }
            if (one != null && two == null)
            {
                return false;
            }
            if (one.Count != two.Count)
            {
                return false;
            }
            for (int i = 0; i < one.Count; i++)
            {
                if (!two.Contains(one[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Positional comparison: same count and equal decimals at every index. Decimal equality
        /// ignores scale, so 1.0 and 1.00 match.
        /// </summary>
        public static bool IsSameExact(List<decimal> one, List<decimal> two)
        {
            if (one == null && two == null)
            {
                return true;
            }
            if (one == null && two != null)
            {
                return false;
            }
            if (one != null && two == null)
            {
                return false;
            }
            if (one.Count != two.Count)
            {
                return false;
            }
            for (int i = 0; i < one.Count; i++)
            {
                if (one[i] != two[i])
                {
                    return false;
                }
            }
            return true;
        }

        public List<decimal> LandformDgrees
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                // The getter mutates the stored list by removing a zero before returning it.
                // List.Remove drops only the first match, so [0, 2, 0] becomes [2, 0] on one read
                // and [2] on the next.
                if (_landformdgrees.Contains(0.0m))
                {
                    _landformdgrees.Remove(0.0m);
                }
                return _landformdgrees;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = new List<decimal>();
                }
                // The comparison runs before the zero removal. Holding [2] and assigning [2, 0] is
                // a change: the new list is stored, trimmed to [2], and the object is marked dirty
                // even though the visible content is the same.
                if (!IsSameExact(_landformdgrees, value))
                {
                    _landformdgrees = value;
                    // Removes one zero from the caller's own list, since the reference itself is
                    // stored. An input of [0] ends up empty and then fails HaveLandformDegreeDate
                    // for the JIALEI types.
                    if (_landformdgrees.Contains(0.0m))
                    {
                        _landformdgrees.Remove(0.0m);
                    }
                    PropertyHasChanged();
                }
            }
        }

        public List<string> LandformDgreesOfstr
        {
            get
            {
                // Reads the field directly, skipping the read-permission check and the zero
                // removal of the LandformDgrees getter. Returns null, not an empty list, when
                // there are no entries.
                if (_landformdgrees == null || _landformdgrees.Count == 0)
                {
                    return null;
                }
                List<string> result = new List<string>();
                string text;
                foreach (decimal degree in _landformdgrees)
                {
                    text = degree.ToString();
                    // Drops duplicates by text while keeping first-seen order. [2, 3, 2] gives
                    // ["2", "3"], but 2 and 2.0 give ["2", "2.0"] because their ToString texts
                    // differ.
                    if (!result.Contains(text))
                    {
                        result.Add(text);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Maps a degree to a roman-numeral level in unit bands: up to 1 is Ⅰ, (1, 2] is Ⅱ, (2, 3]
        /// is Ⅲ, (3, 4] is Ⅳ, and above 4 is Ⅴ. For example, 2.5 gives Ⅲ, and 0 or negatives stay
        /// at Ⅰ. The bands do not overlap, so at most one later branch replaces the initial Ⅰ.
        /// </summary>
        private string GetLandFormDgreeStr(decimal degree)
        {
            string level = "Ⅰ";
            if (degree <= 1)
            {
                level = "Ⅰ";
            }
            if (degree > 1 && degree <= 2)
            {
                level = "Ⅱ";
            }
            if (degree > 2 && degree <= 3)
            {
                level = "Ⅲ";
            }
            if (degree > 3 && degree <= 4)
            {
                level = "Ⅳ";
            }
            if (degree > 4)
            {
                level = "Ⅴ";
            }
            return level;
        }

        public string ProjectName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _projectname;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Null is stored as empty. The StringRequired rule rerun by PropertyHasChanged
                // then reports the name as missing, and DoInsertUpdate never sends null for @Name.
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_projectname != value)
                {
                    _projectname = value;
                    PropertyHasChanged();
                }
            }
        }

        public string ProjectCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _projectcode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_projectcode != value)
                {
                    _projectcode = value;
                    PropertyHasChanged();
                }
            }
        }

        public string UnitLongName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _unitlongname;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Null becomes empty here as for ProjectName, so StringRequired on UnitLongName
                // flags both cases the same way.
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_unitlongname != value)
                {
                    _unitlongname = value;
                    PropertyHasChanged();
                }
            }
        }

        public string CompilePerson
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _compileperson;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_compileperson != value)
                {
                    _compileperson = value;
                    PropertyHasChanged();
                }
            }
        }

        public string CheckPerson
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _checkperson;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_checkperson != value)
                {
                    _checkperson = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _description;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_description != value)
                {
                    _description = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_remark != value)
                {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// The LY_SQ_ and LY_PF_ amounts are plain decimals with no rules. Each setter only records
        /// a change when the value differs.
        /// </summary>
        public decimal LY_SQ_CZBK
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_sq_czbk;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_sq_czbk != value)
                {
                    _ly_sq_czbk = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_SQ_YSWZJ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_sq_yswzj;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_sq_yswzj != value)
                {
                    _ly_sq_yswzj = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_SQ_QTZJ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_sq_qtzj;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_sq_qtzj != value)
                {
                    _ly_sq_qtzj = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_SQ_CZBK_DNYS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_sq_czbk_dnys;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_sq_czbk_dnys != value)
                {
                    _ly_sq_czbk_dnys = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_SQ_QTZJ_ZXJY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_sq_qtzj_zxjy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_sq_qtzj_zxjy != value)
                {
                    _ly_sq_qtzj_zxjy = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_SQ_QTZJ_JJY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_sq_qtzj_jjy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_sq_qtzj_jjy != value)
                {
                    _ly_sq_qtzj_jjy = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_PF_CZBK
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_pf_czbk;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_pf_czbk != value)
                {
                    _ly_pf_czbk = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_PF_YSWZJ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_pf_yswzj;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_pf_yswzj != value)
                {
                    _ly_pf_yswzj = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_PF_QTZJ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_pf_qtzj;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_pf_qtzj != value)
                {
                    _ly_pf_qtzj = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_PF_CZBK_DNYS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_pf_czbk_dnys;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_pf_czbk_dnys != value)
                {
                    _ly_pf_czbk_dnys = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_PF_QTZJ_ZXJY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_pf_qtzj_zxjy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_pf_qtzj_zxjy != value)
                {
                    _ly_pf_qtzj_zxjy = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LY_PF_QTZJ_JJY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ly_pf_qtzj_jjy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ly_pf_qtzj_jjy != value)
                {
                    _ly_pf_qtzj_jjy = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// The _ALL totals are stored values, not sums of the matching child lists. For example,
        /// editing a row in RYFs does not change RYF_ALL unless its setter is called.
        /// </summary>
        public decimal RYF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ryf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ryf_all != value)
                {
                    _ryf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal BGF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _bgf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_bgf_all != value)
                {
                    _bgf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal YSF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ysf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ysf_all != value)
                {
                    _ysf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SDF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sdf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sdf_all != value)
                {
                    _sdf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal YDF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _ydf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_ydf_all != value)
                {
                    _ydf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal JTF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _jtf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_jtf_all != value)
                {
                    _jtf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal CHLF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _chlf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_chlf_all != value)
                {
                    _chlf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal HYF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _hyf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_hyf_all != value)
                {
                    _hyf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal PXF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _pxf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_pxf_all != value)
                {
                    _pxf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal CLF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _clf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_clf_all != value)
                {
                    _clf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal LWF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _lwf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_lwf_all != value)
                {
                    _lwf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal WTYWF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _wtywf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_wtywf_all != value)
                {
                    _wtywf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SBGZF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sbgzf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sbgzf_all != value)
                {
                    _sbgzf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal WXF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _wxf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_wxf_all != value)
                {
                    _wxf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal QTF_ALL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _qtf_all;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_qtf_all != value)
                {
                    _qtf_all = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// ClearUnusedData empties this list on save unless the type is JIALEI_JICHU, one of its
        /// aliases, or JIALEI_QITA.
        /// </summary>
        public Budget_GZSDs GZSDs
        {
            get { return _gzsds; }
        }

        public Budget_RYFs RYFs
        {
            get { return _ryfs; }
        }

        public Budget_BGFs BGFs
        {
            get { return _bgfs; }
        }

        public Budget_YSFs YSFs
        {
            get { return _ysfs; }
        }

        public Budget_SDFs SDFs
        {
            get { return _sdfs; }
        }

        public Budget_YDFs YDFs
        {
            get { return _ydfs; }
        }

        public Budget_JTFs JTFs
        {
            get { return _jtfs; }
        }

        public Budget_CHLFs CHLFs
        {
            get { return _chlfs; }
        }

        public Budget_HYFs HYFs
        {
            get { return _hyfs; }
        }

        public Budget_PXFs PXFs
        {
            get { return _pxfs; }
        }

        public Budget_CLFs CLFs
        {
            get { return _clfs; }
        }

        public Budget_LWFs LWFs
        {
            get { return _lwfs; }
        }

        public Budget_WTYWFs WTYWFs
        {
            get { return _wtywfs; }
        }

        public Budget_SBGZFs SBGZFs
        {
            get { return _sbgzfs; }
        }

        public Budget_QTFs QTFs
        {
            get { return _qtfs; }
        }

        public Budget_WXFs WXFs
        {
            get { return _wxfs; }
        }

        public Budget_ZFCGs ZFCGs
        {
            get { return _zfcgs; }
        }

        public int TheYear
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _theyear;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_theyear != value)
                {
                    _theyear = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Adds every child list's validity to this object's own broken rules. One invalid row in
        /// any list makes the whole budget invalid, and CSLA's Save refuses to save an invalid
        /// object.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return base.IsValid && _gzsds.IsValid && _ryfs.IsValid && _bgfs.IsValid && _ysfs.IsValid && _sdfs.IsValid && _ydfs.IsValid && _jtfs.IsValid && _chlfs.IsValid && _hyfs.IsValid && _pxfs.IsValid && _clfs.IsValid && _lwfs.IsValid && _wtywfs.IsValid && _sbgzfs.IsValid && _qtfs.IsValid && _wxfs.IsValid && _zfcgs.IsValid && _land_newworkways.IsValid && _cgfs.IsValid && _fygjhzs.IsValid;
            }
        }

        /// <summary>
        /// Any child-list change makes the budget dirty, so Save reaches DataPortal_Update even
        /// when no field of this object changed. DataPortal_Update then checks base.IsDirty to
        /// decide whether the main row itself is rewritten.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return base.IsDirty || _gzsds.IsDirty || _ryfs.IsDirty || _bgfs.IsDirty || _ysfs.IsDirty || _sdfs.IsDirty || _ydfs.IsDirty || _jtfs.IsDirty || _chlfs.IsDirty || _hyfs.IsDirty || _pxfs.IsDirty || _clfs.IsDirty || _lwfs.IsDirty || _wtywfs.IsDirty || _sbgzfs.IsDirty || _qtfs.IsDirty || _wxfs.IsDirty || _zfcgs.IsDirty || _land_newworkways.IsDirty || _cgfs.IsDirty || _fygjhzs.IsDirty;
            }
        }

        /// <summary>
        /// CSLA uses this value as the object's identity, for example in its equality handling.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }

        #endregion

        #region 验证规则

        /// <summary>
        /// Registers rules by property name. CSLA reruns a property's rules when PropertyHasChanged
        /// fires for it, and all of them on the CheckRules calls in TheType, TheStage,
        /// DataPortal_Create and CheckRules(). The custom rules read fields directly, so they see
        /// the stored values, not the reshaped getter results.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("ProjectName", "项目名称 不能为空!"));
            // Caps ProjectName at 300 characters. Like StringRequired, this rule reruns each time
            // the ProjectName setter records a change.
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("ProjectName", 300));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("UnitLongName", "项目承担单位全称 不能为空!"));
            // The custom rules are generic over ProjectBudget so they can read the private fields
            // of the target they receive. Each rule is keyed to the property whose change should
            // rerun it.
            ValidationRules.AddRule<ProjectBudget>(HaveGeoInfoDate<ProjectBudget>, "GeoInfo");
            ValidationRules.AddRule<ProjectBudget>(GDJZ_Dgree_Valid<ProjectBudget>, "GDJZ_Dgree");
            ValidationRules.AddRule<ProjectBudget>(BKYJF_Valid<ProjectBudget>, "BKYJF");
            ValidationRules.AddRule<ProjectBudget>(HaveArearDegreeDate<ProjectBudget>, "ArearDgrees");
            ValidationRules.AddRule<ProjectBudget>(HaveLandformDegreeDate<ProjectBudget>, "LandformDgrees");
        }

        private static bool HaveGeoInfoDate<T>(T target, RuleArgs e) where T : ProjectBudget
        {
            if (target._thetype == BudgetType.JIALEI_QITA || target._thetype == BudgetType.JIALEI_JICHU)
            {
                if (target._geoinfo == null || target._geoinfo.Count < 4)
                {
                    e.Description = "甲类项目预算必须确定项目的坐标(至少四点)！";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Caps by type: above 5.0 fails for JIALEI_JICHU and above 8.0 fails for JIALEI_QITA.
        /// Exact caps pass, and other types are unrestricted. TheType's setter already clamps on a
        /// type change, so this rule mainly catches values entered later through GDJZ_Dgree.
        /// </summary>
        private static bool GDJZ_Dgree_Valid<T>(T target, RuleArgs e) where T : ProjectBudget
        {
            if (target._thetype == BudgetType.JIALEI_JICHU && target._GDJZ_dgree > 5.0m)
            {
                e.Description = "基础地质调查类甲类项目工地建筑预算标准不能大于5%！";
                return false;
            }
            if (target._thetype == BudgetType.JIALEI_QITA && target._GDJZ_dgree > 8.0m)
            {
                e.Description = "其他调查评价类甲类项目工地建筑预算标准不能大于8%！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// For the JIALEI types BKYJF must not exceed 10.0: 10 passes and 10.01 fails. Other types
        /// accept any value.
        /// </summary>
        private static bool BKYJF_Valid<T>(T target, RuleArgs e) where T : ProjectBudget
        {
            if (target._thetype == BudgetType.JIALEI_JICHU || target._thetype == BudgetType.JIALEI_QITA)
            {
                if (target._BKYJF > 10.0m)
                {
                    e.Description = "不可预见费预算标准不能大于10%！";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For the JIALEI types at least one region degree is needed. An empty list fails and a
        /// single value passes.
        /// </summary>
        private static bool HaveArearDegreeDate<T>(T target, RuleArgs e) where T : ProjectBudget
        {
            if (target._thetype == BudgetType.JIALEI_QITA || target._thetype == BudgetType.JIALEI_JICHU)
            {
                if (target._areardgrees == null || target._areardgrees.Count == 0)
                {
                    e.Description = "甲类项目预算必须确定地区调整系数！";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the field after the setter's zero removal. An input of only [0] leaves the list
        /// empty and fails for the JIALEI types.
        /// </summary>
        private static bool HaveLandformDegreeDate<T>(T target, RuleArgs e) where T : ProjectBudget
        {
            if (target._thetype == BudgetType.JIALEI_QITA || target._thetype == BudgetType.JIALEI_JICHU)
            {
                if (target._landformdgrees == null || target._landformdgrees.Count == 0)
                {
                    e.Description = "甲类项目预算必须确定地形等级！";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reruns every rule. Callers need this after editing GeoInfo, ArearDgrees or
        /// LandformDgrees in place, because no setter sees those edits.
        /// </summary>
        public void CheckRules()
        {
            ValidationRules.CheckRules();
        }

        #endregion

        #region 权限

        /// <summary>
        /// No per-property roles are registered. The CanReadProperty and CanWriteProperty calls in
        /// the accessors have no role lists from this class to test, and access is decided at
        /// object level by the static Can...Object methods.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
        }

        /// <summary>
        /// Members of AddProjUser or of Administrator may add. The two checks are independent, so
        /// either role is enough. ApplicationContext.User is CSLA's current principal.
        /// </summary>
        public static bool CanAddObject()
        {
            bool result = false;
            if (ApplicationContext.User.IsInRole("AddProjUser"))
            {
                result = true;
            }
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Always grants reads, so the permission check in GetProjectBudget never throws.
        /// </summary>
        public static bool CanGetObject()
        {
            return true;
        }

        /// <summary>
        /// Members of DeleteProjUser or of Administrator may delete.
        /// </summary>
        public static bool CanDeleteObject()
        {
            bool result = false;
            if (ApplicationContext.User.IsInRole("DeleteProjUser"))
            {
                result = true;
            }
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Members of EditUser or of Administrator may edit. Save and SaveLocal require this right
        /// for every save, including new and deleted objects.
        /// </summary>
        public static bool CanEditObject()
        {
            bool result = false;
            if (ApplicationContext.User.IsInRole("EditUser"))
            {
                result = true;
            }
            if (ApplicationContext.User.IsInRole("Administrator"))
            {
                result = true;
            }
            return result;
        }

        #endregion

        #region 工厂方法

        /// <summary>
        /// Checks add rights first. DataPortal.Create then runs the private constructor and
        /// DataPortal_Create, which stays on the client because of RunLocal.
        /// </summary>
        public static ProjectBudget NewProjectBudget()
        {
            if (!CanAddObject())
            {
                throw new SecurityException("用户没有权限添加项目预算！");
            }
            return DataPortal.Create<ProjectBudget>();
        }

        /// <summary>
        /// Creates a budget like the parameterless overload, then replaces the generated Id with
        /// the caller's. It does not call CanAddObject itself. The add right is still required when
        /// the new object goes through Save or SaveLocal.
        /// </summary>
        public static ProjectBudget NewProjectBudget(Guid id)
        {
            ProjectBudget budget = DataPortal.Create<ProjectBudget>();
            budget._id = id;
            return budget;
        }

        /// <summary>
        /// DataPortal.Fetch passes the Criteria to DataPortal_Fetch, which throws ArgumentException
        /// when no row exists for the id.
        /// </summary>
        public static ProjectBudget GetProjectBudget(Guid id)
        {
            if (!CanGetObject())
            {
                throw new SecurityException("用户没有权限查看项目预算！");
            }
            return DataPortal.Fetch<ProjectBudget>(new Criteria(id));
        }

        /// <summary>
        /// Deletes by id through DataPortal_Delete without loading the budget first.
        /// </summary>
        public static void DeleteProjectBudget(Guid id)
        {
            if (!CanDeleteObject())
            {
                throw new SecurityException("用户没有权限删除项目预算！");
            }
            DataPortal.Delete(new Criteria(id));
        }

        /// <summary>
        /// Every child list starts empty and non-null, and each list's ListChanged is wired to this
        /// object's handler so row edits surface as a change of the parent. DataPortal creates the
        /// object through this private constructor.
        /// </summary>
        private ProjectBudget()
        {
            _gzsds = Budget_GZSDs.NewBudget_GZSDs();
            _gzsds.ListChanged += new ListChangedEventHandler(ListChanged);
            _ryfs = Budget_RYFs.NewBudget_RYFs();
            _ryfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _bgfs = Budget_BGFs.NewBudget_BGFs();
            _bgfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _ysfs = Budget_YSFs.NewBudget_YSFs();
            _ysfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _sdfs = Budget_SDFs.NewBudget_SDFs();
            _sdfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _ydfs = Budget_YDFs.NewBudget_YDFs();
            _ydfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _jtfs = Budget_JTFs.NewBudget_JTFs();
            _jtfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _chlfs = Budget_CHLFs.NewBudget_CHLFs();
            _chlfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _hyfs = Budget_HYFs.NewBudget_HYFs();
            _hyfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _pxfs = Budget_PXFs.NewBudget_PXFs();
            _pxfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _clfs = Budget_CLFs.NewBudget_CLFs();
            _clfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _lwfs = Budget_LWFs.NewBudget_LWFs();
            _lwfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _wtywfs = Budget_WTYWFs.NewBudget_WTYWFs();
            _wtywfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _sbgzfs = Budget_SBGZFs.NewBudget_SBGZFs();
            _sbgzfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _qtfs = Budget_QTFs.NewBudget_QTFs();
            _qtfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _cgfs = Budget_CGFs.NewBudget_CGFs();
            _cgfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _fygjhzs = Budget_FYGJHZs.NewOriginBudget_FYGJHZs();
            _fygjhzs.ListChanged += new ListChangedEventHandler(ListChanged);
            _wxfs = Budget_WXFs.NewBudget_WXFs();
            _wxfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _zfcgs = Budget_ZFCGs.NewBudget_ZFCGs();
            _zfcgs.ListChanged += new ListChangedEventHandler(ListChanged);
            _land_newworkways = Budget_Land_NewWorkWays.NewBudget_Land_NewWorkWays();
            _land_newworkways.ListChanged += new ListChangedEventHandler(ListChanged);
        }

        /// <summary>
        /// Raises PropertyChanged with a null name, which INotifyPropertyChanged listeners treat as
        /// all properties changed, so bound views refresh whenever a child row changes. It does not
        /// mark the object dirty; IsDirty covers that by asking the lists.
        /// </summary>
        private void ListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged((string)null);
        }

        public override ProjectBudget Save()
        {
            // Rights are checked in order: delete rights for a deleted object, add rights for a
            // new one, then edit rights for every save. A user holding only AddProjUser therefore
            // cannot save a new budget.
            if (IsDeleted && !CanDeleteObject())
            {
                throw new SecurityException("用户没有权限删除项目预算！");
            }
            if (IsNew && !CanAddObject())
            {
                throw new SecurityException("用户没有权限添加项目预算！");
            }
            if (!CanEditObject())
            {
                throw new SecurityException("用户没有权限更新项目预算！");
            }
            // Runs before base.Save, so the trimmed lists are the ones CSLA validates and sends to
            // the DataPortal_ methods.
            ClearUnusedData();
            return base.Save();
        }

        /// <summary>
        /// Applies the same right checks and data trimming as Save but persists nothing. It either
        /// returns true or throws.
        /// </summary>
        public bool SaveLocal()
        {
            if (IsDeleted && !CanDeleteObject())
            {
                throw new SecurityException("用户没有权限删除项目预算！");
            }
            if (IsNew && !CanAddObject())
            {
                throw new SecurityException("用户没有权限添加项目预算！");
            }
            if (!CanEditObject())
            {
                throw new SecurityException("用户没有权限更新项目预算！");
            }
            ClearUnusedData();
            return true;
        }

        private void ClearUnusedData()
        {
            // For every type except LAND, land-only data is dropped: the level conditions are
            // cleared and every Land_NewWorkWays row is removed.
            if (_thetype != BudgetType.LAND)
            {
                _land_levelconditions.Clear();
                if (_land_newworkways != null && _land_newworkways.Count > 0)
                {
                    // Removes from the last index down so the remaining indexes stay valid as the
                    // list shrinks. Removing upward from 0 would skip every second row.
                    for (int i = _land_newworkways.Count - 1; i >= 0; i--)
                    {
                        _land_newworkways.Remove(_land_newworkways[i]);
                    }
                }
            }
            // GZSDs rows are kept only for JIALEI_JICHU, its aliases, and JIALEI_QITA. For YILEI,
            // LAND and OTHER they are removed the same way.
            if (_thetype != BudgetType.JIALEI_JICHU && _thetype != BudgetType.JIALEI_QITA && _gzsds != null && _gzsds.Count > 0)
            {
                for (int i = _gzsds.Count - 1; i >= 0; i--)
                {
                    _gzsds.Remove(_gzsds[i]);
                }
            }
        }

        #endregion

        #region 数据访问

        /// <summary>
        /// RunLocal keeps creation on the client with no server round trip, since nothing here
        /// touches the database.
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
            _id = Guid.NewGuid();
            // Rules are checked at once so a new object shows its broken rules straight away.
            // Under the default JIALEI_JICHU type these include empty ProjectName and
            // UnitLongName, missing coordinates, and missing region and landform degrees.
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Splits on '|' and parses each piece with decimal.Parse in the current culture, so
        /// "1.1|1.25" gives [1.1, 1.25]. An empty piece, as in "1.1||2", throws FormatException and
        /// fails the whole fetch. Callers pass only non-empty text.
        /// </summary>
        private static List<decimal> ParseDecimals(string text)
        {
            List<decimal> values = new List<decimal>();
            foreach (string item in text.Split('|'))
            {
                values.Add(decimal.Parse(item));
            }
            return values;
        }

        /// <summary>
        /// Reads one stored-procedure call that returns several result sets. The first set holds
        /// the main row and each later one feeds one child list. The NextResult calls must stay in
        /// the exact order the procedure returns its sets: GZSDs, RYFs, BGFs, YSFs, SDFs, YDFs,
        /// JTFs, CHLFs, HYFs, PXFs, CLFs, LWFs, WTYWFs, SBGZFs, QTFs, CGFs, WXFs, ZFCGs,
        /// Land_NewWorkWays. A mismatch hands a set to the wrong list.
        /// </summary>
        private void DataPortal_Fetch(Criteria criteria)
        {
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "prApp_projectbudget_Select";
                    cm.Parameters.AddWithValue("@id", criteria.Id);
                    // CSLA's SafeDataReader returns empty or default values for database nulls, so
                    // text columns arrive as "" instead of null.
                    using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                    {
                        // A missing row ends the fetch with ArgumentException, and
                        // GetProjectBudget passes that on to its caller.
                        if (!dr.Read())
                        {
                            throw new ArgumentException("项目预算不存在！");
                        }
                        _id = dr.GetGuid("Id");
                        _theyear = dr.GetInt32("TheYear");
                        _projectname = dr.GetString("Name");
                        _projectcode = dr.GetString("Code");
                        _unitlongname = dr.GetString("UnitLongName");
                        _thetype = (BudgetType)dr.GetInt32("TheType");

                        // An empty GeoInfo column leaves the constructor's empty list in place.
                        // Otherwise the text is split on '|' into one string per point.
                        string geoInfo = dr.GetString("GeoInfo");
                        if (geoInfo != null && geoInfo != "")
                        {
                            _geoinfo = new List<string>(geoInfo.Split('|'));
                        }

                        string arearDgrees = dr.GetString("ArearDgrees");
                        if (arearDgrees != null && arearDgrees != "")
                        {
                            _areardgrees = ParseDecimals(arearDgrees);
                        }

                        string landformDgrees = dr.GetString("LandformDgrees");
                        if (landformDgrees != null && landformDgrees != "")
                        {
                            _landformdgrees = ParseDecimals(landformDgrees);
                        }

                        _compileperson = dr.GetString("CompilePerson");
                        _checkperson = dr.GetString("CheckPerson");
                        _description = dr.GetString("Description");
                        _ly_sq_czbk = dr.GetDecimal("LY_SB_CZBK");
                        _ly_sq_yswzj = dr.GetDecimal("LY_SB_YSWZJ");
                        _ly_sq_qtzj = dr.GetDecimal("LY_SB_QTZJ");
                        _ly_sq_czbk_dnys = dr.GetDecimal("LY_SB_CZBK_DNYS");
                        _ly_sq_qtzj_zxjy = dr.GetDecimal("LY_SB_QTZJ_ZXJY");
                        _ly_sq_qtzj_jjy = dr.GetDecimal("LY_SB_QTZJ_JJY");
                        _ly_pf_czbk = dr.GetDecimal("LY_PF_CZBK");
                        _ly_pf_yswzj = dr.GetDecimal("LY_PF_YSWZJ");
                        _ly_pf_qtzj = dr.GetDecimal("LY_PF_QTZJ");
                        _ly_pf_czbk_dnys = dr.GetDecimal("LY_PF_CZBK_DNYS");
                        _ly_pf_qtzj_zxjy = dr.GetDecimal("LY_PF_QTZJ_ZXJY");
                        _ly_pf_qtzj_jjy = dr.GetDecimal("LY_PF_QTZJ_JJY");
                        _ryf_all = dr.GetDecimal("RYF_ALL");
                        _bgf_all = dr.GetDecimal("BGF_ALL");
                        _ysf_all = dr.GetDecimal("YSF_ALL");
                        _sdf_all = dr.GetDecimal("SDF_ALL");
                        _ydf_all = dr.GetDecimal("YDF_ALL");
                        _jtf_all = dr.GetDecimal("JTF_ALL");
                        _chlf_all = dr.GetDecimal("CHLF_ALL");
                        _hyf_all = dr.GetDecimal("HYF_ALL");
                        _pxf_all = dr.GetDecimal("PXF_ALL");
                        _clf_all = dr.GetDecimal("CLF_ALL");
                        _lwf_all = dr.GetDecimal("LWF_ALL");
                        _wtywf_all = dr.GetDecimal("WTYWF_ALL");
                        _sbgzf_all = dr.GetDecimal("SBGZF_ALL");
                        _wxf_all = dr.GetDecimal("WXF_ALL");
                        _qtf_all = dr.GetDecimal("QTF_ALL");
                        _cgf_all = dr.GetDecimal("CGF_ALL");
                        _remark = dr.GetString("Remark");
                        _land_projecttypecode = dr.GetString("Land_ProjecttypeCode");
                        _land_budgetlevel = dr.GetString("Land_BudgetLevel");

                        // Parses "key@value" pairs separated by '|', so "1@2|3@4" gives {1: 2, 3:
                        // 4}. A repeated key makes Dictionary.Add throw. A pair without '@', or
                        // with non-integer parts, throws too and fails the fetch.
                        string levelConditions = dr.GetString("Land_LevelConditions");
                        if (levelConditions != null && levelConditions != "")
                        {
                            _land_levelconditions = new Dictionary<int, int>();
                            foreach (string item in levelConditions.Split('|'))
                            {
                                string[] pair = item.Split('@');
                                _land_levelconditions.Add(int.Parse(pair[0]), int.Parse(pair[1]));
                            }
                        }

                        _land_gzl_all = dr.GetDecimal("Land_Gzl_All");
                        _land_gzl_thisyear = dr.GetDecimal("Land_Gzl_ThisYear");
                        _GDJZ_dgree = dr.GetDecimal("GDJZ_Dgree");
                        _thisyearbudget = dr.GetDecimal("ThisyearBudget");
                        _allyearbudget = dr.GetDecimal("AllyearBudget");
                        _version = dr.GetString("Version");
                        // Copies the 8-byte LastChanged value into the existing buffer.
                        // DataPortal_Update later sends it back as @lastChanged.
                        dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);

                        // Moves the shared reader to the next result set before each child factory
                        // reads from it.
                        dr.NextResult();
                        // The handler is detached from the constructor's empty list before that
                        // list is replaced, then attached to the loaded one, so the discarded list
                        // keeps no reference back here. Removing with a new delegate works because
                        // delegates with the same target and method compare equal.
                        _gzsds.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _gzsds = Budget_GZSDs.GetBudget_GZSDs(dr);
                        _gzsds.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _ryfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _ryfs = Budget_RYFs.GetBudget_RYFs(dr);
                        _ryfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _bgfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _bgfs = Budget_BGFs.GetBudget_BGFs(dr);
                        _bgfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _ysfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _ysfs = Budget_YSFs.GetBudget_YSFs(dr);
                        _ysfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _sdfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _sdfs = Budget_SDFs.GetBudget_SDFs(dr);
                        _sdfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _ydfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _ydfs = Budget_YDFs.GetBudget_YDFs(dr);
                        _ydfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _jtfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _jtfs = Budget_JTFs.GetBudget_JTFs(dr);
                        _jtfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _chlfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _chlfs = Budget_CHLFs.GetBudget_CHLFs(dr);
                        _chlfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _hyfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _hyfs = Budget_HYFs.GetBudget_HYFs(dr);
                        _hyfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _pxfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _pxfs = Budget_PXFs.GetBudget_PXFs(dr);
                        _pxfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _clfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _clfs = Budget_CLFs.GetBudget_CLFs(dr);
                        _clfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _lwfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _lwfs = Budget_LWFs.GetBudget_LWFs(dr);
                        _lwfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _wtywfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _wtywfs = Budget_WTYWFs.GetBudget_WTYWFs(dr);
                        _wtywfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _sbgzfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _sbgzfs = Budget_SBGZFs.GetBudget_SBGZFs(dr);
                        _sbgzfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _qtfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _qtfs = Budget_QTFs.GetBudget_QTFs(dr);
                        _qtfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _cgfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _cgfs = Budget_CGFs.GetBudget_CGFs(dr);
                        _cgfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _wxfs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _wxfs = Budget_WXFs.GetBudget_WXFs(dr);
                        _wxfs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _zfcgs.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _zfcgs = Budget_ZFCGs.GetBudget_ZFCGs(dr);
                        _zfcgs.ListChanged += new ListChangedEventHandler(ListChanged);

                        dr.NextResult();
                        _land_newworkways.ListChanged -= new ListChangedEventHandler(ListChanged);
                        _land_newworkways = Budget_Land_NewWorkWays.GetBudget_Land_NewWorkWays(dr);
                        _land_newworkways.ListChanged += new ListChangedEventHandler(ListChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Passes this budget to each child list's Update in a fixed order. Both insert and update
        /// call it after the main row has been handled.
        /// </summary>
        private void UpdateChildren()
        {
            _gzsds.Update(this);
            _ryfs.Update(this);
            _bgfs.Update(this);
            _ysfs.Update(this);
            _sdfs.Update(this);
            _ydfs.Update(this);
            _jtfs.Update(this);
            _chlfs.Update(this);
            _hyfs.Update(this);
            _pxfs.Update(this);
            _clfs.Update(this);
            _lwfs.Update(this);
            _wtywfs.Update(this);
            _sbgzfs.Update(this);
            _qtfs.Update(this);
            _cgfs.Update(this);
            _wxfs.Update(this);
            _zfcgs.Update(this);
            _land_newworkways.Update(this);
        }

        /// <summary>
        /// CSLA runs the method inside a TransactionScope, so the main-row insert and the child
        /// updates commit together or roll back together.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_projectbudget_Insert";
                    // Passing true adds the insert-only @Creater parameter.
                    DoInsertUpdate(cm, true);
                }
            }
            // The children are written after the main row, each receiving this budget as its
            // parent.
            UpdateChildren();
        }

        private void DoInsertUpdate(SqlCommand cm, bool isinsert)
        {
            cm.CommandType = CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@Id", _id);
            cm.Parameters.AddWithValue("@TheYear", _theyear);
            cm.Parameters.AddWithValue("@Name", _projectname);
            cm.Parameters.AddWithValue("@Code", _projectcode);
            cm.Parameters.AddWithValue("@UnitLongName", _unitlongname);
            cm.Parameters.AddWithValue("@TheType", (int)_thetype);

            // Appends each point with a trailing '|' and then cuts the last one off, so ["a", "b"]
            // becomes "a|b|" and then "a|b". An empty list sends "". The format mirrors the '|'
            // split in DataPortal_Fetch.
            string text = "";
            if (_geoinfo != null && _geoinfo.Count > 0)
            {
                foreach (string point in _geoinfo)
                {
                    text = text + point + "|";
                }
                text = text.Substring(0, text.Length - 1);
            }
            cm.Parameters.AddWithValue("@GeoInfo", text);

            text = "";
            if (_areardgrees != null && _areardgrees.Count > 0)
            {
                foreach (decimal degree in _areardgrees)
                {
                    // Decimal.ToString uses the current culture, matching decimal.Parse in
                    // ParseDecimals. A value round-trips as long as both sides run under the same
                    // culture.
                    text = text + degree.ToString() + "|";
                }
                text = text.Substring(0, text.Length - 1);
            }
            cm.Parameters.AddWithValue("@ArearDgrees", text);

            text = "";
            if (_landformdgrees != null && _landformdgrees.Count > 0)
            {
                foreach (decimal degree in _landformdgrees)
                {
                    text = text + degree.ToString() + "|";
                }
                text = text.Substring(0, text.Length - 1);
            }
            cm.Parameters.AddWithValue("@LandformDgrees", text);

            cm.Parameters.AddWithValue("@CompilePerson", _compileperson);
            cm.Parameters.AddWithValue("@CheckPerson", _checkperson);
            cm.Parameters.AddWithValue("@description", _description);
            cm.Parameters.AddWithValue("@LY_SB_CZBK", _ly_sq_czbk);
            cm.Parameters.AddWithValue("@LY_SB_YSWZJ", _ly_sq_yswzj);
            cm.Parameters.AddWithValue("@LY_SB_QTZJ", _ly_sq_qtzj);
            cm.Parameters.AddWithValue("@LY_SB_CZBK_DNYS", _ly_sq_czbk_dnys);
            cm.Parameters.AddWithValue("@LY_SB_QTZJ_ZXJY", _ly_sq_qtzj_zxjy);
            cm.Parameters.AddWithValue("@LY_SB_QTZJ_JJY", _ly_sq_qtzj_jjy);
            cm.Parameters.AddWithValue("@LY_PF_CZBK", _ly_pf_czbk);
            cm.Parameters.AddWithValue("@LY_PF_YSWZJ", _ly_pf_yswzj);
            cm.Parameters.AddWithValue("@LY_PF_QTZJ", _ly_pf_qtzj);
            cm.Parameters.AddWithValue("@LY_PF_CZBK_DNYS", _ly_pf_czbk_dnys);
            cm.Parameters.AddWithValue("@LY_PF_QTZJ_ZXJY", _ly_pf_qtzj_zxjy);
            cm.Parameters.AddWithValue("@LY_PF_QTZJ_JJY", _ly_pf_qtzj_jjy);
            cm.Parameters.AddWithValue("@RYF_ALL", _ryf_all);
            cm.Parameters.AddWithValue("@BGF_ALL", _bgf_all);
            cm.Parameters.AddWithValue("@YSF_ALL", _ysf_all);
            cm.Parameters.AddWithValue("@SDF_ALL", _sdf_all);
            cm.Parameters.AddWithValue("@YDF_ALL", _ydf_all);
            cm.Parameters.AddWithValue("@JTF_ALL", _jtf_all);
            cm.Parameters.AddWithValue("@CHLF_ALL", _chlf_all);
            cm.Parameters.AddWithValue("@HYF_ALL", _hyf_all);
            cm.Parameters.AddWithValue("@PXF_ALL", _pxf_all);
            cm.Parameters.AddWithValue("@CLF_ALL", _clf_all);
            cm.Parameters.AddWithValue("@LWF_ALL", _lwf_all);
            cm.Parameters.AddWithValue("@WTYWF_ALL", _wtywf_all);
            cm.Parameters.AddWithValue("@SBGZF_ALL", _sbgzf_all);
            cm.Parameters.AddWithValue("@WXF_ALL", _wxf_all);
            cm.Parameters.AddWithValue("@QTF_ALL", _qtf_all);
            cm.Parameters.AddWithValue("@CGF_ALL", _cgf_all);
            cm.Parameters.AddWithValue("@Remark", _remark);
            cm.Parameters.AddWithValue("@Land_ProjecttypeCode", _land_projecttypecode);
            cm.Parameters.AddWithValue("@Land_BudgetLevel", _land_budgetlevel);

            text = "";
            if (_land_levelconditions != null && _land_levelconditions.Count > 0)
            {
                foreach (KeyValuePair<int, int> condition in _land_levelconditions)
                {
                    // Writes each entry as key@value, the form DataPortal_Fetch parses back.
                    // Dictionary enumeration order decides the order of the pairs in the text.
                    text = text + condition.Key.ToString() + "@" + condition.Value.ToString() + "|";
                }
                text = text.Substring(0, text.Length - 1);
            }
            cm.Parameters.AddWithValue("@Land_LevelConditions", text);
            cm.Parameters.AddWithValue("@Land_Gzl_All", _land_gzl_all);
            cm.Parameters.AddWithValue("@Land_Gzl_ThisYear", _land_gzl_thisyear);
            cm.Parameters.AddWithValue("@GDJZ_Dgree", _GDJZ_dgree);
            cm.Parameters.AddWithValue("@ThisyearBudget", _thisyearbudget);
            cm.Parameters.AddWithValue("@AllyearBudget", _allyearbudget);
            cm.Parameters.AddWithValue("@Version", _version);

            string location = "";
            // Location is computed only for the JIALEI types with at least four points, the same
            // threshold as HaveGeoInfoDate. Other budgets send an empty string.
            if (_thetype == BudgetType.JIALEI_JICHU || _thetype == BudgetType.JIALEI_QITA)
            {
                if (_geoinfo != null && _geoinfo.Count > 3)
                {
                    location = GeoTransf.GetLocation(_geoinfo);
                }
            }
            cm.Parameters.AddWithValue("@Location", location);

            // The creator is sent on insert only. When the current principal has no identity, the
            // name "UnknownUser" is used.
            if (isinsert)
            {
                string creater = "UnknownUser";
                if (ApplicationContext.User.Identity != null)
                {
                    creater = ApplicationContext.User.Identity.Name;
                }
                cm.Parameters.AddWithValue("@Creater", creater);
            }

            // The procedures return the new rowversion through this output parameter. It replaces
            // _timestamp, so the next update sends the current value.
            SqlParameter newLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            newLastChanged.Direction = ParameterDirection.Output;
            cm.Parameters.Add(newLastChanged);
            cm.ExecuteNonQuery();
            _timestamp = (byte[])cm.Parameters["@newLastChanged"].Value;
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            // base.IsDirty covers this object's own fields only. When only child rows changed, the
            // main row is not rewritten and _timestamp keeps its value, while UpdateChildren runs
            // either way.
            if (base.IsDirty)
            {
                using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
                {
                    cn.Open();
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandText = "prApp_projectbudget_Update";
                        // Sends the rowversion from the last fetch or save alongside the new
                        // values. It is added before DoInsertUpdate fills in the rest.
                        cm.Parameters.AddWithValue("@lastChanged", _timestamp);
                        DoInsertUpdate(cm, false);
                    }
                }
            }
            UpdateChildren();
        }

        /// <summary>
        /// CSLA calls this when a deleted object is saved. It reuses the criteria-based delete with
        /// this object's own Id.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            DataPortal_Delete(new Criteria(_id));
        }

        /// <summary>
        /// Deletes by id with one stored-procedure call. The child lists are not visited here.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(Criteria criteria)
        {
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "prApp_projectbudget_Delete";
                    cm.Parameters.AddWithValue("@id", criteria.Id);
                    cm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Re-attaches the ListChanged handlers after deserialization, such as when DataPortal
        /// moves the object between client and server. List event subscriptions are not carried
        /// across serialization. _fygjhzs is included here as it is in IsValid and IsDirty.
        /// </summary>
        protected override void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            _gzsds.ListChanged += new ListChangedEventHandler(ListChanged);
            _ryfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _bgfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _ysfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _sdfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _ydfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _jtfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _chlfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _hyfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _pxfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _clfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _lwfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _wtywfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _sbgzfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _qtfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _cgfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _wxfs.ListChanged += new ListChangedEventHandler(ListChanged);
            _zfcgs.ListChanged += new ListChangedEventHandler(ListChanged);
            _land_newworkways.ListChanged += new ListChangedEventHandler(ListChanged);
            _fygjhzs.ListChanged += new ListChangedEventHandler(ListChanged);
        }

        #endregion

        #region Exists

        /// <summary>
        /// Answers whether a budget with the id exists, without loading it, through a small
        /// DataPortal command.
        /// </summary>
        public static bool Exists(Guid id)
        {
            return ExistsCommand.Exists(id);
        }

        /// <summary>
        /// Serializable so DataPortal can carry the id to wherever the data access runs.
        /// </summary>
        [Serializable]
        private class Criteria
        {
            private Guid _id;

            public Guid Id
            {
                get { return _id; }
            }

            public Criteria(Guid id)
            {
                _id = id;
            }
        }

        /// <summary>
        /// A CSLA command object. DataPortal runs its DataPortal_Execute and returns the finished
        /// command with the answer in _exists.
        /// </summary>
        [Serializable]
        private class ExistsCommand : CommandBase
        {
            private Guid _id;
            private bool _exists;

            public bool ProjectBudgetExists
            {
                get { return _exists; }
            }

            public static bool Exists(Guid id)
            {
                // DataPortal.Execute returns the command after it ran, possibly as a deserialized
                // copy. The answer is read from the returned instance, not from the one passed in.
                ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(id));
                return result.ProjectBudgetExists;
            }

            private ExistsCommand(Guid id)
            {
                _id = id;
            }

            protected override void DataPortal_Execute()
            {
                using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
                {
                    cn.Open();
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "prApp_projectbudget_Exist";
                        cm.Parameters.AddWithValue("@id", _id);
                        // The procedure must return an int scalar, and any count above zero means
                        // found. A null result or another type fails the unboxing cast.
                        int count = (int)cm.ExecuteScalar();
                        _exists = count > 0;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Default value 0, Approve, is what a new budget starts with.
        /// </summary>
        public enum BudgetStage
        {
            Approve = 0,
            Design = 1,
        }

        /// <summary>
        /// Stored as its int value in the TheType column and cast back on fetch. The custom rules,
        /// ClearUnusedData and TheType's setter all branch on it.
        /// </summary>
        public enum BudgetType
        {
            JIALEI_JICHU = 0,
            JIALEI_QITA = 1,
            YILEI = 2,
            LAND = 3,
            OTHER = 4,
            //甲类基础地质调查的其他叫法
            JIALEI = JIALEI_JICHU,
            /// <summary>
            /// The aliases share value 0 with JIALEI_JICHU, so every check for JIALEI_JICHU in this
            /// class also matches them. Enum.ToString on value 0 may return any of these names.
            /// </summary>
            JDDZ = JIALEI_JICHU,
            JIALEI_JISHIZHUBAN = JIALEI_JICHU,
        }
    }
}
