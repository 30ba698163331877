using System.Collections.Generic;

namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjDat
	{
		/// <summary>宗地里的图斑（下级里名为 图斑 的一组）</summary>
		public List<ObjDat> 图斑
		{
			get { return body.GetObjRef("图斑").objs; }
		}

		/// <summary>宗地里有冲突的图斑（下级里名为 有冲图斑 的一组）</summary>
		public List<ObjDat> 有冲图斑
		{
			get { return body.GetObjRef("有冲图斑").objs; }
		}

		/// <summary>项目编码字段的值</summary>
		public string 项目编码
		{
			get { return Lab.RunScript("项目编码", "", false); }
		}

		/// <summary>宗地代码（排序用）：指定了宗地字段时取它，否则 地籍子区 + 特征码 + 顺序号</summary>
		public string 宗地代码
		{
			get
			{
				RalvoDor.记忆 c = RalvoDor.AppHost.AppContext;
				if (c.szzd指定宗地字段)
				{
					return Lab.RunScript(c.szzd宗地字段, "", false);
				}
				return Lab.RunScript(c.szzd地籍子区, "", false) + Lab.RunScript(c.szzd特征码, "", false) + Lab.RunScript(c.szzd顺序号, "", false);
			}
		}
	}
}
