/*
 * Groups polygon-building and polygon-repair commands for drawing entities. Each public command
 * either opens a dialog or asks the user for a selection, then rewrites the drawing through ObjDat
 * wrappers: it reads vertices, builds new rings, writes them onto copied or newly created
 * polylines and optionally deletes the inputs. The intersection and union commands pass every
 * produced ring through ChongGou, which chains Get重叠点 and Get回头线 to drop near-duplicate vertices
 * and spike vertices before the ring is saved. Generated polygons take their style, and in some
 * commands their attributes, from one of the source objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;

using SkyGe.GisBase;
using SkyGe.GisVer;
using CoreSYS;
using SkyGIS.Engine.CadDatOp;
using SkyGIS.GisMath;

using LanriNex;
using LanriNex.Tool;
using App;
using SkyGIS;

namespace RalvoDor
{

    //拓扑重构 分摊构面 重叠与缝隙检测修复
    [功能组(图标 = @"资源\模块.png", 排序 = 3)]
    public partial class 矢量处理
    {

        [功能(图标 = @"资源\功能.png", 功能名称 = "多段线拓扑重构", 排序 = 1, 相关网址 = "https://video.example/tutorial/?p=15", 默认命令 = "tpcg")]
        public void 拓扑重构()
        {
            new App.拓扑重构(false).ShowDialog();
        }


        /// <summary>
        /// The dialog is opened inside the delegate handed to SkyGIS.o.t rather than being shown
        /// directly.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "重叠与缝隙检测修复(按图层)", 排序 = 3, 相关网址 = "https://video.example/tutorial/?p=16", 默认命令 = "cdfx")]
        public void 重叠与缝隙检测修复()
        {
            SkyGIS.o.t(new SkyGIS.o.ObjMangFunction(delegate (object obj)
            {
                new RepairTool2().ShowDialog();
            }
            ));
        }

        /// <summary>
        /// The box-select variant hands every picked object to RepairTool2.Repair, with no
        /// filtering by type here.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "重叠与缝隙检测修复(框选)", 排序 = 4, 相关网址 = "https://video.example/tutorial/?p=17", 默认命令 = "cdfxx")]
        public void 重叠与缝隙检测修复框选()
        {
            SkyGIS.o.e.sel.SelectObjsAll(@"框选面状要素:", new TarCPU2(delegate (List<ObjDat> objs)
            {
                RepairTool2.Repair(objs);
            }
            ));
        }

        /// <summary>
        /// Passes true, so ApportionPolygons removes each polygon it splits successfully, together
        /// with what fgpar.Del removes.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "CAD分摊构面(框选)", 排序 = 5, 分隔符 = true, 相关网址 = "https://video.example/tutorial/?p=6", 默认命令 = "cadftgm")]
        public void 分摊构面CAD()
        {
            ApportionPolygons(true);
        }

        [功能(图标 = @"资源\功能.png", 功能名称 = "Excel分摊构面(按图层)", 排序 = 5.1, 相关网址 = "https://video.example/tutorial/?p=10", 默认命令 = "ftgm")]
        public void 分摊构面Excel()
        {
            new LanriNex.Tool.FenDiForm().ShowDialog();
        }

        [功能(图标 = @"资源\功能.png", 功能名称 = "自动构面(按图层)", 排序 = 6.1, 相关网址 = "https://video.example/tutorial/?p=13", 默认命令 = "gmm")]
        public void 自动构面()
        {
            new SkyGIS.AutoPolForm().ShowDialog();
        }

        [功能(图标 = @"资源\功能.png", 功能名称 = "自动构面(框选)", 排序 = 6, 分隔符 = true, 相关网址 = "https://video.example/tutorial/?p=12", 默认命令 = "gm")]
        public void 框选构面()
        {
            框选自动构面();
        }

        /// <summary>
        /// Builds a closed ring from each selected object's vertices and a per-object width, then
        /// saves it onto a copy of the entity. The originals survive unless yxgm_删除原始 is set, and
        /// the width form is seeded from the first object's Lab only.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "沿线构面", 排序 = 7, 分隔符 = true, 相关网址 = "https://video.example/tutorial/?p=23", 默认命令 = "yxgm")]
        public void 沿线构面()
        {
            SkyGIS.o.e.sel.SelectObjsPolAll(@"框选构面区域", new TarCPU2(delegate (List<ObjDat> objs)
            {
                if (objs.Count == 0)
                {
                    return;
                }
                WidthSettingForm form = new WidthSettingForm(objs[0].Lab);
                form.ShowDialog();
                if (form.isOK)
                {
                    for (int i = 0; i < objs.Count; i++)
                    {
                        // Progress is reported once per 100 objects and the count is one-based, so
                        // 250 objects give the messages 1/250, 101/250 and 201/250.
                        if (i % 100 == 0)
                        {
                            SkyGIS.o.e.sel.OutMsg("正在处理" + (i + 1).ToString() + "/" + objs.Count.ToString());
                        }
                        ObjDat item = objs[i];
                        // Each object's width comes from its own attribute through the expression
                        // held in yxgm_宽度字段, with "0" as the fallback text.
                        string widthText = item.Lab.RunScript(AppHost.AppContext.yxgm_宽度字段, "", true, "0");
                        double width = AppHost.AppContext.yxgm_默认宽度;
                        // double.TryParse writes 0 when parsing fails, overwriting the default
                        // assigned above. The <= 0 check below is therefore what restores
                        // yxgm_默认宽度 for unparsable, zero or negative widths.
                        double.TryParse(widthText, out width);
                        if (width <= 0)
                        {
                            width = AppHost.AppContext.yxgm_默认宽度;
                        }
                        List<BoundaryPoint> ps = LanriNex.Tool.FenDiForm.V_L_M(item.ver.ps, width);
                        // The new ring is written to a copy, so the source object is untouched
                        // until the optional delete pass. The copy is marked closed whether or not
                        // the source line was open.
                        ObjDat copy = new ObjDat(SkyGIS.o.CopyEntity_(item.en), true, true);
                        copy.ver.ps = ps;
                        copy.ver.isClosed = true;
                        copy.ver.SaveVer_();
                    }
                    // Deletion runs in a separate pass, only after every copy has been saved.
                    if (AppHost.AppContext.yxgm_删除原始)
                    {
                        for (int i = 0; i < objs.Count; i++)
                        {
                            objs[i].Del();
                        }
                    }
                    SkyGIS.o.e.sel.OutMsg("处理完成");
                }
            }
            ), false);
        }

        /// <summary>
        /// Only 面状 objects among the picked ids are kept. The layer of the first kept object names
        /// the output, and it stays empty when none qualify.
        /// </summary>
        private void 框选自动构面()
        {
            List<ObjectId> ids = SkyGIS.o.e.sel.SelectObjs(@"框选构面要素");
            if (ids == null || ids.Count == 0)
            {
                return;
            }
            SkyGIS.o.t(new SkyGIS.o.ObjMangFunction(delegate (object obj)
            {
                List<ObjDat> objs = new List<ObjDat>();
                string layerName = "";
                foreach (ObjectId id in ids)
                {
                    // Entities are opened for write because 删除重叠点 changes their vertices before
                    // TopToPol reads them.
                    ObjDat dat = new ObjDat(SkyGIS.o.GetDB_(id, OpenMode.ForWrite), false, true);
                    if (dat.type.typeCAD != CadObjType.面状)
                    {
                        continue;
                    }
                    dat.ReadVer_(false);
                    objs.Add(dat);
                    if (layerName == "")
                    {
                        layerName = dat.en.Layer;
                    }
                }
                foreach (ObjDat item in objs)
                {
                    SkyGIS.o.DoEvents(0);
                    item.ver.删除重叠点();
                }
                // The cleaned objects go to TopToPol with a 0.001 tolerance, the true flag and the
                // layer found above.
                SkyGIS.AutoPolForm.TopToPol(objs, true, 0.001, layerName);
            }
            ));
        }

        /// <summary>
        /// Cuts closed polygons with open lines. Each line splits every polygon through
        /// SplitByLine: the first piece replaces the polygon's vertices, and a second piece cut
        /// from the remainder becomes a new polyline with the same color, layer and attributes.
        /// Lines that cut at least once are deleted at the end.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "相切构面", 排序 = 9, 相关网址 = "https://video.example/tutorial/?p=20", 默认命令 = "xqgm")]
        public void 相切构面()
        {
            SkyGIS.o.e.sel.SelectObjsPolAll(@"框选构面区域", new TarCPU2(delegate (List<ObjDat> objs)
            {
                // Objects are sorted into polygons and lines only after XiuFu.重构 has run, so the
                // isClosed state it leaves decides which list each object joins.
                LanriNex.CADBase.Engine.CadDatOp.XiuFu.重构(objs, false, 0.01, 0.1);
                List<ObjDat> pols = new List<ObjDat>();
                List<ObjDat> lines = new List<ObjDat>();
                foreach (ObjDat item in objs)
                {
                    if (item.ver.isClosed)
                    {
                        pols.Add(item);
                    }
                    else
                    {
                        lines.Add(item);
                    }
                }
                foreach (ObjDat line in lines)
                {
                    // The loop walks a snapshot because its body adds pieces to pols and may
                    // remove entries. Pieces added during one line's pass are cut by later lines
                    // but not by the current one.
                    foreach (ObjDat pol in pols.ToList())
                    {
                        // The old area and a copy of the outline are taken before part1 overwrites
                        // pol.ver.ps, because Difference needs the original outline.
                        double areaOld = pol.ver.Arem;
                        List<BoundaryPoint> psOld = pol.ver.ps.ToList();
                        double area1 = 0;
                        double area2 = 0;
                        List<BoundaryPoint> part1 = PolygonCutter.SplitByLine(pol.ver.ps, line.ver.ps);
                        if (part1 != null)
                        {
                            pol.ver.ps = part1;
                            pol.ver.SaveVer_();
                            pol.ver.Setg_(null);
                            area1 = pol.ver.Arem;
                            List<BoundaryPoint> rest = PolygonCutter.Difference(psOld, part1);
                            if (rest != null)
                            {
                                List<BoundaryPoint> part2 = PolygonCutter.SplitByLine(rest, line.ver.ps);
                                if (part2 != null)
                                {
                                    ObjDat dat2 = ObjDat.CreatePolyline_(part2, pol.en.ColorIndex, pol.en.Layer, true);
                                    pol.zd.SaveObjZD_forDB(dat2.db_);
                                    dat2.ReadZD_(true);
                                    pols.Add(dat2);
                                    area2 = dat2.ver.Arem;
                                    // If the two pieces together exceed the old area beyond
                                    // 0.0001, one piece is discarded. For example, old 100, area1
                                    // 60 and area2 50 give 110 > 100.0001; since 60 < 100, pol
                                    // (now holding part1) is deleted and dat2 is kept. When area1
                                    // is not smaller than the old area, dat2 is dropped instead.
                                    if (!(area1 + area2 <= areaOld + 0.0001))
                                    {
                                        if (area1 < areaOld)
                                        {
                                            pol.Del();
                                            pols.Remove(pol);
                                        }
                                        else
                                        {
                                            dat2.Del();
                                            pols.Remove(dat2);
                                        }
                                    }
                                }
                            }
                            // Marks the line as used, so only lines that actually split a polygon
                            // are deleted afterwards.
                            line.tagBool = true;
                        }
                    }
                }
                foreach (ObjDat line in lines)
                {
                    if (line.tagBool)
                    {
                        line.Del();
                    }
                }
            }), false);
        }

        /// <summary>
        /// Calls 并集和交集构面 with true, so the inputs are deleted whenever at least one intersection
        /// ring was produced.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "交集构面", 排序 = 10, 分隔符 = true, 相关网址 = "https://video.example/tutorial/?p=21", 默认命令 = "jj")]
        public void 交集构面()
        {
            并集和交集构面(true);
        }

        /// <summary>
        /// Calls 相交或相并构面 with true, so the inputs are deleted after processing whenever two or more
        /// were picked.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "并集构面", 排序 = 11, 相关网址 = "https://video.example/tutorial/?p=22", 默认命令 = "bj")]
        public void 并集构面()
        {
            相交或相并构面(true);
        }

        /// <summary>
        /// Returns the four corners of a text's rotated outline. The corners of the unrotated text
        /// box are rotated about that box's center by the text's rotation, then shifted so their
        /// center matches the center of the box computed for the rotated text.
        /// </summary>
        private List<BoundaryPoint> GetBoxTextPoints(DBText txt1)
        {
            SortBox textbox2 = new SortBox(txt1);
            DBText txt2 = SkyGIS.o.CopyEntity_(txt1) as DBText;
            // A rotation-0 copy gives an axis-aligned box whose corners can be rotated. The copy
            // is deleted once its box is read.
            txt2.Rotation = 0;
            SortBox textbox1 = new SortBox(txt2);
            BoundaryPoint v3d1 = textbox1.CenV3d;
            SkyGIS.o.DelEn_(txt2);
            List<BoundaryPoint> rds = textbox1.GetPs();
            List<BoundaryPoint> rsl = new List<BoundaryPoint>() ;
            foreach (BoundaryPoint item in rds)
            {
               var d5 = SkyGe.GisBase.Cal.Rotate(v3d1,new Angle(txt1.Rotation), item);
                rsl.Add(d5);
            }
            // The rotated center is found as the crossing of the diagonals 0–2 and 1–3. This needs
            // GetPs to return at least four corners with those indices opposite each other.
            BoundaryPoint item1 = SkyGIS.GisMath.LineMath1.GetLineIntersect(rsl[0], rsl[2], rsl[1], rsl[3], 1e-08);
            // For example, a diagonal crossing at (5,2) and a rotated-box center at (6,3) give dx
            // = dy = -1, so every corner moves by +1 in x and y.
            double dx = item1.x - textbox2.CenX;
            double dy = item1.y - textbox2.CenY;
            foreach (var item in rsl)
            {
                item.x -= dx;
                item.y -= dy;
            }
            return rsl;
        }

        /// <summary>
        /// Builds one bounding ring per selected object on a layer named after the source layer
        /// plus _最小包围, and copies the source's attributes onto it.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "最小包围构面", 排序 = 11.1, 默认命令 = "zxbw", 分隔符 = true)]
        public void 最小包围构面()
        {
            SkyGIS.o.t(delegate (object tr) {
            List<ObjectId> ObjectIds = SkyGIS.o.e.sel.SelectObjs(@"请选择要素");

            foreach (ObjectId id2 in ObjectIds)
            {
                ObjDat dat = new ObjDat(SkyGIS.o.GetEn_(id2, OpenMode.ForWrite), false, true);
                dat.ReadVer_(false);
                dat.ReadZD_(false);
                List<BoundaryPoint> rsl = new List<BoundaryPoint>();
                // Branch order matters. Closed shapes use GetMiniBoxForV3D before the type is
                // checked, texts use GetBoxTextPoints, objects with at most one vertex use their
                // box corners, and everything else takes the points from GetEntityPoints.
                if (dat.ver.isClosed)
                {
                    rsl = dat.ver.GetMiniBoxForV3D();
                }
                else if (dat.type.typeCAD == CadObjType.文字)
                {
                    rsl = this.GetBoxTextPoints(dat.en as DBText);
                }
                else if (dat.ver.ps.Count <= 1)
                {
                    rsl = dat.ver.box.GetPs();
                }
                else
                {
                    Point3dCollection point3s2 = GetEntityPoints(SkyGIS.o.tr_, dat.en);
                    foreach (Point3d point3dx4 in point3s2)
                    {
                        rsl.Add(new BoundaryPoint(point3dx4.X, point3dx4.Y));
                    }
                }
                SkyGIS.o.d.layer.CreateLayer1_(dat.layerName + "_最小包围", "", System.Drawing.Color.Red);
                ObjDat fdg = ObjDat.CreatePolyline_(rsl, LanriNex.CADColorIndex.随图层, dat.layerName + "_最小包围", true);
                dat.zd.SaveObjZD_forDB(fdg.en);
            }
            });
        }

        /// <summary>
        /// Every selected object gets a ring from its box corners, whatever its shape. The ring
        /// goes to a layer named after the source layer plus _最大包围 and receives the source's
        /// attributes.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "最大包围构面", 排序 = 11.2, 默认命令 = "zdbw")]
        public void 最大包围构面()
        {
            SkyGIS.o.t(delegate (object tr) {
            List<ObjectId> ObjectIds = SkyGIS.o.e.sel.SelectObjs(@"请选择要素");

            foreach (ObjectId id2 in ObjectIds)
            {
                ObjDat dat = new ObjDat(SkyGIS.o.GetEn_(id2, OpenMode.ForWrite), false, true);
                dat.ReadVer_(false);
                dat.ReadZD_(false);
                List<BoundaryPoint> rsl = dat.ver.box.GetPs();
                SkyGIS.o.d.layer.CreateLayer1_(dat.layerName + "_最大包围", "", System.Drawing.Color.Red);
                ObjDat dat3 = ObjDat.CreatePolyline_(rsl, LanriNex.CADColorIndex.随图层, dat.layerName + "_最大包围", true);
                dat.zd.SaveObjZD_forDB(dat3.en);
            }
            });
        }

        /// <summary>
        /// Pools the vertices of all selected objects into one list and saves their convex hull as
        /// a single polyline. The hull takes the attributes of the first selected object.
        /// </summary>
        [功能(图标 = @"资源\功能.png", 功能名称 = "凸包构面", 排序 = 11.3, 默认命令 = "tbgm")]
        public void 凸包构面()
        {
            SkyGIS.o.t(delegate (object tr) {
            List<ObjectId> ids = SkyGIS.o.e.sel.SelectObjs(@"请选择要素");
            string sfdge = "";
            List<SkyGe.GisBase.BoundaryPoint> pss = new List<BoundaryPoint>();

            List<ObjDat> objs = new List<ObjDat>();
            foreach (var item in ids)
            {
                var dat = new ObjDat(SkyGIS.o.GetEn_(item, OpenMode.ForWrite), false, true);
                objs.Add(dat);
                dat.ReadVer_(false);
                sfdge = dat.layerName;
                pss.AddRange(dat.ver.ps);
            }
            // sfdge is overwritten on every pass, so the layer name comes from the last object
            // read.
            sfdge = sfdge + "_分幅";
            SkyGIS.o.d.layer.CreateLayer1_(sfdge, "", System.Drawing.Color.Red);
            // The layer is created before this check, so it exists even when fewer than three
            // points stop the hull. Passing the check also guarantees objs[0] exists.
            if (pss.Count < 3)
            {
                cad.sc("点数不足，无法构面");
                return;
            }
            var objdat314 = ObjDat.CreatePolyline_(new ObjVer(pss, null).GetConvexHull(), LanriNex.CADColorIndex.随图层, sfdge, true);
            objs[0].ReadZD_(false);
            objs[0].zd.SaveObjZD_forDB(objdat314.en);
            });
        }

        [功能(图标 = @"资源\功能.png", 功能名称 = "等高线标高批处理", 排序 = 12, 相关网址 = "", 默认命令 = "dgxz", 分隔符 = true)]
        public void 等高线标高批处理()
        {
            new App.等高线批处理().ShowDialog();
        }

        /// <summary>
        /// Compares every pair of picked polygons and saves each intersection ring onto a copy of
        /// an input entity. The inputs are deleted only if at least one ring was saved and isDel is
        /// true.
        /// </summary>
        private void 并集和交集构面(bool a = true)
        {
            bool isDel = a;
            SkyGIS.o.e.sel.SelectObjsPol(@"请选择相交面要素：", new TarCPU(delegate (string x, List<ObjDat> objs)
            {
                LanriNex.CADBase.Engine.CadDatOp.XiuFu.重构(objs, false, 0.01, 0.1);
                if (objs.Count >= 2)
                {
                    int count = 0;
                    for (int i = 0; i < objs.Count; i++)
                    {
                        // Progress is reported when the outer index is a multiple of 32; the index
                        // shown is zero-based.
                        if (i % 32 == 0)
                        {
                            SkyGIS.o.e.sel.OutMsg(string.Format("重叠检测{0}/{1}", i, objs.Count));
                        }
                        for (int j = i + 1; j < objs.Count; j++)
                        {
                            // The box-overlap test with 0.0001 tolerance filters pairs before the
                            // costlier qjj交集检查 runs.
                            if (objs[i].ver.box.包围盒是否重叠(objs[j].ver.box, 0.0001))
                            {
                                List<InterDat> inters = objs[i].ver.qjj交集检查(objs[j].ver);
                                if (inters != null)
                                {
                                    foreach (InterDat inter in inters)
                                    {
                                        // Only InterDat entries with typeInt of 3 or more produce
                                        // rings.
                                        if (inter != null && inter.typeInt >= 3)
                                        {
                                            foreach (vsObj vo in inter.vs)
                                            {
                                                List<BoundaryPoint> ps = 矢量处理.ChongGou(vo.vs);
                                                ObjVer ver = new ObjVer(ps, null);
                                                ObjDat dat = null;
                                                // The style source is the first input whose geometry
                                                // contains the ring. An exception thrown by Contains
                                                // is swallowed, so that input is skipped, and
                                                // objs[0] is the fallback.
                                                foreach (ObjDat item in objs)
                                                {
                                                    try
                                                    {
                                                        if (item.ver.g.Contains(ver.g))
                                                        {
                                                            dat = new ObjDat(SkyGIS.o.CopyEntity_(item.en), true, true);
                                                            break;
                                                        }
                                                    }
                                                    catch (System.Exception)
                                                    {
                                                    }
                                                }
                                                if (dat == null)
                                                {
                                                    dat = new ObjDat(SkyGIS.o.CopyEntity_(objs[0].en), true, true);
                                                }
                                                // ps was already produced by ChongGou, and it is
                                                // passed through ChongGou once more before saving.
                                                dat.ver.ps = 矢量处理.ChongGou(ps);
                                                dat.ver.SaveVer_();
                                                count++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // With no ring produced, nothing is deleted and only the message is shown.
                    if (count != 0)
                    {
                        if (isDel)
                        {
                            foreach (ObjDat item in objs)
                            {
                                SkyGIS.o.DelEn_(item.en);
                            }
                        }
                        SkyGIS.o.e.sel.OutMsg(string.Format("生成交集面{0}个", count));
                        return;
                    }
                    SkyGIS.o.e.sel.OutMsg("未发现相交区域");
                    return;
                }
                SkyGIS.o.e.sel.OutMsg("请至少选择两个面");
            }
            ), true);
        }

        /// <summary>
        /// Takes the geometries that ForBJ2 returns for the picked polygons and saves each ring
        /// larger than 0.001 onto a copied entity. Rings from one geometry are grouped when there
        /// are several.
        /// </summary>
        private void 相交或相并构面(bool a = true)
        {
            bool isDel = a;
            SkyGIS.o.e.sel.SelectObjsPol(@"请选择相并要素：", new TarCPU(delegate (string x, List<ObjDat> objs)
            {
                if (objs.Count >= 2)
                {
                    foreach (OSGeo.OGR.Geometry g in LanriNex.Engine.CadDatOp.PolsOp.ForBJ2(objs))
                    {
                        SkyGe.GisVer.VerGe vg2 = new SkyGe.GisVer.VerGe(g);
                        List<ObjDat> group = new List<ObjDat>();
                        for (int jik = 0; jik < vg2.vs.v.Count; jik++)
                        {
                            SkyGe.GisVer.Vers item = vg2.vs.v[jik];
                            ObjVer ver = new ObjVer(item.vs, null);
                            if (ver.g.Area > 0.001)
                            {
                                ObjDat dat = null;
                                foreach (ObjDat item2 in objs)
                                {
                                    try
                                    {
                                        // Containment runs the other way from 并集和交集构面: here the
                                        // ring must contain an input for that input to supply the
                                        // style.
                                        if (ver.g.Contains(item2.ver.g))
                                        {
                                            dat = new ObjDat(SkyGIS.o.CopyEntity_(item2.en), true, true);
                                            break;
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                                if (dat == null)
                                {
                                    dat = new ObjDat(SkyGIS.o.CopyEntity_(objs[0].en), true, true);
                                }
                                dat.ver.ps = 矢量处理.ChongGou(item.vs);
                                dat.ver.SaveVer_();
                                group.Add(dat);
                            }
                        }
                        // A group is created only when one geometry yields more than one kept
                        // ring.
                        if (group.Count > 1)
                        {
                            SkyGIS.o.d.gop.CreateGroup("区分图面", true, "绿色").Add(group);
                        }
                    }
                    // Deletion depends only on isDel and on at least two inputs, not on how many
                    // rings were saved.
                    if (isDel)
                    {
                        foreach (var item2 in objs)
                        {
                            item2.Del();
                        }
                    }
                }
            }
            ), true);
        }

        /// <summary>
        /// Runs two rounds of duplicate removal followed by spike removal, each with 0.001
        /// tolerances, and discards the error lists. The second round catches duplicates that
        /// become neighbors only after a spike vertex between them is dropped.
        /// </summary>
        public static List<BoundaryPoint> ChongGou(List<BoundaryPoint> vs)
        {
            List<SkyGe.GisBase.BoundaryPoint> errors = null;
            vs = 矢量处理.Get重叠点(vs, 0.001, out errors);
            List<List<SkyGe.GisBase.BoundaryPoint>> rs = null;
            vs = 矢量处理.Get回头线(vs, 0.001, 0.001, out rs);
            vs = 矢量处理.Get重叠点(vs, 0.001, out errors);
            vs = 矢量处理.Get回头线(vs, 0.001, 0.001, out rs);
            return vs;
        }

        /// <summary>
        /// Drops each point lying closer than rc to its predecessor in the input, not to the last
        /// kept point. With rc 0.001 and points a, b, c spaced 0.0006 apart, b is dropped (0.0006
        /// from a) and so is c (0.0006 from b), although c is 0.0012 from a. Dropped points go to
        /// errors.
        /// </summary>
        public static List<BoundaryPoint> Get重叠点(List<BoundaryPoint> vs, double rc, out List<BoundaryPoint> errors)
        {
            List<BoundaryPoint> rsl = new List<BoundaryPoint>();
            errors = new List<BoundaryPoint>();

            if (vs.Count > 0)
            {
                rsl.Add(vs[0]);
            }
            for (int i = 1; i < vs.Count; i++)
            {
                BoundaryPoint d1 = vs[i - 1];
                BoundaryPoint d2 = vs[i];
                if (Cal.Distance(d1, d2) < rc)
                {
                    errors.Add(d2);
                }
                else
                {
                    rsl.Add(d2);
                }
            }

            return rsl;
        }

        /// <summary>
        /// Inserts extra vertices where other vertices lie close to a segment. It then repeatedly
        /// removes vertices where the path turns back on itself, recording each as an error triple,
        /// until a pass removes none.
        /// </summary>
        public static List<BoundaryPoint> Get回头线(List<BoundaryPoint> ddx, double rc, double angrc, out List<List<BoundaryPoint>> errors)
        {

            // tagIndex stores each point's position before any extra vertices are inserted.
            for (var q = 0; q < ddx.Count; q++)
            {
                ddx[q].tagIndex = q;
            }
            var ddl = ddx.ToList();

            //增加交点
            List<BoundaryPoint> arrayj = new List<BoundaryPoint>();
            // ddl[0] is read unconditionally, so the input must hold at least one point.
            arrayj.Add(ddl[0]);
            BoundaryPoint dfx = null;
            // For each segment, every other vertex further than 0.001 from both ends is tested
            // with GetPointXJ. When the returned value is below 0.01, the point written to dfx is
            // inserted before the segment's end point.
            for (var j1 = 1; j1 < ddl.Count; j1++)
            {
                BoundaryPoint lj10 = ddl[j1 - 1];
                BoundaryPoint lj11 = ddl[j1];
                for (var j2 = 1; j2 < ddl.Count; j2++)
                {//与线段(lj10,lj11)
                    BoundaryPoint lj21 = ddl[j2];

                    if (lj21 != lj10 && lj21 != lj11)
                    {
                        if (Cal.Distance(lj21, lj10) > 0.001 && Cal.Distance(lj21, lj11) > 0.001)
                        {
                            var xrle = SkyGIS.GisMath.LineMath.GetPointXJ(lj10, lj11, lj21, ref dfx);
                            if (xrle < 0.01)
                            {
                                arrayj.Add(dfx);
                            }
                        }
                    }

                }

                arrayj.Add(lj11);
            }

            ddl = arrayj.ToList();


            errors = new List<List<BoundaryPoint>>();
            List<BoundaryPoint> njdpfn = null;
            List<BoundaryPoint> niksjog88;

            // Each pass copies kept vertices into njdpfn and collects removed ones in niksjog88;
            // the loop repeats while a pass removed anything.
            do
            {
                njdpfn = new List<BoundaryPoint>();
                niksjog88 = new List<BoundaryPoint>();
                if (ddl.Count > 0)
                {
                    njdpfn.Add(ddl[0]);
                }
                for (int i = 1; i < ddl.Count; i++)
                {
                    BoundaryPoint v1, v2, v3;
                    if (i < ddl.Count - 1)
                    {
                        v1 = ddl[i - 1];
                        v2 = ddl[i];
                        v3 = ddl[i + 1];
                    }
                    else
                    {
                        //若闭合，则前第一个点测试一下。
                        if (isClose(ddl, rc) == false)
                        {
                            // On an open path the last vertex is kept as is and the pass ends. On
                            // a closed path it is tested against ddl[1], because ddl[0] duplicates
                            // it.
                            njdpfn.Add(ddl[i]);
                            break;
                        }
                        else
                        {
                            v1 = ddl[i - 1];
                            v2 = ddl[i];
                            v3 = ddl[1];
                        }
                    }


                    // A vertex is a spike when the angle at v2 lies within angrc of 0 or 360
                    // degrees. With angrc 0.001, going from (0,0) to (10,0) and back to (0,0)
                    // gives an angle near 0, so (10,0) is removed.
                    double ang123 = Cal.angle(v2, v1, v3).Degrees360;
                    if (Math.Abs(ang123 - 360) < angrc || ang123 < angrc)
                    {
                        // Angles above 270 are folded, so 359.9995 is stored as 0.0005 in
                        // tagAngle.
                        if (ang123 > 270)
                        {
                            ang123 = 360 - ang123;
                        }
                        v2.tagAngle = ang123;
                        //只纪录回头线
                        errors.Add(new List<BoundaryPoint>() { v1, v2, v3 });
                        niksjog88.Add(v2);
                        if (i == ddl.Count - 1)
                        {
                            // When the closing vertex is removed, the first point is replaced by a
                            // copy of the last kept point, so the ring still starts where it ends.
                            njdpfn[0] = njdpfn[njdpfn.Count - 1].Copy();
                        }
                    }
                    else
                    {
                        njdpfn.Add(v2);
                    }
                }

                ddl = njdpfn.ToList();
            } while (niksjog88.Count > 0);//循环修正回头线

            return ddl;
        }

        /// <summary>
        /// 判断是否闭合
        /// </summary>
        /// <param name="vs"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public static bool isClose(List<BoundaryPoint> vs, double rc)
        {
            // Fewer than four points never count as closed: A,B,A returns false even though its
            // ends meet. A closed ring needs at least a triangle plus the closing point.
            if (vs.Count < 4)
            {
                return false;
            }

            if (SkyGe.GisBase.Cal.Distance(vs[0], vs[vs.Count - 1]) <= rc)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits each selected closed polygon by the label texts inside it. Each text gives an
        /// optional layer name and a share value, and the parsed shares go to
        /// FenDiForm.ApportionPolygon. Polygons that fail or have too few shares are colored
        /// yellow, and a summary is shown at the end.
        /// </summary>
        public void ApportionPolygons(bool isDel)
        {
            SkyGIS.o.e.sel.SelectObjsAll("选择要计算的图斑，完成后请回车。", new TarCPU2((objs) =>
            {
                int c = 0;
                int c2 = 0;
                List<ObjDat> objs1 = new List<ObjDat>();
                List<ObjDat> objs2 = new List<ObjDat>();
                List<ObjDat> objsTXT = new List<ObjDat>();
                // Closed 面状 objects become candidate polygons, two-point open 面状 objects go to
                // objs2, and texts have their attributes read for parsing.
                foreach (ObjDat itemcx3456 in objs)
                {
                    itemcx3456.ReadVer_(false);
                    if (itemcx3456.type.typeCAD == CadObjType.面状)
                    {
                        if (itemcx3456.ver.isClosed)
                        {
                            objs1.Add(itemcx3456);
                        }
                        else if (itemcx3456.ver.ps.Count == 2)
                        {
                            objs2.Add(itemcx3456);
                        }
                    }
                    if (itemcx3456.type.typeCAD == CadObjType.文字)
                    {
                        itemcx3456.ReadZD_(false);
                        objsTXT.Add(itemcx3456);
                    }
                }


                // A text attaches to every polygon containing its first point. tagText keeps only
                // the first attached text.
                foreach (var itemmmm in objs1)
                {
                    foreach (var itemt in objsTXT)
                    {
                        if (itemmmm.ver.点是否在多边形内(itemt.ver.ps[0]))
                        {
                            itemmmm.body.Add("待分摊输入文字", itemt);
                            if (itemmmm.tagText == null)
                            {
                                itemmmm.tagText = itemt.zd.Text;

                            }
                            itemt.tagBool = true;
                        }
                    }
                }

                foreach (ObjDat ref22 in objs1)
                {
                    LanriNex.Tool.FGPar fgpar = new LanriNex.Tool.FGPar();

                    List<ObjDat> ddsc = ref22.body.GetObjRef("待分摊输入文字").objs;
                    List<ObjDat> dlcx = ref22.body.GetObjRef("待分摊输入缝线").objs;
                    double aem = ref22.ver.g.Area;
                    // A polygon needs at least two attached texts before any are parsed.
                    if (ddsc.Count >= 2)
                    {
                        foreach (ObjDat ref23 in ddsc)
                        {
                            string geyx = ref23.zd.Text;
                            if (geyx != "")
                            {
                                // "林地-12.5" gives layer 林地 and value 12.5, and "12.5" gives the
                                // value alone. A text with more than one dash is taken whole as
                                // the value, so it is accepted only if it equals zr or 互邻.
                                string[] geyxfg = geyx.Split('-');
                                string layname = "";
                                string value = "";
                                if (geyxfg.Length == 2)
                                {
                                    layname = geyxfg[0];
                                    value = geyxfg[1];
                                }
                                else
                                {
                                    value = geyx;
                                }
                                double dousj = -1;
                                // Numeric values must be positive. Among non-numeric values only
                                // zr and 互邻 are kept.
                                if (double.TryParse(value, out dousj))
                                {
                                    if (dousj > 0)
                                    {
                                        fgpar.par.Add(new LanriNex.Tool.gjftdat(layname, value) { });
                                        fgpar.bmsobj.Add(ref23);
                                    }
                                }
                                else
                                {
                                    if (value == "zr" || value == "互邻")
                                    {
                                        //zr是自然边界专用
                                        fgpar.par.Add(new LanriNex.Tool.gjftdat(layname, value) { });
                                        fgpar.bmsobj.Add(ref23);
                                    }
                                }
                            }
                        }
                    }

                    // Two numeric gjm values are ordered by their difference in thousandths: 3.25
                    // against 12.5 gives 3250 - 12500 < 0, so 3.25 comes first. Otherwise gjm
                    // strings are compared. bmsobj is not reordered, so bmsobj[0] stays the first
                    // accepted text.
                    fgpar.par.Sort((a, b) =>
                    {
                        if (double.TryParse(a.gjm, out double a1) && double.TryParse(b.gjm, out double b1))
                        {
                            var f1 = (long)(a1 * 1000);
                            var f2 = (long)(b1 * 1000);
                            return (int)(f1 - f2);
                        }
                        else
                        {
                            return a.gjm.CompareTo(b.gjm);
                        }
                    });
                    // Two accepted shares are required. Failed polygons count in c and polygons
                    // with too few shares count in c2, and both are colored yellow.
                    if (fgpar.par.Count >= 2)
                    {
                        if (LanriNex.Tool.FenDiForm.ApportionPolygon(ref22, fgpar, fgpar.bmsobj[0].en as DBText, false))
                        {
                            if (isDel)
                            {
                                ref22.Del();
                                fgpar.Del();
                            }
                        }
                        else
                        {
                            c++;
                            ref22.en.ColorIndex = LanriNex.CADColorIndex.黄;
                        }
                    }
                    else
                    {
                        c2++;
                        ref22.en.ColorIndex = LanriNex.CADColorIndex.黄;
                    }
                }
                // For example, 10 polygons with c = 1 and c2 = 2 give 应用完成7个,失败1,零拟合2. When both
                // counts are 0 the message is just 应用完成10个.
                string text = $"应用完成{objs1.Count - c - c2}个,零拟合{c2}";

                if (c != 0)
                {
                    text = $"应用完成{objs1.Count - c - c2}个,失败{c},零拟合{c2}";
                }
                else
                {
                    if (c2 == 0)
                    {
                        text = $"应用完成{objs1.Count}个";
                    }
                }
                SkyGIS.o.e.sel.OutMsg(text);
                // The same summary is also passed to Steep.SteepShowhd together with the
                // application window handle.
                CoreSYS.Steep.SteepShowhd((IntPtr)SkyGIS.o.appCom.HWND, text);
            }));
        }
    }
}
