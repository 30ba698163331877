using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ParcelLabeling
{
    internal partial class BoundaryBuilder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildHierarchy(LandParcels.ParcelBuilding parcel)
        {
            ArrangeUnits(parcel);
            SkyGIS.Engine.CadDatOp.ObjDat parcelObject = parcel.ParcelObject;
            parcel.OpenHouseholdPanel();
            WriteParcelFields(parcel, parcelObject);

            int maxAbove = 0;
            int maxBelow = 0;
            int maxTotal = 0;
            for (int m = 0; m < parcel.Buildings.Count; m++)
            {
                BuildingFloors.BuildingModel2 unit = parcel.Buildings[m];
                WriteUnitFields(unit, unit.ObjData, m);
                GetSpatialValue(unit);
                for (int o = 0; o < unit.Entries.Count; o++)
                {
                    BuildingModel.BuildingGroup group = unit.Entries[o];
                    BuildingFloors2.BuildingFloorModel main = group.MainBuilding;
                    int t = 1;
                    CollectFloorLabels(main, main.BuildingObject, o, t);
                    for (int v = 0; v < CountShapeItems(group.Annexes); v++)
                    {
                        t++;
                        BuildingAreaReports.FloorAreaReport annex = group.Annexes[v];
                        WriteBuildingFields(annex, annex.SourceObj, o, t);
                    }
                }
                if (unit.总层数 > maxTotal)
                {
                    maxTotal = unit.SumMaxFloors();
                }
                if (GetSpatialCount(unit) > maxAbove)
                {
                    maxAbove = GetSpatialCount(unit);
                }
                if (unit.MaxBelowGround() > maxBelow)
                {
                    maxBelow = GetSpatialIndex(unit);
                }
            }

            List<double> floorAreas = new List<double>();
            for (int y = -maxBelow; y <= maxAbove; y++)
            {
                if (y == 0)
                {
                    continue;
                }
                double max = 0d;
                for (int k = 0; k < parcel.Buildings.Count; k++)
                {
                    double value = parcel.Buildings[k].MaxFloorValue(y);
                    if (value > max)
                    {
                        max = value;
                    }
                }
                floorAreas.Add(max);
            }
            double totalArea = System.Linq.Enumerable.Sum<double>(floorAreas, DelegateCache.SquareRoot ?? (DelegateCache.SquareRoot = new System.Func<double, double>(DelegateCache.Instance.Identity)));
            parcel.HouseholdPanel.InitializeZones();

            double sumFirst = 0d;
            double sumSecond = 0d;
            for (int bb = 0; bb < parcel.Buildings.Count; bb++)
            {
                BuildingFloors.BuildingModel2 unit = parcel.Buildings[bb];
                SkyGIS.Engine.CadDatOp.ObjDat unitObject = unit.ObjData;
                double first;
                double second;
                BuildUnitReport(unit, unitObject, bb, out first, out second);
                sumFirst += first;
                sumSecond += second;
            }
            WriteAreaFields(parcel, parcelObject, maxAbove, maxBelow, maxTotal, totalArea, CoreSYS.ListHelper.ListToText<double>(floorAreas, StringTable.StringTable.GetStringByToken(1858), "", new int[0]), sumFirst, sumSecond);

            parcel.HouseholdPanel.WorkingRoot.BuildOperations();
            ((CoreSYS2.AreaReport3)GetLab(parcelObject)).name = StringTable.StringTable.GetStringByToken(464);
            foreach (Households.Household household in parcel.HouseholdPanel.WorkingRoot.Sections)
            {
                household.DataLabel.name = StringTable.StringTable.GetStringByToken(2472);
                household.DataLabel.bodys = new List<CoreSYS2.AreaReport3>();
                foreach (HouseholdMembers.HouseholdMember member in household.Members)
                {
                    member.DataLabel.name = StringTable.StringTable.GetStringByToken(24646);
                    household.DataLabel.bodys.Add(member.DataLabel);
                }
                parcelObject.DatLab.bodys.Add(household.DataLabel);
                AreaReporting2.AreaReportBuilder report = parcel.HouseholdPanel.Zones.FindGroup(household);
                household.DataLabel.bodys.Add((CoreSYS2.AreaReport3)GetHouseholdArea(report));
                household.recordSet = new LandParcels2.Parcel2(parcel, household);
            }

            CoreSYS.LinqExp.SortSky<BuildingFloors.BuildingModel2>(parcel.Buildings, DelegateCache.BoxValueComparison ?? (DelegateCache.BoxValueComparison = new CoreSYS.LinqExp.CachedSortComparison<BuildingFloors.BuildingModel2>(DelegateCache.Instance.CompareBoxValues)));
            for (int hj = 0; hj < CountSpatialRecords(parcel.Buildings); hj++)
            {
                BuildingFloors.BuildingModel2 unit = parcel.Buildings[hj];
                unit.ObjData.Lab.parbodys.Add(parcelObject.Lab);
                unit.ObjData.Lab.name = StringTable.StringTable.GetStringByToken(574);
                parcelObject.DatLab.bodys.Add((CoreSYS2.AreaReport3)GetLab(unit.ObjData));
                unit.ObjData.Lab.bodys.AddRange(unit.幢层面积);
                for (int id = 0; id < unit.Entries.Count; id++)
                {
                    BuildingModel.BuildingGroup group = unit.Entries[id];
                    BuildingFloors2.BuildingFloorModel main = group.MainBuilding;
                    main.BuildingObject.Lab.parbodys.Add(unit.ObjData.Lab);
                    main.BuildingObject.Lab.parbodys.Add((CoreSYS2.AreaReport3)GetLab(parcelObject));
                    main.BuildingObject.Lab.name = StringTable.StringTable.GetStringByToken(21580);
                    unit.ObjData.Lab.bodys.Add((CoreSYS2.AreaReport3)GetLab(main.BuildingObject));
                    CoreSYS2.AreaReport3 mainCopy = new CoreSYS2.AreaReport3(main.BuildingObject.Lab.dats);
                    mainCopy.name = StringTable.StringTable.GetStringByToken(630);
                    unit.ObjData.Lab.bodys.Add(mainCopy);
                    for (int jy = 0; jy < group.Annexes.Count; jy++)
                    {
                        BuildingAreaReports.FloorAreaReport annex = group.Annexes[jy];
                        annex.SourceObj.Lab.parbodys.Add(unit.ObjData.Lab);
                        ((CoreSYS2.AreaReport3)GetLab(annex.SourceObj)).parbodys.Add((CoreSYS2.AreaReport3)GetLab(parcelObject));
                        annex.SourceObj.Lab.name = StringTable.StringTable.GetStringByToken(29718);
                        main.BuildingObject.Lab.bodys.Add(annex.SourceObj.Lab);
                        unit.ObjData.Lab.bodys.Add(annex.SourceObj.Lab);
                        CoreSYS2.AreaReport3 annexCopy = new CoreSYS2.AreaReport3(((CoreSYS2.AreaReport3)GetLab(annex.SourceObj)).dats);
                        annexCopy.name = StringTable.StringTable.GetStringByToken(630);
                        ((CoreSYS2.AreaReport3)GetLab(unit.ObjData)).bodys.Add(annexCopy);
                    }
                }
            }
        }

        // 宗地内各自然幢的逻辑幢按设置（zrzSort）排好
        private void ArrangeUnits(LandParcels.ParcelBuilding parcel)
        {
            foreach (BuildingFloors.BuildingModel2 unit in parcel.Buildings)
            {
                unit.SortEntries();
            }
        }

        // 自然幢的独有、分摊建筑面积（按宗地的分户面积）写入标签集；exclusive、shared 为这两项，供宗地合计
        private List<string> BuildUnitReport(BuildingFloors.BuildingModel2 unit, SkyGIS.Engine.CadDatOp.ObjDat dat, int index, out double exclusive, out double shared)
        {
            PropertyAreas.BuildingAreaCalculator areas = unit.Marker.HouseholdPanel;
            exclusive = areas.SumExclusiveArea(unit);
            shared = areas.SumSharedArea(unit);
            string separator = StringTable.StringTable.GetStringByToken(1858);
            List<string> labels = new List<string>();
            AddDatLabel(dat, "独有建筑面积", FormatNumber(exclusive), ref labels);
            AddDatLabel(dat, "分摊建筑面积", FormatNumber(shared), ref labels);
            AddDatLabel(dat, "总建筑面积", FormatNumber(exclusive + shared), ref labels);
            AddDatLabel(dat, "各独有建筑面积", CoreSYS.ListHelper.ListToText<double>(areas.ListExclusiveAreas(unit), separator, "", new int[0]), ref labels);
            AddDatLabel(dat, "各分摊建筑面积", CoreSYS.ListHelper.ListToText<double>(areas.ListSharedAreas(unit), separator, "", new int[0]), ref labels);
            for (int floor = -unit.MaxBelowGround(); floor <= unit.MaxAboveGround(); floor++)
            {
                if (floor == 0)
                {
                    continue;
                }
                AddDatLabel(dat, floor + "层独有建筑面积", FormatNumber(areas.SumExclusiveAreaByFloor(unit, floor)), ref labels);
                AddDatLabel(dat, floor + "层分摊建筑面积", FormatNumber(areas.SumSharedAreaByFloor(unit, floor)), ref labels);
            }
            return labels;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessGroups()
        {
            foreach (List<LandParcels.ParcelBuilding> group in RalvoDor.DatServices.fz分组<LandParcels.ParcelBuilding>(Parcels, DelegateCache.LabelScriptComparer ?? (DelegateCache.LabelScriptComparer = new RalvoDor.DatServices.二参数<LandParcels.ParcelBuilding>(DelegateCache.Instance.CompareLabelScripts))))
            {
                CoreSYS.LinqExp.SortSky<LandParcels.ParcelBuilding>(group, DelegateCache.LabelScriptNumericComparison ?? (DelegateCache.LabelScriptNumericComparison = new CoreSYS.LinqExp.CachedSortComparison<LandParcels.ParcelBuilding>(DelegateCache.Instance.CompareLabelScriptsNumeric)));
                List<SkyGIS.Engine.CadDatOp.ObjDat> objects = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                foreach (LandParcels.ParcelBuilding item in group)
                {
                    objects.Add(item.ParcelObject);
                }
                AssignBoundaryPointNumbers(objects);
            }
        }
    }
}
