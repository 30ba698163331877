using System.Collections.Generic;

namespace SkyGIS.Engine.CadDatOp
{
	// 选择完成后处理选中的对象（TarCPU 另带提示或关键字）
	public delegate void TarCPU(string text, List<ObjDat> objs);

	public delegate void TarCPU2(List<ObjDat> objs);
}
