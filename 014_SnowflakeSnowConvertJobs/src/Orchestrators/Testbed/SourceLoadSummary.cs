using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;

// One table the source phase could not load or verify.
public sealed record FailedLoadTable(string Table, string Side, string Category, string Error)
{
    // One-line display string for the run summary, e.g.
    //   "DataConversionTester [local]: (2398): Internal Error: ..."
    public override string ToString()
    {
        // A null Category leaves only the side in brackets, e.g. "[local]".
        var head = Category is null ? Side : $"{Side}, {Category}";
        // Split with a limit of 2 stops after the first newline, so a long multi-line error or
        // stack trace is never fully split; a null Error gives a null firstLine.
        var firstLine = Error?.Split('\n', 2)[0].Trim();
        return string.IsNullOrEmpty(firstLine) ? $"{Table} [{head}]" : $"{Table} [{head}]: {firstLine}";
    }
}

/// <summary>
/// Outcome of loading one table's source data into the local database. <see cref="Category"/> is only
/// meaningful when <see cref="Loaded"/> is false, where it drives the source workflow's warning summary.
/// </summary>
public sealed record SourceLoadTableResult(string Table, bool Loaded, int Rows, string Error)
{
    /// <summary>
    /// Loaded rows always report None, so a leftover Error on a loaded table never reaches the
    /// classifier.
    /// </summary>
    public SourceLoadFailureCategory Category => Loaded ? SourceLoadFailureCategory.None : SourceLoadFailureClassifier.Classify(Error);
}

public sealed record SourceMigrateResult(
    string Table,
    MigratePhase Phase,
    int RowsCopied,
    string Error,
    int InFlight = 0);

/// <summary>A source file the shared parser does not use, so the load phase never handled it.</summary>
public sealed record SourceFileNotDelivered(string ObjectName, string Reason);

public sealed record SourceLoadSummary(
    int TablesTotal,
    int TablesLoaded,
    int TablesFailed,
    int TablesSkipped,
    long RowsLoaded,
    IReadOnlyList<string> SkippedObjects,
    int TablesMigrated,
    int TablesMigrateFailed,
    long RowsMigrated)
{
    public int FilesDelivered { get; init; }
    /// <summary>
    /// Defaults to an empty list rather than null, so callers can enumerate it without a check.
    /// </summary>
    public IReadOnlyList<SourceFileNotDelivered> FilesNotDelivered { get; init; } =
        System.Array.Empty<SourceFileNotDelivered>();
    /// <summary>
    /// Counted apart from TablesMigrated; RowsRejected holds the rows those copies dropped.
    /// </summary>
    public int TablesMigratedPartial { get; init; }
    public long RowsRejected { get; init; }
}
