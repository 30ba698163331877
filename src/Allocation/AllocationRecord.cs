/*
 * Ties a household to one floor source, a building floor model or a floor area report, and checks
 * a text amount against a total.
 */
using System;
using SkyGIS.Engine.CadDatOp;
using Households;
using BuildingFloors2;
using BuildingAreaReports;

namespace Allocation
{
	class AllocationRecord
	{
		public string Remark;

		public string AmountText;

		public Household Allocator;

		public BuildingFloorModel Provider;

		public FloorAreaReport FallbackSource;

		public string Label;

		public double Total;

		/// <summary>
		/// The report wins here when both sources are set, while names and areas below prefer the
		/// model.
		/// </summary>
		public ObjDat CurrentObject()
		{
		    if (FallbackSource == null)
			{
				return Provider.BuildingObject;
			}
			return FallbackSource.SourceObj;
		}

		public string ReadString(int a)
		{
			if (Provider != null)
			{
				return Provider.GetFloorName(a);
			}
			return FallbackSource.GetFloorName(a);
		}

		public double ReadAmount(int a, bool b)
		{
			if (Provider != null)
			{
				return Provider.GetFloorArea(a, b);
			}
			return FallbackSource.GetFloorArea(a, b);
		}

		public double ParseAmount()
		{
			double result = 0.0;
			// Empty or unparsable text leaves result at 0.
			double.TryParse(AmountText, out result);
			return result;
		}

		public double 分摊百分比
		{
			get
			{
				// AmountText "25" over Total 100 gives 0.25; a zero Total gives infinity or NaN.
				return ParseAmount() / Total;
			}
		}

		public bool IsAmountMatched()
		{
			if (Math.Abs(ParseAmount() - Total) < 1e-8)
			{
				return true;
			}
			return false;
		}

		public AllocationRecord()
		{
			this.Remark = "";
			this.AmountText = "";
			this.Label = "";
		}
	}
}
