namespace SkyGIS
{
	public static partial class o
	{
		public delegate void LoadFun();

		/// <summary>运行 fn 并计时：开始时输出 title，结束时输出 end 和用时（秒）</summary>
		public static void ForTime(LoadFun fn, string title, string end)
		{
			e.sel.OutMsg(title);
			var watch = System.Diagnostics.Stopwatch.StartNew();
			fn();
			e.sel.OutMsg(end + " " + (watch.ElapsedMilliseconds / 1000.0).ToString("0.###") + "s");
		}
	}
}
