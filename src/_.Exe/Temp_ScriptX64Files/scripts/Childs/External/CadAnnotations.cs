using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;

namespace CadAnnotations
{
    class EntityBinding
    {
        public ObjectId TargetId;
        public int Ordinal;

        // 图元与它原来的颜色号（检查时改色，事后按此还原）
        public EntityBinding(ObjectId targetId, int ordinal)
        {
            TargetId = targetId;
            Ordinal = ordinal;
        }
    }
}
