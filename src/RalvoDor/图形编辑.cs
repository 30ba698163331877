/*
 * Provides polyline vertex editing commands: a coordinate editor dialog, click-based vertex
 * insertion (across visible polylines or into one chosen polyline), insertion with relocation,
 * vertex deletion, and an area-scaling dialog. The batch commands share one flow: pick a point,
 * then inside the o.t callback walk the ObjectIds of o.btr_, keep Polylines opened for write on
 * layers that are not off whose enlarged extent contains the point, load their vertices into an
 * ObjDat, edit ver.ps and write back with SaveVer_. Each batch command counts its edits and
 * reports the total in a queued popup and through OutMsg.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.Engine;
using LanriNex.Tool;
using LanriNex.Tool.ZBEdit;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace RalvoDor
{
    /// <summary>
    /// 一般编辑类功能
    /// </summary>
    [功能组(图标 = "资源\\模块.png", 排序 = 4)]
    public class 图形编辑
    {
         [功能(图标 = "资源\\功能.png", 功能名称 = "坐标编辑器", 排序 = 1, 默认命令 = "zb")]
         public void 坐标编辑器()
         {
             ObjectId id;
             if (o.e.sel.SelectObj(out id, "选择要编辑的实体"))
             {
                 // The selected entity is raised with ToTop_ before the modal editor opens on the
                 // same id.
                 SkyGIS.Engine.CadDatOp.Level.ToTop_(id);
                 var r = new ZBForm(id);
                 r.Size = new System.Drawing.Size(300, o.appCom.Height - 200);
                 // The dialog is 300 wide and docked 10 units inside the right edge of the main
                 // window, 100 below its top; with WindowLeft 0 and Width 1920 the form's left
                 // edge lands at 1610.
                 r.Location = new System.Drawing.Point(o.appCom.WindowLeft+o.appCom.Width-300-10, o.appCom.WindowTop + 100);
                 r.ShowDialog();
             }
         }

         [功能(图标 = "资源\\功能.png", 功能名称 = "智能加点", 排序 = 2, 分隔符 = true, 相关网址 = "https://video.example/tutorial/?p=24", 默认命令 = "jd")]
         public void 智能加点()
         {
             SkyGe.GisBase.BoundaryPoint p;
             p = o.e.sel.PrickPoint("请选择单击确定点");
             if (p != null)
             {
                 o.t(t =>
                 {
                     o.e.sel.OutMsg("正在处理，请稍候……");
                     int count = 0;
                     // Every candidate is tested independently, so one click can add a vertex to
                     // several overlapping polylines.
                     foreach (ObjectId id in o.btr_)
                     {
                         var en = o.GetEn_(id, OpenMode.ForWrite);
                         if (en == null || !(en is Autodesk.AutoCAD.DatabaseServices.Polyline) || o.d.layer.GetLayer(en.Layer).IsOff)
                             continue;
                         var box = new SortBox(en);
                         // The extent is scaled by 1.01 before the containment test so a click
                         // lying on the polyline's outermost edge is not rejected.
                         box.Zoom(1.01);
                         if (!box.是否包含(p))
                             continue;
                         var obj1 = new ObjDat(en, false, true);
                         obj1.ReadVer_(false);
                         // Segments run from vertex i to i+1, so a list of n points yields n-1
                         // segments.
                         for (int i = 0; i < obj1.ver.ps.Count - 1; i++)
                         {
                             var p1 = obj1.ver.ps[i];
                             var p2 = obj1.ver.ps[i + 1];
                             SkyGe.GisBase.BoundaryPoint v = null;
                             // Only a segment whose GetPointXJ result is below 1e-5 counts as
                             // passing through the click; v receives the point that GetPointXJ
                             // computes.
                             if (!(SkyGIS.GisMath.LineMath.GetPointXJ(p1, p2, p, ref v) < 0.00001))
                                 continue;
                             // A click on an existing vertex adds nothing to this polyline.
                             if (Cal.Distance(p1, p) < 0.00001 || Cal.Distance(p2, p) < 0.00001)
                                 continue;
                             // The inserted vertex is v rather than the raw click, and the break
                             // limits each polyline to one insertion.
                             obj1.ver.ps.Insert(i + 1, v);
                             obj1.ver.SaveVer_();
                             count++;
                             break;
                         }
                     }
                     var msg = string.Format("已加点{0}处", count);
                     o.e.eve.sRun.AddFunOne(() => CoreSYS.Steep.SteepShowhd((IntPtr)o.appCom.HWND, msg), 100);
                     o.e.sel.OutMsg(string.Format(msg));
                 });
             }
         }
         [功能(图标 = "资源\\功能.png", 功能名称 = "快速加点", 排序 = 2.5, 相关网址 = "https://video.example/tutorial/?p=24", 默认命令 = "ksjd")]
         public void 快速加点()
         {
             // Unlike the batch commands, only the one chosen polyline is edited, and no layer
             // visibility test applies.
             var obj2 = o.e.sel.SelectObjPol("请选择要加点的多段线", null, false);
             if (obj2 == null)
             {
                 return;
             }
             var p = o.e.sel.PrickPoint("请选择要插入的点");
             if (p == null)
             {
                 return;
             }
             // A click within 1e-5 of any existing vertex is refused with a message before any
             // edit.
             if (obj2.ver.ps.Any(v => Cal.Distance(v, p) < 0.00001))
             {
                 var strf = "选中点与已存在点重合到精度1e-5！";
                 CoreSYS.Steep.SteepShowhd((IntPtr)o.appCom.HWND, strf);
                 o.e.sel.OutMsg(string.Format(strf));
                 return;
             }

             double length = Double.MaxValue;
             var index = -1;
             // The nearest segment wins: for vertices A, B, C, if segment B-C gives a smaller
             // GetPointXJ result than A-B, index becomes 1 and the click is inserted at position
             // 2, between B and C.
             for (int i = 0; i < obj2.ver.ps.Count - 1; i++)
             {
                 var p1 = obj2.ver.ps[i];
                 var p2 = obj2.ver.ps[i + 1];
                 BoundaryPoint resV = null;
                 var tJuli = SkyGIS.GisMath.LineMath.GetPointXJ(p1, p2, p, ref resV);
                 if (tJuli < length)
                 {
                     length = tJuli;
                     index = i;
                 }
             }
             if (index != -1)
             {
                 // The clicked point itself is inserted, even when it lies off the segment.
                 obj2.ver.ps.Insert(index+1, p);
                 o.t(t =>
                 {
                     // The entity is reopened for write inside the callback, and its vertex list
                     // is replaced by the already edited list from obj2 before saving.
                     var res = new ObjDat(o.GetEn_(obj2.en.ObjectId, OpenMode.ForWrite), false, true);
                     res.ReadVer_(false);
                     res.ver.ps = obj2.ver.ps;
                     res.ver.SaveVer_();
                 });
             }
             else
             {
                 return;
             }
             {
                 var strf = "操作已完成！";
                 CoreSYS.Steep.SteepShowhd((IntPtr)o.appCom.HWND, strf);
                 o.e.sel.OutMsg(string.Format(strf));
             }
             
         }
        [功能(图标 = "资源\\功能.png", 功能名称 = "智能加点并偏移", 排序 = 3, 相关网址 = "https://video.example/tutorial/?p=24", 默认命令 = "jdpy")]
        public void 智能加点并偏移()
        {
            SkyGe.GisBase.BoundaryPoint p;
            p = o.e.sel.PrickPoint("请选择单击确定点");
            if (p != null)
            {
                // The second pick is the new location: matching vertices are moved to it, or it is
                // inserted as a new vertex.
                var p2 = o.e.sel.PrickPoint("请选择移动距离点");
                if (p2 != null)
                {
                    o.t(t =>
                    {
                        o.e.sel.OutMsg("正在处理，请稍候……");
                        int count = 0;
                        foreach (ObjectId id in o.btr_)
                        {
                            var en = o.GetEn_(id, OpenMode.ForWrite);
                            if (en == null || !(en is Autodesk.AutoCAD.DatabaseServices.Polyline))
                                continue;
                            if (o.d.layer.GetLayer(en.Layer).IsOff)
                                continue;
                            var box = new SortBox(en);
                            box.Zoom(1.01);
                            if (!box.是否包含(p))
                                continue;
                            var obj1 = new ObjDat(en, false, true);
                            obj1.ReadVer_(false);
                            for (int i = 0; i < obj1.ver.ps.Count - 1; i++)
                            {
                                var v1 = obj1.ver.ps[i];
                                var v2 = obj1.ver.ps[i + 1];
                                SkyGe.GisBase.BoundaryPoint v = null;
                                // Segments not passing within 1e-5 of the first pick are left
                                // unchanged.
                                if (!(SkyGIS.GisMath.LineMath.GetPointXJ(v1, v2, p, ref v) < 0.00001))
                                    continue;
                                if (Cal.Distance(v1, p) < 0.00001)
                                {
                                    obj1.ver.ps[i] = p2;
                                    obj1.ver.SaveVer_();
                                    // 闭合线的首点也是末点，到末边时再计
                                    if (!obj1.ver.isClosed)
                                        count++;
                                }
                                else if (Cal.Distance(v2, p) < 0.00001)
                                {
                                    // The i++ makes the loop resume after the segment that now
                                    // starts at the moved vertex, so that vertex is not matched
                                    // again.
                                    obj1.ver.ps[i + 1] = p2;
                                    obj1.ver.SaveVer_();
                                    count++;
                                    i++;
                                }
                                else
                                {
                                    // p2 is inserted after vertex i, and the i++ skips the new
                                    // segment beginning at p2.
                                    obj1.ver.ps.Insert(i + 1, p2);
                                    obj1.ver.SaveVer_();
                                    count++;
                                    i++;
                                }
                            }
                        }
                        var msg = string.Format("已修改{0}处", count);
                        o.e.eve.sRun.AddFunOne(() => CoreSYS.Steep.SteepShowhd((IntPtr)o.appCom.HWND, msg), 100);
                        o.e.sel.OutMsg(string.Format(msg));
                    });
                }
            }
        }
        [功能(图标 = "资源\\功能.png", 功能名称 = "智能删点", 排序 = 4, 分隔符 = true, 相关网址 = "https://video.example/tutorial/?p=24", 默认命令 = "sd")]
         public void 智能删点()
         {
            SkyGe.GisBase.BoundaryPoint p;
            p = o.e.sel.PrickPoint("请选择单击确定点");
            if (p != null)
            {
                o.t(t =>
                {
                    o.e.sel.OutMsg("正在处理，请稍候……");
                    int count = 0;
                    int openCount = 0;
                    foreach (ObjectId id in o.btr_)
                    {
                        var en = o.GetEn_(id, OpenMode.ForWrite);
                        if (en == null || !(en is Autodesk.AutoCAD.DatabaseServices.Polyline))
                            continue;
                        if (o.d.layer.GetLayer(en.Layer).IsOff)
                            continue;
                        var box = new SortBox(en);
                        box.Zoom(1.01);
                        if (!box.是否包含(p))
                            continue;
                        var obj = new ObjDat(en, false, true);
                        obj.ReadVer_(false);
                        // The closing vertex of a closed polyline repeats the first one, so it is
                        // dropped here to let the shared point be matched and removed only once.
                        var isClosed = obj.ver.isClosed;
                        if (isClosed)
                            obj.ver.ps.RemoveAt(obj.ver.ps.Count - 1);
                        var removed = 0;
                        // Deletion uses a 1e-6 tolerance, tighter than the 1e-5 used for
                        // insertion.
                        for (int i = 0; i < obj.ver.ps.Count; i++)
                        {
                            if (Cal.Distance(obj.ver.ps[i], p) < 0.000001)
                            {
                                obj.ver.ps.RemoveAt(i);
                                // Stepping back keeps the element that shifted into slot i from
                                // being skipped.
                                i--;
                                removed++;
                            }
                        }
                        if (removed == 0)
                            continue;
                        count += removed;
                        // A closed A,B,C,D,A trimmed to A,B,C,D that loses B is reclosed as
                        // A,C,D,A; if fewer than three vertices remain, it is saved without the
                        // closing vertex and its removals are also counted in openCount.
                        if (isClosed && obj.ver.ps.Count >= 3)
                        {
                            obj.ver.ps.Add(obj.ver.ps[0]);
                        }
                        else
                        {
                            openCount += removed;
                        }
                        obj.ver.SaveVer_();
                    }
                    var msg = "未找到可删除的点！";
                    var extra = "";
                    if (openCount != 0)
                        extra = string.Format("（其中非闭合{0}个）", openCount);
                    if (count > 0)
                        msg = string.Format(string.Concat("已删除{0}个点", extra), count);
                    o.e.eve.sRun.AddFunOne(() => CoreSYS.Steep.SteepShowhd((IntPtr)o.appCom.HWND, msg), 100);
                    o.e.sel.OutMsg(string.Format(msg));
                });
            }
        }

        [功能(图标 = "资源\\功能.png", 功能名称 = "按面积缩放多段线", 排序 = 9, 分隔符 = true, 相关网址 = "https://video.example/tutorial/?p=30", 默认命令 = "mjsf")]
        public void 按面积自动缩放()
        {
            // The area-scaling dialog is opened modally from inside the o.t callback, and all of
            // its work happens in fDlgWj.
            o.t(t =>
            {
                new RalvoDor.fDlgWj().ShowDialog();
            });
        }
    }
}
