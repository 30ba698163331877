/*
 * Holds the field items attached to one object's data and turns field definitions into label
 * values through script evaluation. ResolveFieldValues fills a scratch AreaReport3 with each
 * definition's raw value and any of the object's own label entries not already named. It re-runs
 * scripts over that set for up to eight passes, then evaluates each requested field in order and
 * maps it through its dictionary. BuildLabs wraps those values as DataLabel items, and InitLabOp
 * uses them to build the lazily created LabOp report. ApplyChanges saves linked fields and the
 * building editor, then either refreshes a tag's text or saves the object's record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkyGIS.Engine.CadDatOp;
using CoreSYS2;
using System.Windows.Forms;
using SkyGe;
using SkyGe.GisBase;
using RalvoDor;
using FieldData;
using PropertyAreas;
using App.Grid;
using LandParcels;

namespace CadLabeling
{
        class CadLabelTag
        {
                public object Context;
                /// <summary>
                /// Field items edited for this tag; ReplaceFieldValues, InitLabOp and ApplyChanges
                /// all walk this list.
                /// </summary>
                public List<DataFieldItem> Fields = new List<DataFieldItem>();
                public object Source;
                /// <summary>
                /// Object data supplying the label set (Lab) and the zd record used by
                /// ApplyChanges; it must be set before LabOp or ApplyChanges is used.
                /// </summary>
                public ObjDat Dat;
                /// <summary>
                /// Backing field for LabOp, built on first read by InitLabOp.
                /// </summary>
                AreaReport3 _labOp;
                /// <summary>
                /// Writes valv into every field whose name or referenced field equals vall, then
                /// repeats the match with percent signs removed, so both "%Area%" and "Area" reach
                /// a field named Area. A field that matches in both passes is written twice.
                /// </summary>
                public void ReplaceFieldValues(string vall, string valv)
                {
                        foreach (var lab in Fields)
                                if (lab.FieldDefinition.字段名 == vall)
                                {
                                        lab.WritePropertyValue(valv);
                                }
                                else if (lab.FieldDefinition.引用字段 == vall)
                                        lab.WritePropertyValue(valv);

                        vall = vall.Replace("%", "");
                        vall = vall.Replace("%", "");
                        foreach (var lab in Fields)
                                if (lab.FieldDefinition.字段名 == vall)
                                        lab.WritePropertyValue(valv);
                                else if (lab.FieldDefinition.引用字段 == vall)
                                        lab.WritePropertyValue(valv);
                }
                /// <summary>
                /// Pairs each field definition with its resolved value by index and copies a
                /// non-empty default value onto the label.
                /// </summary>
                public static List<DataLabel> BuildLabs(List<字段项> fields, ObjDat objDat)
                {
                        List<string> vals = ResolveFieldValues(fields, objDat);
                        List<DataLabel> rt = new List<DataLabel>();
                        for (int i = 0; i < vals.Count; i++)
                        {
                                var dat = new DataLabel(fields[i].字段名, vals[i], false);
                                if (fields[i].默认值 != "")
                                        dat.defValue = fields[i].默认值;
                                rt.Add(dat);
                        }
                        return rt;
                }
                /// <summary>
                /// Evaluates each field as a %name% script against the object's own label set only,
                /// without the merge and repeated passes that ResolveFieldValues performs.
                /// </summary>
                public static List<string> EvaluateScripts(List<字段项> fields, ObjDat objDat)//按字段项值获取返回字符串
                {
                        List<string> rt = new List<string>();
                        for (int i = 0; i < fields.Count; i++)
                        {
                                rt.Add(objDat.Lab.RunScript("%" + fields[i].字段名 + "%", "", true, null));
                        }
                        return rt;
                }
                /// <summary>
                /// 内部字段顺序刷新
                /// </summary>
                public static List<string> ResolveFieldValues(List<字段项> labs, ObjDat objDat)
                {
                        // Scratch report in which the definitions' raw values are added first, so
                        // they win over same-named entries from the object's label set.
                        var bb = new AreaReport3();
                        //原来的字段显示出来  作为变量解析
                        for (int i = 0; i < labs.Count; i++)
                        {
                                var t = labs[i];
                                var vall = DataFieldItem.ResolveRawValue(t, objDat);

                                bb.dats.Add(new DataLabel(t.字段名, vall, false));
                        }

                        foreach (var c in objDat.Lab.dats)
                        {
                                var te = c;
                                // Only names not yet present are added, so for a shared name the
                                // definition's value is kept.
                                if (bb.dats.Where(k => k.name == te.name).Count() == 0)
                                        bb.dats.Add(new DataLabel(te.name, te.value, false) { defValue = te.defValue });
                        }

                        // Repeats passes while any value still carries a script marker, because
                        // one evaluation can produce text that refers to other entries. The cap of
                        // eight passes ends the loop even if a value keeps its marker.
                        bool bbl = true;
                        int ii = 0;
                        while (bbl)
                        {
                                bbl = false;
                                for (int i = 0; i < bb.dats.Count; i++)
                                {
                                        DataLabel dat = bb.dats[i];

                                        if (DataFieldItem.HasScriptMarker(dat.value))
                                        {
                                                dat.value = bb.RunScript(dat.value, "", true, true, null);
                                                bbl = true;
                                        }
                                }

                                ii++;
                                if (ii >= 8)
                                        break;
                        }

                        //要顺序 把计算语句解析一遍 
                        var rt = new List<String>();
                        for (int i = 0; i < labs.Count; i++)
                        {
                                var t = labs[i];
                                // Looks up the field by name in the fully resolved scratch set.
                                var vall = bb.RunScript(string.Format("%{0}%", t.字段名), "", true, true, null);
                                int ii2 = 0;
                                // Gives a value that still has a marker at most two more
                                // evaluations against the object's own label set; ii2 reaches 3 on
                                // the third entry and stops.
                                while (true)
                                {
                                        ii2++;
                                        if (ii2 > 2)
                                                break;

                                        if (DataFieldItem.HasScriptMarker(vall))
                                                vall = objDat.Lab.RunScript(vall, "", true, true, null);
                                        else
                                                break;
                                }

                                bool bl2;
                                // Maps the value through the field's dictionary; the flag output
                                // is not used here.
                                vall = DataFieldItem.ResolveDictionaryValue(t, vall, out bl2);
                                rt.Add(vall);
                        }
                        return rt;
                }
                /// <summary>
                /// Lazily built report that combines this tag's field labels with the object's
                /// label entries.
                /// </summary>
                public CoreSYS2.AreaReport3 LabOp
                {
                        get
                        {
                                if (_labOp == null)
                                {
                                        InitLabOp();
                                }
                                return _labOp;
                        }
                }
                /// <summary>
                /// Rebuilds _labOp from the current Fields. Because LabOp builds only once, call
                /// this again after Fields changes.
                /// </summary>
                public void InitLabOp()
                {
                        var lab2s = new List<字段项>();

                        foreach (DataFieldItem t in Fields)
                        {
                                lab2s.Add(t.FieldDefinition);
                        }

                        _labOp = new AreaReport3();
                        _labOp.dats.AddRange(BuildLabs(lab2s, Dat));
                        // Appends the object's entries whose names are not already present, adding
                        // the same instances rather than new DataLabel copies as
                        // ResolveFieldValues does.
                        foreach (var t in Dat.Lab.dats)
                        {
                                bool bl = true;
                                foreach (var l in _labOp.dats)
                                {
                                        if (l.name == t.name)
                                        {
                                                bl = false;
                                                break;
                                        }
                                }
                                if (bl)
                                        _labOp.dats.Add(t);
                        }
                }

                /// <summary>
                /// Line whose tag text refTooltip rebuilds from its two endpoints.
                /// </summary>
                public V3dLine TagLine;
                bool refTooltip()
                {
                        // Places p1 then p2 into the text, with x before y for each point.
                        TagLine.tagText = string.Format(@"戴illKyeCnom%XDat%戴illKyeCnom
注水距离：{1}，{2}~{3}，{4}", Dat.zd.XDatForText(), TagLine.p1.x, TagLine.p1.y, TagLine.p2.x, TagLine.p2.y);


                        return true;
                }
                bool refTooltipK()
                {
                        // The object text goes inside percent signs through {0}, and the point's x
                        // goes into {1}.
                        TagPoint.tagText = string.Format("容积重量：%{0}%立方米,{1}公斤", Dat.zd.XDatForText(), TagPoint.x, TagPoint.y);


                        return true;
                }

                /// <summary>
                /// Returns true only when something was saved and the object has a zd record. A tag
                /// line takes precedence over a tag point. In both of those cases the tooltip is
                /// refreshed and SaveObjZD_ is skipped.
                /// </summary>
                public bool ApplyChanges()
                {
                        bool rf = false;
                        foreach (DataFieldItem t in Fields)
                        {
                                // Only fields whose type is autoType.挂接修改字段 are saved. rf becomes
                                // true if any of those saves returns true.
                                if (t.FieldDefinition.类型 == autoType.挂接修改字段)
                                {
                                        if (t.SaveFieldValue())
                                                rf = true;
                                }

                        }

                        // A loaded building editor always counts as a change once its table is
                        // saved.
                        if (editor != null && Editor.IsLoaded)
                        {
                                Editor.SaveTable();
                                rf = true;
                        }
                        if (Dat.zd != null && rf)
                        {
                                if (TagLine != null)
                                        return refTooltip();
                                if (TagPoint != null)
                                        return refTooltipK();
                                Dat.zd.SaveObjZD_();
                                return true;
                        }


                        return false;
                }
                /// <summary>
                /// Created on first read only when Source is a ParcelBuilding. Otherwise it stays
                /// null unless the public editor field is set directly.
                /// </summary>
                public BuildingAreaCalculator Editor
                {
                        get
                        {
                                if (editor == null && Source is ParcelBuilding)
                                {
                                        editor = new BuildingAreaCalculator(AppHost.zd字段.户信息, this, host);
                                }

                                return editor;
                        }
                }
                public BoundaryPoint TagPoint;
                /// <summary>
                /// Passed to the BuildingAreaCalculator that Editor creates.
                /// </summary>
                public AttributeGridPanel host;
                public BuildingAreaCalculator editor;
        }
}
