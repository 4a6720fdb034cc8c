/*
 * Represents one person's assignment to a project budget: hours, expected work result, salary and
 * allowance amounts, remark and ordering value. A new assignment copies its project id and name
 * from a loaded ProjectBudget; a stored one is read from a data reader row and marked old. The
 * assignment is always a child object, so it is saved only when PersonAssignments.Update calls
 * Insert, Update or DeleteSelf with the owning person, and each call opens its own connection and
 * goes through the Assignment helper methods. The project id is the object's identity, and the row
 * version returned by each write is kept for the next update.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Csla;
using Csla.Data;
using BudgetCompile.Library.Help;

namespace BudgetCompile.Library
{
    [Serializable()]
    public class PersonAssignment : BusinessBase<PersonAssignment>
    {
        #region 字段和属性
        /// <summary>
        /// The key of the assignment within a person's list and the project sent to the Assignment
        /// helpers; only the constructors set it.
        /// </summary>
        private Guid _projectId = Guid.Empty;
        private string _projectName = string.Empty;
        /// <summary>
        /// Year, and also classification below, are filled only from a reader row; a new assignment
        /// keeps 0 and an empty string but still sends them on insert.
        /// </summary>
        private int _theyear = 0;
        private decimal _worktime = 0M;
        private string _workeffect = string.Empty;
        private decimal _ryfzcbz = 0M;
        private decimal _zcbz = 0M;
        private decimal _jbgz = 0M;
        private decimal _jtbt = 0M;
        private decimal _jj = 0M;
        private decimal _shbzjf = 0M;
        private String _classrify = string.Empty;
        private string _remark = string.Empty;
        private decimal _sequnce = 0.0M;
        /// <summary>
        /// Eight-byte buffer; the reader constructor copies into this same array, while Insert and
        /// Update replace it with the array the Assignment helpers return.
        /// </summary>
        private byte[] _timestamp = new byte[8];
        /// <summary>
        /// 预算项目标识。
        /// </summary>
        public Guid PBudgetId
        {
            // Project id, project name, year and classification have no setters, so they stay as
            // the constructors left them.
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _projectId;
            }
        }
        /// <summary>
        /// 预算项目名称。
        /// </summary>
        public string PBudgetName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _projectName;
            }
        }
        /// <summary>
        /// 年度。
        /// </summary>
        public int TheYear
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _theyear;
            }
        }
        /// <summary>
        /// 工作投入工时。
        /// </summary>
        public decimal WorkTime
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _worktime;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                // Decimal Equals compares numeric value, so setting 2.50 when 2.5 is stored is no
                // change and does not mark the object dirty.
                if (!_worktime.Equals(value))
                {
                    _worktime = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 工作成果预期效果。
        /// </summary>
        public string WorkEffect
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _workeffect;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                // Null becomes an empty string, so Equals below is called on a non-null field with
                // a non-null argument.
                if (value == null)
                    value = string.Empty;
                if (!_workeffect.Equals(value))
                {
                    _workeffect = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 人员复杂程度系数。
        /// </summary>
        public decimal RYFZCBZ
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _ryfzcbz;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if (!_ryfzcbz.Equals(value))
                {
                    _ryfzcbz = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 职称系数
        /// </summary>
        public decimal ZCBZ
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _zcbz;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if (!_zcbz.Equals(value))
                {
                    _zcbz = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 基本工资。
        /// </summary>
        public decimal JBGZ
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _jbgz;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if (!_jbgz.Equals(value))
                {
                    _jbgz = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 交通补贴。
        /// </summary>
        public decimal JTBT
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _jtbt;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if (!_jtbt.Equals(value))
                {
                    _jtbt = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 津贴。
        /// </summary>
        public decimal JJ
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _jj;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if (!_jj.Equals(value))
                {
                    _jj = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 社会保障缴费。
        /// </summary>
        public decimal SHBZJF
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _shbzjf;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if (!_shbzjf.Equals(value))
                {
                    _shbzjf = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 备注。
        /// </summary>
        public string Remark
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _remark;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                    value = string.Empty;
                if (!_remark.Equals(value))
                {
                    _remark = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 人员分类。
        /// </summary>
        public string Classrify
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _classrify;
            }
        }
        /// <summary>
        /// Sequnce。
        /// </summary>
        public decimal Sequnce
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                CanReadProperty(true);
                return _sequnce;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                CanWriteProperty(true);
                if (!_sequnce.Equals(value))
                {
                    _sequnce = value;
                    PropertyHasChanged();
                }
            }
        }

        [System.Diagnostics.DebuggerStepThrough()]
        public ProjectBudget GetPBudget()
        {
            // Loads the project budget by the stored id on each call; nothing is cached here.
            return ProjectBudget.GetProjectBudget(_projectId);
        }
        #endregion

        protected override object GetIdValue()
        {
            // CSLA identity is the project id, so two assignments to the same project in one
            // person's list compare as equal.
            return _projectId;
        }
        #region 验证规则

        /// <summary>
        /// Infrastructure. Adds busines rules
        /// </summary>
        protected override void AddBusinessRules()
        {            
        }
        /// <summary>/// Infrastructure. Adds authorization rules.本部分只是定义了对属性的读、写权限。/// </summary>
        protected override void AddAuthorizationRules()
        {
        }
        #endregion

        #region 工厂方法
        /// <summary> /// 工厂方法。创建一个新的人员分配对象。/// </summary>
        /// <param name="projectId">项目Id。</param>
        /// <returns>人员分配对象。</returns>
        internal static PersonAssignment NewPersonAssignment(Guid projectId)
        {
            // Loads the budget to copy its id and name; a freshly built CSLA object is new and
            // dirty, so the next save routes it to Insert.
            return new PersonAssignment(ProjectBudget.GetProjectBudget(projectId));
        }

        /// <summary>/// 工厂方法。通过DataReader读取人员分配对象。/// </summary>
        /// <param name="dr">读取器对象。</param>
        /// <returns>人员分配对象。</returns>
        internal static PersonAssignment GetPersonAssignment(SafeDataReader dr)
        {
            return new PersonAssignment(dr);
        }

        /// <summary> /// 通过DataReader读取数据对象
        /// </summary>
        /// <param name="dr">读取器对象</param>
        private PersonAssignment(SafeDataReader dr)
        {
            // Marked as a child before anything else, so it can only be saved through its parent
            // list.
            MarkAsChild();
            // Column "Id" holds the project id, and the columns "sequnce" and "classify" are
            // spelled differently from the property names.
            _projectId = dr.GetGuid("Id");
            _projectName = dr.GetString("Name");
            _theyear = dr.GetInt32("TheYear");
            _worktime = dr.GetDecimal("WorkTime");
            _workeffect = dr.GetString("WorkEffect");
            _ryfzcbz = dr.GetDecimal("RYFZCBZ");
            _zcbz = dr.GetDecimal("ZCBZ");
            _jbgz = dr.GetDecimal("JBGZ");
            _jtbt = dr.GetDecimal("JTBT");
            _jj = dr.GetDecimal("JJ");
            _shbzjf = dr.GetDecimal("SHBZJF");
            _remark = dr.GetString("Remark");
            _sequnce = dr.GetDecimal("sequnce");
            _classrify = dr.GetString("classify");
            // Copies up to eight bytes of the row version into the existing _timestamp array.
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);
            // Clears the new and dirty flags, so a loaded assignment is written again only after
            // it is edited.
            MarkOld();
        }

        #endregion

        #region 创建/恢复/更改/删除

        /// <summary>/// 构造函数。不允许直接创建对象。/// </summary>
        private PersonAssignment()
        {
            MarkAsChild();
        }
        /// <summary>/// 构造函数。初始化对象。/// </summary>
        private PersonAssignment(ProjectBudget pbudget)
        {
            MarkAsChild();
            _projectId = pbudget.Id;
            _projectName = pbudget.ProjectName;
        }

        /// <summary> /// 分配信息有效，将该数据插入数据库。 /// </summary> 
        internal void Insert(Person person)
        {
            // Clean items are skipped; the returned row version replaces _timestamp, and MarkOld
            // makes the next save of this object go to Update instead of inserting again.
            if (!IsDirty) return;
            using (SqlConnection cn = new SqlConnection(
                       Database.BudgetCompileConnection))
            {
                cn.Open();
                _timestamp = Assignment.AddAssignment(cn, _projectId, person.Id, _workeffect, _worktime,
                  _ryfzcbz, _zcbz, _jbgz, _jtbt, _jj, _shbzjf, _remark, _classrify,_sequnce);
                MarkOld();
            }
        }
        /// <summary> /// 分配信息有效，将该数据更新到数据库中。 
        /// </summary> 
        internal void Update(Person person)
        {
            // Sends the current row version along with every editable value and keeps the one
            // returned.
            if (!IsDirty) return;
            using (SqlConnection cn = new SqlConnection(
                       Database.BudgetCompileConnection))
            {
                cn.Open();
                _timestamp = Assignment.UpdateAssignment(cn, _projectId, person.Id, _workeffect, _worktime,
                  _ryfzcbz, _zcbz, _jbgz, _jtbt, _jj, _shbzjf, _remark, _classrify, _sequnce, _timestamp);
                MarkOld();
            }
        }

        /// <summary> /// 从 本身进行删除。 /// </summary> 
        internal void DeleteSelf(Person person)
        {
            // Only a dirty row that was already stored is removed; a new one never reached the
            // database, so there is nothing to delete.
            if (!IsDirty) return;
            if (IsNew) return;
            using (SqlConnection cn = new SqlConnection(
                       Database.BudgetCompileConnection))
            {
                cn.Open();
                Assignment.RemoveAssignment(cn, _projectId, person.Id);
                // Marking it new after removal means that if it were saved again it would be
                // inserted rather than updated.
                MarkNew();
            }
        }
        #endregion

    }
}
