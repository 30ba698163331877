/*
 * Holds one person's attribute values together with the household that owns them, plus a row
 * object, a flag, a label and a note; the constructor sets the owner, and SetOwner can replace it
 * later.
 */
using System.Collections.Generic;
using System.Windows.Forms;


using RalvoDor;
using SourceGrid;
using System.Data.OleDb;
using RowData.Export;
using CoreSYS2;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells;
using Households;
namespace HouseholdMembers
{
    internal class HouseholdMember//一个户中的每个人的属性信息
    {


        public RowObj Row;
        public Households.Household GetOwner()
        {
            return owner;
        }
        public void SetOwner(Households.Household 值)
        {
            owner = 值;
        }
        /// <summary>
        /// The list passed in is stored as it is, not copied, so later changes the caller makes to
        /// it show up in Values.
        /// </summary>
        public HouseholdMember(Households.Household A, List<string> values)
        {
            owner = A;
            Values = values;
        }
        public bool IsFlagged = false;
        public AreaReport3 DataLabel;
        /// <summary>
        /// 人的属性信息 
        /// </summary>
        public List<string> Values = new List<string>();
        /// <summary>
        /// Read and written only through GetOwner and SetOwner; nothing here checks for null.
        /// </summary>
        private Households.Household owner;
        public string Note = "";
    }
}
