/*
 * Describes the state a Python and Scala collection pass works against: one inventory storage per
 * kind of item (usages, imports, joins, I/O files, SQL statements and elements, packages), plus
 * settings, version strings and string-keyed lookup tables. Almost every storage is get-only, so a
 * pass uses the instance the implementer provides and cannot swap it. The package storage, the
 * conversion-status data, the input summary and the join list are settable, so they can be
 * attached after the context is built.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

public interface IPySclCollectorContext : IPySclCollectorContextBase
{
    public SnowConvertLight SnowConvert { get; }

    public InventoryStorage<ApiUsagesInventoryItem> SparkUsagesInventoryStorage { get; }

    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    IPyCollectorInventoriesWriter PyCollectorInventoriesWriter { get; set; }

    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    ISmaSettings SmaSettings { get; init; }
    
    /// <summary>
    /// Init-only, so the dictionary instance is fixed once the context is built, but its
    /// string-to-count entries can still be added or changed.
    /// </summary>
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    IDictionary<string, int> DataFrameAssignmentsQuantity { get; init; }
    
    /// <summary>
    /// Each key holds a set, so adding the same string twice under one key leaves a single entry.
    /// </summary>
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    public IDictionary<string, ISet<string>> ScopeEntryPoints { get; init; }
    
    /// <summary>
    /// A key maps to exactly one string, so two different values for the same key cannot both be
    /// kept.
    /// </summary>
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    IDictionary<string, string> ModuleSymbolFullNameToFilePathDictionary { get; init; }
    
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    InventoryStorage<ThirdPartyUsagesInventoryItem> ThirdPartyUsagesInventoryStorage { get; }

    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    InventoryStorage<ImportUsagesInventoryItem> ImportUsagesInventoryStorage { get; }
    
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    InventoryStorage<PandasUsagesInventoryItem> PandasUsagesInventoryStorage { get; }

    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    InventoryStorage<DbxElementsInventoryItem> DbxElementsInventoryStorage { get; }
    
    /// <summary>
    /// Typed as the IInventoryStorage interface rather than the concrete InventoryStorage used by
    /// most of its siblings, so any implementation can back it.
    /// </summary>
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    IInventoryStorage<SqlEmbeddedUsageInventoryItem> SqlEmbeddedUsageInventoryStorage { get; }
    
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    InventoryStorage<JoinInventoryItem> JoinMetricsStorage { get; }
    
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    InventoryStorage<IOFilesInventoryItem> IOFilesInventoryStorage { get; }

    InventoryStorage<SqlStatementsInventoryItem> SqlStatementsInventoryStorage { get; }
    ExtractSqlAssessment.SqlExtractionReportStorage SqlExtractionReportStorage { get; }

    // The SQL elements inventory, with the catalogue and flavor its rows are looked up in (null where a task keeps none).
    IInventoryStorage<SqlElementsInventoryItem> SqlElementsInventoryStorage { get; }
    SqlElementsInfo.ISqlElementsInfoData SqlElementsInfoData { get; }
    Snowflake.SnowConvert.SparkCommon.Contracts.Enums.SqlFlavor SqlFlavor { get; }
    
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    ReaderWriterFormatInfo ReaderWriterFormatInfo { get; set; }

    public string SnowparkPythonVersion { get; }
    
    public string SnowparkPandasVersion { get; }
    
    public string SnowparkScalaVersion { get; }
    
    public string PandasVersion { get; }

    public string GetElementPackage(string name);

    /// <summary>
    /// Last-in-first-out: pushes and pops must pair up, or later Peek calls see the wrong entry on
    /// top.
    /// </summary>
    public Stack<string> ClassStack { get; }

    public string CurrentAlias { get; }
    
    public string AssessmentModelPath { get; set; }
    
    /// <summary>
    /// Settable, unlike the other inventory storages, so the package inventory can be assigned
    /// after the context is built.
    /// </summary>
    public InventoryStorage<PackagesInventoryItem> PackagesInventoryStorage { get; set; }

    public ConversionStatusLibraryData ConversionStatusLibraryData { get; set; }

    public ConversionStatusDbxElementsData ConversionStatusDbxElementsData { get; set; }

    public InputSummary InputSummary { get; set; }

    /// <summary>
    /// Init-only set; adding a name that is already present leaves it unchanged, so each name is
    /// held at most once.
    /// </summary>
    public ISet<string> PackagesProcessed { get; init; }

    /// <summary>
    /// Settable list of Join objects, kept separately from JoinMetricsStorage, which stores
    /// JoinInventoryItem rows.
    /// </summary>
    public List<Join> JoinsList { get; set; }

}
