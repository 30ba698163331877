using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGe.GisBase;

namespace LanriNex
{
	/// <summary>图元的平移变换</summary>
	public static class MatrixOp
	{
		/// <summary>平移图元，使其包围盒中心落在 to；copy 为 true 时平移的是它的副本（加到当前空间）</summary>
		public static Entity MoveToPoint(Entity en, BoundaryPoint to, bool copy)
		{
			if (copy)
			{
				en = SkyGIS.o.CopyEntity_(en);
			}
			Extents3d box = en.GeometricExtents;
			double x = (box.MinPoint.X + box.MaxPoint.X) / 2, y = (box.MinPoint.Y + box.MaxPoint.Y) / 2;
			en.TransformBy(Matrix3d.Displacement(new Vector3d(to.x - x, to.y - y, 0)));
			return en;
		}

		/// <summary>平移图元，使点 from 落在 to；copy 同上</summary>
		public static Entity MoveToPoint(Entity en, BoundaryPoint from, BoundaryPoint to, bool copy)
		{
			if (copy)
			{
				en = SkyGIS.o.CopyEntity_(en);
			}
			en.TransformBy(Matrix3d.Displacement(new Vector3d(to.x - from.x, to.y - from.y, 0)));
			return en;
		}

		/// <summary>平移图元 (x, y)；copy 同上</summary>
		public static Entity Move(Entity en, double x, double y, bool copy)
		{
			if (copy)
			{
				en = SkyGIS.o.CopyEntity_(en);
			}
			en.TransformBy(Matrix3d.Displacement(new Vector3d(x, y, 0)));
			return en;
		}

		/// <summary>以 center 为基点把图元缩放 scale 倍；copy 同上</summary>
		public static Entity Zoom(Entity en, BoundaryPoint center, double scale, bool copy)
		{
			if (copy)
			{
				en = SkyGIS.o.CopyEntity_(en);
			}
			en.TransformBy(Matrix3d.Scaling(scale, new Point3d(center.x, center.y, 0)));
			return en;
		}
	}
}
