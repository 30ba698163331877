using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using App.FieldEditing;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using CadastreEditor;
using DictionaryEditor;
using LanriNex.Engine.DatError;
using LicenceServer;
using RalvoDor;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>
/// 系统高级配置 (a hidden group): the field tables (x3) and dictionaries (x4) edited in their dialogs, saved and read
/// back; cfcf asks the licence server and stops at its refusal; cftj lists overlapping polylines in the error tree.
/// </summary>
public class AdvancedConfigTests
{
	static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

	/// <summary>A new active drawing with the closed squares (x, y, side).</summary>
	static void Squares(params double[][] squares)
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
			foreach (double[] s in squares)
			{
				var pl = new Polyline();
				pl.AddVertexAt(0, new Point2d(s[0], s[1]), 0, 0, 0);
				pl.AddVertexAt(1, new Point2d(s[0] + s[2], s[1]), 0, 0, 0);
				pl.AddVertexAt(2, new Point2d(s[0] + s[2], s[1] + s[2]), 0, 0, 0);
				pl.AddVertexAt(3, new Point2d(s[0], s[1] + s[2]), 0, 0, 0);
				pl.Closed = true;
				space.AppendEntity(pl);
			}
			tr.Commit();
		}
	}

	/// <summary>Runs the command and puts the saved file back as it was after.</summary>
	static void KeepingFile(string path, Action run)
	{
		byte[] kept = File.Exists(path) ? File.ReadAllBytes(path) : null;
		try
		{
			run();
		}
		finally
		{
			if (kept != null)
			{
				File.WriteAllBytes(path, kept);
			}
		}
	}

	[Fact]
	public void X3AFieldAddedInTheParcelTabIsSavedAndReadBack()
	{
		Cad.Start();
		AppHost.读取字段();
		List<string> before = AppHost.zd字段.宗地.dats.Select(d => d.字段名).ToList();
		bool movedInGroup = false;
		KeepingFile(AppHost.zd字段.保存路径, () =>
		{
			Cad.OnDialog<ParcelEditForm>(f =>
			{
				Assert.Equal(6, All(f).OfType<FieldEditorControl>().Count());
				var tree = All(All(f).OfType<FieldEditorControl>().First()).OfType<TreeView>().First();
				TreeNode second = tree.Nodes[0].Nodes[1];
				tree.SelectedNode = second;
				tree.Nodes[0].ContextMenuStrip.Items[2].PerformClick();   // 上移 stays in the group
				movedInGroup = tree.Nodes[0].Nodes[0] == second;
				tree.SelectedNode = tree.Nodes[0];
				tree.Nodes[0].ContextMenuStrip.Items[0].PerformClick();   // 添加字段 on the group
				f.Close();
			});
			Cad.Run("x3");
			Assert.True(movedInGroup);
			AppHost.读取字段();
			List<string> after = AppHost.zd字段.宗地.dats.Select(d => d.字段名).ToList();
			Assert.Single(after.Except(before));
			Assert.Equal(before.Distinct().Count() + 1, after.Count);   // BindTable keeps one field of each name
		});
		AppHost.读取字段();
	}

	/// <summary>Settings of one dictionary (or two of the same name), saved where 读取字典 reads them.</summary>
	static void Dictionaries(params string[] names)
	{
		AppHost.读取字典();
		AppHost.zd字典.dats = names.Select(n => new 字典 { 名称 = n, 字段代码 = "", 说明 = "", dats = new List<字典项> { new 字典项 { 编码 = "1", 名称 = "一" } } }).ToList();
		AppHost.zd字典.保存();
	}

	[Fact]
	public void X4ADictionaryAddedIsSavedAndReadBack()
	{
		Cad.Start();
		AppHost.读取字典();
		KeepingFile(AppHost.zd字典.保存路径, () =>
		{
			Dictionaries("权属性质");
			Cad.OnDialog<DictionaryEditorForm>(f =>
			{
				All(f).OfType<Button>().First(b => b.Text == "新增字典").PerformClick();
				All(f).OfType<DataGridView>().Single().Rows.Add("01", "甲", "");
				All(f).OfType<Button>().First(b => b.Text == "确定").PerformClick();
				f.Close();
			});
			Cad.Run("x4");
			AppHost.读取字典();
			Assert.Equal(new[] { "权属性质 1 一", "新字典1 01 甲" }, AppHost.zd字典.dats.SelectMany(d => d.dats.Select(i => d.名称 + " " + i.编码 + " " + i.名称)));
		});
		AppHost.读取字典();
	}

	[Fact]
	public void X4SavesNothingWhileTwoDictionariesShareAName()
	{
		Cad.Start();
		AppHost.读取字典();
		KeepingFile(AppHost.zd字典.保存路径, () =>
		{
			Dictionaries("权属性质", "权属性质");
			bool stayed = false;
			Cad.OnDialog<DictionaryEditorForm>(f =>
			{
				All(f).OfType<DataGridView>().Single().Rows.Add("02", "乙", "");
				All(f).OfType<Button>().First(b => b.Text == "确定").PerformClick();
				stayed = f.Visible;
				f.Close();
			});
			Cad.Run("x4");
			Assert.True(stayed);
			AppHost.读取字典();
			Assert.Equal(new[] { 1, 1 }, AppHost.zd字典.dats.Select(d => d.dats.Count));
		});
		AppHost.读取字典();
	}

	[Fact]
	public void CfcfStopsAtTheServersRefusal()
	{
		Cad.Start();
		string address = Cad.FreeAddress();
		string keepAddress = AppHost.AppContext.zmq服务器;
		int keepWait = AppHost.AppContext.zmq等待毫秒;
		AppHost.AppContext.zmq服务器 = address;
		AppHost.AppContext.zmq等待毫秒 = 10000;
		try
		{
			using (var server = new RefusingLicenceServer(address))
			{
				Squares(new[] { 0.0, 0, 10 });
				Stopwatch sw = Stopwatch.StartNew();
				Cad.Run("cfcf", "ALL");
				Assert.InRange(sw.ElapsedMilliseconds, 0, 9000);   // the refusal ends the wait
				Assert.Equal(1, server.Requests);
				Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
				using (Transaction tr = db.TransactionManager.StartTransaction())
				{
					var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
					Assert.DoesNotContain(layers.Cast<ObjectId>(), id => ((LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name.StartsWith("cfcf"));
				}
			}
		}
		finally
		{
			AppHost.AppContext.zmq服务器 = keepAddress;
			AppHost.AppContext.zmq等待毫秒 = keepWait;
		}
	}

	[Fact]
	public void CftjListsTheOverlapInTheErrorTree()
	{
		Cad.Start();
		Squares(new[] { 0.0, 0, 10 }, new[] { 5.0, 5, 10 }, new[] { 30.0, 0, 10 });
		Cad.Run("cftj", "ALL");
		Assert.Equal(3, ViewCon.errorList.Count);
		Assert.Equal(1, ViewCon.errorList.Sum(n => n.body.Count));
		Assert.Contains(Cad.Messages, m => m.StartsWith("统计完成！共计3个"));
	}
}
