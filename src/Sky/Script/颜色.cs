namespace Sky.Script
{
    /// <summary>Sky.Script's colours (lost): Excel's indexed palette, as NPOI numbers it (the code also casts 8, 22 and 56).</summary>
    public enum 颜色
    {
        黑色 = 8,
        白色 = 9,
        红色 = 10,
        绿色 = 11,
        蓝色 = 12,
        黄色 = 13,
        浅灰色 = 22,
        灰色 = 23,
        深灰色 = 63,
    }
}
