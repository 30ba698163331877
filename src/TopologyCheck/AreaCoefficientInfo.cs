namespace TopologyCheck
{
    /// <summary>
    /// 建筑物的面积系数文本（jzw建筑物.mjxs面积系数）
    /// </summary>
    class AreaCoefficientInfo
    {
        public string Text;

        public AreaCoefficientInfo(string text)
        {
            Text = text ?? "";
        }
    }
}
