using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace RalvoDor
{
	// 当前图形的图层：名称集，按名称显示或隐藏（关闭）
	public class 图层管理器 : 管理器<图层>
	{
		public override List<string> 名称集
		{
			get { return 读写(layers => layers.Select(l => l.Name).ToList()); }
		}

		public void 隐藏(params string[] names)
		{
			设置关闭(names, true);
		}

		public void 显示(params string[] names)
		{
			设置关闭(names, false);
		}

		private void 设置关闭(string[] names, bool isOff)
		{
			读写(layers =>
			{
				foreach (LayerTableRecord l in layers.Where(l => names.Contains(l.Name)))
				{
					l.IsOff = isOff;
				}
				return 0;
			});
		}

		private static T 读写<T>(System.Func<List<LayerTableRecord>, T> 操作)
		{
			Database db = Application.DocumentManager.MdiActiveDocument.Database;
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				var table = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
				T result = 操作(table.Cast<ObjectId>().Select(id => (LayerTableRecord)tr.GetObject(id, OpenMode.ForWrite)).ToList());
				tr.Commit();
				return result;
			}
		}
	}
}
