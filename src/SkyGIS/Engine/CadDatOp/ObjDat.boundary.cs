using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS2;

namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjDat
	{
		// 组成对象的各面：环岛合成的对象为组里的各面，否则为它自己
		public List<ObjDat> GetBodyDat()
		{
			return PolsObjDats != null ? PolsObjDats : new List<ObjDat> { this };
		}

		// 上级的标签集：环岛组里的面取合成对象的，否则取自己的
		public AreaReport3 parLab
		{
			get { return parObj != null ? parObj.Lab : Lab; }
		}

		// 按自己的标签集跑脚本
		public string RunLab(string script)
		{
			return Lab.RunScript(script);
		}

		// 面积
		public double Area
		{
			get { return ver.Arem; }
		}

		// 按图上的位置排序：从北往南分行（行高为平均面积 size 的平方根），行内从西往东
		public static List<ObjDat> Sort(List<ObjDat> objs, double size)
		{
			if (objs.Count == 0)
			{
				return new List<ObjDat>();
			}
			double h = Math.Sqrt(size);
			if (!(h > 0))
			{
				h = 1;
			}
			double top = objs.Max(t => t.ver.box.maxY);
			return objs.OrderBy(t => Math.Floor((top - t.ver.box.CenY) / h)).ThenBy(t => t.ver.box.CenX).ToList();
		}
	}
}
