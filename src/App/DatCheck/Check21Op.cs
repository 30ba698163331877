/*
 * Checks parcel boundary polylines and parcel numbers in the open CAD drawing and builds a tree of
 * NodeItem findings. Run and RunNodeItem_ collect closed polylines from the parcel layer and text
 * from the number layer. They then either link each text to the polygons that contain it or read a
 * number straight from each polygon, and put those numbers into the shared sortIndex for the gap,
 * character and duplicate checks. Run shows its findings through ViewCon, while RunNodeItem_
 * returns them. Run2 and Run2Dat then match each polygon's linked text against a DataTable column,
 * so they rely on the "bh" links made by an earlier run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using SkyGIS.Engine.CadDatOp;


using LanriNex;
using LanriNex.Engine.DatError;
using SkyGIS.Engine;
using System.Data;
using SkyGe;
using CoreSYS;
using SuperExcel.NOPI;


namespace App.DatCheck
{
    public class Check21Op
    {
        /// <summary>
        /// Closed parcel polylines from the latest run. The list is replaced by the ToPols_ result
        /// after collection and kept afterwards, so Run2Dat can read the "bh" links stored on its
        /// items.
        /// </summary>
        public List<ObjDat> LayerObjects = new List<ObjDat>();

        /// <summary>
        /// 宗地编号
        /// </summary>
        public List<ObjDat> TextObjects = new List<ObjDat>();

        public double 总面积 = 0;
        public string 发包方编码集;

        public string excelPath;

        /// <summary>
        /// Incremented by both collectors for each unclosed polyline on the parcel layer. No method
        /// here resets it, so it adds up across runs.
        /// </summary>
        int openPolylineCount = 0;

        int otherTypeCount = 0;

        /// <summary>
        /// Holds one SortEntry per parcel number of the latest run. The gap, character and
        /// duplicate checks all read these same entries, so every run clears it first.
        /// </summary>
        SortIndex sortIndex = new SortIndex();

        /// <summary>
        /// Number of gap findings in the latest run. Run subtracts it from the error count it
        /// returns, because gap nodes are marked as non-errors.
        /// </summary>
        int gapCount = 0;

        /// <summary>
        /// Runs the full check with the layers set in EngineContext and fills ViewCon.errorList. It
        /// returns ViewCon's error count minus the gap findings, and opens the result view only
        /// when isShow is true.
        /// </summary>
        public int Run(bool isShow = true)
        {
            gapCount = 0;

            SkyGIS.o.e.sel.OutMsg("连续性检查中");
            LayerObjects.Clear();
            TextObjects.Clear();
            sortIndex.Entries.Clear();

            SkyGIS.o.d.layer.SetLayerVis(false, new string[] { "0", LanriNex.EngineContext.d.z地块所在图层 , LanriNex.EngineContext.d.z编号所在图层 });

            // CollectObject fills LayerObjects and TextObjects during this pass, so both lists
            // must be cleared first or a repeat run would count every object twice.
            SkyGIS.o.tFor_(Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite, CollectObject);

            LayerObjects = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(LayerObjects, false);

            // Category roots. Each finding below is attached as a child of one of these roots, and
            // the roots are handed to ViewCon at the end.
            NodeItem errorOnlyDK = new NodeItem("【地块多段线】", true, false, false);
            NodeItem errorOnlyZDBH = new NodeItem("【宗地编号】", true, false, false);
            NodeItem errorOnlyTag = new NodeItem("【地块宗地标记码】", true, false, false);
            NodeItem errorONLYTags = new NodeItem("【地块多个宗地标记码】", true, false, false);
            NodeItem errorONLYNoDK = new NodeItem("【宗地内没有地块】", true, false, false);
            NodeItem errorBadChar = new NodeItem("【宗地编号字符】", true, false, false);

            // When z使用宗地编号 is off, numbers come from text objects that are matched to polygons by
            // position. Otherwise each polygon supplies its own number from its attribute data.
            if (LanriNex.EngineContext.d.z使用宗地编号 == false)
            {
                SkyGIS.o.DoEvents(1);
                int counter = 0;
                foreach (var v in LayerObjects)
                {
                    counter++; if (counter % 100 == 0) SkyGIS.o.e.sel.OutMsg($"分析多段线到宗地归属中:{counter}/{LayerObjects.Count}");
                    foreach (ObjDat tag in TextObjects)
                    {
                        // Uses the centre of the text's bounding box as its position, so a text
                        // whose centre lies outside the boundary is not linked even if part of it
                        // overlaps. Every polygon is tested against every text.
                        if (v.ver.点是否在多边形内(tag.ver.box.CenV3d))
                        {
                            // Links both ways: the polygon keeps its texts under "bh" and the text
                            // keeps its polygons under "dk". The checks below and Run2Dat read
                            // these keys.
                            v.body.Add("bh", tag);
                            tag.par.Add("dk", v);
                        }
                    }

                }

                SkyGIS.o.e.sel.OutMsg("检查没有地块的宗地.");

                counter = 0;
                foreach (var v in TextObjects)
                {
                    // A text that no closed polygon contains is reported as a number without a
                    // parcel.
                    if (v.par.GetObjRef("dk").Cout == 0)
                    {
                        new NodeItem(v, errorONLYNoDK, true);
                    }
                }

                SkyGIS.o.e.sel.OutMsg("检查多段线归属.");

                foreach (var v in LayerObjects)
                {
                    var tagRefs = v.body.GetObjRef("bh");

                    // A polygon with no linked text is reported on its own. One with several texts
                    // gets a parent node that states the count, with one child per text; three
                    // texts give one parent and three children.
                    if (tagRefs.Cout == 0)
                    {
                        new NodeItem(v, errorOnlyDK, true);
                    }
                    else if (tagRefs.Cout > 1)
                    {
                        if (tagRefs.Cout > 1)
                        {
                            var lnkDK = new NodeItem(v, errorONLYTags, $"该地块有{tagRefs.Cout}个宗地编号。", true);
                            foreach (var tagObj in tagRefs.objs)
                            {
                                new NodeItem(tagObj, lnkDK, true);
                            }
                        }
                    }
                }

                // In this branch the sort text is the text object's content, so each finding from
                // the later checks points at the text object.
                foreach (var v in TextObjects)
                {
                    SortEntry entry = new SortEntry(v, v.zd.Text);
                    sortIndex.Entries.Add(entry);
                }
            }
            else
            {
                // Reads the number from item 2 of the polygon's attribute data. CollectObject
                // calls ReadZD_ on polylines only when z使用宗地编号 is on, which is the only time this
                // branch runs.
                foreach (var v in LayerObjects)
                {
                    var entry = new SortEntry(v, v.zd.xdat[2].value);
                    sortIndex.Entries.Add(entry);
                }
            }

            SkyGIS.o.e.sel.OutMsg("连续性检查中");

            //排序
            sortIndex.Entries.SortSky((a, b) => { return a.intSort > b.intSort; });

            // Compares each pair of neighbouring entries. For example, intSort 5 followed by 8
            // gives a difference of 3, so one gap node reports 8-5-1 = 2 missing numbers.
            for (int index = 1; index < sortIndex.Entries.Count; index++)
            {
                SortEntry prev = sortIndex.Entries[index - 1];
                SortEntry next = sortIndex.Entries[index];

                // Entries whose intSort is -1 are skipped on either side, so they never produce a
                // gap.
                if (prev.intSort != -1 && next.intSort != -1 && (next.intSort - prev.intSort) > 1)
                {
                    gapCount++;
                    var gapNode = new NodeItem(new List<ObjDat> { prev.obj, next.obj },
                        errorOnlyTag,
                                                             $"【{prev.SortText}】【{next.SortText}】序号{(next.intSort - prev.intSort - 1)}间隔", true);

                    // Gaps are listed as notices rather than errors. gapCount tracks them so the
                    // returned count can exclude them.
                    gapNode.isError = false;

                    new NodeItem(prev.obj, gapNode, true);
                    new NodeItem(next.obj, gapNode, true);
                }

            }

            SkyGIS.o.e.sel.OutMsg("字符检查中");

            foreach (SortEntry entry in sortIndex.Entries)
            {
                string text = entry.SortText;

                // Letters, digits and Chinese characters pass. Any other character adds its own
                // node, so a number with two illegal characters is reported twice.
                for (int charIndex = 0; charIndex < text.Length; charIndex++)
                {
                    char ch = text[charIndex];

                    if (CoreSYS.YZ.isABC(ch) || CoreSYS.YZ.isNum(ch) || CoreSYS.YZ.isHZ(ch))
                    {
                        continue;
                    }

                    new NodeItem($"宗地编号【{text}】含有非法字符", entry.obj, errorBadChar, null, false);
                }
            }

            SkyGIS.o.e.sel.OutMsg("重复检查中");

            // Groups entries whose sort text is exactly equal, so "12" and "012" fall into
            // separate groups.
            var groups = sortIndex.Entries.FenZu((a, b) =>
            {
                return a.SortText == b.SortText;
            });

            foreach (var group in groups)
            {
                // Only groups with more than one entry are reported. The parent node lists every
                // object and the count, and each object also gets its own child node.
                if (group.Count > 1)
                {
                    List<ObjDat> lst = new List<ObjDat>();

                    foreach (var k in group)
                    {
                        lst.Add(k.obj);
                    }

                    NodeItem dupNode;

                    dupNode = new NodeItem(lst, errorOnlyZDBH,
                        $"宗地编号 【{group[0].SortText}】 重复,重复次数:{group.Count}", true);

                    foreach (var obj in lst)
                    {
                        new NodeItem(obj, dupNode, true);
                    }
                }
            }

            SkyGIS.o.e.sel.OutMsg("检查结束");

            var totalArea = 0D;

            // Sums the polygon areas, which are converted with m2toMu for the status text only.
            foreach (var v in LayerObjects)
            {
                totalArea += v.ver.Arem;
            }

            // Replaces any earlier results with the six roots of this run, in a fixed order.
            ViewCon.errorList.Clear();

            ViewCon.errorList.Add(errorOnlyDK);
            ViewCon.errorList.Add(errorOnlyTag);
            ViewCon.errorList.Add(errorOnlyZDBH);
            ViewCon.errorList.Add(errorONLYNoDK);
            ViewCon.errorList.Add(errorONLYTags);
            ViewCon.errorList.Add(errorBadChar);

            ViewCon.MsgText = $"地块多段线{LayerObjects.Count}.宗地标记码{TextObjects.Count}.面积{LanriNex.ZH.m2toMu(totalArea)}";

            if (isShow == false)
            {
                // Without the view, the caller still gets the same count: errors minus gap
                // notices.
                return ViewCon.GetErrorCout() - gapCount;
            }

            string resultText = $@"【{LanriNex.EngineContext.d.z地块所在图层}】图层多段线为地块边界线(数量{LayerObjects.Count})
【{LanriNex.EngineContext.d.z编号所在图层}】图层的【文本】为宗地编号(数量{TextObjects.Count})";

            ViewCon.Show("检查结果", resultText);

            return ViewCon.GetErrorCout() - gapCount;

        }

        /// <summary>
        /// Runs the same checks as Run but takes its layers from the parameters and returns the
        /// category roots instead of showing them. The character check and the area sum are not
        /// performed here.
        /// </summary>
        public List<NodeItem> RunNodeItem_(string dkLayer,string textLayer,string LabText = "")
        {
            List<NodeItem> ls = new List<NodeItem>();

            gapCount = 0;

            SkyGIS.o.e.sel.OutMsg("连续性检查中");
            LayerObjects.Clear();
            TextObjects.Clear();
            sortIndex.Entries.Clear();

            SkyGIS.o.d.layer.SetLayerVis(false, new string[] { "0", dkLayer, textLayer });


            // Inline collector. Unlike CollectObject, it accepts only Polyline and not Polyline2d,
            // and it reads attribute data on every polyline whatever the setting.
            SkyGIS.o.tFor_(Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite, (i) =>
            {
                if (i.en.Layer == dkLayer)
                {
                    if (i.type.typeCAD == CadObjType.Polyline)
                    {
                        i.ReadVer_(false);
                        i.ReadZD_(false);

                        if (i.ver.isClosed)
                        {
                            LayerObjects.Add(i);
                        }
                        else
                        {
                            openPolylineCount++;
                        }
                    }
                    else
                    {
                        otherTypeCount++;
                    }
                }

                if (i.en.Layer == textLayer && i.type.typeCAD == CadObjType.TEXT)
                {
                    i.ReadVer_(false);
                    i.ReadZD_(false);
                    TextObjects.Add(i);
                }
            });

            LayerObjects = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(LayerObjects, false);

            NodeItem errorOnlyDK = new NodeItem("【地块多段线】", true, false, false);
            NodeItem errorOnlyZDBH = new NodeItem("【宗地编号】", true, false, false);
            NodeItem errorOnlyTag = new NodeItem("【地块宗地标记码】", true, false, false);
            NodeItem errorONLYTags = new NodeItem("【地块多个宗地标记码】", true, false, false);
            NodeItem errorONLYNoDK = new NodeItem("【宗地内没有地块】", true, false, false);

            // The spatial matching runs only when z使用宗地编号 is off and no LabText is given. A
            // non-empty LabText takes precedence over the setting.
            if (LanriNex.EngineContext.d.z使用宗地编号 == false && LabText == "")
            {
                SkyGIS.o.DoEvents(1);
                int counter = 0;
                foreach (var v in LayerObjects)
                {
                    counter++; if (counter % 100 == 0) SkyGIS.o.e.sel.OutMsg($"分析多段线到宗地归属中:{counter}/{LayerObjects.Count}");
                    foreach (ObjDat tag in TextObjects)
                    {
                        // Passes the text object itself to the containment test, not its box
                        // centre as Run does.
                        if (v.ver.点是否在多边形内(tag))
                        {
                            v.body.Add("bh", tag);
                            tag.par.Add("dk", v);
                        }
                    }

                }

                SkyGIS.o.e.sel.OutMsg("检查没有地块的宗地.");

                counter = 0;
                foreach (var v in TextObjects)
                {
                    if (v.par.GetObjRef("dk").Cout == 0)
                    {
                        new NodeItem(v, errorONLYNoDK, true);
                    }
                }

                SkyGIS.o.e.sel.OutMsg("检查多段线归属.");

                foreach (var v in LayerObjects)
                {
                    var tagRefs = v.body.GetObjRef("bh");

                    if (tagRefs.Cout == 0)
                    {
                        new NodeItem(v, errorOnlyDK, true);
                    }
                    else if (tagRefs.Cout > 1)
                    {
                        if (tagRefs.Cout > 1)
                        {
                            var lnkDK = new NodeItem(v, errorONLYTags, $"该地块有{tagRefs.Cout}个宗地编号。", true);
                            foreach (var tagObj in tagRefs.objs)
                            {
                                new NodeItem(tagObj, lnkDK, true);
                            }
                        }
                    }
                }

                foreach (var v in TextObjects)
                {
                    SortEntry entry = new SortEntry(v, v.zd.Text);
                    sortIndex.Entries.Add(entry);
                }
            }
            else if (LabText != "")
            {
                // Script branch: each polygon's number is computed by running LabText against the
                // polygon's loaded data.
                foreach (var v in LayerObjects)
                {
                    v.ReadZD_(false);
                    v.ReadDatLab(false);

                    var result  = v.Lab.RunScript(LabText, "", true);

                    // The script result is also stored on the polygon, so the text used for
                    // sorting can still be read after the run.
                    v.tagText = result;

                    var entry = new SortEntry(v, result);
                    sortIndex.Entries.Add(entry);
                }
            }
            else
            {
                foreach (var v in LayerObjects)
                {
                    var entry = new SortEntry(v, v.zd.xdat[2].value);
                    sortIndex.Entries.Add(entry);
                }
            }

            SkyGIS.o.e.sel.OutMsg("连续性检查中");

            //排序
            sortIndex.Entries.SortSky((a, b) => { return a.intSort > b.intSort; });

            // Same gap logic as Run. gapCount is updated, but this method returns the nodes and no
            // count.
            for (int index = 1; index < sortIndex.Entries.Count; index++)
            {
                SortEntry prev = sortIndex.Entries[index - 1];
                SortEntry next = sortIndex.Entries[index];

                if (prev.intSort != -1 && next.intSort != -1 && (next.intSort - prev.intSort) > 1)
                {
                    gapCount++;
                    var gapNode = new NodeItem(new List<ObjDat> { prev.obj, next.obj },
                                                             errorOnlyTag,
                                                             $"【{prev.SortText}】【{next.SortText}】序号{(next.intSort - prev.intSort - 1)}间隔", true);
                    gapNode.isError = false;
                    new NodeItem(prev.obj, gapNode, true);
                    new NodeItem(next.obj, gapNode, true);
                }
            }

            SkyGIS.o.e.sel.OutMsg("重复检查中");

            var groups = sortIndex.Entries.FenZu((a, b) =>
            {
                return a.SortText == b.SortText;
            });

            foreach (var group in groups)
            {
                if (group.Count > 1)
                {
                    List<ObjDat> lst = new List<ObjDat>();

                    foreach (var k in group)
                    {
                        lst.Add(k.obj);
                    }

                    NodeItem dupNode;

                    dupNode = new NodeItem(lst, errorOnlyZDBH,
                        $"宗地编号 【{group[0].SortText}】 重复,重复次数:{group.Count}", true);

                    foreach (var obj in lst)
                    {
                        new NodeItem(obj, dupNode, true);
                    }
                }
            }

            // Returns five roots in a fixed order. The caller is left to display them or merge
            // them elsewhere.
            ls.Add(errorOnlyDK);
            ls.Add(errorOnlyTag);
            ls.Add(errorOnlyZDBH);
            ls.Add(errorONLYNoDK);
            ls.Add(errorONLYTags);

            return ls;
        }

        /// <summary>
        /// Counts the rows whose zdname column, converted with ToString, equals value exactly. An
        /// empty value therefore matches DBNull cells, and a column name that is not in the table
        /// makes the row indexer throw.
        /// </summary>
        public static int GetTabValueCout(System.Data.DataTable t, string zdname, string value)
        {
            int count=0;

            int i = 0;
            while (i < t.Rows.Count)
            {
                if (t.Rows[i][zdname].ToString() == value)
                {
                    count++;
                }

                i++;
            }

            return count;

        }

        /// <summary>
        /// Uses the link column named in the Excel configuration as the column for matching.
        /// </summary>
        public void Run2(System.Data.DataTable tab, SuperExcel.NOPI.ExcleConfig ec )
        {

            Run2(tab , ec.挂接字段);

        }

        /// <summary>
        /// Runs the link check and replaces ViewCon's list with the four link roots before showing
        /// them.
        /// </summary>
        public void Run2(System.Data.DataTable tab , string  refZD)
        {
            List<NodeItem> ls = Run2Dat(tab, refZD);

            ViewCon.errorList.Clear();
            ViewCon.errorList.AddRange(ls);
            ViewCon.MsgText = $"地块多段线{LayerObjects.Count}.宗地标记码{TextObjects.Count}";

            ViewCon.Show("挂接检查结果");
        }

        /// <summary>
        /// Matches each polygon from the latest run against the table through the text linked under
        /// "bh". Those links are created only by the spatial branch, so after a run that read
        /// numbers from attribute data or scripts, every polygon shows up as unlinked.
        /// </summary>
        public List<NodeItem> Run2Dat(System.Data.DataTable tab, string refZD)
        {
            List<NodeItem> ls = new List<NodeItem>();
            NodeItem xtg = new NodeItem("【挂接表格】", true, false, false);

            NodeItem xtgb = new NodeItem("【挂接重复】", true, false, false);
            NodeItem xtgc = new NodeItem("【挂接缺失】", true, false, false);
            NodeItem xtgd = new NodeItem("【挂接唯一】", true, false, false);

            // The unique-match root is marked as OK rather than as an error, so successful links
            // are shown apart from problems.
            xtgd.isError = false;
            xtgd.isOK = true;

            int counter = 0;

            foreach (var v in LayerObjects )
            {
                counter++;
                if (counter % 100 == 0) SkyGIS.o.e.sel.OutMsg($"检查挂接信息中:{counter}/{LayerObjects.Count}");

                var s = v.body.GetObjRef("bh");

                // A polygon without any linked text cannot be matched and goes under the table
                // category.
                if (s.Cout == 0)
                {
                    new NodeItem(v, xtg, true);
                }
                else
                {

                    // Only the first linked text is used, even when a polygon holds several.
                    var tagText = s.objs[0].zd.Text;

                    // The text is normalised before lookup, so the table values must match the
                    // normalised form and not the raw drawing text.
                    tagText = CoreSYS.Z.规范化字段(tagText);

                    var c = GetTabValueCout(tab, refZD, tagText);

                    // 0 rows means missing, more than 1 means repeated with the count shown, and
                    // exactly 1 is a success. Each node holds both the polygon and its text.
                    if (c == 0)
                    {
                        var vs = v.body.GetObjRef("bh").objs[0];
                        new NodeItem(new List<ObjDat> { v,vs }, xtgc, true);
                    }
                    else if (c > 1)
                    {

                        var vs = v.body.GetObjRef("bh").objs[0];
                        new NodeItem(new List<ObjDat> { v, vs }, xtgb, $"在挂接表格中出现{c}个", true);
                    }
                    else
                    {
                        var vs = v.body.GetObjRef("bh").objs[0];

                        // The success message shows the raw text, not the normalised value used
                        // for matching.
                        var i = new NodeItem(new List<ObjDat> { v, vs }, xtgd, $"{vs.zd.Text}挂接成功", true);
                        i.isOK = true;
                    }

                }
            }

            ls.Add(xtg);
            ls.Add(xtgc);
            ls.Add(xtgb);
            ls.Add(xtgd);

            return ls;
        }

        /// <summary>
        /// Callback for the drawing pass in Run. It sorts each object into the polygon list, the
        /// text list or one of the two counters.
        /// </summary>
        private void CollectObject(ObjDat a)
        {
            if (a.en.Layer == LanriNex.EngineContext.d.z地块所在图层)
            {
                // Both polyline kinds count as parcel boundaries. Any other entity on this layer
                // only increments otherTypeCount.
                if (a.type.typeCAD == CadObjType.Polyline ||
                    a.type.typeCAD == CadObjType.Polyline2d)
                {
                    // Vertices are read for every polyline, since the closed check and the
                    // containment test both need them.
                    a.ReadVer_(false);

                    // Attribute data is needed only when numbers are read from the polygons
                    // themselves, matching the else branch in Run.
                    if (LanriNex.EngineContext.d.z使用宗地编号)
                    {
                        a.ReadZD_(false);
                    }

                    if (a.ver.isClosed)
                    {
                        LayerObjects.Add(a);
                    }
                    else
                    {
                        openPolylineCount++;
                    }
                }
                else
                {
                    otherTypeCount++;
                }
            }

            // Only TEXT entities on the number layer are collected. Their vertices give the
            // bounding box used for positioning, and their attribute data supplies the text
            // content.
            if (a.en.Layer == LanriNex.EngineContext.d.z编号所在图层 && a.type.typeCAD == CadObjType.TEXT)
            {
                a.ReadVer_(false);
                a.ReadZD_(false);
                TextObjects.Add(a);
            }
        }
    }
}
