using System.Collections.Generic;

namespace SkyGIS.Engine.CadDatOp
{
	/// <summary>对象间的命名关联：名称 → 关联的对象（如面内的文字）</summary>
	public class ObjRefs
	{
		private readonly Dictionary<string, ObjRef> refs = new Dictionary<string, ObjRef>();

		public void Add(string name, ObjDat obj)
		{
			GetObjRef(name).objs.Add(obj);
		}

		/// <summary>名称下的关联；没有时为空的一组</summary>
		public ObjRef GetObjRef(string name)
		{
			ObjRef r;
			if (!refs.TryGetValue(name, out r))
			{
				r = new ObjRef();
				refs[name] = r;
			}
			return r;
		}
	}

	public class ObjRef
	{
		public List<ObjDat> objs = new List<ObjDat>();
	}
}
