namespace Sky.Script
{
    /// <summary>Sky.Script's vertical alignment (lost); the values are NPOI's VerticalAlignment.</summary>
    public enum 垂直
    {
        靠上 = 0,
        居中 = 1,
        靠下 = 2,
    }
}
