using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	// 框选批量赋属性：给选中的图元写同一字段同一值
	public class IdListForm : FieldForm
	{
		readonly List<ObjDat> objs;
		public readonly ComboBox fieldBox;
		public readonly TextBox valueBox;

		public IdListForm(List<ObjectId> ids) : base("框选批量赋属性(" + ids.Count + ")")
		{
			objs = ids.Select(id => o.GetEn_(id, OpenMode.ForWrite)).Where(en => en != null).Select(en => new ObjDat(en, false, true)).ToList();
			fieldBox = AddCombo("字段", FieldNames(objs));
			valueBox = Add("值", new TextBox());
		}

		protected override bool Accept()
		{
			if (fieldBox.Text.Trim() == "")
			{
				return false;
			}
			foreach (ObjDat obj in objs)
			{
				obj.zd.SetZDvalue(fieldBox.Text.Trim(), valueBox.Text);
				obj.zd.SaveObjZD_();
			}
			return true;
		}
	}
}
