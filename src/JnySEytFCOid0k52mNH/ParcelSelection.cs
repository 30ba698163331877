using System.Collections.Generic;
using LandParcels;

namespace JnySEytFCOid0k52mNH
{
	/// <summary>选出的一组宗地（导出成果包时一包里的宗地；也写作 OFbemut1BDGdgQET6ti）</summary>
	public class ParcelSelection
	{
		readonly List<ParcelBuilding> parcels;

		public ParcelSelection(List<ParcelBuilding> parcels)
		{
			this.parcels = parcels;
		}
	}
}
