namespace CoreSYS
{
	/// <summary>
	/// 界面文字：en 是程序所用的一份文字（只有调用方读到的那几条）。
	/// </summary>
	public class Language
	{
		/// <summary>程序所用的文字</summary>
		public static Language en = new Language();

		/// <summary>等待服务器回复时的提示</summary>
		public string 传送数据等待 = "传送数据等待";
	}
}
