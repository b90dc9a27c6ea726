/*
 * Turns overrides recorded on the sessions that drive a mapping into synthetic SQL lineage edges.
 * A lookup SQL override or lookup table name, a source owner or table name, and a target table
 * name each become a statement with a label. Every edge-producing path uses
 * EnumerateNamedSessionInstances, which drops sessions without a workflow or session name and
 * passes each session to MatchSessionInstances. MatchSessionInstances filters that session's
 * transformation instances by type and instance name, ignoring case. Each edge is keyed by a
 * session-scoped transformation id built from the folder, workflow, session and instance names.
 * The class keeps no state, and its iterators are lazy.
 */
using System;
using System.Collections.Generic;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter
{
    /// <summary>
    /// Lineage extraction for session-level overrides recorded on the driving sessions
    /// of a mapping (lookup, source and target overrides).
    /// </summary>
    internal static class InfPcSessionOverrideLineage
    {
        /// <summary>
        /// Label used for the synthesized read of a session-recorded Lookup table name override.
        /// </summary>
        internal const string SessionLookupTableOverrideReadLabel = "SessionLookupTableOverrideRead";

        /// <summary>
        /// For each matching "Lookup Procedure" session instance, yields at most one edge. A
        /// non-empty SQL override wins; otherwise a non-empty table name is wrapped in a SELECT.
        /// Instances with neither attribute yield nothing, and the dialect is left at its default.
        /// </summary>
        internal static IEnumerable<SessionOverrideEdge> EnumerateLookupOverrideEdges(
            IEnumerable<InfPcRecordedSession> drivingSessions,
            string folderName,
            string lookupInstanceName)
        {
            foreach (var match in EnumerateNamedSessionInstances(drivingSessions, lookupInstanceName, "Lookup Procedure"))
            {
                var (workflowName, sessionName, sessInst) = match;
                // Unlike the source and target paths, the type argument here is null.
                var sessionTransformationId = InfPcNameUtilities.FormatSessionTransformationId(
                    folderName, workflowName, sessionName, lookupInstanceName, null);

                string? lookupSqlOverride = GetTrimmedAttribute(sessInst, "Lookup Sql Override");
                if (!string.IsNullOrEmpty(lookupSqlOverride))
                {
                    yield return new SessionOverrideEdge(
                        sessionTransformationId, lookupSqlOverride!, "Lookup Sql Override", default);
                    // Skipping here keeps a session that carries both attributes from also
                    // emitting a table-name read.
                    continue;
                }

                string? lookupTableName = GetTrimmedAttribute(sessInst, "Lookup table name");
                if (!string.IsNullOrEmpty(lookupTableName))
                {
                    // For example, a table name attribute of "DIM_CUST" gives "SELECT * FROM
                    // DIM_CUST". The name is concatenated as is, without the quoting the target
                    // path applies.
                    yield return new SessionOverrideEdge(
                        sessionTransformationId,
                        "SELECT * FROM " + lookupTableName,
                        SessionLookupTableOverrideReadLabel,
                        default);
                }
            }
        }

        /// <summary>
        /// The override is recorded on the session instance of each upstream source, but every edge
        /// is attributed to the Source Qualifier's session-scoped id. Only predecessors found in
        /// instancesByName that have a source definition are considered.
        /// </summary>
        internal static IEnumerable<SessionOverrideEdge> EnumerateSourceOverrideEdges(
            InfPcInstanceElement sqInstance,
            IEnumerable<InfPcRecordedSession> drivingSessions,
            string folderName,
            string sqInstanceName,
            SourceLanguage? dialect,
            IReadOnlyDictionary<string, InfPcInstanceElement> instancesByName,
            IPowrmartLookupService lookupService)
        {
            // The sessions are materialized once because the inner loop enumerates them again for
            // every predecessor.
            var sessions = drivingSessions as IReadOnlyList<InfPcRecordedSession>
                           ?? new List<InfPcRecordedSession>(drivingSessions);
            foreach (string predecessorName in lookupService.GetPredecessorInstances(sqInstance))
            {
                if (!instancesByName.TryGetValue(predecessorName, out var predecessor)) continue;
                var sourceDef = lookupService.GetSourceDefinition(predecessor);
                if (sourceDef is null) continue;

                foreach (var match in EnumerateNamedSessionInstances(sessions, predecessorName, "Source Definition"))
                {
                    var (workflowName, sessionName, srcInst) = match;
                    string? extractOverride = GetTrimmedAttribute(srcInst, "Owner Name");
                    string? srcTableOverride = GetTrimmedAttribute(srcInst, "Source Table Name");

                    // An edge needs at least one of the owner name or the source table name.
                    if (string.IsNullOrEmpty(extractOverride) && string.IsNullOrEmpty(srcTableOverride))
                        continue;

                    string overrideFullName = InfPcEmbeddedSqlEnumerator.ComposeSourceOverrideFullName(
                        sourceDef, extractOverride, srcTableOverride);
                    // The composed name can still come back empty, and then nothing is emitted for
                    // this session.
                    if (string.IsNullOrEmpty(overrideFullName))
                        continue;

                    string sqTransformationId = InfPcNameUtilities.FormatSessionTransformationId(
                        folderName, workflowName, sessionName, sqInstanceName, "Source Qualifier");
                    // Unlike the lookup and target edges, this edge carries the caller's dialect.
                    yield return new SessionOverrideEdge(
                        sqTransformationId,
                        "SELECT * FROM " + overrideFullName,
                        "SessionSourceTableOverrideRead",
                        dialect);
                }
            }
        }

        /// <summary>
        /// Uses the same precedence as EnumerateLookupOverrideEdges but stops at the first matching
        /// session instance that has either attribute. At most one element of the tuple is
        /// non-null, and (null, null) means no session overrides the lookup.
        /// </summary>
        internal static (string? SessionLookupSourceTable, string? SessionLookupSqlOverride)
            ResolveLookupSessionOverride(
                IEnumerable<InfPcRecordedSession> drivingSessions,
                string lookupInstanceName)
        {
            foreach (var match in EnumerateNamedSessionInstances(drivingSessions, lookupInstanceName, "Lookup Procedure"))
            {
                var (_, _, sessInst) = match;
                string? lookupSqlOverride = GetTrimmedAttribute(sessInst, "Lookup Sql Override");
                if (!string.IsNullOrEmpty(lookupSqlOverride))
                    return (null, lookupSqlOverride);

                string? lookupTableName = GetTrimmedAttribute(sessInst, "Lookup table name");
                if (!string.IsNullOrEmpty(lookupTableName))
                    return (lookupTableName, null);
            }
            return (null, null);
        }

        /// <summary>
        /// Emits an edge only when "Target Table Name" is non-empty. "Table Name Prefix" then
        /// qualifies it: prefix "stg" and table "orders" become the quoted "stg" and the quoted
        /// "orders" joined by a dot.
        /// </summary>
        internal static IEnumerable<SessionOverrideEdge> EnumerateTargetOverrideEdges(
            IEnumerable<InfPcRecordedSession> drivingSessions,
            string folderName,
            string targetInstanceName)
        {
            foreach (var match in EnumerateNamedSessionInstances(drivingSessions, targetInstanceName, "Target Definition"))
            {
                var (workflowName, sessionName, sessInst) = match;
                string? targetTableName = GetTrimmedAttribute(sessInst, "Target Table Name");
                if (string.IsNullOrEmpty(targetTableName))
                    continue;

                string? tablePrefix = GetTrimmedAttribute(sessInst, "Table Name Prefix");
                string target = string.IsNullOrEmpty(tablePrefix)
                    ? EtlIdentifierQuoting.Quote(targetTableName!)
                    : $"{EtlIdentifierQuoting.Quote(tablePrefix!)}.{EtlIdentifierQuoting.Quote(targetTableName!)}";

                string sessionTransformationId = InfPcNameUtilities.FormatSessionTransformationId(
                    folderName, workflowName, sessionName, targetInstanceName, "Target Definition");
                // An INSERT with DEFAULT VALUES names only the written table, so the edge records
                // the target and no columns.
                yield return new SessionOverrideEdge(
                    sessionTransformationId,
                    "INSERT INTO " + target + " DEFAULT VALUES",
                    "SessionTargetTableOverrideWrite",
                    default);
            }
        }

        /// <summary>
        /// Keys are compared case-insensitively, so a later source with the same name replaces an
        /// earlier one. Instances whose type value is missing or not "SOURCE", and instances with
        /// an empty name, are skipped.
        /// </summary>
        internal static Dictionary<string, InfPcInstanceElement> BuildSourceInstancesByName(InfPcMapping mapping)
        {
            var result = new Dictionary<string, InfPcInstanceElement>(StringComparer.OrdinalIgnoreCase);
            foreach (var instance in mapping.Instances)
            {
                var type = instance.Type;
                if (!string.Equals(type.Value?.Value.AsString(), "SOURCE", StringComparison.OrdinalIgnoreCase))
                    continue;
                string name = instance.Name.Value.AsString();
                if (!string.IsNullOrEmpty(name))
                    result[name] = instance;
            }
            return result;
        }

        /// <summary>Yields workflow/session/instance matches across driving sessions.</summary>
        private static IEnumerable<(string WorkflowName, string SessionName, InfPcRecordedSessionInstance Instance)>
            EnumerateNamedSessionInstances(
                IEnumerable<InfPcRecordedSession> drivingSessions,
                string instanceName,
                string sessInstTypeFilter)
        {
            // Both names are needed to build session transformation ids, so a session missing
            // either one, or having only whitespace, contributes no matches. The yielded names are
            // trimmed.
            foreach (var recorded in drivingSessions)
            {
                string workflowName = recorded.WorkflowName?.Trim();
                if (string.IsNullOrEmpty(workflowName)) continue;
                string sessionName = recorded.SessionName?.Trim();
                if (string.IsNullOrEmpty(sessionName)) continue;

                foreach (var sessInst in MatchSessionInstances(recorded, instanceName, sessInstTypeFilter))
                    yield return (workflowName!, sessionName!, sessInst);
            }
        }

        /// <summary>
        /// Unlike EnumerateNamedSessionInstances, this does not require the session to have a
        /// workflow or session name.
        /// </summary>
        internal static IEnumerable<InfPcRecordedSessionInstance> EnumerateSessionInstances(
            IEnumerable<InfPcRecordedSession> drivingSessions,
            string instanceName,
            string sessInstTypeFilter)
        {
            foreach (var recorded in drivingSessions)
            {
                foreach (var sessInst in MatchSessionInstances(recorded, instanceName, sessInstTypeFilter))
                    yield return sessInst;
            }
        }

        private static IEnumerable<InfPcRecordedSessionInstance> MatchSessionInstances(
            InfPcRecordedSession recorded,
            string instanceName,
            string sessInstTypeFilter)
        {
            foreach (var sessInst in recorded.TransformationInstances)
            {
                // The type is compared without trimming. The instance name is trimmed only on the
                // session side, so a caller's name with surrounding spaces never matches.
                if (!string.Equals(sessInst.TransformationType, sessInstTypeFilter, StringComparison.OrdinalIgnoreCase))
                    continue;
                if (!string.Equals(sessInst.SInstanceName?.Trim(), instanceName, StringComparison.OrdinalIgnoreCase))
                    continue;
                yield return sessInst;
            }
        }

        /// <summary>
        /// Only target session instances without a table name override are considered, because
        /// those with one are full renames handled by EnumerateTargetOverrideEdges. Returns the
        /// first non-empty prefix, or null.
        /// </summary>
        internal static string? ResolveSessionTargetSchemaPrefix(
            IEnumerable<InfPcRecordedSession> drivingSessions,
            string targetInstanceName)
        {
            foreach (var sessInst in EnumerateSessionInstances(drivingSessions, targetInstanceName, "Target Definition"))
            {
                if (!string.IsNullOrEmpty(GetTrimmedAttribute(sessInst, "Target Table Name")))
                    continue;

                string? t = GetTrimmedAttribute(sessInst, "Table Name Prefix");
                if (!string.IsNullOrEmpty(t))
                    return t;
            }
            return null;
        }

        private static string? GetTrimmedAttribute(InfPcRecordedSessionInstance sessInst, string attributeName)
        {
            // Returns null for a missing attribute or a null value. A whitespace-only value
            // becomes empty, and callers treat that the same as absent through IsNullOrEmpty.
            return sessInst.Attributes.TryGetValue(attributeName, out var value)
                ? value?.Trim()
                : null;
        }
    }
}
