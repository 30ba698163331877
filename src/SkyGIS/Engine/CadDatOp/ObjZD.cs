using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace SkyGIS.Engine.CadDatOp
{
	// 对象的字段，读自、写回图元的扩展数据（XData）：
	//   应用 "SOUTH"（南方CASS）：第一个字符串 (1000) 是要素编码，如 "141101"；其后第一个整数 (1070/1071) 是楼层数
	//   应用 "SKYZD"：各字段依次为名称 (1000)、值 (1000) 两项，如 (1000 "权利人") (1000 "张三")
	// 编码分前缀（开头的数字）和后缀（其余，去掉开头的 - 或 _），如 "141101-a" 为 "141101" 和 "a"
	// 别的应用的扩展数据不动
	public class ObjZD
	{
		public const string AppCASS = "SOUTH";
		public const string AppZD = "SKYZD";

		public DBObject db;
		public ObjDat obj;
		public List<ZDdat> xdat = new List<ZDdat>();
		public string CASS码_完整 = "";
		public string CASS码楼层 = "";

		public ObjZD()
		{
		}

		public ObjZD(DBObject db)
		{
			this.db = db;
			ResultBuffer rb = db.GetXDataForApplication(AppZD);
			if (rb != null)
			{
				List<TypedValue> vs = rb.AsArray().Skip(1).ToList();
				for (int i = 0; i + 1 < vs.Count; i += 2)
				{
					xdat.Add(new ZDdat(vs[i].Value.ToString(), CADCode.ExtendedDataAsciiString, (vs[i + 1].Value ?? "").ToString(), xdat.Count));
				}
			}
			rb = db.GetXDataForApplication(AppCASS);
			if (rb != null)
			{
				TypedValue[] vs = rb.AsArray();
				TypedValue code = vs.FirstOrDefault(t => t.TypeCode == 1000);
				CASS码_完整 = code.Value as string ?? "";
				TypedValue floor = vs.FirstOrDefault(t => t.TypeCode == 1070 || t.TypeCode == 1071);
				CASS码楼层 = floor.Value == null ? "" : floor.Value.ToString();
			}
		}

		public string CASS码_前缀
		{
			get { return new string(CASS码_完整.TakeWhile(char.IsDigit).ToArray()); }
		}

		public string CASS码_后缀
		{
			get { return CASS码_完整.Substring(CASS码_前缀.Length).TrimStart('-', '_'); }
		}

		// 文字对象的文字
		public string Text
		{
			get
			{
				if (db is DBText)
				{
					return ((DBText)db).TextString;
				}
				return db is MText ? ((MText)db).Text : "";
			}
		}

		public ZDdat GetZDdat(string name, bool create)
		{
			ZDdat dat = xdat.FirstOrDefault(t => t.name == name);
			if (dat == null && create)
			{
				dat = new ZDdat(name, CADCode.ExtendedDataAsciiString, "", xdat.Count);
				xdat.Add(dat);
			}
			return dat;
		}

		// 同 GetZDdat；code 与 b 不分
		public ZDdat GetZDALLNamedat(string name, bool create, CADCode code, bool b)
		{
			return GetZDdat(name, create);
		}

		public string GetZDvalue(string name, string defaultValue, CADCode code)
		{
			ZDdat dat = GetZDdat(name, false);
			return dat == null ? defaultValue : dat.value;
		}

		// 只改内存中的字段，SaveObjZD_ 才写回图元。create：没有此字段时新建（为 false 则不改，返回 false）；
		// b：调用处都为 false，不用
		public bool SetZDvalue(string name, string value, bool create = true, bool b = false, CADCode code = CADCode.All)
		{
			ZDdat dat = GetZDdat(name, create);
			if (dat == null)
			{
				return false;
			}
			dat.value = value;
			return true;
		}

		public List<string> GetZDnames()
		{
			return xdat.Select(t => t.name).ToList();
		}

		// 每个字段一行 "名称：值"
		public string XDatForText()
		{
			return string.Join("\r\n", xdat.Select(t => t.name + "：" + t.value));
		}

		// 写回图元；写成返回 true
		public bool SaveObjZD_()
		{
			SaveObjZD_forDB(db);
			return true;
		}

		// 把字段和编码写到另一个图元
		public void SaveObjZD_forDB(DBObject target)
		{
			Database d = target.Database ?? HostApplicationServices.WorkingDatabase;
			using (Transaction tr = d.TransactionManager.StartTransaction())
			{
				RegAppTable apps = (RegAppTable)tr.GetObject(d.RegAppTableId, OpenMode.ForWrite);
				foreach (string app in new[] { AppCASS, AppZD })
				{
					if (!apps.Has(app))
					{
						RegAppTableRecord r = new RegAppTableRecord { Name = app };
						apps.Add(r);
						tr.AddNewlyCreatedDBObject(r, true);
					}
				}
				tr.Commit();
			}
			ResultBuffer rb = new ResultBuffer(new TypedValue(1001, AppZD));
			foreach (ZDdat t in xdat)
			{
				rb.Add(new TypedValue(1000, t.name));
				rb.Add(new TypedValue(1000, t.value ?? ""));
			}
			target.XData = rb;
			target.XData = CASSXData(target);
		}

		// 换掉 SOUTH 组的编码和楼层，其余值照旧
		private ResultBuffer CASSXData(DBObject target)
		{
			List<TypedValue> vs = new List<TypedValue>();
			ResultBuffer old = target.GetXDataForApplication(AppCASS);
			if (old != null)
			{
				vs.AddRange(old.AsArray().Skip(1));
			}
			int i = vs.FindIndex(t => t.TypeCode == 1000);
			if (i >= 0)
			{
				vs[i] = new TypedValue(1000, CASS码_完整);
			}
			else if (CASS码_完整 != "")
			{
				vs.Insert(0, new TypedValue(1000, CASS码_完整));
			}
			int j = vs.FindIndex(t => t.TypeCode == 1070 || t.TypeCode == 1071);
			if (j >= 0)
			{
				vs.RemoveAt(j);
			}
			if (CASS码楼层 != "")
			{
				vs.Insert(vs.Count == 0 ? 0 : 1, new TypedValue(1071, int.Parse(CASS码楼层)));
			}
			ResultBuffer rb = new ResultBuffer(new TypedValue(1001, AppCASS));
			foreach (TypedValue t in vs)
			{
				rb.Add(t);
			}
			return rb;
		}
	}
}
