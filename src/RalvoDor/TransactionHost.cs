using Autodesk.AutoCAD.DatabaseServices;

namespace RalvoDor
{
	/// <summary>在当前图纸的一个事务里读写：就是 SkyGIS.o.t，函数拿到的是 事务存取。</summary>
	public static class TransactionHost
	{
		public delegate void ReadWriteFunction(事务存取 a);

		/// <summary>锁定图纸，在事务里运行 fn，正常结束时提交；出错则放弃并抛出。</summary>
		public static void 读写(ReadWriteFunction fn)
		{
			SkyGIS.o.t(tr => fn(new 事务存取((Transaction)tr)));
		}
	}
}
