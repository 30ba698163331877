using System.Collections.Generic;
using CoreSYS2;
using SkyGIS.Engine.CadDatOp;

namespace ParcelLabeling
{
	internal partial class BoundaryBuilder
	{
		// 给对象的标签集写一项（已有同名项时改它的值），名称记入 labels（属性页的索引）
		private void AddDatLabel(ObjDat dat, string name, string value, ref List<string> labels)
		{
			DataLabel label = dat.Lab.dats.Find(t => t.name == name);
			if (label == null)
			{
				dat.Lab.dats.Add(new DataLabel(name, value, false));
			}
			else
			{
				label.value = value ?? "";
			}
			labels.Add(name);
		}
	}
}
