/*
 * Reads named inventories from a code model reader and turns their entries into typed assessment
 * items through the conversion-status object that a subclass supplies. Each public Get...Inventory
 * method follows the same path: resolve an inventory name, read its entries with ReadInventory,
 * then hand them, with the sessionId and executionId from the constructor, to a
 * ConversionStatusBase generator. Several names are resolved by checking whether the reader lists
 * "<name>.pam". When that file is absent the name is empty, so ReadInventory returns an empty
 * sequence without asking the reader and the generator gets no entries. The abstract members let
 * each technology supply its counts, names, resources and conversion status.
 */
using System.Collections.Generic;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using UsagesInventoryItem = Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.UsagesInventoryItem;

namespace Snowflake.SnowConvert.SparkCommon.Reports.InventoryProcessor;

/// <summary>
///     This class processes the different inventories contained within code model.
/// </summary>
public abstract class InventoryProcessor(ICodeModelReader codeProcessorReader, string sessionId, string executionId)
{
    public abstract int CountCodeFiles(IEnumerable<FileInfoEntry> fileEntries);

    public abstract int CountLinesOfCode(IEnumerable<LineCountsEntry> lineCountsEntries);

    public abstract int CountProjectFiles(IEnumerable<FileInfoEntry> fileEntries);

    public abstract string GetCodeProcessorName();

    /// <summary>
    /// Every public inventory method calls this anew and nothing here caches it, so whether each
    /// call gets a fresh instance is up to the subclass.
    /// </summary>
    public abstract ConversionStatusBase GetConversionStatus();

    public abstract string GetDefaultEWICode();

    public abstract string GetDocxTemplateDir();

    public abstract IIssueResources GetIssueResources();

    public abstract string GetNugetVersion();

    public abstract string GetSnowparkLibrary();

    public abstract IEnumerable<string> GetSupportedPackages();

    public abstract IEnumerable<string> GetSparkApiFullNames();

    public abstract Dictionary<string, string> GetSparkApiFullNameCategory();

    public abstract string GetTechnology();

    public abstract bool MatchInvEntryRow(ApiUsagesInventoryItem item, string[] row);

    public IEnumerable<ApiUsagesInventoryItem> GetSparkUsagesInventory()
    {
        var statusBase = GetConversionStatus();
        // The name depends on which .pam files the reader lists; see GetSparkUsagesInventoryName
        // for the fallback order.
        var inventoryName = GetSparkUsagesInventoryName(codeProcessorReader);
        var inventoryEntries = ReadInventory(inventoryName);
        return statusBase.GenerateItemsFromInventoryEntries(inventoryEntries, sessionId, executionId);
    }

    public IEnumerable<UsagesInventoryItem> GetThirdPartyUsagesInventory()
    {
        var statusBase = GetConversionStatus();
        var inventoryName = GetThirdPartyUsagesInventoryName();
        var inventoryEntries = ReadInventory(inventoryName);
        // Third-party and pandas usages go through GenerateInventoryItemsFromInventoryEntries and
        // yield the contracts UsagesInventoryItem named by the alias at the top, not
        // ApiUsagesInventoryItem.
        return statusBase.GenerateInventoryItemsFromInventoryEntries(inventoryEntries, sessionId, executionId);
    }

    /// <summary>
    ///     Gets the pandas usages inventory items.
    /// </summary>
    /// <returns>Pandas usages inventory items</returns>
    public IEnumerable<UsagesInventoryItem> GetPandasUsagesInventory()
    {
        var statusBase = GetConversionStatus();
        var inventoryName = GetPandasUsagesInventoryName();
        var inventoryEntries = ReadInventory(inventoryName);
        return statusBase.GenerateInventoryItemsFromInventoryEntries(inventoryEntries, sessionId, executionId);
    }

    public IEnumerable<ImportUsagesInventoryItem> GetImportUsagesInventory()
    {
        var statusBase = GetConversionStatus();
        // If ImportUsagesInventory.pam is not listed, the name is empty and the generator receives
        // zero entries rather than the reader being asked for a missing inventory.
        var inventoryName = GetImportUsagesInventoryName(codeProcessorReader);
        var inventoryEntries = ReadInventory(inventoryName);
        return statusBase.GenerateItemsFromImportInventoryEntries(inventoryEntries, sessionId, executionId);
    }

    public IEnumerable<NotebookCellsInventoryItem> GetNotebookCellsInventory()
    {
        var inventoryName = GetNotebookCellsInventoryName(codeProcessorReader);
        var inventoryEntries = ReadInventory(inventoryName);
        // GetConversionStatus is called here after the entries are read, while the usage methods
        // call it before; both orders reach the same generator call.
        return GetConversionStatus().ToNotebookCellsInventoryItems(inventoryEntries, sessionId, executionId);
    }

    public IEnumerable<FileInventoryItem> GetInputFilesInventory()
    {
        var inventoryName = GetInputFilesInventoryName(codeProcessorReader);
        var inventoryEntries = ReadInventory(inventoryName);
        return GetConversionStatus().GenerateItemsFromInputFilesInventoryEntries(
            inventoryEntries,
            sessionId,
            executionId);
    }

    public IEnumerable<SqlElementsInventoryItem> GetSqlElementsInventory()
    {
        // The name comes from the item type's constant and is not checked against the listed .pam
        // files, so the reader is always asked for it.
        var inventoryName = SqlElementsInventoryItem.InventoryName;
        var inventoryEntries = ReadInventory(inventoryName);
        return GetConversionStatus().GenerateSqlElementsItemsFromInventoryEntries(
            inventoryEntries,
            sessionId,
            executionId);
    }

    public IEnumerable<JoinInventoryItem> GetJoinInventory()
    {
        var statusBase = GetConversionStatus();
        // JoinsInventory is read by its fixed name with no presence check, unlike the .pam-guarded
        // inventories.
        var inventoryEntries = ReadInventory("JoinsInventory");
        return statusBase.GenerateItemsFromJoinInventoryEntries(inventoryEntries, sessionId, executionId);
    }

    public IEnumerable<IOFilesInventoryItem> GetIOFilesInventory()
    {
        var statusBase = GetConversionStatus();
        // As with joins, this name is not checked against ReadInventoryNames before reading.
        const string inventoryName = "IOFilesInventory";
        var inventoryEntries = ReadInventory(inventoryName);
        return statusBase.GenerateItemsFromIOFilesInventoryEntries(inventoryEntries, sessionId, executionId);
    }

    private static string GetNotebookCellsInventoryName(ICodeModelReader codeModelReader)
    {
        // The listed names carry the ".pam" extension, but the name returned for reading drops it,
        // so both spellings must change together.
        var hasCellInventory = codeModelReader.ReadInventoryNames()
            .Any(x => x == "NotebookCellsInventory.pam");
        return hasCellInventory ? "NotebookCellsInventory" : string.Empty;
    }

    private static string GetInputFilesInventoryName(ICodeModelReader codeModelReader)
    {
        var hasInputFilesInventory = codeModelReader.ReadInventoryNames()
            .Any(x => x == "InputFilesInventory.pam");
        return hasInputFilesInventory ? "InputFilesInventory" : string.Empty;
    }

    private string GetSparkUsagesInventoryName(ICodeModelReader reader)
    {
        var inventoryNames = reader.ReadInventoryNames();
        // SparkUsagesInventory takes priority: if both it and PreConversionAssessmentInventory are
        // listed, only SparkUsagesInventory is read.
        if (inventoryNames.Any(x => x == "SparkUsagesInventory.pam"))
        {
            return "SparkUsagesInventory";
        }

        // Used only when SparkUsagesInventory.pam is absent; if neither file is listed, the empty
        // name makes ReadInventory return nothing.
        return inventoryNames.Any(x => x == "PreConversionAssessmentInventory.pam")
            ? "PreConversionAssessmentInventory"
            : string.Empty;
    }

    private string GetPandasUsagesInventoryName()
    {
        // Uses the reader captured from the constructor rather than a parameter; it is the same
        // object the parameterised helpers receive.
        var hasInventory = codeProcessorReader.ReadInventoryNames()
            .Any(x => x == "PandasUsagesInventory.pam");
        return hasInventory ? "PandasUsagesInventory" : string.Empty;
    }

    private string GetThirdPartyUsagesInventoryName()
    {
        var hasInventory = codeProcessorReader.ReadInventoryNames()
            .Any(x => x == "ThirdPartyUsagesInventory.pam");
        return hasInventory ? "ThirdPartyUsagesInventory" : string.Empty;
    }

    private string GetImportUsagesInventoryName(ICodeModelReader reader)
    {
        var hasImportUsagesInventory = reader.ReadInventoryNames()
            .Any(x => x == "ImportUsagesInventory.pam");
        return hasImportUsagesInventory ? "ImportUsagesInventory" : string.Empty;
    }

    private IEnumerable<InventoryEntry> ReadInventory(string inventoryName)
    {
        // A null or empty name short-circuits to an empty collection, which lets every name
        // resolver signal "absent" with string.Empty instead of throwing or reading.
        return string.IsNullOrEmpty(inventoryName) ? []
            : codeProcessorReader.ReadInventory(inventoryName);
    }
}
