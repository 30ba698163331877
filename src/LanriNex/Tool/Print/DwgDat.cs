/*
 * Add keeps Anchor, or any object whose box overlaps Anchor's box, by appending it to objs and its
 * tagText to guids; Anchor must be set first.
 */
using SkyGIS.Engine.CadDatOp;
using System.Collections.Generic;

namespace LanriNex.Tool.Print
{
	public class DwgDat
	{
		public ObjDat Anchor; //图框
		public List<ObjDat> objs;
		public string url;

		public  Dictionary<string, int> guids;  //key 名称
		
		public bool Add(ObjDat obj)
		{
			if (obj == Anchor) //图框
			{
				objs.Add(obj);
				// Throws if this tagText is already a key in guids.
				guids.Add(obj.tagText, 0);
				return true;
			}

			SortBox b1 = new SortBox(Anchor.ver.box);
			b1.Zoom(0.9999);
			SortBox b2 = new SortBox(obj.ver.box);
			b2.Zoom(0.9999);
			if (b1.包围盒是否重叠(b2, 0d) )
			{
				objs.Add(obj);
				guids.Add(obj.tagText, 0);
				return true;
			}
			else
			return false;
		}
	}
}
