/*
 * Copies one drawing object's vertices, area, entity id and vertex count into a record, and writes
 * them as four '$'-separated fields in that order. The default constructor creates empty point and
 * value containers, so a record built from null still serializes, with no name and a count of 0.
 */
using System.Linq;
using System.Text;

namespace ObjectExport
{
    class CadObjectRecord
    {
        public static char Separator = '$'; //主分隔符
        public Geometry.Polygons.Polygon Header;
        public Numerics.Values.NumberList Footer;
        public string Name;
        public int Number;

        public CadObjectRecord()
        {
            Header = new Geometry.Polygons.Polygon();
            Footer = new Numerics.Values.NumberList();
        }

        /// <summary>一个对象的记录：折点、面积、标识（id_Entity）、折点数；不在 ObjectsById 里的对象（null）为空记录。</summary>
        public CadObjectRecord(SkyGIS.Engine.CadDatOp.ObjDat o) : this()
        {
            if (o == null)
                return;
            foreach (var p in o.ver.ps)
                Header.Points.Add(new Geometry.CoordinatePair(p.x, p.y));
            // The area is added only when o.ver.g is present, so Footer may hold no value.
            if (o.ver.g != null)
                Footer.Values.Add(o.ver.g.Area);
            Name = o.id_Entity;
            // Number is the vertex count, taken from the same list that was copied into Header.
            Number = o.ver.ps.Count;
        }

        public string BuildText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Header.SerializePoints());//0
            sb.Append(Separator);
            sb.Append(Footer.SerializeValues());//1
            sb.Append(Separator);
            sb.Append(Name);//2
            sb.Append(Separator);
            sb.Append(Number.ToString());//3
            return sb.ToString();
        }

        public override string ToString()
        {
            return BuildText();
        }
    }
}
