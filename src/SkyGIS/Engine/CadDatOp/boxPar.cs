namespace SkyGIS.Engine.CadDatOp
{
	/// <summary>注记的避让范围参数（拐点、沿线注记）；null 时不避让</summary>
	public class boxPar
	{
	}
}
