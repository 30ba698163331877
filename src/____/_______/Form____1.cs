using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

using LanriNex.Engine.DatError;
using SkyGe.GisBase;
using SkyGIS.Engine;
using SkyGIS.Engine.CadDatOp;
using GisMath;
using RalvoDor;
using CadDataOps;
using CadAnnotations;
using Autodesk.AutoCAD.Windows;

using DatErrorSelection;
using StringTable;

namespace Cad.Sky.Forms
{
    internal partial class EntitySelectionForm
    {
        List<EntityBinding> bindings;
        List<ObjectId> objectIds;
        NodeItem rootNode;
        ViewCon viewCon;
        Button runButton;
        Button auxButton;
        List<NodeItem> nodes;
        void OnCloseClick(object a, EventArgs b)
        {
            RunCommand(new LanriNex.CmdFun(CloseCommand));
        }

        void OnRunClick(object a, EventArgs b)
        {
            NodeSelectionForm gp = new NodeSelectionForm(nodes);
            gp.ShowDialog();
            if (gp.Accepted)
            {
                runButton.Enabled = false;
                runButton.Text = StringTable.StringTable.GetStringByToken(15158);
                RunCommand(new LanriNex.CmdFun(sel线路));
            }
        }
        void CloseCommand(object a)
        {
            TransactionHost.读写(new TransactionHost.ReadWriteFunction(CloseView));
        }
        void CloseView(事务存取 a)
        {
            CloseWindow(viewCon.Winx);
            Lfi31B837l(false);
        }
        void sel线路(object a)
        {
            TransactionHost.读写(new TransactionHost.ReadWriteFunction(逆时针化));
        }
        void 逆时针化(事务存取 a)
        {
            for (int i = 0; i < 3; i++)
            {
                foreach (NodeItem qq in nodes)
                {
                    if (qq != null)
                    {
                        qq.RunXF();
                    }
                }
            }
            RunNode(rootNode);
            foreach (NodeItem qq in nodes)
            {
                ObjListExtensions.ForEachWithProgress(qq.tagObjs, StringTable.StringTable.GetStringByToken(15170), GisGeometryHelper.SecondaryGisHelper ?? (GisGeometryHelper.SecondaryGisHelper = new ObjListExtensions.ObjAction(GisGeometryHelper.Instance.MergeObject)), 100, true);
            }
            SkyGIS.o.e.sel.OutMsg(StringTable.StringTable.GetStringByToken(15188));
            runButton.Click -= OnRunClick;
            CloseWindow(viewCon.Winx);
            Lfi31B837l(false);
        }

        internal static object GetMemory()
        {
            return AppHost.AppContext;
        }

        internal static DialogResult ShowFormDialog(object a)
        {
            return ((Form)a).ShowDialog();
        }

        internal static object ToArray3(object a)
        {
            return ((List<string>)a).ToArray();
        }

        internal static object GetEntity(ObjectId a, OpenMode b)
        {
            return SkyGIS.o.GetEn_(a, b);
        }

        internal static ObjectId GetObjectId(object a)
        {
            return ((DBObject)a).ObjectId;
        }

        internal static int GetColorIndex(object a)
        {
            return ((Entity)a).ColorIndex;
        }

        internal static object GetEntityData(object a)
        {
            return ((ObjDat)a).en;
        }

        internal static void SetColorIndex(object a, int b)
        {
            ((Entity)a).ColorIndex = b;
        }

        internal static void ReadVersion(object a, bool b)
        {
            ((ObjDat)a).ReadVer_(b);
        }

        internal static object GetProject()
        {
            return AppHost.AppContext;
        }

        internal static int GetCount(object a)
        {
            return ((List<ObjDat>)a).Count;
        }

        internal static void OutText(object a)
        {
            SkyGIS.o.OutText((string)a);
        }

        internal static void SendCommand(object a, object b)
        {
            cad.sc((string)a, (object[])b);
        }

        internal static object GetVersionData(object a)
        {
            return ((ObjVer)a).g;
        }

        internal static double GetArea(object a)
        {
            return ((GeoAPI.Geometries.IGeometry)a).Area;
        }

        internal static bool PointInGeometry(object a, object b)
        {
            return GisSelect.PointInGeometry((BoundaryPoint)a, (BoundaryPoint[])b);
        }

        internal static void ClearNodes(object a)
        {
            ((List<NodeItem>)a).Clear();
        }

        internal static object FormatString(object a, object b)
        {
            return string.Format((string)a, b);
        }

        internal static void ShowLayers(object a, object b)
        {
            ((图层管理器)a).显示((string[])b);
        }

        internal static void SetWidth(object a, int b)
        {
            ((Control)a).Width = b;
        }

        internal static void ResetButton(object a)
        {
            TopologyCheck.TopologyCheckForm.AttachButtonTip((Button)a);
        }

        internal static object FormatArgs(object a, object b)
        {
            return string.Format((string)a, (object[])b);
        }

        internal static object GetText(object a)
        {
            return ((Control)a).Text;
        }

        internal static Color GetForestGreen()
        {
            return Color.ForestGreen;
        }

        internal static void SetBackColor(object a, Color b)
        {
            ((Control)a).BackColor = b;
        }

        internal static void SetForeColor(object a, Color b)
        {
            ((Control)a).ForeColor = b;
        }

        internal static void RunCommand(object a)
        {
            SkyGIS.o.RunCmdT_One((LanriNex.CmdFun)a);
        }

        internal static void SetEnabled(object a, bool b)
        {
            ((Control)a).Enabled = b;
        }

        internal static void CloseWindow(object a)
        {
            ((Autodesk.AutoCAD.Windows.Window)a).Close();
        }

        internal static void RunNode(object a)
        {
            ((NodeItem)a).RunXF();
        }

        private sealed class EntitySorter
        {
            public List<ObjDat> qsx闭合;
            public List<ObjDat> qsx未闭合;
            public List<ObjDat> allqsxPolyline;
            public List<ObjDat> zsw装饰物;
            public List<ObjDat> fw闭合;
            public List<ObjDat> fw未闭合;
            public List<ObjDat> fw全部非闭合包含直线;
            public List<ObjDat> fw全部;
            public List<ObjDat> fw全部包含直线;
            public List<ObjDat> allfwPolyline;
            public List<ObjDat> fw文本;
            public EntitySelectionForm Owner;
            public LanriNex.CmdFun CommandCache;
            internal void SortPolygon(ObjDat obj) {
                if (obj.type.typeCAD == CadObjType.多段线)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    if (obj.ver.isClosed)
                    {
                        qsx闭合.Add(obj);
                    }
                    else
                    {
                        qsx未闭合.Add(obj);
                    }
                    allqsxPolyline.Add(obj);
                    return;
                }
            }
            internal void SortFrame(ObjDat obj) {
                if (obj.type.typeCAD == CadObjType.多段线)
                {
                    obj.ReadVer_(false);
                    ReadZoneData(obj, false);
                    if (obj.ver.isClosed)
                    {
                        if ((obj.zd.CASS码_完整) != "")
                        {
                            RalvoDor.jzw建筑物 a = (jzw建筑物)((记忆)GetMemoryObject()).jz建筑.Get取建筑物(obj.zd.CASS码_完整);
                            if (a != null && !IsEqual(a.lx类型, jzwType.房屋) && !IsEqual(a.lx类型, jzwType.房屋附属))
                            {
                                zsw装饰物.Add(obj);
                            }
                        }
                        fw闭合.Add(obj);
                    }
                    else
                    {
                        fw未闭合.Add(obj);
                        fw全部非闭合包含直线.Add(obj);
                    }
                    fw全部.Add(obj);
                    fw全部包含直线.Add(obj);
                    allfwPolyline.Add(obj);
                    return;
                }
                else if (obj.type.typeCAD == CadObjType.线)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    fw全部包含直线.Add(obj);
                    fw全部非闭合包含直线.Add(obj);
                    return;
                }
                if (obj.type.typeCAD == CadObjType.文本)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    fw文本.Add(obj);
                }
            }
            internal void RunEntityCommand() { SkyGIS.o.RunCmdT_One(CommandCache ?? (CommandCache = new LanriNex.CmdFun(ColorEntities))); }
            internal void ColorEntities(object z){
                Entity a0;
                foreach (var v in Owner.bindings)
                {
                    a0 = (Entity)GetEntityById(v.TargetId, OpenMode.ForWrite);
                    if (a0 != null)
                    {
                        SetColor(a0, v.Ordinal);
                    }
                }
            }

            internal static void ReadZoneData(object a, bool b)
            {
                ((ObjDat)a).ReadZD_(b);
            }

            internal static object GetCassCode(object a)
            {
                return ((ObjZD)a).CASS码_完整;
            }

            internal static bool IsDifferent(object a, object b)
            {
                return (string)a != (string)b;
            }

            internal static object GetMemoryObject()
            {
                return AppHost.AppContext;
            }

            internal static object GetBuilding(object a, object b)
            {
                return ((jz建筑)a).Get取建筑物((string)b);
            }

            internal static bool IsEqual(object a, object b)
            {
                return (string)a == (string)b;
            }

            internal static void ReadVersionOf(object a, bool b)
            {
                ((ObjDat)a).ReadVer_(b);
            }

            internal static object GetEntityById(ObjectId a, OpenMode b)
            {
                return SkyGIS.o.GetEn_(a, b);
            }

            internal static void SetColor(object a, int b)
            {
                ((Entity)a).ColorIndex = b;
            }
        }

        private sealed class LayerFilter
        {
            public Entity TargetEntity;
            internal bool IsOnLayer(string t)
            {
                return t == TargetEntity.Layer;
            }

            internal bool IsOnLayerName(string t)
            {
                return (string)TargetEntity.Layer == t;
            }

            internal static object GetLayerName(object a)
            {
                return ((Entity)a).Layer;
            }
        }
    }
}
