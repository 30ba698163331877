using OSGeo.OGR;

namespace SkyGe.GisVer
{
	public static class ZDPro
	{
		public static FieldType ZDtypeToField(ZDType type)
		{
			switch (type)
			{
				case ZDType.Int: return FieldType.OFTInteger;
				case ZDType.Double: return FieldType.OFTReal;
				default: return FieldType.OFTString;
			}
		}
	}
}
