/*
 * Business object for one person's staff-cost line in a project budget, plus the child list that
 * holds these lines. Budget_RYF keeps the person's details, time spent on the project and several
 * decimal cost amounts. Its properties go through CSLA read/write checks and mark the object dirty
 * only when a value actually changes. Its rules require name, work unit, duty, role, an age of at
 * least 1 and a work time above zero. Budget_RYFs adds people by id or as hand-built items with
 * generated ids and sequence numbers. It loads from a data reader, and on save it processes
 * removed items before inserting or updating the rest.
 */
namespace BudgetCompile.Library {
    using System;
    using System.Data.SqlClient;
    using System.Security;
    using System.ComponentModel;
    using Csla;
    using Csla.Data;
    using Csla.Validation;


    #region 人员构成（人员费）

    /// <summary>
    ///  项目所用人员信息,人员录入、录出都在此功能
    /// </summary>
    [Serializable()]
    public partial class Budget_RYF : BusinessBase<Budget_RYF> {
        #region  成员变量
        #region  外观信息

        public static string FYCode = "F05";
        public static string FYName = "人员费";

        #endregion
        /// <summary>
        /// Identity of the line within its list; Contains, GetItem, Remove, ContainsDeleted and
        /// GetIdValue all match on it.
        /// </summary>
        private int _personId;
        private string _name = string.Empty;
        private string _code = string.Empty;
        private int _age;
        private string _workunit = string.Empty;
        private string _duty = string.Empty;
        private decimal _personworktime;
        private string _workeffect = string.Empty;
        /// <summary>
        /// Held in memory only; Fetch and the save methods never read or write it.
        /// </summary>
        private string _interfaceclassify = string.Empty;
        private bool _isfanpin;
        private decimal _worktime;//项目总时间
        private decimal _ryfzcbz;
        private decimal _zcbz;
        private decimal _jbgz;
        private decimal _jtbt;
        private decimal _jj;
        private decimal _shbzjf;
        private string _remark = string.Empty;
        //排序
        private decimal _sequence;
        private string _classify = string.Empty;
        /// <summary>
        /// Not loaded or saved by the data-access code.
        /// </summary>
        private bool _isClassify = false;
        /// <summary>
        /// Eight-byte row version, replaced by each Insert or Update and passed back on Update.
        /// </summary>
        private byte[] _timestamp = new byte[8];

        #endregion
        #region 属性
        /// <summary>
        /// Sets the id without PropertyHasChanged, so the object is not marked dirty by this call.
        /// A negative id throws. InsertItem uses this to give new items generated ids.
        /// </summary>
        public void SetID(int id) {
            if (id < 0)
                throw new System.ArgumentOutOfRangeException("参数ID小于0");
            _personId = id;
        }

       public byte[] Timestamp {
            get {
                CanReadProperty(true);
                return _timestamp;
            }
            set {
                CanWriteProperty(true);
                // Null throws, so this setter never leaves _timestamp null.
                if (value == null) throw new ArgumentNullException("参数时间戳为空");
                // Compares array references, so a different array holding equal bytes still counts
                // as a change.
                if (_timestamp != value) {
                    _timestamp = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// No permission check and no PropertyHasChanged, so setting this flag never marks the
        /// object dirty.
        /// </summary>
        public bool IsClassify {
            get { return _isClassify; }
            set { _isClassify = value; }
        }
        //用于业务接口中的查找
        public string InterfaceClassify {
            get {
                CanReadProperty(true);
                return _interfaceclassify;
            }
            set {
                CanWriteProperty(true);
                // Both the incoming value and the field are turned from null into empty before
                // comparing, so Equals is never called on null.
                if (value == null) value = string.Empty;
                if (_interfaceclassify == null) _interfaceclassify = string.Empty;
                if (!_interfaceclassify.Equals(value)) {
                    _interfaceclassify = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Read-only; set only by Fetch, so it keeps its default false for items built from a
        /// Person or by hand.
        /// </summary>
        public bool IsFanPin {
            get {
                CanReadProperty(true);
                return _isfanpin;
            }
        }
        /// <summary>
        /// Marks PersonId for data-bound designers as an identity field that is not a primary key.
        /// </summary>
        [DataObjectField(false, true)]
        public int PersonId {
            get {
                CanReadProperty(true);
                return _personId;
            }
        }

        public string Name {
            get {
                CanReadProperty(true);
                return _name;
            }
            set {
                CanWriteProperty(true);
                // PropertyHasChanged (which marks the object dirty and re-checks the rules for the
                // property) runs only when the value differs, so assigning the same value changes
                // nothing.
                if (!_name.Equals(value)) {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }

        //用于验证人员是否存在

        public string Code {
            // Read-only; filled from the Person or the reader, never by a setter.
            get {
                CanReadProperty(true);
                return _code;
            }
        }


        public int Age {
            get {
                CanReadProperty(true);
                return _age;
            }
            set {
                CanWriteProperty(true);
                if (!_age.Equals(value)) {
                    _age = value;
                    PropertyHasChanged();
                }
            }
        }

        public string WorkUnit {
            get {
                CanReadProperty(true);
                return _workunit;
            }
            set {
                CanWriteProperty(true);
                if (!_workunit.Equals(value)) {
                    _workunit = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Duty {
            get {
                CanReadProperty(true);
                return _duty;
            }
            set {
                CanWriteProperty(true);
                if (!_duty.Equals(value)) {
                    _duty = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Overwritten with the value read back from the database after each Insert or Update.
        /// </summary>
        public decimal PersonWorkTime {
            get {
                CanReadProperty(true);
                return _personworktime;
            }
            set {
                CanWriteProperty(true);
                if (!_personworktime.Equals(value)) {
                    _personworktime = value;
                    PropertyHasChanged();
                }
            }
        }


        public string WorkEffect {
            get {
                CanReadProperty(true);
                return _workeffect;
            }
            set {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_workeffect.Equals(value)) {
                    _workeffect = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Feeds both Budget and AllBudget, and must be at least 0.0001 to pass validation.
        /// </summary>
        public decimal WorkTime {
            get {
                CanReadProperty(true);
                return _worktime;
            }
            set {
                CanWriteProperty(true);
                if (!_worktime.Equals(value)) {
                    _worktime = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal RYFZCBZ {
            get {
                CanReadProperty(true);
                return _ryfzcbz;
            }
            set {
                CanWriteProperty(true);
                if (!_ryfzcbz.Equals(value)) {
                    _ryfzcbz = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal ZCBZ {
            get {
                CanReadProperty(true);
                return _zcbz;
            }
            set {
                CanWriteProperty(true);
                if (!_zcbz.Equals(value)) {
                    _zcbz = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal JBGZ {
            get {
                CanReadProperty(true);
                return _jbgz;
            }
            set {
                CanWriteProperty(true);
                if (!_jbgz.Equals(value)) {
                    _jbgz = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal JTBT {
            get {
                CanReadProperty(true);
                return _jtbt;
            }
            set {
                CanWriteProperty(true);
                if (!_jtbt.Equals(value)) {
                    _jtbt = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal JJ {
            get {
                CanReadProperty(true);
                return _jj;
            }
            set {
                CanWriteProperty(true);
                if (!_jj.Equals(value)) {
                    _jj = value;
                    PropertyHasChanged();
                }
            }
        }

        public decimal SHBZJF {
            get {
                CanReadProperty(true);
                return _shbzjf;
            }
            set {
                CanWriteProperty(true);
                if (!_shbzjf.Equals(value)) {
                    _shbzjf = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// WorkTime × ZCBZ / 10000, formatted with "F2" and parsed back, so the result has two
        /// decimal places. For example, WorkTime 6 and ZCBZ 5000 give 30000 / 10000 = 3.00.
        /// </summary>
        public decimal Budget {
            get {
                // Uses the non-throwing permission check for both inputs and throws
                // SecurityException itself if either is denied.
                if (CanReadProperty("WorkTime") && CanReadProperty("ZCBZ"))
                    return decimal.Parse((_worktime * _zcbz / 10000).ToString("F2"));
                else
                    throw new SecurityException("读取budget属性被禁止!");
            }
        }

        /// <summary>
        /// Same formula with RYFZCBZ: WorkTime 6 and RYFZCBZ 8000 give 48000 / 10000 = 4.80.
        /// </summary>
        public decimal AllBudget {
            get {
                if (CanReadProperty("WorkTime") && CanReadProperty("RYFZCBZ"))
                    return decimal.Parse((_worktime * _ryfzcbz / 10000).ToString("F2"));
                else
                    throw new SecurityException("读取allbudget属性被禁止!");
            }
        }

        public string Remark {
            get {
                CanReadProperty(true);
                return _remark;
            }
            set {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_remark.Equals(value)) {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Ordering key; InsertItem places new items after the highest value.
        /// </summary>
        public decimal Sequnce {
            get {
                CanReadProperty(true);
                return _sequence;
            }
            set {
                CanWriteProperty(true);
                if (!_sequence.Equals(value)) {
                    _sequence = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Classify {
            get {
                CanReadProperty(true);
                return _classify;
            }
            set {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_classify.Equals(value)) {
                    _classify = value;
                    PropertyHasChanged();
                }
            }
        }


        #endregion
        #region 方法
        /// <summary>
        /// Public so the list can re-run all rules on an item before adding it.
        /// </summary>
        public void CheckRules() {
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Loads the Person by _personId on every call; nothing is cached.
        /// </summary>
        public Person GetPerson() {
            return Person.GetPerson(_personId);
        }

        /// <summary>
        /// CSLA uses this value as the object's identity, for example in Equals, so two lines with
        /// the same PersonId compare equal.
        /// </summary>
        protected override object GetIdValue() {
            return _personId;
        }

        protected override void AddBusinessRules() {
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Name", "姓名 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("WorkUnit", "现工作单位 不能为空！"));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("Duty", "职务/职称 不能为空！"));

            // An int defaults to 0, so a blank object fails this rule until Age is set to 1 or
            // more.
            ValidationRules.AddRule(CommonRules.MinValue<int>, new CommonRules.MinValueRuleArgs<int>("Age", "年龄 不能为空！", 1));
            ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("WorkEffect", "在项目中发挥的作用 不能为空！"));
            // Zero fails; the smallest accepted value is 0.0001.
            ValidationRules.AddRule(CommonRules.MinValue<decimal>, new CommonRules.MinValueRuleArgs<decimal>("WorkTime", "投入本项目的全时工作时间（月）不能为空！", 0.0001M));
        }

        protected override void AddAuthorizationRules() {
        }
        #endregion
    }

    #endregion

    #region  人才群

    /// <summary>
    /// 项目所用人员集
    /// </summary>
    [Serializable()]
    public class Budget_RYFs : BusinessListBase<Budget_RYFs, Budget_RYF> {
        #region 属性
        /// <summary>
        /// Valid only when every active item is valid, and an empty list is valid. Items waiting in
        /// DeletedList are not checked.
        /// </summary>
        public override bool IsValid {
            get {
                foreach (Budget_RYF item in this)
                    if (!item.IsValid) return false;
                return true;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// Linear search that returns null, not an exception, when no item has the id.
        /// </summary>
        public Budget_RYF GetItem(int personId) {
            foreach (Budget_RYF person in this)
                if (person.PersonId == personId) return person;
            return null;
        }

        /// <summary>
        /// Builds the line from the stored Person. An id already in the active list throws; an id
        /// only in DeletedList is not checked.
        /// </summary>
        public void Assign(int personId) {
            if (!Contains(personId)) {
                Add(Budget_RYF.NewBudget_RYF(personId));
            }
            else throw new InvalidOperationException("人员已经在此项目中存在了！");
        }

        public void InsertItem(Budget_RYF itemin) {
            // The null check must come first because the following steps all use the item.
            if (itemin == null) throw new InvalidOperationException("信息为空！");
            itemin.CheckRules();
            // Sorted view over this list by Sequnce, read before Add, so the new item is not yet
            // in it.
            SortedBindingList<Budget_RYF> blist = new SortedBindingList<Budget_RYF>(this);
            blist.ApplySort("Sequnce", ListSortDirection.Ascending);

            // A fresh timestamp also runs through the setter, which marks the item dirty.
            itemin.Timestamp = ClassHelper.GetTimestamp();
            //计算PersonId,防止原来删除过项目
            int personIdMax = 0;
            // Each item with an id at or above the running value raises it to that id plus one.
            // Ids 0, 3, 1 give 1, then 4, then stay 4; an empty list gives 0. Ids in DeletedList
            // are not considered.
            foreach (Budget_RYF person in this) {
                if (personIdMax <= person.PersonId) personIdMax = person.PersonId + 1;
            }
            itemin.SetID(personIdMax);

            // The first item gets 10, and each later one gets the highest current Sequnce plus
            // 0.101. For example, 10 becomes 10.101, then 10.202.
            itemin.Sequnce = blist.Count == 0 ? 10 : (blist[blist.Count - 1].Sequnce + 0.101M);  //顺序问题
            Add(itemin);
        }

        /// <summary>
        /// Only the first match is removed. Breaking right after Remove also stops the foreach from
        /// continuing over a list that has just changed.
        /// </summary>
        public void Remove(int personId) {
            foreach (Budget_RYF person in this) {
                if (person.PersonId == personId) {
                    // Goes through the base list's removal handling, which is where DeletedList
                    // gets its entries for the next Update.
                    Remove(person);
                    break;
                }
            }
        }

        public Boolean Contains(int personId) {
            foreach (Budget_RYF person in this)
                if (person.PersonId == personId) return true;
            return false;
        }

        /// <summary>
        /// Sees only items removed since the last Update, because Update clears DeletedList.
        /// </summary>
        public Boolean ContainsDeleted(int personId) {
            foreach (Budget_RYF item in DeletedList)
                if (item.PersonId == personId) return true;
            return false;
        }
        #endregion



        #region 从数据库操作数据到类
        #region  数据插入

        internal static Budget_RYFs NewBudget_RYFs() {
            return new Budget_RYFs();
        }

        #endregion
        #region 数据提取
        internal static Budget_RYFs GetBudget_RYFs(SafeDataReader dr) {
            return new Budget_RYFs(dr);
        }



        private Budget_RYFs() {
            MarkAsChild();
        }

        private Budget_RYFs(SafeDataReader dr) {
            MarkAsChild();
            Fetch(dr);
        }

        private void Fetch(SafeDataReader dr) {
            // List-change events are switched off for the bulk load, then switched back on once
            // the reader is exhausted.
            RaiseListChangedEvents = false;
            while (dr.Read()) Add(Budget_RYF.GetBudget_RYF(dr));
            RaiseListChangedEvents = true;
        }
        #endregion
        #region  数据修改
        /// <summary>
        /// Deleted items are processed first, then each remaining item is inserted or updated by
        /// its IsNew flag. Each child returns early when it is not dirty.
        /// </summary>
        internal void Update(ProjectBudget pbudget) {
            RaiseListChangedEvents = false;

            // update (thus deleting) any deleted child objects
            foreach (Budget_RYF deleted in DeletedList) deleted.DeleteSelf(pbudget);
            // Cleared after the loop so the same deletions are not sent again on the next save.
            DeletedList.Clear();

            foreach (Budget_RYF item in this) {
                // New items go to Insert and existing ones to Update; both end with MarkOld, so a
                // second save of an unchanged list writes nothing.
                if (item.IsNew) item.Insert(pbudget);
                else item.Update(pbudget);
            }
            RaiseListChangedEvents = true;
        }
        #endregion
        #endregion
    }


    #endregion
}
