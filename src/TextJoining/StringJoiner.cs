/*
 * Joins a list of strings with '&' and splits such text back into a list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TextJoining
{
    class StringJoiner
    {
        public static char Separator = '&';

        public List<string> Items;

        public StringJoiner()
        {
            Items = new List<string>();
        }

        /// <summary>读回 Join 的文本（服务器的回复）。</summary>
        public StringJoiner(string text)
        {
            // Splitting "" yields one empty item, so an empty list that is joined and read back
            // becomes a list of one empty string. An item that contains '&' comes back as two
            // items.
            Items = text.Split(Separator).ToList();
        }

        public string Join()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Items.Count; i++)
            {
                sb.Append(Items[i]);
                if (i == Items.Count-1)
                    break;
                sb.Append(Separator);
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            return Join();
        }
    }
}
