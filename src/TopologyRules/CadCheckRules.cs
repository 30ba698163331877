/*
 * Runs topology checks over lists of CAD objects and returns each result as a tree of NodeItem
 * entries. Most checks follow the same pattern. Each creates a per-run context or checker object,
 * gives it a root node and any thresholds, and passes one of its methods to ForEachWithProgress as
 * the per-object callback. It then returns the root or lists that callback filled. The undershoot
 * and crossing reports collect tagged BoundaryPoint hits, deduplicate them, sort them by tagDis
 * and add one child node per hit with a two-item menu. FindExtendedIntersections,
 * FindFirstIntersection and FindPolylineIntersections build points tagged with the IntersectionTag
 * and NodeRefresher objects those reports read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CadDataOps;
using CoreSYS;
using RalvoDor;
using LanriNex.Engine.DatError;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using SkyGIS.GisMath;
namespace TopologyRules
{
	internal static partial class CadCheckRules
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeItem CheckDanglingEnds(this List<ObjDat> objects)
		{
			// The context carries Parent through the pass, and the result is whatever ReportObject
			// attached under it while ForEachWithProgress walked the list.
			DanglingCheckContext context = new DanglingCheckContext();
			context.Parent = new NodeItem(StringTable.StringTable.GetStringByToken(15202), true, false, false);
			objects.ForEachWithProgress(StringTable.StringTable.GetStringByToken(15254), context.ReportObject, 100, true);
			return context.Parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeItem CheckOpenRings(this List<ObjDat> objects)
		{
			BulgeChecker checker = new BulgeChecker();
			checker.Parent = new NodeItem(StringTable.StringTable.GetStringByToken(15278), true, false, false);
			objects.ForEachWithProgress(StringTable.StringTable.GetStringByToken(15344), checker.CheckBulges, 100, true);
			return checker.Parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeItem CheckSelfIntersections(this List<ObjDat> objects, out List<ObjDat> faultObjects, bool isForward = true)
		{
			FaultCollectContext context = new FaultCollectContext();
			context.IsForward = isForward;
			context.Parent = new NodeItem(StringTable.StringTable.GetStringByToken(15374), true, false, false);
			// The list is created before the pass so the callback has a shared list, and
			// faultObjects returns this same instance afterwards.
			context.Objects = new List<ObjDat>();
			objects.ForEachWithProgress(StringTable.StringTable.GetStringByToken(15384), context.CheckSelfIntersection, 100, true);
			faultObjects = context.Objects;
			return context.Parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeItem CheckUndershoots(this List<ObjDat> closedObjects, List<ObjDat> lineObjects, string title = "不到位(1米内)")
		{
			ExtendedLineContext context = new ExtendedLineContext();
			context.CloseV3d = closedObjects;
			context.LineV3d = lineObjects;
			// The extension distance comes from the application setting rather than a parameter,
			// so the same input can give different results if that setting changes.
			context.延长距离 = AppHost.AppContext.fw不到位延长距离;
			NodeItem NodeItem = new NodeItem(title + StringTable.StringTable.GetStringByToken(15404), true, false, false);
			NodeItem.isError = true;
			NodeItem.isOK = true;
			context.Points = new List<BoundaryPoint>();
			// Both passes walk LineV3d with different callbacks that append to the same
			// context.Points, which is why CloseV3d and LineV3d are assigned first.
			context.LineV3d.ForEachWithProgress(title + StringTable.StringTable.GetStringByToken(15426), context.JoinWithCloseLines, 100, true);
			context.LineV3d.ForEachWithProgress(title + StringTable.StringTable.GetStringByToken(15442), context.JoinWithLines, 100, true);
			// The key selector is the point itself, so entries count as repeats only when
			// BoundaryPoint equality says so.
			context.Points = context.Points.Distinct((BoundaryPoint p) => p).ToList<BoundaryPoint>();
			// Ascending tagDis puts the shortest gaps first, for example hits at 0.8 and 0.3
			// become nodes in the order 0.3, 0.8.
			context.Points.SortSky((BoundaryPoint p1, BoundaryPoint p2) => p1.tagDis.CompareTo(p2.tagDis));
			using (var enumerator = context.Points.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					// A new handler per point keeps each menu's click handlers bound to that
					// point's own node.
					FixCommandHandler handler = new FixCommandHandler();
					BoundaryPoint point = enumerator.Current;
					// Every collected point must carry an IntersectionTag; any other tag makes
					// this null and the next line throws.
					IntersectionTag tag = point.tag as IntersectionTag;
					string text = GetLayerCode(tag.SourceObj);
					string text2 = GetLayerCode(tag.TargetObj);
					List<BoundaryPoint> v3ds = tag.BuildGuidePoints(point);
					// The label is built from the distance and the two layer labels, with the
					// source object's label first.
					handler.node = new NodeItem(v3ds, NodeItem, string.Format(StringTable.StringTable.GetStringByToken(15458), new object[]
					{
						point.tagDis,
						text,
						text2
					}), false, true);
					handler.node.tag = point;
					ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
					ToolStripMenuItem addFromMenu = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(15498));
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(15506));
					toolStripMenuItem.Click += handler.OnFixRequested;
					// Menu order is fixed: the first item runs OnCommandClick and the second runs
					// OnFixRequested, both on this point's handler.
					contextMenuStrip.Items.Add(addFromMenu);
					contextMenuStrip.Items.Add(toolStripMenuItem);
					addFromMenu.Click += handler.OnCommandClick;
					handler.node.menu = contextMenuStrip;
				}
			}

			return NodeItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLayerCode(ObjDat obj)
		{
			// The object is stored on a context so the query below can reach it through
			// IsOnSameLayer.
			LayerCodeContext context = new LayerCodeContext();
			context.obj = obj;
			string text = (string)LookupNameByCode(AppHost.AppContext.jz建筑, context.obj.zd.CASS码_前缀);
			// The fallback runs only when the lookup returns the token 15514 string. If any
			// layer_qs entry matches the object, the label becomes the token 15522 string;
			// otherwise it stays unchanged.
			if (text == StringTable.StringTable.GetStringByToken(15514))
			{
				if ((from layer in ((记忆)GetAppContext()).layer_qs
				where context.IsOnSameLayer(layer)
				select layer).Count<string>() > 0)
				{
					text = StringTable.StringTable.GetStringByToken(15522);
				}
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeItem CheckCrossingLines(this List<ObjDat> objects, List<ObjDat> targetObjects, bool checkBoth = true, string title = "有交叉")
		{
			// check2 and ToObjs are set before the passes because the callbacks read them.
			CrossingCheckContext context = new CrossingCheckContext();
			context.ToObjs = targetObjects;
			context.check2 = checkBoth;
			NodeItem NodeItem = new NodeItem(title + StringTable.StringTable.GetStringByToken(15404), true, false, false);
			NodeItem.isError = true;
			NodeItem.isOK = true;
			context.OverlapPairs = new List<ConnectionPairBuilder>();
			// The forward pass walks the source objects and the backward pass walks the targets,
			// and both add pairs to OverlapPairs. RemoveDuplicatePairs then drops pairs found from
			// both sides before their points are flattened into one list.
			objects.ForEachWithProgress(title + StringTable.StringTable.GetStringByToken(15426), context.FindOverlapsForward, 100, true);
			context.ToObjs.ForEachWithProgress(title + StringTable.StringTable.GetStringByToken(15442), context.FindOverlapsBackward, 100, true);
			context.OverlapPairs = ConnectionPairBuilder.RemoveDuplicatePairs(context.OverlapPairs);
			List<BoundaryPoint> list = new List<BoundaryPoint>();
			using (List<ConnectionPairBuilder>.Enumerator enumerator = context.OverlapPairs.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ConnectionPairBuilder pair = enumerator.Current;
					list.AddRange(pair.Points);
				}
			}
			// tagDis here is the distance from the hit to the nearest segment endpoint, as set in
			// FindPolylineIntersections, so crossings nearest a vertex come first.
			list.SortSky((BoundaryPoint p1, BoundaryPoint p2) => p1.tagDis.CompareTo(p2.tagDis));
			using (var enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					CrossNodeMenuContext menuContext = new CrossNodeMenuContext();
					BoundaryPoint point = enumerator.Current;
					// Each point must carry a NodeRefresher; the Polyline label is placed before
					// the Source label.
					NodeRefresher refresher = point.tag as NodeRefresher;
					string text = GetLayerCode(refresher.Polyline);
					string text2 = GetLayerCode(refresher.Source);
					List<BoundaryPoint> v3ds = refresher.SplitPolyline(point);
					menuContext.node = new NodeItem(v3ds, NodeItem, string.Format(StringTable.StringTable.GetStringByToken(15532), new object[]
					{
						point.tagDis,
						text,
						text2
					}), false, true);
					menuContext.node.tag = point;
					ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
					ToolStripMenuItem addFromMenu = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(15498));
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(15506));
					// As in the undershoot report, the first item runs OnRunCommand and the second
					// runs OnFlyRequested.
					toolStripMenuItem.Click += menuContext.OnFlyRequested;
					contextMenuStrip.Items.Add(addFromMenu);
					contextMenuStrip.Items.Add(toolStripMenuItem);
					addFromMenu.Click += menuContext.OnRunCommand;
					menuContext.node.menu = contextMenuStrip;
				}
			}

			return NodeItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<BoundaryPoint> FindExtendedIntersections(List<BoundaryPoint> points, List<BoundaryPoint> targetPoints, ObjDat source, ObjDat target, double extendLength, double tolerance = 0.0001)
		{
			BoundaryPoint v3d = null;
			// With fewer than two vertices neither probe runs and the result is empty. Otherwise
			// it holds zero to two hits, with the start-end hit first.
			if (points.Count >= 2)
			{
				// The start probe runs from the first vertex to the point that
				// points[1].Extend(points[0], extendLength) returns. The end probe mirrors it with
				// the last two vertices and atStart false.
				v3d = FindFirstIntersection(points[0], points[1].Extend(points[0], extendLength), targetPoints, source, target, true, tolerance);
			}
			BoundaryPoint v3d2 = null;
			if (points.Count >= 2)
			{
				v3d2 = FindFirstIntersection(points[points.Count - 1], points[points.Count - 2].Extend(points[points.Count - 1], extendLength), targetPoints, source, target, false, tolerance);
			}
			List<BoundaryPoint> list = new List<BoundaryPoint>();
			if (v3d != null)
			{
				list.Add(v3d);
			}
			if (v3d2 != null)
			{
				list.Add(v3d2);
			}
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BoundaryPoint FindFirstIntersection(BoundaryPoint start, BoundaryPoint end, List<BoundaryPoint> targetPoints, ObjDat source, ObjDat target, bool atStart, double tolerance = 0.001)
		{
			// Target segments are tried in vertex order and the first qualifying hit is returned,
			// not the nearest. If segment 0 hits at 0.5 and segment 1 at 0.2, the 0.5 hit wins.
			for (int i = 1; i < targetPoints.Count; i++)
			{
				BoundaryPoint v3d = targetPoints[i - 1];
				BoundaryPoint v3d2 = targetPoints[i];
				BoundaryPoint v3d3 = LineMath1.GetLineIntersect(start, end, v3d, v3d2, tolerance);
				if (v3d3 != null)
				{
					double num = start.Distance2(v3d3);
					// A hit within tolerance of start is skipped, so an end already touching the
					// target is not reported. Callers going through FindExtendedIntersections pass
					// their own default of 0.0001 instead of 0.001.
					if (num > tolerance)
					{
						IntersectionTag tag = new IntersectionTag();
						tag.SourceObj = source;
						tag.TargetObj = target;
						tag.AtStart = atStart;
						tag.Origin = start;
						tag.SnapDistance = num;
						// The distance is stored both on the point, for sorting, and on the tag.
						v3d3.tagDis = num;
						v3d3.tag = tag;
						return v3d3;
					}
				}
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<BoundaryPoint> FindPolylineIntersections(List<BoundaryPoint> points, List<BoundaryPoint> targetPoints, ObjDat a, ObjDat b, double tolerance = 0.001)
		{
			List<BoundaryPoint> list = new List<BoundaryPoint>();
			for (int i = 1; i < points.Count; i++)
			{
				BoundaryPoint v3d = points[i - 1];
				BoundaryPoint v3d2 = points[i];
				for (int j = 1; j < targetPoints.Count; j++)
				{
					BoundaryPoint v3d3 = targetPoints[j - 1];
					BoundaryPoint v3d4 = targetPoints[j];
					// Every segment of points is tested against every segment of targetPoints, so
					// the cost grows with the product of the two vertex counts.
					BoundaryPoint lineIntersect = LineMath1.GetLineIntersect(v3d, v3d2, v3d3, v3d4, 1E-08);
					if (lineIntersect != null)
					{
						bool flag = true;
						List<BoundaryPoint> list2 = new List<BoundaryPoint>();
						list2.Add(v3d);
						list2.Add(v3d2);
						list2.Add(v3d3);
						list2.Add(v3d4);
						double num = 1.7976931348623157E+308;
						ObjDat objDat = null;
						// A hit within tolerance of any of the four segment endpoints is dropped
						// as a touch at a vertex. Otherwise num ends as the smallest endpoint
						// distance, and objDat is the owner of that endpoint (k 0–1 is a, k 2–3 is
						// b).
						for (int k = 0; k < list2.Count; k++)
						{
							BoundaryPoint v3d5 = list2[k];
							double num2 = v3d5.Distance(lineIntersect);
							if (num2 < tolerance)
							{
								flag = false;
								break;
							}
							// The strict comparison keeps the earlier endpoint on ties, so a wins
							// a tie with b.
							if (num > num2)
							{
								num = num2;
								if (k <= 1)
								{
									objDat = a;
								}
								else
								{
									objDat = b;
								}
							}
						}
						if (flag)
						{
							// Polyline is the object with the nearest endpoint, and MaxIndex is
							// the segment index in it. Example: a hit 0.3 from a's endpoint and
							// 2.0 from b's gives Polyline a, MaxIndex i-1, Position j-1 and tagDis
							// 0.3.
							NodeRefresher refresher = new NodeRefresher();
							refresher.MeasuredLength = num;
							refresher.Polyline = objDat;
							if (refresher.Polyline == a)
							{
								refresher.Source = b;
								refresher.MaxIndex = i - 1;
								refresher.Position = j - 1;
							}
							else
							{
								refresher.Source = a;
								refresher.MaxIndex = j - 1;
								refresher.Position = i - 1;
							}
							lineIntersect.tag = refresher;
							lineIntersect.tagDis = num;
							list.Add(lineIntersect);
						}
					}
				}
			}
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeItem CheckPointSpacing(this List<ObjDat> objects, double minLength, double tolerance)
		{
			// Both thresholds are handed to the checker unchanged; its callback decides what
			// counts as too short.
			ShortSegmentChecker checker = new ShortSegmentChecker();
			checker.距离容差 = tolerance;
			checker.最短距离 = minLength;
			checker.ParentNode = new NodeItem(StringTable.StringTable.GetStringByToken(15570), true, false, false);
			objects.ForEachWithProgress(StringTable.StringTable.GetStringByToken(15602), checker.CheckShortSegments, 100, true);
			return checker.ParentNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeItem CheckTooCloseFeatures(this List<ObjDat> objects, double minDistance, double tolerance, out NodeItem vertexNodes, out NodeItem lineNodes, params string[] 包围盒)
		{
			FeatureCheckContext context = new FeatureCheckContext();
			context.包围盒 = 包围盒;
			context.容差 = tolerance;
			context.最短距离 = minDistance;
			NodeItem NodeItem = new NodeItem(StringTable.StringTable.GetStringByToken(15622), true, false, false);
			// The two child nodes are created under the root before the pass and also returned
			// through the out parameters, so callers can reach each group directly.
			context.拐点与拐点距离太近1 = new NodeItem(StringTable.StringTable.GetStringByToken(15638), NodeItem, (ContextMenuStrip)null, true);
			context.线与线距离太近1 = new NodeItem(StringTable.StringTable.GetStringByToken(15660), NodeItem, (ContextMenuStrip)null, true);
			vertexNodes = context.拐点与拐点距离太近1;
			lineNodes = context.线与线距离太近1;
			objects.ForEachWithProgress(StringTable.StringTable.GetStringByToken(15678), context.CheckProximity, 100, true);
			vertexNodes.body = RemoveDuplicateNodes(vertexNodes.body);
			lineNodes.body = RemoveDuplicateNodes(lineNodes.body);
			// The sorts read ps[0], so every node left in these bodies needs at least one point.
			vertexNodes.body.SortSky((NodeItem n1, NodeItem n2) => n1.ps[0].tagDis.CompareTo(n2.ps[0].tagDis));
			lineNodes.body.SortSky((NodeItem n1, NodeItem n2) => n1.ps[0].tagDis.CompareTo(n2.ps[0].tagDis));
			return NodeItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static List<NodeItem> RemoveDuplicateNodes(List<NodeItem> nodes)
		{
			List<NodeItem> list = new List<NodeItem>();
			using (List<NodeItem>.Enumerator enumerator = nodes.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					NodeItem node = enumerator.Current;
					// This keeps the first of each duplicate set and compares every node with all
					// nodes kept so far. Only nodes with exactly two points can be dropped: they
					// match when their endpoints agree within 1E-06 in the same or swapped order,
					// so (A,B) followed by (B,A) keeps just (A,B).
					bool flag = true;
					using (List<NodeItem>.Enumerator enumerator2 = list.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							NodeItem node2 = enumerator2.Current;
							if (node.ps.Count == 2)
							{
								if (node.ps[0].Distance(node2.ps[0]) < 1E-06 && node.ps[1].Distance(node2.ps[1]) < 1E-06)
								{
									flag = false;
								}
								if (node.ps[0].Distance(node2.ps[1]) < 1E-06 && node.ps[1].Distance(node2.ps[0]) < 1E-06)
								{
									flag = false;
								}
							}
						}
					}
					if (flag)
					{
						list.Add(node);
					}
				}
			}
			return list;
		}
	}
}
