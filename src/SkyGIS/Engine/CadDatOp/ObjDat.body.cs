using System.Collections.Generic;
using System.Linq;

namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjDat
	{
		/// <summary>挂接的对象，按名称分组（如 "共线"：包围盒相邻的面）</summary>
		public ObjRefOp body = new ObjRefOp();
	}

	/// <summary>按名称挂接的对象</summary>
	public class ObjRefOp
	{
		public List<ObjRef> ObjItem = new List<ObjRef>();

		public void Add(string name, ObjDat obj)
		{
			ObjRef r = GetObjRef(name);
			if (r == null)
			{
				ObjItem.Add(r = new ObjRef { name = name });
			}
			r.objs.Add(obj);
		}

		/// <summary>名称为 name 的一组；没有时为 null</summary>
		public ObjRef GetObjRef(string name)
		{
			return ObjItem.FirstOrDefault(t => t.name == name);
		}
	}

	public class ObjRef
	{
		public string name;
		public List<ObjDat> objs = new List<ObjDat>();
	}
}
