namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjDat
	{
		// 成果图里它所归的图层（不在图中的虚拟对象，或要换层输出时），不改图元的图层
		public string layerName_虚拟 = "";

		// 检查时记下的问题说明
		public string bhsText = "";

		// 浅拷贝：图元、折点、字段、标签集同用；上下级关系各自一份
		public ObjDat CloneObjDat()
		{
			ObjDat copy = (ObjDat)MemberwiseClone();
			copy.body = new ObjRefOp<ObjDat>();
			copy.par = new ObjRefOp<ObjDat>();
			foreach (ObjRef<ObjDat> r in body.ObjItem)
			{
				copy.body.Adds(r.name, r.objs);
			}
			foreach (ObjRef<ObjDat> r in par.ObjItem)
			{
				copy.par.Adds(r.name, r.objs);
			}
			return copy;
		}
	}
}
