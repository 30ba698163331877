using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace RalvoDor
{
	/// <summary>
	/// CAD：当前图形的图层等。
	/// </summary>
	public static class cad
	{
		/// <summary>当前图形的图层</summary>
		public static 管理器<图层> 图层 = new 管理器<图层>(图层名称);

		private static List<string> 图层名称()
		{
			List<string> names = new List<string>();
			Database db = Application.DocumentManager.MdiActiveDocument.Database;
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				LayerTable table = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
				foreach (ObjectId id in table)
				{
					names.Add(((LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name);
				}
				tr.Commit();
			}
			return names;
		}
	}
}
