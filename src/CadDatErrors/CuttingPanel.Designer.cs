using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using LandParcels;
using BuildingFloors;
using BuildingModel;
using RalvoDor._3输出.导航.MapForm;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;

namespace App.CadDatErrors
{
    /// <summary>出图面板的字段、构造与各部分共用的小方法（原设计器文件缺失，由各部分及其调用者写出）</summary>
    internal partial class CuttingPanel : UserControl
    {
        /// <summary>出图：裁剪配置确认后画图（CutContext.DrawCutting）</summary>
        internal delegate void CutResult();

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
        bool isInitialized;
        // 出图时选的对象：全部、起始图框、终止图框、中间对象、点取的点
        public List<ObjectId> objectIds;
        public ObjDat selectedObject;
        public ObjDat currentObject;
        public List<ObjDat> middleObjs;
        public BoundaryPoint pickPoint;

        public CuttingPanel()
        {
            InitializeComponent();
            layerTree.isSels = true;
            layerTree.AfterSelect += (s, e) => ProcessSelectedNode();
            BindMouseDown(layerTree, new MouseEventHandler(OnMouseDownReset));
            FilterCheck.Checked = RalvoDor.AppHost.AppContext.is预览_开启定位;
            BindCheckedChanged(FilterCheck, new EventHandler(SaveLocateSettings));
            AutoLoadCheck.CheckedChanged += HandleRefreshRequest;
        }

        /// <summary>按当前宗地结构重建字段缓存</summary>
        internal void RebuildLayerCache()
        {
            layerCache = new zdCachOp();
            isInitialized = false;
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

        internal static object GetLayerName(object a)
        {
            return ((ObjDat)a).layerName;
        }

        internal static ObjectId GetObjectId(object a)
        {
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
            return SystemColors.Highlight;
        }

        Color GetLeftPanelBackColor()
        {
            return SystemColors.Control;
        }

        partial class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();
        }

        /// <summary>注记：对每个对象按注记配置画注记</summary>
        private sealed class ConfigContext
        {
            public CuttingPanel Owner;
            public SkyEngin.ZJConf conf;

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
                return layers != null && (layers.Contains(layer) || layers.Contains(converted));
            }
        }
    }
}
