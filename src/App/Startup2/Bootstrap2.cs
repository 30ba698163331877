namespace App.Startup2
{
    /// <summary>一层与其部件名称：按名称分组后写成楼层范围（FloorAreaReport.FormatFloorRanges）。</summary>
    public class Bootstrap2
    {
        public int Index;
        public string Title;
    }
}
