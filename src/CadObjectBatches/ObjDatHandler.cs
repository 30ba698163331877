namespace CadObjectBatches
{
	public delegate void ObjDatHandler(SkyGIS.Engine.CadDatOp.ObjDat obj);
}
