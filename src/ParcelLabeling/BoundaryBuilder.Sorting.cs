using System.Runtime.CompilerServices;

namespace ParcelLabeling
{
    internal partial class BoundaryBuilder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]  // 禁止被内联
        private bool IsShorter(LandParcels.ParcelBuilding a, LandParcels.ParcelBuilding b)
        {
            int c1 = CountObjDats(a.GetAllNestedObjects());
            int i = b.GetAllNestedObjects().Count;

            // An overlapping parcel gets a huge sentinel count, so it never ranks as shorter than
            // a parcel without overlap.
            if (HasPositiveOverlap(a))
            {
                c1 = 9999999;
            }

            if (HasPositiveOverlap(b))
            {
                i = 9999999;
            }

            // Strict less-than: equal counts, including both being 9999999, return false.
            return c1 < i;
        }
    }
}
