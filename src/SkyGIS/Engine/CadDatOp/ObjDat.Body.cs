namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjDat
	{
		public delegate void bodyFunction(ObjDat body, ObjDat par);

		// 对每个下级对象（body 的各组）调用 fun(下级, 本对象)
		public void ForBody(bodyFunction fun)
		{
			foreach (ObjRef<ObjDat> r in body.ObjItem.ToArray())
			{
				foreach (ObjDat b in r.objs.ToArray())
				{
					fun(b, this);
				}
			}
		}
	}
}
