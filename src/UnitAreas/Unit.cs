/*
 * Holds a unit's area summaries in Parts, sums their areas and presents the totals as a labeled
 * per-floor report. FindPart looks up a summary by the object its allocator currently points at,
 * and the three sums feed both the report and HasNoSharedArea.
 */
using SkyGIS.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnitAreas
{
    class Unit
    {
        public BuildingFloors.BuildingModel2 Info;
        public Bindings.Binding Space;
        public System.Collections.Generic.List<BuildingAreaReport.BuildingAreaSummary> Parts = new System.Collections.Generic.List<BuildingAreaReport.BuildingAreaSummary>();

        //通过obj获取item
        public BuildingAreaReport.BuildingAreaSummary FindPart(SkyGIS.Engine.CadDatOp.ObjDat o)
        {
            // The first summary whose allocator matches wins; on an empty list or no match the
            // method returns null.
            foreach (var os in Parts)
            {
                if (os.AreaAllocator.CurrentObject() == o)
                {
                    return os;
                }
            }
            return null;

        }

        //每一层的区分类
        public CoreSYS2.AreaReport3 户层面积
        {
            get
            {

                CoreSYS2.AreaReport3 datOp = new CoreSYS2.AreaReport3();
                datOp.name = "本层面积";

                // Space must be non-null here, because the floor label reads Space.Value.RawCount.
                datOp.dats.Add(new CoreSYS2.DataLabel("所在层", Space.Value.RawCount.ToString(),false));
                datOp.dats.Add(new CoreSYS2.DataLabel("分摊建筑面积", 分摊建筑面积.ToString(),false));
                datOp.dats.Add(new CoreSYS2.DataLabel("独有建筑面积", 独有建筑面积.ToString(), false));
                datOp.dats.Add(new CoreSYS2.DataLabel("总面积", 建筑总面积.ToString(), false));

                return datOp;
            }
        }

        public double 建筑总面积
        {
            get
            {
                // Sums over every part, so an empty Parts yields 0.
                return Parts.Sum(t => t.建筑总面积);
            }
        }

        public double 分摊建筑面积
        {
            get
            {
                return Parts.Sum(t => t.分摊建筑面积);
            }
        }
        public double 独有建筑面积
        {
            get
            {
                return Parts.Sum(t => t.独有建筑面积);
            }
        }

        /// <summary>
        /// 建筑总面积 == 独有建筑面积（无分摊面积）
        /// </summary>
        public bool HasNoSharedArea()
        {
            // A small tolerance absorbs floating rounding: with 120.5 total and 120.5 exclusive
            // this returns true, but with 100.0 exclusive it returns false.
            return Math.Abs(建筑总面积 - 独有建筑面积) < 0.0000001;
        }
    }
}
