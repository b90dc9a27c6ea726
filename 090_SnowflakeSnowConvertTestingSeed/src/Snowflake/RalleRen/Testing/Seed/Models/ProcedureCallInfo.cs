using Miberia.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// One stored-procedure execution recovered from
/// <c>logging.QUERY_HISTORY</c>, plus the symbol key that identifies the
/// procedure. <see cref="ProcedureName"/> / <see cref="Schema"/> /
/// <see cref="Parameters"/> / <see cref="Statement"/> are rendered on
/// demand when this candidate is accepted into a plan-entry probe; the
/// scan pass only populates the identity fields and the key.
/// </summary>
internal class ProcedureCallInfo
{
    // Fully-qualified procedure name as logged (for example,
    // MYDATABASE.MYSCHEMA.MYPROCEDURE).
    public string ProcedureName { get; set; } = string.Empty;
    /// <summary>
    /// Filled on demand only when the call is accepted into a probe, so it stays empty after the
    /// scan pass.
    /// </summary>
    public string Schema { get; set; } = string.Empty;
    /// <summary>
    /// Set during the scan together with SymbolKey and forms part of the call's identity.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Starts empty rather than null and gets filled only when the call is accepted into a probe.
    /// </summary>
    public List<ParameterValue> Parameters { get; set; } = new();
    // Final SQL statement the procedure issues, e.g. SELECT COUNT(*) FROM ...
    public string Statement { get; set; } = string.Empty;

    // The unique symbol key that identifies this procedure within the
    // imported workload databases (used to track and deduplicate procedures
    // across log entries).
    public ISymbolKey? SymbolKey { get; set; }

    // Position of the originating log entry. Used to execute procedures in
    // chronological order so that state changes from earlier calls are visible
    // to later ones (for example IF EXISTS ... CREATE OR REPLACE ...).
    public int LogOrdinal { get; set; }
}

/// <summary>
/// Statement-level telemetry from
/// <see cref="QueryLogProcedureScanner.ScanFromFile"/>: how many raw log
/// rows named a procedure this rig could NOT parse (recorded by the
/// shared <see cref="TelemetryQueryLogger"/>, not by this scan).
/// </summary>
internal sealed class QueryLogParseStats
{
    /// <summary>
    /// Counts rows recorded by the shared logger, so it can be nonzero even when this scan reads
    /// every row it sees.
    /// </summary>
    public int UnparsedStatementCount { get; set; }
}
