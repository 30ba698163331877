namespace RalvoDor
{
    /// <summary>
    /// 通用字典记录
    /// </summary>
    public class 字典项
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string 编码;
        /// <summary>
        /// 名称
        /// </summary>
        public string 名称;

        /// <summary>
        /// 备注说明
        /// </summary>
        public string 说明;
    }
}
