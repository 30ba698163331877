using Autodesk.AutoCAD.DatabaseServices;

namespace SkyGIS.Engine.CadDatOp
{
	// 对象的图元类别与其中文名
	public class ObjType
	{
		public CadObjType typeCAD;
		public string typeCADcn = "未知";

		public ObjType(DBObject db)
		{
			if (db is Polyline)
			{
				typeCAD = CadObjType.多段线;
				typeCADcn = "多段线";
			}
			else if (db is Line)
			{
				typeCAD = CadObjType.直线;
				typeCADcn = "直线";
			}
			else if (db is DBText)
			{
				typeCAD = CadObjType.文本;
				typeCADcn = "文本";
			}
			else if (db is MText)
			{
				typeCAD = CadObjType.MText;
				typeCADcn = "多行文本";
			}
			else if (db is Circle)
			{
				typeCAD = CadObjType.圆;
				typeCADcn = "圆";
			}
		}
	}
}
