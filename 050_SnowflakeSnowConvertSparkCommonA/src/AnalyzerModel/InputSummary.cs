/*
 * Aggregates the analyzed input: a dictionary of per-file information, per-extension statistics
 * and precomputed totals. The totals are stored as given and are not derived from the
 * dictionaries. The update methods look up a file by the dictionary key and mutate that
 * FileInformation in place, quietly doing nothing when the key is absent.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
namespace Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;

public class InputSummary()
{

    /// <summary>
    /// Chains to the parameterless constructor, then overwrites the initializer defaults, including
    /// the get-only properties, which a constructor is allowed to assign.
    /// </summary>
    public InputSummary(IDictionary<string, FileInformation> inputFileInformationDictionary, IDictionary<string, ExtensionStats> inputExtensionStats,
        int projectConfigurationFiles, int totalFiles, int totalLinesOfCode, long totalSize
    ) : this()
    {
        InputFileInformationDictionary = inputFileInformationDictionary;
        InputExtensionStats = inputExtensionStats;
        ProjectConfigurationFiles = projectConfigurationFiles;
        TotalFiles = totalFiles;
        TotalLinesOfCode = totalLinesOfCode;
        TotalSize = totalSize;
    }

    public IDictionary<string, FileInformation> InputFileInformationDictionary { get; } = new Dictionary<string, FileInformation>();
    public IDictionary<string, ExtensionStats> InputExtensionStats { get; } = new Dictionary<string, ExtensionStats>();
    public int TotalFiles { get; } = 0;
    public int TotalLinesOfCode { get; } = 0;
    public int ProjectConfigurationFiles { get; set; } = 0;
    public long TotalSize { get; } = 0L;

    public IList<FileInformation> GetFileInformationList()
    {
        // Returns a new list each call, so adding to or removing from it leaves the dictionary
        // unchanged.
        return InputFileInformationDictionary.Values.ToList();
    }

    public void UpdateFileParseResult(string fileFullname, ParseResult parseResult)
    {
        // The key must match the one the dictionary was built with; an unknown key leaves
        // fileInformation null and the call returns.
        InputFileInformationDictionary.TryGetValue(fileFullname, out FileInformation fileInformation);
        if (fileInformation == null)
        {
            return;
        }
        fileInformation.ParseResult = parseResult;
    }

    public void UpdateSizingStat(ISizingStats newStat, string fileName)
    {
        InputFileInformationDictionary.TryGetValue(fileName, out FileInformation fileInformation);
        if (fileInformation == null)
        {
            return;
        }
        // Replacing the statistics must be followed by UpdateLinesOfCode so a notebook's line
        // count reflects the new per-language totals.
        fileInformation.SizingStats = newStat;
        fileInformation.UpdateLinesOfCode();
    }
}
