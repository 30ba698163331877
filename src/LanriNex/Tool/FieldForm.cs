using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using CoreUI;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	// 属性处理、检查对话框的共同样式：一列“名称 + 输入框”，下面一个确定。
	// 确定时在事务里运行 Accept（调用处已开事务则用它），Accept 为真才关闭。
	public class FieldForm : CenForm
	{
		readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
		public readonly Button okButton = new Button { Text = "确定", Dock = DockStyle.Bottom };

		public FieldForm(string title)
		{
			Text = title;
			Width = 420;
			Height = 300;
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			Controls.Add(table);
			Controls.Add(okButton);
			AcceptButton = okButton;
			okButton.Click += (s, e) =>
			{
				bool ok = false;
				if (o.tr_ != null)
				{
					ok = Accept();
				}
				else
				{
					o.t(x => ok = Accept());
				}
				if (ok)
				{
					isOK = true;
					Close();
				}
			};
		}

		// 各行取本来的高度，余下的高度留给末尾一个空行
		protected override void OnLoad(System.EventArgs e)
		{
			if (table.RowStyles.Count == 0)
			{
				table.RowCount = table.Controls.Count / 2 + 1;
				for (int i = 1; i < table.RowCount; i++)
				{
					table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				}
				table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			}
			base.OnLoad(e);
		}

		protected virtual bool Accept()
		{
			return true;
		}

		protected T Add<T>(string label, T control) where T : Control
		{
			control.Dock = DockStyle.Fill;
			table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			table.Controls.Add(control);
			return control;
		}

		protected ComboBox AddCombo(string label, IEnumerable<string> items)
		{
			var box = Add(label, new ComboBox());
			box.Items.AddRange(items.Cast<object>().ToArray());
			if (box.Items.Count > 0)
			{
				box.SelectedIndex = 0;
			}
			return box;
		}

		protected CheckBox AddCheck(string text)
		{
			return Add("", new CheckBox { Text = text, AutoSize = true });
		}

		// 文件框，下面一个“浏览...”：选好文件时写进框里，再运行 chosen（可为空）
		protected TextBox AddFile(string label, string filter, System.Action chosen)
		{
			var box = Add(label, new TextBox());
			Add("", new Button { Text = "浏览..." }).Click += (s, e) =>
			{
				using (var dlg = new OpenFileDialog { Filter = filter })
				{
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						box.Text = dlg.FileName;
						chosen?.Invoke();
					}
				}
			};
			return box;
		}

		// 各对象的字段名，不重复
		public static List<string> FieldNames(IEnumerable<ObjDat> objs)
		{
			return objs.SelectMany(t => t.zd.GetZDnames()).Distinct().ToList();
		}

		// 当前事务里图层上的图元（图层为空时全部），读好折点和字段，可写
		public static List<ObjDat> LayerObjs(string layer)
		{
			var list = new List<ObjDat>();
			foreach (ObjectId id in o.btr_)
			{
				Entity en = o.GetEn_(id, OpenMode.ForWrite);
				if (en != null && (string.IsNullOrEmpty(layer) || string.Equals(en.Layer, layer, System.StringComparison.OrdinalIgnoreCase)))
				{
					list.Add(new ObjDat(en, true, true));
				}
			}
			return list;
		}

		public static List<ObjDat> Texts(List<ObjDat> objs)
		{
			return objs.Where(t => t.type.typeCAD == CadObjType.文本 || t.type.typeCAD == CadObjType.MText).ToList();
		}

		public static List<ObjDat> Polygons(List<ObjDat> objs)
		{
			return objs.Where(t => t.type.typeCAD == CadObjType.多段线 && t.ver.isClosed).ToList();
		}
	}
}
