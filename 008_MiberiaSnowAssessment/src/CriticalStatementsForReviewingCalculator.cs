using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment.Readme;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

/// <summary>
/// The CriticalStatementsForReviewingCalculator class is a custom calculator of README tables for the Snow Assessment suite.
/// </summary>
[Export(typeof(IReadmeTableCalculator))]
[Export(typeof(ICriticalStatementsForReviewingCalculator))]
public class CriticalStatementsForReviewingCalculator : BaseReadmeTableCalculator, ICriticalStatementsForReviewingCalculator
{
    /// <summary>
    /// Table index for the CriticalStatementsForReviewing table.
    /// </summary>
    public override int TableIndex => TemplateInformation.CriticalStatementsForReviewingTableIndex;

    /// <summary>
    /// This list sets which rows the table has and their order. Every name here gets a zero count,
    /// even if it is never found.
    /// </summary>
    private readonly List<string> criticalStatementsCollected =
    [
        "Missing Objects",
        "Dynamic SQL",
        "Cursors In Functions",
        "Cursors In Procedures",
        "LOOP In Functions",
        "LOOP In Procedures",
        "OPENQUERY",
        "Subqueries"
    ];

    private readonly IEwiProcessor ewiProcessor;
    /// <summary>
    /// Only these codes are counted. Several codes can feed the same statement, such as the three
    /// for Dynamic SQL.
    /// </summary>
    private readonly Dictionary<string, string> issueToItemMappings = new()
    {
        { "SSC-NORVEVEX-0007", "Missing Objects" },
        { "SSC-EWI-0108", "Subqueries" },
        { "SSC-EWI-0030", "Dynamic SQL" },
        { "SSC-EWI-OR0078", "Dynamic SQL" },
        { "SSC-EWI-TS0075", "Dynamic SQL" }
    };

    /// <summary>
    /// For these codes the issue also has to contain this text in its description, ignoring case,
    /// before it is counted.
    /// </summary>
    private readonly Dictionary<string, string> NecessaryDescription = new()
    {
        { "SSC-EWI-TS0075", "SP_EXECUTESQL" }
    };
    private ConcurrentDictionary<string, ConcurrentDictionary<string, byte>> filesImpacted = null!;
    private ConcurrentDictionary<string, int> totalOccurrences = null!;

    /// <summary>
    /// Constructs CriticalStatementsForReviewing class.
    /// </summary>
    /// <param name="provider">IAssessmentConfigurationProvider instance.</param>
    /// <param name="ewiProcessor">IEwiProcessor instance.</param>
    [ImportingConstructor]
    public CriticalStatementsForReviewingCalculator(IAssessmentConfigurationProvider provider, IEwiProcessor ewiProcessor) : base(provider)
    {
        this.ewiProcessor = ewiProcessor;
        // The counters are filled before any call, so IncreaseCount can index them directly for
        // every collected statement.
        InitializeCountDictionaries();
    }

    /// <summary>
    /// GetTableItems method that will retrieve the information for the CriticalStatementsForReviewing table.
    /// </summary>
    /// <param name="model">Model received from the assessment.</param>
    /// <returns>Items for the table.</returns>
    public override IEnumerable<IMarkdownTableItem> GetTableItems(IAssessmentModeModel model)
    {
        // Counts are never reset here, so each call adds the issues again. Calling it twice gives
        // double counts unless ResetCounts runs in between.
        CalculateItemsFromIssues();
        return CreateTableItemsFromCounts();
    }

    /// <summary>
    /// Increases en element count from criticalStatementsCollected.
    /// </summary>
    /// <param name="statement">String to identify element in criticalStatementsCollected.</param>
    /// <param name="fileName">Name of the file in which the statement is located.</param>
    public void IncreaseCount(string statement, string fileName)
    {
        // The inner dictionary works as a set, so a file is counted only once however often the
        // statement appears in it. A statement that is not in the collected list throws
        // KeyNotFoundException.
        filesImpacted[statement].TryAdd(fileName, 0);
        // The increment is a read and then a write, not an atomic operation, even though the
        // dictionary is concurrent.
        totalOccurrences[statement]++;
    }

    /// <summary>
    /// Gets the the total occurrences for a critial statement.
    /// </summary>
    /// <param name="criticalStatement">Critical Statement to fetch occurrences (case sensitive).</param>
    /// <returns>The number of times the critical statement was found.</returns>
    public int GetCriticalStatementOccurrences(string criticalStatement)
    {
        if (!totalOccurrences.TryGetValue(criticalStatement, out int value))
        {
            return 0;
        }

        return value;
    }

    /// <summary>
    /// Gets the number of files in which a critial statement is present.
    /// </summary>
    /// <param name="criticalStatement">Critical Statement to fetch amount of files (case sensitive).</param>
    /// <returns>Number of files in which statement is found.</returns>
    public int GetCriticalStatementFilesImpacted(string criticalStatement)
    {
        // The files counted are distinct file names, while the occurrences are counted one by one.
        // For example, 3 hits in 2 files give 3 and 2.
        if (!filesImpacted.TryGetValue(criticalStatement, out var statementFiles))
        {
            return 0;
        }

        return statementFiles.Count;
    }

    /// <summary>
    /// Reset counts to be zero.
    /// </summary>
    public void ResetCounts()
    {
        InitializeCountDictionaries();
    }

    private void CalculateItemsFromIssues()
    {
        foreach (var ewi in ewiProcessor.Issues)
        {
            if (!issueToItemMappings.TryGetValue(ewi.Code, out var statementName))
            {
                continue;
            }

            // A code with no required text, or with empty required text, is always counted.
            if (NecessaryDescription.TryGetValue(ewi.Code, out var desc) && !string.IsNullOrEmpty(desc)
                && !ewi.Description.Contains(desc, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            IncreaseCount(statementName, ewi.ParentFile); ;
        }
    }
    private IEnumerable<IMarkdownTableItem> CreateTableItemsFromCounts()
    {
        var tableItems = new List<IMarkdownTableItem>();

        foreach (var statementName in criticalStatementsCollected)
        {
            tableItems.Add(new CriticalStatementsForReviewingTableItem
            {
                ItemName = statementName,
                Occurrences = this.GetCriticalStatementOccurrences(statementName),
                FilesImpacted = this.GetCriticalStatementFilesImpacted(statementName)
            });
        }

        return tableItems;
    }

    /// <summary>
    /// New dictionaries replace the old ones rather than being cleared, so a reader holding the old
    /// ones keeps the old counts.
    /// </summary>
    private void InitializeCountDictionaries()
    {
        var ctListOfFiles = new List<KeyValuePair<string, ConcurrentDictionary<string, byte>>>();
        var ctListOfOccurrences = new List<KeyValuePair<string, int>>();
        foreach (var name in criticalStatementsCollected)
        {
            ctListOfFiles.Add(new KeyValuePair<string, ConcurrentDictionary<string, byte>>(name, new ConcurrentDictionary<string, byte>()));
            ctListOfOccurrences.Add(new KeyValuePair<string, int>(name, 0));
        }
        filesImpacted = new ConcurrentDictionary<string, ConcurrentDictionary<string, byte>>(ctListOfFiles);
        totalOccurrences = new ConcurrentDictionary<string, int>(ctListOfOccurrences);
    }
}
