using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;

namespace LanriNex.Engine.Exp
{
	/// <summary>
	/// 图纸中的一个图层（SkyGIS.o.d.layer.GetLayer 取得）：开关、颜色、层上的图元。
	/// </summary>
	public class Layer
	{
		readonly Database db;

		public Layer(Database db, string name)
		{
			this.db = db;
			Name = name;
		}

		public string Name { get; }

		// 在一个事务里读写层表记录
		T With<T>(System.Func<Transaction, LayerTableRecord, T> fn)
		{
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
				T r = fn(tr, (LayerTableRecord)tr.GetObject(lt[Name], OpenMode.ForWrite));
				tr.Commit();
				return r;
			}
		}

		public bool IsOff
		{
			get { return With((tr, r) => r.IsOff); }
			set { With((tr, r) => r.IsOff = value); }
		}

		public Color Color
		{
			get { return With((tr, r) => r.Color); }
			set { With((tr, r) => r.Color = value); }
		}

		/// <summary>模型空间里此层上的图元</summary>
		public List<ObjectId> ids
		{
			get
			{
				return With((tr, r) =>
				{
					var ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
					return ms.Cast<ObjectId>().Where(id => string.Equals(((Entity)tr.GetObject(id, OpenMode.ForRead)).Layer, Name, System.StringComparison.OrdinalIgnoreCase)).ToList();
				});
			}
		}

		/// <summary>此层上的图元，读好折点和字段</summary>
		public SkyGIS.Engine.CadDatOp.ObjRef<SkyGIS.Engine.CadDatOp.ObjDat> ObjDats
		{
			get
			{
				var r = new SkyGIS.Engine.CadDatOp.ObjRef<SkyGIS.Engine.CadDatOp.ObjDat> { name = Name };
				List<ObjectId> list = ids;
				With((tr, rec) =>
				{
					r.objs.AddRange(list.Select(id => new SkyGIS.Engine.CadDatOp.ObjDat(tr.GetObject(id, OpenMode.ForRead), true, true)));
					return 0;
				});
				return r;
			}
		}

		/// <summary>删去此层上的全部图元</summary>
		public void Clear_()
		{
			List<ObjectId> list = ids;
			With((tr, r) =>
			{
				foreach (ObjectId id in list)
				{
					tr.GetObject(id, OpenMode.ForWrite).Erase();
				}
				return 0;
			});
		}
	}
}
