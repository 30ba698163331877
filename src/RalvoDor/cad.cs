using Autodesk.AutoCAD.ApplicationServices;

namespace RalvoDor
{
	// 当前图形的常用操作
	public static class cad
	{
		// 图层名称集、显示与隐藏
		public static 图层管理器 图层 = new 图层管理器();

		// 在命令行输出一行（text 可带 {0} 等格式项）
		public static void sc(string text, params object[] args)
		{
			Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + (args.Length == 0 ? text : string.Format(text, args)));
		}
	}
}
