namespace Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;

/// <summary>
/// A per-table progress line written by the source-load script as
/// <c>{"type":"progress","table":...,"phase":...,"completed":N,"total":N,
/// "rows_loaded":N}</c>.
/// </summary>
/// <param name="Table">The target table the phase applies to.</param>
/// <param name="Phase">The load phase currently running for the table.</param>
/// <param name="Completed">Number of tables completed so far.</param>
/// <param name="Total">Total number of tables in the load.</param>
/// <param name="RowsLoaded">Rows loaded so far.</param>
public sealed record SourceLoadProgress(
    string Table,
    SourceLoadPhase Phase,
    int Completed,
    int Total,
    int RowsLoaded);
