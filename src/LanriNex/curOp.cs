using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex
{
	/// <summary>裁剪（出图）时的对象集：每个 curDat 是一个原图元，curs2 是它裁剪后得到的对象</summary>
	public class curOp
	{
		public List<curDat> curs = new List<curDat>();
	}

	public class curDat
	{
		public Entity en;
		public List<Entity> ens;
		public ObjDat codeObjDat;
		public List<curOKDat> curs2 = new List<curOKDat>();

		public curDat(Entity en, List<Entity> ens)
		{
			this.en = en;
			this.ens = ens;
		}
	}

	/// <summary>裁剪后的一个对象及其类型</summary>
	public class curOKDat
	{
		public Entity en;
		public curType type;
		public ObjDat obj;
		public bool b;

		public curOKDat(Entity en, curType type, ObjDat obj, bool b)
		{
			this.en = en;
			this.type = type;
			this.obj = obj;
			this.b = b;
		}
	}

	public enum curType
	{
		拓扑拆分后的面,
		/// <summary>裁剪范围本身（出图的边界对象）</summary>
		Boundary,
	}
}
