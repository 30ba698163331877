using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS.Engine.CadDatOp;

namespace SkyGIS.MainUI
{
	/// <summary>
	/// 属性编辑器：选中图形的字段（XData）一行一个，值各图形相同时显示，不同时空着；
	/// 确定时改过的值（和新加的字段）写到全部选中的图形。
	/// </summary>
	public class PolEditView : CoreUI.TitleCenForm
	{
		private readonly List<ObjDat> objs;
		private readonly Dictionary<string, string> shown = new Dictionary<string, string>();
		public readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true };
		public readonly Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom };

		public PolEditView(List<ObjDat> objs)
		{
			this.objs = objs;
			Title = string.Format("属性编辑器（{0}个图形）", objs.Count);
			Text = Title;
			Width = 420;
			Height = 420;
			grid.Columns.Add("name", "字段");
			grid.Columns.Add("value", "值");
			foreach (string name in objs.SelectMany(o => o.zd.GetZDnames()).Distinct())
			{
				List<string> values = objs.Select(o => o.zd.GetZDvalue(name, "", CADCode.All)).Distinct().ToList();
				shown[name] = values.Count == 1 ? values[0] : "";
				grid.Rows.Add(name, shown[name]);
			}
			Controls.Add(grid);
			Controls.Add(ok);
			grid.BringToFront();
			ok.Click += (s, e) => Save();
		}

		// 改过的值写回
		private void Save()
		{
			grid.EndEdit();
			foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow))
			{
				string name = (row.Cells[0].Value ?? "").ToString().Trim();
				string value = (row.Cells[1].Value ?? "").ToString();
				if (name == "" || shown.TryGetValue(name, out string old) && old == value)
				{
					continue;
				}
				foreach (ObjDat o in objs)
				{
					o.zd.SetZDvalue(name, value);
				}
			}
			objs.ForEach(o => o.zd.SaveObjZD_());
			isOK = true;
			Close();
		}

		/// <summary>编辑选中图形的属性（在事务里调用）</summary>
		public static void ShowGeParForm_(ObjectId[] ids)
		{
			List<ObjDat> objs = ids.Select(id => o.GetDB_(id, OpenMode.ForWrite)).Where(d => d != null).Select(d => new ObjDat(d, false, true)).ToList();
			if (objs.Count > 0)
			{
				new PolEditView(objs).ShowDialog();
			}
		}
	}
}
