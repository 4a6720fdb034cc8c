/*
 * Describes one read-only added option attached to a work way, filled once from the current row of
 * a data reader and never changed afterwards. Only the internal constructor sets the fields, each
 * from the column of matching name, and AddedConditionList calls it for each row it reads.
 */
using System;
using System.Text;
using Csla;
using Csla.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace BudgetCompile.Library.Standard
{
  /// <summary>
  /// 附加选项，如打底沙石垫层二合一，那么要选择附加选项，选择了2合1的情况下就要套取相应的2合一定额
  /// </summary>
  [Serializable()]
  public class AddedCondition : ReadOnlyBase<AddedCondition>
  {
    #region 公共属性
      #region 附加选项属性

    /// <summary>
    /// Stored in the database as an integer and cast directly, so the column's number must match
    /// the declaration order here, starting at 0 for SHIFOU; an unlisted number casts without error
    /// and gives an unnamed value.
    /// </summary>
    public enum ConditionType { SHIFOU, MEIJIANSHAOZENGJIA, DAYUXIAOYU, GONGZUOLIANG}

    public int Id { get { return _id; } }
    private int _id;

    private string _conditionname = string.Empty;
    public string ConditionName { get { return _conditionname; } }    

    public ConditionType Type { get { return _type; } }
    private ConditionType _type;
    
    private string _basefieldname = string.Empty;
    public string BaseFieldName { get { return _basefieldname; } }

    private string _basefieldship = string.Empty;
    public string BaseFieldShip { get { return _basefieldship; } }

    private decimal _basefieldvalue;
    public decimal BaseFieldValue { get { return _basefieldvalue; } }
    
    private decimal _step;
    public decimal Step { get { return _step; } }
    
    private string _resultship = string.Empty;
    /// <summary>
    /// 增减系数，增加为ADD，减去为SUB
    /// </summary>
    public string ResultShip { get { return _resultship; } }

    private decimal _resultvalue;
    /// <summary>
    /// 增减系数值
    /// </summary>
    public decimal ResultValue { get { return _resultvalue; } }

    private int _workwayid;
    public int WorkwayID { get { return _workwayid; } }

    private decimal _sequence;
    /// <summary>
    /// 排序序号
    /// </summary>
    public decimal Sequence { get { return _sequence; } }

    private string _groupnaem = string.Empty;
    public string GroupName { get { return _groupnaem; } }

    private bool _isprint;
    public bool IsPrint { get { return _isprint; } }

    private bool _ishuchi;
    /// <summary>
    /// 是将主材计入到户次清单中
    /// </summary>
    public bool IsHuChi { get { return _ishuchi; } }

      #endregion

    /// <summary>
    /// Returns the condition name so list and drop-down controls show it instead of the type name.
    /// </summary>
    public override string ToString()
    {
      return _conditionname;
    }
    #endregion

    /// <summary>
    /// The ID column serves as this object's identity for CSLA.
    /// </summary>
    protected override object GetIdValue()
    {
      return _id;
    }    

    #region 构造函数

    private AddedCondition(){}//防止new对象调用这个构造函数

    /// <summary>
    /// Reads the reader's current row, so the caller must already have advanced it with Read();
    /// SafeDataReader turns null columns into empty string, zero or false, so missing values do not
    /// throw here.
    /// </summary>
    internal AddedCondition(SafeDataReader dr)
    {
      _id = dr.GetInt32("ID");
      _workwayid = dr.GetInt32("WorkwayID");
      _conditionname = dr.GetString("ConditionName");
      _type = (ConditionType)dr.GetInt32("ConditionType");
      _basefieldname = dr.GetString("BaseFieldName");
      _basefieldship = dr.GetString("BaseFieldShip");
      _basefieldvalue = dr.GetDecimal("BaseFieldValue");
      _step = dr.GetDecimal("Step");
      _resultship = dr.GetString("ResultShip");
      _resultvalue = dr.GetDecimal("ResultValue");
      _sequence = dr.GetDecimal("Sequence");
      _groupnaem = dr.GetString("GroupName");
      _isprint = dr.GetBoolean("IsPrint");
      _ishuchi = dr.GetBoolean("IsHuChi");
    }

    #endregion
  }
}
