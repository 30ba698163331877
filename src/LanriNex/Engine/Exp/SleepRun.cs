using System;

namespace LanriNex.Engine.Exp
{
	/// <summary>延时执行（SkyGIS.o.e.eve.sRun）：界面空闲处理消息时运行</summary>
	public class SleepRun
	{
		public delegate void RunFun();

		/// <summary>ms 毫秒后运行 fn 一次（CAD 在命令之间处理消息，这里在宿主等待输入时）</summary>
		public void AddFunOne(RunFun fn, int ms)
		{
			var timer = new System.Windows.Forms.Timer { Interval = Math.Max(1, ms) };
			timer.Tick += (s, a) =>
			{
				timer.Stop();
				timer.Dispose();
				fn();
			};
			timer.Start();
		}
	}
}
