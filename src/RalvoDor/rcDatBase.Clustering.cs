/*
 * Groups points into clusters by their distance to each cluster's center, then snaps every member
 * onto its center by overwriting its coordinates.
 */
using System.Collections.Generic;
using SkyGe.GisBase;

namespace RalvoDor
{
    public partial class rcDatBase
    {
        public BoundaryPoint Center;
        public List<BoundaryPoint> Vertices;
        /// <summary>
        /// Accepts v only when it lies strictly within rc of Center and creates the member list on
        /// first use; a point added twice is simply listed twice.
        /// </summary>
        public bool Add(BoundaryPoint v, double rc)
        {
            if (Cal.Distance2(v, Center) < rc)
            {
                if (Vertices != null)
                {
                    Vertices.Add(v);
                }
                else
                {
                    Vertices = new List<BoundaryPoint>() { v };
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// This changes the point objects themselves, so every list that holds them sees the moved
        /// coordinates.
        /// </summary>
        public void ApplyCenter()
        {
            if (Vertices != null)
            {
                foreach (BoundaryPoint item in Vertices)
                {
                    item.x = Center.x;
                    item.y = Center.y;
                }
            }
        }
    }
    public class RangeClusterSet
    {
        public List<rcDatBase> Clusters = new List<rcDatBase>();
        /// <summary>
        /// v joins the earliest cluster that accepts it and otherwise starts a new one, so the
        /// result depends on the order points are added.
        /// </summary>
        public void Add(double rc, BoundaryPoint v)
        {
            foreach (var item in Clusters)
            {
                if (item.Add(v, rc))
                {
                    return;
                }
            }
            rcDatBase b = new rcDatBase(v);
            Clusters.Add(b);
        }
        public void runRC()
        {
            foreach (var item in Clusters)
            {
                item.ApplyCenter();
            }
        }
    }
}
