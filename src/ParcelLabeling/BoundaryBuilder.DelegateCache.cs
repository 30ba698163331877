/*
 * Holds one shared instance of a nested helper class and a set of static delegate fields. Its
 * small instance methods act as selectors, predicates, pairwise comparisons, label writers and
 * message forwarders over parcel buildings, building models, boundary candidates, CAD objects and
 * lines. The static constructor creates the instance before any static member is read. Where a
 * method here needs another delegate, such as in SumEntryCounts, ForEachLabelBody and
 * CompareLineTotals, it fills the matching static field with a delegate to Instance on first call
 * and reuses it after that. Most comparisons return the result of a strict greater-than or
 * less-than test, so two equal keys always give false.
 */
namespace ParcelLabeling {
    using RalvoDor;
    using SkyGe;
    using SkyGe.GisBase;
    using SkyGIS;
    using SkyGIS.Engine;
    using SkyGIS.Engine.CadDatOp;
    using GeoAPI.Geometries;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal partial class BoundaryBuilder {
        public partial class BoundaryCandidate {
            /// <summary>
            /// GetBuilding casts a to jz建筑 and b to string with `as` and boxes the building that
            /// Get取建筑物 returns. If a is not a jz建筑, the cast yields null and the member call throws
            /// NullReferenceException. If b is not a string, null is passed as the key.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetBuilding(object a, object b) {
                return (a as RalvoDor.jz建筑).Get取建筑物(b as string);
            }
        }

        /// <summary>
        /// Pairs a number with a name. CompareCandidateValue orders these records by Value alone,
        /// so Name plays no part in the order.
        /// </summary>
        private class ConnectorRecord {
            public double Value;
            public string Name;
            public ConnectorRecord(double value, string name) { Value = value; Name = name; }
        }


        [Serializable]
        private sealed partial class DelegateCache {
            /// <summary>
            /// Set once by the static constructor. Every lazily cached delegate in this class is
            /// bound to this instance, and the methods shown read no instance state, so one shared
            /// object is enough.
            /// </summary>
            public static readonly BoundaryBuilder.DelegateCache Instance;
            public static Func<IGeometry, double> AreaSelector;
            public static Func<LandParcels.ParcelBuilding, int> BuildingCountSelector;
            /// <summary>
            /// Assigned on the first call of SumEntryCounts through the `??` check and reused after
            /// that. Two threads making that first call at once could each build a delegate to the
            /// same method, and the last assignment stays.
            /// </summary>
            public static Func<BuildingFloors.BuildingModel2, int> EntryCountSelector;
            public static Func<LandParcels.ParcelBuilding, int> EntryCountSumSelector;
            public static Func<ObjDat, double> ObjectValueSelector;
            public static DatServices.二参数<V3dLine> LineTagComparer;
            public static CoreSYS.LinqExp.CachedSortComparison<BoundaryBuilder.BoundaryCandidate> SortKeyComparison;
            public static DatServices.一参数<string> TextWrapperFirst;
            public static DatServices.一参数<string> TextWrapperSecond;
            public static DatServices.一参数<string> TextWrapperThird;
            public static CadDataOps.ObjListExtensions.ObjAction FourSideLabelAction;
            public static CadDataOps.ObjListExtensions.ObjAction LayerLabelAction;
            public static Func<ObjDat, bool> HasTagTextPredicate;
            public static Func<ObjDat, bool> HasTagTextAltPredicate;
            /// <summary>
            /// Assigned on the first ForEachLabelBody call, with a delegate to
            /// Instance.AddLabelLines.
            /// </summary>
            public static ObjDat.bodyFunction LabelLinesBody;
            public static CadDataOps.ObjListExtensions.ObjAction LabelBodyAction;
            public static CoreSYS.ThreadTask<ObjDat>.TaskOKEvent SelectedMessageHandler;
            public static Func<BoundaryBuilder.BoundaryCandidate, bool> LineTypeEnabledPredicate;
            public static DatServices.二参数<BoundaryBuilder.BoundaryCandidate> SameLabelGroupComparer;
            public static CoreSYS.LinqExp.CachedSortComparison<List<BoundaryBuilder.BoundaryCandidate>> ShorterListComparison;
            public static DatServices.一参数<BoundaryBuilder.BoundaryCandidate> ItemTagSelector;
            public static CoreSYS.LinqExp.CachedSortComparison<BoundaryBuilder.BoundaryCandidate> ItemValueComparison;
            public static Func<BoundaryBuilder.BoundaryCandidate, bool> ZeroTagPredicate;
            public static Func<BoundaryBuilder.BoundaryCandidate, bool> FourSideEnabledPredicate;
            public static Func<BoundaryBuilder.BoundaryCandidate, bool> RatioInRangePredicate;
            public static Func<BoundaryBuilder.BoundaryCandidate, bool> RatioInRangeAltPredicate;
            public static CoreSYS.LinqExp.CachedSortComparison<BoundaryBuilder.BoundaryCandidate> ItemValueAltComparison;
            public static CoreSYS.LinqExp.CachedSortComparison<BoundaryBuilder.ConnectorRecord> CandidateValueComparison;
            public static ObjDat.bodyFunction BodyLabelFunction;
            public static Func<V3dLine, bool> CollinearPredicate;
            public static Func<V3dLine, double> LineDistanceSelector;
            public static Func<V3dLine, bool> NotCollinearPredicate;
            public static Func<V3dLine, double> LineDistanceAltSelector;
            public static DatServices.一参数<V3dLine> CollinearParentSelector;
            /// <summary>
            /// This field and the next are assigned on the first CompareLineTotals call. One sums
            /// the left list and the other sums the right list. Both read the same Dis value.
            /// </summary>
            public static Func<V3dLine, double> LineDistanceFirstSelector;
            public static Func<V3dLine, double> LineDistanceSecondSelector;
            public static CoreSYS.LinqExp.CachedSortComparison<List<V3dLine>> LineTotalsComparison;
            public static CoreSYS.ThreadTask<LandParcels.ParcelBuilding>.TaskOKEvent ShowMessageHandler;
            public static CoreSYS.ThreadTask<LandParcels.ParcelBuilding>.TaskOKEvent ShowMessageAltHandler;
            public static CoreSYS.ThreadTask<LandParcels.ParcelBuilding>.TaskOKEvent LogTextHandler;
            public static CoreSYS.ThreadTask<LandParcels.ParcelBuilding>.TaskOKEvent ShowTextHandler;
            public static CoreSYS.ThreadTask<LandParcels.ParcelBuilding>.TaskOKEvent ShowTextAltHandler;
            public static Func<double, double> SquareRoot;
            public static CoreSYS.LinqExp.CachedSortComparison<BuildingFloors.BuildingModel2> BoxValueComparison;
            public static DatServices.二参数<LandParcels.ParcelBuilding> LabelScriptComparer;
            public static CoreSYS.LinqExp.CachedSortComparison<LandParcels.ParcelBuilding> LabelScriptNumericComparison;
            public static Func<string, bool> IsNonEmptyText;
            public static DatServices.二参数<LandParcels.ParcelBuilding> LabelScriptComparerAlt;
            public static CoreSYS.LinqExp.CachedSortComparison<LandParcels.ParcelBuilding> LabelScriptNumericComparisonAlt;
            public static Func<BuildingFloors.BuildingModel2, int> EntryCountSelectorAlt;
            public static Func<BuildingFloors.BuildingModel2, int> EntryCountSelectorSecond;
            public static Func<double, bool> DoublePredicate;
            public static CoreSYS.LinqExp.CachedSortComparison<BuildingFloors.BuildingModel2> BoxValueComparisonAlt;
            public static CoreSYS.LinqExp.CachedSortComparison<BuildingFloors.BuildingModel2> BoxValueComparisonSecond;
            public static CoreSYS.LinqExp.CachedSortComparison<BuildingFloors.BuildingModel2> BoxValueComparisonThird;
            public static Func<ObjDat, double> ObjectValueSelectorAlt;

            /// <summary>
            /// The runtime runs this static constructor once, before the first access to any static
            /// member. Only Instance is set here; every other static field starts as null until
            /// something assigns it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static DelegateCache() {
                Instance = new BoundaryBuilder.DelegateCache();
            }

            /// <summary>
            /// Returns the Area that GeoAPI computes for the geometry. A null geometry throws.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal double GetArea(IGeometry t) {
                return t.Area;
            }

            /// <summary>
            /// Counts the items in the parcel's Buildings collection. It does not count the entries
            /// inside each building; SumEntryCounts does that.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal int CountEntries(LandParcels.ParcelBuilding t) {
                return t.Buildings.Count;
            }

            /// <summary>
            /// Adds up GetEntryCount over every building of the parcel, so an empty Buildings
            /// collection gives 0. For example, buildings with 3 and 5 items give 8. LINQ's int Sum
            /// is checked, so a total above int.MaxValue throws OverflowException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal int SumEntryCounts(LandParcels.ParcelBuilding t) {
                return t.Buildings.Sum<BuildingFloors.BuildingModel2>(EntryCountSelector ?? (EntryCountSelector = new Func<BuildingFloors.BuildingModel2, int>(Instance.GetEntryCount)));
            }

            /// <summary>
            /// Hands the count off to the building model's own CountAllItems.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal int GetEntryCount(BuildingFloors.BuildingModel2 t2) {
                return t2.CountAllItems();
            }

            /// <summary>
            /// Reads the Height of the bounding box held in the object's ver data.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal double GetBoxValue(ObjDat t) {
                return t.ver.box.Height;
            }

            /// <summary>
            /// Both lines must carry a LineTag in tagObj. If either tag is some other type or null,
            /// the `as` cast gives null and reading Remark throws. The two Remark texts are
            /// compared with StringEquals.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareLineTags(V3dLine a, V3dLine b) {
                return StringEquals((a.tagObj as BoundaryBuilder.LineTag).Remark, (b.tagObj as BoundaryBuilder.LineTag).Remark);
            }

            /// <summary>
            /// True only when a is strictly longer than b. For example, lengths 5 and 5 give false
            /// and 6 and 5 give true. CompareItemValue and CompareItemValueAlt run the same test.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareSortKey(BoundaryBuilder.BoundaryCandidate a, BoundaryBuilder.BoundaryCandidate b) {
                return (a.Length > b.Length);
            }

            /// <summary>
            /// Returns the string unchanged, typed as object. WrapTextSecond and WrapTextThird do
            /// the same.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal object WrapTextFirst(string t) {
                return t;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal object WrapTextSecond(string t) {
                return t;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal object WrapTextThird(string t) {
                return t;
            }

            /// <summary>
            /// Fills tagText from the building entry found by the object's CASS码_前缀 code, but only
            /// while tagText is still null. A label that is already set is never replaced.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ApplyFourSideLabel(ObjDat m) {
                if (m.tagText != null) {
                    return;
                }
                jzw建筑物 building = AppHost.AppContext.jz建筑.Get取建筑物(m.zd.CASS码_前缀);
                // The empty test is made on the trimmed 四至类别, but the stored value is the
                // untrimmed original. For example, " X " is stored with its spaces. A blank or
                // missing building leaves tagText as it was.
                if (building != null && StringNotEquals(building.四至类别.Trim(), "")) {
                    m.tagText = building.四至类别;
                }
            }

            /// <summary>
            /// Unlike ApplyFourSideLabel, a non-blank building 四至类别 here overwrites any tagText
            /// already set. The layer name is only a fallback, used when tagText is still null
            /// after that step.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ApplyLayerLabel(ObjDat m) {
                jzw建筑物 building = AppHost.AppContext.jz建筑.Get取建筑物(m.zd.CASS码_前缀);
                if (building != null && StringNotEquals(building.四至类别.Trim(), "")) {
                    m.tagText = building.四至类别;
                }
                if (m.tagText != null) {
                    return;
                }
                string layer = m.en.Layer;
                // The whole layer name becomes the label when at least one of its characters
                // passes CoreSYS.YZ.isHZ. Otherwise tagText stays null.
                if (layer.Any(CoreSYS.YZ.isHZ)) {
                    m.tagText = layer;
                }
            }

            /// <summary>
            /// True for any non-null tagText, so an empty string counts as text. HasTagTextAlt
            /// gives the same result.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool HasTagText(ObjDat t) {
                return (t.tagText != null);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool HasTagTextAlt(ObjDat t) {
                return (t.tagText != null);
            }

            /// <summary>
            /// Runs AddLabelLines, through the cached LabelLinesBody delegate, for each body that
            /// ForBody walks on the object.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ForEachLabelBody(ObjDat qsxx) {
                qsxx.ForBody(LabelLinesBody ?? (LabelLinesBody = new ObjDat.bodyFunction(Instance.AddLabelLines)));
            }

            /// <summary>
            /// First replaces ver.四至 with the result of Get四至方位2(35.0). Then it appends four
            /// DataLabel entries that share the same second text and differ only in their first
            /// text, each with false as the third argument. Nothing here removes earlier entries,
            /// so calling it again on the same object appends four more.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void AddLabelLines(ObjDat qsx, ObjDat par) {
                qsx.ver.四至 = qsx.ver.Get四至方位2(35.0);
                string str = StringTable.StringTable.GetStringByToken(83976);
                qsx.Lab.dats.Add(new CoreSYS2.DataLabel(StringTable.StringTable.GetStringByToken(29088), str, false));
                qsx.Lab.dats.Add(new CoreSYS2.DataLabel(StringTable.StringTable.GetStringByToken(29098), str, false));
                qsx.Lab.dats.Add(new CoreSYS2.DataLabel(StringTable.StringTable.GetStringByToken(29108), str, false));
                qsx.Lab.dats.Add(new CoreSYS2.DataLabel(StringTable.StringTable.GetStringByToken(29118), str, false));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void LogSelectedMessage(string t) {
                // Passes the text straight to SkyGIS.o.e.sel.OutMsg. The five message methods
                // further down forward to the same call.
                SkyGIS.o.e.sel.OutMsg(t);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsLineTypeEnabled(BoundaryBuilder.BoundaryCandidate t) {
                // Needs both a name other than "" and the 开启界址线类别运算 flag. A null mc名称 passes the
                // first test, because null != "" is true in C#.
                return ((t.BuildingInfo.mc名称 != "") && t.BuildingInfo.开启界址线类别运算);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool SameLabelGroup(BoundaryBuilder.BoundaryCandidate a, BoundaryBuilder.BoundaryCandidate b) {
                // Two candidates fall in one group only when their GetCategory texts match and
                // their TryFixTopology results are equal. Each call runs TryFixTopology on both
                // candidates again.
                return (StringEquals(a.GetCategory(), b.GetCategory()) && (a.TryFixTopology() == b.TryFixTopology()));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ShorterListTotal(List<BoundaryBuilder.BoundaryCandidate> a, List<BoundaryBuilder.BoundaryCandidate> b) {
                // The key of each list is its item count plus its first item's GetValidationCode,
                // so an empty list throws ArgumentOutOfRangeException. For example, 3 items with
                // code 2 give 5 and 4 items with code 0 give 4. Since 5 < 4 is false, the result
                // is false.
                int count = a.Count<BoundaryBuilder.BoundaryCandidate>() + a[0].GetValidationCode();
                return (count < (b.Count<BoundaryBuilder.BoundaryCandidate>() + b[0].GetValidationCode()));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal object GetItemTag(BoundaryBuilder.BoundaryCandidate t) {
                // Boxes the candidate's Index so it can be returned as object.
                return t.Index;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareItemValue(BoundaryBuilder.BoundaryCandidate a, BoundaryBuilder.BoundaryCandidate b) {
                return (a.Length > b.Length);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsZeroTag(BoundaryBuilder.BoundaryCandidate t) {
                // True only for Index 0.
                return (t.Index == 0);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsFourSideEnabled(BoundaryBuilder.BoundaryCandidate t) {
                return (t.BuildingInfo.开启四至运算);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsRatioInRange(BoundaryBuilder.BoundaryCandidate t) {
                // The range is inclusive at both ends, 0.1 ≤ Weight ≤ 0.9. So 0.1 and 0.9 pass,
                // 0.95 fails, and NaN fails both tests. IsRatioInRangeAlt applies the same bounds.
                return ((t.Weight <= 0.9) && (t.Weight >= 0.1));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsRatioInRangeAlt(BoundaryBuilder.BoundaryCandidate t) {
                return ((t.Weight <= 0.9) && (t.Weight >= 0.1));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareItemValueAlt(BoundaryBuilder.BoundaryCandidate a, BoundaryBuilder.BoundaryCandidate b) {
                return (a.Length > b.Length);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareCandidateValue(BoundaryBuilder.ConnectorRecord a, BoundaryBuilder.ConnectorRecord b) {
                // Orders records by ascending Value with a strict test, so equal values give
                // false.
                return (a.Value < b.Value);
            }

            /// <summary>
            /// Computes 四至 again, the same way AddLabelLines does. Create所属四至 is then called on
            /// that new object, so it has to come after the assignment or it would run on the old
            /// value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ApplyBodyLabel(ObjDat bodyObj, ObjDat par) {
                bodyObj.ver.四至 = bodyObj.ver.Get四至方位2(35.0);
                bodyObj.ver.四至.Create所属四至();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsCollinear(V3dLine t) {
                // These accessors expose the line's 共线 flag, either as it is or negated, and its
                // Dis value, for use as LINQ predicates and selectors.
                return t.共线;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal double GetLineDistance(V3dLine t) {
                return t.Dis;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsNotCollinear(V3dLine t) {
                return !t.共线;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal double GetLineDistanceAlt(V3dLine t) {
                return t.Dis;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal object GetCollinearParent(V3dLine t) {
                // Reads par from the line's 共线对象. A line whose 共线对象 is null throws here.
                return t.共线对象.par;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareLineTotals(List<V3dLine> a, List<V3dLine> b) {
                // Sums Dis over each list and returns true when the total for a is strictly
                // smaller. An empty list sums to 0. For example, a = [2, 3] gives 5 and b = [6]
                // gives 6, so the result is true.
                return (a.Sum<V3dLine>(LineDistanceFirstSelector ?? (LineDistanceFirstSelector = new Func<V3dLine, double>(Instance.GetLineDistanceFirst))) < b.Sum<V3dLine>(LineDistanceSecondSelector ?? (LineDistanceSecondSelector = new Func<V3dLine, double>(Instance.GetLineDistanceSecond))));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal double GetLineDistanceFirst(V3dLine z) {
                return z.Dis;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal double GetLineDistanceSecond(V3dLine z) {
                return z.Dis;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ShowMessage(string t) {
                SkyGIS.o.e.sel.OutMsg(t);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ShowMessageAlt(string t) {
                SkyGIS.o.e.sel.OutMsg(t);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void LogTextMessage(string t) {
                SkyGIS.o.e.sel.OutMsg(t);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ShowTextMessage(string t) {
                SkyGIS.o.e.sel.OutMsg(t);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ShowTextMessageAlt(string t) {
                SkyGIS.o.e.sel.OutMsg(t);
            }

            /// <summary>
            /// Returns its argument unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal double Identity(double t) {
                return t;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareBoxValues(BuildingFloors.BuildingModel2 a, BuildingFloors.BuildingModel2 b) {
                // Compares ReadValueAsInt in descending order: true only when a's value is
                // strictly larger.
                return (a.ReadValueAsInt() > b.ReadValueAsInt());
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareLabelScripts(LandParcels.ParcelBuilding a, LandParcels.ParcelBuilding b) {
                // Runs the same script with the same arguments on both parcels' labels. For a, the
                // label from GetLab is cast to AreaReport3 and RunScript is called on it directly.
                // For b, the call goes through RunLabScriptWithArgs and the result is cast to
                // string. If a's label is not an AreaReport3, the cast throws
                // InvalidCastException. The two results are compared with ==.
                return (((CoreSYS2.AreaReport3) GetLab(a.ParcelObject)).RunScript(StringTable.StringTable.GetStringByToken(47478), "", true, StringTable.StringTable.GetStringByToken(1858)) == ((string) RunLabScriptWithArgs(GetLab(b.ParcelObject), StringTable.StringTable.GetStringByToken(47478), "", true, StringTable.StringTable.GetStringByToken(1858))));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareLabelScriptsNumeric(LandParcels.ParcelBuilding a, LandParcels.ParcelBuilding b) {
                return (DatServices.toDouble(((CoreSYS2.AreaReport3) GetLab(a.ParcelObject)).RunScript(StringTable.StringTable.GetStringByToken(83986), "", true, StringTable.StringTable.GetStringByToken(1858))) > DatServices.toDouble((string) RunLabScriptWithArgs(GetLab(b.ParcelObject), StringTable.StringTable.GetStringByToken(83986), "", true, StringTable.StringTable.GetStringByToken(1858))));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsNonEmptyTextAlt(string t) {
                // No trimming is done here, so a string made only of spaces is not equal to "" and
                // passes, unlike the trimmed check in ApplyFourSideLabel.
                return StringNotEquals(t, "");
            }
        }
    }
}
