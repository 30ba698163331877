using System.Collections.Generic;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Engine.CadDatOp
{
	// 环岛组里的一个外环及直接在它里面的内环（body）
	public class PolItem
	{
		public ObjDat obj;
		public List<PolItem> body = new List<PolItem>();

		public PolItem(ObjDat obj)
		{
			this.obj = obj;
		}

		public List<PolItem> GetAllBodys()
		{
			return body;
		}
	}
}
