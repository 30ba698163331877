using System.Runtime.CompilerServices;

namespace Bootstrap3
{
	/// <summary>
	/// 静态初始化：载入字符串表。
	/// </summary>
	public static class StaticInitializer
	{
		public static void Initialize()
		{
			RuntimeHelpers.RunClassConstructor(typeof(StringTable.StringTable).TypeHandle);
		}
	}
}
