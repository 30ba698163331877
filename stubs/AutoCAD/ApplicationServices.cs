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

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static object AcadApplication { get; } = new Autodesk.AutoCAD.Interop.AcadApplication();

        // Only VIEWCTR, the one the program reads (the stand-in shows no view: the origin); other names throw
        // eInvalidInput as in AutoCAD.
        public static object GetSystemVariable(string name) =>
            string.Equals(name, "VIEWCTR", StringComparison.OrdinalIgnoreCase) ? new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0) : throw new Exception(ErrorStatus.InvalidInput);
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
