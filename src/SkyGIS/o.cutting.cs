namespace SkyGIS
{
	public static partial class o
	{
		public partial class 设置
		{
			/// <summary>宗地图不画缩略图</summary>
			public bool zdt禁用缩略图;
		}

		public static partial class e
		{
			/// <summary>命令：送到命令行执行</summary>
			public static class cmd
			{
				public static void RunCmd(string command)
				{
					doc.SendStringToExecute(command + " ", true, false, false);
				}
			}
		}
	}
}
