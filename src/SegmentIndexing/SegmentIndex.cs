/*
 * Builds two lists of SegmentCandidate from one parcel object's attribute entries and answers
 * point queries against them. The constructor calls ReadSegments twice, and each call concatenates
 * the attribute values under one key and splits them into lines. Each line's coordinate text is
 * reduced to comma-separated numbers and parsed into four or three points, and the line's label
 * goes into the candidate's Results. QueryQuads and QueryTriangles then scan their list in
 * insertion order and return the first matching candidate's list, or a new empty list.
 */
using SegmentHitTest;
using System;
using System.Collections.Generic;
using System.Text;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;

namespace SegmentIndexing
{
    class SegmentIndex
    {
        public List<SegmentCandidate> QuadSegments;
        public List<SegmentCandidate> TriangleSegments;
        public static string FirstKey;
        public static string SecondKey;
        public static string ThirdKey;
        /// <summary>
        /// Runs once, before the type is first used. The keys are looked up by token here and are
        /// only read after this point.
        /// </summary>
        static SegmentIndex()
        {
            Bootstrap3.StaticInitializer.Initialize();
            Bootstrap2.Bootstrapper.Flush();
            FirstKey = StringTable.StringTable.GetStringByToken(28722);
            SecondKey = StringTable.StringTable.GetStringByToken(742);
            ThirdKey = StringTable.StringTable.GetStringByToken(686);
        }
        /// <summary>
        /// Returns the candidate's own Results instance, so a caller that changes it changes the
        /// index. When nothing matches, the result is a new list, never null.
        /// </summary>
        public List<ZDdat> QueryQuads(BoundaryPoint a, BoundaryPoint b, BoundaryPoint c, BoundaryPoint d)
        {
            foreach (var item in QuadSegments)
            {
                if (item.Intersects(a, b, c, d))
                {
                    return item.Results;
                }
            }
            return new List<ZDdat>();
        }
        public List<ZDdat> QueryTriangles(BoundaryPoint a, BoundaryPoint b, BoundaryPoint c)
        {
            foreach (var item in TriangleSegments)
            {
                if (item.IntersectsTriangle(a, b, c))
                {
                    return item.Results;
                }
            }
            return new List<ZDdat>();
        }
        /// <summary>
        /// Appends the value of each xdat entry whose name equals b, in order and with no
        /// separator. Unless a value ends in a newline, its last line runs into the next value's
        /// first line. No matching entry yields an empty string.
        /// </summary>
        public static string ConcatAttributeValues(ObjDat a, string b)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < a.zd.xdat.Count; i++)
            {
                if (NamesEqual(a.zd.xdat[i].name, b))
                {
                    stringBuilder.Append(a.zd.xdat[i].value);
                }
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Needs exactly six comma-separated numbers, parsed with the current culture;
        /// "1,2,3,4,5,6" yields (1,2), (3,4) and (5,6). The outputs are cleared first, so on any
        /// failure it returns false with all three still null.
        /// </summary>
        public bool TryParseThreePoints(string a, out BoundaryPoint b, out BoundaryPoint c, out BoundaryPoint d)
        {
            b = null;
            c = null;
            d = null;
            string[] array = (string[])SplitString(a, new char[]
            {
                ','
            });
            if (array.Length != 6)
            {
                return false;
            }
            double x1;
            double y1;
            double x2;
            double y2;
            double x3;
            double y3;
            if (!double.TryParse(array[0], out x1) || !double.TryParse(array[1], out y1))
            {
                return false;
            }
            if (!double.TryParse(array[2], out x2) || !double.TryParse(array[3], out y2))
            {
                return false;
            }
            if (!double.TryParse(array[4], out x3))
            {
                return false;
            }
            if (!double.TryParse(array[5], out y3))
            {
                return false;
            }
            b = new BoundaryPoint(x1, y1);
            c = new BoundaryPoint(x2, y2);
            d = new BoundaryPoint(x3, y3);
            return true;
        }
        /// <summary>
        /// Works like TryParseThreePoints but needs exactly eight numbers and gives four points; a
        /// trailing comma makes nine fields and fails.
        /// </summary>
        public bool TryParseFourPoints(string a, out BoundaryPoint b, out BoundaryPoint c, out BoundaryPoint d, out BoundaryPoint e)
        {
            b = null;
            c = null;
            d = null;
            e = null;
            string[] array = (string[])SplitString(a, new char[]
            {
                ','
            });
            if (array.Length != 8)
            {
                return false;
            }
            double x1;
            double y1;
            double x2;
            double y2;
            double x3;
            double y3;
            double x4;
            double y4;
            if (!double.TryParse(array[0], out x1) || !double.TryParse(array[1], out y1))
            {
                return false;
            }
            if (!double.TryParse(array[2], out x2) || !double.TryParse(array[3], out y2))
            {
                return false;
            }
            if (!double.TryParse(array[4], out x3) || !double.TryParse(array[5], out y3) || !double.TryParse(array[6], out x4) || !double.TryParse(array[7], out y4))
            {
                return false;
            }
            b = new BoundaryPoint(x1, y1);
            c = new BoundaryPoint(x2, y2);
            d = new BoundaryPoint(x3, y3);
            e = new BoundaryPoint(x4, y4);
            return true;
        }
        /// <summary>
        /// Casts both arguments to string and compares them ordinally, so case matters.
        /// </summary>
        internal static bool NamesEqual(object a, object b) => (string)a == (string)b;
        internal static object SplitString(object a, object b) => ((string)a).Split((char[])b);
        internal static void FlushDiagnostics() => Bootstrap2.Bootstrapper.Flush();

        internal static object GetObjectRecord(object a, object b, bool c) => ((ObjZD)a).GetZDdat((string)b, c);

        internal static object ReplaceText(object a, object b, object c) => ((string)a).Replace((string)b, (string)c);

        // 宗地字段里记下的界址线（ThirdKey）、界址点（SecondKey）：每行“文字:(x,y)->(x,y)…”；
        // 界址线记四点（起点、终点、前一段起点、后一段终点），界址点记三点（点、前一点、后一点）；查到时得到该文字
        public SegmentIndex(ObjDat a)
        {
            QuadSegments = ReadSegments(a, ThirdKey, true);
            TriangleSegments = ReadSegments(a, SecondKey, false);
        }

        /// <summary>
        /// When quad is true, four points are parsed into VertexA to VertexD. Otherwise the three
        /// points go to VertexA, VertexC and VertexD, and VertexB stays null.
        /// </summary>
        private List<SegmentCandidate> ReadSegments(ObjDat a, string key, bool quad)
        {
            List<SegmentCandidate> list = new List<SegmentCandidate>();
            foreach (string line in ConcatAttributeValues(a, key).Split('\n'))
            {
                // The last colon separates label from coordinates, so the label may contain colons
                // but the coordinate part may not. Empty lines and lines with no colon are
                // skipped.
                int i = line.LastIndexOf(':');
                if (i < 0)
                {
                    continue;
                }
                // For "(1,2)->(3,4)->(5,6)->(7,8)", the arrows become commas and the brackets are
                // dropped, giving "1,2,3,4,5,6,7,8".
                string coords = (string)ReplaceText(ReplaceText(ReplaceText(line.Substring(i + 1), "->", ","), "(", ""), ")", "");
                SegmentCandidate item = new SegmentCandidate();
                // A line with the wrong number of values or a value that does not parse is skipped
                // without error.
                if (quad ? !TryParseFourPoints(coords, out item.VertexA, out item.VertexB, out item.VertexC, out item.VertexD)
                    : !TryParseThreePoints(coords, out item.VertexA, out item.VertexC, out item.VertexD))
                {
                    continue;
                }
                // Each candidate gets a one-element result list holding the text before the last
                // colon.
                item.Results = new List<ZDdat> { new ZDdat(key, CADCode.CODE_扩展数据, line.Substring(0, i), 0) };
                list.Add(item);
            }
            return list;
        }
    }
}
