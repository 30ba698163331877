/*
 * Converts coordinate pairs, attribute records and lists of records to and from delimited text,
 * with one format nested inside the next. A RecordList splits its text on '&' into record strings.
 * Each AttributeRecord splits on '#', passes the first piece to a Polygon and keeps up to four
 * more strings as values. CoordinatePair reads and writes "x~y". Each separator is a public static
 * field set by a static constructor, so changing one affects parsing and output for every instance
 * of that type.
 */
using System;
using System.Linq;
using System.Text;

using System.Collections.Generic;


// 特色库
namespace Geometry
{
    internal class CoordinatePair
    {
        public double X;
        public double Y;
        public static char Separator;

        public CoordinatePair()
        {
        }

        public CoordinatePair(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Only the first two pieces are read, so "1.5~2~9" gives X=1.5 and Y=2. With fewer than
        /// two pieces, both coordinates stay 0. A piece that fails to parse sets its coordinate to
        /// 0.
        /// </summary>
        public CoordinatePair(string a)
        {
            string[] b = a.Split(Separator);

            if (b.Length >= 2)
            {
                double.TryParse(b[0], out X);
                double.TryParse(b[1], out Y);
            }
        }

        public string Format()
        {
            return string.Format("{0}{1}{2}",
                X,
                Separator,
                Y);
        }

        public override string ToString()
        {
            return Format();
        }

        

        static CoordinatePair()
        {
            Separator = '~';
        }
        
    }
}

namespace Records
{
    internal partial class AttributeRecord
    {
        static AttributeRecord()
        {
            Delimiter = '#';
        }

        public static char Delimiter;

        public Geometry.Polygons.Polygon Header;
        public string FirstValue;
        public string SecondValue;
        public string ThirdValue;
        public string FourthValue;

        /// <summary>
        /// Missing values become empty strings, so "p#a" gives FirstValue "a" and the other three
        /// "". The first piece goes to Polygon unchanged.
        /// </summary>
        public AttributeRecord(string a)
        {
            string[] b = a.Split(Delimiter);
            Header = new Geometry.Polygons.Polygon(b[0]);
            FirstValue = b.Length > 1 ? b[1] : "";
            SecondValue = b.Length > 2 ? b[2] : "";
            ThirdValue = b.Length > 3 ? b[3] : "";
            FourthValue = b.Length > 4 ? b[4] : "";
        }

        /// <summary>
        /// All four delimiters are always written, so a record read from "p#a" is written back
        /// ending in "#a###".
        /// </summary>
        public string BuildText()
        {
            return Header.SerializePoints()
                    + Delimiter
                    + FirstValue
                    + Delimiter
                    + SecondValue
                    + Delimiter
                    + ThirdValue
                    + Delimiter
                    + FourthValue
                ;
        }

        public override string ToString()
        {
            return BuildText();
        }
    }
}

namespace RecordLists
{
    internal class RecordList
    {
        static RecordList()
        {
            Separator = '&';
        }
        
        public RecordList()
        {
        }

        public RecordList(string a)
        {
            // An empty string yields no records rather than one record built from "".
            string[] b = a.Length == 0 ? new string[0] : a.Split(Separator);
            Records = new List<global::Records.AttributeRecord>();

            for (int c = 0; c < b.Length; c++)
            {
                string d = b[c];

                Records.Add(
                    new global::Records.AttributeRecord(d));
            }
        }

        public static char Separator;
        public List<global::Records.AttributeRecord> Records = new List<global::Records.AttributeRecord>();

        
        public string JoinRecords()
        {
            StringBuilder a = new StringBuilder();

            for (int b = 0; b < Records.Count; b++)
            {
                a.Append(Records[b].BuildText());

                // The separator goes only between records, so there is no trailing '&', and an
                // empty list gives "".
                if (b != Records.Count - 1)
                    a.Append(Separator);
            }

            return a.ToString();
        }

        public override string ToString()
        {
            return JoinRecords();
        }

        
    }
}
