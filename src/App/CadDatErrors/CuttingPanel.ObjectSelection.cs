/*
 * Runs the cutting panel's commands on the current parcels. Each button and menu handler first
 * calls TryCollectSelection and stops if it fails. It then opens the template export form, runs a
 * named command, or opens ExportOptionsForm and runs an export. For commands and exports, a
 * nextFun delegate is cleared, a callback runs under LockCadObject, and the work goes on only if
 * that callback left nextFun non-null; the work is bracketed by messages sent through
 * RalvoDor.cad.sc. Interactive selection sorts picked entities into start, end and middle objects
 * by an extended-data field, falls back to explicit picks, and stores the results in panel fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SkyGIS.Engine.CadDatOp;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using SkyGe.GisBase;
using LanriNex;
using Strings = StringTable.StringTable;
namespace App.CadDatErrors
{
    internal partial class CuttingPanel : UserControl
    {
        #region 汇总所有对象
        /// <summary>
        /// 汇总所有对象的body部分
        /// </summary>
        /// <returns></returns>
        private List<ObjDat> BuildResultObjects()
        {
            // Returns one ObjDat per entry of CurrentItems, each being that parcel's own
            // ParcelObject after its body group (named by token 47710) is replaced with bodies
            // gathered from the parcel's nested objects and buildings; the list holds the same
            // object references, so the parcels themselves are modified.
            List<ObjDat> newdats = new List<ObjDat>();

            foreach (LandParcels.ParcelBuilding dats in CurrentItems)
            {
                BodyBuilder edit = new BodyBuilder();

                // A fresh collector per parcel keeps one parcel's bodies apart from the next;
                // whatever the two callbacks below leave in edit.bodys is what replaces the group.
                edit.bodys = new List<ObjDat>();

                foreach (ObjDat c in dats.GetAllNestedObjects())
                {
                    c.ForBody(new ObjDat.bodyFunction(edit.CollectBody));
                }

                foreach (BuildingFloors.BuildingModel2 d in dats.Buildings)
                {
                    d.ObjData.ForBody(new ObjDat.bodyFunction(edit.CollectBodyAlternate));
                }
                // Clearing first makes the group hold only this pass's bodies instead of keeping
                // earlier entries alongside the new ones.
                dats.ParcelObject.body.GetObjRef(Strings.GetStringByToken(47710)).objs.Clear();
                dats.ParcelObject.body.Adds(Strings.GetStringByToken(47710), edit.bodys);
                newdats.Add(dats.ParcelObject);
            }
            return newdats;
        }
        #endregion

        #region 按钮
        private void OnConfirmClick(object sender, EventArgs e)
        {
            // Stops without any message when TryCollectSelection fails; otherwise the export form
            // gets the refreshed CurrentItems.
            if (!TryCollectSelection())
            {
                return;
            }

            ShowFormDialog(new TemplateExport.TemplateExportForm(CurrentItems));
        }

        /// <summary>
        /// 第一个
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFirstMenuClick(object sender, EventArgs e)
        {
            // The three menu handlers differ only in the token that names the command passed to
            // RunCommand.
            RunCommand(Strings.GetStringByToken(47726));
        }
        /// <summary>
        /// 第二个
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSecondMenuClick(object sender, EventArgs e)
        {
            RunCommand(Strings.GetStringByToken(47738));
        }
        /// <summary>
        /// 第三个
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnThirdMenuClick(object sender, EventArgs e)
        {
            RunCommand(Strings.GetStringByToken(47748));
        }

        private void OnEditMenuClick(object sender, EventArgs e)
        {
            // Both handlers share ShowSelectionForm; false selects 分层图 mode and true 分户图 mode,
            // which sets the default name suffix and whether 输出剩余建筑结构 can be changed.
            ShowSelectionForm(Strings.GetStringByToken(47962), false);
        }

        private void OnShowFormClick(object sender, EventArgs e)
        {
            ShowSelectionForm(Strings.GetStringByToken(47980), true);
        }
        #endregion

        #region 执行命令
        private void RunCommand(string name)
        {
            CommandState state = new CommandState();
            state.owner = this;
            state.name = name;
            if (!TryCollectSelection())
            {
                return;
            }
            // Only the ResolveFunction callback, run under LockCadObject, can set nextFun; if it
            // is still null afterwards there is nothing to run and no messages are sent.
            state.nextFun = null;
            LockCadObject(new SkyGIS.o.ObjMangFunction(state.ResolveFunction), true, true);
            if (state.nextFun == null)
            {
                return;
            }

            // The start message goes out just before invocation; the end message and the delayed
            // ayw run below still happen when the invocation throws, because the catch only shows
            // the error and falls through.
            RalvoDor.cad.sc(string.Format(Strings.GetStringByToken(47762), state.name), new object[0]);
            try
            {
                state.nextFun.Invoke();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Strings.GetStringByToken(47786) + ex.ToString());
            }
            RunCadCommand(FormatText2(Strings.GetStringByToken(47932), state.name), new object[0]);
            // DelegateCache.Instance.ayw is queued once on sRun with a delay argument of 100.
            SkyGIS.o.e.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(DelegateCache.Instance.ayw), 100);
        }

        private void ShowSelectionForm(string name, bool isFenHu)
        {
            EntityProcessor processor = new EntityProcessor();
            processor.name = name;
            processor.Owner = this;
            processor.isFenHu = isFenHu;
            if (!TryCollectSelection())
            {
                return;
            }

            // The selection is built after TryCollectSelection so it reflects the refreshed
            // CurrentItems.
            processor.all = new ParcelGroups.ParcelSelection(CurrentItems);
            processor.ownerFunction = new BuildingExportUI.ExportOptionsForm((string)ConcatPaths(Strings.GetStringByToken(47972), processor.name), processor.all, processor.isFenHu);
            processor.ownerFunction.ShowDialog();
            // Cancelling the dialog leaves IsSaved false, so no CAD work starts and nothing is
            // reported.
            if (!processor.ownerFunction.IsSaved)
            {
                return;
            }

            EditState edit = new EditState();
            edit.Context = processor;
            // As in RunCommand, a null nextFun after RunExport means nothing was prepared and the
            // error report at the end is used instead.
            edit.nextFun = null;
            LockCadObject(new SkyGIS.o.ObjMangFunction(edit.RunExport), true, true);

            if (edit.nextFun != null)
            {
                try
                {
                    RalvoDor.cad.sc(string.Format(Strings.GetStringByToken(47762), edit.Context.name), new object[0]);
                    edit.nextFun.Invoke();
                    // Three outcomes report differently, each under LockCAD_t: ReportResult after
                    // a successful run, ReportProgress after an exception, ReportError when
                    // nothing was prepared.
                    SkyGIS.o.LockCAD_t(new SkyGIS.o.ObjMangFunction(edit.Context.ReportResult), true, true);
                    RalvoDor.cad.sc(string.Format(Strings.GetStringByToken(47932), edit.Context.name), new object[0]);
                }
                catch (Exception ex)
                {
                    MessageBox.Show((string)ConcatPaths(Strings.GetStringByToken(47786), ex.ToString()));
                    SkyGIS.o.LockCAD_t(new SkyGIS.o.ObjMangFunction(edit.Context.ReportProgress), true, true);
                }
                return;
            }

            SkyGIS.o.LockCAD_t(new SkyGIS.o.ObjMangFunction(edit.Context.ReportError), true, true);
        }
        #endregion

        #region 选择对象
        public bool TrySelectObjects(string prompt, bool withMiddle)
        {
            // Results land in the fields objectIds, selectedObject (start), currentObject (end),
            // middleObjs and pickPoint; these fields are overwritten even on failure, since every
            // out parameter is assigned before the first early return.
            return SelectEntitiesAndPoints(withMiddle, out objectIds, out selectedObject, out currentObject, out middleObjs, out pickPoint);
        }

        private List<List<ObjDat>> ReverseEachList(List<List<ObjDat>> lists)
        {
            // Each non-null inner list is copied in reverse, and null inner lists are dropped, so
            // the result can be shorter: [[a,b,c], null, [d]] gives [[c,b,a],[d]], with the same
            // item objects.
            List<List<ObjDat>> result = new List<List<ObjDat>>();
            foreach (List<ObjDat> list in lists)
            {
                List<ObjDat> reversed = new List<ObjDat>();
                if (list != null)
                {
                    foreach (ObjDat item in list)
                    {
                        reversed.Insert(0, item);
                    }
                    result.Add(reversed);
                }
            }
            return result;
        }

        private void ScheduleDelayedRun()
        {
            // RemoveEntityFromCache runs through tFor_ with write access before the delayed ayx
            // run is queued with argument 100.
            SkyGIS.o.tFor_(new SkyGIS.o.ObjMangFunctionObj(RemoveEntityFromCache), OpenMode.ForWrite);
            SkyGIS.o.e.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(DelegateCache.Instance.ayx), 100);
        }

        /// <summary>
        /// 选择对象，得到起始、终止、中间对象和用户点击的点
        /// </summary>
        /// <param name="withMiddle">是否需要中间对象</param>
        /// <param name="ids">所选择的对象集合</param>
        /// <param name="start">起始对象</param>
        /// <param name="end">终止对象</param>
        /// <param name="middle">中间对象</param>
        /// <param name="point">用户选择的点</param>
        /// <returns></returns>
        private bool SelectEntitiesAndPoints(bool withMiddle, out List<ObjectId> ids, out ObjDat start, out ObjDat end, out List<ObjDat> middle, out SkyGe.GisBase.BoundaryPoint point)
        {
            // PairMatcher keeps the explicit picks so that its predicates can compare ids against
            // them in the filters below.
            PairMatcher pair = new PairMatcher();
            ids = new List<ObjectId>();
            middle = new List<ObjDat>();
            start = null;
            end = null;
            point = null;

            ids = SkyGIS.o.e.sel.SelectObjs(Strings.GetStringByToken(47990));
            // An empty selection returns false before any entity is opened.
            if (GetObjectIdCount(ids) == 0)
            {
                return false;
            }

            foreach (ObjectId id in ids)
            {
                // Each entity is opened for write and sorted by an extended-data ASCII field (key
                // token 48012): one value marks start, one end, one middle; if several entities
                // share a mark the last wins, and middle marks count only when withMiddle is set.
                ObjDat dat = new ObjDat(SkyGIS.o.GetEn_(id, OpenMode.ForWrite), true, true);
                if (dat.zd.GetZDvalue(Strings.GetStringByToken(48012), "", CADCode.ExtendedDataAsciiString) == Strings.GetStringByToken(48020))
                {
                    start = dat;
                }
                else if (AreStringsEqual(GetZdValue(dat.zd, Strings.GetStringByToken(48012), "", CADCode.ExtendedDataAsciiString), Strings.GetStringByToken(48030)))
                {
                    end = dat;
                }
                else if (dat.zd.GetZDvalue(Strings.GetStringByToken(48012), "", CADCode.ExtendedDataAsciiString) == Strings.GetStringByToken(48040) & withMiddle)
                {
                    middle.Add(dat);
                }
            }

            // These messages only inform; missing start or end objects are picked below, and
            // missing middle objects are asked for later.
            if (start == null)
            {
                SkyGIS.o.e.sel.OutMsg(Strings.GetStringByToken(48050));
            }
            if (end == null)
            {
                SkyGIS.o.e.sel.OutMsg(Strings.GetStringByToken(48198));
            }
            if (withMiddle && middle.Count == 0)
            {
                SkyGIS.o.e.sel.OutMsg(Strings.GetStringByToken(48346));
            }

            // If either end is missing, both are picked again and replace any marked start or end;
            // each pick must belong to the original selection, otherwise a message is shown and
            // false is returned.
            if (start == null || end == null)
            {
                if (!SkyGIS.o.e.sel.SelectObj(out pair.FirstId, Strings.GetStringByToken(48494)))
                {
                    return false;
                }
                if (ids.Where(pair.MatchesFirst).Count() == 0)
                {
                    SkyGIS.o.e.sel.OutMsg(Strings.GetStringByToken(48530));
                    return false;
                }
                if (!SkyGIS.o.e.sel.SelectObj(out pair.SecondId, Strings.GetStringByToken(48562)))
                {
                    return false;
                }
                if (ids.Where(pair.MatchesSecond).Count() == 0)
                {
                    SkyGIS.o.e.sel.OutMsg(Strings.GetStringByToken(48598));
                    return false;
                }
                start = new ObjDat(SkyGIS.o.GetDB_(pair.FirstId, OpenMode.ForWrite), true, true);
                end = new ObjDat((DBObject)GetDatabase(pair.SecondId, OpenMode.ForWrite), true, true);
            }

            // The start's geometry must pass GeometryContains with the end's version; otherwise
            // start is colored 红, end 绿, and the method returns false.
            if (!GeometryContains(start.ver.g, GetObjVersion(end.ver)))
            {
                SetColorIndex(start.en, LanriNex.CADColorIndex.红);
                end.en.ColorIndex = LanriNex.CADColorIndex.绿;
                SkyGIS.o.e.sel.OutMsg(Strings.GetStringByToken(48630));
                return false;
            }

            pair.FirstObject = start;
            pair.SecondObject = end;

            // Middle objects are requested only when none were marked; picks equal to start or end
            // are removed by IsOtherThanPair, and every remaining pick must be in the original
            // selection or the whole call fails.
            if (withMiddle && GetObjDatCount(middle) == 0)
            {
                List<ObjectId> picked = SkyGIS.o.e.sel.SelectObjs(Strings.GetStringByToken(48692));
                if (picked.Count == 0)
                {
                    return false;
                }
                picked = picked.Where(pair.IsOtherThanPair).ToList();
                if (picked.Count == 0)
                {
                    SkyGIS.o.e.sel.OutMsg(Strings.GetStringByToken(48712));
                    return false;
                }
                foreach (ObjectId pickedId in picked)
                {
                    IdHolder holder = new IdHolder();
                    holder.TargetId = pickedId;
                    if (ids.Where(holder.MatchesTarget).Count() == 0)
                    {
                        SkyGIS.o.e.sel.OutMsg(Strings.GetStringByToken(48742));
                        return false;
                    }
                    middle.Add(new ObjDat((DBObject)GetDatabase(holder.TargetId, OpenMode.ForWrite), true, true));
                }
            }

            // A null point makes the result false even though start, end and middle were resolved.
            point = SkyGIS.o.e.sel.PrickPoint(Strings.GetStringByToken(48770));
            return !ReferenceEquals(point, null);
        }
        #endregion

        #region 得到最终结果
        /// <summary>
        /// 每个对象单独成组后进行计算
        /// </summary>
        /// <returns></returns>
        private CutResult CreateLinkedResult(List<ObjectId> ids, ObjDat start, ObjDat end, List<ObjDat> middle, SkyGe.GisBase.BoundaryPoint point, string direction, List<ObjDat> dats, Dictionary<int, ObjDat> dict, Dictionary<int, ObjDat> dict2)
        {
            // Each dat becomes its own single-item group, e.g. [a,b] gives [[a],[b]], and
            // RunCutting receives these groups with fixed trailing arguments 0, false, false,
            // false.
            List<List<ObjDat>> bodss = new List<List<ObjDat>>();
            foreach (ObjDat chi in dats)
            {
                List<ObjDat> tem = new List<ObjDat>() { chi };

                bodss.Add(tem);
            }

            return RunCutting(ids, start, end, middle, point, direction, bodss, dict, dict2, 0, false, false, false);
        }
        #endregion
    }
}

namespace BuildingExportUI
{
    /// <summary>分层图 / 分户图输出的选项：各 fct_ 设置与图名后缀；确定时保存设置</summary>
    class ExportOptionsForm : CoreUI.TitleCenForm
    {
        /// <summary>点了确定（设置已保存）</summary>
        public bool IsSaved;
        /// <summary>图名后缀（出图命令名的后一段）</summary>
        public string NameSuffix = "";

        readonly TextBox nameBox = new TextBox();
        /// <summary>
        /// Each checkbox mirrors one fct_ setting: it is loaded in the constructor and written back
        /// in OnOkClick.
        /// </summary>
        readonly CheckBox 按宗成图 = new CheckBox();
        readonly CheckBox 一幢一图 = new CheckBox();
        readonly CheckBox 合并相同层 = new CheckBox();
        readonly CheckBox 楼层倒序输出 = new CheckBox();
        readonly CheckBox 输出专有建筑结构 = new CheckBox();
        readonly CheckBox 输出公摊建筑结构 = new CheckBox();
        readonly CheckBox 输出剩余建筑结构 = new CheckBox();
        readonly CheckBox 输出纯公摊面积楼层 = new CheckBox();
        readonly CheckBox 旋转指北针 = new CheckBox();

        public ExportOptionsForm(string title, ParcelGroups.ParcelSelection all, bool isFenHu)
        {
            Title = title;
            Text = title;
            ClientSize = new System.Drawing.Size(360, 420);
            // The shared AppContext supplies the initial states; OnOkClick writes to and saves the
            // same object.
            var c = RalvoDor.AppHost.AppContext;
            // Controls stack at x=20 from y=60: label 60, nameBox 82, checkboxes 110 to 302 in
            // steps of 24, and the last step of 32 puts the buttons at 334, ending at 364 inside
            // the 420-high client area.
            int y = 60;
            Add(new Label { Text = "图名后缀", AutoSize = true }, ref y, 0);
            nameBox.Text = isFenHu ? "分户图" : "分层图";
            nameBox.Width = 300;
            Add(nameBox, ref y, 28);
            Add(Check(按宗成图, "按宗成图", c.fct_按宗成图), ref y, 24);
            Add(Check(一幢一图, "一幢一图", c.fct_一幢一图), ref y, 24);
            Add(Check(合并相同层, "合并相同层", c.fct_合并相同层), ref y, 24);
            Add(Check(楼层倒序输出, "楼层倒序输出", c.fct_楼层倒序输出), ref y, 24);
            Add(Check(输出专有建筑结构, "输出专有建筑结构", c.fct_输出专有建筑结构), ref y, 24);
            Add(Check(输出公摊建筑结构, "输出公摊建筑结构", c.fct_输出公摊建筑结构), ref y, 24);
            Add(Check(输出剩余建筑结构, "输出剩余建筑结构", c.fct_输出剩余建筑结构), ref y, 24);
            // When disabled in 分层图 mode the box keeps its loaded value, which OnOkClick writes
            // back unchanged.
            输出剩余建筑结构.Enabled = isFenHu;
            Add(Check(输出纯公摊面积楼层, "输出纯公摊面积楼层", c.fct_输出纯公摊面积楼层), ref y, 24);
            Add(Check(旋转指北针, "选择指北针", c.fct_旋转指北针), ref y, 32);
            var ok = new Button { Text = "确定", Location = new System.Drawing.Point(180, y), Size = new System.Drawing.Size(75, 30) };
            // Cancel closes the modal dialog through its DialogResult without running OnOkClick,
            // so nothing is saved and IsSaved stays false.
            var cancel = new Button { Text = "取消", Location = new System.Drawing.Point(265, y), Size = new System.Drawing.Size(75, 30), DialogResult = DialogResult.Cancel };
            ok.Click += OnOkClick;
            Controls.Add(ok);
            Controls.Add(cancel);
            // AcceptButton makes Enter run OnOkClick.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Fills and returns the same box so that setup and placement fit in one Add call.
        /// </summary>
        static CheckBox Check(CheckBox box, string text, bool value)
        {
            box.Text = text;
            box.AutoSize = true;
            box.Checked = value;
            return box;
        }

        void Add(Control con, ref int y, int step)
        {
            con.Location = new System.Drawing.Point(20, y);
            Controls.Add(con);
            // A step of 0 means the default spacing of 22.
            y += step == 0 ? 22 : step;
        }

        void OnOkClick(object sender, EventArgs e)
        {
            var c = RalvoDor.AppHost.AppContext;
            c.fct_按宗成图 = 按宗成图.Checked;
            c.fct_一幢一图 = 一幢一图.Checked;
            c.fct_合并相同层 = 合并相同层.Checked;
            c.fct_楼层倒序输出 = 楼层倒序输出.Checked;
            c.fct_输出专有建筑结构 = 输出专有建筑结构.Checked;
            c.fct_输出公摊建筑结构 = 输出公摊建筑结构.Checked;
            c.fct_输出剩余建筑结构 = 输出剩余建筑结构.Checked;
            c.fct_输出纯公摊面积楼层 = 输出纯公摊面积楼层.Checked;
            c.fct_旋转指北针 = 旋转指北针.Checked;
            // Settings are saved before NameSuffix and IsSaved are set, so a caller that sees
            // IsSaved true gets persisted settings.
            c.保存();
            NameSuffix = nameBox.Text.Trim();
            IsSaved = true;
            // Setting DialogResult to OK ends ShowDialog for the caller; Close follows.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
