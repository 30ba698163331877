using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanriNex.Engine.DatError;
using LanriNex.Tool;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace TopologyForms
{
	// 多段线拓扑检查：图层上的多段线未闭合、自相交、相互重叠，结果列入错误树
	public class PolylineTopologyForm : FieldForm
	{
		public readonly ComboBox layerBox;
		public readonly TextBox toleranceBox;

		public PolylineTopologyForm() : base("多段线拓扑检查")
		{
			layerBox = AddCombo("图层", o.d.layer.layerNames);
			toleranceBox = Add("容差", new TextBox { Text = "0.001" });
		}

		protected override bool Accept()
		{
			if (!double.TryParse(toleranceBox.Text, out double tol) || tol < 0)
			{
				return false;
			}
			var pols = LayerObjs(layerBox.Text).Where(t => t.type.typeCAD == CadObjType.多段线).ToList();
			ViewCon.errorList.Clear();
			ViewCon.errorList.AddRange(Check(pols, tol));
			ViewCon.Show("多段线拓扑检查(" + layerBox.Text + ")");
			return true;
		}

		// 未闭合、自相交、重叠三个节点
		public static List<NodeItem> Check(List<ObjDat> pols, double tol)
		{
			var open = new NodeItem("未闭合的多段线", true, false, false);
			var self = new NodeItem("自相交的多段线", true, false, false);
			var overlap = new NodeItem("相互重叠的多段线", true, false, false);
			foreach (ObjDat p in pols.Where(t => !t.ver.isClosed))
			{
				new NodeItem(p, open, true);
			}
			var closed = pols.Where(t => t.ver.isClosed && t.ver.ps.Count > 2).ToList();
			foreach (ObjDat p in closed)
			{
				var cross = p.ver.取多边形自相交(tol);
				if (cross.Count > 0)
				{
					new NodeItem(cross, self, p.id.Handle.ToString(), false, true) { flyObjs = new List<ObjDat> { p } };
				}
			}
			for (int i = 0; i < closed.Count; i++)
			{
				for (int j = i + 1; j < closed.Count; j++)
				{
					if (!closed[i].ver.box.包围盒是否重叠(closed[j].ver.box, tol))
					{
						continue;
					}
					double area = closed[i].ver.qjj交集检查_IGeometry(closed[j].ver).Sum(g => g.Area);
					if (area > tol)
					{
						new NodeItem(new List<ObjDat> { closed[i], closed[j] }, overlap, string.Format("重叠面积:{0:0.###}", area), true);
					}
				}
			}
			return new List<NodeItem> { open, self, overlap };
		}
	}
}
