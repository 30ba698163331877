/*
 * Pairs a household with one sensor reading and stores both in public fields.
 */
namespace References
{
    using Households;
	using Telemetry;

	class ItemReference
	{
		public Household Anchor;
		public SensorReading Target;

		public ItemReference(Household household, SensorReading reading)
		{
			Anchor = household;
			Target = reading;
		}
	}
}
