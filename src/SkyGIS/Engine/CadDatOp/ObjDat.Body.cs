namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjDat
	{
		public delegate void bodyFunction(ObjDat body, ObjDat par);

		// 对组成对象的每一面（GetBodyDat）调用 fun(面, 本对象)
		public void ForBody(bodyFunction fun)
		{
			foreach (ObjDat b in GetBodyDat().ToArray())
			{
				fun(b, this);
			}
		}
	}
}
