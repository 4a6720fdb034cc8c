namespace BudgetCompile.Library
{
    /// <summary>
    /// Members take 0 to 7 in declaration order, so inserting or reordering members renumbers every
    /// later state.
    /// </summary>
    public enum CostDtyState
    {
        /// <summary>
        /// 随便一个状态，非选择非获取数据，无效
        /// </summary>
        None,

        /// <summary>
        /// 打开1级页，只读
        /// </summary>
        OneOnlyRead,

        /// <summary>
        /// 打开2级添加，1级增加按钮
        /// </summary>
        OneNextAddOR,

        /// <summary>
        /// 打开2级页，只读
        /// </summary>
        TwoOnlyRead, 

        /// <summary>
        /// 打开2级页，当前项可编辑删减
        /// </summary>
        TwoThisDelEdit,

        /// <summary>
        /// 打开3级添加，2级页可增加，1级可增加
        /// </summary>
        TwoNextAddOR,

        /// <summary>
        /// 打开3级页，只读
        /// </summary>
        ThreeOnlyRead,

        /// <summary>
        /// 打开3级页，当前项可编辑删减
        /// </summary>
        ThreeThisDelEdit, 
    }
}
