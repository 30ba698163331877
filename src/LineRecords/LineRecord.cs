/*
 * Holds one line as a label, a code and a value, and converts it to and from a single
 * '^'-delimited text.
 */
using System;

namespace LineRecords
{
    class LineRecord
    {
        public static char Delimiter = '^'; //文件被分割的时候的分割符号
        /// <summary>
        /// Index = 0
        /// </summary>
        public string Label;
        /// <summary>
        /// Index = 1
        /// </summary>
        public string Code;
        /// <summary>
        /// Index = 2
        /// </summary>
        public double Value;

        public LineRecord()
        {
        }

        public LineRecord(string NodeInfo)
        {
            string[] s = NodeInfo.Split(Delimiter);
            // Input that does not split into exactly three parts leaves Label and Code null and
            // Value at 0.
            if (s.Length != 3)
                return;
            Label = s[0]; 
            Code = s[1];
            double.TryParse(s[2], out Value);
        }

        public string DataToSave()
        {
            // Label "A", code "B" and value 2.5 give "A^B^2.500", with the value rounded to three
            // decimals.
            return string.Format("{0}{1}{2}{1}{3}", Label, Delimiter, Code, Value.ToString("0.000"));
        }
    }
}
