namespace References
{
    using Households;
	using Telemetry;

	class ItemReference
	{
		public Household Anchor;
		public SensorReading Target;
	}
}
