/*
 * Holds versioned bindings and drawing groups, and builds a copy filtered to one household.
 */
namespace Snapshots
{
    using Bindings;
	using DrawingGroups;
	using Households;
    using System.Collections.Generic;

	class Snapshot
	{
		public int Version;
		public List<Binding> Bindings;
		public List<DrawingGroup> Groups;
		public bool IsLoaded;
		public double Scale;
		/// <summary>
		/// Keeps only the bindings whose Key is the given household and the allocation records
		/// whose Allocator is it, copies the scalar fields across, and keeps every group, even one
		/// left with no children.
		/// </summary>
		public Snapshot ForHousehold(Household household)
		{
			Snapshot copy;
			copy = new Snapshot();
			copy.Version = Version;
			foreach(var binding in Bindings)
			{
				if (binding.Key != household)
				{
					continue;
				}
				copy.Bindings.Add(binding);
			}
			copy.IsLoaded = IsLoaded;
			copy.Scale = Scale;
			foreach(var group in Groups)
			{
				var copyGroup = new DrawingGroup();
				copyGroup.CadData = group.CadData;
				copyGroup.Children = new List<Allocation.AllocationRecord>();
				foreach (var record in group.Children)
				{
					if (record.Allocator != household)
					{
						continue;
					}
					copyGroup.Children.Add(record);
                }
				copy.Groups.Add(copyGroup);
            }
			return copy;
        }
		/// <summary>
		/// Lists start empty rather than null, so ForHousehold can Add to the copy's lists without
		/// null checks.
		/// </summary>
		public Snapshot()
		{
			Bindings = new List<Binding>();
			IsLoaded = true;
			Groups = new List<DrawingGroup>();
		}
	}
}
