using System.Collections.Generic;
using System.Linq;
using SkyGe.GisBase;

namespace SkyGe.GisVer
{
	// 一个图形的各串折点：逐块，面先外环后内环
	public class VersList
	{
		public List<Vers> v = new List<Vers>();

		public List<BoundaryPoint> AllV3d
		{
			get { return v.SelectMany(t => t.vs).ToList(); }
		}
	}
}
