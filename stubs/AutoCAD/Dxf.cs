// Stand-in for AutoCAD's DXF in and out in Autodesk.AutoCAD.DatabaseServices (the host can't be had here): a small subset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    // Reads and writes layers, application ids and the entities LWPOLYLINE, TEXT, MTEXT, CIRCLE and LINE with
    // their XData. Everything else (other tables and entity types, BLOCKS, OBJECTS) is skipped on reading.
    internal static class Dxf
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        class Rec
        {
            public string Type;
            public readonly List<KeyValuePair<int, string>> Pairs = new List<KeyValuePair<int, string>>();
            public string Str(int code) => Pairs.Where(p => p.Key == code).Select(p => p.Value).FirstOrDefault();
            public long Handle => long.TryParse(Str(5)?.Trim(), NumberStyles.HexNumber, Inv, out var h) ? h : 0;
        }

        static double D(string s) => double.Parse(s.Trim(), NumberStyles.Float, Inv);
        static int I(string s) => int.Parse(s.Trim(), NumberStyles.Integer, Inv);
        public static void Read(Database db, string fileName)
        {
            var lines = File.ReadAllLines(fileName, Encoding.UTF8);
            var layers = new List<Rec>(); var apps = new List<Rec>(); var ents = new List<Rec>();
            string section = null; Rec cur = null;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code = I(lines[i]); string value = lines[i + 1];
                if (code != 0) { cur?.Pairs.Add(new KeyValuePair<int, string>(code, value)); continue; }
                cur = null;
                var type = value.Trim();
                if (type == "SECTION") { section = lines[i + 3].Trim(); i += 2; continue; }
                if (type == "ENDSEC") { section = null; continue; }
                if (type == "EOF") break;
                cur = new Rec { Type = type };
                if (section == "TABLES" && type == "LAYER") layers.Add(cur);
                else if (section == "TABLES" && type == "APPID") apps.Add(cur);
                else if (section == "ENTITIES" && (type == "LWPOLYLINE" || type == "TEXT" || type == "MTEXT" || type == "CIRCLE" || type == "LINE")) ents.Add(cur);
            }

            db.loading = true;
            try
            {
                db.Reset(new HashSet<long>(layers.Concat(apps).Concat(ents).Select(r => r.Handle).Where(h => h > 0)));
                foreach (var r in layers)
                {
                    var name = r.Str(2)?.Trim() ?? "";
                    var rec = (LayerTableRecord)db.LayerTable.Find(name);
                    if (rec == null) db.LayerTable.Add(rec = new LayerTableRecord { Name = name }, r.Handle);
                    int c = r.Str(62) == null ? 7 : I(r.Str(62)), flags = r.Str(70) == null ? 0 : I(r.Str(70));
                    rec.IsOff = c < 0;
                    rec.Color = Color.FromColorIndex(ColorMethod.ByAci, (short)Math.Abs(c));
                    rec.IsFrozen = (flags & 1) != 0; rec.IsLocked = (flags & 4) != 0;
                }
                foreach (var r in apps) EnsureApp(db, r.Str(2)?.Trim(), r.Handle);
                foreach (var r in ents) db.ModelSpaceRecord.Append(ReadEntity(db, r), r.Handle);
            }
            finally { db.loading = false; db.reserved = null; }
        }

        static void EnsureApp(Database db, string name, long handle)
        {
            if (!string.IsNullOrEmpty(name) && !db.RegAppTable.Has(name)) db.RegAppTable.Add(new RegAppTableRecord { Name = name }, handle);
        }

        static Entity ReadEntity(Database db, Rec r)
        {
            int xd = r.Pairs.FindIndex(p => p.Key == 1001);
            var main = xd < 0 ? r.Pairs : r.Pairs.Take(xd).ToList();
            double[] p0 = new double[3], p1 = new double[3];
            var pl = new Polyline(); var tx = new DBText(); var mt = new MText(); var sb = new StringBuilder();
            Entity e = r.Type == "LWPOLYLINE" ? pl : r.Type == "TEXT" ? tx : r.Type == "MTEXT" ? mt : r.Type == "CIRCLE" ? new Circle() : (Entity)new Line();
            int n = 0;
            string layer = "0";
            foreach (var p in main)
            {
                string v = p.Value;
                switch (p.Key)
                {
                    case 8: layer = v.Trim(); break;
                    case 6: e.Linetype = v.Trim(); break;
                    case 62: e.ColorIndex = I(v); break;
                    case 60: e.Visible = I(v) == 0; break;
                    case 10: if (e == pl) pl.AddVertexAt(n++, new Point2d(D(v), 0), 0, 0, 0); else p0[0] = D(v); break;
                    case 20: if (e == pl) pl.SetPointAt(n - 1, new Point2d(pl.GetPoint2dAt(n - 1).X, D(v))); else p0[1] = D(v); break;
                    case 30: p0[2] = D(v); break;
                    case 11: p1[0] = D(v); break;
                    case 21: p1[1] = D(v); break;
                    case 31: p1[2] = D(v); break;
                    case 1: if (e == tx) tx.TextString = v; else sb.Append(v); break;
                    case 3: sb.Append(v); break;
                    case 38: pl.Elevation = D(v); break;
                    case 40:
                        if (e == pl) { if (n > 0) pl.SetStartWidthAt(n - 1, D(v)); }
                        else if (e == tx) tx.Height = D(v); else if (e == mt) mt.TextHeight = D(v); else ((Circle)e).Radius = D(v);
                        break;
                    case 41:
                        if (e == pl) { if (n > 0) pl.SetEndWidthAt(n - 1, D(v)); }
                        else if (e == tx) tx.WidthFactor = D(v); else if (e == mt) mt.Width = D(v);
                        break;
                    case 42: if (n > 0) pl.SetBulgeAt(n - 1, D(v)); break;
                    case 50: if (e == tx) tx.Rotation = D(v) * Math.PI / 180; else mt.Rotation = D(v) * Math.PI / 180; break;
                    case 70: if (e == pl) pl.Closed = (I(v) & 1) != 0; break;
                    case 71: mt.Attachment = (AttachmentPoint)I(v); break;
                    case 72: if (e == tx) tx.HorizontalMode = (TextHorizontalMode)I(v); break;
                    case 73: if (e == tx) tx.VerticalMode = (TextVerticalMode)I(v); break;
                }
            }
            if (e == pl && main.Any(p => p.Key == 43) && !main.Any(p => p.Key == 40 || p.Key == 41)) pl.ConstantWidth = D(main.First(p => p.Key == 43).Value);
            var a = new Point3d(p0); var b = new Point3d(p1);
            if (e is Line line) { line.StartPoint = a; line.EndPoint = b; }
            else if (e is Circle ci) ci.Center = a;
            else if (e == tx) { tx.Position = a; tx.AlignmentPoint = main.Any(p => p.Key == 11) ? b : a; }
            else if (e == mt) { mt.Location = a; mt.Contents = sb.ToString(); }
            if (!db.LayerTable.Has(layer)) db.LayerTable.Add(new LayerTableRecord { Name = layer });
            e.SetLayerName(db.LayerTable.Find(layer).Name);
            if (xd >= 0) ReadXData(db, e, r.Pairs.Skip(xd).ToList());
            return e;
        }

        static void ReadXData(Database db, Entity e, List<KeyValuePair<int, string>> pairs)
        {
            List<TypedValue> items = null;
            for (int i = 0; i < pairs.Count; i++)
            {
                int c = pairs[i].Key; string v = pairs[i].Value;
                if (c == 1001)
                {
                    EnsureApp(db, v.Trim(), 0);
                    items = new List<TypedValue>();
                    e.xdata.Add(new KeyValuePair<string, List<TypedValue>>(v.Trim(), items));
                }
                else if (items == null) continue;
                else if (c >= 1010 && c <= 1013)
                {
                    double x = D(v), y = 0, z = 0;
                    if (i + 1 < pairs.Count && pairs[i + 1].Key == c + 10) y = D(pairs[++i].Value);
                    if (i + 1 < pairs.Count && pairs[i + 1].Key == c + 20) z = D(pairs[++i].Value);
                    items.Add(new TypedValue(c, new Point3d(x, y, z)));
                }
                else if (c >= 1040 && c <= 1042) items.Add(new TypedValue(c, D(v)));
                else if (c == 1070) items.Add(new TypedValue(c, (short)I(v)));
                else if (c == 1071) items.Add(new TypedValue(c, I(v)));
                else if (c >= 1000 && c <= 1005) items.Add(new TypedValue(c, v));
            }
        }

        public static void Write(Database db, string fileName, int precision)
        {
            var w = new StringBuilder();
            string N(double d) => (precision > 0 && precision < 16 ? Math.Round(d, precision) : d).ToString("R", Inv);
            void G(int code, object value) => w.Append(code).Append('\n').Append(value is double d ? N(d) : Convert.ToString(value, Inv)).Append('\n');
            void P(int code, Point3d p) { G(code, p.X); G(code + 10, p.Y); G(code + 20, p.Z); }
            string H(DBObject o) => o.Handle.ToString();

            // Objects written that the in-memory drawing doesn't keep get handles from the seed up.
            long next = db.HandSeed;
            string ltypeTable = (next++).ToString("X");
            var ltypes = new[] { "ByBlock", "ByLayer", "Continuous" }.Select(n => new { Name = n, H = (next++).ToString("X") }).ToList();
            var blocks = db.BlockTable.records.Where(r => !r.IsErased).Select(r => new { Rec = r, Begin = (next++).ToString("X"), End = (next++).ToString("X") }).ToList();
            var layers = db.LayerTable.records.Where(r => !r.IsErased).Cast<LayerTableRecord>().ToList();
            var apps = db.RegAppTable.records.Where(r => !r.IsErased).ToList();
            var ms = db.ModelSpaceRecord;

            G(0, "SECTION"); G(2, "HEADER");
            G(9, "$ACADVER"); G(1, "AC1021");
            G(9, "$HANDSEED"); G(5, next.ToString("X"));
            G(0, "ENDSEC");

            void Table(string name, string h, int count) { G(0, "TABLE"); G(2, name); G(5, h); G(330, 0); G(100, "AcDbSymbolTable"); G(70, count); }
            void Record(string type, string h, string owner, string subclass, string name)
            {
                G(0, type); G(5, h); G(330, owner); G(100, "AcDbSymbolTableRecord"); G(100, subclass); G(2, name);
            }
            G(0, "SECTION"); G(2, "TABLES");
            Table("LTYPE", ltypeTable, ltypes.Count);
            foreach (var lt in ltypes) { Record("LTYPE", lt.H, ltypeTable, "AcDbLinetypeTableRecord", lt.Name); G(70, 0); G(3, ""); G(72, 65); G(73, 0); G(40, 0.0); }
            G(0, "ENDTAB");
            Table("LAYER", H(db.LayerTable), layers.Count);
            foreach (var l in layers)
            {
                Record("LAYER", H(l), H(db.LayerTable), "AcDbLayerTableRecord", l.Name);
                G(70, (l.IsFrozen ? 1 : 0) | (l.IsLocked ? 4 : 0));
                G(62, l.IsOff ? -Math.Abs((int)l.Color.ColorIndex) : (int)l.Color.ColorIndex);
                G(6, "Continuous");
            }
            G(0, "ENDTAB");
            Table("APPID", H(db.RegAppTable), apps.Count);
            foreach (var a in apps) { Record("APPID", H(a), H(db.RegAppTable), "AcDbRegAppTableRecord", a.Name); G(70, 0); }
            G(0, "ENDTAB");
            Table("BLOCK_RECORD", H(db.BlockTable), blocks.Count);
            foreach (var b in blocks) Record("BLOCK_RECORD", H(b.Rec), H(db.BlockTable), "AcDbBlockTableRecord", b.Rec.Name);
            G(0, "ENDTAB");
            G(0, "ENDSEC");

            G(0, "SECTION"); G(2, "BLOCKS");
            foreach (var b in blocks)
            {
                G(0, "BLOCK"); G(5, b.Begin); G(330, H(b.Rec)); G(100, "AcDbEntity"); G(8, "0"); G(100, "AcDbBlockBegin");
                G(2, b.Rec.Name); G(70, 0); P(10, Point3d.Origin); G(3, b.Rec.Name); G(1, "");
                G(0, "ENDBLK"); G(5, b.End); G(330, H(b.Rec)); G(100, "AcDbEntity"); G(8, "0"); G(100, "AcDbBlockEnd");
            }
            G(0, "ENDSEC");

            G(0, "SECTION"); G(2, "ENTITIES");
            foreach (var e in ms.entities.Where(x => !x.IsErased))
            {
                G(0, e.DxfName); G(5, H(e)); G(330, H(ms)); G(100, "AcDbEntity"); G(8, e.Layer);
                if (!string.Equals(e.Linetype, "ByLayer", StringComparison.OrdinalIgnoreCase)) G(6, e.Linetype);
                if (e.Color.ColorIndex != 256) G(62, (int)e.Color.ColorIndex);
                if (!e.Visible) G(60, 1);
                switch (e)
                {
                    case Polyline pl:
                        G(100, "AcDbPolyline"); G(90, pl.NumberOfVertices); G(70, pl.Closed ? 1 : 0);
                        double cw = pl.ConstantWidth;
                        bool uniform = Enumerable.Range(0, pl.NumberOfVertices).All(i => pl.GetStartWidthAt(i) == cw && pl.GetEndWidthAt(i) == cw);
                        if (uniform) G(43, cw);
                        if (pl.Elevation != 0) G(38, pl.Elevation);
                        for (int i = 0; i < pl.NumberOfVertices; i++)
                        {
                            var v = pl.GetPoint2dAt(i);
                            G(10, v.X); G(20, v.Y);
                            if (!uniform) { G(40, pl.GetStartWidthAt(i)); G(41, pl.GetEndWidthAt(i)); }
                            if (pl.GetBulgeAt(i) != 0) G(42, pl.GetBulgeAt(i));
                        }
                        break;
                    case DBText t:
                        G(100, "AcDbText"); P(10, t.Position); G(40, t.Height); G(1, OneLine(t.TextString));
                        if (t.Rotation != 0) G(50, t.Rotation * 180 / Math.PI);
                        if (t.WidthFactor != 1) G(41, t.WidthFactor);
                        if (t.HorizontalMode != 0) G(72, (int)t.HorizontalMode);
                        if (!t.IsDefaultAlignment) P(11, t.AlignmentPoint);
                        G(100, "AcDbText");
                        if (t.VerticalMode != 0) G(73, (int)t.VerticalMode);
                        break;
                    case MText m:
                        G(100, "AcDbMText"); P(10, m.Location); G(40, m.TextHeight); G(41, m.Width); G(71, (int)m.Attachment); G(72, 1);
                        var s = m.Contents.Replace("\r\n", "\\P").Replace("\n", "\\P").Replace("\r", "");
                        for (; s.Length > 250; s = s.Substring(250)) G(3, s.Substring(0, 250));
                        G(1, s);
                        if (m.Rotation != 0) G(50, m.Rotation * 180 / Math.PI);
                        break;
                    case Circle c:
                        G(100, "AcDbCircle"); P(10, c.Center); G(40, c.Radius);
                        break;
                    case Line ln:
                        G(100, "AcDbLine"); P(10, ln.StartPoint); P(11, ln.EndPoint);
                        break;
                }
                foreach (var g in e.xdata)
                {
                    G(1001, g.Key);
                    foreach (var tv in g.Value)
                    {
                        if (tv.Value is Point3d p) P(tv.TypeCode, p);
                        else if (tv.TypeCode >= 1000 && tv.TypeCode <= 1005) G(tv.TypeCode, OneLine(Convert.ToString(tv.Value, Inv)));
                        else G(tv.TypeCode, tv.Value);
                    }
                }
            }
            G(0, "ENDSEC");
            G(0, "EOF");
            File.WriteAllText(fileName, w.ToString(), new UTF8Encoding(false));
        }

        static string OneLine(string s) => (s ?? "").Replace("\r", "").Replace("\n", " ");
    }
}
