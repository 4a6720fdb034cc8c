/*
 * Supplies all land project types as one read-only list. The list is loaded through the CSLA data
 * portal on first request and kept in a static field for later calls until InvalidateCache clears
 * it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;


namespace BudgetCompile.Library.Standard.Land
{
  [Serializable()]
  public class ProjectTypeList : ReadOnlyListBase<ProjectTypeList, ProjectTypeInfo>
  {
    #region 构造函数
    private ProjectTypeList() { }                   //防止new对象调用这个构造函数
    private static ProjectTypeList _list;
    public static ProjectTypeList GetProjectTypeList()
    {
      if (_list == null)
      {
        // The Criteria carries no values, so DataPortal_Fetch loads every row the procedure
        // yields.
        _list = DataPortal.Fetch<ProjectTypeList>(new Criteria());
      }
      return _list;
    }
    public static void InvalidateCache()
    {
      _list = null;
    }
    #region Data Access

    /// <summary>
    /// 得到整个项目类型数据集合
    /// </summary>
    /// <param name="criteria"></param>
    private void DataPortal_Fetch(Criteria criteria)
    {
      // Change events stay off for the whole load, and the list is writable only between the two
      // IsReadOnly assignments.
      RaiseListChangedEvents = false;
      using (SqlConnection cn = new SqlConnection(Database.DefaultBudgetStandardConnection))
      {
        cn.Open();
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "prApp_Land_ProjectType_Select";
          using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
          {
            IsReadOnly = false;
            while (dr.Read())
            {
              ProjectTypeInfo pti = new ProjectTypeInfo(dr);
              Add(pti);
            }
            IsReadOnly = true;
          }
        }
      }
      RaiseListChangedEvents = true;
    }
    /// <summary>
    /// An empty criteria type that only routes the data portal to DataPortal_Fetch.
    /// </summary>
    [Serializable()]
    private class Criteria
    {
      public Criteria()
      { /* Defaults to get all Records */ }
    }
    #endregion

    #endregion
  }
}
