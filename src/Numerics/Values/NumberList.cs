/*
 * Holds a list of doubles that converts to and from text, with the values joined by a single
 * separator character. Parsing and serializing share that separator, so a serialized list parses
 * back into the same values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Numerics.Values
{
    class NumberList
    {
        /// <summary>
        /// Static and mutable, so it is shared by every NumberList, both for parsing and for
        /// writing.
        /// </summary>
        public static Char ValueSeparator = '^';
        public List<Double> Values;

        public NumberList()
        {
            Values = new List<Double>();
        }

        public NumberList(String a)
        {
            Values = new List<Double>();
            // An empty string gives an empty list rather than an attempt to parse one empty part.
            if (a == "") return;
            String[] parts = a.Split(ValueSeparator);
            for (int i = 0; i < parts.Length; i++)
            {
                Double value;
                // Parts that don't parse are dropped without error; "1^x^2" yields two values.
                // TryParse uses the current culture.
                if (!Double.TryParse(parts[i], out value))
                    continue;
                this.Values.Add(value);
            }
        }
        public String SerializeValues()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < Values.Count; i++)
            {
                // The "R" round-trip format keeps enough digits for the constructor to read back
                // the exact value.
                builder.Append(Values[i].ToString("R"));
                if (i != (Values.Count - 1))
                    builder.Append(ValueSeparator);
            }
            return builder.ToString();
        }
        
        public override String ToString()
        {
            return this.SerializeValues();
        }
    }
}
