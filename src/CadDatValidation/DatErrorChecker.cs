/*
 * Builds a tree of NodeItem categories for checking the point records in Points and returns the
 * top-level nodes. Each point first gets a tagText. If Polygons is set, each point is linked to
 * every polygon for which dat3.ver.点是否在多边形内 returns true, and it takes its text from the first
 * linked polygon. Otherwise the text comes from running the script through the point's Lab. Later
 * passes read only tagText and tagObjDat to file points under blank, duplicate, character-check
 * and numeric-gap nodes. The returned order is item7, item, then item4, item2 and item3 when
 * polygons exist, then item9 and item10.
 */
namespace CadDatValidation
{
    using CoreSYS;
    using RalvoDor;
    using LanriNex.Engine;
    using LanriNex.Engine.DatError;
    using SkyGIS.Engine;
    using SkyGIS.Engine.CadDatOp;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    
    internal class DatErrorChecker
    {
        public List<ObjDat> Points;
        /// <summary>
        /// Not set by the constructor; callers assign it before BuildErrorNodes to choose polygon
        /// linking over the script branch.
        /// </summary>
        public List<ObjDat> Polygons;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatErrorChecker(List<ObjDat> points)
        {
            this.Points = points;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NodeItem> BuildErrorNodes(string script)
        {
            List<NodeItem> list;
            NodeItem item;
            NodeItem item2;
            NodeItem item3;
            NodeItem item4;
            // Clears the reference lists that the linking loop appends to, so links from an
            // earlier call do not accumulate.
            if (this.Polygons != null)
            {
                foreach (ObjDat dat in this.Polygons)
                {
                    dat.par.GetObjRef(StringTable.StringTable.GetStringByToken(0x109B2)).objs = new List<ObjDat>();
                }
            }
            if (this.Points != null)
            {
                foreach (ObjDat dat2 in this.Points)
                {
                    dat2.body.GetObjRef(StringTable.StringTable.GetStringByToken(0x109BC)).objs = new List<ObjDat>();
                    // Only tagText is cleared here; tagObjDat keeps whatever an earlier call
                    // assigned.
                    dat2.tagText = "";
                }
            }
            list = new List<NodeItem>();
            item = new NodeItem(StringTable.StringTable.GetStringByToken(0x109C6), true, false, false);
            list.Add(item);
            if (this.Polygons != null)
            {
                item2 = new NodeItem(StringTable.StringTable.GetStringByToken(0x109CE), true, false, false);
                item3 = new NodeItem(StringTable.StringTable.GetStringByToken(0x109D8), false, true, false);
                item4 = new NodeItem(StringTable.StringTable.GetStringByToken(0x109EA), true, false, false);
                list.Add(item4);
                list.Add(item2);
                list.Add(item3);
                // Compares every point with every polygon, so the cost is points × polygons.
                foreach (ObjDat dat3 in this.Points)
                {
                    List<ObjDat> objRefObjDats;
                    foreach (ObjDat dat4 in this.Polygons)
                    {
                        if (dat3.ver.点是否在多边形内(dat4))
                        {
                            dat3.body.Add(StringTable.StringTable.GetStringByToken(0x109BC), dat4);
                            dat4.par.Add(StringTable.StringTable.GetStringByToken(0x109B2), dat3);
                        }
                    }
                    objRefObjDats = dat3.body.GetObjRefObjDats(new string[] { StringTable.StringTable.GetStringByToken(0x109BC) });
                    // A point inside more than one polygon is reported under item2, or under item3
                    // when all its polygons share a single zd.Text value as counted by sc删除重复.
                    if (objRefObjDats.Count > 1)
                    {
                        NodeItem item5 = item2;
                        if (DatServices.sc删除重复<ObjDat>(objRefObjDats, t => t.zd.Text).Count == 1)
                        {
                            item5 = item3;
                        }
                        // The group node holds the polygons, and flyObjs carries the point that
                        // they contain.
                        NodeItem item6 = new NodeItem(objRefObjDats, item5, string.Format(StringTable.StringTable.GetStringByToken(0x109F4), objRefObjDats.Count), true) {
                            flyObjs = new List<ObjDat> { dat3 }
                        };
                        foreach (ObjDat dat5 in objRefObjDats)
                        {
                            new NodeItem(dat5, item6, dat5.zd.Text, true) { flyObjs = new List<ObjDat> { dat3 } };
                        }
                    }
                    // The first linked polygon wins. With matches [A, B], tagObjDat is A and
                    // tagText is A.zd.Text.
                    if (objRefObjDats.Count > 0)
                    {
                        dat3.tagObjDat = objRefObjDats[0];
                        dat3.tagText = objRefObjDats[0].zd.Text;
                    }
                }
                foreach (ObjDat dat6 in this.Polygons)
                {
                    // Polygons that collected no point through par in the loop above go under
                    // item4.
                    if (dat6.par.GetObjRefObjDats(new string[] { StringTable.StringTable.GetStringByToken(0x109B2) }).Count == 0)
                    {
                        new NodeItem(dat6, item4, dat6.zd.Text, true);
                    }
                }
            }
            else
            {
                foreach (ObjDat dat7 in this.Points)
                {
                    // In this branch tagObjDat is not assigned, so later nodes use the point
                    // itself.
                    dat7.tagText = dat7.Lab.RunScript(script, "", true, StringTable.StringTable.GetStringByToken(0x742));
                }
            }
            foreach (ObjDat dat8 in this.Points)
            {
                // Null, empty or whitespace-only text puts the point under item.
                if ((dat8.tagText == null) || (dat8.tagText.Trim() == ""))
                {
                    new NodeItem(dat8, item, true);
                }
            }
            NodeItem item7 = new NodeItem(StringTable.StringTable.GetStringByToken(0x10A00), true, false, false);
            list.Insert(0, item7);
            // Only non-blank texts are grouped, using equality on tagText, and only groups of two
            // or more become nodes under item7.
            foreach (List<ObjDat> list3 in DatServices.fz分组<ObjDat>((from t in this.Points
                where (t.tagText != null) && (t.tagText.Trim() != "")
                select t).ToList<ObjDat>(), (x, y) => x.tagText == y.tagText))
            {
                if (list3.Count >= 2)
                {
                    NodeItem item8 = new NodeItem(list3, item7, list3[0].tagText, true);
                    foreach (ObjDat dat9 in list3)
                    {
                        // A point linked to a polygon is shown through that polygon, with the
                        // point in flyObjs. An unlinked point is shown directly.
                        if (!(dat9.tagObjDat != null))
                        {
                            new NodeItem(dat9, item8, dat9.tagText, true);
                            continue;
                        }
                        new NodeItem(dat9.tagObjDat, item8, dat9.tagText, true) { flyObjs = new List<ObjDat> { dat9 } };
                    }
                }
            }
            NodeItem item9 = new NodeItem(StringTable.StringTable.GetStringByToken(0x10A0A), false, true, false);
            list.Add(item9);
            foreach (ObjDat dat10 in this.Points)
            {
                string tagText = dat10.tagText;
                if (tagText != null)
                {
                    string text2 = tagText;
                    string str = "";
                    // str stays "" unless some character fails all three YZ checks, in which case
                    // it takes the whole text. An empty text is never reported here.
                    for (int i = 0; i < text2.Length; i++)
                    {
                        char c = text2[i];
                        if (!(YZ.isABC(c) || (YZ.isNum(c) || YZ.isHZ(c))))
                        {
                            str = text2;
                            break;
                        }
                    }
                    if (str != "")
                    {
                        if (!(dat10.tagObjDat != null))
                        {
                            new NodeItem(dat10, item9, text2, true);
                        }
                        else
                        {
                            new NodeItem(dat10.tagObjDat, item9, text2, true) { flyObjs = new List<ObjDat> { dat10 } };
                        }
                    }
                }
            }
            NodeItem item10 = new NodeItem(StringTable.StringTable.GetStringByToken(0x10A1E), false, true, false);
            list.Add(item10);
            // Unlike the duplicate pass, blank texts are kept. Any value that YZ.TextToNum returns
            // as -1 is skipped at the comparison below.
            List<ObjDat> list4 = (from t in this.Points
                where t.tagText != null
                select t).ToList<ObjDat>();
            // Sorts by the numeric value of tagText so that neighbouring entries can be compared
            // for gaps.
            LinqExp.SortSky<ObjDat>(list4, (x, y) => YZ.TextToNum(x.tagText) > YZ.TextToNum(y.tagText));
            for (int j = 1; j < list4.Count; j++)
            {
                ObjDat dat11 = list4[j - 1];
                ObjDat dat12 = list4[j];
                long num2 = YZ.TextToNum(dat11.tagText);
                long num3 = YZ.TextToNum(dat12.tagText);
                // Only adjacent pairs whose numbers differ by more than one are reported, and the
                // count of missing numbers is the difference minus one. For values 3 and 7, the
                // message receives 3. Equal or consecutive values produce no node.
                if (((num2 != -1L) && (num3 != -1L)) && ((num3 - num2) > 1L))
                {
                    NodeItem item11 = new NodeItem(new List<ObjDat> { dat11, dat12 }, item10, string.Format(StringTable.StringTable.GetStringByToken(0x10A2C), new object[] { dat11.tagText, dat12.tagText, ((num3 - num2) - 1L) }), true) {
                        // Unlike the other nodes, which pass true as the last constructor
                        // argument, this node sets isError to false.
                        isError = false
                    };
                    new NodeItem(dat11, item11, true);
                    new NodeItem(dat12, item11, true);
                }
            }
            return list;
        }
    }
}
