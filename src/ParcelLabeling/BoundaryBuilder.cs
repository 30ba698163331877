/*
 * Groups parcel objects with their buildings, keeps objects that lack an LYBH reference as
 * separate error groups, and turns both into a report tree. Groups are added through AddGroup and
 * AddUngroupedObjects. UpdateOverlapWeights then stores areas lying outside the parcel in
 * tagDouble2, and CountMatchingGroups later reads tagDouble2 from each building's ObjData.
 * BuildErrorReport sorts the groups, counts them and builds the root node with total lines, error
 * groups and per-parcel nodes. RebuildGroups reorders Parcels through the tag back-references that
 * CollectObjects sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using CoreSYS;
using CoreSYS2;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;
using LanriNex.Engine.DatError;
using LandParcels;
using CadAreaCheck;
using BuildingFloors;
using BuildingFloors2;
using BuildingModel;
using BuildingAreaReports;
using SegmentIndexing;

namespace ParcelLabeling
{
    internal partial class BoundaryBuilder
    {
        public ParcelAreaChecker PrimaryFilter;
        public ParcelAreaChecker ExtraSource;

        public List<ParcelBuilding> Parcels = new List<ParcelBuilding>();
        public List<BuildingModel2> ErrorGroups = new List<BuildingModel2>();

        public Dictionary<int, ObjDat> ObjectsByHandle = new Dictionary<int, ObjDat>();
        public Dictionary<int, ObjDat> ObjectsByCode = new Dictionary<int, ObjDat>();
        public Dictionary<int, ObjDat> ObjectsByHandle2 = new Dictionary<int, ObjDat>();
        public Dictionary<int, ObjDat> ObjectsByIndex = new Dictionary<int, ObjDat>();
        public Dictionary<string, ObjDat> ObjectsByName = new Dictionary<string, ObjDat>();

        /// <summary>
        /// These report fields are static, so every BoundaryBuilder instance shares them.
        /// </summary>
        public static AreaReport3 CurrentPlotLab;
        public static AreaReport3 ActiveBodyLab;
        public static AreaReport3 DatLabTertiary;

        /// <summary>
        /// Builds a SegmentIndex on the first call and caches it in tag5, so later queries on the
        /// same line object reuse it. The result is the quad query between the endpoints of l,
        /// bounded by LT and RB.
        /// </summary>
        ObjZD CheckIntersectionObj(ObjDat LineObj1, V3dLine l, BoundaryPoint LT, BoundaryPoint RB)
        {
            if (LineObj1.tag5 == null)
            {
                LineObj1.tag5 = new SegmentIndex(LineObj1);
            }
            // If tag5 already holds another type, this cast yields null and the query call throws.
            var data = LineObj1.tag5 as SegmentIndex;
            return new ObjZD { xdat = data.QueryQuads(l.p1, l.p2, LT, RB) };
        }

        /// <summary>
        /// Uses the same cached SegmentIndex as CheckIntersectionObj, but runs a triangle query
        /// around a single point.
        /// </summary>
        ObjZD BuildTagFromPoints(ObjDat LineObj1, BoundaryPoint p1, BoundaryPoint LT, BoundaryPoint RB)
        {
            if (LineObj1.tag5 == null)
            {
                LineObj1.tag5 = new SegmentIndex(LineObj1);
            }
            var data = LineObj1.tag5 as SegmentIndex;

            return new ObjZD { xdat = data.QueryTriangles(p1, LT, RB) };
        }

        /// <summary>
        /// Only items whose LYBH reference holds zero objects become error groups. Calling this
        /// again with the same items adds them a second time.
        /// </summary>
        public void AddUngroupedObjects(List<ObjDat> items)
        {
            foreach (var item in items)
            {
                if (item.par.GetObjRef("LYBH").objs.Count == 0)
                {
                    BuildingModel2 ctItem = new BuildingModel2(item, null);
                    this.ErrorGroups.Add(ctItem);
                }
            }
        }

        /// <summary>
        /// Recomputes tagDouble2 for objects under buildings whose own tagDouble2 is already
        /// positive.
        /// </summary>
        public void UpdateOverlapWeights()
        {
            foreach (var TBLitem in this.Parcels)
            {
                foreach (var CTLitem in TBLitem.Buildings)
                {
                    if (CTLitem.ObjData.tagDouble2 > 0)
                    {
                        foreach (var XZitemDat in CTLitem.CollectObjects())
                        {
                            // Both geometries are split into collections so the difference can be
                            // taken part by part.
                            var ls1 = ObjVer.GetGeometryCollection(XZitemDat.ver.g);
                            var ls2 = ObjVer.GetGeometryCollection(TBLitem.ParcelObject.ver.g);
                            var ls2_out = new List<GeoAPI.Geometries.IGeometry>();

                            foreach (var t1 in ls1)
                            {
                                foreach (var t2 in ls2)
                                {
                                    // If the difference fails for a pair, the exception is
                                    // swallowed and that pair adds nothing.
                                    try
                                    {
                                        var t3 = GeometryDifference(t1, t2) as GeoAPI.Geometries.IGeometry;
                                        if (t3 != null)
                                        {
                                            ls2_out.Add(t3);
                                        }
                                    }
                                    catch (Exception) { }
                                }
                            }

                            // Example: difference parts of 2.5 and 0.0005 sum to 2.5005, which is
                            // stored. A total of 0.0008 leaves tagDouble2 unchanged. In both cases
                            // continue skips the containment fallback.
                            if (ls2_out.Count > 0)
                            {
                                var value = ls2_out.Sum(p => p.Area);
                                if (value > 0.001)
                                {
                                    XZitemDat.tagDouble2 = value;
                                }

                                continue;
                            }

                            // This is reached only when no difference part was produced. An object
                            // the parcel does not contain then gets its full measure.
                            if (!GeometryContains(GetVersionValue(TBLitem.ParcelObject.ver), XZitemDat.ver.g))
                            {
                                XZitemDat.tagDouble2 = GetObjVerMeasure(XZitemDat.ver);
                            }
                        }
                    }
                }
            }
        }

        public int GroupCount()
        {
            return this.Parcels.Count;
        }

        /// <summary>
        /// Sums each group's cuoUnit; it is 0 when there are no groups.
        /// </summary>
        public int TotalObjectCount()
        {
            return this.Parcels.Sum(p => p.cuoUnit);
        }

        public int TotalEntryCount()
        {
            return this.Parcels.Sum(p => p.checkunusual);
        }

        /// <summary>
        /// Points each parcel object's tag at its group, overwriting any earlier tag. RebuildGroups
        /// uses this to map sorted objects back to groups.
        /// </summary>
        public List<ObjDat> CollectObjects()
        {
            List<ObjDat> datLst = new List<ObjDat>();

            foreach (var item in this.Parcels)
            {
                item.ParcelObject.tag = item;
                datLst.Add(item.ParcelObject);
            }

            return datLst;
        }

        /// <summary>
        /// Depth-first search by reference equality; it returns the first matching main building,
        /// or null.
        /// </summary>
        public BuildingFloorModel FindEntryByObject(ObjDat obj)
        {
            foreach (var item in this.Parcels)
            {
                foreach (var xx in item.Buildings)
                {
                    foreach (var x in xx.Entries)
                    {
                        if (x.MainBuilding.BuildingObject == obj)
                        {
                            return x.MainBuilding;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same walk as FindEntryByObject, one level deeper into each entry's annexes.
        /// </summary>
        public FloorAreaReport FindComponentByObject(ObjDat obj)
        {
            foreach (var item in this.Parcels)
            {
                foreach (var xx in item.Buildings)
                {
                    foreach (var x in xx.Entries)
                    {
                        foreach (var u in x.Annexes)
                        {
                            if (u.SourceObj == obj)
                            {
                                return u;
                            }
                        }
                    }
                }
            }

            return null;
        }

        public void AddGroup(ObjDat a)
        {
            this.Parcels.Add(new ParcelBuilding(a));
        }

        /// <summary>
        /// Sorts Parcels in place with IsShorter, wrapped in a CachedSortComparison.
        /// </summary>
        public void SortGroups()
        {
            LinqExp.SortSky(this.Parcels, new LinqExp.CachedSortComparison<ParcelBuilding>(IsShorter));
        }

        public int CountMatchingGroups()
        {
            int count = 0;

            foreach (var i in this.Parcels)
            {
                if (HasPositiveOverlap(i))
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Stops at the first building with a positive tagDouble2.
        /// </summary>
        private bool HasPositiveOverlap(ParcelBuilding i)
        {
            foreach (var single in i.Buildings)
            {
                if (single.ObjData.tagDouble2 > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public void RebuildGroups()
        {
            List<ObjDat> dats = null;
            double dbValue = 0;

            dats = CollectObjects();

            // The mean area is the sort argument. Example: areas 10, 20 and 30 give 20.
            dbValue = dats.Sum(p => p.Area) / dats.Count;

            var Objdats_Sort = ObjDat.Sort(dats, dbValue);
            // Parcels is refilled in the order ObjDat.Sort returns, using the tags set by
            // CollectObjects.
            this.Parcels.Clear();
            foreach (var obj in Objdats_Sort)
            {
                this.Parcels.Add(obj.tag as ParcelBuilding);
            }
        }

        public NodeItem BuildErrorReport()
        {
            int ctAll = 0;
            string ctAllstr = "";
            int ctnum = 1;

            // Sorting happens before the nodes are built, so parcel nodes appear in sorted order.
            SortGroups();
            ctAll = CountMatchingGroups();

            // The count suffix is added only when at least one group matches; otherwise ctAllstr
            // stays empty.
            if (ctAll > 0)
            {
                ctAllstr = string.Format("( 赣萍筹趣唱倡茄{0}趣 )", ctAll);
            }

            NodeItem node = new NodeItem(string.Concat("哪核YB写煌", ctAllstr), false, true, false);
            node.is是否显示统计信息 = false;
            // Each Insert at index 0 pushes earlier lines down, so the final order is the group
            // count, then the object total, then the entry total.
            node.body.Insert(0, new NodeItem(string.Format(StringTable.StringTable.GetStringByToken(28772), this.TotalEntryCount()), true, false, false));
            node.body.Insert(0, new NodeItem(string.Format(StringTable.StringTable.GetStringByToken(28792), this.TotalObjectCount()), true, false, false));
            node.body.Insert(0, new NodeItem(string.Format(StringTable.StringTable.GetStringByToken(28812), this.GroupCount()), true, false, false));
            {
                // Error groups are shown in gray and are not flagged as errors.
                NodeItem value = new NodeItem("贡垢外魄区吩惹", node, null, true);

                value.isError = false;
                SetNodeFontColor(value, GetGrayColor());

                foreach (var c in ErrorGroups)
                {
                    c.ApplyNodeLabels(value, ctnum, true);
                    ctnum++;
                }

                // Numbering restarts at 1 for parcel nodes after the error groups.
                ctnum = 1;
                foreach (var c in Parcels)
                {
                    c.AddBuildingNodes(node, ctnum++);
                }
            }

            // The root turns dark orange whenever any group has a positive overlap weight.
            if (ctAll > 0)
            {
                node.SetFontColor(Color.DarkOrange);
            }

            return node;
        }

        /// <summary>
        /// Returns the x or y distance from the first line's start to the last line's end, or 0 for
        /// an empty list. Example: p1.x 2 and p2.x 7 give 5.
        /// </summary>
        private double GetLineSpan(List<V3dLine> ls1, bool x)
        {
            if (ls1.Count == 0)
            {
                return 0;
            }
            if (x)
            {
                return Math.Abs(ls1[0].p1.x - ls1[ls1.Count - 1].p2.x);
            }
            return Math.Abs(ls1[0].p1.y - ls1[ls1.Count - 1].p2.y);
        }
    }
}
