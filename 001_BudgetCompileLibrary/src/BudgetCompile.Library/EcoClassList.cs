/*
 * Provides a cached, read-only list of id/name pairs loaded by the stored procedure
 * prApp_EcoClasses_Select. GetList fetches it through the CSLA data portal once and keeps it in a
 * static field until InvalidateCache clears it, so database changes show only after invalidation.
 */
using System;
using System.Text;
using Csla;
using Csla.Data;
using System.Data.SqlClient;
using System.Linq;

namespace BudgetCompile.Library
{
  [Serializable]
  public class EcoClassList : NameValueListBase<string, string>
  {
    /// <summary>
    /// Returns an EcoClassList collection.
    /// </summary>
    public static EcoClassList GetList()
    {
      if (_list == null) _list = DataPortal.Fetch<EcoClassList>(new Criteria(typeof(EcoClassList)));
      return _list;
    }
    static EcoClassList _list;

    /// <summary>
    /// Invalidates the cached list.
    /// </summary>
    public static void InvalidateCache()
    {
      _list = null;
    }

    #region DataPortal partial methods
    private EcoClassList()
    {
      // Use factory methods and do not use direct creation.
    }

    #region Data Access

    /// <summary>
    /// Loads the EcoClassList collection from the database.
    /// </summary>
    private void DataPortal_Fetch(Criteria criteria)
    {
      this.RaiseListChangedEvents = false;
      // The using blocks dispose the reader, the command and the connection, in that order.
      using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
      {
        cn.Open();
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = System.Data.CommandType.StoredProcedure;
          cm.CommandText = "prApp_EcoClasses_Select";

          using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
          {
            // Read-only is lifted just while rows are added. Each row becomes a pair keyed by the
            // Id column, with the Name column as its value.
            IsReadOnly = false;
            while (dr.Read())
            {
              Add(new NameValuePair(dr.GetString("Id"), dr.GetString("Name")));
            }
            IsReadOnly = true;
          }
        }
      }

      // List-changed events are turned back on only after the connection is closed.
      this.RaiseListChangedEvents = true;
    }
    #endregion
    #endregion

  }
}
