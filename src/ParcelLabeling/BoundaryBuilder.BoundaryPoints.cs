namespace ParcelLabeling
{
    using System.Collections.Generic;
    using SkyGIS.Engine.CadDatOp;
    using SkyGe.GisBase;
    using CoreSYS2;
    using LandParcels;
    using CadLabeling;

    internal partial class BoundaryBuilder
    {
        private void BuildBodies(ParcelBuilding aaa, bool antiClockwise = true)
        {
            if (antiClockwise && aaa.ParcelObject.PolDat != null)
            {
                var old = aaa.ParcelObject;
                foreach (ObjDat part in aaa.ParcelObject.PolDat.dats)
                {
                    aaa.ParcelObject = part;
                    aaa.ParcelObject.DatLab = old.DatLab;
                    BuildBodies(aaa, false);
                }
                aaa.ParcelObject = old;
                return;
            }

            for (int i = 0; i < aaa.ParcelObject.ver.四至.lines.Count; i++)
            {
                var lineaaaaa = aaa.ParcelObject.ver.四至.lines[i];
                if (lineaaaaa.p1.tem共点队列.Count == 0)
                {
                    continue;
                }

                var dat = lineaaaaa.jzd as ObjDat;
                var allchild = new List<AreaReport3>();
                foreach (var item in lineaaaaa.p1.tem共点队列)
                {
                    var jd = (item.tag as ObjDat).Lab.Copy();
                    jd.name = StringTable.StringTable.GetStringByToken(29656);
                    jd.bodys = new List<AreaReport3>();

                    var zm = new AreaReport3((item.jzd as ObjDat).DatLab.dats);
                    zm.name = StringTable.StringTable.GetStringByToken(29664);

                    allchild.Add(zm);
                    allchild.Add(jd);
                }

                dat.DatLab.bodys.AddRange(allchild);
            }
        }

        private void BuildParcelGroup(ParcelBuilding aaa, bool antiClockwise = true, int 组号 = 1)
        {
            BuildContext ccc = new BuildContext();
            ccc.Owner = this;
            ccc.Target = aaa;
            ccc.组号 = 组号;
            if (antiClockwise && ccc.Target.ParcelObject.PolDat != null)
            {
                ccc.qsxCode = ccc.Target.ParcelObject;
                ccc.初始组号 = 1;
                ForEachBody(ccc.Target.ParcelObject, new ObjDat.bodyFunction(ccc.AssignGroups));
                ccc.Target.ParcelObject = ccc.qsxCode;
                return;
            }

            ccc.Target.ParcelObject.GetBodyDat();
            BuildParcelLabels(ccc.Target, ccc.组号);

            V3dLine line1, line2bb;
            ObjDat b, prev;
            AreaReport3 d;
            for (int i = 0; i < ccc.Target.ParcelObject.ver.四至.lines.Count; i++)
            {
                line1 = ccc.Target.ParcelObject.ver.四至.lines[i];
                line2bb = null;
                if (i == 0)
                {
                    line2bb = ccc.Target.ParcelObject.ver.四至.lines[ccc.Target.ParcelObject.ver.四至.lines.Count - 1];
                }
                else
                {
                    line2bb = ccc.Target.ParcelObject.ver.四至.lines[i - 1];
                }

                if (line1.p1.tem共点队列.Count == 0)
                {
                    continue;
                }

                b = new ObjDat();
                ParcelBuilding.CreatePointLabelData(ccc.Target, b, line1, ccc.组号);
                b.zd = BuildTagFromPoints(ccc.Target.ParcelObject, line1.p1, line2bb.p1, line1.p2);
                foreach (ZDdat p in b.zd.xdat)
                {
                    b.DatLab.dats.Add(new DataLabel(p.name, p.value, false));
                }
                line1.jzd = b;

                var ddd = (line1.jzx as ObjDat).Lab.Copy();
                ddd.bodys = new List<AreaReport3>();
                ddd.name = StringTable.StringTable.GetStringByToken(29678);
                b.Lab.parbodys.Add(ddd);

                if (i == 0)
                {
                    prev = ccc.Target.ParcelObject.ver.四至.lines[ccc.Target.ParcelObject.ver.四至.lines.Count - 1].jzx as ObjDat;
                }
                else
                {
                    prev = ccc.Target.ParcelObject.ver.四至.lines[i - 1].jzx as ObjDat;
                }

                d = prev.Lab.Copy();
                d.bodys = new List<AreaReport3>();
                d.name = StringTable.StringTable.GetStringByToken(29692);
                b.Lab.parbodys.Add(d);
                b.DatLab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(742), CadLabelTag.BuildLabs(RalvoDor.AppHost.zd字段.界址点.dats, b), b.Lab.dats);
            }
        }

        private void AttachLabels(ParcelBuilding aaa)
        {
            var zdDat = aaa.ParcelObject;
            var zdDats = zdDat.Lab.dats;
            zdDat.Lab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(464), CadLabelTag.BuildLabs(RalvoDor.AppHost.zd字段.宗地.dats, zdDat), zdDats);
            zdDat.Lab.SetDatsValue(StringTable.StringTable.GetStringByToken(29706), (string)RunLabScript(zdDat, StringTable.StringTable.GetStringByToken(27316)));
            DatLabTertiary = aaa.ParcelObject.DatLab;

            for (int e = 0; e < aaa.Buildings.Count; e++)
            {
                var item = aaa.Buildings[e];
                var dats = item.ObjData.Lab.dats;
                item.ObjData.Lab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(574), CadLabelTag.BuildLabs(RalvoDor.AppHost.zd字段.自然幢.dats, item.ObjData), dats);

                for (int l = 0; l < item.Entries.Count; l++)
                {
                    var xg = item.Entries[l];
                    var w_data1 = xg.MainBuilding;
                    w_data1.BuildingObject.Lab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(29718), CadLabelTag.BuildLabs(((RalvoDor.总表)GetAppField()).逻辑幢.dats, w_data1.BuildingObject), w_data1.BuildingObject.Lab.dats);

                    for (int p = 0; p < xg.Annexes.Count; p++)
                    {
                        var w_data = xg.Annexes[p];
                        w_data.SourceObj.Lab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(29718), CadLabelTag.BuildLabs(((RalvoDor.总表)GetAppField()).逻辑幢.dats, w_data.SourceObj), w_data.SourceObj.Lab.dats);
                    }
                }

                {
                    var rr = item.ObjData.body.GetObjRef(StringTable.StringTable.GetStringByToken(29376));
                    if (rr.objs.Count >= 1)
                    {
                        var k = rr.oneObj.Lab.Copy();
                        k.name = StringTable.StringTable.GetStringByToken(29376);
                        item.ObjData.Lab.parbodys.Add(k);
                    }
                }

                {
                    var rr = item.ObjData.body.GetObjRef(StringTable.StringTable.GetStringByToken(29386));
                    if (rr.objs.Count >= 1)
                    {
                        var k = rr.oneObj.Lab.Copy();
                        k.name = StringTable.StringTable.GetStringByToken(29386);
                        item.ObjData.Lab.parbodys.Add(k);
                    }
                }

                {
                    var rr = item.ObjData.body.GetObjRef(StringTable.StringTable.GetStringByToken(29396));
                    if (rr.objs.Count >= 1)
                    {
                        var p = rr.oneObj.Lab.Copy();
                        p.name = StringTable.StringTable.GetStringByToken(29396);
                        item.ObjData.Lab.parbodys.Add(p);
                    }
                }

                {
                    var rr = item.ObjData.body.GetObjRef(StringTable.StringTable.GetStringByToken(29406));
                    if (rr.objs.Count >= 1)
                    {
                        var p = rr.oneObj.Lab.Copy();
                        p.name = StringTable.StringTable.GetStringByToken(29406);
                        item.ObjData.Lab.parbodys.Add(p);
                    }
                }
            }
        }

        private void RunPasses(ParcelBuilding aaa)
        {
            ApplyLabelScripts(aaa, true);
            ApplyLabelScripts(aaa, true);
            ApplyLabelScripts(aaa, false);
            ApplyLabelScripts(aaa, true);
            ApplyLabelScripts(aaa, true);
            ApplyLabelScripts(aaa, false);
        }

        private void ApplyLabelScripts(ParcelBuilding aaa, bool 是否保留)
        {
            LineObjectWriter ccc = new LineObjectWriter();
            ccc.Writer = this;
            ccc.是否保留 = 是否保留;
            RunDatScripts(aaa.ParcelObject, ccc.是否保留);

            for (int d = 0; d < aaa.Buildings.Count; d++)
            {
                var item = aaa.Buildings[d];
                RunDatScripts(item.ObjData, ccc.是否保留);
                for (int f = 0; f < item.Entries.Count; f++)
                {
                    var xg = item.Entries[f];
                    RunDatScripts(xg.MainBuilding.BuildingObject, ccc.是否保留);
                    for (int j = 0; j < xg.Annexes.Count; j++)
                    {
                        RunDatScripts(xg.Annexes[j].SourceObj, ccc.是否保留);
                    }
                }
            }

            aaa.ParcelObject.ForBody(new ObjDat.bodyFunction(ccc.WriteObjects));
        }

        private void RunDatScripts(ObjDat dat, bool 是否保留)
        {
            var lab = dat.Lab;
            foreach (var item in lab.dats)
            {
                if (CheckStringFlag(item.value))
                {
                    item.value = lab.RunScript(item.value, "", true, 是否保留, StringTable.StringTable.GetStringByToken(1858));
                }

                if (item.defValue == null || !StringNotEquals(item.defValue, "") || 是否保留)
                {
                    continue;
                }

                item.value = lab.RunScript(item.defValue, "", true, true, StringTable.StringTable.GetStringByToken(1858));
                item.defValue = null;
            }
        }
    }
}
