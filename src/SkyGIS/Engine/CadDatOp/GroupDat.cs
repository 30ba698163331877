using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace SkyGIS.Engine.CadDatOp
{
	// 图纸中的一个组（o.d.gop.CreateGroup 建）
	public class GroupDat
	{
		public ObjectId id;

		public GroupDat(ObjectId id)
		{
			this.id = id;
		}

		Group Open(Transaction tr)
		{
			return (Group)tr.GetObject(id, OpenMode.ForWrite);
		}

		public string Name
		{
			get { return Use(g => g.Name); }
		}

		public List<ObjectId> ids
		{
			get { return Use(g => g.GetAllEntityIds().ToList()); }
		}

		public void Add(List<ObjDat> objs)
		{
			Use(g =>
			{
				foreach (ObjDat o in objs)
				{
					g.Append(o.id);
				}
				return 0;
			});
		}

		T Use<T>(System.Func<Group, T> fn)
		{
			Database d = id.Database;
			using (Transaction tr = d.TransactionManager.StartTransaction())
			{
				T r = fn(Open(tr));
				tr.Commit();
				return r;
			}
		}
	}
}
