/*
 * Builds read-only lists of MapSheet items for a rectangle given by eight integer bounds, and
 * caches each list in a static dictionary keyed by those bounds. Each public GetMapSheetList
 * overload sets the static _issinglesystem flag and then calls DataPortal.Fetch. One path filters
 * a DataTable held in _dqtzxstable; the other runs a stored procedure. Both fetch paths fill the
 * list, serialize it into _content, set _iszip and empty the items, so the factory must
 * deserialize _content to get the filled copy it caches and returns. MapDataList is a separate
 * serializable holder for a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Csla;
using Csla.Data;
using BudgetCompile.Library.Help;
using System.Data.SqlClient;
using System.Data;

namespace BudgetCompile.Library.Map
{
    [Serializable()]
    public class MapSheetList : ReadOnlyListBase<MapSheetList, MapSheet>
    {
        /// <summary>
        /// CSLA's DataPortal still reaches this constructor by reflection when it creates the
        /// instance to fetch into.
        /// </summary>
        private MapSheetList()
        { /* require use of factory method */ }

        /// <summary>
        /// Holds the first non-empty table passed to the DataTable overload. It is assigned only
        /// while null, and InvalidateCache does not reset it, so later tables are never used.
        /// </summary>
        static private DataTable _dqtzxstable = null;
        /// <summary>
        /// Read by DataPortal_Fetch to choose the table path (true) or the stored-procedure path
        /// (false). Each overload sets it just before fetching, so it reflects only the most recent
        /// uncached call.
        /// </summary>
        static private bool _issinglesystem = true;

        /// <summary>
        /// Returns the cached list for these bounds and fetches through the stored-procedure path
        /// only on a cache miss. The cache entry is shared with the DataTable overload, because the
        /// key holds only the eight integers.
        /// </summary>
        static public MapSheetList GetMapSheetList(int ws_jingdu_du, int ws_jingdu_fen, int ws_weidu_du, int ws_weidu_fen, int en_jingdu_du, int en_jingdu_fen, int en_weidu_du, int en_weidu_fen)
        {
            // Creates the cache lazily, including after InvalidateCache has set it to null.
            if (_mapsheets == null)
            {
                _mapsheets = new Dictionary<string, MapSheetList>();
            }

            // Joins the eight values with '@' in parameter order, so 116, 30, 39, 50, 117, 0, 40,
            // 10 gives "116@30@39@50@117@0@40@10". The separator keeps pairs such as 1,12 and 11,2
            // from producing the same key.
            string key = ws_jingdu_du.ToString() + "@" + ws_jingdu_fen.ToString() + "@" + ws_weidu_du.ToString() + "@" + ws_weidu_fen.ToString() + "@"
                       + en_jingdu_du.ToString() + "@" + en_jingdu_fen.ToString() + "@" + en_weidu_du.ToString() + "@" + en_weidu_fen.ToString();
            if (!_mapsheets.ContainsKey(key))
            {
                // Set before Fetch so that DataPortal_Fetch hands off to else_DataPortal_Fetch.
                _issinglesystem = false;
                MapSheetList mapsheets = DataPortal.Fetch<MapSheetList>(new FilteredCriteria(ws_jingdu_du, ws_jingdu_fen, ws_weidu_du, ws_weidu_fen, en_jingdu_du, en_jingdu_fen, en_weidu_du, en_weidu_fen));
                if (mapsheets != null)
                {
                    // A freshly fetched instance carries its items only inside _content.
                    // Deserializing it yields the filled copy, whose _iszip is false.
                    if (mapsheets._iszip)
                    {
                        mapsheets = ObjTransf.LoadObjFromBinarystring<MapSheetList>(mapsheets._content);
                    }
                }
                
                // The result is stored even when it is null, so that null is returned for this key
                // until InvalidateCache runs.
                _mapsheets.Add(key, mapsheets);
            }                   
            return _mapsheets[key];
        }

        /// <summary>
        /// Uses the same caching as the other overload but fetches by filtering dqtzxs in memory.
        /// When the table is null or has no rows, it returns null without touching the cache.
        /// </summary>
        static public MapSheetList GetMapSheetList(DataTable dqtzxs, int ws_jingdu_du, int ws_jingdu_fen, int ws_weidu_du, int ws_weidu_fen, int en_jingdu_du, int en_jingdu_fen, int en_weidu_du, int en_weidu_fen)
        {
            if (dqtzxs == null || dqtzxs.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                // Only the first table ever supplied is kept, so a different table passed later is
                // not used for filtering.
                if (_dqtzxstable == null)
                {
                    _dqtzxstable = dqtzxs;
                }
            }
            if (_mapsheets == null)
            {
                _mapsheets = new Dictionary<string, MapSheetList>();
            }
            string key = ws_jingdu_du.ToString() + "@" + ws_jingdu_fen.ToString() + "@" + ws_weidu_du.ToString() + "@" + ws_weidu_fen.ToString() + "@"
                       + en_jingdu_du.ToString() + "@" + en_jingdu_fen.ToString() + "@" + en_weidu_du.ToString() + "@" + en_weidu_fen.ToString();
            // On a cache hit, the cached list is returned even if the other overload filled it.
            if (!_mapsheets.ContainsKey(key))
            {
                // Selects the in-memory DataTable path in DataPortal_Fetch.
                _issinglesystem = true;
                MapSheetList mapsheets = DataPortal.Fetch<MapSheetList>(new FilteredCriteria(ws_jingdu_du, ws_jingdu_fen, ws_weidu_du, ws_weidu_fen, en_jingdu_du, en_jingdu_fen, en_weidu_du, en_weidu_fen));
                if (mapsheets != null)
                {
                    if (mapsheets._iszip)
                    {
                        mapsheets = ObjTransf.LoadObjFromBinarystring<MapSheetList>(mapsheets._content);
                    }
                }
                
                _mapsheets.Add(key, mapsheets);
            }
            
            return _mapsheets[key];
        }
        /// <summary>
        /// Drops every cached list so the next call of either overload fetches again. _dqtzxstable
        /// keeps its value.
        /// </summary>
        static public void InvalidateCache()
        {
            _mapsheets = null;
        }

        /// <summary>
        /// Holds the serialized string form of the filled list on a freshly fetched instance. The
        /// factory methods turn it back into a list.
        /// </summary>
        private string _content = string.Empty;
        /// <summary>
        /// Criteria passed to DataPortal.Fetch. It is serializable so it can cross the data portal,
        /// and its type is what CSLA uses to route the call to DataPortal_Fetch(FilteredCriteria).
        /// </summary>
        [Serializable()]
        private class FilteredCriteria
        {
            private int ws_jingdu_du;
            private int ws_jingdu_fen;
            private int ws_weidu_du;
            private int ws_weidu_fen;
            private int en_jingdu_du;
            private int en_jingdu_fen;
            private int en_weidu_du;
            private int en_weidu_fen;
            public int Ws_jingdu_du
            {
                get { return ws_jingdu_du; }
            }
            public int Ws_jingdu_fen
            {
                get { return ws_jingdu_fen; }
            }
            public int Ws_weidu_du
            {
                get { return ws_weidu_du; }
            }
            public int Ws_weidu_fen
            {
                get { return ws_weidu_fen; }
            }
            public int En_jingdu_du
            {
                get { return en_jingdu_du; }
            }
            public int En_jingdu_fen
            {
                get { return en_jingdu_fen; }
            }
            public int En_weidu_du
            {
                get { return en_weidu_du; }
            }
            public int En_weidu_fen
            {
                get { return en_weidu_fen; }
            }
            public FilteredCriteria(int ws_jingdu_du, int ws_jingdu_fen, int ws_weidu_du, int ws_weidu_fen, int en_jingdu_du, int en_jingdu_fen, int en_weidu_du, int en_weidu_fen)
            {
                this.ws_jingdu_du = ws_jingdu_du;
                this.ws_jingdu_fen = ws_jingdu_fen;
                this.ws_weidu_du = ws_weidu_du;
                this.ws_weidu_fen = ws_weidu_fen;
                this.en_jingdu_du = en_jingdu_du;
                this.en_jingdu_fen = en_jingdu_fen;
                this.en_weidu_du = en_weidu_du;
                this.en_weidu_fen = en_weidu_fen;
            }
        }

        /// <summary>
        /// Fills the list from _dqtzxstable, or hands off to else_DataPortal_Fetch when
        /// _issinglesystem is false. Both paths end the same way, leaving the items only in
        /// _content.
        /// </summary>
        private void DataPortal_Fetch(FilteredCriteria criteria)
        {
            if (!_issinglesystem)
            {
                else_DataPortal_Fetch(criteria);
                return;
            }
            // Suppresses ListChanged events during the bulk adds. They are turned back on after
            // the list is locked.
            this.RaiseListChangedEvents = false;

            // Turns each du/fen pair into one count, du times 60 plus fen, so 116 and 30 give
            // 6990. The filter below compares these counts with JINGDU_VALUE and WEIDU_VALUE.
            int wsjd = criteria.Ws_jingdu_du * 60 + criteria.Ws_jingdu_fen;
            int wswd = criteria.Ws_weidu_du * 60 + criteria.Ws_weidu_fen;
            int enjd = criteria.En_jingdu_du * 60 + criteria.En_jingdu_fen;
            int enwd = criteria.En_weidu_du * 60 + criteria.En_weidu_fen;

            // The list must be writable for Add, and it is locked again once all items are in.
            this.IsReadOnly = false;

            // Matches rows whose JINGDU_VALUE lies between the ws and en counts and whose
            // WEIDU_VALUE does the same, both bounds inclusive. The numbers are quoted inside the
            // filter expression.
            DataRow[] dataRows = _dqtzxstable.Select("JINGDU_VALUE >= '" + wsjd + "' and WEIDU_VALUE >= '" + wswd + "'and JINGDU_VALUE <= '" + enjd + "'and WEIDU_VALUE <= '" + enwd + "'");

            // Track the extremes of columns 10 and 13 across the matched rows. If no row matched,
            // they stay 0, and the follow-up selects then search for that value.
            int jdmax = 0;
            int jdmin = 0;
            int wdmax = 0;
            int wdmin = 0;
            bool isfirst = true;

            foreach (DataRow row in dataRows)
            {
                // The first row seeds all four extremes, so the starting value of 0 does not pull
                // the minimums down.
                if (isfirst)
                {
                    jdmax = (int)row[10];
                    jdmin = (int)row[10];

                    wdmax = (int)row[13];
                    wdmin = (int)row[13];
                    isfirst = false;
                }
                else
                {

                    jdmax = ((int)row[10]) >= jdmax ? (int)row[10] : jdmax;
                    jdmin = ((int)row[10]) <= jdmin ? (int)row[10] : jdmin;
                    wdmax = ((int)row[13]) >= wdmax ? (int)row[13] : wdmax;
                    wdmin = ((int)row[13]) <= wdmin ? (int)row[13] : wdmin;
                }
                // Every matched row is added, in the order Select returns them.
                MapSheet mapsheet = GetMapSheetValue(row);
                this.Add(mapsheet);
            }

            // After the full set, up to four more sheets are appended. Each is the first matched
            // row holding an extreme: largest JINGDU_VALUE, smallest WEIDU_VALUE, smallest
            // JINGDU_VALUE, then largest WEIDU_VALUE. These rows pass the same range filter, so
            // they appear in the list twice, and their order mirrors the four single-row result
            // sets of the stored-procedure path.
            dataRows = _dqtzxstable.Select("JINGDU_VALUE >= '" + wsjd + "' and WEIDU_VALUE >= '" + wswd + "'and JINGDU_VALUE <= '" + enjd + "'and WEIDU_VALUE <= '" + enwd + "'" + "and JINGDU_VALUE = '" + jdmax + "'");
            if (dataRows.Length > 0)
            {
                MapSheet jdmaxsheet = GetMapSheetValue(dataRows[0]);
                this.Add(jdmaxsheet);
            }
            dataRows = _dqtzxstable.Select("JINGDU_VALUE >= '" + wsjd + "' and WEIDU_VALUE >= '" + wswd + "'and JINGDU_VALUE <= '" + enjd + "'and WEIDU_VALUE <= '" + enwd + "'" + "and WEIDU_VALUE = '" + wdmin + "'");
            if (dataRows.Length > 0)
            {
                MapSheet wdminsheet = GetMapSheetValue(dataRows[0]);
                this.Add(wdminsheet);
            }
            dataRows = _dqtzxstable.Select("JINGDU_VALUE >= '" + wsjd + "' and WEIDU_VALUE >= '" + wswd + "'and JINGDU_VALUE <= '" + enjd + "'and WEIDU_VALUE <= '" + enwd + "'" + "and JINGDU_VALUE = '" + jdmin + "'");
            if (dataRows.Length > 0)
            {
                MapSheet jdminsheet = GetMapSheetValue(dataRows[0]);
                this.Add(jdminsheet);
            }
            dataRows = _dqtzxstable.Select("JINGDU_VALUE >= '" + wsjd + "' and WEIDU_VALUE >= '" + wswd + "'and JINGDU_VALUE <= '" + enjd + "'and WEIDU_VALUE <= '" + enwd + "'" + "and WEIDU_VALUE = '" + wdmax + "'");
            if (dataRows.Length > 0)
            {
                MapSheet wdmaxsheet = GetMapSheetValue(dataRows[0]);
                this.Add(wdmaxsheet);
            }

            this.IsReadOnly = true;
            this.RaiseListChangedEvents = true;

            // Cleared before serializing so the serialized copy has _iszip false and an empty
            // _content. The factory can then return that copy without unpacking it again.
            _iszip = false;
            _content = string.Empty;
            _content = ObjTransf.GetObjBtyesFormatString<MapSheetList>(this);
            // Marks this instance as carrying its items in _content.
            _iszip = true;
            // Clears through Items, the wrapped inner list, so the IsReadOnly set above does not
            // block it. The instance the portal returns then holds no items, only _content.
            this.Items.Clear();
        }

        /// <summary>
        /// Builds a MapSheet from column positions, in the same argument order the stored-procedure
        /// path uses by column name. The direct casts need each column to hold exactly that type,
        /// so a DBNull value throws InvalidCastException. Columns 10 and 13 are not passed here.
        /// </summary>
        private MapSheet GetMapSheetValue(DataRow row)
        {
            return new MapSheet((int)row[0], (decimal)row[2], (decimal)row[3], (string)row[14], (string)row[1], (decimal)row[5], (decimal)row[6], (int)row[7]
                                 , (string)row[4], (string)row[16], (string)row[15], (int)row[8], (int)row[9], (int)row[11], (int)row[12]);
        }

        #region 兼容
        /// <summary>
        /// True on an instance straight from a fetch, which tells the factory to rebuild the list
        /// from _content.
        /// </summary>
        bool _iszip;
        /// <summary>
        /// Static cache shared by both overloads and keyed by the '@'-joined bounds. It is null
        /// until first use and again after InvalidateCache.
        /// </summary>
        static Dictionary<string, MapSheetList> _mapsheets;
        /// <summary>
        /// Fills the list from the prApp_ArearDgrees_ByJW_Select stored procedure on the default
        /// budget standard connection. The eight bounds are passed as they are, without the
        /// times-60 step.
        /// </summary>
        private void else_DataPortal_Fetch(FilteredCriteria criteria)
        {
            this.RaiseListChangedEvents = false;
            using (SqlConnection connection = new SqlConnection(Database.DefaultBudgetStandardConnection))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "prApp_ArearDgrees_ByJW_Select";
                    command.Parameters.AddWithValue("@WSP_JIDU_DU", criteria.Ws_jingdu_du);
                    command.Parameters.AddWithValue("@WSP_JIDU_FEN", criteria.Ws_jingdu_fen);
                    command.Parameters.AddWithValue("@WSP_WEIDU_DU", criteria.Ws_weidu_du);
                    command.Parameters.AddWithValue("@WSP_WEIDU_FEN", criteria.Ws_weidu_fen);
                    command.Parameters.AddWithValue("@ENP_JIDU_DU", criteria.En_jingdu_du);
                    command.Parameters.AddWithValue("@ENP_JIDU_FEN", criteria.En_jingdu_fen);
                    command.Parameters.AddWithValue("@ENP_WEIDU_DU", criteria.En_weidu_du);
                    command.Parameters.AddWithValue("@ENP_WEIDU_FEN", criteria.En_weidu_fen);

                    // Reads columns by name, so column order in the result sets does not matter.
                    // The first result set supplies every sheet for the bounds.
                    using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
                    {

                        this.IsReadOnly = false;
                        while (dr.Read())
                        {
                            MapSheet mapsheet = new MapSheet(
                                                    dr.GetInt32("ID"),
                                                    dr.GetDecimal("MIANJI"),
                                                    dr.GetDecimal("ZHOUCHANG"),
                                                    dr.GetString("MAPNAME"),
                                                    dr.GetString("M_NUMBER"),
                                                    dr.GetDecimal("CLASS"),
                                                    dr.GetDecimal("QUOTIETY"),
                                                    dr.GetInt32("COLOR"),
                                                    dr.GetString("AREANAME"),
                                                    dr.GetString("BOROUGH"),
                                                    dr.GetString("PROVINCE"),
                                                    dr.GetInt32("WSP_JIDU_DU"),
                                                    dr.GetInt32("WSP_JIDU_FEN"),
                                                    dr.GetInt32("WSP_WEIDU_DU"),
                                                    dr.GetInt32("WSP_WEIDU_FEN"));
                            this.Add(mapsheet);
                        }
                        // Each of the next four result sets contributes at most its first row. If
                        // the procedure returns fewer sets, NextResult returns false and the
                        // following Read finds no row, so that sheet is skipped.
                        dr.NextResult();

                        if (dr.Read())
                        {
                            MapSheet mapsheet = new MapSheet(
                                                    dr.GetInt32("ID"),
                                                    dr.GetDecimal("MIANJI"),
                                                    dr.GetDecimal("ZHOUCHANG"),
                                                    dr.GetString("MAPNAME"),
                                                    dr.GetString("M_NUMBER"),
                                                    dr.GetDecimal("CLASS"),
                                                    dr.GetDecimal("QUOTIETY"),
                                                    dr.GetInt32("COLOR"),
                                                    dr.GetString("AREANAME"),
                                                    dr.GetString("BOROUGH"),
                                                    dr.GetString("PROVINCE"),
                                                    dr.GetInt32("WSP_JIDU_DU"),
                                                    dr.GetInt32("WSP_JIDU_FEN"),
                                                    dr.GetInt32("WSP_WEIDU_DU"),
                                                    dr.GetInt32("WSP_WEIDU_FEN"));
                            this.Add(mapsheet);
                        }
                        dr.NextResult();

                        if (dr.Read())
                        {
                            MapSheet mapsheet = new MapSheet(
                                                    dr.GetInt32("ID"),
                                                    dr.GetDecimal("MIANJI"),
                                                    dr.GetDecimal("ZHOUCHANG"),
                                                    dr.GetString("MAPNAME"),
                                                    dr.GetString("M_NUMBER"),
                                                    dr.GetDecimal("CLASS"),
                                                    dr.GetDecimal("QUOTIETY"),
                                                    dr.GetInt32("COLOR"),
                                                    dr.GetString("AREANAME"),
                                                    dr.GetString("BOROUGH"),
                                                    dr.GetString("PROVINCE"),
                                                    dr.GetInt32("WSP_JIDU_DU"),
                                                    dr.GetInt32("WSP_JIDU_FEN"),
                                                    dr.GetInt32("WSP_WEIDU_DU"),
                                                    dr.GetInt32("WSP_WEIDU_FEN"));
                            this.Add(mapsheet);
                        }
                        dr.NextResult();

                        if (dr.Read())
                        {
                            MapSheet mapsheet = new MapSheet(
                                                    dr.GetInt32("ID"),
                                                    dr.GetDecimal("MIANJI"),
                                                    dr.GetDecimal("ZHOUCHANG"),
                                                    dr.GetString("MAPNAME"),
                                                    dr.GetString("M_NUMBER"),
                                                    dr.GetDecimal("CLASS"),
                                                    dr.GetDecimal("QUOTIETY"),
                                                    dr.GetInt32("COLOR"),
                                                    dr.GetString("AREANAME"),
                                                    dr.GetString("BOROUGH"),
                                                    dr.GetString("PROVINCE"),
                                                    dr.GetInt32("WSP_JIDU_DU"),
                                                    dr.GetInt32("WSP_JIDU_FEN"),
                                                    dr.GetInt32("WSP_WEIDU_DU"),
                                                    dr.GetInt32("WSP_WEIDU_FEN"));
                            this.Add(mapsheet);
                        }
                        dr.NextResult();

                        if (dr.Read())
                        {
                            MapSheet mapsheet = new MapSheet(
                                                    dr.GetInt32("ID"),
                                                    dr.GetDecimal("MIANJI"),
                                                    dr.GetDecimal("ZHOUCHANG"),
                                                    dr.GetString("MAPNAME"),
                                                    dr.GetString("M_NUMBER"),
                                                    dr.GetDecimal("CLASS"),
                                                    dr.GetDecimal("QUOTIETY"),
                                                    dr.GetInt32("COLOR"),
                                                    dr.GetString("AREANAME"),
                                                    dr.GetString("BOROUGH"),
                                                    dr.GetString("PROVINCE"),
                                                    dr.GetInt32("WSP_JIDU_DU"),
                                                    dr.GetInt32("WSP_JIDU_FEN"),
                                                    dr.GetInt32("WSP_WEIDU_DU"),
                                                    dr.GetInt32("WSP_WEIDU_FEN"));
                            this.Add(mapsheet);
                        }
                        
                        this.IsReadOnly = true;
                    }
                }
            }
            this.RaiseListChangedEvents = true;

            // Same serialize-and-clear step as the table path, so the factory methods handle both
            // results alike.
            _iszip = false;
            _content = string.Empty;
            _content = ObjTransf.GetObjBtyesFormatString<MapSheetList>(this);
            _iszip = true;
            this.Items.Clear();
        }
        #endregion
    }

    /// <summary>
    /// Serializable holder that exposes a DataTable through MapData. Its getter and setter pass the
    /// same reference through unchanged.
    /// </summary>
    [Serializable()]
    public class MapDataList
    {
         private DataTable _ds;
        public DataTable MapData
        {
            get
            {
                return _ds;
            }
            set
            {
                _ds = value;
            }
        }
    }
}
