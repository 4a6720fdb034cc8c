/*
 * A lightweight, read-only summary of a project type, holding only id, code and name read from one
 * reader row; ProjectTypeList builds one per row.
 */
using System;
using Csla;
using Csla.Data;

namespace BudgetCompile.Library.Standard.Land
{
  [Serializable()]
  public class ProjectTypeInfo : ReadOnlyBase<ProjectTypeInfo>
  {
    #region Business Properties

    public int Id
    {
      get { return _id; }
    }
    private int _id;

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

    #endregion
    /// <summary>
    /// 重温，用来让list来得到唯一的键值
    /// </summary>
    /// <returns>唯一的键值</returns>
    protected override object GetIdValue()
    {
      return _id;
    }

    /// <summary>
    /// 重温，用来在下拉列表控件里面显示有意义的字符串
    /// </summary>
    /// <returns>有意义的字符串</returns>
    public override string ToString()
    {
      return _name;
    }

    #region Factory Methods

    private ProjectTypeInfo()
    { /* require use of factory method */ }

    /// <summary>
    /// The caller must have positioned the reader on a row; null columns become 0 or empty string
    /// through SafeDataReader.
    /// </summary>
    internal ProjectTypeInfo(SafeDataReader dr)
    {
      _id = dr.GetInt32("ID");
      _code = dr.GetString("Code");
      _name = dr.GetString("Name");
    }
      #endregion
  }
}
