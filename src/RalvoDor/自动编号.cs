/*
 * Numbers CAD objects with labels made of a text prefix plus a zero-padded counter, in three ways.
 * Single-click mode places one label per picked point and re-schedules itself until the pick is
 * cancelled, keeping its counter in instance fields and saving the next label text to
 * AppHost.AppContext. The two selection modes pass the picked objects to dm or 沿线编号, which build
 * or pick a guide polyline and then call WriteBH. WriteBH orders the objects by how far along that
 * guide they lie, then draws leaders, distance texts and number labels in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using CoreSYS;
using LanriNex;
using SkyGe.GisBase;
using SkyGIS.GisMath;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGIS.Engine.CadDatOp;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;

namespace RalvoDor
{
	[功能组(排序 = 4.1,图标 = "资源\\模块.png")]
	public class 自动编号
	{
		/// <summary>
		/// Set by 单击绘制编号 and read by LabelTextWriter, so it is only valid after that command has
		/// run.
		/// </summary>
		string 默认编号图层;


	string 分区文本				;
	string 编号默认文本				;
	/// <summary>
	/// 累加量 is the counter's digit width and 列数量 the current counter value; e.g. a numeric part
	/// "007" gives width 3 and value 7.
	/// </summary>
	int 累加量	,列数量				;	

    	[功能(功能名称="单击绘制编号",默认命令="zdbh" ,图标 = "资源\\功能.png", 相关网址 = "https://docs.example/zdbh-video", 排序 = 6)]
		public void 单击绘制编号()
		{
			默认编号图层 = "标注-编号";

			string 结果= SkyGIS.o.e.sel.CinString(string.Format ("请输入首选（默认是 {0}）",AppHost.AppContext.zdbh默认文本), new string[] { });
			if (结果 == null) { return; }
			// An empty answer reuses the stored default, which 单击绘制一个编号 advances after each
			// placement.
			if (结果 == "")
			{
				结果 = AppHost.AppContext.zdbh默认文本;
			}
			CoreSYS.YZ.TextToTextOrNum(结果, out 分区文本, out 编号默认文本);
			if (编号默认文本 == "")
			{
				SkyGIS.o.e.sel.OutMsg("文本有误，请重新运行输入!");
				return;
			}

			累加量 = 编号默认文本.Length;
			列数量 = int.Parse(编号默认文本);

			// Placement is deferred rather than done inline here.
			延时单击绘制();
		}
		[功能(功能名称="自动绘制编号",默认命令="ksbh" ,图标 = "资源\\功能.png", 相关网址 = "https://docs.example/zdbh-video", 排序 = 7)]
		public void 快速绘制编号()
		{


			SkyGIS.o.e.sel.SelectObjsPolAll("请选择要绘制编号的对象",  dm,true);
			   
		}
		[功能(功能名称 = "沿线绘制编号", 默认命令 = "yxbh", 图标 = "资源\\功能.png", 相关网址 = "", 排序 = 8)]
		public void 沿线绘制编号()
		{
			SkyGIS.o.e.sel.SelectObjsPolAll("请选择要绘制编号的对象", 沿线编号, true);
		}
		void dm(List<ObjDat> objs)
		{
			string 编号文本 = "";
			do
			{
				编号文本 = SkyGIS.o.e.sel.CinString("请输入编号样式", new string[] { });
				if (编号文本 == null)
				{
					return;
				}

			} while (编号文本  == "");
			string 分区文本;
			string 编号起始文本;
			CoreSYS.YZ.TextToTextOrNum(编号文本, out 分区文本, out 编号起始文本);
			if (编号起始文本 == "")
			{
				SkyGIS.o.e.sel.OutMsg("文本有误，请重新运行输入!");
				return;
			}
			int 累加量 = 编号起始文本.Length;
			int 列数量 = int.Parse(编号起始文本);

			int 行数量 = SkyGIS.o.e.sel.CinInt("请输入编号行数量", 10);
			// Fewer than two rows is raised to two.
			if (行数量 <= 2) { 行数量 = 2; }
			objs = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(objs, false);

			SortBox sb = new SortBox(objs);
			// The box is scaled by 1.2 before the rows are laid out from its top edge.
			sb.Zoom(1.2);
			BoundaryPoint v = sb.TopLeftV3D;
			double heigh = sb.Height / 行数量;
			List<BoundaryPoint> vs = new List<BoundaryPoint>();
			while (v.y>sb.BotLeftV3D.y)
			{
				// From the second row on, the left point of the previous row is appended first, so
				// the polyline runs back along that row to the left edge before stepping down and
				// then runs left to right again.
				if (vs.Count != 0)
				{
					vs.Add(vs[vs.Count - 2]);
				}
				BoundaryPoint v1 = new BoundaryPoint(sb.TopLeftV3D.x, v.y);
				BoundaryPoint v2 = new BoundaryPoint(sb.TopRightV3D.x, v.y);
				vs.Add(v1);
				vs.Add(v2);
				v.y -= heigh;
			}

			SkyGIS.o.d.layer.CreateLayer1_("标注-编号", "", (short)LanriNex.CADColorIndex.白, true);
			SkyGIS.o.d.layer.CreateLayer1_("编号-辅助线", "", (short)LanriNex.CADColorIndex.白, true);




			ObjDat ydx = ObjDat.CreatePolyline_(vs, LanriNex.CADColorIndex.绿, "编号-辅助线", false);


			WriteBH(objs, ydx, 分区文本, 编号起始文本);


		}

		private void 沿线编号(List<ObjDat> objs)
		{
			ObjectId id;
			if (!SkyGIS.o.e.sel.SelectObj(out id, "请选择编号引线"))
			{
				return;
			}
			// The guide needs at least two vertices to form a segment.
			ObjDat ydx = new ObjDat(SkyGIS.o.GetEn_(id, OpenMode.ForWrite), true, true);
			if (ydx.ver.ps.Count <= 1)
			{
				SkyGIS.o.e.sel.OutMsg("所选引线无效，请重新选择!");
				return;
			}
			// Drops the guide from the selection if it was picked too, matched by OldId; only the
			// first match is removed.
			for (int i = 0; i < objs.Count; i++)
			{
				var m = objs[i];
				if (m.en.ObjectId.OldId == ydx.en.ObjectId.OldId)
				{
					objs.Remove(m);
					break;
				}
			}
			string 编号文本 = "";
			do
			{
				编号文本 = SkyGIS.o.e.sel.CinString("请输入编号样式", new string[] { });
				if (编号文本 == null)
				{
					return;
				}

			} while (编号文本 == "");
			string 分区文本;
			string 编号起始文本;
			CoreSYS.YZ.TextToTextOrNum(编号文本, out 分区文本, out 编号起始文本);
			if (编号起始文本 == "")
			{
				SkyGIS.o.e.sel.OutMsg("文本有误，请重新运行输入!");
				return;
			}
			objs = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(objs, false);
			WriteBH(objs, ydx, 分区文本, 编号起始文本);
		}

		public void WriteBH(List<ObjDat> objs, ObjDat ydx, string text, string num)
		{

			NumberingState km = new NumberingState();
			km.text = text;



			// Any answer other than 1 is treated as 0, meaning no attribute is written.
			int 是否写属性= SkyGIS.o.e.sel.CinInt("是否写属性（默认为写属性）", 1);
			if(是否写属性!=1)
			{
				是否写属性 = 0;

			}
			km.zerBit = num.Length;
			km.CurrentNumber = int.Parse(num);
			foreach (var item in objs)
			{

				double dis = 0;
				List<LineDisDat> lds = new List<LineDisDat>();
				List<LineDisDat> lds2 = new List<LineDisDat>();

				// dis holds the guide length before segment j.
				for (int j = 1; j < ydx.ver.ps.Count; j++)
				{
					var v1 = ydx.ver.ps[j - 1];
					var v2 = ydx.ver.ps[j];

					// When segment j crosses the polygon, coutDis is the distance along the guide
					// to that crossing. For guide (0,0),(10,0),(10,10) and a crossing at (10,4),
					// coutDis is 10+4=14.
					var v31 = LineMath1.PointToPolygonIntersectMin(item.ver.ps.ToArray(), v1, v2);
					if (v31 == null)
					{

						var ld = LineMath.线与多边形的最短距离(item.ver.ps, v1, v2);
						ld.coutDis = dis + Cal.Distance(v1, ld.v1);
						ld.p = j;
						lds.Add(ld);
					}
					else
					{
						double d = Cal.Distance(v1, v31);

						var ldd = new LineDisDat();
						ldd.v1 = v31;
						ldd.v2 = v31;
						ldd.coutDis = dis + d;
						// A negative rank, -(vertex count - j), makes earlier crossed segments
						// sort lower; e.g. with 5 vertices j=1 gives -4 and j=4 gives -1.
						ldd.dis = 0 - (ydx.ver.ps.Count - j);
						lds2.Add(ldd);
					}
					dis += Cal.Distance(v1, v2);
				}
				List<LineDisDat> lds1 = new List<LineDisDat>();
				// Crossings, when any exist, replace the nearest-distance candidates entirely, so
				// the two kinds are never compared with each other.
				if (lds2.Count == 0)
				{

					lds.SortSky((a, b) => Math.Abs(a.dis - b.dis) > 1e-05 ? a.dis > b.dis : a.p > b.p);
					lds1.AddRange(lds);


				}
				else
				{

					lds1.AddRange(lds2);
				}
				lds1.SortSky((a, b) => a.dis > b.dis);
				item.tag = lds1[0];
			}
			// Numbers are assigned in this order of position along the guide.
			objs.SortSky((a, b) => (a.tag as LineDisDat).coutDis > (b.tag as LineDisDat).coutDis);

			SkyGIS.o.d.layer.CreateLayer1_("标注-编号", "", (short)LanriNex.CADColorIndex.白, true);
			SkyGIS.o.d.layer.CreateLayer1_("编号_引线", "", (short)LanriNex.CADColorIndex.白, true);

			for (int i = 0; i < objs.Count; i++)
			{
				LabelItem bh = new LabelItem();
				// Every LabelItem shares the single km, so each increment below carries over to
				// the next object.
				bh.State = km;
				bh.obj = objs[i];
				bh.NearestLine = bh.obj.tag as LineDisDat;



				ObjDat.CreatePolyline_(new List<BoundaryPoint>() { bh.NearestLine.v1, bh.NearestLine.v2, bh.obj.ver.x内部最佳点 }, LanriNex.CADColorIndex.绿, "编号_引线", false);




				ObjDat.CreateDBText(bh.WriteDistanceText);
				if (是否写属性==1)
				{
					// The attribute is written before the increment, so it matches the number
					// label drawn next.
					bh.obj.zd.SetZDvalue("标注-编号", bh.State.text + CoreSYS.Z.NumToText(bh.State.CurrentNumber, bh.State.zerBit, "r"), true, false, CADCode.ExtendedDataAsciiString);
					bh.obj.zd.SaveObjZD_();
				}
				ObjDat.CreateDBText(bh.WriteNumberLabel);





				bh.State.CurrentNumber++;
			}

		}
		void 延时单击绘制()
		{
			// Each run schedules the next pick through the event runner, with 锁定单击绘制 wrapping the
			// pick in LockCAD_t.
			SkyGIS.o.e.eve.sRun.AddFunOne(锁定单击绘制, 100);
		}
 		void 锁定单击绘制()
		{
			SkyGIS.o.LockCAD_t(单击绘制一个编号, true, true);
		}

		void 单击绘制一个编号(object aaa)
		{
			var bh = new LabelTextWriter();
			bh.Owner = this;
			// A null position ends the loop, because nothing is rescheduled.
			bh.Position = SkyGIS.o.e.sel.CinV3d("请选择位置");
			if (bh.Position != null)
			{
				SkyGIS.o.d.layer.CreateLayer_(new string[] { 默认编号图层 });
				LanriNex.MatrixOp.MoveToPoint(ObjDat.CreateDBText(bh.WriteLabelText).en, bh.Position, false);
				// The label already drawn used the old value, and the incremented value becomes
				// the stored default for the next run.
				列数量++;
				AppHost.AppContext.zdbh默认文本 = 分区文本 + CoreSYS.Z.NumToText(列数量, 累加量, "r");
				延时单击绘制();
			}
		}

		/// <summary>
		/// Passed to ObjDat.CreateDBText, which hands over the new DBText to be filled in with the
		/// owner's current counter.
		/// </summary>
		private sealed class LabelTextWriter
		{
			public BoundaryPoint Position;
			public 自动编号 Owner;

			internal void WriteLabelText(DBText obj)
			{
				obj.Layer = Owner.默认编号图层;
				obj.TextString = Owner.分区文本 + CoreSYS.Z.NumToText(Owner.列数量, Owner.累加量, "r");
				obj.Position = new Point3d(Position.x, Position.y, 0);
				obj.Height = 0.5;
			}
		}

		private sealed class NumberingState
		{
			public string text;
			public int CurrentNumber;
			public int zerBit;
		}

		private sealed class LabelItem
		{
			public LineDisDat NearestLine;
			public ObjDat obj;
			public NumberingState State;

			internal void WriteDistanceText(DBText obj)
			{
				obj.Layer = "编号_引线";
				// Shows the position along the guide to four decimals, drawn at the leader's
				// start.
				obj.TextString = NearestLine.coutDis.ToString("F4");
				obj.Position = new Point3d(NearestLine.v1.x, NearestLine.v1.y, 0);
				obj.ColorIndex = LanriNex.CADColorIndex.绿;
				obj.Height = 0.5;
			}

			internal void WriteNumberLabel(DBText obj)
			{
				obj.Layer = "标注-编号";
				obj.TextString = State.text + CoreSYS.Z.NumToText(State.CurrentNumber, State.zerBit, "r");
				obj.Position = new Point3d(this.obj.ver.x内部最佳点.x, this.obj.ver.x内部最佳点.y, 0);
				obj.Height = 0.5;
			}
		}
	}
}
