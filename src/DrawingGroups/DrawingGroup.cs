/*
 * Groups CAD object data with allocation records; both fields start null.
 */
namespace DrawingGroups
{
    using System.Collections.Generic;

	class DrawingGroup
	{
		public SkyGIS.Engine.CadDatOp.ObjDat CadData;
		public List<Allocation.AllocationRecord> Children;
	}
}
