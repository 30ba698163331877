using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DatErrorSelection;
using LanriNex.Engine.DatError;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>
/// The error trees the checks fill: counts of errors, a fix runs on its node and marks it, locate selects.
/// </summary>
public class ErrorTreeTests
{
	// Polylines from (i, 0) to (i, 1) in a new drawing, as ObjDat.
	static List<ObjDat> Lines(int n)
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		var objs = new List<ObjDat>();
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
			for (int i = 0; i < n; i++)
			{
				var pl = new Polyline();
				pl.AddVertexAt(0, new Point2d(i, 0), 0, 0, 0);
				pl.AddVertexAt(1, new Point2d(i, 1), 0, 0, 0);
				space.AppendEntity(pl);
				objs.Add(new ObjDat(pl, true, false));
			}
			tr.Commit();
		}
		return objs;
	}

	[Fact]
	public void ErrorsAreTheItemsUnderErrorRootsAndFixAllRoots()
	{
		var objs = Lines(3);
		var error = new NodeItem("错误", true, false, false);
		var ok = new NodeItem("正确", false, true, false);
		var fixAll = new NodeItem("可修复", false, true, true);
		new NodeItem(objs[0], error, true);
		new NodeItem(new List<ObjDat> { objs[1], objs[2] }, error, "两条", true);
		new NodeItem(objs[2], ok, true);
		objs.ForEach(o => new NodeItem(o, fixAll, true));

		ViewCon.errorList.Clear();
		ViewCon.errorList.AddRange(new[] { error, ok, fixAll });
		Assert.Equal(2, ViewCon.GetErrorCout());
		Assert.Equal(new[] { 2, 1, 3 }, ViewCon.errorList.Select(t => t.ErrorNum));
		Assert.Equal(3, NodeSelectionForm.CountErrors(ViewCon.errorList, out string names));
		Assert.Equal("错误(2)", error.GetNode().Text);
	}

	[Fact]
	public void AFixRunsOnTheSelectedNodeAndMarksItFixed()
	{
		var objs = Lines(2);
		var root = new NodeItem("重叠", true, false, false);
		var first = new NodeItem(objs[0], root, true);
		var second = new NodeItem(objs[1], root, true);
		ViewCon.errorList.Clear();
		ViewCon.errorList.Add(root);
		ViewCon.isShowMsg = false;
		ViewCon view = ViewCon.Show("检查结果", "", null);
		try
		{
			// a menu built for the first node: the tree's selection decides
			view.skyTree1.SelectedNode = second.treeNode;
			var fixedNodes = new List<NodeItem>();
			ErrorStatic.xf修复选中项目(first, n => fixedNodes.Add(n), true);
			Assert.Equal(new[] { second }, fixedNodes);
			Assert.True(second.isFixed);
			Assert.False(first.isFixed);
			Assert.StartsWith("[已修复]", second.treeNode.Text);

			ErrorStatic.xf修复选中项目(second, n => fixedNodes.Add(n), true);
			Assert.Single(fixedNodes);
		}
		finally
		{
			view.Close();
		}
		Assert.True(view.Winx.IsDisposed);
	}

	[Fact]
	public void FixAllRunsOverTheTaggedObjectsUnlessUnchecked()
	{
		var objs = Lines(3);
		var root = new NodeItem("顺时针", false, true, true) { tagObjs = objs };
		var seen = new List<ObjDat>();
		root.XFcode = o => seen.Add(o);
		root.RunXF();
		Assert.Equal(objs, seen);
		root.isRunXF = false;
		root.RunXF();
		Assert.Equal(3, seen.Count);
	}

	[Fact]
	public void LocateSelectsTheNodesObjects()
	{
		var objs = Lines(3);
		var editor = AcadApp.DocumentManager.MdiActiveDocument.Editor;
		new NodeItem(new List<ObjDat> { objs[0], objs[2] }).fly(60, true);
		Assert.Equal(new[] { objs[0].id, objs[2].id }, editor.SelectImplied().Value.GetObjectIds());

		new NodeItem(objs[0]) { flyObjs = new List<ObjDat> { objs[1] } }.flyhd(60, true);
		Assert.Equal(new[] { objs[1].id }, editor.SelectImplied().Value.GetObjectIds());
	}
}
