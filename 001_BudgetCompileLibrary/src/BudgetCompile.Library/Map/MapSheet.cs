/*
 * Holds one map sheet record as a read-only CSLA object: area, perimeter, sheet name and number,
 * class, scale, colour, area and region names, and a start longitude and latitude in degrees and
 * minutes. All values are set once through the internal constructor, so only code in the same
 * assembly can create a filled instance, and each property only exposes its field. Every getter
 * first calls CanReadProperty(true), so reading a property the current user may not read raises an
 * exception instead of returning the value.
 */
using System;
using Csla;
using Csla.Data;
using System.Runtime.CompilerServices;

namespace BudgetCompile.Library.Map
{
   /// <summary>
   /// CSLA moves and clones business objects by serialization, which needs this attribute on the
   /// class.
   /// </summary>
   [Serializable()]
   public class MapSheet : ReadOnlyBase<MapSheet>
   {
      private int _id;
      /// <summary>
      /// 面积
      /// </summary>
      private decimal _mianji;
      /// <summary>
      /// 周长
      /// </summary>
      private decimal _zhouchang;
      /// <summary>
      /// 图幅名称
      /// </summary>
      private string _mapname = string.Empty;
      /// <summary>
      /// 图号
      /// </summary>
      private string _number = string.Empty;
      /// <summary>
      /// 系统分级
      /// </summary>
      private decimal _class;
      /// <summary>
      /// 比例尺
      /// </summary>
      private decimal _quotiety;
      /// <summary>
      /// 颜色(暂时无用)
      /// </summary>
      private int _color;
      /// <summary>
      /// 项目名称
      /// </summary>
      private string _arearname = string.Empty;
      /// <summary>
      /// 范围县级
      /// </summary>
      private string _borough = string.Empty;
      /// <summary>
      /// 范围省级
      /// </summary>
      private string _province = string.Empty;

      /// <summary>
      /// 起始经度（度 Degree）
      /// </summary>
      private int _wsp_jidu_du;
      /// <summary>
      /// 起始经度（分 Minute）
      /// </summary>
      private int _wsp_jidu_fen;
      /// <summary>
      /// 起始纬度（度 Degree）
      /// </summary>
      private int _wsp_weidu_du;
      /// <summary>
      /// 起始纬度（分 Minute）
      /// </summary>
      private int _wsp_weidu_fen;
      
      /// <summary>
      /// Marks Id as the key and identity field for designers and data sources that read
      /// DataObjectField.
      /// </summary>
      [System.ComponentModel.DataObjectField(true, true)]
      public int Id
      {
         // CanReadProperty called without a name finds the property from the call stack, so the
         // getter must not be inlined. Every getter in this class carries the same attribute for
         // that reason.
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            // Passing true makes a denied read throw rather than return false.
            CanReadProperty(true);
            return _id;
         }
      }

      public decimal MianJi
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _mianji;
         }        
      }

      public decimal ZhouChang
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _zhouchang;
         }
      }

      public string MapName
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _mapname;
         }
      }

      public string Number
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _number;
         }
      }

      public decimal Class
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _class;
         }
      }

      public decimal Quotiety
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _quotiety;
         }
      }

      public int Color
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _color;
         }
      }

      public string ArearName
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _arearname;
         }
      }

      public string Borough
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _borough;
         }
      }

      public string Province
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            CanReadProperty(true);
            return _province;
         }
      }

      /// <summary>
      /// 起始经度（度 Degree）
      /// </summary>
      public int WSP_JINGDU_DU
      {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get
          {
              CanReadProperty(true);
              // Returns the degree part only. The minute part comes from WSP_JINGDU_FEN, and no
              // combined value is computed here.
              return _wsp_jidu_du;
          }
      }

      public int WSP_JINGDU_FEN
      {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get
          {
              CanReadProperty(true);
              return _wsp_jidu_fen;
          }
      }

      public int WSP_WEIDU_DU
      {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get
          {
              CanReadProperty(true);
              return _wsp_weidu_du;
          }
      }

      public int WSP_WEIDU_FEN
      {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get
          {
              CanReadProperty(true);
              return _wsp_weidu_fen;
          }
      }


      /// <summary>
      /// CSLA uses this value as the object's identity, so two instances with the same _id compare
      /// equal regardless of their other fields.
      /// </summary>
      protected override object GetIdValue()
      {
         return _id;
      }

      /// <summary>
      /// Kept private so outside callers cannot make an empty instance, while CSLA can still create
      /// one through reflection.
      /// </summary>
      private MapSheet()
      {
      }

      /// <summary>
      /// Copies each argument into its field with no checks, so null strings passed here replace
      /// the empty-string defaults.
      /// </summary>
      internal MapSheet(int id, decimal mianji, decimal zhouchang, string mapname,string number,decimal Class,decimal quotiety,int color,string arearname,string borough,string province, int wsp_jidu_du, int wsp_jidu_fen, int wsp_weidu_du, int wsp_weidu_fen)
      {
         _id = id;
         _mianji = mianji;
         _zhouchang = zhouchang;
         _mapname = mapname;
         _number = number;
         _class = Class;
         _quotiety = quotiety;
         _color = color;
         _arearname = arearname;
         _borough = borough;
         _province = province;

         // Start coordinates are stored as whole degrees and whole minutes, with no seconds part.
         _wsp_jidu_du = wsp_jidu_du;
         _wsp_jidu_fen = wsp_jidu_fen;
         _wsp_weidu_du = wsp_weidu_du;
         _wsp_weidu_fen = wsp_weidu_fen;
      }
   }

}
