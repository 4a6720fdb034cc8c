/*
 * Provides a cached, read-only list of duty codes paired with title names, built from a fixed set
 * of entries rather than from the database. GetList fetches it through the CSLA data portal on
 * first use and keeps it in a static field. The lookup helpers all go through GetList, and
 * InvalidateCache clears the field so the next call rebuilds the list.
 */
using System;
using Csla;
using Csla.Data;
using System.Data.SqlClient;

namespace BudgetCompile.Library
{
  /// <summary>
  /// DutyList (read only name/value list of job titles).
  /// </summary>
  [Serializable]
  public class DutyList : NameValueListBase<string, string>
  {

    /// <summary>
    /// Returns a DutyList collection.
    /// </summary>
    public static DutyList GetList()
    {
      // The data portal runs DataPortal_Fetch on a new instance. Later calls return that same
      // instance until InvalidateCache sets the field back to null.
      if (_list == null) _list = DataPortal.Fetch<DutyList>(new Criteria(typeof(DutyList)));
      return _list;
    }

    static DutyList _list;

    /// <summary>
    /// Runs only inside DataPortal_Fetch while the list is writable. Codes come in blocks by
    /// leading digit: 101–106, 201–210, 301–307 and 701–702.
    /// </summary>
    void GetData()
    {
      Add(new NameValuePair("101", "教授"));
      Add(new NameValuePair("102", "研究员"));
      Add(new NameValuePair("103", "主任医、护、技师"));
      Add(new NameValuePair("104", "译审"));
      Add(new NameValuePair("105", "研究馆员"));
      Add(new NameValuePair("106", "教授级高工"));

      Add(new NameValuePair("201", "副教授"));
      Add(new NameValuePair("202", "副研究员"));
      Add(new NameValuePair("203", "高级讲师"));
      Add(new NameValuePair("204", "副主任医、护、技师"));
      Add(new NameValuePair("205", "高级工程师"));
      Add(new NameValuePair("206", "高级农艺师"));
      Add(new NameValuePair("207", "高级经济、会计、统计师"));
      Add(new NameValuePair("208", "副编审"));
      Add(new NameValuePair("209", "副译审"));
      Add(new NameValuePair("210", "副研究馆员"));

      Add(new NameValuePair("301", "讲师"));
      Add(new NameValuePair("302", "助理研究员"));
      Add(new NameValuePair("303", "主治医（主管护、药、技）师"));
      Add(new NameValuePair("304", "工程师"));
      Add(new NameValuePair("305", "农艺师、经济、会计、统计师"));
      Add(new NameValuePair("306", "翻译"));
      Add(new NameValuePair("307", "馆员"));

      Add(new NameValuePair("701", "初级职称"));
      Add(new NameValuePair("702", "其它"));

    }

    /// <summary>
    /// Reverse lookup that finds the code whose name equals the given text, so passing the name
    /// stored under 201 yields "201".
    /// </summary>
    public static string GetCodeFromName(string duty)
    {
      DutyList list = DutyList.GetList();
      return list.Key(duty);
    }

    /// <summary>
    /// Although the parameter is named duty, it is used as a code, and the name stored under it is
    /// returned.
    /// </summary>
    public static string GetNameFromCode(string duty)
    {
      DutyList list = DutyList.GetList();
      return list.Value(duty);
    }

    /// <summary>
    /// Matches against names, not codes, so passing a code such as "101" does not count as a match.
    /// </summary>
    public static bool CheckDuty(string duty)
    {
      DutyList list = DutyList.GetList();
      return list.ContainsValue(duty);
    }

    /// <summary>
    /// Invalidates the cached list.
    /// </summary>
    public static void InvalidateCache()
    {
      _list = null;
    }

    #region DataPortal partial methods
    private DutyList() 
    {
      // Use factory methods and do not use direct creation.
    }

    private void DataPortal_Fetch(Criteria criteria)
    {
      // List-changed events stay off while loading, and read-only is lifted only while GetData
      // runs, then restored.
      this.RaiseListChangedEvents = false;
      IsReadOnly = false;
      GetData();
      IsReadOnly = true;
      this.RaiseListChangedEvents = true;
    }
    #endregion

  }
}
