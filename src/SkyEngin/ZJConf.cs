using System.Collections.Generic;
using App.Config.ZDTConfig;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using SkyEngin.ZJEngin;

namespace SkyEngin
{
	/// <summary>自定义注记的配置：各类注记项（内容为标签脚本）</summary>
	public class ZJConf
	{
		public List<单行注记项> 单行注记 = new List<单行注记项>();
		public List<多行注记项> 多行注记 = new List<多行注记项>();
		public List<分子分母项> 分子分母 = new List<分子分母项>();
		public List<分子分母面积项> 分子分母面积 = new List<分子分母面积项>();
		public List<拐点注记项> 拐点注记 = new List<拐点注记项>();
		public List<沿线注记项> 沿线注记 = new List<沿线注记项>();
	}

	/// <summary>一个注记项画出的图元，带防压盖的优先级</summary>
	public class ZJobjs
	{
		public List<CurDrawDat> ds = new List<CurDrawDat>();
		public int 防压盖优先级;
	}

	/// <summary>出图时的当前参数：图框、当前裁剪对象、范围</summary>
	public class CurPar
	{
		public ObjDat wtkObj;
		public ObjDat ntkObj;
		public ObjDat 当前裁剪对象;
		public SortBox 图框输出范围;
		public SortBox 图形裁剪范围;
		public List<BoundaryPoint> 地块不规则裁剪_原始;
		public List<BoundaryPoint> 地块不规则裁剪_目标;
	}
}
