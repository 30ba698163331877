using System.Collections.Generic;

namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjDat
	{
		// 与非图形数据（如挂接到的表格行 RowObj）按名称记的关系
		public ObjRefOp<object> body_ = new ObjRefOp<object>();

		// 组成对象的各面：环岛合成的对象为组里的各面，否则为它自己
		public List<ObjDat> GetBodyDat()
		{
			return PolsObjDats != null ? PolsObjDats : new List<ObjDat> { this };
		}
	}
}
