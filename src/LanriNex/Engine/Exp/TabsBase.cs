using System.Collections.Generic;
using System.Linq;

namespace LanriNex.Engine.Exp
{
	/// <summary>
	/// 图纸中一类有名称的对象（如文字样式 SkyGIS.o.d.font）：objs 是各对象，Names 是它们的名称。
	/// </summary>
	public abstract class TabsBase<T>
	{
		public abstract List<T> objs { get; }

		protected abstract string NameOf(T obj);

		public object[] Names
		{
			get { return objs.Select(t => (object)NameOf(t)).ToArray(); }
		}

		// 名称为 name 的对象；没有时为 null
		public T GetObj(string name)
		{
			return objs.FirstOrDefault(t => NameOf(t) == name);
		}
	}
}
