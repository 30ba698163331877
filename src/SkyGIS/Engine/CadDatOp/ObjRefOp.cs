using System.Collections.Generic;
using System.Linq;

namespace SkyGIS.Engine.CadDatOp
{
	// 对象间按名称记的关系（ObjDat.body 下级、ObjDat.par 上级）
	public class ObjRefOp<T>
	{
		public List<ObjRef<T>> ObjItem = new List<ObjRef<T>>();

		public void Add(string name, T obj)
		{
			GetObjRef(name).objs.Add(obj);
		}

		public void Adds(string name, IEnumerable<T> objs)
		{
			GetObjRef(name).objs.AddRange(objs);
		}

		// 这些名称下的对象，合在一起
		public List<T> GetObjRefObjDats(params string[] names)
		{
			return names.SelectMany(n => GetObjRef(n).objs).ToList();
		}

		// 名称下的一组；没有时建一个空的
		public ObjRef<T> GetObjRef(string name)
		{
			ObjRef<T> r = ObjItem.FirstOrDefault(t => t.name == name);
			if (r == null)
			{
				ObjItem.Add(r = new ObjRef<T> { name = name });
			}
			return r;
		}
	}

	public class ObjRef<T>
	{
		public string name;
		public List<T> objs = new List<T>();

		public int Cout
		{
			get { return objs.Count; }
		}

		// 第一个对象；没有时为默认值
		public T oneObj
		{
			get { return objs.FirstOrDefault(); }
		}
	}
}
