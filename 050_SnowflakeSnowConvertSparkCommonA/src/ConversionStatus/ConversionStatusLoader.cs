/*
 * Reads status CSV rows into the three data classes. Load hands each file to the first provider
 * that claims it, skips that file's header row and parses each remaining row into one shared
 * ConversionStatusData. A file that no provider finishes makes Load throw. LoadLibrary and
 * LoadDbxElementsData read one embedded resource each, with no provider fallback. Every parse here
 * passes helperFlag true, so Helper and Transformation statuses are stored as WorkAround.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public static class ConversionStatusLoader
{
    /// <summary>
    /// Function that loads Assessment status CSVs data and
    /// creates the objects needed to use it.
    /// </summary>
    public static ConversionStatusData Load(
        string[] fileNames,
        Assembly assembly,
        ILogger logger = null,
        string baseDirectory = null)
    {
        // One data object collects every file, so a full name repeated across files hits a
        // duplicate-key exception on Add.
        var data = new ConversionStatusData();
        // The file system provider comes first, so it is tried before the assembly resources.
        var providers = GetProviders(baseDirectory, logger);

        foreach (var fileName in fileNames)
        {
            // False means no provider handled the file, either because none claimed it or because
            // each claimant threw.
            if (!TryProcessFile(fileName, assembly, providers, data, logger))
            {
                throw new InvalidOperationException($"File '{fileName}' was not handled by any provider");
            }
        }

        return data;
    }

    private static bool TryProcessFile(
        string fileName,
        Assembly assembly,
        ICollection<IConversionStatusDataProvider> providers,
        ConversionStatusData conversionStatusData,
        ILogger logger
    )
    {
        var exceptions = new List<Exception>();

        foreach (var provider in providers)
        {
            try
            {
                // A provider that declines is skipped and not counted as a failure.
                if (!provider.CanHandle(fileName))
                {
                    continue;
                }

                // Skip(1) drops the header row. An exception from reading or parsing lands in the
                // catch, and the next provider is tried.
                ProcessCsvContent(
                    provider.GetData(fileName, assembly).Skip(1),
                    conversionStatusData
                );
                // The first success ends the loop, so later providers are never consulted.
                return true;
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
                logger?.LogError(ex, "Error processing file '{FileName}' with provider '{ProviderName}'", fileName, provider.GetType().Name);
            }
        }

        // The summary is logged only when at least one provider threw. Its total counts declining
        // providers too: a throwing file system provider plus a declining assembly provider reads
        // "1 of 2".
        if (exceptions.Count > 0 && logger != null)
        {
            logger?.LogError(
                "{FailedProviders} of {TotalProviders} providers failed to process file '{FileName}'. Last exception: {Exception}",
                exceptions.Count,
                providers.Count,
                fileName,
                exceptions.Last()
            );
        }
        return false;
    }

    /// <summary>
    /// Function that loads Assessment library CSV data and
    /// creates the objects needed to use it.
    /// </summary>
    public static ConversionStatusLibraryData LoadLibrary(string resourceName, Assembly assembly)
    {
        var data = new ConversionStatusLibraryData();

        // There is no try here, so any parse error or duplicate LibraryPrefix propagates to the
        // caller.
        foreach (var values in CsvFilesHelper.ReadAllLinesCSV(resourceName, assembly).Skip(1))
        {
            var item = LibraryParse(values, true);
            data.AddConversionStatusItem(item);
        }

        return data;
    }

    public static ConversionStatusDbxElementsData LoadDbxElementsData(string resourceName, Assembly assembly)
    {
        var data = new ConversionStatusDbxElementsData();

        foreach (var values in CsvFilesHelper.ReadAllLinesCSV(resourceName, assembly).Skip(1))
        {
            var item = DbxElementParse(values, true);
            data.AddConversionStatusItem(item);
        }

        return data;
    }

    /// <summary>
    /// Column order is library, prefix, origin, supported (3), status (4), target (5), language
    /// (6). bool.Parse accepts "true" or "false" in any case and throws FormatException on anything
    /// else.
    /// </summary>
    private static ConversionStatusLibraryItem LibraryParse(IReadOnlyList<string> values, bool helperFlag = true)
    {
        var library = values[0];
        var libraryPrefixValue = values[1];
        var originValue = GetOrigin(values[2]);
        var mappingStatusColumnValue = GetMappingStatus(values[4], helperFlag);
        var supported = bool.Parse(values[3]);
        var libraryTarget = values[5];
        var sourceLanguage = values[6];

        return new ConversionStatusLibraryItem(library, libraryPrefixValue, originValue, mappingStatusColumnValue, supported, libraryTarget, sourceLanguage);
    }

    /// <summary>
    /// Column positions come from the validation constants, so changing them there changes parsing
    /// here.
    /// </summary>
    private static ConversionStatusDbxElementsItem DbxElementParse(IReadOnlyList<string> values, bool helperFlag = true)
    {
        var category = values[ConversionStatusValidationDbxElementsUtils.Category];
        var element = values[ConversionStatusValidationDbxElementsUtils.Element];
        var toolSupported = bool.Parse(values[ConversionStatusValidationDbxElementsUtils.ToolSupported]);
        var snowflakeSupported = bool.Parse(values[ConversionStatusValidationDbxElementsUtils.SnowflakeSupported]);
        var mappingStatusColumnValue = GetMappingStatus(values[ConversionStatusValidationDbxElementsUtils.MappingStatus], helperFlag);
        var ewi = values[ConversionStatusValidationDbxElementsUtils.Ewi];

        return new ConversionStatusDbxElementsItem(category, element, toolSupported, snowflakeSupported, mappingStatusColumnValue, ewi);
    }

    private static Origin GetOrigin(string enumOption)
    {
        // On a failed parse TryParse leaves the enum's zero value, and the result flag is
        // discarded.
        _ = Enum.TryParse(enumOption, out Origin originValue);
        return originValue;
    }

    /// <summary>
    /// Columns 1, 6 and 5 feed ConversionNamesData, 9 is Automated, 10 is Supported, 11 is status,
    /// 12 is comments, 13 is the EWI, 14–15 are the SCOS flags and 16 is the SCOS EWI. Columns 2–4,
    /// 7 and 8 are not read.
    /// </summary>
    public static ConversionStatusItem Parse(string[] values, bool helperFlag = true)
    {
        var status = values.GetValueAtIndex(11);
        return new ConversionStatusItem
        {
            Category = values.GetValueAtIndex(0),
            ConversionNamesData = new ConversionNamesData(
                values.GetValueAtIndex(1),
                values.GetValueAtIndex(6),
                values.GetValueAtIndex(5)
            ),
            Supported = values.ParseBoolValueAtIndex(10),
            Automated = values.ParseBoolValueAtIndex(9),
            Status = GetMappingStatus(status, helperFlag),
            EWICode = values.GetValueAtIndex(13),
            Comments = values.GetValueAtIndex(12),
            IsScosSupported = values.ParseBoolValueAtIndex(14),
            IsScosToolSupported = values.ParseBoolValueAtIndex(15),
            ScosEwi = values.GetValueAtIndex(16),
        };
    }

    /// <summary>
    /// With helperFlag true, a value that parses to Helper or Transformation becomes WorkAround,
    /// while Direct stays Direct. With false, the parsed value is returned unchanged.
    /// </summary>
    public static MappingStatusKind GetMappingStatus(
        string mappingStatusColumnValue,
        bool helperFlag
    )
    {
        var mappingStatus = MappingStatusUtils.Parse(mappingStatusColumnValue);
        if (!helperFlag)
        {
            return mappingStatus;
        }

        if (mappingStatus.Equals(MappingStatusKind.Helper) || mappingStatus.Equals(MappingStatusKind.Transformation))
        {
            return MappingStatusKind.WorkAround;
        }

        return mappingStatus;
    }

    /// <summary>
    /// Every row goes through Parse with helperFlag true and is keyed by its source full name.
    /// </summary>
    private static void ProcessCsvContent(IEnumerable<string[]> csvLines, ConversionStatusData data)
    {
        foreach (var values in csvLines)
        {
            var item = Parse(values, true);
            data.AddConversionStatusItem(item);
        }
    }

    private static ICollection<IConversionStatusDataProvider> GetProviders(string baseDirectory = null, ILogger logger = null)
    {
        // New provider instances are created for each Load call.
        return
        [
            new FileSystemProvider(baseDirectory, logger),
            new AssemblyResourceProvider(logger)
        ];
    }
}
