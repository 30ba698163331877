namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjVer
	{
		// 对象（取其包围盒中心）是否在本多边形内
		public bool 点是否在多边形内(ObjDat obj)
		{
			return 点是否在多边形内(obj.ver.box.CenV3d);
		}
	}
}
