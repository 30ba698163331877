/*
 * A docked panel that loads a table, matches its rows against a list of CAD objects by key text,
 * and shows the results in two trees. The upper tree groups objects by how many rows they matched.
 * The lower tree lists problem rows next to the table grid. Construction runs InitializeComponent,
 * StartFun, LoadTable, then CheckAll, which runs the row check before the attach check. When hx is
 * set, a group-based variant of both checks runs instead. The checks leave state for the click
 * handlers: each object's tag holds a 1-based grid row, and each grid header cell's Tag holds the
 * list of objects for that row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.AutoCAD.Windows;

using Sky.Script;
using RalvoDor;
using RalvoDor._2权属线检查._1挂接;
using SkyGIS.Engine.CadDatOp;
using LanriNex.Engine.DatError;
using RowData.Export;

namespace AttachmentCheck
{
    //把属性表给成CAD属性版
    internal class AttachmentCheckPanel : UserControl
    {
        /// <summary>
        /// Source that LoadTable reads dt from. The second constructor builds and opens one itself.
        /// </summary>
        ExcelPar ep;

        //数据源
        DataTable dt;

        //CAD对象列表
        List<ObjDat> objs;

        //挂接配置
        GJdat gj;

        //挂接方法
        FunNext funGJ;

        //挂接配置（后期使用的）
        ExcelAttachSource hx;

        //错误数量
        int errorCount;
        /// <summary>
        /// problemCount counts unmatched plus duplicate objects in the plain path, but only
        /// unmatched objects in the grouped path. So problemCount - unmatchedCount equals
        /// duplicateCount in both paths. None of the counters is reset; BtnNext builds a new panel,
        /// so each check run starts from zero.
        /// </summary>
        int problemCount;
        int unmatchedCount;
        int duplicateCount;

        TreeNode lastNode;

        Color errorColor;

        Color normalColor;

        /// <summary>
        /// Assigned by whoever creates the palette after the constructor returns, as BtnNext does.
        /// HidePalette needs it set.
        /// </summary>
        public Autodesk.AutoCAD.Windows.PaletteSet palette;
        /// <summary>
        /// Set once HidePalette has run, so a second close request does nothing.
        /// </summary>
        public bool isClosing;

        System.ComponentModel.IContainer components;
        private SuperExcel.NOPI.TableBrow tb1;
        private CoreUI.SkyTitlePanel panelAttach;
        private System.Windows.Forms.SplitContainer splitMain;
        private CoreUI.SkyTitlePanel panelRows;
        private System.Windows.Forms.ImageList imageList;
        private CoreUI.SkyTree treeRows;
        private System.Windows.Forms.SplitContainer splitRows;
        private CoreUI.SkyTree treeError;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnReport;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnAttach;

        //从表格创建
        public AttachmentCheckPanel(ExcelPar ep, GJdat dat, List<ObjDat> objs, FunNext funGJ)
        {
            // Clears each object's body_ list and tag from any earlier run. FindMatchingRow
            // appends to body_, and LocateSelectedRow reads tag as a row number, so stale values
            // would leak into this run.
            InitializeComponent();
            foreach (var item in objs)
            {
                item.body_.ObjItem.Clear();
                item.tag = null;
            }
            this.ep = ep;
            this.gj = dat;
            this.objs = objs;
            this.funGJ = funGJ;
            StartFun();
        }

        //创建挂接配置
        public AttachmentCheckPanel(ExcelAttachSource hx, List<ObjDat> objs, FunNext funGJ)
        {
            InitializeComponent();
            this.hx = hx;
            this.gj = hx.GetGJdat();
            this.objs = objs;
            this.funGJ = funGJ;

            // Opens the table from hx's Excel path with 字段所在列 set to 1, so LoadTable can read dt
            // the same way in both constructors.
            this.ep = new ExcelPar();
            ep.path = hx.Excel文件;
            ep.字段所在列 = 1;
            ep.Open();

            StartFun();
        }

        /// <summary>
        /// Order matters: LoadTable must fill dt and the grid before CheckAll reads them. The tree
        /// and grid handlers are hooked only after the trees are built.
        /// </summary>
        private void StartFun()
        {
            tb1.禁用检查 = false;
            LoadTable();
            CheckAll();

            treeError.控制复选框();
            treeError.AfterSelect += TreeError_AfterSelect;
            tb1.editFun = ShowReportButton;
            this.MouseEnter += Panel_MouseEnter;

            // Colours the attach button only when the attach check found no unmatched or duplicate
            // object.
            if (problemCount == 0)
            {
                btnAttach.BackColor = Color.DarkGreen;
                btnAttach.ForeColor = Color.White;
            }
        }

        private void TreeError_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LocateSelectedRow(false);
        }

        //读取表格
        private void LoadTable()
        {
            SkyGIS.o.e.sel.OutMsg(StringTable.StringTable.GetStringByToken(1796));
            // The grid is initialised from dt, so grid row y shows dt row y-1. Row 0 holds the
            // headers whose Tag the row checks fill.
            dt = ep.GetTable(gj.gjWork);
            tb1.init(dt);
        }

        //检查表格并挂接
        private void CheckAll()
        {
            SkyGIS.o.e.sel.OutMsg(StringTable.StringTable.GetStringByToken(1830));
            // In grouped mode CheckGroupRows stores each object's matching groups in tag3, which
            // AttachObjectsByGroup then reads. The call order must stay.
            CheckUniqueRows();
            AttachObjects();
        }

        /// <summary>
        /// Runs the labKey script on every row and compares the result with the object's normalized
        /// tagText. Every hit is appended to obj.body_ and counted. index ends as the 1-based
        /// number of the last hit, but target is the first hit. Example: hits at dt rows 0 and 3
        /// return 2, with index 4 and target row 0. No hit returns 0, with index -1 and target
        /// null.
        /// </summary>
        public static int FindMatchingRow(DataTable dt, string labKey, ObjDat obj, out int index, out RowObj target)
        {
            int count = 0;
            index = -1;
            target = null;

            //查找目标行
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                RowObj row = new RowObj(dt.Rows[i]);
                // Only the object's text passes through 规范化字段; the row's script result is compared
                // as returned.
                if (row.Lab.RunScript(labKey, "", true, StringTable.StringTable.GetStringByToken(1858)) != CoreSYS.ListHelper.规范化字段(obj.tagText))
                    continue;
                obj.body_.Add("挂接到的行信息", row);
                // The +1 turns the dt index into a grid row number, matching the header row offset
                // in the grid.
                index = i + 1;
                if (target == null)
                    target = row;
                count++;
            }

            return count;
        }

        //挂接情况检查
        private int AttachObjects()
        {
            if (hx != null)
                return AttachObjectsByGroup();

            SkyGIS.o.e.sel.OutMsg("正在检查属性...");

            //创建
            List<NodeItem> lni = new List<NodeItem>();
            // The first two buckets are the failure groups; the third is marked OK and is excluded
            // from errorCount below.
            NodeItem co = new NodeItem("无属性值", true, false, false);
            NodeItem my = new NodeItem("属性值过多", true, false, false);
            NodeItem ok = new NodeItem("有属性值", true, false, false);
            ok.isError = false;
            ok.isOK = true;
            lni.Add(co);
            lni.Add(my);
            lni.Add(ok);

            //挂接
            int i = 0;
            foreach (var item in objs)
            {
                i++;
                if (i % 100 == 0)
                    SkyGIS.o.e.sel.OutMsg(string.Format("已检查{0}/{1}", i, objs.Count));

                //挂接操作
                int index;
                RowObj target;
                int isOK = FindMatchingRow(dt, gj.gjExcelZD, item, out index, out target);
                // Example: with 10 objects, 2 matching no row and 1 matching three rows,
                // unmatchedCount is 2, duplicateCount 1 and problemCount 3.
                if (isOK == 0)
                {
                    new NodeItem(item, co, item.tagText, true);
                    unmatchedCount++;
                    problemCount++;
                }
                else if (isOK == 1)
                {
                    NodeItem ni = new NodeItem(item, ok, string.Format(StringTable.StringTable.GetStringByToken(2092), item.tagText), true);
                    item.tag = index;
                    ni.isOK = true;
                    item.body_.Add("挂接到的行信息", target);
                }
                else
                {
                    new NodeItem(item, my, string.Format("挂接到{0}块{1}行", isOK, item.tagText), true);
                    problemCount++;
                    duplicateCount++;
                }
            }

            // Gives every matched object's node image 7 from imageList.
            foreach (var item in ok.body)
            {
                item.ICO = 7;
            }

            treeError.Nodes.Clear();
            foreach (var no in lni)
            {
                int childCount;
                var tn = no.GetNode(out childCount);
                //设置节点名称
                foreach (TreeNode item in tn.Nodes)
                {
                    item.Name = "ID项";
                }
                tn.Name = "ID项";
                treeError.Nodes.Add(tn);

                // errorCount sums the children of the non-OK buckets, i.e. unmatched plus
                // duplicate objects. In the example above it is 3, and the title reads 7 attached
                // and 3 not. The title is appended with +=, so it builds on the designer text.
                if (!no.isOK)
                    errorCount += childCount;
            }
            if (errorCount == 0)
                panelAttach.TitleText += "无错误";
            else
                panelAttach.TitleText += string.Format("（共有{0}个都挂接上，{1}个未挂接）",
                    objs.Count - errorCount, errorCount);

            treeError.AllCheck(true);
            return errorCount;
        }

        //按挂接配置分组的挂接检查
        private int AttachObjectsByGroup()
        {
            SkyGIS.o.e.sel.OutMsg("正在检查属性...");

            List<NodeItem> lni = new List<NodeItem>();
            NodeItem co = new NodeItem("无属性值", true, false, false);
            NodeItem ok = new NodeItem("有属性值", true, false, false);
            ok.isError = false;
            ok.isOK = true;
            lni.Add(co);
            lni.Add(ok);

            int i = 0;
            foreach (var item in objs)
            {
                i++;
                if (i % 100 == 0)
                    SkyGIS.o.e.sel.OutMsg(string.Format("已检查{0}/{1}", i, objs.Count));

                // The as-cast yields null when tag3 holds no List<RowBundle>; such objects land in
                // the unmatched bucket.
                List<RowBundle> arrG = item.tag3 as List<RowBundle>;
                if (arrG != null && arrG.Count != 0)
                {
                    NodeItem ni = new NodeItem(item, ok, string.Format("{0}-{1}个", item.tagText, arrG.Count), true);
                    item.tag = 1 + arrG[0].refObjs[0].index;
                    ni.isOK = true;
                }
                else
                {
                    new NodeItem(item, co, item.tagText, true);
                    unmatchedCount++;
                    problemCount++;
                }
            }

            foreach (var item in ok.body)
            {
                item.ICO = 7;
            }

            treeError.Nodes.Clear();
            foreach (var no in lni)
            {
                int childCount;
                var tn = no.GetNode(out childCount);
                //设置节点名称
                foreach (TreeNode item in tn.Nodes)
                {
                    item.Name = "ID项";
                }
                tn.Name = "ID项";
                treeError.Nodes.Add(tn);

                if (!no.isOK)
                    errorCount += childCount;
            }
            if (errorCount == 0)
                panelAttach.TitleText += "无错误";
            else
                panelAttach.TitleText += string.Format("（共有{0}个都挂接上，{1}个未挂接）",
                    objs.Count - errorCount, errorCount);

            treeError.AllCheck(true);
            return errorCount;
        }

        //挂接记录
        private void LocateSelectedRow(bool reserved = false)
        {
            TreeNode tn = treeError.SelectedNode;
            if (!(tn.Tag is NodeItem))
                return;
            var ni = tn.Tag as NodeItem;
            ni.fly(60, true, false);
            if (ni.obj == null)
                return;
            ObjDat obj = ni.obj;
            // Objects in the failure buckets never get a tag in this run, so for them only the fly
            // happens.
            if (!(obj.tag is int))
                return;
            int index = (int)obj.tag;
            if (index <= 0)
                return;
            tb1.grid.Selection.ResetSelection(false);
            tb1.grid.Selection.SelectRow(index, true);
            tb1.grid.CustomScrollPageToLine(index - 1);
        }

        //检查表格中的重复行和无对象行
        private int CheckUniqueRows()
        {
            if (hx != null)
                return CheckGroupRows();

            treeRows.Nodes.Clear();
            TreeNode nodeRepeat = new TreeNode(StringTable.StringTable.GetStringByToken(2208), 12, 12);
            TreeNode nodeVoid = new TreeNode(StringTable.StringTable.GetStringByToken(2226), 12, 12);
            int repeatCount = 0;
            int voidCount = 0;
            List<string> cadTexts = new List<string>();

            List<string> rowKeys = new List<string>();
            // Same script and arguments as FindMatchingRow, but without normalizing the result.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string key = new RowObj(dt.Rows[i]).Lab.RunScript(gj.gjExcelZD, "", true, StringTable.StringTable.GetStringByToken(1858));
                rowKeys.Add(key);
            }

            int count = 0;
            foreach (var obj in objs)
            {
                count++;
                if (count % 100 == 0)
                    SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(2244), count, objs.Count));

                string text = obj.tagText;
                List<int> rows = tb1.FindRow(text, "", rowKeys, true);
                if (rows.Count > 1)
                {
                    TreeNode node = new TreeNode(string.Format(StringTable.StringTable.GetStringByToken(2308), text, rows.Count), 3, 3);
                    foreach (int row in rows)
                    {
                        TreeNode rowNode = new TreeNode(string.Format(StringTable.StringTable.GetStringByToken(2338), row), 3, 3);
                        rowNode.Tag = row;
                        node.Nodes.Add(rowNode);
                    }
                    nodeRepeat.Nodes.Add(node);
                    repeatCount++;
                }
                cadTexts.Add(text);
            }

            // FindVoid receives the full list of object texts, so it must run after the object
            // loop finishes.
            List<int> voidRows = tb1.FindVoid(rowKeys, cadTexts, false, true);
            voidCount = voidRows.Count;
            foreach (int row in voidRows)
            {
                TreeNode rowNode = new TreeNode(string.Format(StringTable.StringTable.GetStringByToken(2338), row), 3, 3);
                rowNode.Tag = row;
                nodeVoid.Nodes.Add(rowNode);
            }

            nodeRepeat.Text += string.Format(StringTable.StringTable.GetStringByToken(2352), nodeRepeat.Nodes.Count);
            nodeVoid.Text += string.Format(StringTable.StringTable.GetStringByToken(2352), nodeVoid.Nodes.Count);
            if (nodeRepeat.Nodes.Count != 0)
                nodeRepeat.ForeColor = Color.Red;
            if (nodeVoid.Nodes.Count != 0)
                nodeVoid.ForeColor = Color.Red;
            treeRows.Nodes.Add(nodeRepeat);
            treeRows.Nodes.Add(nodeVoid);

            //设置表格行对应的CAD对象
            for (int y = 1; y <= rowKeys.Count; y++)
            {
                // For each grid row, stores every object whose tagText exactly equals that row's
                // key in the header cell's Tag. TableBrow_HeadClick reads it; an empty list there
                // shows a message instead of flying.
                if (y % 100 == 0)
                    SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(2368), y, rowKeys.Count));

                string key = rowKeys[y - 1];
                List<ObjDat> matched = new List<ObjDat>();
                foreach (var obj in objs)
                {
                    if (obj.tagText == key)
                        matched.Add(obj);
                }
                tb1.grid[y, 0].Tag = matched;
            }

            if (repeatCount + voidCount == 0)
                panelRows.TitleText += "无错误";
            else
                panelRows.TitleText += StringTable.StringTable.GetStringByToken(2422) + (repeatCount + voidCount).ToString() + StringTable.StringTable.GetStringByToken(2434);

            // Only one of the two row checks runs per panel, so this handler is attached once.
            tb1.EventHeadClick += TableBrow_HeadClick;
            SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(2442), new object[0]));
            tb1.UpView();
            return repeatCount + voidCount;
        }

        //按成员关系分组检查表格行
        private int CheckGroupRows()
        {
            treeRows.Nodes.Clear();
            List<RowObj> orphans = new List<RowObj>();
            List<RowBundle> groups = new List<RowBundle>();
            List<RowObj> current = new List<RowObj>();

            for (int j = 0; j < dt.Rows.Count; j++)
            {
                RowObj row = new RowObj(dt.Rows[j]);
                row.index = j;
                string relation = row.Lab.RunScript(hx.Excel成员关系字段, "", true, StringTable.StringTable.GetStringByToken(1858));
                if (relation == StringTable.StringTable.GetStringByToken(2472) || relation.Trim() == "")
                {
                    if (current.Count != 0)
                    {
                        groups.Add(new RowBundle(current));
                        current = new List<RowObj>() { row };
                    }
                    else
                        current.Add(row);
                }
                else if (current.Count != 0)
                    current.Add(row);
                else
                    orphans.Add(row);
            }
            // Flushes the last open group, which the loop never closes.
            if (current.Count != 0)
                groups.Add(new RowBundle(current));

            int count = 0;
            foreach (var obj in objs)
            {
                count++;
                if (count % 100 == 0)
                    SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(2244), count, objs.Count));

                string text = obj.tagText;
                List<RowBundle> arrG = new List<RowBundle>();
                // Only a group's first row is compared with the object's text. Every matching
                // group records this object, so when several objects match, the last one wins for
                // cadObj and the header tags.
                foreach (RowBundle group in groups)
                {
                    if (group.refObjs[0].Lab.RunScript(hx.Excel关联字段, "", true, StringTable.StringTable.GetStringByToken(1858)) != text)
                        continue;
                    group.cadObj = obj;
                    arrG.Add(group);
                    foreach (RowObj row in group.refObjs)
                    {
                        // row.index + 1 converts the dt index to its grid row, so each row of the
                        // group points back at the object.
                        tb1.grid[row.index + 1, 0].Tag = new List<ObjDat>() { obj };
                    }
                }
                // Stored even when empty; AttachObjectsByGroup treats an empty list as unmatched.
                obj.tag3 = arrG;
            }

            int orphanCount = 0;
            int freeCount = 0;
            TreeNode nodeOrphan = new TreeNode(StringTable.StringTable.GetStringByToken(2480), 12, 12);
            foreach (RowObj row in orphans)
            {
                TreeNode node = new TreeNode(string.Format(StringTable.StringTable.GetStringByToken(2338), row.index + 1), 3, 3);
                node.Tag = row.index + 1;
                nodeOrphan.Nodes.Add(node);
                orphanCount++;
            }

            // Groups no object claimed are listed by their first row's grid number.
            TreeNode nodeVoid = new TreeNode(StringTable.StringTable.GetStringByToken(2226), 12, 12);
            foreach (RowBundle group in groups)
            {
                if (group.cadObj != null)
                    continue;
                TreeNode node = new TreeNode(string.Format(StringTable.StringTable.GetStringByToken(2338), group.refObjs[0].index + 1), 3, 3);
                node.Tag = group.refObjs[0].index + 1;
                nodeVoid.Nodes.Add(node);
                freeCount++;
            }

            treeRows.Nodes.Add(nodeOrphan);
            treeRows.Nodes.Add(nodeVoid);
            if (orphanCount + freeCount == 0)
                panelRows.TitleText += "无错误";
            else
                panelRows.TitleText += StringTable.StringTable.GetStringByToken(2422) + (orphanCount + freeCount).ToString() + StringTable.StringTable.GetStringByToken(2434);

            tb1.EventHeadClick += TableBrow_HeadClick;
            SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(2442), new object[0]));
            tb1.UpView();
            return orphanCount + freeCount;
        }

        //点击表头定位CAD对象
        private void TableBrow_HeadClick(SourceGrid.Cells.Header header)
        {
            List<ObjDat> list = header.Tag as List<ObjDat>;
            if (list == null || list.Count == 0)
            {
                CoreSYS.Steep.SteepShow(StringTable.StringTable.GetStringByToken(2500));
                return;
            }
            new NodeItem(list, null, true).fly(60, true, false);
        }

        /// <summary>
        /// Hides and undocks before closing, then sets the guard flag.
        /// </summary>
        public void HidePalette()
        {
            if (isClosing)
                return;

            this.palette.Visible = false;
            this.palette.Dock = DockSides.None;
            palette.Close();
            isClosing = true;
        }

        /// <summary>
        /// Only row nodes carry an int Tag; category and repeat-summary nodes have none and are
        /// ignored. The grid row is selected, then the view scrolls to the line before it.
        /// </summary>
        private void TreeRows_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode tn = treeRows.SelectedNode;
            if (tn == null || tn.Tag == null)
                return;

            if (tn.Tag is int)
            {
                //选中表格行
                int index = (int)tn.Tag;
                tb1.grid.Selection.ResetSelection(false);
                tb1.grid.Selection.SelectRow(index, true);
                tb1.grid.CustomScrollPageToLine(index - 1);
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            HidePalette();
        }

        private void BtnReport_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs the report handler first whenever an edit has made the report button visible. It
        /// then disables this panel's buttons and builds a fresh panel from the same inputs, which
        /// reloads the table and reruns every check.
        /// </summary>
        private void BtnNext_Click(object sender, EventArgs e)
        {
            //保存
            if (btnReport.Visible)
                BtnReport_Click(null, null);

            this.btnClose.Enabled = false;
            btnNext.Enabled = false;

            // The plain path goes through the first constructor, which clears the objects' earlier
            // match state.
            AttachmentCheckPanel h = null;
            if (hx == null)
                h = new AttachmentCheckPanel(ep, gj, objs, funGJ);
            else
                h = new AttachmentCheckPanel(hx, objs, funGJ);

            // The new panel exists before this palette closes. Its own palette is assigned only
            // after construction, so it must not call HidePalette while being built.
            HidePalette();

            h.palette = SkyGIS.o.e.ui.CreatePalette("属性下一步", "属性下一步", h, DockSides.Left, PaletteSetStyles.NameEditable);
        }

        //确认挂接结果
        private void BtnAttach_Click(object sender, EventArgs e)
        {
            if (problemCount - unmatchedCount == 0)
            {
                if (funGJ == null || funGJ(objs))
                    HidePalette();
                return;
            }
            string t = "检查完成，发现问题";
            string inf = "";
            int index = 1;
            if (unmatchedCount != 0)
            {
                inf += string.Format("\n{0})挂接不到实体对象个数：{1}个。", index.ToString(), unmatchedCount);
                index++;
            }
            if (duplicateCount != 0)
            {
                inf += string.Format("\n{0})重复挂接到实体对象个数：{1}个。", index.ToString(), duplicateCount);
            }
            RalvoDor.UiHelper.qpk气泡框(t, inf, treeError);
        }

        #region 念动力
        /// <summary>
        /// Disposes the designer container, which owns imageList, before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out treeError in the upper split, and treeRows beside the table grid in the lower
        /// split, with the buttons along the bottom. The placeholder nodes added to treeRows here
        /// are cleared by whichever row check runs. Image indices 3, 7 and 12 used by the checks
        /// refer to the list built here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachmentCheckPanel));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(2682));
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(2692));
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(2702), new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(2716));
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.panelAttach = new CoreUI.SkyTitlePanel();
            this.treeError = new CoreUI.SkyTree();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelRows = new CoreUI.SkyTitlePanel();
            this.splitRows = new System.Windows.Forms.SplitContainer();
            this.treeRows = new CoreUI.SkyTree();
            this.tb1 = new SuperExcel.NOPI.TableBrow();
            this.btnReport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnAttach = new System.Windows.Forms.Button();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.panelAttach.SuspendLayout();
            this.panelRows.SuspendLayout();
            this.splitRows.Panel1.SuspendLayout();
            this.splitRows.Panel2.SuspendLayout();
            this.splitRows.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitMain
            // 
            this.splitMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitMain.Location = new System.Drawing.Point(0, 0);
            this.splitMain.Name = "splitMain";
            this.splitMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitMain.Panel1.Controls.Add(this.panelAttach);
            this.splitMain.Panel2.Controls.Add(this.panelRows);
            this.splitMain.Size = new System.Drawing.Size(360, 620);
            this.splitMain.SplitterDistance = 208;
            this.splitMain.TabIndex = 35;
            // 
            // panelAttach
            // 
            this.panelAttach.aliType = CoreUI.AliType.Fill;
            this.panelAttach.AllCon = this.treeError;
            this.panelAttach.BodyNoBackColor = false;
            this.panelAttach.Controls.Add(this.treeError);
            this.panelAttach.direction = CoreUI.Direction.Top;
            this.panelAttach.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAttach.Location = new System.Drawing.Point(0, 0);
            this.panelAttach.Name = "panelAttach";
            this.panelAttach.Size = new System.Drawing.Size(360, 208);
            this.panelAttach.TabIndex = 34;
            this.panelAttach.TitleHeight = 25;
            this.panelAttach.TitleText = "按属性检查";
            this.panelAttach.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.panelAttach.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.panelAttach.是否自动颜色 = false;
            this.panelAttach.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.panelAttach.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // treeError
            // 
            this.treeError.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeError.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.treeError.BseSelectedNode = null;
            this.treeError.CheckBoxes = true;
            this.treeError.ImageIndex = 0;
            this.treeError.ImageList = this.imageList;
            this.treeError.ItemHeight = 20;
            this.treeError.Location = new System.Drawing.Point(1, 26);
            this.treeError.Name = "treeError";
            this.treeError.SelectedImageIndex = 0;
            this.treeError.Size = new System.Drawing.Size(358, 181);
            this.treeError.TabIndex = 79;
            // 
            // imageList
            // 
            for (int i = 0; i < 13; i++) this.imageList.Images.Add(new System.Drawing.Bitmap(16, 16)); // the .resx with the images is lost: blank placeholders
            this.imageList.TransparentColor = System.Drawing.Color.Black;
            this.imageList.Images.SetKeyName(0, "判断结果.png");
            this.imageList.Images.SetKeyName(1, "ok_32.png");
            this.imageList.Images.SetKeyName(2, "注记.png");
            this.imageList.Images.SetKeyName(3, "属性面板.png");
            this.imageList.Images.SetKeyName(4, "属性字段检查.png");
            this.imageList.Images.SetKeyName(5, "预览.png");
            this.imageList.Images.SetKeyName(6, "棕树.png");
            this.imageList.Images.SetKeyName(7, "剑.png");
            this.imageList.Images.SetKeyName(8, "预览.png");
            this.imageList.Images.SetKeyName(9, "报告.png");
            this.imageList.Images.SetKeyName(10, "下一步.png");
            this.imageList.Images.SetKeyName(11, "报错.png");
            this.imageList.Images.SetKeyName(12, "属性请检查.png");
            // 
            // panelRows
            // 
            this.panelRows.aliType = CoreUI.AliType.Fill;
            this.panelRows.AllCon = this.splitRows;
            this.panelRows.BodyNoBackColor = false;
            this.panelRows.Controls.Add(this.btnReport);
            this.panelRows.Controls.Add(this.splitRows);
            this.panelRows.direction = CoreUI.Direction.Top;
            this.panelRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRows.Location = new System.Drawing.Point(0, 0);
            this.panelRows.Name = "panelRows";
            this.panelRows.Size = new System.Drawing.Size(360, 408);
            this.panelRows.TabIndex = 36;
            this.panelRows.TitleHeight = 25;
            this.panelRows.TitleText = "唯一ID检查";
            this.panelRows.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.panelRows.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.panelRows.是否自动颜色 = false;
            this.panelRows.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.panelRows.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // splitRows
            // 
            this.splitRows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitRows.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.splitRows.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitRows.Location = new System.Drawing.Point(1, 26);
            this.splitRows.Name = "splitRows";
            this.splitRows.Panel1.Controls.Add(this.treeRows);
            this.splitRows.Panel2.Controls.Add(this.tb1);
            this.splitRows.Size = new System.Drawing.Size(358, 381);
            this.splitRows.SplitterDistance = 140;
            this.splitRows.TabIndex = 34;
            // 
            // treeRows
            // 
            this.treeRows.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.treeRows.BseSelectedNode = null;
            this.treeRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeRows.ImageIndex = 0;
            this.treeRows.ImageList = this.imageList;
            this.treeRows.ItemHeight = 19;
            this.treeRows.Location = new System.Drawing.Point(0, 0);
            this.treeRows.Name = "treeRows";
            treeNode1.Name = StringTable.StringTable.GetStringByToken(2682);
            treeNode1.Text = StringTable.StringTable.GetStringByToken(2682);
            treeNode2.Name = StringTable.StringTable.GetStringByToken(2692);
            treeNode2.Text = StringTable.StringTable.GetStringByToken(2692);
            treeNode3.Name = StringTable.StringTable.GetStringByToken(2682);
            treeNode3.Text = StringTable.StringTable.GetStringByToken(2702);
            treeNode4.Name = StringTable.StringTable.GetStringByToken(2692);
            treeNode4.Text = StringTable.StringTable.GetStringByToken(2716);
            this.treeRows.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode4});
            this.treeRows.SelectedImageIndex = 0;
            this.treeRows.Size = new System.Drawing.Size(140, 381);
            this.treeRows.TabIndex = 33;
            this.treeRows.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeRows_AfterSelect);
            // 
            // tb1
            // 
            this.tb1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.tb1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb1.Location = new System.Drawing.Point(0, 0);
            this.tb1.Name = "tb1";
            this.tb1.Size = new System.Drawing.Size(214, 381);
            this.tb1.TabIndex = 0;
            // 
            // btnReport
            // 
            this.btnReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReport.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btnReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReport.Location = new System.Drawing.Point(323, 0);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(36, 18);
            this.btnReport.TabIndex = 35;
            this.btnReport.Text = "报错";
            this.btnReport.UseVisualStyleBackColor = false;
            this.btnReport.Visible = false;
            this.btnReport.Click += new System.EventHandler(this.BtnReport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Location = new System.Drawing.Point(3, 624);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(44, 28);
            this.btnClose.TabIndex = 36;
            this.btnClose.Text = "预览";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNext.Location = new System.Drawing.Point(49, 624);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(58, 28);
            this.btnNext.TabIndex = 37;
            this.btnNext.Text = "下一步";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // btnAttach
            // 
            this.btnAttach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAttach.Location = new System.Drawing.Point(110, 624);
            this.btnAttach.Name = "btnAttach";
            this.btnAttach.Size = new System.Drawing.Size(67, 28);
            this.btnAttach.TabIndex = 38;
            this.btnAttach.Text = "属性";
            this.btnAttach.UseVisualStyleBackColor = true;
            this.btnAttach.Click += new System.EventHandler(this.BtnAttach_Click);
            // 
            // AttachmentCheckPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAttach);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.splitMain);
            this.Name = "AttachmentCheckPanel";
            this.Size = new System.Drawing.Size(360, 655);
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.ResumeLayout(false);
            this.panelAttach.ResumeLayout(false);
            this.panelRows.ResumeLayout(false);
            this.splitRows.Panel1.ResumeLayout(false);
            this.splitRows.Panel2.ResumeLayout(false);
            this.splitRows.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        //表格编辑后显示报错按钮
        private void ShowReportButton()
        {
            // Set as tb1's editFun in StartFun, so an edit in the grid reveals the report button,
            // which BtnNext checks.
            btnReport.Visible = true;
        }

        private void Panel_MouseEnter(object sender, EventArgs e)
        {
            // Takes focus when the mouse enters so the panel's controls get input without a click.
            this.Focus();
        }

        //还原报错按钮
        private void ResetReportButton()
        {
            // Calls SteepShowXY with empty text at -500,-500, then hides the report button and
            // sets its text back to the designer's "报错" before redrawing.
            CoreSYS.Steep.SteepShowXY("", -500, -500);
            btnReport.Visible = false;
            btnReport.Refresh();
            btnReport.Text = "报错";
            this.Refresh();
        }
    }
}
