/*
 * Keeps a parcel's household table as a report document, stores it in the parcel object's extended
 * data, and sums building areas for that parcel. RebuildTable joins the stored pieces, follows a
 * cache file when the joined text has the length of a GUID string, and parses the result. When the
 * stored table has no sections, it seeds one row per owner name, then sets WorkingRoot; the first
 * build is also cloned into CachedRoot. SaveTable serializes WorkingRoot back into 250-character
 * extended-data pieces, or into the cache file named by LastRunKey. The area methods walk the
 * report builders in Zones, so InitializeZones must run before any of them, and the land-share
 * properties combine those sums with the parcel's Arem value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

using Strings = StringTable.StringTable;

namespace PropertyAreas
{
    /// <summary>
    /// Holds the table state and the area queries for one ParcelBuilding context; the table methods
    /// read and write ObjectData.zd.xdat, while every area query reads Zones.
    /// </summary>
    internal class BuildingAreaCalculator
    {
        public bool IsLoaded;
        /// <summary>
        /// Column definitions; the order of dats gives the column index into each household's Keys
        /// in RebuildTable.
        /// </summary>
        public RalvoDor.字段表 FieldTable;
        /// <summary>
        /// Parcel object whose zd.xdat list holds the stored table pieces; the constructor sets it
        /// from context.ParcelObject.
        /// </summary>
        public SkyGIS.Engine.CadDatOp.ObjDat ObjectData;
        public LandParcels.ParcelBuilding Context;
        /// <summary>
        /// When set, RebuildTable takes owner names and referenced values from its Fields instead
        /// of running a label script.
        /// </summary>
        public CadLabeling.CadLabelTag Owners;
        private App.Grid.AttributeGridPanel gridPanel;
        /// <summary>
        /// Clone of the first table built by RebuildTable; later rebuilds leave it unchanged.
        /// </summary>
        public Reporting.ReportDocument CachedRoot;
        /// <summary>
        /// Replaced on every RebuildTable; SaveTable and the land-share properties read it.
        /// </summary>
        public Reporting.ReportDocument WorkingRoot;
        /// <summary>
        /// Non-null only after RebuildTable found a cache file; SaveTable then writes the table to
        /// that file and stores just this key.
        /// </summary>
        public string LastRunKey;
        /// <summary>
        /// Text that RebuildTable last parsed, after any cache-file substitution.
        /// </summary>
        private string sourceText;
        /// <summary>
        /// Built by InitializeZones; its FloorGroups feed every area sum below.
        /// </summary>
        public FloorLayout.FloorBuilder Zones;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> SplitDistinctNames(string text)
        {
            // Each of six separator tokens is replaced by token 3448 before the split on ','; a
            // null text throws here.
            List<string> parts = text
                .Replace(Strings.GetStringByToken(1350), Strings.GetStringByToken(3448))
                .Replace(Strings.GetStringByToken(24856), Strings.GetStringByToken(3448))
                .Replace(Strings.GetStringByToken(24862), Strings.GetStringByToken(3448))
                .Replace(Strings.GetStringByToken(1858), Strings.GetStringByToken(3448))
                .Replace(Strings.GetStringByToken(24868), Strings.GetStringByToken(3448))
                .Replace(Strings.GetStringByToken(24874), Strings.GetStringByToken(3448))
                .Split(',').ToList();
            // Duplicates are dropped with the item itself as key, then empty entries left by
            // adjacent or trailing separators are removed, so "A,,A,B" ends with just A and B.
            return RalvoDor.DatServices.sc删除重复<string>(parts, item => item)
                .Where(item => item != "").ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuildingAreaCalculator(RalvoDor.字段表 fieldTable, LandParcels.ParcelBuilding context)
        {
            // sourceText starts as "" rather than null, so it holds a string before the first
            // RebuildTable.
            sourceText = "";
            FieldTable = fieldTable;
            ObjectData = context.ParcelObject;
            Context = context;
        }

        /// <summary>
        /// 属性表里的宗地：户信息取自它的字段，户主名取自表里 sz权利人 所引用的字段
        /// </summary>
        public BuildingAreaCalculator(RalvoDor.字段表 fieldTable, CadLabeling.CadLabelTag owners, App.Grid.AttributeGridPanel host)
            : this(fieldTable, (LandParcels.ParcelBuilding)owners.Source)
        {
            // owners.Source must be a ParcelBuilding, because the chained constructor casts it and
            // throws InvalidCastException otherwise.
            Owners = owners;
            gridPanel = host;
        }

        /// <summary>
        /// 户信息写回宗地对象的字段（只改内存，由调用处 SaveObjZD_）：表来自缓存文件的，写回那个文件，
        /// 字段仍记文件名；否则按段放进几个同名的 户信息 字段，RebuildTable 把它们连起来读回
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveTable()
        {
            // SaveTable and RebuildTable both find the pieces by this name, so they must use the
            // same token.
            string name = Strings.GetStringByToken(518);
            // The serialized text here is what RebuildTable later parses.
            string text = (string)CopyNodeDeep(WorkingRoot);
            if (LastRunKey != null)
            {
                // The path is the cache directory, token 24874, the cache name, token 24874 again,
                // the key and token 24880, built the same way RebuildTable builds it.
                string cachedFile = (string)ConcatParts(new string[]
                {
                    CoreSYS.OSEnvironment.GetDir(SkyGIS.o.e.sv.FileCache),
                    Strings.GetStringByToken(24874),
                    (string)GetCacheDirectory(SkyGIS.o.e.sv.FileCache),
                    Strings.GetStringByToken(24874),
                    LastRunKey,
                    Strings.GetStringByToken(24880)
                });
                // Any old file is deleted before WriteAllText writes the new text as UTF-8.
                if (FileExists(cachedFile))
                    DeleteFile(cachedFile);
                File.WriteAllText(cachedFile, text, Encoding.UTF8);
                // From here on only the key is stored in the object, and RebuildTable recognises
                // it by its GUID-string length.
                text = LastRunKey;
            }

            // Old pieces are removed first, so the loop below leaves the only content under this
            // name.
            ObjectData.zd.xdat.RemoveAll(t => StringEquals(t.name, name));
            const int part = 250;
            // The i == 0 test gives at least one piece even for empty text; a 600-character text
            // becomes pieces covering 0–249, 250–499 and 500–599.
            for (int i = 0; i == 0 || i < GetTextLength(text); i += part)
            {
                string piece = (string)SubstringOf(text, i, Math.Min(part, GetTextLength(text) - i));
                // Pieces are appended in order, each with the list count at that moment as its
                // index, and RebuildTable rejoins them in list order.
                ObjectData.zd.xdat.Add(new SkyGIS.Engine.CadDatOp.ZDdat(name, SkyGIS.Engine.CadDatOp.CADCode.ExtendedDataAsciiString, piece, ObjectData.zd.xdat.Count));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RebuildTable()
        {
            // Without a context there is nothing to read, and WorkingRoot stays as it was.
            if (Context == null)
                return;

            Reporting.ReportDocument parsed = null;
            StringBuilder text = new StringBuilder();
            // Pieces are joined in list order, and entries with other names are skipped.
            for (int i = 0; i < GetListCount(ObjectData.zd.xdat); i++)
            {
                if (StringEquals(ObjectData.zd.xdat[i].name, Strings.GetStringByToken(518)))
                    text.Append(ObjectData.zd.xdat[i].value);
            }

            // The new GUID is used only for its string length, 36 in the default format, so any
            // stored text of that length is tried as a cache key whatever its characters.
            Guid probe = NewGuidValue();
            if (GetBuilderLength(text) == probe.ToString().Length)
            {
                string cacheRoot = CoreSYS.OSEnvironment.GetDir(SkyGIS.o.e.sv.FileCache);
                string cacheName = (string)GetCacheDirectory(SkyGIS.o.e.sv.FileCache);
                string cachedFile = (string)ConcatParts(new string[]
                {
                    cacheRoot,
                    Strings.GetStringByToken(24874),
                    cacheName,
                    Strings.GetStringByToken(24874),
                    text.ToString(),
                    Strings.GetStringByToken(24880)
                });
                // If the file is missing, the key text itself falls through and is parsed as the
                // table.
                if (File.Exists(cachedFile))
                {
                    // LastRunKey is set only when the file exists, so SaveTable keeps writing back
                    // to this same file.
                    LastRunKey = text.ToString();
                    StringBuilder loaded = new StringBuilder();
                    // Pieces from ReadText are appended with nothing between them.
                    foreach (string line in CoreSYS.TextFileOp.ReadText(cachedFile))
                    {
                        loaded.Append(line);
                    }

                    text = loaded;
                }
            }

            sourceText = text.ToString();
            parsed = Reporting.ReportDocument.ParseDocument(sourceText);
            List<string> names = null;
            // Owner names come from the label tag when there is one, else from running a label
            // script on the parcel.
            if (Owners != null)
            {
                foreach (FieldData.DataFieldItem field in Owners.Fields)
                {
                    // The first field whose referenced field equals sz权利人 gives the names, and the
                    // break stops later matches from replacing them.
                    if (field.FieldDefinition.引用字段 == RalvoDor.AppHost.AppContext.sz权利人)
                    {
                        names = SplitDistinctNames(field.GetCachedValue());
                        break;
                    }
                }
            }
            else
            {
                string ownerField = RalvoDor.AppHost.AppContext.sz权利人;
                // The script is token 10750, then the owner field name with token 24892 replaced
                // by token 3380, then token 10756.
                string script = Context.ParcelObject.Lab.RunScript(
                    string.Concat(Strings.GetStringByToken(10750),
                        ownerField.Replace(Strings.GetStringByToken(24892), Strings.GetStringByToken(3380)),
                        Strings.GetStringByToken(10756)),
                    "", true, Strings.GetStringByToken(1858));
                // If the first run yields only whitespace, the script runs again through the Lab
                // returned by GetScriptLab, cast to AreaReport3, this time with the field name
                // unchanged.
                if (StringEquals(TrimText(script), ""))
                {
                    script = ((CoreSYS2.AreaReport3)GetScriptLab(Context.ParcelObject)).RunScript(
                        string.Concat(Strings.GetStringByToken(10750), ownerField, Strings.GetStringByToken(10756)),
                        "", true, Strings.GetStringByToken(1858));
                }

                names = SplitDistinctNames(script);
            }

            // A list of ten or more names whose last entry contains both token 24898 and token
            // 24904 is discarded, so no rows are seeded from it.
            if (names != null && names.Count >= 10
                && names[CountStrings(names) - 1].Contains(Strings.GetStringByToken(24898))
                && names[names.Count - 1].Contains(Strings.GetStringByToken(24904)))
                names = null;
            // Names seed rows only when the stored table has no sections, so any stored section
            // takes precedence over the owner list.
            if (parsed.Sections.Count != 0)
                names = null;

            // Column names come fresh from FieldTable in dats order, not from the parsed text.
            Reporting.ReportDocument rebuilt = new Reporting.ReportDocument();
            for (int v = 0; v < CountFields(FieldTable.dats); v++)
                rebuilt.ColumnNames.Add(FieldTable.dats[v].字段名);

            if (names == null)
            {
                // Each stored household is transformed against the new and the parsed document and
                // appended in its stored order.
                foreach (Households.Household household in parsed.Sections)
                {
                    Households.Household copy = (Households.Household)CopyWithContext(household, rebuilt, parsed);
                    rebuilt.Sections.Add(copy);
                }
            }
            else
            {
                // One section per name; a name beyond the parsed sections gets a new blank
                // household.
                for (int x = 0; x < CountStrings(names); x++)
                {
                    if (x < parsed.Sections.Count)
                    {
                        Households.Household copy = (Households.Household)CopyWithContext(parsed.Sections[x], rebuilt, parsed);
                        rebuilt.Sections.Add(copy);
                    }
                    else
                    {
                        // A blank row has one cell per column: token 2472 in the column named by
                        // token 24712, empty everywhere else.
                        List<string> row = new List<string>();
                        for (int col = 0; col < CountFields(FieldTable.dats); col++)
                        {
                            if (FieldTable.dats[col].字段名 == Strings.GetStringByToken(24712))
                                row.Add(Strings.GetStringByToken(2472));
                            else
                                row.Add("");
                        }

                        rebuilt.Sections.Add(new Households.Household(row));
                    }
                }

                // Names A and B yield two rows whose column named by token 24692 holds A and B.
                for (int rowIndex = 0; rowIndex < CountStrings(names); rowIndex++)
                {
                    for (int col = 0; col < FieldTable.dats.Count; col++)
                    {
                        if (StringEquals(FieldTable.dats[col].字段名, Strings.GetStringByToken(24692)))
                        {
                            rebuilt.Sections[rowIndex].Keys[col] = names[rowIndex];
                        }
                        else if (StringNotEquals(FieldTable.dats[col].引用字段, "") && rowIndex == 0 && Owners != null)
                        {
                            // Only the first row, and only with an owner tag, copies values into
                            // columns that reference another field; if several owner fields match,
                            // the last one visited wins.
                            foreach (FieldData.DataFieldItem field in Owners.Fields)
                            {
                                if (StringEquals(field.FieldDefinition.字段名, FieldTable.dats[col].引用字段))
                                    rebuilt.Sections[rowIndex].Keys[col] = field.GetCachedValue();
                            }
                        }
                    }
                }
            }

            WorkingRoot = rebuilt;
            // FinalizeSections runs before FillEmptyCells pads the rows.
            FinishBuild(WorkingRoot);
            WorkingRoot.FillEmptyCells(true);
            // Every allocation record under each household, through its readings and settings,
            // gets its Allocator pointed at the household that now holds it.
            foreach (Households.Household household in WorkingRoot.Sections)
            foreach (Telemetry.SensorReading reading in household.Store.Items)
            foreach (App.Allocation.AllocationSettings settings in reading.Value.Items)
            foreach (Allocation.AllocationRecord record in settings.Record.Entries)
                record.Allocator = household;

            // CachedRoot is set only once.
            if (CachedRoot != null)
                return;
            // The clone is finalized on its own, as WorkingRoot was above.
            CachedRoot = (Reporting.ReportDocument)CloneNode(WorkingRoot);
            FinishBuild(CachedRoot);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeZones()
        {
            // FloorBuilder receives this calculator; until this runs, Zones is null and every area
            // method throws NullReferenceException.
            Zones = new FloorLayout.FloorBuilder(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SumExclusiveArea(BuildingFloors.BuildingModel2 building)
        {
            // Adds exclusive area from every report for this building across all groups; buildings
            // are matched by reference.
            double total = 0;
            foreach (AreaReporting2.AreaReportBuilder group in Zones.FloorGroups)
            foreach (BuildingAreas.BuildingReport report in group.buildings)
            {
                if (report.Building == building)
                    total += GetExclusiveArea(report);
            }

            return total;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SumExclusiveAreaByFloor(BuildingFloors.BuildingModel2 building, int floor)
        {
            double total = 0;
            foreach (AreaReporting2.AreaReportBuilder group in Zones.FloorGroups)
            foreach (BuildingAreas.BuildingReport report in group.buildings)
            {
                if (report.Building != building)
                    continue;
                foreach (UnitAreas.Unit unit in report.Units)
                {
                    // Floors match by string, so floor 3 matches a RawCount of "3" but not "03".
                    if (unit.Space.Value.RawCount == floor.ToString())
                        total += unit.独有建筑面积;
                }
            }

            return total;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SumSharedAreaByFloor(BuildingFloors.BuildingModel2 building, int floor)
        {
            double total = 0;
            foreach (AreaReporting2.AreaReportBuilder group in Zones.FloorGroups)
            foreach (BuildingAreas.BuildingReport report in group.buildings)
            {
                if (report.Building != building)
                    continue;
                foreach (UnitAreas.Unit unit in report.Units)
                {
                    // Same floor rule as SumExclusiveAreaByFloor, so the shared and exclusive sums
                    // for a floor pick out the same units.
                    if (StringEquals(unit.Space.Value.RawCount, floor.ToString()))
                        total += unit.分摊建筑面积;
                }
            }

            return total;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<double> ListExclusiveAreas(BuildingFloors.BuildingModel2 building)
        {
            // One value per matching report, in group order and then report order; empty when the
            // building has no reports.
            List<double> areas = new List<double>();
            foreach (AreaReporting2.AreaReportBuilder group in Zones.FloorGroups)
            foreach (BuildingAreas.BuildingReport report in group.buildings)
            {
                if (report.Building == building)
                    areas.Add(report.独有建筑面积);
            }

            return areas;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SumSharedArea(BuildingFloors.BuildingModel2 building)
        {
            double total = 0;
            foreach (AreaReporting2.AreaReportBuilder group in Zones.FloorGroups)
            foreach (BuildingAreas.BuildingReport report in group.buildings)
            {
                if (report.Building == building)
                    total += GetSharedArea(report);
            }

            return total;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<double> ListSharedAreas(BuildingFloors.BuildingModel2 building)
        {
            List<double> areas = new List<double>();
            foreach (AreaReporting2.AreaReportBuilder group in Zones.FloorGroups)
            foreach (BuildingAreas.BuildingReport report in group.buildings)
            {
                if (report.Building == building)
                    areas.Add(report.分摊建筑面积);
            }

            return areas;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SumLandArea(BuildingFloors.BuildingModel2 building)
        {
            double total = 0;
            foreach (AreaReporting2.AreaReportBuilder group in Zones.FloorGroups)
            foreach (BuildingAreas.BuildingReport report in group.buildings)
            {
                // Only single-unit buildings count; the first report of the building returns its
                // 建筑占地面积 at once, so a building with several reports is counted once, and 0 comes
                // back when none matches.
                if (!report.Building.IsSingleUnit())
                    continue;
                if (report.Building != building)
                    continue;
                return GetLandAreaOf(report.Building);
            }

            return total;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SumLandAreaExcludingEmpty(BuildingFloors.BuildingModel2 building)
        {
            double total = 0;
            foreach (AreaReporting2.AreaReportBuilder group in Zones.FloorGroups)
            foreach (BuildingAreas.BuildingReport report in group.buildings)
            {
                // IsEmptyUnit calls IsSingleUnit, so this skips exactly the buildings SumLandArea
                // keeps, and the two sums split the buildings between them.
                if (IsEmptyUnit(report.Building))
                    continue;
                if (report.Building != building)
                    continue;
                return GetLandAreaOf(report.Building);
            }

            return total;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SumAllLandArea()
        {
            double total = 0;
            // Each building adds its land area once if it is single-unit, and 0 otherwise.
            foreach (BuildingFloors.BuildingModel2 building in Context.Buildings)
                total += SumLandArea(building);
            return total;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SumAllLandAreaFiltered()
        {
            double total = 0;
            foreach (BuildingFloors.BuildingModel2 building in Context.Buildings)
                total += SumLandAreaExcludingEmpty(building);
            return total;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public double GetSoleUnitRatio()
        {
            // With exactly one household, the parcel's Arem minus both land sums is divided by the
            // household count, which is 1; Arem 500, single-unit land 120 and other land 80 give
            // 300. With any other count the result is 0.
            if (WorkingRoot.Sections.Count == 1)
                return (Context.ParcelObject.ver.Arem - SumAllLandArea() - SumAllLandAreaFiltered()) / CountUnitEntries(WorkingRoot.Sections);
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public double GetRemainingArea()
        {
            // With zero or one household this is 0; with two or more it is Arem minus both land
            // sums, 300 in the example above.
            if (WorkingRoot.Sections.Count <= 1)
                return 0;
            double landArea = SumAllLandArea();
            double filteredArea = SumAllLandAreaFiltered();
            return Context.ParcelObject.ver.Arem - landArea - filteredArea;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public double GetTotalLandShare()
        {
            // In that example, one household gives 120 + 300 here and 80 + 0 for
            // GetTotalAreaShare, while two households give 120 + 0 and 80 + 300; with at least one
            // household the two totals add to Arem.
            return SumAllLandArea() + GetSoleUnitRatio();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public double GetTotalAreaShare()
        {
            return SumAllLandAreaFiltered() + GetRemainingArea();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object a, object b)
        {
            // Both arguments are cast to string, so == compares text rather than references; null
            // equals only null, and a non-string throws InvalidCastException.
            return (string)a == (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetListCount(object a)
        {
            return ((List<SkyGIS.Engine.CadDatOp.ZDdat>)a).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object a)
        {
            return ((StringBuilder)a).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid NewGuidValue()
        {
            return Guid.NewGuid();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCacheDirectory(object a)
        {
            // Both SaveTable and RebuildTable build their cache path from this name, so the paths
            // match.
            return CoreSYS.OSEnvironment.GetDirNameNoKZM((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatParts(object a)
        {
            return string.Concat((string[])a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimText(object a)
        {
            return ((string)a).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetScriptLab(object a)
        {
            return ((SkyGIS.Engine.CadDatOp.ObjDat)a).Lab;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CountStrings(object a)
        {
            return ((List<string>)a).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CountFields(object a)
        {
            return ((List<RalvoDor.字段项>)a).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CopyWithContext(object a, object b, object c)
        {
            // Transform receives the new document first and the parsed one second, the order
            // RebuildTable passes them.
            return ((Households.Household)a).Transform((Reporting.ReportDocument)b, (Reporting.ReportDocument)c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringNotEquals(object a, object b)
        {
            return (string)a != (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FinishBuild(object a)
        {
            ((Reporting.ReportDocument)a).FinalizeSections();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneNode(object a)
        {
            return ((Reporting.ReportDocument)a).CloneStructure();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CopyNodeDeep(object a)
        {
            // Returns the serialized text of the document, which SaveTable stores.
            return ((Reporting.ReportDocument)a).SerializeToText();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTextLength(object a)
        {
            return ((string)a).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object a)
        {
            return File.Exists((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object a)
        {
            File.Delete((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringOf(object a, int b, int c)
        {
            // Substring throws if the start plus the length passes the end; SaveTable keeps the
            // length at the smaller of 250 and what remains.
            return ((string)a).Substring(b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatTwo(object a, object b)
        {
            return string.Concat((string)a, (string)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object a)
        {
            return MessageBox.Show((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetExclusiveArea(object a)
        {
            return ((BuildingAreas.BuildingReport)a).独有建筑面积;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetSharedArea(object a)
        {
            return ((BuildingAreas.BuildingReport)a).分摊建筑面积;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetLandAreaOf(object a)
        {
            return ((BuildingFloors.BuildingModel2)a).建筑占地面积;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEmptyUnit(object a)
        {
            // Returns IsSingleUnit as is, so it is true for single-unit buildings.
            return ((BuildingFloors.BuildingModel2)a).IsSingleUnit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CountUnitEntries(object a)
        {
            // GetSoleUnitRatio calls this only when the count is 1.
            return ((List<Households.Household>)a).Count;
        }
    }
}
