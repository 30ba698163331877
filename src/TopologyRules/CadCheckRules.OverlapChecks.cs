/*
 * Runs overlap checks on closed CAD shapes and builds error-report trees from the results. Both
 * extension methods keep only shapes whose ver.isClosed is set. They then run per-object passes
 * with a progress display through a context object (OverlapCheckContext or OverlapJob), and read
 * the pair records that the passes leave in idts and the objects left in fxObj. Pairs whose
 * overlap nearly equals both shapes' areas are merged into groups of coinciding shapes. Within
 * each group, hidden duplicates are handed to SkyGIS.o.DelEn_ or one hidden shape is made visible,
 * and groups still holding two or more objects are reported. Other overlapping pairs become
 * entries under the report roots returned through the out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using RalvoDor;
using CadDataOps;
namespace TopologyRules
{
    static partial class CadCheckRules
    {
        /// <summary>
        /// Keeps closed shapes, records overlapping pairs and sorts them into three report roots. A
        /// pair goes under nDieJiaWuLv when the overlap covers over 70% of both shapes' Arem and
        /// both Arem are under 500, and under nWeiChaJieDian otherwise. Groups of coinciding shapes
        /// go under nChuanChaWuLv. Coinciding groups are also cleaned up in the drawing as a side
        /// effect. The returned list is the closed-shape subset, not the list passed in, so callers
        /// chaining on the result see only polygons.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<SkyGIS.Engine.CadDatOp.ObjDat> CheckOverlaps(this List<SkyGIS.Engine.CadDatOp.ObjDat> ListObj,double dMax,out LanriNex.Engine.DatError.NodeItem nChuanChaWuLv,out LanriNex.Engine.DatError.NodeItem nDieJiaWuLv,out LanriNex.Engine.DatError.NodeItem nWeiChaJieDian,params string[] 包围盒)
        {
            // The context carries the per-object lists between the progress passes and the code
            // below; 包围盒 is copied onto it before any pass starts.
            var az=new CadCheckRules.OverlapCheckContext();
            az.包围盒 = 包围盒;

            #region 预处理
            List<SkyGIS.Engine.CadDatOp.ObjDat> objDats = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            // Only closed outlines take part; open polylines are dropped here and are also absent
            // from the returned list.
            foreach (var v in ListObj)//除去折线
            {
                if (v.ver.isClosed)
                {
                    objDats.Add(v);
                }
            }

            ListObj = objDats;
            #endregion

            #region Call.对象需要按图层取 代替.按图层.取对象
            // Must exist before the CollectUntopologized pass runs over each closed shape.
            az.z无法拓扑 = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            ObjListExtensions.ForEachWithProgress(ListObj,StringTable.StringTable.GetStringByToken(15700),new ObjListExtensions.ObjAction(az.CollectUntopologized),100,true);
            #endregion

            #region 判断对象是否重叠
            // Three report roots, each with its statistics display turned off; their titles get
            // the final entry counts at the end of the method.
            nChuanChaWuLv= new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(15722), false, true, false);
            nDieJiaWuLv=new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(15762), false, true, false);
            nWeiChaJieDian=new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(15794), false, true, false);
            nChuanChaWuLv.is是否显示统计信息 = false;
            nDieJiaWuLv.is是否显示统计信息 = false;
            nWeiChaJieDian.is是否显示统计信息 = false;

            List<SkyGIS.Engine.CadDatOp.ObjDat> lzObjListDels = new List<SkyGIS.Engine.CadDatOp.ObjDat>();//要删除对象集合
            // fxObj and idts start empty before the ProcessOverlaps pass; the loops below only
            // read what that pass leaves in them.
            az.fxObj = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            az.idts = new List<SkyGIS.Engine.CadDatOp.vsObj>();
            var lsObjVer_重叠 =new List<SkyGIS.Engine.CadDatOp.ObjVer>();//记录重叠的图块
            ObjListExtensions.ForEachWithProgress(ListObj,StringTable.StringTable.GetStringByToken(15828),new ObjListExtensions.ObjAction(az.ProcessOverlaps),100,true);
            foreach(var v in az.fxObj)
            {
                // An fxObj entry is kept only if it has a point list and its area is above dMax.
                // It must also not match any lzObjListDels entry: a match is a qjj交集检查 result that
                // is a single intersection of type 面重合 or 面被包含, or a null result.
                if(v.ver.ps!=null)
                {
                    bool isOk = false;
                    foreach (var v_中间图块 in lzObjListDels)//1.2024年12月24日 当立交图块重叠的时候.不能报错
                    {
                        var l=v_中间图块.ver.qjj交集检查(v.ver);
                        if (l!=null)
                        {
                            if(l.Count == 1 && (l[0].type== SkyGIS.Engine.CadDatOp.InterType.面重合 || l[0].type == SkyGIS.Engine.CadDatOp.InterType.面被包含))
                            {
                                isOk = true;
                                break;
                            }
                        }
                        else
                        {
                            isOk = true;
                        }
                    }

                    if(!isOk && v.ver.g.Area> dMax)
                    {
                        lsObjVer_重叠.Add(v.ver);
                    }
                }
            }
            // Pairs are visited in the order CompareAreaAsc gives; pairs with an overlap area of
            // 0.00001 or less are skipped entirely.
            az.idts.SortSky(new LinqExp.CachedSortComparison<SkyGIS.Engine.CadDatOp.vsObj>(DelegateCache.Instance.CompareAreaAsc));
            List<List<SkyGIS.Engine.CadDatOp.ObjDat>> left = new List<List<SkyGIS.Engine.CadDatOp.ObjDat>>();
            for (int i = 0; i < az.idts.Count; i++)//2024.2.2 内环判断的死循环
            {
                SkyGIS.Engine.CadDatOp.vsObj vs = az.idts[i];
                if (vs.Area > 0.00001)
                {
                    double dArea_1 = vs.重叠判断对象1.ver.g.Area;
                    double dArea_2 = vs.重叠判断对象2.ver.g.Area;
                    double dChaJi = vs.Area;
                    // Treats the pair as coinciding when the overlap nearly equals both shapes'
                    // areas. Example: areas 100 and 100.004 with overlap 100 give a difference sum
                    // of 0.004 < 0.01, so the pair goes to left for grouping and gets no per-pair
                    // entry.
                    if (Math.Abs(dArea_1 - dChaJi) + Math.Abs(dArea_2 - dChaJi) < 0.01)//说明 完全重合
                    {
                        List<SkyGIS.Engine.CadDatOp.ObjDat> list_T = new List<SkyGIS.Engine.CadDatOp.ObjDat>() { vs.重叠判断对象1,vs.重叠判断对象2};
                        left.Add(list_T);
                        continue;
                    }
                    // Percentages use ver.Arem, not g.Area, as the base. Example: overlap 80 with
                    // Arem 100 and 110 gives 80% and about 72.7%; both exceed 70 and both bases
                    // are under 500, so the pair goes under nDieJiaWuLv. An Arem of 600 on either
                    // side, or either share at 70% or less, sends it under nWeiChaJieDian.
                    double fJiaoJi_1 = vs.重叠判断对象1.ver.Arem;
                    double fJiaoJi_2 = vs.重叠判断对象2.ver.Arem;
                    if (vs.Area > 0)
                    {
                        double fInter_1 = vs.Area / fJiaoJi_1 * 100;
                        double fInter_2 = vs.Area / fJiaoJi_2 * 100;

                        double fArear = 70;
                        LanriNex.Engine.DatError.NodeItem node = null;
                        if (fInter_1 > fArear && fInter_2 > fArear && fJiaoJi_1 < 500 && fJiaoJi_2 < 500)
                        {
                            node = new LanriNex.Engine.DatError.NodeItem(vs.vs.ToArray(), nDieJiaWuLv, string.Format(StringTable.StringTable.GetStringByToken(15846), vs.Area , fInter_1 , fInter_2), false, true);
                        }
                        else
                        {
                            node = new LanriNex.Engine.DatError.NodeItem(vs.vs.ToArray(), nWeiChaJieDian, string.Format(StringTable.StringTable.GetStringByToken(15846), vs.Area , fInter_1 , fInter_2), false, true);
                        }
                        // Each pair entry gets one child per shape, showing that shape's Arem and
                        // its overlap share.
                        new LanriNex.Engine.DatError.NodeItem(vs.重叠判断对象1, node, string.Format(StringTable.StringTable.GetStringByToken(15904), fJiaoJi_1, fInter_1), true);
                        new LanriNex.Engine.DatError.NodeItem(vs.重叠判断对象2, node, string.Format(StringTable.StringTable.GetStringByToken(15904), fJiaoJi_2, fInter_2), true);
                    }
                }
            }
            // Merges coinciding pairs into groups: a pair joins the first existing group that
            // holds either of its objects by reference, or else starts a new group. Example: pairs
            // (A,B), (C,D), (B,C) give groups {A,B,B,C} and {C,D}, since (B,C) is appended only to
            // the first group it matches.
            List<List<SkyGIS.Engine.CadDatOp.ObjDat>> groups = new List<List<SkyGIS.Engine.CadDatOp.ObjDat>>();
            foreach (var list_T in left)
            {
                bool isNew = true;
                for (int k = 0; k < groups.Count && isNew; k++)
                {
                    var group = groups[k];
                    foreach (var item in group)
                    {
                        foreach (var other in list_T)
                        {
                            if (object.ReferenceEquals(item, other))
                            {
                                isNew = false;
                                break;
                            }
                        }
                        if (!isNew)
                        {
                            break;
                        }
                    }
                    if (!isNew)
                    {
                        group.AddRange(list_T);
                    }
                }
                if (isNew)
                {
                    groups.Add(list_T);
                }
            }
            left = groups;
            for (int i = 0; i < left.Count; i++)
            {
                // Drops repeated objects, including ones added twice through shared pairs,
                // comparing the int key ObjectOldId yields; a single-pair group shrinks to one
                // object if both objects give the same key.
                left[i] = left[i].Distinct<SkyGIS.Engine.CadDatOp.ObjDat, int>(DelegateCache.Instance.ObjectOldId).ToList();
            }
            for (int i = 0; i < left.Count; i++)
            {
                var zObjList = left[i];
                List<SkyGIS.Engine.CadDatOp.ObjDat> listX = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                List<SkyGIS.Engine.CadDatOp.ObjDat> listY = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                // Splits the group into visible (listX) and hidden (listY) shapes, which decides
                // which copies survive.
                for (int j = 0; j < zObjList.Count; j++)
                {
                    if (zObjList[j].en.Visible)
                    {
                        listX.Add(zObjList[j]);
                    }
                    else
                    {
                        listY.Add(zObjList[j]);
                    }
                }

                // With no visible shape, the first hidden one is made visible and kept, the rest
                // are handed to SkyGIS.o.DelEn_, and the group is emptied so it is not reported.
                // listY[0] exists because every group starts from a pair and keeps at least one
                // object after deduplication.
                if (listX.Count == 0)
                {
                    listY[0].en.Visible = true;//第一个抱花设置
                    zObjList.Clear();//清空当前面域 因为成为幸存者了
                    for (int j = 1; j < listY.Count; j++)//删除重合的面域
                    {
                        SkyGIS.o.DelEn_(listY[j].en);
                    }
                }
                else
                {
                    // Otherwise every hidden copy is handed to SkyGIS.o.DelEn_, and the group is
                    // reported only if two or more visible shapes remain; a single visible shape
                    // leaves the group empty.
                    for (int j = 0; j < listY.Count; j++)
                    {
                        SkyGIS.o.DelEn_(listY[j].en);
                    }
                    zObjList.Clear();
                    if (listX.Count >= 2)//如果可见的只有一个不添加
                    {
                        zObjList.AddRange(listX);
                    }
                }
            }
            // Keeps only the groups HasMultipleObjects accepts. Each gets a numbered entry under
            // nChuanChaWuLv, labelled by its first object, with one child per object.
            left = left.Where(DelegateCache.Instance.HasMultipleObjects).ToList();
            for (int i = 0; i < left.Count; i++)
            {
                var v = left[i];
                LanriNex.Engine.DatError.NodeItem nx = new LanriNex.Engine.DatError.NodeItem(v[0], nChuanChaWuLv, string.Format(StringTable.StringTable.GetStringByToken(15950), i + 1), true);
                foreach (var vx in v)
                {
                    new LanriNex.Engine.DatError.NodeItem(vx, nx, true);
                }
            }
            // Each root's entries are deduplicated with its own delegate before numbering, so the
            // 1-based text prefixes and the title counts reflect the deduplicated lists.
            nChuanChaWuLv.body = nChuanChaWuLv.body.sc删除重复<LanriNex.Engine.DatError.NodeItem>(DelegateCache.Instance.SumNodeVolume);
            nDieJiaWuLv.body = nDieJiaWuLv.body.sc删除重复<LanriNex.Engine.DatError.NodeItem>(DelegateCache.Instance.SumNodeArea);
            nWeiChaJieDian.body = nWeiChaJieDian.body.sc删除重复<LanriNex.Engine.DatError.NodeItem>(DelegateCache.Instance.SumNodeVerArea);
            for (int i = 0; i < nDieJiaWuLv.body.Count; i++)
            {
                nDieJiaWuLv.body[i].text = (i + 1).ToString() + nDieJiaWuLv.body[i].text;
            }
            for (int i = 0; i < nWeiChaJieDian.body.Count; i++)
            {
                nWeiChaJieDian.body[i].text = (i + 1).ToString() + nWeiChaJieDian.body[i].text;
            }
            // Puts the entry count into each root title by replacing a table string;
            // nWeiChaJieDian uses a different token pair from the other two.
            nChuanChaWuLv.text = nChuanChaWuLv.text.Replace(StringTable.StringTable.GetStringByToken(15962), string.Format(StringTable.StringTable.GetStringByToken(15974), nChuanChaWuLv.body.Count));
            nDieJiaWuLv.text = nDieJiaWuLv.text.Replace(StringTable.StringTable.GetStringByToken(15962), string.Format(StringTable.StringTable.GetStringByToken(15974), nDieJiaWuLv.body.Count));
            nWeiChaJieDian.text = nWeiChaJieDian.text.Replace(StringTable.StringTable.GetStringByToken(16004), string.Format(StringTable.StringTable.GetStringByToken(16018), nWeiChaJieDian.body.Count));
            #endregion
            return ListObj;
        }

        /// <summary>
        /// Variant of the check that reports into seven roots. These are coinciding groups, partial
        /// overlaps, fxObj outlines with area above dMax (nTopuError), objects from z无法拓扑
        /// (nRepeatX), and three roots filled by checks on dObjGiveUp. Partial overlaps are not
        /// split by percentage here; each entry carries the overlap area and a label built from
        /// both shapes' CASS code prefixes. Like CheckOverlaps, it changes visibility, hands
        /// duplicate shapes to SkyGIS.o.DelEn_ and returns only the closed shapes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<SkyGIS.Engine.CadDatOp.ObjDat> CheckPolygonErrors(this List<SkyGIS.Engine.CadDatOp.ObjDat> ListObj,bool is是否分图层检查, List<SkyGIS.Engine.CadDatOp.ObjDat> dObjGiveUp,double dMax,out LanriNex.Engine.DatError.NodeItem nChuanChaWuLv,out LanriNex.Engine.DatError.NodeItem nDieJiaWuLv,out LanriNex.Engine.DatError.NodeItem nTopuError,out LanriNex.Engine.DatError.NodeItem nRepeatX, out LanriNex.Engine.DatError.NodeItem nUpTopu, out LanriNex.Engine.DatError.NodeItem nInRepeat, out LanriNex.Engine.DatError.NodeItem nRepeatMore,params string[] 包围盒)
        {
            // 是否分图层检查 and 包围盒 are set on the job before any pass runs.
            var vO=new CadCheckRules.OverlapJob();
            vO.包围盒 = 包围盒;
            vO.是否分图层检查 = is是否分图层检查;

            #region 预处理
            List<SkyGIS.Engine.CadDatOp.ObjDat> objDats = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            foreach (var v in ListObj)//除去折线
            {
                if (v.ver.isClosed)
                {
                    objDats.Add(v);
                }
            }

            ListObj = objDats;
            #endregion

            #region Call.对象需要按图层取 代替.按图层.取对象
            vO.z无法拓扑 = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            ObjListExtensions.ForEachWithProgress(ListObj,StringTable.StringTable.GetStringByToken(15700),new ObjListExtensions.ObjAction(vO.CollectFailedTopology),100,true);
            #endregion

            #region 判断对象是否重叠
            // The roots are created before dObjGiveUp is walked, because the checks there receive
            // nUpTopu, nInRepeat and nRepeatMore as their targets.
            nChuanChaWuLv= new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16042), true, false, false);
            nDieJiaWuLv=new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16054), true, false, false);
            nTopuError=new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16090), true, true, false);
            nRepeatX = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16126), true, false, false);
            nUpTopu=new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16166), true, true, false);
            nInRepeat=new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16184), true, false, false);
            nRepeatMore=new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16200), true, false, false);

            List<SkyGIS.Engine.CadDatOp.ObjDat> lsNeiHuan = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            // For each object in dObjGiveUp, PolDat is sorted first and then checked three times,
            // each check getting its own root. Its inner-ring bodies are gathered into lsNeiHuan,
            // which later decides whether a coinciding group is reported.
            foreach (var obj_T in dObjGiveUp)
            {
                obj_T.PolDat.SortPol();
                obj_T.PolDat.环岛溢出(nUpTopu);
                obj_T.PolDat.环岛内有重叠(nInRepeat);
                obj_T.PolDat.有多个环岛(nRepeatMore);

                //分割到岛子检查
                lsNeiHuan.AddRange(obj_T.PolDat.GetNeiHuanBody());
            }

            List<SkyGIS.Engine.CadDatOp.ObjDat> lzObjListDels = new List<SkyGIS.Engine.CadDatOp.ObjDat>();//要删除对象集合
            vO.fxObj = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            vO.idts = new List<SkyGIS.Engine.CadDatOp.vsObj>();
            var lsObjVer_重叠 =new List<SkyGIS.Engine.CadDatOp.ObjVer>();//记录重叠的图块
            ObjListExtensions.ForEachWithProgress(ListObj,StringTable.StringTable.GetStringByToken(15828),new ObjListExtensions.ObjAction(vO.ProcessOverlaps),100,true);
            foreach(var v in vO.fxObj)
            {
                if(v.ver.ps!=null)
                {
                    bool isOk = false;
                    foreach (var v_中间图块 in lzObjListDels)//1.2024年12月24日 当立交图块重叠的时候.不能报错
                    {
                        var l=v_中间图块.ver.qjj交集检查(v.ver);
                        if (l!=null)
                        {
                            if(l.Count == 1 && (l[0].type== SkyGIS.Engine.CadDatOp.InterType.面重合 || l[0].type == SkyGIS.Engine.CadDatOp.InterType.面被包含))
                            {
                                isOk = true;
                                break;
                            }
                        }
                        else
                        {
                            isOk = true;
                        }
                    }

                    if(!isOk && v.ver.g.Area> dMax)
                    {
                        lsObjVer_重叠.Add(v.ver);
                    }
                }
            }
            // Repeats in z無法拓扑 are removed, keyed on the object itself, before each object becomes
            // an entry under nRepeatX.
            vO.z无法拓扑 = vO.z无法拓扑.Distinct(v => v).ToList();
            foreach(var v in vO.z无法拓扑)
            {
                new LanriNex.Engine.DatError.NodeItem(v, nRepeatX, true);
            }
            // Here pairs are visited in CompareAreaDesc order.
            vO.idts.SortSky(new LinqExp.CachedSortComparison<SkyGIS.Engine.CadDatOp.vsObj>(DelegateCache.Instance.CompareAreaDesc));
            List<List<SkyGIS.Engine.CadDatOp.ObjDat>> left = new List<List<SkyGIS.Engine.CadDatOp.ObjDat>>();
            for (int i=0;i< vO.idts.Count;i++)//2024.2.2 内环判断的死循环
            {
                SkyGIS.Engine.CadDatOp.vsObj vs = vO.idts[i];
                if (vs.Area > 0.00001)
                {
                    // The label joins the names Get代码转名称 returns for both shapes' CASS码_前缀, framed
                    // by table strings, and appears in the overlap entry's text.
                    string s层间不检查= "";
                    var tt1= RalvoDor.AppHost.AppContext.jz建筑.Get代码转名称(vs.重叠判断对象1.zd.CASS码_前缀);
                    var tt2 = RalvoDor.AppHost.AppContext.jz建筑.Get代码转名称(vs.重叠判断对象2.zd.CASS码_前缀);
                    s层间不检查 = StringTable.StringTable.GetStringByToken(16214) + tt1 + StringTable.StringTable.GetStringByToken(16220) + tt2 + StringTable.StringTable.GetStringByToken(16214);
                    double dArea_1 = vs.重叠判断对象1.ver.g.Area;
                    double dArea_2 = vs.重叠判断对象2.ver.g.Area;
                    double dChaJi = vs.Area;
                    // Same coincidence test as in CheckOverlaps: such pairs go to grouping instead
                    // of getting an overlap entry.
                    if (Math.Abs(dArea_1 - dChaJi) + Math.Abs(dArea_2 - dChaJi) < 0.01)//说明 完全重合
                    {
                        List<SkyGIS.Engine.CadDatOp.ObjDat> list_T = new List<SkyGIS.Engine.CadDatOp.ObjDat>() { vs.重叠判断对象1,vs.重叠判断对象2};
                        left.Add(list_T);
                        continue;
                    }
                    double fJiaoJi_1 = vs.重叠判断对象1.ver.Arem;
                    double fJiaoJi_2 = vs.重叠判断对象2.ver.Arem;
                    if (vs.Area > 0)
                    {
                        // Every other pair gets one entry under nDieJiaWuLv; tag keeps the vsObj
                        // so code holding the node can reach both shapes and the overlap.
                        LanriNex.Engine.DatError.NodeItem node = new LanriNex.Engine.DatError.NodeItem(vs.vs.ToArray(), nDieJiaWuLv, string.Format(StringTable.StringTable.GetStringByToken(16230), vs.Area,s层间不检查), false, true);
                        node.tag = vs;
                    }
                }
            }
            // Same pair grouping, deduplication (here by ObjectOldIdLookup) and visibility cleanup
            // as in CheckOverlaps, followed by the HasMultipleObjectsAlt filter.
            List<List<SkyGIS.Engine.CadDatOp.ObjDat>> groups = new List<List<SkyGIS.Engine.CadDatOp.ObjDat>>();
            foreach (var list_T in left)
            {
                bool isNew = true;
                for (int k = 0; k < groups.Count && isNew; k++)
                {
                    var group = groups[k];
                    foreach (var item in group)
                    {
                        foreach (var other in list_T)
                        {
                            if (object.ReferenceEquals(item, other))
                            {
                                isNew = false;
                                break;
                            }
                        }
                        if (!isNew)
                        {
                            break;
                        }
                    }
                    if (!isNew)
                    {
                        group.AddRange(list_T);
                    }
                }
                if (isNew)
                {
                    groups.Add(list_T);
                }
            }
            left = groups;
            for (int i = 0; i < left.Count; i++)
            {
                left[i] = left[i].Distinct<SkyGIS.Engine.CadDatOp.ObjDat, int>(DelegateCache.Instance.ObjectOldIdLookup).ToList();
            }
            for (int i = 0; i < left.Count; i++)
            {
                var zObjList = left[i];
                List<SkyGIS.Engine.CadDatOp.ObjDat> listX = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                List<SkyGIS.Engine.CadDatOp.ObjDat> listY = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                for (int j=0;j< zObjList.Count; j++)
                {
                    if (zObjList[j].en.Visible)
                    {
                        listX.Add(zObjList[j]);
                    }
                    else
                    {
                        listY.Add(zObjList[j]);
                    }
                }

                if (listX.Count == 0)
                {
                    listY[0].en.Visible = true;//第一个抱花设置
                    zObjList.Clear();//清空当前面域 因为成为幸存者了
                    for (int j=1;j< listY.Count; j++)//删除重合的面域
                    {
                        SkyGIS.o.DelEn_(listY[j].en);
                    }
                }
                else
                {
                    for (int j = 0; j < listY.Count; j++)
                    {
                        SkyGIS.o.DelEn_(listY[j].en);
                    }
                    zObjList.Clear();
                    if (listX.Count >= 2)//如果可见的只有一个不添加
                    {
                        zObjList.AddRange(listX);
                    }
                }
            }
            left = left.Where(DelegateCache.Instance.HasMultipleObjectsAlt).ToList();

            System.Windows.Forms.ContextMenuStrip menu = null;
            System.Windows.Forms.ToolStripMenuItem mi删除单个 = null;
            System.Windows.Forms.ToolStripMenuItem mi显示单个 = null;
            // For each remaining group, i_z counts matches between its objects and lsNeiHuan by
            // ObjectId.OldId, so an object matching several inner-ring bodies counts several
            // times. The group is skipped only when exactly one object is left unmatched. Example:
            // 2 objects with 1 match give 2-1=1 and are not reported, while 3 with 1 match give 2
            // and 2 with 2 matches give 0, and both are reported.
            foreach (var v in left)
            {
                var state = new CadCheckRules.ContextMenuState();
                int i_z = 0;
                foreach(var v_item in v)
                {
                    foreach(var v_zc in lsNeiHuan)
                    {
                        if (v_zc.en.ObjectId.OldId == v_item.en.ObjectId.OldId)
                        {
                            i_z++;
                        }
                    }
                }
                if(v.Count- i_z != 1)
                {
                    state.cfNode = new LanriNex.Engine.DatError.NodeItem(v[0], nChuanChaWuLv, string.Format(StringTable.StringTable.GetStringByToken(16266), v.Count), true);
                    // One context menu is built for the first reported group and shared by all
                    // later group entries. Its Click handlers (display to OnFixSelectedClicked,
                    // delete to OnRunCommandClicked) are bound to that first group's
                    // ContextMenuState; later groups only store their own cfNode.
                    if (menu == null)
                    {
                        menu=new ContextMenuStrip();
                        mi删除单个 =new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(16296));
                        mi显示单个 =new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(15506));
                        menu.Items.Add(mi删除单个);
                        menu.Items.Add(mi显示单个);
                        mi显示单个.Click += state.OnFixSelectedClicked;
                        mi删除单个.Click += state.OnRunCommandClicked;
                    }
                    state.cfNode.menu = menu;
                    foreach (var vx in v)
                    {
                        new LanriNex.Engine.DatError.NodeItem(vx, state.cfNode, true);
                    }
                }
            }

            // Outlines kept by the dMax filter are ordered with CompareVerArea, and each becomes
            // an entry under nTopuError with its point list and area.
            lsObjVer_重叠.SortSky(new LinqExp.CachedSortComparison<SkyGIS.Engine.CadDatOp.ObjVer>(DelegateCache.Instance.CompareVerArea));
            foreach (var p in lsObjVer_重叠)
            {
                LanriNex.Engine.DatError.NodeItem node_3 = new LanriNex.Engine.DatError.NodeItem(p.ps.ToArray(), nTopuError, string.Format(StringTable.StringTable.GetStringByToken(16316), p.g.Area), false, true);
            }
            // Entries under nRepeatX are deduplicated by the string NodeIdText yields; root titles
            // get no counts in this method.
            nRepeatX.body = nRepeatX.body.Distinct<LanriNex.Engine.DatError.NodeItem, string>(DelegateCache.Instance.NodeIdText).ToList();
            #endregion
            // Returns the closed-shape subset; all findings reach the caller through the out
            // roots.
            return ListObj;
        }
    }
}
