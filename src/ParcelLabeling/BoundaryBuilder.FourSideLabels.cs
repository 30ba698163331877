/*
 * Builds the 四至 label data for one parcel object. For each line returned by data.ver.Get四至方位2(35),
 * it gathers matching candidates from the related 地块_szov and jzw_szov objects through
 * FindNearestCandidate. It then picks a boundary category, two type codes, a distance, a target
 * object and a remark text, and stores them as a LineTag on that line. Once all lines are tagged,
 * it builds east, west, south and north texts in two modes with BuildLabelText and appends them as
 * DataLabel entries. Three small wrappers at the end forward a ParcelBuilding to other builder
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using RalvoDor;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using SkyGIS.GisMath;
using CoreSYS;
using CoreSYS2;
using LandParcels;

namespace ParcelLabeling
{
    internal partial class BoundaryBuilder
    {
        /// <summary>
        /// data is the parcel being labelled. b only supplies the label that evaluates the default
        /// text s. Every line of data.ver.四至 gets a new LineTag in tagObj, replacing any earlier
        /// one.
        /// </summary>
        private void AddDataFrom地块(ObjDat data, ObjDat b)
        {
            // OverlapsCollinear and OverlapsBoundary read Source and 共线包围盒容差 from this context, so
            // both must be set before the filters below run.
            BoundaryContext obj = new BoundaryContext();
            obj.Source = data;

            List<ObjDat> jzw_szovs = data.body.GetObjRef("jzw_szov").objs;
            List<ObjDat> jzd_szovs = data.body.GetObjRef("地块_szov").objs;

            // The collinear tolerance is the push distance plus 0.05; for example, a setting of
            // 0.1 gives 0.15.
            obj.共线包围盒容差 = AppHost.AppContext.sz界址线内外推 + 0.05;

            // These pre-filtered lists serve only the collinear and boundary searches. The
            // neighbour searches further down walk the full, unfiltered lists with sz外推距离.
            List<ObjDat> jzdCollinear = jzd_szovs.Where(obj.OverlapsCollinear).ToList();
            List<ObjDat> jzwBoundary = jzw_szovs.Where(obj.OverlapsBoundary).ToList();

            double dOffset = AppHost.AppContext.sz界址线内外推;
            // This overwrites 四至 on data.ver. Both the per-line loop and the final 东/西/南/北 texts
            // read this result.
            data.ver.四至 = data.ver.Get四至方位2(35);

            // The default text is evaluated once, on b's label. It is used when a line finds no
            // neighbour, and it is also passed to every BuildLabelText call.
            string s = b.Lab.RunScript(AppHost.AppContext.sz默认四至, "", true, StringTable.StringTable.GetStringByToken(1858));

            foreach (V3dLine item in data.ver.四至.lines)
            {
                // These are the per-line defaults. If no branch below overrides them, category "6"
                // and the token-40 and token-41 type strings go into the LineTag unchanged.
                BoundaryTypeFilter obj41 = new BoundaryTypeFilter();
                obj41.界址线类别 = "6";
                string 界址线类型 = StringTable.StringTable.GetStringByToken(31524);
                string 宗地线类型 = StringTable.StringTable.GetStringByToken(4630);
                string szMatchWzq = "";
                bool blIsWzq = false;
                double dWzqDis = 0;
                ObjDat Zd = null;

                List<BoundaryCandidate> lineOverLaps = new List<BoundaryCandidate>();
                foreach (ObjDat jzd in jzdCollinear)
                {
                    BoundaryCandidate overlap = FindNearestCandidate(item, data, jzd, dOffset, false, false);
                    if (overlap == null) continue;
                    lineOverLaps.Add(overlap);
                }

                BoundaryCandidate jzdLine = null;
                // The search stops at the first jzw object that yields a candidate within sz界址线容差;
                // later objects are not tried.
                foreach (ObjDat jzw in jzwBoundary)
                {
                    jzdLine = FindNearestCandidate(item, data, jzw, ((RalvoDor.记忆)GetAppContext()).sz界址线容差, false, true);
                    if (jzdLine == null) continue;
                    break;
                }

                lineOverLaps = lineOverLaps.Where(DelegateCache.Instance.IsLineTypeEnabled).ToList();

                // A boundary match switches 宗地线类型 to token 4636 and makes that match's
                // TargetObject the target Zd.
                if (jzdLine != null)
                {
                    宗地线类型 = StringTable.StringTable.GetStringByToken(4636);
                    Zd = jzdLine.TargetObject;
                }

                if (lineOverLaps.Count != 0)
                {
                    // Candidates are grouped by SameLabelGroup and the groups are sorted with
                    // ShorterListTotal. Only group 0 is then de-duplicated by tag and sorted, and
                    // its first element drives the category and type choice.
                    List<List<BoundaryCandidate>> lineOverLapsGroup =
                        DatServices.fz分组<BoundaryCandidate>(lineOverLaps, DelegateCache.Instance.SameLabelGroup);
                    lineOverLapsGroup.SortSky(DelegateCache.Instance.ShorterListTotal);

                    List<BoundaryCandidate> lineOverLaps_max = lineOverLapsGroup[0];
                    lineOverLaps_max = DatServices.sc删除重复<BoundaryCandidate>(lineOverLaps_max, DelegateCache.Instance.GetItemTag);
                    lineOverLaps_max.SortSky(DelegateCache.Instance.CompareItemValue);

                    if (lineOverLaps_max.Count >= 1)
                    {
                        obj41.界址线类别 = lineOverLaps_max[0].GetCategory();
                    }

                    // With Index 1: two or more items give token 31524 if any item matches
                    // IsZeroTag, otherwise token 31530; a single item gives token 31524. With any
                    // other Index: exactly two items give token 29748; otherwise token 31524 is
                    // set only when the item is reversed or TryUpdateTopology returns true.
                    if (lineOverLaps_max[0].Index == 1)
                    {
                        if (lineOverLaps_max.Count >= 2)
                        {
                            if (lineOverLaps_max.Where(DelegateCache.Instance.IsZeroTag).Count() > 0)
                                界址线类型 = StringTable.StringTable.GetStringByToken(31524);
                            else
                                界址线类型 = StringTable.StringTable.GetStringByToken(31530);
                        }
                        else
                            界址线类型 = StringTable.StringTable.GetStringByToken(31524);
                    }
                    else
                        if (lineOverLaps_max.Count == 2)
                    {
                        界址线类型 = StringTable.StringTable.GetStringByToken(29748);
                    }
                    else
                        if (lineOverLaps_max[0].IsReversed || TryUpdateTopology(lineOverLaps_max[0]))
                    {
                        界址线类型 = StringTable.StringTable.GetStringByToken(31524);
                    }

                    // This block runs after the one above and overrides its type. It applies when
                    // the category equals token 4544 and a boundary line matched. If
                    // TryFixTopology succeeds, the type is token 31524, unless a second group
                    // exists whose first item has the same category and fails TryFixTopology,
                    // which gives token 29748. If TryFixTopology fails, the type is token 31530.
                    if (obj41.界址线类别 == StringTable.StringTable.GetStringByToken(4544) &&
                        宗地线类型 == StringTable.StringTable.GetStringByToken(4636))
                    {
                        if (lineOverLaps_max[0].TryFixTopology())
                        {
                            界址线类型 = StringTable.StringTable.GetStringByToken(31524);
                            if (CountNestedLists(lineOverLapsGroup) >= 2 &&
                                lineOverLapsGroup[1][0].GetCategory() == StringTable.StringTable.GetStringByToken(4544)
                                && !lineOverLapsGroup[1][0].TryFixTopology())
                            {
                                界址线类型 = StringTable.StringTable.GetStringByToken(29748);
                            }
                        }
                        else
                            界址线类型 = StringTable.StringTable.GetStringByToken(31530);
                    }
                }
                else
                {
                    // When no collinear candidate survives, the category becomes token 27492. The
                    // type changes only when the boundary match has Index 1.
                    obj41.界址线类别 = StringTable.StringTable.GetStringByToken(27492);

                    if (jzdLine != null && jzdLine.Index == 1)
                        界址线类型 = StringTable.StringTable.GetStringByToken(29748);
                }

                List<BoundaryCandidate> ObjMtch = new List<BoundaryCandidate>();
                foreach (ObjDat jzw in jzw_szovs)
                {
                    // Each jzw match is flagged IsSelected, which later routes it to the 权利人
                    // script branch. Its Length is lowered by 0.001, and that reduced value is
                    // what dWzqDis records.
                    BoundaryCandidate Jzw = FindNearestCandidate(item, data, jzw, AppHost.AppContext.sz外推距离, true, true);
                    if (Jzw == null)
                        continue;
                    Jzw.IsSelected = true;
                    Jzw.Length -= 0.001;
                    ObjMtch.Add(Jzw);
                }

                List<BoundaryCandidate> swbl = new List<BoundaryCandidate>();
                foreach (ObjDat hd in jzd_szovs)
                {
                    // The parcel itself appears in 地块_szov and is skipped by comparing OldId
                    // values.
                    ObjectId hdId = ((DBObject)GetEntity(hd)).ObjectId;
                    int hdOldId = hdId.OldId;
                    ObjectId dataId = GetObjectId(data.en);
                    if (hdOldId == dataId.OldId) continue;

                    BoundaryCandidate jzd = FindNearestCandidate(item, data, hd, AppHost.AppContext.sz外推距离, true, false);
                    if (jzd == null) continue;

                    bool blKeep = true;
                    // A neighbour on a matching layer whose centroid lies inside this parcel is
                    // dropped when the candidate EndPoint is within 0.01 of the outline or inside
                    // it.
                    if (HasMatchingLayer(hd.layerName) && IsPointInPolygon(data.ver, hd.ver.z质心点))
                    {
                        if (LineMath.GetPointPolMinDis(data.ver.ps, jzd.EndPoint) < 0.01 ||
                            data.ver.点是否在多边形内(jzd.EndPoint))
                            blKeep = false;
                    }
                    if (!blKeep) continue;
                    swbl.Add(jzd);
                }

                //对内外推部分进行筛选
                swbl = swbl.Where(DelegateCache.Instance.IsFourSideEnabled).ToList();
                // The ratio filters are applied only when both lists are non-empty by
                // CountPolylinePairs. Their results replace the lists only if at least one
                // filtered list is non-empty; otherwise both unfiltered lists stay.
                if (CountPolylinePairs(swbl) != 0 && CountPolylinePairs(ObjMtch) != 0)
                {
                    var swblfh = swbl.Where(DelegateCache.Instance.IsRatioInRange).ToList();
                    var ObjMtchfh = ObjMtch.Where(DelegateCache.Instance.IsRatioInRangeAlt).ToList();

                    if (swblfh.Count != 0 || ObjMtchfh.Count != 0)
                    {
                        swbl = swblfh;
                        ObjMtch = ObjMtchfh;
                    }
                }

                List<BoundaryCandidate> dataOverLaps = new List<BoundaryCandidate>();
                dataOverLaps.AddRange(ObjMtch);
                dataOverLaps.AddRange(swbl);
                dataOverLaps.SortSky(DelegateCache.Instance.CompareItemValueAlt);

                // A boundary match, when 宗地线类型 is token 4636, goes in front of the sorted
                // candidates, so it always becomes ben.
                if (StringEquals(宗地线类型, StringTable.StringTable.GetStringByToken(4636)) && jzdLine != null)
                {
                    jzdLine.IsSelected = true;
                    dataOverLaps.Insert(0, jzdLine);
                }

                // With no candidate, the remark is the default text s and IsMerged is set.
                // Distance stays 0 and Zd keeps any value set above.
                if (CountPolylinePairs(dataOverLaps) == 0)
                {
                    szMatchWzq = s;
                    blIsWzq = true;
                }
                else
                {
                    BoundaryCandidate ben = dataOverLaps[0];

                    dWzqDis = ben.Length;

                    if (ben.IsSelected)
                    {
                        // When the configured script is blank or equals that exact literal, a
                        // script is built from a prefix token, sz权利人 with one token replaced by
                        // another, and a suffix token. The script is evaluated on the parent label
                        // of ben's target.
                        string szQlr = ((RalvoDor.记忆)GetAppContext()).sz_qlr四至;
                        if (StringEquals(TrimText(szQlr), "") || szQlr == "$nz(jso.ZLSZ,'')")
                            szQlr = string.Concat(StringTable.StringTable.GetStringByToken(10750),
                                ((RalvoDor.记忆)GetAppContext()).sz权利人.Replace(StringTable.StringTable.GetStringByToken(24892), StringTable.StringTable.GetStringByToken(3380)),
                                StringTable.StringTable.GetStringByToken(10756));
                        szMatchWzq = ((AreaReport3)GetParentLab(ben.TargetObject)).RunScript(szQlr, "", true, StringTable.StringTable.GetStringByToken(1858));
                        Zd = ben.TargetObject;

                        //外推距离判断
                        if (AppHost.AppContext.sz_qlr开启外推)
                        {
                            // The first piece pairs with sz_qlr外推距离. Each later piece must be
                            // "number,text" with a positive number and non-blank text. For
                            // example, "A|5,B|x,C|3," yields (distance, A) and (5, B); "x,C" fails
                            // to parse and "3," has empty text.
                            var szArr =
                                ben.TargetObject.parLab.RunScript(AppHost.AppContext.sz_qlr外推超出标签, "", true, StringTable.StringTable.GetStringByToken(1858)).Split('|');

                            List<ConnectorRecord> lst = new List<ConnectorRecord>();
                            lst.Add(new ConnectorRecord(AppHost.AppContext.sz_qlr外推距离, szArr[0]));
                            for (int d = 1; d < szArr.Length; d++)
                            {
                                string[] tmd2 = (string[])SplitText(szArr[d], new char[] { ',' });
                                if (tmd2.Length == 2 && StringNotEquals(TrimText(tmd2[1]), ""))
                                {
                                    double tmj;
                                    if (double.TryParse(tmd2[0], out tmj) && tmj > 0)
                                        lst.Add(new ConnectorRecord(tmj, tmd2[1]));
                                }
                            }

                            lst.SortSky(DelegateCache.Instance.CompareCandidateValue);
                            // Only when ben is longer than the configured distance, the first
                            // record in sorted order whose Value is below ben.Length replaces the
                            // remark and clears the target. For example, with Length 6 and records
                            // (5, B) and (2, D) sorted in that order, B is chosen.
                            if (ben.Length > ((RalvoDor.记忆)GetAppContext()).sz_qlr外推距离)
                            {
                                for (int i = 0; i < CountConnectorRecords(lst); i++)
                                {
                                    var cs = lst[i];
                                    if (ben.Length > cs.Value)
                                    {
                                        szMatchWzq = cs.Name;
                                        Zd = null;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else szMatchWzq = ben.GetCategory();
                }

                // Block and layer are both named after the category. The layer falls back to token
                // 27492 when no deffz2 entry matches the chosen category.
                LineTag kx = new LineTag();
                kx.BlockName = obj41.界址线类别;
                kx.LayerName = obj41.界址线类别;
                if (RalvoDor.jzw建筑物.deffz2.Where(obj41.MatchesBoundaryType).Count() == 0)
                    kx.LayerName = StringTable.StringTable.GetStringByToken(27492);

                kx.Distance = dWzqDis;
                kx.SourceCode = 界址线类型;
                kx.TargetCode = 宗地线类型;
                kx.SourceObject = data;
                kx.TargetObject = Zd;
                kx.Remark = szMatchWzq;
                kx.IsMerged = blIsWzq;
                kx.Pair = jzdLine;
                item.tagObj = kx;
            }

            //补充面积四至标签
            string 东向标签 = BuildLabelText(data.ver.四至.东, false, false, s);
            string 西向标签 = BuildLabelText(data.ver.四至.西, false, false, s);
            string 南向标签 = BuildLabelText(data.ver.四至.南, false, true, s);
            string 北向标签 = BuildLabelText(data.ver.四至.北, false, true, s);
            data.Lab.dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(29088), 东向标签, false));
            ((AreaReport3)GetLab(data)).dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(29098), 西向标签, false));
            ((AreaReport3)GetLab(data)).dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(29108), 南向标签, false));
            data.Lab.dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(29118), 北向标签, false));

            东向标签 = BuildLabelText(data.ver.四至.东, true, false, s);
            西向标签 = BuildLabelText(data.ver.四至.西, true, false, s);
            南向标签 = BuildLabelText(data.ver.四至.南, true, true, s);
            北向标签 = BuildLabelText(data.ver.四至.北, true, true, s);
            data.Lab.dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(29166), 东向标签, false));
            ((AreaReport3)GetLab(data)).dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(29180), 西向标签, false));
            data.Lab.dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(29194), 南向标签, false));
            ((AreaReport3)GetLab(data)).dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(29208), 北向标签, false));
        }

        /// <summary>
        /// Forwards the item unchanged to BuildHierarchy.
        /// </summary>
        private void ProcessWorkItem(ParcelBuilding a)
        {
            BuildHierarchy(a);
        }

        /// <summary>
        /// Forwards the item unchanged to AttachLabels.
        /// </summary>
        private void RefreshWorkItem(ParcelBuilding a)
        {
            AttachLabels(a);
        }

        /// <summary>
        /// Forwards the item to BuildParcelGroup with the fixed arguments true and 1.
        /// </summary>
        private void ApplyWorkItemFlags(ParcelBuilding a)
        {
            BuildParcelGroup(a, true, 1);
        }
    }
}
