namespace Sky.Script
{
    /// <summary>Sky.Script's border line styles (lost); the values are NPOI's BorderStyle.</summary>
    public enum 样式
    {
        无 = 0,
        细线 = 1,
        单实线 = 1,
        中线 = 2,
        虚线 = 3,
        点线 = 4,
        粗线 = 5,
        双线 = 6,
    }
}
