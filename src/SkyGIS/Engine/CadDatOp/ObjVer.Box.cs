namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjVer
	{
		// 两对象的包围盒相距不超过 tolerance
		public bool 包围盒是否重叠(ObjVer o, double tolerance)
		{
			return box != null && box.包围盒是否重叠(o, tolerance);
		}
	}
}
