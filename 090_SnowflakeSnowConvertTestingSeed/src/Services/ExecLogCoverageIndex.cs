using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// <see cref="Abstractions.IExecLogCoverageReader"/>'s service.
/// </summary>
/// <remarks>
/// The proof loop asks two different questions of an execution log, and the module
/// answers the first: which arm of a branch the real call took (CONTRACT.md §Execlog
/// linkage, step (d)), matched by the call's statement key because the call names
/// what was run. The other question — which statements ran inside a body the case
/// never arrives at — is the Transform-5 line-hit index, matched by a qualified
/// name and a line number because there is no call to re-execute. The two indexes
/// mirror each other (this one reads <c>exec_log_coverage.json</c>, that one reads
/// <c>execution_log_summary.json</c>) but they are not interchangeable: a line hit
/// placed on an arm is rejected by SCAI's coverage loader, so a caller matching
/// branches must be given this index and only this one.
/// </remarks>
/// <param name="byStatement">Call records keyed by the real call's executed statement, ordinal.</param>
/// <param name="armsByProcedure">A procedure's arms keyed by its qualified name, ordinal.</param>
internal sealed class ExecLogCoverageIndex(
    IReadOnlyDictionary<string, CoveredCall> byStatement,
    IReadOnlyDictionary<string, IReadOnlyList<SeedArm>> armsByProcedure)
{
    /// <summary>An index with no records — a run whose log has no coverage artifact.</summary>
    internal static readonly ExecLogCoverageIndex Empty = new(
        new Dictionary<string, CoveredCall>(StringComparer.Ordinal),
        new Dictionary<string, IReadOnlyList<SeedArm>>(StringComparer.Ordinal));
    /// <summary>
    /// Looks up a call by its executed statement, trimmed so it matches keys the reader stored
    /// trimmed. A null statement returns null rather than throwing, and the comparison is ordinal,
    /// so letter case must match the logged text exactly.
    /// </summary>
    internal CoveredCall? Find(string statement)
        => statement is not null && byStatement.TryGetValue(statement.Trim(), out var hit) ? hit : null;

    /// <summary>
    /// Returns the branch arms recorded for a procedure, or null when the coverage file listed no
    /// such procedure. An empty list means the procedure was listed with no arms, which is distinct
    /// from absent.
    /// </summary>
    internal IReadOnlyList<SeedArm>? ArmsOf(string procedure)
        => armsByProcedure.TryGetValue(procedure, out var arms) ? arms : null;
}

/// <summary>
/// One <c>CAPTURE CALL</c> statement's record in <c>exec_log_coverage.json</c>
/// (contract §Execlog linkage / Call contract (b)): which call it was and the arm of
/// each branch that call's input reaches. The record is empty when the call's log
/// predates the coverage files, in which case it steers nothing.
/// </summary>
internal sealed record CoveredCall(
    string Procedure,
    SeedCallKind Kind,
    IReadOnlyList<SeedArmRef> Reaches);
