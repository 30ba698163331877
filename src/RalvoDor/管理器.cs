using System.Collections.Generic;

namespace RalvoDor
{
	// 图形中一类对象（如图层）的管理器
	public abstract class 管理器<T>
	{
		public abstract List<string> 名称集 { get; }
	}
}
