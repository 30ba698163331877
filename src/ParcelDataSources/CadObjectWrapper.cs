/*
 * Pairs a caller-supplied object with a CAD object record and an optional label style, and reads
 * the record's tag as either a line or a boundary point.
 */
using SkyGe.GisBase;
using CadLabeling;

namespace ParcelDataSources {
class CadObjectWrapper
{
    /// <summary>
    /// The constructor does not set this, so it stays null until assigned.
    /// </summary>
    public CadLabelTag Style;
    public object UserData;
    public SkyGIS.Engine.CadDatOp.ObjDat ObjData;

    public CadObjectWrapper(object userData, SkyGIS.Engine.CadDatOp.ObjDat objData)
    {
        UserData = userData;
        ObjData = objData;
    }

    /// <summary>
    /// Gives null when the tag is null or of another type.
    /// </summary>
    public SkyGe.GisBase.V3dLine TagAsLine()
    {
        if (ObjData.tag is SkyGe.GisBase.V3dLine)
        {
            return (SkyGe.GisBase.V3dLine)(ObjData.tag);
        }
        return null;
    }
    public BoundaryPoint TagAsPoint()
    {
        if (ObjData.tag is BoundaryPoint)
        {
            return (BoundaryPoint)(ObjData.tag);
        }
        return null;
    }
}
}
