/*
 * Nested helpers of BoundaryBuilder that work on the line list found at ver.四至.lines of an ObjDat
 * body. BodyLineDispatcher walks one body's lines and flags pairs that 是否共线 accepts. It does this
 * through a per-line CollinearLineMarker whose MarkCollinear is handed to each box's ForBody as a
 * bodyFunction. BuildContext, LineObjectWriter and LineCounter take the same (body, par) arguments
 * and read fields the caller must fill in first. BuildContext attaches a body to a ParcelBuilding
 * and builds its group, LineObjectWriter runs DatScripts on each line's jzx and jzd objects, and
 * LineCounter sums line counts.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SkyGe.GisBase;
using System.Windows.Forms;
using SourceGrid;
using SkyNet;
using SkyGe;
using SkyGIS.Engine;
namespace ParcelLabeling
{
    partial class BoundaryBuilder
    {
        private sealed partial class LayerFilter2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesLayer(string t)
            {
                // True when t equals layName exactly, or when t with the token-19044 string
                // appended equals layName.
                return t == layName || t + StringTable.StringTable.GetStringByToken(19044) == layName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            static LayerFilter2()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }
        }
        private sealed class BodyLineDispatcher
        {
            /// <summary>
            /// Objects whose bodies each line is compared against; it must be set before
            /// DispatchBodyLines, which enumerates it for every line not yet marked.
            /// </summary>
            public System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> boxs;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public BodyLineDispatcher()
            {
                Bootstrap2.Bootstrapper.Flush();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void DispatchBodyLines(SkyGIS.Engine.CadDatOp.ObjDat bodyObj, SkyGIS.Engine.CadDatOp.ObjDat par)
            {
                using (System.Collections.Generic.List<SkyGe.GisBase.V3dLine>.Enumerator
                           
                           lines = bodyObj.ver.四至.lines.GetEnumerator()) {
                    while (lines.MoveNext())
                    {
                        // Each line gets its own marker, so MarkCollinear always compares against
                        // that one line.
                        BoundaryBuilder.CollinearLineMarker marker = new BoundaryBuilder.CollinearLineMarker();
                        marker.line = lines.Current;
                        // The 共线 test runs once per line, before the boxs loop. A line marked by
                        // an earlier box is still passed to the remaining boxes, while a later
                        // line already marked as an earlier line's partner is skipped entirely.
                        if (!marker.line.共线)
                        {
                            foreach (SkyGIS.Engine.CadDatOp.ObjDat e in boxs)
                            {
                                // The delegate is created on first use and cached in BodyCallback,
                                // so all boxes for this line share one bodyFunction instance.
                                e.ForBody(marker.BodyCallback ?? (marker.BodyCallback = marker.MarkCollinear));
                            }
                        }
                    }
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            static BodyLineDispatcher()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }
        }
        private sealed class CollinearLineMarker
        {
            /// <summary>
            /// The line being matched, set by BodyLineDispatcher before the callback runs.
            /// </summary>
            public SkyGe.GisBase.V3dLine line;
            public SkyGIS.Engine.CadDatOp.ObjDat.bodyFunction BodyCallback;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CollinearLineMarker()
            {
                PrepareState();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void MarkCollinear(SkyGIS.Engine.CadDatOp.ObjDat body2, SkyGIS.Engine.CadDatOp.ObjDat par2)
            {
                foreach (SkyGe.GisBase.V3dLine other in body2.ver.四至.lines)
                {
                    // Every line of body2 is tested with the fixed 0.0001 argument. A match sets
                    // 共线 on both lines and points each 共线对象 at the other, so when several lines
                    // match, line's 共线对象 ends up as the last match in body2's list.
                    if (line.是否共线(other, 0.0001))
                    {
                        line.共线 = true;
                        line.共线对象 = other;
                        other.共线 = true;
                        other.共线对象 = line;
                    }
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            static CollinearLineMarker()
            {
                PrepareStatics();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PrepareState()
            {
                Bootstrap2.Bootstrapper.Flush();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PrepareStatics()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }
        }
        private sealed class BuildContext
        {
            /// <summary>
            /// Reused across calls: each AssignGroups overwrites its ParcelObject, so after several
            /// calls it holds the last body.
            /// </summary>
            public LandParcels.ParcelBuilding Target;
            public BoundaryBuilder Owner;
            public int 组号;
            public SkyGIS.Engine.CadDatOp.ObjDat qsxCode;
            public int 初始组号;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public BuildContext()
            {
                Bootstrap2.Bootstrapper.Flush();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void AssignGroups(SkyGIS.Engine.CadDatOp.ObjDat bodyObj, SkyGIS.Engine.CadDatOp.ObjDat par)
            {
                // The body becomes the parcel object and takes qsxCode's DatLab before
                // BuildParcelGroup runs, so qsxCode, Target and Owner must be set first.
                Target.ParcelObject = bodyObj;
                Target.ParcelObject.DatLab = qsxCode.DatLab;
                // 组号 is passed unchanged on every call while 初始组号 rises by one per call; starting
                // at 5, three calls leave 初始组号 at 8 and all three groups built with the same 组号.
                Owner.BuildParcelGroup(Target, false, 组号);
                初始组号 = 初始组号 + 1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            static BuildContext()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }
        }
        private sealed class LineObjectWriter
        {
            public BoundaryBuilder Writer;
            /// <summary>
            /// Passed as the second argument to every RunDatScripts call.
            /// </summary>
            public bool 是否保留;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public LineObjectWriter()
            {
                Bootstrap2.Bootstrapper.Flush();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void WriteObjects(SkyGIS.Engine.CadDatOp.ObjDat bodyObj, SkyGIS.Engine.CadDatOp.ObjDat par)
            {
                // The count is read again on each iteration through CountLines.
                for (int i = 0; i < CountLines(bodyObj.ver.四至.lines); i++)
                {
                    // The cast with as yields null when jzx is not an ObjDat, and that value is
                    // passed on to RunDatScripts as is.
                    SkyGIS.Engine.CadDatOp.ObjDat lineObj = bodyObj.ver.四至.lines[i].jzx as SkyGIS.Engine.CadDatOp.ObjDat;
                    // The line object runs before the point check, so each line's object is
                    // processed even when its point is skipped.
                    Writer.RunDatScripts(lineObj, 是否保留);
                    SkyGe.GisBase.V3dLine line = bodyObj.ver.四至.lines[i];
                    // The jzd object is only run when the tem共点队列 on the line's p1 holds at least
                    // one entry.
                    if (line.p1.tem共点队列.Count == 0) continue;
                    SkyGIS.Engine.CadDatOp.ObjDat pointObj = line.jzd as SkyGIS.Engine.CadDatOp.ObjDat;
                    Writer.RunDatScripts(pointObj, 是否保留);
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            static LineObjectWriter()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int CountLines(object a)
            {
                // Casts its argument to List<V3dLine>; any other type throws InvalidCastException.
                return ((System.Collections.Generic.List<SkyGe.GisBase.V3dLine>)a).Count;
            }
        }
        private sealed class LineCounter
        {
            /// <summary>
            /// Running total across calls, starting at 0 and never reset here; bodies of 4 and 3
            /// lines leave it at 7.
            /// </summary>
            public int cout;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public LineCounter()
            {
                Bootstrap2.Bootstrapper.Flush();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void AddLineCount(SkyGIS.Engine.CadDatOp.ObjDat body, SkyGIS.Engine.CadDatOp.ObjDat par)
            {
                cout += CountLines(body.ver.四至.lines);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            static LineCounter()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int CountLines(object a)
            {
                return ((System.Collections.Generic.List<SkyGe.GisBase.V3dLine>)a).Count;
            }
        }
    }
}
