using LanriNex.Engine.DatError;
using SkyGIS.Engine.CadDatOp;

namespace CadDataOps
{
    // The delegates and the node kind that ObjListExtensions (src/5__/B_____/z3___/__BA.cs) takes.
    internal static partial class ObjListExtensions
    {
        public delegate void ObjAction(ObjDat obj);

        public delegate string TitleFunc(ObjDat obj);

        public delegate void NodeItemAction(ObjDat obj, NodeItem node);

        // 国标: the items are errors; 正确: the items are marked OK
        public enum NodeKind { 国标, 正确, Normal, Error }
    }
}
