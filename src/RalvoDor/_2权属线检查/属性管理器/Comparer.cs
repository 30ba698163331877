/*
 * Orders property values for sorting: numbers compare by numeric value, dates by time, and
 * everything else by text. Compare first turns SourceGrid cells into parsed values through the
 * local getValue. It then branches on whether each side implements IComparable: values of the same
 * type use their own CompareTo, listed numeric types are widened to double, and strings are tried
 * as numbers with TestForNumeric before Compare recurses. Anything else falls back to
 * CompareAsStrings, and StringRemove reshapes text so DateTime.TryParse can read it.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using SourceGrid.Cells;

namespace RalvoDor._2权属线检查.属性管理器
{
    /// <summary>
    /// 属性排序，数字按数字，字符串按字符
    /// </summary>
    public class SkyComparer : IComparer
    {
        /// <summary>
        /// Matches an optional sign, digits, an optional fraction and an optional exponent.
        /// TestForNumeric accepts a string only when the whole string equals the first match, so
        /// "12.5" passes and "12.5m" does not.
        /// </summary>
        protected Regex regex = new Regex(@"(\+|-)?\d+(\.\d+)?(e(\+|-)?\d+)?", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Signed numeric types. Together with unsignedTypes, they mark the values that may be
        /// compared after conversion to double.
        /// </summary>
        protected ArrayList precedence = new ArrayList(new Type[] {
                             typeof(sbyte),
                             typeof(short),
                             typeof(int),
                             typeof(long),
                             typeof(System.Single),
                             typeof(double),
                             typeof(decimal)}
                      );

        protected ArrayList unsignedTypes = new ArrayList(new Type[] {
                                                                                 typeof(byte),
                                                                                 typeof(ushort),
                                                                                 typeof(uint),
                                                                                 typeof(ulong)}
                      );
        public int Compare(object x, object y)
        {
            try
            {
                object a = x;
                object b = y;

                //转换说明属性编辑器点开了，转换下
                var cell = x as Cell;
                var propertyCell = y as Cell;
                // Both arguments must be cells. If only one is, the raw objects are compared
                // without parsing.
                if (cell != null && propertyCell != null)
                {
                    // Removes the property prefix from the shown text and parses the rest, so the
                    // texts "3" and "12" compare as 3 < 12 rather than as text.
                    var aStr = cell.DisplayText.Replace(CoreSYS.ListHelper.字符_属性前缀, "");
                    var bStr = propertyCell.DisplayText.Replace(CoreSYS.ListHelper.字符_属性前缀, "");
                    a = getValue(aStr);
                    b = getValue(bStr);
                }
                Type typea = a.GetType(), typeb = b.GetType();

                int returnVal = 0;

                // A value whose runtime type reports this name is converted to int before
                // comparison, and its type is then treated as int.
                if (typea.FullName == "System.Reflection.TypeDelegator")
                {
                    a = Convert.ToInt32(a);
                    typea = typeof(int);
                }
                if (typeb.FullName == "System.Reflection.TypeDelegator")
                {
                    b = Convert.ToInt32(b);
                    typeb = typeof(int);
                }

                /*
                 * only if typea is an IComparable
                 * 
                 * */
                if (typea.GetInterface("System.IComparable") != null)
                {
                    //equal types
                    if (typea.AssemblyQualifiedName == typeb.AssemblyQualifiedName && !(a is String))
                        return ((IComparable)a).CompareTo(b);

                    //neither a nor b is a string
                    if (!(a is String) && !(b is String))
                    {
                        // Mixed numeric types are widened to double: int 5 against double 5.5
                        // becomes 5.0 against 5.5, giving -1.
                        if ((precedence.Contains(typea) || unsignedTypes.Contains(typea)) && (precedence.Contains(typeb) || unsignedTypes.Contains(typeb)))
                            return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
                        return CompareAsStrings(a, b);
                    }

                    /*
                     * the first thing we have to do is to check if the a is a string. If it is a string then it must be
                     * one of another, if not then it is not and it should be treated as a normal IComparable type
                     * */
                    if (a is String && (typeb.GetInterface("System.IComparable") != null))
                    {
                        bool result = TestForNumeric(ref a, ref typea); //test to see if the string can be a number

                        if (b is String)
                            TestForNumeric(ref b, ref typeb); //test to see if the string can be a number

                        if (result)
                            returnVal = Compare(a, b);
                        else
                            returnVal = CompareAsStrings(a, b); //strings are strings
                        return returnVal;
                    }

                    // Reached when a is a comparable non-string and b is a string. A numeric b is
                    // converted, and the recursive call then compares two numbers.
                    bool test = TestForNumeric(ref b, ref typeb); //test to see if the string can be converted to number
                    if (test)
                    {
                        returnVal = Compare(a, b);
                        return returnVal;
                    }
                    returnVal = CompareAsStrings(a, b);
                    return returnVal;
                }
                /*
                 * only if typeb is an IComparable
                 * 
                 * */
                else if (typeb.GetInterface("System.IComparable") != null)
                {
                    // Only b is comparable, so the arguments are swapped and the result is negated
                    // to keep the sign relative to x and y.
                    returnVal = Compare(b, a) * -1;
                    return returnVal;
                }
                //not comparable : neither a or b is an IComparable
                else
                {
                    returnVal = CompareAsStrings(a, b);
                }
                return returnVal;
            }
            catch (Exception)
            {
                throw;
            }

            // Tries a number first, then a date read from the StringRemove output. If neither
            // parses, it returns the unchanged original text, not the reshaped one.
            object getValue(string a)
            {
                var b = 0.0d;
                DateTime d;
                if (
                    double.TryParse(a, out b)
                    )
                {
                    return b;

                }
                if (DateTime.TryParse(StringRemove(a), out d))
                {
                    return d;
                }
                return a;
            }
        }

        //------------------------------------------------------------------------
        protected int CompareAsStrings(object a, object b)
        {
            // Compares the ToString forms with String.CompareTo, which is culture-sensitive.
            return (a.ToString().CompareTo(b.ToString()));
        }
        //------------------------------------------------------------------------
        protected bool TestForNumeric(ref object a, ref Type typea)
        {
            // An empty string never counts as numeric.
            if (a.ToString() == "")
            {
                return false;
            }

            bool aMatch = (regex.Match(a.ToString()).Value == a.ToString());
            if (!aMatch)
            {
                return false;
            }

            //if the String can actually be a number, then turn it into a number.
            double d;

            // The ref arguments are replaced only when parsing succeeds, so the caller then sees a
            // double and typeof(double).
            if (double.TryParse(a.ToString(), out d))
            {
                a = d;
                typea = typeof(double);
            }
            else
            {
                return false;
            }

            return aMatch;
        }

        /// <summary>
        /// 删除会导致时间转换失败的字符，用于SkyComparer排序
        /// </summary>
        /// <param name="s">需要转换的字符</param>
        /// <returns></returns>
        static string StringRemove(string s)
        {
            //删除末尾的非数字字符
            while (s.Length > 1 && !CoreSYS.ListHelper.isInt(s[s.Length - 1].ToString()))
            {
                // Drops trailing characters that ListHelper.isInt rejects, one at a time. The loop
                // stops at length 1, so a single character is never removed.
                s = s.Substring(0, s.Length - 1);
            }
            // Table-defined substrings are replaced in a fixed order. Each later replacement works
            // on the output of the earlier ones, so reordering these lines can change the result.
            s = s.Replace(global::StringTable.StringTable.GetStringByToken(58622), global::StringTable.StringTable.GetStringByToken(17544));
            s = s.Replace(global::StringTable.StringTable.GetStringByToken(58628), global::StringTable.StringTable.GetStringByToken(17544));
            s = s.Replace(global::StringTable.StringTable.GetStringByToken(58634), "");
            s = s.Replace(global::StringTable.StringTable.GetStringByToken(58640), global::StringTable.StringTable.GetStringByToken(1176));
            s = s.Replace(global::StringTable.StringTable.GetStringByToken(58646), global::StringTable.StringTable.GetStringByToken(1176));
            s = s.Replace(global::StringTable.StringTable.GetStringByToken(58652), "");
            s = s.Replace(global::StringTable.StringTable.GetStringByToken(24868), global::StringTable.StringTable.GetStringByToken(17544));
            return s;

        }
    }
}
