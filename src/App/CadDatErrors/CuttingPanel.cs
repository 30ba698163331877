/*
 * Hosts a parcel-cutting panel for a CAD palette: a titled layer tree with filter and auto-load
 * check boxes, a row of buttons, and three context menus whose clicks go to handlers on this
 * class. The constructor builds the controls, then wires tree selection, mouse-down and check-box
 * events. RebuildLayerCache walks Catalog's parcels, buildings, groups and objects to refill the
 * per-layer field cache. Small nested helpers carry state into callbacks: one forwards each object
 * to label drawing with a stored configuration, one loads labels into a browse form, and one
 * matches objects by OldId.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using LandParcels;
using BuildingFloors;
using BuildingModel;
using RalvoDor._3输出.导航.MapForm;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;

namespace App.CadDatErrors
{
    internal partial class CuttingPanel : UserControl
    {
        /// <summary>出图：裁剪配置确认后画图（CutContext.DrawCutting）</summary>
        internal delegate void CutResult();

        /// <summary>
        /// InitializeComponent passes this container to the image list and to all three context
        /// menus, so they are owned through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ImageList iconList;
        private ContextMenuStrip NodeContextMenu;
        private ToolStripMenuItem expandAllMenuItem;
        private ToolStripSeparator treeMenuSeparator;
        private ToolStripMenuItem hideLayerMenuItem;
        private ToolStripMenuItem showLayerMenuItem;
        private ToolStripMenuItem renameLayerMenuItem;
        private ToolStripSeparator layerMenuSeparator;
        private ToolStripMenuItem deleteLayerMenuItem;
        private ToolStripMenuItem showFormMenuItem;
        private ToolStripSeparator panelMenuSeparator;
        private ToolStripMenuItem zoomToMenuItem;
        private ToolStripSeparator panelMenuSeparatorTwo;
        private ToolStripMenuItem clearMenuItem;
        private ContextMenuStrip PanelContextMenu;
        private ToolStripMenuItem panelMenuItem;
        private CoreUI.SkyTitlePanel titlePanel;
        private CoreUI.SkyTree layerTree;
        private CoreUI.SkyPanel RightPanel;
        private CheckBox FilterCheck;
        private CoreUI.SkyPanel LeftPanel;
        private CheckBox AutoLoadCheck;
        private Button MenuButton;
        private Button ToolButton;
        private Button PinButton;
        private ContextMenuStrip OptionsMenu;
        private ToolStripMenuItem nodeExpandMenuItem;
        private ToolStripMenuItem nodeCollapseMenuItem;
        private ToolStripMenuItem nodeRemoveMenuItem;

        /// <summary>宗地、幢、户的结构（标注引擎的结果）</summary>
        public ParcelLabeling.BoundaryBuilder Catalog;
        /// <summary>承载本面板的 CAD 面板集</summary>
        public Autodesk.AutoCAD.Windows.PaletteSet Palette;
        /// <summary>最近一次收集的（选中的）宗地</summary>
        public List<ParcelBuilding> CurrentItems = new List<ParcelBuilding>();
        public List<TreeNode> CollectedNodes = new List<TreeNode>();
        /// <summary>为 true 时下一个命令作用于全部宗地（点“全部”按钮后）；在树上按下鼠标时复位</summary>
        public bool IsRefreshPending;
        /// <summary>0 全部，1 按标签筛选，2 按图上所选</summary>
        public int LoadMode;
        /// <summary>图上所选对象的 OldId</summary>
        public Dictionary<int, int> idMap = new Dictionary<int, int>();
        /// <summary>各图层的字段缓存（注记与出图配置可选的字段）</summary>
        zdCachOp layerCache = new zdCachOp();
        /// <summary>
        /// RebuildLayerCache clears this flag whenever it replaces the cache.
        /// </summary>
        bool isInitialized;
        // 出图时选的对象：全部、起始图框、终止图框、中间对象、点取的点
        public List<ObjectId> objectIds;
        public ObjDat selectedObject;
        public ObjDat currentObject;
        public List<ObjDat> middleObjs;
        public BoundaryPoint pickPoint;

        public CuttingPanel()
        {
            // This call must come first, because every control field stays null until
            // InitializeComponent creates it.
            InitializeComponent();
            layerTree.isSels = true;
            layerTree.AfterSelect += (s, e) =>
            {
                // A selection change calls ProcessSelectedNode only while FilterCheck is ticked;
                // otherwise selecting a node does nothing here.
                if (IsChecked(FilterCheck)) ProcessSelectedNode();
            };
            BindMouseDown(layerTree, new MouseEventHandler(OnMouseDownReset));
            // The stored flag is loaded before the CheckedChanged handler is bound, so setting
            // this initial value does not call SaveLocateSettings.
            FilterCheck.Checked = RalvoDor.AppHost.AppContext.is预览_开启定位;
            BindCheckedChanged(FilterCheck, new EventHandler(SaveLocateSettings));
            AutoLoadCheck.CheckedChanged += HandleRefreshRequest;
        }

        /// <summary>按当前宗地结构重建字段缓存</summary>
        internal void RebuildLayerCache()
        {
            // The old cache is replaced by a fresh instance rather than emptied, and isInitialized
            // is reset so the new cache counts as not ready.
            layerCache = new zdCachOp();
            isInitialized = false;
            // Catalog must be set before this runs. Each parcel, then each of its buildings, then
            // every object in each building's groups adds its layer and Lab. For example, a parcel
            // with one building whose groups hold two objects makes four Add calls.
            foreach (ParcelBuilding item in Catalog.Parcels)
            {
                layerCache.Add(item.ParcelObject.en.Layer, item.ParcelObject.Lab, false);
                foreach (BuildingModel2 building in item.Buildings)
                {
                    layerCache.Add(building.ObjData.en.Layer, building.ObjData.Lab, false);
                    foreach (BuildingGroup group in building.Entries)
                    {
                        foreach (ObjDat obj in group.GetAllObjects())
                        {
                            layerCache.Add(obj.en.Layer, obj.Lab, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any argument that is not an ObjDat throws InvalidCastException.
        /// </summary>
        internal static object GetLayerName(object a)
        {
            return ((ObjDat)a).layerName;
        }

        internal static ObjectId GetObjectId(object a)
        {
            // The argument is cast to DBObject, so anything else throws.
            return ((DBObject)a).ObjectId;
        }

        void SetPanelDirection(CoreUI.SkyTitlePanel panel, CoreUI.Direction d)
        {
            panel.direction = d;
        }

        void SetTitleHeight(CoreUI.SkyTitlePanel panel, int h)
        {
            panel.TitleHeight = h;
        }

        void SetTitleBackColor(CoreUI.SkyTitlePanel panel, Color c)
        {
            panel.内容填充颜色 = c;
        }

        void SetTitleOption(CoreUI.SkyTitlePanel panel, bool b)
        {
            panel.是否自动颜色 = b;
        }

        void SetTitleBarColor(CoreUI.SkyTitlePanel panel, Color c)
        {
            panel.标题填充颜色 = c;
        }

        Color GetSelectedNodeBackColor()
        {
            // This colour is paired with HighlightText on treeNode6, so the root node first
            // appears highlighted.
            return SystemColors.Highlight;
        }

        Color GetLeftPanelBackColor()
        {
            return SystemColors.Control;
        }

        partial class DelegateCache
        {
            /// <summary>
            /// A single shared instance, created once.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();
        }

        /// <summary>注记：对每个对象按注记配置画注记</summary>
        private sealed class ConfigContext
        {
            public CuttingPanel Owner;
            public SkyEngin.ZJConf conf;

            /// <summary>
            /// Owner and conf must be assigned first; the object goes straight to BuildLabelDraws
            /// with the stored configuration.
            /// </summary>
            internal void ProcessObject(ObjDat obj)
            {
                Owner.BuildLabelDraws(obj, conf);
            }
        }

        /// <summary>出图配置窗口要求浏览标签时：标签浏览窗口显示对象的标签</summary>
        private sealed class LabBrowser
        {
            public CoreSYS2.AreaReport3 obj;
            public LanriNex.CADBase.Tool.ZJDraw.MapForm.LabBrowseForm form;

            /// <summary>
            /// This has an event-handler signature; form and obj must be set before the event
            /// fires.
            /// </summary>
            internal void OnLabLoad(object sender, EventArgs e)
            {
                form.labView1.LoadLab(obj);
            }
        }

        /// <summary>同一图元（OldId 相同）的对象</summary>
        private sealed class ObjectFilter
        {
            public ObjDat temObj;

            internal bool IsSameObject(ObjDat x)
            {
                // Both entities go through GetObjectId, so each en must be a DBObject. Two objects
                // match when their OldId values are equal, which lets this method serve as a
                // predicate.
                return GetObjectId(x.en).OldId == GetObjectId(temObj.en).OldId;
            }
        }

        private sealed partial class CutContext
        {
            static void ReadVersion(ObjDat obj, bool again)
            {
                obj.ReadVer_(again);
            }

            static void ReadZoneDetail(ObjDat obj, bool again)
            {
                obj.ReadZD_(again);
            }

            /// <summary>图层 layer（或它转义后的名 converted）是否在所列图层中</summary>
            static bool IsCurrent(List<string> layers, string layer, string converted)
            {
                // A null list yields false instead of throwing, and either the raw name or the
                // converted name counts as a match.
                return layers != null && (layers.Contains(layer) || layers.Contains(converted));
            }
        }

        /// <summary>
        /// The button row is 33 pixels high. MenuButton sits at x 0 with width 44, LeftPanel at 43
        /// with width 96, RightPanel at 138 with width 60, and ToolButton at 197 with width 44,
        /// each overlapping the one before by a pixel. PinButton sits at 464 with width 45 and is
        /// anchored right, so it ends at the 509-pixel edge. layerTree starts at y 33, just below
        /// the row, and is anchored on all four sides.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(41004));
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(48846));
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(41044), new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(41054));
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(40994));
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(2682), new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode4,
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(2692));
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(41014));
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(41024));
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(41034));
            this.iconList = new System.Windows.Forms.ImageList(this.components);
            this.NodeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.expandAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.hideLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layerMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.deleteLayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showFormMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.zoomToMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMenuSeparatorTwo = new System.Windows.Forms.ToolStripSeparator();
            this.clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PanelContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.layerTree = new CoreUI.SkyTree();
            this.RightPanel = new CoreUI.SkyPanel();
            this.FilterCheck = new System.Windows.Forms.CheckBox();
            this.LeftPanel = new CoreUI.SkyPanel();
            this.AutoLoadCheck = new System.Windows.Forms.CheckBox();
            this.MenuButton = new System.Windows.Forms.Button();
            this.ToolButton = new System.Windows.Forms.Button();
            this.PinButton = new System.Windows.Forms.Button();
            this.OptionsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.nodeExpandMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeCollapseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeRemoveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NodeContextMenu.SuspendLayout();
            this.PanelContextMenu.SuspendLayout();
            this.titlePanel.SuspendLayout();
            this.RightPanel.SuspendLayout();
            this.LeftPanel.SuspendLayout();
            this.OptionsMenu.SuspendLayout();
            this.SuspendLayout();
            //
            // iconList
            //
            this.iconList.TransparentColor = System.Drawing.Color.Transparent;
            //
            // NodeContextMenu
            //
            this.NodeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.expandAllMenuItem,
            this.treeMenuSeparator,
            this.hideLayerMenuItem,
            this.showLayerMenuItem,
            this.renameLayerMenuItem,
            this.layerMenuSeparator,
            this.deleteLayerMenuItem,
            this.showFormMenuItem,
            this.panelMenuSeparator,
            this.zoomToMenuItem,
            this.panelMenuSeparatorTwo,
            this.clearMenuItem});
            this.NodeContextMenu.Name = StringTable.StringTable.GetStringByToken(48988);
            this.NodeContextMenu.Size = new System.Drawing.Size(161, 226);
            //
            // expandAllMenuItem
            //
            this.expandAllMenuItem.Name = StringTable.StringTable.GetStringByToken(5180);
            this.expandAllMenuItem.Size = new System.Drawing.Size(160, 22);
            this.expandAllMenuItem.Text = StringTable.StringTable.GetStringByToken(49026);
            this.expandAllMenuItem.Click += new System.EventHandler(this.OnConfirmClick);
            //
            // treeMenuSeparator
            //
            this.treeMenuSeparator.Name = StringTable.StringTable.GetStringByToken(5270);
            this.treeMenuSeparator.Size = new System.Drawing.Size(157, 6);
            //
            // hideLayerMenuItem
            //
            this.hideLayerMenuItem.Name = StringTable.StringTable.GetStringByToken(49038);
            this.hideLayerMenuItem.Size = new System.Drawing.Size(160, 22);
            this.hideLayerMenuItem.Text = StringTable.StringTable.GetStringByToken(47738);
            this.hideLayerMenuItem.Click += new System.EventHandler(this.OnSecondMenuClick);
            //
            // showLayerMenuItem
            //
            this.showLayerMenuItem.Name = StringTable.StringTable.GetStringByToken(49086);
            this.showLayerMenuItem.Size = new System.Drawing.Size(160, 22);
            this.showLayerMenuItem.Text = StringTable.StringTable.GetStringByToken(47726);
            this.showLayerMenuItem.Click += new System.EventHandler(this.OnFirstMenuClick);
            //
            // renameLayerMenuItem
            //
            this.renameLayerMenuItem.Name = StringTable.StringTable.GetStringByToken(49136);
            this.renameLayerMenuItem.Size = new System.Drawing.Size(160, 22);
            this.renameLayerMenuItem.Text = StringTable.StringTable.GetStringByToken(47748);
            this.renameLayerMenuItem.Click += new System.EventHandler(this.OnThirdMenuClick);
            //
            // layerMenuSeparator
            //
            this.layerMenuSeparator.Name = StringTable.StringTable.GetStringByToken(6546);
            this.layerMenuSeparator.Size = new System.Drawing.Size(157, 6);
            //
            // deleteLayerMenuItem
            //
            this.deleteLayerMenuItem.Name = StringTable.StringTable.GetStringByToken(49188);
            this.deleteLayerMenuItem.Size = new System.Drawing.Size(160, 22);
            this.deleteLayerMenuItem.Text = StringTable.StringTable.GetStringByToken(47962);
            this.deleteLayerMenuItem.Click += new System.EventHandler(this.OnEditMenuClick);
            //
            // showFormMenuItem
            //
            this.showFormMenuItem.Name = StringTable.StringTable.GetStringByToken(49236);
            this.showFormMenuItem.Size = new System.Drawing.Size(160, 22);
            this.showFormMenuItem.Text = StringTable.StringTable.GetStringByToken(47980);
            this.showFormMenuItem.Click += new System.EventHandler(this.OnShowFormClick);
            //
            // panelMenuSeparator
            //
            this.panelMenuSeparator.Name = StringTable.StringTable.GetStringByToken(5410);
            this.panelMenuSeparator.Size = new System.Drawing.Size(157, 6);
            this.panelMenuSeparator.Visible = false;
            //
            // zoomToMenuItem
            //
            this.zoomToMenuItem.Name = StringTable.StringTable.GetStringByToken(49280);
            this.zoomToMenuItem.Size = new System.Drawing.Size(160, 22);
            this.zoomToMenuItem.Text = StringTable.StringTable.GetStringByToken(49332);
            this.zoomToMenuItem.Click += new System.EventHandler(this.OnCutCommandClick);
            //
            // panelMenuSeparatorTwo
            //
            this.panelMenuSeparatorTwo.Name = StringTable.StringTable.GetStringByToken(42712);
            this.panelMenuSeparatorTwo.Size = new System.Drawing.Size(157, 6);
            //
            // clearMenuItem
            //
            this.clearMenuItem.Name = StringTable.StringTable.GetStringByToken(49350);
            this.clearMenuItem.Size = new System.Drawing.Size(160, 22);
            this.clearMenuItem.Text = StringTable.StringTable.GetStringByToken(49398);
            this.clearMenuItem.Click += new System.EventHandler(this.OnShowLinksClick);
            //
            // PanelContextMenu
            //
            this.PanelContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.panelMenuItem});
            this.PanelContextMenu.Name = StringTable.StringTable.GetStringByToken(48988);
            this.PanelContextMenu.Size = new System.Drawing.Size(101, 26);
            //
            // panelMenuItem
            //
            this.panelMenuItem.Name = StringTable.StringTable.GetStringByToken(49412);
            this.panelMenuItem.Size = new System.Drawing.Size(100, 22);
            this.panelMenuItem.Text = StringTable.StringTable.GetStringByToken(49454);
            this.panelMenuItem.Click += new System.EventHandler(this.OnLayerTreeAfterSelect);
            //
            // titlePanel
            //
            this.titlePanel.aliType = CoreUI.AliType.Center;
            this.titlePanel.AllCon = this.layerTree;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.RightPanel);
            this.titlePanel.Controls.Add(this.LeftPanel);
            this.titlePanel.Controls.Add(this.MenuButton);
            this.titlePanel.Controls.Add(this.ToolButton);
            this.titlePanel.Controls.Add(this.PinButton);
            this.titlePanel.Controls.Add(this.layerTree);
            this.SetPanelDirection(this.titlePanel, CoreUI.Direction.Horizontal);
            this.titlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = StringTable.StringTable.GetStringByToken(2772);
            this.titlePanel.Size = new System.Drawing.Size(509, 504);
            this.titlePanel.TabIndex = 0;
            this.SetTitleHeight(this.titlePanel, 32);
            this.titlePanel.TitleText = "";
            this.SetTitleBackColor(this.titlePanel, System.Drawing.Color.FromArgb(250, 250, 250));
            this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 128, 0);
            this.SetTitleOption(this.titlePanel, false);
            this.SetTitleBarColor(this.titlePanel, System.Drawing.Color.FromArgb(230, 230, 230));
            this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            //
            // layerTree
            //
            this.layerTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.layerTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            treeNode1.Name = StringTable.StringTable.GetStringByToken(41004);
            treeNode1.Text = StringTable.StringTable.GetStringByToken(41004);
            treeNode2.Name = StringTable.StringTable.GetStringByToken(48846);
            treeNode2.Text = StringTable.StringTable.GetStringByToken(48846);
            treeNode3.Name = StringTable.StringTable.GetStringByToken(41044);
            treeNode3.Text = StringTable.StringTable.GetStringByToken(41044);
            treeNode4.Name = StringTable.StringTable.GetStringByToken(41054);
            treeNode4.Text = StringTable.StringTable.GetStringByToken(41054);
            treeNode5.Name = StringTable.StringTable.GetStringByToken(40994);
            treeNode5.Text = StringTable.StringTable.GetStringByToken(40994);
            treeNode6.BackColor = this.GetSelectedNodeBackColor();
            treeNode6.ForeColor = System.Drawing.SystemColors.HighlightText;
            treeNode6.Name = StringTable.StringTable.GetStringByToken(2682);
            treeNode6.Text = StringTable.StringTable.GetStringByToken(2682);
            this.layerTree.BseSelectedNode = treeNode6;
            this.layerTree.ImageIndex = 0;
            this.layerTree.ImageList = this.iconList;
            this.layerTree.ItemHeight = 21;
            this.layerTree.Location = new System.Drawing.Point(1, 33);
            this.layerTree.Name = StringTable.StringTable.GetStringByToken(2834);
            treeNode7.Name = StringTable.StringTable.GetStringByToken(2692);
            treeNode7.Text = StringTable.StringTable.GetStringByToken(2692);
            treeNode8.Name = StringTable.StringTable.GetStringByToken(41014);
            treeNode8.Text = StringTable.StringTable.GetStringByToken(41014);
            treeNode9.Name = StringTable.StringTable.GetStringByToken(41024);
            treeNode9.Text = StringTable.StringTable.GetStringByToken(41024);
            treeNode10.Name = StringTable.StringTable.GetStringByToken(41034);
            treeNode10.Text = StringTable.StringTable.GetStringByToken(41034);
            this.layerTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10});
            this.layerTree.SelectedImageIndex = 0;
            this.layerTree.Size = new System.Drawing.Size(507, 470);
            this.layerTree.TabIndex = 0;
            //
            // RightPanel
            //
            this.RightPanel.BackColor = System.Drawing.SystemColors.Control;
            this.RightPanel.ColorBK = System.Drawing.Color.FromArgb(0, 0, 0);
            this.RightPanel.Controls.Add(this.FilterCheck);
            this.RightPanel.Location = new System.Drawing.Point(138, 0);
            this.RightPanel.Name = StringTable.StringTable.GetStringByToken(778);
            this.RightPanel.Size = new System.Drawing.Size(60, 33);
            this.RightPanel.TabIndex = 7;
            //
            // FilterCheck
            //
            this.FilterCheck.AutoSize = true;
            this.FilterCheck.BackColor = System.Drawing.SystemColors.Control;
            this.FilterCheck.Location = new System.Drawing.Point(7, 9);
            this.FilterCheck.Name = StringTable.StringTable.GetStringByToken(7152);
            this.FilterCheck.Size = new System.Drawing.Size(48, 16);
            this.FilterCheck.TabIndex = 5;
            this.FilterCheck.Text = StringTable.StringTable.GetStringByToken(15506);
            this.FilterCheck.UseVisualStyleBackColor = false;
            //
            // LeftPanel
            //
            this.LeftPanel.BackColor = this.GetLeftPanelBackColor();
            this.LeftPanel.ColorBK = System.Drawing.Color.FromArgb(0, 0, 0);
            this.LeftPanel.Controls.Add(this.AutoLoadCheck);
            this.LeftPanel.Location = new System.Drawing.Point(43, 0);
            this.LeftPanel.Name = StringTable.StringTable.GetStringByToken(4210);
            this.LeftPanel.Size = new System.Drawing.Size(96, 33);
            this.LeftPanel.TabIndex = 6;
            //
            // AutoLoadCheck
            //
            this.AutoLoadCheck.AutoSize = true;
            this.AutoLoadCheck.BackColor = System.Drawing.SystemColors.Control;
            this.AutoLoadCheck.Location = new System.Drawing.Point(7, 9);
            this.AutoLoadCheck.Name = StringTable.StringTable.GetStringByToken(1414);
            this.AutoLoadCheck.Size = new System.Drawing.Size(84, 16);
            this.AutoLoadCheck.TabIndex = 5;
            this.AutoLoadCheck.Text = StringTable.StringTable.GetStringByToken(49462);
            this.AutoLoadCheck.UseVisualStyleBackColor = false;
            //
            // MenuButton
            //
            this.MenuButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.MenuButton.Location = new System.Drawing.Point(0, 0);
            this.MenuButton.Name = StringTable.StringTable.GetStringByToken(358);
            this.MenuButton.Size = new System.Drawing.Size(44, 33);
            this.MenuButton.TabIndex = 4;
            this.MenuButton.Text = StringTable.StringTable.GetStringByToken(3324);
            this.MenuButton.UseVisualStyleBackColor = true;
            this.MenuButton.Click += new System.EventHandler(this.OnCloseClick);
            //
            // ToolButton
            //
            this.ToolButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ToolButton.Location = new System.Drawing.Point(197, 0);
            this.ToolButton.Name = StringTable.StringTable.GetStringByToken(1462);
            this.ToolButton.Size = new System.Drawing.Size(44, 33);
            this.ToolButton.TabIndex = 3;
            this.ToolButton.Text = StringTable.StringTable.GetStringByToken(49476);
            this.ToolButton.UseVisualStyleBackColor = true;
            this.ToolButton.Click += new System.EventHandler(this.ShowOptionsMenu);
            //
            // PinButton
            //
            this.PinButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.PinButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PinButton.Location = new System.Drawing.Point(464, 0);
            this.PinButton.Name = StringTable.StringTable.GetStringByToken(384);
            this.PinButton.Size = new System.Drawing.Size(45, 33);
            this.PinButton.TabIndex = 2;
            this.PinButton.Text = StringTable.StringTable.GetStringByToken(47972);
            this.PinButton.UseVisualStyleBackColor = true;
            this.PinButton.Click += new System.EventHandler(this.OnRefreshClick);
            //
            // OptionsMenu
            //
            this.OptionsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nodeExpandMenuItem,
            this.nodeCollapseMenuItem,
            this.nodeRemoveMenuItem});
            this.OptionsMenu.Name = StringTable.StringTable.GetStringByToken(48988);
            this.OptionsMenu.Size = new System.Drawing.Size(125, 70);
            //
            // nodeExpandMenuItem
            //
            this.nodeExpandMenuItem.Name = StringTable.StringTable.GetStringByToken(49484);
            this.nodeExpandMenuItem.Size = new System.Drawing.Size(124, 22);
            this.nodeExpandMenuItem.Text = StringTable.StringTable.GetStringByToken(49524);
            this.nodeExpandMenuItem.Click += new System.EventHandler(this.OnLabEditClick);
            //
            // nodeCollapseMenuItem
            //
            this.nodeCollapseMenuItem.Name = StringTable.StringTable.GetStringByToken(49536);
            this.nodeCollapseMenuItem.Size = new System.Drawing.Size(124, 22);
            this.nodeCollapseMenuItem.Text = StringTable.StringTable.GetStringByToken(49582);
            this.nodeCollapseMenuItem.Click += new System.EventHandler(this.OnMapSelectionClick);
            //
            // nodeRemoveMenuItem
            //
            this.nodeRemoveMenuItem.Name = StringTable.StringTable.GetStringByToken(49594);
            this.nodeRemoveMenuItem.Size = new System.Drawing.Size(124, 22);
            this.nodeRemoveMenuItem.Text = StringTable.StringTable.GetStringByToken(49640);
            this.nodeRemoveMenuItem.Click += new System.EventHandler(this.OnResetClick);
            //
            // CuttingPanel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.titlePanel);
            this.Name = StringTable.StringTable.GetStringByToken(49652);
            this.Size = new System.Drawing.Size(509, 504);
            this.NodeContextMenu.ResumeLayout(false);
            this.PanelContextMenu.ResumeLayout(false);
            this.titlePanel.ResumeLayout(false);
            this.RightPanel.ResumeLayout(false);
            this.RightPanel.PerformLayout();
            this.LeftPanel.ResumeLayout(false);
            this.LeftPanel.PerformLayout();
            this.OptionsMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
