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

        public string BuildText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Header.SerializePoints());//0
            sb.Append(Separator);
            sb.Append(Footer.GetStringToSave());//1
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
