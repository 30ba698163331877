using Autodesk.AutoCAD.DatabaseServices;

namespace SkyGIS.Engine.CadDatOp
{
	// 图元的显示次序
	public static class Level
	{
		// 前置：放到所在空间的最上面
		public static void ToTop_(ObjectId id)
		{
			using (Transaction tr = id.Database.TransactionManager.StartTransaction())
			{
				Entity en = (Entity)tr.GetObject(id, OpenMode.ForRead);
				BlockTableRecord btr = (BlockTableRecord)tr.GetObject(en.OwnerId, OpenMode.ForRead);
				DrawOrderTable dot = (DrawOrderTable)tr.GetObject(btr.DrawOrderTableId, OpenMode.ForWrite);
				dot.MoveToTop(new ObjectIdCollection(new[] { id }));
				tr.Commit();
			}
		}
	}
}
