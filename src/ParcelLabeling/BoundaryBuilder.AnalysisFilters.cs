/*
 * Small helper classes nested in BoundaryBuilder, each holding the state a predicate or callback
 * needs in public fields and exposing instance methods to pass as delegates, such as
 * LayerFilter.MatchesLayer handed to Where. DelegateCache compares parcels and building models by
 * script output, area or building counts. ObjectBuckets sorts CAD objects into closed polylines,
 * open polylines and MText, then hands annotation text to the closed objects that contain it. For
 * that reason ClassifyObject has to run over every object before CollectAnnotations reads the
 * annotation list. OverlapProcessor and BoundaryContext test bounding-box overlap within
 * tolerances.
 */
using System.Collections.Generic;
using System.Linq;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;

namespace ParcelLabeling
{
    internal partial class BoundaryBuilder
    {
        private sealed partial class DelegateCache
        {
            internal bool CompareScriptResultsEqual(LandParcels.ParcelBuilding a, LandParcels.ParcelBuilding b)
            {
                // Both sides run the same script token with identical arguments, so the result is
                // true only when the two parcels' labels give equal output under ==.
                return a.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(47478), "", true, StringTable.StringTable.GetStringByToken(1858))
                    == b.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(47478), "", true, StringTable.StringTable.GetStringByToken(1858));
            }

            internal bool CompareScriptValueGreater(LandParcels.ParcelBuilding a, LandParcels.ParcelBuilding b)
            {
                return RalvoDor.DatServices.toDouble(a.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(83986), "", true, StringTable.StringTable.GetStringByToken(1858)))
                    > RalvoDor.DatServices.toDouble(b.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(83986), "", true, StringTable.StringTable.GetStringByToken(1858)));
            }

            /// <summary>
            /// Counts Entries directly, whereas GetItemsCount counts whatever CollectObjects
            /// returns, so the two can differ.
            /// </summary>
            internal int GetItemCount(BuildingFloors.BuildingModel2 t)
            {
                return t.Entries.Count;
            }

            internal int GetItemsCount(BuildingFloors.BuildingModel2 t)
            {
                return t.CollectObjects().Count;
            }

            internal bool IsZero(double t)
            {
                // Exact comparison with no tolerance, so a residue such as 1e-12 counts as
                // nonzero.
                return t == 0d;
            }

            internal bool CompareFootprintLess(BuildingFloors.BuildingModel2 a, BuildingFloors.BuildingModel2 b)
            {
                // Strict less-than, so two equal footprints return false in either order.
                return a.建筑占地面积 < b.建筑占地面积;
            }

            internal bool CompareBuildingAreaLess(BuildingFloors.BuildingModel2 a, BuildingFloors.BuildingModel2 b)
            {
                return a.建筑面积 < b.建筑面积;
            }

            internal bool CompareBoxIdGreater(BuildingFloors.BuildingModel2 a, BuildingFloors.BuildingModel2 b)
            {
                // Compares the CountMatchingBuildings result for each model's first building info.
                // The model with more matches makes this true.
                return BuildingFloors2.BuildingFloorModel.CountMatchingBuildings(a.GetFirstBuildingInfo())
                    > BuildingFloors2.BuildingFloorModel.CountMatchingBuildings(b.GetFirstBuildingInfo());
            }

            internal double GetBoxHeight(ObjDat t)
            {
                return t.ver.box.Height;
            }
        }

        /// <summary>
        /// Owner and 是否上下 must be set before CompareLineOrder is used, because both are passed
        /// straight to GetLineSpan for each line list.
        /// </summary>
        private sealed class LabelContext
        {
            public BoundaryBuilder Owner;
            public bool 是否上下;

            internal bool CompareLineOrder(List<V3dLine> a, List<V3dLine> b)
            {
                double d = Owner.GetLineSpan(a, 是否上下);
                double c = Owner.GetLineSpan(b, 是否上下);
                return d < c;
            }
        }

        private sealed class ObjectBuckets
        {
            public List<ObjDat> 面状地物;
            public List<ObjDat> 线状地物;
            public List<ObjDat> 地物注记;
            public List<string> 不分析图层;

            internal void ClassifyObject(ObjDat obj)
            {
                // ReadVer_ and ReadZD_ run before ver.isClosed is checked. Closed polylines go to
                // 面状地物 and open ones to 线状地物, and object types other than Polyline and MText are
                // dropped.
                if (obj.type.typeCAD == CadObjType.Polyline)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    if (obj.ver.isClosed)
                        面状地物.Add(obj);
                    else
                        线状地物.Add(obj);
                }
                else if (obj.type.typeCAD == CadObjType.MText)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    地物注记.Add(obj);
                }
            }

            /// <summary>
            /// The layer test uses obj.en.Layer, while annotation matching uses layerName. An
            /// annotation is claimed when its layer is the same, tagBool is false and its box
            /// centre falls inside obj's polygon. If several match, tagText keeps the last one's
            /// text.
            /// </summary>
            internal void CollectAnnotations(ObjDat obj)
            {
                var filter = new LayerFilter();
                filter.obj = obj;
                if (不分析图层.Where(filter.MatchesLayer).Count() == 0)
                {
                    foreach (var ent in 地物注记)
                    {
                        if (ent.layerName == filter.obj.layerName && !ent.tagBool && filter.obj.ver.点是否在多边形内(ent.ver.box.CenV3d))
                        {
                            filter.obj.tagText = ent.DBTextString;
                            // Marking the annotation stops a later object from claiming the same
                            // text again.
                            ent.tagBool = true;
                        }
                    }
                }
            }
        }

        private sealed class LayerFilter
        {
            public ObjDat obj;

            internal bool MatchesLayer(string t)
            {
                return t == obj.en.Layer;
            }
        }

        private sealed class OverlapProcessor
        {
            public BoundaryBuilder Owner;
            public List<ObjDat> Objects;

            internal void ProcessOverlaps(ObjDat qsx)
            {
                // Each body part of qsx is paired with each body part of t, so an object with 2
                // parts against one with 3 gives 6 box tests. Every overlap within sz外推距离 records
                // t on the outer part.
                foreach (var t in Owner.CollectObjects())
                {
                    if (t != qsx)
                    {
                        foreach (var 外 in qsx.GetBodyDat())
                            foreach (var 内 in t.GetBodyDat())
                            {
                                if (外.ver.box.包围盒是否重叠(内.ver, RalvoDor.AppHost.AppContext.sz外推距离))
                                    外.body.Add(StringTable.StringTable.GetStringByToken(31482), t);
                            }
                    }
                }

                // Same pairing against Objects, but matches are stored under a different key so
                // the two kinds of neighbour stay apart.
                foreach (var 面 in Objects)
                {
                    foreach (var 外 in qsx.GetBodyDat())
                        foreach (var 内 in 面.GetBodyDat())
                        {
                            if (外.ver.box.包围盒是否重叠(内.ver, RalvoDor.AppHost.AppContext.sz外推距离))
                                外.body.Add(StringTable.StringTable.GetStringByToken(31498), 面);
                        }
                }
            }

            internal void AddToStore(ObjDat x)
            {
                // Only forwards to Owner.DetachFromItems; nothing is kept in this class.
                Owner.DetachFromItems(x);
            }
        }

        /// <summary>
        /// Both predicates test against Source. OverlapsCollinear uses the tolerance set on this
        /// instance, while OverlapsBoundary uses the application-wide sz界址线容差.
        /// </summary>
        private sealed class BoundaryContext
        {
            public ObjDat Source;
            public double 共线包围盒容差;

            internal bool OverlapsCollinear(ObjDat t)
            {
                return Source.ver.box.包围盒是否重叠(t.ver, 共线包围盒容差);
            }

            internal bool OverlapsBoundary(ObjDat t)
            {
                return Source.ver.box.包围盒是否重叠(t.ver, RalvoDor.AppHost.AppContext.sz界址线容差);
            }
        }

        private sealed class BoundaryTypeFilter
        {
            public string 界址线类别;

            internal bool MatchesBoundaryType(string t)
            {
                // Ordinal, case-sensitive equality, so boundary types must match exactly.
                return t == 界址线类别;
            }
        }

        private sealed partial class LayerFilter2
        {
            public string layName;
        }
    }
}
