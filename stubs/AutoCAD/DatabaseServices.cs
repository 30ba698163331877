// Stand-in for AutoCAD's Autodesk.AutoCAD.DatabaseServices (the host can't be had here): the drawing lives in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

    public enum DwgVersion { Current, AC1015, AC1021, AC1024, AC1027, AC1032, Newest }

    public struct Handle : IEquatable<Handle>
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public bool Equals(Handle h) => Value == h.Value;
        public override bool Equals(object o) => o is Handle h && Equals(h);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        internal readonly DBObject obj;
        internal ObjectId(DBObject o) { obj = o; }
        public static ObjectId Null => default(ObjectId);
        public bool IsNull => obj == null;
        public bool IsValid => obj != null && obj.db != null;
        public bool IsErased => obj != null && obj.IsErased;
        public Handle Handle => obj == null ? default(Handle) : obj.Handle;
        public Database Database => obj?.db;
        public int OldId => obj == null ? 0 : (int)obj.serial;
        public DBObject GetObject(OpenMode mode) => GetObject(mode, false);
        public DBObject GetObject(OpenMode mode, bool openErased)
        {
            var tr = obj?.db?.TransactionManager.TopTransaction ?? throw new Exception(ErrorStatus.NoActiveTransactions);
            return tr.GetObject(this, mode, openErased);
        }

        public bool Equals(ObjectId o) => ReferenceEquals(obj, o.obj);
        public override bool Equals(object o) => o is ObjectId id && Equals(id);
        public override int GetHashCode() => OldId.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
        public override string ToString() => "(" + OldId + ")";
    }

    public class ObjectIdCollection : Collection<ObjectId>
    {
        public ObjectIdCollection(ObjectId[] ids) { foreach (var id in ids) Add(id); }
    }

    public struct Extents3d
    {
        bool set;
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        public void AddPoint(Point3d p)
        {
            if (!set) { MinPoint = MaxPoint = p; set = true; return; }
            MinPoint = new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z));
        }
        public override string ToString() => "(" + MinPoint + "," + MaxPoint + ")";
    }

    public enum DxfCode : short
    {
        Operator = -4, Start = 0, Text = 1, Handle = 5, LinetypeName = 6, TextStyleName = 7, LayerName = 8,
        XCoordinate = 10, YCoordinate = 20, ZCoordinate = 30, Real = 40, Color = 62, Int16 = 70, Int32 = 90,
        ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001, ExtendedDataControlString = 1002,
        ExtendedDataLayerName = 1003, ExtendedDataBinaryChunk = 1004, ExtendedDataHandle = 1005,
        ExtendedDataXCoordinate = 1010, ExtendedDataWorldXCoordinate = 1011, ExtendedDataReal = 1040,
        ExtendedDataDist = 1041, ExtendedDataScale = 1042, ExtendedDataInteger16 = 1070, ExtendedDataInteger32 = 1071,
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
        public override string ToString() => "(" + TypeCode + "," + Convert.ToString(Value, CultureInfo.InvariantCulture) + ")";
    }

    public sealed class ResultBuffer : DisposableWrapper, IEnumerable<TypedValue>
    {
        readonly List<TypedValue> items = new List<TypedValue>();
        public ResultBuffer(params TypedValue[] values) { items.AddRange(values); }
        public void Add(TypedValue value) => items.Add(value);
        public TypedValue[] AsArray() => items.ToArray();
        public IEnumerator<TypedValue> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => "(" + string.Join(" ", items) + ")";
    }

    public abstract class DBObject : DisposableWrapper
    {
        static long serials = 0x7F000000;
        internal long serial, handle;
        internal Database db;
        internal List<KeyValuePair<string, List<TypedValue>>> xdata = new List<KeyValuePair<string, List<TypedValue>>>();
        internal void Register(Database d, long h) { db = d; handle = h; serial = ++serials; }
        public ObjectId ObjectId => serial == 0 ? ObjectId.Null : new ObjectId(this);
        public ObjectId Id => ObjectId;
        public Handle Handle => new Handle(handle);
        public Database Database => db;
        public ObjectId OwnerId { get; internal set; }
        public bool IsErased { get; internal set; }
        public void Erase() => Erase(true);
        public void Erase(bool erasing) => IsErased = erasing;
        // A copy outside any drawing (XData copied too), as AutoCAD's Clone gives.
        public virtual object Clone()
        {
            var c = (DBObject)MemberwiseClone();
            c.serial = 0; c.handle = 0; c.db = null; c.OwnerId = ObjectId.Null; c.IsErased = false;
            c.xdata = xdata.Select(g => new KeyValuePair<string, List<TypedValue>>(g.Key, new List<TypedValue>(g.Value))).ToList();
            return c;
        }
        // Objects here are always open for write: UpgradeOpen has nothing to do.
        public bool IsWriteEnabled => true;
        public void UpgradeOpen() { }
        public override void Dispose() { }
        // Read back through GetXDataForApplication.
        public ResultBuffer XData
        {
            set
            {
                if (value == null) return;
                var groups = new List<KeyValuePair<string, List<TypedValue>>>();
                foreach (var tv in value)
                {
                    if (tv.TypeCode == 1001) groups.Add(new KeyValuePair<string, List<TypedValue>>((string)tv.Value, new List<TypedValue>()));
                    else if (groups.Count > 0) groups[groups.Count - 1].Value.Add(Normalize(tv));
                }
                foreach (var g in groups)
                {
                    if (db != null && !db.RegAppTable.Has(g.Key)) throw new Exception(ErrorStatus.RegappIdNotFound);
                    int i = xdata.FindIndex(x => string.Equals(x.Key, g.Key, StringComparison.OrdinalIgnoreCase));
                    if (g.Value.Count == 0) { if (i >= 0) xdata.RemoveAt(i); }
                    else if (i >= 0) xdata[i] = g;
                    else xdata.Add(g);
                }
            }
        }

        public ResultBuffer GetXDataForApplication(string appName)
        {
            foreach (var g in xdata)
                if (string.Equals(g.Key, appName, StringComparison.OrdinalIgnoreCase))
                    return new ResultBuffer(new[] { new TypedValue(1001, g.Key) }.Concat(g.Value).ToArray());
            return null;
        }

        static TypedValue Normalize(TypedValue tv)
        {
            var v = tv.Value; var c = tv.TypeCode; var inv = CultureInfo.InvariantCulture;
            if (c == 1070) v = Convert.ToInt16(v, inv);
            else if (c == 1071) v = Convert.ToInt32(v, inv);
            else if (c >= 1040 && c <= 1042) v = Convert.ToDouble(v, inv);
            else if (c >= 1000 && c <= 1005 && v != null && !(v is string) && !(v is byte[])) v = Convert.ToString(v, inv);
            return new TypedValue(c, v);
        }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; } = "";
    }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public bool IsOff { get; set; }
        public bool IsFrozen { get; set; }
        public bool IsLocked { get; set; }
    }

    public class RegAppTableRecord : SymbolTableRecord { }
    public class TextStyleTableRecord : SymbolTableRecord { }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        internal readonly List<Entity> entities = new List<Entity>();
        public ObjectId AppendEntity(Entity entity) => Append(entity, 0);
        internal ObjectId Append(Entity e, long handle)
        {
            db.Add(e, handle);
            e.OwnerId = ObjectId;
            entities.Add(e);
            return e.ObjectId;
        }

        DrawOrderTable drawOrder;
        public ObjectId DrawOrderTableId
        {
            get
            {
                if (drawOrder == null) { drawOrder = new DrawOrderTable { block = this }; db.Add(drawOrder, 0); drawOrder.OwnerId = ObjectId; }
                return drawOrder.ObjectId;
            }
        }

        public IEnumerator<ObjectId> GetEnumerator() => entities.Where(e => !e.IsErased).Select(e => e.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // The draw order is the order of the block's entities (later is on top); the table only moves them.
    public class DrawOrderTable : DBObject
    {
        internal BlockTableRecord block;
        public void MoveToTop(ObjectIdCollection ids)
        {
            foreach (var id in ids)
                if (id.obj is Entity e && block.entities.Remove(e)) block.entities.Add(e);
        }
    }

    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        internal readonly List<SymbolTableRecord> records = new List<SymbolTableRecord>();
        internal SymbolTableRecord Find(string name) =>
            records.FirstOrDefault(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Has(string name) => Find(name) != null;
        public ObjectId this[string name] => (Find(name) ?? throw new Exception(ErrorStatus.KeyNotFound)).ObjectId;
        public ObjectId Add(SymbolTableRecord record) => Add(record, 0);
        internal ObjectId Add(SymbolTableRecord record, long handle)
        {
            if (Has(record.Name)) throw new Exception(ErrorStatus.DuplicateKey);
            db.Add(record, handle);
            record.OwnerId = ObjectId;
            records.Add(record);
            return record.ObjectId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => records.Where(r => !r.IsErased).Select(r => r.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // A named-object dictionary (here only the drawing's group dictionary); entries are kept in memory, not in the DXF.
    public class DBDictionary : DBObject, IEnumerable<KeyValuePair<string, ObjectId>>
    {
        readonly Dictionary<string, DBObject> entries = new Dictionary<string, DBObject>(StringComparer.OrdinalIgnoreCase);
        public bool Contains(string name) => entries.TryGetValue(name, out var o) && !o.IsErased;
        public ObjectId SetAt(string name, DBObject value)
        {
            if (value.db == null) db.Add(value, 0);
            value.OwnerId = ObjectId;
            entries[name] = value;
            return value.ObjectId;
        }
        public IEnumerator<KeyValuePair<string, ObjectId>> GetEnumerator() =>
            entries.Where(e => !e.Value.IsErased).Select(e => new KeyValuePair<string, ObjectId>(e.Key, e.Value.ObjectId)).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // A plain group: a named list of entities.
    public class Group : DBObject
    {
        readonly List<ObjectId> ids = new List<ObjectId>();
        public Group(string description, bool selectable) { Description = description; }
        public string Name => OwnerId.obj is DBDictionary d ? d.FirstOrDefault(e => e.Value == ObjectId).Key : null;
        public string Description { get; set; } = "";
        public void Append(ObjectId id) { if (!ids.Contains(id)) ids.Add(id); }
        public ObjectId[] GetAllEntityIds() => ids.Where(i => !i.IsErased).ToArray();
    }

    public class LayerTable : SymbolTable { }
    public class BlockTable : SymbolTable { }
    public class RegAppTable : SymbolTable { }
    public class TextStyleTable : SymbolTable { }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase => Application.DocumentManager.MdiActiveDocument?.Database;
    }

    public class Database : IDisposable
    {
        readonly Dictionary<long, DBObject> byHandle = new Dictionary<long, DBObject>();
        internal HashSet<long> reserved;
        long seed = 1;
        internal bool loading;
        internal LayerTable LayerTable;
        internal BlockTable BlockTable;
        internal RegAppTable RegAppTable;
        internal BlockTableRecord ModelSpaceRecord;
        internal DBDictionary GroupDictionary;
        internal TextStyleTable TextStyleTable;
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager();
            Reset(null);
        }

        // Empties the drawing and builds the default objects; new handles avoid the reserved ones until
        // Reserved is set back to null (DxfIn reserves the handles found in the file).
        internal void Reset(HashSet<long> reservedHandles)
        {
            byHandle.Clear(); seed = 1; reserved = reservedHandles; GroupDictionary = null; TextStyleTable = null;
            BlockTable = new BlockTable(); Add(BlockTable, 0);
            LayerTable = new LayerTable(); Add(LayerTable, 0);
            RegAppTable = new RegAppTable(); Add(RegAppTable, 0);
            ModelSpaceRecord = new BlockTableRecord { Name = BlockTableRecord.ModelSpace };
            BlockTable.Add(ModelSpaceRecord);
            BlockTable.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            Clayer = LayerTable.Add(new LayerTableRecord { Name = "0" });
            RegAppTable.Add(new RegAppTableRecord { Name = "ACAD" });
        }

        internal void Add(DBObject o, long h)
        {
            if (h <= 0 || byHandle.ContainsKey(h))
            {
                while (byHandle.ContainsKey(seed) || (reserved != null && reserved.Contains(seed))) seed++;
                h = seed;
            }
            o.Register(this, h);
            byHandle[h] = o;
            if (h >= seed) seed = h + 1;
            if (!loading) TransactionManager.TopTransaction?.added.Add(o);
        }

        // Used by Transaction.Abort: the object leaves the drawing and its owner, and reads as erased.
        internal void Remove(DBObject o)
        {
            byHandle.Remove(o.handle);
            o.IsErased = true;
            var owner = o.OwnerId.obj;
            if (owner is BlockTableRecord btr && o is Entity e) btr.entities.Remove(e);
            else if (owner is SymbolTable st && o is SymbolTableRecord r) st.records.Remove(r);
        }

        internal long HandSeed => seed;
        public TransactionManager TransactionManager { get; }
        public string Filename { get; internal set; } = "";
        public ObjectId LayerTableId => LayerTable.ObjectId;
        public ObjectId BlockTableId => BlockTable.ObjectId;
        public ObjectId RegAppTableId => RegAppTable.ObjectId;
        // Made on first use, so that drawings without groups keep their handles.
        public ObjectId GroupDictionaryId
        {
            get { if (GroupDictionary == null || GroupDictionary.IsErased) { GroupDictionary = new DBDictionary(); Add(GroupDictionary, 0); } return GroupDictionary.ObjectId; }
        }
        // The text styles: only the default Standard, made on first use (a default object: a transaction that ends
        // unsaved keeps it); kept in memory, not in the DXF.
        public ObjectId TextStyleTableId
        {
            get
            {
                bool was = loading;
                loading = true;
                if (TextStyleTable == null || TextStyleTable.IsErased) { TextStyleTable = new TextStyleTable(); Add(TextStyleTable, 0); TextStyleTable.Add(new TextStyleTableRecord { Name = "Standard" }); }
                loading = was;
                return TextStyleTable.ObjectId;
            }
        }
        public ObjectId CurrentSpaceId => ModelSpaceRecord.ObjectId;
        public ObjectId Clayer { get; set; }
        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            id = byHandle.TryGetValue(handle.Value, out var o) ? o.ObjectId : ObjectId.Null;
            return !id.IsNull;
        }

        public void DxfIn(string fileName, string logFilename) { Dxf.Read(this, fileName); Filename = fileName; }
        // Writes the same DXF subset whatever the file's extension.
        public void SaveAs(string fileName, DwgVersion version) { Dxf.Write(this, fileName, 16); Filename = fileName; }
        public void Dispose() { }
    }

    public class TransactionManager
    {
        internal readonly List<Transaction> stack = new List<Transaction>();
        internal TransactionManager() { }
        public Transaction StartTransaction() { var t = new Transaction(this); stack.Add(t); return t; }
        public Transaction TopTransaction => stack.Count == 0 ? null : stack[stack.Count - 1];
    }

    // Objects live in memory, so a transaction hands out the objects themselves. Abort only takes out the
    // objects added to the database during the transaction; it does not undo changes made to other objects.
    public class Transaction : DisposableWrapper
    {
        readonly TransactionManager tm;
        internal readonly List<DBObject> added = new List<DBObject>();
        bool done;
        internal Transaction(TransactionManager tm) { this.tm = tm; }
        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull) throw new Exception(ErrorStatus.NullObjectId);
            var o = id.obj;
            if (o.IsErased && !openErased) throw new Exception(ErrorStatus.WasErased);
            return o;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (!add) added.Remove(obj);
            else if (!added.Contains(obj)) added.Add(obj);
        }

        public void Commit() => End(false);
        public void Abort() => End(true);
        public override void Dispose() { if (!done) Abort(); }
        void End(bool abort)
        {
            if (done) return;
            done = true;
            tm.stack.Remove(this);
            if (abort)
            {
                for (int i = added.Count - 1; i >= 0; i--) added[i].db?.Remove(added[i]);
                added.Clear();
            }
            tm.TopTransaction?.added.AddRange(added);
        }
    }
}
