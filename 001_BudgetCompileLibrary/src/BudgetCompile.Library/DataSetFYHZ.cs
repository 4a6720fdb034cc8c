// The generated parts of the typed DataSet DataSetFYHZ (项目汇总) that the other fragments lack:
// the DataSet itself, DataTableFYHZDataTable's column fields and members (its InitClass is in DataSetFYHZ.DataTableFYHZColumns.Designer.cs),
// the row classes, and DataTableGZSDHZDataTable (columns from LPrjBgtHelp.linetoshowProjectGZSDHZs and ExportExcel.GetProGZSDHZExcelReport).
#pragma warning disable 1591
namespace BudgetCompile.Library {

    public partial class DataSetFYHZ : global::System.Data.DataSet {

        /// <summary>
        /// Backing field for the DataTableFYHZ property. The constructor creates it once, and
        /// nothing here replaces it.
        /// </summary>
        private DataTableFYHZDataTable tableDataTableFYHZ;

        /// <summary>
        /// Backing field for the DataTableGZSDHZ property. Like the other table, the constructor
        /// creates it once.
        /// </summary>
        private DataTableGZSDHZDataTable tableDataTableGZSDHZ;

        /// <summary>
        /// Builds both typed tables and registers them with the DataSet. DataTableFYHZ is added
        /// first, so with no later additions it is Tables[0] and DataTableGZSDHZ is Tables[1].
        /// </summary>
        public DataSetFYHZ() {
            this.DataSetName = "DataSetFYHZ";
            // Namespace used when the DataSet is written to or read from XML. It has no effect on
            // in-memory use of the tables.
            this.Namespace = "http://tempuri.org/DataSetFYHZ.xsd";
            this.tableDataTableFYHZ = new DataTableFYHZDataTable();
            // Adding through base.Tables makes the typed table part of this DataSet, so the
            // DataSet's Clear, Copy and XML output include it.
            base.Tables.Add(this.tableDataTableFYHZ);
            this.tableDataTableGZSDHZ = new DataTableGZSDHZDataTable();
            base.Tables.Add(this.tableDataTableGZSDHZ);
        }

        /// <summary>
        /// Typed accessor that returns the same table instance on every call, so rows added through
        /// it stay in this DataSet.
        /// </summary>
        public DataTableFYHZDataTable DataTableFYHZ {
            get {
                return this.tableDataTableFYHZ;
            }
        }

        /// <summary>
        /// Typed accessor for the second table, with the same single instance as the first.
        /// </summary>
        public DataTableGZSDHZDataTable DataTableGZSDHZ {
            get {
                return this.tableDataTableGZSDHZ;
            }
        }

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class DataTableFYHZDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

            /// <summary>
            /// One field per report column. Sub-items with a repeated label, such as 其它 or 设计审查,
            /// stay distinct through their prefixes (_column3_其它, _column7_其它, _column_3_其它,
            /// _column__6_其它 and so on). A DataTable rejects two columns with the same name.
            /// </summary>
            private global::System.Data.DataColumn column序号;
            private global::System.Data.DataColumn column项目名称;
            private global::System.Data.DataColumn column项目类型;
            private global::System.Data.DataColumn column项目所处阶段;
            private global::System.Data.DataColumn column支出合计;
            private global::System.Data.DataColumn _column一_人员费;
            private global::System.Data.DataColumn _column二_办公费;
            private global::System.Data.DataColumn _column三_印刷费;
            private global::System.Data.DataColumn _column1_报告印刷;
            private global::System.Data.DataColumn _column2_其他印刷;
            private global::System.Data.DataColumn _column3_其它;
            private global::System.Data.DataColumn _column四_水电暖费;
            private global::System.Data.DataColumn _column1_水费;
            private global::System.Data.DataColumn _column2_电费;
            private global::System.Data.DataColumn _column3_供暖费;
            private global::System.Data.DataColumn _column五_邮电费;
            private global::System.Data.DataColumn _column六_交通费;
            private global::System.Data.DataColumn _column1_租用费;
            private global::System.Data.DataColumn _column2_燃料费;
            private global::System.Data.DataColumn _column3_维修费;
            private global::System.Data.DataColumn _column4_过路过桥费;
            private global::System.Data.DataColumn _column5_保险费;
            private global::System.Data.DataColumn _column6_安全奖励费;
            private global::System.Data.DataColumn _column7_其它;
            private global::System.Data.DataColumn _column七_差旅费;
            private global::System.Data.DataColumn _column八_会议费;
            private global::System.Data.DataColumn _column1_设计审查;
            private global::System.Data.DataColumn _column2_成果验收;
            private global::System.Data.DataColumn _column_3_其它;
            private global::System.Data.DataColumn _column九_专用材料和燃料费;
            private global::System.Data.DataColumn _column1_原材料;
            private global::System.Data.DataColumn _column2_专用管材;
            private global::System.Data.DataColumn _column3_低值易耗品;
            private global::System.Data.DataColumn _column4_技术资料;
            private global::System.Data.DataColumn _column5_专用燃料费;
            private global::System.Data.DataColumn _column6_其它;
            private global::System.Data.DataColumn _column十_咨询劳务费;
            private global::System.Data.DataColumn _column_1_设计审查;
            private global::System.Data.DataColumn _column_2_成果验收;
            private global::System.Data.DataColumn _column3_临时聘用人员;
            private global::System.Data.DataColumn _column4_野外雇工;
            private global::System.Data.DataColumn _column5_其它;
            private global::System.Data.DataColumn _column十一_委托业务费;
            private global::System.Data.DataColumn _column1_协作研究费;
            private global::System.Data.DataColumn _column2_测试费;
            private global::System.Data.DataColumn _column3_施工费;
            private global::System.Data.DataColumn _column4_加工费;
            private global::System.Data.DataColumn _column5_软件研制费;
            private global::System.Data.DataColumn _column_6_其它;
            private global::System.Data.DataColumn _column十二_设备使用和购置费;
            private global::System.Data.DataColumn _column1_专用设备购置;
            private global::System.Data.DataColumn _column2_专用设备折旧;
            private global::System.Data.DataColumn _column3_专用设备租赁;
            private global::System.Data.DataColumn _column4_专用软件购置;
            private global::System.Data.DataColumn _column_5_其它;
            private global::System.Data.DataColumn _column十三_维修费;
            private global::System.Data.DataColumn _column十四_其他费用;
            private global::System.Data.DataColumn _column1_土地及青苗补偿费;
            private global::System.Data.DataColumn _column_1_临时性土地占用;
            private global::System.Data.DataColumn _column_2_青苗树木赔偿;
            private global::System.Data.DataColumn _column_3_临时性设施拆建;
            private global::System.Data.DataColumn _column_4_其它;
            private global::System.Data.DataColumn _column2_招待费;
            private global::System.Data.DataColumn _column3_劳动保护费;
            private global::System.Data.DataColumn _column4_人身意外伤害险;
            private global::System.Data.DataColumn _column5_出国费;
            private global::System.Data.DataColumn _column__6_其它;

            /// <summary>
            /// Sets the table name before any columns are built. BeginInit/EndInit keep the table
            /// in initialization mode while InitClass sets up its columns.
            /// </summary>
            public DataTableFYHZDataTable() {
                this.TableName = "DataTableFYHZ";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Number of entries in Rows. This count includes rows marked Deleted until their
            /// changes are accepted.
            /// </summary>
            public int Count {
                get {
                    return base.Rows.Count;
                }
            }

            /// <summary>
            /// Typed indexer over Rows. The cast holds because NewRowFromBuilder only creates
            /// DataTableFYHZRow objects. An index outside 0..Count-1 throws from Rows.
            /// </summary>
            public DataTableFYHZRow this[int index] {
                get {
                    return ((DataTableFYHZRow)(base.Rows[index]));
                }
            }

            /// <summary>
            /// Attaches a row made by NewDataTableFYHZRow. Until this call the row is detached and
            /// does not appear in Count.
            /// </summary>
            public void AddDataTableFYHZRow(DataTableFYHZRow row) {
                base.Rows.Add(row);
            }

            public DataTableFYHZRow NewDataTableFYHZRow() {
                // base.NewRow calls NewRowFromBuilder below, which is why the cast succeeds. The
                // returned row has the table's columns but is not yet in Rows.
                return ((DataTableFYHZRow)(base.NewRow()));
            }

            /// <summary>
            /// Enumerates Rows, so foreach over the table yields row objects that can be cast to
            /// DataTableFYHZRow.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return base.Rows.GetEnumerator();
            }

            /// <summary>
            /// Lets DataTable.Clone and Copy produce a DataTableFYHZDataTable instead of a plain
            /// DataTable, so copies keep the typed members.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new DataTableFYHZDataTable();
            }

            /// <summary>
            /// Row factory the base uses for every new or loaded row, so every row in this table is
            /// a DataTableFYHZRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new DataTableFYHZRow(builder);
            }

            /// <summary>
            /// Tells the base which row type to use when it builds row arrays, for example the
            /// result of Select. Those arrays can therefore be cast to DataTableFYHZRow[].
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(DataTableFYHZRow);
            }
        }

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class DataTableGZSDHZDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

            /// <summary>
            /// Fields for the 18 columns built in InitClass below. Each field is assigned once
            /// there and added to Columns in the same order.
            /// </summary>
            private global::System.Data.DataColumn column序号;
            private global::System.Data.DataColumn column项目名称;
            private global::System.Data.DataColumn column项目类型;
            private global::System.Data.DataColumn column项目所处阶段;
            private global::System.Data.DataColumn column支出合计;
            private global::System.Data.DataColumn column地形测绘;
            private global::System.Data.DataColumn column地质测量;
            private global::System.Data.DataColumn column物探;
            private global::System.Data.DataColumn column化探;
            private global::System.Data.DataColumn column遥感;
            private global::System.Data.DataColumn column钻探;
            private global::System.Data.DataColumn column坑探;
            private global::System.Data.DataColumn column浅井;
            private global::System.Data.DataColumn column槽探;
            private global::System.Data.DataColumn column岩矿测试;
            private global::System.Data.DataColumn column其他地质工作;
            private global::System.Data.DataColumn column工地建筑;
            private global::System.Data.DataColumn column专用仪器设备费;

            /// <summary>
            /// Built the same way as the other table: the name is set first, then InitClass runs
            /// inside BeginInit/EndInit.
            /// </summary>
            public DataTableGZSDHZDataTable() {
                this.TableName = "DataTableGZSDHZ";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// As with the other table, this count includes rows in the Deleted state until their
            /// changes are accepted.
            /// </summary>
            public int Count {
                get {
                    return base.Rows.Count;
                }
            }

            /// <summary>
            /// The cast is valid because NewRowFromBuilder creates only DataTableGZSDHZRow objects.
            /// </summary>
            public DataTableGZSDHZRow this[int index] {
                get {
                    return ((DataTableGZSDHZRow)(base.Rows[index]));
                }
            }

            /// <summary>
            /// The row should come from NewDataTableGZSDHZRow on this table and must not already be
            /// attached; DataRowCollection.Add throws otherwise.
            /// </summary>
            public void AddDataTableGZSDHZRow(DataTableGZSDHZRow row) {
                base.Rows.Add(row);
            }

            /// <summary>
            /// Returns a detached typed row with all 18 columns. Its cells stay DBNull until they
            /// are assigned.
            /// </summary>
            public DataTableGZSDHZRow NewDataTableGZSDHZRow() {
                return ((DataTableGZSDHZRow)(base.NewRow()));
            }

            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return base.Rows.GetEnumerator();
            }

            /// <summary>
            /// Keeps Clone and Copy typed for this table.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new DataTableGZSDHZDataTable();
            }

            /// <summary>
            /// Ensures every row created for this table is a DataTableGZSDHZRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new DataTableGZSDHZRow(builder);
            }

            /// <summary>
            /// Makes row arrays built by the base, such as Select results, castable to
            /// DataTableGZSDHZRow[].
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(DataTableGZSDHZRow);
            }

            // as LPrjBgtHelp.linetoshowProjectGZSDHZs fills them: 0-3 序号/名称/类型/阶段, 4 GZSD this-year total,
            // 5-15 GZSD codes G01-G05, G07-G12 (names as in ConnextMSystemMSExcel.GetMSGZSDCode), 16 GDJZ_Dgree_Budget, 17 GetSumSBGZF.
            private void InitClass() {
                // The null third argument is the column expression, so every column stores values
                // rather than computing them. MappingType.Element writes each value as an XML
                // child element. 序号 is typed int, so assigning a value that cannot be converted to
                // int throws.
                this.column序号 = new global::System.Data.DataColumn("序号", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column序号);
                this.column项目名称 = new global::System.Data.DataColumn("项目名称", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column项目名称);
                this.column项目类型 = new global::System.Data.DataColumn("项目类型", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column项目类型);
                this.column项目所处阶段 = new global::System.Data.DataColumn("项目所处阶段", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column项目所处阶段);
                // From index 4 on, every column is decimal, so amounts keep exact decimal values
                // rather than floating-point approximations.
                this.column支出合计 = new global::System.Data.DataColumn("支出合计", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column支出合计);
                this.column地形测绘 = new global::System.Data.DataColumn("地形测绘", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column地形测绘);
                this.column地质测量 = new global::System.Data.DataColumn("地质测量", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column地质测量);
                this.column物探 = new global::System.Data.DataColumn("物探", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column物探);
                this.column化探 = new global::System.Data.DataColumn("化探", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column化探);
                this.column遥感 = new global::System.Data.DataColumn("遥感", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column遥感);
                this.column钻探 = new global::System.Data.DataColumn("钻探", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column钻探);
                this.column坑探 = new global::System.Data.DataColumn("坑探", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column坑探);
                this.column浅井 = new global::System.Data.DataColumn("浅井", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column浅井);
                this.column槽探 = new global::System.Data.DataColumn("槽探", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column槽探);
                this.column岩矿测试 = new global::System.Data.DataColumn("岩矿测试", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column岩矿测试);
                this.column其他地质工作 = new global::System.Data.DataColumn("其他地质工作", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column其他地质工作);
                this.column工地建筑 = new global::System.Data.DataColumn("工地建筑", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column工地建筑);
                // This is the 18th and last column. Adding, removing or reordering columns shifts
                // the positional indexes that the fill order above depends on.
                this.column专用仪器设备费 = new global::System.Data.DataColumn("专用仪器设备费", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column专用仪器设备费);
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class DataTableFYHZRow : global::System.Data.DataRow {

            /// <summary>
            /// Internal, so callers get rows only through the table's NewRowFromBuilder and never
            /// construct them directly.
            /// </summary>
            internal DataTableFYHZRow(global::System.Data.DataRowBuilder rb) :
                    base(rb) {
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class DataTableGZSDHZRow : global::System.Data.DataRow {

            /// <summary>
            /// Internal for the same reason: rows come only from
            /// DataTableGZSDHZDataTable.NewRowFromBuilder.
            /// </summary>
            internal DataTableGZSDHZRow(global::System.Data.DataRowBuilder rb) :
                    base(rb) {
            }
        }

        /// <summary>
        ///Row event argument class.
        ///</summary>
        public partial class DataTableFYHZRowChangeEvent : global::System.EventArgs {

            /// <summary>
            /// Row captured at construction. Nothing in this class changes it afterwards.
            /// </summary>
            private DataTableFYHZRow eventRow;

            /// <summary>
            /// DataRowAction captured at construction, such as Add, Change or Delete.
            /// </summary>
            private global::System.Data.DataRowAction eventAction;

            /// <summary>
            /// Plain carrier for the changed row and the action that was applied to it.
            /// </summary>
            public DataTableFYHZRowChangeEvent(DataTableFYHZRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            public DataTableFYHZRow Row {
                get {
                    return this.eventRow;
                }
            }

            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        public partial class DataTableGZSDHZRowChangeEvent : global::System.EventArgs {

            private DataTableGZSDHZRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            /// <summary>
            /// Same shape as DataTableFYHZRowChangeEvent, for rows of the GZSD table.
            /// </summary>
            public DataTableGZSDHZRowChangeEvent(DataTableGZSDHZRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
    }
}
#pragma warning restore 1591
