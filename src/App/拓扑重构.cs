using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using RalvoDor;
using SkyGIS.Engine.CadDatOp;

namespace App
{
	/// <summary>
	/// 多段线拓扑重构：勾选图层，填拓扑容差与夹角容差（默认取拓扑设置），确定后对这些图层的多段线
	/// 运行 XiuFu.重构 并记下所填的容差。构造参数的原义不明（调用处给 false），不用
	/// </summary>
	public class 拓扑重构 : LayerParamForm
	{
		public 拓扑重构(bool b) : base("多段线拓扑重构")
		{
			AddNumber("拓扑容差", AppHost.AppContext.tp拓扑.tprc拓扑容差);
			AddNumber("夹角容差", AppHost.AppContext.tp拓扑.jjrc夹角容差);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (!isOK)
			{
				return;
			}
			AppHost.AppContext.tp拓扑.tprc拓扑容差 = Number("拓扑容差");
			AppHost.AppContext.tp拓扑.jjrc夹角容差 = Number("夹角容差");
			SkyGIS.o.t(delegate (object tr)
			{
				List<ObjDat> objs = ReadLayers(SelectedLayers);
				LanriNex.CADBase.Engine.CadDatOp.XiuFu.重构(objs, false, Number("拓扑容差"), Number("夹角容差"));
				SkyGIS.o.e.sel.OutMsg("拓扑重构完成，共" + objs.Count + "个对象");
			});
		}

		/// <summary>当前事务里读出图层上的多段线（折点和字段）</summary>
		public static List<ObjDat> ReadLayers(List<string> layers)
		{
			List<ObjDat> objs = new List<ObjDat>();
			foreach (ObjectId id in SkyGIS.o.btr_)
			{
				Entity en = SkyGIS.o.GetEn_(id, OpenMode.ForWrite);
				if (en is Polyline && layers.Contains(en.Layer))
				{
					objs.Add(new ObjDat(en, true, true));
				}
			}
			return objs;
		}
	}
}
