/*
 * Packs the current local time, as the 64-bit DateTime.ToBinary value, into eight bytes in machine
 * byte order.
 */
using System;

namespace BudgetCompile.Library.Help
{
   public class MyTimestamp
   {
      /// <summary>
      /// 模拟数据库Sql语句时间戳
      /// </summary>
      /// <returns></returns>
       public static byte[] getTimestamp()
       {
           DateTime nowtime = DateTime.Now;
           return BitConverter.GetBytes(nowtime.ToBinary());
       }
    }
}
