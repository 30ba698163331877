namespace Bootstrap2
{
	/// <summary>
	/// 启动：确保字符串表已载入。
	/// </summary>
	public static class Bootstrapper
	{
		public static void Flush()
		{
			Bootstrap3.StaticInitializer.Initialize();
		}
	}
}
