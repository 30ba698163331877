using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS.Engine.CadDatOp;

namespace SkyGIS
{
	/// <summary>
	/// 引擎门面：当前图纸、事务、取图元、复制删除；选择与提示在 o.e，图层与组在 o.d，设置在 o.c。
	/// </summary>
	public static partial class o
	{
		public delegate void ObjMangFunction(object obj);

		public delegate void ObjMangFunctionObj(ObjDat obj);

		public static Document doc
		{
			get { return Application.DocumentManager.MdiActiveDocument; }
		}

		public static Database db
		{
			get { return doc.Database; }
		}

		/// <summary>o.t、LockCAD_t 里的事务；事务外为图纸的顶层事务（可能为 null）</summary>
		public static Transaction tr_
		{
			get { return db.TransactionManager.TopTransaction; }
		}

		// 块表（只读）；事务外在一个自己的短事务中取
		public static BlockTable bt_
		{
			get
			{
				if (tr_ != null)
				{
					return (BlockTable)tr_.GetObject(db.BlockTableId, OpenMode.ForRead);
				}
				using (Transaction tr = db.TransactionManager.StartTransaction())
				{
					return (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
				}
			}
		}

		/// <summary>当前空间（模型空间）</summary>
		public static BlockTableRecord btr_
		{
			get { return (BlockTableRecord)Need().GetObject(db.CurrentSpaceId, OpenMode.ForWrite); }
		}

		static Transaction Need()
		{
			return tr_ ?? throw new Autodesk.AutoCAD.Runtime.Exception(Autodesk.AutoCAD.Runtime.ErrorStatus.NoActiveTransactions);
		}

		/// <summary>在一个事务里运行 fn（参数为该事务），正常结束时提交；出错则放弃并抛出。</summary>
		public static void t(ObjMangFunction fn)
		{
			using (doc.LockDocument())
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				fn(tr);
				tr.Commit();
			}
		}

		/// <summary>锁定图纸并在事务里运行 fn；commit 为 false 时放弃所做的添加。出错时输出消息、放弃事务并返回 false。</summary>
		public static bool LockCAD_t(ObjMangFunction fn, bool commit, bool lockDoc)
		{
			DocumentLock l = lockDoc ? doc.LockDocument() : null;
			Transaction tr = db.TransactionManager.StartTransaction();
			try
			{
				fn(tr);
				if (commit)
				{
					tr.Commit();
				}
				return true;
			}
			catch (Exception ex)
			{
				e.sel.OutMsg(ex.Message);
				return false;
			}
			finally
			{
				tr.Dispose();
				l?.Dispose();
			}
		}

		/// <summary>作为一个命令运行：锁定图纸，在事务里运行。</summary>
		public static bool RunCmdT_One(LanriNex.CmdFun fn)
		{
			return LockCAD_t(x => fn(x), true, true);
		}

		public static bool RunCmdT(LanriNex.CmdFun fn, string name, bool commit, bool lockDoc)
		{
			return LockCAD_t(x => fn(x), commit, lockDoc);
		}

		/// <summary>在事务里对当前空间的每个图元（ObjDat，未读折点、字段）运行 fn</summary>
		public static void tFor_(OpenMode mode, ObjMangFunctionObj fn)
		{
			t(x =>
			{
				foreach (ObjectId id in btr_.Cast<ObjectId>().ToList())
				{
					DBObject en = GetDB_(id, mode);
					if (en != null)
					{
						fn(new ObjDat(en, false, false));
					}
				}
			});
		}

		public static void tFor_(ObjMangFunctionObj fn, OpenMode mode)
		{
			tFor_(mode, fn);
		}

		/// <summary>当前事务里打开对象；空 id 或已删除时为 null</summary>
		public static DBObject GetDB_(ObjectId id, OpenMode mode)
		{
			if (id.IsNull || id.IsErased)
			{
				return null;
			}
			return Need().GetObject(id, mode);
		}

		public static Entity GetEn_(ObjectId id, OpenMode mode)
		{
			return GetDB_(id, mode) as Entity;
		}

		/// <summary>给定图层上（不给则全部）的图元，读好折点和字段</summary>
		public static List<ObjDat> GetAllObjs_(params string[] layers)
		{
			var list = new List<ObjDat>();
			t(x =>
			{
				foreach (ObjectId id in btr_)
				{
					Entity en = GetEn_(id, OpenMode.ForRead);
					if (en != null && (layers == null || layers.Length == 0 || layers.Contains(en.Layer, StringComparer.OrdinalIgnoreCase)))
					{
						list.Add(new ObjDat(en, true, true));
					}
				}
			});
			return list;
		}

		/// <summary>加到当前空间</summary>
		public static ObjectId AddEn_(Entity en)
		{
			ObjectId id = btr_.AppendEntity(en);
			tr_.AddNewlyCreatedDBObject(en, true);
			return id;
		}

		/// <summary>复制图元（连同字段）到同一空间，返回副本</summary>
		public static Entity CopyEntity_(Entity en)
		{
			var copy = (Entity)en.Clone();
			AddEn_(copy);
			return copy;
		}

		public static Entity CopyEntity_(ObjectId id)
		{
			return CopyEntity_(GetEn_(id, OpenMode.ForRead));
		}

		public static void DelEn_(Entity en)
		{
			if (en != null && !en.IsErased)
			{
				if (!en.IsWriteEnabled)
				{
					en.UpgradeOpen();
				}
				en.Erase();
			}
		}

		public static void DelEn_(ObjectId id)
		{
			DelEn_(GetEn_(id, OpenMode.ForWrite));
		}

		/// <summary>复制 ObjDat 的图元（连同字段），副本读好折点和字段</summary>
		public static ObjDat CopyObjDat_(ObjDat obj)
		{
			return new ObjDat(CopyEntity_(obj.en), true, true);
		}

		public static Autodesk.AutoCAD.Geometry.Point3d ToPoint3d_cad(SkyGe.GisBase.BoundaryPoint p)
		{
			return new Autodesk.AutoCAD.Geometry.Point3d(p.x, p.y, 0);
		}

		/// <summary>焦点回到图纸窗口</summary>
		public static void docGetFocus()
		{
			CoreSYS.OS.SetFocus(doc.Window.Handle);
		}

		/// <summary>刷新屏幕</summary>
		public static void Update()
		{
			doc.Editor.Regen();
		}

		/// <summary>处理窗口消息，让界面在长操作中刷新</summary>
		public static void DoEvents(int a)
		{
			System.Windows.Forms.Application.DoEvents();
		}

		public static void DoEvents()
		{
			DoEvents(0);
		}

		// 输出用的文字（调用者自己显示它）
		public static string OutText(string text)
		{
			return text;
		}
	}
}

namespace LanriNex
{
	public delegate void CmdFun(object obj);
}
