using System.Collections.Generic;
using SkyGe.GisBase;

namespace SkyGe.GisVer
{
	// 一串折点：面的一个环（首尾同点）、一条线或一个点
	public class Vers
	{
		public List<BoundaryPoint> vs;

		public Vers(List<BoundaryPoint> vs)
		{
			this.vs = vs;
		}
	}
}
