namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjDat
	{
		// 与非图形数据（如挂接到的表格行 RowObj）按名称记的关系
		public ObjRefOp<object> body_ = new ObjRefOp<object>();

	}
}
