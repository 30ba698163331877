using System.Collections.Generic;
using SkyGIS.Engine.CadDatOp;

namespace RalvoDor._2权属线检查._1挂接
{
	// 挂接检查通过后的下一步（挂接属性）；返回 false 时检查面板不关闭
	public delegate bool FunNext(List<ObjDat> objs);
}
