/*
 * Pairs a Household with its AllocationSettings in two public, freely reassignable fields.
 */
namespace Bindings
{
    using Households;
    using App.Allocation;

	class Binding
	{
		public Household Key;
		public AllocationSettings Value;
		
		/// <summary>
		/// Stores both arguments without null checks, so null values are kept as given.
		/// </summary>
		public Binding
        (
            Household household,
            AllocationSettings settings
        )
		{
			Key = household;
			Value = settings;
        }
	}
}
