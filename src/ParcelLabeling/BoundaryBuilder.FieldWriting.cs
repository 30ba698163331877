/*
 * Builds the attribute label lists written out for one drawing object (dat): one for a building
 * part on a given floor, one for a parcel, one for a parcel's area and floor summary, and one for
 * a single unit. Each method starts a new list, and for each attribute it passes a key from
 * StringTable, a value and the list by reference to AddDatLabel, then returns the list. Values
 * come from the report, parcel or unit models, from scripts run through an object's Lab, and from
 * application and engine settings. Many numbers are written twice under two keys, once through
 * FormatNumber and once as raw ToString text. WriteParcelFields also writes the owner names it
 * derives back into parcel.LabelTexts.
 */
namespace ParcelLabeling {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using BuildingAreaReports;
    using SkyGIS.Engine.CadDatOp;
    using PropertyAreas;
    using LandParcels;
    using BuildingFloors;
    using StringTable;
    
    
    /// <summary>
    /// 导出宗地属性
    /// </summary>
    internal partial class BoundaryBuilder {
        
        /// <summary>
        /// Lists the fields for one building part on one floor. floorIndex is zero-based and is
        /// shown one-based. For example, floorIndex 0 and partNumber 2 give the anchor script's
        /// result, then a separator, then "1", then the separator again, then "2".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<string> WriteBuildingFields(FloorAreaReport report, ObjDat dat, int floorIndex, int partNumber) {
            System.Collections.Generic.List<string> labels = new System.Collections.Generic.List<string>();
            // The object's OldId goes first under key 25946. The parcel and unit methods use the
            // same key, so every list opens with the source object's id.
            AddDatLabel(dat, StringTable.GetStringByToken(25946), dat.en.ObjectId.OldId.ToString(), ref labels);
            // The part identifier is the anchor object's script result, the one-based floor and
            // partNumber, joined by the token 3380 separator. The next line builds the floor
            // identifier the same way but leaves out the part number.
            AddDatLabel(dat, StringTable.GetStringByToken(29796), report.ReportContext.Anchor.ObjData.Lab.RunScript(StringTable.GetStringByToken(29810), "", true, StringTable.GetStringByToken(1858)) + StringTable.GetStringByToken(3380) + (floorIndex + 1).ToString() + StringTable.GetStringByToken(3380) + partNumber.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29830), report.ReportContext.Anchor.ObjData.Lab.RunScript(StringTable.GetStringByToken(29810), "", true, StringTable.GetStringByToken(1858)) + StringTable.GetStringByToken(3380) + (floorIndex + 1).ToString(), ref labels);
            // 面积系数 is passed to AddDatLabel as it stands, with no formatting.
            AddDatLabel(dat, StringTable.GetStringByToken(29844), report.面积系数, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29858), FormatNumber(report.图形面积), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29872), report.图形面积.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29888), FormatNumber(report.建筑占地面积), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29902), report.建筑占地面积.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29918), FormatNumber(report.建筑面积), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29932), report.建筑面积.ToString(), ref labels);
            // The tag value of the report's source object uses the same pair of keys (29948 and
            // 29962) as the parcel total and the unit's tag value. Readers can then find that
            // value under one name at every level.
            AddDatLabel(dat, StringTable.GetStringByToken(29948), FormatNumber(report.SourceObj.tagDouble2), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29962), report.SourceObj.tagDouble2.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29978), report.部件名称, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29992), report.JoinComponentNames(), ref labels);
            // Counts every object gathered in the report context, not only this part.
            AddDatLabel(dat, StringTable.GetStringByToken(30008), report.ReportContext.GetAllObjects().Count.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30020), StringTable.GetStringByToken(21622), ref labels);
            // Building structure comes from the context's main building record, while the code and
            // annotation text below come from this report's own record.
            AddDatLabel(dat, StringTable.GetStringByToken(30034), report.ReportContext.MainBuilding.GetBuildingRecord().建筑结构, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(25992), report.GetBuildingRecord().dm代码, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30114), report.GetBuildingRecord().zjwb注记文本, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30048), report.GetBuildingRecord().zjwb注记文本, ref labels);
            // Writes the key with an empty value, so the field exists even though nothing fills it
            // here.
            AddDatLabel(dat, StringTable.GetStringByToken(30062), "", ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(26008), report.地上层数.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(26022), report.地下层数.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(26036), report.总层数.ToString(), ref labels);
            // Picks one of two text tokens depending on whether the report's floor set is
            // non-empty. The next field always gets token 4630.
            AddDatLabel(dat, StringTable.GetStringByToken(30084), (report.GetFloorSetSize() != 0) ? StringTable.GetStringByToken(4636) : StringTable.GetStringByToken(4630), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30100), StringTable.GetStringByToken(4630), ref labels);
            return labels;
        }
        
        /// <summary>
        /// Lists the parcel-level fields. Along the way it splits the owner text into distinct
        /// names and stores them on parcel.LabelTexts, which callers can read after this returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<string> WriteParcelFields(ParcelBuilding parcel, ObjDat dat) {
            LineCounter counter = new LineCounter();
            string parcelCode;
            string zone;
            string featureCode;
            string sequence;
            // There are two ways to get the parcel code. When the single-field setting is on, one
            // script returns the whole code, and it is cut at positions 1–12, 13–14 and 15–19 as
            // passed to 区间截取. Otherwise three separate scripts give the parts, and they are joined
            // into the code.
            if (RalvoDor.AppHost.AppContext.szzd指定宗地字段) {
                string field = RalvoDor.AppHost.AppContext.szzd宗地字段;
                parcelCode = dat.Lab.RunScript(field, "", true, StringTable.GetStringByToken(1858));
                zone = Sky.Script.文本.区间截取(parcelCode, 1, 12);
                featureCode = Sky.Script.文本.区间截取(parcelCode, 13, 14);
                sequence = Sky.Script.文本.区间截取(parcelCode, 15, 19);
            }
            else {
                zone = dat.Lab.RunScript(RalvoDor.AppHost.AppContext.szzd地籍子区, "", true, StringTable.GetStringByToken(1858));
                featureCode = dat.Lab.RunScript(RalvoDor.AppHost.AppContext.szzd特征码, "", true, StringTable.GetStringByToken(1858));
                sequence = dat.Lab.RunScript(RalvoDor.AppHost.AppContext.szzd顺序号, "", true, StringTable.GetStringByToken(1858));
                parcelCode = zone + featureCode + sequence;
            }
            // Builds the owner script by wrapping the configured owner field in tokens 10750 and
            // 10756, after replacing token 24892 in it with the 3380 separator. The script then
            // runs against this object's label.
            string owner = dat.Lab.RunScript(StringTable.GetStringByToken(10750) + RalvoDor.AppHost.AppContext.sz权利人.Replace(StringTable.GetStringByToken(24892), StringTable.GetStringByToken(3380)) + StringTable.GetStringByToken(10756), "", true, StringTable.GetStringByToken(1858));
            System.Collections.Generic.List<string> labels = new System.Collections.Generic.List<string>();
            AddDatLabel(dat, StringTable.GetStringByToken(25946), dat.en.ObjectId.OldId.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29706), parcelCode, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30124), zone, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30138), featureCode, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30154), sequence, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30170), owner, ref labels);
            // Sheet number from the object's bounding box, using the TFH settings of
            // EngineContext.d plus token 3448 as the last argument.
            AddDatLabel(dat, StringTable.GetStringByToken(30182), dat.ver.box.GetTFH(LanriNex.EngineContext.d.TFH颠倒XY, LanriNex.EngineContext.d.TFH分幅大小X, LanriNex.EngineContext.d.TFH小数点位X, LanriNex.EngineContext.d.TFH保留小数点X, LanriNex.EngineContext.d.TFH分幅大小Y, LanriNex.EngineContext.d.TFH小数点位Y, LanriNex.EngineContext.d.TFH保留小数点Y, LanriNex.EngineContext.d.TFH删除X前缀, LanriNex.EngineContext.d.TFH删除Y前缀, LanriNex.EngineContext.d.TFH最大保留数量, StringTable.GetStringByToken(3448)), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30194), parcel.宗地面积.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30210), FormatNumber(parcel.宗地面积), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29948), FormatNumber(parcel.TotalTagValue()), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29962), parcel.TotalTagValue().ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30224), parcel.Buildings.Count.ToString(), ref labels);
            // Sums the per-building counts from the cached delegates. With no buildings, both sums
            // are 0.
            AddDatLabel(dat, StringTable.GetStringByToken(30240), parcel.Buildings.Sum(new Func<BuildingModel2, int>(DelegateCache.Instance.GetItemCount)).ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30256), parcel.Buildings.Sum(new Func<BuildingModel2, int>(DelegateCache.Instance.GetItemsCount)).ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29918), FormatNumber(parcel.建筑面积), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29932), parcel.建筑面积.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30274), FormatNumber(parcel.建筑占地面积), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30292), parcel.建筑占地面积.ToString(), ref labels);
            // Building area and footprint are divided by dat.ver.Arem. Because this is double
            // division, an Arem of 0 gives infinity or NaN rather than an exception, and that
            // value goes to FormatNumber.
            AddDatLabel(dat, StringTable.GetStringByToken(30312), FormatNumber(parcel.建筑面积 / dat.ver.Arem), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30328), FormatNumber(parcel.建筑占地面积 / dat.ver.Arem), ref labels);
            // ForBody calls AddLineCount on the counter for each body element, so cout starts at
            // zero and ends as this object's count.
            counter.cout = 0;
            dat.ForBody(counter.AddLineCount);
            AddDatLabel(dat, StringTable.GetStringByToken(27278), counter.cout.ToString(), ref labels);
            // The distinct owner names are kept both for the classification below and on the
            // parcel.
            var owners = BuildingAreaCalculator.SplitDistinctNames(owner);
            parcel.LabelTexts = owners;
            // The classification is three tokens joined together. With no buildings it is 30348,
            // then 30354, then 30354. Otherwise it is 30342, then 30366 for one building or 30378
            // for several, then 30366 in each owner branch. For example, three buildings give
            // 30342, then 30378, then 30366.
            string objectKind = StringTable.GetStringByToken(30342);
            string pointKind = "";
            string ownerKind = "";
            if (parcel.Buildings.Count == 0) {
                objectKind = StringTable.GetStringByToken(30348);
                pointKind = StringTable.GetStringByToken(30354);
                ownerKind = StringTable.GetStringByToken(30354);
            }
            else {
                objectKind = StringTable.GetStringByToken(30342);
                if (parcel.Buildings.Count == 1) {
                    pointKind = StringTable.GetStringByToken(30366);
                    if (owners.Count == 1) {
                        ownerKind = StringTable.GetStringByToken(30366);
                    }
                    else {
                        ownerKind = StringTable.GetStringByToken(30366);
                    }
                }
                else {
                    pointKind = StringTable.GetStringByToken(30378);
                    if (owners.Count == 1) {
                        ownerKind = StringTable.GetStringByToken(30366);
                    }
                    else {
                        ownerKind = StringTable.GetStringByToken(30366);
                    }
                }
            }
            AddDatLabel(dat, StringTable.GetStringByToken(30390), objectKind+pointKind+ownerKind, ref labels);
            return labels;
        }
        
        /// <summary>
        /// Lists the parcel's area and floor summary. Floor counts, neighbour count and neighbour
        /// text are supplied by the caller. The two line areas are also taken as arguments and
        /// written both formatted and raw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<string> WriteAreaFields(ParcelBuilding parcel, ObjDat dat, int aboveGround, int belowGround, int totalFloors, double neighbourCount, string neighbours, double boundaryLineArea, double parcelLineArea) {
            System.Collections.Generic.List<string> labels = new System.Collections.Generic.List<string>();
            AddDatLabel(dat, StringTable.GetStringByToken(30410), FormatNumber(boundaryLineArea), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30424), boundaryLineArea.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30440), FormatNumber(parcelLineArea), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30454), parcelLineArea.ToString(), ref labels);
            // Each of the six values below comes from a HouseholdPanel method on the parcel and is
            // written as a formatted and raw pair under consecutive keys.
            double eastLength = parcel.HouseholdPanel.GetSoleUnitRatio();
            AddDatLabel(dat, StringTable.GetStringByToken(30470), FormatNumber(eastLength), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30490), eastLength.ToString(), ref labels);
            double southLength = parcel.HouseholdPanel.GetRemainingArea();
            AddDatLabel(dat, StringTable.GetStringByToken(30512), FormatNumber(southLength), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30532), southLength.ToString(), ref labels);
            double westLength = parcel.HouseholdPanel.SumAllLandArea();
            AddDatLabel(dat, StringTable.GetStringByToken(30554), FormatNumber(westLength), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30574), westLength.ToString(), ref labels);
            double northLength = parcel.HouseholdPanel.SumAllLandAreaFiltered();
            AddDatLabel(dat, StringTable.GetStringByToken(30596), FormatNumber(northLength), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30616), northLength.ToString(), ref labels);
            double totalLength = parcel.HouseholdPanel.GetTotalLandShare();
            AddDatLabel(dat, StringTable.GetStringByToken(30638), FormatNumber(totalLength), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30660), totalLength.ToString(), ref labels);
            double outerLength = parcel.HouseholdPanel.GetTotalAreaShare();
            AddDatLabel(dat, StringTable.GetStringByToken(30684), FormatNumber(outerLength), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30706), outerLength.ToString(), ref labels);
            // The floor-count keys are the same as in the building and unit lists, so the three
            // levels can be read alike.
            AddDatLabel(dat, StringTable.GetStringByToken(26008), aboveGround.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(26022), belowGround.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(26036), totalFloors.ToString(), ref labels);
            // neighbourCount is a double, so its raw ToString text can carry a fractional part.
            AddDatLabel(dat, StringTable.GetStringByToken(30730), neighbourCount.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30742), neighbours, ref labels);
            return labels;
        }
        
        /// <summary>
        /// Lists the fields for one unit. index is zero-based and appears one-based in both the
        /// numbered label and the padded number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<string> WriteUnitFields(BuildingModel2 unit, ObjDat dat, int index) {
            System.Collections.Generic.List<string> labels = new System.Collections.Generic.List<string>();
            AddDatLabel(dat, StringTable.GetStringByToken(25946), dat.en.ObjectId.OldId.ToString(), ref labels);
            // The room number script runs first. If it returns empty or whitespace-only text, the
            // floor number script's result is used as the prefix instead.
            string roomNumber = unit.Marker.ParcelObject.Lab.RunScript(StringTable.GetStringByToken(27316), "", true, StringTable.GetStringByToken(1858));
            string floorNumber = unit.Marker.ParcelObject.Lab.RunScript(StringTable.GetStringByToken(30756), "", true, StringTable.GetStringByToken(1858));
            string prefix = roomNumber;
            if ((prefix.Trim() == "")) {
                prefix = floorNumber;
            }
            // For example, room "A" with index 0 gives "A", the separator, then "1".
            AddDatLabel(dat, StringTable.GetStringByToken(30772), prefix + StringTable.GetStringByToken(3380) + (index + 1).ToString(), ref labels);
            // Passes the one-based index and 4 to ListHelper.AddZer.
            AddDatLabel(dat, StringTable.GetStringByToken(30788), CoreSYS.ListHelper.AddZer((index + 1), 4), ref labels);
            // Name and structure come from the unit's first building info only.
            AddDatLabel(dat, StringTable.GetStringByToken(30802), unit.GetFirstBuildingInfo().mc名称, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30034), unit.GetFirstBuildingInfo().建筑结构, ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30816), unit.JoinEntryLines(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30832), unit.JoinStructureNames(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29858), FormatNumber(unit.图形面积), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29872), unit.图形面积.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29888), FormatNumber(unit.建筑占地面积), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29902), unit.建筑占地面积.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29918), FormatNumber(unit.建筑面积), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29932), unit.建筑面积.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(26008), unit.MaxAboveGround().ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(26022), unit.MaxBelowGround().ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(26036), unit.SumMaxFloors().ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30730), unit.TotalFloorValues().ToString(), ref labels);
            // The values returned by GetJZMJMax are turned into one text by ListToText, with token
            // 1858 passed as its second argument.
            AddDatLabel(dat, StringTable.GetStringByToken(30742), CoreSYS.ListHelper.ListToText<double>(unit.GetJZMJMax(), StringTable.GetStringByToken(1858), "", new int[0]), ref labels);
            // Same flag field as in the building list, but here it is chosen by whether the unit
            // has entries with a count.
            AddDatLabel(dat, StringTable.GetStringByToken(30084), unit.HasEntriesWithCount() ? StringTable.GetStringByToken(4636) : StringTable.GetStringByToken(4630), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30848), unit.Entries.Count.ToString(), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(30862), unit.CollectObjects().Count.ToString(), ref labels);
            // Floor text starts as the two-part format (below, above). It is replaced by the
            // above-only format when below is 0, then by the below-only format when above is 0.
            // When both are 0, the last check wins, which gives the below-only format with 0.
            string floorText = string.Format(StringTable.GetStringByToken(28116), unit.MaxBelowGround(), unit.MaxAboveGround());
            if ((unit.MaxBelowGround() == 0)) {
                floorText = string.Format(StringTable.GetStringByToken(30878), unit.MaxAboveGround());
            }
            if ((unit.MaxAboveGround() == 0)) {
                floorText = string.Format(StringTable.GetStringByToken(30892), unit.MaxBelowGround());
            }
            AddDatLabel(dat, StringTable.GetStringByToken(30910), floorText, ref labels);
            
            // The unit's own tag value goes under the same key pair used for the report's source
            // object and the parcel total.
            AddDatLabel(dat, StringTable.GetStringByToken(29948), FormatNumber(unit.ObjData.tagDouble2), ref labels);
            AddDatLabel(dat, StringTable.GetStringByToken(29962), unit.ObjData.tagDouble2.ToString(), ref labels);
            return labels;
        }
    }
}
