/*
 * Builds a labelled area report for one building, putting one computed area into either the shared
 * or the exclusive figure, depending on whether the allocator's amount matches.
 */
using System;
using Allocation;
using AreaReport;
using BuildingFloors;

namespace BuildingAreaReport
{
	internal class BuildingAreaSummary
	{
		public BuildingModel2 SharingRules;
		public Bindings.Binding Building;
		public AreaItem AreaContext;
		public AllocationRecord AreaAllocator;

		public CoreSYS2.AreaReport3 结构面积 {
			get {
				return new CoreSYS2.AreaReport3() { name = "结构面积", dats = {
					new CoreSYS2.DataLabel("配建层数",Building.Value.RawCount.ToString(),false),
					new CoreSYS2.DataLabel("分摊建筑面积",分摊建筑面积.ToString(),false),
					new CoreSYS2.DataLabel("独有建筑面积",独有建筑面积.ToString(),false),
					new CoreSYS2.DataLabel("建筑总面积",建筑总面积.ToString(),false)
				} };
			}
		}

		/// <summary>
		/// Scales the amount read for the parsed floor count (top floor skipped per SharingRules)
		/// by the allocator's ratio, e.g. 300 × (20 / 100) = 60.
		/// </summary>
		double ComputeArea ()  {
			var skip = SharingRules.IsTopFloor(Building.Value.ParseCount());
			var 总面 = AreaAllocator.ReadAmount(Building.Value.ParseCount(),skip);
			var 比 = AreaAllocator.ParseAmount() / AreaAllocator.Total;

			return 总面 * 比;
		}
		public double 建筑总面积 {
			get {
				return 分摊建筑面积 + 独有建筑面积;
			}
		}
		/// <summary>
		/// Exactly one of 分摊建筑面积 and 独有建筑面积 returns ComputeArea, so 建筑总面积 equals that value.
		/// </summary>
		public double 分摊建筑面积 {
			get {
				if (AreaAllocator.IsAmountMatched()) {
					return 0;
				}
				return ComputeArea();
			}
		}
		public double 独有建筑面积 {
			get {
				if (!AreaAllocator.IsAmountMatched()) {
					return 0;
				}
				return ComputeArea();
			}
		}
		public bool HasNoSharedArea ()  {
			// True when 分摊建筑面积 is effectively zero, allowing for floating-point error.
			return Math.Abs(建筑总面积 - 独有建筑面积)<0.0000001;
		}
	}
}
