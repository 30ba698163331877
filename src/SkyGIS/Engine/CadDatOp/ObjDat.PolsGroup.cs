using CoreSYS2;
using LanriNex.Engine.CadDatOp;

namespace SkyGIS.Engine.CadDatOp
{
	// 环岛组合成对象（PolygonGroupService.GroupPolygonObjects）时记下的
	public partial class ObjDat
	{
		// 图元的标识（句柄号的文字），不在图中为 ""
		public string id_Entity
		{
			get { return en == null ? "" : en.ObjectId.OldId.ToString(); }
		}

		// 在环岛组里的层次：1 外环，2 内环；不在组里为 0
		public int PolDat_Level;

		// 合成前自己的标签集与字段
		public AreaReport3 codeLab;
		public ObjZD codeZD;

		// 所在的环岛组（图中的组）
		public GroupDat pols;

		// 合成的对象：组里的各面挂在它下面
		public ObjDat parObj;
	}
}
