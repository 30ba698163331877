using System.Collections.Generic;
using LandParcels;

namespace JnySEytFCOid0k52mNH
{
	/// <summary>选出的一组宗地（导出成果包时一包里的宗地，也是宗地结构树的建树者；也写作 OFbemut1BDGdgQET6ti、StructureNodeBuilder）</summary>
	class ParcelSelection
	{
		readonly List<ParcelBuilding> parcels;

		public ParcelSelection(List<ParcelBuilding> parcels)
		{
			this.parcels = parcels;
		}
	}
}
