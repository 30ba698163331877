/*
 * Pairs an AutoCAD database object id with an integer ordinal in one mutable holder.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;

namespace CadAnnotations
{
    class EntityBinding
    {
        public ObjectId TargetId;
        public int Ordinal;

        /// <summary>
        /// Stores both arguments unchanged, without checking either value.
        /// </summary>
        public EntityBinding(ObjectId targetId, int ordinal)
        {
            TargetId = targetId;
            Ordinal = ordinal;
        }
    }
}
