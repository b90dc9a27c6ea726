/*
 * Keeps per-destination candidates for SSIS full-table replacement and compares relational table
 * and output-relation identities that decide whether two references point at the same object.
 * Register stores each destination as a preliminary entry. Qualification failure, rejection,
 * folding, a failed promotion and sealing all end the preliminary state. TryPromote is the only
 * step that marks an entry promoted, and it reserves the entry's emptying-statement plans under
 * their reservation keys. Later callers read promoted suppressions per task, mark them consumed,
 * and RollbackPromotion releases the reservations of a promoted entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

/// <summary>
/// Relation identities compare by alias alone, ignoring case, so "Sales" and "SALES" match.
/// </summary>
public sealed record SsisResolvedOutputRelationIdentity(string Alias)
{
    public const string ProfileDefaultDatabase = "profile-default-database";
    public const string ProfileDefaultSchema = "profile-default-schema";

    public bool Matches(SsisResolvedOutputRelationIdentity other)
    {
        ArgumentNullException.ThrowIfNull(other);
        return string.Equals(Alias, other.Alias, StringComparison.OrdinalIgnoreCase);
    }
}

/// <summary>
/// SSIS-owned relational table identity.
/// </summary>
public sealed class SsisResolvedTableIdentity
{
    /// <summary>
    /// Every name part goes through Normalize, and a table that normalizes to null becomes an empty
    /// string, so Table is never null.
    /// </summary>
    public SsisResolvedTableIdentity(
        string? server,
        string? database,
        string? schema,
        string table,
        string? connectionManagerId,
        bool serverAgreesWithConnection)
    {
        Server = Normalize(server);
        Database = Normalize(database);
        Schema = Normalize(schema);
        Table = Normalize(table) ?? string.Empty;
        ConnectionManagerId = connectionManagerId;
        ServerAgreesWithConnection = serverAgreesWithConnection;
    }

    public string? Server { get; }
    public string? Database { get; }
    public string? Schema { get; }
    public string Table { get; }
    public string? ConnectionManagerId { get; }
    public bool ServerAgreesWithConnection { get; }

    /// <summary>
    /// Server and database are left out of the display name: schema "dbo" and table "Orders" give
    /// "dbo.Orders", and no schema gives "Orders".
    /// </summary>
    public string DisplayName => Schema is null
        ? Table
        : Schema + "." + Table;

    public bool Matches(SsisResolvedTableIdentity other)
    {
        ArgumentNullException.ThrowIfNull(other);
        // Strict matching: both sides must have ServerAgreesWithConnection set and equal table
        // names, and SamePart must hold for server, database and schema. A part agrees when both
        // values are present and equal ignoring case, or both are missing on the same connection
        // manager.
        if (!ServerAgreesWithConnection || !other.ServerAgreesWithConnection)
        {
            return false;
        }

        if (!string.Equals(Table, other.Table, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return SamePart(Server, other.Server, ConnectionManagerId, other.ConnectionManagerId)
            && SamePart(Database, other.Database, ConnectionManagerId, other.ConnectionManagerId)
            && SamePart(Schema, other.Schema, ConnectionManagerId, other.ConnectionManagerId);
    }

    /// <summary>
    /// Same relational object with compatible parts but only a weakened
    /// provenance. Conflicting fully resolved parts are never a match.
    /// </summary>
    public bool PotentiallyMatches(SsisResolvedTableIdentity other)
    {
        ArgumentNullException.ThrowIfNull(other);

        // Compared with Matches, a missing part is allowed here: a part missing on either side is
        // compatible, and only two present, differing parts reject.
        if (!ServerAgreesWithConnection || !other.ServerAgreesWithConnection)
        {
            return false;
        }

        if (!string.Equals(Table, other.Table, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (PartsConflict(Server, other.Server) ||
            PartsConflict(Database, other.Database) ||
            PartsConflict(Schema, other.Schema))
        {
            return false;
        }

        // Once no part conflicts, a shared connection manager id is enough. string.Equals treats
        // two nulls as equal, so two identities without a connection manager id also pass at this
        // point.
        if (string.Equals(
                ConnectionManagerId,
                other.ConnectionManagerId,
                StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // On different connection managers, both server and database must be present on both sides
        // and equal. For example, SRV/DB on connection A and SRV/DB on connection B match, but a
        // missing database on either side does not.
        return Server is not null && other.Server is not null
            && Database is not null && other.Database is not null
            && string.Equals(Server, other.Server, StringComparison.OrdinalIgnoreCase)
            && string.Equals(Database, other.Database, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Assumes the default dbo schema where exactly one side leaves the schema
    /// undeclared on the same connection manager. It is not equality everywhere else.
    /// </summary>
    public bool MatchesAssumingDefaultSchema(SsisResolvedTableIdentity other)
    {
        ArgumentNullException.ThrowIfNull(other);
        // Exactly one side must omit the schema. When both omit it or both declare it, this
        // returns false and those cases are left to Matches.
        if ((Schema is null) == (other.Schema is null))
        {
            return false;
        }

        // The dbo assumption is made only on one non-null connection manager id shared by both
        // sides, compared ignoring case.
        if (ConnectionManagerId is null ||
            !string.Equals(ConnectionManagerId, other.ConnectionManagerId, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Filling the missing schema with "dbo" on both sides, then applying strict Matches, gives
        // this result. For example, "Orders" and "dbo.Orders" on the same connection manager match
        // when server and database also agree.
        return WithDefaultSchema().Matches(other.WithDefaultSchema());
    }

    public bool CouldBeSameTable(SsisResolvedTableIdentity other)
    {
        ArgumentNullException.ThrowIfNull(other);
        // This is the loosest comparison: it ignores server, connection manager and
        // ServerAgreesWithConnection, and it asks only for equal table names and no conflicting
        // database or schema.
        return string.Equals(Table, other.Table, StringComparison.OrdinalIgnoreCase) &&
               !PartsConflict(Database, other.Database) &&
               !PartsConflict(Schema, other.Schema);
    }

    private SsisResolvedTableIdentity WithDefaultSchema() =>
        new(Server, Database, Schema ?? "dbo", Table, ConnectionManagerId, ServerAgreesWithConnection);

    private static bool SamePart(string? left, string? right, string? leftConnection, string? rightConnection)
    {
        if (left is null && right is null)
        {
            // Two missing parts prove nothing; they may come from two
            // different connection managers.
            return string.Equals(leftConnection, rightConnection, StringComparison.OrdinalIgnoreCase);
        }

        // Unlike PartsConflict, strict matching treats one present and one missing part as a
        // mismatch.
        if (left is null || right is null)
        {
            return false;
        }

        return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
    }

    private static bool PartsConflict(string? left, string? right)
        => left is not null && right is not null &&
           !string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    private static string? Normalize(string? value)
    {
        // Blank or whitespace-only input maps to null.
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        // The value is trimmed, then one outer pair of square brackets or double quotes is
        // removed. For example " [Sales] " becomes "Sales". "[]" leaves an empty string, which is
        // returned as null. Text inside the brackets is not trimmed again.
        var normalized = value.Trim();
        if (normalized.Length >= 2 && normalized.StartsWith('[') && normalized.EndsWith(']'))
        {
            normalized = normalized[1..^1];
        }
        else if (normalized.Length >= 2 && normalized.StartsWith('"') && normalized.EndsWith('"'))
        {
            normalized = normalized[1..^1];
        }

        return normalized.Length == 0 ? null : normalized;
    }
}

/// <summary>
/// Whole-package ownership for SSIS full-table replacement. Data flow strategies create preliminary candidates.
/// Package translation promotes only complete, agreeing candidates and seals unpromoted destinations fail-closed.
/// </summary>
public sealed class SsisFullReplaceIndex
{
    /// <summary>
    /// For a task ref id, this callback gives the command's current source kind and fingerprint, or
    /// null. TryPromote calls it to check that every reserved plan still fits its task.
    /// </summary>
    private readonly Func<string, (SsisExecuteSqlSourceKind Kind, string Fingerprint)?> recomputeFingerprint;
    /// <summary>
    /// Entries are keyed by destination ref id, ignoring case, and Register overwrites an existing
    /// key.
    /// </summary>
    private readonly Dictionary<string, DestinationEntry> destinations =
        new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Maps each reservation key to the task ref id that holds it. Keys are written only by a
    /// successful TryPromote, and a key held by one promotion blocks any other promotion that needs
    /// it.
    /// </summary>
    private readonly Dictionary<string, string> reservations = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> consumedTasks = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Stays an empty map until RegisterComponentReads replaces it. It is passed to the data-flow
    /// qualifier.
    /// </summary>
    private IReadOnlyDictionary<string, IReadOnlyList<SsisResolvedTableIdentity>> componentReads =
        new Dictionary<string, IReadOnlyList<SsisResolvedTableIdentity>>();

    public SsisFullReplaceIndex(
        Func<string, (SsisExecuteSqlSourceKind Kind, string Fingerprint)?> recomputeFingerprint)
    {
        ArgumentNullException.ThrowIfNull(recomputeFingerprint);
        this.recomputeFingerprint = recomputeFingerprint;
    }

    /// <summary>
    /// Builds a new dictionary from the current entries on each access.
    /// </summary>
    public IReadOnlyDictionary<string, SsisFullReplaceDecision> Decisions =>
        destinations.Values.ToDictionary(entry => entry.DestinationRefId, entry => entry.Decision, StringComparer.OrdinalIgnoreCase);

    public bool IsPackageCandidate(string destinationRefId)
        => destinations.TryGetValue(destinationRefId, out var entry) && entry.Preliminary;

    /// <summary>
    /// Validates the finalized DAG against the package-created DBT relation before promotion. Rejection downgrades
    /// the candidate; no data-flow artifact is published here.
    /// </summary>
    public bool TryQualifyDataFlow(
        string destinationRefId,
        DagPipeline<Transformation> dag,
        MartQueryForDbt query)
    {
        ArgumentNullException.ThrowIfNull(dag);
        ArgumentNullException.ThrowIfNull(query);
        // An unknown entry, or one that is no longer preliminary, returns false and is left
        // unchanged.
        if (!destinations.TryGetValue(destinationRefId, out var entry) ||
            !entry.Preliminary)
        {
            return false;
        }
        // A missing relation, or one the resolver does not confirm against the finalized query,
        // ends the preliminary state with R05.
        if (entry.Relation is null ||
            !SsisDbtOutputRelationResolver.Confirms(entry.Relation, query))
        {
            entry.Decision = entry.Decision with
            {
                Code = SsisFullReplaceDecisionCode.R05,
                Detail = "FinalizedRelationMismatch"
            };
            entry.Preliminary = false;
            return false;
        }

        // A non-null result from the qualifier is the rejection reason, and it is stored as the
        // detail under R11.
        var rejection = SsisFullReplaceDataFlowQualifier.RejectDetail(
            dag,
            query.Transformation,
            entry.Table,
            componentReads);
        if (rejection is not null)
        {
            entry.Decision = entry.Decision with
            {
                Code = SsisFullReplaceDecisionCode.R11,
                Detail = rejection
            };
            entry.Preliminary = false;
            return false;
        }

        // Success leaves the entry preliminary, so TryPromote can still act on it.
        return true;
    }

    public bool TryPromote(string destinationRefId)
    {
        if (!destinations.TryGetValue(destinationRefId, out var entry) || !entry.Preliminary)
        {
            return false;
        }

        // The first pass checks every plan before any reservation is written, so a fingerprint
        // mismatch or a key conflict leaves the reservations unchanged.
        foreach (var plan in entry.Plans)
        {
            // The source kind must be equal, and the fingerprint is compared ordinally, so a
            // change in case alone counts as a mismatch.
            var current = recomputeFingerprint(plan.TaskRefId);
            if (current is null ||
                current.Value.Kind != plan.SourceKind ||
                !string.Equals(current.Value.Fingerprint, plan.CommandFingerprint, StringComparison.Ordinal))
            {
                FailReservation(entry, "FingerprintMismatch");
                return false;
            }

            if (reservations.ContainsKey(plan.ReservationKey))
            {
                FailReservation(entry, "ReservationConflict");
                return false;
            }
        }

        // The second pass runs only when all plans passed, and it reserves each key for its task.
        foreach (var plan in entry.Plans)
        {
            reservations[plan.ReservationKey] = plan.TaskRefId;
        }

        entry.Preliminary = false;
        entry.Promoted = true;
        entry.Decision = entry.Decision with { Code = SsisFullReplaceDecisionCode.Promoted, Detail = "Promoted" };
        return true;
    }

    public void RollbackPromotion(string destinationRefId)
    {
        // Only promoted entries are rolled back. Unknown or unpromoted ids are ignored.
        if (!destinations.TryGetValue(destinationRefId, out var entry) || !entry.Promoted)
        {
            return;
        }

        foreach (var plan in entry.Plans)
        {
            reservations.Remove(plan.ReservationKey);
            // A task stays consumed while another reservation still points at it. If task T is
            // reserved by two destinations and one is rolled back, T remains consumed.
            if (!reservations.Values.Contains(plan.TaskRefId, StringComparer.OrdinalIgnoreCase))
            {
                consumedTasks.Remove(plan.TaskRefId);
            }
        }

        entry.Promoted = false;
        // Preliminary stays false after a rollback, so the entry cannot be promoted again without
        // a new Register.
        entry.Decision = entry.Decision with
        {
            Code = SsisFullReplaceDecisionCode.R11,
            Detail = "DataFlowConversionFailed"
        };
    }

    public bool TryGetPromotedSuppression(
        string taskRefId,
        out SsisEmptyingStatementSuppressionPlan plan)
    {
        // Returns the first plan in statement-index order, and the out value is null when there is
        // none.
        plan = PromotedSuppressions(taskRefId).FirstOrDefault()!;
        return plan is not null;
    }

    public IReadOnlyList<SsisEmptyingStatementSuppressionPlan> PromotedSuppressions(string taskRefId) =>
        !reservations.Values.Contains(taskRefId, StringComparer.OrdinalIgnoreCase)
            ? Array.Empty<SsisEmptyingStatementSuppressionPlan>()
            : destinations.Values
                .Where(entry => entry.Promoted)
                .SelectMany(entry => entry.Plans)
                .Where(plan => string.Equals(plan.TaskRefId, taskRefId, StringComparison.OrdinalIgnoreCase))
                .OrderBy(plan => plan.StatementIndex ?? -1)
                .ToList();

    public void MarkSuppressionConsumed(string taskRefId) => consumedTasks.Add(taskRefId);

    /// <summary>
    /// Returns each reserved task once, and only if it has not been marked consumed. With
    /// reservations k1→T1, k2→T1 and k3→T2, and T2 consumed, the result is [T1].
    /// </summary>
    public IReadOnlyList<string> UnconsumedReservedTaskRefIds()
    {
        var result = new List<string>();
        foreach (var taskRefId in reservations.Values.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            if (!consumedTasks.Contains(taskRefId))
            {
                result.Add(taskRefId);
            }
        }

        return result;
    }

    public bool TryGetCandidateDisplayName(string destinationRefId, out string displayName)
    {
        displayName = string.Empty;
        // The display name comes from the first plan. An unknown destination or an empty plan list
        // gives false with an empty string.
        if (!destinations.TryGetValue(destinationRefId, out var entry) || entry.Plans.Count == 0)
        {
            return false;
        }

        displayName = entry.Plans[0].TableDisplayName;
        return true;
    }

    public void RecordRejection(string destinationRefId, SsisFullReplaceDecisionCode code, string detail)
    {
        // Only a preliminary entry records the first rejection, and any later call for that
        // destination does nothing.
        if (!destinations.TryGetValue(destinationRefId, out var entry) || !entry.Preliminary)
        {
            return;
        }

        entry.Preliminary = false;
        entry.Decision = entry.Decision with { Code = code, Detail = detail };
    }

    public void SealUnpromoted()
    {
        foreach (var entry in destinations.Values)
        {
            // Only entries still preliminary are sealed with R11 "NotPromoted". Promoted or
            // already-decided entries keep their decision.
            if (entry.Preliminary)
            {
                entry.Preliminary = false;
                entry.Decision = entry.Decision with
                {
                    Code = SsisFullReplaceDecisionCode.R11,
                    Detail = "NotPromoted"
                };
            }
        }
    }

    public void MarkFlowFolded(string dataFlowRefId)
    {
        foreach (var entry in destinations.Values)
        {
            // Every preliminary destination of the given data flow is settled, matching the data
            // flow id without regard to case.
            if (!entry.Preliminary ||
                !string.Equals(entry.DataFlowRefId, dataFlowRefId, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            entry.Preliminary = false;
            entry.Decision = entry.Decision with
            {
                Code = SsisFullReplaceDecisionCode.FoldedToSnowflakeScript,
                Detail = "FoldedToSnowflakeScript"
            };
        }
    }

    internal void RegisterComponentReads(
        IReadOnlyDictionary<string, IReadOnlyList<SsisResolvedTableIdentity>> reads)
    {
        // Stores the caller's map as given, replacing any earlier one.
        componentReads = reads;
    }

    internal void Register(
        string dataFlowRefId,
        string destinationRefId,
        SsisFullReplaceDecision decision,
        SsisResolvedTableIdentity? table,
        SsisResolvedOutputRelationIdentity? relation,
        IReadOnlyList<SsisEmptyingStatementSuppressionPlan> plans,
        bool preliminary)
    {
        // A new entry replaces any earlier one for the same destination, and it starts unpromoted
        // whatever the earlier entry held.
        destinations[destinationRefId] = new DestinationEntry
        {
            DataFlowRefId = dataFlowRefId,
            DestinationRefId = destinationRefId,
            Decision = decision,
            Table = table,
            Relation = relation,
            Plans = plans,
            Preliminary = preliminary
        };
    }

    private void FailReservation(DestinationEntry entry, string detail)
    {
        // A reservation failure ends the preliminary state with R14 and the given detail.
        entry.Preliminary = false;
        entry.Decision = entry.Decision with
        {
            Code = SsisFullReplaceDecisionCode.R14,
            Detail = detail
        };
    }

    /// <summary>
    /// Preliminary and Promoted are never both true: Register creates entries unpromoted, and
    /// TryPromote clears Preliminary when it sets Promoted.
    /// </summary>
    private sealed class DestinationEntry
    {
        public required string DataFlowRefId { get; init; }
        public required string DestinationRefId { get; init; }
        public required SsisFullReplaceDecision Decision { get; set; }
        public SsisResolvedTableIdentity? Table { get; init; }
        public SsisResolvedOutputRelationIdentity? Relation { get; init; }
        public required IReadOnlyList<SsisEmptyingStatementSuppressionPlan> Plans { get; init; }
        public bool Preliminary { get; set; }
        public bool Promoted { get; set; }
    }
}
