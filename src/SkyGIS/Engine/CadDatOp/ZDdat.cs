using System.Globalization;
using Autodesk.AutoCAD.Geometry;

namespace SkyGIS.Engine.CadDatOp
{
	// 一个字段：名称与值
	public class ZDdat
	{
		public string name = "";
		public string value = "";
		public CADCode code = CADCode.All;
		public int index;

		public ZDdat()
		{
		}

		public ZDdat(string name, CADCode code, string value, int index)
		{
			this.name = name;
			this.code = code;
			this.value = value;
			this.index = index;
		}

		// 坐标值记为 "x,y,z"
		public ZDdat(string name, CADCode code, Point3d p)
			: this(name, code, string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.X, p.Y, p.Z), 0)
		{
		}

		public string ToZDNameString()
		{
			return name;
		}
	}
}
