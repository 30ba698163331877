using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using CoreSYS2;
using SkyGe.GisBase;

namespace SkyGIS.Engine.CadDatOp
{
	// 一个图元及其折点（ver）、字段（zd）
	public partial class ObjDat
	{
		public delegate void SetFun1(DBText t);
		public delegate void SetFun3(Polyline pl);

		public DBObject db_;
		public Entity en;
		public ObjType type;
		public ObjVer ver;
		public ObjZD zd;

		// 检查、标注时临时挂的数据
		public object tag;
		public object tag2;
		public object tag3;
		public object tag4;
		public object tag5;
		public object tag6;
		public string tagText = "";
		public string tagText2 = "";
		public double tagDouble;
		public double tagDouble2;
		public bool tagBool;
		public ObjDat tagObjDat;

		// 与其他对象的关系：body 下级，par 上级；PolDat 所在的环岛组
		public ObjRefOp<ObjDat> body = new ObjRefOp<ObjDat>();
		public ObjRefOp<ObjDat> par = new ObjRefOp<ObjDat>();
		public LanriNex.Engine.CadDatOp.PolsDat PolDat;
		// 环岛组合成的对象：组成它的各面
		public List<ObjDat> PolsObjDats;

		// 标签集：读自字段（ReadDatLab），或由调用处给出
		public AreaReport3 DatLab;

		private bool verRead;
		private bool zdRead;

		public ObjDat()
		{
			ver = new ObjVer(new List<BoundaryPoint>(), this);
			zd = new ObjZD { obj = this };
		}

		// 不在图中的对象，只有折点
		public ObjDat(List<BoundaryPoint> ps)
		{
			ver = new ObjVer(ps, this);
			zd = new ObjZD { obj = this };
		}

		// readVer、readZD：当即读折点、字段；否则先空着，用时 ReadVer_、ReadZD_
		public ObjDat(DBObject db, bool readVer, bool readZD)
		{
			db_ = db;
			en = db as Entity;
			type = new ObjType(db);
			ver = new ObjVer(new List<BoundaryPoint>(), this);
			zd = new ObjZD { obj = this, db = db };
			if (readVer)
			{
				ReadVer_(true);
			}
			if (readZD)
			{
				ReadZD_(true);
			}
		}

		public ObjectId id
		{
			get { return db_ == null ? ObjectId.Null : db_.ObjectId; }
		}

		public string layerName
		{
			get { return en == null ? "" : en.Layer; }
		}

		public DBText DBText
		{
			get { return en as DBText; }
		}

		public string DBTextString
		{
			get { return DBText == null ? "" : DBText.TextString; }
		}

		// again：已读过也重读
		public void ReadVer_(bool again)
		{
			if (verRead && !again || en == null)
			{
				return;
			}
			ver = new ObjVer(en, this);
			verRead = true;
		}

		public void ReadZD_(bool again)
		{
			if (zdRead && !again || db_ == null)
			{
				return;
			}
			zd = new ObjZD(db_) { obj = this };
			zdRead = true;
		}

		// 标签集，没有时从字段读出
		public AreaReport3 Lab
		{
			get
			{
				ReadDatLab(false);
				return DatLab;
			}
		}

		// 字段（XData）各为一项，另有"编码"（CASS 编码，字段中没有这一项时），集名为图层名；again：已有也重读（子集、父集留着）
		public void ReadDatLab(bool again)
		{
			if (DatLab != null && !again)
			{
				return;
			}
			ReadZD_(false);
			if (DatLab == null)
			{
				DatLab = new AreaReport3 { name = layerName };
			}
			DatLab.dats = zd.xdat.Select(t => new DataLabel(t.name, t.value, false)).ToList();
			if (!DatLab.dats.Any(t => t.name == "编码"))
			{
				DatLab.dats.Add(new DataLabel("编码", zd.CASS码_完整, false));
			}
		}

		public void Del()
		{
			using (Transaction tr = db_.Database.TransactionManager.StartTransaction())
			{
				tr.GetObject(id, OpenMode.ForWrite).Erase();
				tr.Commit();
			}
		}

		// 图元所在的组（ReadGroup 读出）
		public List<GroupDat> Groups = new List<GroupDat>();
		private bool groupRead;

		// again：已读过也重读
		public void ReadGroup(bool again)
		{
			if (groupRead && !again || db_ == null)
			{
				return;
			}
			Groups = new List<GroupDat>();
			using (Transaction tr = db_.Database.TransactionManager.StartTransaction())
			{
				DBDictionary dict = (DBDictionary)tr.GetObject(db_.Database.GroupDictionaryId, OpenMode.ForRead);
				foreach (KeyValuePair<string, ObjectId> e in dict)
				{
					if (((Group)tr.GetObject(e.Value, OpenMode.ForRead)).GetAllEntityIds().Contains(id))
					{
						Groups.Add(new GroupDat(e.Value));
					}
				}
			}
			groupRead = true;
		}

		// 所在的环岛组，不在环岛里为 null
		public GroupDat PolsGroup
		{
			get
			{
				ReadGroup(false);
				return Groups.FirstOrDefault(g => g.Description == "环岛");
			}
		}

		public static List<ObjectId> ListToObjectId(List<ObjDat> objs)
		{
			return objs.Select(t => t.id).ToList();
		}

		public static ObjDat CreatePolyline_(List<BoundaryPoint> ps, int color, string layer, bool closed)
		{
			return CreatePolyline_(pl =>
			{
				for (int i = 0; i < ps.Count; i++)
				{
					pl.AddVertexAt(i, new Point2d(ps[i].x, ps[i].y), ps[i].bulge, 0, 0);
				}
				pl.Closed = closed;
				pl.ColorIndex = color;
				pl.Layer = Layer_(layer);
			});
		}

		public static ObjDat CreatePolyline_(int color, BoundaryPoint[] ps)
		{
			return CreatePolyline_(ps.ToList(), color, null, false);
		}

		public static ObjDat CreatePolyline_(SetFun3 set)
		{
			Polyline pl = new Polyline();
			set(pl);
			return Add_(pl);
		}

		public static ObjDat CreateDBText(SetFun1 set)
		{
			DBText t = new DBText();
			set(t);
			return Add_(t);
		}

		public static ObjDat CreateCircle_(BoundaryPoint c, double r, string layer, int color)
		{
			return Add_(new Circle(new Point3d(c.x, c.y, 0), Vector3d.ZAxis, r) { Layer = Layer_(layer), ColorIndex = color });
		}

		// 图层没有就建；layer 为 null 时用当前层
		private static string Layer_(string layer)
		{
			Database d = HostApplicationServices.WorkingDatabase;
			using (Transaction tr = d.TransactionManager.StartTransaction())
			{
				LayerTable lt = (LayerTable)tr.GetObject(d.LayerTableId, OpenMode.ForWrite);
				if (layer == null)
				{
					layer = ((LayerTableRecord)tr.GetObject(d.Clayer, OpenMode.ForRead)).Name;
				}
				else if (!lt.Has(layer))
				{
					LayerTableRecord r = new LayerTableRecord { Name = layer };
					lt.Add(r);
					tr.AddNewlyCreatedDBObject(r, true);
				}
				tr.Commit();
			}
			return layer;
		}

		// 加到当前空间
		private static ObjDat Add_(Entity en)
		{
			Database d = HostApplicationServices.WorkingDatabase;
			using (Transaction tr = d.TransactionManager.StartTransaction())
			{
				BlockTableRecord btr = (BlockTableRecord)tr.GetObject(d.CurrentSpaceId, OpenMode.ForWrite);
				btr.AppendEntity(en);
				tr.AddNewlyCreatedDBObject(en, true);
				tr.Commit();
			}
			return new ObjDat(en, true, true);
		}
	}
}
