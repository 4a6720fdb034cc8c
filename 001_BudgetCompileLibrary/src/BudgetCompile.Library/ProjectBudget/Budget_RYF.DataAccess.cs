/*
 * Persistence half of the Budget_RYF child object. Factory methods and private constructors build
 * it in one of three ways: blank, from a stored Person, or from one data-reader row. Each path
 * runs the validation rules before the object is handed out. The parent list saves it by calling
 * Insert, Update or DeleteSelf with the owning ProjectBudget. Each of these opens its own
 * connection and writes through the Assignment helpers. Insert and Update then read back the
 * person's total work time. A save that gets past its early returns ends by resetting the CSLA
 * new/dirty flags, so the next save takes the right path.
 */
#region 数据库相关操作
namespace BudgetCompile.Library {
    using System;
    using System.Data.SqlClient;
    using System.Data;
    using Csla;
    using Csla.Data;


    public partial class Budget_RYF : BusinessBase<Budget_RYF> {
        #region 从数据库操作数据到类
        #region  数据插入

        /// <summary>
        /// Blank object: Name, WorkUnit, Duty and WorkEffect are empty, Age is 0 and WorkTime is 0.
        /// It therefore starts with broken rules and IsValid false until those are filled.
        /// </summary>
        public static Budget_RYF NewBudget_RYF() {
            return new Budget_RYF();
        }


        /// <summary>
        /// Copies id, name, code, age, duty and work unit from the stored Person. WorkEffect and
        /// WorkTime stay unset, so those two rules are still broken.
        /// </summary>
        internal static Budget_RYF NewBudget_RYF(int personId) {
            return new Budget_RYF(Person.GetPerson(personId));
        }

        #endregion
        #region 数据提取



        #region  构造函数

        private Budget_RYF() {
            // Marked as a child, so it is saved through its parent list rather than by calling
            // Save on it directly.
            MarkAsChild();
            // Checking here makes broken-rule messages available before any property is edited.
            ValidationRules.CheckRules();
        }

        private Budget_RYF(Person person) {
            MarkAsChild();
            _personId = person.Id;
            _name = person.Name;
            _code = person.Code;
            _age = person.Age;
            _duty = person.Duty;
            _workunit = person.WorkUnit;
            ValidationRules.CheckRules();
        }

        private Budget_RYF(SafeDataReader dr) {
            MarkAsChild();
            // Fetch ends with MarkOld, so the rules below run on loaded values and the object
            // starts clean.
            Fetch(dr);
            ValidationRules.CheckRules();
        }

        #endregion
        /// <summary>
        /// Called once per row by Budget_RYFs.Fetch. The reader must already be positioned on a
        /// row.
        /// </summary>
        internal static Budget_RYF GetBudget_RYF(SafeDataReader dr) {
            return new Budget_RYF(dr);
        }

       

        private void Fetch(SafeDataReader dr) {
            _personId = dr.GetInt32("PersonId");
            _name = dr.GetString("Name");
            _code = dr.GetString("Code");
            _workunit = dr.GetString("WorkUnit");
            _duty = dr.GetString("Duty");
            _personworktime = dr.GetDecimal("PersonWorkTime");
            _isfanpin = dr.GetBoolean("Isfanpin");
            _ryfzcbz = dr.GetDecimal("RYFZCBZ");
            _zcbz = dr.GetDecimal("ZCBZ");
            _jbgz = dr.GetDecimal("JBGZ");
            _jtbt = dr.GetDecimal("JTBT");
            _jj = dr.GetDecimal("JJ");
            _shbzjf = dr.GetDecimal("SHBZJF");
            _classify = dr.GetString("classify");
            _remark = dr.GetString("Remark");
            // The column name "sequnce" must match the result set exactly. The next step copies 8
            // bytes of the row version into the existing _timestamp array; Update later sends this
            // value back.
            _sequence = dr.GetDecimal("sequnce");
            //timestamp
            dr.GetBytes("LastChanged", 0, _timestamp, 0, 8);


            _workeffect = dr.GetString("WorkEffect");
            _worktime = dr.GetDecimal("WorkTime");
            _age = dr.GetInt32("Age");
            // MarkOld clears IsNew and IsDirty, so a later save of the list routes this row to
            // Update rather than Insert.
            MarkOld();
        }

        #endregion
        #region  数据修改


        /// <summary>
        ///  暂时不考虑锁
        /// </summary>
        /// <param name="pbudget"></param>
        internal void Insert(ProjectBudget pbudget) {
            // Clean objects are skipped, so saving an unchanged item does nothing here.
            if (!IsDirty) return;
            using (SqlConnection conn = new SqlConnection(Database.BudgetCompileConnection)) {
                conn.Open();
                //此处对person的操作在assignment的存储过程中实现
                _timestamp = Assignment.AddAssignment(conn, pbudget.Id, _personId, _workeffect, _worktime, _ryfzcbz, _zcbz, _jbgz, _jtbt, _jj, _shbzjf, _remark, _classify, _sequence, _name, _code, _workunit, _duty, _isfanpin, _age);
                // Runs after the assignment write on the same connection, so the work time read
                // back includes whatever that write changed. ExecuteScalar gives null when no row
                // returns, and that is stored as 0.
                using (SqlCommand command = conn.CreateCommand()) {
                    //更新Person中的WorkTime
                    command.CommandText = "prApp_person_WorkTime";
                    command.CommandType = CommandType.StoredProcedure; //此处特殊，虽然带id   
                    command.Parameters.AddWithValue("@id", _personId);
                    object workTime = command.ExecuteScalar();
                    if (workTime == null)
                        _personworktime = 0;
                    else
                        _personworktime = (decimal)workTime;
                }
                // Reached only if both calls succeed; if either throws, the object stays new and
                // dirty and will be inserted again on the next save.
                MarkOld();
            }
        }

        /// <summary>
        /// 暂时不考虑锁
        /// </summary>
        /// <param name="pbudget"></param>
        internal void Update(ProjectBudget pbudget) {
            // Same flow as Insert, except the current _timestamp goes to UpdateAssignment and is
            // replaced by the one it returns. Each update therefore starts from the value the
            // previous save produced.
            if (!IsDirty) return;
            using (SqlConnection conn = new SqlConnection(Database.BudgetCompileConnection)) {
                conn.Open();
                //此处对person的操作在assignment的存储过程中实现
                _timestamp = Assignment.UpdateAssignment(conn, pbudget.Id, _personId, _workeffect, _worktime, _ryfzcbz, _zcbz, _jbgz, _jtbt, _jj, _shbzjf, _remark, _classify, _sequence, _timestamp, _name, _code, _workunit, _duty, _isfanpin, _age);
                using (SqlCommand command = conn.CreateCommand()) {
                    //更新Person中的WorkTime
                    command.CommandText = "prApp_person_WorkTime";
                    command.CommandType = CommandType.StoredProcedure; //此处特殊，虽然带id   
                    command.Parameters.AddWithValue("@id", _personId);
                    object workTime = command.ExecuteScalar();
                    if (workTime == null)
                        _personworktime = 0;
                    else
                        _personworktime = (decimal)workTime;
                }
                MarkOld();
            }
        }

        /// <summary>
        /// 暂时不考虑锁,不验证object，因为从assignment中删除
        /// </summary>
        /// <param name="pbudget"></param>
        internal void DeleteSelf(ProjectBudget pbudget) {
            // Only dirty objects that were already stored reach the database; a new object has no
            // assignment row to remove.
            if (!IsDirty) return;
            if (IsNew) return;
            using (SqlConnection conn = new SqlConnection(Database.BudgetCompileConnection)) {
                conn.Open();
                //此处对person的操作在assignment的存储过程中实现
                Assignment.RemoveAssignment(conn, pbudget.Id, _personId);
                // MarkNew lets the same object be inserted again if it is later put back into a
                // list.
                MarkNew();
            }
        }

        #endregion
        #endregion

    }

}

#endregion
