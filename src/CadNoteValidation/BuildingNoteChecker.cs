using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGIS.Engine.CadDatOp;

namespace CadNoteValidation
{
	/// <summary>房屋注记的检查：注记（结构）与层数是两个文字</summary>
	public class BuildingNoteChecker
	{
		/// <summary>
		/// 把一个复合文字（注记连着层数，如“砖3”）拆成两个：原文字留下注记，其后紧接着一个复制出的层数文字。
		/// 没有层数或没有注记的文字不动。须在事务中调用。
		/// </summary>
		public static void SplitCompositeText(ObjDat text)
		{
			DBText t = text.DBText;
			if (t == null)
			{
				return;
			}
			string s = t.TextString.Trim();
			int cut = s.Length;
			while (cut > 0 && char.IsDigit(s[cut - 1]))
			{
				cut--;
			}
			if (cut == 0 || cut == s.Length)
			{
				return;
			}
			var floor = (DBText)SkyGIS.o.CopyEntity_(t);
			t.UpgradeOpen();
			t.TextString = s.Substring(0, cut);
			floor.TextString = s.Substring(cut);
			double w = SkyGIS.o.x.TextWidth(t.TextString, t.Height) * t.WidthFactor;
			var step = new Vector3d(w * Math.Cos(t.Rotation), w * Math.Sin(t.Rotation), 0);
			floor.Position = t.Position + step;
			floor.AlignmentPoint = t.AlignmentPoint + step;
		}
	}
}
