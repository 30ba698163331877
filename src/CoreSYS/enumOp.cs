using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreSYS
{
	// 枚举与文本的互转
	public static class enumOp
	{
		// 文本不是枚举名时抛出异常
		public static T TextToEnum<T>(string text) where T : struct
		{
			return (T)Enum.Parse(typeof(T), text);
		}

		// 枚举的全部名称；参数只用来给出枚举类型
		public static List<string> EnumToListForString<T>(T 样例) where T : struct
		{
			return Enum.GetNames(typeof(T)).ToList();
		}
	}
}
