/*
 * Builds a building's area report from its units. It sums each unit's shared and exclusive areas
 * and turns the units' floor numbers into a range string. The result is an AreaReport3 whose
 * header holds the building's label and these totals, and whose body lists each unit's per-floor
 * report. Building and Units must be set before any property is read, because the getters use them
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace BuildingAreas
{
    class BuildingReport
    {
        public BuildingFloors.BuildingModel2 Building;
        public System.Collections.Generic.List<UnitAreas.Unit> Units;

        public CoreSYS2.AreaReport3 户幢面积
        {
            get
            {
                // Each read builds a new report and recomputes every total from the current Units.
                CoreSYS2.AreaReport3 datOp = new CoreSYS2.AreaReport3();
                datOp.name = "户幢面积";

                {
                    datOp.parbodys.Add(Building.ObjData.DatLab);
                    datOp.dats.Add(new CoreSYS2.DataLabel("所在层", 所在层.ToString(),false));
                    datOp.dats.Add(new CoreSYS2.DataLabel("分摊建筑面积", 分摊建筑面积.ToString(), false));
                    datOp.dats.Add(new CoreSYS2.DataLabel("独有建筑面积", 独有建筑面积.ToString(), false));
                    datOp.dats.Add(new CoreSYS2.DataLabel("总面积", 建筑总面积.ToString(), false));
                }

                foreach (var ot in Units)
                {
                    datOp.bodys.Add(ot.户层面积);
                }

                return datOp;
            }
        }


        /// <summary>
        /// 按楼层查找户
        /// </summary>
        /// <param name="floor"></param>
        /// <returns></returns>
        public UnitAreas.Unit 
            FindUnit(int floor)
        {
            // Checks units in list order and returns the first whose parsed floor matches; null
            // when none match or Units is empty.
            foreach (var ot in Units)
            {
                if (ot.Space.Value.ParseCount() ==floor)
                    return ot;
            }
            return null;

        }

        public  string 所在层
        {
            get
            {
                List<int> floors = new List<int>();

                foreach (var ot in Units)
                {
                    if(ot.Space!=null)
                        floors.Add(ot.Space.Value.ParseCount());
                }

                List<List<int>> flootsMetarial = BuildingAreaReports.FloorAreaReport.GroupConsecutive(floors);

                string res = "";
                // Each group is shown by its first and last entries, so groups [1] and [3,4,5]
                // give "1-3~5".
                for (int i = 0; i < flootsMetarial.Count; i++)
                {
                    string str = "";
                    List<int> lines = flootsMetarial[i];

                    if(lines.Count ==1)
                        str =lines[0].ToString();
                    else
                        str = string.Format("{0}~{1}", lines[0], lines[lines.Count-1]);

                    // The dash goes only between groups, so a single group has no dash and an
                    // empty floor list returns "".
                    if(i!= flootsMetarial.Count-1)
                        str +="-";

                    res += str;
                }
                return res;
            }
        }

        public double 分摊建筑面积
        {
            get
            {
                return Units.Sum(t => t.分摊建筑面积);
            }
        }
        public double 建筑总面积
        {
            get
            {
                return 分摊建筑面积 + 独有建筑面积;
            }
        }
        public double 独有建筑面积
        {
            get
            {
                return Units.Sum(t => t.独有建筑面积);
            }

        }


        /// <summary>
        /// 建筑总面积 == 独有建筑面积（无分摊面积）
        /// </summary>
        public bool HasNoSharedArea()
        {
            // The total is shared plus exclusive, so this is true when the summed shared area is
            // within 1e-7 of zero.
            return Math.Abs(建筑总面积 - 独有建筑面积) < 0.0000001;
        }
    }
}
