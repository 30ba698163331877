using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace LanriNex.Engine.Exp
{
	/// <summary>图纸中的一个文字样式</summary>
	public class FontCAD
	{
		public TextStyleTableRecord font;
		public string name;   // 读于打开它的事务之内
	}

	/// <summary>图纸的文字样式（SkyGIS.o.d.font）</summary>
	public class FontTabs : TabsBase<FontCAD>
	{
		readonly Database db;

		public FontTabs(Database db)
		{
			this.db = db;
		}

		public override List<FontCAD> objs
		{
			get
			{
				using (Transaction tr = db.TransactionManager.StartTransaction())
				{
					var table = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
					return table.Cast<ObjectId>().Select(id => (TextStyleTableRecord)tr.GetObject(id, OpenMode.ForRead)).Select(r => new FontCAD { font = r, name = r.Name }).ToList();
				}
			}
		}

		protected override string NameOf(FontCAD obj)
		{
			return obj.name;
		}
	}
}
