namespace LanriNex.SystemPlugin.LayerMangager
{
	// 图层管理选的图层
	public class SelectLayForm
	{
		// 图层管理里为导入、导出选好的图层（或文件）；空为没有选，命令取用后清空
		public static string SelLayerForm = "";
	}
}
