using GisVer = SkyGe.GisVer;
namespace App.Export
{
    using AreaReporting2;
    using CadLabeling;
    using Cadastre.Parcel;
    using CoreSYS;
    using CoreUI;
    using FieldData;
    using HouseholdMembers;
    using Households;
    using ParcelGroups;
    using LandParcels;
    using ParcelLabeling;
    using PropertyAreas;
    using RalvoDor;
    using SkyCADEngine;
    using SkyGe;
    using SkyGe.GisBase;
    using SkyGIS.Engine;
    using SkyGIS.Engine.CadDatOp;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal partial class ExportForm : TitleCenForm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportParcelLayers(string lsX, string layName, List<ParcelBuilding> s界址点, ParcelGroups.ParcelSelection 方式)
        {
            this.statusLabel.Text = StringTable.StringTable.GetStringByToken(55620) + OSEnvironment.GetDirName(lsX);
            OS.DoEvents(0);
            GisVerOp.DelShp(lsX);
            GisVerOp op = GisVerOp.CreateVerFile(lsX, StringTable.StringTable.GetStringByToken(55638));
            GisVer.Lay lay = op.ls.CreateLayer(OSEnvironment.GetDirNameNoKZM(lsX), GisVer.GisType.矢量点, layName);
            List<string> fieldName = RalvoDor.AppHost.zd字段.界址点.字段名s.ToList<string>();
            fieldName.Add(StringTable.StringTable.GetStringByToken(55770));
            this.EnsureLayerFields(fieldName, lay);
            List<CadLabelTag> objs = ParcelDataLoader.Instance.LoadParcelObjects(RalvoDor.AppHost.zd字段.界址点, s界址点, false, true);
            ThreadTask<CadLabelTag>.Run(false, objs, new ThreadTask<CadLabelTag>.RunObjectFun(this.RelayThirdNotice), Callbacks.TaskOkThird ?? (Callbacks.TaskOkThird = new ThreadTask<CadLabelTag>.TaskOKEvent(Callbacks.Instance.WriteTextMessage)), StringTable.StringTable.GetStringByToken(55670));
            this.progressBar.Minimum = 0;
            this.progressBar.Value = 0;
            this.progressBar.Maximum = objs.Count;
            for (int num = 0; num < objs.Count; num++)
            {
                this.progressBar.Value = num;
                this.progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55684), OSEnvironment.GetDirNameNoKZM(lsX), num, objs.Count);
                OS.DoEvents(0);
                List<string> attribute = new List<string>();
                CadLabelTag rm = objs[num];
                for (int j = 0; j < rm.Fields.Count; j++)
                {
                    DataFieldItem jt = rm.Fields[j];
                    attribute.Add(jt.GetCachedValue());
                }
                attribute.Add(rm.LabOp.RunScript(StringTable.StringTable.GetStringByToken(39566), "", true, StringTable.StringTable.GetStringByToken(1858)));
                GisVer.VerObj obj2 = new GisVer.VerObj(lay, new List<BoundaryPoint>(new BoundaryPoint[] { rm.TagPoint }), attribute);
                lay.verOp.AddVerObj(obj2, false);
            }
            this.progressBar.Value = this.progressBar.Maximum;
            this.progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55722), OSEnvironment.GetDirNameNoKZM(lsX), objs.Count, objs.Count);
            lay.Save();
            op.Save(false);
            op.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportBuildingLayers(string lsX, string layName, List<ParcelBuilding> s界址区, ParcelGroups.ParcelSelection 方式)
        {
            LayerExportState igObj = new LayerExportState();
            this.statusLabel.Text = StringTable.StringTable.GetStringByToken(55620) + OSEnvironment.GetDirName(lsX);
            OS.DoEvents(0);
            GisVerOp.DelShp(lsX);
            GisVerOp op = GisVerOp.CreateVerFile(lsX, StringTable.StringTable.GetStringByToken(55638));
            igObj.Layer = op.ls.CreateLayer(OSEnvironment.GetDirNameNoKZM(lsX), GisVer.GisType.Line, layName);
            List<string> lres = new List<string>();
            lres.AddRange(new string[] { 
                StringTable.StringTable.GetStringByToken(34766), StringTable.StringTable.GetStringByToken(24700), StringTable.StringTable.GetStringByToken(55778), StringTable.StringTable.GetStringByToken(55792), StringTable.StringTable.GetStringByToken(55802), StringTable.StringTable.GetStringByToken(55812), StringTable.StringTable.GetStringByToken(55822), StringTable.StringTable.GetStringByToken(55832), StringTable.StringTable.GetStringByToken(55842), StringTable.StringTable.GetStringByToken(55852), 
                StringTable.StringTable.GetStringByToken(55770)
             });
            this.EnsureLayerFields(lres, igObj.Layer);
            this.progressBar.Minimum = 0;
            this.progressBar.Value = 0;
            this.progressBar.Maximum = s界址区.Count;
            for (int num = 0; num < s界址区.Count; num++)
            {
                BodyContext ihObj = new BodyContext();
                ihObj.LayerContext = igObj;
                this.progressBar.Value = num;
                this.progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55684), OSEnvironment.GetDirNameNoKZM(lsX), num, s界址区.Count);
                OS.DoEvents(0);
                ihObj.Script = s界址区[num];
                for (int j = 0; j < ihObj.Script.Buildings.Count; j++)
                {
                    LineRowBuilder iiObj = new LineRowBuilder();
                    iiObj.Context = ihObj;
                    iiObj.ObjectSource = iiObj.Context.Script.Buildings[j];
                    iiObj.RowCounter = 1;
                    iiObj.ObjectSource.ObjData.ForBody(new ObjDat.bodyFunction(iiObj.BuildLineRows));
                }
            }
            this.progressBar.Value = this.progressBar.Maximum;
            this.progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55722), OSEnvironment.GetDirNameNoKZM(lsX), s界址区.Count, s界址区.Count);
            igObj.Layer.Save();
            op.Save(false);
            op.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportBoundaryLines(string lsX, string layName, List<ParcelBuilding> s界址线, ParcelGroups.ParcelSelection 方式)
        {
            BoundaryExportState clObj = new BoundaryExportState();
            this.statusLabel.Text = StringTable.StringTable.GetStringByToken(55620) + OSEnvironment.GetDirName(lsX);
            OS.DoEvents(0);
            GisVerOp.DelShp(lsX);
            GisVerOp op = GisVerOp.CreateVerFile(lsX, StringTable.StringTable.GetStringByToken(55638));
            clObj.Layer = op.ls.CreateLayer(OSEnvironment.GetDirNameNoKZM(lsX), GisVer.GisType.Line, layName);
            List<string> fieldName = RalvoDor.AppHost.zd字段.界址线.字段名s;
            fieldName.Add(StringTable.StringTable.GetStringByToken(55860));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55872));
            this.EnsureLayerFields(fieldName, clObj.Layer);
            this.progressBar.Minimum = 0;
            this.progressBar.Value = 0;
            this.progressBar.Maximum = s界址线.Count;
            clObj.LabName = RalvoDor.AppHost.AppContext.zbx_精简界址线分组;
            for (int num = 0; num < s界址线.Count; num++)
            {
                this.progressBar.Value = num;
                this.progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55684), OSEnvironment.GetDirNameNoKZM(lsX), num, s界址线.Count);
                OS.DoEvents(0);
                s界址线[num].ParcelObject.ForBody((clObj.BodyFunction ?? (clObj.BodyFunction = new ObjDat.bodyFunction(clObj.BuildLineGroups))));
            }
            this.progressBar.Value = this.progressBar.Maximum;
            this.progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55722), OSEnvironment.GetDirNameNoKZM(lsX), s界址线.Count, s界址线.Count);
            clObj.Layer.Save();
            op.Save(false);
            op.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportHouseholdRecords(string lsX, string layName, List<ParcelBuilding> s户, ParcelGroups.ParcelSelection 方式)
        {
            this.statusLabel.Text = StringTable.StringTable.GetStringByToken(55620) + OSEnvironment.GetDirName(lsX);
            OS.DoEvents(0);
            GisVerOp.DelShp(lsX);
            GisVerOp op = GisVerOp.CreateVerFile(lsX, StringTable.StringTable.GetStringByToken(55638));
            GisVer.Lay lay = op.ls.CreateLayer(OSEnvironment.GetDirNameNoKZM(lsX), GisVer.GisType.矢量点, layName);
            List<string> fieldName = RalvoDor.AppHost.zd字段.户信息.字段名s;
            fieldName.Insert(0, StringTable.StringTable.GetStringByToken(55886));
            fieldName.Insert(0, StringTable.StringTable.GetStringByToken(34766));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55896));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55908));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55920));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55932));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55944));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55956));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55968));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55980));
            fieldName.Add(StringTable.StringTable.GetStringByToken(55994));
            fieldName.Add(StringTable.StringTable.GetStringByToken(56008));
            fieldName.Add(StringTable.StringTable.GetStringByToken(56022));
            fieldName.Add(StringTable.StringTable.GetStringByToken(56036));
            fieldName.Add(StringTable.StringTable.GetStringByToken(56050));
            fieldName.Add(StringTable.StringTable.GetStringByToken(56064));
            fieldName.Add(StringTable.StringTable.GetStringByToken(56078));
            this.EnsureLayerFields(fieldName, lay);
            this.progressBar.Minimum = 0;
            this.progressBar.Value = 0;
            this.progressBar.Maximum = s户.Count;
            int num = 0;
            for (int i = 0; i < s户.Count; i++)
            {
                this.progressBar.Value = i;
                this.progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55684), OSEnvironment.GetDirNameNoKZM(lsX), i, s户.Count);
                OS.DoEvents(0);
                ParcelBuilding parcel = s户[i];
                string layerName = parcel.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(27316), "", true, StringTable.StringTable.GetStringByToken(1858));
                BuildingAreaCalculator fy = parcel.HouseholdPanel;
                BoundaryPoint position = parcel.ParcelObject.ver.z质心最佳点;
                foreach (AreaReportBuilder ut in fy.Zones.FloorGroups)
                {
                    Household bydcm = ut.Project;
                    List<string> lSNumber = bydcm.Keys.ToList<string>();
                    num++;
                    lSNumber.Insert(0, num.ToString());
                    lSNumber.Insert(0, layerName);
                    List<string> attribute = new List<string>();
                    lSNumber.Add(BoundaryBuilder.FormatNumber(parcel.建筑面积));
                    attribute.Add(parcel.建筑面积.ToString());
                    lSNumber.Add(BoundaryBuilder.FormatNumber(ut.独有建筑面积));
                    attribute.Add(ut.独有建筑面积.ToString());
                    lSNumber.Add(BoundaryBuilder.FormatNumber(ut.分摊建筑面积));
                    attribute.Add(ut.分摊建筑面积.ToString());
                    lSNumber.Add(BoundaryBuilder.FormatNumber(ut.合计建面));
                    attribute.Add(ut.合计建面.ToString());
                    lSNumber.Add(BoundaryBuilder.FormatNumber(ut.UsableArea));
                    attribute.Add(ut.UsableArea.ToString());
                    lSNumber.Add(BoundaryBuilder.FormatNumber(ut.ProjectArea));
                    attribute.Add(ut.ProjectArea.ToString());
                    lSNumber.Add(BoundaryBuilder.FormatNumber(ut.GrossArea));
                    attribute.Add(ut.GrossArea.ToString());
                    lSNumber.AddRange(attribute);
                    lSNumber.Add(ut.ServiceArea.ToString());
                    GisVer.VerObj obj2 = this.CreateVersionObject(position, lSNumber, lay);
                    lay.verOp.AddVerObj(obj2, false);
                    foreach (HouseholdMember member in bydcm.Members)
                    {
                        List<string> list3 = member.Values.ToList<string>();
                        if (list3.Where<string>(Callbacks.SecondFilter ?? (Callbacks.SecondFilter = new Func<string, bool>(Callbacks.Instance.HasText))).Count<string>() >= 1)
                        {
                            list3.Insert(0, num.ToString());
                            list3.Insert(0, layerName);
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            list3.Add("");
                            GisVer.VerObj obj3 = this.CreateVersionObject(position, list3, lay);
                            lay.verOp.AddVerObj(obj3, false);
                        }
                    }
                }
            }
            this.progressBar.Value = this.progressBar.Maximum;
            this.progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55722), OSEnvironment.GetDirNameNoKZM(lsX), s户.Count, s户.Count);
            lay.Save();
            op.Save(false);
            op.Close();
        }
    }
}
