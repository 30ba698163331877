/*
 * Holds small worker classes for the CadCheckRules topology checks; each has shared fields, such
 * as a parent error node or result lists, that one method reads or fills for each object it is
 * given. NodeRefresher moves a polyline's end onto a new point. It splits the vertices at
 * MaxIndex, keeps the larger part joined to the point and saves it, then moves the matching
 * vertices of linked objects. BulgeChecker, DanglingCheckContext and FaultCollectContext each
 * inspect one object and create error nodes under Parent, and FaultCollectContext also gathers
 * objects into Objects. ExtendedLineContext links lines whose boxes pass a BoxesOverlap test and
 * collects their extended intersection points into Points. Apart from ObjectGroup.Items, no
 * constructor here sets the Parent or list fields, so callers must set them before the check
 * methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SkyGe.GisBase;

using SkyGIS.Engine.CadDatOp;

namespace TopologyRules
{
	internal static partial class CadCheckRules
	{
		public partial class NodeRefresher
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void RebuildPolyline(BoundaryPoint a)
			{
				// Reopens the polyline's own entity for writing by its ObjectId; a null result
				// ends the method with nothing changed.
				Autodesk.AutoCAD.DatabaseServices.Entity entity = (Autodesk.AutoCAD.DatabaseServices.Entity)OpenEntity(GetObjectId(Polyline.en), Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
				if (AreSameWrapper(entity, null))
				{
					return;
				}
				ObjDat objDat = new ObjDat(entity, true, true);
				// Vertices at indices up to and including MaxIndex go to list and the rest to
				// list2; e.g. five vertices with MaxIndex 2 give list v0,v1,v2 and list2 v3,v4.
				List<BoundaryPoint> list = new List<BoundaryPoint>();
				List<BoundaryPoint> list2 = new List<BoundaryPoint>();
				for (int num = 0; num < objDat.ver.ps.Count; num++)
				{
					if (num > MaxIndex)
					{
						list2.Add(objDat.ver.ps[num]);
					}
					else
					{
						list.Add(objDat.ver.ps[num]);
					}
				}
				// The new point closes the head part and opens the tail part, so in that example
				// list becomes v0,v1,v2,a and list2 becomes a,v3,v4.
				list.Add(a);
				list2.Insert(0, a);
				double num3 = Cal.Distances(list);
				double num4 = Cal.Distances(list2);
				List<BoundaryPoint> list3;
				BoundaryPoint v3d;
				// The part with the larger Cal.Distances value is kept, and on a tie the tail part
				// wins. v3d is the original end vertex that the kept part drops, read from
				// objDat.ver.ps before that list is replaced below.
				if (num3 > num4)
				{
					list3 = list;
					v3d = objDat.ver.ps[GetVertexCount(objDat.ver.ps) - 1];
				}
				else
				{
					list3 = list2;
					v3d = objDat.ver.ps[0];
				}
				// The chosen list replaces the vertex list and is written back to the entity.
				objDat.ver.ps = list3;
				SaveVertices(objDat.ver);
				// ToList copies the linked objects under this key, so the loop walks a snapshot
				// while entities are rewritten.
				foreach (ObjDat item in Polyline.body.GetObjRef(StringTable.StringTable.GetStringByToken(83046)).objs.ToList())
				{
					Autodesk.AutoCAD.DatabaseServices.Entity en = SkyGIS.o.GetEn_(((Autodesk.AutoCAD.DatabaseServices.DBObject)GetEntity(item)).ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
					// Linked entities that compare equal to null are skipped.
					if (!AreDifferentWrappers(en, null))
					{
						continue;
					}
					ObjDat linked = new ObjDat(en, true, true);
					for (int i = 0; i < linked.ver.ps.Count; i++)
					{
						// Any vertex within 0.0001 of the dropped end is moved onto the new point,
						// so linked objects follow the polyline; SaveVertices runs once for each
						// matching vertex.
						if (Cal.Distance(linked.ver.ps[i], v3d) < 0.0001)
						{
							linked.ver.ps[i] = a;
							SaveVertices(linked.ver);
						}
					}
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public NodeRefresher()
			{
				InitializeComponent();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static NodeRefresher()
			{
				Bootstrap3.StaticInitializer.Initialize();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static Autodesk.AutoCAD.DatabaseServices.ObjectId GetObjectId(object a)
			{
				return ((Autodesk.AutoCAD.DatabaseServices.DBObject)a).ObjectId;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object OpenEntity(Autodesk.AutoCAD.DatabaseServices.ObjectId a, Autodesk.AutoCAD.DatabaseServices.OpenMode b)
			{
				return SkyGIS.o.GetEn_(a, b);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool AreSameWrapper(object a, object b)
			{
				return (Autodesk.AutoCAD.Runtime.DisposableWrapper)a == (Autodesk.AutoCAD.Runtime.DisposableWrapper)b;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static int GetVertexCount(object a)
			{
				return ((List<BoundaryPoint>)a).Count;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool SaveVertices(object a)
			{
				return ((ObjVer)a).SaveVer_();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetEntity(object a)
			{
				return ((ObjDat)a).en;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool AreDifferentWrappers(object a, object b)
			{
				return (Autodesk.AutoCAD.Runtime.DisposableWrapper)a != (Autodesk.AutoCAD.Runtime.DisposableWrapper)b;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void InitializeComponent()
			{
				Bootstrap2.Bootstrapper.Flush();
			}
		}

		public class ObjectGroup
		{
			/// <summary>
			/// Target is not set by the constructor, while Items always starts as an empty list.
			/// </summary>
			public ObjDat Target;

			public List<vsObj> Items;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ObjectGroup()
			{
				InitializeState();
				Items = new List<vsObj>();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static ObjectGroup()
			{
				Bootstrap3.StaticInitializer.Initialize();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void InitializeState()
			{
				Bootstrap2.Bootstrapper.Flush();
			}
		}

		private sealed class DanglingCheckContext
		{
			public LanriNex.Engine.DatError.NodeItem Parent;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public DanglingCheckContext()
			{
				InitializeState();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal void ReportObject(ObjDat obj)
			{
				// Only TEXT and LEADER objects are reported; every other type is ignored without
				// reading its vertices.
				if (obj.type.typeCAD == CadObjType.TEXT || obj.type.typeCAD == CadObjType.LEADER)
				{
					ReadVertices(obj, false);
					// The node is given Parent and the typeCADcn label from GetTypeName; the new
					// node is not stored in this class.
					new LanriNex.Engine.DatError.NodeItem(obj, Parent, (string)GetTypeName(obj.type), true);
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static DanglingCheckContext()
			{
				Bootstrap3.StaticInitializer.Initialize();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void InitializeState()
			{
				Bootstrap2.Bootstrapper.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void ReadVertices(object a, bool b)
			{
				((ObjDat)a).ReadVer_(b);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetTypeName(object a)
			{
				return ((ObjType)a).typeCADcn;
			}
		}

		private sealed class BulgeChecker
		{
			public LanriNex.Engine.DatError.NodeItem Parent;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public BulgeChecker()
			{
				InitializeComponent();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal void CheckBulges(ObjDat obj)
			{
				// Only PLINE objects are checked.
				if (obj.type.typeCAD != CadObjType.PLINE)
				{
					return;
				}
				ReadVertices(obj, false);
				List<int> list = new List<int>();
				// Collects the indices of vertices with a nonzero bulge; for bulges 0, 0.5, 0,
				// -0.2 the list holds 1 and 3.
				for (int num = 0; num < GetVertexCount(obj.ver.ps); num++)
				{
					if (Math.Abs(obj.ver.ps[num].bulge) > 0.0)
					{
						list.Add(num);
					}
				}
				// With no bulging vertex, no node is created at all.
				if (list.Count == 0)
				{
					return;
				}
				// Creates one node for the object under Parent, then one child per bulging vertex
				// whose text is formatted from the token string with the index and the bulge
				// value.
				LanriNex.Engine.DatError.NodeItem nodeItem = new LanriNex.Engine.DatError.NodeItem(obj, Parent, true);
				foreach (int current in list)
				{
					new LanriNex.Engine.DatError.NodeItem(obj.ver.ps[current], nodeItem, (string)FormatMessage(StringTable.StringTable.GetStringByToken(83060), current, obj.ver.ps[current].bulge), false, true);
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static BulgeChecker()
			{
				Bootstrap3.StaticInitializer.Initialize();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void InitializeComponent()
			{
				Bootstrap2.Bootstrapper.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void ReadVertices(object a, bool b)
			{
				((ObjDat)a).ReadVer_(b);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static int GetVertexCount(object a)
			{
				return ((List<BoundaryPoint>)a).Count;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object FormatMessage(object a, object b, object c)
			{
				// b becomes format argument 0 and c argument 1.
				return string.Format((string)a, b, c);
			}
		}

		private sealed class FaultCollectContext
		{
			public bool IsForward;

			public LanriNex.Engine.DatError.NodeItem Parent;

			public List<ObjDat> Objects;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public FaultCollectContext()
			{
				Bootstrap2.Bootstrapper.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal void CheckSelfIntersection(ObjDat obj)
			{
				string value;
				bool flag;
				// Finds self-intersection points of the vertices using the topology tolerance from
				// the application context. value receives text for the label, and flag decides
				// below whether a faulty object is still added to Objects.
				List<BoundaryPoint> list = obj.ver.取多边形自相交(((RalvoDor.记忆)GetAppContext()).tp拓扑.tprc拓扑容差, out value, out flag);
				// An object with no intersection points goes straight into Objects and gets no
				// error node.
				if (list.Count == 0)
				{
					Objects.Add(obj);
					return;
				}
				// Non-empty text from the check is wrapped in the format string of token 6924;
				// empty text stays empty.
				if (value != "")
				{
					value = string.Format(StringTable.StringTable.GetStringByToken(6924), value);
				}
				string text = "";
				// When IsForward is set, the label starts with a building description looked up
				// from the object's CASS prefix.
				if (IsForward)
				{
					text = (string)GetBuildingDescription(RalvoDor.AppHost.AppContext.jz建筑, GetCassPrefix(obj.zd));
				}
				// The label ends with the vertex count minus one, e.g. 5 for six stored vertices.
				LanriNex.Engine.DatError.NodeItem nodeItem = new LanriNex.Engine.DatError.NodeItem(obj, Parent, text + value + StringTable.StringTable.GetStringByToken(83090) + (obj.ver.ps.Count - 1).ToString(), true);
				foreach (BoundaryPoint v3d in list)
				{
					// Creates one child node per intersection point, each carrying the object in
					// flyObjs.
					new LanriNex.Engine.DatError.NodeItem(v3d, nodeItem, "", false, true).flyObjs = new List<ObjDat> { obj };
				}
				// When flag is set, an object that has intersections is also added to Objects.
				if (flag)
				{
					Objects.Add(obj);
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static FaultCollectContext()
			{
				InitializeStatics();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetAppContext()
			{
				return RalvoDor.AppHost.AppContext;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetCassPrefix(object a)
			{
				return ((ObjZD)a).CASS码_前缀;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetBuildingDescription(object a, object b)
			{
				return ((RalvoDor.jz建筑)a).Get建筑物描述((string)b);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void InitializeStatics()
			{
				Bootstrap3.StaticInitializer.Initialize();
			}
		}

		private sealed partial class ExtendedLineContext
		{
			/// <summary>
			/// CloseV3d and LineV3d are the candidate lists scanned by the two join methods; Points
			/// accumulates every intersection point they find.
			/// </summary>
			public List<ObjDat> CloseV3d;

			public double 延长距离;

			public List<BoundaryPoint> Points;

			public List<ObjDat> LineV3d;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ExtendedLineContext()
			{
				Bootstrap2.Bootstrapper.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal void JoinWithCloseLines(ObjDat line)
			{
				foreach (ObjDat current in CloseV3d)
				{
					// Pairs that fail BoxesOverlap with 延长距离 are skipped before any intersection
					// work.
					if (!BoxesOverlap(line.ver.box, current.ver.box, 延长距离))
					{
						continue;
					}
					// The close object is linked into line.body before intersections are tested,
					// so the link is made even when no point is found, and only line receives it.
					line.body.Add(StringTable.StringTable.GetStringByToken(83030), current);
					// Extended intersections use 延长距离 and the topology tolerance; any points found
					// are appended to Points.
					List<BoundaryPoint> list = CadCheckRules.FindExtendedIntersections(line.ver.ps, current.ver.ps, line, current, 延长距离, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差);
					if (list.Count == 0)
					{
						continue;
					}
					Points.AddRange(list);
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal void JoinWithLines(ObjDat line1)
			{
				// If this is called for every member of LineV3d, each pair is processed once from
				// each side.
				foreach (ObjDat current in LineV3d)
				{
					// A line is never joined with itself.
					if (line1 == current)
					{
						continue;
					}
					if (!BoxesOverlap(line1.ver.box, current.ver.box, 延长距离))
					{
						continue;
					}
					// Unlike JoinWithCloseLines, the link is recorded on both lines.
					line1.body.Add(StringTable.StringTable.GetStringByToken(83030), current);
					current.body.Add(StringTable.StringTable.GetStringByToken(83030), line1);
					List<BoundaryPoint> list = CadCheckRules.FindExtendedIntersections(line1.ver.ps, current.ver.ps, line1, current, 延长距离, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差);
					if (list.Count == 0)
					{
						continue;
					}
					Points.AddRange(list);
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static ExtendedLineContext()
			{
				InitializeEngine();
			}
		}
	}
}
