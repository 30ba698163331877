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

		// 组的说明（建组时的类别，如“环岛”）
		public string Description
		{
			get { return Use(g => g.Description); }
		}

		public Group group
		{
			get { return Use(g => g); }
		}

		// 删去组（组里的图元留着）；已删的不再删
		public void Del()
		{
			Use(g =>
			{
				if (!g.IsErased)
				{
					g.Erase();
				}
				return 0;
			});
		}

		// 同一个组
		public override bool Equals(object obj)
		{
			return obj is GroupDat g && g.id == id;
		}

		public override int GetHashCode()
		{
			return id.GetHashCode();
		}

		// 组的成员，读好折点；readZD 时也读字段
		public List<ObjDat> GetGroupObjdats_(bool readZD)
		{
			return Use(g => g.GetAllEntityIds().Select(i => new ObjDat(i.GetObject(OpenMode.ForRead), true, readZD)).ToList());
		}

		// 组的字段，读自组的扩展数据（读一次）
		public ObjZD zd
		{
			get { return zd_ ?? (zd_ = Use(g => new ObjZD(g))); }
		}

		private ObjZD zd_;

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
