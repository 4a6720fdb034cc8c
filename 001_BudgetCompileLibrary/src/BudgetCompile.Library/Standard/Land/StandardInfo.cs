/*
 * Holds one read-only standard value for a work way and budget level, set once from a reader row.
 */
using System;
using Csla;
using Csla.Data;
using System.Data.SqlTypes;

namespace BudgetCompile.Library.Standard.Land
{
  [Serializable()]
  public class StandardInfo : ReadOnlyBase<StandardInfo>
  {
    #region OriginalValue 

    public int Id
    {
      get { return _id; }
    }
    private int _id;
        
    public string WorkwayName
    {
      get { return _workwayname; }
    }
    private string _workwayname = string.Empty;

    public string WorkwayCode
    {
      get { return _workwaycode; }
    }
    private string _workwaycode = string.Empty;

    public string BudgetLevel
    {
      get { return _budgetlevel; }
    }
    private string _budgetlevel = string.Empty;

    public decimal Standard
    {
      // For a whole number, Math.Floor returns the same value without trailing decimal places, so
      // 5.00 comes back as 5, while 5.25 is returned unchanged.
      get { return ((_standard == Math.Floor(_standard)) ? Math.Floor(_standard) : _standard); }
    }
    private decimal _standard;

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
    private StandardInfo()
    { /* require use of factory method */ }
    /// <summary>
    /// Every column, including WorkWayName read last, comes from the current row the caller already
    /// moved to.
    /// </summary>
    internal StandardInfo(SafeDataReader dr)
    {
      _id = dr.GetInt32("Id");
      _workwaycode = dr.GetString("WorkWayCode");
      _budgetlevel = dr.GetString("BudgetLevel");
      _standard = dr.GetDecimal("Standard");

      _workwayname = dr.GetString("WorkWayName");
    }
    #endregion
  }
}
