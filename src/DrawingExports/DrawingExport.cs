/*
 * Turns a drawing's lines, title, footnote and size into one text of five '&'-separated sections,
 * and reads such text back. The first section holds each line's own text joined by '$', and the
 * title, footnote, width and height follow it. Reading needs exactly five sections; any other
 * count leaves the object with its empty defaults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DrawingExports
{
    class DrawingExport
    {
        public static char SectionSeparator = '&';
        public static char FieldSeparator = '$';
        public List<LineRecords.LineRecord> Lines;
        public string Title;
        public string Footnote;
        public double Width;
        public double Height;

        public DrawingExport()
        {
            Lines = new List<LineRecords.LineRecord>();
            Title = "";
            Footnote = "";
        }

        /// <summary>读回 BuildText 的文本（服务器的回复）；不足五段时标题与脚注为空。</summary>
        public DrawingExport(string text) : this()
        {
            string[] s = text.Split(SectionSeparator);
            // A title or footnote that contains '&' splits into more than five parts, so the whole
            // text is then ignored.
            if (s.Length != 5)
                return;
            // Empty pieces are dropped, so the empty first section written for zero lines reads
            // back as an empty list and not as one blank line.
            Lines = s[0].Split(FieldSeparator).Where(t => t != "").Select(t => new LineRecords.LineRecord(t)).ToList();
            Title = s[1];
            Footnote = s[2];
            // When parsing fails, TryParse leaves Width or Height at 0.
            double.TryParse(s[3], out Width);
            double.TryParse(s[4], out Height);
        }

        public string BuildText()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Lines.Count; i++)
            {
                sb.Append(Lines[i].DataToSave());
                if (i == Lines.Count - 1)
                    break;
                sb.Append(FieldSeparator);
            }
            sb.Append(SectionSeparator);
            sb.Append(Title);
            sb.Append(SectionSeparator);
            sb.Append(Footnote);
            sb.Append(SectionSeparator);
            sb.Append(Width.ToString("0.000"));
            sb.Append(SectionSeparator);
            sb.Append(Height.ToString("0.000"));
            return sb.ToString();
        }

        public override string ToString()
        {
            return BuildText();
        }

    }
}
