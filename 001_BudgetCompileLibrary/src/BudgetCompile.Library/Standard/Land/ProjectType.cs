/*
 * Loads a land project type by code together with its standards and level conditions, and caches
 * each loaded object in a static dictionary keyed by code. GetProjectType fetches through the CSLA
 * data portal only for a code not yet cached. DataPortal_Fetch then reads one stored procedure's
 * three result sets in order: the type row, the standards, and the level conditions.
 * InvalidateCache drops every cached entry at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace BudgetCompile.Library.Standard.Land
{
  [Serializable()]
  public class ProjectType : ReadOnlyBase<ProjectType>
  {
      #region 公共属性

      public StandardList Standards
      {
          get { return _standards; }
      }
      private StandardList _standards;

      public BudgetLevelConditionList LevelConditions
      {
          get { return _levelconditions; }
      }
      private BudgetLevelConditionList _levelconditions;

      public int Id
    {
        get { return _id; }
    }
    private int _id;

    /// <summary>
    /// Shared by all callers; created lazily and reset to null by InvalidateCache.
    /// </summary>
    private static Dictionary<string, ProjectType> projectTypes;

    private string _name = string.Empty;

    public string Name
    { 
        get { return _name; }
    }

    private string _code = string.Empty;

    public string Code
    {
        get { return _code; }
    }

    private string _measurementunits = string.Empty;

    public string Measurementunits
    {
        get { return _measurementunits; }
    }
      #endregion
    protected override object GetIdValue()
    {
      return _id;
    }

    public override string ToString()
    {
      return _name;
    }

    #region Factory Methods
    /// <summary>
    /// 使用项目类型的代码获取整个项目类型信息，包括标准、等级条件定义
    /// </summary>
    /// <param name="code">项目类型代码</param>
    /// <returns></returns>
    public static ProjectType GetProjectType(string code)
    {
      // A null code throws from ContainsKey, since dictionary keys cannot be null.
      if (projectTypes == null)
        projectTypes = new Dictionary<string, ProjectType>();

      if (!projectTypes.ContainsKey(code))
      {
        // Cached even when the procedure returns no type row, so a later call with the same code
        // gets that empty object until InvalidateCache runs.
        ProjectType config = DataPortal.Fetch<ProjectType>(new Criteria(code));
        projectTypes.Add(code, config);
      }
      return projectTypes[code];
    }

    public static void InvalidateCache()
    {
      projectTypes = null;
    }

    private ProjectType()
    { /* require use of factory method */ }

    #endregion

    #region FactoryMethod 

    [Serializable()]
    private class Criteria
    {
      private string _code;
      public string Code
      {
        get { return _code; }
      }

      public Criteria(string code)
      {
        _code = code;
      }
    }

    #region Data Access

    //获取项目类型基础定额标准
    private void DataPortal_Fetch(Criteria criteria)
    {
      using (SqlConnection cn = new SqlConnection(Database.DefaultBudgetStandardConnection))
      {
        cn.Open();
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "prApp_Land_ProjectType_ByCode_Select";
          cm.Parameters.AddWithValue("@Code", criteria.Code);

          using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
          {
              // With no first row, every field keeps its default, and Standards and
              // LevelConditions stay null.
              if (dr.Read())
              {
                  _id = dr.GetInt32("ID");
                  _code = dr.GetString("Code");
                  _name = dr.GetString("Name");
                  _measurementunits = dr.GetString("MeasurementUnits");
                  // Each NextResult must come before the matching list is built, since the list
                  // constructors read all rows of the current result set.
                  dr.NextResult();
                  _standards = StandardList.GetStandardList(dr);
                  dr.NextResult();
                  _levelconditions = BudgetLevelConditionList.GetBudgetLevelConditionList(dr);
              }
          }
        }
      }
    }
    #endregion
    #endregion
  }
}
