using System.Collections.Generic;
using System.Linq;

namespace SkyGIS.Engine.CadDatOp
{
	// 对象间按名称记的关系（ObjDat.body 下级、ObjDat.par 上级）
	public class ObjRefs
	{
		readonly Dictionary<string, ObjRef> refs = new Dictionary<string, ObjRef>();

		public void Add(string name, ObjDat obj)
		{
			GetObjRef(name).objs.Add(obj);
		}

		// 名称下的关系；没有时建一个空的
		public ObjRef GetObjRef(string name)
		{
			if (!refs.TryGetValue(name, out ObjRef r))
			{
				refs[name] = r = new ObjRef();
			}
			return r;
		}
	}

	public class ObjRef
	{
		public List<ObjDat> objs = new List<ObjDat>();

		public int Cout
		{
			get { return objs.Count; }
		}

		// 第一个对象；没有时为 null
		public ObjDat oneObj
		{
			get { return objs.FirstOrDefault(); }
		}
	}
}
