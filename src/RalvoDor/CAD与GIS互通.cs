/*
 * Exposes the CAD/GIS interop commands as attributed menu functions: a property editor, a switch
 * for the live property viewer, layer attribute tables opened as tabs, SHP import, export, merge
 * and shift dialogs, and creating or dissolving "环岛" groups built from overlapping closed shapes.
 * Several commands read the static SelectLayForm.SelLayerForm string and clear it at once, so a
 * layer value placed there is used by one call only. The persisted setting
 * AppHost.AppContext.sx启用属性实时查看器 is copied into CassHelp.isOffSXView both at construction and on
 * each toggle, and 是否启用属性探查器 reads that copy.
 */
using SkyGe;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CoreSYS;
using Autodesk.AutoCAD.EditorInput;
using SkyGIS.Engine;
using SkyGIS.MainUI;
using LanriNex.Tool.Pols;
using TDQQ.outShp;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.Engine.Exp;
using LanriNex.Engine;
using LanriNex.Engine.CadDatOp;
using LanriNex.SystemPlugin.LayerMangager;
using SuperExcel.ExcelCore;

namespace RalvoDor
{
    [功能组(图标 = @"资源\模块.png", 排序 = 1, 功能名称 = "CAD/GIS互通")]
    public class CAD与GIS互通
    {
        /// <summary>
        /// Copies the persisted viewer setting into the flag at construction, so 是否启用属性探查器 gives
        /// the saved state even before the switch is toggled in this session.
        /// </summary>
        public CAD与GIS互通()
        {
            LanriNex.FireSteep.CassHelp.isOffSXView = AppHost.AppContext.sx启用属性实时查看器;
        }
        #region 功能
        [功能(图标 = @"资源\功能.png", 功能名称 = "属性编辑器", 排序 = 0.9, 相关网址 = "https://www.bilibili.com/video/av28006108/?p=40", 默认命令 = "sx")]
        public void 属性编辑器()
        {
            var ids = SkyGIS.o.e.sel.SelectObjs("请框选需要编辑属性的图形");
            // An empty selection ends the command without opening the editor.
            if (ids.Count == 0)
            {
                return;
            }
            // The editor is shown inside the callback passed to SkyGIS.o.t, then keyboard focus is
            // given back to the drawing window's handle.
            SkyGIS.o.t(t =>
            {
                PolEditView.ShowGeParForm_(ids.ToArray());
                CoreSYS.OS.SetFocus(SkyGIS.o.doc.Editor.Document.Window.Handle);
            });
        }
        [功能(图标 = @"资源\功能.png", 功能名称 = "按重叠范围批量替换SHP图形", 排序 = 3.1, 相关网址 = "", 默认命令 = "m1")]
        public void SHP批量更新()
        {
            new App.Overlay.OverlayForm().ShowDialog();
        }
        #region 环岛
        [功能(图标 = @"资源\功能.png", 功能名称 = "创建环岛或多面", 分隔符 = true, 排序 = 4, 相关网址 = "https://www.bilibili.com/video/av28006108/?p=18", 默认命令 = "hd")]
        public void 创建环岛面()
        {
            _创建环岛或多面(false);
        }
        [功能(图标 = @"资源\功能.png", 功能名称 = "创建环岛面和环岛内地块", 排序 = 5, 相关网址 = "https://www.bilibili.com/video/av28006108/?p=19", 默认命令 = "hdd")]
        public void 创建环岛和内环面()
        {
            _创建环岛或多面(true);
        }
        [功能(图标 = @"资源\功能.png", 功能名称 = "解散环岛或多面", 分隔符 = true, 排序 = 5.1, 相关网址 = "", 默认命令 = "jshd")]
        public void 解散环岛或多面()
        {
            // Count is reset to 0 and incremented for every matching group found on every selected
            // shape, while list holds only distinct group ids. The message reports list.Count, so
            // three selected shapes in one ring group give Count 3 but a message of 1.
            int Count = 1;
            void help(object o)
            {
                var objects = SkyGIS.o.e.sel.SelectObjsPolAll_("选择环岛、多面图形 进行 解散环岛", null, false);
                Count = 0;
                var list = new List<int>();
                objects.ForEach(p =>
                {
                    // The shape's group data is read before p.Groups is iterated.
                    p.ReadGroup(false);
                    foreach (var item in p.Groups)
                    {
                        GroupDat gd = item;

                        // Only groups whose Description is "环岛" are deleted, the same description
                        // that _创建环岛或多面 gives to the groups it creates.
                        if (gd.Description == "环岛")
                        {
                            if (list.Where(t => t == gd.group.Id.OldId).Count() == 0)
                            {
                                list.Add(gd.group.Id.OldId);
                            }
                            Count++;
                            gd.Del();
                        }
                    }
                });
                string tip = string.Format("解散环岛或多面成功，删除了{0}个闭合图线", list.Count);
                CoreSYS.Steep.SteepShow(tip);
                SkyGIS.o.e.sel.OutMsg(tip);
            }
            help(null);
        }
        /// <summary>
        /// Cases by selection: none returns; a single shape that is already grouped returns
        /// silently, otherwise shows a message; shapes from two or more existing groups are
        /// refused; one existing group takes the ungrouped shapes after confirmation; no existing
        /// group creates a new "环岛" group. When 创建地块 is true, the added shapes that the group's
        /// PolsDat reports as IsBody are copied.
        /// </summary>
        private void _创建环岛或多面(bool 创建地块 = true)
        {
            void help(object o)
            {
                List<ObjectId> copys = new List<ObjectId>();
                List<ObjectId> listobj = null;
                var list = SkyGIS.o.e.sel.SelectObjsPolAll_("请选择位置重叠的闭合图形", null, false);
                foreach (var item in list)
                {
                    // Every selected shape is raised to the top before any check, so this also
                    // happens when a later check stops the command.
                    Level.ToTop_(item.en.ObjectId);
                }
                if (list.Count == 0)
                {
                    return;
                }
                if (list.Count == 1)
                {
                    if (list[0].PolsGroup != null)
                    {
                        return;
                    }
                    // The message is queued through sRun.AddFunOne with 10 rather than shown
                    // directly.
                    SkyGIS.o.e.eve.sRun.AddFunOne(() =>
                    {
                        CoreSYS.Steep.SteepShow("区内只有一个图形,无法进行操作！");
                    }, 10);
                    return;
                }

                // Shapes already in a group are reduced to one entry per distinct PolsGroup.
                // Shapes A and B in group G1 plus C in G2 give two entries, so the command
                // refuses.
                var group = list.Where(p => p.PolsGroup != null).ToList();
                group = CoreSYS.LinqExp.Distinct(group, p => p.PolsGroup).ToList();
                if (group.Count > 1)
                {
                    SkyGIS.o.e.eve.sRun.AddFunOne(() =>
                    {
                        CoreSYS.Steep.SteepShow(StringTable.StringTable.GetStringByToken(33994));
                    }, 10);
                    return;
                }
                // Only ungrouped shapes are added to the target group; shapes already in it are
                // left as they are.
                var list2 = list.Where(p => p.PolsGroup == null).ToList();
                GroupDat g;
                if (group.Count == 1)
                {
                    g = group[0].PolsGroup;
                    // The whole selection already belongs to the single existing group, so there
                    // is nothing to add.
                    if (list2.Count == 0)
                    {
                        SkyGIS.o.e.eve.sRun.AddFunOne(() =>
                        {
                            CoreSYS.Steep.SteepShow(StringTable.StringTable.GetStringByToken(34046));
                        }, 10);
                        return;
                    }

                    // Declining the confirmation returns before the group or any shape is changed.
                    if (CoreSYS.OSEnvironment.ShowBox(string.Format("创建选择列表之外的闭合图形内的完全包围的实体图形为内环图形。\n如果未包围，则直接创建，确认继续？"), StringTable.StringTable.GetStringByToken(618)) == false)
                    {
                        return;
                    }
                    g.Add(list2);
                    if (创建地块)
                    {
                        // PolsDat is built after g.Add, so the IsBody test covers the newly added
                        // shapes.
                        PolsDat pd = PolsOp.GetPolsDat(g);
                        foreach (var item in list2)
                        {
                            if (!pd.IsBody(item))
                            {
                                continue;
                            }
                            copys.Add(item.en.ObjectId);
                        }
                    }
                }
                else
                {
                    // The new group is given the description "环岛", which the dissolve command
                    // filters on.
                    g = SkyGIS.o.d.gop.CreateGroup("创建的环岛组", true, "环岛");
                    g.Add(list2);
                    if (创建地块)
                    {
                        PolsDat pd = PolsOp.GetPolsDat(g);
                        foreach (var item in list2)
                        {
                            if (!pd.IsBody(item))
                            {
                                continue;
                            }
                            copys.Add(item.en.ObjectId);
                        }
                    }
                }
                // listobj starts with the ids of the whole selection; each copy's id is appended
                // inside the callback below.
                listobj = ObjDat.ListToObjectId(list);
                SkyGIS.o.t(t =>
                {
                    foreach (var id in copys)
                    {
                        var en = SkyGIS.o.CopyEntity_(id);
                        listobj.Add(en.ObjectId);
                    }
                });
                CoreSYS.Steep.SteepShow("创建环岛或多面成功！");
                SkyGIS.o.e.sel.OutMsg("创建环岛或多面成功！");
            }
            help(null);
        }
        [功能(图标 = @"资源\功能.png", 功能名称 = "什么是环岛", 排序 = 6, 默认命令 = "hdhelp")]
        public void 什么是环岛()
        {
            new HDForm().ShowDialog();
        }
        #endregion
        [功能(图标 = @"资源\功能.png", 功能名称 = "字段属性表", 排序 = 0.7, 相关网址 = "https://www.bilibili.com/video/av28006108/?p=39", 默认命令 = "sxb")]
        public void 字段属性表()
        {
            _字段属性表(false);
        }
        /// <summary>
        /// a is passed unchanged to ExcelEditView. A layer name left in SelLayerForm opens that
        /// layer directly; otherwise a layer dialog is shown. Both paths refuse layers with no
        /// objects and title the tab "图层信息-" plus the layer name.
        /// </summary>
        void _字段属性表(bool a)
        {
            void help(object o)
            {
                string LayName;
                SelectLayForm s;
                string name = SelectLayForm.SelLayerForm;
                // Cleared straight away, so the next call falls back to the dialog unless a value
                // is set again.
                SelectLayForm.SelLayerForm = "";
                if (name == "")
                {
                    s = new SelectLayForm(SkyGIS.o.d.layer.GetAllLayer(), "选择图层进行查看");
                }
                else
                {
                    LayName = name;
                    Layer layer = SkyGIS.o.d.layer.GetLayer(LayName);
                    var tab = string.Format("图层信息-{0}", layer.Name);

                    if (TabOpRight.tabView != null)
                    {
                        // An existing tab for this layer is only brought to the front and not
                        // rebuilt.
                        if (TabOpRight.tabView.SelectTab(tab))
                        {
                            return;
                        }
                    }
                    SkyGIS.o.e.sel.OutMsg("正在获取图层信息");
                    if (layer.ObjDats.objs.Count == 0)
                    {
                        CoreSYS.Steep.SteepShow("图层没有信息加载消息！");
                        return;
                    }
                    SkyGIS.o.e.sel.OutMsg("已直通图层之下的第一个信息加载消息！");

                    TabOpRight.AddTab(tab, new ExcelEditView(layer, a));
                    return;
                }
                s.ShowDialog();
                if (s.isOK)
                {
                    LayName = s.selText.Name;
                    string tab = string.Format("图层信息-{0}", LayName);
                    if (TabOpRight.tabView != null)
                    {
                        // In the dialog path an existing tab is closed and rebuilt, but only if
                        // its workbook is saved; if not, the user is asked to save and nothing
                        // more happens.
                        if (TabOpRight.tabView.SelectTab(tab))
                        {
                            // After SelectTab, the selected tab's control is taken as the
                            // ExcelEditView of that layer.
                            ExcelEditView e = TabOpRight.tabView.tabConX1.TabList[TabOpRight.tabView.tabConX1.SelectedIndex].con as ExcelEditView;
                            if (!e.officeOp1.Saved)
                            {
                                CoreSYS.Steep.SteepShowhd(e, "请点击保存按钮先存储数据");
                                return;
                            }
                            TabOpRight.tabView.CloseTab(tab);
                        }
                    }
                    SkyGIS.o.e.sel.OutMsg("正在获取图层信息");
                    // A layer with no objects gets a message instead of an empty table tab.
                    if (s.selText.ObjDats.objs.Count == 0)
                    {
                        CoreSYS.Steep.SteepShow("图层没有信息加载消息！");
                        return;
                    }
                    SkyGIS.o.e.sel.OutMsg("已直通图层之下的第一个信息加载消息！");
                    TabOpRight.AddTab(tab, new ExcelEditView(s.selText, a));
                }
            }
            help(null);
        }
        #endregion
        #region GIS 属性探查器
        [功能(图标 = @"资源\功能.png", 功能名称 = "属性探查器", 排序 = 0.8, 相关网址 = "", 开关项 = true, 默认命令 = "sxtc")]
        public void 属性探查器()
        {
            void help(object o)
            {
                // Each call flips the setting, saves it through AppContext.保存 and mirrors it into
                // the flag read by 是否启用属性探查器; the message shown depends on the new state.
                AppHost.AppContext.sx启用属性实时查看器 = !AppHost.AppContext.sx启用属性实时查看器;
                AppHost.AppContext.保存();
                LanriNex.FireSteep.CassHelp.isOffSXView = AppHost.AppContext.sx启用属性实时查看器;
                if (AppHost.AppContext.sx启用属性实时查看器)
                {
                    SkyGIS.o.e.sel.OutMsg("启用属性实时查看器！");
                }
                else
                {
                    SkyGIS.o.e.sel.OutMsg(StringTable.StringTable.GetStringByToken(28722));
                }
            }
            help(null);
        }
        /// <summary>
        /// Returns the flag mirrored from the saved setting in the constructor and in 属性探查器.
        /// </summary>
        public bool 是否启用属性探查器()
        {
            return LanriNex.FireSteep.CassHelp.isOffSXView;
        }
        #endregion
        #region SHP
        [功能(图标 = @"资源\功能.png", 功能名称 = "导出SHP", 排序 = 1, 相关网址 = "https://www.bilibili.com/video/av28006108/?p=2", 默认命令 = "dcshp")]
        public void 导出SHP()
        {
            string shpPath;
            void help(object o)
            {
                // A value taken from SelLayerForm is passed to OutShpForm's constructor; an empty
                // value opens the form without one. The static is cleared first, so the value is
                // used once.
                shpPath = LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm;
                LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm = "";
                if (shpPath == "")
                {
                    new OutShpForm().ShowDialog();
                    return;
                }
                new OutShpForm(shpPath).ShowDialog();
            }
            help(null);
        }
        [功能(图标 = @"资源\功能.png", 功能名称 = "导入SHP", 排序 = 2, 相关网址 = "https://www.bilibili.com/video/av28006108/?p=3", 默认命令 = "drshp")]
        public void 导入SHP()
        {
            string shpPath;
            void help(object o)
            {
                shpPath = LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm;
                LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm = "";
                // An empty value opens the import through OpenIn_ with a callback that shows its
                // dialog; otherwise OpenIn is called directly with the value taken from
                // SelLayerForm.
                if (shpPath == "")
                {
                    LanriNex.DatIO.OpenIn_(GisExp.shp, t =>
                    {
                        t.ShowDialog();
                    }, false, "");
                    return;
                }
                LanriNex.DatIO.OpenIn(GisExp.shp, false, shpPath);
            }
            help(null);
        }
        [功能(图标 = @"资源\功能.png", 功能名称 = "SHP批量合并", 排序 = 3, 分隔符 = true, 相关网址 = "https://www.bilibili.com/video/av28006108/?p=4", 默认命令 = "hbshp")]
        public void SHP批量合并()
        {
            new SkyGe.GisVer.ShpMergeForm().ShowDialog();
        }
        [功能(图标 = @"资源\功能.png", 功能名称 = "SHP批量平移(加带号)", 排序 = 3, 相关网址 = "https://www.bilibili.com/video/av28006108/?p=29", 默认命令 = "pyshp")]
        public void SHP批量平移()
        {
            new ShiftTools.ShiftShpForm().ShowDialog();
        }
        #endregion
    }
}
