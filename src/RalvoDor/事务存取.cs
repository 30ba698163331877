using Autodesk.AutoCAD.DatabaseServices;

namespace RalvoDor
{
	/// <summary>TransactionHost.读写 交给函数的事务（即 SkyGIS.o.t 里的那个事务）</summary>
	public sealed class 事务存取
	{
		internal 事务存取(Transaction tr)
		{
			事务 = tr;
		}

		public Transaction 事务 { get; }
	}
}
