/*
 * Builds a POLYGON((...)) text from a list of "lat,long" strings in degree-minute-second form.
 * Each coordinate is converted to decimal degrees, and the first point is repeated at the end to
 * close the ring.
 */
using System;
using System.Collections.Generic;

namespace BudgetCompile.Library.Help
{
    public static class GeoTransf
    {
        /// <summary>
        /// 通过坐标获取css左边格式字符串
        /// </summary>
        /// <param name="geoinfo">坐标集合</param>
        /// <returns></returns>
        public static String GetLocation(List<string> geoinfo)
        {
            string locationInfo = "POLYGON((";

            // geoinfo must contain at least one entry, because geoinfo[0] is read after the loop.
            // Each entry needs a comma separating its two parts.
            int countloc = geoinfo.Count;//坐标数
            for (int i = 0; i < countloc; i++)
            {
                string[] tmp = geoinfo[i].Split(',');
                locationInfo += getLatLong(tmp[0]).ToString();
                locationInfo += " " + getLatLong(tmp[1]).ToString() + ",";
            }
            // The first point is repeated to close the ring. Example: a single entry 1°0'0",2°0'0"
            // yields "POLYGON((1 2,1 2))".
            string[] tp = geoinfo[0].Split(',');
            locationInfo += getLatLong(tp[0]).ToString();
            locationInfo += " " + getLatLong(tp[1]).ToString();

            locationInfo += "))";

            return locationInfo;
        }


        /// <summary>
        /// 经纬度转换（DFM格式转Decimal）
        /// </summary>
        /// <param name="point">经度或纬度</param>
        /// <returns></returns>
        private static Single getLatLong(string point)
        {
            // Example: 30°15'36" splits into "30", "15", "36", "" and gives 30 + 15/60 + 36/3600 =
            // 30.26. All three numeric parts must be present.
            string[] dms = point.Split(new char[] { '°', '\'', '"' });//经纬度的字符串分离

            Single degrees = float.Parse(dms[0]);
            Single minutes = float.Parse(dms[1]);
            Single seconds = float.Parse(dms[2]);
            minutes = (minutes / 60);
            seconds = (seconds / 3600);
            degrees = degrees + minutes + seconds;

            return degrees;
        }

    }
}
