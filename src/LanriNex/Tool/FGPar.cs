using System.Collections.Generic;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	/// <summary>一个面的分摊参数：各份（图层、面积或 zr/互邻），和写这些份的文字</summary>
	public class FGPar
	{
		public List<gjftdat> par = new List<gjftdat>();
		public List<ObjDat> bmsobj = new List<ObjDat>();

		/// <summary>删掉写分摊的文字</summary>
		public void Del()
		{
			foreach (ObjDat o in bmsobj)
			{
				SkyGIS.o.DelEn_(o.en);
			}
		}
	}

	/// <summary>分摊的一份：放到图层 layname，面积 gjm（数），或 "zr"（自然边界）/"互邻"：分剩下的</summary>
	public class gjftdat
	{
		public string layname;
		public string gjm;

		public gjftdat(string layname, string gjm)
		{
			this.layname = layname;
			this.gjm = gjm;
		}
	}
}
