using System.Collections.Generic;
using System.Windows.Forms;
using SkyGIS.Engine.CadDatOp;

namespace SkyGIS
{
	/// <summary>自动构面(按图层)：勾选图层、填容差，确定后把这些图层的线围成的面画在第一个图层上（TopToPol）</summary>
	public partial class AutoPolForm : App.LayerParamForm
	{
		public AutoPolForm() : base("自动构面")
		{
			AddNumber("容差", 0.001);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (isOK)
			{
				o.t(delegate (object tr)
				{
					List<ObjDat> objs = App.拓扑重构.ReadLayers(SelectedLayers);
					List<ObjDat> pols = TopToPol(objs, true, Number("容差"), SelectedLayers[0]);
					o.e.sel.OutMsg("构面" + pols.Count + "个");
				});
			}
		}
	}
}
