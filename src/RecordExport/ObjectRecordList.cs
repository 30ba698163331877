/*
 * Builds one CadObjectRecord per input, either directly from objects or by looking up each AutoCAD
 * entity, and joins their texts with '&'. Records keep the order of the input list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RecordExport
{
    class ObjectRecordList
    {
        public List<ObjectExport.CadObjectRecord> Records;

        public ObjectRecordList(List<Autodesk.AutoCAD.DatabaseServices.Entity> entities)
        {
            Records = new List<ObjectExport.CadObjectRecord>();
            foreach (var item in entities)
            {
                SkyGIS.Engine.CadDatOp.ObjDat o;
                // The lookup key is the entity's OldId as text. A record is added whether or not
                // the key is found, so Records stays aligned by index with entities, and an
                // unmatched entity gives an empty record.
                PolygonGrouping.PolygonGroupService.ObjectsById.TryGetValue(item.Id.OldId.ToString(), out o);
                ObjectExport.CadObjectRecord ConduitData = new ObjectExport.CadObjectRecord(o);
                Records.Add(ConduitData);
            }
        }

        public ObjectRecordList(List<SkyGIS.Engine.CadDatOp.ObjDat> objects)
        {
            Records = new List<ObjectExport.CadObjectRecord>();
            foreach (var item in objects)
            {
                ObjectExport.CadObjectRecord ConduitData = new ObjectExport.CadObjectRecord(item);
                Records.Add(ConduitData);
            }
        }

        public static char ItemSeparator = '&';
        /// <summary>
        /// Separators go only between records: two records give "r1&amp;r2", and an empty list
        /// gives an empty string.
        /// </summary>
        public string JoinRecords()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Records.Count; i++)
            {
                sb.Append(Records[i].BuildText());
                if (i == Records.Count - 1)
                    break;
                sb.Append(ItemSeparator);
            }
            return sb.ToString();
        }
    }
}
