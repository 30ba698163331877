namespace RalvoDor
{
    /// <summary>
    /// 构筑物类型
    /// </summary>
    public class jzwType
    {
        /// <summary>
        /// 非建筑物
        /// </summary>
        public static string 非建筑物;
        /// <summary>
        /// 房屋
        /// </summary>
        public static string 房屋;
        /// <summary>
        /// 其他设施
        /// </summary>
        public static string 其他设施;
        /// <summary>
        /// 房屋附属设施
        /// </summary>
        public static string 房屋附属;
        /// <summary>
        /// Runs once before any field is first read, so all labels are set by then.
        /// </summary>
        static jzwType()
        {
            非建筑物 = "非建筑物";
            房屋 = "房屋";
            // Stores the full label "房屋附属设施", not the shorter field name.
            房屋附属 = "房屋附属设施";
            其他设施="其他设施";
        }
    }
}
