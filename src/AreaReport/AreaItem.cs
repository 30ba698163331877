using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using CoreSYS2;
using Households;
using AreaReport;
using 标记 = StringTable.StringTable;
using RalvoDor.标准;

namespace AreaReport
{
    /// <summary>
    /// Holds one floor's area figures for a building and the household allocations tied to it. It
    /// is built from either a floor area report or a floor model, and it produces description text
    /// and equality checks between items.
    /// </summary>
    class AreaItem
    {
        public HouseAreaCalc.HouseGroup Context;
        public BuildingFloors.BuildingModel2 SourceEntity;
        /// <summary>
        /// BaseItems and Items are alternative allocation lists. 户主 and AttachBodies read Items
        /// first, while ItemCount reads BaseItems first, so which list is set changes what each
        /// member reports.
        /// </summary>
        public List<BuildingAreaReport.BuildingAreaSummary> BaseItems;
        public List<BuildingAreaReport.BuildingAreaSummary> Items;

        public double BaseArea;

        public string Label;

        /// <summary>
        /// Both constructors start this at 1. Percent renders it as a percentage, and any value of
        /// zero or below gets fixed text instead.
        /// </summary>
        public double Ratio;

        public double UnitArea;

        public double UnitValue;

        public bool IsChecked;
        public string Prefix;

        public int Index;
        public double Length;
        public SkyGIS.Engine.CadDatOp.ObjDat Profile;
        public SkyGIS.Engine.CadDatOp.ObjDat Target;
        public BuildingModel.BuildingGroup Layer;
        /// <summary>
        /// Only the model constructor sets Provider, and only the report constructor sets Catalog.
        /// BuildDescription checks Provider first and falls back to Catalog.
        /// </summary>
        public BuildingFloors2.BuildingFloorModel Provider;
        public BuildingAreaReports.FloorAreaReport Catalog;
        public bool IsRoot;
        public bool IsMain;
        public bool IsPrimary;
        /// <summary>
        /// 本户在该层没有分到份额。
        /// </summary>
        public bool IsUnallocated;

        /// <summary>
        /// 选择一个具体分公式。
        /// </summary>
        public RalvoDor.标准.FloorInfo Formula;

        /// <summary>
        /// 判断两者的户主是否相同。
        /// </summary>
        public bool ContainsAll(AreaItem a)
        {
            // Lists of different length never match. Otherwise each owner here must be found with
            // == somewhere in the other list, so order is ignored: [A,B] against [B,A] returns
            // true.
            List<Household> 户主 = this.户主;
            List<Household> 户主2 = a.户主;
            if (户主.Count != 户主2.Count)
            {
                return false;
            }
            foreach (var item in 户主)
            {
                bool flag = false;
                foreach (var item2 in 户主2)
                {
                    if (item == item2)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    return false;
                }
            }
            return true;
        }
        public List<Household> 户主
        {
            get
            {
                // Items wins when it is set. If both lists are null, the foreach throws a
                // NullReferenceException.
                List<BuildingAreaReport.BuildingAreaSummary> a = this.Items;
                if (a == null)
                {
                    a = this.BaseItems;
                }
                List<Household> list = new List<Household>();
                foreach (var item4 in a)
                {
                    list.Add(item4.AreaAllocator.Allocator);
                }
                return list;
            }
        }

        /// <summary>
        /// 附属设施工程数量。
        /// </summary>
        public int ItemCount()
        {
            int num;
            // Prefers BaseItems here, the reverse of 户主, so with both lists set the count can
            // differ from the owner list length.
            if (this.BaseItems == null)
            {
                num = this.Items.Count;
            }
            else
            {
                num = this.BaseItems.Count;
            }
            return num;
        }

        public string Percent()
        {
            if (Ratio <= 0d)
            {
                return 标记.GetStringByToken(26326);
            }
            // Ratio 0.375 becomes 37.5. That value is formatted with the token format string and
            // then given the token suffix.
            return (Ratio * 100).ToString(标记.GetStringByToken(25838)) + 标记.GetStringByToken(26278);
        }

        public string EntityHandle()
        {
            // Uses the ObjectId's OldId integer as the handle text.
            return this.SourceEntity.ObjData.en.ObjectId.OldId.ToString();
        }

        public string FormulaMark()
        {
            return Formula.公式.标记;
        }

        public void AttachBodies()
        {
            // Returns without doing anything when Items is null, because BaseItems is not used by
            // this method.
            List<AreaReport3> list = new List<AreaReport3>();
            List<BuildingAreaReport.BuildingAreaSummary> list2 = this.Items;
            if (list2 == null)
            {
                return;
            }
            foreach (BuildingAreaReport.BuildingAreaSummary summary in list2)
            {
                list.Add(summary.AreaAllocator.Allocator.DataLabel);
            }
            foreach (AreaReport3 datLabOp in list)
            {
                // Works on a copy, so the rename does not change the label held by the household's
                // own allocator.
                AreaReport3 item = datLabOp.Copy();
                item.name = 标记.GetStringByToken(26086);
                this.Target.Lab.bodys.Add(item);
            }
        }

        public string BuildDescription(List<int> indexes)
        {
            string str = "";
            // Only the first index picks the floor record, so indexes must hold at least one
            // entry.
            RalvoDor.标准.FloorInfo lcDat = null;
            if (this.Provider != null)
            {
                lcDat = this.Provider.FindFloorEntry(indexes[0]);
            }
            else
            {
                lcDat = this.Catalog.FindFloorRecord(indexes[0]);
            }
            str = 标记.GetStringByToken(26338) +
                lcDat.公式.code + 标记.GetStringByToken(1176) + lcDat.公式.GetText面积算法() + 标记.GetStringByToken(4498);
            string str2 = "";
            // Values at or below 0.0001 count as absent, which leaves str2 empty.
            if (this.UnitValue > 0.0001)
            {
                // The plural form shows the unit, the count and their product. For example,
                // UnitValue 2.5 with four indexes gives a total of 10, plus the percentage.
                str2 = string.Format(
                    标记.GetStringByToken(26346),
                    UnitValue, indexes.Count, 
                    UnitValue * indexes.Count, Percent());
                // A single index replaces the text with the shorter form, which has no count or
                // total.
                if (indexes.Count == 1)
                {
                    str2 = string.Format(标记.GetStringByToken(26396),
                        UnitValue, Percent());
                }
            }
            string str3 = "";
            if (UnitArea > 0.0001)
            {
                // With Items present a plain template is used. Without Items, the text also embeds
                // ItemCount, which comes from BaseItems.
                if (Items != null)
                {
                    str3 = string.Format(
                     标记.GetStringByToken(26424),
                     UnitArea, indexes.Count, UnitArea * indexes.Count, Percent());
                    if (indexes.Count == 1)
                    {
                        str3 = string.Format(
                     标记.GetStringByToken(26482),
                     UnitArea, Percent());
                    }
                }
                else
                {
                    string s = this.ItemCount().ToString() + 标记.GetStringByToken(26518);
                    str3 = string.Format(
                   标记.GetStringByToken(4492) + s + 标记.GetStringByToken(26524), UnitArea, indexes.Count, UnitArea * indexes.Count, Percent());
                    if (indexes.Count == 1)
                    {
                        str3 = string.Format(
                        标记.GetStringByToken(4492) + s + 标记.GetStringByToken(26572),
                        UnitArea, Percent());
                    }
                }
            }

            // When only one of the value and area texts exists, the formula text is appended after
            // it. When both exist, the result is Prefix followed by value text and area text, with
            // no formula text. When neither exists, the result is Prefix plus the formula text.
            if (str2 == "")
            {
                return this.Prefix + str3 + str;
            }
            else if (str3 == "")
            {
                return this.Prefix + str2 + str;
            }
            return this.Prefix + str2 + str3;
        }

        /// <summary>
        /// 判断是否指向相同的附属设施。
        /// </summary>
        public static bool SameElements(List<AreaItem> first, List<AreaItem> second)
        {
            // Matches in the same way as ContainsAll, but compares items with IsEquivalent instead
            // of ==.
            if (first.Count != second.Count)
            {
                return false;
            }
            foreach (AreaItem a in first)
            {
                bool flag = false;
                foreach (AreaItem b in second)
                {
                    if (AreaItem.IsEquivalent(a, b))
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsEquivalent(AreaItem a, AreaItem b)
        {
            // The doubles are compared within 0.00001 and Profile is compared with ==. Index,
            // IsRoot, IsMain and Ratio do not take part, so items from different floors can still
            // be equivalent.
            return a.IsPrimary == b.IsPrimary && Math.Abs(a.UnitArea - b.UnitArea) < 0.00001
                && a.Label == b.Label && a.Prefix == b.Prefix
                && Math.Abs(a.UnitValue - b.UnitValue) < 0.00001 && Math.Abs(a.BaseArea - b.BaseArea) < 0.00001 &&
                 a.Profile == b.Profile;
        }

        public string 是否主体
        {
            get
            {
                // IsMain is set to true only by the model constructor, so items built from a
                // report always return the second token.
                if (this.IsMain)
                {
                    return 标记.GetStringByToken(4636);
                }
                return 标记.GetStringByToken(4630);
            }
        }


        /// <summary>
        /// 用于构造用于计算的一个中间类。
        /// </summary>
        public AreaItem(BuildingFloors.BuildingModel2 entity, BuildingAreaReports.FloorAreaReport report, int index, bool isRoot, bool isPrimary)
        {
            // Index keeps the caller's index, but the floor data is read from MainFloorIndex when
            // isPrimary is set and that index is nonzero. For example, with index 3 and main floor
            // 1, Index is 3 while area, name, code, formula and height all come from floor 1.
            this.Ratio = 1d;
            this.IsPrimary = isPrimary;
            this.IsRoot = isRoot;
            this.SourceEntity = entity;
            this.Layer = report.ReportContext;
            this.Catalog = report;
            this.Index = index;
            if (isPrimary && report.MainFloorIndex() != 0)
            {
                index = report.MainFloorIndex();
            }
            this.BaseArea = report.GetFloorArea(index, isPrimary);
            this.Prefix = report.GetFloorName(index);
            this.Label = report.GetFloorCode(index);
            this.Formula = report.FindFloorRecord(index);
            this.Length = report.GetFloorHeight(index);
            this.Profile = report.SourceObj;
        }

        /// <summary>
        /// 主体房屋（逻辑幢）的一层。
        /// </summary>
        public AreaItem(BuildingFloors.BuildingModel2 entity, BuildingFloors2.BuildingFloorModel model, int index, bool isRoot, bool isPrimary)
        {
            // Marks the item as main and reads every figure at the given index with no remapping
            // to a main floor.
            this.Ratio = 1d;
            this.IsPrimary = isPrimary;
            this.IsRoot = isRoot;
            this.IsMain = true;
            this.SourceEntity = entity;
            this.Layer = model.Selection;
            this.Provider = model;
            this.Index = index;
            this.BaseArea = model.GetFloorArea(index, isPrimary);
            this.Prefix = model.GetFloorName(index);
            this.Label = model.GetFloorCode(index);
            this.Formula = model.FindFloorEntry(index);
            this.Length = model.GetFloorHeight(index);
            this.Profile = model.BuildingObject;
        }
    }

}
