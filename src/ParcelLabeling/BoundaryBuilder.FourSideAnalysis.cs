/*
 * Builds the four-boundary label text for a parcel from the features that surround it.
 * CollectAnalysisObjects loads and classifies the features on the configured layers, and
 * GetReportHeaders hands them to an OverlapProcessor and returns a fixed summary list.
 * FindNearestCandidate probes out from a boundary edge to find the nearest labelled feature.
 * GetLabelText decides which text a feature contributes. BuildLabelText groups the edge lines by
 * their tags and joins the chosen remarks into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.CompilerServices;

using RalvoDor;

using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;

using CoreSYS;
using System.Windows.Forms;


namespace ParcelLabeling
{
    internal partial class BoundaryBuilder
    {
        /// <summary>
        /// 根据与图斑的位置计算四至
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BuildLabelText(List<V3dLine> lines, bool a, bool b, string c)
        {
            // The context holds the 是否上下 flag so that the group comparison on the next lines and
            // both GetLineSpan calls measure along the same axis.
            var ctx = new LabelContext();
            ctx.Owner = this;
            ctx.是否上下 = b;

            // ToList makes a new list, so the grouping below works on a copy and the caller's list
            // reference is not reused.
            lines = lines.ToList();
            // Lines are grouped with CompareLineTags, and each group is then ordered with
            // ctx.CompareLineOrder; g is the span of all lines together and is the reference for
            // the length threshold below.
            var d = RalvoDor.DatServices.fz分组(lines, new RalvoDor.DatServices.二参数<V3dLine>(DelegateCache.Instance.CompareLineTags));
            d.SortSky(new CoreSYS.LinqExp.CachedSortComparison<List<V3dLine>>(ctx.CompareLineOrder));
            var g = GetLineSpan(lines, ctx.是否上下);
            List<BoundaryBuilder.LineTag> i = new List<BoundaryBuilder.LineTag>();
            List<BoundaryBuilder.LineTag> j = new List<BoundaryBuilder.LineTag>();
            List<BoundaryBuilder.LineTag> k = new List<BoundaryBuilder.LineTag>();
            List<BoundaryBuilder.LineTag> l = new List<BoundaryBuilder.LineTag>();
            foreach (var x in d)
            {
                // A group is classified by the LineTag attached to its first line. Tags with a
                // target object go to i, merged tags go to k, and all others go to j.
                var n = (x[0].tagObj as LineTag);
                if (n.TargetObject != null)
                {
                    // A group counts only if its span is more than 5% of the total. For example,
                    // with g = 200, a group spanning 8 is dropped and one spanning 12 is kept.
                    if (GetLineSpan(x, ctx.是否上下) > g * 0.05)
                    {
                        i.Add(n);
                    }
                    else
                    {
                        //忽略，长度太小了。
                    }
                }
                else if (n.IsMerged == true)
                {
                    k.Add(n);
                }
                else
                {
                    j.Add(n);
                }
            }
            //排序 公路  管线  其他符合  禁止单位
            l.AddRange(i);
            // The output order is i first, then j. Merged tags in k are used only as a fallback
            // when both i and j are empty.
            l.AddRange(j);
            if (l.Count == 0)
            {
                //如果是禁止单位 则加上去
                l.AddRange(k);
            }
            List<string> m = new List<string>();
            foreach (var x in l)
            {
                // When a is true, remarks from tags that have a target object are left out, while
                // remarks from other tags are always kept if they are non-blank.
                if (x.TargetObject != null)
                {
                    if (a == false && x.Remark.Trim() != "")
                    {
                        m.Add(x.Remark);
                    }
                }
                else
                {
                    if (x.Remark.Trim() != "")
                    {
                        m.Add(x.Remark);
                    }
                }
            }
            List<string> result = new List<string>();
            // The output is capped at sz默认四至数量 entries. For example, with a cap of 4 and six
            // remarks in m, only the first four are kept.
            for (var h = 0; h < RalvoDor.AppHost.AppContext.sz默认四至数量; h++)
            {
                if (h < m.Count)
                {
                    result.Add(m[h]);
                }
            }
            // The chosen remarks are joined with a full-width semicolon.
            return ListHelper.ListToText(result, "；", "");

        }



        /// <summary>
        /// 四至标记
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetLabelText(ObjDat a)
        {
            // Features are first looked up as buildings by their CASS code prefix. If a building
            // matches, its own tagText is never used, even when its type is blank.
            var b = RalvoDor.AppHost.AppContext.jz建筑.Get取建筑物(a.zd.CASS码_前缀);

            if (b != null)
            {
                if (b.lx类型 != "")
                {
                    return b.四至类别;
                }
                return "";
            }

            // For a feature that is not a building, the trimmed tagText is used, and a null
            // tagText gives an empty string.
            if (a.tagText != null)
            {
                return a.tagText.Trim();
            }
            return "";

        }


        /// <summary>
        /// 取中心线
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BoundaryBuilder.BoundaryCandidate FindNearestCandidate(V3dLine a, ObjDat b, ObjDat c, double d, bool e = false, bool f = false)
        {
            // The four points lie at distance d on either side of both ends of the edge. Their
            // SortBox is a quick overlap filter, so only features near the edge are tested for
            // intersections.
            var g = a.p1.RotateExtend(a.p2, d, Angle.FromDegrees360(90));
            var i = a.p1.RotateExtend(a.p2, d, Angle.FromDegrees360(270));
            var j = a.p2.RotateExtend(a.p1, d, Angle.FromDegrees360(90));
            var k = a.p2.RotateExtend(a.p1, d, Angle.FromDegrees360(270));
            var l = new SortBox(new List<BoundaryPoint>() { g, i, j, k });

            var m = new List<double>() { 0.5, 0.4, 0.6, 0.3, 0.7, 0.2, 0.8, 0.1, 0.9 };//中心位置，带有自动搜索功能。越靠近图斑，越容易搜到周围的。

            // Candidates from every sample fraction of the first matching feature are collected
            // here. The final sort, not the order of m, decides which one is returned.
            var n = new List<BoundaryCandidate>();

            foreach (var o in c.GetBodyDat())
            {
                // Only features with label text are considered, unless f is set, in which case
                // every body object is tried.
                if (GetLabelText(o) != ""
                    || f //越过类型。
                    )
                {
                    if (o.ver.box.包围盒是否重叠(l, 0.0001))
                    {
                        //相交关系
                        foreach (var p in m)
                        {
                            var q = a.p1;
                            var r = a.p2;
                            var s = q.Distance2(r);
                            var t = r.Extend(q, -s * p);
                            var u = q.RotateExtend(t, d, Angle.FromDegrees360(90));
                            var v = q.RotateExtend(t, d, Angle.FromDegrees360(270));
                            var ac = q.RotateExtend(t, 0.01, Angle.FromDegrees360(90));
                            // ac is a point just 0.01 off the edge on the 90° side of the sample
                            // point. If it falls outside parcel b, u and v are swapped, so the
                            // probe is oriented the same way relative to b whichever way the edge
                            // runs.
                            if (IsPointInPolygon(b.ver, ac) == false)
                            {
                                var aj = u;
                                u = v;
                                v = aj;
                            }
                            // When e is set, the probe ends are adjusted a little further. Later,
                            // every hit is accepted as an outside hit, whether it lies inside b or
                            // not.
                            if (e)
                            {
                                u = u.Extend(t, 0.001);
                            }
                            u = (BoundaryPoint)ExtendPoint(v, u, 0.001);
                            v = u.Extend(v, 0.001);
                            if (e)
                            {
                                u = v.Extend(u, -0.01);
                            }

                            // Each consecutive pair of vertices of the feature is tested as an
                            // edge against the probe segment u–v.
                            for (var x = 1; x < o.ver.ps.Count; x++)
                            {
                                var y = o.ver.ps[x - 1];
                                var z = o.ver.ps[x];
                                var ae = (BoundaryPoint)FindLineIntersect(u, v, y, z, 1e-08);

                                if (ae != null)
                                {
                                    //获得交点
                                    var w = ae.Distance(t);
                                    // A hit outside b is recorded as a non-inside candidate and
                                    // the scan continues. The first hit inside b is recorded with
                                    // the inside flag set, and the scan of this feature's edges
                                    // stops for this fraction.
                                    if (IsPointInPolygon(b.ver, ae) == false || e)
                                    {
                                        n.Add(new BoundaryBuilder.BoundaryCandidate(w, o, b, false, p, u, ae));
                                    }
                                    else
                                    {
                                        n.Add(new BoundaryBuilder.BoundaryCandidate(w, o, b, true, p, u, ae));
                                        break;
                                    }
                                }
                                else
                                {
                                    // With no crossing, the code checks whether the sample point t
                                    // lies on this edge (within 0.001) but away from both of its
                                    // endpoints. If so, and a point just past t toward v is inside
                                    // the closed feature, a zero-distance candidate is recorded.
                                    var af = SkyGIS.GisMath.LineMath.GetPointMinDis(y, z, t);
                                    var ag = y.Distance2(t);
                                    var ah = SquaredDistance(z, t);
                                    if (af < 0.001 && ag > 0.01 && ah > 0.01)
                                    {
                                        var ad = v.Extend(t, -0.01);
                                        if (o.ver.IsPsClosed && o.ver.点是否在多边形内(ad))
                                        {
                                            n.Add(new BoundaryBuilder.BoundaryCandidate(0, o, b, false, p, t, ad));
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // Scanning stops at the first feature that yields any candidate, so
                        // features later in GetBodyDat are never examined.
                        if (n.Count() >= 1)
                        {
                            break;
                        }

                    }
                }
            }

            if (n.Count() >= 1)
            {
                // The candidates are ordered by CompareSortKey and the first one is returned. If
                // nothing was found, the result is null.
                n.SortSky(new CoreSYS.LinqExp.CachedSortComparison<BoundaryCandidate>(DelegateCache.Instance.CompareSortKey));
                return n[0];
            }
            else
            {
                return null;
            }

        }



        /// <summary>
        /// 获得全部地物类
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<ObjDat> CollectAnalysisObjects(bool a = true)
        {
            var b = new BoundaryBuilder.ObjectBuckets();

            //取地物类
            var c = RalvoDor.AppHost.AppContext.sz地物.ToList();
            // The layers to read are the sz地物 layers plus each layer_fw name and its _FWLINE
            // companion, with duplicates removed.
            foreach (var x in RalvoDor.AppHost.AppContext.layer_fw)
            {
                c.Add(x);
                c.Add(x + "_FWLINE");
            }
            c = RalvoDor.DatServices.sc删除重复(c, new RalvoDor.DatServices.一参数<string>(DelegateCache.Instance.WrapTextFirst));
            //隐藏无用图层
            var d = new List<string>();
            // The hide list adds the layer_fw, layer_qs and zrzLayers names, and it is applied
            // only when a is true.
            d.AddRange(c);
            d.AddRange(RalvoDor.AppHost.AppContext.layer_fw);
            d.AddRange(RalvoDor.AppHost.AppContext.layer_qs);
            d.AddRange(RalvoDor.AppHost.AppContext.zrzLayers);
            d = RalvoDor.DatServices.sc删除重复(d, new RalvoDor.DatServices.一参数<string>(DelegateCache.Instance.WrapTextSecond));
            if (a)
            {
                SkyGIS.o.d.layer.SetLayerVis(false, d.ToArray());
            }
            //取控制点
            d = RalvoDor.AppHost.AppContext.sz地物.ToList();
            d = RalvoDor.DatServices.sc删除重复(d, new RalvoDor.DatServices.一参数<string>(DelegateCache.Instance.WrapTextThird));
            foreach (var x in RalvoDor.AppHost.AppContext.layer_fw)
            {
                d.Add(x + "_FWLINE");
            }

            List<ObjDat> e = null;
            // If reading the objects throws, the same call is made once more. A second failure is
            // not caught.
            try
            {
                e = SkyGIS.o.GetAllObjs_(c.ToArray());
            }
            catch (Exception g)
            {
                e = SkyGIS.o.GetAllObjs_(c.ToArray());
            }

            e.AddRange(ExtraSource.Buildings);

            //分类
            b.面状地物 = new List<ObjDat>();
            b.线状地物 = new List<ObjDat>();
            b.地物注记 = new List<ObjDat>();

            var zdc = ListHelper.ListToText(d, ",", "");
            CadDataOps.ObjListExtensions.ForEachWithProgress(e, "正在分类地物" + zdc + "...", b.ClassifyObject, 500, true);

            //获得不需要分析的图层
            b.不分析图层 = new List<string>();
            // The excluded layers are set before the area features are analysed on the next lines.
            foreach (var x in RalvoDor.AppHost.AppContext.layer_fw)
            {
                b.不分析图层.Add(x);
                b.不分析图层.Add(x + "_FWLINE");
            }
            b.不分析图层.AddRange(RalvoDor.AppHost.AppContext.layer_qs);


            CadDataOps.ObjListExtensions.ForEachWithProgress(b.面状地物, "分析控制点数据...", b.CollectAnnotations, 200, true);
            CadDataOps.ObjListExtensions.ForEachWithProgress(b.面状地物, "分析图斑数据...", DelegateCache.Instance.ApplyFourSideLabel, 200, true);

            CadDataOps.ObjListExtensions.ForEachWithProgress(b.线状地物, "分析控制线数据...", DelegateCache.Instance.ApplyLayerLabel, 200, true);

            // Only features still carrying tag text after the labelling passes are kept. Area
            // features come before line features in the result.
            b.面状地物 = b.面状地物.Where(DelegateCache.Instance.HasTagText).ToList();
            b.线状地物 = b.线状地物.Where(DelegateCache.Instance.HasTagTextAlt).ToList();

            var result = new List<ObjDat>();
            result.AddRange(b.面状地物);
            result.AddRange(b.线状地物);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetDefaultHeaders()
        {

            //清空标记
            CadDataOps.ObjListExtensions.ForEachWithProgress(CollectObjects(), "正在清空标记...", DelegateCache.Instance.ForEachLabelBody, 100, true);

            // The same fixed count pairs are returned as by GetReportHeaders, but without its four
            // trailing empty entries.
            return new List<string>()
            {
                "标记文本个数",
                "1",
                "其他标记文本个数",
                "0",
            };
        }


        /// <summary>
        /// 执行；标记四至信息；例如：东至某村; 南至某道路  ；返回执行信息。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetReportHeaders(bool a, bool b = true)
        {
            var c = new BoundaryBuilder.OverlapProcessor();
            c.Owner = this;

            bool d = RalvoDor.AppHost.AppContext.sz禁用耗时字段属性自动生成;
            // When a is false and the time-consuming-field switch is on, the full analysis is
            // skipped and only the labels are cleared.
            if (a == false && d)
            {
                return GetDefaultHeaders();
            }
            // The processor needs its Objects before the two passes below. CollectObjects is
            // called separately for each pass, and AddToStore runs single-threaded when sz禁用多线程 is
            // set.
            c.Objects = CollectAnalysisObjects(b);

            //清空标记
            CadDataOps.ObjListExtensions.ForEachWithProgress(CollectObjects(), "正在清空标记...", c.ProcessOverlaps, 10, true);
            CoreSYS.ThreadTask<ObjDat>.Run(RalvoDor.AppHost.AppContext.sz禁用多线程, CollectObjects(), c.AddToStore, DelegateCache.Instance.LogSelectedMessage, "正在清空标记...");


            return new List<string>()
            {
                "标记文本个数",
                "1",
                "其他标记文本个数",
                "0",
                "",
                "",
                "",
                "",
            };
        }


        /// <summary>
        /// 只返回面  线要素   不带文本尺寸
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<V3dLine> CollectLines(List<ObjDat> objs, BoundaryBuilder.LineExtractor a)
        {
            // The extractor's lines for each object are appended in object order. An object that
            // yields no lines adds nothing.
            List<V3dLine> b = new List<V3dLine>();
            foreach (var z in objs)
            {
                b.AddRange(a(z));
            }
            return b;
        }




        /// <summary>
        /// 忽略隔绝图斑 供一个图斑设置相邻
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DetachFromItems(ObjDat a)
        {
            // AddDataFrom地块 is applied to each body of a through ForEachBody.
            ForEachBody(a, new ObjDat.bodyFunction(AddDataFrom地块));
        }
    }
}
