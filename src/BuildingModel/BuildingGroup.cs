/*
 * Combines one main building with a list of annex reports so they can be queried as one group:
 * each area, height and name query reads the main building first and then folds in every annex.
 * The floor counts come from the main building alone. GetAllObjects and AppendToNodeTree place the
 * main building's object and nodes ahead of the annexes', in list order. MainBuilding is read
 * without null checks, as is Anchor in AppendToNodeTree, so they must be assigned first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SkyGIS.Engine.CadDatOp;
using System.Windows.Forms;
using LanriNex.Engine.DatError;
using BuildingAreaReports;
using BuildingFloors;
using BuildingFloors2;

namespace BuildingModel
{
    internal class BuildingGroup
    {
        public BuildingFloorModel MainBuilding;

        /// <summary>
        /// Starts empty, so with no annexes every query reduces to the main building's value.
        /// </summary>
        public List<FloorAreaReport> Annexes = new List<FloorAreaReport>();
        public BuildingModel2 Anchor;

        public int 地下层数
        {
            get
            {
                return this.MainBuilding.地下层数;
            }
        }

        public int 地上层数
        {
            get
            {
                return this.MainBuilding.地上层数;
            }
        }

        /// <summary>
        /// Keeps the main building's height at floor a unless an annex is strictly higher; with
        /// heights 3.0, 2.8 and 3.3 the result is 3.3.
        /// </summary>
        public double GetMaxAtFloor(int a)
        {
            double num = this.MainBuilding.GetFloorHeight(a);

            foreach (var item in this.Annexes)
            {
                if (item.GetFloorHeight(a) > num)
                {
                    num = item.GetFloorHeight(a);
                }
            }
            return num;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetDistinctLayerNames()
        {
            List<string> list = new List<string>();
            list.AddRange(this.MainBuilding.GetDistinctPartNames());
            foreach (FloorAreaReport current in this.Annexes)
            {
                list.AddRange(current.GetComponentNames());
            }
            // Names from the main building and every annex are gathered first, then the whole list
            // goes through this call with the name itself as key.
            list = RalvoDor.DatServices.sc删除重复<string>(list, (string t) => t);
            return list;
        }

        /// <summary>
        /// Adds GetFloorArea(a, b) over the main building and every annex; with 120 and two annexes
        /// of 30 each the result is 180.
        /// </summary>
        public double GetTotalQuantity(int a, bool b)
        {
            double num = this.MainBuilding.GetFloorArea(a, b);
            foreach (FloorAreaReport current in this.Annexes)
            {
                num += current.GetFloorArea(a, b);
            }
            return num;
        }

        public List<string> GetDistinctNamesAtFloor(int a)
        {
            List<string> list = new List<string>();
            list.Add(this.MainBuilding.GetFloorName(a));
            foreach (FloorAreaReport current in this.Annexes)
            {
                list.Add(current.GetFloorName(a));
            }
            return RalvoDor.DatServices.sc删除重复<string>(list, (string t) => t);
        }

        /// <summary>
        /// The result always holds Annexes.Count + 1 objects, with the main building's first.
        /// </summary>
        public List<ObjDat> GetAllObjects()
        {
            List<ObjDat> list = new List<ObjDat>();
            list.Add(this.MainBuilding.BuildingObject);
            foreach (FloorAreaReport current in this.Annexes)
            {
                list.Add(current.SourceObj);
            }
            return list;
        }

        public double 建筑面积
        {
            get
            {
                // The annex total is added to the main building's; an empty annex list adds 0.
                return this.MainBuilding.建筑面积 + this.Annexes.Sum((FloorAreaReport t) => t.建筑面积);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetTotalVolume()
        {
            return this.MainBuilding.GetTotalFloorArea() + this.Annexes.Sum((FloorAreaReport t) => t.GetFootprintArea());
        }

        public double 建筑占地面积
        {
            get
            {
                return this.MainBuilding.建筑占地面积 + this.Annexes.Sum((FloorAreaReport t) => t.建筑占地面积);
            }
        }

        public void AppendToNodeTree(NodeItem parentNode, int level, bool flag = false)
        {
            NodeItem node = new NodeItem(this.GetAllObjects(), parentNode, string.Format("{0} {1}", this.MainBuilding.部件名称, this.MainBuilding.FormatFloorLabel()), true);
            // The tree node flies to the marker's parcel when a marker exists, otherwise to the
            // anchor's own object.
            if (this.Anchor.Marker != null)
            {
                node.flyObjs = new List<ObjDat> { this.Anchor.Marker.ParcelObject };
            }
            else
            {
                node.flyObjs = new List<ObjDat> { this.Anchor.ObjData };
            }
            // The main building's floor nodes are added before any annex fills the same node.
            this.MainBuilding.AddFloorNode(node, flag);
            foreach (FloorAreaReport current in this.Annexes)
            {
                current.FillNodeItem(node, flag);
            }
        }
    }
}
