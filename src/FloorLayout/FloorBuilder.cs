/*
 * Builds per-level allocation data for every building on a parcel and turns it into one area
 * report builder per household. The constructor runs in a fixed order: it first gathers each
 * building's household units, then makes one snapshot per nonzero level from matching allocation
 * settings, then attaches drawing groups for each building entry and annex to every snapshot, and
 * finally hands each household its own view of those snapshots. Each later stage reads what the
 * earlier stage wrote onto the buildings, so the order cannot change. FindGroup only works after
 * construction, because FloorGroups is assigned at the very end.
 */
using System.Collections.Generic;
using System.Linq;
using SkyGIS.Engine.CadDatOp;
using Households;
using LandParcels;
using Allocation;
using BuildingModel;
using BuildingAreaReports;
using App.Allocation;
using DrawingGroups;
using References;
using PropertyAreas;
using Bindings;
using Snapshots;
using Telemetry;
using BuildingFloors;
using BuildingFloors2;
using AreaReporting2;

namespace FloorLayout
{
    class FloorBuilder
    {
        /// <summary>
        /// Taken from calculator.Context in the constructor; all buildings iterated below come from
        /// it.
        /// </summary>
        ParcelBuilding parcelBuilding;
        BuildingAreaCalculator calculator;
        /// <summary>
        /// Returns the first builder whose Project equals the household, or null when none matches.
        /// </summary>
        public AreaReportBuilder FindGroup(Household household)
        {
            AreaReportBuilder found = null;
            foreach (AreaReportBuilder candidate in FloorGroups)
            {

                if (candidate.Project == household)
                {


                    found = candidate;
                    break;
                }

            }
            return found;
        }
        public List<AreaReportBuilder> FloorGroups;
        /// <summary>
        /// Exactly one of floorModel and report is non-null: the main building passes its model,
        /// and an annex passes its report.
        /// </summary>
        void AddDrawingGroup(ObjDat obj, BuildingFloorModel floorModel, FloorAreaReport report, BuildingModel2 building, Snapshot snapshot)
        {
            // Looks up stored records by the building's resolved script value, the snapshot level
            // as text, and a value read from the drawing object's data.
            List<AllocationRecord> records = calculator.WorkingRoot.GetAllocations(building.ResolveScriptValue(), snapshot.Version.ToString(), obj.zd.GetZDvalue(StringTable.StringTable.GetStringByToken(24412), "", CADCode.被套索范围));
            // When nothing is stored, each household binding of the level becomes a record, with
            // its raw amount kept as text.
            if (records.Count == 0)
            {

                foreach (Binding binding in snapshot.Bindings)
                {

                    AllocationRecord record = new AllocationRecord();
                    record.Allocator = binding.Key;
                    record.AmountText = binding.Value.RawAmount;

                    records.Add(record);

                }
            }
            // Every record gets the shared sum, e.g. parsed amounts 30 and 70 give Total 100 on
            // both.
            double total = records.Sum(t => t.ParseAmount());
            foreach (AllocationRecord t in records)
            {
                t.Total = total;
                t.Provider = floorModel;
                t.FallbackSource = report;
            }
            DrawingGroup group = new DrawingGroup();
            group.CadData = obj;
            group.Children = records;

            snapshot.Groups.Add(group);


        }
        public FloorBuilder(BuildingAreaCalculator calculator)
        {
            this.calculator = calculator;
            parcelBuilding = calculator.Context;

            // A reading becomes a unit only when its label matches the building's resolved script
            // value and its number is positive.
            foreach (BuildingModel2 building in parcelBuilding.Buildings)
            {
                building.Units = new List<ItemReference>();
                foreach (Household household in calculator.WorkingRoot.Sections)
                {
                    foreach (SensorReading reading in household.Store.Items)
                    {
                        if (reading.Label == building.ResolveScriptValue() && reading.ReadNumber() > 0)
                        {
                            building.Units.Add(new ItemReference(household, reading));
                        }
                    }
                }

                // With no matching reading, every household gets a placeholder reading, so Units
                // is empty only when there are no households.
                if (building.Units.Count == 0)
                {
                    foreach (Household household in calculator.WorkingRoot.Sections)
                    {
                        SensorReading reading = new SensorReading();
                        reading.Label = building.ResolveScriptValue();
                        reading.RawValue = StringTable.StringTable.GetStringByToken(3556);
                        building.Units.Add(new ItemReference(household, reading));
                    }
                }
            }

            foreach (BuildingModel2 building in parcelBuilding.Buildings)
            {
                building.Annotations = new List<Snapshot>();
                // The range runs from minus 地下层数 to 地上层数, e.g. 2 and 3 give levels -2, -1, 1, 2,
                // 3.
                for (int level = 0 - building.地下层数; level <= building.地上层数; level++)
                {
                    if (level == 0) { continue; }//line 跳除0层.;
                    Snapshot snapshot = new Snapshot();
                    snapshot.Version = level;

                    foreach (Household household in calculator.WorkingRoot.Sections)
                    {

                        foreach (SensorReading reading in household.Store.Items)
                        {
                            if (reading.Label == building.ResolveScriptValue())
                            {

                                foreach (AllocationSettings settings in reading.Value.Items)
                                {
                                    // A setting belongs to this level only if its parsed count
                                    // equals the level and its parsed amount is positive.
                                    if (settings.ParseCount() == snapshot.Version && settings.ParseAmount() > 0)
                                    {
                                        snapshot.Bindings.Add(new Binding(household, settings));
                                    }


                                }
                            }
                        }





                    }

                    // The fallback gives every unit an equal entry tagged with this level, using
                    // the unit reading's raw value as the amount.
                    if (snapshot.Bindings.Count == 0)
                    {
                        foreach (ItemReference unit in building.Units)
                        {

                            AllocationSettings settings = new AllocationSettings();


                            settings.RawCount = level.ToString();
                            settings.RawAmount = unit.Target.RawValue;

                            snapshot.Bindings.Add(new Binding(unit.Anchor, settings));
                        }


                    }


                    // Only a level held by exactly one household counts as loaded; zero or several
                    // bindings leave it false.
                    if (snapshot.Bindings.Count == 1)
                    {
                        snapshot.IsLoaded = true;
                    }
                    else
                    {
                        snapshot.IsLoaded = false;
                    }



                    // Each binding copies the level's flag so it can be read per household.
                    foreach (Binding binding in snapshot.Bindings)
                    {
                        binding.Value.IsLoaded = snapshot.IsLoaded;

                    }

                    // Scale is the level total, e.g. amounts 40 and 60 give 100, copied to each
                    // binding as TotalAmount; with no bindings it is 0.
                    snapshot.Scale = snapshot.Bindings.Sum(t => t.Value.ParseAmount());
                    foreach (Binding binding in snapshot.Bindings)
                    {
                        binding.Value.TotalAmount = snapshot.Scale;
                    }

                    building.Annotations.Add(snapshot);
                }

            }

            // Needs Annotations from the loop above; every building entry and annex gets one
            // drawing group per level.
            foreach (BuildingModel2 building in parcelBuilding.Buildings)
            {
                foreach (Snapshot snapshot in building.Annotations)
                {
                    foreach (BuildingGroup group in building.Entries)
                    {
                        AddDrawingGroup(group.MainBuilding.BuildingObject, group.MainBuilding, null, building, snapshot);

                        foreach (FloorAreaReport report in group.Annexes)
                        {
                            AddDrawingGroup(report.SourceObj, null, report, building, snapshot);


                        }
                    }

                }





            }

            // Builders follow the order of Sections, so FloorGroups lines up with that list index
            // by index.
            FloorGroups = new List<AreaReportBuilder>();
            for (int index = 0; index < calculator.WorkingRoot.Sections.Count; index++)
            {
                Household household = calculator.WorkingRoot.Sections[index];
                AreaReportBuilder report = new AreaReportBuilder(household, calculator, parcelBuilding);
                foreach (BuildingModel2 building in parcelBuilding.Buildings)
                {
                    List<Snapshot> levels = new List<Snapshot>();
                    foreach (Snapshot snapshot in building.Annotations)
                    {
                        // ForHousehold produces the household's own view of each level snapshot.
                        levels.Add(snapshot.ForHousehold(household));
                    }
                    // The list is empty only when the building has no levels;
                    // CollectBuildingShares is then skipped.
                    if (levels.Count != 0)
                    {
                        report.CollectBuildingShares(building, levels);
                    }
                }
                FloorGroups.Add(report);
            }

        }
    }
}
