// Stand-in for AutoCAD's Autodesk.AutoCAD.ApplicationServices (the host can't be had here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        // Stand-in only: the host's command line. Prompts go to Output and are answered by lines read from Input.
        public static TextReader Input { get; set; } = new CommandLineReader(Console.In);
        public static TextWriter Output { get; set; } = Console.Out;

        static readonly Dictionary<string, object> sysvars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            ["CMDECHO"] = (short)1, ["FILEDIA"] = (short)1, ["OSMODE"] = (short)0, ["PICKFIRST"] = (short)1,
            ["LUPREC"] = (short)4, ["AUPREC"] = (short)0, ["DIMZIN"] = (short)8, ["TEXTSIZE"] = 2.5,
            ["ORTHOMODE"] = (short)0, ["NOMUTT"] = (short)0, ["LWDISPLAY"] = (short)0, ["DYNMODE"] = (short)3,
            ["VIEWCTR"] = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0),
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static object AcadApplication { get; } = new Autodesk.AutoCAD.Interop.AcadApplication();
        public static void ShowAlertDialog(string message) => Output.WriteLine(message);
        public static DialogResult ShowModalDialog(Form formToShow) => formToShow.ShowDialog();
        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow) => formToShow.ShowDialog(owner);
        public static void ShowModelessDialog(Form formToShow) => formToShow.Show();
        public static void ShowModelessDialog(IWin32Window owner, Form formToShow) => formToShow.Show(owner);

        // Unknown names throw eInvalidInput as in AutoCAD; CLAYER and DWGNAME follow the active drawing.
        public static object GetSystemVariable(string name)
        {
            var doc = DocumentManager.MdiActiveDocument;
            if (string.Equals(name, "CLAYER", StringComparison.OrdinalIgnoreCase))
                return ((SymbolTableRecord)doc.Database.Clayer.obj).Name;
            if (string.Equals(name, "DWGNAME", StringComparison.OrdinalIgnoreCase)) return Path.GetFileName(doc.Name);
            return sysvars.TryGetValue(name, out var v) ? v : throw new Exception(ErrorStatus.InvalidInput);
        }

        public static void SetSystemVariable(string name, object value)
        {
            if (string.Equals(name, "CLAYER", StringComparison.OrdinalIgnoreCase))
            {
                var db = DocumentManager.MdiActiveDocument.Database;
                db.Clayer = db.LayerTable.Find((string)value)?.ObjectId ?? throw new Exception(ErrorStatus.InvalidInput);
            }
            else if (sysvars.TryGetValue(name, out var old)) sysvars[name] = old is short ? Convert.ToInt16(value) : value;
            else throw new Exception(ErrorStatus.InvalidInput);
        }
    }

    // Stand-in only: reads the console on a background thread and keeps the windows alive while it waits
    // for a line, as AutoCAD's command line does.
    public class CommandLineReader : TextReader
    {
        readonly System.Collections.Concurrent.BlockingCollection<string> lines = new System.Collections.Concurrent.BlockingCollection<string>();

        public CommandLineReader(TextReader from)
        {
            new System.Threading.Thread(() =>
            {
                string line;
                while ((line = from.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
        }

        // A window of the reading thread: a message posted to it each turn makes the wait see due timers too.
        Control pump;

        public override string ReadLine()
        {
            string line;
            if (pump == null) { pump = new Control(); _ = pump.Handle; }
            while (!lines.TryTake(out line, 20))
            {
                if (lines.IsCompleted) return null;
                pump.BeginInvoke((Action)(() => { }));
                System.Windows.Forms.Application.DoEvents();
            }
            return line;
        }
    }

    public class DocumentCollection : IEnumerable<Document>
    {
        readonly List<Document> docs = new List<Document>();
        Document active;
        int untitled;
        internal DocumentCollection() { }

        // Never null: the first request makes an empty new drawing.
        public Document MdiActiveDocument
        {
            get => active ?? Add(null);
            set => active = value;
        }

        public int Count => docs.Count;
        public Document Add(string templateFileName)
        {
            var doc = new Document(new Database(true, false), "Drawing" + (++untitled) + ".dwg");
            docs.Add(doc);
            return active = doc;
        }

        public Document Open(string fileName) => Open(fileName, false);
        public Document Open(string fileName, bool forReadOnly)
        {
            var db = new Database(false, true);
            db.DxfIn(fileName, null);
            var doc = new Document(db, Path.GetFullPath(fileName));
            docs.Add(doc);
            return active = doc;
        }

        public IEnumerator<Document> GetEnumerator() => docs.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class DocumentLock : IDisposable
    {
        internal DocumentLock() { }
        public void Dispose() { }
    }

    public class Document
    {
        internal Document(Database db, string name) { Database = db; Name = name; Editor = new Editor(this); }
        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; }
        // The drawing's window: a plain form, never shown (the stand-in draws nothing), made when first asked for.
        Windows.Window window;
        public Windows.Window Window => window ?? (window = new Windows.Window { Text = Name });
        public TransactionManager TransactionManager => Database.TransactionManager;
        public DocumentLock LockDocument() => new DocumentLock();

        // The text names a registered command (leading '_' and '.' are dropped as AutoCAD does); the document
        // becomes the active one and the command runs at once; any exception it throws goes to the caller.
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            var name = (command ?? "").Trim(' ', '\t', '\r', '\n').TrimStart('_', '.');
            var func = Internal.Utils.Find(name);
            if (func == null) { Application.Output.WriteLine("未知命令“" + name.ToUpperInvariant() + "”。"); return; }
            Application.DocumentManager.MdiActiveDocument = this;
            func();
        }
    }
}
