// Stand-in for AutoCAD's Autodesk.AutoCAD.EditorInput (the host can't be had here): prompts are lines of text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { Error = -5001, Cancel = -5002, None = 5000, OK = 5100, Keyword = -5005, Modeless = 5027, Other = 5028 }

    public class KeywordCollection
    {
        readonly List<string> list = new List<string>();
        public void Add(string globalName) => list.Add(globalName);
        internal int Count => list.Count;

        // A name (any case), or a prefix that fits one keyword only.
        internal string Match(string word)
        {
            if (string.IsNullOrEmpty(word)) return null;
            var exact = list.FirstOrDefault(k => string.Equals(k, word, StringComparison.OrdinalIgnoreCase));
            if (exact != null) return exact;
            var some = list.Where(k => k.StartsWith(word, StringComparison.OrdinalIgnoreCase)).ToList();
            return some.Count == 1 ? some[0] : null;
        }

        internal string Display => "[" + string.Join("/", list) + "]";
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        internal virtual string DefaultText => null;
        internal static string Compose(string message, KeywordCollection keywords, string defaultText)
        {
            var m = message ?? "";
            var end = m.TrimEnd();
            bool colon = end.EndsWith(":") || end.EndsWith("：");
            if (keywords != null && keywords.Count > 0) m += " " + keywords.Display;
            if (!string.IsNullOrEmpty(defaultText)) m += " <" + defaultText + ">";
            return colon ? m : m + ": ";
        }
        internal string Prompt() => Compose(Message, Keywords, DefaultText);
    }

    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; }
        public string DefaultValue { get; set; } = "";
        public bool UseDefaultValue { get; set; }
        internal override string DefaultText => UseDefaultValue ? DefaultValue : null;
    }

    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
    }

    public abstract class PromptNumericalOptions : PromptOptions
    {
        protected PromptNumericalOptions(string message) : base(message) { }
        public bool UseDefaultValue { get; set; }
    }

    public class PromptDoubleOptions : PromptNumericalOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        public double DefaultValue { get; set; }
        internal override string DefaultText => UseDefaultValue ? DefaultValue.ToString(CultureInfo.InvariantCulture) : null;
    }

    public class PromptIntegerOptions : PromptNumericalOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        public int DefaultValue { get; set; }
        public int LowerLimit { get; set; } = -32768;
        public int UpperLimit { get; set; } = 32767;
        internal override string DefaultText => UseDefaultValue ? DefaultValue.ToString(CultureInfo.InvariantCulture) : null;
    }

    public class PromptEntityOptions : PromptOptions
    {
        internal readonly List<KeyValuePair<Type, bool>> allowed = new List<KeyValuePair<Type, bool>>();
        internal string reject = "\n对象类型无效。";
        public PromptEntityOptions(string message) : base(message) { }
        public void SetRejectMessage(string message) => reject = message;
        public void AddAllowedClass(Type type, bool exactMatch) => allowed.Add(new KeyValuePair<Type, bool>(type, exactMatch));
    }

    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
        public bool SingleOnly { get; set; }
    }

    public abstract class PromptFileOptions : PromptOptions
    {
        protected PromptFileOptions(string message) : base(message) { }
        public string DialogCaption { get; set; }
        public string Filter { get; set; }
        public string InitialFileName { get; set; }
        public string InitialDirectory { get; set; }
    }

    public class PromptSaveFileOptions : PromptFileOptions { public PromptSaveFileOptions(string message) : base(message) { } }
    public class PromptOpenFileOptions : PromptFileOptions { public PromptOpenFileOptions(string message) : base(message) { } }

    public class PromptResult
    {
        public PromptStatus Status { get; internal set; }
        public string StringResult { get; internal set; }
        public override string ToString() => "(" + Status + "," + StringResult + ")";
    }

    public class PromptPointResult : PromptResult { public Point3d Value { get; internal set; } }
    public class PromptDoubleResult : PromptResult { public double Value { get; internal set; } }
    public class PromptIntegerResult : PromptResult { public int Value { get; internal set; } }
    public class PromptFileNameResult : PromptResult { }
    public class PromptEntityResult : PromptResult { public ObjectId ObjectId { get; internal set; } }
    public class PromptSelectionResult : PromptResult { public SelectionSet Value { get; internal set; } }

    public class SelectionSet
    {
        readonly ObjectId[] ids;
        internal SelectionSet(ObjectId[] ids) { this.ids = ids; }
        public ObjectId[] GetObjectIds() => (ObjectId[])ids.Clone();
    }

    // Honours group codes 0 (entity type), 8 (layer), 62 (colour index) and 1001 (has XData of the app), each a
    // comma-separated list with * and ? wildcards, all of which must hold; other codes (-4 operators too) are ignored.
    public class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value ?? new TypedValue[0]; }
        internal bool Accepts(Entity e) => values.All(tv =>
        {
            var s = Convert.ToString(tv.Value, CultureInfo.InvariantCulture) ?? "";
            switch (tv.TypeCode)
            {
                case 0: return Wild(e.DxfName, s);
                case 8: return Wild(e.Layer, s);
                case 62: return e.ColorIndex == Convert.ToInt32(tv.Value, CultureInfo.InvariantCulture);
                case 1001: return e.xdata.Any(g => Wild(g.Key, s));
                default: return true;
            }
        });
        static bool Wild(string value, string patterns) => patterns.Split(',').Any(p =>
            Regex.IsMatch(value ?? "", "^" + Regex.Escape(p.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase));
    }

    public sealed class Editor
    {
        string retry;
        internal Editor(Document document) { Document = document; }
        public Document Document { get; }
        public void Regen() { }
        public void WriteMessage(string message, params object[] parameter) =>
            Application.Output.Write(parameter == null || parameter.Length == 0 ? message : string.Format(message, parameter));

        // Writes the prompt and reads one line; the answer is echoed unless it was typed at a terminal.
        static string Ask(string prompt)
        {
            var o = Application.Output;
            o.Write(prompt); o.Flush();
            var line = Application.Input.ReadLine();
            if (line == null || !(Application.Input is CommandLineReader) || Console.IsInputRedirected) o.WriteLine(line);
            return line;
        }

        static R Make<R>(PromptStatus s, string str = null) where R : PromptResult, new() => new R { Status = s, StringResult = str };

        // Asks until the handler takes the line (null from it means ask again) or a keyword is typed.
        R Loop<R>(PromptOptions o, bool keywordsFirst, Func<string, R> handle) where R : PromptResult, new()
        {
            while (true)
            {
                var line = Ask(o.Prompt());
                if (line == null) return Make<R>(PromptStatus.Cancel);
                var s = line.Trim();
                var k = s == "" ? null : o.Keywords.Match(s);
                if (k != null && keywordsFirst) return Make<R>(PromptStatus.Keyword, k);
                var r = handle(s);
                if (r != null) return r;
                if (k != null) return Make<R>(PromptStatus.Keyword, k);
                Application.Output.WriteLine(retry ?? "无效输入");
                retry = null;
            }
        }

        public PromptResult GetString(PromptStringOptions options)
        {
            var line = Ask(options.Prompt());
            if (line == null) return Make<PromptResult>(PromptStatus.Cancel);
            var s = line.Trim();
            if (!options.AllowSpaces && s.IndexOf(' ') >= 0) s = s.Substring(0, s.IndexOf(' '));
            return Make<PromptResult>(PromptStatus.OK, s == "" && options.UseDefaultValue ? options.DefaultValue : s);
        }

        public PromptResult GetKeywords(PromptKeywordOptions options) => Loop<PromptResult>(options, true, s =>
            s != "" ? null : Make<PromptResult>(PromptStatus.None));

        // "x,y" or "x,y,z"; a leading @ is taken as from the origin (the stand-in keeps no last point).
        static bool TryPoint(string s, out Point3d p)
        {
            p = default(Point3d);
            var parts = (s.StartsWith("@") ? s.Substring(1) : s).Split(',');
            if (parts.Length < 2 || parts.Length > 3) return false;
            var v = new double[3];
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
            p = new Point3d(v);
            return true;
        }

        public PromptPointResult GetPoint(string message) => Loop<PromptPointResult>(new PromptPointOptions(message), false, s =>
        {
            if (s == "") return Make<PromptPointResult>(PromptStatus.None);
            return TryPoint(s, out var p) ? new PromptPointResult { Status = PromptStatus.OK, Value = p } : null;
        });

        public PromptDoubleResult GetDouble(PromptDoubleOptions o) => Loop<PromptDoubleResult>(o, false, s =>
        {
            if (s == "") return o.UseDefaultValue ? new PromptDoubleResult { Status = PromptStatus.OK, Value = o.DefaultValue } : Make<PromptDoubleResult>(PromptStatus.None);
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? new PromptDoubleResult { Status = PromptStatus.OK, Value = d } : null;
        });

        public PromptIntegerResult GetInteger(PromptIntegerOptions o) => Loop<PromptIntegerResult>(o, false, s =>
        {
            if (s == "") return o.UseDefaultValue ? new PromptIntegerResult { Status = PromptStatus.OK, Value = o.DefaultValue } : Make<PromptIntegerResult>(PromptStatus.None);
            if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n)) return null;
            if (n < o.LowerLimit || n > o.UpperLimit) return null;
            return new PromptIntegerResult { Status = PromptStatus.OK, Value = n };
        });

        Entity Find(string hex)
        {
            var db = Document.Database;
            if (!long.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var h)) return null;
            return db.TryGetObjectId(new Handle(h), out var id) && id.obj is Entity e && !e.IsErased ? e : null;
        }

        bool OnLockedLayer(Entity e) => ((LayerTableRecord)e.Database.LayerTable.Find(e.Layer))?.IsLocked == true;

        public PromptEntityResult GetEntity(string message) => GetEntity(new PromptEntityOptions(message));
        public PromptEntityResult GetEntity(PromptEntityOptions options) => Loop<PromptEntityResult>(options, true, s =>
        {
            if (s == "") return Make<PromptEntityResult>(PromptStatus.None);
            var e = Find(s);
            if (e == null) return null;
            if (options.allowed.Count > 0 && !options.allowed.Any(a => a.Value ? e.GetType() == a.Key : a.Key.IsInstanceOfType(e))) { retry = options.reject; return null; }
            if (OnLockedLayer(e)) { retry = "\n对象位于锁定的图层上。"; return null; }
            return new PromptEntityResult { Status = PromptStatus.OK, ObjectId = e.ObjectId };
        });

        // "ALL" takes every entity of model space; "W x1,y1 x2,y2" those lying wholly inside that window; otherwise
        // the line lists entity handles (hex) split by spaces or commas.
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            var line = Ask(PromptOptions.Compose(options.MessageForAdding ?? "选择对象", null, null));
            if (line == null) return Make<PromptSelectionResult>(PromptStatus.Cancel);
            var s = line.Trim();
            var corners = s.Split(' ');
            IEnumerable<Entity> found = s.Equals("ALL", StringComparison.OrdinalIgnoreCase)
                ? Document.Database.ModelSpaceRecord.entities.Where(e => !e.IsErased)
                : corners.Length == 3 && corners[0].Equals("W", StringComparison.OrdinalIgnoreCase) && TryPoint(corners[1], out var a) && TryPoint(corners[2], out var b)
                ? Document.Database.ModelSpaceRecord.entities.Where(e => !e.IsErased && Inside(e.GeometricExtents, a, b))
                : s.Split(new[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(Find).Where(e => e != null).Distinct();
            return Result(found, filter, options.SingleOnly);
        }

        static bool Inside(Extents3d box, Point3d a, Point3d b) =>
            box.MinPoint.X >= Math.Min(a.X, b.X) && box.MaxPoint.X <= Math.Max(a.X, b.X) && box.MinPoint.Y >= Math.Min(a.Y, b.Y) && box.MaxPoint.Y <= Math.Max(a.Y, b.Y);

        // The pickfirst set: what SetImpliedSelection last chose (the stand-in draws nothing).
        ObjectId[] implied = new ObjectId[0];
        public void SetImpliedSelection(ObjectId[] selectedObjects) => implied = (ObjectId[])(selectedObjects ?? new ObjectId[0]).Clone();
        public PromptSelectionResult SelectImplied()
        {
            var ids = implied.Where(i => i.IsValid && !i.IsErased).ToArray();
            return ids.Length == 0 ? Make<PromptSelectionResult>(PromptStatus.Error) : new PromptSelectionResult { Status = PromptStatus.OK, Value = new SelectionSet(ids) };
        }

        static PromptSelectionResult Result(IEnumerable<Entity> found, SelectionFilter filter, bool single)
        {
            var ids = found.Where(e => filter == null || filter.Accepts(e)).Select(e => e.ObjectId).Take(single ? 1 : int.MaxValue).ToArray();
            return ids.Length == 0 ? Make<PromptSelectionResult>(PromptStatus.Error) : new PromptSelectionResult { Status = PromptStatus.OK, Value = new SelectionSet(ids) };
        }

        public PromptFileNameResult GetFileNameForSave(PromptSaveFileOptions options) => FileName(options);
        public PromptFileNameResult GetFileNameForOpen(PromptOpenFileOptions options) => FileName(options);

        static PromptFileNameResult FileName(PromptFileOptions o)
        {
            var s = Ask(o.Prompt())?.Trim().Trim('"').Trim();
            return string.IsNullOrEmpty(s) ? Make<PromptFileNameResult>(PromptStatus.Cancel) : Make<PromptFileNameResult>(PromptStatus.OK, s);
        }
    }
}
