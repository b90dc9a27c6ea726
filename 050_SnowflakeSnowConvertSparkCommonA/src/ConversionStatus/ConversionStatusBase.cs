/*
 * Turns raw inventory entries (element, project id, file id, count and a positional string array
 * of attributes) into typed inventory items, and reads CSV catalogs embedded in an assembly that a
 * derived class supplies. Each conversion reads attributes by fixed index, and some of them shift
 * those indices by the length of the attribute array. Conversions written with yield run lazily
 * and rebuild their items on every enumeration, while the others fill a list at once. The
 * full-name lookups read every resource that the derived class names, skip each header row and cut
 * each API name down to its category.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Microsoft.Extensions.Logging;
using System.Reflection;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

/// <summary>
/// Derived classes decide which embedded resources are read and which assembly holds them.
/// </summary>
public abstract class ConversionStatusBase
{
    private readonly ILogger logger;
    /// <summary>
    /// Each name is read by both GetApiFullNameList overloads as a CSV whose first row is a header
    /// and whose first two columns are category and full name.
    /// </summary>
    public abstract string[] GetResourceFileNames();
    /// <summary>
    /// Used for the two catalog loads and for the full-name lookups, so it must contain every
    /// resource named here and in GetResourceFileNames.
    /// </summary>
    protected abstract Assembly GetAssembly();
    protected ConversionStatusBase(ILogger logger = null) => this.logger = logger;

    /// <summary>
    /// Lazy: no entry is read until the result is enumerated, and each enumeration creates new
    /// items.
    /// </summary>
    public IEnumerable<NotebookCellsInventoryItem> ToNotebookCellsInventoryItems(IEnumerable<InventoryEntry> inventoryEntries, string sessionId, string executionId)
    {
        foreach (var inventoryEntry in inventoryEntries)
        {
            var notebookCellsInventoryItem = CreateNotebookCellsInventoryItemFrom(inventoryEntry, sessionId, executionId);
            yield return notebookCellsInventoryItem;
        }
    }

    public ConversionStatusLibraryData LoadLibrary()
    {
        // The resource name is fixed, so only the assembly returned by the derived class changes
        // what gets loaded.
        var resourceName = "Snowflake.SnowConvert.PythonSnow.Assessment.Assets.ConversionCatalog.ConversionStatusLibraries.csv";
        var assembly = GetAssembly();
        return ConversionStatusLoader.LoadLibrary(resourceName, assembly);
    }

    public ConversionStatusDbxElementsData LoadDbxElements()
    {
        var resourceName = "Snowflake.SnowConvert.PythonSnow.Assessment.Assets.ConversionCatalog.ConversionStatusDbxElements.csv";
        var assembly = GetAssembly();
        return ConversionStatusLoader.LoadDbxElementsData(resourceName, assembly);
    }

    /// <summary>
    /// Attributes 0 to 5 hold cell id, arguments, lines of code, size, supported status and parsing
    /// result, and the version passed is always "1".
    /// </summary>
    private static NotebookCellsInventoryItem CreateNotebookCellsInventoryItemFrom(InventoryEntry inventoryEntry, string sessionId, string executionId)
        => new (inventoryEntry.Element, inventoryEntry.ProjectId, inventoryEntry.FileId, inventoryEntry.Count, sessionId, "1", executionId)
        {
            CellId = inventoryEntry.Attributes.ParseIntValueAtIndex(0),
            Arguments = inventoryEntry.Attributes.GetValueAtIndex(1),
            LOC = inventoryEntry.Attributes.ParseIntValueAtIndex(2),
            Size = inventoryEntry.Attributes.ParseIntValueAtIndex(3),
            SupportedStatus = inventoryEntry.Attributes.ParseBoolValueAtIndex(4),
            ParsingResult = inventoryEntry.Attributes.GetValueAtIndex(5),
        };

    /// <summary>
    /// Eager: every entry is converted before the list is returned.
    /// </summary>
    public IEnumerable<ApiUsagesInventoryItem> GenerateItemsFromInventoryEntries(IEnumerable<InventoryEntry> entries, string sessionId, string executionId)
    {
        var inventory = new List<ApiUsagesInventoryItem>();
        foreach (var entry in entries)
        {
            // Text that is not a MappingStatusKind name, in any letter case, becomes NotMapped in
            // ParseMappingStatus.
            var mappingStatusString = entry.Attributes.GetValueAtIndex(6);
            var version = entry.Attributes.GetValueAtIndex(2);
            // This index feeds Technology, not the cell id: it is 8 when there are fewer than 11
            // attributes and 14 otherwise.
            var idxCellId = entry.Attributes.Length < 11 ? 8 : 14;
            // This index feeds CellId: 11 when there are 13 or more attributes, else 7. For
            // example, 12 attributes give a cell id from index 7 and a technology from index 14.
            var techIdx = entry.Attributes.Length >= 13 ? 11 : 7;
            var item = new ApiUsagesInventoryItem(entry.Element, entry.ProjectId, entry.FileId, entry.Count, sessionId, version, executionId)
            {
                Supported = entry.Attributes.GetValueAtIndex(4),
                Automated = entry.Attributes.GetValueAtIndex(5),
                MappingStatus = ParseMappingStatus(mappingStatusString),
                CellId = GetCellIdValue(techIdx, entry.Attributes),
                Technology = entry.Attributes.GetValueAtIndex(idxCellId),
                IsScosSupported = entry.Attributes.GetValueAtIndex(15),
                IsScosToolSupported = entry.Attributes.GetValueAtIndex(16)
            };
            inventory.Add(item);
        }

        return inventory;
    }

    /// <summary>
    /// Direct indexing and int.Parse mean that an entry with fewer than 16 attributes, or with
    /// non-numeric text in a numeric slot, throws and stops the whole conversion.
    /// </summary>
    public IEnumerable<SqlElementsInventoryItem> GenerateSqlElementsItemsFromInventoryEntries(IEnumerable<InventoryEntry> entries, string sessionId, string executionId)
    {
        var inventory = new List<SqlElementsInventoryItem>();
        foreach (var entry in entries)
        {
            var item = new SqlElementsInventoryItem
            {
                Element = entry.Element,
                ProjectId = entry.ProjectId,
                FileId = entry.FileId,
                Count = entry.Count,
                NotebookCellId = int.Parse(entry.Attributes[0]),
                Line = entry.Attributes[1],
                Column = int.Parse(entry.Attributes[2]),
                SessionId = entry.Attributes[3],
                ExecutionId = entry.Attributes[4],
                SqlFlavor = SqlFlavorUtils.Parse(entry.Attributes[5]),
                RootFullName = entry.Attributes[6],
                RootLine = int.Parse(entry.Attributes[7]),
                RootColumn = int.Parse(entry.Attributes[8]),
                TopLevelFullName = entry.Attributes[9],
                TopLevelLine = int.Parse(entry.Attributes[10]),
                TopLevelColumn = int.Parse(entry.Attributes[11]),
                ConversionStatus = SqlConversionStatusUtils.Parse(entry.Attributes[12]),
                Category = SqlCategoryUtils.Parse(entry.Attributes[13]),
                Ewi = entry.Attributes[14],
                ObjectReference = entry.Attributes[15]
            };
            inventory.Add(item);
        }

        return inventory;
    }

    /// <summary>
    /// Only attribute 2 is read, as the version, and direct indexing throws when there are fewer
    /// than three attributes.
    /// </summary>
    public IEnumerable<UsagesInventoryItem> GenerateInventoryItemsFromInventoryEntries(IEnumerable<InventoryEntry> entries, string sessionId, string executionId)
    {
        var inventory = new List<UsagesInventoryItem>();
        foreach (var entry in entries)
        {
            var version = entry.Attributes[2];
            var item = new UsagesInventoryItem(entry.Element, entry.ProjectId, entry.FileId, entry.Count, sessionId, version, executionId);
            inventory.Add(item);
        }

        return inventory;
    }

    /// <summary>
    /// Automated is always empty and MappingStatus is always NotMapped for import items, whatever
    /// the attributes hold.
    /// </summary>
    public IEnumerable<ImportUsagesInventoryItem> GenerateItemsFromImportInventoryEntries(IEnumerable<InventoryEntry> entries, string sessionId, string executionId)
    {
        foreach (var entry in entries)
        {
            var snowparkAnaconda = CollectionAccessUtils.GetValueAtIndex(entry.Attributes, 4);
            var automated = string.Empty;
            MappingStatusKind mappingStatus = MappingStatusKind.NotMapped;
            string version = CollectionAccessUtils.GetValueAtIndex(entry.Attributes, 2);
            // When attribute 12 is missing or not an integer, TryParse leaves the cell id at 0.
            int.TryParse(CollectionAccessUtils.GetValueAtIndex(entry.Attributes, 12), out int cellId);
            string origin = CollectionAccessUtils.GetValueAtIndex(entry.Attributes, 14);
            string technology = CollectionAccessUtils.GetValueAtIndex(entry.Attributes, 15);
            string fullName = CollectionAccessUtils.GetValueAtIndex(entry.Attributes, 16);
            yield return new(entry.Element, entry.ProjectId, entry.FileId, entry.Count, sessionId, version, executionId)
            {
                IsSnowparkAnacondaSupported = snowparkAnaconda,
                Automated = automated,
                MappingStatus = mappingStatus,
                Origin = origin,
                Technology = technology,
                FullName = fullName,
                CellId = cellId
            };
        }
    }

    /// <summary>
    /// Every join item gets a count of 1, and the column count, as text, takes the place of the
    /// version.
    /// </summary>
    public IEnumerable<JoinInventoryItem> GenerateItemsFromJoinInventoryEntries(IEnumerable<InventoryEntry> entries, string sessionId, string executionId)
    {
        foreach (var entry in entries)
        {
            // Unparsable attributes leave false, 0 or the enum default rather than throwing, but
            // indexing still throws when there are fewer than five attributes.
            bool.TryParse(entry.Attributes[0], out bool hasAlias);
            bool.TryParse(entry.Attributes[1], out bool hasLeftNotebookCell);
            bool.TryParse(entry.Attributes[2], out bool hasRightNotebookCell);
            int.TryParse(entry.Attributes[3], out int columnsCount);
            Enum.TryParse<JoinType>(entry.Attributes[4], out var kind);
            // Index 6 past the end of the attributes, or text that is not an integer there, gives
            // a cell id of 0.
            var cellId = GetCellIdValue(6, entry.Attributes);
            yield return new(entry.Element, entry.ProjectId, entry.FileId, 1, sessionId, columnsCount.ToString(), executionId)
            {
                IsSelfJoin = hasAlias,
                HasLeftAlias = hasLeftNotebookCell,
                HasRightAlias = hasRightNotebookCell,
                Kind = kind,
                CellId = cellId
            };
        }
    }

    /// <summary>
    /// Every item gets a count of 1, and the source attribute takes the place of the version.
    /// </summary>
    public IEnumerable<IOFilesInventoryItem> GenerateItemsFromIOFilesInventoryEntries(IEnumerable<InventoryEntry> entries, string sessionId, string executionId)
    {
        foreach (var entry in entries)
        {
            bool.TryParse(entry.Attributes[0], out bool isLiteral);
            Enum.TryParse<ReaderWriterFormat>(entry.Attributes[1], out var readFormat);
            Enum.TryParse<ReaderWriterFormatType>(entry.Attributes[2], out var readFormatType);
            Enum.TryParse<AccessMode>(entry.Attributes[3], out var mode);

            // Read mode is checked against reader formats, and any other mode, including a default
            // from a failed parse, is checked against writer formats.
            var supported = mode != AccessMode.Read ? SupportedFormat.IsWriterFormatSupported(readFormat) : SupportedFormat.IsReaderFormatSupported(readFormat);

            // Ten or more attributes push the trailing fields one slot right. With 10 attributes,
            // source, option settings and cell id come from 5, 7 and 8; with 9, they come from 4,
            // 6 and 7.
            int baseOffset = (entry.Attributes.Length >= 10 ? 5 : 4);
            int sourceIdx = baseOffset, optionSettingsIdx = baseOffset + 2, technologyIdx = baseOffset + 3;

            var source = entry.Attributes[sourceIdx];
            var optionSettings = entry.Attributes[optionSettingsIdx];
            var cellId = GetCellIdValue(technologyIdx, entry.Attributes);
            yield return new(entry.Element, entry.ProjectId, entry.FileId, 1, sessionId, source, executionId)
            {
                IsLiteral = isLiteral,
                Format = readFormat,
                FormatType = readFormatType,
                Mode = mode,
                Supported = supported,
                OptionSettings = optionSettings,
                CellId = cellId
            };
        }
    }

    public IEnumerable<FileInventoryItem> GenerateItemsFromInputFilesInventoryEntries(IEnumerable<InventoryEntry> inventoryEntries, string sessionId, string executionId)
    {
        foreach (var inventoryEntry in inventoryEntries)
        {
            var element = inventoryEntry.Element;
            var projectId = inventoryEntry.ProjectId;
            var fileId = inventoryEntry.FileId;
            var count = inventoryEntry.Count;
            // Attribute 0 is not read, and direct indexing needs at least eight attributes.
            var extension = inventoryEntry.Attributes[1];
            // Failed enum parses fall back to the enum default, so a bad technology or parse
            // result is not reported.
            Enum.TryParse<Technology>(inventoryEntry.Attributes[2], out var technology);
            var bytes = inventoryEntry.Attributes[3];
            var characterLength = inventoryEntry.Attributes[4];
            var linesOfCode = inventoryEntry.Attributes[5];
            Enum.TryParse<ParseResult>(inventoryEntry.Attributes[6], out var parseResult);
            // Unlike the enum fields, bool.Parse throws on text that is not a boolean.
            var ignored = bool.Parse(inventoryEntry.Attributes[7]);
            yield return new(element, projectId, fileId, sessionId, executionId)
            {
                Count = count,
                Extension = extension,
                Technology = technology,
                Bytes = bytes,
                CharacterLenght = characterLength,
                LinesOfCode = linesOfCode,
                ParseResult = parseResult,
                Ignored = ignored
            };
        }
    }

    /// <summary>
    /// Collects distinct API prefixes from every catalog, except those in the Import category,
    /// keeping the order in which each was first seen.
    /// </summary>
    public List<string> GetApiFullNameList(Dictionary<string, string> categoriesApiExceptions)
    {
        var assembly = GetAssembly();
        var resourceNames = GetResourceFileNames();
        var fullNameList = new List<string>();

        foreach (var resourceName in resourceNames)
        {
            // Skip(1) drops each file's header row.
            var inventories = CsvFilesHelper.ReadAllLinesCSV(resourceName, assembly).Skip(1);

            foreach (var inventory in inventories)
            {
                var category = inventory[0];
                // The full name in column 1 is cut right after the first case-insensitive
                // occurrence of its category.
                var api = GetApiName(inventory[1], category);

                // A category listed in the exceptions map swaps the derived name for the mapped
                // value, so every row of that category yields the same entry.
                if (categoriesApiExceptions.TryGetValue(category, out string exceptionRequired))
                    api = exceptionRequired;

                if (!fullNameList.Contains(api) && category != "Import")
                {
                    fullNameList.Add(api);
                }
            }
        }
        return fullNameList;
    }

    /// <summary>
    /// Keeps the distinct derived names, outside the Import category, that start with apiName using
    /// an ordinal, case-sensitive comparison.
    /// </summary>
    public List<string> GetApiFullNameList(string apiName)
    {
        var assembly = GetAssembly();
        var resourceNames = GetResourceFileNames();
        var fullNameList = new List<string>();

        foreach (var resourceName in resourceNames)
        {
            var inventories = CsvFilesHelper.ReadAllLinesCSV(resourceName, assembly).Skip(1);

            foreach (var inventory in inventories)
            {
                var category = inventory[0];
                var api = GetApiName(inventory[1], category);

                // The length check comes first so that Substring never runs past the end of a
                // shorter name.
                if (!fullNameList.Contains(api) && category != "Import" && api.Length >= apiName.Length && api.Substring(0, apiName.Length).Equals(apiName))
                {
                    fullNameList.Add(api);
                }
            }
        }

        return fullNameList;
    }

    /// <summary>
    /// Returns 0 when the index is past the end of the attributes or the value there is not an
    /// integer.
    /// </summary>
    private static int GetCellIdValue(int idxCellId, string[] attributes)
    {
        var cellId = 0;
        if (idxCellId < attributes.Length)
            int.TryParse(attributes[idxCellId], out cellId);
        return cellId;
    }

    /// <summary>
    /// For example, fullName "pyspark.sql.functions.col" with api "sql" finds the match at 8,
    /// giving end 11 and the result "pyspark.sql". When there is no match, the full name comes back
    /// unchanged.
    /// </summary>
    private static string GetApiName(string fullName, string api)
    {
        if (!fullName.Contains(api, StringComparison.OrdinalIgnoreCase))
            return fullName;

        var finalIndex = fullName.ToLower().IndexOf(api.ToLower(), StringComparison.Ordinal) + api.Length;
        return fullName.Substring(0, finalIndex);
    }

    /// <summary>
    /// Matching ignores letter case, and any other text falls back to NotMapped instead of
    /// throwing.
    /// </summary>
    private static MappingStatusKind ParseMappingStatus(string statusString)
    {
        return Enum.TryParse(statusString, ignoreCase: true, out MappingStatusKind mappingStatus)
            ? mappingStatus
            : MappingStatusKind.NotMapped;
    }
}
