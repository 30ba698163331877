/*
 * Builds a per-household area report. CollectBuildingShares is called once per building; it keeps
 * only the snapshots bound to the household and gathers the group children allocated to it. The
 * 户面积 property then reads the collected buildings and the summed areas. The four area fields are
 * not assigned in this class, so they must be set before the report is read.
 */
using AreaReporting2;
using Households;
using CoreSYS2;
using Snapshots;
using Bindings;
using BuildingAreas;
using BuildingAreaReport;
using System.Collections.Generic;
using System.Linq;
using BuildingFloors;
using UnitAreas;
namespace AreaReporting2
{
    class AreaReportBuilder
    {
        public Household Project;//各户
        public List<BuildingReport> buildings;//各户汇总面积
        /// <summary>
        /// ProjectArea, GrossArea, UsableArea and ServiceArea are only read here, by 户面积, which
        /// writes them into the report as ToString text.
        /// </summary>
        public double ProjectArea;//楼栋车位数
        public double GrossArea;//架空层、公共部位目标分摊
        public double UsableArea;//地下室目标分摊
        public double ServiceArea;//公共屋面目标分摊
        public AreaReportBuilder(Household household, PropertyAreas.BuildingAreaCalculator calculator, LandParcels.ParcelBuilding parcel)
        {
            Project = household;
            buildings = new List<BuildingReport>();
        }
        public CoreSYS2.AreaReport3 户面积
        {
            // A fresh AreaReport3 is built on each get, so the totals reflect whatever buildings
            // have been collected at that moment.
            get
            {
                AreaReport3 op0 = new AreaReport3();
                op0.name = "各户面积";
                op0.dats.Add(new DataLabel("地上车位数_个", this.ProjectArea.ToString()));
                op0.dats.Add(new DataLabel("目标分摊总架空层、公共部位建筑面积", GrossArea.ToString()));
                op0.dats.Add(new DataLabel("目标分摊地下室建筑面积", UsableArea.ToString()));
                op0.dats.Add(new DataLabel("目标分摊公共屋面建筑面积", ServiceArea.ToString()));
                op0.dats.Add(new DataLabel("户合建_分摊建筑面积", 分摊建筑面积.ToString()));
                op0.dats.Add(new DataLabel("户合建_独有建筑面积", 独有建筑面积.ToString()));
                op0.dats.Add(new DataLabel("户合建_合计建面", 合计建面.ToString()));
                // The household label goes in first, then one body per building in the order the
                // buildings were collected.
                op0.parbodys.Add(Project.DataLabel);
                foreach (var item in buildings)
                {
                    op0.bodys.Add(item.户幢面积);
                }
                return op0;
            }
        }
        /// <summary>
        /// This is a linear scan that returns the first report whose Building matches, or null if
        /// that building was never collected.
        /// </summary>
        public BuildingReport FindBuilding(BuildingModel2 a)
        {
            foreach (var item in buildings)
            {
                if (a == item.Building)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Each sum runs over the collected buildings only, so it gives 0 before any collection.
        /// </summary>
        public double 分摊建筑面积 => buildings.Sum(t => t.分摊建筑面积);
        public double 独有建筑面积 => buildings.Sum(t => t.独有建筑面积);
        public double 合计建面 => 分摊建筑面积 + 独有建筑面积;
        public void CollectBuildingShares(BuildingModel2 a, List<Snapshot> snapshots)
        {
            var e0 = new BuildingReport();
            e0.Building = a;
            e0.Units = new List<Unit>();
            foreach (var item in snapshots)
            {
                Binding e1 = null;
                foreach (var item2 in item.Bindings)
                {
                    if (item2.Key == Project)
                    {
                        e1 = item2;
                        // Only the first binding keyed to the household is used, even if a
                        // snapshot holds several.
                        break;
                    }
                }
                if (e1 != null)
                {
                    var n1 = new Unit();
                    n1.Info = a;
                    n1.Space = e1;
                    foreach (var item2 in item.Groups)
                    {
                        foreach (var item3 in item2.Children)
                        {
                            // A unit may end up with no parts if no group child is allocated to
                            // the household; it is still added.
                            if (item3.Allocator == Project)
                            {
                                var n2 = new BuildingAreaSummary();
                                n2.Building = e1;
                                n2.SharingRules = a;
                                n2.AreaAllocator = item3;
                                n1.Parts.Add(n2);
                            }
                        }
                    }
                    e0.Units.Add(n1);
                }
            }
            // For example, if 3 snapshots are passed and only 1 binds the household, one unit
            // results and the building is added. If none bind it, nothing is added. Collecting the
            // same building twice adds it twice.
            if (e0.Units.Count > 0)
            {
                this.buildings.Add(e0);
            }
        }
    }
}
