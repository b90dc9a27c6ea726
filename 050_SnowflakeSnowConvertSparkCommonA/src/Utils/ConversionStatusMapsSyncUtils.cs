/*
 * Builds two keyed views of the same elements and compares them: a mapping dictionary merged from
 * four mapping groups, and a conversion-status dictionary read from embedded CSV resources.
 * GetMappings and GetConversionStatus produce the dictionaries, both keyed by full source name,
 * that the three Validate methods take as input. ValidateSync compares the key sets.
 * ValidateMapSync checks each status against whether its first mapping changes the simple name,
 * and ValidateIssueCodeSync checks issue codes against a supplied list. Each validator returns its
 * details through the out message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;

using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

[ExcludeFromCodeCoverage]
public static partial class ConversionStatusMapsSyncUtils
{
    /// <summary>
    /// Used when no filter is passed; it is matched against the raw status column text with
    /// ordinal, case-sensitive equality.
    /// </summary>
    private static readonly string[] DefaultStatusList = new[] { "Rename", "Direct", "DirectHelper", "RenameHelper" };

    // The statuses whose mapping keeps the simple name, and those whose mapping renames it.
    private static readonly MappingStatusKind[] MapSyncList = [MappingStatusKind.Direct, MappingStatusKind.DirectHelper];
    private static readonly MappingStatusKind[] MapSyncRenameList = [MappingStatusKind.Rename, MappingStatusKind.RenameHelper];

    public static Dictionary<string, IList<IMapping>> GetMappings(IMappingDictionaries mapping)
    {
        var mappings = new Dictionary<string, IList<IMapping>>();
        // AddMaps keeps the first entry for a key, so this call order sets precedence: a key in
        // both FieldMaps and FunctionMaps keeps its field mapping.
        AddMaps(mappings, mapping.FieldMaps);
        AddMaps(mappings, mapping.TypeMaps);
        AddMaps(mappings, mapping.PackageMaps);
        AddMaps(mappings, mapping.FunctionMaps);
        return mappings;
    }

    public static Dictionary<string, ConversionStatusItem> GetConversionStatus(
        string[] resourceNames,
        Assembly assembly,
        string[]? filterStatusList = null)
    {
        var coreFilterStatusList = filterStatusList ?? DefaultStatusList;
        var conversionStatus = new Dictionary<string, ConversionStatusItem>();
        foreach (var csvStatusMap in resourceNames)
        {
            var csvLines = CsvFilesHelper.ReadAllLinesCSV(csvStatusMap, assembly);
            // Skip(1) drops the header row of each CSV.
            foreach (var csvLine in csvLines.Skip(1))
            {
                // Status is read from index 11 before parsing, so rows with other statuses are
                // never parsed.
                var status = csvLine[11];
                if (coreFilterStatusList.Contains(status))
                {
                    var convertionStatusItem = ConversionStatusLoader.Parse(csvLine, false);
                    // Add throws on a duplicate SourceFullName, including one repeated across two
                    // resources.
                    conversionStatus.Add(convertionStatusItem.ConversionNamesData.SourceFullName, convertionStatusItem);
                }
            }
        }
        return conversionStatus;
    }

    public static bool ValidateSync(
        Dictionary<string, ConversionStatusItem> conversionStatus,
        Dictionary<string, IList<IMapping>> mappings,
        out string? message)
    {
        var keyConversionStatusList = conversionStatus.Keys.ToList();
        var keyMappingsList = mappings.Keys.ToList();
        // Passes when every status key has a mapping; extra mapping keys alone do not fail, but
        // they are listed when it fails. Example: status keys {a, b} and mapping keys {b, c} fail,
        // and the message lists a under the first heading and c under the second.
        var syncStatus = !keyConversionStatusList.Except(keyMappingsList).Any();
        message = syncStatus ? string.Empty : GetDiff(keyConversionStatusList, keyMappingsList);
        return syncStatus;
    }

    public static bool ValidateMapSync(
        Dictionary<string, ConversionStatusItem> conversionStatus,
        Dictionary<string, IList<IMapping>> mappings,
        out string? message)
    {
        var stringBuilder = new StringBuilder();
        var hasDifferences = false;
        foreach (var key in conversionStatus.Keys)
        {
            var conversionStatusItem = conversionStatus[key];
            var isMapSync = MapSyncList.Contains(conversionStatusItem.Status);
            var isMapRenameSync = MapSyncRenameList.Contains(conversionStatusItem.Status);
            // The indexer throws when a status key has no mapping, which a true result from
            // ValidateSync rules out; only the first mapping in the list is checked.
            var mapping = mappings[key].FirstOrDefault()!;
            var sourceSimpleName = mapping.SourceSimpleName;
            var targetSimpleName = mapping.TargetSimpleName;

            // Direct and DirectHelper pass when the simple names are equal, and Rename and
            // RenameHelper pass when they differ; any other status fails both tests and is
            // reported.
            var isRenameOk = isMapSync && sourceSimpleName.Equals(targetSimpleName);
            var isMapOk = isMapRenameSync && !sourceSimpleName.Equals(targetSimpleName);

            if (!isRenameOk && !isMapOk)
            {
                stringBuilder.AppendLine($"{key} conversion status and mappping status don't match.");
                hasDifferences = true;
            }
        }
        message = stringBuilder.ToString();

        // Returns true when at least one mismatch was found, the opposite sense of ValidateSync's
        // result.
        return hasDifferences;
    }

    public static bool ValidateIssueCodeSync(
        Dictionary<string, ConversionStatusItem> conversionStatus,
        IList<Ewi> issueCodeList,
        out string? message)
    {
        var stringBuilder = new StringBuilder();
        var hasDifferences = false;
        foreach (var elementConversionStatus in conversionStatus)
        {
            var issueCode = elementConversionStatus.Value.EWICode;
            // Each status item's code must equal some registered EwiCode exactly.
            if (!issueCodeList.Any(x => x.EwiCode == issueCode))
            {
                stringBuilder.AppendLine($"The issue code {issueCode} for {elementConversionStatus.Key} is not registered in IssueResources.");
                hasDifferences = true;
            }
        }
        message = stringBuilder.ToString();

        return hasDifferences;
    }

    private static string GetDiff(List<string> conversionStatusList, List<string> mappingsList)
    {
        var conversionStatusGetDiff = GetDiff("The following elements are in conversion status file but not in map file:", conversionStatusList, mappingsList);
        var mappingGetDiff = GetDiff("The following elements are in map file but not in conversion status file:", mappingsList, conversionStatusList);

        var mashupText = conversionStatusGetDiff + Environment.NewLine + mappingGetDiff;
        return mashupText;
    }

    private static string GetDiff(string message, List<string> set1, List<string> set2)
    {
        // Except yields the distinct keys of set1 that are not in set2, in set1 order; when none
        // remain, the section is empty text.
        var diff = set1.Except(set2).ToList();
        if (!diff.Any())
        {
            return string.Empty;
        }

        var stringBuilder = new StringBuilder();
        stringBuilder.AppendLine(message);
        foreach (var keyConversionStatus in diff)
        {
            stringBuilder.AppendLine(keyConversionStatus);
        }
        return stringBuilder.ToString();
    }

    private static void AddMaps(Dictionary<string, IList<IMapping>> result, IMappings mapping)
    {
        foreach (var item in mapping)
        {
            // Keys already present are skipped rather than overwritten.
            if (!result.ContainsKey(item.Key))
                result.Add(item.Key, item.Value);
        }
    }
}
