/*
 * Describes one read-only base condition field of a work way, including its edit mode, range
 * fields, default value and unit, filled once from a reader row. Only the internal constructor
 * sets the fields, and BaseConditionList calls it for each row it reads.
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
  /// 基础条件，所在的编辑方式，如选项，文本输入等，以及相对应的显示方式
  /// </summary>
  [Serializable()]
    public class BaseCondition : ReadOnlyBase<BaseCondition>
    {
        #region 公共属性

        /// <summary>
        /// Cast from the integer EditMode column by declaration order, so 0 is NoSee and 3 is List;
        /// any other number casts without error to an unnamed value.
        /// </summary>
        public enum EditMode { NoSee, Choice, InputNum, List }
        public int Id { get { return _id; } }
        private int _id;

        public string FieldName { get { return _fieldname; } }
        
        public string FieldAlias { get { return _fieldalias; } }

        public string FieldType { get { return _fieldtype; } }

        public int FieldLength { get { return _fieldlength; } }

        public int FieldDigits { get { return _fielddigits; } }

        public EditMode Editmode { get { return _editmode; } }

        public string StartField { get { return _startfield; } }

        public string EndField { get { return _endfield; } }

        public int WorkwayID { get { return _workwayid; } }

        public decimal Sequence { get { return _sequence; } }

        public decimal DefaultValue { get { return _defaultvalue; } }

        public bool IsReprotAsWorkWay { get { return _isreprotasworkway; } }

        /// <summary>
        /// Backed by the column named Unit, not MeasurementUnits.
        /// </summary>
        public string MeasurementUnits { get { return _measurementunits; } }

        private int _fieldlength;
        private int _fielddigits;
        private EditMode _editmode;
        private int _workwayid;
        private decimal _sequence;
        private decimal _defaultvalue;
        private bool _isreprotasworkway;
        private string _fieldname = string.Empty;
        private string _fieldalias = string.Empty;        
        private string _fieldtype = string.Empty;
        private string _startfield = string.Empty;
        private string _endfield = string.Empty;
        private string _measurementunits = string.Empty;

        #endregion

        protected override object GetIdValue()
        {
          return _id;
        }

        /// <summary>
        /// The field name, not the alias, is what list controls show for this object.
        /// </summary>
        public override string ToString()
        {
            return _fieldname;
        }

        #region 构造函数

        private BaseCondition() { }//防止new对象调用这个构造函数

        /// <summary>
        /// Reads the reader's current row, which the caller must already have advanced.
        /// SafeDataReader yields empty string, zero or false where a column is null, so a row with
        /// missing values still builds an object.
        /// </summary>
        internal BaseCondition(SafeDataReader dr)
        {
            _id = dr.GetInt32("ID");
            _workwayid = dr.GetInt32("WorkwayID");
            _fieldname = dr.GetString("FieldName");
            _fieldalias = dr.GetString("FieldAlias");
            _fieldtype = dr.GetString("FieldType");
            _fieldlength = dr.GetInt32("FieldLength");
            _fielddigits = dr.GetInt32("FieldDigits");
            _editmode = (EditMode)dr.GetInt32("EditMode");
            _startfield = dr.GetString("StartField");
            _endfield = dr.GetString("EndField");
            _sequence = dr.GetDecimal("Sequence");
            _measurementunits = dr.GetString("Unit");
            _defaultvalue = dr.GetDecimal("DefaultValue");
            _isreprotasworkway = dr.GetBoolean("IsReprotAsWorkWay");
        }

        #endregion
    }
}
