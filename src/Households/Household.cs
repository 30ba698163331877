/*
 * Holds one household as a list of key values, a list of member records and a tag grid store. Key
 * values line up by position with the field definitions in RalvoDor.AppHost.zd字段.户信息.dats, so a
 * field name is resolved to an index in Keys. Transform builds a new household whose values are
 * realigned to another report's column names.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using RalvoDor;
using SourceGrid;
using System.Data.OleDb;
using RowData.Export;
using CoreSYS2;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells;
namespace Households
{
    internal partial class Household
    {
        public LandParcels2.Parcel2 recordSet;//不动产

        public bool IsLoaded;
        public CoreSYS2.AreaReport3 DataLabel;
        public RowObj Row;
        public List<string> Keys;//户信息

        public List<HouseholdMembers.HouseholdMember> Members;//人的属性信息
        public ObjectGrid.TagGridEditor Store;
        /// <summary>
        /// Realigns the household keys and each member's values with a.RealignValues against
        /// b.ColumnNames. The store is carried over through its text form, and each member keeps
        /// its Note.
        /// </summary>
        public Household Transform(Reporting.ReportDocument a, Reporting.ReportDocument b)
        {
            Household result = new Household();
            result.Keys = a.RealignValues(Keys, b.ColumnNames);
            result.LoadStore(GetStoreText());

            foreach (HouseholdMembers.HouseholdMember g in Members)
            {
                var member = new HouseholdMembers.HouseholdMember(result, a.RealignValues(g.Values, b.ColumnNames));
                member.Note = g.Note;
                result.Members.Add(member);
            }
            return result;

        }



        /// <summary>
        /// Compares labels one by one and returns true at the first exact match.
        /// </summary>
        public bool HasStoreItem(string 字段名)
        {
            foreach (var c in Store.Items)
            {
                if (c.Label == 字段名)
                    return true;

            }
            return false;
        }


        /// <summary>
        /// Returns the parsed value only if it is above zero. An empty lookup falls back to a token
        /// string. Text such as "0", "-2" or unparsable text yields 1, while "0.5" yields 0.5.
        /// </summary>
        public double 分摊比例
        {

            get
            {
                string str = "";
                double num;

                str = LookupValue(StringTable.StringTable.GetStringByToken(24300));


                if (str == "")
                {
                    str = StringTable.StringTable.GetStringByToken(3556);
                }

                if (double.TryParse(str, out num))
                {
                    if (num > 0)
                        return num;
                }

                return 1;
            }
        }



        /// <summary>
        /// The loop does not stop at the first match, so the last matching definition wins. A match
        /// at index 3 with only two keys is skipped, and the result is then "".
        /// </summary>
        public string LookupValue(string 字段名)
        {
            string str = "";
            for (int i = 0; i < RalvoDor.AppHost.zd字段.户信息.dats.Count; i++)
            {
                if (RalvoDor.AppHost.zd字段.户信息.dats[i].字段名 == 字段名)
                {
                    if (i < Keys.Count)
                    {
                        str = Keys[i];
                    }
                }

            }
            return str;
        }

        public string 户号
        {
            get
            {
                return LookupValue(StringTable.StringTable.GetStringByToken(24638));
            }
        }
        public string 姓名
        {
            get
            {
                return LookupValue(StringTable.StringTable.GetStringByToken(24692));
            }
        }


        /// <summary>
        /// Calls SetOwner(this) on every member in the list.
        /// </summary>
        public void ApplyToMembers()
        {
            foreach (var shx in Members)
            {
                shx.SetOwner(this);
            }
        }
        public void LoadStore(string value)
        {
            Store = ObjectGrid.TagGridEditor.Deserialize(value);
        }
        public string GetStoreText()
        {
            return Store.ToString2();
        }
        public Household() : this(new List<string>())
        {
        }
        /// <summary>
        /// The caller's list is stored as is, replacing the empty list made just before, so later
        /// changes to that list show up here.
        /// </summary>
        public Household(List<string> keys)
        {
            Keys = new List<string>();
            Members = new List<HouseholdMembers.HouseholdMember>();
            Store = new ObjectGrid.TagGridEditor();
            Keys = keys;

        }

        /// <summary>
        /// Creates the member with this household as its owner, then appends it.
        /// </summary>
        public void AddMember(List<string> values)
        {
            var member = new HouseholdMembers.HouseholdMember(this, values);
            Members.Add(member);
        }

    }
}
