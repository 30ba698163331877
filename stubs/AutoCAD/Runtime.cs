// Stand-in for AutoCAD's Autodesk.AutoCAD.Runtime and Autodesk.AutoCAD.Internal (the host can't be had here).
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ExtensionApplicationAttribute : Attribute
    {
        public ExtensionApplicationAttribute(Type type) { Type = type; }
        public Type Type { get; }
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0, Transparent = 1, UsePickSet = 2, Redraw = 4, NoHistory = 8, NoMultiple = 0x10,
        NoTileMode = 0x20, NoPaperSpace = 0x40, Session = 0x200000,
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) : this(null, globalName, CommandFlags.Modal) { }
        public CommandMethodAttribute(string globalName, CommandFlags flags) : this(null, globalName, flags) { }
        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags)
        {
            GroupName = groupName; GlobalName = globalName; Flags = flags;
        }
        public string GroupName { get; }
        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    public enum ErrorStatus
    {
        OK = 0, NotApplicable, InvalidInput, KeyNotFound, DuplicateKey, WasErased, NullObjectId,
        NoActiveTransactions, RegappIdNotFound,
    }

    public class Exception : System.Exception
    {
        public Exception() : this(ErrorStatus.NotApplicable) { }
        public Exception(ErrorStatus status) : base("e" + status) { ErrorStatus = status; }
        public Exception(ErrorStatus status, string message) : base(message) { ErrorStatus = status; }
        public ErrorStatus ErrorStatus { get; }
    }

    // Base class of DBObject in AutoCAD; equality is by reference here.
    public abstract class DisposableWrapper : IDisposable
    {
        public bool IsDisposed { get; private set; }
        public virtual void Dispose() { IsDisposed = true; }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    using Autodesk.AutoCAD.Runtime;

    public delegate void CommandCallback();

    public static class Utils
    {
        class Entry { public string Group, Global, Local; public CommandFlags Flags; public CommandCallback Func; }
        static readonly Dictionary<string, Entry> commands = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);
        public static void AddCommand(string cmdGroupName, string cmdGlobalName, string cmdLocalName, CommandFlags cmdFlags, CommandCallback func)
        {
            var e = new Entry { Group = cmdGroupName, Global = cmdGlobalName, Local = cmdLocalName ?? cmdGlobalName, Flags = cmdFlags, Func = func };
            commands[cmdGlobalName] = e;
            if (!string.IsNullOrEmpty(cmdLocalName)) commands[cmdLocalName] = e;
        }

        public static void RemoveCommand(string cmdGroupName, string cmdGlobalName)
        {
            if (!commands.TryGetValue(cmdGlobalName, out var e)) return;
            commands.Remove(e.Global);
            if (commands.TryGetValue(e.Local, out var l) && l == e) commands.Remove(e.Local);
        }

        public static bool IsCommandDefined(string cmdName) => cmdName != null && commands.ContainsKey(cmdName);
        internal static CommandCallback Find(string name) => name != null && commands.TryGetValue(name, out var e) ? e.Func : null;
    }
}
