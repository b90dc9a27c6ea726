/*
 * Base for CSV reports built from one row type. It checks whether the report is enabled, resolves
 * the output path, asks the writer model for the inventory of its Kind and writes the rows through
 * a record converter. When there is no inventory, or the inventory yields no rows, it writes a
 * one-cell file holding EmptyReportMessage instead. Subclasses supply Kind, names and the empty
 * message, and may opt in to sorting rows by their converted string fields.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

public abstract class SnowCustomReportWriter<T> : SnowReportWriter, ICustomReport where T : class, IReportField
{
    private readonly ITableRecordConverter<T> tableRecordConverter;

    protected abstract ReportKind Kind { get; }
    protected abstract string EmptyReportMessage { get; }

    protected SnowCustomReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<T> tableRecordConverter,
        ILogger logger)
        : base(configurationProvider, setup, writerModel, logger)
    {
        this.tableRecordConverter = tableRecordConverter;
    }

    /// <summary>
    /// Ranks reports by Kind for callers that order report writing. Kinds not listed get
    /// int.MaxValue, so they come after every listed kind.
    /// </summary>
    public int WriteOrder => Kind switch
    {
        ReportKind.ObjectDependencies => 0,
        ReportKind.TopLevelCodeUnits => 1,
        ReportKind.EmbeddedCodeUnits => 2,
        ReportKind.TopLevelObjectsEstimation => 3,
        ReportKind.RenamingReport => 4,
        ReportKind.SQLTableProperties => 5,
        ReportKind.Issues => 6,
        ReportKind.IssuesEstimation => 7,
        ReportKind.IssuesAggregate => 8,
        ReportKind.EffortEstimationFormula => 9,
        ReportKind.ObjectReferences => 10,
        ReportKind.SqlObjects => 11,
        ReportKind.FunctionsUsage => 12,
        ReportKind.FunctionsInventory => 13,
        ReportKind.Elements => 14,
        ReportKind.TypeMappings => 15,
        ReportKind.Exceptions => 16,
        ReportKind.EtlReplatformReport => 17,
        ReportKind.EtlReplatformIssuesReport => 18,
        ReportKind.EtlAndBiRepointingReport => 19,
        _ => int.MaxValue
    };

    protected virtual bool SortsRows => false;

    /// <summary>
    /// A custom reports path, when imported, replaces the path given. Any exception is logged and
    /// turned into false instead of propagating.
    /// </summary>
    public virtual bool GenerateReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath)
    {
        if (!ShouldReportBeGenerated)
        {
            return false;
        }
        try
        {
            string fullReportPath = Path.Combine(ReportsCustomPath ?? reportPath, FormattedReportName);
            Logger.LogInformation(LogId + "Writing the " + ReportFriendlyName + " report");
            return GenerateReport(fullReportPath, assessmentModeModel);
        }
        catch (Exception e)
        {
            Logger?.LogError(LogId + "Unable to generate " + ReportFriendlyName + " report. Please see the details {0} with stacktrace: {1}", e.Message, e.StackTrace);
        }
        return false;
    }

    /// <summary>
    /// TryEnumerateInventory failing means the model has no inventory for this Kind, which yields
    /// the empty-message file rather than no file.
    /// </summary>
    protected virtual bool GenerateReport(string path, IAssessmentModeModel model)
    {
        if (!WriterModel.TryEnumerateInventory(Kind, model, out IEnumerable<T> rows))
        {
            return GenerateEmptyReport(path);
        }
        if (SortsRows)
        {
            // Each row is converted to strings once and then ordered field by field. For example,
            // ["a","b"] comes before ["a","c"], and ["a"] comes before ["a","b"]. OrderBy is
            // deferred and buffers every row once the writer starts enumerating.
            rows = rows
                .Select(row => (Row: row, Fields: tableRecordConverter.ObjectToStringArray(row)))
                .OrderBy(row => row.Fields, FieldsComparer.Instance)
                .Select(row => row.Row);
        }
        // If the inventory yields no rows, the empty-message file is written to the same path.
        return WriteObservedRows(path, rows) || GenerateEmptyReport(path);
    }

    /// <summary>
    /// The flag is set only while CsvObjectWriter enumerates the wrapped rows, so it is read after
    /// WriteAll returns.
    /// </summary>
    protected bool WriteObservedRows(string path, IEnumerable<T> rows)
    {
        bool sawRow = false;
        CsvObjectWriter<T>.WriteAll(path, tableRecordConverter, ObserveRows(rows, () => sawRow = true));
        return sawRow;
    }

    /// <summary>
    /// A deferred iterator, so onRow runs for each row as the consumer pulls it, not when this
    /// method is called.
    /// </summary>
    private static IEnumerable<T> ObserveRows(IEnumerable<T> rows, Action onRow)
    {
        foreach (T row in rows)
        {
            onRow();
            yield return row;
        }
    }

    protected virtual bool GenerateEmptyReport(string path)
    {
        var header = new string[] { EmptyReportMessage };
        CsvWriter.WriteAll(path, new List<string[]> { header });
        return true;
    }

    private sealed class FieldsComparer : IComparer<string[]>
    {
        public static readonly FieldsComparer Instance = new FieldsComparer();

        /// <summary>
        /// Nulls sort first, and ordinal comparison makes the order independent of culture.
        /// </summary>
        public int Compare(string[]? x, string[]? y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x is null) return -1;
            if (y is null) return 1;
            for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
            {
                int cmp = string.CompareOrdinal(x[i], y[i]);
                if (cmp != 0) return cmp;
            }
            return x.Length.CompareTo(y.Length);
        }
    }
}
