namespace Sky.Script
{
    /// <summary>Sky.Script's horizontal alignment (lost); the values are NPOI's HorizontalAlignment.</summary>
    public enum 水平
    {
        常规 = 0,
        靠左 = 1,
        居中 = 2,
        靠右 = 3,
    }
}
