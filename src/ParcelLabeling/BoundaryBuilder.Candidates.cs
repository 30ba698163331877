/*
 * Collects the static helpers and nested types used by the boundary-building code. Two private
 * hooks hand a parcel building either to BuildBodies, with the flag set to true, or to RunPasses.
 * The static helpers take object arguments, cast each one to a concrete geometry, string, list or
 * CAD type, and forward it to a single call. BoundaryCandidate records one probe from an edge of a
 * source feature to its hit on a target feature. It looks up building info for the target when it
 * is built, and GetValidationCode turns the candidate into a small integer code. For one category,
 * that code depends on TryFixTopology, which rewrites the target polygon in place and caches
 * whether the source overlaps it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SkyGIS;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using CoreSYS;
using SkyGe.GisBase;
using GeoAPI;
using GeoAPI.Geometries ;
using System.Windows.Forms;
using System.Data;
using CoreSYS2;

namespace ParcelLabeling
{
    internal partial class BoundaryBuilder
    {
        /// <summary>
        /// Passes the building on with true as the second argument to BuildBodies; DispatchEntity
        /// below sends the same kind of record to RunPasses instead.
        /// </summary>
        private void ReleaseEntity(LandParcels.ParcelBuilding a)
        {
            this.BuildBodies(a, true);
        }
        private void DispatchEntity(LandParcels.ParcelBuilding a)
        {
            this.RunPasses(a);
        }
        internal static bool IsAlwaysTrue()
        {
            return true;
        }
        internal static bool IsAlwaysFalse()
        {
            return false;
        }
        /// <summary>
        /// Returns the part of a that is not covered by b, using the GeoAPI Difference operation.
        /// Both arguments must be IGeometry, or the cast throws InvalidCastException.
        /// </summary>
        internal static object GeometryDifference(object a, object b)
        {
            return ((GeoAPI.Geometries.IGeometry)a).Difference((GeoAPI.Geometries.IGeometry)b);
        }
        /// <summary>
        /// Each Count helper casts to one exact List&lt;T&gt;. Because generic lists are invariant,
        /// a list whose element type differs from the named T throws InvalidCastException rather
        /// than returning its count.
        /// </summary>
        internal static int CountGeometries(object a)
        {
            return ((List<GeoAPI.Geometries.IGeometry>)a).Count;
        }
        internal static object GetVersionValue(object a)
        {
            return ((SkyGIS.Engine.CadDatOp.ObjVer)a).g;
        }
        /// <summary>
        /// Follows GeoAPI Contains semantics: no point of b may lie outside a, and the interiors
        /// must share a point. A b lying wholly on a's boundary therefore gives false.
        /// </summary>
        internal static bool GeometryContains(object a, object b)
        {
            return ((GeoAPI.Geometries.IGeometry)a).Contains((GeoAPI.Geometries.IGeometry)b);
        }
        internal static double GetObjVerMeasure(object a)
        {
            return ((SkyGIS.Engine.CadDatOp.ObjVer)a).Arem;
        }
        /// <summary>
        /// Formats with exactly one argument, so a format string that refers to {1} or higher
        /// throws FormatException.
        /// </summary>
        internal static object FormatText(object a, object b)
        {
            return string.Format((string)a, b);
        }
        internal static System.Drawing.Color GetGrayColor()
        {
            return System.Drawing.Color.Gray;
        }
        internal static void SetNodeFontColor(object a, System.Drawing.Color b)
        {
            ((LanriNex.Engine.DatError.NodeItem)a).SetFontColor(b);
        }
        internal static object GetAppContext()
        {
            return RalvoDor.AppHost.AppContext;
        }
        internal static object GetCassPrefix(object a)
        {
            return ((SkyGIS.Engine.CadDatOp.ObjZD)a).CASS码_前缀;
        }
        /// <summary>
        /// Casting both sides to string makes != compare by value rather than by object reference.
        /// Two nulls count as equal, so the result is false.
        /// </summary>
        internal static bool StringNotEquals(object a, object b)
        {
            return (string)a != (string)b;
        }
        internal static object RotateExtendPoint(object a, object b, double c, SkyGe.GisBase.Angle d)
        {
            return SkyGe.GisBase.Cal.RotateExtend((SkyGe.GisBase.BoundaryPoint)a, (SkyGe.GisBase.BoundaryPoint)b, c, d);
        }
        /// <summary>
        /// The tolerance c is passed through unchanged to the overlap test of the first SortBox.
        /// </summary>
        internal static bool BoxesOverlap(object a, object b, double c)
        {
            return ((SkyGIS.Engine.CadDatOp.SortBox)a).包围盒是否重叠((SkyGIS.Engine.CadDatOp.SortBox)b, c);
        }
        internal static double PointDistance(object a, object b)
        {
            return SkyGe.GisBase.Cal.Distance((SkyGe.GisBase.BoundaryPoint)a, (SkyGe.GisBase.BoundaryPoint)b);
        }
        internal static SkyGe.GisBase.Angle AngleFromDegrees(double a)
        {
            return SkyGe.GisBase.Angle.FromDegrees360(a);
        }
        internal static bool IsPointInPolygon(object a, object b)
        {
            return ((SkyGIS.Engine.CadDatOp.ObjVer)a).点是否在多边形内((SkyGe.GisBase.BoundaryPoint)b);
        }
        internal static object ExtendPoint(object a, object b, double c)
        {
            return SkyGe.GisBase.Cal.Extend((SkyGe.GisBase.BoundaryPoint)a, (SkyGe.GisBase.BoundaryPoint)b, c);
        }
        /// <summary>
        /// The four points are cast in order a, b, c, d, and e is forwarded as the final argument.
        /// </summary>
        internal static object FindLineIntersect(object a, object b, object c, object d, double e)
        {
            return SkyGIS.GisMath.LineMath1.GetLineIntersect((SkyGe.GisBase.BoundaryPoint)a, (SkyGe.GisBase.BoundaryPoint)b, (SkyGe.GisBase.BoundaryPoint)c, (SkyGe.GisBase.BoundaryPoint)d, e);
        }
        internal static double SquaredDistance(object a, object b)
        {
            return SkyGe.GisBase.Cal.Distance2((SkyGe.GisBase.BoundaryPoint)a, (SkyGe.GisBase.BoundaryPoint)b);
        }
        internal static int CountPolylinePairs(object a)
        {
            return ((List<BoundaryBuilder.BoundaryCandidate>)a).Count;
        }
        /// <summary>
        /// b must be an ObjDat.bodyFunction delegate, because any other delegate type fails the
        /// cast.
        /// </summary>
        internal static void ForEachBody(object a, object b)
        {
            ((SkyGIS.Engine.CadDatOp.ObjDat)a).ForBody((SkyGIS.Engine.CadDatOp.ObjDat.bodyFunction)b);
        }
        internal static object GetEntity(object a)
        {
            return ((SkyGIS.Engine.CadDatOp.ObjDat)a).en;
        }
        internal static int CountEntityRecords(object a)
        {
            return ((List<LandParcels.ParcelBuilding>)a).Count;
        }
        internal static int CountEntities(object a)
        {
            return ((List<Autodesk.AutoCAD.DatabaseServices.Entity>)a).Count;
        }
        /// <summary>
        /// Blocks until the user closes the modal box, then returns which button closed it.
        /// </summary>
        internal static System.Windows.Forms.DialogResult ShowMessage(object a)
        {
            return System.Windows.Forms.MessageBox.Show((string)a);
        }
        internal static object OutputText(object a)
        {
            return SkyGIS.o.OutText((string)a);
        }
        internal static void SendCommand(object a, object b)
        {
            RalvoDor.cad.sc((string)a, (object[])b);
        }
        internal static object GetLab(object a)
        {
            return ((SkyGIS.Engine.CadDatOp.ObjDat)a).Lab;
        }
        internal static int CountPoints(object a)
        {
            return ((List<SkyGe.GisBase.BoundaryPoint>)a).Count;
        }
        /// <summary>
        /// Despite its name, this helper casts to AreaReport3 and returns that object's Copy().
        /// </summary>
        internal static object CopyLab(object a)
        {
            return ((CoreSYS2.AreaReport3)a).Copy();
        }
        internal static int CountLines(object a)
        {
            return ((List<SkyGe.GisBase.V3dLine>)a).Count;
        }
        internal static object RunLabScript(object a, object b)
        {
            return ((SkyGIS.Engine.CadDatOp.ObjDat)a).RunLab((string)b);
        }
        internal static object GetAppField()
        {
            return RalvoDor.AppHost.zd字段;
        }
        internal static int CountObjDats(object a)
        {
            return ((List<SkyGIS.Engine.CadDatOp.ObjDat>)a).Count;
        }
        internal static int CountShapeItems(object a)
        {
            return ((List<BuildingAreaReports.FloorAreaReport>)a).Count;
        }
        internal static bool CheckStringFlag(object a)
        {
            return FieldData.DataFieldItem.HasScriptMarker((string)a);
        }
        internal static double GetSpatialValue(object a)
        {
            return ((BuildingFloors.BuildingModel2)a).TotalFloorValues();
        }
        internal static int GetSpatialCount(object a)
        {
            return ((BuildingFloors.BuildingModel2)a).MaxAboveGround();
        }
        internal static int GetSpatialIndex(object a)
        {
            return ((BuildingFloors.BuildingModel2)a).MaxBelowGround();
        }
        internal static object GetHouseholdArea(object a)
        {
            return ((AreaReporting2.AreaReportBuilder)a).户面积;
        }
        internal static int CountSpatialRecords(object a)
        {
            return ((List<BuildingFloors.BuildingModel2>)a).Count;
        }
        /// <summary>
        /// Forwards the three strings and the flag to RunScript in argument order: b, c, d, e.
        /// </summary>
        internal static object RunLabScriptWithArgs(object a, object b, object c, bool d, object e)
        {
            return ((CoreSYS2.AreaReport3)a).RunScript((string)b, (string)c, d, (string)e);
        }
        internal static int CountStrings(object a)
        {
            return ((List<string>)a).Count;
        }
        internal static object ConvertDouble(double a)
        {
            return FormatNumber(a);
        }
        internal static bool StringEquals(object a, object b)
        {
            return (string)a == (string)b;
        }
        /// <summary>
        /// Takes the same digits and rounding-type arguments as RoundValue below, but returns text
        /// instead of a double.
        /// </summary>
        internal static object RoundToText(double a, int b, CoreSYS.RoundType c)
        {
            return CoreSYS.RoundOp.RoundText(a, b, c);
        }
        internal static double RoundValue(double a, int b, CoreSYS.RoundType c)
        {
            return CoreSYS.RoundOp.Round(a, b, c);
        }
        /// <summary>
        /// An index outside the string throws IndexOutOfRangeException. In GetSubstring, b + c
        /// beyond the length throws ArgumentOutOfRangeException.
        /// </summary>
        internal static char GetCharAt(object a, int b)
        {
            return ((string)a)[b];
        }
        internal static object GetSubstring(object a, int b, int c)
        {
            return ((string)a).Substring(b, c);
        }
        /// <summary>
        /// A null argument throws NullReferenceException, not a null Type.
        /// </summary>
        internal static System.Type GetObjectType(object a)
        {
            return a.GetType();
        }
        internal static int GetStringLength(object a)
        {
            return ((string)a).Length;
        }
        /// <summary>
        /// The answer comes from the candidate's cached TryFixTopology result, so after the first
        /// call it no longer reads the geometry.
        /// </summary>
        internal static bool TryUpdateTopology(object a)
        {
            return ((BoundaryBuilder.BoundaryCandidate)a).TryFixTopology();
        }
        internal static int CountNestedLists(object a)
        {
            return ((List<List<BoundaryBuilder.BoundaryCandidate>>)a).Count;
        }
        internal static Autodesk.AutoCAD.DatabaseServices.ObjectId GetObjectId(object a)
        {
            return ((Autodesk.AutoCAD.DatabaseServices.DBObject)a).ObjectId;
        }
        internal static object TrimText(object a)
        {
            return ((string)a).Trim();
        }
        internal static object GetParentLab(object a)
        {
            return ((SkyGIS.Engine.CadDatOp.ObjDat)a).parLab;
        }
        /// <summary>
        /// b must be a char[]. A null or empty array makes String.Split break on white-space
        /// characters.
        /// </summary>
        internal static object SplitText(object a, object b)
        {
            return ((string)a).Split((char[])b);
        }
        internal static int CountConnectorRecords(object a)
        {
            return ((List<BoundaryBuilder.ConnectorRecord>)a).Count;
        }
        /// <summary>
        /// A plain record with no constructor, so any field not assigned keeps its default: null, 0
        /// or false.
        /// </summary>
        public class LineTag
        {
            public string LayerName;
            public string BlockName;
            public double Distance;
            public string SourceCode;
            public string TargetCode;
            public SkyGIS.Engine.CadDatOp.ObjDat SourceObject;
            public SkyGIS.Engine.CadDatOp.ObjDat TargetObject;
            public BoundaryBuilder.BoundaryCandidate Pair;
            public string Remark;
            public bool IsMerged;
            /// <summary>
            /// Does the same as RedrawPlot in BoundaryCandidate: both call Bootstrapper.Flush.
            /// </summary>
            internal static void RefreshDisplay()
            {
                Bootstrap2.Bootstrapper.Flush();
            }
            internal static bool IsEnabled()
            {
                return true;
            }
            internal static bool IsDisabled()
            {
                return false;
            }
        }
        public partial class BoundaryCandidate
        {
            /// <summary>
            /// Set by the constructor to 1 when the hit point lies inside the parcel and to 0
            /// otherwise.
            /// </summary>
            public int Index;
            public double Length;
            public SkyGIS.Engine.CadDatOp.ObjDat SourceObject;
            public SkyGIS.Engine.CadDatOp.ObjDat TargetObject;
            /// <summary>
            /// Holds the constructor's ratio, the probe's position along the source edge.
            /// </summary>
            public double Weight;
            /// <summary>
            /// IsSelected and IsReversed are not set here, so they start as false.
            /// </summary>
            public bool IsSelected;
            public bool IsReversed;
            public SkyGe.GisBase.BoundaryPoint StartPoint;
            public SkyGe.GisBase.BoundaryPoint EndPoint;
            public RalvoDor.jzw建筑物 BuildingInfo;
            /// <summary>
            /// isChecked and hasCrossing cache TryFixTopology's single evaluation; isChecked
            /// becomes true after the first call.
            /// </summary>
            private bool isChecked;
            private bool hasCrossing;
            // 四至分析的一个候选：从界址线 source 边上的 start 探出，在地物 target 上交于 end，距离 length；
            // ratio 为探点在边上的位置（0～1），inside 为交点在宗地内；target 没有建筑物类型时以它的四至标记（tagText）为类别
            public BoundaryCandidate(double length, SkyGIS.Engine.CadDatOp.ObjDat target, SkyGIS.Engine.CadDatOp.ObjDat source, bool inside, double ratio, SkyGe.GisBase.BoundaryPoint start, SkyGe.GisBase.BoundaryPoint end)
            {
                this.Length = length;
                this.TargetObject = target;
                this.SourceObject = source;
                this.Index = inside ? 1 : 0;
                this.Weight = ratio;
                this.StartPoint = start;
                this.EndPoint = end;
                // A null target, or a target whose zd is null, throws NullReferenceException
                // before the fallback is reached. A null tagText yields an empty category.
                this.BuildingInfo = (RalvoDor.jzw建筑物)GetBuilding(((RalvoDor.记忆)GetAppRoot()).jz建筑, target.zd.CASS码_前缀)
                    ?? new RalvoDor.jzw建筑物(true) { 四至类别 = (target.tagText ?? "").Trim() };
            }
            public void DrawConnectorLine()
            {
                // Draws a two-point polyline from StartPoint to EndPoint in colour 黄, without
                // changing the candidate.
                SkyGIS.Engine.CadDatOp.ObjDat.CreatePolyline_(LanriNex.CADColorIndex.黄, new SkyGe.GisBase.BoundaryPoint[] { this.StartPoint, this.EndPoint });
            }
            /// <summary>
            /// Codes for the category that matches string token 4544 are 1, 4 and 2. The code is 1
            /// when TryFixTopology finds no overlap, 4 when it finds one but Length is under 0.001,
            /// and 2 otherwise. Other categories give 3 if they appear in deffz and 0 if not.
            /// Example: with an overlap, Length 0.0005 gives 4 and Length 2.5 gives 2.
            /// </summary>
            public int GetValidationCode()
            {
                if (this.GetCategory() == StringTable.StringTable.GetStringByToken(4544))
                {
                    if (!this.TryFixTopology())
                    {
                        return 1;
                    }
                    if (this.Length < 0.001)
                    {
                        return 4;
                    }
                    return 2;
                }
                // Counts every match in deffz and then tests for a count above zero, which answers
                // the same question as Any.
                if (RalvoDor.jzw建筑物.deffz.Where(this.MatchesCategory).Count() > 0)
                {
                    return 3;
                }
                return 0;
            }
            public string GetMcName()
            {
                return this.BuildingInfo.mc名称;
            }
            public string GetCategory()
            {
                return this.BuildingInfo.四至类别;
            }
            /// <summary>
            /// Only the first call does any work; later calls return the cached answer even if the
            /// geometry has changed since. That first call also mutates TargetObject.ver.ps, so the
            /// caller's target polygon is rewritten as a side effect.
            /// </summary>
            public bool TryFixTopology()
            {
                if (this.isChecked)
                {
                    return this.hasCrossing;
                }
                // Only a closed target with the token-4544 category is checked. Every other case
                // goes to the else branch and caches false.
                if (this.GetCategory() == StringTable.StringTable.GetStringByToken(4544) && this.TargetObject.ver.isClosed)
                {
                    List<SkyGe.GisBase.BoundaryPoint> a;
                    // Cleaning runs before self-intersection removal, and both use the topology
                    // tolerance from the app context. The second step also uses the angle
                    // tolerance jjrc夹角容差.
                    this.TargetObject.ver.ps = TopologyRules.CadCheckRules.CleanPolyline(this.TargetObject.ver.ps, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差, out a);
                    List<List<SkyGe.GisBase.BoundaryPoint>> b = null;
                    this.TargetObject.ver.ps = TopologyRules.CadCheckRules.RemoveSelfIntersections(this.TargetObject.ver.ps, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差, RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差, out b);
                    // Sets the geometry to null after the point list has been replaced, so no
                    // geometry built from the old points stays attached to the ObjVer.
                    SetGeometry(this.TargetObject.ver, null);
                    // If the rewritten polygon still reports self-intersections, no overlap test
                    // runs, and hasCrossing keeps its prior value of false.
                    if (this.TargetObject.ver.取多边形自相交(RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差).Count == 0)
                    {
                        List<SkyGIS.Engine.CadDatOp.InterDat> c = this.SourceObject.ver.qjj交集检查(this.TargetObject.ver);
                        // A null result paints the target entity 红 and leaves hasCrossing false,
                        // so GetValidationCode returns 1 for it.
                        if (c == null)
                        {
                            this.TargetObject.en.ColorIndex = LanriNex.CADColorIndex.红;
                        }
                        else
                        {
                            foreach (SkyGIS.Engine.CadDatOp.InterDat m in c)
                            {
                                // Any single overlap with Arge above 0.1 is enough. Example: Arge
                                // values 0.05 and 0.3 set hasCrossing to true, while 0.05 alone
                                // leaves it false.
                                if (m.Arge > 0.1)
                                {
                                    this.hasCrossing = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    this.hasCrossing = false;
                }
                // Set on every path, including the red-marked one, so no outcome is ever
                // recomputed.
                this.isChecked = true;
                return this.hasCrossing;
            }
            public override string ToString()
            {
                // Fills the format from token 31902 with the category, the name, and the code
                // joined to the token-1350 string and the target's layerName.
                return (string)FormatDescription(StringTable.StringTable.GetStringByToken(31902), this.GetCategory(), this.GetMcName(), string.Concat(this.BuildingInfo.dm代码, StringTable.StringTable.GetStringByToken(1350), this.TargetObject.layerName));
            }
            /// <summary>
            /// Serves as the Where predicate in GetValidationCode, using an exact, case-sensitive
            /// string comparison.
            /// </summary>
            private bool MatchesCategory(string a)
            {
                return a == this.GetCategory();
            }
            internal static bool AlwaysTrue()
            {
                return true;
            }
            internal static bool AlwaysFalse()
            {
                return false;
            }
            /// <summary>
            /// b is cast to IGeometry, and a null b passes the cast, which is how TryFixTopology
            /// clears the geometry.
            /// </summary>
            internal static void SetGeometry(object a, object b)
            {
                ((SkyGIS.Engine.CadDatOp.ObjVer)a).Setg_((GeoAPI.Geometries.IGeometry)b);
            }
            internal static object FormatDescription(object a, object b, object c, object d)
            {
                return string.Format((string)a, b, c, d);
            }
            internal static void RedrawPlot()
            {
                Bootstrap2.Bootstrapper.Flush();
            }
            /// <summary>
            /// Returns the same AppHost.AppContext object as the outer GetAppContext. The
            /// constructor casts it to 记忆 to reach jz建筑.
            /// </summary>
            internal static object GetAppRoot()
            {
                return RalvoDor.AppHost.AppContext;
            }
        }
    }
}
