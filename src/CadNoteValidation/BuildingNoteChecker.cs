using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGIS.Engine.CadDatOp;

namespace CadNoteValidation
{
	// 房屋注记的检查（只写了调用处用到的部分）
	internal class BuildingNoteChecker
	{
		// 合写的注记（如 "砖3"）拆成两个文字：原文字留文字部分，复制一个写层数，紧挨在它右边
		public static void SplitCompositeText(ObjDat label)
		{
			DBText text = label.en as DBText;
			if (text == null)
			{
				return;
			}
			string s = text.TextString;
			string number = new string(s.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());
			string name = s.Substring(0, s.Length - number.Length);
			if (number == "" || name == "")
			{
				return;
			}
			text.UpgradeOpen();
			text.TextString = name;
			DBText copy = (DBText)SkyGIS.o.CopyEntity_(text);
			copy.TextString = number;
			copy.TransformBy(Matrix3d.Displacement(new Vector3d(text.Height * text.WidthFactor * name.Length, 0, 0)));
		}
	}
}
