namespace Sky.Script
{
    /// <summary>Sky.Script's text functions (lost): the ones the label builders call.</summary>
    public static class 文本
    {
        /// <summary>Characters 起 to 止 of <paramref name="text"/>, counted from 1, both included (the part that lies inside the text).</summary>
        public static string 区间截取(string text, int 起, int 止)
        {
            text = text ?? "";
            int start = System.Math.Max(起, 1) - 1;
            int end = System.Math.Min(止, text.Length);
            return end > start ? text.Substring(start, end - start) : "";
        }
    }
}
