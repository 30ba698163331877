using SkyGe.GisBase;

namespace RalvoDor
{
	// 点簇：以首个点为中心，Add 收入半径内的点，ApplyCenter 把它们移到中心
	public partial class rcDatBase
	{
		public rcDatBase(BoundaryPoint center)
		{
			Center = center;
		}
	}
}
