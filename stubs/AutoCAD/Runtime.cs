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

    public enum ErrorStatus
    {
        OK = 0, NotApplicable, InvalidInput, KeyNotFound, DuplicateKey, WasErased, NullObjectId,
        NoActiveTransactions, RegappIdNotFound,
    }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus status) : base("e" + status) { }
    }

    // Base class of DBObject in AutoCAD; equality is by reference here.
    public abstract class DisposableWrapper : IDisposable
    {
        public virtual void Dispose() { }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    using Autodesk.AutoCAD.Runtime;

    public delegate void CommandCallback();

    public static class Utils
    {
        static readonly Dictionary<string, CommandCallback> commands = new Dictionary<string, CommandCallback>(StringComparer.OrdinalIgnoreCase);
        public static void AddCommand(string cmdGroupName, string cmdGlobalName, string cmdLocalName, CommandFlags cmdFlags, CommandCallback func)
        {
            commands[cmdGlobalName] = func;
            if (!string.IsNullOrEmpty(cmdLocalName)) commands[cmdLocalName] = func;
        }

        internal static CommandCallback Find(string name) => name != null && commands.TryGetValue(name, out var f) ? f : null;
    }
}
