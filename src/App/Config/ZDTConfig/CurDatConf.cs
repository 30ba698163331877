using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS.Engine.CadDatOp;

namespace App.Config.ZDTConfig
{
	/// <summary>一幅图（或一个注记对象）的图框与版面</summary>
	public class CurDatConf
	{
		public ObjDat 外图框;
		public ObjDat 内图框;
		public SortBox 版面区;
		public SortBox 图框输出范围;
		public SortBox 版面区加留白;
	}

	/// <summary>一条注记画出的图元；沿线注记还有它所注的边（距离线）</summary>
	public class CurDrawDat
	{
		public List<Entity> objs = new List<Entity>();
		/// <summary>注记的对象</summary>
		public ObjDat 焦点对象;
		/// <summary>所注的边（两点，不在图中）</summary>
		public ObjDat 距离线;
		/// <summary>合并注记时的各条边；单条边时为 null</summary>
		public List<ObjDat> 距离线_合并;
		/// <summary>共线时可删</summary>
		public bool isDel;
		public bool isDelOK;
	}
}
