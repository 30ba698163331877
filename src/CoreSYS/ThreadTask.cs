using System.Collections.Generic;
using System.Threading.Tasks;

namespace CoreSYS
{
	// 对列表的每一项运行一个函数（可多线程），完后把标题和项数报给 ok
	public static class ThreadTask<T>
	{
		public delegate void RunObjectFun(T obj);

		public delegate void TaskOKEvent(string text);

		// 禁用多线程为真时逐项顺序运行
		public static void Run(bool 禁用多线程, List<T> objs, RunObjectFun fun, TaskOKEvent ok, string title)
		{
			if (禁用多线程)
			{
				foreach (T t in objs)
				{
					fun(t);
				}
			}
			else
			{
				Parallel.ForEach(objs, t => fun(t));
			}
			ok?.Invoke(title + " " + objs.Count);
		}
	}
}
