using System;
using System.Collections.Generic;

namespace RalvoDor
{
	/// <summary>
	/// 管理器：当前图形中一类有名称的对象（如 cad.图层）。
	/// </summary>
	public class 管理器<T>
	{
		private readonly Func<List<string>> 读名称集;

		public 管理器(Func<List<string>> 读名称集)
		{
			this.读名称集 = 读名称集;
		}

		/// <summary>全部对象的名称</summary>
		public List<string> 名称集
		{
			get { return 读名称集(); }
		}
	}
}
