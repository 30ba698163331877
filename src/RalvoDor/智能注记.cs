/*
 * Adds annotation commands for polygon features in an AutoCAD drawing, and the attributes expose
 * each one as a menu function with a default command. Most commands share one pattern. A public
 * entry passes a worker to SkyGIS.o.t. The worker gets object ids either from an interactive
 * selection or from every object on a layer chosen and saved in SkyGIS.o.c. It then hands the ids
 * to an annotation routine on SkyGIS.o.x and, on success, schedules a delayed message through
 * 延时提示. The custom commands instead let the user edit a ZJConf in SuperZJForm, store it in
 * AppHost.AppContext, draw every configured annotation kind per object and then remove repeated
 * collinear distance labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;
using SkyGIS.Engine.CadDatOp;
using Autodesk.AutoCAD.DatabaseServices;
using System.Windows.Forms;
using RalvoDor._3输出.导航.MapForm;
using RalvoDor.SuperZJ;
using SkyGe.GisBase;
using App.Config.ZDTConfig;
using LanriNex;
using SkyEngin;
using SkyEngin.ZJEngin;

namespace RalvoDor
{
    [功能组(图标 = "资源\\模块.png", 排序 = 6)]
    public class 智能注记
    {
        /// <summary>
        /// Batch distance labelling reads every selected polygon and asks for settings plus a field
        /// list. It then links each polygon to the polygons whose boxes overlap it, and only after
        /// all links exist does it write edge labels for each polygon.
        /// </summary>
        [功能(图标 = "资源\\功能.png", 功能名称 = "多段线距离批量注记", 排序 = 0.8, 分隔符 = false, 默认命令 = "jlzj", 相关网址 = "https://video.example/tutorial/?p=34")]
        public void 多段线距离注记()
        {
            _ = SkyGIS.o.bt_;
            var ceng = StringTable.StringTable.GetStringByToken(28248);
            // Selects polygon objects on the layer whose name comes from the string table; an
            // empty result stops the command with a message.
            var rets = SkyGIS.o.e.sel.SelectObjsPolAll_(ceng, null, false);
            if (rets.Count == 0)
            {
                SkyGIS.o.e.sel.OutMsg("未选中面图斑!");
                return;
            }
            // Vertices, fields and labels must be loaded first, because the steps below use
            // item.ver.box and item.zd.
            foreach (var item in rets)
            {
                item.ReadVer_(false);
                item.ReadZD_(false);
                item.ReadDatLab(false);
            }
            // The dialog's field choices start with "编码", followed by every field name of every
            // object; sc删除重复 keys on the string itself, so each name appears once.
            var zdnames = new List<string>();
            zdnames.Add("编码");
            foreach (var item in rets)
                zdnames.AddRange(item.zd.GetZDnames());
            zdnames = DatServices.sc删除重复<string>(zdnames, t => t);
            var form = new DistanceLabelSettings.DistanceLabelForm(AppHost.AppContext.jlzj, zdnames.ToArray());
            form.ShowDialog();
            if (form.Confirmed == false)
                return;
            // Settings are stored only when the dialog was confirmed; a cancel returns before
            // anything is saved or labelled.
            AppHost.AppContext.保存();
            // Pairwise pass over all objects: each polygon gets every other polygon whose bounding
            // box overlaps its own within 0.2 added under the key "共线". For 1,000 polygons that is
            // 999,000 box tests.
            int j = 0;
            foreach (var item in rets)
            {
                j++;
                // j is incremented before the test, so progress is reported at items 100, 200 and
                // so on; DoEvents keeps the window responsive during long runs.
                if (j % 100 == 0)
                {
                    SkyGIS.o.e.sel.OutMsg(string.Format("第{0}/{1}个", j, rets.Count));
                    CoreSYS.OS.DoEvents(0);
                }
                foreach (var item2 in rets)
                {
                    if (item != item2)
                        if (item.ver.box.包围盒是否重叠(item2.ver.box, 0.2))
                            item.body.Add("共线", item2);
                }
            }
            int i = 1;
            foreach (var item in rets)
            {
                i++;
                if (i % 100 == 0)
                {
                    SkyGIS.o.e.sel.OutMsg(string.Format("第{0}/{1}个", i, rets.Count));
                    CoreSYS.OS.DoEvents(0);
                }
                // The same object is passed as both the second and third argument; the 注记在外部
                // setting from jlzj is passed along as the last argument.
                DistanceLabeling.PolylineDistanceLabels.WriteEdgeLabels(AppHost.AppContext.jlzj, item, item, AppHost.AppContext.jlzj.注记在外部);
                // tagBool is set on each object once its edge labels have been written.
                item.tagBool = true;
            }

            MessageBox.Show("批量注记完成!");
        }

        /// <summary>
        /// Queues ShowAutoCadMessage on the event runner with the value 100 rather than calling it
        /// directly.
        /// </summary>
        void 延时提示()
        {
            SkyGIS.o.e.eve.sRun.AddFunOne(ShowAutoCadMessage, 100);
        }

        static void ShowAutoCadMessage()
        {
            // Shows a string-table message against the AutoCAD main window handle.
            CoreSYS.Steep.SteepShowhd((IntPtr)SkyGIS.o.appCom.HWND, StringTable.StringTable.GetStringByToken(33956));
        }

        [功能(图标 = "资源\\功能.png",功能名称 = "单行注记", 排序 =1, 相关网址 = "https://video.example/tutorial/?p=31", 分隔符 = true, 默认命令 = "zj1")]
        public void 单行注记()
        {
            // SkyGIS.o.t runs ss, and ss ignores the state object it receives.
            SkyGIS.o.t(ss);
        }
        void ss(object state)
        {
            var ids = SkyGIS.o.e.sel.SelectObjs("选择注记对象");
            if (ids.Count == 0)
                return;
            // Single-line annotation passes true as the second argument; when the routine returns
            // false, no follow-up message is shown.
            if (SkyGIS.o.x.zj1fun(ids, true) == false)
                return;
            延时提示();
        }

        [功能(图标 = "资源\\功能.png", 功能名称 = "单行注记(按图层)", 排序 = 2, 相关网址 = "https://video.example/tutorial/?p=31", 分隔符 = false, 默认命令 = "zj11")]
        public void 单行注记框选()
        {
            SkyGIS.o.t(_单行注记框选);
        }
        void _单行注记框选(object state)
        {
            // The layer choice is passed by ref into zjLayer1 and saved at once. The same field
            // also serves the multi-line by-layer command, so the two commands share one
            // remembered layer.
            if (SkyGIS.o.ShowSelLayer("单行注记需要注记的面图斑所在图层", ref SkyGIS.o.c.zjLayer1) == false)
                return;
            SkyGIS.o.c.Save();
            var ids = SkyGIS.o.d.layer.GetLayer(SkyGIS.o.c.zjLayer1).ids;

            // A layer with no objects ends the command with a message before any annotation is
            // attempted.
            if(ids.Count==0)
            {
                CoreSYS.Steep.SteepShow("图层的对象数为0");
                return;
            }
            if (SkyGIS.o.x.zj1fun(ids, true) == false)
                return;

            延时提示();
        }

        [功能(图标 = "资源\\功能.png", 功能名称 = "多行注记", 排序 = 2.5, 相关网址 = "https://video.example/tutorial/?p=37", 默认命令 = "dhzj", 分隔符 = true)]
        public void 多行注记()
        {
            SkyGIS.o.t(ss2);
        }
        void ss2(object state)
        {
            var ids = SkyGIS.o.e.sel.SelectObjs("选择注记对象");
            if (ids.Count == 0)
                return;
            // Same flow as ss, but uses the multi-line routine.
            if (SkyGIS.o.x.zj1Muilfun(ids, true) == false)
                return;

            延时提示();
        }

        [功能(图标 = "资源\\功能.png", 功能名称 = "多行注记(按图层)", 排序 = 2.6, 相关网址 = "https://video.example/tutorial/?p=37", 默认命令 = "dhzj2")]
        public void 多行注记按图层()
        {
            SkyGIS.o.t(ss3);
        }
        void ss3(object state)
        {
            // Reuses zjLayer1, the field the single-line by-layer command also writes.
            if (SkyGIS.o.ShowSelLayer("单行注记需要注记的面图斑所在图层", ref SkyGIS.o.c.zjLayer1) == false)
                return;
            SkyGIS.o.c.Save();

            var ids = SkyGIS.o.d.layer.GetLayer(SkyGIS.o.c.zjLayer1).ids;
            if (ids.Count == 0)
            {
                CoreSYS.Steep.SteepShow("图层的对象数为0");
                return;
            }
            if (SkyGIS.o.x.zj1Muilfun(ids, true) == false)
                return;
            延时提示();
        }


        [功能(图标 = "资源\\功能.png", 功能名称 = "分子分母注记", 排序 = 3, 分隔符 = true, 相关网址 = "https://video.example/tutorial/?p=31", 默认命令 = "zj2")]
        public void 分子分母注记()
        {
            SkyGIS.o.t(ss4);
        }
        void ss4(object state)
        {
            var ids = SkyGIS.o.e.sel.SelectObjs("选择注记对象");
            if (ids.Count == 0)
                return;
            // Fraction annotation passes false as the second argument, unlike the single-line
            // routines.
            if (SkyGIS.o.x.zj2fun(ids, false) == false)
                return;
            延时提示();
        }

        [功能(图标 = "资源\\功能.png", 功能名称 = "分子分母注记(按图层)", 排序 = 4, 分隔符 = false, 相关网址 = "https://video.example/tutorial/?p=31", 默认命令 = "zj22")]
        public void 分子分母注记框选()
        {
            SkyGIS.o.t(ss5);
        }
        void ss5(object state)
        {
            // The fraction commands keep their own remembered layer in zjLayer2.
            if (SkyGIS.o.ShowSelLayer("单行注记需要注记的面图斑所在图层", ref SkyGIS.o.c.zjLayer2) == false)
                return;
            SkyGIS.o.c.Save();
            var ids = SkyGIS.o.d.layer.GetLayer(SkyGIS.o.c.zjLayer2).ids;
            if (ids.Count == 0)
            {
                CoreSYS.Steep.SteepShow("图层的对象数为0");
                return;
            }
            if (SkyGIS.o.x.zj2fun(ids, false) == false)
                return;

            延时提示();
        }

        [功能(图标 = "资源\\功能.png", 功能名称 = "分子分母面积注记", 排序 = 5, 分隔符 = true, 相关网址 = "https://video.example/tutorial/?p=31", 默认命令 = "zj3")]
        public void 分子分母面积注记()
        {
            SkyGIS.o.t(ss6);
        }
        void ss6(object state)
        {
            var ids = SkyGIS.o.e.sel.SelectObjs("选择注记对象");
            if (ids.Count == 0)
                return;
            // Same selection flow, using the fraction-area routine.
            if (SkyGIS.o.x.zj3fun(ids, false) == false)
                return;

            延时提示();
        }


        [功能(图标 = "资源\\功能.png", 功能名称 = "分子分母面积注记(按图层)", 排序 = 6, 相关网址 = "https://video.example/tutorial/?p=31", 默认命令 = "zj33")]
        public void 分子分母面积注记框选()
        {
            SkyGIS.o.t(xz);
        }
        void xz(object state)
        {
            // The fraction-area by-layer command remembers its layer in zjLayer3.
            if (SkyGIS.o.ShowSelLayer("单行注记需要注记的面图斑所在图层", ref SkyGIS.o.c.zjLayer3) == false)
                return;
            SkyGIS.o.c.Save();
            var ids = SkyGIS.o.d.layer.GetLayer(SkyGIS.o.c.zjLayer3).ids;
            if (ids.Count == 0)
            {
                CoreSYS.Steep.SteepShow("图层的对象数为0");
                return;
            }
            if (SkyGIS.o.x.zj3fun(ids, false) == false)
                return;
            延时提示();
        }


       
        [功能(图标 = "资源\\功能.png", 功能名称 = "绘制牵引线", 排序 = 7, 相关网址 = "",分隔符 = true, 默认命令 = "qyx")]
        public void 绘制牵引线()
        {
            // Only opens the leader-line dialog modally; all further work is done by that form.
            var form = new LeaderLines.LeaderLineForm();
            form.ShowDialog();
        }

        [功能(图标 = "资源\\功能.png", 功能名称 = "自定义注记(框选)", 排序 = 8, 相关网址 = "",分隔符 = true, 默认命令 = "cjzj")]
        public void 自定义注记()
        {
            // Selection happens before SkyGIS.o.t is called, and the lambda captures ids, so the
            // worker receives an already selected list.
            var ids = SkyGIS.o.e.sel.SelectObjs("选择注记对象");
            if (ids.Count == 0)
                return;
            SkyGIS.o.t(x => 自定义注记执行(ids));
        }

        [功能(图标 = "资源\\功能.png", 功能名称 = "自定义注记(按图层)", 排序 = 9, 分隔符 = false, 相关网址 = "", 默认命令 = "cjzj1")]
        public void 按图层自定义注记()
        {
            // The custom by-layer command remembers its layer in zjLayer4.
            if (SkyGIS.o.ShowSelLayer("单行注记需要注记的面图斑所在图层", ref SkyGIS.o.c.zjLayer4) == false)
                return;
            SkyGIS.o.c.Save();
            var ids = SkyGIS.o.d.layer.GetLayer(SkyGIS.o.c.zjLayer4).ids;
            if (ids.Count == 0)
            {
                CoreSYS.Steep.SteepShow("图层的对象数为0");
                return;
            }
            SkyGIS.o.t(x => 自定义注记执行(ids));
        }

        void 自定义注记执行(List<ObjectId> ids)
        {
            // Clears the static block-reference id in the cutting configuration before new
            // annotations are drawn.
            LanriNex.CADBase.Tool.ZJDraw.CuttingConf.ZJ_JZDConfig.块参照ObjectID = null;
            List<ObjDat> objs = new List<ObjDat>();
            foreach (var id in ids)
            {
                // Each entity is opened for writing and wrapped with its vertices, fields and
                // labels loaded, so the form and the drawing step read the same data.
                ObjDat zh = new ObjDat(SkyGIS.o.GetEn_(id, OpenMode.ForWrite), false, true);
                zh.ReadVer_(false);
                zh.ReadZD_(false);
                zh.ReadDatLab(false);
                objs.Add(zh);
            }
            if (objs.Count == 0)
            {
                CoreSYS.Steep.SteepShow("图层的对象数为0");
                return;
            }
            // Collects each object's layer name and label so the form can show the available
            // fields per layer.
            var map = new zdCachOp();
            foreach (var item in objs)
            {
                map.Add(item.en.Layer, item.Lab, false);
            }
            var conf = AppHost.AppContext.zjConf;

            var form = new SuperZJForm(map, conf, null, null);
            form.ShowDialog();
            // A null okconf means the form was cancelled. Otherwise the result becomes the stored
            // default configuration and is applied to all objects.
            if (form.okconf != null)
            {
                AppHost.AppContext.zjConf = form.okconf;
                AppHost.AppContext.保存();
                批量注记(objs, form.okconf);
            }
        }

        void 批量注记(List<ObjDat> objss, ZJConf conf2)
        {
            // Runs 注记单个对象 on every object under a progress display whose title comes from the
            // string table.
            CadObjectBatches.BatchExtensions.ForEachWithProgress(objss, StringTable.StringTable.GetStringByToken(28532), obj => 注记单个对象(obj, conf2), 1, true);
        }

        void 注记单个对象(ObjDat obj, ZJConf conf)
        {
            // Every frame, output range, layout area and clip polygon is set to the object's own
            // bounding box, so the drawing routines treat the object as a whole sheet at scale 1.
            CurDatConf cfg = new CurDatConf();
            cfg.外图框 = new ObjDat(obj.ver.box.GetPs());
            cfg.内图框 = new ObjDat(obj.ver.box.GetPs());
            cfg.版面区 = obj.ver.box;
            cfg.图框输出范围 = obj.ver.box;
            cfg.版面区加留白 = obj.ver.box;

            CurPar par = new CurPar();
            par.wtkObj = cfg.外图框;
            par.ntkObj = cfg.内图框;
            par.当前裁剪对象 = obj;
            par.图框输出范围 = obj.ver.box;
            par.图形裁剪范围 = obj.ver.box;
            par.地块不规则裁剪_原始 = obj.ver.box.GetPs();
            par.地块不规则裁剪_目标 = obj.ver.box.GetPs();

            // op holds a single curDat for the entity, carrying one curOKDat of type 拓扑拆分后的面 that
            // points back to the same object.
            var zjs = new List<ZJobjs>();
            var op = new curOp();
            op.curs = new List<curDat>();
            var cur = new curDat(obj.en, new List<Entity>() { obj.en });
            cur.codeObjDat = obj;
            cur.curs2 = new List<curOKDat>();
            var okDat = new curOKDat(obj.en, LanriNex.curType.拓扑拆分后的面, obj, false);
            cur.curs2.Add(okDat);
            op.curs.Add(cur);
            double scale = 1;

            // Each configured annotation item is drawn, and its output is paired with its 压盖级别
            // overlap priority.
            foreach (var item in conf.单行注记)
            {
                var z = new ZJobjs();
                z.ds = item.Draw(cfg, op, scale);
                z.防压盖优先级 = item.定位.压盖级别;
                zjs.Add(z);
            }
            foreach (var item in conf.多行注记)
            {
                var z = new ZJobjs();
                z.ds = item.Draw(cfg, op, scale);
                z.防压盖优先级 = item.定位.压盖级别;
                zjs.Add(z);
            }
            foreach (var item in conf.分子分母)
            {
                var z = new ZJobjs();
                z.ds = item.Draw(cfg, op, scale);
                z.防压盖优先级 = item.定位.压盖级别;
                zjs.Add(z);
            }
            foreach (var item in conf.分子分母面积)
            {
                var z = new ZJobjs();
                z.ds = item.Draw(cfg, op, scale);
                z.防压盖优先级 = item.定位.压盖级别;
                zjs.Add(z);
            }

            // Corner-point and along-line items also receive par, the box centre and a null box.
            BoundaryPoint center = obj.ver.box.CenV3d;
            boxPar box = null;
            foreach (var item in conf.拐点注记)
            {
                var z = new ZJobjs();
                z.ds = item.Draw(cfg, op, scale, par, center, box);
                z.防压盖优先级 = item.定位.压盖级别;
                zjs.Add(z);
            }

            bool hasCollinear = false;
            var lines = new List<CurDrawDat>();
            // Every drawn along-line result is flagged isDel when its item has 共线不注记 set, and all
            // results go into lines. If no item has that flag, the method returns before the
            // collinear cleanup.
            foreach (var item in conf.沿线注记)
            {
                if (item.注记.共线不注记)
                    hasCollinear = true;
                var z = new ZJobjs();
                z.ds = item.Draw(cfg, op, scale, par, center, box);
                foreach (var d in z.ds)
                    d.isDel = item.注记.共线不注记;
                lines.AddRange(z.ds);
                z.防压盖优先级 = item.定位.压盖级别;
                zjs.Add(z);
            }
            if (!hasCollinear)
                return;

            // Groups the along-line results with AreCollinear and keeps only groups of two or
            // more. Each group is sorted by the focus object's Arem using x < y. In that order the
            // first flagged result is kept, and every later flagged result has its entities
            // deleted and is marked isDelOK. Example: for the order A(flagged), B(unflagged),
            // C(flagged), A stays, B is untouched and C is deleted.
            var groups = DatServices.fz分组<CurDrawDat>(lines, AreCollinear).Where(g => g.Count >= 2).ToList();
            foreach (var group in groups)
            {
                CoreSYS.LinqExp.SortSky<CurDrawDat>(group, (x, y) => x.焦点对象.ver.Arem < y.焦点对象.ver.Arem);
                bool found = false;
                for (int n = 0; n < group.Count; n++)
                {
                    if (found)
                    {
                        if (group[n].isDel)
                        {
                            foreach (Entity en in group[n].objs)
                                SkyGIS.o.DelEn_(en);
                            group[n].isDelOK = true;
                        }
                    }
                    else if (group[n].isDel)
                        found = true;
                }
            }
        }

        /// <summary>
        /// Two results match when neither has merged lines and their single distance lines are
        /// collinear within 0.0001. If only one has merged lines, or the counts differ, they do not
        /// match. Otherwise every merged segment of a must be collinear with some segment of b.
        /// Example: with a = [L1, L2] and b = [M1, M2], if both L1 and L2 match M1, the result is
        /// true.
        /// </summary>
        static bool AreCollinear(CurDrawDat a, CurDrawDat b)
        {
            if (a.距离线_合并 == null && b.距离线_合并 == null)
            {
                var line1 = new V3dLine(a.距离线.ver.ps[0], a.距离线.ver.ps[1]);
                var line2 = new V3dLine(b.距离线.ver.ps[0], b.距离线.ver.ps[1]);
                return line1.是否共线(line2, 0.0001);
            }
            if (a.距离线_合并 == null || b.距离线_合并 == null || a.距离线_合并.Count != b.距离线_合并.Count)
                return false;

            bool same = true;
            foreach (var f in a.距离线_合并)
            {
                bool found = false;
                foreach (var o in b.距离线_合并)
                {
                    var l1 = new V3dLine(f.ver.ps[0], f.ver.ps[1]);
                    var l2 = new V3dLine(o.ver.ps[0], o.ver.ps[1]);
                    if (l1.是否共线(l2, 0.0001))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    same = false;
                    break;
                }
            }
            return same;
        }
    }
}
