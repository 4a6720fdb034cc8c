/*
 * Holds one read-only level condition row: an id, a name, a decimal weight and five condition
 * strings, all set once by the internal constructor from the reader's current row.
 */
using System;
using Csla;
using Csla.Data;
using System.Data.SqlTypes;

namespace BudgetCompile.Library.Standard.Land
{
  [Serializable()]
  public class BudgetLevelConditionInfo : ReadOnlyBase<BudgetLevelConditionInfo>
  {
    #region OriginalValue 

    public int Id
    {
      get { return _id; }
    }
    private int _id;

    public string Name
    {
      get { return _name; }
    }
    private string _name = string.Empty;

    /// <summary>
    /// Weight is read as a decimal and returned unchanged; a null column becomes 0 through
    /// SafeDataReader.
    /// </summary>
    public decimal Weight
    {
      get { return _weight; }
    }
    private decimal _weight;

    /// <summary>
    /// The five condition strings are kept in column order, One to Five, and exposed as read.
    /// </summary>
    public string ConditionOne
    {
      get { return _conditionone; }
    }
    private string _conditionone = string.Empty;

    public string ConditionTwo
    {
      get { return _conditiontwo; }
    }
    private string _conditiontwo = string.Empty;
    
    public string ConditionThree
    {
      get { return _conditionthree; }
    }
    private string _conditionthree = string.Empty;
    
    public string ConditionFour
    {
      get { return _conditionfour; }
    }
    private string _conditionfour = string.Empty;

    public string ConditionFive
    {
      get { return _conditionfive; }
    }
    private string _conditionfive = string.Empty;
    #endregion
    /// <summary>
    /// 提供Key值
    /// </summary>
    /// <returns></returns>
    protected override object GetIdValue()
    {
      return _id;
    }
    #region Factory Methods
    /// <summary>
    /// Private so instances come only from the reader constructor.
    /// </summary>
    private BudgetLevelConditionInfo()
    { /* require use of factory method */ }
    /// <summary>
    /// The reader must already be positioned on a row with Read(); the five condition columns are
    /// copied as strings without parsing.
    /// </summary>
    internal BudgetLevelConditionInfo(SafeDataReader dr)
    {
        _id = dr.GetInt32("Id");
        _name = dr.GetString("Name");
        _weight = dr.GetDecimal("Weight");
        _conditionone = dr.GetString("ConditionOne");
        _conditiontwo = dr.GetString("ConditionTwo");
        _conditionthree = dr.GetString("ConditionThree");
        _conditionfour = dr.GetString("ConditionFour");
        _conditionfive = dr.GetString("ConditionFive");
    }
    #endregion
  }
}
