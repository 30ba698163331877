/*
 * Commands that collect CAD entities and attach attribute values to them, most of them by opening
 * a form. 文本按距离拓扑到扩展属性 does the work itself. It stores the selection in selectedIds, then Go links
 * each text to one other entity through the "小区-宗地关系" relation and lists the outcome in four
 * NodeItem groups shown by ViewCon. The fields keep their values between Go and the two button
 * handlers. Refresh therefore reruns Go on the same selection, and ApplyAttributes writes values
 * from the links that Go built, so Go must run before it.
 */
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS;
using LanriNex;
using LanriNex.Engine.DatError;
using LanriNex.Tool;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using SkyGIS.GisMath;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RalvoDor
{
    /// <summary>
    /// Each public method below carries a 功能 attribute that gives its menu name, order and 默认命令.
    /// </summary>
    [功能组(图标 = @"资源\模块.png", 排序 = 3.5f)]
    public class 属性处理
    {
        [功能(图标 = @"资源\功能.png", 功能名称 = "框选批量赋属性", 排序 = 1.1, 相关网址 = "https://videos.example/tutorial/?p=9", 默认命令 = "plfsx")]
        public void 框选批量赋属性()
        {
            // Returns at once on an empty selection, so the form never opens without ids.
            var ids = o.e.sel.SelectObjs("选择要赋值的图元");
            if (ids.Count == 0)
            {
                return;
            }
            o.t(new o.ObjMangFunction((tio) =>
            {
                // IdListForm receives the raw ObjectId list; no entity is opened here, unlike
                // 按属性批量编辑图元.
                new IdListForm(ids).ShowDialog();
            }));
        }


        [功能(图标 = @"资源\功能.png", 功能名称 = "文本拓扑到扩展属性", 排序 = 2, 分隔符 = true, 相关网址 = "https://videos.example/tutorial/?p=7", 默认命令 = "tpsx")]
        public void 文本拓扑到扩展属性()
        {
            o.t(new o.ObjMangFunction((Z) =>
            {
                new PropertyForm().ShowDialog();
            }));
        }


        /// <summary>
        /// Go recreates these four lists on every run. selectedIds is set only by the command, so a
        /// refresh reuses the original selection.
        /// </summary>
        List<ObjDat> polygonObjs;
        List<ObjDat> unmatchedTexts;
        List<ObjDat> matchedTexts;
        List<ObjectId> selectedIds;
        List<ObjDat> textObjs;
        double searchDistance = 0.1;
        [功能(图标 = @"资源\功能.png", 功能名称 = "文本按距离拓扑到扩展属性", 排序 = 2.5, 默认命令 = "jlsx")]
        public void 文本按距离拓扑到扩展属性()
        {
            // Kept in a field rather than a local so that Refresh can call Go again without asking
            // the user to reselect.
            selectedIds = o.e.sel.SelectObjs("选择图元：");
            if (selectedIds.Count != 0)
            {
                o.t(z => Go());
            }
        }

        /// <summary>
        /// The window returned by ViewCon.Show; both button handlers close it through its Winx.
        /// </summary>
        ViewCon view1;
        /// <summary>
        /// Links every selected text to the non-text entity with the smallest signed distance from
        /// the text's bounding-box centre. The distance is negated when the entity is closed and
        /// contains that centre, so a containing shape beats any shape that is merely near. Among
        /// several containing shapes, the one whose border is farthest wins. Example: a centre 2
        /// inside one polygon scores -2 and 0.5 outside another scores 0.5, so the text links to
        /// the first.
        /// </summary>
        void Go()
        {
            textObjs = new List<ObjDat>();
            polygonObjs = new List<ObjDat>();
            matchedTexts = new List<ObjDat>();
            unmatchedTexts = new List<ObjDat>();
            foreach (var item in selectedIds)
            {
                // Opened ForWrite; ApplyAttributes later saves values through these same ObjDat
                // objects.
                var dat = new ObjDat(o.GetEn_(item, OpenMode.ForWrite), true, true);
                // Everything that is not a text, closed or not, goes to polygonObjs.
                if (dat.type.typeCAD == CadObjType.文本)
                {
                    textObjs.Add(dat);
                }
                else
                {
                    polygonObjs.Add(dat);
                }
            }

            BoundaryPoint nearest = null;
            foreach (var item in textObjs)
            {
                ObjDat objDat = null;
                // Starting at MaxValue lets the first finite distance become the current best.
                double dis = double.MaxValue;
                BoundaryPoint v = null;

                foreach (var item1 in polygonObjs)
                {
                    double dis1 = LineMath.GetPointPolMinDis(item1.ver.ps, item.ver.box.CenV3d, ref nearest);
                    if (item1.ver.isClosed && item1.ver.点是否在多边形内(item.ver.box.CenV3d))
                    {
                        dis1 *= -1;
                    }
                    // Strict less-than keeps the earlier entity when two distances tie.
                    if (dis1 < dis)
                    {
                        v = nearest;
                        objDat = item1;
                        dis = dis1;
                    }
                }

                // objDat stays null when polygonObjs is empty or no distance fell below MaxValue.
                if (objDat != null)
                {
                    // The signed distance and nearest point stay on the text. They are used for
                    // sorting and for drawing the line in group f.
                    item.tagDouble = dis;
                    item.tag = v;
                    // The link is stored in both directions. The text's body holds its entity, and
                    // the entity's par collects every text that chose it, so one entity can gather
                    // several texts.
                    item.body.Add("小区-宗地关系", objDat);
                    objDat.par.Add("小区-宗地关系", item);

                    // When several texts choose the same entity, each overwrites these two fields.
                    // ApplyAttributes sets them again from the entity's list.
                    objDat.tagText = item.zd.Text;
                    objDat.tagObjDat = item;
                    matchedTexts.Add(item);
                }
                else
                {
                    unmatchedTexts.Add(item);
                }
            }

            // Group a lists the texts that found no entity.
            NodeItem a = new NodeItem(string.Format("找不到的文本数量：{0}，图元里的数量：{1}",
              unmatchedTexts.Count, textObjs.Count), true, false, false);
            foreach (var item in unmatchedTexts)
            {
                new NodeItem(item, a, true);
            }
            // Group b lists the entities that no text chose.
            List<ObjDat> is1 = polygonObjs.Where(p => p.par.GetObjRef("小区-宗地关系").Cout == 0).ToList();
            NodeItem b = new NodeItem(string.Format("没有找到对应属性值的图元数量：{0}，图元总数量：{1}", is1.Count, polygonObjs.Count), true, false, false);
            foreach (var item in is1)
            {
                new NodeItem(item, b, item.en.ObjectId.OldId.ToString(), true);
            }

            // Group c lists the entities chosen by more than one text, ordered by that count
            // through SortSky.
            List<ObjDat> objs2 = polygonObjs.Where(p => p.par.GetObjRef("小区-宗地关系").Cout > 1).ToList();
            LinqExp.SortSky(objs2, (x, y) => x.par.GetObjRef("小区-宗地关系").Cout > y.par.GetObjRef("小区-宗地关系").Cout);
            NodeItem c = new NodeItem(string.Format("扩展属性已赋值图元数量：{0} 或扩展属性名称与指定字段不一致的图元数量：{1}",
                objs2.Count, polygonObjs.Count), true, false, false);
            foreach (var item in objs2)
            {
                List<ObjDat> xqs = item.par.GetObjRef("小区-宗地关系").objs;
                List<string> zds = new List<string>();

                foreach (var ss in xqs)
                {
                    zds.Add(ss.zd.Text);
                }

                // flyObjs holds the linked texts plus the entity itself.
                NodeItem a2 = new NodeItem(item, c, string.Format("小区宗地列表：[{0}] 数量:{1}", ListHelper.ListToText(zds, ",", ""), zds.Count), true);
                List<ObjDat> objDats = xqs.ToList();
                objDats.Add(item);
                a2.flyObjs = objDats;
                foreach (var ss in xqs)
                {
                    new NodeItem(ss, a2, ss.zd.Text, true);
                }
            }

            // Group f gets one entry per linked entity: a line from its first-sorted text's centre
            // to the nearest point stored on that text.
            NodeItem f = new NodeItem(string.Format("扩展属性已赋值图元数量：{0} 或扩展属性名称与指定字段不一致的图元数量：{1}",
                polygonObjs.Count(p => p.par.GetObjRef("小区-宗地关系").Cout > 0), polygonObjs.Count), false, true, false);

            LinqExp.SortSky(matchedTexts, (x, y) => x.tagDouble > y.tagDouble);
            foreach (var item in polygonObjs)
            {
                List<ObjDat> texts = item.par.GetObjRef("小区-宗地关系").objs;
                // Sorted by tagDouble before element 0 is taken; ApplyAttributes also takes
                // element 0 of this list.
                LinqExp.SortSky(texts, (x, y) => x.tagDouble > y.tagDouble);
                // Entities with no linked text are skipped before indexing.
                if (texts.Count < 1)
                {
                    continue;
                }
                ObjDat objDat = texts[0];

                new NodeItem(new List<BoundaryPoint>
                {
                        objDat.ver.box.CenV3d, objDat.tag as BoundaryPoint
                }, f, string.Format("查询宗地:{0},最近距离:{1}", objDat.zd.Text, objDat.tagDouble.ToString("0.0")), false, true)
                {
                    // oneObj on the text's body is the entity the text was linked to.
                    flyObjs = new List<ObjDat> { objDat, objDat.body.GetObjRef("小区-宗地关系").oneObj }
                };
            }

            // The shared list is emptied and refilled in the order a, b, c, f.
            ViewCon.errorList.Clear();
            ViewCon.errorList.AddRange(new List<NodeItem> { a, b, c, f });
            ViewCon.isShowMsg = false;

            Button applyButton = new Button();
            applyButton.Text = "屏蔽提示";
            applyButton.Click += OnApplyClick;
            Button refreshButton = new Button();
            refreshButton.Text = "刷新";
            refreshButton.Click += OnRefreshClick;
            ViewCon.isShowMsg = false;
            // The two buttons call OnApplyClick and OnRefreshClick.
            view1 = ViewCon.Show("小区-宗地关系未发现错误", new Control[] { applyButton, refreshButton });
        }

        void OnRefreshClick(object sender, EventArgs args)
        {
            // The old window is closed first, so the window from Go's new ViewCon.Show takes its
            // place.
            ViewCon.Clsoe(view1.Winx);
            o.RunCmdT_One(new CmdFun(Refresh));
        }

        void OnApplyClick(object sender, EventArgs args)
        {
            o.RunCmdT_One(new CmdFun(ApplyAttributes));
        }

        /// <summary>
        /// Takes the object parameter that CmdFun needs and reruns Go on the stored selectedIds.
        /// </summary>
        void Refresh(object state)
        {
            Go();
        }

        /// <summary>
        /// For each linked entity, writes the text of its first linked text into the attribute the
        /// user picks, plus the optional coordinate fields.
        /// </summary>
        void ApplyAttributes(object state)
        {
            // Every attribute name found on any selected entity, deduplicated, is offered as a
            // choice.
            List<string> get = new List<string>();
            foreach (var item in polygonObjs)
            {
                foreach (var item1 in item.zd.xdat)
                {
                    get.Add(item1.ToZDNameString());
                }
            }
            get = LinqExp.Distinct(get, p => p).ToList();

            LayerNameForm layerNameForm = new LayerNameForm(get);
            layerNameForm.ShowDialog();

            // Cancelling leaves every entity unchanged.
            if (!layerNameForm.Confirmed)
            {
                return;
            }

            string zdma = layerNameForm.FieldName;
            foreach (var item in polygonObjs)
            {
                List<ObjDat> xqs = item.par.GetObjRef("小区-宗地关系").objs;
                if (xqs.Count < 1)
                {
                    continue;
                }
                item.tagText = xqs[0].zd.Text;
                item.tagObjDat = xqs[0];

                bool b1 = true;
                ObjZD objZD = item.zd;
                // When PolDat is present, values are read and written on PolDat.gop.zd instead of
                // the entity's own zd.
                if (item.PolDat != null)
                {
                    objZD = item.PolDat.gop.zd;
                }
                // An existing attribute whose name string equals zdma is overwritten in place; b1
                // then turns false so no new field is added.
                foreach (var item1 in objZD.xdat)
                {
                    if (zdma == item1.ToZDNameString())
                    {
                        item1.value = item.tagText;
                        b1 = false;
                        break;
                    }
                }

                if (item.tagObjDat != null)
                {
                    // Written only for DBText. Keys are built from zdma, so a field named A gives
                    // 文本-A-X and 文本-A-Y.
                    if (layerNameForm.WriteTextPosition && item.tagObjDat.en is DBText)
                    {
                        DBText dATText = item.tagObjDat.en as DBText;

                        string zdag = "文本-" + zdma + "-X";
                        string zdag2 = "文本-" + zdma + "-Y";

                        objZD.SetZDvalue(zdag, dATText.Position.X.ToString(), true, false, CADCode.小区宗地);
                        objZD.SetZDvalue(zdag2, dATText.Position.Y.ToString(), true, false, CADCode.小区宗地);
                    }

                    if (layerNameForm.WriteTextCentre)
                    {
                        // Uses the bounding-box centre of the linked text, whatever its entity
                        // type.
                        string zdag = "指北角-" + zdma + "-X";
                        string zdag2 = "指北角-" + zdma + "-Y";

                        objZD.SetZDvalue(zdag, item.tagObjDat.ver.box.CenX.ToString(), true, false, CADCode.小区宗地);
                        objZD.SetZDvalue(zdag2, item.tagObjDat.ver.box.CenY.ToString(), true, false, CADCode.小区宗地);
                    }

                    if (layerNameForm.WriteLeaderPoint)
                    {
                        // The nearest border point is recomputed here rather than read from the
                        // tag stored by Go.
                        BoundaryPoint v3D = new BoundaryPoint();
                        LineMath.GetPointPolMinDis(item.ver.ps, item.tagObjDat.ver.box.CenV3d, ref v3D);

                        string zdag = "多类引线-" + zdma + "-X";
                        string zdag2 = "多类引线-" + zdma + "-Y";

                        objZD.SetZDvalue(zdag, v3D.x.ToString(), true, false, CADCode.小区宗地);
                        objZD.SetZDvalue(zdag2, v3D.y.ToString(), true, false, CADCode.小区宗地);
                    }
                }

                // Adds the field when no existing attribute matched zdma.
                if (b1)
                {
                    objZD.SetZDvalue(zdma, item.tagText, true, false, CADCode.小区宗地);
                }
                // Saved for each linked entity, even when only coordinate fields changed.
                objZD.SaveObjZD_();
            }

            MessageBox.Show("属性赋值完成。");
            ViewCon.Clsoe(view1.Winx);
        }


        /// <summary>
        /// 导入Excel到CASS宗地属性
        /// </summary>
        [功能(图标 = @"资源\功能.png", 
            功能名称 = "导入Excel到CASS宗地属性或CAD扩展属性", 排序 = 3, 相关网址 = "https://videos.example/tutorial/?p=8", 默认命令 = "xlsdr")]
        public void 导入Excel到CASS宗地属性()
        {
            // Opens the import form directly, with no selection step.
            new ExcelImportForm().ShowDialog();
        }

        [功能(图标 = @"资源\功能.png", 功能名称 = "批量录入CASS宗地属性", 排序 = 4, 相关网址 = "https://videos.example/tutorial/?p=25", 默认命令 = "zdsx")]
        public void 批量录入CASS宗地属性()
        {
            new BatchEntryForm().ShowDialog();
        }


        [功能(图标 = @"资源\功能.png", 功能名称 = "大区到小区批量赋属性", 排序 = 5, 分隔符 = true, 相关网址 = "https://videos.example/tutorial/?p=11", 默认命令 = "dqfxq")]
        public void 大区赋小区属性()
        {
            o.t(new o.ObjMangFunction((z) =>
            {
                // The mapping form opens inside the callback passed to o.t.
                new MappingForm().ShowDialog();
            }));
        }


        [功能(图标 = @"资源\功能.png", 功能名称 = "按属性批量分图层", 排序 = 6, 分隔符 = true, 相关网址 = "https://videos.example/tutorial/?p=27", 默认命令 = "pltc")]
        public void 按属性批量分图层()
        {
            o.t(new o.ObjMangFunction((Z) =>
            {
                // A null result means the picker was cancelled. Otherwise the choice is saved
                // before GroupLayerForm opens, so the next run starts from it.
                List<string> layers = LayerPicker.LayerPickerForm.PickLayers("选择分组图层", EngineContext.d.tool_lay分组图层);
                if (layers == null)
                {
                    return;
                }
                EngineContext.d.tool_lay分组图层 = layers;
                EngineContext.d.Save();
                new GroupLayerForm(layers).ShowDialog();
            }));

        }

        [功能(图标 = @"资源\功能.png", 功能名称 = "按属性批量编辑图元", 排序 = 7, 相关网址 = "https://videos.example/tutorial/?p=26", 默认命令 = "plbj")]
        public void 按属性批量编辑图元()
        {
            var ids = o.e.sel.SelectObjs("选择要赋值的图元");
            // Returns on an empty selection; the body never loops.
            while (ids.Count == 0)
            {
                return;

            }
            o.t(z =>
            {
            List<ObjDat> objDats = new List<ObjDat>();
            foreach (var item in ids)
            {
                // Each entity is opened ForWrite and wrapped in ObjDat before BatchAttributeForm
                // receives the list.
                var en_ = o.GetEn_(item, OpenMode.ForWrite);

                objDats.Add(new ObjDat(en_, true,true));
            }
            new BatchAttributeForm(objDats).ShowDialog();
            });

        }
    }
}
