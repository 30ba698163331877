using System;

namespace RalvoDor
{
	/// <summary>
	/// 功能项：功能组与功能共有的菜单信息。
	/// </summary>
	public abstract class 功能项Attribute : Attribute
	{
		public string 图标 { get; set; }
		public string 功能名称 { get; set; }
		public string 相关网址 { get; set; }
		public string 默认命令 { get; set; }
		public double 排序 { get; set; }
		public bool 分隔符 { get; set; }
		public bool 开关项 { get; set; }
		public bool 是否隐藏 { get; set; }
	}

	/// <summary>
	/// 功能组：标记一个命令组类，插件启动时创建一次。
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class 功能组Attribute : 功能项Attribute
	{
	}

	/// <summary>
	/// 功能：标记一个命令方法，以默认命令注册到 CAD 命令行。
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class 功能Attribute : 功能项Attribute
	{
	}
}
