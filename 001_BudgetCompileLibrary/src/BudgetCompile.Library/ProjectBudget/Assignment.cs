/*
 * Static helpers that write one person's assignment to a project budget through stored procedures,
 * on a connection the caller opens and owns. AddAssignment and UpdateAssignment each set the
 * procedure name on a new command and hand all values to DoAddUpdate. DoAddUpdate binds them, runs
 * the procedure and returns the row's new timestamp from the @newLastChanged output.
 * UpdateAssignment also sends the timestamp the caller last read as @lastChanged, so callers keep
 * the returned bytes for their next update. RemoveAssignment deletes an assignment by project
 * budget Id and person Id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using BudgetCompile.Library;
namespace BudgetCompile.Library
{
    internal static class Assignment
    {
        /// <summary>
        /// The trailing personal fields are optional; leaving them null sends DBNull.
        /// </summary>
        public static Byte[] AddAssignment(SqlConnection cn, Guid pbudgetId, int personId,
string workeffect, decimal worktime, decimal ryfzcbz, decimal zcbz, decimal jbgz, decimal jtbt,
decimal jj, decimal shbzjf, string remark, string classrify, decimal sequnce,
string name = null, string code = null, string workunit = null, string duty = null, bool? isfanpin = null, int? age = null)
        {
            using (SqlCommand cm = cn.CreateCommand())
            {
                cm.CommandText = "prApp_PersonAssignments_Insert";
                return DoAddUpdate(cm, pbudgetId, personId, workeffect, worktime, ryfzcbz, zcbz, jbgz, jtbt,
                    jj, shbzjf, remark, classrify, sequnce, name, code, workunit, duty, isfanpin, age);
            }
        }

        public static Byte[] UpdateAssignment(SqlConnection cn, Guid pbudgetId, int personId,
string workeffect, decimal worktime, decimal ryfzcbz, decimal zcbz, decimal jbgz, decimal jtbt,
decimal jj, decimal shbzjf, string remark, string classrify, decimal sequnce, Byte[] timestamp,
string name = null, string code = null, string workunit = null, string duty = null, bool? isfanpin = null, int? age = null)
        {
            using (SqlCommand cm = cn.CreateCommand())
            {
                cm.CommandText = "prApp_PersonAssignments_Update";
                // @lastChanged is the only parameter the update adds beyond those the insert
                // binds, and it is added before DoAddUpdate binds the rest.
                cm.Parameters.AddWithValue("@lastChanged", timestamp);
                return DoAddUpdate(cm, pbudgetId, personId, workeffect, worktime, ryfzcbz, zcbz, jbgz, jtbt,
                    jj, shbzjf, remark, classrify, sequnce, name, code, workunit, duty, isfanpin, age);
            }
        }
        private static Byte[] DoAddUpdate(SqlCommand cm, Guid pbudgetId, int personId,
string workeffect, decimal worktime, decimal ryfzcbz, decimal zcbz, decimal jbgz, decimal jtbt,
decimal jj, decimal shbzjf, string remark, string classrify, decimal sequnce,
string name, string code, string workunit, string duty, bool? isfanpin, int? age)
        {
            // The command type is set here, so both callers only need to supply the procedure
            // name.
            cm.CommandType = System.Data.CommandType.StoredProcedure;
            cm.Parameters.AddWithValue("@PBudgetId", pbudgetId);
            cm.Parameters.AddWithValue("@PersonId", personId);
            cm.Parameters.AddWithValue("@WorkEffect", workeffect);
            cm.Parameters.AddWithValue("@WorkTime", worktime);
            cm.Parameters.AddWithValue("@RYFZCBZ", ryfzcbz);
            cm.Parameters.AddWithValue("@ZCBZ", zcbz);
            cm.Parameters.AddWithValue("@JBGZ", jbgz);
            cm.Parameters.AddWithValue("@JTBT", jtbt);
            cm.Parameters.AddWithValue("@JJ", jj);
            cm.Parameters.AddWithValue("@SHBZJF", shbzjf);
            cm.Parameters.AddWithValue("@Remark", remark);
            // The method parameter sequnce is bound as @Sequnce and classrify as @Classify.
            cm.Parameters.AddWithValue("@Sequnce", sequnce);
            cm.Parameters.AddWithValue("@Classify", classrify);
            //人员自身信息随分配保存，为空时取Persons中的
            cm.Parameters.AddWithValue("@Name", (object)name ?? DBNull.Value);
            cm.Parameters.AddWithValue("@Code", (object)code ?? DBNull.Value);
            cm.Parameters.AddWithValue("@WorkUnit", (object)workunit ?? DBNull.Value);
            cm.Parameters.AddWithValue("@Duty", (object)duty ?? DBNull.Value);
            // Nullable values are boxed first, so a null bool? or int? is sent as DBNull rather
            // than left out.
            cm.Parameters.AddWithValue("@IsFanPin", (object)isfanpin ?? DBNull.Value);
            cm.Parameters.AddWithValue("@Age", (object)age ?? DBNull.Value);
            // The Timestamp output parameter receives the row's new version after the write. It is
            // returned as a byte array for the caller to send with the next update.
            SqlParameter param = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
            param.Direction = System.Data.ParameterDirection.Output;
            cm.Parameters.Add(param);
            cm.ExecuteNonQuery();
            return (Byte[])cm.Parameters["@newLastChanged"].Value;
        }
        /// <summary>
        /// Deletes the assignment identified by the pair of project budget Id and person Id; no
        /// timestamp is passed.
        /// </summary>
        public static void RemoveAssignment(SqlConnection cn, Guid pbudgetId, int personId)
        {
            using (SqlCommand cm = cn.CreateCommand())
            {
                cm.CommandType = System.Data.CommandType.StoredProcedure;
                cm.CommandText = "prApp_PersonAssignments_Delete";
                cm.Parameters.AddWithValue("@PBudgetId", pbudgetId);
                cm.Parameters.AddWithValue("@PersonId", personId);
                cm.ExecuteNonQuery();
            }
        }
    }
}
